/*
 * Exports a generated storage file to NSF through the convert form, once in Mails mode and once in
 * Names mode, and reads the single box_*.nsf output back as XML. Documents drives the form on the
 * UI thread and returns the document elements. Item pulls one named item's value from a document,
 * and both tests make all their checks through these two helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace OstFileExporter.Tests
{
    /// <summary>
    /// Export All to NSF, Mails NSF and Names NSF, read back from the Notes stand-in's database.
    /// </summary>
    public class NsfTests
    {
        /// <summary>
        /// Runs one NSF conversion of storage into a fresh folder and returns its document elements
        /// in file order. When names is true, rdNamesNSF is checked instead of rdMailsNSF. The
        /// output file is loaded only after OnUiThread returns, once Convert has reported success.
        /// </summary>
        static XElement[] Documents(string storage, bool names)
        {
            string output = FormRun.NewFolder();
            FormRun.OnUiThread(() =>
            {
                using (FormRun run = new FormRun(storage))
                {
                    // The format comes first. The radio button checked next decides whether mail
                    // and calendar items or contacts become documents.
                    run.Pick("Convert To NSF (*.nsf)");
                    run.Get<RadioButton>(names ? "rdNamesNSF" : "rdMailsNSF").Checked = true;
                    run.Output(output);
                    Assert.StartsWith("Required files successfully created.", run.Convert());
                }
            });
            // Single fails the test if the conversion wrote no box_*.nsf file or more than one.
            return XDocument.Load(Directory.GetFiles(output, "box_*.nsf").Single()).Root.Elements("document").ToArray();
        }

        static string Item(XElement document, string name)
        {
            // Single throws when the document lacks the item or holds it twice, so each lookup
            // also checks that the item occurs exactly once.
            return document.Elements("item").Single(i => (string)i.Attribute("name") == name).Value;
        }

        [Fact]
        public void MailsNsfFilesMemosAndAppointmentsInTheirFolders()
        {
            string mail = FormRun.Mail("Quarterly figures", "Ann Lee", "See the figures.", "<Recipient type='To' name='Bob Stone'>bob@example.com</Recipient><Attachment name='figures.csv'>UTEsMTIwCg==</Attachment>");
            // The mail sits two folders deep and the appointment in a calendar folder. This checks
            // that Mails mode exports both kinds and keeps the nested folder path.
            XElement[] documents = Documents(FormRun.Storage("<folder name='Inbox' class='IPF.Note'><folder name='Projects' class='IPF.Note'>" + mail + "</folder></folder>"
                + "<folder name='Calendar' class='IPF.Appointment'><item class='IPM.Appointment'><Subject>Budget review</Subject><StartDate>2024-03-12T10:00:00</StartDate><EndDate>2024-03-12T11:00:00</EndDate></item></folder>"), false);

            // Documents are found by their Form item, not by position, so the order in which
            // folders are exported does not matter.
            XElement memo = documents.Single(d => Item(d, "Form") == "Memo");
            Assert.Equal("Quarterly figures", Item(memo, "Subject"));
            Assert.Equal("Ann Lee", Item(memo, "From"));
            Assert.Equal("Bob Stone", Item(memo, "SendTo"));
            Assert.Equal("2024-03-01T09:30:00", Item(memo, "PostedDate"));
            Assert.Contains("See the figures.", memo.Element("mime").Value);
            Assert.Equal("UTEsMTIwCg==", memo.Elements("attachment").Single(a => (string)a.Attribute("name") == "figures.csv").Value);
            // The path starts at the exported root name, and each nested folder is appended with a
            // backslash.
            Assert.Equal("Root Folder\\Inbox\\Projects", memo.Element("folder").Value);

            XElement appointment = documents.Single(d => Item(d, "Form") == "Appointment");
            Assert.Equal("Budget review", Item(appointment, "Subject"));
            // The appointment's start time is expected in the CALENDARDATETIME item, in the same
            // ISO form the storage gave.
            Assert.Equal("2024-03-12T10:00:00", Item(appointment, "CALENDARDATETIME"));
        }

        [Fact]
        public void NamesNsfWritesPersonDocuments()
        {
            XElement[] documents = Documents(FormRun.Storage("<folder name='Contacts' class='IPF.Contact'>"
                + "<item class='IPM.Contact'><DisplayName>Ann Lee</DisplayName><GivenName>Ann</GivenName><Surname>Lee</Surname><Email1>ann@example.com</Email1><BusinessTelephoneNumber>+44 20 7946 0001</BusinessTelephoneNumber><WorkStreet>1 High Street</WorkStreet></item>"
                + "<item class='IPM.Contact'><DisplayName>Eve May Hart</DisplayName></item></folder>"), true);

            Assert.Equal(2, documents.Length);
            Assert.All(documents, d => Assert.Equal("Person", Item(d, "Form")));
            // The index lookups rely on Person documents coming out in the contacts' storage
            // order.
            Assert.Equal("Lee", Item(documents[0], "LastName"));
            Assert.Equal("+44 20 7946 0001", Item(documents[0], "OfficePhoneNumber"));
            Assert.Equal("1 High Street", Item(documents[0], "OfficeStreetAddress"));
            // A three-word display name yields its first word as FirstName and its last as
            // LastName. The middle word is not checked.
            Assert.Equal("Eve", Item(documents[1], "FirstName"));
            Assert.Equal("Hart", Item(documents[1], "LastName"));
        }
    }
}
