/*
 * Runs one historic search. The constructor creates the search object and its headlines window,
 * registers that window with the tracker and shows it, while this form stays hidden as the options
 * dialog. Search applies the wire choice to the search object, hides this form and passes the
 * trimmed filter to the headlines window. Closing this form stops observation, closes and
 * unregisters the headlines window, and disposes the search.
 */
using System;
using System.Windows.Forms;
using obveRa;

namespace LormeLor
{
    /// <summary>
    /// A historic search: owns the SearchHeadLinesForm that shows its pages, and is itself the
    /// advanced options window its Advanced button opens, where the filter is composed with the
    /// symbol lookup, topic codes and wires. Closing it closes both.
    /// </summary>
    public class SearchForm : Form
    {
        readonly CNewsTradeME m_Session;
        readonly IFormTracker m_Tracker;
        readonly CHistoricSearchME m_Search;
        internal readonly SearchHeadLinesForm m_HeadLines;
        internal readonly TextBox filterText = new TextBox();
        readonly Label wiresLabel = new Label();
        /// <summary>
        /// Comma-separated wire codes from the Wires picker. Empty means all wires. The value
        /// persists between openings of this dialog.
        /// </summary>
        string m_Wires = "";

        public SearchForm(CNewsTradeME nt, INewsStoryReader reader, IFormTracker tracker, string caption)
        {
            m_Session = nt;
            m_Tracker = tracker;
            Text = caption + " - advanced";
            ClientSize = new System.Drawing.Size(470, 105);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            this.Put(new Label(), 10, 13, 80, "Search filter:");
            this.Put(filterText, 95, 10, 365, "");
            this.Button(95, 38, 85, "Symbols...", (s, e) => ControlPanelForm.PickTickers(this, m_Session, filterText));
            this.Button(185, 38, 85, "Topic codes...", (s, e) => ControlPanelForm.PickTopicCodes(this, m_Session, filterText));
            // The picker starts from the current codes. Its result is stored, and the label shows
            // it, or "All wires" when it is empty.
            this.Button(275, 38, 85, "Wires...", (s, e) => wiresLabel.Text = (m_Wires = ControlPanelForm.PickWires(this, m_Session, m_Wires)).Length == 0 ? "All wires" : m_Wires);
            this.Put(wiresLabel, 365, 43, 100, "All wires");
            AcceptButton = this.Button(280, 72, 85, "Search", searchBtn_Click);
            this.Button(375, 72, 85, "Cancel", (s, e) => Hide());
            CreateHandle(); // so that Close raises FormClosed even before the window was shown
            // Each time the dialog becomes visible, the filter box reloads from the search, so
            // text left by Cancel is discarded.
            VisibleChanged += (s, e) => { if (Visible) filterText.Text = m_Search.FilterString; };

            // The search is configured before the headlines window starts observing it.
            m_Search = nt.MakeHistoricSearchObject();
            m_Search.MetaDataType = METADATA_TYPE_ME.METADATA_TYPE_BOTH;
            m_HeadLines = new SearchHeadLinesForm(reader, this);
            m_HeadLines.Text = caption;
            m_HeadLines.StartObserving(m_Search);
            tracker.AddForm(m_HeadLines);
            m_HeadLines.Show();
        }

        void searchBtn_Click(object sender, EventArgs e)
        {
            // No chosen wires means excluding none, so every wire is searched. Otherwise only the
            // chosen codes are included.
            if (m_Wires.Length == 0)
                m_Search.ExcludeWires("");
            else
                m_Search.IncludeWires(m_Wires);
            // Hide, not Close: closing would tear down the search and its headlines window.
            Hide();
            m_HeadLines.AdvancedReturn(filterText.Text.Trim());
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Observation stops before the search it watches is disposed, and the search is
            // disposed last.
            m_HeadLines.StopObserving();
            m_HeadLines.reallyClose();
            m_Tracker.RemoveForm(m_HeadLines);
            m_HeadLines.Close();
            m_Search.Dispose();
            base.OnFormClosed(e);
        }
    }
}
