/*
 * Opens the convert form on a generated storage file and checks the start-up state that Program
 * holds. It also checks two of Convert's refusal messages: one for a missing output folder and one
 * when the list's prompt entry is the chosen format.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace OstFileExporter.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartSelectsEveryFolderAndConvertAsksForAFormat()
        {
            string file = FormRun.Storage("<folder name='Inbox' class='IPF.Note'><folder name='Projects' class='IPF.Note'/></folder><folder name='Contacts' class='IPF.Contact'/>");
            FormRun.OnUiThread(() =>
            {
                using (FormRun run = new FormRun(file))
                {
                    // Opening the form fills Program's static lists. They hold the single file
                    // passed in and every folder, in tree order, with full paths under the
                    // storage's display name.
                    Assert.Equal(new[] { file }, Program.arrFiles.Cast<string>());
                    Assert.Equal(new[] { "Test Folders\\Inbox", "Test Folders\\Inbox\\Projects", "Test Folders\\Contacts" }, Program.arrSelectedFolders.Select(n => n.NodeFullPath));
                    Assert.Equal("Convert Form", run.Form.Text);
                    run.Pick("Convert To EML (*.eml)");
                    Assert.Equal("Please select output location.", run.Convert());
                    // Picking the prompt entry counts as no format, even though an output folder
                    // is set.
                    run.Pick("Please select output format from the list");
                    run.Output(FormRun.NewFolder());
                    Assert.Equal("Please select output type.", run.Convert());
                }
            });
        }
    }
}
