/*
 * Converts the items of one Aspose.Email PersonalStorage folder at a time into files on disk and
 * writes gathered contact rows to CSV, reporting progress on the form. The extractors mirror the
 * folder's full path, minus RootFolderPath, as directories under OutputLocation and the sanitized
 * store file name, or under tempDir for ExtractTGZ. Each reads at most ten items, extracts each
 * with pst.ExtractMessage and saves it according to Program.outFileType, Program.mboxType and the
 * optional Program.MyQuery filter. The form fields incr (running message number, also used in file
 * names) and TempIncr (per-folder loop count) are shared by every extractor, and only
 * ShowMessage(-2) resets incr to zero. The progress methods re-enter themselves on the UI thread
 * through Invoke, so the extractors can be called from a worker thread.
 */
namespace OstFileExporter {
    using System;
    using System.IO;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using Aspose.Email.Storage.Pst;
    using Aspose.Email;
    using Aspose.Email.Mapi;
    using Aspose.Email.Calendar;
    using Aspose.Email.Storage.Mbox;
    using NReco.PdfGenerator;

    public partial class NewExport : Form {
        #region "Contact"
        /// <summary>
        /// Writes the rows in SBContact, preceded by the SBContactHeader text, to one CSV in a
        /// folder named after the sanitized store file name. Nothing is written when SBContact is
        /// empty. Any failure, including creating the directory, is appended to logFile, and a
        /// failure to log is swallowed so the export keeps going.
        /// </summary>
        void Create_Contacts_CSV_For_Each_File(string myFileName) {
            try {
                if (SBContact.Length > 0) {
                    string Folder = GetSafeFilename(Path.GetFileName(myFileName));
                    string SaveTo = OutputLocation + "\\" + Folder;
                    SaveTo = CollapseDoubledSeparators(SaveTo);
                    if (!Directory.Exists(SaveTo)) Directory.CreateDirectory(SaveTo);
                    string CSVString = SBContactHeader.ToString() + SBContact.ToString();
                    // Drops one trailing comma so the last row does not end with an empty field;
                    // only a single comma is removed.
                    if (CSVString.EndsWith(",")) CSVString = CSVString.Substring(0, CSVString.Length - 1);
                    // The name gets the first two hex characters of a new GUID, e.g.
                    // Contacts3f.csv, so repeated writes to one folder usually go to different
                    // files; WriteAllText overwrites a file whose name matches.
                    File.WriteAllText(SaveTo + "\\Contacts" + Guid.NewGuid().ToString().Substring(0, 2) + ".csv", CSVString);
                }
            } catch (Exception ex) {
                try { File.AppendAllText(logFile, ex.ToString()); } catch { }
            }
        }
        #endregion

        #region "EML"
        /// <summary>
        /// Saves up to ten messages of one folder in the format named by Program.outFileType, into
        /// OutputLocation\&lt;store file name&gt;\&lt;folder path&gt;. In query mode only messages
        /// matching Program.MyQuery are used, and when none match the folder is skipped without
        /// creating its directory. File numbers come from the shared incr counter, so they keep
        /// rising across folders until ShowMessage(-2) resets it.
        /// </summary>
        void ExtractEML(FolderInfo folderInfo, string fileName, PersonalStorage pst) {
            try {
                MessageInfoCollection ItemInfoCollection = null;
                // The query runs once, here, and its result is reused below as the item list.
                if (Program.isQuery) {
                    ItemInfoCollection = folderInfo.GetContents(Program.MyQuery);
                    if (ItemInfoCollection.Count == 0) return;
                }
                // DisplayName only labels the progress text, so a failure reading it is logged and
                // the export carries on with an empty label.
                string DisplayName = string.Empty; try { DisplayName = folderInfo.DisplayName; } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
                string FullPath = folderInfo.RetrieveFullPath();
                // Removing RootFolderPath keeps the common top of the folder tree from becoming an
                // extra directory level; Replace removes every occurrence, not only a leading one.
                if (!string.IsNullOrEmpty(RootFolderPath)) FullPath = FullPath.Replace(RootFolderPath, string.Empty);
                // GetSafeFilename also strips the dot, so a store file named mail.ost gives the
                // directory mailost.
                string FolderName = GetSafeFilename(Path.GetFileName(fileName));
                string OutputLoc = OutputLocation + "\\" + FolderName + "\\" + GetSafeFilenameForFolder(FullPath);
                OutputLoc = CollapseDoubledSeparators(OutputLoc);
                int messCount = folderInfo.ContentCount;
                // The directory is created before the empty check, so outside query mode even a
                // folder with no items gets its directory.
                if (!Directory.Exists(OutputLoc)) {
                    Directory.CreateDirectory(OutputLoc);
                }
                // ContentCount is the folder's total item count, not the number of query matches.
                if (messCount == 0) return;
                MessageInfoCollection dataItemIC = null;
                try {
                    if (Program.isQuery) {
                        dataItemIC = ItemInfoCollection;
                    } else {
                        // Only the first ten items are fetched; the TempIncr check below caps
                        // query results at ten as well.
                        dataItemIC = folderInfo.GetContents(0, 10);
                    }
                } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }

                // TempIncr is a form field shared with the other extractors, so it must be reset
                // at the start of every folder.
                TempIncr = 0;
                foreach (MessageInfo messageInfo in dataItemIC) {
                    TempIncr++;
                    if (TempIncr > 10) break;
                    try {
                        MapiMessage Mes = pst.ExtractMessage(messageInfo);
                        // Default MailConversionOptions turn the MAPI item into the MailMessage
                        // that every save path below and returnHTML work from.
                        Aspose.Email.MailMessage mailMessage = Mes.ToMailMessage(new MailConversionOptions());
                        string StrSubject = mailMessage.Subject;
                        // A subject with no invalid file-name characters is used unchanged,
                        // keeping dots and non-ASCII letters; only a subject with invalid
                        // characters goes through GetSafeFilename, which strips those too. For
                        // example 'Budget?' becomes 'Budget_', then 'Budget__' with the separator,
                        // and with incr at 4 the file is Budget__5.eml. An empty subject passes
                        // the check and gives _5.eml.
                        bool isValidName = IsValidFilename(StrSubject);
                        if (!isValidName) StrSubject = GetSafeFilename(StrSubject);
                        isValidName = IsValidFilename(StrSubject);
                        if (!isValidName) StrSubject = string.Empty; else StrSubject += "_";
                        // The prefix is cut to 200 characters to limit the path length; the cut
                        // can drop the trailing underscore.
                        if (StrSubject.Length > 200) StrSubject = StrSubject.Substring(0, 200);
                        string AttFolder = string.Empty;
                        // The Attachments subfolder is made only for PDF and HTML output, because
                        // only returnHTML writes attachment files; for the other types AttFolder
                        // stays empty.
                        if (Program.IsSaveAttachments) {
                            if (Program.outFileType == Program.outFileTypeEnum.pdf.ToString()    || Program.outFileType == Program.outFileTypeEnum.html.ToString()) {
                                AttFolder = OutputLoc + "\\Attachments";
                                if (!Directory.Exists(AttFolder)) Directory.CreateDirectory(AttFolder);
                            }
                        }
                        if (Program.outFileType == Program.outFileTypeEnum.eml.ToString()) {
                            // The file number is incr + 1, while incr itself advances only after a
                            // successful save, in the ShowMessage call below; a message that
                            // throws leaves incr unchanged and the next message gets the same
                            // number.
                            mailMessage.Save(OutputLoc + @"\" + StrSubject + (incr + 1) + ".eml", Aspose.Email.SaveOptions.DefaultEml);
                        } else if (Program.outFileType == Program.outFileTypeEnum.emlx.ToString()) {
                            mailMessage.Save(OutputLoc + @"\" + StrSubject + (incr + 1) + ".emlx", Aspose.Email.SaveOptions.DefaultEmlx);
                        } else if (Program.outFileType == Program.outFileTypeEnum.msg.ToString()) {
                            mailMessage.Save(OutputLoc + @"\" + StrSubject + (incr + 1) + ".msg", Aspose.Email.SaveOptions.DefaultMsg);
                        } else if (Program.outFileType == Program.outFileTypeEnum.html.ToString()) {
                            SaveHTML(AttFolder, mailMessage, OutputLoc + @"\" + StrSubject + (incr + 1) + ".html");
                        } else if (Program.outFileType == Program.outFileTypeEnum.pdf.ToString()) {
                            SavePDF(AttFolder, mailMessage, OutputLoc + @"\" + StrSubject + (incr + 1) + ".pdf");
                        } else if (Program.outFileType == Program.outFileTypeEnum.mhtml.ToString()) {
                            SaveMHTML(mailMessage, OutputLoc + @"\" + StrSubject + (incr + 1) + ".mhtml");
                        }
                        // incr is advanced inside the argument, so the count shown and the stored
                        // counter hold the same value.
                        ShowMessage(incr = incr + 1, DisplayName);
                    } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
                }
            } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
        }
        #endregion

        #region "ExtractMBox"
        /// <summary>
        /// Appends up to ten messages of one folder to mbox storage. With Program.mboxType 'single'
        /// every message goes to writerSingle, a form field this method never opens or closes; with
        /// 'multiple' the folder gets its own .mbox file, named after its sanitized display name,
        /// in a directory that mirrors its path.
        /// </summary>
        void ExtractMBox(FolderInfo folderInfo, string fileName, PersonalStorage pst) {
            try {
                MessageInfoCollection ItemInfoCollection = null;
                if (Program.isQuery) {
                    ItemInfoCollection = folderInfo.GetContents(Program.MyQuery);
                    if (ItemInfoCollection.Count == 0) return;
                }
                string strOut = string.Empty;
                MboxrdStorageWriter writer = null;
                string DFolder = string.Empty;
                try {
                    // DFolder and the target directory are set only in multiple mode, so
                    // single-mode progress text carries no folder label.
                    if (Program.mboxType == Program.mboxTypeEnum.multiple.ToString()) {
                        try {
                            DFolder = folderInfo.DisplayName;
                        } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }

                        string FullPath = folderInfo.RetrieveFullPath();
                        if (!string.IsNullOrEmpty(RootFolderPath)) FullPath = FullPath.Replace(RootFolderPath, string.Empty);
                        string FolderName = GetSafeFilename(Path.GetFileName(fileName));
                        strOut = OutputLocation + "\\" + FolderName;
                        strOut = strOut + "\\" + GetSafeFilenameForFolder(FullPath);
                        strOut = CollapseDoubledSeparators(strOut);
                    }
                    int messCount = folderInfo.ContentCount;
                    if (Program.mboxType == Program.mboxTypeEnum.multiple.ToString()) {
                        // A query with no matches has already returned, so this condition holds
                        // whenever it runs; the directory and mbox file are therefore created even
                        // for a folder with no items, ahead of the empty check below.
                        if ((Program.isQuery && ItemInfoCollection.Count > 0) || (!Program.isQuery)) {
                            if (!Directory.Exists(strOut)) {
                                Directory.CreateDirectory(strOut);
                            }
                            try {
                                if (Directory.Exists(strOut)) writer = new MboxrdStorageWriter(strOut + "\\" + GetSafeFilename(folderInfo.DisplayName) + ".mbox", false);
                            } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
                        }
                    }
                    // An empty folder in multiple mode still leaves its empty mbox file; disposing
                    // the writer closes it before returning.
                    if (messCount == 0) {
                        if (writer != null) writer.Dispose();
                        return;
                    }
                    MessageInfoCollection dataItemIC = null;
                    try {
                        if (Program.isQuery) {
                            dataItemIC = ItemInfoCollection;
                        } else {
                            dataItemIC = folderInfo.GetContents(0, 10);
                        }
                    } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
                    TempIncr = 0;
                    foreach (MessageInfo messageInfo in dataItemIC) {
                        TempIncr++;
                        if (TempIncr > 10) break;
                        try {
                            MapiMessage Mes = pst.ExtractMessage(messageInfo);
                            Aspose.Email.MailMessage mailMessage = Mes.ToMailMessage(new MailConversionOptions());
                            // Messages are converted to MailMessage first because that is what the
                            // mbox writer takes.
                            if (Program.mboxType == Program.mboxTypeEnum.single.ToString()) writerSingle.WriteMessage(mailMessage); else writer.WriteMessage(mailMessage);
                            ShowMessage(incr = incr + 1, DFolder);
                        } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
                    }
                    // In single mode writerSingle stays open for the following folders; only the
                    // per-folder writer is disposed here.
                    if (Program.mboxType == Program.mboxTypeEnum.multiple.ToString()) writer.Dispose();
                } catch (Exception Ex) { if (writer != null) writer.Dispose(); try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
            } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
        }
        #endregion

        #region "ExtractTGZ"
        /// <summary>
        /// Writes up to ten messages of one folder as .eml files under tempDir, in subdirectories
        /// that mirror the folder path. Unlike ExtractEML the path has no OutputLocation or
        /// store-name level, it is not passed through CollapseDoubledSeparators, and
        /// Program.outFileType is not consulted.
        /// </summary>
        void ExtractTGZ(FolderInfo folderInfo, string fileName, string tempDir, PersonalStorage pst) {
            try {
                MessageInfoCollection ItemInfoCollection = null;
                if (Program.isQuery) {
                    ItemInfoCollection = folderInfo.GetContents(Program.MyQuery);
                    if (ItemInfoCollection.Count == 0) return;
                }
                string DisplayName = string.Empty;
                // The progress label is sanitized here, so 'Q&A' shows as 'QA'.
                try { DisplayName = GetSafeFilename(folderInfo.DisplayName); } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
                string FullPath = folderInfo.RetrieveFullPath();
                if (!string.IsNullOrEmpty(RootFolderPath)) FullPath = FullPath.Replace(RootFolderPath, string.Empty);
                int messCount = folderInfo.ContentCount;
                string OutputLoc = string.Empty;
                // Both branches build the same path; since an empty query has already returned,
                // together they cover every call that gets this far.
                if (Program.isQuery && ItemInfoCollection.Count > 0) {
                    OutputLoc = tempDir + "\\" + GetSafeFilenameForFolder(FullPath);
                    if (!Directory.Exists(OutputLoc)) {
                        Directory.CreateDirectory(OutputLoc);
                    }
                }
                if (!Program.isQuery) {
                    OutputLoc = tempDir + "\\" + GetSafeFilenameForFolder(FullPath);
                    if (!Directory.Exists(OutputLoc)) {
                        Directory.CreateDirectory(OutputLoc);
                    }
                }

                MessageInfoCollection dataItemIC = null;
                int startingIndex = 0;
                if (messCount == 0) return;
                try {
                    if (Program.isQuery) {
                        dataItemIC = ItemInfoCollection;
                    } else {
                        // One hundred items are requested, but the TempIncr check still stops the
                        // loop after ten.
                        dataItemIC = folderInfo.GetContents(startingIndex, 100);
                    }
                } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
                TempIncr = 0;
                foreach (MessageInfo messageInfo in dataItemIC) {
                    TempIncr++;
                    if (TempIncr > 10) break;
                    try {
                        MapiMessage Mes = pst.ExtractMessage(messageInfo);
                        Aspose.Email.MailMessage mailMessage = Mes.ToMailMessage(new MailConversionOptions());
                        // Same subject-to-prefix rules as in ExtractEML, so names like
                        // Budget__5.eml appear here too.
                        string StrSubject = mailMessage.Subject;
                        bool isValidName = IsValidFilename(StrSubject);
                        if (!isValidName) StrSubject = GetSafeFilename(StrSubject);
                        isValidName = IsValidFilename(StrSubject);
                        if (!isValidName) StrSubject = string.Empty; else StrSubject += "_";
                        if (StrSubject.Length > 200) StrSubject = StrSubject.Substring(0, 200);

                        mailMessage.Save(OutputLoc + @"\" + StrSubject + (incr + 1) + ".eml", Aspose.Email.SaveOptions.DefaultEml);

                        ShowMessage(incr = incr + 1, DisplayName);
                    } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
                }
            } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
        }
        #endregion

        #region "Utilities"
        /// <summary>
        /// Builds a character class from every character Path.GetInvalidFileNameChars returns,
        /// escaped so Regex metacharacters such as the backslash match literally, and returns true
        /// when the name contains none of them. An empty string counts as valid; dots, spaces and
        /// non-ASCII letters are all allowed.
        /// </summary>
        public static bool IsValidFilename(string testName) {
            Regex containsABadCharacter = new Regex("[" +Regex.Escape(new string(Path.GetInvalidFileNameChars()))  + "]");
            return !containsABadCharacter.IsMatch(testName);
        }

        public string GetSafeFilename(string filename) {
            // Each invalid character becomes '_', then every character other than ASCII letters,
            // digits, '-', '_' and space is deleted. For example 'Re: Q3/plan.pdf' becomes 'Re_
            // Q3_plan.pdf' and then 'Re_ Q3_planpdf'; a name made only of dots or non-ASCII
            // letters ends up empty.
            string SafeFilename = string.Join("_", filename.Split(Path.GetInvalidFileNameChars()));
            SafeFilename = Regex.Replace(SafeFilename, "[^0-9a-zA-Z-_ ]+", string.Empty);
            return SafeFilename;
        }

        /// <summary>
        /// Collapses the doubled backslashes that joining path parts leaves. The first character is
        /// kept apart, so a network path keeps its leading "\\".
        /// </summary>
        public string CollapseDoubledSeparators(string path) {
            // Example: C:\Out\\Inbox becomes C:\Out\Inbox, while \\server\share\\x keeps its
            // leading pair and becomes \\server\share\x.
            return path.Substring(0, 1) + path.Substring(1).Replace("\\\\", "\\");
        }

        public string GetSafeFilenameForFolder(string filename) {
            // Same ASCII whitelist as GetSafeFilename, but backslashes survive, so a nested path
            // like Inbox\Q3.reports becomes the directories Inbox\Q3reports; other disallowed
            // characters are deleted rather than turned into '_'. If the path starts with a
            // backslash, joining it after a separator doubles it, which CollapseDoubledSeparators
            // then folds.
            string SafeFilename = Regex.Replace(filename, "[^0-9a-zA-Z-_\\\\ ]+", string.Empty);
            return SafeFilename;
        }
        #endregion

        #region "Convertor"
        /// <summary>
        /// Writes the page from returnHTML to fileName, replacing any existing file; building the
        /// page also saves the message's attachments into AttFolder when Program.IsSaveAttachments
        /// is set.
        /// </summary>
        private void SaveHTML(string AttFolder, Aspose.Email.MailMessage mailMessage, string fileName) {
            try {
                FileStream fs = new FileStream(fileName, FileMode.Create);
                var wtr = new StreamWriter(fs);
                string htmlString = returnHTML(mailMessage, AttFolder);
                wtr.WriteLine(htmlString);
                wtr.Close();
                fs.Close();
            } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
        }

        /// <summary>
        /// Deletes every invalid file-name and path character without a replacement and keeps dots,
        /// so 'a:b?.pdf' becomes 'ab.pdf' with its extension intact. A null name makes Replace
        /// throw, and the catch returns an empty string.
        /// </summary>
        private string returnValidFileName(string filename) {
            try {
                string blacklist = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());

                foreach (var item in blacklist) {
                    filename = filename.Replace(item.ToString(), "");
                }

                return filename;
            } catch {

            }
            return string.Empty;
        }

        /// <summary>
        /// Builds a standalone HTML page: a header block with subject, sender, date, recipients and
        /// CC, an optional attachment list, a horizontal rule, then the body. Header values are
        /// joined with an empty string before encoding, so a null value comes out as empty text.
        /// </summary>
        private string returnHTML(Aspose.Email.MailMessage mailMessage, string AttFolder) {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<!DOCTYPE html><html lang=\"en\"><head><html><head>");
            sb.AppendLine("</head><body><span style='line-height:150%;font-size:16px;font-weight:bold;font-family:verdana;margin-bottom:10px'>Subject:  </span><span style='line-height:150%;font-size:18px;font-weight:300;font-family:verdana;margin-bottom:10px'>" + System.Net.WebUtility.HtmlEncode(mailMessage.Subject + "") + "</span><br />");
            sb.AppendLine("<span style='line-height:150%;font-size:16px;font-weight:bold;font-family:verdana;margin-bottom:10px'>From:  </span><span style='line-height:150%;font-size:18px;font-weight:300;font-family:verdana;margin-bottom:10px'>" + System.Net.WebUtility.HtmlEncode(mailMessage.From + "") + "</span><br />");
            sb.AppendLine("<span style='line-height:150%;font-size:16px;font-weight:bold;font-family:verdana;margin-bottom:10px'>Date:  </span><span style='line-height:150%;font-size:18px;font-weight:300;font-family:verdana;margin-bottom:10px'>" + mailMessage.Date + "</span><br />");
            sb.AppendLine("<span style='line-height:150%;font-size:16px;font-weight:bold;font-family:verdana;margin-bottom:10px'>To:  </span><span style='line-height:150%;font-size:18px;font-weight:300;font-family:verdana;margin-bottom:10px'>" + System.Net.WebUtility.HtmlEncode(mailMessage.To + "") + "</span><br />");
            sb.AppendLine("<span style='line-height:150%;font-size:16px;font-weight:bold;font-family:verdana;margin-bottom:10px'>CC:  </span><span style='line-height:150%;font-size:18px;font-weight:300;font-family:verdana;margin-bottom:10px'>" + System.Net.WebUtility.HtmlEncode(mailMessage.CC + "") + "</span><br /><br />");
            if (Program.IsSaveAttachments) {
                try {
                    if (mailMessage.Attachments.Count > 0) sb.Append("<span style='line-height:150%;font-size:16px;font-weight:bold;font-family:verdana;margin-bottom:10px'>Attachments:  </span>");
                    // Each attachment is saved into AttFolder and its final file name is listed in
                    // the page; AttFolder is set only when attachments are saved and the output is
                    // PDF or HTML, which matches the IsSaveAttachments check above.
                    foreach (Aspose.Email.Attachment attach in mailMessage.Attachments) {
                        string AttFilename = returnValidFileName(attach.Name);
                        string FileSaveAs = AttFolder + "\\" + AttFilename;
                        int incrT = 1;
                        // Finds a free name by adding _1, _2 and so on before the extension: if
                        // report.pdf exists the next try is report_1.pdf, then report_2.pdf, until
                        // a name is not found.
                        while (true) {
                            if (File.Exists(FileSaveAs)) {
                                AttFilename = returnValidFileName(Path.GetFileNameWithoutExtension(attach.Name)) + "_" + incrT.ToString() + Path.GetExtension(attach.Name);
                                FileSaveAs = AttFolder + "\\" + AttFilename;
                            } else {
                                break;
                            }
                            incrT++;
                        }
                        try {
                            sb.Append(AttFilename);
                        } catch (Exception Ex) {
                            File.AppendAllText(logFile, Ex.ToString());
                        }
                        try {
                            // Listing and saving are guarded separately, so one attachment's
                            // failure is logged and the loop moves on to the rest.
                            attach.Save(FileSaveAs);
                        } catch (Exception Ex) {
                            File.AppendAllText(logFile, Ex.ToString());
                        }
                        sb.AppendLine("<br /><br />");
                    }
                } catch (Exception Ex) {
                    File.AppendAllText(logFile, Ex.ToString());
                }
            }
            try {
                sb.AppendLine("<hr />");
                string bd = string.Empty;
                try {
                    // Body fallback order: HtmlBody, then HtmlBodyText, then the plain Body
                    // encoded as HTML text. A null value makes Trim throw; the error is logged and
                    // whatever bd holds is appended, and appending a null string adds nothing.
                    bd = mailMessage.HtmlBody;
                    if (bd.Trim() == string.Empty) bd = mailMessage.HtmlBodyText;
                    if (bd.Trim() == string.Empty) bd = System.Net.WebUtility.HtmlEncode(mailMessage.Body);
                } catch (Exception Ex) {
                    File.AppendAllText(logFile, Ex.ToString());
                }
                sb.Append(bd);
                sb.Append("</body></html>");
            } catch (Exception Ex) {
                File.AppendAllText(logFile, Ex.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Renders the same page as returnHTML to PDF with NReco's HtmlToPdfConverter, so
        /// attachments are saved and listed exactly as for HTML output. The converter's tool folder
        /// is a fixed subfolder of the user's roaming application data, created on first use, and
        /// the null argument to GeneratePdf is the cover page.
        /// </summary>
        private void SavePDF(string AttFolder, Aspose.Email.MailMessage mailMessage, string fileName) {
            try {
                string pdfToolPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                pdfToolPath += "\\common\\pdf";
                if (!Directory.Exists(pdfToolPath)) Directory.CreateDirectory(pdfToolPath);
                string bd = returnHTML(mailMessage, AttFolder);
                HtmlToPdfConverter htmlToPdf = new HtmlToPdfConverter();
                htmlToPdf.PdfToolPath = pdfToolPath;
                htmlToPdf.License.SetLicenseKey("YOUR_LICENSE_OWNER", "YOUR_LICENSE_KEY");
                htmlToPdf.GeneratePdf(bd, null, fileName);
            } catch (Exception Ex) {
                File.AppendAllText(logFile, Ex.ToString());
            }
        }

        /// <summary>
        /// Lets Aspose.Email write the whole message as MHTML; unlike HTML and PDF output, no
        /// attachments folder is involved.
        /// </summary>
        private void SaveMHTML(Aspose.Email.MailMessage mailMessage, string fileName) {
            try {
                mailMessage.Save(fileName, Aspose.Email.SaveOptions.DefaultMhtml);
            } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
        }
        #endregion

        #region "Progress"

        /// <summary>
        /// Matches ShowMessage's signature so a call from another thread can be re-run on the UI
        /// thread through Invoke.
        /// </summary>
        private delegate void _ShowMessage(int counter, string DFolder);
        /// <summary>
        /// Progress codes: 0 locks the convert controls and shows the marquee, 1 shows the singular
        /// text, -2 restores the controls and resets the shared incr counter, and any other value
        /// shows that count plus the folder label when one is given. For counter 7 and DFolder
        /// 'Inbox' the text reads 'Processing...&lt;current file&gt;...7 messages
        /// processed(Inbox)'.
        /// </summary>
        void ShowMessage(int counter, string DFolder) {
            try {
                if (txtFolder.InvokeRequired) {
                    _ShowMessage deleg = ShowMessage;
                    // Invoke blocks the calling thread until the UI thread has run the update, so
                    // updates are applied in call order.
                    this.Invoke(deleg, new object[] { counter, DFolder });
                } else {
                    if (counter == 0) {
                        txtFolder.Text = "Loading...please wait...";
                        pbMarquee.Visible = true;
                        pbBlocks.Visible = false;
                        btnConvert.Enabled = false;
                        toolStrip1.Enabled = false;
                        drpMails.Enabled = false;
                        btnPause.Focus();
                    } else if (counter == 1) {
                        txtFolder.Text = "Processing..." + Program.currentFileName + "...1 message processed";
                    } else if (counter == -2) {
                        txtFolder.Text = "All messages processed";
                        pbMarquee.Visible = false;
                        pbBlocks.Visible = true;
                        btnConvert.Enabled = true;
                        toolStrip1.Enabled = true;
                        drpMails.Enabled = true;
                        // Resetting incr here is what makes the next export number its files from
                        // 1 again.
                        incr = 0;
                    } else {
                        string fileinfo = counter.ToString() + " messages processed";
                        if (DFolder != string.Empty) fileinfo = fileinfo + "(" + DFolder + ")";
                        txtFolder.Text = "Processing..." + Program.currentFileName + "..." + fileinfo;
                    }
                }
            } catch (Exception Ex) {
                try { File.AppendAllText(logFile, Ex.ToString()); } catch { }
            }
        }
        #endregion

        #region "Calendar"
        /// <summary>
        /// Saves up to ten items of a calendar folder as .ics or .msg appointments, numbered from
        /// the shared incr counter. No query filter applies here, and with Program.ignoreEmpty set
        /// an empty folder gets no directory.
        /// </summary>
        void Extract_Calendar(FolderInfo folderINFO, string fileName, PersonalStorage pst) {
            try {
                MessageInfoCollection dataItemIC = folderINFO.GetContents(0, 10);
                string DisplayName = string.Empty; try { DisplayName = folderINFO.DisplayName; } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
                string FullPath = folderINFO.RetrieveFullPath();
                if (!string.IsNullOrEmpty(RootFolderPath)) FullPath = FullPath.Replace(RootFolderPath, string.Empty);
                string FolderName = GetSafeFilename(Path.GetFileName(fileName));
                string FolderNamePST = GetSafeFilenameForFolder(FullPath);
                string OutputLoc = OutputLocation + @"\" + FolderName + @"\" + FolderNamePST;
                OutputLoc = CollapseDoubledSeparators(OutputLoc);
                int messCount = folderINFO.ContentCount;
                if (!Directory.Exists(OutputLoc)) {
                    // The directory is made when the folder has items, or for an empty folder when
                    // Program.ignoreEmpty is off.
                    if (messCount > 0) Directory.CreateDirectory(OutputLoc);
                    else if (!Program.ignoreEmpty) Directory.CreateDirectory(OutputLoc);
                }
                TempIncr = 0;
                MapiCalendar cal;
                foreach (MessageInfo messageInfo in dataItemIC) {
                    TempIncr++;
                    if (TempIncr > 10) break;
                    try {
                        // Items that are not calendar entries fail this cast; the
                        // InvalidCastException is logged and the item skipped without advancing
                        // incr.
                        cal = (MapiCalendar)pst.ExtractMessage(messageInfo).ToMapiMessageItem();
                        string StrSubject = string.Empty;
                        if (!string.IsNullOrEmpty(cal.Subject)) {
                            // The underscore is added before sanitizing and survives it, so 'Team
                            // sync' gives 'Team sync_' and, with incr at 2, the file Team
                            // sync_3.ics; an empty subject gives just 3.ics.
                            StrSubject = cal.Subject + "_";
                            StrSubject = GetSafeFilename(StrSubject);
                        }

                        string saveFile = string.Empty;

                        if (Program.outFileType == Program.outFileTypeEnum.ics.ToString()) {
                            saveFile = OutputLoc + @"\" + StrSubject + (incr + 1) + ".ics";
                            cal.Save(saveFile, AppointmentSaveFormat.Ics);
                        } else if (Program.outFileType == Program.outFileTypeEnum.msg.ToString()) {
                            saveFile = OutputLoc + @"\" + StrSubject + (incr + 1) + ".msg";
                            cal.Save(saveFile, AppointmentSaveFormat.Msg);
                        }
                        // incr advances even when the output type is neither ics nor msg and
                        // nothing was saved.
                        incr = incr + 1;
                        ShowCalendarProgress(incr);
                    } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
                }
            } catch (Exception Ex) { try { File.AppendAllText(logFile, Ex.ToString()); } catch { } }
        }

        private delegate void _ShowCalendarProgress(int Count);
        /// <summary>
        /// Progress codes: -1 shows a waiting text with the block bar, -2 reports completion, and
        /// any other value shows the running count; unlike ShowMessage, -2 neither resets incr nor
        /// re-enables the controls.
        /// </summary>
        void ShowCalendarProgress(int Count) {
            try {
                if (txtFolder.InvokeRequired) {
                    _ShowCalendarProgress deleg = ShowCalendarProgress;
                    this.Invoke(deleg, new object[] { Count });
                } else {
                    if (Count == -1) {
                        txtFolder.Text = "Processing... please wait...";
                        pbMarquee.Visible = true;
                        pbMarquee.Visible = false;
                        pbBlocks.Visible = true;
                    } else if (Count == -2) {
                        txtFolder.Text = "All Calendars Exported Successfully";
                        pbMarquee.Visible = false;
                        pbBlocks.Visible = true;
                    } else {
                        txtFolder.Text = "Processing..." + Program.currentFileName + "..." + Count.ToString() + " Messages Processed";
                    }
                }
            } catch (Exception Ex) {
                try { File.AppendAllText(logFile, Ex.ToString()); } catch { }
            }
        }
        #endregion

        #region "Contact"

        private delegate void _ShowContactProgress(string OutputFile, int Count);
        /// <summary>
        /// Uses the same codes and UI-thread marshalling as ShowCalendarProgress, with contact
        /// wording in the completion text.
        /// </summary>
        void ShowContactProgress(string OutputFile, int Count) {
            try {

                if (txtFolder.InvokeRequired) {
                    _ShowContactProgress deleg = ShowContactProgress;
                    this.Invoke(deleg, new object[] { OutputFile, Count });
                } else {
                    if (Count == -1) {
                        txtFolder.Text = "Processing... please wait...";
                        pbMarquee.Visible = true;
                        pbMarquee.Visible = false;
                        pbBlocks.Visible = true;
                    } else if (Count == -2) {
                        txtFolder.Text = "All Contacts Exported Successfully";
                        pbMarquee.Visible = false;
                        pbBlocks.Visible = true;
                    } else {
                        txtFolder.Text = "Processing..." + Program.currentFileName + "... " + Count.ToString() + " Messages Processed";
                    }
                }
            } catch (Exception Ex) {
                try { File.AppendAllText(logFile, Ex.ToString()); } catch { }
            }
        }
        #endregion
    }
}
