// SimpleTabs driven as a user drives it: the windows joined by Program's own handlers, against
// the news server stand-in started by each test.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using obveRa.Tests;
using Xunit;

namespace SimpleTabs.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own server, port and working
    /// directory, and Dispose closes every open form, stops the server and deletes the directory.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private readonly NewsServer.Server m_Server;
        private readonly int m_Port;

        public ProgramTests()
        {
            // Servers.Start returns the server and gives its port through out.
            m_Server = Servers.Start(out m_Port);
            // LoginInfo.txt and the session's NewsTrade.log go to the working directory, and a
            // session keeps its log open for the life of the process: each test gets its own.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "SimpleTabs.Tests", Guid.NewGuid().ToString("N"))).FullName;
        }

        public void Dispose()
        {
            // OpenForms is copied first, since closing a form removes it from that collection.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            m_Server.Stop();
            string dir = Environment.CurrentDirectory;
            // The working directory is moved out before the delete, so the directory being removed
            // is not the current one.
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Runs the message loop on the test's thread in 20 ms steps until done holds, failing
        /// after 20 seconds with a message naming what was awaited.
        /// </summary>
        private static void Pump(Func<bool> done, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The first open form of type T, shown or hidden, or null when there is none.
        /// </summary>
        private static T Open<T>() where T : Form { return Application.OpenForms.OfType<T>().FirstOrDefault(); }

        private static T Field<T>(object o, string name)
        {
            // Reads a private instance field by name; with a wrong name GetField returns null and
            // the call throws.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static string[] States(LoginStatusWnd st) { return st.m_lstStates.Items.Cast<string>().ToArray(); }

        /// <summary>Fills in the login window as Program.Main opens it and clicks Login.</summary>
        private static LoginStatusWnd LogIn(string user, string password, int port)
        {
            LoginWnd wnd = new LoginWnd(new LoginInfo());
            // Program's private static OnLoginContinue is hooked to the window as a delegate, so
            // the login goes through the same handler as a real start.
            wnd.LoginContinue += (EventHandler<LoginContinueEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<LoginContinueEventArgs>),
                typeof(Program).GetMethod("OnLoginContinue", BindingFlags.NonPublic | BindingFlags.Static));
            wnd.Show();
            wnd.m_txtUser.Text = user;
            wnd.m_txtPassword.Text = password;
            wnd.m_txtHost.Text = "127.0.0.1";
            wnd.m_txtPort.Text = port.ToString();
            // A direct connection to the server on the loopback address.
            wnd.m_rdDirect.Checked = true;
            wnd.m_btnLogin.PerformClick();
            // Pressing Login disposes the login window; the status window found next is the one
            // the handler opened.
            Assert.True(wnd.IsDisposed);
            return Open<LoginStatusWnd>();
        }

        private static MainWnd LogInToMain(int port)
        {
            LoginStatusWnd st = LogIn("demo", "demo123", port);
            Pump(() => Open<MainWnd>() != null, "the main window");
            // The states arrive in this order, and the status window is disposed once the main
            // window is open.
            Assert.Equal(new[] { "LoggingIn", "Authenticated", "Profiles Retrieval", "Connected" }, States(st));
            Assert.True(st.IsDisposed);
            return Open<MainWnd>();
        }

        [Fact]
        public void LoginSavesSettingsAndOpensMainWindowWithTabs()
        {
            MainWnd main = LogInToMain(m_Port);
            // A new LoginInfo reads back what the login wrote, including the port as text.
            LoginInfo saved = new LoginInfo();
            saved.Retrieve();
            Assert.Equal("demo", saved.UserName);
            Assert.Equal("demo123", saved.Password);
            Assert.Equal(m_Port.ToString(), saved.ServerPort);

            main.m_btnNewProfile.PerformClick();
            main.m_btnNewSearch.PerformClick();
            // Each button adds a tab in turn: the profile first, then a search named Search #.
            Assert.Equal(2, main.m_Tabs.TabPages.Count);
            Assert.StartsWith("Search #", main.m_Tabs.TabPages[1].Text);
            Control profile = main.m_Tabs.TabPages[0].Controls[0];
            Assert.Equal(((ITab)profile).TabName, main.m_Tabs.TabPages[0].Text);

            main.m_Tabs.SelectedIndex = 0;
            // Closing the selected profile tab with its own button removes its page, leaving only
            // the search page.
            Field<Button>(profile, "m_btnClose").PerformClick();
            Assert.Single(main.m_Tabs.TabPages.Cast<TabPage>());
            Assert.IsType<SearchPage>(main.m_Tabs.TabPages[0].Controls[0]);

            // The field is read before Close; after Close its session field is null.
            DorraNoNews acn = Field<DorraNoNews>(main, "m_DorraNoNews");
            main.Close();
            Assert.Null(Field<obveRa.CNewsTradeME>(acn, "m_NewsTradeSession"));
        }

        [Fact]
        public void WrongPasswordShowsTheSessionEndingAndExitCloses()
        {
            LoginStatusWnd st = LogIn("demo", "wrong", m_Port);
            // The refused login ends the session without opening the main window; Exit then
            // disposes the status window.
            Pump(() => States(st).Contains("Session has terminated"), "the session's end");
            Assert.Null(Open<MainWnd>());
            st.m_btnExit.PerformClick();
            Assert.True(st.IsDisposed);
        }

        [Fact]
        public void FailedConnectsAreCountedInTheStatusWindow()
        {
            LoginStatusWnd st = LogIn("demo", "demo123", Servers.FreePort());
            // Nothing listens on FreePort, so each connect fails and the status list counts the
            // failures; the first state is still LoggingIn.
            Pump(() => States(st).Contains("Reconnect failed 2 times."), "the second failed connect");
            Assert.Equal("LoggingIn", States(st)[0]);
            ((DorraNoNews)st.Tag).Stop();
        }
    
        private static T NewTab<T>(MainWnd main, Button btn) where T : Control
        {
            btn.PerformClick();
            // The new tab is the selected one, and its page is that tab's first control.
            return (T)main.m_Tabs.SelectedTab.Controls[0];
        }

        private static BindingList<Headline> Rows(Control page)
        {
            // The rows a page shows, read from its HeadlineContext's binding list.
            return Field<BindingList<Headline>>(Field<HeadlineContext>(page, "m_HLContext"), "m_HeadlinesSource");
        }

        private void Publish(string rid, string tickers, string headline)
        {
            // The fields come in the order a console line gives them: these stories carry DJ/EQ,
            // the given tickers, EARN and the headline, and are stamped with the current time.
            m_Server.Publish(NewsServer.NewsData.ParseStory(new[] { "STORY", rid, "-", "DJ/EQ", tickers, "EARN", headline }, DateTime.Now));
        }

        [Fact]
        public void ProfileTabShowsBackFillsThenPublishedMatches()
        {
            MainWnd main = LogInToMain(m_Port);
            ProfilePage page = NewTab<ProfilePage>(main, main.m_btnNewProfile);
            Field<TextBox>(page, "m_txtFilterString").Text = "/IBM";
            Field<CheckBox>(page, "m_chkBackFills").Checked = true;
            Field<Button>(page, "m_btnSubmit").PerformClick();
            // With back-fills on, the two stored IBM stories come in before anything is published.
            Pump(() => Rows(page).Count == 2, "the back-filled IBM stories");

            Publish("T-1", "MSFT", "Software maker hires");
            // Only the IBM story matches /IBM, so the count rises by one and the new story becomes
            // the first row.
            Publish("T-2", "IBM", "Technology firm raises its outlook");
            Pump(() => Rows(page).Count == 3, "the published IBM story");
            Assert.Equal("Technology firm raises its outlook", Rows(page)[0].HeadlineText);

            // A filter the server refuses is reported to the user.
            Func<string> shown = CloseNextMessageBox();
            // Three hundred /IBM terms joined by spaces make 300 × 4 + 299 = 1499 characters,
            // which the server's filter length check refuses; the box is watched for before Update
            // is pressed, because it is modal.
            Field<TextBox>(page, "m_txtFilterString").Text = string.Join(" ", Enumerable.Repeat("/IBM", 300));
            Field<Button>(page, "m_btnUpdate").PerformClick();
            Pump(() => shown() != null, "the refused filter's message");
            Assert.Contains("Filter is longer than", shown());
        }

        [Fact]
        public void StopWhileLeftProfilesAreCleaned_EndsTheSession()
        {
            // A profile saved by an earlier session is left in its slot, so the next login cleans it.
            using (TestSession t = new TestSession("demo", "demo123", m_Port))
            {
                Assert.True(t.Session.Start());
                Assert.True(t.Next().Connected);
                obveRa.CProfileME p = t.Session.GetProfileMgrObject().NewProfile("Left");
                // The profile named Left counts as saved when an observer call sees no operation
                // pending, and this must happen within 10 seconds.
                ManualResetEvent saved = new ManualResetEvent(false);
                p.AddObserver(o => { if (!p.IsOperationPending()) saved.Set(); });
                Assert.True(p.Update());
                Assert.True(saved.WaitOne(10000));
            }
            LoginStatusWnd st = LogIn("demo", "demo123", m_Port);
            // The new login finds the left profile and shows the cleaning state, and at that point
            // the session is stopped.
            Pump(() => States(st).Contains("Profiles Cleaning"), "the cleaning of the left profile");
            ((DorraNoNews)st.Tag).Stop();
            // The cleaning check runs every 100 ms on a thread-pool thread, where the test host
            // keeps an exception from ending the process as it ends the program. One check is run
            // here, with the session gone and the state not yet told of the stop.
            using (System.Threading.Timer timer = new System.Threading.Timer(delegate { }))
                typeof(DorraNoNews).GetMethod("CheckProfileCleaningStatus", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(st.Tag, new object[] { timer });
            // The check run against the stopped session ends in the session's terminated state.
            Pump(() => States(st).Contains("Session has terminated"), "the session's end");
        }

        [Fact]
        public void SearchTabPagesToTheLimitAndKeepsToItsTimePeriod()
        {
            MainWnd main = LogInToMain(m_Port);
            SearchPage page = NewTab<SearchPage>(main, main.m_btnNewSearch);
            Button search = Field<Button>(page, "m_btnSearch"), next = Field<Button>(page, "m_btnNextPage");
            // A limit of 15 lets the first page's ten rows be followed by five more, after which
            // Next Page is disabled.
            Field<TextBox>(page, "m_txtLimit").Text = "15";
            search.PerformClick();
            Pump(() => search.Enabled, "the first page");
            Assert.Equal(10, Rows(page).Count);
            Assert.True(next.Enabled);
            next.PerformClick();
            Pump(() => search.Enabled, "the next page");
            // Next Page adds its rows to the first page's instead of replacing them.
            Assert.Equal(15, Rows(page).Count);
            Assert.False(next.Enabled);

            DateTime since = new DateTime(2026, 12, 1);
            Field<RadioButton>(page, "m_rdSince").Checked = true;
            Field<DateTimePicker>(page, "m_dtSince").Value = since;
            Field<TextBox>(page, "m_txtFilterString").Text = "EARN";
            search.PerformClick();
            Pump(() => search.Enabled, "the search since December 1st");
            // The rows must number exactly the stored stories on or after December 1 with topic
            // EARN; NotEmpty keeps the check from passing on zero against zero.
            Assert.Equal(m_Server.Data.Stories.Count(st => st.Time >= since && st.Topics.Contains("EARN")), Rows(page).Count);
            Assert.NotEmpty(Rows(page));
        }

        /// <summary>
        /// A message box is modal: the next one is closed from its own message loop. The function
        /// gives its text once it has been shown.
        /// </summary>
        private static Func<string> CloseNextMessageBox()
        {
            // Set up before the action that opens the box: the timer ticks every 50 ms inside the
            // box's modal loop, finds the box by its form type's name, reads its text from a
            // private field and closes it.
            string text = null;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                if (box == null) return;
                t.Stop();
                text = Field<string>(box, "msgbox_text");
                box.Close();
            };
            t.Start();
            return () => text;
        }

        [Fact]
        public void SearchTabIsNotLocked_ByNextPageBeforeASearch_OrByASearchError()
        {
            MainWnd main = LogInToMain(m_Port);
            SearchPage page = NewTab<SearchPage>(main, main.m_btnNewSearch);
            Button search = Field<Button>(page, "m_btnSearch"), next = Field<Button>(page, "m_btnNextPage");
            // Next Page before any search must leave Search enabled.
            next.PerformClick();
            Assert.True(search.Enabled);

            Func<string> shown = CloseNextMessageBox();
            Field<RadioButton>(page, "m_rdBefore").Checked = true;
            // A date 400 days back, which the server answers with an error; the error box is
            // closed, and Search must come back enabled.
            Field<DateTimePicker>(page, "m_dtBefore").Value = DateTime.Now.AddDays(-400);
            search.PerformClick();
            Pump(() => shown() != null, "the search error");
            Assert.True(search.Enabled);

            Field<RadioButton>(page, "m_rdAllHistory").Checked = true;
            search.PerformClick();
            // Searching all history afterwards still fills the page.
            Pump(() => search.Enabled && Rows(page).Count > 0, "a page after the error");
        }

        [Fact]
        public void WiresChosenInTheDialogFilterTheSearch()
        {
            MainWnd main = LogInToMain(m_Port);
            SearchPage page = NewTab<SearchPage>(main, main.m_btnNewSearch);
            // The dialog is modal: it is worked from its own message loop, as a user would.
            EventHandler user = null;
            // Application.Idle is raised inside the dialog's own modal loop too; the handler
            // ignores idle calls made before the dialog is visible, and removes itself before
            // working the dialog so that it runs once.
            user = delegate
            {
                WiresSelectionWnd wnd = Open<WiresSelectionWnd>();
                if (wnd == null || !wnd.Visible) return;
                Application.Idle -= user;
                wnd.m_btnExcludeAll.PerformClick();
                TreeNode rtr = wnd.m_Tree.Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith("RTR"));
                // Checking goes through the private BeforeCheck handler as a mouse action, as a
                // user's click on the RTR node would.
                typeof(WiresSelectionWnd).GetMethod("OnBeforeCheck", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(wnd, new object[] { wnd.m_Tree, new TreeViewCancelEventArgs(rtr, false, TreeViewAction.ByMouse) });
                Assert.True(rtr.Checked);
                wnd.m_btnOK.PerformClick();
            };
            Application.Idle += user;
            // The link handler opens the modal dialog and returns only once OK has closed it.
            typeof(SearchPage).GetMethod("m_btnSelectWires_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(page, new object[] { null, null });

            Button search = Field<Button>(page, "m_btnSearch");
            search.PerformClick();
            Pump(() => search.Enabled, "the search on RTR");
            Assert.NotEmpty(Rows(page));
            // Every row comes from the chosen RTR wire.
            Assert.All(Rows(page), h => Assert.StartsWith("RTRS / RTR", h.WireCode));
        }

        [Fact]
        public void SelectingAHeadlineFetchesItsStory()
        {
            MainWnd main = LogInToMain(m_Port);
            SearchPage page = NewTab<SearchPage>(main, main.m_btnNewSearch);
            Field<TextBox>(page, "m_txtFilterString").Text = "dividend";
            Button search = Field<Button>(page, "m_btnSearch");
            search.PerformClick();
            Pump(() => search.Enabled, "the search");
            HeadlineContext ctx = Field<HeadlineContext>(page, "m_HLContext");
            // HTML is chosen before the row is selected, so the story fetched on selection comes
            // in that format.
            Field<RadioButton>(ctx, "m_rdFormatHTML").Checked = true;
            DataGridView grid = Field<DataGridView>(ctx, "m_Headlines");
            grid.ClearSelection();
            grid.Rows[0].Selected = true;
            // The story goes to the WebBrowser, which has no engine under Mono: it is read back
            // from the tab's story reader.
            obveRa.CNewsStoryME story = Field<obveRa.CNewsStoryME>(page, "m_StoryRead");
            Pump(() => story.StoryText().Contains("<html"), "the HTML story");
            // The story's text holds the selected row's headline.
            Assert.Contains(Rows(page)[0].HeadlineText, story.StoryText());
        }
    }
}
