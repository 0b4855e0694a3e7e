using System;
using System.Windows.Forms;

namespace elvelia.UiForm
{
    /// <summary>
    /// Drop-down picker of one LED output number, laid over a list cell (HostList's LED column).
    /// Items are the LED numbers given by AddItem; choosing one calls selectChanged, and
    /// GetItemText returns the chosen number as text.
    /// </summary>
    public class ucLeds : UserControl
    {
        public delegate void SelectChanged(object sender);

        /// <summary>
        /// Called with this control when the user picks an item.
        /// </summary>
        public SelectChanged selectChanged;

        private System.ComponentModel.IContainer components = null;

        private ComboBox cboLed;

        public ucLeds()
        {
            InitializeComponent();
        }

        public void AddItem(int led)
        {
            this.cboLed.Items.Add(led.ToString());
        }

        /// <summary>
        /// The selected LED number, or null when nothing is selected.
        /// </summary>
        public string GetItemText()
        {
            if (this.cboLed.SelectedIndex < 0)
            {
                return null;
            }
            return this.cboLed.GetItemText(this.cboLed.SelectedItem);
        }

        private void cboLed_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.selectChanged != null)
            {
                this.selectChanged(this);
            }
        }

        private void ucLeds_VisibleChanged(object sender, EventArgs e)
        {
            // Hidden, the picker drops its choice, so that picking the same number for the next
            // cell still counts as a change.
            if (!this.Visible && this.cboLed.SelectedIndex >= 0)
            {
                this.cboLed.SelectedIndex = -1;
            }
        }

        private void ucLeds_Resize(object sender, EventArgs e)
        {
            // The combo box keeps its own height; the control follows it.
            if (this.Height != this.cboLed.Height)
            {
                this.Height = this.cboLed.Height;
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

        private void InitializeComponent()
        {
            this.cboLed = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cboLed
            // 
            this.cboLed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboLed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLed.FormattingEnabled = true;
            this.cboLed.Location = new System.Drawing.Point(0, 0);
            this.cboLed.Margin = new System.Windows.Forms.Padding(0);
            this.cboLed.Name = "cboLed";
            this.cboLed.Size = new System.Drawing.Size(60, 21);
            this.cboLed.TabIndex = 0;
            this.cboLed.SelectedIndexChanged += new System.EventHandler(this.cboLed_SelectedIndexChanged);
            // 
            // ucLeds
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.cboLed);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ucLeds";
            this.Size = new System.Drawing.Size(60, 21);
            this.Resize += new System.EventHandler(this.ucLeds_Resize);
            this.VisibleChanged += new System.EventHandler(this.ucLeds_VisibleChanged);
            this.ResumeLayout(false);
        }
    }
}
