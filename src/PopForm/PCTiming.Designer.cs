namespace elvelia.PopForm
{
    partial class PCTiming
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PCTiming));
            this.groBTime = new System.Windows.Forms.GroupBox();
            this.labelCurrentTime = new System.Windows.Forms.Label();
            this.groBTiming = new System.Windows.Forms.GroupBox();
            this.currentTaskLable = new System.Windows.Forms.Label();
            this.groBFun = new System.Windows.Forms.GroupBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.dateTimePickerOperate = new System.Windows.Forms.DateTimePicker();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonRestart = new System.Windows.Forms.Button();
            this.buttonShutDown = new System.Windows.Forms.Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.groBTime.SuspendLayout();
            this.groBTiming.SuspendLayout();
            this.groBFun.SuspendLayout();
            this.SuspendLayout();
            // 
            // groBTime
            // 
            this.groBTime.BackColor = System.Drawing.Color.Transparent;
            this.groBTime.Controls.Add(this.labelCurrentTime);
            this.groBTime.Location = new System.Drawing.Point(12, 2);
            this.groBTime.Name = "groBTime";
            this.groBTime.Size = new System.Drawing.Size(301, 61);
            this.groBTime.TabIndex = 0;
            this.groBTime.TabStop = false;
            this.groBTime.Text = "now time";
            // 
            // labelCurrentTime
            // 
            this.labelCurrentTime.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentTime.Location = new System.Drawing.Point(16, 23);
            this.labelCurrentTime.Name = "labelCurrentTime";
            this.labelCurrentTime.Size = new System.Drawing.Size(268, 24);
            this.labelCurrentTime.TabIndex = 1;
            this.labelCurrentTime.Text = "2";
            this.labelCurrentTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groBTiming
            // 
            this.groBTiming.BackColor = System.Drawing.Color.Transparent;
            this.groBTiming.Controls.Add(this.currentTaskLable);
            this.groBTiming.Location = new System.Drawing.Point(12, 67);
            this.groBTiming.Name = "groBTiming";
            this.groBTiming.Size = new System.Drawing.Size(301, 50);
            this.groBTiming.TabIndex = 6;
            this.groBTiming.TabStop = false;
            this.groBTiming.Text = "currentTask";
            // 
            // currentTaskLable
            // 
            this.currentTaskLable.Location = new System.Drawing.Point(16, 19);
            this.currentTaskLable.Name = "currentTaskLable";
            this.currentTaskLable.Size = new System.Drawing.Size(268, 19);
            this.currentTaskLable.TabIndex = 0;
            this.currentTaskLable.Text = "1";
            this.currentTaskLable.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groBFun
            // 
            this.groBFun.BackColor = System.Drawing.Color.Transparent;
            this.groBFun.Controls.Add(this.buttonOK);
            this.groBFun.Controls.Add(this.labelTitle);
            this.groBFun.Controls.Add(this.dateTimePickerOperate);
            this.groBFun.Controls.Add(this.buttonClear);
            this.groBFun.Controls.Add(this.buttonRestart);
            this.groBFun.Controls.Add(this.buttonShutDown);
            this.groBFun.Location = new System.Drawing.Point(12, 126);
            this.groBFun.Name = "groBFun";
            this.groBFun.Size = new System.Drawing.Size(301, 89);
            this.groBFun.TabIndex = 0;
            this.groBFun.TabStop = false;
            this.groBFun.Text = "Selection function";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(237, 54);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(47, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(16, 59);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(55, 13);
            this.labelTitle.TabIndex = 1;
            this.labelTitle.Text = "关机时间";
            // 
            // dateTimePickerOperate
            // 
            this.dateTimePickerOperate.Checked = false;
            this.dateTimePickerOperate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dateTimePickerOperate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerOperate.Location = new System.Drawing.Point(89, 56);
            this.dateTimePickerOperate.Name = "dateTimePickerOperate";
            this.dateTimePickerOperate.ShowUpDown = true;
            this.dateTimePickerOperate.Size = new System.Drawing.Size(135, 20);
            this.dateTimePickerOperate.TabIndex = 3;
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(209, 19);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 2;
            this.buttonClear.Text = "取消任务";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonRestart
            // 
            this.buttonRestart.Location = new System.Drawing.Point(114, 19);
            this.buttonRestart.Name = "buttonRestart";
            this.buttonRestart.Size = new System.Drawing.Size(75, 23);
            this.buttonRestart.TabIndex = 1;
            this.buttonRestart.Text = "重启";
            this.buttonRestart.UseVisualStyleBackColor = true;
            this.buttonRestart.Click += new System.EventHandler(this.buttonRestart_Click);
            // 
            // buttonShutDown
            // 
            this.buttonShutDown.Location = new System.Drawing.Point(19, 19);
            this.buttonShutDown.Name = "buttonShutDown";
            this.buttonShutDown.Size = new System.Drawing.Size(75, 23);
            this.buttonShutDown.TabIndex = 0;
            this.buttonShutDown.Text = "关机";
            this.buttonShutDown.UseVisualStyleBackColor = true;
            this.buttonShutDown.Click += new System.EventHandler(this.buttonShutDown_Click);
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // PCTiming
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(320, 225);
            this.Controls.Add(this.groBFun);
            this.Controls.Add(this.groBTiming);
            this.Controls.Add(this.groBTime);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PCTiming";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.ComputerForm_Shown);
            this.groBTime.ResumeLayout(false);
            this.groBTiming.ResumeLayout(false);
            this.groBFun.ResumeLayout(false);
            this.groBFun.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groBTime;
        private System.Windows.Forms.GroupBox groBTiming;
        private System.Windows.Forms.GroupBox groBFun;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Label currentTaskLable;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonRestart;
        private System.Windows.Forms.Button buttonShutDown;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.DateTimePicker dateTimePickerOperate;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelCurrentTime;
    }
}
