using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AddonsDuck.Tests
{
    /// <summary>
    /// The real form, loaded against the addons service stand-in, in a scratch working folder and game folder.
    /// </summary>
    sealed class DuckSession : IDisposable
    {
        /// <summary>
        /// Static, so one service is started once and shared by every session in the run.
        /// </summary>
        static readonly string baseUrl = new AddonsService.AddonsService(
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "addons.json")).Start();

        /// <summary>
        /// A fresh folder per session, removed in Dispose.
        /// </summary>
        readonly string scratch = Path.Combine(Path.GetTempPath(), "duck-" + Guid.NewGuid().ToString("N"));
        readonly string oldDirectory = Environment.CurrentDirectory;

        public readonly AddonsDuck Form;

        /// <summary>
        /// The texts of the message boxes that opened, each closed as soon as it was seen.
        /// </summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>
        /// Ticks on the form's thread, so it also fires inside the modal loops that a message box
        /// opens.
        /// </summary>
        readonly Timer closer = new Timer { Interval = 50 };

        /// <param name="prepare">Runs on the game folder before the form loads.</param>
        public DuckSession(Action<string> prepare = null)
        {
            Directory.CreateDirectory(AddOns("_classic_"));
            Directory.CreateDirectory(AddOns("_retail_"));
            File.WriteAllText(Path.Combine(GameFolder, "World of Warcraft Launcher.exe"), "");
            Directory.CreateDirectory(Path.Combine(scratch, "work"));
            // The form's relative paths, such as icons/, then land in the scratch folder.
            Environment.CurrentDirectory = Path.Combine(scratch, "work");
            prepare?.Invoke(GameFolder);
            // Written before the form is made, so its first read sees them.
            Settings("baseUrl", baseUrl, "wowPath", GameFolder);
            closer.Tick += (sender, e) => CloseMessageBoxes();
            closer.Start();
            Form = new AddonsDuck();
            // set after the form is made: its making installs Windows Forms' own
            SynchronizationContext.SetSynchronizationContext(new FormContext());
            Form.Show();
            // The constructor returns only once the grid holds rows, or fails after 20 seconds.
            PumpUntil(() => Names.Length > 0, "the first listing");
        }

        public string GameFolder => Path.Combine(scratch, "wow");

        public DataGridView Grid => Field<DataGridView>("grid_addons");

        public string[] Names => Grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["name"].Value).ToArray();

        public string AddOns(string flavor) => Path.Combine(GameFolder, flavor, "Interface", "AddOns");

        public DataGridViewRow Row(string name) => Grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["name"].Value == name);

        public T Field<T>(string name) =>
            (T)typeof(AddonsDuck).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        /// <summary>
        /// Calls a private method of the form.
        /// </summary>
        public object Call(string method, params object[] arguments) =>
            typeof(AddonsDuck).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, arguments);

        /// <summary>
        /// Clicks the 下载 cell of an addon's row.
        /// </summary>
        public void Download(string name)
        {
            // The current cell moves to the row first, as a real click would.
            Grid.CurrentCell = Row(name).Cells["name"];
            Call("grid_addons_CellContentClick", Grid, new DataGridViewCellEventArgs(Grid.Columns["op"].Index, Row(name).Index));
        }

        /// <summary>
        /// Clicks 设置wow路径 and, in the folder dialog, opens the folders down to the path, selects it and presses OK.
        /// </summary>
        public void ChooseGameFolder(string path)
        {
            using (var chooser = new Timer { Interval = 50 })
            {
                chooser.Tick += (sender, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Browse For Folder");
                    if (dialog == null)
                    {
                        return;
                    }

                    // Stopped first, so later ticks don't drive the same dialog again.
                    chooser.Stop();
                    var tree = dialog.Controls.OfType<TreeView>().Single();
                    var node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "My Computer");
                    var folder = "";
                    // For "/tmp/wow" the parts are "", "tmp" and "wow", matched against the tags
                    // "/", "/tmp" and "/tmp/wow".
                    foreach (var part in path.Split('/'))
                    {
                        folder = folder + part;
                        node.Expand();
                        node = node.Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == (folder == "" ? "/" : folder));
                        folder = folder + "/";
                    }

                    tree.SelectedNode = node;
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                };
                chooser.Start();
                // The click blocks in the dialog's modal loop; the timer, already started, drives
                // the dialog from there.
                Field<ToolStripButton>("btn_choicewowPath").PerformClick();
            }
        }

        /// <summary>
        /// Runs the message loop until the condition holds, failing after a deadline.
        /// </summary>
        public static void PumpUntil(Func<bool> done, string what)
        {
            var deadline = DateTime.Now.AddSeconds(20);
            while (!done())
            {
                // Checked before each pump, so a condition that never holds fails the test instead
                // of hanging it.
                Assert.True(DateTime.Now < deadline, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Writes settings, keys and values in turn, into the config file that the form reads.
        /// </summary>
        public static void Settings(params string[] keysAndValues)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Arguments go in key, value pairs; each key must already exist in appSettings, as it
            // is looked up, not added.
            for (var i = 0; i < keysAndValues.Length; i += 2)
            {
                config.AppSettings.Settings[keysAndValues[i]].Value = keysAndValues[i + 1];
            }

            config.Save();
            // So the next read of appSettings sees the saved values.
            ConfigurationManager.RefreshSection("appSettings");

            // Mono's RefreshSection reloads nothing: drop the configuration that its config system keeps.
            var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            system?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(system, null);
        }

        void CloseMessageBoxes()
        {
            // Copied to a list, since closing a box changes OpenForms while it is walked.
            foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                // Mono's message box draws its text itself: no control holds it.
                Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                box.Close();
            }
        }

        /// <summary>
        /// The form's context, but for the continuations of Mono's own System.Net code, which run where they are posted:
        /// Mono's HttpWebRequest awaits without ConfigureAwait(false), so LoadCategory's synchronous request on the form's
        /// thread now and then waited for ever for a continuation posted to that same thread.
        /// </summary>
        sealed class FormContext : SynchronizationContext
        {
            readonly WindowsFormsSynchronizationContext form = new WindowsFormsSynchronizationContext();

            public override void Send(SendOrPostCallback callback, object state) => form.Send(callback, state);

            /// <summary>
            /// Copies keep this same object, so the System.Net rule still holds in them.
            /// </summary>
            public override SynchronizationContext CreateCopy() => this;

            public override void Post(SendOrPostCallback callback, object state)
            {
                // A posted continuation carries an Action whose target holds the awaiting state
                // machine; one from System.Net runs inline on the posting thread.
                var runner = (state as Action)?.Target;
                var machine = runner?.GetType().GetField("m_stateMachine", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(runner);
                if (machine?.GetType().Namespace == "System.Net")
                {
                    callback(state);
                }
                else
                {
                    form.Post(callback, state);
                }
            }
        }

        public void Dispose()
        {
            // Under Mono, a form closed while its icons still download leaves the service's connections taken.
            PumpUntil(() => Grid.Rows.Cast<DataGridViewRow>().All(r => (string)r.Cells["iconurl"].Value == "" || File.Exists("icons/" + r.Cells["id"].Value)), "the icons");
            closer.Dispose();
            Form.Close();
            Form.Dispose();
            // Restored first, so the scratch folder is no longer the working folder when it is
            // deleted.
            Environment.CurrentDirectory = oldDirectory;
            Directory.Delete(scratch, true);
        }
    }
}
