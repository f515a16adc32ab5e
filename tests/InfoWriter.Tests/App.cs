using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InfoWriter.Tests
{
    /// <summary>
    /// The real Main form, shown in a temporary working directory on the test's thread, as
    /// the program runs it. Private members are reached by reflection.
    /// </summary>
    public sealed class App : IDisposable
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly string oldDirectory = Environment.CurrentDirectory;
        public readonly string Directory;
        public readonly Main Form;

        static App()
        {
            // Every search goes to the camera stand-in on this machine's loopback.
            var settings = typeof(Main).Assembly.GetType("InfoWriter.Properties.Settings").GetProperty("Default").GetValue(null);
            ((System.Configuration.SettingsBase)settings)["BroadcastAddress"] = "127.0.0.2";
            CameraStandIn.Program.Start(System.Net.IPAddress.Parse("127.0.0.2"));
        }

        public App(string directory = null)
        {
            Directory = directory ?? System.IO.Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            Environment.CurrentDirectory = Directory;
            Form = new Main();
            // Mono raises Load while Show creates the handle, before Invoke knows the form's
            // thread; a late search reply would then touch the list on its socket's thread.
            IntPtr handle = Form.Handle;
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name)
        {
            return (T)typeof(Main).GetField(name, Private).GetValue(Form);
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        /// <summary>Pumps the form's messages until the condition holds or the time is out.</summary>
        public bool Until(Func<bool> condition, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Runs the action; each modal form it opens is handed to the answer, then closed.</summary>
        public List<Form> Answering(Action action, Action<Form> answer = null)
        {
            var seen = new List<Form>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Modal).ToList())
                {
                    seen.Add(form);
                    if (answer != null) answer(form);
                    if (form.Visible) form.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return seen;
        }

        /// <summary>The text of a message box that Answering handed on.</summary>
        public static string Message(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", Private).GetValue(box);
        }

        /// <summary>Opens a DDNS account file through the "打开文件" button and its file dialog.</summary>
        public void OpenDdnsFile(string path)
        {
            Answering(() => Click("button_OpenDDNSFile"), dialog =>
            {
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
        }

        /// <summary>Presses Enter in the UID box.</summary>
        public List<Form> EnterUid(string uid)
        {
            var box = Get<TextBox>("textBox_UID");
            box.Text = uid;
            return Answering(() => typeof(Control).GetMethod("OnKeyDown", Private).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) }));
        }

        public string Text(string textBox)
        {
            return Get<TextBox>(textBox).Text;
        }

        /// <summary>Searches, without the timer, until the three cameras of the stand-in are listed.</summary>
        public ListView Search()
        {
            Get<CheckBox>("checkBox_AutoSearch").Checked = false;
            Click("button_Search");
            var list = Get<ListView>("listView_searchedCamera");
            Assert.True(Until(() => list.Items.Count == 3), "three cameras listed");
            return list;
        }

        /// <summary>Searches and selects the camera listed with that ip:port.</summary>
        public void Select(string camera)
        {
            Search().Items.Cast<ListViewItem>().Single(item => item.SubItems[1].Text == camera).Selected = true;
        }

        public void Dispose()
        {
            foreach (Socket socket in Get<List<Socket>>("UdpSocketList")) socket.Close();
            Form.Dispose();
            Environment.CurrentDirectory = oldDirectory;
        }
    }
}
