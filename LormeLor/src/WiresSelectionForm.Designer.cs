namespace LormeLor
{
    partial class WiresSelectionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WiresSelectionForm));
            this.wireTree = new System.Windows.Forms.TreeView();
            this.includeAllBtn = new System.Windows.Forms.Button();
            this.excludeAllBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // wireTree
            // 
            this.wireTree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.wireTree.CheckBoxes = true;
            this.wireTree.Location = new System.Drawing.Point(2, 2);
            this.wireTree.Name = "wireTree";
            this.wireTree.Size = new System.Drawing.Size(342, 477);
            this.wireTree.TabIndex = 0;
            this.wireTree.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.wireTree_BeforeCheck);
            // 
            // includeAllBtn
            // 
            this.includeAllBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(216)))), ((int)(((byte)(245)))));
            this.includeAllBtn.Location = new System.Drawing.Point(12, 497);
            this.includeAllBtn.Name = "includeAllBtn";
            this.includeAllBtn.Size = new System.Drawing.Size(75, 23);
            this.includeAllBtn.TabIndex = 1;
            this.includeAllBtn.Text = "Include All";
            this.includeAllBtn.UseVisualStyleBackColor = false;
            this.includeAllBtn.Click += new System.EventHandler(this.includeAllBtn_Click);
            // 
            // excludeAllBtn
            // 
            this.excludeAllBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(216)))), ((int)(((byte)(245)))));
            this.excludeAllBtn.Location = new System.Drawing.Point(94, 497);
            this.excludeAllBtn.Name = "excludeAllBtn";
            this.excludeAllBtn.Size = new System.Drawing.Size(75, 23);
            this.excludeAllBtn.TabIndex = 2;
            this.excludeAllBtn.Text = "Exclude All";
            this.excludeAllBtn.UseVisualStyleBackColor = false;
            this.excludeAllBtn.Click += new System.EventHandler(this.excludeAllBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(216)))), ((int)(((byte)(245)))));
            this.cancelBtn.Location = new System.Drawing.Point(176, 497);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 3;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // okBtn
            // 
            this.okBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(182)))), ((int)(((byte)(216)))), ((int)(((byte)(245)))));
            this.okBtn.Location = new System.Drawing.Point(258, 497);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 4;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = false;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // WiresSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(347, 531);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.excludeAllBtn);
            this.Controls.Add(this.includeAllBtn);
            this.Controls.Add(this.wireTree);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WiresSelectionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wire Selection";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView wireTree;
        private System.Windows.Forms.Button includeAllBtn;
        private System.Windows.Forms.Button excludeAllBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button okBtn;
    }
}
