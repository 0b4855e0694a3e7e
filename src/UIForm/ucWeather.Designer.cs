namespace elvelia.UIForm
{
    partial class ucWeather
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
            this.cboProvince = new System.Windows.Forms.ComboBox();
            this.cboCity = new System.Windows.Forms.ComboBox();
            this.chkCity = new System.Windows.Forms.CheckBox();
            this.chkTempdiff = new System.Windows.Forms.CheckBox();
            this.chkWindpower = new System.Windows.Forms.CheckBox();
            this.chkAir = new System.Windows.Forms.CheckBox();
            this.chkUV = new System.Windows.Forms.CheckBox();
            this.chkTemperature = new System.Windows.Forms.CheckBox();
            this.chkHumidity = new System.Windows.Forms.CheckBox();
            this.chkAirPress = new System.Windows.Forms.CheckBox();
            this.cboArea = new System.Windows.Forms.ComboBox();
            this.txtGas = new System.Windows.Forms.TextBox();
            this.txtTemp = new System.Windows.Forms.TextBox();
            this.txtAir = new System.Windows.Forms.TextBox();
            this.txtTempdiff = new System.Windows.Forms.TextBox();
            this.txtHumi = new System.Windows.Forms.TextBox();
            this.txtUV = new System.Windows.Forms.TextBox();
            this.txtWind = new System.Windows.Forms.TextBox();
            this.txtCity = new System.Windows.Forms.TextBox();
            this.grpWeather = new System.Windows.Forms.GroupBox();
            this.grpWeather.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboProvince
            // 
            this.cboProvince.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProvince.FormattingEnabled = true;
            this.cboProvince.Items.AddRange(new object[] {
            "北京市",
            "上海市",
            "天津市",
            "香港特别行政区",
            "澳门特别行政区",
            "台湾省",
            "黑龙江省",
            "吉林省",
            "辽宁省",
            "内蒙古自治区",
            "河北省",
            "河南省",
            "山东省",
            "山西省",
            "江苏省",
            "安徽省",
            "浙江省",
            "福建省",
            "湖北省",
            "湖南省",
            "江西省",
            "广东省",
            "广西壮族自治区",
            "宁夏回族自治区",
            "陕西省",
            "甘肃省",
            "四川省",
            "重庆市",
            "贵州省",
            "海南省",
            "云南省",
            "青海省",
            "新疆维吾尔自治区",
            "西藏自治区"});
            this.cboProvince.Location = new System.Drawing.Point(5, 12);
            this.cboProvince.Name = "cboProvince";
            this.cboProvince.Size = new System.Drawing.Size(75, 21);
            this.cboProvince.TabIndex = 1;
            this.cboProvince.SelectedIndexChanged += new System.EventHandler(this.cbProvince_SelectedIndexChanged);
            // 
            // cboCity
            // 
            this.cboCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCity.FormattingEnabled = true;
            this.cboCity.Location = new System.Drawing.Point(99, 12);
            this.cboCity.Name = "cboCity";
            this.cboCity.Size = new System.Drawing.Size(94, 21);
            this.cboCity.TabIndex = 2;
            this.cboCity.SelectedIndexChanged += new System.EventHandler(this.cbCity_SelectedIndexChanged);
            // 
            // chkCity
            // 
            this.chkCity.AutoSize = true;
            this.chkCity.Checked = true;
            this.chkCity.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCity.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkCity.Location = new System.Drawing.Point(7, 41);
            this.chkCity.Name = "chkCity";
            this.chkCity.Size = new System.Drawing.Size(43, 17);
            this.chkCity.TabIndex = 4;
            this.chkCity.Tag = "city";
            this.chkCity.Text = "City";
            this.chkCity.UseVisualStyleBackColor = true;
            this.chkCity.CheckedChanged += new System.EventHandler(this.chbweather_CheckedChanged);
            // 
            // chkTempdiff
            // 
            this.chkTempdiff.AutoSize = true;
            this.chkTempdiff.Checked = true;
            this.chkTempdiff.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTempdiff.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkTempdiff.Location = new System.Drawing.Point(7, 61);
            this.chkTempdiff.Name = "chkTempdiff";
            this.chkTempdiff.Size = new System.Drawing.Size(86, 17);
            this.chkTempdiff.TabIndex = 6;
            this.chkTempdiff.Tag = "tempdiff";
            this.chkTempdiff.Text = "Temperature";
            this.chkTempdiff.UseVisualStyleBackColor = true;
            this.chkTempdiff.CheckedChanged += new System.EventHandler(this.chbweather_CheckedChanged);
            // 
            // chkWindpower
            // 
            this.chkWindpower.AutoSize = true;
            this.chkWindpower.Checked = true;
            this.chkWindpower.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWindpower.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkWindpower.Location = new System.Drawing.Point(9, 103);
            this.chkWindpower.Name = "chkWindpower";
            this.chkWindpower.Size = new System.Drawing.Size(81, 17);
            this.chkWindpower.TabIndex = 10;
            this.chkWindpower.Tag = "wind";
            this.chkWindpower.Text = "Wind power";
            this.chkWindpower.UseVisualStyleBackColor = true;
            this.chkWindpower.CheckedChanged += new System.EventHandler(this.chbweather_CheckedChanged);
            // 
            // chkAir
            // 
            this.chkAir.AutoSize = true;
            this.chkAir.Checked = true;
            this.chkAir.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAir.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkAir.Location = new System.Drawing.Point(9, 81);
            this.chkAir.Name = "chkAir";
            this.chkAir.Size = new System.Drawing.Size(36, 17);
            this.chkAir.TabIndex = 8;
            this.chkAir.Tag = "air";
            this.chkAir.Text = "air";
            this.chkAir.UseVisualStyleBackColor = true;
            this.chkAir.CheckedChanged += new System.EventHandler(this.chbweather_CheckedChanged);
            // 
            // chkUV
            // 
            this.chkUV.AutoSize = true;
            this.chkUV.Checked = true;
            this.chkUV.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUV.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkUV.Location = new System.Drawing.Point(7, 123);
            this.chkUV.Name = "chkUV";
            this.chkUV.Size = new System.Drawing.Size(37, 17);
            this.chkUV.TabIndex = 12;
            this.chkUV.Tag = "uv";
            this.chkUV.Text = "UV";
            this.chkUV.UseVisualStyleBackColor = true;
            this.chkUV.CheckedChanged += new System.EventHandler(this.chbweather_CheckedChanged);
            // 
            // chkTemperature
            // 
            this.chkTemperature.AutoSize = true;
            this.chkTemperature.Checked = true;
            this.chkTemperature.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTemperature.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkTemperature.Location = new System.Drawing.Point(9, 143);
            this.chkTemperature.Name = "chkTemperature";
            this.chkTemperature.Size = new System.Drawing.Size(109, 17);
            this.chkTemperature.TabIndex = 14;
            this.chkTemperature.Tag = "temp";
            this.chkTemperature.Text = "Temperature now";
            this.chkTemperature.UseVisualStyleBackColor = true;
            this.chkTemperature.CheckedChanged += new System.EventHandler(this.chbweather_CheckedChanged);
            // 
            // chkHumidity
            // 
            this.chkHumidity.AutoSize = true;
            this.chkHumidity.Checked = true;
            this.chkHumidity.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkHumidity.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkHumidity.Location = new System.Drawing.Point(7, 165);
            this.chkHumidity.Name = "chkHumidity";
            this.chkHumidity.Size = new System.Drawing.Size(68, 17);
            this.chkHumidity.TabIndex = 16;
            this.chkHumidity.Tag = "humi";
            this.chkHumidity.Text = " Humidity";
            this.chkHumidity.UseVisualStyleBackColor = true;
            this.chkHumidity.CheckedChanged += new System.EventHandler(this.chbweather_CheckedChanged);
            // 
            // chkAirPress
            // 
            this.chkAirPress.AutoSize = true;
            this.chkAirPress.Checked = true;
            this.chkAirPress.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAirPress.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkAirPress.Location = new System.Drawing.Point(9, 184);
            this.chkAirPress.Name = "chkAirPress";
            this.chkAirPress.Size = new System.Drawing.Size(86, 17);
            this.chkAirPress.TabIndex = 18;
            this.chkAirPress.Tag = "gas";
            this.chkAirPress.Text = "gas pressure";
            this.chkAirPress.UseVisualStyleBackColor = true;
            this.chkAirPress.CheckedChanged += new System.EventHandler(this.chbweather_CheckedChanged);
            // 
            // cboArea
            // 
            this.cboArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboArea.FormattingEnabled = true;
            this.cboArea.Location = new System.Drawing.Point(210, 12);
            this.cboArea.Name = "cboArea";
            this.cboArea.Size = new System.Drawing.Size(70, 21);
            this.cboArea.TabIndex = 3;
            // 
            // txtGas
            // 
            this.txtGas.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGas.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtGas.Location = new System.Drawing.Point(162, 183);
            this.txtGas.Name = "txtGas";
            this.txtGas.Size = new System.Drawing.Size(117, 20);
            this.txtGas.TabIndex = 19;
            this.txtGas.Tag = "info8";
            this.txtGas.Text = "气 压   : ";
            this.txtGas.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtTemp
            // 
            this.txtTemp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTemp.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtTemp.Location = new System.Drawing.Point(162, 141);
            this.txtTemp.Name = "txtTemp";
            this.txtTemp.Size = new System.Drawing.Size(117, 20);
            this.txtTemp.TabIndex = 15;
            this.txtTemp.Tag = "info6";
            this.txtTemp.Text = "当前温度: ";
            this.txtTemp.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtAir
            // 
            this.txtAir.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAir.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtAir.Location = new System.Drawing.Point(162, 79);
            this.txtAir.Name = "txtAir";
            this.txtAir.Size = new System.Drawing.Size(117, 20);
            this.txtAir.TabIndex = 9;
            this.txtAir.Tag = "info3";
            this.txtAir.Text = "空气质量: ";
            this.txtAir.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtTempdiff
            // 
            this.txtTempdiff.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTempdiff.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtTempdiff.Location = new System.Drawing.Point(162, 58);
            this.txtTempdiff.Name = "txtTempdiff";
            this.txtTempdiff.Size = new System.Drawing.Size(117, 20);
            this.txtTempdiff.TabIndex = 7;
            this.txtTempdiff.Tag = "info2";
            this.txtTempdiff.Text = "气 温   : ";
            this.txtTempdiff.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtHumi
            // 
            this.txtHumi.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtHumi.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtHumi.Location = new System.Drawing.Point(162, 162);
            this.txtHumi.Name = "txtHumi";
            this.txtHumi.Size = new System.Drawing.Size(117, 20);
            this.txtHumi.TabIndex = 17;
            this.txtHumi.Tag = "info7";
            this.txtHumi.Text = "湿 度   : ";
            this.txtHumi.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtUV
            // 
            this.txtUV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUV.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtUV.Location = new System.Drawing.Point(162, 120);
            this.txtUV.Name = "txtUV";
            this.txtUV.Size = new System.Drawing.Size(117, 20);
            this.txtUV.TabIndex = 13;
            this.txtUV.Tag = "info5";
            this.txtUV.Text = "紫外线  : ";
            this.txtUV.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtWind
            // 
            this.txtWind.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtWind.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtWind.Location = new System.Drawing.Point(162, 99);
            this.txtWind.Name = "txtWind";
            this.txtWind.Size = new System.Drawing.Size(117, 20);
            this.txtWind.TabIndex = 11;
            this.txtWind.Tag = "info4";
            this.txtWind.Text = "风 力   : ";
            this.txtWind.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // txtCity
            // 
            this.txtCity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCity.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtCity.Location = new System.Drawing.Point(162, 37);
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(117, 20);
            this.txtCity.TabIndex = 5;
            this.txtCity.Tag = "info1";
            this.txtCity.Text = "北 京   : ";
            this.txtCity.TextChanged += new System.EventHandler(this.txt_TextChanged);
            // 
            // grpWeather
            // 
            this.grpWeather.Controls.Add(this.chkCity);
            this.grpWeather.Controls.Add(this.cboArea);
            this.grpWeather.Controls.Add(this.chkHumidity);
            this.grpWeather.Controls.Add(this.txtGas);
            this.grpWeather.Controls.Add(this.chkAirPress);
            this.grpWeather.Controls.Add(this.txtTemp);
            this.grpWeather.Controls.Add(this.chkTemperature);
            this.grpWeather.Controls.Add(this.txtAir);
            this.grpWeather.Controls.Add(this.cboProvince);
            this.grpWeather.Controls.Add(this.cboCity);
            this.grpWeather.Controls.Add(this.txtTempdiff);
            this.grpWeather.Controls.Add(this.txtCity);
            this.grpWeather.Controls.Add(this.chkWindpower);
            this.grpWeather.Controls.Add(this.chkUV);
            this.grpWeather.Controls.Add(this.txtHumi);
            this.grpWeather.Controls.Add(this.txtWind);
            this.grpWeather.Controls.Add(this.chkTempdiff);
            this.grpWeather.Controls.Add(this.chkAir);
            this.grpWeather.Controls.Add(this.txtUV);
            this.grpWeather.Location = new System.Drawing.Point(3, -2);
            this.grpWeather.Name = "grpWeather";
            this.grpWeather.Size = new System.Drawing.Size(292, 207);
            this.grpWeather.TabIndex = 0;
            this.grpWeather.TabStop = false;
            // 
            // ucWeather
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(222, 244, 243);
            this.Controls.Add(this.grpWeather);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Name = "ucWeather";
            this.Size = new System.Drawing.Size(305, 211);
            this.grpWeather.ResumeLayout(false);
            this.grpWeather.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cboProvince;
        private System.Windows.Forms.ComboBox cboCity;
        private System.Windows.Forms.CheckBox chkCity;
        private System.Windows.Forms.CheckBox chkTempdiff;
        private System.Windows.Forms.CheckBox chkWindpower;
        private System.Windows.Forms.CheckBox chkAir;
        private System.Windows.Forms.CheckBox chkUV;
        private System.Windows.Forms.CheckBox chkTemperature;
        private System.Windows.Forms.CheckBox chkHumidity;
        private System.Windows.Forms.CheckBox chkAirPress;
        private System.Windows.Forms.TextBox txtGas;
        private System.Windows.Forms.TextBox txtTemp;
        private System.Windows.Forms.TextBox txtAir;
        private System.Windows.Forms.TextBox txtTempdiff;
        private System.Windows.Forms.TextBox txtHumi;
        private System.Windows.Forms.TextBox txtUV;
        private System.Windows.Forms.TextBox txtWind;
        private System.Windows.Forms.TextBox txtCity;
        private System.Windows.Forms.ComboBox cboArea;
        private System.Windows.Forms.GroupBox grpWeather;
    }
}
