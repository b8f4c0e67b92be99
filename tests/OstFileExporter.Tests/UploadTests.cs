/*
 * Uploads a generated storage through the convert form into a mailbox kept as folders of files
 * under the test's base directory. It fills the primary mailbox first and then the archive. SignIn
 * answers the login dialog that Authenticate opens by filling its fields and clicking its login
 * button. The test expects Convert to refuse before sign-in, an empty password to fail, and a
 * non-empty one to succeed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MimeKit;
using Xunit;

namespace OstFileExporter.Tests
{
    /// <summary>
    /// Export All, Upload to Office 365, into the stand-in mailbox that App.config names.
    /// </summary>
    public class UploadTests
    {
        static void SignIn(FormRun run, string user, string password)
        {
            // Dialog is set before the click so that the handler is in place when the login form
            // opens.
            run.Dialog = login =>
            {
                FormRun.Get<TextBox>(login, "txtUser").Text = user;
                FormRun.Get<TextBox>(login, "txtPassword").Text = password;
                FormRun.Get<Button>(login, "btnLogin").PerformClick();
            };
            run.Click("btnAuthenticate");
        }

        [Fact]
        public void UploadNeedsSignInThenFillsThePrimaryOrTheArchiveMailbox()
        {
            // Clears the mailbox folder first so that each Single below sees only this run's
            // files.
            string mailbox = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Mailbox");
            if (Directory.Exists(mailbox)) Directory.Delete(mailbox, true);
            string storage = FormRun.Storage("<folder name='Inbox' class='IPF.Note'><folder name='Projects' class='IPF.Note'>" + FormRun.Mail("Project plan", "Eve Hart", "Ready.") + "</folder>"
                + "<folder name='Inbox Archive' class='IPF.Note'>" + FormRun.Mail("Old plan", "Eve Hart", "Done.") + "</folder></folder>"
                + "<folder name='Sent Items' class='IPF.Note'>" + FormRun.Mail("Thanks", "Bob Stone", "Thanks.") + "</folder>"
                + "<folder name='Contacts' class='IPF.Contact'><item class='IPM.Contact'><DisplayName>Ann Lee</DisplayName><Email1>ann@example.com</Email1></item></folder>"
                + "<folder name='Calendar' class='IPF.Appointment'><item class='IPM.Appointment'><Subject>Budget review</Subject><StartDate>2024-03-12T10:00:00</StartDate><EndDate>2024-03-12T11:00:00</EndDate></item></folder>"
                + "<folder name='Tasks' class='IPF.Task'><item class='IPM.Task'><Subject>Send the report</Subject></item></folder>", "upload.pst");
            FormRun.OnUiThread(() =>
            {
                using (FormRun run = new FormRun(storage))
                {
                    run.Pick("Upload to Office 365 (using IMap)");
                    run.Output(FormRun.NewFolder());
                    Assert.Equal("Please authenticate your account.", run.Convert());

                    SignIn(run, "bob@example.com", "");
                    // The failed attempt is reported on lblSuccess, and the same form then accepts
                    // a second sign-in.
                    Assert.Equal("Authentication Failed", run.Get<Label>("lblSuccess").Text);
                    SignIn(run, "bob@example.com", "secret");
                    Assert.Equal("Successfully Authenticated", run.Get<Label>("lblSuccess").Text);

                    run.Get<RadioButton>("rdPrimary").Checked = true;
                    Assert.StartsWith("Required files successfully created.", run.Convert());
                    // Mail keeps the source folder tree, including the folder nested under Inbox.
                    Assert.Equal("Project plan", MimeMessage.Load(Directory.GetFiles(Path.Combine(mailbox, "Inbox", "Projects")).Single()).Subject);
                    Assert.Equal("Old plan", MimeMessage.Load(Directory.GetFiles(Path.Combine(mailbox, "Inbox", "Inbox Archive")).Single()).Subject);
                    Assert.Equal("Thanks", MimeMessage.Load(Directory.GetFiles(Path.Combine(mailbox, "Sent Items")).Single()).Subject);
                    // Contacts are stored as vCard text, calendar items as iCalendar text, and
                    // tasks as text holding the subject.
                    Assert.Contains("FN:Ann Lee", File.ReadAllText(Directory.GetFiles(Path.Combine(mailbox, "Contacts")).Single()));
                    Assert.Contains("SUMMARY:Budget review", File.ReadAllText(Directory.GetFiles(Path.Combine(mailbox, "Calendar")).Single()));
                    Assert.Contains("Send the report", File.ReadAllText(Directory.GetFiles(Path.Combine(mailbox, "Tasks")).Single()));

                    // Archive mode puts the same tree under a top folder named after the storage
                    // file, next to the primary folders written by the first run.
                    run.Get<RadioButton>("rdArchieve").Checked = true;
                    Assert.StartsWith("Required files successfully created.", run.Convert());
                    Assert.Equal("Project plan", MimeMessage.Load(Directory.GetFiles(Path.Combine(mailbox, "upload", "Inbox", "Projects")).Single()).Subject);
                    Assert.Equal("Thanks", MimeMessage.Load(Directory.GetFiles(Path.Combine(mailbox, "upload", "Sent Items")).Single()).Subject);
                }
            });
        }
    }
}
