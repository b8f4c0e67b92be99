using System;
using System.Windows.Forms;
using Aspose.Email;

namespace OstFileExporter
{
    /// <summary>
    /// Builds Program.MyQuery from the boxes that are filled, all of which must match. With none filled,
    /// Program.MyQuery is left null, and the caller unticks "Apply Filters".
    /// </summary>
    public class FilterForm : Form
    {
        TextBox txtFrom = new TextBox { Name = "txtFrom", Width = 250 };
        TextBox txtSubject = new TextBox { Name = "txtSubject", Width = 250 };
        /// <summary>
        /// Both pickers start unticked. A date becomes a condition only once its box is ticked,
        /// whatever value the picker shows.
        /// </summary>
        DateTimePicker dtSince = new DateTimePicker { Name = "dtSince", ShowCheckBox = true, Checked = false };
        DateTimePicker dtBefore = new DateTimePicker { Name = "dtBefore", ShowCheckBox = true, Checked = false };
        Button btnOK = new Button { Name = "btnOK", Text = "OK" };

        public FilterForm()
        {
            Text = "Apply Filters";
            AutoSize = true;
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };
            table.Controls.Add(new Label { Text = "From contains", AutoSize = true });
            table.Controls.Add(txtFrom);
            table.Controls.Add(new Label { Text = "Subject contains", AutoSize = true });
            table.Controls.Add(txtSubject);
            table.Controls.Add(new Label { Text = "Sent since", AutoSize = true });
            table.Controls.Add(dtSince);
            table.Controls.Add(new Label { Text = "Sent before", AutoSize = true });
            table.Controls.Add(dtBefore);
            table.Controls.Add(btnOK);
            Controls.Add(table);
            AcceptButton = btnOK;
            btnOK.Click += btnOK_Click;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            MailQueryBuilder builder = new MailQueryBuilder();
            // The trimmed text is both tested and passed, so a box holding only spaces adds no
            // condition.
            if (txtFrom.Text.Trim() != string.Empty) builder.From.Contains(txtFrom.Text.Trim());
            if (txtSubject.Text.Trim() != string.Empty) builder.Subject.Contains(txtSubject.Text.Trim());
            // Date drops the picker's time of day, so both bounds are whole days.
            if (dtSince.Checked) builder.SentDate.Since(dtSince.Value.Date);
            if (dtBefore.Checked) builder.SentDate.Before(dtBefore.Value.Date);
            MailQuery query = builder.GetQuery();
            // An empty query text is stored as null, which is how the caller sees that no filter
            // applies.
            Program.MyQuery = query.ToString() == string.Empty ? null : query;
            Close();
        }
    }
}
