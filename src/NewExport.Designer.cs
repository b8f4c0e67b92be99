using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Net.Mail;
using System.IO;
    
namespace OstFileExporter
{
    public partial class NewExport : Form
    {
        /// <summary>
        /// Layout stays suspended until every panel is filled, then resumes once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(NewExport));
            this.pnl_ALL = new global::System.Windows.Forms.Panel();
            this.drpMails = new global::System.Windows.Forms.ComboBox();
            this.lblSelect = new global::System.Windows.Forms.Label();
            this.pnlFilter = new global::System.Windows.Forms.Panel();
            this.lnkCheckQuery = new global::System.Windows.Forms.LinkLabel();
            this.label2 = new global::System.Windows.Forms.Label();
            this.lblFilter = new global::System.Windows.Forms.Label();
            this.chkFilter = new global::System.Windows.Forms.CheckBox();
            this.pbBlocks = new global::System.Windows.Forms.ProgressBar();
            this.txtOutput = new global::System.Windows.Forms.TextBox();
            this.lblBrowse = new global::System.Windows.Forms.Label();
            this.btnBrowseOutput = new global::System.Windows.Forms.Button();
            this.btnConvert = new global::System.Windows.Forms.Button();
            this.toolStrip1 = new global::System.Windows.Forms.ToolStrip();
            this.btnMails = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new global::System.Windows.Forms.ToolStripSeparator();
            this.btnContacts = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new global::System.Windows.Forms.ToolStripSeparator();
            this.btnCalendars = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new global::System.Windows.Forms.ToolStripSeparator();
            this.btnAttachments = new global::System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new global::System.Windows.Forms.ToolStripSeparator();
            this.btnEmails = new global::System.Windows.Forms.ToolStripButton();
            this.pnlAll = new global::System.Windows.Forms.Panel();
            this.pnlEmails = new global::System.Windows.Forms.Panel();
            this.label4 = new global::System.Windows.Forms.Label();
            this.label1 = new global::System.Windows.Forms.Label();
            this.label9 = new global::System.Windows.Forms.Label();
            this.label10 = new global::System.Windows.Forms.Label();
            this.chkIncludeSent = new global::System.Windows.Forms.CheckBox();
            this.chkSeparateFile = new global::System.Windows.Forms.CheckBox();
            this.pnlOffice365 = new global::System.Windows.Forms.Panel();
            this.label3 = new global::System.Windows.Forms.Label();
            this.lblSuccess = new global::System.Windows.Forms.Label();
            this.btnAuthenticate = new global::System.Windows.Forms.Button();
            this.groupBox3 = new global::System.Windows.Forms.GroupBox();
            this.linkLabel2 = new global::System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new global::System.Windows.Forms.LinkLabel();
            this.rdArchieve = new global::System.Windows.Forms.RadioButton();
            this.rdPrimary = new global::System.Windows.Forms.RadioButton();
            this.btnResume = new global::System.Windows.Forms.Button();
            this.txtFolder = new global::System.Windows.Forms.TextBox();
            this.pbMarquee = new global::System.Windows.Forms.ProgressBar();
            this.folderBrowserDialog1 = new global::System.Windows.Forms.FolderBrowserDialog();
            this.chkAttachment = new global::System.Windows.Forms.CheckBox();
            this.pnlMBox = new global::System.Windows.Forms.Panel();
            this.label11 = new global::System.Windows.Forms.Label();
            this.label8 = new global::System.Windows.Forms.Label();
            this.label7 = new global::System.Windows.Forms.Label();
            this.label6 = new global::System.Windows.Forms.Label();
            this.groupBox1 = new global::System.Windows.Forms.GroupBox();
            this.rdSingle = new global::System.Windows.Forms.RadioButton();
            this.rdMultiple = new global::System.Windows.Forms.RadioButton();
            this.chkIgnoreEmpty = new global::System.Windows.Forms.CheckBox();
            this.pnlNSF = new global::System.Windows.Forms.Panel();
            this.label12 = new global::System.Windows.Forms.Label();
            this.label13 = new global::System.Windows.Forms.Label();
            this.label14 = new global::System.Windows.Forms.Label();
            this.label15 = new global::System.Windows.Forms.Label();
            this.groupBox2 = new global::System.Windows.Forms.GroupBox();
            this.rdNamesNSF = new global::System.Windows.Forms.RadioButton();
            this.rdMailsNSF = new global::System.Windows.Forms.RadioButton();
            this.toolTip1 = new global::System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new global::System.Windows.Forms.ToolTip(this.components);
            this.btnPause = new global::System.Windows.Forms.Button();
            this.btnStop = new global::System.Windows.Forms.Button();
            this.pnl_ALL.SuspendLayout();
            this.pnlFilter.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.pnlAll.SuspendLayout();
            this.pnlEmails.SuspendLayout();
            this.pnlOffice365.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.pnlMBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlNSF.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_ALL
            // 
            this.pnl_ALL.BackColor = global::System.Drawing.Color.Transparent;
            this.pnl_ALL.Controls.Add(this.drpMails);
            this.pnl_ALL.Controls.Add(this.lblSelect);
            this.pnl_ALL.Controls.Add(this.pnlFilter);
            this.pnl_ALL.Location = new global::System.Drawing.Point(15, 9);
            this.pnl_ALL.Name = "pnl_ALL";
            this.pnl_ALL.Size = new global::System.Drawing.Size(572, 134);
            this.pnl_ALL.TabIndex = 64;
            // 
            // drpMails
            // 
            this.drpMails.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drpMails.Font = new global::System.Drawing.Font("Georgia", 10.75f);
            this.drpMails.FormattingEnabled = true;
            this.drpMails.Items.AddRange(new object[] {
            "Please select output format from the list",
            "Convert To PST (*.pst)",
            "Convert To NSF (*.nsf)",
            "Convert To EML (*.eml)",
            "Convert To EMLx (*.emlx)",
            "Convert To MSG (*.msg)",
            "Convert To MBOX (*.mbox)",
            "Convert To HTML (*.html)",
            "Convert To MHTML (*.mhtml)",
            "Convert To PDF (*.pdf)",
            "Upload to Office 365 (using IMap)",
            "Convert To TGZ (*.tgz)"});
            this.drpMails.Location = new global::System.Drawing.Point(166, 14);
            this.drpMails.Name = "drpMails";
            this.drpMails.Size = new global::System.Drawing.Size(387, 25);
            this.drpMails.TabIndex = 63;
            this.drpMails.SelectedIndexChanged += new global::System.EventHandler(this.drpMails_SelectedIndexChanged);
            // 
            // lblSelect
            // 
            this.lblSelect.AutoSize = true;
            this.lblSelect.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.lblSelect.Location = new global::System.Drawing.Point(13, 20);
            this.lblSelect.Name = "lblSelect";
            this.lblSelect.Size = new global::System.Drawing.Size(132, 15);
            this.lblSelect.TabIndex = 62;
            this.lblSelect.Text = "Select Output Format";
            // 
            // pnlFilter
            // 
            this.pnlFilter.Controls.Add(this.lnkCheckQuery);
            this.pnlFilter.Controls.Add(this.label2);
            this.pnlFilter.Controls.Add(this.lblFilter);
            this.pnlFilter.Controls.Add(this.chkFilter);
            this.pnlFilter.Location = new global::System.Drawing.Point(12, 45);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new global::System.Drawing.Size(553, 78);
            this.pnlFilter.TabIndex = 64;
            // 
            // lnkCheckQuery
            // 
            this.lnkCheckQuery.AutoSize = true;
            this.lnkCheckQuery.Location = new global::System.Drawing.Point(307, 14);
            this.lnkCheckQuery.Name = "lnkCheckQuery";
            this.lnkCheckQuery.Size = new global::System.Drawing.Size(100, 13);
            this.lnkCheckQuery.TabIndex = 85;
            this.lnkCheckQuery.TabStop = true;
            this.lnkCheckQuery.Text = "check filtered query";
            this.lnkCheckQuery.Visible = false;
            this.lnkCheckQuery.LinkClicked += new global::System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkCheckQuery_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = global::System.Drawing.Color.Transparent;
            this.label2.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.label2.Font = new global::System.Drawing.Font("Wingdings", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label2.Location = new global::System.Drawing.Point(8, 45);
            this.label2.Name = "label2";
            this.label2.Size = new global::System.Drawing.Size(24, 17);
            this.label2.TabIndex = 84;
            this.label2.Text = "u";
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.lblFilter.ForeColor = global::System.Drawing.Color.Teal;
            this.lblFilter.Location = new global::System.Drawing.Point(35, 38);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new global::System.Drawing.Size(510, 30);
            this.lblFilter.TabIndex = 83;
            this.lblFilter.Text = "This Filter will be used for each OST file while exporting the messages as per the" +
                " output \r\nformat selected above.";
            // 
            // chkFilter
            // 
            this.chkFilter.AutoSize = true;
            this.chkFilter.Font = new global::System.Drawing.Font("Georgia", 8.75f, global::System.Drawing.FontStyle.Bold);
            this.chkFilter.ForeColor = global::System.Drawing.Color.Teal;
            this.chkFilter.Location = new global::System.Drawing.Point(189, 12);
            this.chkFilter.Name = "chkFilter";
            this.chkFilter.Size = new global::System.Drawing.Size(112, 19);
            this.chkFilter.TabIndex = 64;
            this.chkFilter.Text = "Apply Filters";
            this.chkFilter.UseVisualStyleBackColor = true;
            this.chkFilter.Click += new global::System.EventHandler(this.chkFilter_Click);
            // 
            // pbBlocks
            // 
            this.pbBlocks.Location = new global::System.Drawing.Point(10, 482);
            this.pbBlocks.MarqueeAnimationSpeed = 1;
            this.pbBlocks.Maximum = 1;
            this.pbBlocks.Name = "pbBlocks";
            this.pbBlocks.Size = new global::System.Drawing.Size(606, 11);
            this.pbBlocks.Step = 1;
            this.pbBlocks.TabIndex = 53;
            // 
            // txtOutput
            // 
            this.txtOutput.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(236)))), ((int)(((byte)(252)))));
            this.txtOutput.Location = new global::System.Drawing.Point(15, 408);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ReadOnly = true;
            this.txtOutput.Size = new global::System.Drawing.Size(462, 32);
            this.txtOutput.TabIndex = 50;
            // 
            // lblBrowse
            // 
            this.lblBrowse.AutoSize = true;
            this.lblBrowse.BackColor = global::System.Drawing.Color.Transparent;
            this.lblBrowse.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.lblBrowse.Location = new global::System.Drawing.Point(19, 392);
            this.lblBrowse.Name = "lblBrowse";
            this.lblBrowse.Size = new global::System.Drawing.Size(138, 15);
            this.lblBrowse.TabIndex = 49;
            this.lblBrowse.Text = "Select Output Location";
            // 
            // btnBrowseOutput
            // 
            this.btnBrowseOutput.BackColor = global::System.Drawing.Color.Transparent;
            this.btnBrowseOutput.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("btnBrowseOutput.BackgroundImage")));
            this.btnBrowseOutput.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.btnBrowseOutput.FlatAppearance.BorderColor = global::System.Drawing.SystemColors.ActiveBorder;
            this.btnBrowseOutput.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseOutput.Font = new global::System.Drawing.Font("Georgia", 10.75f);
            this.btnBrowseOutput.Image = ((global::System.Drawing.Image)(resources.GetObject("btnBrowseOutput.Image")));
            this.btnBrowseOutput.Location = new global::System.Drawing.Point(489, 408);
            this.btnBrowseOutput.Name = "btnBrowseOutput";
            this.btnBrowseOutput.Size = new global::System.Drawing.Size(114, 32);
            this.btnBrowseOutput.TabIndex = 54;
            this.btnBrowseOutput.Text = "Browse";
            this.btnBrowseOutput.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.btnBrowseOutput.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnBrowseOutput.UseVisualStyleBackColor = false;
            this.btnBrowseOutput.Click += new global::System.EventHandler(this.btnBrowseOutput_Click);
            // 
            // btnConvert
            // 
            this.btnConvert.BackColor = global::System.Drawing.Color.Transparent;
            this.btnConvert.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("btnConvert.BackgroundImage")));
            this.btnConvert.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.btnConvert.FlatAppearance.BorderColor = global::System.Drawing.SystemColors.ActiveBorder;
            this.btnConvert.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnConvert.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnConvert.Image = ((global::System.Drawing.Image)(resources.GetObject("btnConvert.Image")));
            this.btnConvert.Location = new global::System.Drawing.Point(205, 505);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new global::System.Drawing.Size(225, 52);
            this.btnConvert.TabIndex = 55;
            this.btnConvert.Text = "Convert Now";
            this.btnConvert.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.btnConvert.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnConvert.UseVisualStyleBackColor = false;
            this.btnConvert.Click += new global::System.EventHandler(this.btnConvert_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("toolStrip1.BackgroundImage")));
            this.toolStrip1.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
            this.btnMails,
            this.toolStripSeparator1,
            this.btnContacts,
            this.toolStripSeparator2,
            this.btnCalendars,
            this.toolStripSeparator3,
            this.btnAttachments,
            this.toolStripSeparator4,
            this.btnEmails});
            this.toolStrip1.Location = new global::System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new global::System.Drawing.Size(640, 25);
            this.toolStrip1.TabIndex = 59;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnMails
            // 
            this.btnMails.BackColor = global::System.Drawing.Color.White;
            this.btnMails.Image = ((global::System.Drawing.Image)(resources.GetObject("btnMails.Image")));
            this.btnMails.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnMails.Name = "btnMails";
            this.btnMails.Size = new global::System.Drawing.Size(77, 22);
            this.btnMails.Text = "Export All";
            this.btnMails.Click += new global::System.EventHandler(this.btnMails_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new global::System.Drawing.Size(6, 25);
            // 
            // btnContacts
            // 
            this.btnContacts.Image = ((global::System.Drawing.Image)(resources.GetObject("btnContacts.Image")));
            this.btnContacts.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnContacts.Name = "btnContacts";
            this.btnContacts.Size = new global::System.Drawing.Size(99, 22);
            this.btnContacts.Text = "Address Book";
            this.btnContacts.Click += new global::System.EventHandler(this.btnContacts_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new global::System.Drawing.Size(6, 25);
            // 
            // btnCalendars
            // 
            this.btnCalendars.Image = ((global::System.Drawing.Image)(resources.GetObject("btnCalendars.Image")));
            this.btnCalendars.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnCalendars.Name = "btnCalendars";
            this.btnCalendars.Size = new global::System.Drawing.Size(79, 22);
            this.btnCalendars.Text = "Calendars";
            this.btnCalendars.Click += new global::System.EventHandler(this.btnCalendars_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new global::System.Drawing.Size(6, 25);
            // 
            // btnAttachments
            // 
            this.btnAttachments.Image = ((global::System.Drawing.Image)(resources.GetObject("btnAttachments.Image")));
            this.btnAttachments.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnAttachments.Name = "btnAttachments";
            this.btnAttachments.Size = new global::System.Drawing.Size(95, 22);
            this.btnAttachments.Text = "Attachments";
            this.btnAttachments.Click += new global::System.EventHandler(this.btnAttachments_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new global::System.Drawing.Size(6, 25);
            // 
            // btnEmails
            // 
            this.btnEmails.Image = ((global::System.Drawing.Image)(resources.GetObject("btnEmails.Image")));
            this.btnEmails.ImageTransparentColor = global::System.Drawing.Color.Magenta;
            this.btnEmails.Name = "btnEmails";
            this.btnEmails.Size = new global::System.Drawing.Size(101, 22);
            this.btnEmails.Text = "Email Address";
            this.btnEmails.Click += new global::System.EventHandler(this.btnEmails_Click);
            // 
            // pnlAll
            // 
            this.pnlAll.BackColor = global::System.Drawing.Color.Transparent;
            this.pnlAll.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("pnlAll.BackgroundImage")));
            this.pnlAll.Controls.Add(this.pnlEmails);
            this.pnlAll.Controls.Add(this.pnl_ALL);
            this.pnlAll.Location = new global::System.Drawing.Point(17, 39);
            this.pnlAll.Name = "pnlAll";
            this.pnlAll.Size = new global::System.Drawing.Size(599, 155);
            this.pnlAll.TabIndex = 60;
            // 
            // pnlEmails
            // 
            this.pnlEmails.BackColor = global::System.Drawing.Color.Transparent;
            this.pnlEmails.Controls.Add(this.label4);
            this.pnlEmails.Controls.Add(this.label1);
            this.pnlEmails.Controls.Add(this.label9);
            this.pnlEmails.Controls.Add(this.label10);
            this.pnlEmails.Controls.Add(this.chkIncludeSent);
            this.pnlEmails.Controls.Add(this.chkSeparateFile);
            this.pnlEmails.Location = new global::System.Drawing.Point(409, 175);
            this.pnlEmails.Name = "pnlEmails";
            this.pnlEmails.Size = new global::System.Drawing.Size(572, 134);
            this.pnlEmails.TabIndex = 84;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = global::System.Drawing.Color.Transparent;
            this.label4.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.label4.Font = new global::System.Drawing.Font("Wingdings", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label4.Location = new global::System.Drawing.Point(20, 79);
            this.label4.Name = "label4";
            this.label4.Size = new global::System.Drawing.Size(24, 17);
            this.label4.TabIndex = 87;
            this.label4.Text = "u";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.label1.Location = new global::System.Drawing.Point(50, 79);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(319, 15);
            this.label1.TabIndex = 86;
            this.label1.Text = "Duplicate Emails Addresses will be ignored in each file";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = global::System.Drawing.Color.Transparent;
            this.label9.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.label9.Font = new global::System.Drawing.Font("Wingdings", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label9.Location = new global::System.Drawing.Point(19, 100);
            this.label9.Name = "label9";
            this.label9.Size = new global::System.Drawing.Size(24, 17);
            this.label9.TabIndex = 85;
            this.label9.Text = "u";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.label10.Location = new global::System.Drawing.Point(49, 102);
            this.label10.Name = "label10";
            this.label10.Size = new global::System.Drawing.Size(286, 15);
            this.label10.TabIndex = 84;
            this.label10.Text = "Email Addresses will be saved in Text File (*.txt)";
            // 
            // chkIncludeSent
            // 
            this.chkIncludeSent.AutoSize = true;
            this.chkIncludeSent.Checked = true;
            this.chkIncludeSent.CheckState = global::System.Windows.Forms.CheckState.Checked;
            this.chkIncludeSent.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.chkIncludeSent.Location = new global::System.Drawing.Point(283, 33);
            this.chkIncludeSent.Name = "chkIncludeSent";
            this.chkIncludeSent.Size = new global::System.Drawing.Size(172, 19);
            this.chkIncludeSent.TabIndex = 3;
            this.chkIncludeSent.Text = "Include Sent Item Folders";
            this.chkIncludeSent.UseVisualStyleBackColor = true;
            // 
            // chkSeparateFile
            // 
            this.chkSeparateFile.AutoSize = true;
            this.chkSeparateFile.Checked = true;
            this.chkSeparateFile.CheckState = global::System.Windows.Forms.CheckState.Checked;
            this.chkSeparateFile.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.chkSeparateFile.Location = new global::System.Drawing.Point(22, 33);
            this.chkSeparateFile.Name = "chkSeparateFile";
            this.chkSeparateFile.Size = new global::System.Drawing.Size(239, 19);
            this.chkSeparateFile.TabIndex = 2;
            this.chkSeparateFile.Text = "Create Separate File for each OST file";
            this.chkSeparateFile.UseVisualStyleBackColor = true;
            // 
            // pnlOffice365
            // 
            this.pnlOffice365.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(236)))), ((int)(((byte)(252)))));
            this.pnlOffice365.Controls.Add(this.label3);
            this.pnlOffice365.Controls.Add(this.lblSuccess);
            this.pnlOffice365.Controls.Add(this.btnAuthenticate);
            this.pnlOffice365.Controls.Add(this.groupBox3);
            this.pnlOffice365.Location = new global::System.Drawing.Point(693, 223);
            this.pnlOffice365.Name = "pnlOffice365";
            this.pnlOffice365.Size = new global::System.Drawing.Size(468, 122);
            this.pnlOffice365.TabIndex = 90;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.label3.ForeColor = global::System.Drawing.Color.DarkOliveGreen;
            this.label3.Location = new global::System.Drawing.Point(9, 99);
            this.label3.Name = "label3";
            this.label3.Size = new global::System.Drawing.Size(452, 15);
            this.label3.TabIndex = 127;
            this.label3.Text = "*** Tasks, Calendars and Contacts will always be imported to primary folders";
            // 
            // lblSuccess
            // 
            this.lblSuccess.AutoSize = true;
            this.lblSuccess.Font = new global::System.Drawing.Font("Segoe UI", 9f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSuccess.ForeColor = global::System.Drawing.Color.MediumVioletRed;
            this.lblSuccess.Location = new global::System.Drawing.Point(283, 15);
            this.lblSuccess.Name = "lblSuccess";
            this.lblSuccess.Size = new global::System.Drawing.Size(148, 15);
            this.lblSuccess.TabIndex = 89;
            this.lblSuccess.Text = "Authentication Required!";
            // 
            // btnAuthenticate
            // 
            this.btnAuthenticate.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.btnAuthenticate.ForeColor = global::System.Drawing.Color.Maroon;
            this.btnAuthenticate.Image = ((global::System.Drawing.Image)(resources.GetObject("btnAuthenticate.Image")));
            this.btnAuthenticate.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAuthenticate.Location = new global::System.Drawing.Point(16, 9);
            this.btnAuthenticate.Name = "btnAuthenticate";
            this.btnAuthenticate.Size = new global::System.Drawing.Size(261, 26);
            this.btnAuthenticate.TabIndex = 88;
            this.btnAuthenticate.Text = "Authenticate your Office 365 Account";
            this.btnAuthenticate.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.btnAuthenticate.UseVisualStyleBackColor = true;
            this.btnAuthenticate.Click += new global::System.EventHandler(this.btnAuthenticate_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.linkLabel2);
            this.groupBox3.Controls.Add(this.linkLabel1);
            this.groupBox3.Controls.Add(this.rdArchieve);
            this.groupBox3.Controls.Add(this.rdPrimary);
            this.groupBox3.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.groupBox3.ForeColor = global::System.Drawing.Color.Maroon;
            this.groupBox3.Location = new global::System.Drawing.Point(3, 43);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new global::System.Drawing.Size(456, 48);
            this.groupBox3.TabIndex = 122;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Upload Options";
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Font = new global::System.Drawing.Font("Georgia", 10f, global::System.Drawing.FontStyle.Bold);
            this.linkLabel2.LinkBehavior = global::System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel2.Location = new global::System.Drawing.Point(433, 24);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new global::System.Drawing.Size(16, 17);
            this.linkLabel2.TabIndex = 125;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "?";
            this.toolTip2.SetToolTip(this.linkLabel2, resources.GetString("linkLabel2.ToolTip"));
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new global::System.Drawing.Font("Georgia", 10f, global::System.Drawing.FontStyle.Bold);
            this.linkLabel1.LinkBehavior = global::System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel1.Location = new global::System.Drawing.Point(199, 22);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new global::System.Drawing.Size(16, 17);
            this.linkLabel1.TabIndex = 124;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "?";
            this.toolTip1.SetToolTip(this.linkLabel1, resources.GetString("linkLabel1.ToolTip"));
            // 
            // rdArchieve
            // 
            this.rdArchieve.AutoSize = true;
            this.rdArchieve.BackColor = global::System.Drawing.Color.Transparent;
            this.rdArchieve.Checked = true;
            this.rdArchieve.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.rdArchieve.ForeColor = global::System.Drawing.Color.Teal;
            this.rdArchieve.Location = new global::System.Drawing.Point(7, 21);
            this.rdArchieve.Name = "rdArchieve";
            this.rdArchieve.Size = new global::System.Drawing.Size(181, 19);
            this.rdArchieve.TabIndex = 123;
            this.rdArchieve.TabStop = true;
            this.rdArchieve.Text = "Import To Archive Mailbox";
            this.rdArchieve.UseVisualStyleBackColor = false;
            // 
            // rdPrimary
            // 
            this.rdPrimary.AutoSize = true;
            this.rdPrimary.BackColor = global::System.Drawing.Color.Transparent;
            this.rdPrimary.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.rdPrimary.ForeColor = global::System.Drawing.Color.Teal;
            this.rdPrimary.Location = new global::System.Drawing.Point(242, 23);
            this.rdPrimary.Name = "rdPrimary";
            this.rdPrimary.Size = new global::System.Drawing.Size(184, 19);
            this.rdPrimary.TabIndex = 122;
            this.rdPrimary.Text = "Import To Primary Mailbox";
            this.rdPrimary.UseVisualStyleBackColor = false;
            // 
            // btnResume
            // 
            this.btnResume.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(236)))), ((int)(((byte)(252)))));
            this.btnResume.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnResume.Image = ((global::System.Drawing.Image)(resources.GetObject("btnResume.Image")));
            this.btnResume.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.btnResume.Location = new global::System.Drawing.Point(806, 488);
            this.btnResume.Name = "btnResume";
            this.btnResume.Size = new global::System.Drawing.Size(115, 36);
            this.btnResume.TabIndex = 97;
            this.btnResume.Text = "Resume";
            this.btnResume.UseVisualStyleBackColor = false;
            this.btnResume.Visible = false;
            this.btnResume.Click += new global::System.EventHandler(this.btnResume_Click);
            // 
            // txtFolder
            // 
            this.txtFolder.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.txtFolder.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
            this.txtFolder.Font = new global::System.Drawing.Font("Segoe UI Semibold", 12f, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFolder.ForeColor = global::System.Drawing.Color.Navy;
            this.txtFolder.Location = new global::System.Drawing.Point(8, 449);
            this.txtFolder.Multiline = true;
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.Size = new global::System.Drawing.Size(608, 29);
            this.txtFolder.TabIndex = 61;
            this.txtFolder.TextAlign = global::System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // pbMarquee
            // 
            this.pbMarquee.Location = new global::System.Drawing.Point(10, 482);
            this.pbMarquee.MarqueeAnimationSpeed = 1;
            this.pbMarquee.Maximum = 1;
            this.pbMarquee.Name = "pbMarquee";
            this.pbMarquee.Size = new global::System.Drawing.Size(611, 11);
            this.pbMarquee.Step = 1;
            this.pbMarquee.Style = global::System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbMarquee.TabIndex = 62;
            this.pbMarquee.Visible = false;
            // 
            // chkAttachment
            // 
            this.chkAttachment.AutoSize = true;
            this.chkAttachment.BackColor = global::System.Drawing.Color.Transparent;
            this.chkAttachment.Checked = true;
            this.chkAttachment.CheckState = global::System.Windows.Forms.CheckState.Checked;
            this.chkAttachment.Font = new global::System.Drawing.Font("Verdana", 8.25f, global::System.Drawing.FontStyle.Bold);
            this.chkAttachment.ForeColor = global::System.Drawing.Color.Teal;
            this.chkAttachment.Location = new global::System.Drawing.Point(252, 200);
            this.chkAttachment.Name = "chkAttachment";
            this.chkAttachment.Size = new global::System.Drawing.Size(369, 17);
            this.chkAttachment.TabIndex = 63;
            this.chkAttachment.Text = "Save Attachments and provide link in PDF/HTML File";
            this.chkAttachment.UseVisualStyleBackColor = false;
            this.chkAttachment.Visible = false;
            // 
            // pnlMBox
            // 
            this.pnlMBox.BackColor = global::System.Drawing.Color.White;
            this.pnlMBox.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("pnlMBox.BackgroundImage")));
            this.pnlMBox.Controls.Add(this.label11);
            this.pnlMBox.Controls.Add(this.label8);
            this.pnlMBox.Controls.Add(this.label7);
            this.pnlMBox.Controls.Add(this.label6);
            this.pnlMBox.Controls.Add(this.groupBox1);
            this.pnlMBox.Enabled = false;
            this.pnlMBox.Location = new global::System.Drawing.Point(63, 226);
            this.pnlMBox.Name = "pnlMBox";
            this.pnlMBox.Size = new global::System.Drawing.Size(553, 132);
            this.pnlMBox.TabIndex = 65;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = global::System.Drawing.Color.Transparent;
            this.label11.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.label11.ForeColor = global::System.Drawing.Color.Teal;
            this.label11.Location = new global::System.Drawing.Point(51, 93);
            this.label11.Name = "label11";
            this.label11.Size = new global::System.Drawing.Size(275, 15);
            this.label11.TabIndex = 88;
            this.label11.Text = "Single MBox means MBox File for each OST file";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = global::System.Drawing.Color.Transparent;
            this.label8.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.label8.ForeColor = global::System.Drawing.Color.Teal;
            this.label8.Location = new global::System.Drawing.Point(50, 67);
            this.label8.Name = "label8";
            this.label8.Size = new global::System.Drawing.Size(398, 15);
            this.label8.TabIndex = 87;
            this.label8.Text = "Multiple MBox means MBox File for each folder and for each OST file";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = global::System.Drawing.Color.Transparent;
            this.label7.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.label7.Font = new global::System.Drawing.Font("Wingdings", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label7.Location = new global::System.Drawing.Point(22, 91);
            this.label7.Name = "label7";
            this.label7.Size = new global::System.Drawing.Size(24, 17);
            this.label7.TabIndex = 86;
            this.label7.Text = "u";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = global::System.Drawing.Color.Transparent;
            this.label6.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.label6.Font = new global::System.Drawing.Font("Wingdings", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label6.Location = new global::System.Drawing.Point(22, 65);
            this.label6.Name = "label6";
            this.label6.Size = new global::System.Drawing.Size(24, 17);
            this.label6.TabIndex = 85;
            this.label6.Text = "u";
            // 
            // groupBox1
            // 
            this.groupBox1.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
            this.groupBox1.Controls.Add(this.rdSingle);
            this.groupBox1.Controls.Add(this.rdMultiple);
            this.groupBox1.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.groupBox1.ForeColor = global::System.Drawing.Color.Maroon;
            this.groupBox1.Location = new global::System.Drawing.Point(41, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new global::System.Drawing.Size(370, 55);
            this.groupBox1.TabIndex = 66;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "MBox Type";
            // 
            // rdSingle
            // 
            this.rdSingle.AutoSize = true;
            this.rdSingle.BackColor = global::System.Drawing.Color.Transparent;
            this.rdSingle.Location = new global::System.Drawing.Point(221, 23);
            this.rdSingle.Name = "rdSingle";
            this.rdSingle.Size = new global::System.Drawing.Size(61, 19);
            this.rdSingle.TabIndex = 1;
            this.rdSingle.Text = "Single";
            this.rdSingle.UseVisualStyleBackColor = false;
            // 
            // rdMultiple
            // 
            this.rdMultiple.AutoSize = true;
            this.rdMultiple.BackColor = global::System.Drawing.Color.Transparent;
            this.rdMultiple.Checked = true;
            this.rdMultiple.Location = new global::System.Drawing.Point(76, 23);
            this.rdMultiple.Name = "rdMultiple";
            this.rdMultiple.Size = new global::System.Drawing.Size(74, 19);
            this.rdMultiple.TabIndex = 0;
            this.rdMultiple.TabStop = true;
            this.rdMultiple.Text = "Multiple";
            this.rdMultiple.UseVisualStyleBackColor = false;
            // 
            // chkIgnoreEmpty
            // 
            this.chkIgnoreEmpty.AutoSize = true;
            this.chkIgnoreEmpty.BackColor = global::System.Drawing.Color.Transparent;
            this.chkIgnoreEmpty.Checked = true;
            this.chkIgnoreEmpty.CheckState = global::System.Windows.Forms.CheckState.Checked;
            this.chkIgnoreEmpty.Font = new global::System.Drawing.Font("Verdana", 8.25f, global::System.Drawing.FontStyle.Bold);
            this.chkIgnoreEmpty.ForeColor = global::System.Drawing.Color.Teal;
            this.chkIgnoreEmpty.Location = new global::System.Drawing.Point(17, 200);
            this.chkIgnoreEmpty.Name = "chkIgnoreEmpty";
            this.chkIgnoreEmpty.Size = new global::System.Drawing.Size(168, 17);
            this.chkIgnoreEmpty.TabIndex = 66;
            this.chkIgnoreEmpty.Text = "Ignore Empty Folders";
            this.chkIgnoreEmpty.UseVisualStyleBackColor = false;
            // 
            // pnlNSF
            // 
            this.pnlNSF.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(236)))), ((int)(((byte)(252)))));
            this.pnlNSF.Controls.Add(this.label12);
            this.pnlNSF.Controls.Add(this.label13);
            this.pnlNSF.Controls.Add(this.label14);
            this.pnlNSF.Controls.Add(this.label15);
            this.pnlNSF.Controls.Add(this.groupBox2);
            this.pnlNSF.Enabled = false;
            this.pnlNSF.Location = new global::System.Drawing.Point(695, 39);
            this.pnlNSF.Name = "pnlNSF";
            this.pnlNSF.Size = new global::System.Drawing.Size(468, 122);
            this.pnlNSF.TabIndex = 89;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.label12.ForeColor = global::System.Drawing.Color.Teal;
            this.label12.Location = new global::System.Drawing.Point(52, 93);
            this.label12.Name = "label12";
            this.label12.Size = new global::System.Drawing.Size(373, 15);
            this.label12.TabIndex = 88;
            this.label12.Text = "Names NSF is used to convert all contacts into NSF File Format.";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.label13.ForeColor = global::System.Drawing.Color.Teal;
            this.label13.Location = new global::System.Drawing.Point(50, 67);
            this.label13.Name = "label13";
            this.label13.Size = new global::System.Drawing.Size(344, 15);
            this.label13.TabIndex = 87;
            this.label13.Text = "Mails NSF is used to convert all mails into NSF File Format";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = global::System.Drawing.Color.Transparent;
            this.label14.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.label14.Font = new global::System.Drawing.Font("Wingdings", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label14.Location = new global::System.Drawing.Point(22, 91);
            this.label14.Name = "label14";
            this.label14.Size = new global::System.Drawing.Size(24, 17);
            this.label14.TabIndex = 86;
            this.label14.Text = "u";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = global::System.Drawing.Color.Transparent;
            this.label15.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.label15.Font = new global::System.Drawing.Font("Wingdings", 12f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.label15.Location = new global::System.Drawing.Point(22, 65);
            this.label15.Name = "label15";
            this.label15.Size = new global::System.Drawing.Size(24, 17);
            this.label15.TabIndex = 85;
            this.label15.Text = "u";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdNamesNSF);
            this.groupBox2.Controls.Add(this.rdMailsNSF);
            this.groupBox2.Font = new global::System.Drawing.Font("Georgia", 8.75f);
            this.groupBox2.Location = new global::System.Drawing.Point(41, 1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new global::System.Drawing.Size(370, 55);
            this.groupBox2.TabIndex = 66;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "NSF Options";
            // 
            // rdNamesNSF
            // 
            this.rdNamesNSF.AutoSize = true;
            this.rdNamesNSF.Location = new global::System.Drawing.Point(210, 23);
            this.rdNamesNSF.Name = "rdNamesNSF";
            this.rdNamesNSF.Size = new global::System.Drawing.Size(129, 19);
            this.rdNamesNSF.TabIndex = 1;
            this.rdNamesNSF.Text = "Names NSF(*.nsf)";
            this.rdNamesNSF.UseVisualStyleBackColor = true;
            // 
            // rdMailsNSF
            // 
            this.rdMailsNSF.AutoSize = true;
            this.rdMailsNSF.Checked = true;
            this.rdMailsNSF.Location = new global::System.Drawing.Point(40, 23);
            this.rdMailsNSF.Name = "rdMailsNSF";
            this.rdMailsNSF.Size = new global::System.Drawing.Size(120, 19);
            this.rdMailsNSF.TabIndex = 0;
            this.rdMailsNSF.TabStop = true;
            this.rdMailsNSF.Text = "Mails NSF(*.nsf)";
            this.rdMailsNSF.UseVisualStyleBackColor = true;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.BackColor = global::System.Drawing.Color.Maroon;
            this.toolTip1.ForeColor = global::System.Drawing.SystemColors.Info;
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.OwnerDraw = true;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.ShowAlways = true;
            this.toolTip1.StripAmpersands = true;
            this.toolTip1.ToolTipIcon = global::System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip1.ToolTipTitle = "Import To Archive Mailbox";
            // 
            // toolTip2
            // 
            this.toolTip2.IsBalloon = true;
            this.toolTip2.OwnerDraw = true;
            this.toolTip2.ShowAlways = true;
            this.toolTip2.StripAmpersands = true;
            this.toolTip2.ToolTipIcon = global::System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip2.ToolTipTitle = "Import To Primary Mailbox";
            // 
            // btnPause
            // 
            this.btnPause.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(236)))), ((int)(((byte)(252)))));
            this.btnPause.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("btnPause.BackgroundImage")));
            this.btnPause.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.btnPause.FlatAppearance.BorderColor = global::System.Drawing.SystemColors.ActiveBorder;
            this.btnPause.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnPause.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPause.Image = ((global::System.Drawing.Image)(resources.GetObject("btnPause.Image")));
            this.btnPause.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPause.Location = new global::System.Drawing.Point(49, 513);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new global::System.Drawing.Size(115, 36);
            this.btnPause.TabIndex = 96;
            this.btnPause.Text = "Pause";
            this.btnPause.UseVisualStyleBackColor = false;
            this.btnPause.Click += new global::System.EventHandler(this.btnPause_Click);
            // 
            // btnStop
            // 
            this.btnStop.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(236)))), ((int)(((byte)(252)))));
            this.btnStop.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("btnStop.BackgroundImage")));
            this.btnStop.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.btnStop.FlatAppearance.BorderColor = global::System.Drawing.SystemColors.ActiveBorder;
            this.btnStop.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 9f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStop.Image = ((global::System.Drawing.Image)(resources.GetObject("btnStop.Image")));
            this.btnStop.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStop.Location = new global::System.Drawing.Point(461, 514);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new global::System.Drawing.Size(115, 36);
            this.btnStop.TabIndex = 98;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Click += new global::System.EventHandler(this.btnStop_Click);
            // 
            // NewExport
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.Color.White;
            this.BackgroundImage = ((global::System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new global::System.Drawing.Size(640, 584);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.pnlOffice365);
            this.Controls.Add(this.btnResume);
            this.Controls.Add(this.btnPause);
            this.Controls.Add(this.pnlNSF);
            this.Controls.Add(this.chkIgnoreEmpty);
            this.Controls.Add(this.chkAttachment);
            this.Controls.Add(this.pbMarquee);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.pnlAll);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.btnBrowseOutput);
            this.Controls.Add(this.pbBlocks);
            this.Controls.Add(this.txtOutput);
            this.Controls.Add(this.lblBrowse);
            this.Controls.Add(this.pnlMBox);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((global::System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewExport";
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Convert Form";
            this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.NewExport_FormClosing);
            this.Load += new global::System.EventHandler(this.NewExport_Load);
            this.pnl_ALL.ResumeLayout(false);
            this.pnl_ALL.PerformLayout();
            this.pnlFilter.ResumeLayout(false);
            this.pnlFilter.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlAll.ResumeLayout(false);
            this.pnlEmails.ResumeLayout(false);
            this.pnlEmails.PerformLayout();
            this.pnlOffice365.ResumeLayout(false);
            this.pnlOffice365.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.pnlMBox.ResumeLayout(false);
            this.pnlMBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlNSF.ResumeLayout(false);
            this.pnlNSF.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
