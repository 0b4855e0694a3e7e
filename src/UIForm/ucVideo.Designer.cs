namespace elvelia.UIForm
{
    partial class ucVideo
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
            this.capvideosel = new System.Windows.Forms.ComboBox();
            this.capvideolbl = new System.Windows.Forms.Label();
            this.capaudiosel = new System.Windows.Forms.ComboBox();
            this.capaudiolbl = new System.Windows.Forms.Label();
            this.capinputsel = new System.Windows.Forms.ComboBox();
            this.capinputlbl = new System.Windows.Forms.Label();
            this.capdeinterlacechk = new System.Windows.Forms.CheckBox();
            this.capchannellbl = new System.Windows.Forms.Label();
            this.capstandardsel = new System.Windows.Forms.ComboBox();
            this.capstandardlbl = new System.Windows.Forms.Label();
            this.extVideoGroupBox = new System.Windows.Forms.GroupBox();
            this.chbMute = new System.Windows.Forms.CheckBox();
            this.cnCapchannel = new elvelia.CControl.ccNumTxt();
            this.extVideoGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // capvideosel
            // 
            this.capvideosel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.capvideosel.DropDownWidth = 100;
            this.capvideosel.FormattingEnabled = true;
            this.capvideosel.Location = new System.Drawing.Point(105, 13);
            this.capvideosel.Name = "capvideosel";
            this.capvideosel.Size = new System.Drawing.Size(175, 22);
            this.capvideosel.TabIndex = 1;
            this.capvideosel.SelectedIndexChanged += new System.EventHandler(this.capvideosel_SelectedIndexChanged);
            // 
            // capvideolbl
            // 
            this.capvideolbl.AutoSize = true;
            this.capvideolbl.BackColor = System.Drawing.Color.Transparent;
            this.capvideolbl.Location = new System.Drawing.Point(6, 13);
            this.capvideolbl.Name = "capvideolbl";
            this.capvideolbl.Size = new System.Drawing.Size(75, 14);
            this.capvideolbl.TabIndex = 0;
            this.capvideolbl.Text = "video device";
            this.capvideolbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // capaudiosel
            // 
            this.capaudiosel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.capaudiosel.DropDownWidth = 100;
            this.capaudiosel.FormattingEnabled = true;
            this.capaudiosel.Location = new System.Drawing.Point(105, 41);
            this.capaudiosel.Name = "capaudiosel";
            this.capaudiosel.Size = new System.Drawing.Size(175, 22);
            this.capaudiosel.TabIndex = 2;
            this.capaudiosel.SelectedIndexChanged += new System.EventHandler(this.capaudiosel_SelectedIndexChanged);
            // 
            // capaudiolbl
            // 
            this.capaudiolbl.AutoSize = true;
            this.capaudiolbl.BackColor = System.Drawing.Color.Transparent;
            this.capaudiolbl.Location = new System.Drawing.Point(6, 41);
            this.capaudiolbl.Name = "capaudiolbl";
            this.capaudiolbl.Size = new System.Drawing.Size(75, 14);
            this.capaudiolbl.TabIndex = 0;
            this.capaudiolbl.Text = "audio device";
            this.capaudiolbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // capinputsel
            // 
            this.capinputsel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.capinputsel.DropDownWidth = 100;
            this.capinputsel.FormattingEnabled = true;
            this.capinputsel.Location = new System.Drawing.Point(105, 69);
            this.capinputsel.Name = "capinputsel";
            this.capinputsel.Size = new System.Drawing.Size(175, 22);
            this.capinputsel.TabIndex = 3;
            this.capinputsel.SelectedIndexChanged += new System.EventHandler(this.capinputsel_SelectedIndexChanged);
            // 
            // capinputlbl
            // 
            this.capinputlbl.AutoSize = true;
            this.capinputlbl.BackColor = System.Drawing.Color.Transparent;
            this.capinputlbl.Location = new System.Drawing.Point(6, 69);
            this.capinputlbl.Name = "capinputlbl";
            this.capinputlbl.Size = new System.Drawing.Size(68, 14);
            this.capinputlbl.TabIndex = 0;
            this.capinputlbl.Text = "video input";
            this.capinputlbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // capdeinterlacechk
            // 
            this.capdeinterlacechk.AutoSize = true;
            this.capdeinterlacechk.BackColor = System.Drawing.Color.Transparent;
            this.capdeinterlacechk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.capdeinterlacechk.Location = new System.Drawing.Point(9, 127);
            this.capdeinterlacechk.Name = "capdeinterlacechk";
            this.capdeinterlacechk.Size = new System.Drawing.Size(84, 18);
            this.capdeinterlacechk.TabIndex = 5;
            this.capdeinterlacechk.Text = "deinterlace";
            this.capdeinterlacechk.UseVisualStyleBackColor = false;
            this.capdeinterlacechk.CheckedChanged += new System.EventHandler(this.capdeinterlacechk_CheckedChanged);
            // 
            // capchannellbl
            // 
            this.capchannellbl.AutoSize = true;
            this.capchannellbl.BackColor = System.Drawing.Color.Transparent;
            this.capchannellbl.Location = new System.Drawing.Point(118, 129);
            this.capchannellbl.Name = "capchannellbl";
            this.capchannellbl.Size = new System.Drawing.Size(49, 14);
            this.capchannellbl.TabIndex = 0;
            this.capchannellbl.Text = "channel";
            this.capchannellbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // capstandardsel
            // 
            this.capstandardsel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.capstandardsel.DropDownWidth = 100;
            this.capstandardsel.FormattingEnabled = true;
            this.capstandardsel.Location = new System.Drawing.Point(105, 97);
            this.capstandardsel.Name = "capstandardsel";
            this.capstandardsel.Size = new System.Drawing.Size(175, 22);
            this.capstandardsel.TabIndex = 4;
            this.capstandardsel.SelectedIndexChanged += new System.EventHandler(this.capstandardsel_SelectedIndexChanged);
            // 
            // capstandardlbl
            // 
            this.capstandardlbl.AutoSize = true;
            this.capstandardlbl.BackColor = System.Drawing.Color.Transparent;
            this.capstandardlbl.Location = new System.Drawing.Point(6, 97);
            this.capstandardlbl.Name = "capstandardlbl";
            this.capstandardlbl.Size = new System.Drawing.Size(87, 14);
            this.capstandardlbl.TabIndex = 0;
            this.capstandardlbl.Text = "video standard";
            this.capstandardlbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // extVideoGroupBox
            // 
            this.extVideoGroupBox.Controls.Add(this.chbMute);
            this.extVideoGroupBox.Controls.Add(this.cnCapchannel);
            this.extVideoGroupBox.Controls.Add(this.capvideosel);
            this.extVideoGroupBox.Controls.Add(this.capstandardsel);
            this.extVideoGroupBox.Controls.Add(this.capvideolbl);
            this.extVideoGroupBox.Controls.Add(this.capstandardlbl);
            this.extVideoGroupBox.Controls.Add(this.capaudiolbl);
            this.extVideoGroupBox.Controls.Add(this.capinputsel);
            this.extVideoGroupBox.Controls.Add(this.capdeinterlacechk);
            this.extVideoGroupBox.Controls.Add(this.capchannellbl);
            this.extVideoGroupBox.Controls.Add(this.capaudiosel);
            this.extVideoGroupBox.Controls.Add(this.capinputlbl);
            this.extVideoGroupBox.Location = new System.Drawing.Point(6, 0);
            this.extVideoGroupBox.Name = "extVideoGroupBox";
            this.extVideoGroupBox.Size = new System.Drawing.Size(291, 152);
            this.extVideoGroupBox.TabIndex = 0;
            this.extVideoGroupBox.TabStop = false;
            // 
            // chbMute
            // 
            this.chbMute.AutoSize = true;
            this.chbMute.Location = new System.Drawing.Point(221, 127);
            this.chbMute.Name = "chbMute";
            this.chbMute.Size = new System.Drawing.Size(55, 18);
            this.chbMute.TabIndex = 8;
            this.chbMute.Text = "mute";
            this.chbMute.UseVisualStyleBackColor = true;
            this.chbMute.CheckedChanged += new System.EventHandler(this.chbMute_CheckedChanged);
            // 
            // cnCapchannel
            // 
            this.cnCapchannel.bNegSign = false;
            this.cnCapchannel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cnCapchannel.Font = new System.Drawing.Font("Tahoma", 8.5F);
            this.cnCapchannel.iMax = 255;
            this.cnCapchannel.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.cnCapchannel.iMin = 0;
            this.cnCapchannel.Location = new System.Drawing.Point(180, 126);
            this.cnCapchannel.MaximumSize = new System.Drawing.Size(150, 20);
            this.cnCapchannel.MaxLength = 3;
            this.cnCapchannel.MinimumSize = new System.Drawing.Size(25, 17);
            this.cnCapchannel.Name = "cnCapchannel";
            this.cnCapchannel.ShortcutsEnabled = false;
            this.cnCapchannel.Size = new System.Drawing.Size(35, 20);
            this.cnCapchannel.TabIndex = 6;
            this.cnCapchannel.Text = "0";
            this.cnCapchannel.WordWrap = false;
            this.cnCapchannel.textModifyEvent += new elvelia.CControl.ccNumTxt.TextModifyEvent(this.cnCapchannel_textModifyEvent);
            // 
            // ucVideo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.Controls.Add(this.extVideoGroupBox);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "ucVideo";
            this.Size = new System.Drawing.Size(307, 153);
            this.extVideoGroupBox.ResumeLayout(false);
            this.extVideoGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox capvideosel;
        private System.Windows.Forms.Label capvideolbl;
        private System.Windows.Forms.ComboBox capaudiosel;
        private System.Windows.Forms.Label capaudiolbl;
        private System.Windows.Forms.ComboBox capinputsel;
        private System.Windows.Forms.Label capinputlbl;
        private System.Windows.Forms.CheckBox capdeinterlacechk;
        private System.Windows.Forms.Label capchannellbl;
        private System.Windows.Forms.ComboBox capstandardsel;
        private System.Windows.Forms.Label capstandardlbl;
        private System.Windows.Forms.GroupBox extVideoGroupBox;
        private elvelia.CControl.ccNumTxt cnCapchannel;
        private System.Windows.Forms.CheckBox chbMute;
    }
}
