/*
 * Drives Apply Filters through FormRun's Dialog hook. Filter sets a handler that fills
 * FilterForm's From and Subject boxes and clicks OK, then clicks chkFilter so that the form opens
 * the dialog. Export runs Convert again on the same FormRun into a fresh folder, so one filter
 * applies to several formats in turn. The tests show that a blank filter leaves the box unticked,
 * that From and Subject are joined with AND and matched regardless of case, and that the sent-date
 * range keeps its since day and drops its before day.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using Xunit;

namespace OstFileExporter.Tests
{
    /// <summary>
    /// Apply Filters: FilterForm builds the query, CheckQuery shows it, and the exports keep to it.
    /// </summary>
    public class FilterTests
    {
        static void Filter(FormRun run, string from, string subject)
        {
            run.Dialog = filter =>
            {
                FormRun.Get<TextBox>(filter, "txtFrom").Text = from;
                FormRun.Get<TextBox>(filter, "txtSubject").Text = subject;
                FormRun.Get<Button>(filter, "btnOK").PerformClick();
            };
            // When the box is already ticked, this click unticks it, so the next click starts from
            // an unticked box and FilterForm is filled again.
            if (run.Get<CheckBox>("chkFilter").Checked) run.Click("chkFilter");
            run.Click("chkFilter");
        }

        static string[] Export(FormRun run, string category, string format)
        {
            string output = FormRun.NewFolder();
            run.Click(category);
            if (format != null) run.Pick(format);
            run.Output(output);
            Assert.StartsWith("Required files successfully created.", run.Convert());
            // Log files written beside the exports are left out, so the counts cover exported
            // items only.
            return Directory.GetFiles(output, "*", SearchOption.AllDirectories).Where(f => !Path.GetFileName(f).StartsWith("LogFile")).ToArray();
        }

        [Fact]
        public void FilterLimitsTheExportsToMatchingMessagesAndCheckQueryShowsIt()
        {
            // Ann's "Quarterly figures", Dan's "Figures again" and Ann's "Lunch", each with one
            // attachment. Only the first matches both From 'ann' and Subject 'FIGURES'.
            string storage = FormRun.Storage("<folder name='Inbox' class='IPF.Note'>"
                + FormRun.Mail("Quarterly figures", "Ann Lee", "a", "<Attachment name='a.csv'>MQ==</Attachment>")
                + FormRun.Mail("Figures again", "Dan Moss", "b", "<Attachment name='b.csv'>Mg==</Attachment>")
                + FormRun.Mail("Lunch", "Ann Lee", "c", "<Attachment name='c.csv'>Mw==</Attachment>") + "</folder>");
            FormRun.OnUiThread(() =>
            {
                using (FormRun run = new FormRun(storage))
                {
                    // An empty From and a Subject holding only a space count as no filter: the box
                    // stays unticked and all three mails are exported.
                    Filter(run, "", " ");
                    Assert.False(run.Get<CheckBox>("chkFilter").Checked);
                    Assert.Equal(3, Export(run, "btnMails", "Convert To EML (*.eml)").Length);

                    Filter(run, "ann", "FIGURES");
                    Assert.True(run.Get<CheckBox>("chkFilter").Checked);
                    string shown = null;
                    run.Dialog = check =>
                    {
                        shown = FormRun.Get<TextBox>(check, "txtQuery").Text;
                        check.Close();
                    };
                    LinkLabel link = run.Get<LinkLabel>("lnkCheckQuery");
                    // A LinkLabel click goes through OnLinkClicked with its link, so the test
                    // raises that directly. The Dialog handler reads CheckQuery's text and then
                    // closes it.
                    FormRun.Raise(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
                    Assert.Equal("From contains 'ann' AND Subject contains 'FIGURES'", shown);

                    // The file name is the subject followed by the message's number in the run, so
                    // "Quarterly figures_1" means only one mail passed.
                    Assert.Equal("Quarterly figures_1.eml", Path.GetFileName(Export(run, "btnMails", "Convert To EML (*.eml)").Single()));
                    Assert.Equal(1, File.ReadAllLines(Export(run, "btnMails", "Convert To MBOX (*.mbox)").Single()).Count(l => l.StartsWith("From ")));
                    // Saved attachments take the message number as a prefix, so 1_a.csv shows only
                    // the first mail's attachment was kept.
                    Assert.Equal("1_a.csv", Path.GetFileName(Export(run, "btnAttachments", null).Single()));
                    // Opens the PST export to check that its Inbox holds only the matching
                    // message.
                    using (PersonalStorage pst = PersonalStorage.FromFile(Export(run, "btnMails", "Convert To PST (*.pst)").Single()))
                        Assert.Equal("Quarterly figures", pst.ExtractMessage(pst.RootFolder.GetSubFolder("Inbox").GetContents().Single()).Subject);
                }
            });
        }

        [Fact]
        public void SentDateFilterKeepsSinceAndDropsBefore()
        {
            // Four mails delivered at noon on 1, 2, 9 and 10 March.
            string storage = FormRun.Storage("<folder name='Inbox' class='IPF.Note'>" + string.Concat(new[] { "01", "02", "09", "10" }.Select(day =>
                "<item class='IPM.Note'><Subject>Day " + day + "</Subject><DeliveryTime>2024-03-" + day + "T12:00:00</DeliveryTime></item>")) + "</folder>");
            FormRun.OnUiThread(() =>
            {
                using (FormRun run = new FormRun(storage))
                {
                    run.Dialog = filter =>
                    {
                        DateTimePicker since = FormRun.Get<DateTimePicker>(filter, "dtSince"), before = FormRun.Get<DateTimePicker>(filter, "dtBefore");
                        // The range runs from 2 March to 10 March. Setting Checked turns each
                        // bound on.
                        since.Value = new DateTime(2024, 3, 2);
                        since.Checked = true;
                        before.Value = new DateTime(2024, 3, 10);
                        before.Checked = true;
                        FormRun.Get<Button>(filter, "btnOK").PerformClick();
                    };
                    run.Click("chkFilter");
                    // 2 March is kept because since includes its day, 10 March is dropped because
                    // before excludes its day, and 1 March falls outside. The numbers follow the
                    // order of export, and the names are sorted before comparing.
                    Assert.Equal(new[] { "Day 02_1.eml", "Day 09_2.eml" }, Export(run, "btnMails", "Convert To EML (*.eml)").Select(Path.GetFileName).OrderBy(f => f));
                }
            });
        }
    }
}
