/*
 * A Windows Forms tab that builds a historic headline search from its controls, runs it through a
 * search object and shows headlines and stories in m_HLContext. The parent constructs the page,
 * calls Start with the shared DorraNoNews object before the Load event (LoadData reads m_Search)
 * and calls Shutdown when done. Search and story objects report results through observer
 * callbacks, and the search callback runs on a background thread, so each callback reads its data
 * and hands it to the UI thread with BeginInvoke. The Search and Next Page buttons are disabled
 * while a request is pending and re-enabled by the success or error handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using obveRa;

namespace SimpleTabs
{
    // ---------------------------------------------------------
    // ---------------------------------------------------------
    // ---------------------------------------------------------
    // SearchPage allows the user to construct a query using the
    // DorraNo .NET assembly.
    // ---------------------------------------------------------
    // ---------------------------------------------------------
    // ---------------------------------------------------------
    public class SearchPage : UserControl, ITab
    {
        // ---------------------------------------------------
        // Statics are used to determine the tab name
        static private int m_SearchPageCount = 1;
        /// <summary>
        /// Set once in the constructor from the shared counter, so the name never changes for the
        /// life of the page.
        /// </summary>
        private string m_TabName;

        // ---------------------------------------------------
        // One DorraNoNews object per tab
        private DorraNoNews m_DorraNoNews;

        // The CHistoricSearchME Object handles CNTP Query Requests/queries
        // Headline retrieval
        private CHistoricSearchME m_Search;

        // There can only be one story per tab displayed
        private CNewsStoryME m_StoryRead;

        // ---------------------------------------------------
        // Event to notify parent that user wants to close this tab
        public event EventHandler TabPageClose;

        /// <summary>
        /// Typed delegates let BeginInvoke run a handler on the UI thread with its single argument
        /// passed in an object array.
        /// </summary>
        private delegate void TextMessageHandler(string errmsg);
        private delegate void HeadlinesHandler(List<CHeadLineME> headlines);


        // -----------------------------------------------------
        // Constructor - gives tab a unique name
        public SearchPage()
        {
            // Must run first: it creates m_HLContext and every control, and hooks SearchPage_Load.
            InitializeComponent();
            // Post-increment uses the current count, then bumps it: the first page is "Search #1"
            // and the next "Search #2". The counter never goes down, so closing a tab doesn't free
            // its number.
            m_TabName = string.Format("Search #{0}", m_SearchPageCount++);
        }

        // ---------------------------------------------------
        // Start is called by the parent window after adding the tab to the
        // tab control, in order to start operation of the tab.
        public void Start(DorraNoNews news)
        {
            // Must be called before the Load event fires, since LoadData reads settings from
            // m_Search.
            m_DorraNoNews = news;

            // Make search object with our default constructor
            m_Search = m_DorraNoNews.MakeSearchObject();
            // The observer is attached right after creation, so it is in place before the user can
            // issue any search.
            m_Search.AddObserver(SearchEventHandler);

            // Make news story viewing object
            m_StoryRead = m_DorraNoNews.MakeStoryReader();
            // Story requests from the headline view go to OnReadStoryEvent, and the reader's
            // results come back through StoryReadEventHandler.
            m_HLContext.ReadStoryEvent += OnReadStoryEvent;
            m_StoryRead.AddObserver(StoryReadEventHandler);

            // Listen for connection status changes
            m_DorraNoNews.CxnStatusChanged += OnCxnStatusChanged;
        }

        private void OnCxnStatusChanged(object sender, CxnStatusEventArgs e)
        {
        }

        // ---------------------------------------------------
        // Shutdown is called by the parent window in order to cleanly shut
        // down this tab (for example, when the program is shutting down).
        public void Shutdown()
        {
            // Each object has its observer removed, is disposed and then nulled. Afterwards any
            // handler that reads m_Search or m_StoryRead would hit null, so Shutdown must be the
            // last call made on the page.
            m_Search.RemoveObserver(SearchEventHandler);
            m_Search.Dispose();
            m_Search = null;

            m_StoryRead.RemoveObserver(StoryReadEventHandler);
            m_StoryRead.Dispose();
            m_StoryRead = null;
        }

        public string TabName
        {
            get { return m_TabName; }
        }

        // --------------------------------------------------------
        // --------------------------------------------------------
        // --------------------------------------------------------
        // Story Retrieval
        // --------------------------------------------------------

        private void OnReadStoryEvent(string rid, string format)
        {
            // Resource id and style sheet are set before GetStoryText issues the request. The text
            // arrives later through StoryReadEventHandler, not as a return value.
            m_StoryRead.ResourceID(rid);
            m_StoryRead.StyleSheet(format);
            m_StoryRead.GetStoryText();
        }

        // --------------------------------------------------------
        private void StoryReadEventHandler(CObservableME Observable)
        {
            // Is this an error?
            if (Observable.IsError())
            {
                // Story errors go straight to ErrorHandler, because no buttons depend on the story
                // reader. The message is built here, on the notifying thread, and only the
                // finished string crosses to the UI thread.
                TextMessageHandler txtHandler = new TextMessageHandler(ErrorHandler);
                string strErr = "Story read error: " + m_StoryRead.ErrorMessage();
                BeginInvoke(txtHandler, new object[] { strErr });
            }
            else
            {
                TextMessageHandler txtHandler = new TextMessageHandler(StoryReadHandler);
                // StoryText is read at notification time and passed as the argument, so the UI
                // handler shows the text captured when this callback fired.
                BeginInvoke(txtHandler, new object[] { m_StoryRead.StoryText() });
            }
        }

        // --------------------------------------------------------
        // Called by BeginInvoke from StoryReadEventHandler to display the text
        private void StoryReadHandler(string story)
        {
            // Runs on the UI thread through BeginInvoke, so it may set properties on m_HLContext
            // directly.
            m_HLContext.StoryText = story;
        }

        // --------------------------------------------------------
        // --------------------------------------------------------
        // --------------------------------------------------------
        // Search Processing
        // --------------------------------------------------------


        // --------------------------------------------------------
        // Headline retrieval notification
        // NB: this is called from a background Thread
        private void SearchEventHandler(CObservableME Observable)
        {
            // Controls must not be touched from this thread. Both branches only read from m_Search
            // and queue UI work with BeginInvoke, which returns without waiting for it to run.
            if (Observable.IsError())
            {
                // Error notification is launched on UI thread
                TextMessageHandler txtHandler = new TextMessageHandler(SearchErrorHandler);
                // ErrorMessage is read here, before marshalling, so the string shown is the one
                // present when the error was reported.
                string strErr = "Search error: " + m_Search.ErrorMessage();
                BeginInvoke(txtHandler, new object[] { strErr });
            }
            else
            {
                HeadlinesHandler HLHandler = new HeadlinesHandler(SearchHeadlinesHandler);
                // GetHeadLines is called on the background thread, and its list is the sole
                // element of the argument array.
                BeginInvoke(HLHandler, new object[] { m_Search.GetHeadLines() });
            }
        }

        // --------------------------------------------------------
        // Handle headline retrieval event on the UI thread
        private void SearchHeadlinesHandler(List<CHeadLineME> headlines)
        {
            // Add headlines to current set of headlines
            m_HLContext.AddOldHeadlines(headlines);
            // Headlines are appended, not replaced. A new search clears the list in
            // m_btnSearch_Click, while Next Page results add to those already shown.
            m_btnSearch.Enabled = true;             // enable for next search
            // Next Page comes back only if the search object reports another page, so it stays
            // disabled after the last page.
            m_btnNextPage.Enabled = m_Search.IsNextPageAvailable;
        }

        // ---------------------------------------------------
        // A failed search enables the buttons again, so the user can correct it and search again
        private void SearchErrorHandler(string errmsg)
        {
            // Restores the buttons the same way as the success path, then reports the error.
            m_btnSearch.Enabled = true;
            m_btnNextPage.Enabled = m_Search.IsNextPageAvailable;
            ErrorHandler(errmsg);
        }

        // ---------------------------------------------------
        private void ErrorHandler(string errmsg)
        {
            // Modal: blocks the UI thread until the user dismisses the box.
            MessageBox.Show(errmsg);
        }


        // --------------------------------------------------------
        // --------------------------------------------------------
        // --------------------------------------------------------
        // Everything below this line is associated with managing the
        // user interface
        // --------------------------------------------------------

        // ---------------------------------------------------
        private void SearchPage_Load(object sender, EventArgs e)
        {
            // Pulls the search object's current settings into the controls when the page is first
            // loaded, which is why Start must have run already.
            LoadData();
        }


        // ---------------------------------------------------
        // ---------------------------------------------------
        // Load/Save User Interface <--> Object
        // ---------------------------------------------------
        // Retrieve data from DorraNoNews object
        // set user controls accordingly
        private void LoadData()
        {
            // Inverse of SaveData: each control here is written back to the same m_Search member
            // there.
            m_txtFilterString.Text = m_Search.FilterString;
            m_chkSuppressHLOnlyStories.Checked = m_Search.SuppressHLineOnly;
            m_txtLimit.Text = m_Search.HeadLineLimit.ToString();

            // Headline Meta Data Presentation in Story Headers
            METADATA_TYPE_ME mtype = m_Search.MetaDataType;

            // If MetaDataType matches none of the four values, no radio button changes, and the
            // one already checked (None by default in the designer) stays checked.
            if (mtype == METADATA_TYPE_ME.METADATA_TYPE_NONE)
                m_rdMetaDataNone.Checked = true;
            else if (mtype == METADATA_TYPE_ME.METADATA_TYPE_TICKERS_ONLY)
                m_rdMetaDataTickerOnly.Checked = true;
            else if (mtype == METADATA_TYPE_ME.METADATA_TYPE_CODES_ONLY)
                m_rdMetaDataCodesOnly.Checked = true;
            else if (mtype == METADATA_TYPE_ME.METADATA_TYPE_TICKERS_CODES)
                m_rdMetaDataTickerCodes.Checked = true;

            // Time Scope
            CDateTimeME dFrom = new CDateTimeME(true);
            // Only GetRange fills dTo. dFrom is reused as the output of every time check.
            CDateTimeME dTo = new CDateTimeME(true);

            // Checked in the order Since, Before, Range, and the first call that returns true
            // picks the radio button. If none returns true, All History is chosen.
            if (m_Search.GetAfter(dFrom))
            {
                m_rdSince.Checked = true;
                // Only year through minute are copied, so seconds are always 0 in the picker.
                m_dtSince.Value = new DateTime((int)dFrom.Year, (int)dFrom.Month, (int)dFrom.Day, (int)dFrom.Hour, (int)dFrom.Minute, 0);
            }
            else if (m_Search.GetBefore(dFrom))
            {
                m_rdBefore.Checked = true;
                m_dtBefore.Value = new DateTime((int)dFrom.Year, (int)dFrom.Month, (int)dFrom.Day, (int)dFrom.Hour, (int)dFrom.Minute, 0);
            }
            else if (m_Search.GetRange(dFrom, dTo))
            {
                m_rdRange.Checked = true;
                m_dtFrom.Value = new DateTime((int)dFrom.Year, (int)dFrom.Month, (int)dFrom.Day, (int)dFrom.Hour, (int)dFrom.Minute, 0);
                m_dtTo.Value = new DateTime((int)dTo.Year, (int)dTo.Month, (int)dTo.Day, (int)dTo.Hour, (int)dTo.Minute, 0);
            }
            else		// all history
                m_rdAllHistory.Checked = true;
        }

        // ---------------------------------------------------
        // User controls --> DorraNoNews object
        private void SaveData()
        {
            // The filter is trimmed, so leading or trailing spaces never reach the search object.
            m_Search.FilterString = m_txtFilterString.Text.Trim();
            m_Search.SuppressHLineOnly = m_chkSuppressHLOnlyStories.Checked;
            // UInt16.Parse throws on empty or non-numeric text and on values outside 0..65535. The
            // exception leaves m_btnSearch_Click before GetSearchPage runs, with the buttons still
            // enabled. The designer default is "64".
            m_Search.HeadLineLimit = UInt16.Parse(m_txtLimit.Text.Trim());

            // Headline Meta Data Presentation in Story Headers
            if (m_rdMetaDataNone.Checked)
                m_Search.MetaDataType = METADATA_TYPE_ME.METADATA_TYPE_NONE;
            else if (m_rdMetaDataTickerOnly.Checked)
                m_Search.MetaDataType = METADATA_TYPE_ME.METADATA_TYPE_TICKERS_ONLY;
            else if (m_rdMetaDataCodesOnly.Checked)
                m_Search.MetaDataType = METADATA_TYPE_ME.METADATA_TYPE_CODES_ONLY;
            else if (m_rdMetaDataTickerCodes.Checked)
                m_Search.MetaDataType = METADATA_TYPE_ME.METADATA_TYPE_TICKERS_CODES;

            // The four time radio buttons share groupBox2, so exactly one is checked, and the
            // final else handles Range.
            if (m_rdAllHistory.Checked)
            {
                // All history
                m_Search.ResetToAllHistory();
            }
            else if (m_rdSince.Checked)
            {
                // Since
                DateTime t = m_dtSince.Value;
                // Seconds are dropped: a picker value of 14:35:50 is sent as 14:35.
                CDateTimeME dt = new CDateTimeME((uint)t.Year, (uint)t.Month, (uint)t.Day, (uint)t.Hour, (uint)t.Minute);
                m_Search.After(dt);
            }
            else if (m_rdBefore.Checked)
            {
                // Before
                DateTime t = m_dtBefore.Value;
                CDateTimeME dt = new CDateTimeME((uint)t.Year, (uint)t.Month, (uint)t.Day, (uint)t.Hour, (uint)t.Minute);
                m_Search.Before(dt);
            }
            else
            {
                // Range
                DateTime dtFrom = m_dtFrom.Value;
                DateTime dtTo = m_dtTo.Value;

                CDateTimeME dFrom = new CDateTimeME((uint)dtFrom.Year, (uint)dtFrom.Month, (uint)dtFrom.Day, (uint)dtFrom.Hour, (uint)dtFrom.Minute);
                CDateTimeME dTo = new CDateTimeME((uint)dtTo.Year, (uint)dtTo.Month, (uint)dtTo.Day, (uint)dtTo.Hour, (uint)dtTo.Minute);

                // A From later than To is swapped. From 18:00 with To 09:00 becomes Range(09:00,
                // 18:00). Equal times are not swapped.
                if (dtFrom.CompareTo(dtTo) > 0)
                {	// Make sure from is earlier than to. flip them if out of order
                    // The swapped pair is rebuilt from the DateTime values, so dFrom and dTo end
                    // up holding each other's original time.
                    dTo = new CDateTimeME((uint)dtFrom.Year, (uint)dtFrom.Month, (uint)dtFrom.Day, (uint)dtFrom.Hour, (uint)dtFrom.Minute);
                    dFrom = new CDateTimeME((uint)dtTo.Year, (uint)dtTo.Month, (uint)dtTo.Day, (uint)dtTo.Hour, (uint)dtTo.Minute);
                }

                m_Search.Range(dFrom, dTo);
            }
        }

        // ---------------------------------------------------
        // ---------------------------------------------------
        // Event Handlers
        // ---------------------------------------------------

        // ---------------------------------------------------
        private void m_btnClose_Click(object sender, EventArgs e)
        {
            // With no subscribers, clicking Close does nothing. Subscribers receive null
            // EventArgs, not EventArgs.Empty.
            if (TabPageClose != null)
            {
                TabPageClose(this, null);	// call event handler
            }
        }


        // ---------------------------------------------------
        private void m_rdSince_CheckedChanged(object sender, EventArgs e)
        {
            // Each picker is enabled only while its radio button is checked. The designer starts
            // all pickers disabled, with All History checked.
            m_dtSince.Enabled = m_rdSince.Checked;
        }

        // ---------------------------------------------------
        private void m_rdBefore_CheckedChanged(object sender, EventArgs e)
        {
            m_dtBefore.Enabled = m_rdBefore.Checked;
        }

        // ---------------------------------------------------
        private void m_rdRange_CheckedChanged(object sender, EventArgs e)
        {
            // Both range pickers follow the single Range radio button.
            m_dtFrom.Enabled = m_dtTo.Enabled = m_rdRange.Checked;
        }

        // ---------------------------------------------------
        // ---------------------------------------------------
        // ---------------------------------------------------
        // Search
        // Request a search result in the form of a HeadlineList

        // NB: remember that the entire resultset is limited by
        // the HistoricSearchME's HeadLineLimit value. This value
        // determines how many headlines will be retrieved total.
        // NB: paging control is user by HistoricSearchME.
        private void m_btnSearch_Click(object sender, EventArgs e)
        {
            // Controls are saved before the request so it uses the current settings. Results come
            // back through BeginInvoke, and the posted call cannot run until this click handler
            // returns, so ClearHeadlines always runs before new headlines are added.
            SaveData();     // save controls to dorrano object
            m_Search.GetSearchPage();
            m_HLContext.ClearHeadlines();
            // Both buttons stay disabled until SearchHeadlinesHandler or SearchErrorHandler runs,
            // which keeps a second request from being issued while one is pending.
            m_btnSearch.Enabled = false;
            m_btnNextPage.Enabled = false;
        }

        /// <summary>
        /// Next Page continues the last search without calling SaveData, so control changes made
        /// since then are not applied until Search is pressed again.
        /// </summary>
        private void m_btnNextPage_Click(object sender, EventArgs e)
        {
            m_Search.GetNextPage();
            m_btnSearch.Enabled = false;
            m_btnNextPage.Enabled = false;
        }


        // ---------------------------------------------------
        // ---------------------------------------------------
        // -- Wires Filter

        private void m_btnSelectWires_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog offers only the wires listed in EntitledWires.
            WiresSelectionWnd wnd = new WiresSelectionWnd(m_DorraNoNews.EntitledWires);

            // Set initial state of include/exclude
            if (m_Search.Include())
                wnd.IncludedWireCodes = m_Search.Wires();
            else
                wnd.ExcludedWireCodes = m_Search.Wires();

            // Changes are applied only when the dialog returns OK. Cancel leaves the search's wire
            // filter as it was.
            if (wnd.ShowDialog() == DialogResult.OK)
            {
                if (wnd.AllWiresIncluded)
                {	// Include all ("" for exclude list)
                    // "All wires" is expressed as an empty exclude list.
                    m_Search.ExcludeWires("");
                }
                else
                {	// Set smallest of include/exclude list
                    string include = wnd.IncludedWireCodes;
                    string exclude = wnd.ExcludedWireCodes;

                    // The shorter list is sent. An include string of 40 characters against an
                    // exclude string of 12 sends the exclude list. On equal lengths the include
                    // list is used.
                    if (include.Length > exclude.Length)
                        m_Search.ExcludeWires(exclude);
                    else
                        m_Search.IncludeWires(include);
                }
            }
        }

        /// <summary>
        /// components is never assigned in InitializeComponent, so only base.Dispose does work
        /// here. Disposing does not call Shutdown, so the parent must call Shutdown separately.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.m_txtFilterString = new System.Windows.Forms.TextBox();
            this.m_btnSelectWires = new System.Windows.Forms.LinkLabel();
            this.m_btnSearch = new System.Windows.Forms.Button();
            this.m_btnNextPage = new System.Windows.Forms.Button();
            this.m_btnClose = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_rdMetaDataTickerCodes = new System.Windows.Forms.RadioButton();
            this.m_rdMetaDataCodesOnly = new System.Windows.Forms.RadioButton();
            this.m_rdMetaDataTickerOnly = new System.Windows.Forms.RadioButton();
            this.m_rdMetaDataNone = new System.Windows.Forms.RadioButton();
            this.m_HLContext = new SimpleTabs.HeadlineContext();
            this.label2 = new System.Windows.Forms.Label();
            this.m_txtLimit = new System.Windows.Forms.TextBox();
            this.m_chkSuppressHLOnlyStories = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_dtTo = new System.Windows.Forms.DateTimePicker();
            this.m_dtFrom = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_dtBefore = new System.Windows.Forms.DateTimePicker();
            this.m_dtSince = new System.Windows.Forms.DateTimePicker();
            this.m_rdRange = new System.Windows.Forms.RadioButton();
            this.m_rdBefore = new System.Windows.Forms.RadioButton();
            this.m_rdSince = new System.Windows.Forms.RadioButton();
            this.m_rdAllHistory = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Filter:";
            // 
            // m_txtFilterString
            // 
            this.m_txtFilterString.Location = new System.Drawing.Point(42, 9);
            this.m_txtFilterString.Name = "m_txtFilterString";
            this.m_txtFilterString.Size = new System.Drawing.Size(604, 20);
            this.m_txtFilterString.TabIndex = 2;
            // 
            // m_btnSelectWires
            // 
            this.m_btnSelectWires.AutoSize = true;
            this.m_btnSelectWires.Location = new System.Drawing.Point(348, 87);
            this.m_btnSelectWires.Name = "m_btnSelectWires";
            this.m_btnSelectWires.Size = new System.Drawing.Size(67, 13);
            this.m_btnSelectWires.TabIndex = 3;
            this.m_btnSelectWires.TabStop = true;
            this.m_btnSelectWires.Text = "Select Wires";
            this.m_btnSelectWires.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_btnSelectWires_LinkClicked);
            // 
            // m_btnSearch
            // 
            this.m_btnSearch.AutoSize = true;
            this.m_btnSearch.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_btnSearch.Location = new System.Drawing.Point(667, 7);
            this.m_btnSearch.Name = "m_btnSearch";
            this.m_btnSearch.Size = new System.Drawing.Size(51, 23);
            this.m_btnSearch.TabIndex = 4;
            this.m_btnSearch.Text = "Search";
            this.m_btnSearch.UseVisualStyleBackColor = true;
            this.m_btnSearch.Click += new System.EventHandler(this.m_btnSearch_Click);
            // 
            // m_btnNextPage
            // 
            this.m_btnNextPage.AutoSize = true;
            this.m_btnNextPage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_btnNextPage.Enabled = false;
            this.m_btnNextPage.Location = new System.Drawing.Point(743, 7);
            this.m_btnNextPage.Name = "m_btnNextPage";
            this.m_btnNextPage.Size = new System.Drawing.Size(67, 23);
            this.m_btnNextPage.TabIndex = 5;
            this.m_btnNextPage.Text = "Next Page";
            this.m_btnNextPage.UseVisualStyleBackColor = true;
            this.m_btnNextPage.Click += new System.EventHandler(this.m_btnNextPage_Click);
            // 
            // m_btnClose
            // 
            this.m_btnClose.AutoSize = true;
            this.m_btnClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_btnClose.Location = new System.Drawing.Point(862, 7);
            this.m_btnClose.Name = "m_btnClose";
            this.m_btnClose.Size = new System.Drawing.Size(43, 23);
            this.m_btnClose.TabIndex = 6;
            this.m_btnClose.Text = "Close";
            this.m_btnClose.UseVisualStyleBackColor = true;
            this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_rdMetaDataTickerCodes);
            this.groupBox1.Controls.Add(this.m_rdMetaDataCodesOnly);
            this.groupBox1.Controls.Add(this.m_rdMetaDataTickerOnly);
            this.groupBox1.Controls.Add(this.m_rdMetaDataNone);
            this.groupBox1.Location = new System.Drawing.Point(464, 74);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(441, 41);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "MetaData:";
            // 
            // m_rdMetaDataTickerCodes
            // 
            this.m_rdMetaDataTickerCodes.AutoSize = true;
            this.m_rdMetaDataTickerCodes.Location = new System.Drawing.Point(315, 18);
            this.m_rdMetaDataTickerCodes.Name = "m_rdMetaDataTickerCodes";
            this.m_rdMetaDataTickerCodes.Size = new System.Drawing.Size(114, 17);
            this.m_rdMetaDataTickerCodes.TabIndex = 3;
            this.m_rdMetaDataTickerCodes.Text = "Tickers and Codes";
            this.m_rdMetaDataTickerCodes.UseVisualStyleBackColor = true;
            // 
            // m_rdMetaDataCodesOnly
            // 
            this.m_rdMetaDataCodesOnly.AutoSize = true;
            this.m_rdMetaDataCodesOnly.Location = new System.Drawing.Point(210, 18);
            this.m_rdMetaDataCodesOnly.Name = "m_rdMetaDataCodesOnly";
            this.m_rdMetaDataCodesOnly.Size = new System.Drawing.Size(79, 17);
            this.m_rdMetaDataCodesOnly.TabIndex = 2;
            this.m_rdMetaDataCodesOnly.Text = "Codes Only";
            this.m_rdMetaDataCodesOnly.UseVisualStyleBackColor = true;
            // 
            // m_rdMetaDataTickerOnly
            // 
            this.m_rdMetaDataTickerOnly.AutoSize = true;
            this.m_rdMetaDataTickerOnly.Location = new System.Drawing.Point(103, 18);
            this.m_rdMetaDataTickerOnly.Name = "m_rdMetaDataTickerOnly";
            this.m_rdMetaDataTickerOnly.Size = new System.Drawing.Size(84, 17);
            this.m_rdMetaDataTickerOnly.TabIndex = 1;
            this.m_rdMetaDataTickerOnly.Text = "Tickers Only";
            this.m_rdMetaDataTickerOnly.UseVisualStyleBackColor = true;
            // 
            // m_rdMetaDataNone
            // 
            this.m_rdMetaDataNone.AutoSize = true;
            this.m_rdMetaDataNone.Checked = true;
            this.m_rdMetaDataNone.Location = new System.Drawing.Point(26, 18);
            this.m_rdMetaDataNone.Name = "m_rdMetaDataNone";
            this.m_rdMetaDataNone.Size = new System.Drawing.Size(51, 17);
            this.m_rdMetaDataNone.TabIndex = 0;
            this.m_rdMetaDataNone.TabStop = true;
            this.m_rdMetaDataNone.Text = "None";
            this.m_rdMetaDataNone.UseVisualStyleBackColor = true;
            // 
            // m_HLContext
            // 
            this.m_HLContext.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_HLContext.BackColor = System.Drawing.SystemColors.Control;
            this.m_HLContext.Location = new System.Drawing.Point(3, 120);
            this.m_HLContext.Name = "m_HLContext";
            this.m_HLContext.Size = new System.Drawing.Size(920, 582);
            this.m_HLContext.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Headline Limit:";
            // 
            // m_txtLimit
            // 
            this.m_txtLimit.Location = new System.Drawing.Point(86, 84);
            this.m_txtLimit.Name = "m_txtLimit";
            this.m_txtLimit.Size = new System.Drawing.Size(52, 20);
            this.m_txtLimit.TabIndex = 12;
            this.m_txtLimit.Text = "64";
            // 
            // m_chkSuppressHLOnlyStories
            // 
            this.m_chkSuppressHLOnlyStories.AutoSize = true;
            this.m_chkSuppressHLOnlyStories.Location = new System.Drawing.Point(148, 86);
            this.m_chkSuppressHLOnlyStories.Name = "m_chkSuppressHLOnlyStories";
            this.m_chkSuppressHLOnlyStories.Size = new System.Drawing.Size(174, 17);
            this.m_chkSuppressHLOnlyStories.TabIndex = 13;
            this.m_chkSuppressHLOnlyStories.Text = "Suppress Headline Only Stories";
            this.m_chkSuppressHLOnlyStories.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_dtTo);
            this.groupBox2.Controls.Add(this.m_dtFrom);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.m_dtBefore);
            this.groupBox2.Controls.Add(this.m_dtSince);
            this.groupBox2.Controls.Add(this.m_rdRange);
            this.groupBox2.Controls.Add(this.m_rdBefore);
            this.groupBox2.Controls.Add(this.m_rdSince);
            this.groupBox2.Controls.Add(this.m_rdAllHistory);
            this.groupBox2.Location = new System.Drawing.Point(7, 32);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(898, 41);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Time Periods:";
            // 
            // m_dtTo
            // 
            this.m_dtTo.CustomFormat = "\"yyyy-MM-dd HH:mm\"";
            this.m_dtTo.Enabled = false;
            this.m_dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_dtTo.Location = new System.Drawing.Point(762, 16);
            this.m_dtTo.Name = "m_dtTo";
            this.m_dtTo.Size = new System.Drawing.Size(130, 20);
            this.m_dtTo.TabIndex = 9;
            // 
            // m_dtFrom
            // 
            this.m_dtFrom.CustomFormat = "\"yyyy-MM-dd HH:mm\"";
            this.m_dtFrom.Enabled = false;
            this.m_dtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_dtFrom.Location = new System.Drawing.Point(596, 17);
            this.m_dtFrom.Name = "m_dtFrom";
            this.m_dtFrom.Size = new System.Drawing.Size(130, 20);
            this.m_dtFrom.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(733, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "To:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(557, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "From:";
            // 
            // m_dtBefore
            // 
            this.m_dtBefore.CustomFormat = "\"yyyy-MM-dd HH:mm\"";
            this.m_dtBefore.Enabled = false;
            this.m_dtBefore.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_dtBefore.Location = new System.Drawing.Point(362, 17);
            this.m_dtBefore.Name = "m_dtBefore";
            this.m_dtBefore.Size = new System.Drawing.Size(129, 20);
            this.m_dtBefore.TabIndex = 5;
            // 
            // m_dtSince
            // 
            this.m_dtSince.CustomFormat = "\"yyyy-MM-dd HH:mm\"";
            this.m_dtSince.Enabled = false;
            this.m_dtSince.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_dtSince.Location = new System.Drawing.Point(164, 16);
            this.m_dtSince.Name = "m_dtSince";
            this.m_dtSince.Size = new System.Drawing.Size(130, 20);
            this.m_dtSince.TabIndex = 4;
            // 
            // m_rdRange
            // 
            this.m_rdRange.AutoSize = true;
            this.m_rdRange.Location = new System.Drawing.Point(497, 19);
            this.m_rdRange.Name = "m_rdRange";
            this.m_rdRange.Size = new System.Drawing.Size(60, 17);
            this.m_rdRange.TabIndex = 3;
            this.m_rdRange.Text = "Range:";
            this.m_rdRange.UseVisualStyleBackColor = true;
            this.m_rdRange.CheckedChanged += new System.EventHandler(this.m_rdRange_CheckedChanged);
            // 
            // m_rdBefore
            // 
            this.m_rdBefore.AutoSize = true;
            this.m_rdBefore.Location = new System.Drawing.Point(300, 18);
            this.m_rdBefore.Name = "m_rdBefore";
            this.m_rdBefore.Size = new System.Drawing.Size(59, 17);
            this.m_rdBefore.TabIndex = 2;
            this.m_rdBefore.Text = "Before:";
            this.m_rdBefore.UseVisualStyleBackColor = true;
            this.m_rdBefore.CheckedChanged += new System.EventHandler(this.m_rdBefore_CheckedChanged);
            // 
            // m_rdSince
            // 
            this.m_rdSince.AutoSize = true;
            this.m_rdSince.Location = new System.Drawing.Point(103, 18);
            this.m_rdSince.Name = "m_rdSince";
            this.m_rdSince.Size = new System.Drawing.Size(55, 17);
            this.m_rdSince.TabIndex = 1;
            this.m_rdSince.Text = "Since:";
            this.m_rdSince.UseVisualStyleBackColor = true;
            this.m_rdSince.CheckedChanged += new System.EventHandler(this.m_rdSince_CheckedChanged);
            // 
            // m_rdAllHistory
            // 
            this.m_rdAllHistory.AutoSize = true;
            this.m_rdAllHistory.Checked = true;
            this.m_rdAllHistory.Location = new System.Drawing.Point(26, 18);
            this.m_rdAllHistory.Name = "m_rdAllHistory";
            this.m_rdAllHistory.Size = new System.Drawing.Size(71, 17);
            this.m_rdAllHistory.TabIndex = 0;
            this.m_rdAllHistory.TabStop = true;
            this.m_rdAllHistory.Text = "All History";
            this.m_rdAllHistory.UseVisualStyleBackColor = true;
            // 
            // SearchPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.m_chkSuppressHLOnlyStories);
            this.Controls.Add(this.m_txtLimit);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_HLContext);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_btnClose);
            this.Controls.Add(this.m_btnNextPage);
            this.Controls.Add(this.m_btnSearch);
            this.Controls.Add(this.m_btnSelectWires);
            this.Controls.Add(this.m_txtFilterString);
            this.Controls.Add(this.label1);
            this.Name = "SearchPage";
            this.Size = new System.Drawing.Size(926, 705);
            this.Load += new System.EventHandler(this.SearchPage_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Designer container for non-visual components. It stays null because none are added.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_txtFilterString;
        private System.Windows.Forms.LinkLabel m_btnSelectWires;
        private System.Windows.Forms.Button m_btnSearch;
        /// <summary>
        /// Starts disabled in the designer and is enabled only by the search handlers once a search
        /// reports another page.
        /// </summary>
        private System.Windows.Forms.Button m_btnNextPage;
        private System.Windows.Forms.Button m_btnClose;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton m_rdMetaDataTickerCodes;
        private System.Windows.Forms.RadioButton m_rdMetaDataCodesOnly;
        private System.Windows.Forms.RadioButton m_rdMetaDataTickerOnly;
        private System.Windows.Forms.RadioButton m_rdMetaDataNone;
        /// <summary>
        /// Headline list and story view. It raises ReadStoryEvent and receives story text through
        /// its StoryText property.
        /// </summary>
        private HeadlineContext m_HLContext;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Text parsed as UInt16 for HeadLineLimit in SaveData.
        /// </summary>
        private System.Windows.Forms.TextBox m_txtLimit;
        private System.Windows.Forms.CheckBox m_chkSuppressHLOnlyStories;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton m_rdRange;
        private System.Windows.Forms.RadioButton m_rdBefore;
        private System.Windows.Forms.RadioButton m_rdSince;
        /// <summary>
        /// Checked by default in the designer, so a fresh page searches all history until LoadData
        /// or the user changes it.
        /// </summary>
        private System.Windows.Forms.RadioButton m_rdAllHistory;
        private System.Windows.Forms.DateTimePicker m_dtTo;
        private System.Windows.Forms.DateTimePicker m_dtFrom;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker m_dtBefore;
        private System.Windows.Forms.DateTimePicker m_dtSince;
    }
}
