// Stand-in for the Outlook storage reader and writer of the Aspose.Email library, which can't be had here.
// It does not read real PST or OST files: it reads and writes one plain XML format of its own (see README),
// <storage name> holding <folder name class> elements that hold <item class> elements and further folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion { Unicode }

    public class PersonalStorage : IDisposable
    {
        readonly XDocument document;
        readonly string path;
        internal bool Changed;

        PersonalStorage(XDocument document, string path)
        {
            this.document = document;
            this.path = path;
        }

        public static PersonalStorage FromFile(string path)
        {
            return new PersonalStorage(XDocument.Load(path), path);
        }

        /// <summary>
        /// A new, empty storage file, named after the file.
        /// </summary>
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            PersonalStorage storage = new PersonalStorage(new XDocument(new XElement("storage", new XAttribute("name", Path.GetFileNameWithoutExtension(path)))), path);
            storage.Changed = true;
            storage.Dispose();
            return storage;
        }

        /// <summary>
        /// Entry ids are positions: the root is "0", its second folder "0.1", that folder's first item "0.1:0".
        /// </summary>
        public FolderInfo RootFolder { get { return new FolderInfo(this, document.Root, "0"); } }

        public MapiMessage ExtractMessage(MessageInfo info)
        {
            return new MapiMessage(info.Element);
        }

        public MapiAttachmentCollection ExtractAttachments(MessageInfo info)
        {
            return ExtractMessage(info).Attachments;
        }

        public MapiAttachmentCollection ExtractAttachments(string entryId)
        {
            string[] parts = entryId.Split(':');
            XElement folder = parts[0].Split('.').Skip(1).Aggregate(document.Root, (e, i) => e.Elements("folder").ElementAt(int.Parse(i)));
            return new MapiMessage(folder.Elements("item").ElementAt(int.Parse(parts[1]))).Attachments;
        }

        /// <summary>
        /// Writes what was added to the file.
        /// </summary>
        public void Dispose()
        {
            if (!Changed) return;
            document.Save(path);
            Changed = false;
        }
    }

    public class FolderInfo
    {
        readonly PersonalStorage storage;
        readonly XElement element;

        internal FolderInfo(PersonalStorage storage, XElement element, string entryId)
        {
            this.storage = storage;
            this.element = element;
            EntryIdString = entryId;
        }

        public string EntryIdString { get; private set; }
        public string DisplayName { get { return (string)element.Attribute("name") ?? string.Empty; } }
        public string ContainerClass { get { return (string)element.Attribute("class") ?? string.Empty; } }
        public int ContentCount { get { return element.Elements("item").Count(); } }

        /// <summary>
        /// "" for the root, then "\Inbox", "\Inbox\Projects" below it.
        /// </summary>
        public string RetrieveFullPath()
        {
            return string.Concat(element.AncestorsAndSelf("folder").Reverse().Select(f => "\\" + (string)f.Attribute("name")));
        }

        public FolderInfoCollection GetSubFolders()
        {
            FolderInfoCollection folders = new FolderInfoCollection();
            folders.AddRange(element.Elements("folder").Select((e, i) => new FolderInfo(storage, e, EntryIdString + "." + i)));
            return folders;
        }

        public FolderInfo GetSubFolder(string name)
        {
            return GetSubFolder(name, false);
        }

        public FolderInfo GetSubFolder(string name, bool ignoreCase)
        {
            return GetSubFolders().FirstOrDefault(f => string.Equals(f.DisplayName, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            element.Add(new XElement("folder", new XAttribute("name", name), new XAttribute("class", containerClass)));
            storage.Changed = true;
            return new FolderInfo(storage, element.Elements("folder").Last(), EntryIdString + "." + (element.Elements("folder").Count() - 1));
        }

        public MessageInfoCollection GetContents()
        {
            MessageInfoCollection items = new MessageInfoCollection();
            items.AddRange(element.Elements("item").Select((e, i) => new MessageInfo(e, EntryIdString + ":" + i)));
            return items;
        }

        public MessageInfoCollection GetContents(int start, int count)
        {
            MessageInfoCollection items = new MessageInfoCollection();
            items.AddRange(GetContents().Skip(start).Take(count));
            return items;
        }

        /// <summary>
        /// The items that meet every condition of the query.
        /// </summary>
        public MessageInfoCollection GetContents(MailQuery query)
        {
            MessageInfoCollection items = new MessageInfoCollection();
            items.AddRange(GetContents().Where(i => query.Matches(new MapiMessage(i.Element))));
            return items;
        }

        public IEnumerable<string> EnumerateMessagesEntryId()
        {
            return GetContents().Select(i => i.EntryIdString);
        }

        public void AddMessage(MapiMessage message)
        {
            AddMapiMessageItem(message);
        }

        public void AddMapiMessageItem(IMapiMessageItem item)
        {
            element.Add(new XElement(((MapiItem)item).Element));
            storage.Changed = true;
        }
    }

    public class FolderInfoCollection : List<FolderInfo>
    {
    }

    public class MessageInfo
    {
        internal readonly XElement Element;

        internal MessageInfo(XElement element, string entryId)
        {
            Element = element;
            EntryIdString = entryId;
        }

        public string EntryIdString { get; private set; }
        public string MessageClass { get { return (string)Element.Attribute("class") ?? "IPM.Note"; } }
    }

    public class MessageInfoCollection : List<MessageInfo>
    {
    }
}
