/*
 * Drives a screen's playback through the main menu, the screen's key handler, the page list form
 * and the lock form, and checks what the player logged. TwoScenes starts each test from a stopped,
 * unlocked screen with a fresh two-scene program. Mark counts the log's lines before an action,
 * and Calls returns only the lines added after that count, so each assertion sees just the calls
 * that action caused. Painter rebuilds the file name the player is told to open, so tests can load
 * the written XML and compare scene or matter ids. Every test stops playback before it returns.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using elvelia.PopForm;
using elvelia.UIForm;
using Xunit;
using static elvelia.Tests.ProgramFixture;

namespace elvelia.Tests
{
    /// <summary>
    /// Playing a screen's program through the main menu, the screen's keys, the page list and the
    /// software lock. The player stand-in logs each call to xmplayer&lt;screen&gt;.log beside it.
    /// </summary>
    [Collection("program")]
    public class PlayTests
    {
        /// <summary>
        /// Shared by every test in the "program" collection; its Ui method runs the given code and
        /// hands back the delegate's result, and Dc is the program's data object.
        /// </summary>
        private readonly ProgramFixture p;
        public PlayTests(ProgramFixture p) { this.p = p; }



        private static string LogFile(EditPlay edit)
        {
            // The log sits in the test's base directory and is named after the screen index, so
            // screen 0 logs to xmplayer0.log.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xmplayer" + edit.iScreenIndex + ".log");
        }

        private static int Mark(EditPlay edit)
        {
            // Gives 0 when no log exists yet, so a following Calls skips nothing.
            return File.Exists(LogFile(edit)) ? File.ReadAllLines(LogFile(edit)).Length : 0;
        }

        /// <summary>Player calls logged since the mark, without their time stamps.</summary>
        private static string[] Calls(EditPlay edit, int mark)
        {
            // Every log line is taken to start with a 24-character stamp; a line shorter than that
            // makes Substring throw.
            return File.ReadAllLines(LogFile(edit)).Skip(mark).Select(l => l.Substring(24)).ToArray();
        }

        /// <summary>
        /// The current screen, stopped and unlocked, with a new program of two scenes; the tree
        /// shows the new scene to the main window after its 30 ms timer.
        /// </summary>
        private EditPlay TwoScenes()
        {
            // Stopping with the flag false, clearing the lock and creating the program all happen
            // inside one Ui call, so no other UI work runs between them.
            EditPlay edit = p.Ui(() =>
            {
                DataCenter.uiMain.PlayState("stop", DataCenter.uiEditPlay, false);
                // With the lock on, Play opens the password form instead of playing, as the lock
                // test shows.
                DataCenter.Softwarelock = false;
                p.Dc.CreateProgram(2, null, DataCenter.uiEditPlay, Rectangle.Empty);
                // Each NewScene adds one scene, so the program has exactly the two scenes that
                // later tests index as [0] and [1].
                DataCenter.uiTree.NewScene();
                DataCenter.uiTree.NewScene();
                return DataCenter.uiEditPlay;
            });
            // Waits outside Ui, giving the tree's 30 ms timer ten times its interval to fire
            // before the test goes on.
            Thread.Sleep(300);
            return edit;
        }

        private static string Painter(EditPlay edit)
        {
            int index = 0;
            // GetXmlByEditPlayForm sets index by ref; with index 3 the result is the run temp
            // folder plus painter3.xmml.
            DataCenter.GetXmlByEditPlayForm(edit, ref index);
            return DataCenter.GetRunTemp() + "painter" + index + ".xmml";
        }

        private static void Key(EditPlay edit, Keys key)
        {
            // The key handler is non-public, so it is reached by reflection, with the screen as
            // sender and a key that has no modifiers.
            typeof(EditPlay).GetMethod("EditPlayForm_KeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(edit, new object[] { edit, new KeyEventArgs(key) });
        }

        [Fact]
        public void PlayWritesBothScenesNextLoadsSceneTwoStopReturnsToEdit()
        {
            EditPlay edit = TwoScenes();
            p.Ui(() =>
            {
                // Marked before Play so the window-open call is among the calls read back.
                int mark = Mark(edit);
                Menu("tsmiPlay").PerformClick();
                // bPlayState is 1 while playing, 0 when stopped and 2 when paused, as the tests
                // check.
                Assert.Equal(1, edit.bPlayState);
                Assert.False(Menu("tsmiPlay").Enabled);
                Assert.False(DataCenter.uiProperty.Enabled);
                string painter = Painter(edit);
                var doc = new XmlDocument();
                doc.Load(painter);
                var ids = edit.xeProgram.ChildNodes.Cast<XmlElement>().Select(x => x.GetAttribute("_id"));
                // The written painter file must hold the program's scenes with the same ids in the
                // same order.
                Assert.Equal(ids, doc.GetElementsByTagName("scene").Cast<XmlElement>().Select(x => x.GetAttribute("_id")));
                Assert.Contains(Calls(edit, mark), c => c.StartsWith("PlayerWindowOpen") && c.EndsWith(painter + " mode=0x00000000"));

                // A fresh mark, so only the call made by Next is compared.
                mark = Mark(edit);
                Menu("tsmiNext").PerformClick();
                // Next loads the second scene's play file and makes no other player call.
                Assert.Equal(new[] { "PlayerDoLoad " + edit.GetScenePlayFile()[1] }, Calls(edit, mark));

                Menu("tsmiStop").PerformClick();
                Assert.Equal(0, edit.bPlayState);
                // Reads from the mark taken before Next, so Close must be the last call after the
                // Next load.
                Assert.Equal("PlayerWindowClose", Calls(edit, mark).Last());
                Assert.True(Menu("tsmiPlay").Enabled);
                Assert.True(Menu("tsmiSave").Enabled);
                Assert.True(DataCenter.uiProperty.Enabled);
            });
        }

        [Fact]
        public void PlayingScreensPlaysTheOnesAfterAScreenWithNoProgram()
        {
            EditPlay edit = TwoScenes();
            p.Ui(() =>
            {
                int mark = Mark(edit);
                // A screen with index 9 and no program goes first in the call and is disposed once
                // the call returns.
                using (EditPlay none = new EditPlay(p.Dc, 9))
                    p.Dc.XmmlPlay(false, none, edit);
                string[] calls = Calls(edit, mark);
                // Stops before asserting, so a failed assertion still leaves the screen stopped.
                DataCenter.uiMain.PlayState("stop", edit, false);
                Assert.Contains(calls, c => c.StartsWith("PlayerWindowOpen") && c.EndsWith(Painter(edit) + " mode=0x00000000"));
            });
        }

        [Fact]
        public void PlayDropsEveryMatterThatCannotBePlayedAndKeepsTheOthers()
        {
            EditPlay edit = TwoScenes();
            // Three picture files in the user's Personal folder, dropped together below.
            string[] files = new[] { "gone1", "gone2", "kept" }.Select(n => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), n + ".png")).ToArray();
            foreach (string f in files)
                using (var b = new Bitmap(32, 16))
                    b.Save(f, System.Drawing.Imaging.ImageFormat.Png);
            p.Ui(() =>
            {
                var data = new DataObject(DataFormats.FileDrop, files);
                // The drop handler is non-public and is invoked with a null sender and a copy
                // effect, as a file drop onto the tree would be.
                typeof(UCTreeView).GetMethod("tvXml_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(DataCenter.uiTree, new object[] { null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                // The first two pictures' files are gone by the time the program plays.
                XmlElement[] matters = edit.xeScene.GetElementsByTagName("matter").Cast<XmlElement>().ToArray();
                // One matter per dropped file.
                Assert.Equal(3, matters.Length);
                foreach (XmlElement xe in matters.Take(2))
                {
                    // Both the source text and the _source attribute are rewritten to a path that
                    // does not exist.
                    xe["source"].InnerText = files[0] + ".gone";
                    xe.SetAttribute("_source", files[0] + ".gone");
                }
                Menu("tsmiPlay").PerformClick();
                var doc = new XmlDocument();
                doc.Load(Painter(edit));
                Menu("tsmiStop").PerformClick();
                // Only the third matter's id survives in the painter file; the stop comes first,
                // so a failing assertion leaves nothing playing.
                Assert.Equal(new[] { matters[2].GetAttribute("_id") }, doc.GetElementsByTagName("matter").Cast<XmlElement>().Select(x => x.GetAttribute("_id")));
            });
        }

        [Fact]
        public void PauseAndGoOnFromTheMainMenu()
        {
            EditPlay edit = TwoScenes();
            p.Ui(() =>
            {
                Menu("tsmiPlay").PerformClick();
                int mark = Mark(edit);
                Menu("tsmiPause").PerformClick();
                // Pause sets state 2 and turns Play back on, which then resumes.
                Assert.Equal(2, edit.bPlayState);
                Assert.True(Menu("tsmiPlay").Enabled);
                Assert.False(Menu("tsmiPause").Enabled);
                Menu("tsmiPlay").PerformClick();
                Assert.Equal(1, edit.bPlayState);
                // A pause followed by a resume logs exactly a wait, then a go-on.
                Assert.Equal(new[] { "PlayerDoWait", "PlayerDoGoon" }, Calls(edit, mark));
                Menu("tsmiStop").PerformClick();
            });
        }

        [Fact]
        public void ScreenKeysStepResetPauseAndStop()
        {
            EditPlay edit = TwoScenes();
            p.Ui(() =>
            {
                Menu("tsmiPlay").PerformClick();
                // Copied before the keys are pressed, so the expected loads use the play files as
                // they were at Play.
                string[] files = edit.GetScenePlayFile().ToArray();
                int mark = Mark(edit);
                // In order the keys log: a load of scene two, a load of scene one, a load of the
                // whole painter file, a wait, a go-on and a window close.
                foreach (Keys k in new[] { Keys.E, Keys.W, Keys.R, Keys.Space, Keys.Space, Keys.O })
                    Key(edit, k);
                Assert.Equal(0, edit.bPlayState);
                Assert.Equal(new[]
                {
                    "PlayerDoLoad " + files[1], "PlayerDoLoad " + files[0],
                    "PlayerDoLoad " + Painter(edit),
                    "PlayerDoWait", "PlayerDoGoon", "PlayerWindowClose",
                }, Calls(edit, mark));
                DataCenter.uiMain.Hide();
                // T shows the main window again after it was hidden.
                Key(edit, Keys.T);
                Assert.True(DataCenter.uiMain.Visible);
                // Back turns the screen's KeyPreview off.
                Key(edit, Keys.Back);
                Assert.False(edit.KeyPreview);
                // bShortcut is set back to true before the next test.
                DataCenter.bShortcut = true;
            });
        }

        [Fact]
        public void PageListPlaysTheClickedScene()
        {
            EditPlay edit = TwoScenes();
            p.Ui(() =>
            {
                Menu("tsmiPlay").PerformClick();
                // The page list gets the same scene files the player uses, one list item each.
                var frm = new PagePlay(p.Dc, edit.GetScenePlayFile());
                frm.Show();
                // Field reads the form's non-public list view.
                ListView lst = Field<ListView>(frm, "lstvXmml");
                Assert.Equal(2, lst.Items.Count);
                int mark = Mark(edit);
                // A point 2 pixels inside the second item's bounds, so the hit test lands on that
                // item.
                Rectangle r = lst.Items[1].Bounds;
                typeof(PagePlay).GetMethod("lstvXmml_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(frm, new object[] { lst, new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0) });
                // Clicking an item loads that scene's play file and makes no other player call.
                Assert.Equal(new[] { "PlayerDoLoad " + edit.GetScenePlayFile()[1] }, Calls(edit, mark));
                frm.Close();
                Menu("tsmiStop").PerformClick();
            });
        }

        [Fact]
        public void LockKeepsEditorDisabledOnWrongPasswordAndAdminPasswordRestoresIt()
        {
            // Kept outside the Ui calls so the finally block can close the form if a step fails.
            adminPasswordIn lockForm = null;
            EditPlay edit = TwoScenes();
            try
            {
                p.Ui(() =>
                {
                    DataCenter.Softwarelock = true;
                    Menu("tsmiPlay").PerformClick();
                    // Single makes the test fail unless exactly one lock form is open.
                    lockForm = Application.OpenForms.OfType<adminPasswordIn>().Single();
                    Assert.False(DataCenter.uiMain.Visible);
                    Assert.False(edit.Enabled);
                    // A wrong password.
                    Field<TextBox>(lockForm, "textBox1").Text = "123456";
                    // The wrong password is told in a modal message: click OK without waiting.
                    lockForm.BeginInvoke(new Action(() => Field<Button>(lockForm, "okBut").PerformClick()));
                });
                p.Ui(() =>
                {
                    // The previous Ui call has returned, so the message box opened by OK is now
                    // visible and can be found.
                    Form msg = Application.OpenForms.OfType<MsgTip>().Single(f => f.Visible);
                    // Setting DialogResult ends the modal message, letting the OK handler finish.
                    msg.DialogResult = DialogResult.OK;
                });
                p.Ui(() =>
                {
                    Assert.False(edit.Enabled);
                    Assert.False(DataCenter.uiMain.Visible);
                    Assert.Contains(lockForm, Application.OpenForms.Cast<Form>());
                    // The admin password.
                    Field<TextBox>(lockForm, "textBox1").Text = "888888";
                    lockForm.BeginInvoke(new Action(() => Field<Button>(lockForm, "okBut").PerformClick()));
                });
                p.Ui(() =>
                {
                    Form msg = Application.OpenForms.OfType<MsgTip>().SingleOrDefault(f => f.Visible);
                    // Any message is closed before the null check, so a failure does not leave a
                    // modal form open.
                    if (msg != null)
                        msg.DialogResult = DialogResult.OK;
                    Assert.Null(msg);
                    Assert.True(edit.Enabled);
                    Assert.True(DataCenter.uiMain.Visible);
                    Assert.DoesNotContain(lockForm, Application.OpenForms.Cast<Form>());
                });
            }
            finally
            {
                // Clears the lock, closes the form, shows the main window, re-enables the screen
                // and stops, whether or not the test passed.
                p.Ui(() =>
                {
                    DataCenter.Softwarelock = false;
                    if (lockForm != null && !lockForm.IsDisposed)
                    {
                        lockForm.DialogResult = DialogResult.OK;
                        lockForm.Close();
                    }
                    DataCenter.uiMain.Show();
                    edit.Enabled = true;
                    DataCenter.uiMain.PlayState("stop", edit, false);
                });
            }
        }

        [Fact]
        public void TopAndHideReachThePlayingPlayer()
        {
            EditPlay edit = TwoScenes();
            p.Ui(() =>
            {
                Menu("tsmiPlay").PerformClick();
                int mark = Mark(edit);
                // The state before the click decides which command number the player is sent.
                bool top = edit.BTopState == 1;
                Menu("tsmiTop").PerformClick();
                // Top toggles BTopState between 0 and 1.
                Assert.Equal(top ? 0 : 1, edit.BTopState);
                Menu("tsmiHide").PerformClick();
                // Top logs one window command whose number depends on the earlier state, then Hide
                // logs command 2; both use x and y 0 and device -1.
                Assert.Equal(new[]
                {
                    "PlayerWindowCommand command=" + (top ? 4 : 3) + " x=0 y=0 device=-1",
                    "PlayerWindowCommand command=2 x=0 y=0 device=-1",
                }, Calls(edit, mark));
                // Front is clicked before Stop.
                Menu("tsmiFront").PerformClick();
                Menu("tsmiStop").PerformClick();
            });
        }

        [Fact]
        public void TimingPlanDueNowReplacesThePlayingProgram()
        {
            EditPlay edit = null;
            string sfile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "timed.xmml");
            // A program file with two scenes whose ids the painter file is checked against.
            File.WriteAllText(sfile, "<xmml><xmedia><program><scene _id=\"timed1\" _name=\"timed1\" length=\"1\" />"
                + "<scene _id=\"timed2\" _name=\"timed2\" length=\"1\" /></program></xmedia></xmml>");
            XmlElement task = null;
            try
            {
                edit = TwoScenes();
                p.Ui(() =>
                {
                    // A timing element with type 0x01, pointing at the program file and beginning
                    // at 0:00:00.
                    task = DataCenter.xeTiming.OwnerDocument.CreateElement("timing");
                    task.SetAttribute("type", "0x01");
                    task.SetAttribute("access", sfile);
                    task.SetAttribute("beginclock", "0:00:00");
                    DataCenter.xeTiming.AppendChild(task);
                    // The new task is the only one counted.
                    Assert.Equal(1, p.Dc.TimeXmmlCount());
                    Menu("tsmiPlay").PerformClick();
                    // Runs the timing check while the screen is playing; its result is asserted in
                    // the next Ui call.
                    p.Dc.SetSynTimingXmml();
                });
                p.Ui(() =>
                {
                    // The screen now records the timed file as its last loaded program and keeps
                    // playing.
                    Assert.Equal(sfile, edit.sLoadLastXmml);
                    Assert.Equal(1, edit.bPlayState);
                    var doc = new XmlDocument();
                    doc.Load(Painter(edit));
                    // The painter file now holds the timed program's scenes instead of the two new
                    // ones.
                    Assert.Equal(new[] { "timed1", "timed2" },
                        doc.GetElementsByTagName("scene").Cast<XmlElement>().Select(x => x.GetAttribute("_id")));
                });
            }
            finally
            {
                p.Ui(() =>
                {
                    // Removes the task so it is not counted by later tests.
                    if (task != null)
                        DataCenter.xeTiming.RemoveChild(task);
                    DataCenter.uiMain.PlayState("stop", edit, false);
                });
            }
        }
    }
}
