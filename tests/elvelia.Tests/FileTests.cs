using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using elvelia.UIForm;
using Xunit;
using static elvelia.Tests.ProgramFixture;

namespace elvelia.Tests
{
    /// <summary>
    /// Program files from the File menu: save, save as, save with media, reopen from the recent
    /// list, the error save and its restore, one file per screen.
    /// </summary>
    [Collection("program")]
    public class FileTests
    {
        private readonly ProgramFixture p;
        private static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        public FileTests(ProgramFixture p) { this.p = p; }



        /// <summary>
        /// Runs a step that opens modal dialogs, answering them as a user would: a message box
        /// with answer, a file dialog with the path sfile.
        /// </summary>
        private void Run(Action a, string sfile = null, DialogResult answer = DialogResult.OK)
        {
            var done = new ManualResetEvent(false);
            Exception err = null;
            DataCenter.uiMain.BeginInvoke((Action)(() =>
            {
                try { a(); } catch (Exception ex) { err = ex; }
                done.Set();
            }));
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done.WaitOne(200))
            {
                Assert.True(DateTime.Now < end, "a step did not finish");
                DataCenter.uiMain.BeginInvoke((Action)(() =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!f.Visible || !f.Modal)
                            continue;
                        if (f.GetType().Name == "MsgTip")
                            f.DialogResult = answer;
                        else if (f.GetType().Name == "DialogForm" && sfile != null)
                        {
                            // Mono's file dialog: type the name and press Save, once.
                            object fd = Field<object>(f, "owner");
                            Field<ComboBox>(fd, "fileNameComboBox").Text = sfile;
                            sfile = null;
                            Field<Button>(fd, "openSaveButton").PerformClick();
                        }
                    }
                }));
            }
            if (err != null)
                throw err;
        }

        /// <summary>
        /// A new program on the current screen with one scene and a files window holding two
        /// pictures dropped on the tree.
        /// </summary>
        private void BuildProgramWithPictures()
        {
            string dir = Path.Combine(Home, "pics");
            Directory.CreateDirectory(dir);
            var files = new List<string>();
            foreach (var c in new[] { Color.Red, Color.Blue })
            {
                string f = Path.Combine(dir, c.Name.ToLower() + ".png");
                using (var b = new Bitmap(64, 48))
                {
                    using (var g = Graphics.FromImage(b)) g.Clear(c);
                    b.Save(f, ImageFormat.Png);
                }
                files.Add(f);
            }
            Run(() => Menu("tsmiNew").PerformClick(), null, DialogResult.No);
            NewSceneSelected();
            p.Ui(() =>
            {
                var data = new DataObject(DataFormats.FileDrop, files.ToArray());
                typeof(UCTreeView).GetMethod("tvXml_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(DataCenter.uiTree, new object[] { null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
            });
        }

        /// <summary>
        /// A new scene from the tree's toolbar, then clicked in the tree so that it is the current
        /// scene.
        /// </summary>
        private void NewSceneSelected()
        {
            XmlElement xescene = null;
            p.Ui(() =>
            {
                DataCenter.uiTree.NewScene();
                TreeView tv = Field<TreeView>(DataCenter.uiTree, "tvXml");
                TreeNode tn = tv.Nodes[tv.Nodes.Count - 1];
                xescene = (XmlElement)tn.Tag;
                tv.SelectedNode = null;
                tv.SelectedNode = tn;
            });
            for (int i = 0; i < 50 && !p.Ui(() => DataCenter.uiEditPlay.xeScene == xescene); i++)
                Thread.Sleep(50);
        }

        /// <summary>
        /// A new program whose scene holds a static text (or, by the tree's menu item, a subtitle)
        /// window, with text typed into its box.
        /// </summary>
        private void BuildProgramWithStaticText(string text, string item = "cmStatic")
        {
            Run(() => Menu("tsmiNew").PerformClick(), null, DialogResult.No);
            NewSceneSelected();
            p.Ui(() => Field<ToolStripMenuItem>(DataCenter.uiTree, item).PerformClick());
            StaticText(text);
        }

        /// <summary>
        /// Selects the text window of the program's last scene and, with text given, types
        /// it into the box; gives the box's text.
        /// </summary>
        private string StaticText(string text = null)
        {
            XmlElement xewin = null;
            p.Ui(() =>
            {
                TreeView tv = Field<TreeView>(DataCenter.uiTree, "tvXml");
                TreeNode tn = tv.Nodes[tv.Nodes.Count - 1].Nodes[0];
                xewin = (XmlElement)tn.Tag;
                tv.SelectedNode = null;
                tv.SelectedNode = tn;
            });
            for (int i = 0; i < 50 && !p.Ui(() => DataCenter.GetXmlWindow() == xewin); i++)
                Thread.Sleep(50);
            string s = p.Ui(() =>
            {
                RichTextBox rtxt = Field<RichTextBox>(DataCenter.uiProperty.uiSubtitles, "rtxt");
                if (text != null)
                {
                    rtxt.Text = text;
                    rtxt.Modified = true;
                    typeof(ucSubtitles).GetMethod("rtxt_TextChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(DataCenter.uiProperty.uiSubtitles, new object[] { rtxt, EventArgs.Empty });
                }
                return rtxt.Text.Trim();
            });
            WaitForPicture();
            return s;
        }

        /// <summary>Waits until the text panel's timer has drawn the text into its picture.</summary>
        private void WaitForPicture()
        {
            for (int i = 0; i < 50 && p.Ui(() => Field<System.Windows.Forms.Timer>(DataCenter.uiProperty.uiSubtitles, "paintTimer").Enabled); i++)
                Thread.Sleep(100);
        }

        /// <summary>Opens a program file from the top of the recent list.</summary>
        private void OpenRecent(string sfile)
        {
            Run(() => Menu("tsmiNew").PerformClick(), null, DialogResult.No);
            p.Ui(() =>
            {
                Menu("tsmiFile").ShowDropDown();
                ToolStripItem item = Menu("tsmiRecent").DropDownItems.Cast<ToolStripItem>().First(x => (string)x.Tag == sfile);
                Menu("tsmiFile").HideDropDown();
                item.PerformClick();
            });
        }

        /// <summary>The text of the static text's rtf that a saved program file points at.</summary>
        private static string SavedStaticText(string sfile)
        {
            var doc = new XmlDocument();
            doc.Load(sfile);
            string srtf = Matters(doc.DocumentElement).Single().GetAttribute("sub_rtf_path");
            Assert.StartsWith(Path.GetFileNameWithoutExtension(sfile) + "_files\\", srtf);
            return File.ReadAllText(Path.Combine(Path.GetDirectoryName(sfile), srtf.Replace('\\', '/')));
        }

        /// <summary>The picture of the static text that a saved program file points at.</summary>
        private static string SavedPicture(string sfile)
        {
            var doc = new XmlDocument();
            doc.Load(sfile);
            string source = Matters(doc.DocumentElement).Single()["source"].InnerText;
            Assert.StartsWith(Path.GetFileNameWithoutExtension(sfile) + "_files\\", source);
            return Path.Combine(Path.GetDirectoryName(sfile), source.Replace('\\', '/'));
        }

        private static List<XmlElement> Matters(XmlNode xn)
        {
            return ((XmlElement)xn).GetElementsByTagName("matter").Cast<XmlElement>().ToList();
        }

        private static List<string> TreeTexts()
        {
            TreeView tv = Field<TreeView>(DataCenter.uiTree, "tvXml");
            var lst = new List<string>();
            Action<TreeNodeCollection> walk = null;
            walk = nodes => { foreach (TreeNode n in nodes) { lst.Add(n.Text); walk(n.Nodes); } };
            walk(tv.Nodes);
            return lst;
        }

        [Fact]
        public void SaveAsThenReopenFromRecentListShowsTheSavedProgram()
        {
            BuildProgramWithPictures();
            string sfile = Path.Combine(Home, "progs", "show.xmml");
            Directory.CreateDirectory(Path.GetDirectoryName(sfile));
            List<string> before = null;
            p.Ui(() => before = TreeTexts());
            Run(() => Menu("tsmiSaveAs").PerformClick(), sfile);
            Run(() => Menu("tsmiNew").PerformClick(), null, DialogResult.No);
            p.Ui(() => Assert.Empty(TreeTexts()));

            p.Ui(() =>
            {
                Menu("tsmiFile").ShowDropDown();
                ToolStripItem item = Menu("tsmiRecent").DropDownItems.Cast<ToolStripItem>().First();
                Menu("tsmiFile").HideDropDown();
                Assert.Equal(sfile, item.Tag);
                item.PerformClick();
                Assert.Equal(before, TreeTexts());
                var doc = new XmlDocument();
                doc.Load(sfile);
                Assert.Equal(Matters(doc.DocumentElement).Select(x => x.GetAttribute("_id")),
                             Matters(DataCenter.uiEditPlay.xeProgram).Select(x => x.GetAttribute("_id")));
                Assert.EndsWith(sfile, DataCenter.uiMain.Text);
            });
        }

        [Fact]
        public void SaveWithMediaCopiesBothPicturesAndPointsTheFileAtThem()
        {
            BuildProgramWithPictures();
            string sfile = Path.Combine(Home, "media", "pack.xmml");
            Directory.CreateDirectory(Path.GetDirectoryName(sfile));
            // The progress dialog has to close itself for this step to end.
            Run(() => Menu("tsmiSaveAll").PerformClick(), sfile);
            p.Ui(() => Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "Waiting"));

            var doc = new XmlDocument();
            doc.Load(sfile);
            var sources = Matters(doc.DocumentElement).Select(x => x["source"].InnerText).ToList();
            Assert.Equal(new[] { "pack_files\\red.bmp", "pack_files\\blue.bmp" }, sources);
            foreach (string s in sources)
                Assert.True(File.Exists(Path.Combine(Home, "media", s.Replace('\\', '/'))), s);
        }

        [Fact]
        public void SaveWithMediaOfAnOpenedPackageCopiesTheFilesBesideIt()
        {
            // A package saved before: the office window's page and the text's font are paths
            // beside the program.
            string sdir = Path.Combine(Home, "office");
            Directory.CreateDirectory(Path.Combine(sdir, "a_files"));
            File.WriteAllText(Path.Combine(sdir, "a_files", "page.bmp"), "page");
            File.WriteAllText(Path.Combine(sdir, "a_files", "doc.rtf"), "rtf");
            File.WriteAllText(Path.Combine(sdir, "a_files", "f.ttf"), "font");
            File.WriteAllText(Path.Combine(sdir, "a_files", "w.txt"), "words");
            string sfile = Path.Combine(sdir, "a.xmml");
            File.WriteAllText(sfile, "<?xml version=\"1.0\" encoding=\"utf-8\"?><xmml><xmedia _id=\"o1\"><program _w=\"284\" _h=\"262\"><scene _name=\"1\" length=\"1\">"
                + "<window left=\"0\" top=\"0\" width=\"200\" height=\"168\"><matter _designer=\"msword\" _rtfi=\"a_files\\doc.rtf\">"
                + "<source options=\"0x00000000\" type=\"0x00000001\">a_files\\page.bmp</source></matter></window>"
                + "<window left=\"0\" top=\"168\" width=\"200\" height=\"60\"><matter _designer=\"text\"><format><font face=\"Tahoma\" file=\"a_files\\f.ttf\" /></format>"
                + "<source options=\"0x00000000\">a_files\\w.txt</source></matter></window></scene></program></xmedia></xmml>");
            p.Ui(() => p.Dc.AppendRecords(sfile));
            OpenRecent(sfile);
            string two = Path.Combine(Home, "office2", "b.xmml");
            Directory.CreateDirectory(Path.GetDirectoryName(two));
            Run(() => Menu("tsmiSaveAll").PerformClick(), two);
            var doc = new XmlDocument();
            doc.Load(two);
            Assert.Equal("b_files\\page.bmp", Matters(doc.DocumentElement)[0]["source"].InnerText);
            Assert.Equal("page", File.ReadAllText(Path.Combine(Home, "office2", "b_files", "page.bmp")));
            Assert.Equal("b_files\\doc.rtf", Matters(doc.DocumentElement)[0].GetAttribute("_rtfi"));
            Assert.Equal("rtf", File.ReadAllText(Path.Combine(Home, "office2", "b_files", "doc.rtf")));
            Assert.Equal("b_files\\f.ttf", ((XmlElement)Matters(doc.DocumentElement)[1].SelectSingleNode("format/font")).GetAttribute("file"));
            Assert.Equal("font", File.ReadAllText(Path.Combine(Home, "office2", "b_files", "f.ttf")));
        }

        [Fact]
        public void StaticTextOfAnOpenedProgramGoesWithItsSaveAs()
        {
            BuildProgramWithStaticText("HELLO");
            string one = Path.Combine(Home, "texts", "one.xmml");
            string two = Path.Combine(Home, "texts2", "two.xmml");
            Directory.CreateDirectory(Path.GetDirectoryName(one));
            Directory.CreateDirectory(Path.GetDirectoryName(two));
            Run(() => Menu("tsmiSaveAs").PerformClick(), one);
            OpenRecent(one);
            Run(() => Menu("tsmiSaveAs").PerformClick(), two);
            Assert.Contains("HELLO", SavedStaticText(two));
            new Bitmap(SavedPicture(two)).Dispose();
            OpenRecent(two);
            Assert.Equal("HELLO", StaticText());
        }

        [Fact]
        public void StaticTextEditedAfterASaveIsInTheSecondSave()
        {
            BuildProgramWithStaticText("HELLO");
            string sfile = Path.Combine(Home, "texts", "again.xmml");
            Directory.CreateDirectory(Path.GetDirectoryName(sfile));
            Run(() => Menu("tsmiSaveAs").PerformClick(), sfile);
            StaticText("HELLO CHG");
            Run(() => Menu("tsmiSave").PerformClick());
            Assert.Contains("HELLO CHG", SavedStaticText(sfile));
            OpenRecent(sfile);
            Assert.Equal("HELLO CHG", StaticText());
        }

        [Fact]
        public void StaticPictureOfAnOpenedProgramStaysWholeThroughTwoSaves()
        {
            BuildProgramWithStaticText("FIRST A1");
            string sfile = Path.Combine(Home, "texts", "whole.xmml");
            Directory.CreateDirectory(Path.GetDirectoryName(sfile));
            Run(() => Menu("tsmiSaveAs").PerformClick(), sfile);
            OpenRecent(sfile);
            for (int i = 2; i < 4; i++)
            {
                StaticText("FIRST A" + i);
                Run(() => Menu("tsmiSave").PerformClick());
            }
            using (var bmp = new Bitmap(SavedPicture(sfile)))
                Assert.True(bmp.Width > 20 && bmp.Height > 5, bmp.Size.ToString());
        }

        [Fact]
        public void StaticPictureIsDrawnOnTheBoxsBackColour()
        {
            BuildProgramWithStaticText("RED ON BLACK");
            // The caret moved by a key shows its text's colours in the panel's buttons, and the
            // text is drawn again.
            p.Ui(() =>
            {
                RichTextBox rtxt = Field<RichTextBox>(DataCenter.uiProperty.uiSubtitles, "rtxt");
                rtxt.Select(1, 0);
                typeof(ucSubtitles).GetMethod("rtxt_KeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(DataCenter.uiProperty.uiSubtitles, new object[] { rtxt, new KeyEventArgs(Keys.Right) });
            });
            WaitForPicture();
            string page = p.Ui(() => Matters(DataCenter.uiEditPlay.xeProgram).Single()["source"].InnerText);
            using (var bmp = new Bitmap(page.Replace('\\', '/')))
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(bmp.Width - 1, bmp.Height - 1).ToArgb());
        }

        [Fact]
        public void StaticTextLongerThanItsBoxIsDrawnOnAPicturePerPage()
        {
            Func<int> pages = () => p.Ui(() => Matters(DataCenter.uiEditPlay.xeProgram).Single().GetElementsByTagName("source").Count);
            BuildProgramWithStaticText("SHORT");
            Assert.Equal(1, pages());
            // More words than the box holds, at a few pixels a character and some ten a line.
            Size box = p.Ui(() => Field<RichTextBox>(DataCenter.uiProperty.uiSubtitles, "rtxt").Size);
            StaticText(string.Join(" ", Enumerable.Repeat("LONG WORDS", box.Width * box.Height / 400)));
            Assert.True(pages() > 1, "pages: " + pages() + ", box " + box);
        }

        [Fact]
        public void SubtitlePictureIsDrawnAndGoesWithTheSaveAs()
        {
            BuildProgramWithStaticText("Welcome", "cmSubtitle");
            // The text is drawn into its picture a moment later.
            string sbmp = p.Ui(() => Matters(DataCenter.uiEditPlay.xeProgram).Single().GetAttribute("sub_rtf_bmp"));
            for (int i = 0; i < 50 && !File.Exists(sbmp); i++)
                Thread.Sleep(100);
            string sfile = Path.Combine(Home, "subs", "sub.xmml");
            Directory.CreateDirectory(Path.GetDirectoryName(sfile));
            Run(() => Menu("tsmiSaveAs").PerformClick(), sfile);
            var doc = new XmlDocument();
            doc.Load(sfile);
            string source = Matters(doc.DocumentElement).Single()["source"].InnerText;
            Assert.StartsWith("sub_files\\", source);
            using (var bmp = new Bitmap(Path.Combine(Home, "subs", source.Replace('\\', '/'))))
                Assert.True(bmp.Width > 20 && bmp.Height > 5, bmp.Size.ToString());
        }

        [Fact]
        public void ErrorSaveFileIsRestoredByTheNextStart()
        {
            EditPlay saved = null;
            int k = 0;
            string sid = null;
            p.Ui(() =>
            {
                saved = DataCenter.uiEditPlay;
                k = DataCenter.DirScreens.Count;
                DataCenter._ErrorSave = true;
                // A second screen, edited: its autosave is Error\error<k>.xmml.
                p.Dc.SetScreenNum(k + 1);
                EditPlay edit = DataCenter.DirScreens.Keys.First(x => x.GetEditIndex() == k + 1);
                p.Dc.SetProgramData(edit.xeProgram, k + 1);
            });
            NewSceneSelected();
            p.Ui(() =>
            {
                sid = p.Dc.CreateWindow("clock", "Clock").GetAttribute("_id");
                DataCenter.XmmlUpdate();
            });
            string serror = Path.Combine(Home, "PRIDERA", "xmplayer3", "Error", "error" + k + ".xmml");
            for (int i = 0; i < 50 && !(File.Exists(serror) && File.ReadAllText(serror).Contains(sid)); i++)
                Thread.Sleep(100);
            Assert.Contains(sid, File.ReadAllText(serror));

            p.Ui(() =>
            {
                // The screen is lost as in a crash; the next start reads the screen list.
                p.Dc.SetScreenNum(k);
                DataCenter._ErrorSave = false;
                DataCenter.uiEditPlay = null;
                typeof(DataCenter).GetField("sScreens", BindingFlags.Static | BindingFlags.NonPublic)
                    .SetValue(null, new[] { "0,0,284,262,0,0,0,,0,,0,1,0,0,1" });
                typeof(DataCenter).GetMethod("LoadScreens", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.Dc, null);
                EditPlay restored = DataCenter.uiEditPlay;
                Assert.NotSame(saved, restored);
                Assert.Contains(restored.xeProgram.GetElementsByTagName("window").Cast<XmlElement>(), x => x.GetAttribute("_id") == sid);

                p.Dc.SetScreenNum(k);
                p.Dc.SetProgramData(saved.xeProgram, 1);
            });
        }

        [Fact]
        public void ScreenListWhoseProgramPathHoldsACommaStillStarts()
        {
            // "Open the last program at start-up" with a file whose name has a comma: the fields
            // of the screen entry shift and no program loads.
            string sfile = Path.Combine(Home, "a,b.xmml");
            File.WriteAllText(sfile, "<xmml/>");
            p.Ui(() =>
            {
                EditPlay saved = DataCenter.uiEditPlay;
                int k = DataCenter.DirScreens.Count;
                DataCenter.uiEditPlay = null;
                typeof(DataCenter).GetField("sScreens", BindingFlags.Static | BindingFlags.NonPublic)
                    .SetValue(null, new[] { "0,0,284,262,0,0,1," + sfile + ",0,,0,1,0,0,1" });
                typeof(DataCenter).GetMethod("LoadScreens", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.Dc, null);
                Assert.NotNull(DataCenter.uiEditPlay);

                DataCenter.uiEditPlay.Close();
                p.Dc.SetScreenNum(k);
                DataCenter.uiEditPlay = saved;
                p.Dc.SetProgramData(saved.xeProgram, 1);
            });
        }

        /// <summary>
        /// A second screen beside the first, the first screen's program saved as one and the
        /// second's as two; gives the screen count before.
        /// </summary>
        private int TwoScreensSavedAs(string one, string two)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(one));
            int k = 0;
            p.Ui(() => { k = DataCenter.DirScreens.Count; p.Dc.SetScreenNum(k + 1); });
            Run(() =>
            {
                DataCenter.uiTree.SetLedProgramIndex(0);
            });
            NewSceneSelected();
            Run(() => Menu("tsmiSaveAs").PerformClick(), one);
            Run(() => DataCenter.uiTree.SetLedProgramIndex(k));
            Run(() => Menu("tsmiSaveAs").PerformClick(), two);
            return k;
        }

        [Fact]
        public void EachScreenKeepsItsOwnFile()
        {
            string one = Path.Combine(Home, "screens", "one.xmml");
            string two = Path.Combine(Home, "screens", "two.xmml");
            int k = TwoScreensSavedAs(one, two);
            p.Ui(() =>
            {
                Assert.EndsWith(two, DataCenter.uiMain.Text);
                DataCenter.uiTree.SetLedProgramIndex(0);
                Assert.EndsWith(one, DataCenter.uiMain.Text);
                DataCenter.uiTree.SetLedProgramIndex(k);
                Assert.EndsWith(two, DataCenter.uiMain.Text);
                DataCenter.uiTree.SetLedProgramIndex(0);
                p.Dc.SetScreenNum(k);
            });
        }

        [Fact]
        public void OpenLastProgramTickedOnEachTabKeepsEachScreensFile()
        {
            string one = Path.Combine(Home, "last", "one.xmml");
            string two = Path.Combine(Home, "last", "two.xmml");
            int k = TwoScreensSavedAs(one, two);
            p.Ui(() =>
            {
                EditPlay[] edits = DataCenter.DirScreens.Keys.Where(x => x.sLoadLastXmml == one || x.sLoadLastXmml == two).OrderBy(x => x.sLoadLastXmml).ToArray();
                var frm = new elvelia.SetupForm.Software(p.Dc);
                frm.Show();
                TabControl tabs = Field<TabControl>(frm, "tabcScreen");
                CheckBox last = Field<CheckBox>(frm, "chbLoadLast");
                // Each tab in turn: ticked, unticked and ticked again.
                foreach (EditPlay edit in edits)
                {
                    tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().First(t => t.Tag == edit);
                    last.Checked = true;
                    last.Checked = false;
                    last.Checked = true;
                }
                frm.Close();
                Assert.Equal(new[] { one, two }, edits.Select(x => x.bLoadLastXmml ? x.sLoadLastXmml : ""));
                foreach (EditPlay edit in edits)
                    edit.bLoadLastXmml = false;
                DataCenter.uiTree.SetLedProgramIndex(0);
                p.Dc.SetScreenNum(k);
            });
        }

        [Fact]
        public void RecentListPutsTheLatestFirstOnceAndKeepsTen()
        {
            p.Ui(() =>
            {
                for (int i = 0; i < 12; i++)
                    p.Dc.AppendRecords("/r/" + i + ".xmml");
                p.Dc.AppendRecords("/r/5.xmml");
                List<string> lst = DataCenter.GetRecords();
                Assert.Equal(10, lst.Count);
                Assert.Equal("/r/5.xmml", lst[0]);
                Assert.Single(lst, "/r/5.xmml");
                Assert.Equal("/r/11.xmml", lst[1]);
            });
        }
    }
}
