// Part of the Aspose.Email stand-in: the vCard 3.0 and iCalendar writers behind MapiContact.Save,
// MapiCalendar.Save and the Exchange stand-in (no served package writes them for .NET Framework 4.8).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email
{
    internal static class TextFormats
    {
        /// <summary>
        /// Escapes a text value: backslash, comma, semicolon and line breaks.
        /// </summary>
        internal static string Escape(string value)
        {
            return value.Replace("\\", "\\\\").Replace(",", "\\,").Replace(";", "\\;").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }

        /// <summary>
        /// Adds a content line when its value is set, folded after 75 characters.
        /// </summary>
        static void Line(StringBuilder text, string name, string value)
        {
            if (value.Trim(';') == string.Empty) return;
            string line = name + ":" + value;
            for (; line.Length > 75; line = " " + line.Substring(75))
                text.Append(line.Substring(0, 75) + "\r\n");
            text.Append(line + "\r\n");
        }

        internal static void WriteVCard(string path, MapiContact contact)
        {
            MapiContactNamePropertySet name = contact.NameInfo;
            StringBuilder card = new StringBuilder("BEGIN:VCARD\r\nVERSION:3.0\r\n");
            Line(card, "FN", Escape(name.DisplayName));
            Line(card, "N", string.Join(";", new[] { name.Surname, name.GivenName, name.MiddleName, "", "" }.Select(Escape)));
            Line(card, "NICKNAME", Escape(name.Nickname));
            Line(card, "ORG", Escape(contact.ProfessionalInfo.CompanyName) + ";" + Escape(contact.ProfessionalInfo.DepartmentName));
            Line(card, "TITLE", Escape(contact.ProfessionalInfo.Title));
            Line(card, "TEL;TYPE=WORK,VOICE", Escape(contact.Telephones.BusinessTelephoneNumber));
            Line(card, "TEL;TYPE=HOME,VOICE", Escape(contact.Telephones.HomeTelephoneNumber));
            Line(card, "TEL;TYPE=CELL", Escape(contact.Telephones.MobileTelephoneNumber));
            Line(card, "TEL;TYPE=PREF", Escape(contact.Telephones.PrimaryTelephoneNumber));
            Line(card, "TEL;TYPE=WORK,FAX", Escape(contact.ElectronicAddresses.BusinessFax.FaxNumber));
            Line(card, "TEL;TYPE=HOME,FAX", Escape(contact.ElectronicAddresses.HomeFax.FaxNumber));
            Action<string, MapiContactPhysicalAddress> addAddress = (type, address) =>
                Line(card, "ADR;TYPE=" + type, string.Join(";", new[] { address.PostOfficeBox, "", address.Street, address.City, address.StateOrProvince, address.PostalCode, address.Country }.Select(Escape)));
            addAddress("HOME", contact.PhysicalAddresses.HomeAddress);
            addAddress("WORK", contact.PhysicalAddresses.WorkAddress);
            foreach (MapiContactElectronicAddress email in new[] { contact.ElectronicAddresses.Email1, contact.ElectronicAddresses.Email2, contact.ElectronicAddresses.Email3 })
                Line(card, "EMAIL;TYPE=INTERNET", Escape(email.EmailAddress));
            Line(card, "URL", Escape(contact.PersonalInfo.BusinessHomePage));
            Line(card, "NOTE", Escape(contact.PersonalInfo.Notes));
            File.WriteAllText(path, card + "END:VCARD\r\n");
        }

        internal static void WriteICalendar(string path, string summary, string location, DateTime start, DateTime end, string description, IEnumerable<string> attendees)
        {
            StringBuilder calendar = new StringBuilder("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//OstFileExporter//Aspose.Email stand-in//EN\r\nBEGIN:VEVENT\r\n");
            Line(calendar, "UID", Guid.NewGuid().ToString());
            Line(calendar, "DTSTAMP", DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture));
            Line(calendar, "DTSTART", start.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture));
            Line(calendar, "DTEND", end.ToString("yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture));
            Line(calendar, "SUMMARY", Escape(summary ?? string.Empty));
            Line(calendar, "LOCATION", Escape(location ?? string.Empty));
            Line(calendar, "DESCRIPTION", Escape(description ?? string.Empty));
            foreach (string attendee in attendees)
                Line(calendar, "ATTENDEE", "mailto:" + attendee);
            File.WriteAllText(path, calendar + "END:VEVENT\r\nEND:VCALENDAR\r\n");
        }
    }
}
