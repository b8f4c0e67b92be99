// Stand-in for the calendar types of the Aspose.Email library, which can't be had here (own code written
// from the program's calls).
using System;

namespace Aspose.Email.Calendar
{
    public enum AppointmentSaveFormat { Ics, Msg }

    public class Appointment
    {
        public Appointment(string location, DateTime startDate, DateTime endDate, MailAddressCollection organizer, MailAddressCollection attendees)
        {
            Location = location;
            StartDate = startDate;
            EndDate = endDate;
            Attendees = attendees;
        }

        public string Summary { get; set; }
        public string Description { get; set; }
        internal string Location { get; private set; }
        internal DateTime StartDate { get; private set; }
        internal DateTime EndDate { get; private set; }
        internal MailAddressCollection Attendees { get; private set; }
    }
}
