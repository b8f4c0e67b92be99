/*
 * Exports selected folders of an Outlook storage file: into a Notes database, as saved
 * attachments, as collected e-mail addresses, or uploaded to an Exchange/Office 365 mailbox. It
 * also holds the export form's handlers for filters, output location, login, pause, resume and
 * stop. The exporters run on a worker thread and report progress through ShowFolder and
 * ShowMessage, which marshal to the UI thread. They share form-level state: the running counter
 * incr, the per-folder cap counter TempIncr, logFile, OutputLocation, and Program's static query
 * and export settings. Nearly every failure is appended to logFile instead of being thrown, so a
 * failing item or folder lets the run go on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Mapi;
using Domino;
using Aspose.Email.Storage.Pst;


namespace OstFileExporter
{
    public partial class NewExport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Exports each node in results from pst into a new Notes database copied from a template
        /// in the application folder. For every node it walks the storage folder tree to the
        /// matching FolderInfo and hands that folder to createNSFMails or createNSFContacts. It
        /// disposes pst when it finishes, so the caller must not use that storage again.
        /// </summary>
        private void START_NSF(List<NodeClass> results, string file, PersonalStorage pst)
        {

            try
            {
                // Builds a unique output name from the source file name plus three GUID
                // characters, e.g. OutputLocation "C:\Out" and file "D:\box.pst" give something
                // like "C:\Out\box_3fa.nsf".
                string outfile = OutputLocation + "\\" + Path.GetFileNameWithoutExtension(file) + "_" + Guid.NewGuid().ToString().Substring(0, 3).Trim() + ".nsf";

                DFolder = AppDomain.CurrentDomain.BaseDirectory;
                NotesDatabase templateDb;
                // The Notes session is created and initialized before any database call, and it is
                // kept in m_session.
                m_session = new Domino.NotesSession();
                m_session.Initialize("");
                ShowFolder("Processing...please wait...");
                // Only "names" and "mails" create a database. With any other NSFType no copy is
                // made, and the per-folder step below exports nothing.
                if (Program.NSFType == "names")
                {
                    templateDb = m_session.GetDatabase("", DFolder + "\\contact.nsf", true);
                    // The template is opened and CreateCopy writes the new database to outfile.
                    // The copy is kept in dbContact here and in dbMail for mails.
                    dbContact = templateDb.CreateCopy("", outfile);
                }
                else if (Program.NSFType == "mails")
                {
                    templateDb = m_session.GetDatabase("", DFolder + "\\mail.nsf", true);
                    dbMail = templateDb.CreateCopy("", outfile);
                }

                try
                {
                    foreach (var item in results)
                    {
                        string fullpath = item.NodeFullPath;
                        try
                        {
                            // Nodes with an empty path are skipped.
                            if (fullpath == string.Empty) continue;
                            string f = string.Empty;
                            try
                            {
                                // Strips the root folder's display name from the node path, e.g.
                                // "Personal Folders\Inbox\Work" becomes "Inbox\Work". A blank name
                                // or an exception leaves f empty, and the next step falls back to
                                // the full path.
                                if (pst.RootFolder.DisplayName.Trim() != string.Empty)
                                    f = fullpath.Replace(pst.RootFolder.DisplayName + "\\", string.Empty);
                            }
                            catch
                            {
                            }

                            if (f == string.Empty) f = fullpath;
                            // A leading backslash would make the first Split element empty, so it
                            // is removed before splitting.
                            if (f.StartsWith("\\"))
                                f = f.Substring(1, f.Length - 1);

                            string[] folderArr = f.Split('\\');
                            Aspose.Email.Storage.Pst.FolderInfo fi = null;
                            // Walks down one level per path segment, starting from the root. A
                            // null result stops the walk, and the node is then skipped because fi
                            // stays null.
                            foreach (string folder in folderArr)
                            {
                                try
                                {
                                    if (fi == null)
                                        fi = pst.RootFolder.GetSubFolder(folder);
                                    else
                                        fi = fi.GetSubFolder(folder);
                                    if (fi == null)
                                        break;
                                }
                                catch (Exception ex)
                                {
                                    // A GetSubFolder exception is logged and the walk carries on
                                    // with the next segment from the last folder that resolved.
                                    File.AppendAllText(logFile, ex.ToString());
                                }
                            }

                            if (fi != null)
                            {
                                // Equivalent to "!ignoreEmpty || ContentCount > 0", so folders
                                // with no items are skipped only when ignoreEmpty is set.
                                if ((Program.ignoreEmpty && fi.ContentCount > 0) || !Program.ignoreEmpty)
                                {
                                    if (Program.NSFType == "mails")
                                        createNSFMails(fi, pst);
                                    else if (Program.NSFType == "names")
                                        createNSFContacts(fi, pst);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // One failing node is logged and the loop moves on to the next node.
                            File.AppendAllText(logFile, ex.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    File.AppendAllText(logFile, ex.ToString());
                }

                // Runs after all nodes, whether or not any of them failed.
                pst.Dispose();
                ShowMessage(-2, string.Empty);
            }
            catch (Exception ex)
            {
                File.AppendAllText(logFile, ex.ToString());
            }
        }

        /// <summary>
        /// Packs SourceDir into a gzip-compressed tar at TargetFileName. Failures from AddDirRoot
        /// and WriteTarGz are written to logFile and nothing is thrown back to the caller.
        /// </summary>
        private void CreateTGZ(string SourceDir, string TargetFileName)
        {
            try
            {
                ShowFolder("Creating TGZ...please wait...");
                Chilkat.Tar tar = new Chilkat.Tar();
                // The tar is written in GNU format.
                tar.WriteFormat = "gnu";
                bool success = tar.AddDirRoot(SourceDir);
                if (!success) File.AppendAllText(logFile, "Could not add " + SourceDir + " to the TGZ." + Environment.NewLine);
                bool success1 = tar.UnlockComponent("CHILKAT_UNLOCK_CODE");
                success = tar.WriteTarGz(TargetFileName);
                if (!success) File.AppendAllText(logFile, "Could not write " + TargetFileName + "." + Environment.NewLine);
            }
            catch (Exception ex)
            {
                File.AppendAllText(logFile, ex.ToString());
            }
        }

        /// <summary>
        /// Saves the attachments of at most ten messages in folder into a directory named after
        /// fileName, using ExportFILE for each attachment. When a query filter is active, only the
        /// messages the query matches are visited.
        /// </summary>
        private void ExtractAttachment(Aspose.Email.Storage.Pst.FolderInfo folder, PersonalStorage pst, string fileName)
        {
            try
            {
                // TempIncr is shared form state, so it is reset here before it counts this
                // folder's messages.
                TempIncr = 0;
                IEnumerable<string> id = folder.EnumerateMessagesEntryId();
                // In query mode the full entry-id enumeration is replaced by the EntryIdString of
                // each message the query matches.
                if (Program.isQuery) id = System.Linq.Enumerable.Select(folder.GetContents(Program.MyQuery), info => info.EntryIdString);

                foreach (string item in id)
                {
                    TempIncr++;
                    // TempIncr is incremented before the test, so the eleventh message breaks the
                    // loop and at most ten messages are processed.
                    if (TempIncr > 10)
                    {
                        break;
                    }

                    // incr is not reset here, so the progress count keeps running across folders
                    // and across the different export methods.
                    ShowMessage(incr = incr + 1, folder.DisplayName);
                    MapiAttachmentCollection mess = pst.ExtractAttachments(item);

                    if (mess.Count != 0)
                    {
                        foreach (MapiAttachment attachment in mess)
                        {
                            try
                            {
                                // Attachments without a long file name are not exported.
                                if (!string.IsNullOrEmpty(attachment.LongFileName))
                                {
                                    ExportFILE(attachment, fileName);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing attachment is logged and the rest of the message's
                                // attachments are still tried.
                                File.AppendAllText(logFile, ex.ToString());
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                File.AppendAllText(logFile, ex.ToString());
            }
        }

        /// <summary>
        /// Writes one attachment into OutputLocation\&lt;safe fileName&gt;, creating that directory
        /// when needed. The file name is prefixed with a running number.
        /// </summary>
        private void ExportFILE(MapiAttachment attachment, string fileName)
        {
            try
            {
                // Attachments with zero bytes of data are skipped without taking a number.
                if (attachment.BinaryData.Length == 0) return;

                string str = GetSafeFilename(Path.GetFileName(fileName));
                string tmpRandomName = OutputLocation + "\\" + str;

                tmpRandomName = CollapseDoubledSeparators(tmpRandomName);
                if (!System.IO.Directory.Exists(tmpRandomName))
                {
                    System.IO.Directory.CreateDirectory(tmpRandomName);
                }
                // AttachmentCount is incremented before the name is built, so files are numbered
                // from 1 across all calls, e.g. two "report.pdf" attachments become "1_report.pdf"
                // and "2_report.pdf". The number is taken even when Save fails.
                AttachmentCount = AttachmentCount + 1;
                string attachmentName = returnValidFileName(Path.GetFileName(attachment.LongFileName));
                string toaddress = tmpRandomName + "\\" + AttachmentCount.ToString() + "_" + attachmentName;

                attachment.Save(toaddress);
            }
            catch (Exception ex)
            {
                File.AppendAllText(logFile, ex.ToString());
            }
        }

        /// <summary>
        /// Adds recipient addresses, and optionally sender addresses, from the first ten messages
        /// of folderInfo to the shared arrEmail list. Addresses are de-duplicated, and only values
        /// containing "@" are kept.
        /// </summary>
        private void ExtractEmailAddress(Aspose.Email.Storage.Pst.FolderInfo folderInfo, PersonalStorage pst)
        {
            try
            {
                int TotalMessages = folderInfo.ContentCount;
                int start = 0;
                // An empty folder returns at once without touching TempIncr or arrEmail.
                if (TotalMessages == 0)
                    return;

                MessageInfoCollection messages = null;
                try
                {
                    // Only the first ten items are fetched. If GetContents throws, messages stays
                    // null and the foreach below throws; the outer catch logs that exception.
                    messages = folderInfo.GetContents(start, 10);
                }
                catch (Exception ex)
                {
                    try
                    {
                        File.AppendAllText(logFile, ex.ToString());
                    }
                    catch
                    {

                    }
                }

                TempIncr = 0;
                foreach (MessageInfo msginfo in messages)
                {
                    TempIncr++;
                    if (TempIncr > 10)
                    {
                        break;
                    }
                    try
                    {
                        ShowMessage(incr = incr + 1, folderInfo.DisplayName);
                        MapiMessage message = pst.ExtractMessage(msginfo);
                        string EmailAddress = string.Empty;
                        foreach (Aspose.Email.Mapi.MapiRecipient item in message.Recipients)
                        {
                            if (item != null)
                            {
                                if (item.EmailAddress != null)
                                {
                                    try
                                    {
                                        EmailAddress = item.EmailAddress;
                                        EmailAddress = EmailAddress.Replace("'", string.Empty);

                                        if (!arrEmail.Contains(EmailAddress))
                                        {
                                            if (EmailAddress.Contains("@"))
                                            {
                                                arrEmail.Add(EmailAddress);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }

                                    // The sender check is nested inside the recipient loop, so it
                                    // runs once per recipient with an address and not at all for a
                                    // message without one. The Contains check on arrEmail keeps it
                                    // from being added more than once.
                                    if (Program.isIncludeSent)
                                    {
                                        if (message.SenderEmailAddress != null)
                                        {
                                            if (message.Headers["From"] != null)
                                            {
                                                try
                                                {
                                                    EmailAddress = message.Headers["From"].Trim();
                                                    EmailAddress = BetweenString(EmailAddress);
                                                    EmailAddress = EmailAddress.Replace("'", string.Empty);
                                                    if (!arrEmail.Contains(EmailAddress))
                                                    {
                                                        if (EmailAddress.Contains("@"))
                                                        {
                                                            arrEmail.Add(EmailAddress);
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            else
                                            {
                                                try
                                                {
                                                    // Without a From header, SenderEmailAddress is
                                                    // lowercased and trimmed before the same apostrophe,
                                                    // duplicate and "@" checks.
                                                    EmailAddress = (message.SenderEmailAddress).ToLower().Trim();
                                                    EmailAddress = EmailAddress.Replace("'", string.Empty);
                                                    if (!arrEmail.Contains(EmailAddress))
                                                    {
                                                        if (EmailAddress.Contains("@"))
                                                        {
                                                            arrEmail.Add(EmailAddress);
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing message is logged and the next message is tried.
                        File.AppendAllText(logFile, ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(logFile, ex.ToString());
            }
        }

        private string BetweenString(string TEXT)
        {
            try
            {
                int openingIndex = TEXT.IndexOf("<");
                if (openingIndex == -1)
                    return TEXT;
                int closingIndex = TEXT.IndexOf(">", openingIndex);
                // When no ">" follows "<", closingIndex is -1 and Substring throws. The catch then
                // logs the exception and returns "", which callers drop because it has no "@".
                string returnValue = TEXT.Substring(openingIndex + 1, closingIndex - openingIndex - 1);
                return returnValue;
            }
            catch (Exception ex)
            {
                File.AppendAllText(logFile, ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// Delegate type that ShowFolder uses to call itself again on the UI thread.
        /// </summary>
        private delegate void _ShowFolder(string Mess);

        /// <summary>
        /// Shows a status text in txtFolder, combining Program.currentFileName with Mess. The
        /// exporters call it from the worker thread.
        /// </summary>
        private void ShowFolder(string Mess)
        {
            try
            {
                // When called off the UI thread, it re-invokes itself through the form's Invoke,
                // which blocks until the UI thread has set the text.
                if (txtFolder.InvokeRequired)
                {
                    _ShowFolder d = new _ShowFolder(ShowFolder);
                    this.Invoke(d, new object[] { Mess });
                }
                else
                {
                    txtFolder.Text = "Processing...{" + Program.currentFileName + "}..." + Mess;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    File.AppendAllText(logFile, ex.ToString());
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Switches query filtering on or off. While checked, it opens FilterForm modally and keeps
        /// the filter only if that dialog leaves a non-blank Program.MyQuery. Program.isQuery, set
        /// here, is what ExtractAttachment and Upload_Folders_365 read to choose query results over
        /// full folder contents.
        /// </summary>
        private void chkFilter_Click(object sender, EventArgs e)
        {
            if (chkFilter.Checked)
            {
                FilterForm filterForm = new FilterForm();
                filterForm.ShowDialog();

                // A null query or one whose text is blank turns filtering back off and unchecks
                // the box, so the checkbox always matches isQuery.
                if (Program.MyQuery != null && Program.MyQuery.ToString().Trim() != string.Empty)
                {
                    lnkCheckQuery.Visible = true;
                    Program.isQuery = true;
                    chkFilter.Checked = true;
                }
                else
                {
                    lnkCheckQuery.Visible = false;
                    Program.isQuery = false;
                    chkFilter.Checked = false;
                }
            }
            else
            {
                lnkCheckQuery.Visible = false;
                Program.isQuery = false;
                chkFilter.Checked = false;
                // Unchecking also discards the query, so turning the filter on again starts from
                // the FilterForm dialog.
                Program.MyQuery = null;
            }
        }

        /// <summary>
        /// Opens the CheckQuery dialog modally; the link is visible only while a query is active.
        /// </summary>
        private void lnkCheckQuery_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CheckQuery ch = new CheckQuery();
            ch.ShowDialog();
        }

        /// <summary>
        /// The dialog's result is not checked, so cancelling assigns whatever SelectedPath already
        /// holds. The same path is used both as the log location and as OutputLocation.
        /// </summary>
        private void btnBrowseOutput_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.ShowDialog();
            txtOutput.Text = folderBrowserDialog1.SelectedPath;
            OutputLocationLogs = folderBrowserDialog1.SelectedPath;

            OutputLocation = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// Adapts the form to the chosen output format by matching the exact display text of the
        /// selected item. Only HTML and PDF offer the attachment checkbox.
        /// </summary>
        private void drpMails_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnConvert.Text = "Convert Now";
            lblBrowse.Text = "Select Output Location";
            if (drpMails.SelectedItem.ToString() == "Convert To HTML (*.html)")
            {
                chkAttachment.Visible = true;
                chkAttachment.Text = "Save Attachments and provide link in HTML File";
            }
            else if (drpMails.SelectedItem.ToString() == "Convert To PDF (*.pdf)")
            {
                chkAttachment.Visible = true;
                chkAttachment.Text = "Save Attachments and provide link in PDF File";
            }
            else
                chkAttachment.Visible = false;

            // All three option panels are hidden first, and at most one is then shown at the same
            // position (97, 229), so they never overlap.
            pnlMBox.Visible = false;
            pnlNSF.Visible = false;
            pnlOffice365.Visible = false;

            if (drpMails.SelectedItem.ToString() == "Convert To NSF (*.nsf)")
            {
                pnlNSF.Visible = true;
                pnlNSF.Location = new Point(97, 229);
                pnlNSF.Enabled = true;
            }
            else if (drpMails.SelectedItem.ToString() == "Convert To MBOX (*.mbox)")
            {
                pnlMBox.Location = new Point(97, 229);
                pnlMBox.Enabled = true;
                pnlMBox.Visible = true;
            }
            else if (drpMails.SelectedItem.ToString() == "Upload to Office 365 (using IMap)")
            {
                pnlOffice365.Visible = true;
                pnlOffice365.Location = new Point(97, 229);
                pnlOffice365.Enabled = true;
                btnConvert.Text = "Start Uploading";
                lblBrowse.Text = "Select Log File Location";
            }
        }

        /// <summary>
        /// Uploads up to ten items of one storage folder to the mailbox behind Program.client,
        /// choosing the operation by the folder's ContainerClass. Contacts become contacts, tasks
        /// become tasks, appointments become appointments, and any other folder has its messages
        /// appended to a matching mailbox folder that is found or created first. Program.isQuery
        /// switches the item source from the folder's first ten items to the filter results, and
        /// Program.ExportType chooses how destination folders are named.
        /// </summary>
        private void Upload_Folders_365(Aspose.Email.Storage.Pst.FolderInfo From_Folder, string PstFileName, PersonalStorage pst)
        {
            try
            {
                MessageInfoCollection coll = null;
                // coll is only filled in query mode. In the test below, && short-circuits, so
                // coll.Count is never read while coll is null.
                if (Program.isQuery)
                    coll = From_Folder.GetContents(Program.MyQuery);

                if (Program.isQuery && coll.Count == 0)
                    return;

                // DFolder is overwritten with the folder's display name, which the progress
                // messages below show.
                DFolder = From_Folder.DisplayName;

                try
                {
                    // Program.PSTFolderWithoutRootFolder is static shared state: the folder's full
                    // path minus PSTRootFolder, with a leading backslash removed, e.g.
                    // "\Inbox\Work" becomes "Inbox\Work". The primary-mailbox mapping below reads
                    // it.
                    if (Program.PSTRootFolder.Trim() != string.Empty)
                        Program.PSTFolderWithoutRootFolder = From_Folder.RetrieveFullPath().Replace(Program.PSTRootFolder, string.Empty).Trim();
                    else
                        Program.PSTFolderWithoutRootFolder = From_Folder.RetrieveFullPath().Trim();

                    if (Program.PSTFolderWithoutRootFolder.StartsWith("\\"))
                    {
                        Program.PSTFolderWithoutRootFolder = Program.PSTFolderWithoutRootFolder.Substring(1, Program.PSTFolderWithoutRootFolder.Length - 1);
                    }
                }
                catch (Exception ex)
                {

                }
                Aspose.Email.Clients.Exchange.ExchangeFolderInfo fnew = null;
                if (From_Folder.ContainerClass == "IPF.Contact")
                {
                    try
                    {
                        if (From_Folder.ContentCount > 0)
                        {
                            MessageInfoCollection messages = null;
                            if (Program.isQuery)
                                messages = coll;
                            else
                                messages = From_Folder.GetContents(0, 10);

                            TempIncr = 0;
                            // Contact failures are swallowed without logging, and a failed item is
                            // not counted, since ShowMessage runs only after CreateContact
                            // succeeds.
                            foreach (MessageInfo msginfo in messages)
                            {
                                TempIncr++;
                                if (TempIncr > 10)
                                {
                                    break;
                                }
                                try
                                {

                                    MapiMessage message = pst.ExtractMessage(msginfo);
                                    Aspose.Email.Mapi.MapiContact mapiContact = (Aspose.Email.Mapi.MapiContact)message.ToMapiMessageItem();
                                    Program.client.CreateContact(mapiContact);
                                    ShowMessage(incr = incr + 1, DFolder);
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        File.AppendAllText(logFile, ex.ToString());
                    }
                }
                else if (From_Folder.ContainerClass == "IPF.Task")
                {
                    try
                    {
                        if (From_Folder.ContentCount > 0)
                        {
                            MessageInfoCollection messages = null;
                            if (Program.isQuery)
                                messages = coll;
                            else
                                messages = From_Folder.GetContents(0, 10);

                            TempIncr = 0;
                            foreach (MessageInfo msginfo in messages)
                            {
                                TempIncr++;
                                if (TempIncr > 10)
                                {
                                    break;
                                }
                                try
                                {
                                    // The mailbox info is fetched again for every task, because
                                    // info.TasksUri is needed as the target of CreateTask.
                                    Aspose.Email.Clients.Exchange.ExchangeMailboxInfo info = Program.client.GetMailboxInfo();

                                    MapiMessage message = pst.ExtractMessage(msginfo);

                                    Aspose.Email.Mapi.MapiTask mapiTask = (Aspose.Email.Mapi.MapiTask)message.ToMapiMessageItem();

                                    Aspose.Email.Clients.Exchange.WebService.ExchangeTask task = new Aspose.Email.Clients.Exchange.WebService.ExchangeTask();
                                    // Each property copy has its own try, so a value that fails to
                                    // read or convert is left unset while the rest of the task is
                                    // still built.
                                    try
                                    {
                                        task.Body = mapiTask.Body;
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        // An empty plain-text body falls back to the HTML body.
                                        if (task.Body.Trim() == string.Empty)
                                            task.Body = mapiTask.BodyHtml;
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        task.Subject = mapiTask.Subject;
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        task.StartDate = mapiTask.StartDate;
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        task.DueDate = mapiTask.DueDate;
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        task.ActualWork = mapiTask.ActualEffort;
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        task.Companies.AddRange(mapiTask.Companies);

                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        task.PercentComplete = (float)mapiTask.PercentComplete;
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        task.ReminderDate = mapiTask.ReminderTime;
                                    }
                                    catch
                                    {

                                    }

                                    try
                                    {
                                        // A failed CreateTask is logged, and the item is not
                                        // counted in the progress display.
                                        Program.client.CreateTask(info.TasksUri, task);
                                    }
                                    catch (Exception ex)
                                    {
                                        File.AppendAllText(logFile, ex.ToString());
                                        continue;
                                    }
                                    ShowMessage(incr = incr + 1, DFolder);
                                }

                                catch (Exception ex)
                                {
                                    File.AppendAllText(logFile, ex.ToString());
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        File.AppendAllText(logFile, ex.ToString());
                    }
                }
                else if (From_Folder.ContainerClass == "IPF.Appointment")
                {
                    try
                    {
                        if (From_Folder.ContentCount > 0)
                        {
                            MessageInfoCollection messages = null;
                            if (Program.isQuery)
                                messages = coll;
                            else
                                messages = From_Folder.GetContents(0, 10);

                            TempIncr = 0;
                            foreach (MessageInfo msginfo in messages)
                            {
                                TempIncr++;
                                if (TempIncr > 10)
                                {
                                    break;
                                }
                                try
                                {
                                    MapiMessage message = pst.ExtractMessage(msginfo);

                                    Aspose.Email.Mapi.MapiCalendar mapiCalendar = (Aspose.Email.Mapi.MapiCalendar)message.ToMapiMessageItem();

                                    // Recipients and attendees are gathered separately. An address
                                    // that MailAddress rejects is skipped on its own without
                                    // dropping the others.
                                    MailAddressCollection recipientAddresses = new MailAddressCollection();
                                    Aspose.Email.Mapi.MapiRecipientCollection calendarRecipients = mapiCalendar.Recipients;
                                    try
                                    {
                                        foreach (Aspose.Email.Mapi.MapiRecipient item in calendarRecipients)
                                        {
                                            try
                                            {
                                                recipientAddresses.Add(new MailAddress(item.EmailAddress));
                                            }
                                            catch
                                            {

                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }

                                    MailAddressCollection attendeeAddresses = new MailAddressCollection();
                                    MapiCalendarAttendees attendees = mapiCalendar.Attendees;
                                    Aspose.Email.Mapi.MapiRecipientCollection recipients = attendees.AppointmentRecipients;
                                    try
                                    {
                                        foreach (Aspose.Email.Mapi.MapiRecipient item in recipients)
                                        {
                                            try
                                            {
                                                attendeeAddresses.Add(new MailAddress(item.EmailAddress));
                                            }
                                            catch
                                            {

                                            }
                                        }
                                    }
                                    catch
                                    {

                                    }
                                    // Each collection gets one fixed address when it is empty, so
                                    // the Appointment constructor always receives at least one
                                    // entry in both.
                                    if (recipientAddresses.Count == 0)
                                        recipientAddresses.Add("NA@NA.com");
                                    if (attendeeAddresses.Count == 0)
                                        attendeeAddresses.Add("NA@NA.com");

                                    Aspose.Email.Calendar.Appointment appointment = new Aspose.Email.Calendar.Appointment(mapiCalendar.Location, mapiCalendar.StartDate, mapiCalendar.EndDate, recipientAddresses, attendeeAddresses);
                                    appointment.Summary = mapiCalendar.Subject;
                                    appointment.Description = mapiCalendar.Body;
                                    // An empty plain-text description falls back to the HTML body.
                                    if (appointment.Description.Trim() == string.Empty)
                                        appointment.Description = mapiCalendar.BodyHtml;

                                    Program.client.CreateAppointment(appointment);

                                    ShowMessage(incr = incr + 1, DFolder);
                                }

                                catch (Exception ex)
                                {
                                    File.AppendAllText(logFile, ex.ToString());
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        File.AppendAllText(logFile, ex.ToString());
                    }
                }
                else
                {
                    // The remaining container classes are treated as mail. First fnew is resolved
                    // as the destination mailbox folder, then up to ten messages are appended to
                    // it.
                    int count = From_Folder.ContentCount;

                    if (count > 0)
                    {
                        try
                        {
                            count = From_Folder.ContentCount;
                            if (count > 0)
                            {
                                // In "primary" mode the four standard top-level folders map onto
                                // the mailbox's own Inbox, Sent Items, Deleted Items and Drafts,
                                // with deeper levels created beneath them. Every other folder is
                                // mirrored under the mailbox root by its full path f.
                                if (Program.ExportType.ToLower() == "primary")
                                {
                                    Program.client.UseSlashAsFolderSeparator = true;
                                    Aspose.Email.Clients.Exchange.ExchangeMailboxInfo info = Program.client.GetMailboxInfo();
                                    Aspose.Email.Clients.Exchange.ExchangeFolderInfo folderInfo = new Aspose.Email.Clients.Exchange.ExchangeFolderInfo();

                                    string f = From_Folder.RetrieveFullPath().Replace("\\", "/");

                                    bool exists = false;

                                    string folderPath = Program.PSTFolderWithoutRootFolder.Replace("\\", "/");
                                    string subPath = string.Empty;
                                    // Splits off the top-level folder, e.g. "Inbox/Work/2020"
                                    // gives subPath "Work/2020". A path with no '/' leaves subPath
                                    // empty.
                                    if (folderPath.Trim().Contains("/"))
                                    {
                                        string[] parts = folderPath.Split('/');
                                        string first = parts[0];

                                        subPath = folderPath.Substring(first.Length);
                                        if (subPath.StartsWith("/"))
                                            subPath = subPath.Substring(1, subPath.Length - 1);
                                    }

                                    // The prefix test is on the lowercased relative path. A bare
                                    // top-level folder uses the well-known folder directly, and a
                                    // nested one is looked up under that folder's URI with
                                    // subPath.
                                    if (Program.PSTFolderWithoutRootFolder.ToLower().Trim().StartsWith("inbox"))
                                    {
                                        // Get Inbox folder
                                        if (subPath.Trim() == string.Empty)
                                        {
                                            fnew = Program.client.GetFolderInfo("Inbox");
                                            exists = true;
                                        }
                                        else
                                            exists = Program.client.FolderExists(info.InboxUri, subPath, out folderInfo);
                                    }
                                    else if (Program.PSTFolderWithoutRootFolder.ToLower().Trim().StartsWith("sentitems") || Program.PSTFolderWithoutRootFolder.ToLower().Trim().StartsWith("sent items"))
                                    {
                                        if (subPath.Trim() == string.Empty)
                                        {
                                            fnew = Program.client.GetFolderInfo("Sent Items");
                                            exists = true;
                                        }
                                        else
                                            exists = Program.client.FolderExists(info.SentItemsUri, subPath, out folderInfo);
                                    }
                                    else if (Program.PSTFolderWithoutRootFolder.ToLower().Trim().StartsWith("deleteditems") || Program.PSTFolderWithoutRootFolder.ToLower().Trim().StartsWith("deleted items"))
                                    {
                                        if (subPath.Trim() == string.Empty)
                                        {
                                            fnew = Program.client.GetFolderInfo("Deleted Items");
                                            exists = true;
                                        }
                                        else
                                            exists = Program.client.FolderExists(info.DeletedItemsUri, subPath, out folderInfo);
                                    }
                                    else if (Program.PSTFolderWithoutRootFolder.ToLower().Trim().StartsWith("drafts"))
                                    {
                                        if (subPath.Trim() == string.Empty)
                                        {
                                            fnew = Program.client.GetFolderInfo("Drafts");
                                            exists = true;
                                        }
                                        else
                                            exists = Program.client.FolderExists(info.DraftsUri, subPath, out folderInfo);
                                    }
                                    else
                                        exists = Program.client.FolderExists(info.RootUri, f, out folderInfo);

                                    // A missing folder is created under the same parent that the
                                    // lookup used. A found one is taken from FolderExists' out
                                    // value, unless a well-known folder was already chosen.
                                    if (!exists)
                                    {
                                        if (Program.PSTFolderWithoutRootFolder.ToLower().Trim().StartsWith("inbox"))
                                            fnew = Program.client.CreateFolder(info.InboxUri, subPath);
                                        else if (Program.PSTFolderWithoutRootFolder.ToLower().Trim().StartsWith("sentitems") || Program.PSTFolderWithoutRootFolder.ToLower().Trim().StartsWith("sent items"))
                                            fnew = Program.client.CreateFolder(info.SentItemsUri, subPath);
                                        else if (Program.PSTFolderWithoutRootFolder.ToLower().Trim().StartsWith("deleteditems") || Program.PSTFolderWithoutRootFolder.ToLower().Trim().StartsWith("deleted items"))
                                            fnew = Program.client.CreateFolder(info.DeletedItemsUri, subPath);
                                        else if (Program.PSTFolderWithoutRootFolder.ToLower().Trim().StartsWith("drafts"))
                                            fnew = Program.client.CreateFolder(info.DraftsUri, subPath);
                                        else
                                            fnew = Program.client.CreateFolder(info.RootUri, f);
                                    }
                                    else
                                    {
                                        if (fnew == null)
                                            fnew = folderInfo;
                                    }



                                    // Last resort when nothing was resolved: look up, or create,
                                    // the full path under the mailbox root.
                                    if (fnew == null)
                                    {
                                        bool exists2 = Program.client.FolderExists(info.RootUri, f, out folderInfo);

                                        if (!exists2)
                                            fnew = Program.client.CreateFolder(info.RootUri, f);
                                        else
                                            fnew = folderInfo;
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // Use slash as folder separator
                                        Program.client.UseSlashAsFolderSeparator = true;

                                        // Get the mailbox information
                                        Aspose.Email.Clients.Exchange.ExchangeMailboxInfo info = Program.client.GetMailboxInfo();

                                        Aspose.Email.Clients.Exchange.ExchangeFolderInfo folderInfo = new Aspose.Email.Clients.Exchange.ExchangeFolderInfo();

                                        // Outside "primary" mode every folder goes under a top
                                        // folder named after the storage file, e.g. PstFileName
                                        // "Archive" and path "\Inbox\Work" give
                                        // "Archive//Inbox/Work", which the doubled-slash replace
                                        // turns into "Archive/Inbox/Work".
                                        string f = From_Folder.RetrieveFullPath().Replace("\\", "/");

                                        f = PstFileName + "/" + f;

                                        f = f.Replace("//", "/");

                                        bool exists = Program.client.FolderExists(info.RootUri, f, out folderInfo);
                                        if (!exists)
                                            fnew = Program.client.CreateFolder(info.RootUri, f);
                                        else
                                            fnew = folderInfo;
                                    }
                                    catch
                                    {

                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            File.AppendAllText(logFile, ex.ToString());
                        }

                        try
                        {
                            MessageInfoCollection messages = null;

                            try
                            {
                                if (Program.isQuery)
                                {
                                    messages = coll;
                                }
                                else
                                {
                                    // If GetContents throws, messages stays null. The foreach then
                                    // throws and the exception is logged by the catch around this
                                    // block.
                                    messages = From_Folder.GetContents(0, 10);
                                }
                            }
                            catch
                            {

                            }

                            TempIncr = 0;
                            foreach (MessageInfo msginfo in messages)
                            {
                                TempIncr++;
                                if (TempIncr > 10)
                                {
                                    break;
                                }
                                try
                                {
                                    MapiMessage message = pst.ExtractMessage(msginfo);
                                    MailConversionOptions options = new MailConversionOptions();
                                    // Converting as TNEF while preserving embedded message formats
                                    // keeps the MAPI content when the message becomes a
                                    // MailMessage for AppendMessage.
                                    options.ConvertAsTnef = true;
                                    options.PreserveEmbeddedMessageFormat = true;
                                    MailMessage mm = message.ToMailMessage(options);

                                    // If no destination folder was resolved, fnew is null and each
                                    // message fails here and is logged one by one.
                                    Program.client.AppendMessage(fnew.Uri, mm);
                                    ShowMessage(incr = incr + 1, DFolder);
                                }
                                catch (Exception ex)
                                {
                                    File.AppendAllText(logFile, ex.ToString());
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            File.AppendAllText(logFile, ex.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(logFile, ex.ToString());
            }
        }

        /// <summary>
        /// ShowAlways makes toolTip1 show its tips even while the form is not the active window.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            toolTip1.ShowAlways = true;
        }

        /// <summary>
        /// Opens the login dialog modally, then reports the result by reading Program.isValid,
        /// which is expected to be set by the time the dialog closes.
        /// </summary>
        private void btnAuthenticate_Click(object sender, EventArgs e)
        {
            LoginForm lgn = new LoginForm();
            lgn.ShowDialog();

            if (Program.isValid)
                lblSuccess.Text = "Successfully Authenticated";
            else
                lblSuccess.Text = "Authentication Failed";
        }

        /// <summary>
        /// Releases the form's pst field when the form closes; errors from Dispose are ignored so
        /// that closing always goes ahead.
        /// </summary>
        private void NewExport_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (pst != null)
                    pst.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Asks for confirmation with No as the default button. On Yes it aborts the worker thread
        /// TH and closes the form, which runs the FormClosing handler above.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult dmResultMsg = MessageBox.Show("Are you sure that you want to stop the running process and close the export form?", "Stop Process", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2);

                if (dmResultMsg == DialogResult.No)
                    return;

                try
                {
                    // An exception from Abort, for example because TH is not set, is ignored so
                    // the form still closes.
                    TH.Abort();
                }
                catch
                {

                }
                this.Close();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Suspends the worker thread TH and swaps the marquee for the block progress bar and Pause
        /// for Resume at the same screen position. Then, depending on the output type, it calls the
        /// address or contact CSV writers, which run on the UI thread while the worker is stopped.
        /// </summary>
        private void btnPause_Click(object sender, EventArgs e)
        {
            try
            {
                TH.Suspend();

                pbMarquee.Visible = false;
                pbBlocks.Visible = true;
                btnResume.Visible = true;
                
                btnResume.Location = btnPause.Location;
                btnPause.Visible = false;


                // For e-mail output, isCreateSeparate chooses between the writer for all addresses
                // and the one for Program.cFileName. The contacts CSV check that follows is
                // independent and is not part of this else chain.
                if ((Program.outFileType == Program.outFileTypeEnum.emails.ToString()) && !Program.isCreateSeparate)
                {
                    Create_CSV_TXT_ALL_Email_Addresses();
                }
                else if ((Program.outFileType == Program.outFileTypeEnum.emails.ToString()) && Program.isCreateSeparate)
                {
                    Create_CSV_TXT_Selected_Email_Addresses(Program.cFileName);
                }
                if ((Program.outFileType == Program.outFileTypeEnum.csv.ToString()) && (Program.outType == Program.outTypeEnum.contacts.ToString()))
                {
                    Create_Contacts_CSV_For_Each_File(Program.cFileName);
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Undoes the pause: it restores the marquee, resumes TH and puts the Pause button back
        /// where Resume was. Any exception, for example from resuming a thread that is not
        /// suspended, is ignored.
        /// </summary>
        private void btnResume_Click(object sender, EventArgs e)
        {
            try
            {
                pbMarquee.Visible = true;
                pbBlocks.Visible = false;

                TH.Resume();
                btnResume.Visible = false;
                btnPause.Location = btnResume.Location;
                btnPause.Visible = true;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Standard form disposal: components are released only on an explicit Dispose, before the
        /// base Form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
