
namespace elvelia.UIForm
{
    partial class ucComplexMatter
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
            this.lblMatter = new System.Windows.Forms.Label();
            this.ofg = new System.Windows.Forms.OpenFileDialog();
            this.uicSensor = new uiImgLink();
            this.uicSubtitle = new uiImgLink();
            this.uicClock = new uiImgLink();
            this.uicAvcap = new uiImgLink();
            this.uicWeb = new uiImgLink();
            this.uicWeather = new uiImgLink();
            this.uicTimer = new uiImgLink();
            this.uicDclock = new uiImgLink();
            this.uicTable = new uiImgLink();
            this.uicStatic = new uiImgLink();
            this.uicRtf = new uiImgLink();
            this.uicFiles = new uiImgLink();
            this.SuspendLayout();
            // 
            // lblMatter
            // 
            this.lblMatter.AutoSize = true;
            this.lblMatter.ForeColor = System.Drawing.Color.Blue;
            this.lblMatter.Location = new System.Drawing.Point(10, 7);
            this.lblMatter.Name = "lblMatter";
            this.lblMatter.Size = new System.Drawing.Size(73, 13);
            this.lblMatter.TabIndex = 15;
            this.lblMatter.Text = "create matter";
            // 
            // ofg
            // 
            this.ofg.Multiselect = true;
            // 
            // uicSensor
            // 
            this.uicSensor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicSensor.ImgBack = null;
            this.uicSensor.Location = new System.Drawing.Point(164, 101);
            this.uicSensor.Name = "uicSensor";
            this.uicSensor.Size = new System.Drawing.Size(85, 22);
            this.uicSensor.sText = "sensor";
            this.uicSensor.TabIndex = 18;
            this.uicSensor.Tag = "sensor";
            this.uicSensor.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // uicSubtitle
            // 
            this.uicSubtitle.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicSubtitle.ImgBack = null;
            this.uicSubtitle.Location = new System.Drawing.Point(164, 67);
            this.uicSubtitle.Name = "uicSubtitle";
            this.uicSubtitle.Size = new System.Drawing.Size(90, 22);
            this.uicSubtitle.sText = "subtitle";
            this.uicSubtitle.TabIndex = 17;
            this.uicSubtitle.Tag = "subtitle";
            this.uicSubtitle.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // uicClock
            // 
            this.uicClock.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicClock.ImgBack = null;
            this.uicClock.Location = new System.Drawing.Point(8, 135);
            this.uicClock.Name = "uicClock";
            this.uicClock.Size = new System.Drawing.Size(76, 22);
            this.uicClock.sText = "clock";
            this.uicClock.TabIndex = 28;
            this.uicClock.Tag = "clock";
            this.uicClock.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // uicAvcap
            // 
            this.uicAvcap.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicAvcap.ImgBack = null;
            this.uicAvcap.Location = new System.Drawing.Point(8, 203);
            this.uicAvcap.Name = "uicAvcap";
            this.uicAvcap.Size = new System.Drawing.Size(81, 22);
            this.uicAvcap.sText = "avcap";
            this.uicAvcap.TabIndex = 21;
            this.uicAvcap.Tag = "avcap";
            this.uicAvcap.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // uicWeb
            // 
            this.uicWeb.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicWeb.ImgBack = null;
            this.uicWeb.Location = new System.Drawing.Point(164, 169);
            this.uicWeb.Name = "uicWeb";
            this.uicWeb.Size = new System.Drawing.Size(70, 22);
            this.uicWeb.sText = "web";
            this.uicWeb.TabIndex = 29;
            this.uicWeb.Tag = "web";
            this.uicWeb.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // uicWeather
            // 
            this.uicWeather.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicWeather.ImgBack = null;
            this.uicWeather.Location = new System.Drawing.Point(164, 203);
            this.uicWeather.Name = "uicWeather";
            this.uicWeather.Size = new System.Drawing.Size(94, 22);
            this.uicWeather.sText = "weather";
            this.uicWeather.TabIndex = 22;
            this.uicWeather.Tag = "weather";
            this.uicWeather.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // uicTimer
            // 
            this.uicTimer.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicTimer.ImgBack = null;
            this.uicTimer.Location = new System.Drawing.Point(164, 135);
            this.uicTimer.Name = "uicTimer";
            this.uicTimer.Size = new System.Drawing.Size(78, 22);
            this.uicTimer.sText = "timer";
            this.uicTimer.TabIndex = 20;
            this.uicTimer.Tag = "timer";
            this.uicTimer.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // uicDclock
            // 
            this.uicDclock.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicDclock.ImgBack = null;
            this.uicDclock.Location = new System.Drawing.Point(8, 169);
            this.uicDclock.Name = "uicDclock";
            this.uicDclock.Size = new System.Drawing.Size(83, 22);
            this.uicDclock.sText = "dclock";
            this.uicDclock.TabIndex = 19;
            this.uicDclock.Tag = "dclock";
            this.uicDclock.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // uicTable
            // 
            this.uicTable.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicTable.ImgBack = null;
            this.uicTable.Location = new System.Drawing.Point(8, 101);
            this.uicTable.Name = "uicTable";
            this.uicTable.Size = new System.Drawing.Size(76, 22);
            this.uicTable.sText = "table";
            this.uicTable.TabIndex = 27;
            this.uicTable.Tag = "table";
            this.uicTable.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // uicStatic
            // 
            this.uicStatic.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicStatic.ImgBack = null;
            this.uicStatic.Location = new System.Drawing.Point(164, 33);
            this.uicStatic.Name = "uicStatic";
            this.uicStatic.Size = new System.Drawing.Size(79, 22);
            this.uicStatic.sText = "static";
            this.uicStatic.TabIndex = 16;
            this.uicStatic.Tag = "static";
            this.uicStatic.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // uicRtf
            // 
            this.uicRtf.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.uicRtf.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicRtf.ImgBack = null;
            this.uicRtf.Location = new System.Drawing.Point(8, 67);
            this.uicRtf.Name = "uicRtf";
            this.uicRtf.Size = new System.Drawing.Size(95, 22);
            this.uicRtf.sText = "rich text";
            this.uicRtf.TabIndex = 25;
            this.uicRtf.Tag = "rtext";
            this.uicRtf.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // uicFiles
            // 
            this.uicFiles.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.uicFiles.Font = new System.Drawing.Font("Tahoma", 8F);
            this.uicFiles.ImgBack = null;
            this.uicFiles.Location = new System.Drawing.Point(8, 33);
            this.uicFiles.Name = "uicFiles";
            this.uicFiles.Size = new System.Drawing.Size(70, 22);
            this.uicFiles.sText = "files";
            this.uicFiles.TabIndex = 24;
            this.uicFiles.Tag = "files";
            this.uicFiles.click += new uiImgLink.DelClick(this.uicCreate_click);
            // 
            // ucComplexMatter
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.Controls.Add(this.uicSensor);
            this.Controls.Add(this.uicSubtitle);
            this.Controls.Add(this.uicClock);
            this.Controls.Add(this.uicAvcap);
            this.Controls.Add(this.uicWeb);
            this.Controls.Add(this.uicWeather);
            this.Controls.Add(this.uicTimer);
            this.Controls.Add(this.uicDclock);
            this.Controls.Add(this.uicTable);
            this.Controls.Add(this.uicStatic);
            this.Controls.Add(this.uicRtf);
            this.Controls.Add(this.uicFiles);
            this.Controls.Add(this.lblMatter);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Name = "ucComplexMatter";
            this.Size = new System.Drawing.Size(302, 234);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private uiImgLink uicSensor;
        private uiImgLink uicSubtitle;
        private uiImgLink uicClock;
        private uiImgLink uicAvcap;
        private uiImgLink uicWeb;
        private uiImgLink uicWeather;
        private uiImgLink uicTimer;
        private uiImgLink uicDclock;
        private uiImgLink uicTable;
        private uiImgLink uicStatic;
        private uiImgLink uicRtf;
        private uiImgLink uicFiles;
        private System.Windows.Forms.Label lblMatter;
        private System.Windows.Forms.OpenFileDialog ofg;
    }
}
