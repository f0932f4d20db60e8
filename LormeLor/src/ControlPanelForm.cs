/*
 * Runs the news client's control panel. Credentials from the login dialog start a session, and its
 * status reports are posted through BeginInvoke to the status window. That window's connected,
 * disconnected, cancel and exit calls then enable the action buttons, hide or restore the tracked
 * profile windows, or tear everything down. A filter string is built from typed text and three
 * lookup dialogs. New profile opens a headlines window recorded in both the tracker and
 * m_Profiles, while searches and stories are kept in m_Windows. NewsTradeCleanup is the teardown
 * shared by cancel and closing, and the Ui extensions place the code-built controls at fixed
 * positions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using obveRa;

namespace LormeLor
{
    /// <summary>
    /// The control panel: logs in through the login dialog, follows the session in the status
    /// window, and opens profile headline windows and searches. The headline windows are tracked
    /// as one group: hidden while the connection is lost, shown again when it is back, and closed
    /// at cleanup.
    /// </summary>
    public class ControlPanelForm : Form, IAppForm, ILoginCredentialInteraction, IConnectionStatusInteraction, INewsStoryReader, INewsTradeCleanable
    {
        /// <summary>
        /// The current session: null before login and after cleanup. Status callbacks compare their
        /// own session against it.
        /// </summary>
        internal CNewsTradeME m_Session;
        /// <summary>
        /// Created in the constructor with this panel as its callback target, and disposed when the
        /// panel closes.
        /// </summary>
        internal readonly LoginForm m_Login;
        internal readonly ConnectionStatusForm m_Status;
        /// <summary>
        /// Handed to every search and given each profile window. Hide, show and close act on
        /// whatever it holds.
        /// </summary>
        readonly FormTracker m_Tracker = new FormTracker();
        /// <summary>The group's visibility, saved while the connection is lost.</summary>
        Dictionary<string, bool> m_Hidden;
        /// <summary>
        /// Each profile window mapped to the server profile it shows, so cleanup can stop and
        /// delete both together.
        /// </summary>
        internal readonly Dictionary<ProfileHeadLinesForm, CProfileME> m_Profiles = new Dictionary<ProfileHeadLinesForm, CProfileME>();
        /// <summary>Open searches and story windows, closed at cleanup.</summary>
        internal readonly List<Form> m_Windows = new List<Form>();
        /// <summary>
        /// Pre-incremented when a search opens, so the first search is titled "Search 1".
        /// </summary>
        int m_SearchCount;
        /// <summary>
        /// The wires returned by the wire dialog. Empty means no restriction: it is shown as "All
        /// wires" and is not passed to IncludeWires.
        /// </summary>
        internal string m_Wires = "";
        /// <summary>
        /// Holds every action control, so a single Enabled toggle turns them all on or off.
        /// </summary>
        internal readonly Panel actions = new Panel();
        internal readonly TextBox filterText = new TextBox();
        readonly CheckBox backFillCheck = new CheckBox();
        internal readonly CheckBox showAllCheck = new CheckBox();
        readonly Label wiresLabel = new Label();
        readonly ToolTip learnMoreToolTip = new ToolTip();

        public ControlPanelForm()
        {
            Text = "LormeLor " + Program.TheAppVersion;
            ClientSize = new System.Drawing.Size(470, 150);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            actions.SetBounds(0, 0, 470, 150);
            // Off until CxnStatusConnected, so no button can use the session before it is
            // connected.
            actions.Enabled = false;
            Controls.Add(actions);
            actions.Put(new Label(), 10, 13, 80, "Profile filter:");
            actions.Put(filterText, 95, 10, 365, "");
            actions.Button(95, 38, 85, "Symbols...", (s, e) => PickTickers(this, m_Session, filterText));
            actions.Button(185, 38, 85, "Topic codes...", (s, e) => PickTopicCodes(this, m_Session, filterText));
            // Stores the dialog's result and updates the label in one expression. A cancelled
            // dialog returns the old wires, so nothing changes.
            actions.Button(275, 38, 85, "Wires...", (s, e) => wiresLabel.Text = WiresText(m_Wires = PickWires(this, m_Session, m_Wires)));
            actions.Put(wiresLabel, 365, 43, 100, "All wires");
            // Put returns the control with its own type, so Checked can be set inline; back-fill
            // starts on.
            actions.Put(backFillCheck, 95, 68, 90, "Back-fill").Checked = true;
            actions.Put(showAllCheck, 185, 68, 100, "Show misses");
            actions.Button(345, 66, 115, "New profile", newProfileBtn_Click);
            actions.Button(95, 110, 115, "Search", (s, e) => Open(new SearchForm(m_Session, this, m_Tracker, "Search " + ++m_SearchCount)));
            LinkLabel learnMore = actions.Put(new LinkLabel(), 220, 115, 70, "Learn more");
            learnMoreToolTip.SetToolTip(learnMore, "Build a profile filter with the three buttons or type it (\"/IBM\" a ticker, " +
                "EARN a topic code, any other word a word of the headline), then New profile shows its headlines as they come. " +
                "Search opens a historic search. Double click a headline to read its story.");
            // The help box shows the same text as the tooltip and is disposed once its modal run
            // ends.
            learnMore.MouseClick += (s, e) => { using (LearnMoreMessageBox box = new LearnMoreMessageBox(learnMore, learnMoreToolTip.GetToolTip(learnMore))) box.ShowDialog(this); };
            actions.Button(345, 110, 115, "Exit", (s, e) => Close());
            m_Login = new LoginForm(this);
            m_Status = new ConnectionStatusForm(this);
            // The login dialog opens when the panel is first shown, not in the constructor.
            Shown += (s, e) => m_Login.Show();
        }

        public Form AppForm() { return this; }

        public void LoginContinue(CNewsTradeAuthInfoME ntauthinfo, CNewsTradeNetworkSettingInfoME ntnetworksettinginfo)
        {
            // Declared and set to null first so the status lambda can capture it. It then holds
            // the same object as m_Session until a cleanup or a later login replaces that field.
            CNewsTradeME session = null;
            // Statuses come on the session's event thread; those of a session already let go
            // of are dropped.
            session = m_Session = new CNewsTradeME(new CNewsTradeConnectionInfoME(ntauthinfo, ntnetworksettinginfo), s =>
            {
                // The values are read on the event thread when the status arrives. The UI thread
                // then uses these copies rather than the status object.
                bool connected = s.Connected, final = s.Final;
                string text = s.StatusDescription;
                BeginInvoke(new MethodInvoker(() => { if (session == m_Session) m_Status.StatusUpdate(connected, final, text); }));
            }, null);
            m_Status.Connecting(ntauthinfo.UserName() + " at " + ntnetworksettinginfo.ServerInetAddr().GetHostName_PortString());
            // Started only after the status window is told Connecting, so that window is ready
            // before any status can be posted.
            m_Session.Start();
        }

        public void LoginCancel() { Close(); }

        public void CxnStatusConnected()
        {
            actions.Enabled = true;
            // Restores the visibility saved at the first disconnect. Clearing the saved map lets
            // the next disconnect save afresh.
            if (m_Hidden != null) m_Tracker.ShowAllForms(m_Hidden);
            m_Hidden = null;
        }

        public void CxnStatusDisconnected()
        {
            actions.Enabled = false;
            // A second disconnect before a reconnect stops here, so the visibility saved by the
            // first one is not overwritten.
            if (m_Hidden != null) return;
            m_Hidden = new Dictionary<string, bool>();
            m_Tracker.HideAllForms(m_Hidden);
        }

        /// <summary>Ends the session and its windows, and asks for the login again.</summary>
        public void CxnStatusCancel()
        {
            NewsTradeCleanup();
            m_Status.Hide();
            m_Login.Show();
        }

        public void CxnStatusExit() { Close(); }

        public void Read(string resourceID, string tickerSymbol, string headLineText)
        {
            // Registered through Open so cleanup closes it, then shown without blocking the panel.
            Open(new StoryForm(m_Session, resourceID, tickerSymbol, headLineText)).Show();
        }

        /// <summary>
        /// Closes the searches and story windows, stops and deletes the profiles (freeing their
        /// slots on the server), closes the tracked windows and ends the session.
        /// </summary>
        public void NewsTradeCleanup()
        {
            // Iterates over a copy because closing a shown form disposes it, and its Disposed
            // handler removes it from m_Windows.
            foreach (Form frm in m_Windows.ToArray()) frm.Close();
            // Each profile window stops observing and closes before its profile stops draining and
            // is deleted.
            foreach (KeyValuePair<ProfileHeadLinesForm, CProfileME> p in m_Profiles)
            {
                p.Key.StopObserving();
                p.Key.reallyClose();
                p.Value.StopDraining();
                p.Value.Delete();
            }
            // Cleared only after the loop; removing entries during the foreach would throw.
            m_Profiles.Clear();
            m_Tracker.CloseAllForms();
            // Reset so the next session's first disconnect saves visibility from scratch.
            m_Hidden = null;
            actions.Enabled = false;
            // A second cleanup, such as closing after a cancel, finds no session and stops here.
            if (m_Session == null) return;
            CNewsTradeME session = m_Session;
            // Cleared before Stop, so any status posted while stopping fails the session check and
            // is dropped.
            m_Session = null;
            session.Stop();
            session.Dispose();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cleanup runs first, then the login and status windows this panel created are
            // disposed.
            NewsTradeCleanup();
            m_Login.Dispose();
            m_Status.Dispose();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// A profile with the panel's filter, wires and options, updated on the server and
        /// started draining, shown in its own headlines window.
        /// </summary>
        void newProfileBtn_Click(object sender, EventArgs e)
        {
            CProfileMgrME pm = m_Session.GetProfileMgrObject();
            // Refuses to build a profile when the server has no free slot.
            if (!pm.IsProfileSlotAvailable())
            {
                MessageBox.Show("All " + pm.ProfileSlotsAllowed + " profile slots are in use.");
                return;
            }
            CProfileME profile = pm.NewProfile(pm.GetAvailableProfileName());
            profile.FilterString = filterText.Text.Trim();
            profile.OldHistory = backFillCheck.Checked;
            profile.ShowAll = showAllCheck.Checked;
            profile.MetaDataType = METADATA_TYPE_ME.METADATA_TYPE_BOTH;
            // With no wires chosen, the profile keeps its default wire set.
            if (m_Wires.Length != 0) profile.IncludeWires(m_Wires);
            ProfileHeadLinesForm frm = new ProfileHeadLinesForm(this, true);
            // For example, filter "/IBM EARN" with no wires gives the profile's name followed by
            // ": /IBM EARN (All wires)".
            frm.Text = profile.ProfileName() + ": " + profile.FilterString + " (" + WiresText(m_Wires) + ")";
            frm.SupportPauseScrolling(true);
            // The window observes before draining starts. On failure it stops observing and closes
            // before anything is registered, so cleanup never sees it.
            frm.StartObserving(profile);
            if (!profile.UpdateAndStartDraining())
            {
                frm.StopObserving();
                frm.reallyClose();
                frm.Close();
                MessageBox.Show("The profile could not be started.");
                return;
            }
            frm.draining();
            frm.Show();
            // Recorded only after a successful start: in the tracker for hide and show, and in
            // m_Profiles for deletion.
            m_Tracker.AddForm(frm);
            m_Profiles.Add(frm, profile);
        }

        Form Open(Form frm)
        {
            // The window removes itself once disposed, so m_Windows holds only live windows.
            // Returning frm allows chained calls such as Show.
            frm.Disposed += (s, e) => m_Windows.Remove(frm);
            m_Windows.Add(frm);
            return frm;
        }

        static string WiresText(string wires) { return wires.Length == 0 ? "All wires" : wires; }

        /// <summary>
        /// Appends terms with one separating space. For example, " /IBM " plus "EARN" gives "/IBM
        /// EARN", and empty text plus "EARN" gives "EARN".
        /// </summary>
        static void AddTerms(TextBox filter, string terms) { filter.Text = (filter.Text.Trim() + " " + terms).Trim(); }

        /// <summary>Adds the tickers checked in the symbol lookup ("/IBM /MSFT") to the filter.</summary>
        internal static void PickTickers(Form owner, CNewsTradeME nt, TextBox filter)
        {
            // A cancelled dialog leaves the filter unchanged; the dialog is disposed either way.
            using (SymbolLookup dlg = new SymbolLookup(nt))
                if (dlg.ShowDialog(owner) == DialogResult.OK) AddTerms(filter, dlg.selectedTickers);
        }

        /// <summary>Asks the server for its topic codes, then adds the codes checked in the dialog to the filter.</summary>
        internal static void PickTopicCodes(Form owner, CNewsTradeME nt, TextBox filter)
        {
            // Asynchronous: this method returns right after LookUp. The observer marshals the
            // reply onto the owner's thread, shows the dialog there, and disposes the lookup on
            // both the error and success paths.
            CCodeListLookupME lookup = nt.MakeCodeListLookupObject();
            lookup.AddObserver(o => owner.BeginInvoke(new MethodInvoker(() =>
            {
                if (lookup.IsError())
                    MessageBox.Show(lookup.ErrorMessage());
                else
                    using (TopicCodeSelectionForm dlg = new TopicCodeSelectionForm(lookup.TopicCodes()))
                        if (dlg.ShowDialog(owner) == DialogResult.OK && dlg.anySelected) AddTerms(filter, string.Join(" ", dlg.SelectedList));
                lookup.Dispose();
            })));
            if (!lookup.LookUp())
            {
                // A failed request gets no reply, so the lookup is disposed here instead of in the
                // observer.
                lookup.Dispose();
                MessageBox.Show("Topic code lookup failed", "Error");
            }
        }

        /// <summary>The wires chosen in the wire dialog, comma-separated; "" (all wires) is shown all included.</summary>
        internal static string PickWires(Form owner, CNewsTradeME nt, string wires)
        {
            // The inclusive wires are read inside the using, before the list is disposed. Cancel
            // returns the wires passed in.
            using (CBaseWireInfoListME list = nt.GetEntitledWireList())
            using (WiresSelectionForm dlg = new WiresSelectionForm(list, wires, wires.Length != 0))
                return dlg.ShowDialog(owner) == DialogResult.OK ? list.GetInclusiveWires() : wires;
        }
    }

    /// <summary>Places the controls of the windows written in code.</summary>
    static class Ui
    {
        /// <summary>
        /// Sets position and width but keeps the control's own height. Returns the same control
        /// with its type, for inline settings.
        /// </summary>
        internal static T Put<T>(this Control parent, T c, int x, int y, int w, string text) where T : Control
        {
            c.SetBounds(x, y, w, c.Height);
            c.Text = text;
            parent.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// Places a button through Put and attaches the click handler.
        /// </summary>
        internal static Button Button(this Control parent, int x, int y, int w, string text, EventHandler click)
        {
            Button b = parent.Put(new Button(), x, y, w, text);
            b.Click += click;
            return b;
        }
    }
}
