/*
 * Drives a Windows Forms export screen: toolbar buttons pick a category (mails, contacts,
 * calendars, attachments or e-mail addresses), fill the format drop-down from arrItems and record
 * the category in Program.outType. The Convert button checks the choices, copies every option into
 * static Program fields and starts Save on a new thread. Save loops over Program.arrFiles and
 * opens each source with Aspose PersonalStorage.FromFile. For the folders the user selected in
 * that file it builds an NSF, a TGZ archive or an MBOX, or walks the folders through CrawlFolders,
 * which hands each folder to an extractor by export type. Errors are appended to a per-run log
 * file, and the addresses collected in arrEmail are written per source file or once at the end.
 */
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace OstFileExporter
{
    public partial class NewExport : Form
    {
        /// <summary>
        /// Format labels for the current category. FillDropDown copies them into drpMails after a
        /// placeholder, and btnConvert_Click maps the chosen label back to an output type by exact
        /// text, so a label changed here has to change there too.
        /// </summary>
        ArrayList arrItems = new ArrayList();
        string ParentFolder = string.Empty;

        /// <summary>
        /// Worker thread running Save; a new one replaces it on each Convert click.
        /// </summary>
        Thread TH = null;

        /// <summary>
        /// Folder that Save puts its LogFile*.txt in.
        /// </summary>
        string OutputLocationLogs = string.Empty;

        /// <summary>
        /// CSV header row, built in Save only when the output is csv.
        /// </summary>
        StringBuilder SBContactHeader = null;
        /// <summary>
        /// Contact rows for the current source file; Save recreates it for each file that takes the
        /// crawl branch.
        /// </summary>
        StringBuilder SBContact = null;

        /// <summary>
        /// Source store currently being read; Save opens it per file and disposes it at the end of
        /// that file's pass.
        /// </summary>
        PersonalStorage pst = null;

        string RootFolderPath = string.Empty;

        /// <summary>
        /// Reset to zero by btnConvert_Click and again at the start of Save.
        /// </summary>
        int incr = 0;

        string OutputLocation = string.Empty;

        int TempIncr = 0;
        /// <summary>
        /// Writer shared by all folders of one source file when mboxType is single; it is created
        /// before that file's crawl and disposed after it.
        /// </summary>
        Aspose.Email.Storage.Mbox.MboxStorageWriter writerSingle = null;

        /// <summary>
        /// Base folder for the TGZ staging directories that Save creates per source file.
        /// </summary>
        string TempFolder = Path.GetTempPath();

        int TotalMess = 0;

        string PSTLocation = string.Empty;
        /// <summary>
        /// Path of this run's log. Every catch that logs appends to it, and each append sits in its
        /// own try, so a failure to log is ignored.
        /// </summary>
        string logFile = string.Empty;
        string PrevPath = string.Empty;

        string folderInUse = string.Empty;

        Domino.NotesDatabase dbMail = null;
        Domino.NotesDatabase dbContact = null;
        Domino.NotesSession m_session = null;
        string DFolder = string.Empty;
        int AttachmentCount = 0;

        List<FileDetails> lstFileDetails = new List<FileDetails>();
        /// <summary>
        /// Addresses gathered during the crawl; cleared at the start of Save and, when separate
        /// files are on, again for each source file.
        /// </summary>
        ArrayList arrEmail = new ArrayList();
        public NewExport()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Resets all five toolbar buttons to white. Each category handler calls it and then shades
        /// its own button, so exactly one button shows as selected.
        /// </summary>
        private void DefaultColor()
        {
            btnMails.BackColor = Color.White;
            btnEmails.BackColor = Color.White;
            btnAttachments.BackColor = Color.White;
            btnCalendars.BackColor = Color.White;
            btnContacts.BackColor = Color.White;
        }
        /// <summary>
        /// Mail category: shows the format list and the filter panel, offers eleven formats and
        /// sets outType to all, which btnConvert_Click treats as needing a format choice.
        /// </summary>
        private void btnMails_Click(object sender, EventArgs e)
        {
            drpMails.Visible = true;
            lblSelect.Visible = true;
            pnl_ALL.Visible = true;
            pnlFilter.Visible = true;
            pnlEmails.Visible = false;
            DefaultColor();
            btnMails.BackColor = Color.WhiteSmoke;

            arrItems.Clear();
            arrItems.Add("Convert To PST (*.pst)");
            arrItems.Add("Convert To NSF (*.nsf)");
            arrItems.Add("Convert To EML (*.eml)");
            arrItems.Add("Convert To EMLx (*.emlx)");
            arrItems.Add("Convert To MSG (*.msg)");
            arrItems.Add("Convert To MBOX (*.mbox)");
            arrItems.Add("Convert To HTML (*.html)");
            arrItems.Add("Convert To MHTML (*.mhtml)");
            arrItems.Add("Convert To PDF (*.pdf)");
            arrItems.Add("Upload to Office 365 (using IMap)");
            arrItems.Add("Convert To TGZ (*.tgz)");

            FillDropDown();
            Program.outType = Program.outTypeEnum.all.ToString();
        }

        /// <summary>
        /// Contact category: hides the filter panel, offers three formats and sets outType to
        /// contacts.
        /// </summary>
        private void btnContacts_Click(object sender, EventArgs e)
        {
            drpMails.Visible = true;
            lblSelect.Visible = true;
            pnl_ALL.Visible = true;
            pnlFilter.Visible = false;
            pnlEmails.Visible = false;
            DefaultColor();
            btnContacts.BackColor = Color.WhiteSmoke;

            arrItems.Clear();
            arrItems.Add("Convert To VCF (*.vcf)");
            arrItems.Add("Convert To CSV (*.csv)");
            arrItems.Add("Convert To Outlook Contacts MSG (*.msg)");
            FillDropDown();
            Program.outType = Program.outTypeEnum.contacts.ToString();
        }

        /// <summary>
        /// Calendar category: hides the filter panel, offers two formats and sets outType to
        /// calendars.
        /// </summary>
        private void btnCalendars_Click(object sender, EventArgs e)
        {
            pnl_ALL.Visible = true;
            drpMails.Visible = true;
            lblSelect.Visible = true;
            pnlFilter.Visible = false;
            pnlEmails.Visible = false;
            DefaultColor();
            btnCalendars.BackColor = Color.WhiteSmoke;
            arrItems.Clear();

            arrItems.Add("Convert To ICS (*.ics)");
            arrItems.Add("Convert To Outlook Calendars MSG (*.msg)");

            FillDropDown();
            Program.outType = Program.outTypeEnum.calendars.ToString();
        }

        /// <summary>
        /// Rebuilds drpMails with the placeholder at index 0 and arrItems after it in order, then
        /// selects the placeholder, so switching category always clears an earlier choice. Index 0
        /// is what btnConvert_Click rejects as no selection.
        /// </summary>
        void FillDropDown()
        {
            drpMails.Items.Clear();
            drpMails.Items.Add("Please select output format from the list");
            foreach (string s in arrItems)
            {
                drpMails.Items.Add(s);
            }
            drpMails.SelectedIndex = 0;
        }

        /// <summary>
        /// Attachment category hides the format list; btnConvert_Click later forces outFileType to
        /// attachment, so any selection still left in the hidden list has no effect.
        /// </summary>
        private void btnAttachments_Click(object sender, EventArgs e)
        {
            pnl_ALL.Visible = true;
            drpMails.Visible = false;
            lblSelect.Visible = false;
            pnlFilter.Visible = true;
            pnlEmails.Visible = false;
            DefaultColor();
            btnAttachments.BackColor = Color.WhiteSmoke;
            Program.outType = Program.outTypeEnum.attachments.ToString();
        }

        /// <summary>
        /// Address category hides the main panel and moves pnlEmails to (15, 9) in its place;
        /// btnConvert_Click sets outFileType to emails for it.
        /// </summary>
        private void btnEmails_Click(object sender, EventArgs e)
        {
            pnl_ALL.Visible = false;
            drpMails.Visible = false;
            lblSelect.Visible = false;
            pnlFilter.Visible = false;
            pnlEmails.Visible = true;
            pnlEmails.Location = new Point(15, 9);
            DefaultColor();
            btnEmails.BackColor = Color.WhiteSmoke;
            Program.outType = Program.outTypeEnum.email.ToString();
        }

        /// <summary>
        /// Selects the first drop-down item and shades the Mails button. Any exception is
        /// swallowed, such as the ArgumentOutOfRangeException that setting index 0 on an empty list
        /// throws, so the form still opens.
        /// </summary>
        private void NewExport_Load(object sender, EventArgs e)
        {
            try
            {
                drpMails.SelectedIndex = 0;
                DefaultColor();
                btnMails.BackColor = Color.WhiteSmoke;
            }
            catch { }
        }

        /// <summary>
        /// Checks run in this order: a format for the three drop-down categories, then a non-blank
        /// output folder, then prior authentication for the Office 365 upload. Each failure shows a
        /// message and returns before any thread starts. Only after the last check is the Save
        /// thread launched.
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            if (Program.outType == Program.outTypeEnum.all.ToString() || Program.outType == Program.outTypeEnum.calendars.ToString() || Program.outType == Program.outTypeEnum.contacts.ToString())
            {
                // Index 0 is the placeholder that FillDropDown inserts.
                if (drpMails.SelectedIndex == 0)
                {
                    MessageBox.Show("Please select output type.");
                    return;
                }
            }
            // Only an empty or whitespace path is refused; the folder itself is not checked here.
            if (txtOutput.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Please select output location.");
                return;
            }
            else
            {
                // The worker reads these static fields rather than the controls, so every option
                // is captured before the thread starts.
                Program.ignoreEmpty = chkIgnoreEmpty.Checked;
                Program.IsSaveAttachments = chkAttachment.Checked;

                // Anything but Primary counts as archive. In the same way, any choice other than
                // names NSF means mails, and any choice other than single MBOX means multiple.
                if (rdPrimary.Checked) Program.ExportType = "primary";
                else Program.ExportType = "archive";

                if (rdNamesNSF.Checked)
                    Program.NSFType = "names";
                else
                    Program.NSFType = "mails";

                Program.isIncludeSent = chkIncludeSent.Checked;
                Program.isCreateSeparate = chkSeparateFile.Checked;

                if (rdSingle.Checked) Program.mboxType = Program.mboxTypeEnum.single.ToString();
                else Program.mboxType = Program.mboxTypeEnum.multiple.ToString();

                // Three labels map to msg. CrawlFolders still tells them apart, because Save turns
                // outType contacts or calendars into the export types contacts and calendars. The
                // placeholder text matches no branch and leaves outFileType as it was.
                if (drpMails.SelectedItem.ToString() == "Convert To PST (*.pst)")
                    Program.outFileType = Program.outFileTypeEnum.pst.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To NSF (*.nsf)")
                    Program.outFileType = Program.outFileTypeEnum.nsf.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To EML (*.eml)")
                    Program.outFileType = Program.outFileTypeEnum.eml.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To EMLx (*.emlx)")
                    Program.outFileType = Program.outFileTypeEnum.emlx.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To MSG (*.msg)")
                    Program.outFileType = Program.outFileTypeEnum.msg.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To MBOX (*.mbox)")
                    Program.outFileType = Program.outFileTypeEnum.mbox.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To HTML (*.html)")
                    Program.outFileType = Program.outFileTypeEnum.html.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To MHTML (*.mhtml)")
                    Program.outFileType = Program.outFileTypeEnum.mhtml.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To PDF (*.pdf)")
                    Program.outFileType = Program.outFileTypeEnum.pdf.ToString();
                else if (drpMails.SelectedItem.ToString() == "Upload to Office 365 (using IMap)")
                    Program.outFileType = Program.outFileTypeEnum.office365.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To TGZ (*.tgz)")
                    Program.outFileType = Program.outFileTypeEnum.tgz.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To ICS (*.ics)")
                    Program.outFileType = Program.outFileTypeEnum.ics.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To Outlook Calendars MSG (*.msg)")
                    Program.outFileType = Program.outFileTypeEnum.msg.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To CSV (*.csv)")
                    Program.outFileType = Program.outFileTypeEnum.csv.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To Outlook Contacts MSG (*.msg)")
                    Program.outFileType = Program.outFileTypeEnum.msg.ToString();
                else if (drpMails.SelectedItem.ToString() == "Convert To VCF (*.vcf)")
                    Program.outFileType = Program.outFileTypeEnum.vcf.ToString();

                // These two categories have no format list, so their output type overrides
                // whatever the chain above picked.
                if (Program.outType == Program.outTypeEnum.attachments.ToString())
                    Program.outFileType = Program.outFileTypeEnum.attachment.ToString();
                if (Program.outType == Program.outTypeEnum.email.ToString())
                    Program.outFileType = Program.outFileTypeEnum.emails.ToString();

                // Authentication is needed only for the Office 365 entry of the mail category.
                if (Program.outType == Program.outTypeEnum.all.ToString() && Program.outFileType == Program.outFileTypeEnum.office365.ToString())
                {
                    if (!Program.isValid)
                    {
                        MessageBox.Show("Please authenticate your account.");
                        return;
                    }
                }
                incr = 0;
                // Start does not wait, so the handler returns while Save runs. Every Program field
                // above is set first because the worker reads them.
                TH = new Thread(Save);
                TH.Start();
            }
        }
        /// <summary>
        /// Runs the whole export on the worker thread. For each source file it keeps that file's
        /// selected folders, opens the store and branches on outFileType: NSF and TGZ have their
        /// own paths, MBOX may open one shared writer, and every other format goes through
        /// CrawlFolders with an export type. A failure in one file is logged and the loop moves on.
        /// The finally block always reports completion, writes the closing log line and shows a
        /// message box.
        /// </summary>
        private void Save()
        {
            try
            {
                incr = 0;
                arrEmail.Clear();
                // Example name: LogFile plus the first 3 hex characters of a new GUID, such as
                // LogFile3fa.txt, so each run usually gets its own file.
                logFile = OutputLocationLogs + "\\LogFile" + Guid.NewGuid().ToString().Substring(0, 3) + ".txt";
                logFile = CollapseDoubledSeparators(logFile);

                try
                {
                    System.IO.File.AppendAllText(logFile, "Start Logs");
                }
                catch { }

                ShowMessage(0, string.Empty);

                // The header has 34 quoted columns ending in Notes and a CRLF. A row placed under
                // it lines up only if it lists its fields in the same order.
                if (Program.outFileType == Program.outFileTypeEnum.csv.ToString())
                {
                    SBContactHeader = new StringBuilder();
                    SBContactHeader.Append("\"Display Name\",");
                    SBContactHeader.Append("\"First Name\",");
                    SBContactHeader.Append("\"Middle Name\",");
                    SBContactHeader.Append("\"Nick Name\",");
                    SBContactHeader.Append("\"Last Name\",");
                    SBContactHeader.Append("\"Business Home Page\",");
                    SBContactHeader.Append("\"Home Address\",");
                    SBContactHeader.Append("\"Home City\",");
                    SBContactHeader.Append("\"Home State\",");
                    SBContactHeader.Append("\"Home Country\",");
                    SBContactHeader.Append("\"Home Street\",");
                    SBContactHeader.Append("\"Home Address PO Box\",");
                    SBContactHeader.Append("\"Home Postal Code\",");
                    SBContactHeader.Append("\"Home Country Code\",");
                    SBContactHeader.Append("\"Business Address\",");
                    SBContactHeader.Append("\"Business City\",");
                    SBContactHeader.Append("\"Business State\",");
                    SBContactHeader.Append("\"Business Country\",");
                    SBContactHeader.Append("\"Business Street\",");
                    SBContactHeader.Append("\"Business Address PO Box\",");
                    SBContactHeader.Append("\"Business Postal Code\",");
                    SBContactHeader.Append("\"Business Country Code\",");
                    SBContactHeader.Append("\"Company\",");
                    SBContactHeader.Append("\"Department Name\",");
                    SBContactHeader.Append("\"Title\",");
                    SBContactHeader.Append("\"Business Telephone Number\",");
                    SBContactHeader.Append("\"Default Telephone Number\",");
                    SBContactHeader.Append("\"Primary Telephone Number\",");
                    SBContactHeader.Append("\"Business Fax\",");
                    SBContactHeader.Append("\"E-mail Address\",");
                    SBContactHeader.Append("\"E-mail 1 Address\",");
                    SBContactHeader.Append("\"E-mail 2 Address\",");
                    SBContactHeader.Append("\"E-mail 3 Address\",");
                    SBContactHeader.Append("\"Notes\"\r\n");
                }

                // Declared outside the file loop. It holds an open PST output only while the
                // current source is being converted to PST, and stays null for every other format.
                PersonalStorage destPst = null;

                foreach (string myFileName in Program.arrFiles)
                {
                    Program.cFileName = myFileName;
                    // Folders are matched to this source by ParentFile without regard to case. A
                    // file with no selected folders is skipped without being opened.
                    List<NodeClass> selectedFolders = Program.arrSelectedFolders.FindAll(p => p.ParentFile.ToLower() == myFileName.ToLower());
                    if (selectedFolders.Count == 0) continue;
                    Program.currentFileName = Path.GetFileNameWithoutExtension(myFileName);
                    // A long name is cut to 19 characters plus a dot, so a 25-character name
                    // becomes 20 characters.
                    if (Program.currentFileName.Length > 20) Program.currentFileName = Program.currentFileName.Substring(0, 19) + ".";
                    // True for each outType value that the category handlers assign.
                    if (Program.outType == Program.outTypeEnum.all.ToString() || Program.outType == Program.outTypeEnum.attachments.ToString() || Program.outType == Program.outTypeEnum.email.ToString() || Program.outType == Program.outTypeEnum.contacts.ToString() || Program.outType == Program.outTypeEnum.calendars.ToString())
                    {
                        #region CreatePST
                        if (Program.outFileType == Program.outFileTypeEnum.pst.ToString())
                        {
                            try
                            {
                                ShowMessage(0, string.Empty);
                                // Name is the filename-safe source name, an underscore, 2 GUID hex
                                // characters (256 possible suffixes) and .pst.
                                string toPSTFile = OutputLocation + "\\" + GetSafeFilename(Path.GetFileNameWithoutExtension(myFileName).Trim()) + "_" + Guid.NewGuid().ToString().Substring(0, 2).Trim() + ".pst";
                                destPst = PersonalStorage.Create(toPSTFile, FileFormatVersion.Unicode);
                            }
                            catch (Exception ex)
                            {
                                // On failure the crawl still runs, and CreateNewPST receives null
                                // as its destination.
                                destPst = null;
                                try
                                {
                                    System.IO.File.AppendAllText(logFile, ex.ToString());
                                }
                                catch { }
                            }
                        }
                        #endregion

                        try
                        {
                            pst = PersonalStorage.FromFile(myFileName);
                        }
                        catch (Exception ex)
                        {
                            // A source file that cannot be opened is logged and skipped, with the
                            // destination created for it closed.
                            try
                            {
                                System.IO.File.AppendAllText(logFile, ex.ToString());
                            }
                            catch { }
                            if (destPst != null) destPst.Dispose();
                            continue;
                        }

                        RootFolderPath = pst.RootFolder.RetrieveFullPath();

                        // Every format except mbox takes this branch.
                        if (Program.outFileType == Program.outFileTypeEnum.eml.ToString() || Program.outFileType == Program.outFileTypeEnum.emlx.ToString() || Program.outFileType == Program.outFileTypeEnum.msg.ToString() || Program.outFileType == Program.outFileTypeEnum.html.ToString() || Program.outFileType == Program.outFileTypeEnum.mhtml.ToString() || Program.outFileType == Program.outFileTypeEnum.pdf.ToString() || Program.outFileType == Program.outFileTypeEnum.attachment.ToString() || Program.outFileType == Program.outFileTypeEnum.emails.ToString() || Program.outFileType == Program.outFileTypeEnum.contacts.ToString() || Program.outFileType == Program.outFileTypeEnum.tgz.ToString() || Program.outFileType == Program.outFileTypeEnum.ics.ToString() || Program.outFileType == Program.outFileTypeEnum.vcf.ToString() || Program.outFileType == Program.outFileTypeEnum.nsf.ToString() || Program.outFileType == Program.outFileTypeEnum.csv.ToString() || Program.outFileType == Program.outFileTypeEnum.office365.ToString() || Program.outFileType == Program.outFileTypeEnum.pst.ToString())
                        {
                            try
                            {
                                // With separate files on, addresses are collected per source file.
                                // Otherwise arrEmail keeps growing across files until the single
                                // list is written after the loop.
                                if (Program.isCreateSeparate) arrEmail.Clear();

                                if (Program.outFileType == Program.outFileTypeEnum.nsf.ToString())
                                {
                                    START_NSF(selectedFolders, myFileName, pst);
                                }
                                else if (Program.outFileType == Program.outFileTypeEnum.tgz.ToString())
                                {
                                    // Staging folder named after the source plus 5 GUID
                                    // characters. The crawl writes items into it, and CreateTGZ
                                    // then packs it into the output .tgz.
                                    string FolderTGZ = Path.GetFileNameWithoutExtension(myFileName) + "_" + Guid.NewGuid().ToString().Substring(0, 5).Trim();
                                    FolderTGZ = GetSafeFilename(FolderTGZ);
                                    string TempPath = TempFolder + "\\" + FolderTGZ;
                                    // Path.GetTempPath already ends with a separator, so appending
                                    // one more gives a doubled backslash that this replaces.
                                    TempPath = TempPath.Replace(@"\\", @"\");
                                    if (!Directory.Exists(TempPath)) Directory.CreateDirectory(TempPath);
                                    CrawlFoldersTGZ(pst.RootFolder.GetSubFolders(), selectedFolders, myFileName, pst, Program.outFileType, TempPath);

                                    string TGZPath = OutputLocation + "\\" + GetSafeFilename(Path.GetFileNameWithoutExtension(myFileName) + "_" + Guid.NewGuid().ToString().Substring(0, 2).Trim()) + ".tgz";
                                    CreateTGZ(TempPath, TGZPath);


                                    // After packing, only .eml files are deleted from staging;
                                    // other files stay.
                                    foreach (var f in Directory.GetFiles(TempPath, "*", SearchOption.AllDirectories))
                                    {
                                        if (!f.ToLower().EndsWith(".eml")) continue;
                                        try
                                        {
                                            System.IO.File.Delete(f);
                                        }
                                        catch { }
                                    }
                                    // Directories are removed deepest first. Each path is listed
                                    // after its parent, so the reversed list visits children
                                    // before parents, and a parent is empty by the time its turn
                                    // comes. Folders still holding files are skipped, and a failed
                                    // delete is ignored. The staging root is not in the list and
                                    // remains.
                                    ArrayList arrFolders = new ArrayList();
                                    foreach (var f in Directory.GetDirectories(TempPath, "*", SearchOption.AllDirectories))
                                    {
                                        arrFolders.Add(f);
                                    }
                                    arrFolders.Reverse();
                                    foreach (string fname in arrFolders)
                                    {
                                        if (Directory.GetFiles(fname).Length > 0) continue;
                                        try
                                        {
                                            Directory.Delete(fname);
                                        }
                                        catch { }
                                    }

                                }
                                else
                                {
                                    // Export type is normally outFileType, such as eml, which
                                    // CrawlFolders hands to ExtractEML. The contact and calendar
                                    // categories replace it so that CrawlFolders filters by folder
                                    // class instead.
                                    string exportType = Program.outFileType;
                                    if (Program.outType == Program.outTypeEnum.contacts.ToString()) exportType = "contacts";
                                    else if (Program.outType == Program.outTypeEnum.calendars.ToString()) exportType = "calendars";

                                    SBContact = new StringBuilder();
                                    Program.PSTRootFolder = pst.RootFolder.DisplayName;
                                    CrawlFolders(pst.RootFolder.GetSubFolders(), selectedFolders, myFileName, pst, exportType, destPst);
                                }
                            }
                            catch (Exception ex)
                            {
                                try
                                {
                                    System.IO.File.AppendAllText(logFile, ex.ToString());
                                }
                                catch { }
                            }

                            // The contact CSV is written once per source file after its crawl,
                            // even when the crawl threw.
                            if (Program.outFileType == Program.outFileTypeEnum.csv.ToString() && Program.outType == Program.outTypeEnum.contacts.ToString())
                            {
                                Create_Contacts_CSV_For_Each_File(myFileName);
                            }
                            try
                            {
                                // Per-file address list, only when separate files are on.
                                if (Program.isCreateSeparate)
                                {
                                    if (Program.outFileType == Program.outFileTypeEnum.emails.ToString())
                                    {
                                        Create_CSV_TXT_Selected_Email_Addresses(myFileName);
                                    }
                                }
                            }
                            catch { }
                        }
                        else if (Program.outFileType == Program.outFileTypeEnum.mbox.ToString())
                        {
                            try
                            {
                                // Single mode opens one MboxrdStorageWriter file, single_XX.mbox,
                                // inside a folder named after the source file with its extension.
                                // Multiple mode opens no writer here and leaves output to
                                // ExtractMBox.
                                if (Program.mboxType == Program.mboxTypeEnum.single.ToString())
                                {
                                    string FolderName = GetSafeFilename(Path.GetFileName(myFileName));
                                    string MBOXPath = OutputLocation + "\\" + FolderName;
                                    MBOXPath = CollapseDoubledSeparators(MBOXPath);
                                    if (!Directory.Exists(MBOXPath)) Directory.CreateDirectory(MBOXPath);
                                    string singleFile = MBOXPath + "\\single_" + Guid.NewGuid().ToString().Substring(0, 2) + ".mbox";
                                    writerSingle = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(singleFile, false);
                                }
                                CrawlFolders(pst.RootFolder.GetSubFolders(), selectedFolders, myFileName, pst, Program.outFileType, null);
                                // Disposed only after the crawl, so every folder writes into the
                                // same open file.
                                if (Program.mboxType == Program.mboxTypeEnum.single.ToString()) writerSingle.Dispose();
                            }
                            catch { }
                        }
                        // Closes the source store for this file, whichever branch ran.
                        try
                        {
                            pst.Dispose();
                        }
                        catch { }
                    }

                    // Closes this source's PST output; for any other format destPst is null and
                    // nothing happens.
                    try
                    {
                        if (destPst != null)
                        {
                            destPst.Dispose();
                        }
                    }
                    catch { }
                }

                // Without separate files, the addresses from every source go into one list written
                // after the loop.
                if (Program.outFileType == Program.outFileTypeEnum.emails.ToString() && !Program.isCreateSeparate)
                {
                    Create_CSV_TXT_ALL_Email_Addresses();
                }
            }
            catch (Exception er)
            {
                try
                {
                    pst.Dispose();
                    System.IO.File.AppendAllText(logFile, er.ToString());
                }
                catch { }
            }
            finally
            {
                // Runs on success and on failure alike.
                ShowMessage(-2, string.Empty);
                try
                {
                    System.IO.File.AppendAllText(logFile, Environment.NewLine + "End... Logging...");
                }
                catch { }

                MessageBox.Show("Required files successfully created." + Environment.NewLine + "As you are using trial version, so maximum 10 items per folder will get processed." + Environment.NewLine + "Click on buy to purchase the full version.");
            }
        }


        #region Crawl
        /// <summary>
        /// Walks a folder tree depth-first, parent before children, and exports only folders whose
        /// EntryIdString matches a selected node's EntryID. Subfolders are always visited, so a
        /// selected folder under an unselected or empty parent is still exported. An exception
        /// stops the rest of this level and is logged. Each recursive call has its own try, so the
        /// caller's level carries on with its next sibling.
        /// </summary>
        private void CrawlFolders(FolderInfoCollection collection, List<NodeClass> results, string fileName, PersonalStorage Frompst, string exportType, PersonalStorage toPst)
        {
            try
            {
                foreach (FolderInfo folder in collection)
                {
                    NodeClass node = results.Find(p => p.EntryID == folder.EntryIdString);
                    if (node != null)
                    {
                        // Reduces to: export when empty folders are not ignored, or when the
                        // folder holds at least one item.
                        if ((Program.ignoreEmpty && folder.ContentCount > 0) || !Program.ignoreEmpty)
                        {
                            // Under the mail category, eml, emlx, msg, html, mhtml and pdf are not
                            // named here and all reach ExtractEML.
                            if (exportType == "pst") CreateNewPST(folder, fileName, Frompst, toPst);
                            else if (exportType == "mbox") ExtractMBox(folder, fileName, Frompst);
                            else if (exportType == "attachment") ExtractAttachment(folder, Frompst, fileName);
                            else if (exportType == "emails") ExtractEmailAddress(folder, Frompst);
                            else if (exportType == "contacts")
                            {
                                // Only folders whose class is exactly IPF.Contact are exported;
                                // the boolean tells Extract_Contacts whether the output is CSV.
                                if (folder.ContainerClass == "IPF.Contact")
                                {
                                    if (Program.outFileType == Program.outFileTypeEnum.csv.ToString())
                                        Extract_Contacts(folder, fileName, true, Frompst);
                                    else
                                        Extract_Contacts(folder, fileName, false, Frompst);
                                }
                            }
                            else if (exportType == "calendars")
                            {
                                // Only folders whose class is exactly IPF.Appointment are
                                // exported.
                                if (folder.ContainerClass == "IPF.Appointment")
                                    Extract_Calendar(folder, fileName, Frompst);
                            }
                            else if (exportType == "office365")
                            {
                                // The upload receives the source file name without its extension.
                                Upload_Folders_365(folder, Path.GetFileNameWithoutExtension(fileName), Frompst);
                            }
                            else
                            {
                                ExtractEML(folder, fileName, Frompst);
                            }
                        }
                    }

                    FolderInfoCollection children = folder.GetSubFolders();
                    if (children.Count > 0)
                    {
                        CrawlFolders(children, results, fileName, Frompst, exportType, toPst);
                    }
                }
            }
            catch (Exception x)
            {
                try
                {
                    System.IO.File.AppendAllText(logFile, x.ToString());
                }
                catch { }
            }

        }
        /// <summary>
        /// Uses the same selection, empty-folder rule and depth-first walk as CrawlFolders, but
        /// every chosen folder goes to ExtractTGZ with the one staging path for this source file.
        /// </summary>
        private void CrawlFoldersTGZ(FolderInfoCollection collection, List<NodeClass> results, string fileName, PersonalStorage pst, string exportType, string TempPath)
        {
            try
            {
                foreach (FolderInfo folder in collection)
                {
                    NodeClass node = results.Find(p => p.EntryID == folder.EntryIdString);

                    if (node != null)
                    {
                        if ((Program.ignoreEmpty && folder.ContentCount > 0) || !Program.ignoreEmpty)
                            ExtractTGZ(folder, fileName, TempPath, pst);
                    }

                    FolderInfoCollection children = folder.GetSubFolders();
                    if (children.Count > 0)
                    {
                        CrawlFoldersTGZ(children, results, fileName, pst, exportType, TempPath);
                    }
                }
            }
            catch (Exception x)
            {
                try
                {
                    System.IO.File.AppendAllText(logFile, x.ToString());
                }
                catch { }
            }
        }

        #endregion

        /// <summary>
        /// Email address extraction
        /// </summary>
        void Create_CSV_TXT_ALL_Email_Addresses()
        {
            try
            {
                string EmailsFile = OutputLocation + "\\All_Email_Addresses_" + Guid.NewGuid().ToString().Substring(0, 2) + ".txt";
                EmailsFile = CollapseDoubledSeparators(EmailsFile);
                StringBuilder sb = new StringBuilder();
                foreach (string s in arrEmail)
                {
                    sb.AppendLine(s.Trim());
                }
                System.IO.File.WriteAllText(EmailsFile, sb.ToString());
            }
            catch { }
        }


        /// <summary>
        /// Writes this file's arrEmail entries, trimmed, to Email_Addresses_XX.txt inside a folder
        /// named after the source file with its extension included. The folder is created if
        /// needed, and errors go to the log.
        /// </summary>
        void Create_CSV_TXT_Selected_Email_Addresses(string myFileName)
        {
            try
            {
                string FolderName = GetSafeFilename(Path.GetFileName(myFileName));
                string path = OutputLocation + "\\" + FolderName;
                path = CollapseDoubledSeparators(path);
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);

                StringBuilder sb = new StringBuilder();
                foreach (string s in arrEmail)
                {
                    sb.AppendLine(s.Trim());
                }
                System.IO.File.WriteAllText(path + "\\Email_Addresses_" + Guid.NewGuid().ToString().Substring(0, 2) + ".txt", sb.ToString());
            }
            catch (Exception ex)
            {
                try
                {
                    System.IO.File.AppendAllText(logFile, ex.ToString());
                }
                catch { }
            }
        }

        /// <summary>
        /// Controls read and changed by the handlers above; they are set up by InitializeComponent,
        /// which the constructor calls.
        /// </summary>
        private Panel pnl_ALL;
        private ProgressBar pbBlocks;
        private TextBox txtOutput;
        private Label lblBrowse;
        private Button btnBrowseOutput;
        private Button btnConvert;
        private ComboBox drpMails;
        private Label lblSelect;
        private ToolStrip toolStrip1;
        private ToolStripButton btnMails;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnContacts;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnCalendars;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnAttachments;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton btnEmails;
        private Panel pnlFilter;
        private Panel pnlAll;
        private Panel pnlEmails;
        private Label label9;
        private Label label10;
        private CheckBox chkIncludeSent;
        private CheckBox chkSeparateFile;
        private TextBox txtFolder;
        private ProgressBar pbMarquee;
        private CheckBox chkFilter;
        private Label lblFilter;
        private Label label2;
        private LinkLabel lnkCheckQuery;
        private FolderBrowserDialog folderBrowserDialog1;
        private CheckBox chkAttachment;
        private Panel pnlMBox;
        private GroupBox groupBox1;
        private RadioButton rdSingle;
        private RadioButton rdMultiple;
        private Label label11;
        private Label label8;
        private Label label7;
        private Label label6;
        private CheckBox chkIgnoreEmpty;
        private Panel pnlNSF;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private GroupBox groupBox2;
        private RadioButton rdNamesNSF;
        private RadioButton rdMailsNSF;
        private Panel pnlOffice365;
        private Label lblSuccess;
        private Button btnAuthenticate;
        private ToolTip toolTip1;
        private ToolTip toolTip2;
        private GroupBox groupBox3;
        private LinkLabel linkLabel2;
        private LinkLabel linkLabel1;
        private RadioButton rdArchieve;
        private RadioButton rdPrimary;
        private Label label3;
        private Button btnPause;
        private Button btnStop;

        private Button btnResume;
        private Label label4;
        private Label label1;

        private System.ComponentModel.IContainer components = null;
    }
}
