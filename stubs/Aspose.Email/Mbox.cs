// Stand-in for the mbox writers of the Aspose.Email library, which can't be had here. Own code written from
// the program's calls: each message is written as MIME text (through MimeKit) after a "From " line, with
// the mboxrd quoting of body lines that start with "From " behind any number of '>'.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;

namespace Aspose.Email.Storage.Mbox
{
    public class MboxStorageWriter : IDisposable
    {
        readonly StreamWriter writer;

        protected MboxStorageWriter(string path, bool append)
        {
            writer = new StreamWriter(path, append, new UTF8Encoding(false)) { NewLine = "\n" };
        }

        public void WriteMessage(MailMessage message)
        {
            string sender = message.From == null ? "MAILER-DAEMON" : message.From.Address;
            writer.WriteLine("From " + sender + " " + message.Date.ToUniversalTime().ToString("ddd MMM d HH:mm:ss yyyy", CultureInfo.InvariantCulture));
            MemoryStream mime = new MemoryStream();
            message.ToMime().WriteTo(new FormatOptions { NewLineFormat = NewLineFormat.Unix }, mime);
            string text = Encoding.UTF8.GetString(mime.ToArray());
            foreach (string line in text.TrimEnd('\n').Split('\n'))
                writer.WriteLine(Regex.IsMatch(line, "^>*From ") ? ">" + line : line);
            writer.WriteLine();
        }

        public void Dispose()
        {
            writer.Dispose();
        }
    }

    public class MboxrdStorageWriter : MboxStorageWriter
    {
        public MboxrdStorageWriter(string path, bool append) : base(path, append)
        {
        }
    }
}
