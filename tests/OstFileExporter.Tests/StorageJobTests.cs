/*
 * Covers the exports driven through FormRun for PST copying, attachment extraction and address
 * collection, plus Pause, Resume and Stop on a running address export. The export tests read their
 * output back with Aspose.Email or plain file reads. LongRun builds a storage large enough that a
 * conversion is still running when the test presses Pause or Stop. The returned worker thread then
 * shows whether the run is held, resumed or ended.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Xunit;

namespace OstFileExporter.Tests
{
    /// <summary>
    /// Export All to PST, Attachments, Email Address, and Pause, Resume and Stop on a running export.
    /// </summary>
    public class StorageJobTests
    {
        [Fact]
        public void PstCopiesTheFolderTreeAndItemsTypedByFolderClass()
        {
            // Eleven notes are generated, while the check below expects only Note 1 to Note 10, in
            // that order, in the copied folder.
            string notes = string.Concat(Enumerable.Range(1, 11).Select(i => FormRun.Mail("Note " + i, "Dan Moss", "Text")));
            string storage = FormRun.Storage("<folder name='Inbox' class='IPF.Note'><folder name='Projects' class='IPF.Note'>" + notes + "</folder></folder>"
                + "<folder name='Contacts' class='IPF.Contact'><item class='IPM.Contact'><DisplayName>Ann Lee</DisplayName><Email1>ann@example.com</Email1></item></folder>"
                + "<folder name='Tasks' class='IPF.Task'><item class='IPM.Task'><Subject>Send the report</Subject><PercentComplete>25</PercentComplete></item></folder>");
            string output = FormRun.Export(new[] { storage }, "btnMails", "Convert To PST (*.pst)");

            using (PersonalStorage pst = PersonalStorage.FromFile(Directory.GetFiles(output, "box_*.pst").Single()))
            {
                FolderInfo projects = pst.RootFolder.GetSubFolder("Inbox").GetSubFolder("Projects");
                // The copied folder keeps its container class as well as its place in the tree.
                Assert.Equal("IPF.Note", projects.ContainerClass);
                Assert.Equal(Enumerable.Range(1, 10).Select(i => "Note " + i), projects.GetContents().Select(info => pst.ExtractMessage(info).Subject));
                // Items are read back as MAPI types. The casts fail unless items in the contact
                // and task folders were written as a contact and a task.
                MapiContact contact = (MapiContact)pst.ExtractMessage(pst.RootFolder.GetSubFolder("Contacts").GetContents().Single()).ToMapiMessageItem();
                Assert.Equal("Ann Lee", contact.NameInfo.DisplayName);
                Assert.Equal("ann@example.com", contact.ElectronicAddresses.Email1.EmailAddress);
                MapiTask task = (MapiTask)pst.ExtractMessage(pst.RootFolder.GetSubFolder("Tasks").GetContents().Single()).ToMapiMessageItem();
                Assert.Equal("Send the report", task.Subject);
                Assert.Equal(25, task.PercentComplete);
            }
        }

        [Fact]
        public void AttachmentsAreNumberedAndKeepTheirExtension()
        {
            string report = "<Attachment name='report.pdf'>JVBERi0=</Attachment>";
            // The first message also carries an empty attachment, and both messages carry an
            // attachment with the same name.
            string storage = FormRun.Storage("<folder name='Inbox' class='IPF.Note'>" + FormRun.Mail("One", "Ann Lee", "a", report + "<Attachment name='empty.txt'></Attachment>") + FormRun.Mail("Two", "Ann Lee", "b", report) + "</folder>");
            string output = FormRun.Export(new[] { storage }, "btnAttachments", null);

            // Only two files are expected. The empty attachment produces no file, and the numeric
            // prefix keeps the two report.pdf files apart.
            Assert.Equal(new[] { "1_report.pdf", "2_report.pdf" }, Directory.GetFiles(Path.Combine(output, "boxpst")).Select(Path.GetFileName).OrderBy(f => f));
            // The file holds the decoded attachment bytes, not the encoded text.
            Assert.Equal("%PDF-", File.ReadAllText(Path.Combine(output, "boxpst", "1_report.pdf")));
        }

        [Fact]
        public void EmailAddressesAreUniquePerSourceFileOrForAllFiles()
        {
            string first = FormRun.Storage("<folder name='Inbox' class='IPF.Note'>" + FormRun.Mail("One", "Ann Lee", "a", "<Recipient type='To'>bob@example.com</Recipient><Recipient type='Cc'>carol@example.com</Recipient>") + FormRun.Mail("Two", "Ann Lee", "b", "<Recipient type='To'>bob@example.com</Recipient>") + "</folder>", "first.pst");
            string second = FormRun.Storage("<folder name='Sent Items' class='IPF.Note'>" + FormRun.Mail("Three", "Eve Hart", "c", "<Recipient type='To'>bob@example.com</Recipient>") + "</folder>", "second.pst");

            // Default settings give one address file per source file, each in a folder named after
            // that file.
            string separate = FormRun.Export(new[] { first, second }, "btnEmails", null);
            // Each address appears once, even though the recipient occurs in both messages. Blank
            // lines are ignored, and the order is the order the file lists them in.
            Assert.Equal(new[] { "bob@example.com", "ann.lee@example.com", "carol@example.com" }, File.ReadAllLines(Directory.GetFiles(Path.Combine(separate, "firstpst"), "Email_Addresses_*.txt").Single()).Where(l => l != ""));
            Assert.Equal(new[] { "bob@example.com", "eve.hart@example.com" }, File.ReadAllLines(Directory.GetFiles(Path.Combine(separate, "secondpst"), "Email_Addresses_*.txt").Single()).Where(l => l != ""));

            // With one combined file and chkIncludeSent cleared, the expected list drops both
            // senders' addresses. Each recipient is kept once across both source files.
            string together = FormRun.Export(new[] { first, second }, "btnEmails", null, run =>
            {
                run.Get<CheckBox>("chkSeparateFile").Checked = false;
                run.Get<CheckBox>("chkIncludeSent").Checked = false;
            });
            Assert.Equal(new[] { "bob@example.com", "carol@example.com" }, File.ReadAllLines(Directory.GetFiles(together, "All_Email_Addresses_*.txt").Single()).Where(l => l != ""));
        }

        /// <summary>
        /// Starts the Email Address export of 40 folders of ten messages into output and hands the form to body.
        /// </summary>
        static void LongRun(string output, Action<FormRun> body)
        {
            // Forty folders of ten messages, each with its own recipient, give 400 unique
            // recipient addresses over the full run.
            string storage = FormRun.Storage(string.Concat(Enumerable.Range(1, 40).Select(f => "<folder name='Folder " + f + "' class='IPF.Note'>"
                + string.Concat(Enumerable.Range(1, 10).Select(i => FormRun.Mail("Note", "Ann Lee", "a", "<Recipient type='To'>person" + f + "." + i + "@example.com</Recipient>"))) + "</folder>")));
            FormRun.OnUiThread(() =>
            {
                using (FormRun run = new FormRun(storage))
                {
                    run.Click("btnEmails");
                    run.Output(output);
                    body(run);
                }
            });
        }

        [Fact]
        public void PauseWritesTheAddressesSoFarAndResumeGoesOn()
        {
            string output = FormRun.NewFolder();
            LongRun(output, run =>
            {
                // The returned thread runs the conversion. It is checked below to be still alive
                // while the run is paused.
                Thread worker = run.ConvertUntil("(Folder 2)", () => run.Press("btnPause"));
                string progress = run.Get<TextBox>("txtFolder").Text;
                // Pausing writes out the addresses collected so far. After one or two folders of
                // ten recipients plus the one sender, that gives between 11 and 21 lines.
                string[] soFar = File.ReadAllLines(Directory.GetFiles(Path.Combine(output, "boxpst"), "Email_Addresses_*.txt").Single()).Where(l => l != "").ToArray();
                Assert.InRange(soFar.Length, 11, 21);
                // Waits and pumps messages, then expects unchanged progress text and a live
                // worker, so the run is held rather than ended.
                Thread.Sleep(300);
                Application.DoEvents();
                Assert.Equal(progress, run.Get<TextBox>("txtFolder").Text);
                Assert.True(worker.IsAlive);

                run.Click("btnResume");
                // Pumps until exactly one message has been recorded: the success message of the
                // resumed run.
                run.Pump(() => run.Messages.Count == 1);
                Assert.StartsWith("Required files successfully created.", run.Messages.Single());
            });
            // 400 recipients plus the one sender give 401. Max picks the fullest file, in case
            // pausing left more than one address file.
            Assert.Equal(401, Directory.GetFiles(Path.Combine(output, "boxpst"), "Email_Addresses_*.txt").Select(f => File.ReadAllLines(f).Count(l => l != "")).Max());
        }

        [Fact]
        public void StopAsksThenEndsTheRunAndClosesTheForm()
        {
            string output = FormRun.NewFolder();
            LongRun(output, run =>
            {
                bool stayed = false;
                Thread worker = run.ConvertUntil("(Folder 2)", () =>
                {
                    // Answer is the reply given to the confirmation box. No must leave the form
                    // open, and Yes must close it.
                    run.Answer = DialogResult.No;
                    run.Press("btnStop");
                    stayed = !run.Form.IsDisposed;
                    run.Answer = DialogResult.Yes;
                    run.Press("btnStop");
                });
                Assert.True(stayed);
                // The first recorded message is the confirmation question, shown on the first
                // press.
                Assert.Equal("Are you sure that you want to stop the running process and close the export form?", run.Messages.First());
                Assert.True(run.Form.IsDisposed);
                // Waits for the worker to end, so the final check sees everything the stopped run
                // wrote.
                run.Pump(() => !worker.IsAlive);
            });
            // A stopped run leaves no address file anywhere under the output folder.
            Assert.Empty(Directory.GetFiles(output, "*Email_Addresses_*.txt", SearchOption.AllDirectories));
        }
    }
}
