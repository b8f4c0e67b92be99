/*
 * Exports contact items from one folder of a PST/OST store as vCard files, MSG files or CSV rows,
 * and includes thread-marshalling helpers that update the form's status controls plus two
 * title-case helpers. Extract_Contacts reads the first ten items of the folder and skips anything
 * that is not a contact. It writes each remaining contact in the format named by
 * Program.outFileType, then advances the form-wide incr counter and reports progress. The form
 * fields incr, TempIncr, SBContact, logFile and TotalMess carry state between calls. Failures are
 * appended to logFile and swallowed, so a bad item or a bad folder never stops the caller.
 */
namespace OstFileExporter
{
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.IO;
    using Aspose.Email.Storage.Pst;
    using Aspose.Email.Mapi;
    using Aspose.Email;
    using System.Net.Mail;
    using System.Globalization;

    public partial class NewExport : Form
    {
        /*************************** CONTACTS PROCESSING *********************************/
        private void Extract_Contacts(FolderInfo folderINFO, string fileName, bool isCSV, PersonalStorage pst)
        {
            // The outer try covers reading the contents, building the path and creating the
            // directory. A failure in any of these is logged, and the whole folder then ends
            // quietly, with no exception for the caller.
            try
            {
                // Only ten items are fetched, starting at index 0. For a folder holding 25 items,
                // only the contacts among items 0 to 9 are exported. The same constant also caps
                // the loop below.
                const int maxNumber = 10;
                List<MessageInfo> messageInfos = folderINFO.GetContents(0, maxNumber);
                // Set only when isCSV is false. The file-saving branches below put it in front of
                // each file name.
                var OutputPath = "";
                // isCSV only decides whether an output directory is prepared. Which of the three
                // formats gets written is chosen later, from Program.outFileType.
                if (!(isCSV))
                {
                    var foldername = string.Empty;
                    // Reading the display name has its own try, so a failure there is logged and
                    // the path is still built.
                    try
                    {
                        foldername = folderINFO.DisplayName;
                    }
                    catch (Exception Ex)
                    {
                        // Logging sits in its own empty catch, so a log file that can't be written
                        // never throws out of the handler.
                        try
                        {
                            File.AppendAllText(logFile, Ex.ToString());
                        }
                        catch
                        {
                        }
                    }
                    // The folder's full path inside the store becomes part of the output directory
                    // name.
                    var FolderPath = folderINFO.RetrieveFullPath();
                    // Replace removes every occurrence of RootFolderPath in the path, not only a
                    // leading one.
                    if (!(string.IsNullOrEmpty(RootFolderPath)))
                        FolderPath = FolderPath.Replace(RootFolderPath, string.Empty);
                    // Path.GetFileName keeps only the last segment of the source file path, so
                    // "C:\data\mail.ost" adds "mail.ost" before GetSafeFilename runs. Each source
                    // file thus gets its own subdirectory under OutputLocation.
                    string safeFilename = GetSafeFilename(Path.GetFileName(fileName));
                    // The layout is OutputLocation, then the cleaned source file name, then the
                    // cleaned folder path, joined by backslashes.
                    OutputPath = OutputLocation + "\\" + safeFilename + "\\" + GetSafeFilenameForFolder(FolderPath);
                    // Each join adds a backslash whatever the parts already begin or end with, so
                    // the joined string goes through CollapseDoubledSeparators before it is used.
                    OutputPath = CollapseDoubledSeparators(OutputPath);

                    // This is the folder's ContentCount, so it counts every item in the folder,
                    // not only contacts.
                    int cnt = folderINFO.ContentCount;
                    // An existing directory is reused as is, and creation is tried only when it is
                    // missing.
                    if (!(Directory.Exists(OutputPath)))
                    {
                        // A folder with items always gets its directory. An empty folder gets one
                        // only when Program.ignoreEmpty is false, so with ignoreEmpty true and cnt
                        // 0 no directory appears.
                        if (cnt > 0)
                            Directory.CreateDirectory(OutputPath);
                        else if (!(Program.ignoreEmpty))
                            Directory.CreateDirectory(OutputPath);
                    }
                }

                // TempIncr is a form field reset on every call. It is advanced before the try, so
                // it counts every item visited, including skipped and failed ones.
                TempIncr = 0;
                foreach (MessageInfo messageInfo in messageInfos)
                {
                    TempIncr = TempIncr + 1;
                    // A second cap at ten, on top of the GetContents limit. With exactly ten
                    // entries TempIncr peaks at 10, so the break is taken only when the list holds
                    // more than ten.
                    if (TempIncr > maxNumber)
                    {
                        break;
                    }
                    // The per-item try means one bad item is logged and the loop moves on to the
                    // next.
                    try
                    {
                        // This is an exact, case-sensitive string comparison, so a class with a
                        // suffix such as "IPM.Contact.Custom", or one in a different case, is
                        // skipped too.
                        if (messageInfo.MessageClass != "IPM.Contact")
                        {
                            // A skipped item still uses one of the ten slots and does not advance
                            // incr.
                            continue;
                        }
                        // ExtractMessage loads the full item from the store. If the converted item
                        // is not a MapiContact, the cast throws InvalidCastException, the catch
                        // below logs it, and incr stays unchanged.
                        Aspose.Email.Mapi.MapiContact contact = (Aspose.Email.Mapi.MapiContact)pst.ExtractMessage(messageInfo).ToMapiMessageItem();
                        string Outputfile = string.Empty;
                        // The setting is compared with the enum member's name as text, so it must
                        // hold exactly "vcf" or "msg". Any other value, including a different
                        // case, falls through to the CSV branch.
                        if (Program.outFileType == Program.outFileTypeEnum.vcf.ToString())
                        {
                            // The file number is incr + 1 and incr is only incremented after the
                            // save, so the number in the name matches the value later passed to
                            // ShowContactProgress. With incr at 4 the file is "5.vcf", or the safe
                            // display name followed by "_5.vcf". A null, empty or whitespace-only
                            // display name gives the number-only form.
                            if ((contact.NameInfo.DisplayName == null) || (contact.NameInfo.DisplayName.Trim() == string.Empty))
                            {
                                // This form is used when there is no usable display name. With
                                // incr at 0 the first such contact becomes "1.vcf" in the folder's
                                // directory.
                                Outputfile = OutputPath + "\\" + string.Format("{0}.vcf", (incr + 1));
                            }
                            else
                            {
                                // The untrimmed display name is passed to GetSafeFilename. The
                                // number suffix keeps contacts with the same name apart: two
                                // contacts named Ann saved in turn with incr at 2 and 3 become
                                // "Ann_3.vcf" and "Ann_4.vcf".
                                Outputfile = OutputPath + "\\" + GetSafeFilename(contact.NameInfo.DisplayName) + "_" + string.Format("{0}.vcf", (incr + 1));
                            }
                            // If Save throws, the number it would have used stays free, so the
                            // next contact saved takes the same number.
                            contact.Save(Outputfile, Aspose.Email.Mapi.ContactSaveFormat.VCard);

                        }
                        else if (Program.outFileType == Program.outFileTypeEnum.msg.ToString())
                        {
                            // Same naming rules as the vCard branch, with the .msg extension.
                            if ((contact.NameInfo.DisplayName == null) || (contact.NameInfo.DisplayName.Trim() == string.Empty))
                            {
                                Outputfile = OutputPath + "\\" + string.Format("{0}.msg", (incr + 1));
                            }
                            else
                            {
                                Outputfile = OutputPath + "\\" + GetSafeFilename(contact.NameInfo.DisplayName) + "_" + string.Format("{0}.msg", (incr + 1));
                            }
                            // Written in MSG format. A failure here is handled the same way as a
                            // failed vCard save.
                            contact.Save(Outputfile, Aspose.Email.Mapi.ContactSaveFormat.Msg);

                        }
                        else
                        {

                            // This branch appends one row to SBContact for each contact: 34 quoted
                            // columns in a fixed order. Every column is written even when it is
                            // empty, which keeps columns aligned across rows. This method only
                            // appends to SBContact and never clears or saves it.
                            string displayName = string.Empty;
                            try
                            {
                                // Trim on a null name throws. The catch then leaves displayName
                                // empty, so a missing value, or a missing NameInfo, gives an empty
                                // column instead of dropping the contact.
                                displayName = contact.NameInfo.DisplayName.Trim();
                            }
                            catch
                            {
                            }
                            // A whitespace-only name was trimmed to empty above, so it takes the
                            // else branch and writes an empty quoted column.
                            if ((displayName != null) && (displayName != string.Empty))
                            {
                                // Column 1: display name. Every field follows the same steps:
                                // trim, drop Environment.NewLine, strip commas instead of escaping
                                // them, drop any remaining CR or LF, double any quote, then quote
                                // it and add a trailing comma. For example, " Acme,\r\nInc "
                                // becomes "AcmeInc", so text that spanned lines is joined with no
                                // space.
                                SBContact.Append("\"" + displayName.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                // An empty quoted column keeps the column count fixed at 34 for
                                // every row.
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string givenName = string.Empty;
                            try
                            {
                                // Column 2: given name. As with the display name, a missing value
                                // throws on Trim and the catch leaves it empty.
                                givenName = contact.NameInfo.GivenName.Trim();
                            }
                            catch
                            {
                            }
                            // The same check and cleanup steps as column 1 apply here and to each
                            // column that follows.
                            if ((givenName != null) && (givenName != string.Empty))
                            {
                                SBContact.Append("\"" + givenName.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");

                            }

                            string middleName = string.Empty;
                            try
                            {
                                // Column 3: middle name.
                                middleName = contact.NameInfo.MiddleName.Trim();
                            }
                            catch
                            {
                            }
                            if ((middleName != null) && (middleName != string.Empty))
                            {
                                SBContact.Append("\"" + middleName.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");

                            }

                            string nickname = string.Empty;
                            try
                            {
                                // Column 4: nickname.
                                nickname = contact.NameInfo.Nickname.Trim();
                            }
                            catch
                            {
                            }
                            if ((nickname != null) && (nickname != string.Empty))
                            {
                                SBContact.Append("\"" + nickname.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");

                            }

                            string surname = string.Empty;
                            try
                            {
                                // Column 5: surname.
                                surname = contact.NameInfo.Surname.Trim();
                            }
                            catch
                            {
                            }
                            if ((surname != null) && (surname != string.Empty))
                            {
                                SBContact.Append("\"" + surname.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");

                            }

                            string homePage = string.Empty;
                            try
                            {
                                // Column 6 takes the business home page from PersonalInfo.
                                homePage = contact.PersonalInfo.BusinessHomePage.Trim();
                            }
                            catch
                            {
                            }
                            if ((homePage != null) && (homePage != string.Empty))
                            {
                                SBContact.Append("\"" + homePage.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            // Columns 7 to 14 come from the home address in this order: full
                            // address text, city, state or province, country, street, post office
                            // box, postal code and country code.
                            string homeAddress = string.Empty;
                            try
                            {
                                // If the address object or any value along this chain is missing,
                                // the access throws and the catch leaves the column empty, so the
                                // contact is still exported.
                                homeAddress = contact.PhysicalAddresses.HomeAddress.Address.Trim();
                            }
                            catch
                            {
                            }
                            if ((homeAddress != null) && (homeAddress != string.Empty))
                            {
                                SBContact.Append("\"" + homeAddress.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string homeCity = string.Empty;
                            try
                            {
                                // Column 8: home city.
                                homeCity = contact.PhysicalAddresses.HomeAddress.City.Trim();
                            }
                            catch
                            {
                            }
                            if ((homeCity != null) && (homeCity != string.Empty))
                            {
                                SBContact.Append("\"" + homeCity.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string homeState = string.Empty;
                            try
                            {
                                // Column 9: home state or province.
                                homeState = contact.PhysicalAddresses.HomeAddress.StateOrProvince.Trim();
                            }
                            catch
                            {
                            }
                            if ((homeState != null) && (homeState != string.Empty))
                            {
                                SBContact.Append("\"" + homeState.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string homeCountry = string.Empty;
                            try
                            {
                                // Column 10: home country.
                                homeCountry = contact.PhysicalAddresses.HomeAddress.Country.Trim();
                            }
                            catch
                            {
                            }
                            if ((homeCountry != null) && (homeCountry != string.Empty))
                            {
                                SBContact.Append("\"" + homeCountry.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string homeStreet = string.Empty;
                            try
                            {
                                // Column 11: home street.
                                homeStreet = contact.PhysicalAddresses.HomeAddress.Street.Trim();
                            }
                            catch
                            {
                            }
                            if ((homeStreet != null) && (homeStreet != string.Empty))
                            {
                                SBContact.Append("\"" + homeStreet.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string homePostOfficeBox = string.Empty;
                            try
                            {
                                // Column 12: home post office box.
                                homePostOfficeBox = contact.PhysicalAddresses.HomeAddress.PostOfficeBox.Trim();
                            }
                            catch
                            {
                            }
                            if ((homePostOfficeBox != null) && (homePostOfficeBox != string.Empty))
                            {
                                SBContact.Append("\"" + homePostOfficeBox.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string homePostalCode = string.Empty;
                            try
                            {
                                // Column 13: home postal code.
                                homePostalCode = contact.PhysicalAddresses.HomeAddress.PostalCode.Trim();
                            }
                            catch
                            {
                            }
                            if ((homePostalCode != null) && (homePostalCode != string.Empty))
                            {
                                SBContact.Append("\"" + homePostalCode.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string homeCountryCode = string.Empty;
                            try
                            {
                                // Column 14: home country code.
                                homeCountryCode = contact.PhysicalAddresses.HomeAddress.CountryCode.Trim();
                            }
                            catch
                            {
                            }
                            if ((homeCountryCode != null) && (homeCountryCode != string.Empty))
                            {
                                SBContact.Append("\"" + homeCountryCode.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            // Columns 15 to 22 repeat the home-address order for the work address.
                            string workAddress = string.Empty;
                            try
                            {
                                // Column 15: full work address text.
                                workAddress = contact.PhysicalAddresses.WorkAddress.Address.Trim();
                            }
                            catch
                            {
                            }
                            if ((workAddress != null) && (workAddress != string.Empty))
                            {
                                SBContact.Append("\"" + workAddress.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string workCity = string.Empty;
                            try
                            {
                                // Column 16: work city.
                                workCity = contact.PhysicalAddresses.WorkAddress.City.Trim();
                            }
                            catch
                            {
                            }
                            if ((workCity != null) && (workCity != string.Empty))
                            {
                                SBContact.Append("\"" + workCity.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string workState = string.Empty;
                            try
                            {
                                // Column 17: work state or province.
                                workState = contact.PhysicalAddresses.WorkAddress.StateOrProvince.Trim();
                            }
                            catch
                            {
                            }
                            if ((workState != null) && (workState != string.Empty))
                            {
                                SBContact.Append("\"" + workState.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string workCountry = string.Empty;
                            try
                            {
                                // Column 18: work country.
                                workCountry = contact.PhysicalAddresses.WorkAddress.Country.Trim();
                            }
                            catch
                            {
                            }
                            if ((workCountry != null) && (workCountry != string.Empty))
                            {
                                SBContact.Append("\"" + workCountry.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string workStreet = string.Empty;
                            try
                            {
                                // Column 19: work street.
                                workStreet = contact.PhysicalAddresses.WorkAddress.Street.Trim();
                            }
                            catch
                            {
                            }
                            if ((workStreet != null) && (workStreet != string.Empty))
                            {
                                SBContact.Append("\"" + workStreet.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string workPostOfficeBox = string.Empty;
                            try
                            {
                                // Column 20: work post office box.
                                workPostOfficeBox = contact.PhysicalAddresses.WorkAddress.PostOfficeBox.Trim();
                            }
                            catch
                            {
                            }
                            if ((workPostOfficeBox != null) && (workPostOfficeBox != string.Empty))
                            {
                                SBContact.Append("\"" + workPostOfficeBox.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string workPostalCode = string.Empty;
                            try
                            {
                                // Column 21: work postal code.
                                workPostalCode = contact.PhysicalAddresses.WorkAddress.PostalCode.Trim();
                            }
                            catch
                            {
                            }
                            if ((workPostalCode != null) && (workPostalCode != string.Empty))
                            {
                                SBContact.Append("\"" + workPostalCode.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string workCountryCode = string.Empty;
                            try
                            {
                                // Column 22: work country code.
                                workCountryCode = contact.PhysicalAddresses.WorkAddress.CountryCode.Trim();
                            }
                            catch
                            {
                            }
                            if ((workCountryCode != null) && (workCountryCode != string.Empty))
                            {
                                SBContact.Append("\"" + workCountryCode.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            // Columns 23 to 25 come from ProfessionalInfo: company name,
                            // department and job title.
                            string companyName = string.Empty;
                            try
                            {
                                // Unlike the name and address fields, these reads call no Trim, so
                                // a null value does not throw. It is caught by the null check
                                // below instead.
                                companyName = contact.ProfessionalInfo.CompanyName;
                            }
                            catch
                            {
                            }
                            // A whitespace-only value passes this check, because it was not
                            // trimmed first. It is then trimmed in the append, which still yields
                            // an empty quoted column.
                            if ((companyName != null) && (companyName != string.Empty))
                            {
                                SBContact.Append("\"" + companyName.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string departmentName = string.Empty;
                            try
                            {
                                departmentName = contact.ProfessionalInfo.DepartmentName;
                            }
                            catch
                            {
                            }
                            if ((departmentName != null) && (departmentName != string.Empty))
                            {
                                SBContact.Append("\"" + departmentName.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string jobTitle = string.Empty;
                            try
                            {
                                jobTitle = contact.ProfessionalInfo.Title;
                            }
                            catch
                            {
                            }
                            if ((jobTitle != null) && (jobTitle != string.Empty))
                            {
                                SBContact.Append("\"" + jobTitle.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string businessPhone = string.Empty;
                            try
                            {
                                // Column 26: business telephone. Columns 27 and 28 follow with the
                                // default and primary numbers.
                                businessPhone = contact.Telephones.BusinessTelephoneNumber;
                            }
                            catch
                            {
                            }
                            if ((businessPhone != null) && (businessPhone != string.Empty))
                            {
                                SBContact.Append("\"" + businessPhone.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");

                            }

                            string defaultPhone = string.Empty;
                            try
                            {
                                // Column 27: default telephone number.
                                defaultPhone = contact.Telephones.DefaultTelephoneNumber;
                            }
                            catch
                            {
                            }
                            if ((defaultPhone != null) && (defaultPhone != string.Empty))
                            {
                                SBContact.Append("\"" + defaultPhone.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string primaryPhone = string.Empty;
                            try
                            {
                                // Column 28: primary telephone number.
                                primaryPhone = contact.Telephones.PrimaryTelephoneNumber;
                            }
                            catch
                            {
                            }
                            if ((primaryPhone != null) && (primaryPhone != string.Empty))
                            {
                                SBContact.Append("\"" + primaryPhone.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string businessFax = string.Empty;
                            try
                            {
                                // Column 29 takes the business fax from ElectronicAddresses, not
                                // from Telephones.
                                businessFax = contact.ElectronicAddresses.BusinessFax.FaxNumber;
                            }
                            catch
                            {
                            }
                            if ((businessFax != null) && (businessFax != string.Empty))
                            {
                                SBContact.Append("\"" + businessFax.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");

                            }

                            string defaultEmail = string.Empty;
                            try
                            {
                                // Columns 30 to 33 hold the default e-mail, Email1, Email2 and
                                // Email3.
                                defaultEmail = contact.ElectronicAddresses.DefaultEmailAddress.EmailAddress;
                            }
                            catch
                            {
                            }
                            if ((defaultEmail != null) && (defaultEmail != string.Empty))
                            {
                                SBContact.Append("\"" + defaultEmail.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string firstEmail = string.Empty;
                            try
                            {
                                // Column 31: Email1.
                                firstEmail = contact.ElectronicAddresses.Email1.EmailAddress;
                            }
                            catch
                            {
                            }
                            if ((firstEmail != null) && (firstEmail != string.Empty))
                            {
                                SBContact.Append("\"" + firstEmail.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");

                            }

                            string secondEmail = string.Empty;
                            try
                            {
                                // Column 32: Email2.
                                secondEmail = contact.ElectronicAddresses.Email2.EmailAddress;
                            }
                            catch
                            {
                            }
                            if ((secondEmail != null) && (secondEmail != string.Empty))
                            {
                                SBContact.Append("\"" + secondEmail.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");

                            }

                            string thirdEmail = string.Empty;
                            try
                            {
                                // Column 33, "E-mail 3 Address", reads Email3.
                                thirdEmail = contact.ElectronicAddresses.Email3.EmailAddress;
                            }
                            catch
                            {
                            }
                            if ((thirdEmail != null) && (thirdEmail != string.Empty))
                            {
                                SBContact.Append("\"" + thirdEmail.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\",");
                            }
                            else
                            {
                                SBContact.Append("\"" + "" + "\",");
                            }

                            string notes = string.Empty;
                            try
                            {
                                // Column 34, the last column in the row: notes.
                                notes = contact.PersonalInfo.Notes;
                            }
                            catch
                            {
                            }
                            // Notes whose lowercased text contains "generator" anywhere are
                            // written as an empty column. For example, "Made by a Generator" gives
                            // an empty field.
                            if ((notes != null) && (notes != string.Empty) && !notes.ToLower().Contains("generator"))
                            {
                                // The last column ends with "\r\n" instead of a comma, which
                                // closes the row. Because line breaks inside were removed, a note
                                // of several paragraphs still stays on that one row.
                                SBContact.Append("\"" + notes.Trim().Replace(Environment.NewLine, string.Empty).Replace(",", string.Empty).Trim().Replace("\r\n", string.Empty).Trim().Replace("\r", string.Empty).Trim().Replace("\n", string.Empty).Trim().Replace("\"", "\"\"") + "\"\r\n");
                            }
                            else
                            {
                                // Empty or excluded notes still close the row with "\r\n", so the
                                // next contact starts on a new line.
                                SBContact.Append("\"\"\r\n");
                            }

                        }
                        // Reached only after one of the three outputs succeeds. If extraction,
                        // conversion or saving throws, incr is not advanced and
                        // ShowContactProgress is not called. This method never resets incr, so
                        // numbering carries on across folders and calls. In CSV mode Outputfile is
                        // still empty when it is passed on.
                        incr++;
                        ShowContactProgress(Outputfile, incr);

                    }
                    catch (Exception Exc)
                    {
                        try
                        {
                            // The item's failure is logged and the loop continues with the next
                            // item, within the ten-item cap.
                            File.AppendAllText(logFile, Exc.ToString());
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Reached only for failures outside the per-item try, which end the folder.
                    File.AppendAllText(logFile, ex.ToString());
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Has the same empty signature as ShowPleaseWait, so the method can pass itself to Invoke.
        /// </summary>
        private delegate void _ShowPleaseWait();

        /// <summary>
        /// Can be called from a worker thread: the text change always runs on the thread that owns
        /// txtFolder.
        /// </summary>
        private void ShowPleaseWait()
        {
            // Any exception, for example from Invoke after the form's handle is gone, is swallowed
            // without logging. ShowPstProgress logs instead.
            try
            {

                // InvokeRequired is true when the caller is not the thread that created txtFolder.
                // The method then re-enters itself through Invoke, which blocks until the UI
                // thread has run it. On that second pass InvokeRequired is false, so the else
                // branch runs.
                if (this.txtFolder.InvokeRequired)
                {
                    _ShowPleaseWait d = ShowPleaseWait;
                    // The empty argument array matches the delegate, which takes no parameters.
                    Invoke(d, new object[] { });
                }
                else
                {
                    txtFolder.Text = "Processing... please wait...";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Matches ShowPstProgress's signature, so the method can hand itself to Invoke with its
        /// arguments.
        /// </summary>
        private delegate void _ShowPstProgress(int counter, string Mess);

        private void ShowPstProgress(int counter, string Mess)
        {
            try
            {
                // Same marshalling pattern as ShowPleaseWait, here checked against pbMarquee.
                if (this.pbMarquee.InvokeRequired)
                {
                    _ShowPstProgress d = ShowPstProgress;
                    // Arguments are boxed into the array in the delegate's parameter order:
                    // counter first, then Mess.
                    Invoke(d, new object[] { counter, Mess });
                }
                else
                {

                    // Only 0 and -2 change anything; every other counter value returns without a
                    // visible effect. With 0 the marquee is shown and the text reports TotalMess
                    // as it is at the moment of the call.
                    if (counter == 0)
                    {
                        pbMarquee.Visible = true;

                        txtFolder.Text = "Total Messages Processed {" + TotalMess.ToString() + "}";
                    }
                    else if (counter == -2)
                    {
                        // With -2 the marquee is hidden and the final status text replaces the
                        // count.
                        pbMarquee.Visible = false;
                        txtFolder.Text = "PST File successfully created  at desired location";
                    }
                }
            }
            catch (Exception Ex)
            {
                try
                {
                    // Unlike ShowPleaseWait, failures here are written to logFile before being
                    // swallowed.
                    File.AppendAllText(logFile, Ex.ToString());
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Title-cases text using the current culture, but returns the input instead of throwing.
        /// </summary>
        private string SafeTitleCase(string text)
        {
            try
            {
                // Lowercasing first is needed because ToTitleCase leaves words in all capitals
                // unchanged. "JOHN SMITH" becomes "john smith" and then "John Smith".
                return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower());
            }
            catch (Exception ex)
            {
                try
                {
                    // A null argument throws NullReferenceException on ToLower, which is logged
                    // here.
                    File.AppendAllText(logFile, ex.ToString());
                }
                catch
                {
                }
            }
            // Reached only after a failure, so the caller gets the input back unchanged, and null
            // in gives null out.
            return text;
        }

        /// <summary>
        /// Same conversion as SafeTitleCase without the catch, so a null argument throws to the caller.
        /// </summary>
        public string ToTitleCase(string str)
        {
            // Lowercasing first also drops capitals inside a word: "McDONALD" becomes "mcdonald"
            // and then "Mcdonald".
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());
        }
    }
}
