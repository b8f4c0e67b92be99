// Stand-in for the contact item of the Aspose.Email library (see Mapi.cs). Each value is the child element
// of the <item class="IPM.Contact"> named after the member; address parts carry Home or Work in front.
using System.Linq;
using System.Xml.Linq;

namespace Aspose.Email.Mapi
{
    public class MapiContact : MapiItem
    {
        internal MapiContact(XElement element) : base(element)
        {
        }

        public MapiContactNamePropertySet NameInfo { get { return new MapiContactNamePropertySet(this); } }
        public MapiContactTelephonePropertySet Telephones { get { return new MapiContactTelephonePropertySet(this); } }
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get { return new MapiContactPhysicalAddressPropertySet(this); } }
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get { return new MapiContactElectronicAddressPropertySet(this); } }
        public MapiContactProfessionalPropertySet ProfessionalInfo { get { return new MapiContactProfessionalPropertySet(this); } }
        public MapiContactPersonalInfoPropertySet PersonalInfo { get { return new MapiContactPersonalInfoPropertySet(this); } }

        public void Save(string path, ContactSaveFormat format)
        {
            if (format == ContactSaveFormat.VCard)
            {
                TextFormats.WriteVCard(path, this);
                return;
            }
            MapiContactPhysicalAddress home = PhysicalAddresses.HomeAddress, work = PhysicalAddresses.WorkAddress;
            using (MsgKit.Contact msg = new MsgKit.Contact(new MsgKit.Sender(string.Empty, string.Empty), NameInfo.DisplayName))
            {
                msg.GivenName = NameInfo.GivenName;
                msg.MiddleName = NameInfo.MiddleName;
                msg.SurName = NameInfo.Surname;
                msg.NickName = NameInfo.Nickname;
                msg.Title = ProfessionalInfo.Title;
                msg.DepartmentName = ProfessionalInfo.DepartmentName;
                msg.CompanyMain = new MsgKit.ContactCompanyMain { Name = ProfessionalInfo.CompanyName };
                msg.MobileTelephoneNumber = Telephones.MobileTelephoneNumber;
                msg.PrimaryTelephoneNumber = Telephones.PrimaryTelephoneNumber;
                msg.Business = new MsgKit.ContactBusiness { TelephoneNumber = Telephones.BusinessTelephoneNumber, FaxNumber = ElectronicAddresses.BusinessFax.FaxNumber, HomePage = PersonalInfo.BusinessHomePage };
                msg.Home = new MsgKit.ContactHome { Address = home.Address, Street = home.Street, City = home.City, State = home.StateOrProvince, PostalCode = home.PostalCode, Country = home.Country, TelephoneNumber = Telephones.HomeTelephoneNumber, FaxNumber = ElectronicAddresses.HomeFax.FaxNumber };
                msg.Work = new MsgKit.ContactWork { Address = work.Address, Street = work.Street, City = work.City, PostalCode = work.PostalCode, Country = work.Country, CountryCode = work.CountryCode, PostOfficeBox = work.PostOfficeBox };
                if (ElectronicAddresses.Email1.EmailAddress != string.Empty) msg.Email1 = new MsgKit.Address(ElectronicAddresses.Email1.EmailAddress, NameInfo.DisplayName);
                if (ElectronicAddresses.Email2.EmailAddress != string.Empty) msg.Email2 = new MsgKit.Address(ElectronicAddresses.Email2.EmailAddress, NameInfo.DisplayName);
                if (ElectronicAddresses.Email3.EmailAddress != string.Empty) msg.Email3 = new MsgKit.Address(ElectronicAddresses.Email3.EmailAddress, NameInfo.DisplayName);
                msg.BodyText = PersonalInfo.Notes;
                msg.Save(path);
            }
        }
    }

    /// <summary>
    /// Base of the contact's property groups: reads the contact's elements, with a prefix where one is given.
    /// </summary>
    public abstract class MapiContactPropertySet
    {
        readonly MapiItem item;
        readonly string prefix;

        internal MapiContactPropertySet(MapiItem item, string prefix = "")
        {
            this.item = item;
            this.prefix = prefix;
        }

        internal string Get(string name)
        {
            return item.Get(prefix + name);
        }

        internal MapiItem Item { get { return item; } }
    }

    public class MapiContactNamePropertySet : MapiContactPropertySet
    {
        internal MapiContactNamePropertySet(MapiItem item) : base(item) { }
        public string DisplayName { get { return Get("DisplayName"); } }
        public string GivenName { get { return Get("GivenName"); } }
        public string MiddleName { get { return Get("MiddleName"); } }
        public string Surname { get { return Get("Surname"); } }
        public string Nickname { get { return Get("Nickname"); } }
    }

    public class MapiContactTelephonePropertySet : MapiContactPropertySet
    {
        internal MapiContactTelephonePropertySet(MapiItem item) : base(item) { }
        public string MobileTelephoneNumber { get { return Get("MobileTelephoneNumber"); } }
        public string BusinessTelephoneNumber { get { return Get("BusinessTelephoneNumber"); } }
        public string HomeTelephoneNumber { get { return Get("HomeTelephoneNumber"); } }
        public string DefaultTelephoneNumber { get { return Get("DefaultTelephoneNumber"); } }
        public string PrimaryTelephoneNumber { get { return Get("PrimaryTelephoneNumber"); } }
    }

    public class MapiContactPhysicalAddressPropertySet : MapiContactPropertySet
    {
        internal MapiContactPhysicalAddressPropertySet(MapiItem item) : base(item) { }
        public MapiContactPhysicalAddress HomeAddress { get { return new MapiContactPhysicalAddress(Item, "Home"); } }
        public MapiContactPhysicalAddress WorkAddress { get { return new MapiContactPhysicalAddress(Item, "Work"); } }
    }

    public class MapiContactPhysicalAddress : MapiContactPropertySet
    {
        internal MapiContactPhysicalAddress(MapiItem item, string prefix) : base(item, prefix) { }
        public string Address { get { return Get("Address"); } }
        public string City { get { return Get("City"); } }
        public string StateOrProvince { get { return Get("StateOrProvince"); } }
        public string Country { get { return Get("Country"); } }
        public string Street { get { return Get("Street"); } }
        public string PostOfficeBox { get { return Get("PostOfficeBox"); } }
        public string PostalCode { get { return Get("PostalCode"); } }
        public string CountryCode { get { return Get("CountryCode"); } }
    }

    public class MapiContactElectronicAddressPropertySet : MapiContactPropertySet
    {
        internal MapiContactElectronicAddressPropertySet(MapiItem item) : base(item) { }
        public MapiContactElectronicAddress Email1 { get { return new MapiContactElectronicAddress(Get("Email1")); } }
        public MapiContactElectronicAddress Email2 { get { return new MapiContactElectronicAddress(Get("Email2")); } }
        public MapiContactElectronicAddress Email3 { get { return new MapiContactElectronicAddress(Get("Email3")); } }

        /// <summary>
        /// The first of Email1 to Email3 that is set.
        /// </summary>
        public MapiContactElectronicAddress DefaultEmailAddress
        {
            get { return new MapiContactElectronicAddress(new[] { Get("Email1"), Get("Email2"), Get("Email3") }.FirstOrDefault(e => e != string.Empty) ?? string.Empty); }
        }

        public MapiContactElectronicAddress BusinessFax { get { return new MapiContactElectronicAddress(string.Empty, Get("BusinessFax")); } }
        public MapiContactElectronicAddress HomeFax { get { return new MapiContactElectronicAddress(string.Empty, Get("HomeFax")); } }
    }

    public class MapiContactElectronicAddress
    {
        internal MapiContactElectronicAddress(string emailAddress, string faxNumber = "")
        {
            EmailAddress = emailAddress;
            FaxNumber = faxNumber;
        }

        public string EmailAddress { get; private set; }
        public string FaxNumber { get; private set; }
    }

    public class MapiContactProfessionalPropertySet : MapiContactPropertySet
    {
        internal MapiContactProfessionalPropertySet(MapiItem item) : base(item) { }
        public string Title { get { return Get("Title"); } }
        public string CompanyName { get { return Get("CompanyName"); } }
        public string DepartmentName { get { return Get("DepartmentName"); } }
    }

    public class MapiContactPersonalInfoPropertySet : MapiContactPropertySet
    {
        internal MapiContactPersonalInfoPropertySet(MapiItem item) : base(item) { }
        public string BusinessHomePage { get { return Get("BusinessHomePage"); } }
        public string Notes { get { return Get("Notes"); } }
    }
}
