/*
 * Shows the given screens as check boxes, all checked at start, and on OK copies the checked ones
 * into the public lstEdits. lstAll keeps the editors in the same order as the check box lines, so
 * an index into the check list names its editor. The caller reads lstEdits after ShowDialog
 * returns OK; Cancel leaves it as the empty list it was created as.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using elvelia.UIForm;

namespace elvelia.SetupForm
{
    /// <summary>
    /// Choose screens: one checked line per screen (editor) of the list given; OK returns the
    /// checked ones in lstEdits, in the list's order.
    /// </summary>
    public class CreateXmml : Form
    {
        private System.ComponentModel.IContainer components = null;
        private CheckedListBox chlstScreens;
        private Button btnSure;
        private Button btnCancel;

        /// <summary>
        /// The screens checked when OK was clicked.
        /// </summary>
        public List<EditPlay> lstEdits = new List<EditPlay>();

        /// <summary>
        /// Parallel to chlstScreens.Items: entry i is the editor shown on line i.
        /// </summary>
        private List<EditPlay> lstAll = new List<EditPlay>();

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
            this.chlstScreens = new CheckedListBox();
            this.btnSure = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // chlstScreens
            // 
            this.chlstScreens.CheckOnClick = true;
            this.chlstScreens.FormattingEnabled = true;
            this.chlstScreens.Location = new Point(10, 10);
            this.chlstScreens.Name = "chlstScreens";
            this.chlstScreens.Size = new Size(250, 148);
            this.chlstScreens.TabIndex = 0;
            // 
            // btnSure
            // 
            this.btnSure.Location = new Point(40, 168);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new Size(75, 23);
            this.btnSure.TabIndex = 1;
            this.btnSure.Text = "ok";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(155, 168);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // CreateXmml
            // 
            this.AcceptButton = this.btnSure;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(168, 213, 235);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(270, 200);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.chlstScreens);
            this.Font = new Font("Tahoma", 8F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateXmml";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "CreateXmml";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// edits is the key set of a dictionary from editor to element; its enumeration order sets
        /// the line order and so the order of lstEdits.
        /// </summary>
        public CreateXmml(Dictionary<EditPlay, XmlElement>.KeyCollection edits)
        {
            InitializeComponent();
            this.Text = DataCenter.GetValueByKey("select", 3);
            this.btnSure.Text = DataCenter.GetValueByKey("ok", 3);
            this.btnCancel.Text = DataCenter.GetValueByKey("cancel", 3);

            // Every screen starts checked; a line reads as the editor names its screen
            // ("screen:N", EditPlay.RefreshFace).
            string sscreen = DataCenter.GetValueByKey("screen", 3);
            foreach (EditPlay edit in edits)
            {
                lstAll.Add(edit);
                chlstScreens.Items.Add(sscreen + ":" + edit.GetEditIndex(), true);
            }
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            // A fresh list, so only the final check states count; unchecking every line gives an
            // empty list and still returns OK.
            lstEdits = new List<EditPlay>();
            for (int i = 0; i < lstAll.Count; i++)
            {
                if (chlstScreens.GetItemChecked(i))
                {
                    lstEdits.Add(lstAll[i]);
                }
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
