using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;

namespace OstFileExporter
{
    /// <summary>
    /// Signs in to the mailbox named by the MailboxUri setting (App.config). On success Program.client is
    /// the signed-in client and Program.isValid is true; otherwise Program.isValid is false.
    /// </summary>
    public class LoginForm : Form
    {
        TextBox txtUser = new TextBox { Name = "txtUser", Width = 250 };
        TextBox txtPassword = new TextBox { Name = "txtPassword", Width = 250, UseSystemPasswordChar = true };
        Button btnLogin = new Button { Name = "btnLogin", Text = "Sign In" };

        public LoginForm()
        {
            Text = "Office 365 Account";
            AutoSize = true;
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };
            table.Controls.Add(new Label { Text = "User name", AutoSize = true });
            table.Controls.Add(txtUser);
            table.Controls.Add(new Label { Text = "Password", AutoSize = true });
            table.Controls.Add(txtPassword);
            table.Controls.Add(btnLogin);
            Controls.Add(table);
            AcceptButton = btnLogin;
            btnLogin.Click += btnLogin_Click;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                // A missing MailboxUri setting makes Path.Combine throw, which ends in the catch
                // as a failed sign-in.
                string mailboxUri = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["MailboxUri"]);
                IEWSClient client = EWSClient.GetEWSClient(mailboxUri, txtUser.Text, txtPassword.Text);
                // This call reaches the mailbox, so bad credentials or an unreachable server throw
                // here, before Program.client is assigned.
                client.GetMailboxInfo();
                Program.client = client;
                Program.isValid = true;
            }
            catch
            {
                // Program.client keeps whatever it held before. The form closes on failure too, so
                // callers learn the outcome only from isValid.
                Program.isValid = false;
            }
            Close();
        }
    }
}
