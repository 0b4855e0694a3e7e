/*
 * Shows the child elements of a schedule XML element as checkable rows (a running number, the
 * "_name" attribute, and start and end text), and deletes checked rows from both the list and the
 * XML. Each row's Tag holds its XmlElement so that removal can find the node again. _bChange
 * records that the XML was edited, and the captions come from DataCenter lookups.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace elvelia.SetupForm
{
    public class PlanTermi : Form
    {
        /// <summary>
        /// Set to true once any checked row is removed, even if the XML removal failed; nothing
        /// here resets it.
        /// </summary>
        public bool _bChange = false;
        public XmlElement xePlan;
        private System.ComponentModel.IContainer components = null;
        private ListView lvPlan;
        private ColumnHeader chIndex;
        private ColumnHeader chText;
        private ColumnHeader chStart;
        private ColumnHeader chEnd;
        private Button btnRemove;
        private Button btnSure;
        private CheckBox chbAll;

        public PlanTermi(XmlElement xeplan, System.Drawing.Point po)
        {
            InitializeComponent();

            // With no plan, Close is called and construction stops, leaving the list empty and
            // xePlan null.
            if (xeplan == null)
            {
                Close();
                return;
            }

            this.Location = po;
            this.xePlan = xeplan;

            // Each child node is cast to XmlElement, so the plan's children must all be elements.
            foreach (XmlElement xe in xeplan.ChildNodes)
            {
                ListViewItem li = this.lvPlan.Items.Add((this.lvPlan.Items.Count + 1).ToString());
                li.Tag = xe;
                li.SubItems.Add(xe.GetAttribute("_name"));
                uint t = 0;
                string str = xe.GetAttribute("startdate");
                // TryParse leaves t at 0 on failure, so a missing or non-numeric date keeps its
                // raw attribute text; otherwise 1020304 becomes "102/3/4", with leading zeros
                // dropped.
                uint.TryParse(str, out t);
                if (t != 0)
                {
                    str = ((int)(t / 10000)).ToString() + '/' + ((int)((t % 10000) / 100)).ToString() + '/' + ((int)(t % 100)).ToString();
                }
                str = str + ' ' + xe.GetAttribute("beginclock");
                li.SubItems.Add(str);

                str = xe.GetAttribute("stopdate");
                // TryParse overwrites t even on failure, so the start value cannot carry over into
                // the end column.
                uint.TryParse(str, out t);
                if (t != 0)
                {
                    str = ((int)(t / 10000)).ToString() + '/' + ((int)((t % 10000) / 100)).ToString() + '/' + ((int)(t % 100)).ToString();
                }
                str = str + ' ' + xe.GetAttribute("endclock");
                li.SubItems.Add(str);
            }
            this.Text = DataCenter.GetValueByKey("termiShedules", 3);
            this.btnSure.Text = DataCenter.GetValueByKey("ok", 3);
            this.btnRemove.Text = DataCenter.GetValueByKey("remove", 3);
            this.chText.Text = DataCenter.GetValueByKey("instruct", 3);
            this.chStart.Text = DataCenter.GetValueByKey("starttime", 3);
            this.chEnd.Text = DataCenter.GetValueByKey("endtime", 3);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            int i = 0;
            // i advances only when a row is kept, because RemoveAt shifts the later rows down one
            // place.
            while (i < lvPlan.Items.Count)
            {
                if (lvPlan.Items[i].Checked)
                {
                    // If RemoveChild throws, for example because the node is no longer a child,
                    // the error is ignored and the row is still removed.
                    try
                    {
                        XmlElement xe = (XmlElement)lvPlan.Items[i].Tag;
                        xePlan.RemoveChild(xe);
                    }
                    catch (Exception)
                    {
                    }
                    lvPlan.Items.RemoveAt(i);
                    _bChange = true;
                }
                else
                {
                    i++;
                }
            }
            // Renumbers the first column so it runs from 1 with no gaps.
            foreach (ListViewItem li in lvPlan.Items)
            {
                li.Text = (li.Index + 1).ToString();
            }
        }

        /// <summary>
        /// Copies the select-all state onto every row, writing only the rows that differ.
        /// </summary>
        private void chbAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem li in this.lvPlan.Items)
            {
                if (li.Checked != this.chbAll.Checked)
                {
                    li.Checked = this.chbAll.Checked;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A Manual StartPosition lets the constructor's Location apply, and btnSure's OK
        /// DialogResult closes a modal dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.lvPlan = new ListView();
            this.chIndex = new ColumnHeader();
            this.chText = new ColumnHeader();
            this.chStart = new ColumnHeader();
            this.chEnd = new ColumnHeader();
            this.btnRemove = new Button();
            this.btnSure = new Button();
            this.chbAll = new CheckBox();
            this.SuspendLayout();
            // 
            // lvPlan
            // 
            this.lvPlan.CheckBoxes = true;
            this.lvPlan.Columns.AddRange(new ColumnHeader[] {
            this.chIndex,
            this.chText,
            this.chStart,
            this.chEnd});
            this.lvPlan.FullRowSelect = true;
            this.lvPlan.GridLines = true;
            this.lvPlan.Location = new System.Drawing.Point(2, 6);
            this.lvPlan.Name = "lvPlan";
            this.lvPlan.Size = new System.Drawing.Size(390, 169);
            this.lvPlan.TabIndex = 1;
            this.lvPlan.UseCompatibleStateImageBehavior = false;
            this.lvPlan.View = View.Details;
            // 
            // chIndex
            // 
            this.chIndex.Text = "";
            this.chIndex.Width = 31;
            // 
            // chText
            // 
            this.chText.Text = "text";
            this.chText.Width = 85;
            // 
            // chStart
            // 
            this.chStart.Text = "start";
            this.chStart.Width = 111;
            // 
            // chEnd
            // 
            this.chEnd.Text = "end";
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(234, 184);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            // 
            // btnSure
            // 
            this.btnSure.DialogResult = DialogResult.OK;
            this.btnSure.Location = new System.Drawing.Point(45, 184);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(75, 23);
            this.btnSure.TabIndex = 4;
            this.btnSure.Text = "sure";
            this.btnSure.UseVisualStyleBackColor = true;
            // 
            // chbAll
            // 
            this.chbAll.AutoSize = true;
            this.chbAll.Location = new System.Drawing.Point(9, 10);
            this.chbAll.Name = "chbAll";
            this.chbAll.Size = new System.Drawing.Size(15, 14);
            this.chbAll.TabIndex = 5;
            this.chbAll.UseVisualStyleBackColor = true;
            this.chbAll.CheckedChanged += new EventHandler(this.chbAll_CheckedChanged);
            // 
            // PlanTermi
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(168, 213, 235);
            this.ClientSize = new System.Drawing.Size(397, 214);
            this.Controls.Add(this.chbAll);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.lvPlan);
            this.Font = new Font("Tahoma", 8F);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlanSchedule";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "schedule";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
