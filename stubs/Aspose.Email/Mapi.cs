// Stand-in for the MAPI items of the Aspose.Email library, which can't be had here. Own code written from
// the program's calls: every item is one <item> element of the stand-in storage file (see README), and
// each property reads the child element named after it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType { PlainText, Html }

    public enum ContactSaveFormat { VCard, Msg }

    /// <summary>
    /// The typed item that ToMapiMessageItem returns and AddMapiMessageItem takes.
    /// </summary>
    public interface IMapiMessageItem
    {
    }

    /// <summary>
    /// Reads an item's properties from its element.
    /// </summary>
    public abstract class MapiItem : IMapiMessageItem
    {
        internal readonly XElement Element;

        internal MapiItem(XElement element)
        {
            Element = element;
        }

        internal string Get(string name)
        {
            return (string)Element.Element(name) ?? string.Empty;
        }

        internal DateTime GetDate(string name)
        {
            DateTime value;
            DateTime.TryParse(Get(name), CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
            return value;
        }

        public string Subject { get { return Get("Subject"); } }
        public string Body { get { return Get("Body"); } }
        public string BodyHtml { get { return Get("BodyHtml"); } }

        public MapiRecipientCollection Recipients
        {
            get
            {
                MapiRecipientCollection recipients = new MapiRecipientCollection();
                foreach (XElement e in Element.Elements("Recipient"))
                    recipients.Add(new MapiRecipient((string)e.Attribute("name"), e.Value, (string)e.Attribute("type") ?? "To"));
                return recipients;
            }
        }

        public MapiAttachmentCollection Attachments
        {
            get
            {
                MapiAttachmentCollection attachments = new MapiAttachmentCollection();
                foreach (XElement e in Element.Elements("Attachment"))
                    attachments.Add(new MapiAttachment((string)e.Attribute("name") ?? string.Empty, Convert.FromBase64String(e.Value)));
                return attachments;
            }
        }
    }

    public class MapiMessage : MapiItem
    {
        internal MapiMessage(XElement element) : base(element)
        {
        }

        internal string MessageClass { get { return (string)Element.Attribute("class") ?? "IPM.Note"; } }

        public string DisplayName { get { return Subject; } }
        public string SenderName { get { return Get("SenderName"); } }
        public string SenderEmailAddress { get { return Get("SenderEmailAddress"); } }
        public string SenderSmtpAddress { get { return SenderEmailAddress; } }
        public DateTime DeliveryTime { get { return GetDate("DeliveryTime"); } }
        public BodyContentType BodyType { get { return BodyHtml.Trim() == string.Empty ? BodyContentType.PlainText : BodyContentType.Html; } }
        public string DisplayTo { get { return Display("To"); } }
        public string DisplayCc { get { return Display("Cc"); } }
        public string DisplayBcc { get { return Display("Bcc"); } }

        string Display(string type)
        {
            return string.Join("; ", Recipients.Where(r => r.RecipientType == type).Select(r => r.DisplayName));
        }

        /// <summary>
        /// Transport headers derived from the item; only the sender is kept.
        /// </summary>
        public HeaderCollection Headers
        {
            get
            {
                HeaderCollection headers = new HeaderCollection();
                if (SenderEmailAddress != string.Empty)
                    headers.Add("From", SenderName == string.Empty ? SenderEmailAddress : SenderName + " <" + SenderEmailAddress + ">");
                return headers;
            }
        }

        public IMapiMessageItem ToMapiMessageItem()
        {
            switch (MessageClass)
            {
                case "IPM.Contact": return new MapiContact(Element);
                case "IPM.Appointment": return new MapiCalendar(Element);
                case "IPM.Task": return new MapiTask(Element);
                case "IPM.StickyNote": return new MapiNote(Element);
                case "IPM.Activity": return new MapiJournal(Element);
                default: return this;
            }
        }

        public MailMessage ToMailMessage(MailConversionOptions options)
        {
            MailMessage mail = new MailMessage();
            mail.Subject = Subject;
            if (SenderEmailAddress != string.Empty)
                mail.From = mail.Sender = new MailAddress(SenderEmailAddress, SenderName);
            mail.Date = DeliveryTime;
            foreach (MapiRecipient r in Recipients)
            {
                MailAddress address = new MailAddress(r.EmailAddress, r.DisplayName);
                if (r.RecipientType == "Cc") mail.CC.Add(address);
                else if (r.RecipientType == "Bcc") mail.Bcc.Add(address);
                else mail.To.Add(address);
            }
            mail.Body = Body;
            mail.HtmlBody = BodyHtml;
            foreach (MapiAttachment a in Attachments)
                mail.Attachments.Add(new Attachment(a.FileName, a.BinaryData));
            return mail;
        }
    }

    public class MapiRecipient
    {
        internal MapiRecipient(string name, string address, string type)
        {
            EmailAddress = address;
            DisplayName = string.IsNullOrEmpty(name) ? address : name;
            RecipientType = type;
        }

        public string EmailAddress { get; private set; }
        public string DisplayName { get; private set; }
        public string RecipientType { get; private set; }
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
    }

    public class MapiAttachment
    {
        internal MapiAttachment(string name, byte[] data)
        {
            LongFileName = name;
            BinaryData = data;
        }

        public string LongFileName { get; private set; }
        public string FileName { get { return LongFileName; } }
        public byte[] BinaryData { get; private set; }

        public void Save(string path)
        {
            File.WriteAllBytes(path, BinaryData);
        }
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
    }

    public class MapiCalendar : MapiItem
    {
        internal MapiCalendar(XElement element) : base(element)
        {
        }

        public string Location { get { return Get("Location"); } }
        public DateTime StartDate { get { return GetDate("StartDate"); } }
        public DateTime EndDate { get { return GetDate("EndDate"); } }
        public MapiCalendarAttendees Attendees { get { return new MapiCalendarAttendees(Recipients); } }

        public void Save(string path, Aspose.Email.Calendar.AppointmentSaveFormat format)
        {
            if (format == Aspose.Email.Calendar.AppointmentSaveFormat.Ics)
            {
                TextFormats.WriteICalendar(path, Subject, Location, StartDate, EndDate, Body, Recipients.Select(r => r.EmailAddress));
                return;
            }
            using (MsgKit.Appointment msg = new MsgKit.Appointment(new MsgKit.Sender(string.Empty, string.Empty), Subject))
            {
                msg.Location = Location;
                msg.MeetingStart = StartDate;
                msg.MeetingEnd = EndDate;
                msg.BodyText = Body;
                foreach (MapiRecipient r in Recipients)
                    msg.Recipients.AddTo(r.EmailAddress, r.DisplayName);
                msg.Save(path);
            }
        }
    }

    public class MapiCalendarAttendees
    {
        internal MapiCalendarAttendees(MapiRecipientCollection recipients)
        {
            AppointmentRecipients = recipients;
        }

        public MapiRecipientCollection AppointmentRecipients { get; private set; }
    }

    public class MapiTask : MapiItem
    {
        internal MapiTask(XElement element) : base(element)
        {
        }

        public DateTime StartDate { get { return GetDate("StartDate"); } }
        public DateTime DueDate { get { return GetDate("DueDate"); } }
        public DateTime ReminderTime { get { return GetDate("ReminderTime"); } }
        public int ActualEffort { get { int value; int.TryParse(Get("ActualEffort"), out value); return value; } }
        public double PercentComplete { get { double value; double.TryParse(Get("PercentComplete"), NumberStyles.Float, CultureInfo.InvariantCulture, out value); return value; } }
        public string[] Companies { get { return Get("Companies").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries); } }
    }

    public class MapiNote : MapiItem
    {
        internal MapiNote(XElement element) : base(element)
        {
        }
    }

    public class MapiJournal : MapiItem
    {
        internal MapiJournal(XElement element) : base(element)
        {
        }
    }
}
