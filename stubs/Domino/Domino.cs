// Stand-in for the Lotus Notes (Domino) COM classes. Notes is a host program that is not rebuilt here: this
// keeps what the program gives it. A database is one XML file, <database>, holding each saved <document>
// with its <item name> values, its <mime> body, its embedded <attachment name> contents (base64) and the
// <folder> paths it was put in.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Domino
{
    public enum EOL_TYPE { EOL_NONE }

    public enum MIME_ENCODING { ENC_IDENTITY_8BIT }

    public enum EMBED_TYPE { EMBED_ATTACHMENT }

    public class NotesSession
    {
        public void Initialize(string password)
        {
        }

        /// <summary>
        /// Opens the database file; a missing one is an empty database when createOnFail is set.
        /// </summary>
        public NotesDatabase GetDatabase(string server, string path, bool createOnFail)
        {
            if (!File.Exists(path) && createOnFail) return new NotesDatabase(new XDocument(new XElement("database")), path);
            return new NotesDatabase(XDocument.Load(path), path);
        }

        public NotesStream CreateStream()
        {
            return new NotesStream();
        }
    }

    public class NotesDatabase
    {
        internal readonly XDocument Document;
        readonly string path;

        internal NotesDatabase(XDocument document, string path)
        {
            Document = document;
            this.path = path;
        }

        /// <summary>
        /// Writes a copy of the database's design, without its documents, at path.
        /// </summary>
        public NotesDatabase CreateCopy(string server, string path)
        {
            NotesDatabase copy = new NotesDatabase(new XDocument(new XElement(Document.Root.Name, Document.Root.Attributes(), Document.Root.Elements().Where(e => e.Name != "document"))), path);
            copy.Write();
            return copy;
        }

        public NotesDocument CreateDocument()
        {
            return new NotesDocument(this);
        }

        internal void Write()
        {
            Document.Save(path);
        }
    }

    public class NotesDocument
    {
        readonly NotesDatabase database;
        internal readonly XElement Element = new XElement("document");

        internal NotesDocument(NotesDatabase database)
        {
            this.database = database;
        }

        /// <summary>
        /// Sets an item, replacing one of the same name. Dates are kept in ISO form, a list of values
        /// joined by ';'.
        /// </summary>
        public void ReplaceItemValue(string name, object value)
        {
            Element.Elements("item").Where(e => (string)e.Attribute("name") == name).Remove();
            Element.Add(new XElement("item", new XAttribute("name", name), value is DateTime ? ((DateTime)value).ToString("s", CultureInfo.InvariantCulture) : value is object[] ? string.Join(";", (object[])value) : Convert.ToString(value, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The stand-in has no forms whose formulas could run, so every document validates.
        /// </summary>
        public bool ComputeWithForm(bool doDataTypes, bool raiseError)
        {
            return true;
        }

        public bool Save(bool force, bool createResponse, bool markRead)
        {
            if (Element.Parent == null) database.Document.Root.Add(Element);
            database.Write();
            return true;
        }

        public void PutInFolder(string folder, bool createOnFail)
        {
            Element.Add(new XElement("folder", folder));
            Save(true, false, false);
        }

        public NotesMIMEEntity CreateMIMEEntity(string itemName)
        {
            return new NotesMIMEEntity(this, itemName);
        }

        public NotesRichTextItem CreateRichTextItem(string itemName)
        {
            return new NotesRichTextItem(this, itemName);
        }
    }

    public class NotesStream
    {
        internal readonly StringBuilder Text = new StringBuilder();

        public void WriteText(string text, EOL_TYPE eol)
        {
            Text.Append(text);
        }
    }

    public class NotesMIMEEntity
    {
        readonly NotesDocument document;
        readonly string name;

        internal NotesMIMEEntity(NotesDocument document, string name)
        {
            this.document = document;
            this.name = name;
        }

        public void SetContentFromText(NotesStream stream, string contentType, MIME_ENCODING encoding)
        {
            document.Element.Add(new XElement("mime", new XAttribute("name", name), new XAttribute("type", contentType), stream.Text.ToString()));
        }
    }

    public class NotesRichTextItem
    {
        readonly NotesDocument document;
        readonly string name;

        internal NotesRichTextItem(NotesDocument document, string name)
        {
            this.document = document;
            this.name = name;
        }

        /// <summary>
        /// Embeds the file at source in the document, under the file's name.
        /// </summary>
        public NotesEmbeddedObject EmbedObject(EMBED_TYPE type, string objectClass, string source, string name)
        {
            document.Element.Add(new XElement("attachment", new XAttribute("item", this.name), new XAttribute("name", Path.GetFileName(source)), Convert.ToBase64String(File.ReadAllBytes(source))));
            return new NotesEmbeddedObject();
        }
    }

    public class NotesEmbeddedObject
    {
    }
}
