/*
 * Dialog that lists scene files numbered from 1; clicking a row plays that file, and the buttons
 * step through the scenes. All playback goes through the shared DataCenter.uiEditPlay. The form
 * itself only keeps each file path in its row's Tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using elvelia.CControl;
using elvelia.FunctionClass;

namespace elvelia.PopForm
{
    public partial class PagePlay : Form
    {
        DataCenter dataMain = null;

        /// <summary>
        /// Both public constructors chain here, so the captions are localized before the list is
        /// filled.
        /// </summary>
        private PagePlay(DataCenter dc)
        {
            InitializeComponent();
            this.Text = DataCenter.GetValueByKey("pagelist", 3); 
            btnAuto.Text=DataCenter.GetValueByKey("priviewcus", 3);
            btnPrev.Text=DataCenter.GetValueByKey("uppage", 3);
            btnNext.Text=DataCenter.GetValueByKey("updown", 3);
            btnExit.Text=DataCenter.GetValueByKey("exit", 3);

            dataMain = dc;
        }
        public PagePlay(DataCenter dc, params string[] svals)
            : this(dc)
        {
            if (svals == null)
                return;
            ListViewItem lvi;
            string s;
            foreach (string s1 in svals)
            {
                // The number is taken from the count before the add, so the first row gets 1.
                lvi = lstvXmml.Items.Add(""+(lstvXmml.Items.Count+1));
                s = Path.GetFileName(s1);
                // A name containing .xmml loses everything from its last dot: scene.xmml shows as
                // scene, and a.xmml.bak shows as a.xmml. Other names keep their extension.
                if(s.Contains(".xmml"))
                 s = s.Substring(0,s.LastIndexOf('.'));
                lvi.SubItems.Add(s);
                lvi.Tag = s1;
            }

        }
        public PagePlay(DataCenter dc, List<string> lst):this(dc)
        {
            if (lst == null)
                return;
            ListViewItem lvi;
            string s;
            foreach (string s1 in lst)
            {
                lvi = lstvXmml.Items.Add(""+(lstvXmml.Items.Count+1));
                s = Path.GetFileName(s1);
                if(s.Contains(".xmml"))
                 s = s.Substring(0,s.LastIndexOf('.'));
                lvi.SubItems.Add(s);
                lvi.Tag = s1;
            }
        }
        private void btn_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            switch (btn.Tag.ToString())
            {
                case "auto":
                    DataCenter.uiEditPlay.ResetSceneFile();
                    break;
                case "prev":
                    DataCenter.uiEditPlay.PreviewSceneFile();
                    break;
                case "next":
                    DataCenter.uiEditPlay.NextSceneFile();
                    break;
                case "exit":
                    this.Close();
                    break;
            }
        }
        /// <summary>
        /// A click on empty space, or on a file that no longer exists, does nothing. The row's
        /// zero-based Index is passed along with the path.
        /// </summary>
        private void lstvXmml_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewItem lvi = lstvXmml.GetItemAt(e.X, e.Y);
            if (lvi == null)
                return;
            string val = lvi.Tag.ToString();
            if (!File.Exists(val)) return;
            DataCenter.uiEditPlay.PlaySceneByFile(val, lvi.Index);
        }
    }
}
