// Stand-in for the mail query of the Aspose.Email library, which can't be had here. Own code written from
// the filter form's calls: conditions on the sender, the subject and the sent date, all of which must hold.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Aspose.Email.Mapi;

namespace Aspose.Email
{
    public class MailQuery
    {
        internal readonly List<KeyValuePair<string, Func<MapiMessage, bool>>> Conditions = new List<KeyValuePair<string, Func<MapiMessage, bool>>>();

        internal bool Matches(MapiMessage message)
        {
            return Conditions.All(c => c.Value(message));
        }

        /// <summary>
        /// The conditions as text, for example: From contains 'ann' AND SentDate since '2024-03-01'.
        /// </summary>
        public override string ToString()
        {
            return string.Join(" AND ", Conditions.Select(c => c.Key));
        }
    }

    public class MailQueryBuilder
    {
        readonly MailQuery query = new MailQuery();

        public StringComparisonField From { get { return new StringComparisonField(query, "From", m => m.SenderName + " " + m.SenderEmailAddress); } }
        public StringComparisonField Subject { get { return new StringComparisonField(query, "Subject", m => m.Subject); } }
        public DateComparisonField SentDate { get { return new DateComparisonField(query); } }

        public MailQuery GetQuery()
        {
            return query;
        }
    }

    public class StringComparisonField
    {
        readonly MailQuery query;
        readonly string name;
        readonly Func<MapiMessage, string> value;

        internal StringComparisonField(MailQuery query, string name, Func<MapiMessage, string> value)
        {
            this.query = query;
            this.name = name;
            this.value = value;
        }

        /// <summary>
        /// The field holds the text, ignoring case.
        /// </summary>
        public void Contains(string text)
        {
            query.Conditions.Add(new KeyValuePair<string, Func<MapiMessage, bool>>(name + " contains '" + text + "'", m => value(m).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
        }
    }

    public class DateComparisonField
    {
        readonly MailQuery query;

        internal DateComparisonField(MailQuery query)
        {
            this.query = query;
        }

        public void Since(DateTime date)
        {
            query.Conditions.Add(new KeyValuePair<string, Func<MapiMessage, bool>>("SentDate since '" + date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'", m => m.DeliveryTime >= date));
        }

        public void Before(DateTime date)
        {
            query.Conditions.Add(new KeyValuePair<string, Func<MapiMessage, bool>>("SentDate before '" + date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'", m => m.DeliveryTime < date));
        }
    }
}
