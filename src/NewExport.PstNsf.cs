/*
 * Copies mailbox items from an Outlook personal store into another personal store or into Domino
 * databases, taking at most ten items from each folder per call. CreateNewPST handles one source
 * folder at a time. It acts only if the folder's full path appears in Program.arrSelectedFolders,
 * rebuilds the same folder path under the target store's root, and copies items by container
 * class. createNSFMails writes mails and appointments as Domino documents into dbMail, and
 * createNSFContacts writes contacts as Person documents into dbContact; each document is filed
 * into a Domino folder named after the source path. When Program.isQuery is set, the first two
 * methods take their items from Program.MyQuery and return early if the query finds nothing. All
 * three methods share the running counter incr that feeds the ShowFolder status text, the
 * per-folder counter TempIncr, and logFile, where many failures are appended instead of being
 * raised.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Domino;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Mapi;
using Aspose.Email;

namespace OstFileExporter
{
    public partial class NewExport : Form
    {
        /// <summary>
        /// Copies up to ten items of one selected source folder from Frompst into the matching
        /// folder path of Topst, creating missing folders on the way. myFileName is not read here.
        /// Most failures are appended to logFile and the copy moves on, but contact and appointment
        /// failures are dropped without logging.
        /// </summary>
        private void CreateNewPST(FolderInfo From_Folder, string myFileName, PersonalStorage Frompst, PersonalStorage Topst)
        {
            try
            {
                // Holds the query results only in query mode and stays null otherwise. Every later
                // read of MyMessage is guarded by Program.isQuery, so the null value is never
                // dereferenced.
                MessageInfoCollection MyMessage = null;
                if (Program.isQuery)
                    MyMessage = From_Folder.GetContents(Program.MyQuery);

                // Ends up as the folder in Topst that mirrors the source path; every branch below
                // adds its items to it.
                FolderInfo localFolder = null;

                // Only folders the user selected are copied. If no selected node has this exact
                // full path, selectedNode stays null and the method does nothing. With duplicate
                // nodes, the first match is used and the outcome is the same.
                List<NodeClass> matchingNodes = Program.arrSelectedFolders.FindAll(delegate(NodeClass r)
                {
                    if (r.nodePath == From_Folder.RetrieveFullPath())
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                );
                // Runs the same path test again over the matches, so selectedNode is the first
                // match, or null when matchingNodes is empty.
                NodeClass selectedNode = matchingNodes.Find(delegate(NodeClass q)
                {
                    if (q.nodePath == From_Folder.RetrieveFullPath())
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                );

                // Shared by every container-class branch below; each branch fills it either with
                // the query results or with a fresh window of the folder contents.
                MessageInfoCollection inCol = null;
                if (selectedNode != null)
                {

                    // This check comes before any folder is built, so in query mode a selected
                    // folder with no hits leaves no empty folder behind in Topst.
                    if (Program.isQuery && MyMessage.Count == 0)
                        return;

                    try
                    {
                        if (localFolder == null)
                        {
                            FolderInfo mySub = null;
                            // The walk starts at the target root and descends one path segment at
                            // a time. Index 0 of the split is skipped: for a path \Inbox\Work the
                            // split gives "", "Inbox" and "Work", so the walk resolves Inbox and
                            // then Work inside it.
                            localFolder = Topst.RootFolder;
                            string str = From_Folder.RetrieveFullPath();

                            string[] sp = str.Split('\\');

                            for (int i = 1; i < sp.Length; i++)
                            {
                                // The same title-cased name is used both to look up and to create
                                // a folder, so a folder created for one source folder is found
                                // again when a later folder shares that parent segment.
                                string ts = ToTitleCase(sp[i].Trim());

                                mySub = localFolder.GetSubFolder(ts, true);
                                if (mySub == null)
                                    localFolder = localFolder.AddSubFolder(ToTitleCase(sp[i].Trim()), From_Folder.ContainerClass);
                                else
                                    localFolder = mySub;
                            }
                        }
                    }
                    catch (Exception ee)
                    {

                        try
                        {
                            // If the walk fails partway, localFolder keeps the deepest folder
                            // resolved so far, and the items below are still added there.
                            File.AppendAllText(logFile, ee.ToString());
                        }
                        catch { }
                    }
                    // The branch is picked by an exact, case-sensitive comparison of the container
                    // class. Any other value, including null, goes to the generic branch at the
                    // end.
                    if (From_Folder.ContainerClass == "IPF.Task")
                    {
                        try
                        {
                            // An empty folder is skipped without fetching any contents. In query
                            // mode this test still uses the folder's own count, not the query's.
                            if (From_Folder.ContentCount > 0)
                            {
                                if (Program.isQuery)
                                {
                                    inCol = MyMessage;
                                }
                                else
                                {
                                    // Outside query mode only a window of the folder is fetched,
                                    // starting at the first item and asking for ten, so later
                                    // items are not copied by this call.
                                    inCol = From_Folder.GetContents(0, 10);
                                }
                                // TempIncr is reset for each folder, and the loop stops when it
                                // reaches 11. This also caps query results: a query with 25 hits
                                // copies only the first 10.
                                TempIncr = 0;
                                foreach (MessageInfo nInfo in inCol)
                                {
                                    TempIncr++;
                                    if (TempIncr > 10)
                                    {
                                        break;
                                    }

                                    try
                                    {
                                        // The converted item is cast to MapiTask. An item of
                                        // another type throws InvalidCastException, which is
                                        // logged, and the loop continues with the next item.
                                        MapiTask task = (MapiTask)Frompst.ExtractMessage(nInfo).ToMapiMessageItem();
                                        localFolder.AddMapiMessageItem(task);
                                        // incr is a running total over all folders and calls and
                                        // is not reset here, so the status text counts every item
                                        // added so far.
                                        incr = incr + 1;
                                        ShowFolder("Total messages processed:- " + incr.ToString() + " [" + From_Folder.DisplayName + "]");

                                    }
                                    catch (Exception ex)
                                    {
                                        try
                                        {
                                            File.AppendAllText(logFile, ex.ToString());
                                        }
                                        catch { }
                                    }

                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                File.AppendAllText(logFile, ex.ToString());
                            }
                            catch { }
                        }


                    }

                    else if (From_Folder.ContainerClass == "IPF.Notes")
                    {
                        try
                        {
                            if (From_Folder.ContentCount > 0)
                            {
                                if (Program.isQuery)
                                {
                                    inCol = MyMessage;
                                }
                                else
                                {
                                    inCol = From_Folder.GetContents(0, 10);
                                }
                                TempIncr = 0;
                                foreach (MessageInfo nInfo in inCol)
                                {
                                    TempIncr++;
                                    if (TempIncr > 10)
                                    {
                                        break;
                                    }
                                    try
                                    {
                                        // Follows the same pattern as the task branch: an item
                                        // that is not a note fails the cast, is logged and is
                                        // skipped.
                                        MapiNote note = (MapiNote)Frompst.ExtractMessage(nInfo).ToMapiMessageItem();
                                        localFolder.AddMapiMessageItem(note);
                                        incr = incr + 1;
                                        ShowFolder("Total messages processed:- " + incr.ToString() + " [" + From_Folder.DisplayName + "]");
                                    }
                                    catch (Exception ex)
                                    {

                                        try
                                        {
                                            File.AppendAllText(logFile, ex.ToString());
                                        }
                                        catch { }
                                    }

                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                File.AppendAllText(logFile, ex.ToString());
                            }
                            catch { }
                        }


                    }

                    else if (From_Folder.ContainerClass == "IPF.Journal")
                    {
                        try
                        {
                            if (From_Folder.ContentCount > 0)
                            {
                                if (Program.isQuery)
                                {
                                    inCol = MyMessage;
                                }
                                else
                                {
                                    inCol = From_Folder.GetContents(0, 10);
                                }
                                TempIncr = 0;
                                foreach (MessageInfo nInfo in inCol)
                                {
                                    TempIncr++;
                                    if (TempIncr > 10)
                                    {
                                        break;
                                    }
                                    try
                                    {
                                        // Journal entries follow the same pattern; a failed cast
                                        // or add is logged for that item alone.
                                        MapiJournal journal = (MapiJournal)Frompst.ExtractMessage(nInfo).ToMapiMessageItem();
                                        localFolder.AddMapiMessageItem(journal);
                                        incr = incr + 1;
                                        ShowFolder("Total messages processed:- " + incr.ToString() + " [" + From_Folder.DisplayName + "]");
                                    }
                                    catch (Exception ex)
                                    {

                                        try
                                        {
                                            File.AppendAllText(logFile, ex.ToString());
                                        }
                                        catch { }
                                    }

                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                File.AppendAllText(logFile, ex.ToString());
                            }
                            catch { }
                        }
                    }
                    else if (From_Folder.ContainerClass == "IPF.Contact")
                    {
                        try
                        {
                            if (From_Folder.ContentCount > 0)
                            {
                                if (Program.isQuery)
                                {
                                    inCol = MyMessage;
                                }
                                else
                                {
                                    inCol = From_Folder.GetContents(0, 10);
                                }
                                TempIncr = 0;
                                foreach (MessageInfo nInfo in inCol)
                                {
                                    TempIncr++;
                                    if (TempIncr > 10)
                                    {
                                        break;
                                    }
                                    try
                                    {
                                        // Items whose class is not exactly IPM.Contact are
                                        // skipped. TempIncr has already counted them, so each one
                                        // still uses up one of the ten slots.
                                        if (nInfo.MessageClass != "IPM.Contact")
                                        {
                                            continue;
                                        }


                                        // Unlike the task, note and journal branches, failures in
                                        // this branch are caught without writing anything to the
                                        // log.
                                        MapiContact contact = (MapiContact)Frompst.ExtractMessage(nInfo).ToMapiMessageItem();
                                        localFolder.AddMapiMessageItem(contact);
                                        incr = incr + 1;
                                        ShowFolder("Total messages processed:- " + incr.ToString() + " [" + From_Folder.DisplayName + "]");
                                    }
                                    catch { }

                                }

                            }
                        }
                        catch
                        {

                        }
                    }
                    else if (From_Folder.ContainerClass == "IPF.Appointment")
                    {
                        try
                        {
                            if (From_Folder.ContentCount > 0)
                            {
                                if (Program.isQuery)
                                {
                                    inCol = MyMessage;
                                }
                                else
                                {
                                    inCol = From_Folder.GetContents(0, 10);
                                }
                                TempIncr = 0;
                                foreach (MessageInfo nInfo in inCol)
                                {
                                    TempIncr++;
                                    if (TempIncr > 10)
                                    {
                                        break;
                                    }
                                    try
                                    {
                                        // Appointments follow the contact pattern: an error on one
                                        // item is swallowed without logging, and the next item is
                                        // tried.
                                        MapiCalendar calendar = (MapiCalendar)Frompst.ExtractMessage(nInfo).ToMapiMessageItem();
                                        localFolder.AddMapiMessageItem(calendar);
                                        incr = incr + 1;
                                        ShowFolder("Total messages processed:- " + incr.ToString() + " [" + From_Folder.DisplayName + "]");
                                    }
                                    catch { }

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
                            if (From_Folder.ContentCount > 0)
                            {
                                try
                                {
                                    try
                                    {
                                        // The fetch has its own try, so a failure is logged here.
                                        // inCol then stays null, the loop below throws, and the
                                        // catch further down logs that as well.
                                        if (Program.isQuery)
                                        {
                                            inCol = MyMessage;
                                        }
                                        else
                                        {
                                            inCol = From_Folder.GetContents(0, 10);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        try
                                        {
                                            File.AppendAllText(logFile, ex.ToString());
                                        }
                                        catch { }
                                    }




                                    TempIncr = 0;
                                    foreach (MessageInfo nInfo in inCol)
                                    {
                                        TempIncr++;
                                        if (TempIncr > 10)
                                        {
                                            break;
                                        }
                                        try
                                        {
                                            // Messages in any other folder class are added as the
                                            // raw MapiMessage through AddMessage, without
                                            // conversion to a typed item.
                                            MapiMessage message = Frompst.ExtractMessage(nInfo);

                                            localFolder.AddMessage(message);
                                            incr = incr + 1;
                                            ShowFolder("Total messages processed:- " + incr.ToString() + " [" + From_Folder.DisplayName + "]");


                                        }
                                        catch (Exception ex)
                                        {

                                            try
                                            {
                                                File.AppendAllText(logFile, ex.ToString());
                                            }
                                            catch { }
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    try
                                    {
                                        File.AppendAllText(logFile, ex.ToString());
                                    }
                                    catch { }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                File.AppendAllText(logFile, ex.ToString());
                            }
                            catch { }
                        }
                    }
                }

            }

            catch (Exception ex)
            {
                try
                {
                    File.AppendAllText(logFile, ex.ToString());
                }
                catch { }
            }
        }

        /// <summary>
        /// Writes up to ten items of one source folder into the Domino mail database dbMail.
        /// Appointment folders become Appointment documents, and all other non-contact folders
        /// become Memo documents with an HTML MIME body and embedded files. Each document is filed
        /// into a Domino folder named after the source folder's full path. Errors are mostly
        /// swallowed; only the appointment branch writes to logFile.
        /// </summary>
        private void createNSFMails(FolderInfo folderName, PersonalStorage pst)
        {
            try
            {
                if (folderName == null) return;
                // Contact folders are left to createNSFContacts, which writes them to a separate
                // database.
                if (folderName.ContainerClass == "IPF.Contact") return;

                MessageInfoCollection MyMessage = null;
                if (Program.isQuery)
                    MyMessage = folderName.GetContents(Program.MyQuery);

                // In query mode, a folder with no hits is skipped before any document is created.
                if (Program.isQuery && MyMessage.Count == 0)
                    return;
                try
                {
                    if (folderName.ContainerClass == "IPF.Appointment")
                    {
                        // The raw full path is used as the Domino folder name here. Unlike the
                        // memo branch below, no Root Folder prefix is added.
                        string folderPath = folderName.RetrieveFullPath();
                        // This try wraps the whole loop. An exception for one appointment ends
                        // processing of the rest of this folder's appointments and is logged.
                        try
                        {
                            MessageInfoCollection inCol = null;
                            if (Program.isQuery)
                            {
                                inCol = MyMessage;
                            }
                            else
                            {
                                // Outside query mode only the first ten items are requested, as in
                                // CreateNewPST.
                                inCol = folderName.GetContents(0, 10);
                            }
                            TempIncr = 0;
                            foreach (MessageInfo nInfo in inCol)
                            {
                                TempIncr++;
                                if (TempIncr > 10)
                                {
                                    break;
                                }

                                // The message is extracted twice: message supplies the delivery
                                // time for PostedDate and DeliveredDate, and calendar supplies the
                                // calendar fields.
                                MapiMessage message = pst.ExtractMessage(nInfo);
                                // The message is extracted a second time so it can be converted
                                // and cast to MapiCalendar. An item of another type throws and
                                // ends this folder's loop.
                                MapiCalendar calendar = (MapiCalendar)pst.ExtractMessage(nInfo).ToMapiMessageItem();
                                Domino.NotesDocument appointment = dbMail.CreateDocument();
                                // The start date feeds four items below (CALENDARDATETIME,
                                // tmpOwnerHW, StartDateTime and StartDate), while EndDateTime
                                // takes the end date.
                                DateTime startDate = Convert.ToDateTime(calendar.StartDate);
                                DateTime endDate = Convert.ToDateTime(calendar.EndDate);

                                // AppointmentType and MeetingType are stored as the text strings
                                // "0" and "1", not as numbers.
                                appointment.ReplaceItemValue("Form", "Appointment");
                                appointment.ReplaceItemValue("AppointmentType", "0");
                                appointment.ReplaceItemValue("Subject", calendar.Subject);
                                appointment.ReplaceItemValue("$PublicAccess", "1");
                                appointment.ReplaceItemValue("CALENDARDATETIME", startDate);
                                appointment.ReplaceItemValue("tmpOwnerHW", startDate);
                                appointment.ReplaceItemValue("StartDateTime", startDate);
                                appointment.ReplaceItemValue("EndDateTime", endDate);
                                appointment.ReplaceItemValue("StartDate", startDate);
                                appointment.ReplaceItemValue("MeetingType", "1");
                                appointment.ReplaceItemValue("Body", calendar.Body);
                                appointment.ReplaceItemValue("PostedDate", message.DeliveryTime);
                                appointment.ReplaceItemValue("DeliveredDate", message.DeliveryTime);
                                try
                                {
                                    // ExcludeFromView is written twice. The second call replaces
                                    // the single value "D" with the list "D" and "S"; the first
                                    // value stays only if the second call throws.
                                    appointment.ReplaceItemValue("ExcludeFromView", "D");
                                }
                                catch { }
                                try
                                {
                                    appointment.ReplaceItemValue("ExcludeFromView", new string[] { "D", "S" });
                                }
                                catch { }
                                // ComputeWithForm runs before Save so that the form's computed
                                // fields are filled in the saved document. With the second
                                // argument false, a validation failure does not raise an
                                // exception.
                                appointment.ComputeWithForm(true, false);
                                appointment.Save(true, false, false);
                                // The second argument asks Domino to create the folder when it
                                // does not exist, so each source path gets its own folder on first
                                // use.
                                appointment.PutInFolder(folderPath, true);
                                incr = incr + 1;
                                // Unlike CreateNewPST, the status text here carries only the
                                // running total, without a folder name.
                                ShowFolder("Total messages processed:- " + incr.ToString());

                            }
                        }
                        catch (Exception ex)
                        {
                            // One failing appointment ends the loop for this folder. This log
                            // write is not wrapped, so if it throws, the empty catch around the
                            // whole branch swallows it.
                            File.AppendAllText(logFile, ex.ToString());
                        }
                    }
                    else
                    {
                        String folderPath = folderName.RetrieveFullPath();
                        // GetContents with no arguments loads the folder's full item list only to
                        // test that it is not empty. The items processed below come from a
                        // separate, smaller fetch or from the query.
                        if (folderName.GetContents().Count > 0)
                        {
                            MessageInfoCollection inCol = null;
                            if (Program.isQuery)
                            {
                                inCol = MyMessage;
                            }
                            else
                            {
                                inCol = folderName.GetContents(0, 10);
                            }
                            TempIncr = 0;
                            foreach (MessageInfo nInfo in inCol)
                            {
                                TempIncr++;
                                if (TempIncr > 10)
                                {
                                    break;
                                }
                                try
                                {
                                    // Each message is converted and written inside one try. Any
                                    // uncaught failure drops just this message with no log entry,
                                    // and the loop goes on.
                                    MapiMessage msg = pst.ExtractMessage(nInfo);


                                    MailMessage eml = null;
                                    try
                                    {
                                        // A first conversion failure is retried once with fresh
                                        // default options before the message is rebuilt by hand.
                                        eml = msg.ToMailMessage(new MailConversionOptions());
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            eml = msg.ToMailMessage(new MailConversionOptions());
                                        }
                                        catch
                                        {
                                            // The hand-built copy takes each field in its own try,
                                            // so a field whose conversion or cast throws is left
                                            // unset while the others are still copied.
                                            eml = new MailMessage();
                                            try
                                            {
                                                eml.Subject = msg.Subject;
                                            }
                                            catch
                                            {

                                            }
                                            try
                                            {
                                               eml.To = (MailAddressCollection)msg.DisplayTo;
                                            }
                                            catch
                                            {

                                            }
                                            try
                                            {
                                                eml.CC = (MailAddressCollection)msg.DisplayCc;
                                            }
                                            catch
                                            {

                                            }
                                            try
                                            {
                                                eml.Bcc = (MailAddressCollection)msg.DisplayBcc;
                                            }
                                            catch
                                            {

                                            }
                                            try
                                            {
                                                eml.Body = msg.BodyHtml;
                                            }
                                            catch
                                            {

                                            }
                                            try
                                            {
                                                foreach (MapiAttachment item in msg.Attachments)
                                                {
                                                    try
                                                    {
                                                        // Each attachment is rebuilt from its FileName; any
                                                        // that throws is left out of the hand-built copy.
                                                        Attachment at = new Attachment(item.FileName);

                                                        eml.Attachments.Add(at);

                                                    }
                                                    catch
                                                    {

                                                    }
                                                }
                                            }
                                            catch
                                            {

                                            }
                                            try
                                            {
                                                eml.Headers.Add(msg.Headers);
                                            }
                                            catch
                                            {

                                            }
                                            try
                                            {
                                                // The sender is chosen in the same order as the From
                                                // value written to the memo below.
                                                if (!String.IsNullOrEmpty(msg.SenderName))
                                                    eml.Sender = (MailAddress)msg.SenderName;
                                                else if (!String.IsNullOrEmpty(msg.SenderSmtpAddress))
                                                    eml.Sender =(MailAddress) msg.SenderSmtpAddress;
                                                else
                                                    eml.Sender = (MailAddress)msg.SenderEmailAddress;
                                            }
                                            catch
                                            {

                                            }
                                        }
                                    }



                                    // Attachments come straight from the store by nInfo, whether
                                    // eml was converted or built by hand.
                                    MapiAttachmentCollection mapiAttachments = pst.ExtractAttachments(nInfo);

                                    // The memo reads its subject, recipients and body from msg, so
                                    // eml is used only for these linked resources. A hand-built
                                    // eml gets none added above.
                                    LinkedResourceCollection linkedResources = eml.LinkedResources;

                                    ArrayList fileList = new ArrayList();
                                    // Linked resources and attachments are saved as files in this
                                    // temp folder because EmbedObject takes a file path. The
                                    // folder is deleted after every message, so it is created
                                    // again here each time.
                                    String destPath = System.IO.Path.GetTempPath() + "tempAttachments_to_be_deleted\\";

                                    if (!Directory.Exists(destPath))
                                        Directory.CreateDirectory(destPath);

                                    foreach (LinkedResource att in linkedResources)
                                    {
                                        try
                                        {
                                            // The file name comes from the resource's content type
                                            // name through AttachmentFilePath; a missing or
                                            // invalid name throws, and that resource is skipped.
                                            // Two resources with the same name map to the same
                                            // path, so the later file replaces the earlier one.
                                            String resFile = AttachmentFilePath(destPath, att.ContentType.Name);
                                            att.Save(resFile);
                                            fileList.Add(resFile);
                                        }
                                        catch { }
                                    }

                                    Domino.NotesDocument memo = dbMail.CreateDocument();
                                    // The body is written through a Notes stream because
                                    // SetContentFromText below reads its content from a stream.
                                    Domino.NotesStream bodyStream = m_session.CreateStream();


                                    string bodyHtml = msg.BodyHtml;
                                    // A blank HTML body falls back to the plain body. A null
                                    // BodyHtml makes Trim throw, and the surrounding catch then
                                    // drops this message.
                                    if (bodyHtml.Trim() == string.Empty)
                                        bodyHtml = msg.Body;

                                    // For plain-text messages the choice above is discarded: the
                                    // trimmed plain body is turned into HTML, so "a\nb" is stored
                                    // as "a<br>\r\nb".
                                    if (msg.BodyType == BodyContentType.PlainText)
                                    {
                                        bodyHtml = msg.Body.Trim();
                                        bodyHtml = TextToHtml(bodyHtml);
                                    }

                                    // EOL_NONE writes the text as it is, without adding a line
                                    // end.
                                    bodyStream.WriteText(bodyHtml, Domino.EOL_TYPE.EOL_NONE);

                                    Domino.NotesMIMEEntity bodyMime = memo.CreateMIMEEntity("Body");

                                    // The body becomes a single text/HTML MIME part marked UTF-8
                                    // with identity 8-bit encoding, so the text is stored without
                                    // base64 or quoted-printable encoding.
                                    bodyMime.SetContentFromText(bodyStream, "text/HTML;charset=UTF-8", Domino.MIME_ENCODING.ENC_IDENTITY_8BIT);

                                    string FromEmail = string.Empty;

                                    // The sender is taken from the display name, then the SMTP
                                    // address, then the stored sender address. A message with an
                                    // empty SenderName therefore gets its SMTP address in From and
                                    // Principal.
                                    if (!String.IsNullOrEmpty(msg.SenderName))
                                        FromEmail = msg.SenderName;
                                    else if (!String.IsNullOrEmpty(msg.SenderSmtpAddress))
                                        FromEmail = msg.SenderSmtpAddress;
                                    else
                                        FromEmail = msg.SenderEmailAddress;

                                    memo.ReplaceItemValue("Form", "Memo");
                                    memo.ReplaceItemValue("From", FromEmail);
                                    // The recipient items take the display strings of msg as
                                    // single text values, not as parsed address lists.
                                    memo.ReplaceItemValue("CopyTo", msg.DisplayCc);
                                    memo.ReplaceItemValue("BlindCopyTo", msg.DisplayBcc);
                                    memo.ReplaceItemValue("Subject", msg.Subject);
                                    memo.ReplaceItemValue("PostedDate", msg.DeliveryTime);
                                    memo.ReplaceItemValue("Type", "Memo");
                                    // Unlike the appointment branch, ExcludeFromView is stored
                                    // here as the single text "S;D".
                                    memo.ReplaceItemValue("ExcludeFromView", "S;D");
                                    memo.ReplaceItemValue("SendTo", msg.DisplayTo);
                                    memo.ReplaceItemValue("Principal", FromEmail);
                                    memo.ReplaceItemValue("DeliveredDate", msg.DeliveryTime);

                                    // One rich text item holds every embedded file: first the
                                    // saved linked resources, then the store attachments.
                                    Domino.NotesRichTextItem attachmentItem = memo.CreateRichTextItem("Attachment");

                                    foreach (String currentFile in fileList)
                                    {
                                        try
                                        {
                                            // Each linked-resource file is deleted right after it
                                            // is embedded.
                                            attachmentItem.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", currentFile, "Attachment");
                                            System.IO.File.Delete(currentFile);
                                        }
                                        catch { }
                                    }
                                    // The list is emptied so that from here on it tracks only the
                                    // store attachments, which are deleted after the memo is
                                    // saved.
                                    fileList.Clear();

                                    foreach (MapiAttachment item in mapiAttachments)
                                    {
                                        try
                                        {
                                            // Long file names go through the same check as linked
                                            // resources, so an attachment without a usable name is
                                            // skipped. Each file is saved and embedded in one
                                            // step, so same-named attachments are each embedded
                                            // before the next save overwrites the file.
                                            String attFile = AttachmentFilePath(destPath, item.LongFileName);

                                            item.Save(attFile);
                                            fileList.Add(attFile);

                                            attachmentItem.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", attFile, "Attachment");
                                        }
                                        catch { }
                                    }

                                    // The memo is saved and filed before its attachment files are
                                    // deleted.
                                    memo.Save(true, true, false);
                                    // A path that starts with a backslash gets a Root Folder
                                    // prefix: \Inbox becomes Root Folder\Inbox. Other paths are
                                    // used unchanged.
                                    if (folderPath.StartsWith("\\"))
                                        folderPath = "Root Folder" + folderPath;
                                    memo.PutInFolder(folderPath, true);
                                    incr = incr + 1;
                                    ShowFolder("Total messages processed:- " + incr.ToString());

                                    // Removes the store attachment files saved for this message; a
                                    // file already gone is ignored.
                                    foreach (String currentFile in fileList)
                                    {
                                        try
                                        {
                                            System.IO.File.Delete(currentFile);
                                        }
                                        catch { }
                                    }
                                    try
                                    {
                                        // The whole temp folder is then removed with its contents,
                                        // including any file left by a failed embed or delete. If
                                        // this fails, the error is ignored and the existing folder
                                        // is used for the next message.
                                        string path = System.IO.Path.GetTempPath() + "tempAttachments_to_be_deleted";
                                        Directory.Delete(path, true);
                                    }
                                    catch
                                    {

                                    }
                                }
                                catch
                                {
                                }

                            }
                        }
                    }
                }
                catch { }
            }
            catch
            {

            }


        }

        /// <summary>
        /// Turns plain text into minimal HTML line breaks and spacing, after escaping the characters
        /// that HTML reserves.
        /// </summary>
        public static string TextToHtml(String text)
        {
            // Encoding comes first so that the <br> and &nbsp; added below are not escaped; "a<b"
            // becomes "a&lt;b".
            text = System.Net.WebUtility.HtmlEncode(text);
            // Line ends are reduced to a single CR in two steps before CR becomes a break, so CRLF
            // yields one <br>, not two: "a\r\nb\nc" becomes "a<br>\r\nb<br>\r\nc".
            text = text.Replace("\r\n", "\r");
            text = text.Replace("\n", "\r");
            text = text.Replace("\r", "<br>\r\n");
            // Each pair of spaces becomes one space plus a non-breaking space, and the
            // replacements do not overlap. For example "b  c" becomes "b &nbsp;c", and three
            // spaces become " &nbsp; ".
            text = text.Replace("  ", " &nbsp;");
            return text;
        }

        /// <summary>
        /// Builds the save path for a file inside folder. Path.GetFileName drops any directory
        /// part, so ..\docs\a.pdf yields a.pdf and the file stays in folder. Null, empty, "." and
        /// ".." names throw ArgumentException, which the callers catch to skip that file. The
        /// folder is joined by plain concatenation, so it must end with a separator.
        /// </summary>
        private static string AttachmentFilePath(string folder, string name)
        {
            string fileName = System.IO.Path.GetFileName(name);
            if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
                throw new ArgumentException("Invalid attachment file name.", "name");
            return folder + fileName;
        }
        /// <summary>
        /// Writes up to ten contacts of one contact folder as Person documents into dbContact and
        /// files each one into a Domino folder named after the source path. Unlike the other two
        /// methods, it ignores query mode and always reads the first ten items. Failures on an item
        /// are logged, and the loop moves on to the next.
        /// </summary>
        private void createNSFContacts(FolderInfo info, PersonalStorage pst)
        {
            try
            {
                if (info == null) return;
                try
                {
                    if (info.ContainerClass == "IPF.Contact")
                    {
                        String folderPath = info.RetrieveFullPath();
                        try
                        {

                            // Query mode is not consulted here; the window is always the first ten
                            // items.
                            MessageInfoCollection inCol = info.GetContents(0, 10);
                            TempIncr = 0;
                            foreach (MessageInfo nInfo in inCol)
                            {
                                TempIncr++;
                                if (TempIncr > 10)
                                {
                                    break;
                                }
                                try
                                {
                                    if (nInfo.MessageClass != "IPM.Contact")
                                    {
                                        continue;
                                    }


                                    // The cast to MapiContact follows the class check above, so
                                    // only contact items reach it.
                                    MapiContact contact = (MapiContact)pst.ExtractMessage(nInfo).ToMapiMessageItem();

                                    // Person documents go to dbContact, a different database from
                                    // the mail documents.
                                    Domino.NotesDocument person = dbContact.CreateDocument();

                                    person.ReplaceItemValue("Form", "Person");
                                    try
                                    {
                                        // Full Name is written first, so it is kept even if a
                                        // later name step throws and ends this try early.
                                        person.ReplaceItemValue("Full Name", contact.NameInfo.DisplayName);
                                        // The display name is split on single spaces for the
                                        // fallbacks below. For "Ann Lee Smith" with empty given
                                        // name and surname, FirstName becomes "Ann" and LastName
                                        // becomes "Smith".
                                        string[] FullNames = contact.NameInfo.DisplayName.Trim().Split(' ');

                                        string firstName = contact.NameInfo.GivenName;
                                        // When the given name is blank but the display name is
                                        // not, the first word of the display name is used.
                                        if (firstName.Trim() == string.Empty && contact.NameInfo.DisplayName.Trim() != string.Empty)
                                            firstName = contact.NameInfo.DisplayName.Trim().Split(' ')[0];



                                        person.ReplaceItemValue("FirstName", firstName);
                                        // The full middle name is stored in MiddleInitial as it
                                        // is, without shortening.
                                        person.ReplaceItemValue("MiddleInitial", contact.NameInfo.MiddleName);
                                        string Surname = contact.NameInfo.Surname;
                                        // The last word of the display name is used only when
                                        // the surname is blank and the display name has at least
                                        // two words.
                                        if (Surname.Trim() == string.Empty && FullNames.Length > 1)
                                            Surname = FullNames[FullNames.Length - 1].Trim();
                                        person.ReplaceItemValue("LastName", Surname);
                                    }
                                    catch
                                    {

                                    }
                                    try
                                    {
                                        // Each field below sits in its own try: if a section such
                                        // as WorkAddress is null, only that field is left out, and
                                        // the rest are still written.
                                        person.ReplaceItemValue("CellPhoneNumber", contact.Telephones.MobileTelephoneNumber);
                                    }
                                    catch { }
                                    try
                                    {
                                        // Work address parts go to the Office items; the home
                                        // address parts further down go to the plain City,
                                        // Country, Zip, State and StreetAddress items.
                                        person.ReplaceItemValue("OfficeCity", contact.PhysicalAddresses.WorkAddress.City);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("MailAddress", contact.ElectronicAddresses.Email1.EmailAddress);
                                    }
                                    catch { }

                                    try
                                    {
                                        person.ReplaceItemValue("Title", contact.ProfessionalInfo.Title);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("CompanyName", contact.ProfessionalInfo.CompanyName);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("OfficeCountry", contact.PhysicalAddresses.WorkAddress.Country);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("OfficeZip", contact.PhysicalAddresses.WorkAddress.PostalCode);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("OfficeState", contact.PhysicalAddresses.WorkAddress.StateOrProvince);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("OfficeStreetAddress", contact.PhysicalAddresses.WorkAddress.Street);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("OfficeFaxPhoneNumber", contact.ElectronicAddresses.BusinessFax.FaxNumber);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("OfficePhoneNumber", contact.Telephones.BusinessTelephoneNumber);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("Department", contact.ProfessionalInfo.DepartmentName);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("City", contact.PhysicalAddresses.HomeAddress.City);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("Country", contact.PhysicalAddresses.HomeAddress.Country);
                                    }
                                    catch { }

                                    try
                                    {
                                        person.ReplaceItemValue("Zip", contact.PhysicalAddresses.HomeAddress.PostalCode);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("State", contact.PhysicalAddresses.HomeAddress.StateOrProvince);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("StreetAddress", contact.PhysicalAddresses.HomeAddress.Street);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("HomeFAXPhoneNumber", contact.ElectronicAddresses.HomeFax.FaxNumber);
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("PhoneNumber", contact.Telephones.HomeTelephoneNumber);
                                    }
                                    catch { }
                                    try
                                    {
                                        // The web site comes from the business home page in
                                        // PersonalInfo.
                                        person.ReplaceItemValue("WebSite", contact.PersonalInfo.BusinessHomePage);
                                    }
                                    catch { }
                                    try
                                    {
                                        // The second write below replaces this one, so
                                        // ExcludeFromView ends as "S" unless that write throws.
                                        person.ReplaceItemValue("ExcludeFromView", "D");
                                    }
                                    catch { }
                                    try
                                    {
                                        person.ReplaceItemValue("ExcludeFromView", "S");
                                    }
                                    catch { }
                                    // The document is saved before filing. The folder path is used
                                    // unchanged, and the second argument creates the Domino folder
                                    // if it does not exist yet.
                                    person.Save(true, true, false);
                                    person.PutInFolder(folderPath, true);
                                    incr = incr + 1;
                                    ShowFolder("Total messages processed:- " + incr.ToString());

                                }
                                catch (Exception ex)
                                {
                                    // A failing contact is logged, and the loop moves on. These
                                    // log writes are not wrapped, so a failed write passes to the
                                    // next catch outward, which tries to log again.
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
                catch (Exception ex)
                {
                    File.AppendAllText(logFile, ex.ToString());
                }

            }
            catch (Exception ex)
            {
                File.AppendAllText(logFile, ex.ToString());
            }


        }
    }



}
