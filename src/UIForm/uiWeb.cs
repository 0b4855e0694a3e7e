/*
 * Binds the panel to one matter element through SetMatterData, fills the box from GetAddress, and
 * sends both ways of entering an address, Enter in the box or OK in the dialog, through
 * SetAddress. SetAddress updates the element's attributes and source, the selected tree node, and
 * the box, then calls DataCenter.RefreshXmml. The bLoad flag is raised while the code itself
 * writes the box.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using elvelia.FunctionClass;
using elvelia.SetupForm;

namespace elvelia.UiForm
{
    /// <summary>
    /// Property panel of a web matter: the page address it shows. The address is kept in the
    /// matter's "_webval" and in its web "source" (player 0x00424557, as XmlOperate creates web
    /// matter); "_name" and the tree node follow it. The address can be typed in the box and
    /// taken with Enter, or edited in the WebEdit dialog.
    /// </summary>
    public class uiWeb : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblWeb;
        private TextBox txtWeb;
        private elvelia.CControl.flatButton fbtnEdit;
        private ToolTip tip;

        /// <summary>
        /// Null until SetMatterData receives an element; each handler returns while it is null.
        /// </summary>
        private XmlElement xeMatter = null;
        /// <summary>
        /// SetAddress returns at once while this is true.
        /// </summary>
        private bool bLoad = false;

        public uiWeb()
        {
            InitializeComponent();
            this.fbtnEdit.BackgroundImage = ImgClass.GetImg(DataCenter.sRunDll + "images\\other\\edit.png");
            RefreshFace();
        }

        private void RefreshFace()
        {
            // Called again on each SetMatterData, so the label and tooltip take the current
            // DataCenter values.
            this.lblWeb.Text = DataCenter.GetValueByKey("website", 3);
            this.tip.SetToolTip(this.fbtnEdit, DataCenter.GetValueByKey("editing", 3));
        }

        public void SetMatterData(XmlElement xematter)
        {
            xeMatter = xematter;
            // A null element is still stored, so later edits do nothing, but the box keeps its
            // earlier text.
            if (xeMatter == null)
            {
                return;
            }
            bLoad = true;
            RefreshFace();
            this.txtWeb.Text = GetAddress();
            bLoad = false;
        }

        /// <summary>
        /// The stored address: "_webval", or the source text when a matter has none.
        /// </summary>
        private string GetAddress()
        {
            string sval = xeMatter.GetAttribute("_webval");
            // GetAttribute gives "" for a missing attribute, so the first "source" child's text is
            // used instead; with no source the result is "".
            if (sval.Length < 1)
            {
                XmlElement xesource = XmlOperate.GetXmlByName(xeMatter, "source", 0);
                if (xesource != null)
                {
                    sval = xesource.InnerText;
                }
            }
            return sval;
        }

        /// <summary>
        /// Writes a new address into the matter. An empty or unchanged address writes nothing.
        /// </summary>
        private void SetAddress(string sweb)
        {
            if (bLoad || xeMatter == null || sweb == null)
            {
                return;
            }
            sweb = sweb.Trim();
            // For example, "  " trims to "" and is dropped, as is text equal to the stored
            // "_webval".
            if (sweb.Length < 1 || sweb == xeMatter.GetAttribute("_webval"))
            {
                return;
            }
            xeMatter.SetAttribute("_webval", sweb);
            XmlOperate.AppendSourceFile(xeMatter, "2", "0x00424557", sweb, 1);
            xeMatter.SetAttribute("_name", sweb);
            TreeNode node = DataCenter.uiTree.GetTn();
            // The Tag is compared by reference, so a node for another element keeps its text.
            if (node != null && node.Tag == xeMatter)
            {
                node.Text = sweb;
            }
            bLoad = true;
            // Shows the trimmed value that was stored.
            this.txtWeb.Text = sweb;
            bLoad = false;
            DataCenter.RefreshXmml();
        }

        private void txtWeb_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
            {
                return;
            }
            // Enter is consumed here and not passed on to the box.
            e.Handled = true;
            SetAddress(this.txtWeb.Text);
        }

        private void fbtnEdit_Click(object sender, EventArgs e)
        {
            if (xeMatter == null)
            {
                return;
            }
            // The dialog opens with the box's trimmed text. Its sWebFile is read only on OK, and
            // the dialog is disposed either way.
            WebEdit fWeb = new WebEdit(this.txtWeb.Text.Trim());
            if (fWeb.ShowDialog(this) == DialogResult.OK)
            {
                SetAddress(fWeb.sWebFile);
            }
            fWeb.Dispose();
        }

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
            this.lblWeb = new System.Windows.Forms.Label();
            this.txtWeb = new System.Windows.Forms.TextBox();
            this.fbtnEdit = new elvelia.CControl.flatButton();
            this.tip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lblWeb
            // 
            this.lblWeb.AutoSize = true;
            this.lblWeb.BackColor = System.Drawing.Color.Transparent;
            this.lblWeb.Location = new System.Drawing.Point(7, 8);
            this.lblWeb.Name = "lblWeb";
            this.lblWeb.Size = new System.Drawing.Size(29, 14);
            this.lblWeb.TabIndex = 0;
            this.lblWeb.Text = "web";
            this.lblWeb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtWeb
            // 
            this.txtWeb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtWeb.Font = new System.Drawing.Font("Tahoma", 8F);
            this.txtWeb.Location = new System.Drawing.Point(60, 5);
            this.txtWeb.Name = "txtWeb";
            this.txtWeb.Size = new System.Drawing.Size(206, 20);
            this.txtWeb.TabIndex = 1;
            this.txtWeb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWeb_KeyPress);
            // 
            // fbtnEdit
            // 
            this.fbtnEdit.BackColor = System.Drawing.Color.Transparent;
            this.fbtnEdit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.fbtnEdit.bVisText = false;
            this.fbtnEdit.Font = new System.Drawing.Font("Tahoma", 8F);
            this.fbtnEdit.Location = new System.Drawing.Point(272, 5);
            this.fbtnEdit.Name = "fbtnEdit";
            this.fbtnEdit.Size = new System.Drawing.Size(23, 20);
            this.fbtnEdit.TabIndex = 2;
            this.fbtnEdit.Click += new System.EventHandler(this.fbtnEdit_Click);
            // 
            // uiWeb
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(244)))), ((int)(((byte)(243)))));
            this.Controls.Add(this.fbtnEdit);
            this.Controls.Add(this.txtWeb);
            this.Controls.Add(this.lblWeb);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "uiWeb";
            this.Size = new System.Drawing.Size(305, 53);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
