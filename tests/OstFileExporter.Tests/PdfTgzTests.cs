/*
 * Exports generated mail to PDF and to TGZ through FormRun.Export and checks the results with
 * outside tools. pdftotext extracts the page text of the PDF, and SharpZipLib with MimeKit open
 * the EML stored in the archive. The PDF test also checks the attachment saved beside the PDF. The
 * TGZ test also checks that no loose EML files remain in matching temp directories after packing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using MimeKit;
using Xunit;

namespace OstFileExporter.Tests
{
    /// <summary>
    /// Export All to PDF (through wkhtmltopdf) and to TGZ.
    /// </summary>
    public class PdfTgzTests
    {
        [Fact]
        public void PdfShowsTheMessageAndSavesItsAttachmentsBesideIt()
        {
            // The body is XML-escaped for the storage. The PDF text must therefore show the angle
            // brackets literally, so the exporter has to encode the body before rendering instead
            // of letting it become a tag.
            string mail = FormRun.Mail("Quarterly figures", "Ann Lee", "See the &lt;Q1&gt; figures.", "<Recipient type='To'>bob@example.com</Recipient><Attachment name='figures.csv'>UTEsMTIwCg==</Attachment>");
            string output = FormRun.Export(new[] { FormRun.Storage("<folder name='Inbox' class='IPF.Note'>" + mail + "</folder>") }, "btnMails", "Convert To PDF (*.pdf)");

            string pdf = Directory.GetFiles(Path.Combine(output, "boxpst", "Inbox"), "*.pdf").Single();
            // A target of "-" makes pdftotext write to standard output. The output is read to the
            // end before WaitForExit so that a full pipe cannot stall the process.
            Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            foreach (string part in new[] { "Quarterly figures", "ann.lee@example.com", "bob@example.com", "See the <Q1> figures.", "figures.csv" })
                Assert.Contains(part, text);
            // The attachment is written decoded, under its original name, into an Attachments
            // folder next to the PDF.
            Assert.Equal("Q1,120\n", File.ReadAllText(Path.Combine(output, "boxpst", "Inbox", "Attachments", "figures.csv")));
        }

        [Fact]
        public void TgzHoldsTheMessagesAsEmlInTheFolderTree()
        {
            string storage = FormRun.Storage("<folder name='Inbox' class='IPF.Note'><folder name='Projects' class='IPF.Note'>" + FormRun.Mail("Project plan", "Eve Hart", "The plan is ready.") + "</folder></folder>", "tgzbox.pst");
            string output = FormRun.Export(new[] { storage }, "btnMails", "Convert To TGZ (*.tgz)");

            using (TarInputStream tar = new TarInputStream(new GZipInputStream(File.OpenRead(Directory.GetFiles(output, "tgzbox_*.tgz").Single())), System.Text.Encoding.UTF8))
            {
                TarEntry entry;
                // Skips folder entries and any other non-EML entries to reach the first message.
                while ((entry = tar.GetNextEntry()) != null && !entry.Name.EndsWith(".eml")) { }
                // The path is a per-run folder named after the storage file, then the folder tree,
                // then the subject with an _1 suffix.
                Assert.Matches("^tgzbox_[^/]+/Inbox/Projects/Project plan_1\\.eml$", entry.Name);
                MemoryStream eml = new MemoryStream();
                tar.CopyEntryContents(eml);
                // Rewinds the stream, because CopyEntryContents leaves it at the end.
                eml.Position = 0;
                MimeMessage message = MimeMessage.Load(eml);
                Assert.Equal("Project plan", message.Subject);
                Assert.Equal("The plan is ready.", message.TextBody.Trim());
            }
            // No EML files may remain in temp directories that match the archive's name prefix.
            Assert.Empty(Directory.GetDirectories(Path.GetTempPath(), "tgzbox_*").SelectMany(d => Directory.GetFiles(d, "*.eml", SearchOption.AllDirectories)));
        }
    }
}
