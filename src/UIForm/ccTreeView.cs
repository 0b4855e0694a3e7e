using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace elvelia.UiControl
{
    /// <summary>
    /// Program tree of UCTreeView (scene > window > matter). A TreeView that is double-buffered,
    /// so the frequent node renames, colour marks of the multi-select and rebuilds of the
    /// filter do not flicker, and that keeps the selected node highlighted while the focus is in
    /// the property panel that edits it.
    /// </summary>
    public class ccTreeView : TreeView
    {
        private IContainer components;

        public ccTreeView()
        {
            this.InitializeComponent();
            this.DoubleBuffered = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.HideSelection = false;
            this.ResumeLayout(false);
        }
    }
}
