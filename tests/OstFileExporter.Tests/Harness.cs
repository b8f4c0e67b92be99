using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OstFileExporter.Tests
{
    /// <summary>
    /// Runs the Convert Form as a user does: the start selects a storage file's folders, the test clicks
    /// through the form, and every message box is answered and its text kept.
    /// </summary>
    public sealed class FormRun : IDisposable
    {
        public readonly NewExport Form;
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        /// <summary>
        /// Fills and closes each other dialog the form opens (LoginForm, FilterForm, CheckQuery).
        /// </summary>
        public Action<Form> Dialog;
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        readonly HashSet<Form> answered = new HashSet<Form>();

        public FormRun(params string[] files)
        {
            Program.arrFiles.Clear();
            Program.arrSelectedFolders.Clear();
            Program.outType = Program.outTypeEnum.all.ToString();
            Program.isQuery = false;
            Program.MyQuery = null;
            Program.isValid = false;
            Program.client = null;
            foreach (string file in files) Program.AddFile(file);
            Form = new NewExport();
            // Shown so that Load runs as for the user, then hidden: the worker's closing message box paints
            // on the worker's thread, and libgdiplus under Mono can crash when two threads paint at once.
            Form.Show();
            Form.Hide();
            timer.Tick += (sender, e) => AnswerMessageBoxes();
            timer.Start();
            Application.DoEvents();
        }

        /// <summary>
        /// Runs a test body on a thread of its own, as WinForms wants, and passes its failure on.
        /// </summary>
        public static void OnUiThread(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        void AnswerMessageBoxes()
        {
            List<Form> open;
            // The worker opens its message box on its own thread, which may change the list meanwhile.
            try { open = Application.OpenForms.Cast<Form>().ToList(); } catch (InvalidOperationException) { return; }
            foreach (Form box in open.Where(f => f.GetType().Name == "MessageBoxForm" && answered.Add(f)))
            {
                Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                DialogResult answer = Answer;
                box.BeginInvoke(new Action(() => box.DialogResult = answer));
            }
            foreach (Form dialog in open.Where(f => f != Form && f.Modal && f.GetType().Name != "MessageBoxForm" && answered.Add(f)))
                dialog.BeginInvoke(new Action(() => Dialog(dialog)));
        }

        public T Get<T>(string name) where T : Control
        {
            return Get<T>(Form, name);
        }

        public static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public object Field(string name)
        {
            return typeof(NewExport).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        /// <summary>
        /// Raises a control's own event method (OnClick, OnLinkClicked), as the control does for the user.
        /// </summary>
        public static void Raise(Control control, string handler, EventArgs e)
        {
            control.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Clicks a button, a check box or a category of the tool strip.
        /// </summary>
        public void Press(string name)
        {
            ToolStrip strip = Get<ToolStrip>("toolStrip1");
            if (strip.Items.ContainsKey(name)) strip.Items[name].PerformClick();
            else Raise(Get<Control>(name), "OnClick", EventArgs.Empty);
        }

        public void Click(string name)
        {
            Press(name);
            Application.DoEvents();
        }

        public void Pick(string format)
        {
            Get<ComboBox>("drpMails").SelectedItem = format;
        }

        /// <summary>
        /// What btnBrowseOutput_Click does with the folder the dialog returns.
        /// </summary>
        public void Output(string folder)
        {
            Get<TextBox>("txtOutput").Text = folder;
            foreach (string field in new[] { "OutputLocationLogs", "OutputLocation" })
                typeof(NewExport).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Form, folder);
        }

        /// <summary>
        /// Clicks Convert and returns the message box that ends it: a mistake the form reports at once, or
        /// the one the worker shows when the run ends.
        /// </summary>
        public string Convert()
        {
            int before = Messages.Count;
            Click("btnConvert");
            Pump(() => Messages.Count > before);
            Thread worker = (Thread)Field("TH");
            if (worker != null) Pump(() => !worker.IsAlive);
            return Messages.Last();
        }

        /// <summary>
        /// Clicks Convert and, the first time the progress line shows the given text, runs act while
        /// the worker waits for that line to be shown.
        /// </summary>
        public Thread ConvertUntil(string progress, Action act)
        {
            bool done = false;
            TextBox line = Get<TextBox>("txtFolder");
            line.TextChanged += (sender, e) =>
            {
                if (done || !line.Text.Contains(progress)) return;
                done = true;
                act();
            };
            Click("btnConvert");
            Pump(() => done);
            return (Thread)Field("TH");
        }

        public void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddMinutes(2);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            timer.Stop();
            if (!Form.IsDisposed) Form.Close();
            Form.Dispose();
        }

        /// <summary>
        /// Runs one export from the start on the storage files: category, format, options, an output
        /// folder, then Convert, which must end in the message of a completed run. Returns the folder.
        /// </summary>
        public static string Export(string[] storages, string category, string format, Action<FormRun> options = null)
        {
            string output = NewFolder();
            OnUiThread(() =>
            {
                using (FormRun run = new FormRun(storages))
                {
                    run.Click(category);
                    if (format != null) run.Pick(format);
                    if (options != null) options(run);
                    run.Output(output);
                    Assert.StartsWith("Required files successfully created.", run.Convert());
                }
            });
            return output;
        }

        /// <summary>
        /// A new empty folder.
        /// </summary>
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ostexport-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A mail item of the storage format; extra holds further elements (recipients, attachments).
        /// </summary>
        public static string Mail(string subject, string sender, string body, string extra = "")
        {
            return "<item class='IPM.Note'><Subject>" + subject + "</Subject><SenderName>" + sender + "</SenderName><SenderEmailAddress>" + sender.ToLower().Replace(' ', '.') + "@example.com</SenderEmailAddress><DeliveryTime>2024-03-01T09:30:00</DeliveryTime><Body>" + body + "</Body>" + extra + "</item>";
        }

        /// <summary>
        /// A string property of an Outlook MSG file, by its property id (e.g. "0037" for the subject).
        /// </summary>
        public static string MsgProperty(string file, string id)
        {
            using (OpenMcdf.RootStorage root = OpenMcdf.RootStorage.OpenRead(file))
            using (Stream stream = root.OpenStream("__substg1.0_" + id + "001F"))
            {
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                return System.Text.Encoding.Unicode.GetString(bytes);
            }
        }

        /// <summary>
        /// Writes a storage file in the stand-in's format holding the given folders.
        /// </summary>
        public static string Storage(string folders, string name = "box.pst")
        {
            string file = Path.Combine(NewFolder(), name);
            File.WriteAllText(file, "<storage name=\"Test Folders\">" + folders + "</storage>");
            return file;
        }
    }
}
