/*
 * Modal dialog that edits frame settings stored as attributes on the XmlElement given to its
 * constructor. The constructor sets localized captions, loads the style thumbnails into the image
 * list, and copies each attribute into a control while bLoad is set, so style-change handling
 * stays quiet. The owner-drawn style combo shows thumbnails from that image list, keyed by the
 * same strings that are written back as _fstyle. The confirm button writes every control back to
 * the element and closes with OK; the cancel button closes without writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using elvelia.FunctionClass;
using System.Xml;

namespace elvelia.PopForm
{
    public class FrameSet : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owns the image list, so Dispose releases the thumbnails along with the form.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.TextBox txtImg;
        private System.Windows.Forms.Button btnPath;
        private System.Windows.Forms.CheckBox chbWise;
        private System.Windows.Forms.Label lblSpeed;
        private System.Windows.Forms.NumericUpDown nupdSpeed;
        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ImageList imglst;
        private System.Windows.Forms.OpenFileDialog opgfile;
        private System.Windows.Forms.Label lblDisplay;
        private System.Windows.Forms.ComboBox cboDisplayMode;
        private System.Windows.Forms.RadioButton rbtnImg;
        private System.Windows.Forms.RadioButton rbtnColor;
        private System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.CheckBox chbFlash;
        private System.Windows.Forms.GroupBox grpStyle;
        private System.Windows.Forms.NumericUpDown nupdWidth;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.ComboBox cboStyle;
        private System.Windows.Forms.PictureBox picImg;
        private System.Windows.Forms.Label lblSpace;
        private System.Windows.Forms.CheckBox chbColor;
        private System.Windows.Forms.NumericUpDown nupdSpace;
        private System.Windows.Forms.Label lblBorderWidth;
        private System.Windows.Forms.NumericUpDown nupdBorderWidth;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtImg = new System.Windows.Forms.TextBox();
            this.btnPath = new System.Windows.Forms.Button();
            this.chbWise = new System.Windows.Forms.CheckBox();
            this.lblSpeed = new System.Windows.Forms.Label();
            this.nupdSpeed = new System.Windows.Forms.NumericUpDown();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.imglst = new System.Windows.Forms.ImageList(this.components);
            this.opgfile = new System.Windows.Forms.OpenFileDialog();
            this.lblDisplay = new System.Windows.Forms.Label();
            this.cboDisplayMode = new System.Windows.Forms.ComboBox();
            this.rbtnImg = new System.Windows.Forms.RadioButton();
            this.rbtnColor = new System.Windows.Forms.RadioButton();
            this.btnColor = new System.Windows.Forms.Button();
            this.chbFlash = new System.Windows.Forms.CheckBox();
            this.grpStyle = new System.Windows.Forms.GroupBox();
            this.chbColor = new System.Windows.Forms.CheckBox();
            this.picImg = new System.Windows.Forms.PictureBox();
            this.cboStyle = new System.Windows.Forms.ComboBox();
            this.nupdWidth = new System.Windows.Forms.NumericUpDown();
            this.lblWidth = new System.Windows.Forms.Label();
            this.lblSpace = new System.Windows.Forms.Label();
            this.nupdSpace = new System.Windows.Forms.NumericUpDown();
            this.lblBorderWidth = new System.Windows.Forms.Label();
            this.nupdBorderWidth = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.nupdSpeed)).BeginInit();
            this.grpStyle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdBorderWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // txtImg
            // 
            this.txtImg.Location = new System.Drawing.Point(122, 43);
            this.txtImg.Name = "txtImg";
            this.txtImg.ReadOnly = true;
            this.txtImg.Size = new System.Drawing.Size(172, 20);
            this.txtImg.TabIndex = 11;
            this.txtImg.TextChanged += new System.EventHandler(this.txtImg_TextChanged);
            // 
            // btnPath
            // 
            this.btnPath.Enabled = false;
            this.btnPath.Location = new System.Drawing.Point(294, 41);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(31, 25);
            this.btnPath.TabIndex = 10;
            this.btnPath.Text = "...";
            this.btnPath.UseVisualStyleBackColor = true;
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            // 
            // chbWise
            // 
            this.chbWise.AutoSize = true;
            this.chbWise.Location = new System.Drawing.Point(12, 221);
            this.chbWise.Name = "chbWise";
            this.chbWise.Size = new System.Drawing.Size(47, 17);
            this.chbWise.TabIndex = 6;
            this.chbWise.Text = "wise";
            this.chbWise.UseVisualStyleBackColor = true;
            // 
            // lblSpeed
            // 
            this.lblSpeed.AutoSize = true;
            this.lblSpeed.Location = new System.Drawing.Point(11, 113);
            this.lblSpeed.Name = "lblSpeed";
            this.lblSpeed.Size = new System.Drawing.Size(36, 13);
            this.lblSpeed.TabIndex = 0;
            this.lblSpeed.Text = "speed";
            // 
            // nupdSpeed
            // 
            this.nupdSpeed.Location = new System.Drawing.Point(121, 108);
            this.nupdSpeed.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nupdSpeed.Name = "nupdSpeed";
            this.nupdSpeed.Size = new System.Drawing.Size(58, 20);
            this.nupdSpeed.TabIndex = 4;
            this.nupdSpeed.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(29, 267);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(88, 25);
            this.btnSure.TabIndex = 12;
            this.btnSure.Text = "sure";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(248, 267);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 25);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // imglst
            // 
            this.imglst.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imglst.ImageSize = new System.Drawing.Size(50, 10);
            this.imglst.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // opgfile
            // 
            this.opgfile.Filter = "*.bmp|*.bmp";
            // 
            // lblDisplay
            // 
            this.lblDisplay.AutoSize = true;
            this.lblDisplay.Location = new System.Drawing.Point(11, 10);
            this.lblDisplay.Name = "lblDisplay";
            this.lblDisplay.Size = new System.Drawing.Size(49, 13);
            this.lblDisplay.TabIndex = 0;
            this.lblDisplay.Text = "dis mode";
            // 
            // cboDisplayMode
            // 
            this.cboDisplayMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDisplayMode.FormattingEnabled = true;
            this.cboDisplayMode.Location = new System.Drawing.Point(120, 7);
            this.cboDisplayMode.Name = "cboDisplayMode";
            this.cboDisplayMode.Size = new System.Drawing.Size(206, 21);
            this.cboDisplayMode.TabIndex = 1;
            // 
            // rbtnImg
            // 
            this.rbtnImg.AutoSize = true;
            this.rbtnImg.Location = new System.Drawing.Point(10, 43);
            this.rbtnImg.Name = "rbtnImg";
            this.rbtnImg.Size = new System.Drawing.Size(41, 17);
            this.rbtnImg.TabIndex = 7;
            this.rbtnImg.TabStop = true;
            this.rbtnImg.Text = "img";
            this.rbtnImg.UseVisualStyleBackColor = true;
            this.rbtnImg.CheckedChanged += new System.EventHandler(this.rbtnImg_CheckedChanged);
            // 
            // rbtnColor
            // 
            this.rbtnColor.AutoSize = true;
            this.rbtnColor.Location = new System.Drawing.Point(9, 14);
            this.rbtnColor.Name = "rbtnColor";
            this.rbtnColor.Size = new System.Drawing.Size(48, 17);
            this.rbtnColor.TabIndex = 8;
            this.rbtnColor.TabStop = true;
            this.rbtnColor.Text = "color";
            this.rbtnColor.UseVisualStyleBackColor = true;
            this.rbtnColor.CheckedChanged += new System.EventHandler(this.rbtnColor_CheckedChanged);
            // 
            // btnColor
            // 
            this.btnColor.BackColor = System.Drawing.Color.Red;
            this.btnColor.Enabled = false;
            this.btnColor.FlatAppearance.BorderSize = 0;
            this.btnColor.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnColor.Location = new System.Drawing.Point(290, 13);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(35, 21);
            this.btnColor.TabIndex = 9;
            this.btnColor.UseVisualStyleBackColor = false;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // chbFlash
            // 
            this.chbFlash.AutoSize = true;
            this.chbFlash.Location = new System.Drawing.Point(12, 244);
            this.chbFlash.Name = "chbFlash";
            this.chbFlash.Size = new System.Drawing.Size(49, 17);
            this.chbFlash.TabIndex = 14;
            this.chbFlash.Text = "flash";
            this.chbFlash.UseVisualStyleBackColor = true;
            // 
            // grpStyle
            // 
            this.grpStyle.Controls.Add(this.chbColor);
            this.grpStyle.Controls.Add(this.picImg);
            this.grpStyle.Controls.Add(this.cboStyle);
            this.grpStyle.Controls.Add(this.txtImg);
            this.grpStyle.Controls.Add(this.btnColor);
            this.grpStyle.Controls.Add(this.rbtnColor);
            this.grpStyle.Controls.Add(this.btnPath);
            this.grpStyle.Controls.Add(this.rbtnImg);
            this.grpStyle.Location = new System.Drawing.Point(1, 29);
            this.grpStyle.Name = "grpStyle";
            this.grpStyle.Size = new System.Drawing.Size(379, 73);
            this.grpStyle.TabIndex = 15;
            this.grpStyle.TabStop = false;
            // 
            // chbColor
            // 
            this.chbColor.AutoSize = true;
            this.chbColor.Enabled = false;
            this.chbColor.Location = new System.Drawing.Point(270, 17);
            this.chbColor.Name = "chbColor";
            this.chbColor.Size = new System.Drawing.Size(15, 14);
            this.chbColor.TabIndex = 18;
            this.chbColor.UseVisualStyleBackColor = true;
            this.chbColor.CheckedChanged += new System.EventHandler(this.chbColor_CheckedChanged);
            // 
            // picImg
            // 
            this.picImg.BackColor = System.Drawing.Color.Transparent;
            this.picImg.Location = new System.Drawing.Point(325, 45);
            this.picImg.Name = "picImg";
            this.picImg.Size = new System.Drawing.Size(50, 18);
            this.picImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picImg.TabIndex = 17;
            this.picImg.TabStop = false;
            // 
            // cboStyle
            // 
            this.cboStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStyle.DropDownWidth = 50;
            this.cboStyle.Enabled = false;
            this.cboStyle.FormattingEnabled = true;
            this.cboStyle.IntegralHeight = false;
            this.cboStyle.ItemHeight = 14;
            this.cboStyle.Items.AddRange(new object[] {
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            "",
            ""});
            this.cboStyle.Location = new System.Drawing.Point(121, 13);
            this.cboStyle.Name = "cboStyle";
            this.cboStyle.Size = new System.Drawing.Size(110, 20);
            this.cboStyle.TabIndex = 2;
            this.cboStyle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cboStyle_DrawItem);
            this.cboStyle.SelectedIndexChanged += new System.EventHandler(this.cboStyle_SelectedIndexChanged);
            // 
            // nupdWidth
            // 
            this.nupdWidth.Location = new System.Drawing.Point(120, 135);
            this.nupdWidth.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.nupdWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupdWidth.Name = "nupdWidth";
            this.nupdWidth.Size = new System.Drawing.Size(59, 20);
            this.nupdWidth.TabIndex = 16;
            this.nupdWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(10, 140);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(33, 13);
            this.lblWidth.TabIndex = 0;
            this.lblWidth.Text = "width";
            // 
            // lblSpace
            // 
            this.lblSpace.AutoSize = true;
            this.lblSpace.Location = new System.Drawing.Point(10, 168);
            this.lblSpace.Name = "lblSpace";
            this.lblSpace.Size = new System.Drawing.Size(35, 13);
            this.lblSpace.TabIndex = 0;
            this.lblSpace.Text = "space";
            // 
            // nupdSpace
            // 
            this.nupdSpace.Location = new System.Drawing.Point(120, 162);
            this.nupdSpace.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.nupdSpace.Name = "nupdSpace";
            this.nupdSpace.Size = new System.Drawing.Size(59, 20);
            this.nupdSpace.TabIndex = 16;
            // 
            // lblBorderWidth
            // 
            this.lblBorderWidth.AutoSize = true;
            this.lblBorderWidth.Location = new System.Drawing.Point(10, 194);
            this.lblBorderWidth.Name = "lblBorderWidth";
            this.lblBorderWidth.Size = new System.Drawing.Size(33, 13);
            this.lblBorderWidth.TabIndex = 0;
            this.lblBorderWidth.Text = "width";
            // 
            // nupdBorderWidth
            // 
            this.nupdBorderWidth.Location = new System.Drawing.Point(120, 188);
            this.nupdBorderWidth.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nupdBorderWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupdBorderWidth.Name = "nupdBorderWidth";
            this.nupdBorderWidth.Size = new System.Drawing.Size(59, 20);
            this.nupdBorderWidth.TabIndex = 16;
            this.nupdBorderWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // FrameSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(168)))), ((int)(((byte)(213)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(381, 298);
            this.Controls.Add(this.nupdBorderWidth);
            this.Controls.Add(this.nupdSpace);
            this.Controls.Add(this.nupdWidth);
            this.Controls.Add(this.grpStyle);
            this.Controls.Add(this.chbFlash);
            this.Controls.Add(this.cboDisplayMode);
            this.Controls.Add(this.lblDisplay);
            this.Controls.Add(this.lblBorderWidth);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblSpace);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.lblSpeed);
            this.Controls.Add(this.nupdSpeed);
            this.Controls.Add(this.chbWise);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrameSet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Frame";
            ((System.ComponentModel.ISupportInitialize)(this.nupdSpeed)).EndInit();
            this.grpStyle.ResumeLayout(false);
            this.grpStyle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdBorderWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Element whose _f* attributes are read in the constructor and written in btnSure_Click;
        /// it is never replaced after construction.
        /// </summary>
        private XmlElement xeWindow;
        public FrameSet(XmlElement xewindow)
        {
            InitializeComponent();
            xeWindow = xewindow;
            this.Text = DataCenter.GetValueByKey("frame", 3);
            this.btnSure.Text = DataCenter.GetValueByKey("ok", 3);
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
            this.rbtnColor.Text = DataCenter.GetValueByKey("winstyle", 3);
            this.lblSpeed.Text = DataCenter.GetValueByKey("speed", 3);
            this.rbtnImg.Text = DataCenter.GetValueByKey("picture", 3);
            this.lblDisplay.Text = DataCenter.GetValueByKey("displayborderline", 3);
            this.lblWidth.Text= DataCenter.GetValueByKey("borderspace", 3);
            this.lblSpace.Text = DataCenter.GetValueByKey("cellspace", 3);
            this.lblBorderWidth.Text= DataCenter.GetValueByKey("width", 3);

            // The display-mode entries are measured so the drop-down list is wide enough for the
            // longest one; for example, a widest entry of 120 pixels gives a width of 135.
            string[] ssVal = DataCenter.GetValuesByKey("framemode", 3);
            int i = 0;
            int j = 0;
            if (ssVal!=null)
            {
                Size ssz;
                foreach (string s in ssVal)
                {
                    this.cboDisplayMode.Items.Add(s);
                    ssz = TextRenderer.MeasureText(s, this.cboDisplayMode.Font);
                    j = ssz.Width;
                    if (j > i)
                    {
                        i = j;
                    }
                }
            }
            this.cboDisplayMode.DropDownWidth = i + 15;

            ssVal = DataCenter.GetValuesByKey("frameflash", 3);
            if (ssVal!=null && ssVal.Length>0)
            {
                this.chbFlash.Text = ssVal[0].Trim();
            }
            // Kept in a field, but only the first value is used, as the checkbox caption.
            this.sWise = DataCenter.GetValuesByKey("frameclock", 3);
            if (sWise != null && sWise.Length>0)
            {
                this.chbWise.Text = sWise[0];
            }

            i = this.cboDisplayMode.Items.Count;
            string sval;
            if (i > 0)
            {
                // When DataCenter.uiEditPlay is null the constructor stops here, so the
                // thumbnails, speed, style, colour and widths keep their designer defaults.
                if(DataCenter.uiEditPlay==null)
                {
                    return;
                }
                sval = xeWindow.GetAttribute("_fdismode");
                // The values "0", "1" and "2" select the matching entry, and any other value,
                // including a missing attribute, selects index 3. The default branch therefore
                // needs at least four display-mode entries.
                switch (sval)
                {
                    case "0":
                        this.cboDisplayMode.SelectedIndex = 0;
                        break;
                    case "1":
                        this.cboDisplayMode.SelectedIndex = 1;
                        break;
                    case "2":
                        this.cboDisplayMode.SelectedIndex = 2;
                        break;
                    default:
                        this.cboDisplayMode.SelectedIndex = 3;
                        break;
                }
            }

            // The keys are both bitmap file names and the values stored in _fstyle. Their order
            // matches the fifteen blank cboStyle items, so the item index doubles as the
            // image-list index.
            string[] sims = new string[] 
            { 
                "101", 
                "301","302","303","304",
                "401","402","403",
                "701","702","703","704","705","706",
                "9999" 
            };

            this.imglst.Images.Clear();
            Image img = null;
            foreach (string s in sims)
            {
                // A key whose bitmap cannot be loaded is skipped, which shifts the later
                // thumbnails down and leaves fewer images than combo items.
                img = ImgClass.GetImg(DataCenter.sRunDll + "images\\frame\\" + s +".bmp");
                if (img != null)
                {
                    this.imglst.Images.Add(s,img);
                }
            }

            // Suppresses cboStyle_SelectedIndexChanged while the style is restored, so the stored
            // _fwidth set below is not overwritten by a style preset.
            this.bLoad = true;
            i = 0;
            sval = xeWindow.GetAttribute("_fspeed");
            // A missing speed defaults to 5, while text that cannot be parsed leaves TryParse at
            // 0.
            if (sval == "")
            {
                i = 5;
            }
            else
            {
                int.TryParse(sval, out i);
            }
            this.nupdSpeed.Value = DataCenter.GetControlValue(this.nupdSpeed, i);
            
            sval = xeWindow.GetAttribute("_fstyle");
            // GetIndex maps an unknown or absent key to 0, so a missing _fstyle shows the first
            // style.
            i = GetIndex(sval);
            if (i < cboStyle.Items.Count)
            {
                this.cboStyle.SelectedIndex = i;
            }
            else
            {
                this.cboStyle.SelectedIndex = 0;
            }


            sval = xeWindow.GetAttribute("_flash");
            this.chbFlash.Checked = sval == "1";

            sval = xeWindow.GetAttribute("_fwise");
            // The stored flag is inverted: "0" means checked, and btnSure_Click writes it the same
            // way.
            if (sval == "0")
            {
                this.chbWise.Checked = true;
            }

            sval = xeWindow.GetAttribute("_fimgmode");
            // "2" means image mode; any other value, including none, means colour mode.
            if (sval == "2")
            {
                rbtnImg.Checked = true;
                this.txtImg.Text = xeWindow.GetAttribute("_fimg");
            }
            else 
            {
                rbtnColor.Checked = true;
                // A colour override exists only when _fcolor is present, because btnSure_Click
                // removes the attribute when the box is unchecked.
                this.chbColor.Checked = xeWindow.HasAttribute("_fcolor");
                if (xeWindow.HasAttribute("_fcolor"))
                {
                    uint uiv = 0;
                    // The colour is stored as the unsigned form of ToArgb. Opaque red is stored as
                    // 4294901760 and casts back to -65536, the same ARGB value. Unparseable text
                    // gives 0, which is fully transparent black.
                    uint.TryParse(xeWindow.GetAttribute("_fcolor"), out uiv);
                    btnColor.BackColor = Color.FromArgb((int)uiv);
                }
            }

            // Missing or unparseable widths and spacing become 0 before GetControlValue fits them
            // to each control.
            sval = xeWindow.GetAttribute("_fwidth");
            i = 0;
            int.TryParse(sval, out i);
            nupdWidth.Value = DataCenter.GetControlValue(this.nupdWidth, i);
            sval = xeWindow.GetAttribute("_fspace");
            i = 0;
            int.TryParse(sval, out i);
            nupdSpace.Value = DataCenter.GetControlValue(this.nupdSpace, i);
            sval = xeWindow.GetAttribute("_fbwidth");
            i = 0;
            int.TryParse(sval, out i);
            nupdBorderWidth.Value = DataCenter.GetControlValue(nupdBorderWidth, i);

            this.bLoad = false;

        }

        /// <summary>
        /// Each item draws its thumbnail 7 pixels from the left edge and its 1-based number 5
        /// pixels past the 50-pixel image width. For an item with Left 0, the image starts at x 7
        /// and the number at x 62.
        /// </summary>
        private void cboStyle_DrawItem(object sender, DrawItemEventArgs e)
        {
            Rectangle rectangle = e.Bounds;
            // A negative index arrives when there is no item to draw, such as an empty edit area.
            if (e.Index < 0)
            {
                return;
            }
            int num = rectangle.Left + 7;
            // Only this exact state combination gets the light blue background without a focus
            // rectangle; every other state, including selected or focused, takes the second
            // branch.
            if (e.State == (DrawItemState.NoAccelerator | DrawItemState.NoFocusRect))
            {
                e.Graphics.FillRectangle(Brushes.LightBlue, rectangle);
                imglst.Draw(e.Graphics, num, rectangle.Top + 2, e.Index);
                e.Graphics.DrawString((e.Index + 1).ToString(), this.cboStyle.Font, Brushes.Black, (float)((num + this.imglst.ImageSize.Width) + 5), (float)(rectangle.Top + 1));
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.WhiteSmoke, rectangle);
                imglst.Draw(e.Graphics, num, rectangle.Top + 2, e.Index);
                e.Graphics.DrawString((e.Index + 1).ToString(), this.cboStyle.Font, Brushes.Black, (float)((num + this.imglst.ImageSize.Width) + 5), (float)(rectangle.Top + 1));
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Picks a frame image, previews it, and sets the border width from the image's height
        /// before the file is normalised.
        /// </summary>
        private void btnPath_Click(object sender, EventArgs e)
        {
            opgfile.InitialDirectory = DataCenter.sRunDll + "images\\frame\\";
            if (this.opgfile.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            DataCenter.m_matterDir = Path.GetDirectoryName(opgfile.FileName);
            string sfile = this.opgfile.FileName;
            Image img = Image.FromFile(sfile);
            this.picImg.Image = img;
            nupdWidth.Value = DataCenter.GetControlValue(nupdWidth, img.Height);

            Bitmap bmp =null;
            // Images taller than 8 pixels, or not in BMP format, are scaled to height 8 and saved
            // as a new BMP with a GUID name in the run temp folder. For example, a 40×20 PNG
            // becomes a 40×8 BMP, and that path is what gets stored.
            if (img.Height > 8 || Path.GetExtension(sfile).ToLower() != ".bmp")
            {
                bmp = new Bitmap(img, img.Width, 8);
                sfile = DataCenter.GetRunTemp() + Guid.NewGuid().ToString("N") + ".bmp";
                using (FileStream fs = File.Create(sfile)) bmp.Save(fs, System.Drawing.Imaging.ImageFormat.Bmp);
                bmp.Dispose();
            }
            // Setting the text fires txtImg_TextChanged, which reloads the preview from the final
            // path.
            this.txtImg.Text = sfile;
        }

        /// <summary>
        /// Both radio buttons sit in the same group box, so this and the colour handler run as a
        /// pair. Cell spacing can be edited only in colour mode.
        /// </summary>
        private void rbtnImg_CheckedChanged(object sender, EventArgs e)
        {
            btnPath.Enabled = this.rbtnImg.Checked;
            nupdSpace.Enabled = !this.rbtnImg.Checked;
        }

        private void rbtnColor_CheckedChanged(object sender, EventArgs e)
        {
            // The style list and the colour-override box follow colour mode. btnColor itself is
            // enabled only through chbColor.
            this.cboStyle.Enabled = this.chbColor.Enabled = this.rbtnColor.Checked;
        }

        private void chbColor_CheckedChanged(object sender, EventArgs e)
        {
            btnColor.Enabled = this.chbColor.Checked;
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            ColorDialog cldlg = new ColorDialog();
            if (cldlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            this.btnColor.BackColor = cldlg.Color;
        }
        /// <summary>
        /// Writes every control back to xeWindow and closes with OK. A null element closes as
        /// Cancel. When DataCenter.uiEditPlay is null the method returns early and the dialog stays
        /// open.
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            if (xeWindow == null)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            if(DataCenter.uiEditPlay==null)
            {
                return;
            }
            xeWindow.SetAttribute("_fdismode", this.cboDisplayMode.SelectedIndex.ToString());
            xeWindow.SetAttribute("_fstyle", GetStyle());
            xeWindow.SetAttribute("_fspeed", nupdSpeed.Value.ToString());
            // Written inverted to match the constructor: checked stores "0".
            xeWindow.SetAttribute("_fwise", chbWise.Checked ? "0" : "1");
            xeWindow.SetAttribute("_flash", chbFlash.Checked ? "1" : "0");
            xeWindow.SetAttribute("_fwidth", nupdWidth.Value.ToString());
            xeWindow.SetAttribute("_fspace", nupdSpace.Value.ToString());
            xeWindow.SetAttribute("_fbwidth", nupdBorderWidth.Value.ToString());
            uint uiv;
            if (rbtnImg.Checked)
            {
                xeWindow.SetAttribute("_fimgmode", "2");
                // An empty image path falls back to the heart bitmap under the run folder, and the
                // text box is updated to show it.
                if(txtImg.Text.Length<1)
                {
                    txtImg.Text = DataCenter.sRunDll + "images\\heart.bmp";
                }
                xeWindow.SetAttribute("_fimg", this.txtImg.Text);
            }
            else if (rbtnColor.Checked)
            {
                xeWindow.SetAttribute("_fimgmode", "1");
                if (chbColor.Checked)
                {
                    uiv = (uint)btnColor.BackColor.ToArgb();
                    xeWindow.SetAttribute("_fcolor", uiv.ToString());
                }
                else
                {
                    // Removing the attribute, rather than writing a value, is what the constructor
                    // reads as "no colour override". In image mode _fcolor is left as it was.
                    xeWindow.RemoveAttribute("_fcolor");
                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Turns the selected combo index into the image-list key saved as _fstyle. The index is
        /// clamped to the loaded images, so with only 10 thumbnails loaded, index 14 saves the
        /// tenth key, and no selection saves the first.
        /// </summary>
        private string GetStyle()
        {
            int i = this.cboStyle.SelectedIndex;
            if (i >= this.imglst.Images.Count)
            {
                i = this.imglst.Images.Count - 1;
            }
            else if (i <= 0)
            {
                i = 0;
            }
            return this.imglst.Images.Keys[i];
        }

        /// <summary>
        /// Inverse of GetStyle. A key that is not found gives -1 and is raised to 0, and an index
        /// past the combo items is lowered to the last item.
        /// </summary>
        private int GetIndex(string sval)
        {
            int i = this.imglst.Images.IndexOfKey(sval);
            if (i >= cboStyle.Items.Count)
            {
                i = cboStyle.Items.Count - 1;
            }
            else if (i <= 0)
            {
                i = 0;
            }
            return i;
        }
        /// <summary>
        /// True only while the constructor restores saved values.
        /// </summary>
        private bool bLoad;
        private string[] sWise;
        /// <summary>
        /// Choosing a style presets the border width by style group: index 0 gives 1, indices 1 to
        /// 4 give 3, indices 5 to 7 give 4, indices 8 to 13 give 7, and index 14 gives 8. During
        /// loading, or without an element, the width is left alone.
        /// </summary>
        private void cboStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.bLoad)
            {
                return;
            }
            if (xeWindow == null)
            {
                return;
            }
            int i = 1;
            switch (this.cboStyle.SelectedIndex)
            {
                case 0:
                    i = 1;
                    break;
                case 1:
                case 2:
                case 3:
                case 4:
                    i = 3;
                    break;
                case 5:
                case 6:
                case 7:
                    i = 4;
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                    i = 7;
                    break;
                case 14:
                    i = 8;
                    break;
            }
            this.nupdWidth.Value = i;
            
        }

        /// <summary>
        /// Keeps the preview in step with the path, whether it was typed by the constructor or
        /// chosen in btnPath_Click.
        /// </summary>
        private void txtImg_TextChanged(object sender, EventArgs e)
        {
           this.picImg.Image = ImgClass.GetImg(this.txtImg.Text);
        }
    }
}
