/*
 * Edits a font name, size and text colour for one of two attribute groups of an XML element and
 * hands the result back through public string fields. SetMatterData reads the group chosen by its
 * mode byte. It selects the matching entry in the font list, or DataCenter's default font when
 * none is stored, and it fills in the size box and the colour swatch. btnOk_Click turns the chosen
 * entry into a font file and index through DataCenter.GetFontFile and formats the colour as "0x"
 * plus eight hex digits. It then closes the dialog with DialogResult.OK so the caller can read
 * _sFont, _sIndex, _sSize and _sColor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using elvelia;

namespace elvelia.SetupForm
{
    public class FontSet : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ComboBox cboFont;
        private CControl.flatButton btnForeColor;

        /// <summary>
        /// Results written by btnOk_Click; when no font is selected _sFont and _sIndex keep their
        /// previous values.
        /// </summary>
        public string _sSize;// 修改字体大小
        public string _sFont;// 修改字体   
        public string _sColor;// 修改文字颜色
        public string _sIndex;//索引

        private CControl.ccNumTxt cnSize;

        /// <summary>
        /// Set by SetMatterData; it is read here only for the null check there.
        /// </summary>
        private System.Xml.XmlElement xeMatter;

        #region 窗口初始化管理

        /// <summary>
        /// The font list is filled before any SetMatterData call, because that method finds the
        /// stored font by walking these items.
        /// </summary>
        public FontSet()
        {
            InitializeComponent();

            // 初始化字体列表框
            this.cboFont.Items.AddRange(DataCenter.GetFontsName());
        }
        /// <summary>
        /// Captions come from DataCenter.GetValueByKey with group 3 and replace the designer texts
        /// "ok" and "cancel".
        /// </summary>
        public void RefreshFace()
        {
            btnOk.Text = DataCenter.GetValueByKey("ok", 3);
            btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);
            this.Text = DataCenter.GetValueByKey("font", 3);
        }

        /// <summary>
        /// Mode 0 reads the _dtfont/_dtsize/_dtcol attributes and mode 1 reads
        /// _wrdfont/_wrdsize/_wrdcol. A null element returns at once and leaves the designer
        /// defaults (size 16, red swatch).
        /// </summary>
        public void SetMatterData(System.Xml.XmlElement xematter, byte bmode)
        {
            xeMatter = xematter;
            if (xeMatter == null)
            {
                return;
            }

            string sfont = null;
            string ssize = null;
            string scolor = null;
            int fileindex = 0;
            // Counts combo positions during the search, so it must start at 0; while still 0 it is
            // also passed to GetFontName.
            int listindex = 0;
            switch (bmode)
            {
                case 0:
                    sfont = xematter.GetAttribute("_dtfont");
                    ssize = xematter.GetAttribute("_dtsize");
                    scolor = xematter.GetAttribute("_dtcol");
                    break;
                case 1:
                    sfont = xematter.GetAttribute("_wrdfont");
                    ssize = xematter.GetAttribute("_wrdsize");
                    scolor = xematter.GetAttribute("_wrdcol");
                    break;
            }

            // 设置字体列表
            if (sfont.Length > 0)
            {
                // The stored value goes through DataCenter.GetFontName before matching, so the
                // comparison uses the same naming as the list entries.
                DataCenter.GetFontName(sfont, listindex, out sfont);
                string first = null;
                string sencond = null;
                int sindex = 0;
                // An entry without '/' is compared whole. An entry with '/' that contains the font
                // name is split at the first '/', and either half may match. Example: entry "A/B"
                // with font "B" splits into "A" and "B", and the second half matches. If nothing
                // matches, the selection is left as it was.
                foreach (string item in this.cboFont.Items)
                {
                    first = sencond = item;
                    if (item.Contains("/"))
                    {
                        if (item.Contains(sfont))
                        {
                            sindex = item.IndexOf('/');
                            first = item.Substring(0, sindex);
                            sencond = item.Substring(sindex + 1);
                        }
                    }
                    if (first == sfont || sencond == sfont)
                    {
                        this.cboFont.SelectedIndex = listindex;
                        break;
                    }
                    listindex++;
                }
            }
            else
            {
                // With no stored font, the default font name is resolved to a file path and index,
                // cut down to the file name, and mapped back to a display name, so the same search
                // below can select it.
                DataCenter.GetFontFile(DataCenter.GetFontName(), out sfont,out fileindex); // 字体列表第一个转换成英文
                sfont = Path.GetFileName(sfont);
                DataCenter.GetFontName(sfont, fileindex, out sfont);
                listindex = 0;
                string first = null;
                string sencond = null;
                int sindex = 0;
                foreach (string item in this.cboFont.Items)
                {
                    first = sencond = item;
                    if (item.Contains("/"))
                    {
                        if (item.Contains(sfont))
                        {
                            sindex = item.IndexOf('/');
                            first = item.Substring(0, sindex);
                            sencond = item.Substring(sindex + 1);
                        }
                    }
                    if (first == sfont || sencond == sfont)
                    {
                        this.cboFont.SelectedIndex = listindex;
                        break;
                    }
                    listindex++;
                }
            }

            // 设置字体大小
            if (ssize.Length > 0)
            {
                this.cnSize.Text = ssize;
            }
            else
            {
                this.cnSize.Text = DataCenter.iFontSize.ToString();
            }

            // 设置文本颜色
            if (scolor.Length > 0)
            {
                // Substring(2) skips the two-character prefix written by btnOk_Click. A value of
                // two characters or fewer keeps 0xFFFFFF (white), and a failed parse leaves 0
                // (black). Example: "0xFF00FF00" parses to 0xFF00FF00, which is green.
                uint icolor = 0xFFFFFF;
                if (scolor != null && scolor.Length > 2)
                {
                    uint.TryParse(scolor.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out icolor);
                }
                // The top byte is forced to 0xFF so the swatch is always opaque, whatever alpha
                // was stored.
                icolor |= 0xFF000000;
                this.btnForeColor.BackColor = System.Drawing.Color.FromArgb((int)icolor);
            }
            else
            {
                this.btnForeColor.BackColor = Color.Red;
            }
        }

        #endregion

        #region 窗口事件管理 

        /// <summary>
        /// For an "a/b" entry only the part after the first '/' is resolved to a font file, and a
        /// negative file index is stored as "0". The colour keeps its alpha: red becomes
        /// "0xFFFF0000", which SetMatterData parses back.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (this.cboFont.SelectedItem != null)
            {
                this._sFont = this.cboFont.SelectedItem.ToString();
                if (this._sFont.Contains("/"))
                {
                    int cut = this._sFont.IndexOf('/') + 1;
                    this._sFont = this._sFont.Substring(cut);
                }
                int fileindex = 0;
                DataCenter.GetFontFile(this._sFont, out this._sFont,out fileindex);
                if (fileindex < 0)
                {
                    fileindex = 0;
                }
                this._sIndex = fileindex.ToString();
            }
            this._sSize = this.cnSize.Text;
            uint icolor = (uint)(this.btnForeColor.BackColor.ToArgb());
            this._sColor = String.Format("0x{0}", icolor.ToString("X8"));

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Cancelling the colour dialog leaves the swatch, and so the colour saved on OK,
        /// unchanged.
        /// </summary>
        private void btnForeColor_Click(object sender, System.EventArgs e)
        {
            ColorDialog cdlg = new ColorDialog();
            if (cdlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            this.btnForeColor.BackColor = cdlg.Color;
        }
        #endregion

        /// <summary>
        /// 释放当页使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here, and only when called from Dispose().
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region 自动生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cboFont = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cnSize = new elvelia.CControl.ccNumTxt();
            this.btnForeColor = new elvelia.CControl.flatButton();
            this.SuspendLayout();

            // 
            // cboFont
            // 
            this.cboFont.BackColor = System.Drawing.SystemColors.Window;
            this.cboFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFont.DropDownWidth = 200;
            this.cboFont.FormattingEnabled = true;
            this.cboFont.Location = new System.Drawing.Point(11, 11);
            this.cboFont.Name = "cboFont";
            this.cboFont.Size = new System.Drawing.Size(143, 21);
            this.cboFont.TabIndex = 4;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(24, 46);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 21);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(137, 47);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // cnSize
            // 
            this.cnSize.bNegSign = false;
            this.cnSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cnSize.Font = new System.Drawing.Font("Tahoma", 8F);
            this.cnSize.iMax = 255;
            this.cnSize.iMin = 0;
            this.cnSize.Location = new System.Drawing.Point(167, 12);
            this.cnSize.MaximumSize = new System.Drawing.Size(150, 20);
            this.cnSize.MaxLength = 3;
            this.cnSize.MinimumSize = new System.Drawing.Size(25, 17);
            this.cnSize.Name = "cnSize";
            this.cnSize.ShortcutsEnabled = false;
            this.cnSize.Size = new System.Drawing.Size(30, 20);
            this.cnSize.TabIndex = 5;
            this.cnSize.Text = "16";
            this.cnSize.WordWrap = false;
            // 
            // btnForeColor
            // 
            this.btnForeColor.BackColor = System.Drawing.Color.Red;
            this.btnForeColor.bVisText = false;
            this.btnForeColor.Font = new System.Drawing.Font("Tahoma", 8F);
            this.btnForeColor.Location = new System.Drawing.Point(209, 13);
            this.btnForeColor.Name = "btnForeColor";
            this.btnForeColor.Size = new System.Drawing.Size(30, 19);
            this.btnForeColor.TabIndex = 6;
            this.btnForeColor.Click += new System.EventHandler(this.btnForeColor_Click);
            // 
            // FontSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))),
                ((int)(((byte)(244)))),
                ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(258, 79);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.cnSize);
            this.Controls.Add(this.btnForeColor);
            this.Controls.Add(this.cboFont);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FontSet";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
