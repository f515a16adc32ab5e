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

        public App(string directory = null)
        {
            Directory = directory ?? System.IO.Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            Environment.CurrentDirectory = Directory;
            Form = new Main();
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name)
        {
            return (T)typeof(Main).GetField(name, Private).GetValue(Form);
        }

        public object Call(string name, params object[] args)
        {
            return typeof(Main).GetMethod(name, Private).Invoke(Form, args);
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

        public void Dispose()
        {
            foreach (Socket socket in Get<List<Socket>>("UdpSocketList")) socket.Close();
            Form.Dispose();
            Environment.CurrentDirectory = oldDirectory;
        }
    }
}
