/*
 * Drives the editor's real forms through a shared ProgramFixture: each test builds or changes a
 * program by clicking tree buttons and menu items, setting panel controls, and calling private
 * handlers by reflection, then checks the XML elements, saved files or form fields. Work that
 * touches controls goes through p.Ui, which runs it on the UI thread and hands back its result.
 * Steps that open a modal form (message boxes, the rich text editor, the table dialogs) are posted
 * with BeginInvoke so the test thread stays free. The test thread then polls every 50 ms to answer
 * the form and waits for the posted step to end. Select also waits until the property panels show
 * the chosen element, so later steps act on the element the test picked.
 */
using System;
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
    /// Editing a program through the tree, the screen window and the property panels.
    /// </summary>
    [Collection("program")]
    public class EditorTests
    {
        /// <summary>
        /// The shared fixture for the "program" collection: it holds the application's forms and
        /// data, runs delegates on the UI thread through Ui, and exposes the data centre as Dc.
        /// </summary>
        private readonly ProgramFixture p;
        public EditorTests(ProgramFixture p) { this.p = p; }


        /// <summary>
        /// Invokes an instance method by name, public or not, with the given arguments. Private
        /// event handlers are reached this way. A wrong name makes GetMethod give null, so the call
        /// fails with a NullReferenceException.
        /// </summary>
        private static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Win32 PostMessage, used to queue a WM_HOTKEY on the tree's window handle the way the
        /// system delivers a registered hot key.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// The tree view inside the program tree control. Each node's Tag holds the XmlElement it
        /// shows, and Select relies on that.
        /// </summary>
        private TreeView Tree { get { return Field<TreeView>(DataCenter.uiTree, "tvXml"); } }

        /// <summary>
        /// A new, empty program on the screen, as File > New gives it.
        /// </summary>
        private void NewProgram()
        {
            // Both calls run on the UI thread, in this order: XmmlUpdate(false) on the screen
            // window, then the File > New menu handler with no sender.
            p.Ui(() =>
            {
                DataCenter.uiEditPlay.XmmlUpdate(false);
                Call(DataCenter.uiMain, "tsmiNew_Click", null, EventArgs.Empty);
            });
        }

        /// <summary>
        /// A new program with one scene that holds one window, added from the tree's menu item,
        /// and that window selected.
        /// </summary>
        private void NewProgramWithWindow(string menuItem)
        {
            // A new program has no scenes, so the scene that tsbNew adds is Tree.Nodes[0], and the
            // window that the menu item adds under it is Nodes[0].Nodes[0].
            NewProgram();
            ClickButton("tsbNew");
            Select(() => Tree.Nodes[0]);
            ClickMenu(menuItem);
            Select(() => Tree.Nodes[0].Nodes[0]);
        }

        /// <summary>
        /// Selects a tree node as a click does and waits until the editors show its element and the page
        /// preparation of a rich text or Office matter has closed, so that no later step runs inside it.
        /// </summary>
        private void Select(Func<TreeNode> node)
        {
            XmlElement xe = null;
            // Setting SelectedNode raises the tree's selection handling, as a click would. The
            // node's element is kept so the wait below can compare against it.
            p.Ui(() => { TreeNode tn = node(); xe = (XmlElement)tn.Tag; Tree.SelectedNode = tn; });
            // Polls up to 200 times at 50 ms, about 10 s. The selection counts as shown once the
            // data centre's current scene, window or matter is that element and no nPrepare form
            // is open.
            for (int i = 0; i < 200; i++)
            {
                Thread.Sleep(50);
                if (p.Ui(() => (DataCenter.GetXmlScene() == xe || DataCenter.GetXmlWindow() == xe || DataCenter.GetXmlMatter() == xe)
                               && !Application.OpenForms.OfType<elvelia.Transform.nPrepare>().Any()))
                    return;
            }
            // The element's _name goes into the message so a timeout tells which node never
            // showed.
            throw new Exception("selection not shown: " + xe.GetAttribute("_name"));
        }

        /// <summary>
        /// Runs a step that shows a modal message box and answers it with its OK button.
        /// </summary>
        private void AnswerOk(Action step)
        {
            bool stepDone = false;
            // The step is posted, not run through p.Ui, because the message box's modal loop would
            // block until it closes. stepDone is set in finally, so it is true even if the step
            // throws.
            DataCenter.uiMain.BeginInvoke((Action)(() => { try { step(); } finally { stepDone = true; } }));
            // Each tick looks for a visible MsgTip on the UI thread. Once its OK is pressed, the
            // loop waits with no limit for the posted step to return. It gives up after 200 ticks,
            // about 10 s, with no box seen.
            for (int i = 0; i < 200 && !stepDone; i++)
            {
                Thread.Sleep(50);
                bool done = p.Ui(() =>
                {
                    Form tip = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is elvelia.PopForm.MsgTip && f.Visible);
                    if (tip == null)
                        return false;
                    // Pressing OK ends the modal loop, so the posted step goes on after the box.
                    Field<Button>(tip, "btnOk").PerformClick();
                    return true;
                });
                if (done)
                {
                    while (!stepDone)
                        Thread.Sleep(50);
                    return;
                }
            }
            throw new Exception("no message box");
        }

        /// <summary>
        /// Writes a 32 by 16 pixel bitmap, filled red, into the user's Personal folder in the given
        /// format, and returns the full path. A file of the same name is overwritten.
        /// </summary>
        private static string Picture(string name, ImageFormat format)
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), name);
            using (Bitmap bmp = new Bitmap(32, 16))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.Red);
                bmp.Save(file, format);
            }
            return file;
        }

        private void ClickMenu(string item)
        {
            // Looks up the named menu item on the tree control and clicks it on the UI thread.
            // Items such as cmRtf or cmClock add a window of that kind under the selected scene.
            p.Ui(() => Field<ToolStripMenuItem>(DataCenter.uiTree, item).PerformClick());
        }

        private void ClickButton(string item)
        {
            // Looks up the named toolbar button on the tree control and clicks it on the UI
            // thread, for example tsbNew, tsbCopy, tsbPaste, tsbUp or tsbDown.
            p.Ui(() => Field<ToolStripButton>(DataCenter.uiTree, item).PerformClick());
        }

        /// <summary>
        /// Runs a step that opens the rich text editor, answers the editor as a user would and
        /// waits until the step has ended.
        /// </summary>
        private void InRichTextEditor(Action step, Action<Form> answer)
        {
            bool stepDone = false;
            // Posted for the same reason as in AnswerOk: the editor may be shown modally, and the
            // step must still run while the test thread looks for the editor.
            DataCenter.uiMain.BeginInvoke((Action)(() => { try { step(); } finally { stepDone = true; } }));
            Form editor = null;
            // Waits up to 100 ticks of 50 ms, about 5 s, for a visible RTextEdit. Assert.NotNull
            // fails the test if none appears.
            for (int i = 0; i < 100 && editor == null; i++)
            {
                Thread.Sleep(50);
                editor = p.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is elvelia.SetupForm.RTextEdit && f.Visible));
            }
            Assert.NotNull(editor);
            // The answer runs on the UI thread and is expected to end the editor, by closing it or
            // pressing Save, so the posted step can return. The step then has up to 200 ticks,
            // about 10 s.
            p.Ui(() => answer(editor));
            for (int i = 0; i < 200 && !stepDone; i++)
                Thread.Sleep(50);
            Assert.True(stepDone);
        }

        [Fact]
        public void RichTextEditedFromItsMatterKeepsBoldAndColour()
        {
            // Adds a rich text window under the new scene. uicCreate_click below then makes that
            // window's rich text matter through the editor.
            NewProgramWithWindow("cmRtf");
            // A new rich text from the window panel, given a bold yellow word; closing the editor
            // saves it.
            InRichTextEditor(() => Call(Field<object>(DataCenter.uiProperty, "uiCreateMatter"), "uicCreate_click", null, EventArgs.Empty), editor =>
            {
                RichTextBox rtext = Field<RichTextBox>(editor, "rtext");
                // RTF with one colour in its colour table, pure yellow, and the word BOLD in bold
                // with colour 1. The assertions at the end look for these exact control words in
                // the saved file.
                rtext.Rtf = @"{\rtf1\ansi\deff0{\fonttbl{\f0 DejaVu Sans;}}{\colortbl ;\red255\green255\blue0;}\pard\f0\fs28 Plain \b\cf1 BOLD\b0\cf0  end\par}";
                rtext.AppendText("!");
                editor.Close();
            });
            // The created matter is the first child of the window. Once it is selected,
            // GetXmlMatter returns it, and its _source attribute holds the path of its rich text
            // file.
            Select(() => Tree.Nodes[0].Nodes[0].Nodes[0]);
            string rtf = p.Ui(() => DataCenter.GetXmlMatter().GetAttribute("_source"));

            // The matter's edit button opens the editor on the file; Save writes it again.
            InRichTextEditor(() => Field<ucFile>(DataCenter.uiProperty, "uiFile").RtfEdit(), editor => Field<Button>(editor, "btnSave").PerformClick());
            // The file is read after the second editor pressed Save. Both strings must be there,
            // so the bold run and the colour table survived the reopen and the save.
            string saved = File.ReadAllText(rtf);
            Assert.Contains(@"\b\cf1 BOLD", saved);
            Assert.Contains(@"\red255\green255\blue0;", saved);
        }

        /// <summary>Puts the caret into the second line of a box's soft-wrapped text.</summary>
        private static void CaretOnWrappedLine(RichTextBox box)
        {
            // 30 copies of "wrapping words" joined by single spaces make 449 characters, enough to
            // soft-wrap in the box.
            box.Text = string.Join(" ", Enumerable.Repeat("wrapping words", 30));
            int i = 0;
            // Walks the character indexes until one sits lower than index 0; that index is the
            // first character of the second visual line. The caret then goes three characters into
            // that line, with nothing selected.
            while (box.GetPositionFromCharIndex(i).Y == box.GetPositionFromCharIndex(0).Y)
                i++;
            box.Select(i + 3, 0);
        }

        [Fact]
        public void AlignmentOnAWrappedLineGivesNoErrorInTheTextPanelOrTheEditor()
        {
            // The test passes when the alignment buttons and the editor's alignment tools run with
            // the caret on a wrapped line and raise nothing.
            NewProgramWithWindow("cmStatic");
            p.Ui(() =>
            {
                ucSubtitles panel = DataCenter.uiProperty.uiSubtitles;
                CaretOnWrappedLine(Field<RichTextBox>(panel, "rtxt"));
                // The two text panel buttons are pressed in turn. The assertion then reads the
                // file named by the matter's sub_rtf_path, which the handler has written.
                Field<Button>(panel, "fbtnVMid").PerformClick();
                Field<Button>(panel, "fbtnVRight").PerformClick();
                // The handler goes on to save the text.
                Assert.Contains("wrapping words", File.ReadAllText(DataCenter.GetXmlMatter().GetAttribute("sub_rtf_path")));
            });
            // A rich text window is added as the scene's second window (Nodes[1]), and its matter
            // is created through the editor.
            Select(() => Tree.Nodes[0]);
            ClickMenu("cmRtf");
            Select(() => Tree.Nodes[0].Nodes[1]);
            InRichTextEditor(() => Call(Field<object>(DataCenter.uiProperty, "uiCreateMatter"), "uicCreate_click", null, EventArgs.Empty), editor =>
            {
                CaretOnWrappedLine(Field<RichTextBox>(editor, "rtext"));
                Field<ToolStripButton>(editor, "tsbCenter").PerformClick();
                Field<ToolStripButton>(editor, "tsbRight").PerformClick();
                editor.Close();
            });
            // Selecting the new matter waits for its editors and any page preparation, so an error
            // from the edited text shows up before the test ends.
            Select(() => Tree.Nodes[0].Nodes[1].Nodes[0]);
        }

        [Fact]
        public void ProgramBuiltThroughTheEditorIsSavedAsBuilt()
        {
            // The third dropped file is a copy of the PNG that keeps a .png name. All three come
            // into the files window as matters.
            string png = Picture("one.png", ImageFormat.Png);
            string jpg = Picture("two.jpg", ImageFormat.Jpeg);
            string txt = Path.Combine(Path.GetDirectoryName(png), "gone.png");
            File.Copy(png, txt, true);
            NewProgram();
            // File > New leaves the tree empty, so the scene indexes below count from 0.
            Assert.Equal(0, p.Ui(() => Tree.Nodes.Count));

            // Two scenes from the tree's toolbar.
            ClickButton("tsbNew");
            ClickButton("tsbNew");
            Assert.Equal(2, p.Ui(() => Tree.Nodes.Count));

            // Scene 1: a files window with three pictures dropped on the tree.
            Select(() => Tree.Nodes[0]);
            ClickMenu("cmFile");
            Select(() => Tree.Nodes[0].Nodes[0]);
            p.Ui(() =>
            {
                DataObject data = new DataObject(DataFormats.FileDrop, new string[] { png, jpg, txt });
                // A file drop is fed straight to the tree's DragDrop handler with a Move effect.
                // The files window was selected by the call above, and each file becomes a child
                // node of it.
                Call(DataCenter.uiTree, "tvXml_DragDrop", Tree, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move));
            });
            Assert.Equal(3, p.Ui(() => Tree.Nodes[0].Nodes[0].Nodes.Count));
            // Its name and place from the window panel's boxes.
            p.Ui(() =>
            {
                ucWindow uw = DataCenter.GetWindowUI();
                Field<TextBox>(uw, "txtName").Text = "pictures";
                Control x = Field<Control>(uw, "ccTxtX");
                x.Text = "8";
                // Setting Text alone is not enough: the position box's text-modified handler is
                // what writes the value to the window's left attribute.
                Call(uw, "ccTxt_textModifyEvent", x);
            });

            // The first picture comes in with another effect, chosen in the effect panel.
            Select(() => Tree.Nodes[0].Nodes[0].Nodes[0]);
            // Choosing index 5 in the enter-effect list writes the effect of this matter. The
            // saved file is later expected to hold enterid 0x00000003 for it.
            p.Ui(() => Field<ComboBox>(Field<ucEffect>(DataCenter.uiProperty, "uiEffect"), "effectentersel").SelectedIndex = 5);

            // One of the pictures deleted after the confirmation.
            Select(() => Tree.Nodes[0].Nodes[0].Nodes[2]);
            // RemoveTreeNode(-1) acts on the selected node, here the third picture. It asks for
            // confirmation in a MsgTip, so it runs through AnswerOk, and the window keeps 2 of the
            // 3 pictures.
            AnswerOk(() => DataCenter.uiTree.RemoveTreeNode(-1));
            Assert.Equal(2, p.Ui(() => Tree.Nodes[0].Nodes[0].Nodes.Count));

            // A static text window and a clock window in scene 1.
            Select(() => Tree.Nodes[0]);
            ClickMenu("cmStatic");
            Select(() => Tree.Nodes[0].Nodes[1]);
            p.Ui(() =>
            {
                RichTextBox rtxt = Field<RichTextBox>(DataCenter.uiProperty.uiSubtitles, "rtxt");
                rtxt.Text = "Hello LED";
                // Modified is set and the TextChanged handler is called by hand, since setting
                // Text from code does not stand in for a user's edit.
                rtxt.Modified = true;
                Call(DataCenter.uiProperty.uiSubtitles, "rtxt_TextChanged", rtxt, EventArgs.Empty);
            });
            // The text is drawn into its page pictures a moment later.
            for (int i = 0; i < 100 && p.Ui(() => ((XmlElement)Tree.Nodes[0].Nodes[1].Tag).SelectSingleNode("matter/source[normalize-space(.)!='']") == null); i++)
                Thread.Sleep(50);
            Select(() => Tree.Nodes[0]);
            ClickMenu("cmClock");
            Assert.Equal(3, p.Ui(() => Tree.Nodes[0].Nodes.Count));
            Select(() => Tree.Nodes[0].Nodes[2]);
            p.Ui(() => Field<TextBox>(Field<ucClock>(DataCenter.uiProperty, "uiClock"), "txtWord").Text = "Lobby");
            // Scene 1 renamed in the scene panel.
            Select(() => Tree.Nodes[0]);
            // Selecting scene 1 first makes GetSceneUI the panel of that scene, so the name typed
            // there lands in its _name attribute.
            p.Ui(() => Field<TextBox>(UCProperty.GetSceneUI(), "txtName").Text = "Morning");

            // The clock window copied into scene 2.
            Select(() => Tree.Nodes[0].Nodes[2]);
            // The clock window, Nodes[0].Nodes[2], is copied and pasted into the still empty scene
            // 2, which then has one window.
            ClickButton("tsbCopy");
            Select(() => Tree.Nodes[1]);
            ClickButton("tsbPaste");
            Assert.Equal(1, p.Ui(() => Tree.Nodes[1].Nodes.Count));

            // Scene 2 moved up.
            Select(() => Tree.Nodes[1]);
            // Moving scene 2 up puts it first, so in the saved file scenes[0] is the clock-only
            // scene and scenes[1] is the "Morning" scene.
            ClickButton("tsbUp");

            string file = Path.Combine(Path.GetDirectoryName(png), "built.xmml");
            // An empty file is made at the target path before the save. SaveXmmlByPath shows a
            // message box when it ends, so it runs through AnswerOk.
            File.WriteAllText(file, "");
            bool saved = false;
            AnswerOk(() => saved = p.Dc.SaveXmmlByPath(file, DataCenter.uiEditPlay));
            Assert.True(saved);

            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlElement[] scenes = doc.GetElementsByTagName("scene").Cast<XmlElement>().ToArray();
            Assert.Equal(2, scenes.Length);
            // Gives one "designer:count" entry per window of a scene, in document order. For
            // example, files:2 is the files window with its two pictures left after the delete.
            string Shape(XmlElement scene) => string.Join(",", scene.ChildNodes.OfType<XmlElement>().Where(w => w.Name == "window")
                .Select(w => w.GetAttribute("_designer") + ":" + w.ChildNodes.OfType<XmlElement>().Count(m => m.Name == "matter")));
            Assert.Equal("clock:1", Shape(scenes[0]));
            Assert.Equal("files:2,static:1,clock:1", Shape(scenes[1]));
            XmlElement pictures = (XmlElement)scenes[1].SelectSingleNode("window");
            Assert.Equal("pictures", pictures.GetAttribute("_name"));
            Assert.Equal("8", pictures.GetAttribute("left"));
            Assert.Equal("Morning", scenes[1].GetAttribute("_name"));
            // The first matter's effect is the first picture's, the one whose enter effect was
            // changed in the effect panel.
            Assert.Equal("0x00000003", ((XmlElement)pictures.SelectSingleNode("matter/effect")).GetAttribute("enterid"));
            XmlElement text = (XmlElement)scenes[1].SelectSingleNode("window[@_designer='static']/matter");
            // The saved source and sub_rtf_path are paths relative to the .xmml file and may use
            // backslashes. They are turned into forward slashes before joining with the file's
            // folder.
            string page = Path.Combine(Path.GetDirectoryName(file), text.SelectSingleNode("source").InnerText.Replace('\\', '/'));
            using (Bitmap bmp = new Bitmap(page))
                Assert.True(bmp.Height > 0);
            Assert.Contains("Hello LED", File.ReadAllText(Path.Combine(Path.GetDirectoryName(file), text.GetAttribute("sub_rtf_path").Replace('\\', '/'))));
            Assert.Equal("Lobby", ((XmlElement)scenes[1].SelectSingleNode("window[@_designer='clock']/matter")).GetAttribute("_wrdtxt"));
            // The pasted clock in scenes[0] keeps the word typed before the copy.
            Assert.Equal("Lobby", ((XmlElement)scenes[0].SelectSingleNode("window/matter")).GetAttribute("_wrdtxt"));
            // The copied clock window and its matter have ids of their own.
            Assert.NotEqual(((XmlElement)scenes[0].SelectSingleNode("window")).GetAttribute("_id"),
                ((XmlElement)scenes[1].SelectNodes("window")[2]).GetAttribute("_id"));
            Assert.NotEqual(((XmlElement)scenes[0].SelectSingleNode("window/matter")).GetAttribute("_id"),
                ((XmlElement)scenes[1].SelectSingleNode("window[@_designer='clock']/matter")).GetAttribute("_id"));
            p.Ui(() =>
            {
                // The tree's node texts, in order, must equal the saved scene names, so the move
                // and rename show in both.
                Assert.Equal(scenes.Select(s => s.GetAttribute("_name")), Tree.Nodes.Cast<TreeNode>().Select(t => t.Text));
            });
        }

        private string[] SceneNames()
        {
            // The scene names as the program element holds them, in document order. Both this and
            // the tree are compared after each move.
            return p.Ui(() => DataCenter.uiEditPlay.xeProgram.ChildNodes.OfType<XmlElement>().Select(x => x.GetAttribute("_name")).ToArray());
        }

        [Fact]
        public void SceneMovedDownSwapsWithTheNextAndLastStays()
        {
            NewProgram();
            ClickButton("tsbNew");
            ClickButton("tsbNew");
            // Three scenes, named A, B, C here. Moving A down gives B, A, C, both in the XML and
            // in the tree's node texts.
            ClickButton("tsbNew");
            string[] before = SceneNames();
            Select(() => Tree.Nodes[0]);
            ClickButton("tsbDown");
            Assert.Equal(new[] { before[1], before[0], before[2] }, SceneNames());
            Assert.Equal(SceneNames(), p.Ui(() => Tree.Nodes.Cast<TreeNode>().Select(t => t.Text).ToArray()));
            // The last scene has no next one: nothing moves.
            Select(() => Tree.Nodes[2]);
            ClickButton("tsbDown");
            Assert.Equal(new[] { before[1], before[0], before[2] }, SceneNames());
        }

        [Fact]
        public void CopiedSceneIsPastedAtTheEndWithNewIdsEachTime()
        {
            NewProgram();
            ClickButton("tsbNew");
            Select(() => Tree.Nodes[0]);
            ClickMenu("cmClock");
            Select(() => Tree.Nodes[0]);
            ClickButton("tsbCopy");
            // Two pastes of the one scene make three scenes, each with a scene, a clock window and
            // a matter carrying _id. That gives 9 ids, all different, so each paste makes new ids
            // and does not reuse the copy's.
            ClickButton("tsbPaste");
            ClickButton("tsbPaste");
            p.Ui(() =>
            {
                XmlElement[] scenes = DataCenter.uiEditPlay.xeProgram.ChildNodes.OfType<XmlElement>().ToArray();
                Assert.Equal(3, scenes.Length);
                Assert.Equal(3, Tree.Nodes.Count);
                string[] ids = scenes.SelectMany(sc => sc.SelectNodes("descendant-or-self::*[@_id]").Cast<XmlElement>()).Select(x => x.GetAttribute("_id")).ToArray();
                Assert.Equal(9, ids.Length);
                Assert.Equal(9, ids.Distinct().Count());
            });
        }

        [Fact]
        public void F3FiltersTheTreeToMatchingItemsAndBack()
        {
            string png = Picture("filter.png", ImageFormat.Png);
            NewProgramWithWindow("cmFile");
            // The PNG is dropped on the files window, which was selected by NewProgramWithWindow.
            // The scene then holds two windows: files with one picture, and the clock added next.
            p.Ui(() => Call(DataCenter.uiTree, "tvXml_DragDrop", Tree, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { png }), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move)));
            Select(() => Tree.Nodes[0]);
            ClickMenu("cmClock");
            // F3 as the hot key brings it: WM_HOTKEY with F3 in the high word.
            p.Ui(() => PostMessage(DataCenter.uiTree.Handle, 0x312, (IntPtr)50203, (IntPtr)((int)Keys.F3 << 16)));
            // The hot key is posted, not sent, so the test waits up to about 5 s for the filter
            // box to become visible.
            for (int i = 0; i < 100 && !p.Ui(() => Field<TextBox>(DataCenter.uiTree, "tbFilter").Visible); i++)
                Thread.Sleep(50);
            p.Ui(() =>
            {
                Field<TextBox>(DataCenter.uiTree, "tbFilter").Text = "filter";
                // With text "filter", the tree lists only the matching item, the dropped picture,
                // as its one top-level node, not the scene and windows above it.
                Assert.Equal(new[] { "filter.png" }, Tree.Nodes.Cast<TreeNode>().Select(t => t.Text).ToArray());
            });
            p.Ui(() => PostMessage(DataCenter.uiTree.Handle, 0x312, (IntPtr)50203, (IntPtr)((int)Keys.F3 << 16)));
            for (int i = 0; i < 100 && p.Ui(() => Field<TextBox>(DataCenter.uiTree, "tbFilter").Visible); i++)
                Thread.Sleep(50);
            p.Ui(() =>
            {
                // After the second F3 hides the filter box, the full tree is back: one scene
                // holding its two windows.
                Assert.Equal(1, Tree.Nodes.Count);
                Assert.Equal(2, Tree.Nodes[0].Nodes.Count);
            });
        }

        [Fact]
        public void WindowPlacedFromTheScreenMenuLandsInItsAttributes()
        {
            NewProgram();
            ClickButton("tsbNew");
            Select(() => Tree.Nodes[0]);
            ClickMenu("cmStatic");
            Select(() => Tree.Nodes[0]);
            ClickMenu("cmClock");
            // The clock window is the second one under the scene. The screen window's design menu
            // acts on it, and its attributes are read back.
            Select(() => Tree.Nodes[0].Nodes[1]);
            p.Ui(() =>
            {
                EditPlay edit = DataCenter.uiEditPlay;
                object design = Field<object>(edit, "uiDesg");
                XmlElement clock = DataCenter.GetXmlWindow();
                Field<ToolStripMenuItem>(design, "tsmiMid").PerformClick();
                // The expected left is the screen width less a 150-pixel window, halved; a screen
                // 800 wide gives 325. The top follows the same rule with the height. The window
                // panel's X box must show the same value.
                Assert.Equal((edit.Width - 150) / 2, int.Parse(clock.GetAttribute("left")));
                Assert.Equal((edit.Height - 150) / 2, int.Parse(clock.GetAttribute("top")));
                Assert.Equal(clock.GetAttribute("left"), Field<Control>(DataCenter.GetWindowUI(), "ccTxtX").Text);
                // Arranged side by side: each window takes half of the screen's width.
                Field<ToolStripMenuItem>(design, "tsmiHoriz").PerformClick();
                XmlElement[] windows = clock.ParentNode.ChildNodes.OfType<XmlElement>().ToArray();
                // Two windows side by side: lefts 0 and half the screen width, and each width is
                // half the screen width. For an odd width, both use the rounded-down half.
                Assert.Equal(new[] { "0", (edit.Width / 2).ToString() }, windows.Select(w => w.GetAttribute("left")).ToArray());
                Assert.All(windows, w => Assert.Equal((edit.Width / 2).ToString(), w.GetAttribute("width")));
            });
        }

        [Fact]
        public void TextFontChosenInTheFontPanelLandsInTheMatter()
        {
            // A plain text file dropped on a files window. The assertion below expects it to come
            // in as a matter whose _designer is "text".
            string txt = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "words.txt");
            File.WriteAllText(txt, "Welcome");
            NewProgramWithWindow("cmFile");
            p.Ui(() => Call(DataCenter.uiTree, "tvXml_DragDrop", Tree, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { txt }), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move)));
            Select(() => Tree.Nodes[0].Nodes[0].Nodes[0]);
            p.Ui(() =>
            {
                object font = Field<object>(DataCenter.uiProperty, "uiFont");
                ComboBox faces = Field<ComboBox>(font, "cboFont");
                // The size is typed before a face is picked. Changing SelectedIndex is what raises
                // the font panel's handler, which writes height, face and file under the matter's
                // format/font.
                Field<ComboBox>(font, "cboSize").Text = "24";
                faces.SelectedIndex = 1;
                XmlElement xe = (XmlElement)DataCenter.GetXmlMatter().SelectSingleNode("format/font");
                Assert.Equal("text", DataCenter.GetXmlMatter().GetAttribute("_designer"));
                Assert.Equal("24", xe.GetAttribute("height"));
                // The list item's text may hold a path; only the part after its last '/' is
                // expected as the face attribute.
                Assert.Equal(faces.SelectedItem.ToString().Split('/').Last(), xe.GetAttribute("face"));
                Assert.True(File.Exists(xe.GetAttribute("file")));
            });
        }

        [Fact]
        public void SensorTemperatureTurnedOffStaysOffAndOnAgainIsCelsius()
        {
            NewProgramWithWindow("cmSensor");
            p.Ui(() =>
            {
                object sensor = Field<object>(DataCenter.uiProperty, "uiSensor");
                CheckBox temp = Field<CheckBox>(sensor, "chkTemperature");
                XmlElement matter = (XmlElement)DataCenter.GetXmlWindow().SelectSingleNode("matter");
                // SetMatterData loads the window's matter into the sensor panel, so the checkbox
                // changes below write to that matter's temperature property.
                Call(sensor, "SetMatterData", matter);
                XmlElement xe = (XmlElement)matter.SelectSingleNode("property[@name='temperature']");
                temp.Checked = false;
                // Turning the box off and on again must leave _mode at "10". Reloading with the
                // box off must not check it again.
                temp.Checked = true;
                Assert.Equal("10", xe.GetAttribute("_mode"));
                temp.Checked = false;
                Call(sensor, "SetMatterData", matter);
                Assert.False(temp.Checked);
            });
        }

        [Fact]
        public void WebWindowOffersToImportAWebPage()
        {
            NewProgramWithWindow("cmWeb");
            // For a web window, the create-matter panel shows the web import control.
            p.Ui(() => Assert.True(Field<Control>(Field<object>(DataCenter.uiProperty, "uiCreateMatter"), "uicWeb").Visible));
        }

        [Fact]
        public void ScreenSizedFromTheScenePanelResizesTheScreenWindow()
        {
            NewProgram();
            ClickButton("tsbNew");
            Select(() => Tree.Nodes[0]);
            p.Ui(() =>
            {
                ucScene scene = UCProperty.GetSceneUI();
                Control w = Field<Control>(scene, "cntxtW");
                w.Text = "400";
                // The width box's text-modified handler sets both the screen window's Width and
                // the program's _w attribute to the typed value.
                Call(scene, "cntxt_textModifyEvent", w);
                Assert.Equal(400, DataCenter.uiEditPlay.Width);
                Assert.Equal("400", DataCenter.GetXmlProgram().GetAttribute("_w"));
            });
        }

        [Fact]
        public void FirstSceneOfANewTreeIsNamedWithTheSceneCaption()
        {
            p.Ui(() =>
            {
                // As at a first start: the tree gets its data and makes the first scene at once,
                // before its language timer has ticked.
                UCTreeView tree = new UCTreeView();
                // A fresh tree control, not the one on the main form, is disposed in finally even
                // when an assertion fails.
                try
                {
                    tree.SetData(p.Dc);
                    XmlElement scene = DataCenter.GetXmlProgram().OwnerDocument.CreateElement("scene");
                    tree.CreateScene(scene);
                    // The expected name is the caption that GetValueByKey gives for "scenexmml"
                    // and 3, two spaces, then the number 1.
                    Assert.Equal(DataCenter.GetValueByKey("scenexmml", 3) + "  1", scene.GetAttribute("_name"));
                }
                finally
                {
                    tree.Dispose();
                }
            });
        }

        [Fact]
        public void CellDialogLeftAsItOpensKeepsTheColumnWidth()
        {
            elvelia.SetupForm.TableEdit table = null;
            p.Ui(() =>
            {
                // A table editor with no file and every other argument null, shown without a modal
                // loop. Column 0 is marked selected so the cell dialog acts on it.
                table = new elvelia.SetupForm.TableEdit(null, null, null, null, null);
                table.Show();
                Field<System.Collections.Generic.List<int>>(table, "selectColumn").Add(0);
            });
            try
            {
                int width = p.Ui(() => Field<System.Collections.Generic.List<int>>(table, "widths")[0]);
                bool stepDone = false;
                // The cell-edit button opens the TableProperty dialog modally, so the click is
                // posted. Each tick presses the dialog's OK, btnSure, with its values untouched,
                // until the click returns or about 5 s pass.
                DataCenter.uiMain.BeginInvoke((Action)(() => { try { Field<ToolStripButton>(table, "fbtnCellEdit").PerformClick(); } finally { stepDone = true; } }));
                for (int i = 0; i < 100 && !stepDone; i++)
                {
                    Thread.Sleep(50);
                    p.Ui(() =>
                    {
                        Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is elvelia.SetupForm.TableProperty && f.Visible);
                        if (dlg != null)
                            Field<Button>(dlg, "btnSure").PerformClick();
                    });
                }
                Assert.True(stepDone);
                // Confirming the dialog unchanged must leave column 0's width as it was.
                Assert.Equal(width, p.Ui(() => Field<System.Collections.Generic.List<int>>(table, "widths")[0]));
            }
            finally
            {
                p.Ui(() => table.Dispose());
            }
        }

        [Fact]
        public void TableDialogKeepsAFractionalTitleSize()
        {
            p.Ui(() =>
            {
                // The title font size 10.5 is fractional on purpose: after OK, tableNameFont must
                // keep it and not round it to a whole size.
                var dlg = new elvelia.SetupForm.TableProperty(true, "Prices", new[] { 5, 10, 0, 0 }, new Font("DejaVu Sans", 10.5f), Color.Red);
                dlg.Show();
                Field<Button>(dlg, "btnSure").PerformClick();
                Assert.Equal(10.5f, dlg.tableNameFont.Size);
                Assert.Equal("DejaVu Sans", dlg.tableNameFont.Name);
                dlg.Dispose();
            });
        }

        /// <summary>
        /// Sets an instance field by name, public or not. GetField gives null for a wrong name, so
        /// SetValue then throws a NullReferenceException.
        /// </summary>
        private static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
        }

        /// <summary>A table editor's cell; the editor keeps them column by column.</summary>
        private static object Cell(Form table, int column, int row)
        {
            // The cellTexts list stores whole columns one after another. The cell at (column, row)
            // is at column times iynum plus row, so with iynum 5, (1, 0) is index 5.
            return Field<System.Collections.IList>(table, "cellTexts")[column * Field<int>(table, "iynum") + row];
        }

        /// <summary>The table editor's window procedure given a hot key as WM_HOTKEY brings it.</summary>
        private static void HotKey(Form table, int id, Keys key, int modifiers)
        {
            // The id goes in wParam, the key in the high word of lParam and the modifier flags in
            // the low word. Modifier 2 is the Win32 Ctrl flag, so Keys.V with 2 stands for Ctrl+V.
            object[] args = { Message.Create(table.Handle, 0x312, (IntPtr)id, (IntPtr)(((int)key << 16) | modifiers)) };
            // Control.WndProc is called through reflection on the form, so the form's own override
            // handles the message at once, inside this call, rather than from the message queue.
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, args);
        }

        /// <summary>
        /// Runs a step on the UI thread and, as a user would, answers each message box it shows
        /// and then closes the shown forms that match, until the step has ended.
        /// </summary>
        private void Closing(Action step, Func<Form, bool> match)
        {
            // Up to 200 ticks of 50 ms. On each tick, a visible message box is closed first, and
            // only when none is shown are the matching forms closed.
            WhileRunning(step, 200, () =>
            {
                Form[] shown = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
                // The message box form is found by its type's name, since that type is not
                // referenced here.
                Form box = shown.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box != null)
                    box.Close();
                else
                    foreach (Form f in shown.Where(match))
                        f.BeginInvoke((Action)f.Close);
            });
        }

        /// <summary>
        /// Runs a step on the UI thread and, until it has ended, answers what it shows with a
        /// call on the UI thread every 50 ms, at most tries times.
        /// </summary>
        private void WhileRunning(Action step, int tries, Action answer)
        {
            bool stepDone = false;
            // Posted so that a modal form opened by the step does not block the test thread.
            // stepDone is set in finally, so it is true even if the step throws.
            DataCenter.uiMain.BeginInvoke((Action)(() => { try { step(); } finally { stepDone = true; } }));
            for (int i = 0; i < tries && !stepDone; i++)
            {
                Thread.Sleep(50);
                p.Ui(answer);
            }
            // Fails the test when the step is still running after tries ticks.
            Assert.True(stepDone);
        }

        [Fact]
        public void TableFileReadsBackCellFontsAndTextAndOneThatFailsToLoadIsNotSavedOver()
        {
            // Saving also draws the table's pages for the selected window.
            NewProgramWithWindow("cmClock");
            // The same path is written, read back, damaged and then deleted in the course of the
            // test.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "table.dtbl");
            // Three bytes a character, long enough to cross the file's 2048-byte blocks.
            string chinese = string.Concat(Enumerable.Repeat("表格文字", 600));
            p.Ui(() =>
            {
                var table = new elvelia.SetupForm.TableEdit(null, null, "Price text", null, null);
                table.Show();
                Set(Cell(table, 0, 0), "font", new Font("DejaVu Sans Mono", 10.5f));
                Set(Cell(table, 1, 0), "text", chinese);
                // SaveTableFile writes the table with the changed cell font and the long text to
                // the file.
                Call(table, "SaveTableFile", file);
                table.Dispose();
            });
            elvelia.SetupForm.TableEdit loaded = null;
            // Loading may show message boxes, so the constructor and Show run through Closing. The
            // match is always false, so no table form is closed and the loaded editor stays open
            // to be checked.
            Closing(() => { loaded = new elvelia.SetupForm.TableEdit(file, null, null, null, null); loaded.Show(); }, f => false);
            p.Ui(() =>
            {
                Assert.False(loaded.IsDisposed);
                Font font = Field<Font>(Cell(loaded, 0, 0), "font");
                Assert.Equal("DejaVu Sans Mono", font.Name);
                Assert.Equal(10.5f, font.Size);
                Assert.Equal(chinese, Field<string>(Cell(loaded, 1, 0), "text"));
                Assert.Equal("Price text", loaded.tableName);
                loaded.Dispose();
            });

            // A file that fails to load part way (the cells after the first row without their
            // width): the editor closes after the error, and the file is not written over.
            string text = File.ReadAllText(file);
            // Finds the second "<row" and blanks the width of every "<col width=\"96\"" after it.
            // The first row stays readable, so loading fails part way through.
            int second = text.IndexOf("<row", text.IndexOf("<row") + 1);
            text = text.Substring(0, second) + text.Substring(second).Replace("<col width=\"96\"", "<col width=\"\"");
            File.WriteAllText(file, text);
            DialogResult result = DialogResult.None;
            // ShowDialog runs the damaged load modally. Closing answers its error box and then
            // closes the editor form, and the file must still hold the damaged text unchanged.
            Closing(() => result = new elvelia.SetupForm.TableEdit(file, null, null, null, null).ShowDialog(DataCenter.uiMain),
                f => f is elvelia.SetupForm.TableEdit);
            Assert.Equal(text, File.ReadAllText(file));
            Assert.NotEqual(DialogResult.OK, result);
            // So does the editor of a table whose file is gone.
            File.Delete(file);
            result = DialogResult.None;
            // With the file deleted, opening the editor must also end without DialogResult.OK.
            Closing(() => result = new elvelia.SetupForm.TableEdit(file, null, null, null, null).ShowDialog(DataCenter.uiMain),
                f => f is elvelia.SetupForm.TableEdit);
            Assert.NotEqual(DialogResult.OK, result);
        }

        [Fact]
        public void TableKeysGoToTheOpenCellEditorAndASheetPastesOnlyItsOwnCells()
        {
            p.Ui(() =>
            {
                var table = new elvelia.SetupForm.TableEdit(null, null, null, null, null);
                table.Show();
                Set(Cell(table, 0, 0), "text", "abc");
                Set(Cell(table, 0, 2), "text", "keep");
                // The first cell pressed and double-clicked: its editor opens on its text.
                MouseEventArgs at = new MouseEventArgs(MouseButtons.Left, 1, 46 + 10, 76 + 10, 0);
                Call(table, "panelView_MouseDown", table, at);
                Call(table, "panelView_MouseUp", table, at);
                Call(table, "panelView_DoubleClick", table, at);
                TextBox editor = Field<TextBox>(table, "textBox1");
                Assert.True(editor.Visible);
                editor.Select(0, 0);
                // With the caret at 0, the Delete hot key removes one character from the open cell
                // editor: "abc" becomes "bc". Ctrl+V then inserts "xy" at the caret, giving
                // "xybc".
                HotKey(table, 50128, Keys.Delete, 0);
                Assert.Equal("bc", editor.Text);
                Clipboard.SetText("xy");
                HotKey(table, 50200, Keys.V, 2);
                Assert.Equal("xybc", editor.Text);
                // A press on the cell again ends the edit.
                Call(table, "panelView_MouseDown", table, at);
                Call(table, "panelView_MouseUp", table, at);
                Assert.Equal("xybc", Field<string>(Cell(table, 0, 0), "text"));

                // Two rows of two cells as a spreadsheet copies them.
                Clipboard.SetText("a\tb\r\nc\td\r\n");
                HotKey(table, 50200, Keys.V, 2);
                Assert.Equal(new[] { "a", "b", "c", "d", "keep" }, new[] { Cell(table, 0, 0), Cell(table, 1, 0), Cell(table, 0, 1), Cell(table, 1, 1), Cell(table, 0, 2) }.Select(c => Field<string>(c, "text")).ToArray());
                table.Dispose();
            });
        }

        /// <summary>
        /// Opens a dialog from the table editor's button, answers it and presses its OK; gives
        /// what the editor threw, if anything.
        /// </summary>
        private Exception InTableDialog(Form table, string button, Action<Form> answer)
        {
            Exception error = null;
            // An exception from the click is caught inside the posted step and returned, so the
            // test can assert it is null. Each tick runs answer on the dialog, then presses its
            // btnSure or its button with text "OK".
            WhileRunning(() => { try { Field<ToolStripButton>(table, button).PerformClick(); } catch (Exception ex) { error = ex; } }, 100, () =>
            {
                // The table and cell dialogs, or Mono's font dialog.
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => (f is elvelia.SetupForm.TableProperty || f.GetType().Name == "DialogForm") && f.Visible);
                if (dlg == null)
                    return;
                answer(dlg);
                dlg.Controls.OfType<Button>().First(b => b.Name == "btnSure" || b.Text == "OK").PerformClick();
            });
            return error;
        }

        [Fact]
        public void ScrolledTableIsDrawnPickedAndResizedWhereItIsShown()
        {
            elvelia.SetupForm.TableEdit table = null;
            p.Ui(() =>
            {
                table = new elvelia.SetupForm.TableEdit(null, null, null, null, null);
                table.Show();
            });
            try
            {
                // 30 columns made 120 pixels wide, scrolled to the last three, which lie past 3000
                // pixels.
                Assert.Null(InTableDialog(table, "fbtnProperty1", dlg => Field<NumericUpDown>(dlg, "numColSum").Value = 30));
                p.Ui(() => Field<System.Collections.Generic.List<int>>(table, "selectColumn").AddRange(Enumerable.Range(0, 30)));
                Assert.Null(InTableDialog(table, "fbtnCellEdit", dlg => Field<NumericUpDown>(dlg, "numCellWidth").Value = 120));
                p.Ui(() =>
                {
                    // The scroll index is set straight on the field, and tableRefresh is called so
                    // that bgImage is redrawn from column 27.
                    Set(table, "HScrollIndex", 27);
                    Call(table, "tableRefresh");
                    Set(Cell(table, 27, 0), "text", "far");
                    // The pixel at (56, 86), inside the first shown cell, must be black in the
                    // redrawn image.
                    Assert.Equal(Color.Black.ToArgb(), Field<Bitmap>(table, "bgImage").GetPixel(46 + 10, 76 + 10).ToArgb());

                    // A press and a double-click on the first cell shown pick and edit column 28.
                    MouseEventArgs at = new MouseEventArgs(MouseButtons.Left, 1, 46 + 10, 76 + 10, 0);
                    Call(table, "panelView_MouseDown", table, at);
                    Call(table, "panelView_MouseUp", table, at);
                    // The press lands on the first cell shown, so the picked cell is column 27,
                    // the table's 28th. The double-click then opens the editor on its text "far",
                    // placed at x 47, one pixel inside the cell's left edge at 46.
                    Assert.Equal(27, Field<int>(Field<object>(table, "mousedownCell"), "column"));
                    Call(table, "panelView_DoubleClick", table, at);
                    TextBox editor = Field<TextBox>(table, "textBox1");
                    Assert.Equal("far", editor.Text);
                    Assert.Equal(46 + 1, editor.Left);
                    Call(table, "panelView_MouseDown", table, at);
                    Call(table, "panelView_MouseUp", table, at);

                    // Dragging the right border of that column's header widens it.
                    Call(table, "panelView_MouseDown", table, new MouseEventArgs(MouseButtons.Left, 1, 46 + 120, 60, 0));
                    Call(table, "panelView_MouseMove", table, new MouseEventArgs(MouseButtons.Left, 0, 46 + 120 + 30, 60, 0));
                    Call(table, "panelView_MouseUp", table, new MouseEventArgs(MouseButtons.Left, 1, 46 + 120 + 30, 60, 0));
                    var widths = Field<System.Collections.Generic.List<int>>(table, "widths");
                    Assert.Equal(new[] { 120, 150 }, new[] { widths[0], widths[27] });
                });
                // Fewer columns, still more than the view shows.
                Assert.Null(InTableDialog(table, "fbtnProperty1", dlg => Field<NumericUpDown>(dlg, "numColSum").Value = 20));
            }
            finally
            {
                p.Ui(() => table.Dispose());
            }
        }

        [Fact]
        public void TableShrunkUnderSelectedCellsWithAFontKeepsItsCellDialogAndDrawing()
        {
            elvelia.SetupForm.TableEdit table = null;
            p.Ui(() =>
            {
                table = new elvelia.SetupForm.TableEdit(null, null, null, null, null);
                table.Show();
                // The first cells of the last two columns selected, as a drag leaves them.
                Field<System.Collections.Generic.List<int>>(table, "selectColumn").AddRange(new[] { 3, 4 });
                Field<System.Collections.Generic.List<int>>(table, "selectRow").Add(0);
            });
            try
            {
                // A font for both, then one column fewer; the removed cell is finalized.
                Assert.Null(InTableDialog(table, "fbtnFont", dlg => { }));
                // Cutting to 4 columns drops column 4. Forcing a collection and waiting for
                // finalizers lets the removed cell's finalizer run before the remaining cells are
                // used.
                Assert.Null(InTableDialog(table, "fbtnProperty1", dlg => Field<NumericUpDown>(dlg, "numColSum").Value = 4));
                GC.Collect();
                GC.WaitForPendingFinalizers();
                // The cell left keeps a font its editor opens with, and the cell dialog works on
                // what is left of the selection.
                p.Ui(() => Call(table, "panelView_DoubleClick", table, new MouseEventArgs(MouseButtons.Left, 2, 46 + 3 * 96 + 10, 76 + 10, 0)));
                // The cell dialog is opened on a selection that still names the removed column,
                // and it must return without an error.
                Assert.Null(InTableDialog(table, "fbtnCellEdit", dlg => { }));
            }
            finally
            {
                p.Ui(() => table.Dispose());
            }
        }
    }
}
