/*
 * Shows headlines in a grid bound to a list of Headline wrappers, keeping newer items toward the
 * top. Selecting a row fills the metadata, ticker and synopsis boxes. It also raises
 * ReadStoryEvent with the headline's resource ID and the chosen format caption. StoryText puts a
 * document into the browser pane.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using obveRa;

namespace SimpleTabs
{
    public class HeadlineContext : UserControl
    {
        /// <summary>
        /// Columns are generated by binding from Headline's public properties. The null check
        /// covers a grid without a HeadlineText column.
        /// </summary>
        public HeadlineContext()
        {
            InitializeComponent();
            m_HeadlinesSource = new BindingList<Headline>();
            m_Headlines.DataSource = m_HeadlinesSource;
            DataGridViewColumn hlc = m_Headlines.Columns["HeadlineText"];
            if (null != hlc) hlc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        /// <summary>
        /// Reverses the caller's list in place, so [h1, h2, h3] is appended as h3, h2, h1, and the
        /// caller keeps the reversed list.
        /// </summary>
        public void AddOldHeadlines(List<CHeadLineME> hls)
        {
            hls.Reverse();
            foreach (CHeadLineME h in hls)
            {
                m_HeadlinesSource.Add(Headline.Parse(h));
            }
        }

        /// <summary>
        /// Each item goes to row 0 in turn, so [n1, n2] ends with n2 on top, the same last-first
        /// order AddOldHeadlines gives.
        /// </summary>
        public void AddNewHeadlines(List<CHeadLineME> hls)
        {
            foreach (CHeadLineME h in hls)
            {
                m_HeadlinesSource.Insert(0, Headline.Parse(h));
            }
        }

        public void ClearHeadlines()
        {
            m_HeadlinesSource.Clear();
        }

        public string StoryText { set { m_txtStoryRenderer.DocumentText = value; } }

        private BindingList<Headline> m_HeadlinesSource;

        private void OnReadStory(string rid, string format)
        {
            if (null != ReadStoryEvent)
            {
                ReadStoryEvent(rid, format);
            }
        }
        public event ReadStoryEventHandler ReadStoryEvent;

        /// <summary>
        /// MultiSelect is off with full-row selection, so index 0 is the only selected row. With
        /// nothing selected, for example after ClearHeadlines, the detail boxes keep their previous
        /// text.
        /// </summary>
        private void m_Headlines_SelectionChanged(object sender, EventArgs e)
        {
            if (m_Headlines.SelectedRows.Count > 0)
            {
                Headline hl = m_Headlines.SelectedRows[0].DataBoundItem as Headline;
                m_txtMetaData.Text = hl.Metadata();
                m_txtSynpsis.Text = hl.Synopsis();
                m_txtTickers.Text = hl.Tickers();
                if (null != ReadStoryEvent)
                {
                    ReadStoryEvent(hl.RID(), SelectedStoryFormat());
                }
            }
        }
        /// <summary>
        /// The three buttons share one container, so only one is checked. Their captions PLAIN,
        /// HTML or XMLNEWS are sent as the format, with XMLNEWS as the fallback.
        /// </summary>
        private string SelectedStoryFormat()
        {
            if (m_rdFormatPlain.Checked) return m_rdFormatPlain.Text;
            if (m_rdFormatHTML.Checked) return m_rdFormatHTML.Text;
            return m_rdFormatXMLNews.Text;
        }
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.m_Headlines = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.m_txtMetaData = new System.Windows.Forms.TextBox();
            this.m_txtTickers = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_txtSynpsis = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_txtStoryRenderer = new System.Windows.Forms.WebBrowser();
            this.label5 = new System.Windows.Forms.Label();
            this.m_rdFormatPlain = new System.Windows.Forms.RadioButton();
            this.m_rdFormatXMLNews = new System.Windows.Forms.RadioButton();
            this.m_rdFormatHTML = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_Headlines)).BeginInit();
            this.SuspendLayout();
            // 
            // m_Headlines
            // 
            this.m_Headlines.AllowUserToAddRows = false;
            this.m_Headlines.AllowUserToDeleteRows = false;
            this.m_Headlines.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Cornsilk;
            this.m_Headlines.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.m_Headlines.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Headlines.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_Headlines.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_Headlines.Location = new System.Drawing.Point(0, 0);
            this.m_Headlines.MultiSelect = false;
            this.m_Headlines.Name = "m_Headlines";
            this.m_Headlines.RowHeadersVisible = false;
            this.m_Headlines.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.m_Headlines.ShowEditingIcon = false;
            this.m_Headlines.ShowRowErrors = false;
            this.m_Headlines.Size = new System.Drawing.Size(808, 216);
            this.m_Headlines.TabIndex = 0;
            this.m_Headlines.SelectionChanged += new System.EventHandler(this.m_Headlines_SelectionChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 219);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Meta Data:";
            // 
            // m_txtMetaData
            // 
            this.m_txtMetaData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtMetaData.Location = new System.Drawing.Point(3, 235);
            this.m_txtMetaData.Multiline = true;
            this.m_txtMetaData.Name = "m_txtMetaData";
            this.m_txtMetaData.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_txtMetaData.Size = new System.Drawing.Size(802, 73);
            this.m_txtMetaData.TabIndex = 2;
            // 
            // m_txtTickers
            // 
            this.m_txtTickers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtTickers.Location = new System.Drawing.Point(3, 328);
            this.m_txtTickers.Multiline = true;
            this.m_txtTickers.Name = "m_txtTickers";
            this.m_txtTickers.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_txtTickers.Size = new System.Drawing.Size(802, 32);
            this.m_txtTickers.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 311);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Ticker Symbols:";
            // 
            // m_txtSynpsis
            // 
            this.m_txtSynpsis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtSynpsis.Location = new System.Drawing.Point(3, 380);
            this.m_txtSynpsis.Multiline = true;
            this.m_txtSynpsis.Name = "m_txtSynpsis";
            this.m_txtSynpsis.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_txtSynpsis.Size = new System.Drawing.Size(802, 54);
            this.m_txtSynpsis.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 363);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Synopsis:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 441);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Story:";
            // 
            // m_txtStoryRenderer
            // 
            this.m_txtStoryRenderer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_txtStoryRenderer.Location = new System.Drawing.Point(3, 457);
            this.m_txtStoryRenderer.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_txtStoryRenderer.Name = "m_txtStoryRenderer";
            this.m_txtStoryRenderer.Size = new System.Drawing.Size(802, 151);
            this.m_txtStoryRenderer.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(87, 441);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(42, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Format:";
            // 
            // m_rdFormatPlain
            // 
            this.m_rdFormatPlain.AutoSize = true;
            this.m_rdFormatPlain.Checked = true;
            this.m_rdFormatPlain.Location = new System.Drawing.Point(156, 439);
            this.m_rdFormatPlain.Name = "m_rdFormatPlain";
            this.m_rdFormatPlain.Size = new System.Drawing.Size(56, 17);
            this.m_rdFormatPlain.TabIndex = 10;
            this.m_rdFormatPlain.TabStop = true;
            this.m_rdFormatPlain.Tag = "";
            this.m_rdFormatPlain.Text = "PLAIN";
            this.m_rdFormatPlain.UseVisualStyleBackColor = true;
            // 
            // m_rdFormatXMLNews
            // 
            this.m_rdFormatXMLNews.AutoSize = true;
            this.m_rdFormatXMLNews.Location = new System.Drawing.Point(311, 439);
            this.m_rdFormatXMLNews.Name = "m_rdFormatXMLNews";
            this.m_rdFormatXMLNews.Size = new System.Drawing.Size(80, 17);
            this.m_rdFormatXMLNews.TabIndex = 11;
            this.m_rdFormatXMLNews.Text = "XMLNEWS";
            this.m_rdFormatXMLNews.UseVisualStyleBackColor = true;
            // 
            // m_rdFormatHTML
            // 
            this.m_rdFormatHTML.AutoSize = true;
            this.m_rdFormatHTML.Location = new System.Drawing.Point(233, 439);
            this.m_rdFormatHTML.Name = "m_rdFormatHTML";
            this.m_rdFormatHTML.Size = new System.Drawing.Size(55, 17);
            this.m_rdFormatHTML.TabIndex = 12;
            this.m_rdFormatHTML.Tag = "";
            this.m_rdFormatHTML.Text = "HTML";
            this.m_rdFormatHTML.UseVisualStyleBackColor = true;
            // 
            // HeadlineContext
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_rdFormatHTML);
            this.Controls.Add(this.m_rdFormatXMLNews);
            this.Controls.Add(this.m_rdFormatPlain);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.m_txtStoryRenderer);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_txtSynpsis);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_txtTickers);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_txtMetaData);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_Headlines);
            this.Name = "HeadlineContext";
            this.Size = new System.Drawing.Size(808, 611);
            ((System.ComponentModel.ISupportInitialize)(this.m_Headlines)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        private System.Windows.Forms.DataGridView m_Headlines;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_txtMetaData;
        private System.Windows.Forms.TextBox m_txtTickers;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_txtSynpsis;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.WebBrowser m_txtStoryRenderer;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton m_rdFormatPlain;
        private System.Windows.Forms.RadioButton m_rdFormatXMLNews;
        private System.Windows.Forms.RadioButton m_rdFormatHTML;

    }

    /// <summary>
    /// Wraps one headline for binding: the properties become grid columns, while the methods supply
    /// details and the resource ID without adding columns.
    /// </summary>
    public class Headline
    {
        public static Headline Parse(CHeadLineME hl)
        {
            Headline newheadline = new Headline();
            newheadline.m_HL = hl;            
            return newheadline;
        }

        public string PublishDate 
        {
            // Gives the three-letter month and day, a space, then hour and minute, reading the
            // display time twice.
            get { return m_HL.DisplayDateTime().Month3CharDay() + " " + m_HL.DisplayDateTime().HourColonMinute(); }
        }
        public string HeadlineText { get { return m_HL.HeadLineText(); } }
        public string WireCode { get { return m_HL.DisplayWireID(); } }
        public string Wire { get { return m_HL.WireDiscription(); } }

        public string RID()
        {
            return m_HL.ResourceID();
        }
        public string Synopsis()
        {
            return m_HL.Synopsis();
        }
        public string Tickers()
        {
            return m_HL.TickerSymbols();
        }
        public string Metadata()
        {
            return m_HL.StoryCodes();
        }

        private CHeadLineME m_HL;
    }
}
