/*
 * Checks the Address Book and Calendars exports end to end. Each test writes a storage file with
 * FormRun.Storage, runs one category and format through the form with FormRun.Export, and reads
 * back the files under the returned output folder. Output goes into a folder named after the
 * source file without its dot (box.pst gives boxpst), and then into a folder named after the
 * storage folder. Text formats are checked line by line with their CRLF endings, CSV by header
 * name, and MSG files by string properties read with FormRun.MsgProperty.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace OstFileExporter.Tests
{
    /// <summary>
    /// Address Book to VCF, CSV and contact MSG; Calendars to ICS and appointment MSG.
    /// </summary>
    public class ContactCalendarTests
    {
        /// <summary>
        /// One contact with all three e-mail addresses, a business phone and a work address, so
        /// every vCard and CSV field checked below has a value.
        /// </summary>
        const string Contacts = "<folder name='Contacts' class='IPF.Contact'><item class='IPM.Contact'><DisplayName>Ann Lee</DisplayName><GivenName>Ann</GivenName><Surname>Lee</Surname>"
            + "<CompanyName>Example Ltd</CompanyName><Email1>ann@example.com</Email1><Email2>ann@example.org</Email2><Email3>ann@example.net</Email3>"
            + "<BusinessTelephoneNumber>+44 20 7946 0001</BusinessTelephoneNumber><WorkStreet>1 High Street</WorkStreet><WorkCity>London</WorkCity></item></folder>";

        /// <summary>
        /// One appointment with local times and no zone, which the ICS test expects back in basic
        /// form.
        /// </summary>
        const string Calendar = "<folder name='Calendar' class='IPF.Appointment'><item class='IPM.Appointment'><Subject>Budget review</Subject><Location>Room 4</Location>"
            + "<StartDate>2024-03-12T10:00:00</StartDate><EndDate>2024-03-12T11:00:00</EndDate><Body>Review of the budget.</Body></item></folder>";

        [Fact]
        public void VcfHoldsOneCardPerContact()
        {
            string output = FormRun.Export(new[] { FormRun.Storage(Contacts) }, "btnContacts", "Convert To VCF (*.vcf)");

            // Single fails if the contact produced no card file or more than one.
            string card = File.ReadAllText(Directory.GetFiles(Path.Combine(output, "boxpst", "Contacts"), "*.vcf").Single());
            // Each expected line is matched with its trailing CRLF, so a property that is cut
            // short or runs into the next one fails. N puts the surname before the given name,
            // followed by three empty parts. Of the three addresses, only the third appears as an
            // EMAIL line here.
            foreach (string line in new[] { "BEGIN:VCARD", "FN:Ann Lee", "N:Lee;Ann;;;", "ORG:Example Ltd;", "TEL;TYPE=WORK,VOICE:+44 20 7946 0001", "ADR;TYPE=WORK:;;1 High Street;London;;;", "EMAIL;TYPE=INTERNET:ann@example.net", "END:VCARD" })
                Assert.Contains(line + "\r\n", card);
        }

        [Fact]
        public void CsvHoldsTheThirtyFourColumnsPerSourceFile()
        {
            // A second source, second.pst, holds a contact with only a name and notes that contain
            // quotes, to test one CSV per source and quote escaping.
            string second = FormRun.Storage("<folder name='Contacts' class='IPF.Contact'><item class='IPM.Contact'><DisplayName>Dan Moss</DisplayName><Notes>Says \"hello\"</Notes></item></folder>", "second.pst");
            string output = FormRun.Export(new[] { FormRun.Storage(Contacts), second }, "btnContacts", "Convert To CSV (*.csv)");

            // The CSV lies directly in boxpst, not in a Contacts folder.
            string[] lines = File.ReadAllLines(Directory.GetFiles(Path.Combine(output, "boxpst"), "*.csv").Single());
            // Splits a line into its quoted fields: in each quoted run a doubled quote stands for
            // one quote and is turned back into one. An unquoted field would be missed, so the
            // 34-field checks also show that every field is quoted.
            Func<string, string[]> fields = line => Regex.Matches(line, "\"((?:[^\"]|\"\")*)\"").Cast<Match>().Select(m => m.Groups[1].Value.Replace("\"\"", "\"")).ToArray();
            string[] header = fields(lines[0]);
            string[] row = fields(lines[1]);
            // A header line and one line for the single contact.
            Assert.Equal(2, lines.Length);
            Assert.Equal(34, header.Length);
            Assert.Equal(34, row.Length);
            // Looks each column up by its header name, so these checks do not depend on column
            // order.
            Func<string, string> column = name => row[Array.IndexOf(header, name)];
            Assert.Equal("Ann Lee", column("Display Name"));
            Assert.Equal("London", column("Business City"));
            Assert.Equal("1 High Street", column("Business Street"));
            Assert.Equal("Example Ltd", column("Company"));
            // The general E-mail Address column carries Email1, the same value as E-mail 1
            // Address.
            Assert.Equal("ann@example.com", column("E-mail Address"));
            Assert.Equal("ann@example.com", column("E-mail 1 Address"));
            Assert.Equal("ann@example.org", column("E-mail 2 Address"));
            Assert.Equal("ann@example.net", column("E-mail 3 Address"));
            string[] secondRow = fields(File.ReadAllLines(Directory.GetFiles(Path.Combine(output, "secondpst"), "*.csv").Single())[1]);
            Assert.Equal(34, secondRow.Length);
            // Positions 0 and 33 show that Display Name comes first and Notes last. The notes come
            // back as Says "hello" once the doubled quotes are undone.
            Assert.Equal("Dan Moss", secondRow[0]);
            Assert.Equal("Says \"hello\"", secondRow[33]);
        }

        [Fact]
        public void ContactMsgIsAnOutlookContact()
        {
            string output = FormRun.Export(new[] { FormRun.Storage(Contacts) }, "btnContacts", "Convert To Outlook Contacts MSG (*.msg)");

            string file = Directory.GetFiles(Path.Combine(output, "boxpst", "Contacts"), "*.msg").Single();
            // 001A is the message class and 0037 the subject, which is expected to hold the
            // display name. 3A11 is expected to hold the surname and 3A16 the company.
            Assert.Equal("IPM.Contact", FormRun.MsgProperty(file, "001A"));
            Assert.Equal("Ann Lee", FormRun.MsgProperty(file, "0037"));
            Assert.Equal("Lee", FormRun.MsgProperty(file, "3A11"));
            Assert.Equal("Example Ltd", FormRun.MsgProperty(file, "3A16"));
        }

        [Fact]
        public void IcsHoldsOneEventPerAppointment()
        {
            string output = FormRun.Export(new[] { FormRun.Storage(Calendar) }, "btnCalendars", "Convert To ICS (*.ics)");

            string calendar = File.ReadAllText(Directory.GetFiles(Path.Combine(output, "boxpst", "Calendar"), "*.ics").Single());
            // Times come back in basic form with nothing after the value: 2024-03-12T10:00:00
            // becomes 20240312T100000.
            foreach (string line in new[] { "BEGIN:VEVENT", "SUMMARY:Budget review", "LOCATION:Room 4", "DTSTART:20240312T100000", "DTEND:20240312T110000", "DESCRIPTION:Review of the budget.", "END:VEVENT" })
                Assert.Contains(line + "\r\n", calendar);
        }

        [Fact]
        public void CalendarMsgIsAnOutlookAppointment()
        {
            string output = FormRun.Export(new[] { FormRun.Storage(Calendar) }, "btnCalendars", "Convert To Outlook Calendars MSG (*.msg)");

            string file = Directory.GetFiles(Path.Combine(output, "boxpst", "Calendar"), "*.msg").Single();
            // The appointment MSG carries the appointment class and the subject.
            Assert.Equal("IPM.Appointment", FormRun.MsgProperty(file, "001A"));
            Assert.Equal("Budget review", FormRun.MsgProperty(file, "0037"));
        }
    }
}
