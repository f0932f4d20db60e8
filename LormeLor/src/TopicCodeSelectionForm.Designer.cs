namespace LormeLor
{
    partial class TopicCodeSelectionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TopicCodeSelectionForm));
            this.topicCodeList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.addBtn = new System.Windows.Forms.Button();
            this.topicCodeDescription = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.learnMoreToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // topicCodeList
            // 
            this.topicCodeList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.topicCodeList.CheckBoxes = true;
            this.topicCodeList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.topicCodeList.FullRowSelect = true;
            this.topicCodeList.GridLines = true;
            this.topicCodeList.Location = new System.Drawing.Point(2, 23);
            this.topicCodeList.Name = "topicCodeList";
            this.topicCodeList.Size = new System.Drawing.Size(390, 405);
            this.topicCodeList.TabIndex = 0;
            this.topicCodeList.UseCompatibleStateImageBehavior = false;
            this.topicCodeList.View = System.Windows.Forms.View.Details;
            this.topicCodeList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.topicCodeList_ItemSelectionChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Topic Codes";
            this.columnHeader1.Width = 377;
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(216)))), ((int)(((byte)(245)))));
            this.cancelBtn.Location = new System.Drawing.Point(67, 531);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 2;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // addBtn
            // 
            this.addBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(216)))), ((int)(((byte)(245)))));
            this.addBtn.Location = new System.Drawing.Point(238, 531);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size(75, 23);
            this.addBtn.TabIndex = 3;
            this.addBtn.Text = "Add";
            this.addBtn.UseVisualStyleBackColor = false;
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // topicCodeDescription
            // 
            this.topicCodeDescription.Location = new System.Drawing.Point(12, 448);
            this.topicCodeDescription.Name = "topicCodeDescription";
            this.topicCodeDescription.Size = new System.Drawing.Size(370, 70);
            this.topicCodeDescription.TabIndex = 4;
            this.topicCodeDescription.Text = "Select a topic code to see description";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(6, 4);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(60, 13);
            this.linkLabel1.TabIndex = 5;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Learn more";
            this.learnMoreToolTip.SetToolTip(this.linkLabel1, "Check off as many topic codes as you want and click Add \r\nbutton. This will add t" +
        "he checked topic codes into the filter\r\nterms.");
            this.linkLabel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.learnMore_Click);
            // 
            // learnMoreToolTip
            // 
            this.learnMoreToolTip.AutomaticDelay = 1;
            this.learnMoreToolTip.AutoPopDelay = 60000;
            this.learnMoreToolTip.InitialDelay = 1;
            this.learnMoreToolTip.IsBalloon = true;
            this.learnMoreToolTip.ReshowDelay = 1;
            this.learnMoreToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // TopicCodeSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(394, 566);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.topicCodeDescription);
            this.Controls.Add(this.addBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.topicCodeList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TopicCodeSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Topic Code Selection";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView topicCodeList;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button addBtn;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label topicCodeDescription;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.ToolTip learnMoreToolTip;
    }
}
