// Stand-in for the Exchange Web Services client of the Aspose.Email library. Exchange Online can't be had
// here and its sign-in is not rebuilt: the sign-in accepts any user name and password that are not empty,
// and the mailbox is a folder on this machine. Its well-known folders are subfolders, a folder's Uri is its
// path, messages are stored as EML, contacts as vCards, appointments as iCalendar files and tasks as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Aspose.Email.Calendar;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Mapi;

namespace Aspose.Email.Clients.Exchange
{
    public class ExchangeMailboxInfo
    {
        internal ExchangeMailboxInfo(string root)
        {
            RootUri = root;
        }

        public string RootUri { get; private set; }
        public string InboxUri { get { return Path.Combine(RootUri, "Inbox"); } }
        public string SentItemsUri { get { return Path.Combine(RootUri, "Sent Items"); } }
        public string DeletedItemsUri { get { return Path.Combine(RootUri, "Deleted Items"); } }
        public string DraftsUri { get { return Path.Combine(RootUri, "Drafts"); } }
        public string TasksUri { get { return Path.Combine(RootUri, "Tasks"); } }
        internal string ContactsUri { get { return Path.Combine(RootUri, "Contacts"); } }
        internal string CalendarUri { get { return Path.Combine(RootUri, "Calendar"); } }
    }

    public class ExchangeFolderInfo
    {
        public string Uri { get; internal set; }
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public interface IEWSClient
    {
        bool UseSlashAsFolderSeparator { set; }
        ExchangeMailboxInfo GetMailboxInfo();
        ExchangeFolderInfo GetFolderInfo(string name);
        bool FolderExists(string parentUri, string path, out ExchangeFolderInfo folder);
        ExchangeFolderInfo CreateFolder(string parentUri, string path);
        void AppendMessage(string folderUri, MailMessage message);
        void CreateContact(MapiContact contact);
        void CreateAppointment(Appointment appointment);
        void CreateTask(string tasksUri, ExchangeTask task);
    }

    public static class EWSClient
    {
        /// <summary>
        /// Signs in to the mailbox folder at mailboxUri; an empty user name or password is refused.
        /// </summary>
        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                throw new UnauthorizedAccessException("The user name or password is empty.");
            return new LocalMailboxClient(mailboxUri);
        }
    }

    public class ExchangeTask
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime ReminderDate { get; set; }
        public int ActualWork { get; set; }
        public double PercentComplete { get; set; }
        public List<string> Companies { get; } = new List<string>();
    }

    class LocalMailboxClient : IEWSClient
    {
        readonly ExchangeMailboxInfo info;
        char separator = '\\';

        internal LocalMailboxClient(string root)
        {
            info = new ExchangeMailboxInfo(Path.GetFullPath(root));
            foreach (string folder in new[] { info.InboxUri, info.SentItemsUri, info.DeletedItemsUri, info.DraftsUri, info.TasksUri, info.ContactsUri, info.CalendarUri })
                Directory.CreateDirectory(folder);
        }

        public bool UseSlashAsFolderSeparator { set { separator = value ? '/' : '\\'; } }

        public ExchangeMailboxInfo GetMailboxInfo()
        {
            return info;
        }

        public ExchangeFolderInfo GetFolderInfo(string name)
        {
            string path = Path.Combine(info.RootUri, name);
            if (!Directory.Exists(path)) throw new DirectoryNotFoundException("No folder " + name + " in the mailbox.");
            return new ExchangeFolderInfo { Uri = path };
        }

        string Combine(string parentUri, string path)
        {
            return Path.Combine(new[] { parentUri }.Concat(path.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries)).ToArray());
        }

        public bool FolderExists(string parentUri, string path, out ExchangeFolderInfo folder)
        {
            folder = new ExchangeFolderInfo { Uri = Combine(parentUri, path) };
            return Directory.Exists(folder.Uri);
        }

        public ExchangeFolderInfo CreateFolder(string parentUri, string path)
        {
            return new ExchangeFolderInfo { Uri = Directory.CreateDirectory(Combine(parentUri, path)).FullName };
        }

        /// <summary>
        /// The next free file name in a folder: 1.eml, 2.eml, ...
        /// </summary>
        static string NextFile(string folder, string extension)
        {
            return Path.Combine(folder, (Directory.GetFiles(folder).Length + 1) + extension);
        }

        public void AppendMessage(string folderUri, MailMessage message)
        {
            message.Save(NextFile(folderUri, ".eml"), SaveOptions.DefaultEml);
        }

        public void CreateContact(MapiContact contact)
        {
            contact.Save(NextFile(info.ContactsUri, ".vcf"), ContactSaveFormat.VCard);
        }

        public void CreateAppointment(Appointment appointment)
        {
            TextFormats.WriteICalendar(NextFile(info.CalendarUri, ".ics"), appointment.Summary, appointment.Location, appointment.StartDate, appointment.EndDate, appointment.Description, appointment.Attendees.Select(a => a.Address));
        }

        public void CreateTask(string tasksUri, ExchangeTask task)
        {
            File.WriteAllLines(NextFile(tasksUri, ".txt"), new[]
            {
                "Subject: " + task.Subject,
                "StartDate: " + task.StartDate.ToString("s", CultureInfo.InvariantCulture),
                "DueDate: " + task.DueDate.ToString("s", CultureInfo.InvariantCulture),
                "ReminderDate: " + task.ReminderDate.ToString("s", CultureInfo.InvariantCulture),
                "ActualWork: " + task.ActualWork,
                "PercentComplete: " + task.PercentComplete.ToString(CultureInfo.InvariantCulture),
                "Companies: " + string.Join("; ", task.Companies),
                "Body: " + task.Body
            });
        }
    }
}
