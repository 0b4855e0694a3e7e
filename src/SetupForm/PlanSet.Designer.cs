namespace elvelia.SetupForm
{
    partial class PlanSet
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlanSet));
            this.tEnd = new System.Windows.Forms.DateTimePicker();
            this.tStart = new System.Windows.Forms.DateTimePicker();
            this.dStart = new System.Windows.Forms.DateTimePicker();
            this.cboInstruct = new System.Windows.Forms.ComboBox();
            this.instructnum = new System.Windows.Forms.NumericUpDown();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.bok = new System.Windows.Forms.Button();
            this.besc = new System.Windows.Forms.Button();
            this.instructlbl = new System.Windows.Forms.Label();
            this.lblXmml = new System.Windows.Forms.Label();
            this.grpValidDt = new System.Windows.Forms.GroupBox();
            this.lblStopDt = new System.Windows.Forms.Label();
            this.lblFromDt = new System.Windows.Forms.Label();
            this.rbtnValidDt = new System.Windows.Forms.RadioButton();
            this.rbtnUnlimitedDt = new System.Windows.Forms.RadioButton();
            this.dEnd = new System.Windows.Forms.DateTimePicker();
            this.grpWeek = new System.Windows.Forms.GroupBox();
            this.chbW7 = new System.Windows.Forms.CheckBox();
            this.chbW6 = new System.Windows.Forms.CheckBox();
            this.chbW5 = new System.Windows.Forms.CheckBox();
            this.chbW4 = new System.Windows.Forms.CheckBox();
            this.chbW3 = new System.Windows.Forms.CheckBox();
            this.chbW2 = new System.Windows.Forms.CheckBox();
            this.chbW1 = new System.Windows.Forms.CheckBox();
            this.rbtnValidWeek = new System.Windows.Forms.RadioButton();
            this.rbtnUnlimitedWeek = new System.Windows.Forms.RadioButton();
            this.lblDoDt = new System.Windows.Forms.Label();
            this.lblD = new System.Windows.Forms.Label();
            this.tkbBright = new System.Windows.Forms.TrackBar();
            this.lblBright = new System.Windows.Forms.Label();
            this.panPower = new System.Windows.Forms.Panel();
            this.chbP6 = new System.Windows.Forms.CheckBox();
            this.chbP5 = new System.Windows.Forms.CheckBox();
            this.chbP4 = new System.Windows.Forms.CheckBox();
            this.chbP3 = new System.Windows.Forms.CheckBox();
            this.chbP2 = new System.Windows.Forms.CheckBox();
            this.chbP1 = new System.Windows.Forms.CheckBox();
            this.chbAllPower = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.instructnum)).BeginInit();
            this.grpValidDt.SuspendLayout();
            this.grpWeek.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkbBright)).BeginInit();
            this.panPower.SuspendLayout();
            this.SuspendLayout();
            // 
            // tEnd
            // 
            this.tEnd.CustomFormat = "H:mm:ss";
            this.tEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.tEnd.Location = new System.Drawing.Point(250, 56);
            this.tEnd.Name = "tEnd";
            this.tEnd.ShowUpDown = true;
            this.tEnd.Size = new System.Drawing.Size(95, 22);
            this.tEnd.TabIndex = 7;
            // 
            // tStart
            // 
            this.tStart.CustomFormat = "H:mm:ss";
            this.tStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.tStart.Location = new System.Drawing.Point(125, 56);
            this.tStart.Name = "tStart";
            this.tStart.ShowUpDown = true;
            this.tStart.Size = new System.Drawing.Size(95, 22);
            this.tStart.TabIndex = 5;
            // 
            // dStart
            // 
            this.dStart.CustomFormat = "yyyy-MM-dd";
            this.dStart.Enabled = false;
            this.dStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dStart.Location = new System.Drawing.Point(49, 69);
            this.dStart.Name = "dStart";
            this.dStart.Size = new System.Drawing.Size(106, 22);
            this.dStart.TabIndex = 1;
            // 
            // cboInstruct
            // 
            this.cboInstruct.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboInstruct.FormattingEnabled = true;
            this.cboInstruct.Location = new System.Drawing.Point(122, 10);
            this.cboInstruct.Name = "cboInstruct";
            this.cboInstruct.Size = new System.Drawing.Size(332, 22);
            this.cboInstruct.TabIndex = 16;
            this.cboInstruct.SelectedIndexChanged += new System.EventHandler(this.instructsel_SelectedIndexChanged);
            // 
            // instructnum
            // 
            this.instructnum.Location = new System.Drawing.Point(405, 33);
            this.instructnum.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.instructnum.Name = "instructnum";
            this.instructnum.Size = new System.Drawing.Size(50, 22);
            this.instructnum.TabIndex = 17;
            this.instructnum.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.instructnum.ValueChanged += new System.EventHandler(this.instructnum_ValueChanged);
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(122, 33);
            this.txtFile.Name = "txtFile";
            this.txtFile.ReadOnly = true;
            this.txtFile.Size = new System.Drawing.Size(332, 22);
            this.txtFile.TabIndex = 18;
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(457, 33);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 19;
            this.btnSelect.Text = "select";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.instructfilesel_Click);
            // 
            // bok
            // 
            this.bok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bok.Location = new System.Drawing.Point(113, 251);
            this.bok.Name = "bok";
            this.bok.Size = new System.Drawing.Size(75, 23);
            this.bok.TabIndex = 20;
            this.bok.Text = "OK";
            this.bok.UseVisualStyleBackColor = true;
            this.bok.Click += new System.EventHandler(this.bok_Click);
            // 
            // besc
            // 
            this.besc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.besc.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.besc.Location = new System.Drawing.Point(372, 251);
            this.besc.Name = "besc";
            this.besc.Size = new System.Drawing.Size(75, 23);
            this.besc.TabIndex = 21;
            this.besc.Text = "Cancel";
            this.besc.UseVisualStyleBackColor = true;
            // 
            // instructlbl
            // 
            this.instructlbl.AutoSize = true;
            this.instructlbl.BackColor = System.Drawing.Color.Transparent;
            this.instructlbl.Location = new System.Drawing.Point(12, 13);
            this.instructlbl.Name = "instructlbl";
            this.instructlbl.Size = new System.Drawing.Size(48, 14);
            this.instructlbl.TabIndex = 15;
            this.instructlbl.Text = "instruct";
            // 
            // lblXmml
            // 
            this.lblXmml.AutoSize = true;
            this.lblXmml.Location = new System.Drawing.Point(12, 36);
            this.lblXmml.Name = "lblXmml";
            this.lblXmml.Size = new System.Drawing.Size(51, 14);
            this.lblXmml.TabIndex = 27;
            this.lblXmml.Text = "file path";
            // 
            // grpValidDt
            // 
            this.grpValidDt.Controls.Add(this.lblStopDt);
            this.grpValidDt.Controls.Add(this.lblFromDt);
            this.grpValidDt.Controls.Add(this.rbtnValidDt);
            this.grpValidDt.Controls.Add(this.rbtnUnlimitedDt);
            this.grpValidDt.Controls.Add(this.dStart);
            this.grpValidDt.Controls.Add(this.dEnd);
            this.grpValidDt.Location = new System.Drawing.Point(13, 89);
            this.grpValidDt.Name = "grpValidDt";
            this.grpValidDt.Size = new System.Drawing.Size(195, 156);
            this.grpValidDt.TabIndex = 31;
            this.grpValidDt.TabStop = false;
            this.grpValidDt.Text = "valid date";
            // 
            // lblStopDt
            // 
            this.lblStopDt.AutoSize = true;
            this.lblStopDt.Location = new System.Drawing.Point(11, 103);
            this.lblStopDt.Name = "lblStopDt";
            this.lblStopDt.Size = new System.Drawing.Size(19, 14);
            this.lblStopDt.TabIndex = 8;
            this.lblStopDt.Text = "to";
            // 
            // lblFromDt
            // 
            this.lblFromDt.AutoSize = true;
            this.lblFromDt.Location = new System.Drawing.Point(11, 72);
            this.lblFromDt.Name = "lblFromDt";
            this.lblFromDt.Size = new System.Drawing.Size(32, 14);
            this.lblFromDt.TabIndex = 8;
            this.lblFromDt.Text = "from";
            // 
            // rbtnValidDt
            // 
            this.rbtnValidDt.AutoSize = true;
            this.rbtnValidDt.Location = new System.Drawing.Point(14, 44);
            this.rbtnValidDt.Name = "rbtnValidDt";
            this.rbtnValidDt.Size = new System.Drawing.Size(77, 18);
            this.rbtnValidDt.TabIndex = 0;
            this.rbtnValidDt.Text = "valid date";
            this.rbtnValidDt.UseVisualStyleBackColor = true;
            this.rbtnValidDt.CheckedChanged += new System.EventHandler(this.rbtnValidDt_CheckedChanged);
            // 
            // rbtnUnlimitedDt
            // 
            this.rbtnUnlimitedDt.AutoSize = true;
            this.rbtnUnlimitedDt.Checked = true;
            this.rbtnUnlimitedDt.Location = new System.Drawing.Point(14, 20);
            this.rbtnUnlimitedDt.Name = "rbtnUnlimitedDt";
            this.rbtnUnlimitedDt.Size = new System.Drawing.Size(74, 18);
            this.rbtnUnlimitedDt.TabIndex = 0;
            this.rbtnUnlimitedDt.TabStop = true;
            this.rbtnUnlimitedDt.Text = "unlimited";
            this.rbtnUnlimitedDt.UseVisualStyleBackColor = true;
            // 
            // dEnd
            // 
            this.dEnd.CustomFormat = "yyyy-MM-dd";
            this.dEnd.Enabled = false;
            this.dEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dEnd.Location = new System.Drawing.Point(49, 99);
            this.dEnd.Name = "dEnd";
            this.dEnd.Size = new System.Drawing.Size(106, 22);
            this.dEnd.TabIndex = 3;
            // 
            // grpWeek
            // 
            this.grpWeek.Controls.Add(this.chbW7);
            this.grpWeek.Controls.Add(this.chbW6);
            this.grpWeek.Controls.Add(this.chbW5);
            this.grpWeek.Controls.Add(this.chbW4);
            this.grpWeek.Controls.Add(this.chbW3);
            this.grpWeek.Controls.Add(this.chbW2);
            this.grpWeek.Controls.Add(this.chbW1);
            this.grpWeek.Controls.Add(this.rbtnValidWeek);
            this.grpWeek.Controls.Add(this.rbtnUnlimitedWeek);
            this.grpWeek.Location = new System.Drawing.Point(238, 89);
            this.grpWeek.Name = "grpWeek";
            this.grpWeek.Size = new System.Drawing.Size(246, 156);
            this.grpWeek.TabIndex = 31;
            this.grpWeek.TabStop = false;
            this.grpWeek.Text = "valid date";
            // 
            // chbW7
            // 
            this.chbW7.AutoSize = true;
            this.chbW7.Enabled = false;
            this.chbW7.Location = new System.Drawing.Point(119, 111);
            this.chbW7.Name = "chbW7";
            this.chbW7.Size = new System.Drawing.Size(67, 18);
            this.chbW7.TabIndex = 1;
            this.chbW7.Tag = "1";
            this.chbW7.Text = "week 7";
            this.chbW7.UseVisualStyleBackColor = true;
            // 
            // chbW6
            // 
            this.chbW6.AutoSize = true;
            this.chbW6.Enabled = false;
            this.chbW6.Location = new System.Drawing.Point(119, 90);
            this.chbW6.Name = "chbW6";
            this.chbW6.Size = new System.Drawing.Size(67, 18);
            this.chbW6.TabIndex = 1;
            this.chbW6.Tag = "7";
            this.chbW6.Text = "week 6";
            this.chbW6.UseVisualStyleBackColor = true;
            // 
            // chbW5
            // 
            this.chbW5.AutoSize = true;
            this.chbW5.Enabled = false;
            this.chbW5.Location = new System.Drawing.Point(119, 69);
            this.chbW5.Name = "chbW5";
            this.chbW5.Size = new System.Drawing.Size(67, 18);
            this.chbW5.TabIndex = 1;
            this.chbW5.Tag = "6";
            this.chbW5.Text = "week 5";
            this.chbW5.UseVisualStyleBackColor = true;
            // 
            // chbW4
            // 
            this.chbW4.AutoSize = true;
            this.chbW4.Enabled = false;
            this.chbW4.Location = new System.Drawing.Point(17, 132);
            this.chbW4.Name = "chbW4";
            this.chbW4.Size = new System.Drawing.Size(67, 18);
            this.chbW4.TabIndex = 1;
            this.chbW4.Tag = "5";
            this.chbW4.Text = "week 4";
            this.chbW4.UseVisualStyleBackColor = true;
            // 
            // chbW3
            // 
            this.chbW3.AutoSize = true;
            this.chbW3.Enabled = false;
            this.chbW3.Location = new System.Drawing.Point(17, 111);
            this.chbW3.Name = "chbW3";
            this.chbW3.Size = new System.Drawing.Size(67, 18);
            this.chbW3.TabIndex = 1;
            this.chbW3.Tag = "4";
            this.chbW3.Text = "week 3";
            this.chbW3.UseVisualStyleBackColor = true;
            // 
            // chbW2
            // 
            this.chbW2.AutoSize = true;
            this.chbW2.Enabled = false;
            this.chbW2.Location = new System.Drawing.Point(17, 90);
            this.chbW2.Name = "chbW2";
            this.chbW2.Size = new System.Drawing.Size(67, 18);
            this.chbW2.TabIndex = 1;
            this.chbW2.Tag = "3";
            this.chbW2.Text = "week 2";
            this.chbW2.UseVisualStyleBackColor = true;
            // 
            // chbW1
            // 
            this.chbW1.AutoSize = true;
            this.chbW1.Enabled = false;
            this.chbW1.Location = new System.Drawing.Point(17, 69);
            this.chbW1.Name = "chbW1";
            this.chbW1.Size = new System.Drawing.Size(67, 18);
            this.chbW1.TabIndex = 1;
            this.chbW1.Tag = "2";
            this.chbW1.Text = "week 1";
            this.chbW1.UseVisualStyleBackColor = true;
            // 
            // rbtnValidWeek
            // 
            this.rbtnValidWeek.AutoSize = true;
            this.rbtnValidWeek.Location = new System.Drawing.Point(14, 44);
            this.rbtnValidWeek.Name = "rbtnValidWeek";
            this.rbtnValidWeek.Size = new System.Drawing.Size(82, 18);
            this.rbtnValidWeek.TabIndex = 0;
            this.rbtnValidWeek.Text = "valid week";
            this.rbtnValidWeek.UseVisualStyleBackColor = true;
            this.rbtnValidWeek.CheckedChanged += new System.EventHandler(this.rbtnValidWeek_CheckedChanged);
            // 
            // rbtnUnlimitedWeek
            // 
            this.rbtnUnlimitedWeek.AutoSize = true;
            this.rbtnUnlimitedWeek.Checked = true;
            this.rbtnUnlimitedWeek.Location = new System.Drawing.Point(14, 20);
            this.rbtnUnlimitedWeek.Name = "rbtnUnlimitedWeek";
            this.rbtnUnlimitedWeek.Size = new System.Drawing.Size(74, 18);
            this.rbtnUnlimitedWeek.TabIndex = 0;
            this.rbtnUnlimitedWeek.TabStop = true;
            this.rbtnUnlimitedWeek.Text = "unlimited";
            this.rbtnUnlimitedWeek.UseVisualStyleBackColor = true;
            // 
            // lblDoDt
            // 
            this.lblDoDt.AutoSize = true;
            this.lblDoDt.BackColor = System.Drawing.Color.Transparent;
            this.lblDoDt.Location = new System.Drawing.Point(12, 61);
            this.lblDoDt.Name = "lblDoDt";
            this.lblDoDt.Size = new System.Drawing.Size(89, 14);
            this.lblDoDt.TabIndex = 34;
            this.lblDoDt.Text = "execution time";
            // 
            // lblD
            // 
            this.lblD.AutoSize = true;
            this.lblD.Location = new System.Drawing.Point(223, 60);
            this.lblD.Name = "lblD";
            this.lblD.Size = new System.Drawing.Size(24, 14);
            this.lblD.TabIndex = 35;
            this.lblD.Text = "-->";
            // 
            // tkbBright
            // 
            this.tkbBright.AutoSize = false;
            this.tkbBright.LargeChange = 1;
            this.tkbBright.Location = new System.Drawing.Point(113, 36);
            this.tkbBright.Margin = new System.Windows.Forms.Padding(0);
            this.tkbBright.Maximum = 100;
            this.tkbBright.Name = "tkbBright";
            this.tkbBright.Size = new System.Drawing.Size(293, 20);
            this.tkbBright.TabIndex = 36;
            this.tkbBright.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tkbBright.Value = 100;
            this.tkbBright.Scroll += new System.EventHandler(this.tkbBright_Scroll);
            // 
            // lblBright
            // 
            this.lblBright.AutoSize = true;
            this.lblBright.BackColor = System.Drawing.Color.Transparent;
            this.lblBright.Location = new System.Drawing.Point(70, 37);
            this.lblBright.Name = "lblBright";
            this.lblBright.Size = new System.Drawing.Size(40, 14);
            this.lblBright.TabIndex = 37;
            this.lblBright.Text = "100%";
            // 
            // panPower
            // 
            this.panPower.Controls.Add(this.chbP6);
            this.panPower.Controls.Add(this.chbP5);
            this.panPower.Controls.Add(this.chbP4);
            this.panPower.Controls.Add(this.chbP3);
            this.panPower.Controls.Add(this.chbP2);
            this.panPower.Controls.Add(this.chbP1);
            this.panPower.Location = new System.Drawing.Point(113, 33);
            this.panPower.Name = "panPower";
            this.panPower.Size = new System.Drawing.Size(342, 23);
            this.panPower.TabIndex = 34;
            // 
            // chbP6
            // 
            this.chbP6.AutoSize = true;
            this.chbP6.Location = new System.Drawing.Point(288, 3);
            this.chbP6.Name = "chbP6";
            this.chbP6.Size = new System.Drawing.Size(33, 18);
            this.chbP6.TabIndex = 0;
            this.chbP6.Tag = "6";
            this.chbP6.Text = "6";
            this.chbP6.UseVisualStyleBackColor = true;
            this.chbP6.CheckedChanged += new System.EventHandler(this.chbP_CheckedChanged);
            // 
            // chbP5
            // 
            this.chbP5.AutoSize = true;
            this.chbP5.Location = new System.Drawing.Point(232, 3);
            this.chbP5.Name = "chbP5";
            this.chbP5.Size = new System.Drawing.Size(33, 18);
            this.chbP5.TabIndex = 0;
            this.chbP5.Tag = "5";
            this.chbP5.Text = "5";
            this.chbP5.UseVisualStyleBackColor = true;
            this.chbP5.CheckedChanged += new System.EventHandler(this.chbP_CheckedChanged);
            // 
            // chbP4
            // 
            this.chbP4.AutoSize = true;
            this.chbP4.Location = new System.Drawing.Point(176, 3);
            this.chbP4.Name = "chbP4";
            this.chbP4.Size = new System.Drawing.Size(33, 18);
            this.chbP4.TabIndex = 0;
            this.chbP4.Tag = "4";
            this.chbP4.Text = "4";
            this.chbP4.UseVisualStyleBackColor = true;
            this.chbP4.CheckedChanged += new System.EventHandler(this.chbP_CheckedChanged);
            // 
            // chbP3
            // 
            this.chbP3.AutoSize = true;
            this.chbP3.Location = new System.Drawing.Point(120, 3);
            this.chbP3.Name = "chbP3";
            this.chbP3.Size = new System.Drawing.Size(33, 18);
            this.chbP3.TabIndex = 0;
            this.chbP3.Tag = "3";
            this.chbP3.Text = "3";
            this.chbP3.UseVisualStyleBackColor = true;
            this.chbP3.CheckedChanged += new System.EventHandler(this.chbP_CheckedChanged);
            // 
            // chbP2
            // 
            this.chbP2.AutoSize = true;
            this.chbP2.Location = new System.Drawing.Point(64, 3);
            this.chbP2.Name = "chbP2";
            this.chbP2.Size = new System.Drawing.Size(33, 18);
            this.chbP2.TabIndex = 0;
            this.chbP2.Tag = "2";
            this.chbP2.Text = "2";
            this.chbP2.UseVisualStyleBackColor = true;
            this.chbP2.CheckedChanged += new System.EventHandler(this.chbP_CheckedChanged);
            // 
            // chbP1
            // 
            this.chbP1.AutoSize = true;
            this.chbP1.Location = new System.Drawing.Point(8, 3);
            this.chbP1.Name = "chbP1";
            this.chbP1.Size = new System.Drawing.Size(33, 18);
            this.chbP1.TabIndex = 0;
            this.chbP1.Tag = "1";
            this.chbP1.Text = "1";
            this.chbP1.UseVisualStyleBackColor = true;
            this.chbP1.CheckedChanged += new System.EventHandler(this.chbP_CheckedChanged);
            // 
            // chbAllPower
            // 
            this.chbAllPower.AutoSize = true;
            this.chbAllPower.Location = new System.Drawing.Point(97, 38);
            this.chbAllPower.Name = "chbAllPower";
            this.chbAllPower.Size = new System.Drawing.Size(15, 14);
            this.chbAllPower.TabIndex = 38;
            this.chbAllPower.UseVisualStyleBackColor = true;
            this.chbAllPower.CheckedChanged += new System.EventHandler(this.chbAllPower_CheckedChanged);
            // 
            // PlanSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(532, 276);
            this.Controls.Add(this.chbAllPower);
            this.Controls.Add(this.panPower);
            this.Controls.Add(this.lblBright);
            this.Controls.Add(this.tkbBright);
            this.Controls.Add(this.lblD);
            this.Controls.Add(this.lblDoDt);
            this.Controls.Add(this.grpWeek);
            this.Controls.Add(this.grpValidDt);
            this.Controls.Add(this.tEnd);
            this.Controls.Add(this.tStart);
            this.Controls.Add(this.lblXmml);
            this.Controls.Add(this.besc);
            this.Controls.Add(this.instructlbl);
            this.Controls.Add(this.bok);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.instructnum);
            this.Controls.Add(this.cboInstruct);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlanSet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.winPlaySchedule_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.instructnum)).EndInit();
            this.grpValidDt.ResumeLayout(false);
            this.grpValidDt.PerformLayout();
            this.grpWeek.ResumeLayout(false);
            this.grpWeek.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tkbBright)).EndInit();
            this.panPower.ResumeLayout(false);
            this.panPower.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DateTimePicker tEnd;
        private System.Windows.Forms.DateTimePicker tStart;
        private System.Windows.Forms.DateTimePicker dStart;
        private System.Windows.Forms.ComboBox cboInstruct;
        private System.Windows.Forms.NumericUpDown instructnum;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button bok;
        private System.Windows.Forms.Button besc;
        private System.Windows.Forms.Label instructlbl;
        private System.Windows.Forms.Label lblXmml;
        private System.Windows.Forms.GroupBox grpValidDt;
        private System.Windows.Forms.RadioButton rbtnUnlimitedDt;
        private System.Windows.Forms.RadioButton rbtnValidDt;
        private System.Windows.Forms.GroupBox grpWeek;
        private System.Windows.Forms.RadioButton rbtnUnlimitedWeek;
        private System.Windows.Forms.Label lblStopDt;
        private System.Windows.Forms.Label lblFromDt;
        private System.Windows.Forms.RadioButton rbtnValidWeek;
        private System.Windows.Forms.CheckBox chbW2;
        private System.Windows.Forms.CheckBox chbW1;
        private System.Windows.Forms.CheckBox chbW6;
        private System.Windows.Forms.CheckBox chbW5;
        private System.Windows.Forms.CheckBox chbW4;
        private System.Windows.Forms.CheckBox chbW3;
        private System.Windows.Forms.CheckBox chbW7;
        private System.Windows.Forms.DateTimePicker dEnd;
        private System.Windows.Forms.Label lblDoDt;
        private System.Windows.Forms.Label lblD;
        private System.Windows.Forms.TrackBar tkbBright;
        private System.Windows.Forms.Label lblBright;
        private System.Windows.Forms.Panel panPower;
        private System.Windows.Forms.CheckBox chbP1;
        private System.Windows.Forms.CheckBox chbP6;
        private System.Windows.Forms.CheckBox chbP5;
        private System.Windows.Forms.CheckBox chbP4;
        private System.Windows.Forms.CheckBox chbP3;
        private System.Windows.Forms.CheckBox chbP2;
        private System.Windows.Forms.CheckBox chbAllPower;
    }
}
