// LormeLor's own windows as Program joins them, against the stand-in.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LormeLor.Tests
{
    public class LormeLorTests
    {
        [Fact]
        public void LogIn_ConnectsAndEnablesThePanel_ExitOnTheLoginEndsTheProgram()
        {
            using (App app = new App())
            {
                app.Connected();
                Assert.False(app.Panel.m_Login.Visible);
                Assert.False(app.Panel.m_Status.Visible);
                Assert.StartsWith("Connected: ", app.Panel.m_Status.state.Text);
            }
            // A second App that never logs in: Exit on the login dialog disposes the panel, which
            // ends the program.
            using (App app = new App())
            {
                App.Press(app.Panel.m_Login, "Exit");
                Assert.True(app.Panel.IsDisposed);
            }
        }

        [Fact]
        public void AWrongPassword_ShowsTheEndedSession_AndExitEndsTheProgram()
        {
            using (App app = new App())
            {
                app.LogIn(password: "wrong");
                ConnectionStatusForm status = app.Panel.m_Status;
                // The status text changes only when the server's refusal arrives, so it is pumped
                // for before the exact message is checked.
                App.Pump(() => status.state.Text.StartsWith("Session ended"));
                Assert.Equal("Session ended: Invalid user name or password", status.state.Text);
                Assert.True(status.Visible);
                App.Press(status, "Exit");
                Assert.True(app.Panel.IsDisposed);
            }
        }

        [Fact]
        public void NothingListening_ShowsReconnecting_AndCancelAsksForTheLoginAgain()
        {
            using (App app = new App())
            {
                // Nothing listens on a FreePort, so the connect fails and the session keeps
                // reconnecting until Cancel drops it (m_Session null) and shows the login again.
                app.LogIn(port: App.FreePort());
                ConnectionStatusForm status = app.Panel.m_Status;
                App.Pump(() => status.state.Text.StartsWith("Disconnected, reconnecting: Cannot connect"));
                App.Press(status, "Cancel");
                Assert.False(status.Visible);
                Assert.True(app.Panel.m_Login.Visible);
                Assert.Null(app.Panel.m_Session);
            }
        }

        /// <summary>The filter and wires come from the symbol, topic code and wire dialogs.</summary>
        [Fact]
        public void AProfileBuiltWithTheDialogs_ShowsBackFilledThenPublishedHeadlines_PauseAndResume()
        {
            using (App app = new App())
            {
                app.Connected();
                ControlPanelForm p = app.Panel;
                // Each ticker found goes into the filter with a leading slash, space-separated;
                // the first matches for these two names are IBM and MSFT.
                PickTickers(p, "international", "Microsoft");
                Assert.Equal("/IBM /MSFT", p.filterText.Text);
                // Registered before the button press, since the topic dialog is modal; the checked
                // code is appended to the filter after the tickers.
                App.OnDialog<TopicCodeSelectionForm>(d =>
                {
                    App.Find<ListView>(d, "topicCodeList").Items.Cast<ListViewItem>().Single(i => i.Text == "PRD").Checked = true;
                    App.Press(d, "Add");
                });
                App.Press(p, "Topic codes...");
                App.Pump(() => p.filterText.Text.EndsWith("PRD"));
                Assert.Equal("/IBM /MSFT PRD", p.filterText.Text);
                App.OnDialog<WiresSelectionForm>(d =>
                {
                    App.Press(d, "Exclude All");
                    TreeNode dj = App.Find<TreeView>(d, "wireTree").Nodes.Cast<TreeNode>().Single(n => n.Text == "Dow Jones Newswires");
                    // The check is made by calling the form's BeforeCheck handler as a mouse
                    // action, the way a user's click on the node reaches it; with every other wire
                    // excluded, m_Wires becomes just DJ.
                    App.Call(d, "wireTree_BeforeCheck", null, new TreeViewCancelEventArgs(dj, false, TreeViewAction.ByMouse));
                    App.Press(d, "OK");
                });
                App.Press(p, "Wires...");
                Assert.Equal("DJ", p.m_Wires);
                p.showAllCheck.Checked = true;

                App.Press(p, "New profile");
                ProfileHeadLinesForm frm = p.m_Profiles.Keys.Single();
                ListView list = App.Find<ListView>(frm, "HeadLineList");
                // The new profile starts with the one stored story that matches its filter and
                // wire, back-filled before anything is published.
                App.Pump(() => list.Items.Count == 1);
                // Skip(1) leaves out the first subitem and the index test leaves out the fourth,
                // so the columns compared are those at 1, 2, 4 and 5, the last being the headline.
                Assert.Equal(new[] { "NYSE", "IBM", "DJNS / DJ", "Technology firms announce joint cloud partnership" },
                    list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Where((x, i) => i != 2).Select(x => x.Text));

                App.Press(frm, "Pause Scrolling");
                app.Publish("STORY\tDJ20261214-0031\t-\tDJ/EQ\tMSFT,IBM\tPRD\tCloud partners add new regions");
                app.Publish("STORY\tRTR20261214-0032\t-\tRTR/US\tKO\tDIV\tBeverage maker raises dividend");
                // While paused, published stories are held back: the headline column's header
                // counts them, and the list keeps its one row.
                App.Pump(() => App.Find<ListView>(frm, "HeadLineList").Columns[5].Text == "(2) Headlines has been queued since paused");
                Assert.Equal(1, list.Items.Count);
                App.Press(frm, "Resume Scrolling");
                // Resume adds both held rows at once, newest on top: the RTR story, off both the
                // filter and the chosen wire, still comes in with showAllCheck set, on a
                // WhiteSmoke background, and the matching DJ story is bold.
                Assert.Equal(3, list.Items.Count);
                Assert.Equal("Beverage maker raises dividend", list.Items[0].SubItems[5].Text);
                Assert.Equal(Color.FromKnownColor(KnownColor.WhiteSmoke), list.Items[0].BackColor);
                Assert.Equal("Cloud partners add new regions", list.Items[1].SubItems[5].Text);
                Assert.True(list.Items[1].Font.Bold);
            }
        }

        /// <summary>
        /// Works the modal symbol dialog from inside its loop: each name is looked up, the Look Up
        /// button coming back enabled is taken as the end of that lookup, and the first result is
        /// checked before Done.
        /// </summary>
        static void PickTickers(ControlPanelForm p, params string[] names)
        {
            App.OnDialog<SymbolLookup>(d =>
            {
                foreach (string name in names)
                {
                    App.Find<TextBox>(d, "searchingName").Text = name;
                    App.Press(d, "Look Up");
                    ListView found = App.Find<ListView>(d, "tickerSymbolList");
                    App.Pump(() => App.Find<Button>(d, "btnLookUp").Enabled);
                    found.Items[0].Checked = true;
                }
                App.Press(d, "Done");
            });
            App.Press(p, "Symbols...");
        }

        /// <summary>
        /// Search adds a SearchForm to the panel's windows; its headline form takes the filter
        /// terms and runs them with Go.
        /// </summary>
        static SearchHeadLinesForm Search(App app, string filter)
        {
            app.Connected();
            App.Press(app.Panel, "Search");
            SearchHeadLinesForm h = app.Panel.m_Windows.OfType<SearchForm>().Single().m_HeadLines;
            App.Find<TextBox>(h, "filterTermsTextBox").Text = filter;
            App.Press(h, "Go");
            return h;
        }

        [Fact]
        public void ASearch_FindsStoriesNewestFirst_NextPagePages_SelectShowsTheSynopsis()
        {
            using (App app = new App())
            {
                SearchHeadLinesForm h = Search(app, "the");
                ListView list = App.Find<ListView>(h, "HeadLineList");
                App.Pump(() => list.Items.Count == 10);
                // A page comes oldest first, and each row goes to the top: its newest is the top row.
                Assert.Equal("12-11 13:35", list.Items[0].Text);
                Assert.Equal("12-2 17:00", list.Items[9].Text);
                ListViewItem cloud = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[5].Text == "Technology firms announce joint cloud partnership");
                cloud.Selected = true;
                // Selecting a row puts that story's synopsis in SynopsisText.
                Assert.StartsWith("The partnership will let customers", App.Find<TextBox>(h, "SynopsisText").Text);
                // Next Page shows the next ten matches in place of the first page, so its top row
                // is older than the first page's bottom one.
                App.Press(h, "Next Page");
                App.Pump(() => list.Items.Count == 10);
                Assert.Equal("12-2 09:25", list.Items[0].Text);
                Assert.Equal("9-17 08:00", list.Items[9].Text);
            }
        }

        [Fact]
        public void TheAdvancedSearch_ComposesFilterAndWires_AndCloseClosesBoth()
        {
            using (App app = new App())
            {
                SearchHeadLinesForm h = Search(app, "EARN");
                ListView list = App.Find<ListView>(h, "HeadLineList");
                // Four rows match EARN before any wire is chosen.
                App.Pump(() => list.Items.Count == 4);
                App.Press(h, "Advanced");
                // Advanced shows the search form again, holding the filter the headline form ran.
                SearchForm sf = app.Panel.m_Windows.OfType<SearchForm>().Single();
                Assert.True(sf.Visible);
                Assert.Equal("EARN", sf.filterText.Text);
                App.OnDialog<WiresSelectionForm>(d =>
                {
                    App.Press(d, "Exclude All");
                    TreeNode dj = App.Find<TreeView>(d, "wireTree").Nodes.Cast<TreeNode>().Single(n => n.Text == "Dow Jones Newswires");
                    App.Call(d, "wireTree_BeforeCheck", null, new TreeViewCancelEventArgs(dj, false, TreeViewAction.ByMouse));
                    App.Press(d, "OK");
                });
                App.Press(sf, "Wires...");
                // Search hides the form and reruns the search into the same list, which now holds
                // only the two DJ matches.
                App.Press(sf, "Search");
                Assert.False(sf.Visible);
                App.Pump(() => list.Items.Count == 2);
                Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.StartsWith("DJNS / DJ/", i.SubItems[4].Text));
                // Closing the headline form disposes its search form too and leaves the panel's
                // window list empty.
                App.Press(h, "Close");
                Assert.True(sf.IsDisposed && h.IsDisposed);
                Assert.Empty(app.Panel.m_Windows);
            }
        }

        [Fact]
        public void DoubleClickingAHeadline_ShowsItsStory()
        {
            using (App app = new App())
            {
                SearchHeadLinesForm h = Search(app, "cloud partnership");
                ListView list = App.Find<ListView>(h, "HeadLineList");
                App.Pump(() => list.Items.Count == 1);
                Rectangle r = list.Items[0].Bounds;
                // The private double-click handler is called with a point just inside the first
                // row, as a real double-click there would give.
                App.Call(h, "HeadLineList_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, r.X + 5, r.Y + 5, 0));
                StoryForm story = app.Panel.m_Windows.OfType<StoryForm>().Single();
                Assert.Equal("IBM - Technology firms announce joint cloud partnership", story.Text);
                // The title is already set when the window opens, but the story text comes later
                // from the server, so it is pumped for.
                App.Pump(() => story.storyText.Text.Contains("Both companies said the arrangement"));
            }
        }

        [Fact]
        public void LearnMore_ShowsTheLinksToolTip()
        {
            using (App app = new App())
            {
                app.Connected();
                LinkLabel link = App.All(app.Panel).OfType<LinkLabel>().Single();
                string shown = null;
                App.OnDialog<LearnMoreMessageBox>(d => { shown = d.textBox.Text; d.Close(); });
                // OnMouseClick is protected, so it is invoked through reflection; the modal box it
                // opens is read and closed by the handler registered just before.
                typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(link, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0) });
                Assert.StartsWith("Build a profile filter", shown);
            }
        }

        [Fact]
        public void TheWindowGroup_HidesWhileDisconnected_ShowsWhenBack_AndClosesOnExit()
        {
            using (App app = new App())
            {
                SearchHeadLinesForm h = Search(app, "EARN");
                ControlPanelForm p = app.Panel;
                App.Pump(() => App.Find<ListView>(h, "HeadLineList").Items.Count > 0);
                // With the server stopped, the headline window hides, the status form shows and
                // the actions are disabled; once the server is started again on the same port, the
                // session comes back and all three are restored.
                app.Server.Stop();
                App.Pump(() => !h.Visible && p.m_Status.Visible && !p.actions.Enabled);
                app.Server.Start(app.Port);
                App.Pump(() => h.Visible && !p.m_Status.Visible && p.actions.Enabled);
                // Exit on the panel disposes it together with the windows of its group.
                App.Press(p, "Exit");
                Assert.True(p.IsDisposed && h.IsDisposed);
            }
        }
    }
}
