// Stand-in for NReco.PdfGenerator, which is not served here. It hands the work on to wkhtmltopdf (Debian's
// package, the tool that library itself drives). The licence key is stored and unlocks nothing.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace NReco.PdfGenerator
{
    public class PdfGeneratorLicense
    {
        internal string Owner { get; private set; }
        internal string Key { get; private set; }

        public void SetLicenseKey(string owner, string key)
        {
            Owner = owner;
            Key = key;
        }
    }

    public class HtmlToPdfConverter
    {
        /// <summary>
        /// The folder holding wkhtmltopdf; when it has none, the one on the PATH is used.
        /// </summary>
        public string PdfToolPath { get; set; }
        public PdfGeneratorLicense License { get; } = new PdfGeneratorLicense();

        public void GeneratePdf(string htmlContent, string coverHtml, string outputPdfFilePath)
        {
            string tool = Path.Combine(PdfToolPath ?? string.Empty, "wkhtmltopdf");
            if (!File.Exists(tool)) tool = "wkhtmltopdf";
            string page = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".html");
            string arguments = "--quiet";
            if (coverHtml != null)
            {
                File.WriteAllText(page + ".cover.html", coverHtml, Encoding.UTF8);
                arguments += " cover \"" + page + ".cover.html\"";
            }
            File.WriteAllText(page, htmlContent, Encoding.UTF8);
            try
            {
                ProcessStartInfo start = new ProcessStartInfo(tool, arguments + " \"" + page + "\" \"" + Path.GetFullPath(outputPdfFilePath) + "\"") { UseShellExecute = false, RedirectStandardError = true };
                using (Process process = Process.Start(start))
                {
                    string error = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0) throw new Exception("wkhtmltopdf failed: " + error);
                }
            }
            finally
            {
                File.Delete(page);
                File.Delete(page + ".cover.html");
            }
        }
    }
}
