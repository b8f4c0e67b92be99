using System;
using System.Windows.Forms;

namespace OstFileExporter
{
    /// <summary>
    /// Shows the filter that the exports apply.
    /// </summary>
    public class CheckQuery : Form
    {
        public CheckQuery()
        {
            Text = "Filtered Query";
            // ToString is called on Program.MyQuery directly, so this form must only be opened
            // while a filter is set. FilterForm leaves it null when no box is filled.
            TextBox txtQuery = new TextBox { Name = "txtQuery", Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, Text = Program.MyQuery.ToString() };
            Button btnClose = new Button { Name = "btnClose", Text = "Close", Dock = DockStyle.Bottom };
            btnClose.Click += (sender, e) => Close();
            Controls.Add(txtQuery);
            Controls.Add(btnClose);
        }
    }
}
