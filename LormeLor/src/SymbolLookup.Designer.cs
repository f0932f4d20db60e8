using obveRa;

namespace LormeLor
{
    partial class SymbolLookup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.searchingName = new System.Windows.Forms.TextBox();
            this.btnLookUp = new System.Windows.Forms.Button();
            this.doneBtn = new System.Windows.Forms.Button();
            this.tickerSymbolList = new System.Windows.Forms.ListView();
            this.symbolColumn = new System.Windows.Forms.ColumnHeader();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.learnMoreToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.activityIndicator = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.activityIndicator)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(58, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            // 
            // searchingName
            // 
            this.searchingName.Location = new System.Drawing.Point(59, 24);
            this.searchingName.Name = "searchingName";
            this.searchingName.Size = new System.Drawing.Size(113, 20);
            this.searchingName.TabIndex = 1;
            this.searchingName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.searchingName_KeyDown);
            // 
            // btnLookUp
            // 
            this.btnLookUp.Location = new System.Drawing.Point(181, 22);
            this.btnLookUp.Name = "btnLookUp";
            this.btnLookUp.Size = new System.Drawing.Size(75, 23);
            this.btnLookUp.TabIndex = 2;
            this.btnLookUp.Text = "Look Up";
            this.btnLookUp.UseVisualStyleBackColor = true;
            this.btnLookUp.Click += new System.EventHandler(this.lookUpBtn_Click);
            // 
            // doneBtn
            // 
            this.doneBtn.Location = new System.Drawing.Point(262, 22);
            this.doneBtn.Name = "doneBtn";
            this.doneBtn.Size = new System.Drawing.Size(75, 23);
            this.doneBtn.TabIndex = 3;
            this.doneBtn.Text = "Done";
            this.doneBtn.UseVisualStyleBackColor = true;
            this.doneBtn.Click += new System.EventHandler(this.doneBtn_Click);
            // 
            // tickerSymbolList
            // 
            this.tickerSymbolList.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tickerSymbolList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tickerSymbolList.CheckBoxes = true;
            this.tickerSymbolList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.symbolColumn,
            this.nameColumn});
            this.tickerSymbolList.FullRowSelect = true;
            this.tickerSymbolList.GridLines = true;
            this.tickerSymbolList.Location = new System.Drawing.Point(1, 64);
            this.tickerSymbolList.MultiSelect = false;
            this.tickerSymbolList.Name = "tickerSymbolList";
            this.tickerSymbolList.ShowGroups = false;
            this.tickerSymbolList.Size = new System.Drawing.Size(400, 370);
            this.tickerSymbolList.TabIndex = 4;
            this.tickerSymbolList.UseCompatibleStateImageBehavior = false;
            this.tickerSymbolList.View = System.Windows.Forms.View.Details;
            // 
            // symbolColumn
            // 
            this.symbolColumn.Text = "Symbol";
            this.symbolColumn.Width = 95;
            // 
            // nameColumn
            // 
            this.nameColumn.Text = "Name";
            this.nameColumn.Width = 241;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(6, 46);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(60, 13);
            this.linkLabel1.TabIndex = 6;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Learn more";
            this.learnMoreToolTip.SetToolTip(this.linkLabel1, "Check off those ticker(s) that you want to add to your filter terms.\r\nYou can con" +
        "tinue multiple LookUps, and when you finished, click the\r\nDone button to return" +
        " to the filter terms entry.");
            this.linkLabel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.learnMore_Click);
            // 
            // learnMoreToolTip
            // 
            this.learnMoreToolTip.AutomaticDelay = 100;
            this.learnMoreToolTip.AutoPopDelay = 60000;
            this.learnMoreToolTip.InitialDelay = 100;
            this.learnMoreToolTip.IsBalloon = true;
            this.learnMoreToolTip.ReshowDelay = 20;
            this.learnMoreToolTip.ShowAlways = true;
            this.learnMoreToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(98, 5);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(60, 13);
            this.linkLabel2.TabIndex = 7;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Learn more";
            this.learnMoreToolTip.SetToolTip(this.linkLabel2, "Type in partial/complete company name");
            this.linkLabel2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.learnMore_Click);
            // 
            // activityIndicator
            // 
            this.activityIndicator.BackColor = System.Drawing.Color.Transparent;
            this.activityIndicator.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.activityIndicator.Image = LormeLor.Properties.Resources.logoImage;
            this.activityIndicator.InitialImage = null;
            this.activityIndicator.Location = new System.Drawing.Point(10, 9);
            this.activityIndicator.Name = "activityIndicator";
            this.activityIndicator.Size = new System.Drawing.Size(31, 31);
            this.activityIndicator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.activityIndicator.TabIndex = 5;
            this.activityIndicator.TabStop = false;
            // 
            // SymbolLookup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(402, 435);
            this.Controls.Add(this.linkLabel2);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.activityIndicator);
            this.Controls.Add(this.tickerSymbolList);
            this.Controls.Add(this.doneBtn);
            this.Controls.Add(this.btnLookUp);
            this.Controls.Add(this.searchingName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SymbolLookup";
            this.Text = "Ticker Symbol Look Up";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SymbolLookup_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.activityIndicator)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox searchingName;
        private System.Windows.Forms.Button btnLookUp;
        private System.Windows.Forms.Button doneBtn;
        private System.Windows.Forms.ListView tickerSymbolList;
        private System.Windows.Forms.ColumnHeader symbolColumn;
        private System.Windows.Forms.ColumnHeader nameColumn;
        private System.Windows.Forms.PictureBox activityIndicator;
        private CTickerSymbolLookupME tickerSymbolLookup;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.ToolTip learnMoreToolTip;
        private System.Windows.Forms.LinkLabel linkLabel2;
    }
}
