/*
 * Checks the mail formats end to end through FormRun.Export, mostly with the Report message, which
 * has a plain and an HTML body, To and Cc recipients and one CSV attachment. MIME outputs (EML,
 * the message inside EMLx, MHTML) are parsed back with MimeKit, and MSG files are read with
 * FormRun.MsgProperty, so the checks are on content rather than on exact bytes. Further tests
 * cover the limit of ten EML files per folder, that an empty folder gets no output folder, a
 * source file that cannot be opened, how MBOX quotes lines starting with From, and the attachment
 * tick box of the HTML export.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using Xunit;

namespace OstFileExporter.Tests
{
    /// <summary>
    /// Export All to EML, EMLx, MSG, MBOX, HTML and MHTML.
    /// </summary>
    public class MailTests
    {
        /// <summary>
        /// The HTML body is entity-escaped, so the storage text holds it as &lt;p&gt;See the
        /// figures.&lt;/p&gt;. The attachment is base64, and the tests expect it back as Q1,120
        /// followed by a newline.
        /// </summary>
        static readonly string Report = FormRun.Mail("Quarterly figures", "Ann Lee", "See the figures.",
            "<BodyHtml>&lt;p&gt;See the figures.&lt;/p&gt;</BodyHtml><Recipient type='To' name='Bob Stone'>bob@example.com</Recipient><Recipient type='Cc'>carol@example.com</Recipient><Attachment name='figures.csv'>UTEsMTIwCg==</Attachment>");

        [Fact]
        public void EmlKeepsTheMessageInTheFolderTreeAndAtMostTenPerFolder()
        {
            // Twelve mails in one folder, of which only ten are written.
            string many = string.Concat(Enumerable.Range(1, 12).Select(i => FormRun.Mail("Note " + i, "Dan Moss", "Text " + i)));
            // Projects is nested in Inbox to test that the folder tree is copied. Drafts is empty
            // to test that it gets no directory.
            string storage = FormRun.Storage("<folder name='Inbox' class='IPF.Note'><folder name='Projects' class='IPF.Note'>" + Report + "</folder></folder><folder name='Notes' class='IPF.Note'>" + many + "</folder><folder name='Drafts' class='IPF.Note'/>");
            string output = FormRun.Export(new[] { storage }, "btnMails", "Convert To EML (*.eml)");

            MimeMessage message = MimeMessage.Load(Directory.GetFiles(Path.Combine(output, "boxpst", "Inbox", "Projects"), "*.eml").Single());
            Assert.Equal("Quarterly figures", message.Subject);
            Assert.Equal("ann.lee@example.com", message.From.Mailboxes.Single().Address);
            Assert.Equal("bob@example.com", message.To.Mailboxes.Single().Address);
            Assert.Equal("carol@example.com", message.Cc.Mailboxes.Single().Address);
            // DateTime of the offset value is the clock time with the offset set aside, so 09:30
            // in the storage must come back as 09:30.
            Assert.Equal(new DateTime(2024, 3, 1, 9, 30, 0), message.Date.DateTime);
            Assert.Equal("See the figures.", message.TextBody.Trim());
            Assert.Contains("<p>See the figures.</p>", message.HtmlBody);
            MimePart attachment = (MimePart)message.Attachments.Single();
            Assert.Equal("figures.csv", attachment.FileName);
            MemoryStream content = new MemoryStream();
            // Decoding undoes the transfer encoding, so the comparison is on the attachment's own
            // bytes.
            attachment.Content.DecodeTo(content);
            Assert.Equal("Q1,120\n", Encoding.UTF8.GetString(content.ToArray()));

            Assert.Equal(10, Directory.GetFiles(Path.Combine(output, "boxpst", "Notes"), "*.eml").Length);
            Assert.False(Directory.Exists(Path.Combine(output, "boxpst", "Drafts")));
        }

        [Fact]
        public void EmlSkipsASourceFileThatCannotBeOpenedAndExportsTheNext()
        {
            string broken = FormRun.Storage("<folder name='Inbox' class='IPF.Note'>" + Report + "</folder>", "broken.pst");
            string next = FormRun.Storage("<folder name='Inbox' class='IPF.Note'>" + Report + "</folder>", "next.pst");
            // The options action runs after the form has taken in both files but before Convert.
            // It overwrites broken.pst so that it cannot be opened. The run must still end with
            // the completed message and export next.pst.
            string output = FormRun.Export(new[] { broken, next }, "btnMails", "Convert To EML (*.eml)", run => File.WriteAllText(broken, "not a storage file"));

            Assert.False(Directory.Exists(Path.Combine(output, "brokenpst")));
            Assert.Equal("Quarterly figures", MimeMessage.Load(Directory.GetFiles(Path.Combine(output, "nextpst", "Inbox"), "*.eml").Single()).Subject);
        }

        [Fact]
        public void EmlxHoldsTheByteCountTheMessageAndThePropertyList()
        {
            string output = FormRun.Export(new[] { FormRun.Storage("<folder name='Inbox' class='IPF.Note'>" + Report + "</folder>") }, "btnMails", "Convert To EMLx (*.emlx)");

            byte[] file = File.ReadAllBytes(Directory.GetFiles(Path.Combine(output, "boxpst", "Inbox"), "*.emlx").Single());
            // An EMLx file begins with a line holding the message's byte count, and the first
            // newline ends that line.
            int newline = Array.IndexOf(file, (byte)'\n');
            int length = int.Parse(Encoding.ASCII.GetString(file, 0, newline).Trim());
            // Reads exactly that many bytes after the newline as the MIME message. For example, a
            // first line "1234\n" puts the newline at index 4, so the message is bytes 5 through
            // 1238.
            MimeMessage message = MimeMessage.Load(new MemoryStream(file, newline + 1, length));
            Assert.Equal("Quarterly figures", message.Subject);
            Assert.Single(message.Attachments);
            // What follows the message is the property list, which must begin as XML.
            Assert.StartsWith("<?xml", Encoding.UTF8.GetString(file, newline + 1 + length, file.Length - newline - 1 - length));
        }

        [Fact]
        public void MsgIsAnOutlookMessageFile()
        {
            string output = FormRun.Export(new[] { FormRun.Storage("<folder name='Inbox' class='IPF.Note'>" + Report + "</folder>") }, "btnMails", "Convert To MSG (*.msg)");

            string file = Directory.GetFiles(Path.Combine(output, "boxpst", "Inbox"), "*.msg").Single();
            Assert.Equal("Quarterly figures", FormRun.MsgProperty(file, "0037"));
            // 0C1F is expected to hold the sender's address and 1000 the plain body.
            Assert.Equal("ann.lee@example.com", FormRun.MsgProperty(file, "0C1F"));
            Assert.Contains("See the figures.", FormRun.MsgProperty(file, "1000"));
        }

        [Fact]
        public void MboxSingleWritesOneFilePerSourceAndMultipleOnePerFolder()
        {
            string storage = FormRun.Storage("<folder name='Inbox' class='IPF.Note'>" + Report + "</folder><folder name='Sent Items' class='IPF.Note'>" + FormRun.Mail("Plans", "Bob Stone", "From now on we meet at noon.") + "</folder>");

            // rdSingle writes one mbox for the source file, in which each message begins with a
            // line starting "From ".
            string single = FormRun.Export(new[] { storage }, "btnMails", "Convert To MBOX (*.mbox)", run => run.Get<System.Windows.Forms.RadioButton>("rdSingle").Checked = true);
            string mbox = File.ReadAllText(Directory.GetFiles(single, "*.mbox", SearchOption.AllDirectories).Single());
            // The split yields two parts only if the body line "From now on" was quoted with ">"
            // so that it does not read as a new message.
            string[] messages = mbox.Split(new[] { "\nFrom " }, StringSplitOptions.None);
            Assert.Equal(2, messages.Length);
            Assert.StartsWith("From ann.lee@example.com ", messages[0]);
            Assert.Contains(">From now on we meet at noon.", messages[1]);

            string multiple = FormRun.Export(new[] { storage }, "btnMails", "Convert To MBOX (*.mbox)");
            // Without rdSingle, each folder gets its own mbox named after it.
            Assert.Equal(new[] { "Inbox.mbox", "Sent Items.mbox" }, Directory.GetFiles(multiple, "*.mbox", SearchOption.AllDirectories).Select(Path.GetFileName).OrderBy(f => f));
        }

        [Fact]
        public void HtmlShowsTheHeadersAndSavesAttachmentsOnlyWhenTicked()
        {
            string storage = FormRun.Storage("<folder name='Inbox' class='IPF.Note'>" + Report + "</folder>");

            string output = FormRun.Export(new[] { storage }, "btnMails", "Convert To HTML (*.html)");
            string page = File.ReadAllText(Directory.GetFiles(Path.Combine(output, "boxpst", "Inbox"), "*.html").Single());
            foreach (string text in new[] { "Quarterly figures", "ann.lee@example.com", "bob@example.com", "carol@example.com", "<p>See the figures.</p>", "figures.csv" })
                Assert.Contains(text, page);
            // With the tick box left as the form sets it, the attachment is saved in an
            // Attachments folder beside the page and reads back as Q1,120 followed by a newline.
            Assert.Equal("Q1,120\n", File.ReadAllText(Path.Combine(output, "boxpst", "Inbox", "Attachments", "figures.csv")));

            // Unticking chkAttachment removes both the attachment's name from the page and the
            // Attachments folder.
            string unticked = FormRun.Export(new[] { storage }, "btnMails", "Convert To HTML (*.html)", run => run.Get<System.Windows.Forms.CheckBox>("chkAttachment").Checked = false);
            Assert.DoesNotContain("figures.csv", File.ReadAllText(Directory.GetFiles(unticked, "*.html", SearchOption.AllDirectories).Single()));
            Assert.False(Directory.Exists(Path.Combine(unticked, "boxpst", "Inbox", "Attachments")));
        }

        [Fact]
        public void MhtmlIsOneMimeFileHoldingThePage()
        {
            string output = FormRun.Export(new[] { FormRun.Storage("<folder name='Inbox' class='IPF.Note'>" + Report + "</folder>") }, "btnMails", "Convert To MHTML (*.mhtml)");

            // An MHTML file parses as one MIME message whose HTML body is the page, holding the
            // subject and the mail's HTML body.
            MimeMessage page = MimeMessage.Load(Directory.GetFiles(Path.Combine(output, "boxpst", "Inbox"), "*.mhtml").Single());
            Assert.Contains("Quarterly figures", page.HtmlBody);
            Assert.Contains("<p>See the figures.</p>", page.HtmlBody);
        }
    }
}
