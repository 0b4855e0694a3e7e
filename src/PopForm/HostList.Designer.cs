namespace elvelia.PopForm
{
    partial class HostList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HostList));
            this.chState = new System.Windows.Forms.ColumnHeader();
            this.lstHost = new System.Windows.Forms.ListView();
            this.chIndex = new System.Windows.Forms.ColumnHeader();
            this.chIP = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chUpdateDt = new System.Windows.Forms.ColumnHeader();
            this.cCcategory = new System.Windows.Forms.ColumnHeader();
            this.chID = new System.Windows.Forms.ColumnHeader();
            this.chLed = new System.Windows.Forms.ColumnHeader();
            this.btnHostSet = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSend = new System.Windows.Forms.Button();
            this.chebAll = new System.Windows.Forms.CheckBox();
            this.btnInsert = new System.Windows.Forms.Button();
            this.chPath = new System.Windows.Forms.ColumnHeader();
            this.btnFtpSet = new System.Windows.Forms.Button();
            this.chbSendSame = new System.Windows.Forms.CheckBox();
            this.btnHostTime = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chState
            // 
            this.chState.Text = "state";
            this.chState.Width = 84;
            // 
            // lstHost
            // 
            this.lstHost.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstHost.CheckBoxes = true;
            this.lstHost.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chIndex,
            this.chIP,
            this.chName,
            this.chState,
            this.chUpdateDt,
            this.cCcategory,
            this.chID,
            this.chLed});
            this.lstHost.FullRowSelect = true;
            this.lstHost.GridLines = true;
            this.lstHost.Location = new System.Drawing.Point(4, 6);
            this.lstHost.MultiSelect = false;
            this.lstHost.Name = "lstHost";
            this.lstHost.ShowItemToolTips = true;
            this.lstHost.Size = new System.Drawing.Size(823, 274);
            this.lstHost.TabIndex = 0;
            this.lstHost.UseCompatibleStateImageBehavior = false;
            this.lstHost.View = System.Windows.Forms.View.Details;
            this.lstHost.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.hostlist_ItemChecked);
            this.lstHost.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lstHost_MouseClick);
            this.lstHost.SelectedIndexChanged += new System.EventHandler(this.hostlist_SelectedIndexChanged);
            this.lstHost.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hostlist_KeyDown);
            // 
            // chIndex
            // 
            this.chIndex.Text = "";
            this.chIndex.Width = 31;
            // 
            // chIP
            // 
            this.chIP.Text = "ip";
            this.chIP.Width = 120;
            // 
            // chName
            // 
            this.chName.Text = "name";
            this.chName.Width = 82;
            // 
            // chUpdateDt
            // 
            this.chUpdateDt.Text = "update time";
            this.chUpdateDt.Width = 128;
            // 
            // cCcategory
            // 
            this.cCcategory.Text = "category";
            this.cCcategory.Width = 94;
            // 
            // chID
            // 
            this.chID.Text = "id";
            this.chID.Width = 109;
            // 
            // chLed
            // 
            this.chLed.Text = "led index";
            this.chLed.Width = 146;
            // 
            // btnHostSet
            // 
            this.btnHostSet.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnHostSet.Enabled = false;
            this.btnHostSet.Location = new System.Drawing.Point(428, 310);
            this.btnHostSet.Name = "btnHostSet";
            this.btnHostSet.Size = new System.Drawing.Size(75, 23);
            this.btnHostSet.TabIndex = 5;
            this.btnHostSet.Text = "host set";
            this.btnHostSet.UseVisualStyleBackColor = true;
            this.btnHostSet.Click += new System.EventHandler(this.hostHostSet_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnRemove.Location = new System.Drawing.Point(341, 310);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.hostremove_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSearch.Location = new System.Drawing.Point(167, 310);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 2;
            this.btnSearch.Text = "search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.hostresearch_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(696, 310);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSend
            // 
            this.btnSend.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSend.Enabled = false;
            this.btnSend.Location = new System.Drawing.Point(71, 310);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(84, 23);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Visible = false;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // chebAll
            // 
            this.chebAll.AutoSize = true;
            this.chebAll.Location = new System.Drawing.Point(10, 12);
            this.chebAll.Name = "chebAll";
            this.chebAll.Size = new System.Drawing.Size(15, 14);
            this.chebAll.TabIndex = 21;
            this.chebAll.UseVisualStyleBackColor = true;
            this.chebAll.CheckedChanged += new System.EventHandler(this.chebAll_CheckedChanged);
            // 
            // btnInsert
            // 
            this.btnInsert.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnInsert.Location = new System.Drawing.Point(254, 310);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(75, 23);
            this.btnInsert.TabIndex = 3;
            this.btnInsert.Text = "insert";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.hostinsert_Click);
            // 
            // chPath
            // 
            this.chPath.Text = "path";
            this.chPath.Width = 210;
            // 
            // btnFtpSet
            // 
            this.btnFtpSet.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnFtpSet.Location = new System.Drawing.Point(515, 310);
            this.btnFtpSet.Name = "btnFtpSet";
            this.btnFtpSet.Size = new System.Drawing.Size(75, 23);
            this.btnFtpSet.TabIndex = 6;
            this.btnFtpSet.Text = "ftp set";
            this.btnFtpSet.UseVisualStyleBackColor = true;
            this.btnFtpSet.Click += new System.EventHandler(this.btnFtpSet_Click);
            // 
            // chbSendSame
            // 
            this.chbSendSame.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chbSendSame.AutoSize = true;
            this.chbSendSame.Location = new System.Drawing.Point(4, 286);
            this.chbSendSame.Name = "chbSendSame";
            this.chbSendSame.Size = new System.Drawing.Size(120, 18);
            this.chbSendSame.TabIndex = 22;
            this.chbSendSame.Text = "send as same set";
            this.chbSendSame.UseVisualStyleBackColor = true;
            this.chbSendSame.Visible = false;
            this.chbSendSame.CheckedChanged += new System.EventHandler(this.chbSendSame_CheckedChanged);
            // 
            // btnHostTime
            // 
            this.btnHostTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHostTime.Location = new System.Drawing.Point(602, 310);
            this.btnHostTime.Name = "btnHostTime";
            this.btnHostTime.Size = new System.Drawing.Size(82, 23);
            this.btnHostTime.TabIndex = 8;
            this.btnHostTime.Text = "host time";
            this.btnHostTime.UseVisualStyleBackColor = true;
            this.btnHostTime.Visible = false;
            this.btnHostTime.Click += new System.EventHandler(this.btnHostTime_Click);
            // 
            // HostList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(831, 337);
            this.Controls.Add(this.btnHostTime);
            this.Controls.Add(this.chbSendSame);
            this.Controls.Add(this.btnFtpSet);
            this.Controls.Add(this.btnInsert);
            this.Controls.Add(this.chebAll);
            this.Controls.Add(this.btnHostSet);
            this.Controls.Add(this.lstHost);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "HostList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "host list";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListView lstHost;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chUpdateDt;
        private System.Windows.Forms.ColumnHeader cCcategory;
        private System.Windows.Forms.ColumnHeader chID;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.ColumnHeader chIndex;
        private System.Windows.Forms.ColumnHeader chState;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnHostSet;
        private System.Windows.Forms.CheckBox chebAll;
        private System.Windows.Forms.Button btnInsert;
        private System.Windows.Forms.ColumnHeader chPath;
        private System.Windows.Forms.Button btnFtpSet;
        private System.Windows.Forms.ColumnHeader chIP;
        private System.Windows.Forms.ColumnHeader chLed;
        private System.Windows.Forms.CheckBox chbSendSame;
        private System.Windows.Forms.Button btnHostTime;
    }
}
