/*
 * A Windows Forms window that lists news headlines pushed from an observable source.
 * StartObserving registers HeadLineUpdate as an observer, and each update is wrapped in a
 * HeadLineResponseMessage. That message is posted with BeginInvoke to HeadLineUpdateProcessor on
 * the form's thread, which reports errors or passes the headlines to ProcessHeadLines. While
 * scrolling is paused, ProcessHeadLines queues the headlines; otherwise it adds rows through
 * InsertNewHeadLines, and each row's Tag holds its headline for selection, double-click and
 * trimming. Closing only hides the window until reallyClose has been called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using obveRa;

namespace LormeLor
{
	public class ProfileHeadLinesForm : Form
	{
        /// <summary>
        /// The signature matches HeadLineUpdateProcessor, so BeginInvoke can pass the response as
        /// its single argument.
        /// </summary>
        public delegate void UpdateResponseDelegate(HeadLineResponseMessage response);

        private IContainer components;
        private ListView HeadLineList;
        private Label label1;
        private TextBox SynopsisText;
        private ColumnHeader DateTimeColumn;
        private ColumnHeader ExchangeColumn;
        private ColumnHeader TickerColumn;
        private ColumnHeader WireCodeColumn;
        private ColumnHeader HeadLineTextColumn;
        /// <summary>
        /// While this is true, incoming headlines wait in pausedHeadlineQueue instead of the list,
        /// and resuming drains the queue in arrival order.
        /// </summary>
        private bool IsPausedFlag = false;
        private Queue<CHeadLineME> pausedHeadlineQueue = new Queue<CHeadLineME>();
        /// <summary>
        /// Row cap of 100,000; rows beyond it are removed from the bottom and their headlines
        /// disposed.
        /// </summary>
        private readonly int maximumHeadLinesToKeep = 1000 * 100;
        private CObservableME m_ObservableME;
        private Button scrollPauseResume;
        private INewsStoryReader m_NewsStoryReader;
        /// <summary>
        /// While false, FormClosing cancels the close and hides the window instead.
        /// </summary>
        private bool m_bCloseFlag = false;
        private PictureBox activityIndicator;
        private CheckBox stayOnTopCheck;
        private LinkLabel LearnMore;
        private ToolTip learnMoreToolTip;
        private ColumnHeader Relevance;
        // Every row shares one of these two fonts: bold for normal rows, regular for profile misses.
        private static readonly Font matchRowFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        private static readonly Font missRowFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);

        public ProfileHeadLinesForm(INewsStoryReader reader, bool bPauseScrollVisible)
        {
            m_NewsStoryReader = reader;
            InitializeComponent();
            CreateHandle(); // this is needed to enable us later to use BeginInvoke
            scrollPauseResume.Visible = bPauseScrollVisible;
        }

        /// <summary>
        /// The form, its rows and its queue survive a hide, and the next successful update shows
        /// the window again.
        /// </summary>
        private void HeadLines_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_bCloseFlag)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        /// <summary>
        /// Closes nothing by itself; it only lets the next Close go through instead of hiding.
        /// </summary>
        public void reallyClose()
        {
            m_bCloseFlag = true;
        }

        /// <summary>
        /// Only one observable is remembered, so StopObserving detaches whichever was passed last.
        /// </summary>
        public void StartObserving(CObservableME observable)
        {
            m_ObservableME = observable;
            m_ObservableME.AddObserver(HeadLineUpdate);
        }
        public void StopObserving()
        {
            if (null != m_ObservableME)
            {
                m_ObservableME.RemoveObserver(HeadLineUpdate);
            }
            m_ObservableME = null;
        }

        /// <summary>
        /// Touches no control here; every piece of UI work is deferred to HeadLineUpdateProcessor
        /// through BeginInvoke.
        /// </summary>
        public void HeadLineUpdate(CObservableME observable)
        {
            HeadLineResponseMessage response;
            if (observable is CProfileME) // to take care of CProfileME updates
            {
                CProfileME profile = (CProfileME)observable;
                response = new HeadLineResponseMessage(profile.IsError(), profile.ErrorMessage(),
                    profile.GetHeadLines(), /* toTheTop */true);
            }
            else if (observable is CHistoricSearchME) // to take care of CHistoricSearchME updates
            {
                CHistoricSearchME search = (CHistoricSearchME)observable;
                response = new HeadLineResponseMessage(search.IsError(), search.ErrorMessage(),
                    search.GetHeadLines(), /* toTheTop */true);
            }
            else
            {
                // mix paradigm, but let's show a dialog anyway
                response = new HeadLineResponseMessage(true, "HeadLineUpdate() is called with unreconigzed CObservableME object",
                    new List<CHeadLineME>(), /* toTheTop */true);
            }
            /*
             *  process the response asynchronously on the form's own message loop.
             */
            UpdateResponseDelegate responseDelegate = HeadLineUpdateProcessor;
            // BeginInvoke returns at once, and the posted responses run in posting order on the
            // form's message loop.
            this.BeginInvoke(responseDelegate, response);
        }
        private void HeadLineUpdateProcessor(HeadLineResponseMessage response)
        {
            // An error response shows a message box and returns before Show, leaving the list and
            // the window's visibility untouched.
            if (response.isError)
            {
                MessageBox.Show(response.ErrorMessage);
                return;
            }
            this.Show();

            try
            {
                ProcessHeadLines(response.Headlines, response.isToTheTop);
                // With ToTheTop the newest rows sit at index 0, so removing the last index drops
                // the oldest first; at 100,003 rows the loop runs three times.
                while (HeadLineList.Items.Count > maximumHeadLinesToKeep)
                {
                    int lastElement = HeadLineList.Items.Count - 1;
                    ListViewItem item = HeadLineList.Items[lastElement];
                    CHeadLineME headlineToDelete = (CHeadLineME)item.Tag;
                    headlineToDelete.Dispose();
                    HeadLineList.Items.RemoveAt(lastElement);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }
        private void ProcessHeadLines(List<CHeadLineME> Headlines, bool ToTheTop)
        {

            // Queued headlines lose their ToTheTop value; on resume they are always inserted at
            // the top. The text column header shows the queue size while paused.
            if (IsPausedFlag)
            {
                foreach (CHeadLineME headline in Headlines)
                {
                    pausedHeadlineQueue.Enqueue(headline);
                }
                int queueSize = pausedHeadlineQueue.Count;
                string queString = "(" + queueSize.ToString() + ") Headlines has been queued since paused";
                HeadLineTextColumn.Text = queString;
                return;
            }
            // Rows are inserted one at a time, so with ToTheTop a batch A, B, C ends with C at the
            // top.
            foreach (CHeadLineME headline in Headlines)
            {
                InsertNewHeadLines(headline, ToTheTop);
            }
            HeadLineTextColumn.Text = HeadLineList.Items.Count.ToString() + " HeadLines";
        }

        /// <summary>
        /// Builds six cells in the column order Date/Time, Exchange, Ticker, Rel, Wire,
        /// HeadLineText, which matches the AddRange order in InitializeComponent.
        /// </summary>
        public void InsertNewHeadLines(CHeadLineME headline, bool ToTheTop)
        {

            CDateTimeME HeadLineDateTime = headline.DisplayDateTime();
            string HeadLineDateTimeText = headline.Month() + "-" + headline.Day() + " " + HeadLineDateTime.HourColonMinute();
            string[] SubItemsText = new string[6];

            // Normal rows use the list's own background and bold font; profile misses switch to
            // WhiteSmoke and a regular font.
            Color rowBackground = Color.FromArgb(255, 255, 192);
            Font rowFont = matchRowFont;
            if (headline.IsProfileMissType())
            {
                rowBackground = Color.FromKnownColor(KnownColor.WhiteSmoke);
                rowFont = missRowFont;
                 
            }
            SubItemsText[0] = HeadLineDateTimeText;
            InsertExchangeTicker(SubItemsText, headline.TickerSymbols());
            SubItemsText[3] = headline.Relevance().ToString();
            SubItemsText[4] = headline.DisplayWireID();
            SubItemsText[5] = headline.HeadLineText();
            ListViewItem item = new ListViewItem(SubItemsText,-1, Color.FromKnownColor(KnownColor.WindowText), rowBackground, rowFont);
            if (ToTheTop)
            {
                HeadLineList.Items.Insert(0, item);
            }
            else
            {
                HeadLineList.Items.Add(item);
            }
            // HeadLineUpdateProcessor, the selection handler and the double-click handler all read
            // the headline back from this Tag.
            item.Tag = headline;
        }

        /// <summary>
        /// Takes only the first ';'-separated symbol and splits it on ':'. For example,
        /// "X:ABC;Y:DEF" gives exchange "X" and ticker "ABC". An exception is swallowed, keeping
        /// whatever was already assigned, and both cells default to empty.
        /// </summary>
        private void InsertExchangeTicker(string[] subitemstext, string symbol)
        {
            StringParser symbols = new StringParser(symbol, ";");
            string SymbolExchange = "";
            string SymbolTicker = "";
            if (!symbols.isEmpty)
            {
                try
                {
                    StringParser symbolComponents = new StringParser(symbols.ElementAt(0), ":");           // take the first symbol only for display purposes
                    SymbolExchange = symbolComponents.ElementAt(0);
                    SymbolTicker = symbolComponents.ElementAt(1);
                }
                catch
                {
                }
            }
            subitemstext[1] = SymbolExchange;
            subitemstext[2] = SymbolTicker;
        }
        /// <summary>
        /// Clears the rows and the synopsis; the paused queue is left as it is.
        /// </summary>
        public void RemoveListItems()
        {
            HeadLineList.Items.Clear();
            SynopsisText.Text = "";
        }

        private void HeadLineList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Deselection events are ignored, so the synopsis stays until another row is selected
            // or RemoveListItems runs.
            if (e.IsSelected)
            {
                CHeadLineME headline = e.Item.Tag as CHeadLineME;
                SynopsisText.Text = headline.Synopsis();
            }
        }

        /// <summary>
        /// The button starts disabled in the designer; its visibility is set in the constructor and
        /// only this call enables it.
        /// </summary>
        public void SupportPauseScrolling(bool enablePause)
        {
            scrollPauseResume.Enabled = enablePause;
        }

        private void scrollPauseResume_Click(object sender, EventArgs e)
        {
            if (!IsPausedFlag)
            {
                scrollPauseResume.Text = "Resume Scrolling";
                IsPausedFlag = true;
            }
            else
            {
                scrollPauseResume.Text = "Pause Scrolling";
                IsPausedFlag = false;
                // Dequeuing in arrival order with each item pushed to the top gives the same final
                // order as live insertion would have.
                while (pausedHeadlineQueue.Count != 0)
                {
                    InsertNewHeadLines(pausedHeadlineQueue.Dequeue(), /* push to the top */ true);
                }
                HeadLineTextColumn.Text = HeadLineList.Items.Count.ToString() + " HeadLines";
            }
        }

        private void stayOnTopCheck_Click(object sender, EventArgs e)
        {
            TopMost = stayOnTopCheck.Checked;
        }
        /// <summary>
        /// draining shows the activity image, and stopdraining restores the logo that the designer
        /// sets initially.
        /// </summary>
        public void draining()
        {
            activityIndicator.Image = Properties.Resources.ntActivity;
        }
        public void stopdraining() 
        {
            activityIndicator.Image = Properties.Resources.logoImage;
        }
        /// <summary>
        /// GetItemAt returns null over empty space, so a double-click there does nothing.
        /// </summary>
        private void HeadLineList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem viewItem = HeadLineList.GetItemAt(e.X, e.Y);
            if (null != viewItem)
            {
                CHeadLineME headline = viewItem.Tag as CHeadLineME;
                String TickerSymbol = headline.PrimaryTickerSymbol();
                m_NewsStoryReader.Read(headline.ResourceID(), TickerSymbol, headline.HeadLineText());
            }
        }

        /// <summary>
        /// Shows the link's own tooltip text in a modal box, which the using block disposes after
        /// it closes.
        /// </summary>
        private void learnMore_Click(object sender, MouseEventArgs e)
        {
            Control ctlr = sender as Control;
            string tooltip = learnMoreToolTip.GetToolTip(ctlr);
            using (LearnMoreMessageBox copyMessageBox = new LearnMoreMessageBox(ctlr, tooltip))
                copyMessageBox.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the column AddRange order fixes the SubItemsText indices used in
        /// InsertNewHeadLines.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileHeadLinesForm));
            this.HeadLineList = new System.Windows.Forms.ListView();
            this.DateTimeColumn = new System.Windows.Forms.ColumnHeader();
            this.ExchangeColumn = new System.Windows.Forms.ColumnHeader();
            this.TickerColumn = new System.Windows.Forms.ColumnHeader();
            this.WireCodeColumn = new System.Windows.Forms.ColumnHeader();
            this.HeadLineTextColumn = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.SynopsisText = new System.Windows.Forms.TextBox();
            this.scrollPauseResume = new System.Windows.Forms.Button();
            this.stayOnTopCheck = new System.Windows.Forms.CheckBox();
            this.LearnMore = new System.Windows.Forms.LinkLabel();
            this.learnMoreToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.activityIndicator = new System.Windows.Forms.PictureBox();
            this.Relevance = new System.Windows.Forms.ColumnHeader();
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
            this.HeadLineList.Location = new System.Drawing.Point(0, 43);
            this.HeadLineList.MultiSelect = false;
            this.HeadLineList.Name = "HeadLineList";
            this.HeadLineList.ShowGroups = false;
            this.HeadLineList.Size = new System.Drawing.Size(680, 271);
            this.HeadLineList.TabIndex = 0;
            this.HeadLineList.UseCompatibleStateImageBehavior = false;
            this.HeadLineList.View = System.Windows.Forms.View.Details;
            this.HeadLineList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.HeadLineList_MouseDoubleClick);
            this.HeadLineList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.HeadLineList_ItemSelectionChanged);
            // 
            // DateTimeColumn
            // 
            this.DateTimeColumn.Text = "Date/Time";
            this.DateTimeColumn.Width = 82;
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
            this.SynopsisText.Size = new System.Drawing.Size(405, 73);
            this.SynopsisText.TabIndex = 2;
            // 
            // scrollPauseResume
            // 
            this.scrollPauseResume.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollPauseResume.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.scrollPauseResume.Enabled = false;
            this.scrollPauseResume.Location = new System.Drawing.Point(552, 346);
            this.scrollPauseResume.Name = "scrollPauseResume";
            this.scrollPauseResume.Size = new System.Drawing.Size(118, 23);
            this.scrollPauseResume.TabIndex = 3;
            this.scrollPauseResume.Text = "Pause Scrolling";
            this.scrollPauseResume.UseVisualStyleBackColor = false;
            this.scrollPauseResume.Click += new System.EventHandler(this.scrollPauseResume_Click);
            // 
            // stayOnTopCheck
            // 
            this.stayOnTopCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.stayOnTopCheck.AutoSize = true;
            this.stayOnTopCheck.Location = new System.Drawing.Point(584, 12);
            this.stayOnTopCheck.Name = "stayOnTopCheck";
            this.stayOnTopCheck.Size = new System.Drawing.Size(86, 17);
            this.stayOnTopCheck.TabIndex = 5;
            this.stayOnTopCheck.Text = "Stay On Top";
            this.stayOnTopCheck.UseVisualStyleBackColor = true;
            this.stayOnTopCheck.Click += new System.EventHandler(this.stayOnTopCheck_Click);
            // 
            // LearnMore
            // 
            this.LearnMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LearnMore.AutoSize = true;
            this.LearnMore.Location = new System.Drawing.Point(493, 13);
            this.LearnMore.Name = "LearnMore";
            this.LearnMore.Size = new System.Drawing.Size(60, 13);
            this.LearnMore.TabIndex = 6;
            this.LearnMore.TabStop = true;
            this.LearnMore.Text = "Learn more";
            this.learnMoreToolTip.SetToolTip(this.LearnMore, "Single click to read synopsis; Double click to read teh whole news story.");
            this.LearnMore.MouseClick += new System.Windows.Forms.MouseEventHandler(this.learnMore_Click);
            // 
            // learnMoreToolTip
            // 
            this.learnMoreToolTip.AutomaticDelay = 100;
            this.learnMoreToolTip.AutoPopDelay = 60000;
            this.learnMoreToolTip.InitialDelay = 100;
            this.learnMoreToolTip.IsBalloon = true;
            this.learnMoreToolTip.ReshowDelay = 20;
            // 
            // activityIndicator
            // 
            this.activityIndicator.Image = global::LormeLor.Properties.Resources.logoImage;
            this.activityIndicator.Location = new System.Drawing.Point(4, 7);
            this.activityIndicator.Name = "activityIndicator";
            this.activityIndicator.Size = new System.Drawing.Size(31, 31);
            this.activityIndicator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.activityIndicator.TabIndex = 4;
            this.activityIndicator.TabStop = false;
            // 
            // Relevance
            // 
            this.Relevance.Text = "Rel";
            this.Relevance.Width = 30;
            // 
            // ProfileHeadLinesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(680, 396);
            this.Controls.Add(this.LearnMore);
            this.Controls.Add(this.stayOnTopCheck);
            this.Controls.Add(this.activityIndicator);
            this.Controls.Add(this.scrollPauseResume);
            this.Controls.Add(this.HeadLineList);
            this.Controls.Add(this.SynopsisText);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ProfileHeadLinesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HeadLines";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HeadLines_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.activityIndicator)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
