/*
 * Shows historical news search results in a Windows Forms list, and holds four EventArgs types
 * that carry an error flag beside reply data. The form joins a search object as an observer
 * through StartObserving. Searches from the Go button, the Enter key or AdvancedReturn clear the
 * list, set the search's filter and request a page, then raise a pending counter and show a busy
 * image. When the search reports, HeadLineUpdate wraps its state in a HeadLineResponseMessage and
 * passes it with BeginInvoke to HeadLineUpdateProcessor on the form's thread, which lowers the
 * counter, reports errors and inserts rows. Each row keeps its headline in Tag for the synopsis
 * box and for opening the story, and StringParser splits each headline's symbol string into
 * exchange and ticker columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using obveRa;

namespace LormeLor
{
    /// <summary>
    /// Both values are fixed in the constructor, and the lowercase read-only properties are the
    /// only way to read them.
    /// </summary>
    public class NewsStoryReponseMessage : EventArgs
    {
        bool IsError;
        string Content;
        public NewsStoryReponseMessage( bool error, string data )
        {
            IsError = error;
            Content = data;
        }
        public bool isError { get { return IsError; } }
        public string content { get { return Content; } }
    }

    /// <summary>
    /// The list reference is stored as passed, so changes the caller later makes to that list show
    /// through Headlines, which returns this profile list.
    /// </summary>
    public class ProfileListRefreshMessage : EventArgs
    {
        bool IsError;
        string message;
        List<CProfileInfoME> profile_info_list;

        public ProfileListRefreshMessage( bool error, string msg, List<CProfileInfoME> list )
        {
            IsError = error;
            message = msg;
            profile_info_list = list;
        }
        public bool isError { get { return IsError; } }
        public string ErrorMessage { get { return message; } }
        public List<CProfileInfoME> Headlines { get { return profile_info_list; } }

    }

    
    /// <summary>
    /// In this form it is built only in HeadLineUpdate and read only in HeadLineUpdateProcessor.
    /// </summary>
    public class HeadLineResponseMessage : EventArgs
    {
        bool IsError;
        string message;
        bool ToTheTop;
        List<CHeadLineME> HeadLineList;
        /// <summary>
        /// When toTheTop is true, each headline is inserted at row 0. When it is false, each is
        /// appended.
        /// </summary>
        public HeadLineResponseMessage(bool error, string msg, List<CHeadLineME> hllist, bool toTheTop)
        {
            IsError = error;
            message = msg;
            HeadLineList = hllist;
            ToTheTop = toTheTop;
        }
        public bool isError { get { return IsError; } }
        public string ErrorMessage { get { return message; } }
        public List<CHeadLineME> Headlines { get { return HeadLineList; } }
        public bool isToTheTop { get { return ToTheTop; } }
    }

    /// <summary>
    /// Holds one batch of company records with an end flag beside the error flag, all set only in
    /// the constructor.
    /// </summary>
    public class TickerSymbolLookupResponseMessage : EventArgs
    {
        bool isEnd;
        bool IsError;
        string message;
        List<CTickerSymbolLookupME.CCompanyRecordME> tickerSymbols;

        public TickerSymbolLookupResponseMessage(bool end, bool error, string msg, List<CTickerSymbolLookupME.CCompanyRecordME> tickerList )
        {
            isEnd           = end;
            IsError         = error;          
            message         = msg;
            tickerSymbols   = tickerList;
        }
        public bool IsEnd { get { return isEnd; } }
        public bool isError { get { return IsError; } }
        public string ErrorMessage { get { return message; } }
        public List<CTickerSymbolLookupME.CCompanyRecordME> TickerSymbols { get { return tickerSymbols; } }

    }

    public class SearchHeadLinesForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Null until StartObserving and again after StopObserving. DoSearch and nextPageBtn_Click
        /// cast and use it with no null check, so they throw NullReferenceException while it is
        /// null.
        /// </summary>
        private CObservableME m_ObservableME;
        /// <summary>
        /// Lets BeginInvoke call HeadLineUpdateProcessor with the single response argument.
        /// </summary>
        public delegate void UpdateResponseDelegate(HeadLineResponseMessage response);
        INewsStoryReader m_NewsStoryReader;
        /// <summary>
        /// False by default. Nothing in this class clears it once reallyClose has set it.
        /// </summary>
        bool     m_bCloseFlag;
        /// <summary>
        /// Starts at 0. Each accepted request raises it by one and each processed reply lowers it
        /// by one.
        /// </summary>
        int      nSyncCount;
        /// <summary>
        /// The Advanced button shows this form and the Close button closes it.
        /// </summary>
        SearchForm OwnerSearchFrm;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView HeadLineList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox SynopsisText;
        private System.Windows.Forms.ColumnHeader DateTimeColumn;
        private System.Windows.Forms.ColumnHeader ExchangeColumn;
        private System.Windows.Forms.ColumnHeader TickerColumn;
        private System.Windows.Forms.ColumnHeader WireCodeColumn;
        private System.Windows.Forms.ColumnHeader HeadLineTextColumn;
        private System.Windows.Forms.Button nextPageBtn;
        private System.Windows.Forms.PictureBox activityIndicator;
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.Button goSearchBtn;
        private System.Windows.Forms.Button advancedOptionBtn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox filterTermsTextBox;
        private System.Windows.Forms.ToolTip howToUseToolTip;
        private System.Windows.Forms.CheckBox stayOnTopCheck;
        private System.Windows.Forms.ColumnHeader Relevance;

        public SearchHeadLinesForm( INewsStoryReader reader, SearchForm searchfrm )
        {
            m_NewsStoryReader = reader;
            OwnerSearchFrm    = searchfrm;
            InitializeComponent();
            // This forces the window handle to exist so BeginInvoke in HeadLineUpdate works before
            // the form is first shown.
            this.CreateHandle();
        }

        private void HeadLines_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the form, which keeps its list, unless reallyClose was called
            // first.
            if (!m_bCloseFlag)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        public void reallyClose() { m_bCloseFlag = true; }

        public void StartObserving( CObservableME observable )
        {
            m_ObservableME = observable;
            m_ObservableME.AddObserver( new ObserverUpdateEventHandler( HeadLineUpdate ));

            // The observable must be a CHistoricSearchME, or the next line throws
            // NullReferenceException.
            CHistoricSearchME search = observable as CHistoricSearchME;
            // Fills the box with the filter the search already holds, so the terms shown match the
            // search.
            filterTermsTextBox.Text = search.FilterString;
        }

        public void StopObserving()
        {
            // Calling this again after StopObserving does nothing.
            if (null != m_ObservableME)
            {
                // A new delegate for the same method and target compares equal to the one added in
                // StartObserving under delegate equality.
                m_ObservableME.RemoveObserver(new ObserverUpdateEventHandler(HeadLineUpdate));
            }
            m_ObservableME = null;
        }

        public void HeadLineUpdate( CObservableME observable )
        {
            HeadLineResponseMessage response;
            // The search state is read on the caller's thread. The list is changed only in
            // HeadLineUpdateProcessor, on the form's thread.
            CHistoricSearchME search = observable as CHistoricSearchME;
            if (null != search)
            {
                // ToTheTop is always true here, and each headline goes to row 0, so a batch A, B,
                // C shows as C, B, A.
                response = new HeadLineResponseMessage(search.IsError(), search.ErrorMessage(), search.GetHeadLines(), true);
            }
            else
            {
                // Even for an unknown observable the reply goes through HeadLineUpdateProcessor,
                // so it still lowers the pending counter.
                response = new HeadLineResponseMessage(true, "HeadLineUpdate() is called with unreconigzed CObservableME object", new List<CHeadLineME>(), true );
            }

            SearchHeadLinesForm.UpdateResponseDelegate updateRspD = new UpdateResponseDelegate( HeadLineUpdateProcessor );
            // BeginInvoke returns at once and queues the call on the form's message loop, so the
            // observable's thread does not wait while rows are inserted.
            this.BeginInvoke( updateRspD, response );
        }

        private void HeadLineUpdateProcessor( HeadLineResponseMessage response )
        {
            // nSyncCount counts requests still waiting for a reply. With two searches pending, the
            // first reply leaves it at 1 and keeps the busy image. The second brings it to 0 and
            // restores the logo. The decrement comes before the error check so a failed reply also
            // counts.
            nSyncCount--;
            if (0 == nSyncCount)
            {
                activityIndicator.Image = LormeLor.Properties.Resources.logoImage;
            }

            // On error the form is neither shown nor changed. The list keeps what flushPage left,
            // which is empty after a search or next-page request.
            if (response.isError)
            {
                MessageBox.Show(response.ErrorMessage);
                return;
            }
            // Any successful reply shows the form again, even if it was hidden.
            this.Show();
            // The headline text column's header counts only this batch.
            HeadLineTextColumn.Text = response.Headlines.Count.ToString() + " headline(s)";
            try
            {
                // If a headline throws partway through, the rows already inserted stay in the
                // list.
                ProcessHeadLines(response.Headlines, response.isToTheTop);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void ProcessHeadLines(List<CHeadLineME> Headlines, bool ToTheTop)
        {
            // An empty batch inserts no rows, and the header then reads "0 headline(s)".
            foreach (CHeadLineME headline in Headlines)
            {
                InsertNewHeadLines(headline, ToTheTop);
            }
        }

        public void InsertNewHeadLines(CHeadLineME headline, bool ToTheTop)
        {
            CDateTimeME date = headline.DisplayDateTime();
            // Month and day come from the headline, and hour and minute from its display
            // date-time. If they return "3", "7" and "09:05", the first column reads "3-7 09:05".
            string displayTime = headline.Month() + "-" + headline.Day() + " " + date.HourColonMinute();

            ListViewItem list_item;
            if (ToTheTop)
            {
                // Insert creates the item, places it at the top and returns it, so the subitems
                // below go onto this new row.
                list_item = HeadLineList.Items.Insert(0, displayTime);
            }
            else
            {
                list_item = HeadLineList.Items.Add(displayTime);
            }

            // This always adds exactly two subitems, so Rel, Wire and text stay under their
            // headers.
            InsertExchangeTicker( list_item, headline.TickerSymbols() );

            list_item.SubItems.Add( headline.Relevance().ToString() );
            list_item.SubItems.Add( headline.DisplayWireID() );
            list_item.SubItems.Add( headline.HeadLineText() );
            // Holds the headline itself. Selection reads it back for the synopsis, and
            // double-click reads it back for the story lookup.
            list_item.Tag = headline;
        }

        /// <summary>
        /// Only the first ';' entry is used. "A:B;C:D" gives exchange "A" and ticker "B". "X" gives
        /// exchange "X" and an empty ticker, because ElementAt(1) throws after exchange is set. An
        /// entry with nothing before the first ';' leaves both empty.
        /// </summary>
        private void InsertExchangeTicker( ListViewItem list_item, string symbol )
        {
            // This constructor runs outside the try, so a null symbol throws
            // NullReferenceException from Data.IndexOf. That reaches the catch in
            // HeadLineUpdateProcessor, and the row stays with only its time text.
            StringParser symbolParser = new StringParser(symbol, ";");
            string exchange = "";
            string ticker = "";
            if (!symbolParser.isEmpty)
            {
                try
                {
                    // Only the part before the first ';' is split again on ':'. For "A:B;C:D" that
                    // part is "A:B".
                    StringParser exchTicker = new StringParser( symbolParser.ElementAt(0), ":");
                    exchange = exchTicker.ElementAt(0);
                    ticker = exchTicker.ElementAt(1); 
                }
                catch
                {

                }
            }

            list_item.SubItems.Add(exchange);
            list_item.SubItems.Add(ticker);
        }

        private void HeadLineList_ItemSelectionChanged( object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                // Tag is always a CHeadLineME, as set in InsertNewHeadLines.
                CHeadLineME headline = e.Item.Tag as CHeadLineME;
                SynopsisText.Text = headline.Synopsis();
            }
        }
        private void nextPageBtn_Click(object sender, EventArgs e)
        {
            // The page is cleared before the request, so a failed request leaves the list empty.
            flushPage();
            CHistoricSearchME search = m_ObservableME as CHistoricSearchME;
            if (!search.GetNextPage())
            {
                // The message names the search by its ToString result, followed by a fixed failure
                // text.
                MessageBox.Show(search.ToString() + " failed to get next page", "Error" );
                return;
            }
            activityIndicator.Image = LormeLor.Properties.Resources.ntActivity;
            // The counter rises only after the request succeeds, which pairs it with the decrement
            // in HeadLineUpdateProcessor.
            nSyncCount++;
        }

        public void flushPage()
        {
            HeadLineList.Items.Clear();
            // Clearing the synopsis too stops it from showing text for a row that is no longer in
            // the list.
            SynopsisText.Text = "";
        }

        private bool DoSearch(string searchFilterTerms)
        {
            // The list is emptied before the request, so replies to this request fill an empty
            // list. A reply still pending from an earlier request would also land here.
            flushPage();
            CHistoricSearchME search = m_ObservableME as CHistoricSearchME;
            // The terms are stored on the search before GetSearchPage is called. StartObserving
            // reads this same property back into the text box.
            search.FilterString = searchFilterTerms;
            return search.GetSearchPage();
        }

        public void AdvancedReturn( string searchFilterTerms )
        {
            // The box is updated even if the search then fails, so it shows the terms last sent.
            filterTermsTextBox.Text = searchFilterTerms;
            if (!DoSearch(searchFilterTerms ))
            {
                MessageBox.Show("Historical Search GetSearchPage() failed");
                return;
            }
            activityIndicator.Image = LormeLor.Properties.Resources.ntActivity;
            nSyncCount++;
        }

        private void filterTermsTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // An empty box makes Enter do nothing. This path sends the text untrimmed.
            if (e.KeyCode == Keys.Return && filterTermsTextBox.Text.Length != 0)
            {
                if (!DoSearch(filterTermsTextBox.Text))
                {
                    MessageBox.Show("Historical Search GetSearchPage() failed");
                    return;
                }
                activityIndicator.Image = LormeLor.Properties.Resources.ntActivity;
                nSyncCount++;
            }
        } 

        private void goSearchBtn_Click(object sender, EventArgs e)
        {
            // Text made only of whitespace counts as empty.
            if (filterTermsTextBox.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please enter something to search.");
                return;
            }
            // Round-tripping through UTF-8 leaves valid text unchanged and replaces unpaired
            // surrogates with U+FFFD.
            Byte[] byteText = UTF8Encoding.UTF8.GetBytes(filterTermsTextBox.Text.Trim());
            string searchText = Encoding.UTF8.GetString(byteText);
            if (!DoSearch(searchText))
            {
                MessageBox.Show("Historical Search GetSearchPage() failed");
                return;
            }
            activityIndicator.Image = LormeLor.Properties.Resources.ntActivity;
            nSyncCount++;           
        }

        private void advancedOptionBtn_Click(object sender, EventArgs e)
        {
            // Only shows the owner form. This form stays as it is.
            OwnerSearchFrm.Show();
        }

        private void SearchHeadLinesForm_Activated(object sender, EventArgs e)
        {
            // Runs on each activation, so typing goes straight to the search box.
            filterTermsTextBox.Focus();
        }

        private void closeBtn_Click(object sender, EventArgs e)
        {
            // This closes the owner search form, not this one.
            OwnerSearchFrm.Close();
        }

        private void stayOnTopCheck_CheckedChanged(object sender, EventArgs e)
        {
            // TopMost follows the check box both ways.
            TopMost = stayOnTopCheck.Checked;
        }

        private void HeadLineList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = HeadLineList.GetItemAt(e.X, e.Y);
            // GetItemAt returns null when the double-click lands below the last row.
            if (null != item)
            {
                // The story is read with its resource ID, its primary ticker and its headline
                // text, all taken from the stored headline.
                CHeadLineME story = item.Tag as CHeadLineME;
                string ticker = story.PrimaryTickerSymbol();
                m_NewsStoryReader.Read(story.ResourceID(), ticker, story.HeadLineText());
            }
        }

        /// <summary>
        /// The designer container owns the tooltip, so disposing it releases that tooltip. The base
        /// Form then disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The six columns are added in the order InsertNewHeadLines fills a
        /// row: time, exchange, ticker, relevance, wire, text. Layout is suspended until all are
        /// placed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchHeadLinesForm));
            this.HeadLineList = new System.Windows.Forms.ListView();
            this.DateTimeColumn = new System.Windows.Forms.ColumnHeader();
            this.ExchangeColumn = new System.Windows.Forms.ColumnHeader();
            this.TickerColumn = new System.Windows.Forms.ColumnHeader();
            this.Relevance = new System.Windows.Forms.ColumnHeader();
            this.WireCodeColumn = new System.Windows.Forms.ColumnHeader();
            this.HeadLineTextColumn = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.SynopsisText = new System.Windows.Forms.TextBox();
            this.nextPageBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.goSearchBtn = new System.Windows.Forms.Button();
            this.advancedOptionBtn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.filterTermsTextBox = new System.Windows.Forms.TextBox();
            this.howToUseToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.stayOnTopCheck = new System.Windows.Forms.CheckBox();
            this.activityIndicator = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.activityIndicator)).BeginInit();
            this.SuspendLayout();
            // 
            // HeadLineList
            // 
            this.HeadLineList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HeadLineList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.HeadLineList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.HeadLineList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.DateTimeColumn,
            this.ExchangeColumn,
            this.TickerColumn,
            this.Relevance,
            this.WireCodeColumn,
            this.HeadLineTextColumn});
            this.HeadLineList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HeadLineList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.HeadLineList.FullRowSelect = true;
            this.HeadLineList.GridLines = true;
            this.HeadLineList.HideSelection = false;
            this.HeadLineList.Location = new System.Drawing.Point(0, 41);
            this.HeadLineList.MultiSelect = false;
            this.HeadLineList.Name = "HeadLineList";
            this.HeadLineList.ShowGroups = false;
            this.HeadLineList.Size = new System.Drawing.Size(680, 273);
            this.HeadLineList.TabIndex = 0;
            this.HeadLineList.UseCompatibleStateImageBehavior = false;
            this.HeadLineList.View = System.Windows.Forms.View.Details;
            this.HeadLineList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.HeadLineList_MouseDoubleClick);
            this.HeadLineList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.HeadLineList_ItemSelectionChanged);
            // 
            // DateTimeColumn
            // 
            this.DateTimeColumn.Text = "Date/Time";
            this.DateTimeColumn.Width = 72;
            // 
            // ExchangeColumn
            // 
            this.ExchangeColumn.Text = "Exchange";
            this.ExchangeColumn.Width = 68;
            // 
            // TickerColumn
            // 
            this.TickerColumn.Text = "Ticker";
            // 
            // Relevance
            // 
            this.Relevance.Text = "Rel";
            this.Relevance.Width = 40;
            // 
            // WireCodeColumn
            // 
            this.WireCodeColumn.Text = "Wire";
            this.WireCodeColumn.Width = 38;
            // 
            // HeadLineTextColumn
            // 
            this.HeadLineTextColumn.Text = "HeadLineText";
            this.HeadLineTextColumn.Width = 400;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 318);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Synopsis:";
            // 
            // SynopsisText
            // 
            this.SynopsisText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SynopsisText.BackColor = System.Drawing.Color.LightBlue;
            this.SynopsisText.Location = new System.Drawing.Point(59, 320);
            this.SynopsisText.Multiline = true;
            this.SynopsisText.Name = "SynopsisText";
            this.SynopsisText.ReadOnly = true;
            this.SynopsisText.Size = new System.Drawing.Size(529, 73);
            this.SynopsisText.TabIndex = 2;
            // 
            // nextPageBtn
            // 
            this.nextPageBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nextPageBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.nextPageBtn.Location = new System.Drawing.Point(517, 5);
            this.nextPageBtn.Name = "nextPageBtn";
            this.nextPageBtn.Size = new System.Drawing.Size(92, 30);
            this.nextPageBtn.TabIndex = 4;
            this.nextPageBtn.Text = "Next Page";
            this.nextPageBtn.UseVisualStyleBackColor = false;
            this.nextPageBtn.Click += new System.EventHandler(this.nextPageBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeBtn.BackColor = System.Drawing.Color.Red;
            this.closeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.Location = new System.Drawing.Point(618, 9);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(50, 23);
            this.closeBtn.TabIndex = 7;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // goSearchBtn
            // 
            this.goSearchBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.goSearchBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.goSearchBtn.Location = new System.Drawing.Point(280, 9);
            this.goSearchBtn.Name = "goSearchBtn";
            this.goSearchBtn.Size = new System.Drawing.Size(31, 23);
            this.goSearchBtn.TabIndex = 8;
            this.goSearchBtn.Text = "Go";
            this.goSearchBtn.UseVisualStyleBackColor = false;
            this.goSearchBtn.Click += new System.EventHandler(this.goSearchBtn_Click);
            // 
            // advancedOptionBtn
            // 
            this.advancedOptionBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(216)))), ((int)(((byte)(245)))));
            this.advancedOptionBtn.Location = new System.Drawing.Point(327, 9);
            this.advancedOptionBtn.Name = "advancedOptionBtn";
            this.advancedOptionBtn.Size = new System.Drawing.Size(75, 23);
            this.advancedOptionBtn.TabIndex = 9;
            this.advancedOptionBtn.Text = "Advanced";
            this.howToUseToolTip.SetToolTip(this.advancedOptionBtn, "Perform historical search with advanced options.");
            this.advancedOptionBtn.UseVisualStyleBackColor = false;
            this.advancedOptionBtn.Click += new System.EventHandler(this.advancedOptionBtn_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(42, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Search:";
            // 
            // filterTermsTextBox
            // 
            this.filterTermsTextBox.Font = new System.Drawing.Font("Arial Unicode MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filterTermsTextBox.Location = new System.Drawing.Point(86, 11);
            this.filterTermsTextBox.Name = "filterTermsTextBox";
            this.filterTermsTextBox.Size = new System.Drawing.Size(188, 22);
            this.filterTermsTextBox.TabIndex = 11;
            this.filterTermsTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filterTermsTextBox_KeyDown);
            // 
            // howToUseToolTip
            // 
            this.howToUseToolTip.AutomaticDelay = 100;
            this.howToUseToolTip.AutoPopDelay = 60000;
            this.howToUseToolTip.InitialDelay = 100;
            this.howToUseToolTip.IsBalloon = true;
            this.howToUseToolTip.ReshowDelay = 20;
            this.howToUseToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.howToUseToolTip.UseFading = false;
            // 
            // stayOnTopCheck
            // 
            this.stayOnTopCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.stayOnTopCheck.AutoSize = true;
            this.stayOnTopCheck.Location = new System.Drawing.Point(594, 376);
            this.stayOnTopCheck.Name = "stayOnTopCheck";
            this.stayOnTopCheck.Size = new System.Drawing.Size(86, 17);
            this.stayOnTopCheck.TabIndex = 12;
            this.stayOnTopCheck.Text = "Stay On Top";
            this.stayOnTopCheck.UseVisualStyleBackColor = true;
            this.stayOnTopCheck.CheckedChanged += new System.EventHandler(this.stayOnTopCheck_CheckedChanged);
            // 
            // activityIndicator
            // 
            this.activityIndicator.Image = LormeLor.Properties.Resources.logoImage;
            this.activityIndicator.Location = new System.Drawing.Point(6, 5);
            this.activityIndicator.Name = "activityIndicator";
            this.activityIndicator.Size = new System.Drawing.Size(31, 31);
            this.activityIndicator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.activityIndicator.TabIndex = 6;
            this.activityIndicator.TabStop = false;
            // 
            // SearchHeadLinesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(680, 396);
            this.Controls.Add(this.stayOnTopCheck);
            this.Controls.Add(this.filterTermsTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.advancedOptionBtn);
            this.Controls.Add(this.goSearchBtn);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.activityIndicator);
            this.Controls.Add(this.nextPageBtn);
            this.Controls.Add(this.HeadLineList);
            this.Controls.Add(this.SynopsisText);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(688, 300);
            this.Name = "SearchHeadLinesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HeadLines";
            this.Activated += new System.EventHandler(this.SearchHeadLinesForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HeadLines_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.activityIndicator)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    } // end of SearchHeadLinesForm class

    /// <summary>
    /// Splits on a non-empty delimiter. An empty delimiter never moves start forward. "a;;b;" gives
    /// "a", "", "b": empty inner elements are kept and a trailing empty element is dropped. An
    /// empty string gives no elements.
    /// </summary>
    class StringParser
    {
        /// <summary>
        /// Filled only by the constructor. Count, isEmpty and ElementAt read it afterward.
        /// </summary>
        List<string> Elements = new List<string>(); 

        public StringParser( string Data, string delimitor )
        {
            // start marks the first character of the element being scanned.
            int start = 0;
            while (true)
            {
                int index = Data.IndexOf( delimitor, start );
                if (-1 == index)
                {
                    // Trace for "x:y" with ":": the first pass adds "x" and sets start to 2. The
                    // second finds no delimiter and, since 2 differs from the length 3, adds "y".
                    if (start != Data.Length)
                    {
                        string element = Data.Substring(start);
                        Elements.Add(element);
                    }
                    break;
                }
                string myelement = Data.Substring(start, index-start);
                Elements.Add(myelement);
                // Skipping the full delimiter length lets multi-character delimiters work. For
                // "a::b" with "::", index is 1 and start moves from 0 to 3, giving "a" then "b".
                start = index + delimitor.Length;
            }

        }

        public int Count() { return Elements.Count; }
        /// <summary>
        /// True only when the split produced no elements. InsertExchangeTicker checks this before
        /// asking for element 0.
        /// </summary>
        public bool isEmpty { get { return 0 == Elements.Count ; } }

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException, and InsertExchangeTicker
        /// relies on that.
        /// </summary>
        public string ElementAt(int nIndex)
        {
            return Elements[nIndex];
        }

    } // end of StringParser class
} // end of LormeLor
