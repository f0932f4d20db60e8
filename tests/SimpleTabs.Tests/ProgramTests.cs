// SimpleTabs driven as a user drives it: the windows joined by Program's own handlers, against
// the news server stand-in started by each test.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using obveRa.Tests;
using Xunit;

namespace SimpleTabs.Tests
{
    public class ProgramTests : IDisposable
    {
        private readonly NewsServer.Server m_Server;
        private readonly int m_Port;

        public ProgramTests()
        {
            m_Server = Servers.Start(out m_Port);
            // LoginInfo.txt and the session's NewsTrade.log go to the working directory, and a
            // session keeps its log open for the life of the process: each test gets its own.
            Environment.CurrentDirectory = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(
                System.IO.Path.GetTempPath(), "SimpleTabs.Tests", Guid.NewGuid().ToString("N"))).FullName;
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            m_Server.Stop();
            string dir = Environment.CurrentDirectory;
            Environment.CurrentDirectory = System.IO.Path.GetTempPath();
            System.IO.Directory.Delete(dir, true);
        }

        internal static void Pump(Func<bool> done, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        internal static T Open<T>() where T : Form { return Application.OpenForms.OfType<T>().FirstOrDefault(); }

        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        internal static string[] States(LoginStatusWnd st) { return st.m_lstStates.Items.Cast<string>().ToArray(); }

        /// <summary>Fills in the login window as Program.Main opens it and clicks Login.</summary>
        internal static LoginStatusWnd LogIn(string user, string password, int port)
        {
            LoginWnd wnd = new LoginWnd(new LoginInfo());
            wnd.LoginContinue += (EventHandler<LoginContinueEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<LoginContinueEventArgs>),
                typeof(Program).GetMethod("OnLoginContinue", BindingFlags.NonPublic | BindingFlags.Static));
            wnd.Show();
            wnd.m_txtUser.Text = user;
            wnd.m_txtPassword.Text = password;
            wnd.m_txtHost.Text = "127.0.0.1";
            wnd.m_txtPort.Text = port.ToString();
            wnd.m_rdDirect.Checked = true;
            wnd.m_btnLogin.PerformClick();
            Assert.True(wnd.IsDisposed);
            return Open<LoginStatusWnd>();
        }

        internal static MainWnd LogInToMain(int port)
        {
            LoginStatusWnd st = LogIn("demo", "demo123", port);
            Pump(() => Open<MainWnd>() != null, "the main window");
            Assert.Equal(new[] { "LoggingIn", "Authenticated", "Profiles Retrieval", "Connected" }, States(st));
            Assert.True(st.IsDisposed);
            return Open<MainWnd>();
        }

        [Fact]
        public void LoginSavesSettingsAndOpensMainWindowWithTabs()
        {
            MainWnd main = LogInToMain(m_Port);
            LoginInfo saved = new LoginInfo();
            saved.Retrieve();
            Assert.Equal("demo", saved.UserName);
            Assert.Equal("demo123", saved.Password);
            Assert.Equal(m_Port.ToString(), saved.ServerPort);

            main.m_btnNewProfile.PerformClick();
            main.m_btnNewSearch.PerformClick();
            Assert.Equal(2, main.m_Tabs.TabPages.Count);
            Assert.StartsWith("Search #", main.m_Tabs.TabPages[1].Text);
            Control profile = main.m_Tabs.TabPages[0].Controls[0];
            Assert.Equal(((ITab)profile).TabName, main.m_Tabs.TabPages[0].Text);

            Field<Button>(profile, "m_btnClose").PerformClick();
            Assert.Single(main.m_Tabs.TabPages.Cast<TabPage>());
            Assert.IsType<SearchPage>(main.m_Tabs.TabPages[0].Controls[0]);

            DorraNoNews acn = Field<DorraNoNews>(main, "m_DorraNoNews");
            main.Close();
            Assert.Null(Field<obveRa.CNewsTradeME>(acn, "m_NewsTradeSession"));
        }

        [Fact]
        public void WrongPasswordShowsTheSessionEndingAndExitCloses()
        {
            LoginStatusWnd st = LogIn("demo", "wrong", m_Port);
            Pump(() => States(st).Contains("Session has terminated"), "the session's end");
            Assert.Null(Open<MainWnd>());
            st.m_btnExit.PerformClick();
            Assert.True(st.IsDisposed);
        }

        [Fact]
        public void FailedConnectsAreCountedInTheStatusWindow()
        {
            LoginStatusWnd st = LogIn("demo", "demo123", Servers.FreePort());
            Pump(() => States(st).Contains("Reconnect failed 2 times."), "the second failed connect");
            Assert.Equal("LoggingIn", States(st)[0]);
            ((DorraNoNews)st.Tag).Stop();
        }
    }
}
