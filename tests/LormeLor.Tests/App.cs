// Test helpers: the news server stand-in in process, and LormeLor's control panel shown as Program
// shows it, its windows pumped on the test's thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LormeLor.Tests
{
    /// <summary>
    /// Each test builds one App in a using block, so its server and panel last for that test only;
    /// the assembly attribute runs tests one at a time, as they share Application.OpenForms and
    /// pump messages on the test's thread.
    /// </summary>
    public sealed class App : IDisposable
    {
        public readonly NewsServer.Server Server;
        public readonly int Port;
        public readonly ControlPanelForm Panel = new ControlPanelForm();

        public App()
        {
            Server = new NewsServer.Server(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "news-data.txt"));
            // The port Start returns is kept, so LogIn can fill it in and a test can start the
            // server again on the same port after Stop.
            Port = Server.Start(0);
            Panel.AppForm().Show();
            Pump(() => Panel.m_Login.Visible);
        }

        /// <summary>Fills in the login dialog and presses Connect.</summary>
        public void LogIn(string user = "demo", string password = "demo123", int port = 0)
        {
            LoginForm l = Panel.m_Login;
            l.user.Text = user;
            l.password.Text = password;
            // Port 0 means the server's own port; any other, such as FreePort(), points the login
            // at a port where nothing listens.
            l.port.Text = (port == 0 ? Port : port).ToString();
            Press(l, "Connect");
        }

        public void Connected()
        {
            LogIn();
            // Enabled actions are taken as the sign that the login has finished.
            Pump(() => Panel.actions.Enabled);
        }

        /// <summary>Publishes a story line, as typed on the server's console.</summary>
        public void Publish(string line) { Server.Publish(NewsServer.NewsData.ParseStory(line.Split('\t'), DateTime.Now)); }

        public static int FreePort()
        {
            // The system gives the listener on port 0 a free port, which is read and released at
            // once, so nothing listens there afterwards.
            System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static void Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Runs act on the next T shown, inside its modal loop.</summary>
        public static void OnDialog<T>(Action<T> act) where T : Form
        {
            // Call this before the action that opens the dialog: the call that shows a modal
            // dialog does not return until it closes, but this timer still ticks inside its loop
            // every 50 ms until a visible T appears.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                T d = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (d == null) return;
                t.Stop();
                act(d);
            };
            t.Start();
        }

        public static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        public static T Find<T>(Control c, string name) where T : Control { return (T)c.Controls.Find(name, true)[0]; }

        public static void Press(Control c, string text) { All(c).OfType<Button>().First(b => b.Text == text).PerformClick(); }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        public void Dispose()
        {
            // A test that pressed Exit has already disposed the panel.
            if (!Panel.IsDisposed) Panel.Close();
            Server.Stop();
        }
    }
}
