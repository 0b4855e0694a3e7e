/*
 * Tests that the program comes up as expected after start-up. The first test checks the main
 * window, its panels and the editor's loaded program. The second test writes a small program file
 * and swaps in a one-entry screen list through reflection. It then reloads the screens and runs
 * the main window's Shown handler. It reads the player log and the painter file to tell playing
 * from editing, and its finally block puts the editor, screen count and program back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using elvelia.UIForm;
using Xunit;
using static elvelia.Tests.ProgramFixture;

namespace elvelia.Tests
{
    /// <summary>
    /// xUnit runs the classes of the "program" collection one at a time on one shared
    /// ProgramFixture, so each test must undo what it changes in DataCenter's statics.
    /// </summary>
    [Collection("program")]
    public class StartTests
    {
        private readonly ProgramFixture p;
        public StartTests(ProgramFixture p) { this.p = p; }

        [Fact]
        public void StartShowsEditorWithFirstScreenAndProgram()
        {
            // Checked first, so a failed start-up is reported as such instead of as a null
            // reference inside the UI checks.
            Assert.Null(p.StartError);
            p.Ui(() =>
            {
                Assert.True(DataCenter.uiMain.Visible);
                Assert.NotNull(DataCenter.uiTree);
                Assert.NotNull(DataCenter.uiProperty);
                Assert.NotNull(DataCenter.uiInfo);
                Assert.NotNull(DataCenter.uiEditPlay);
                XmlElement program = DataCenter.uiEditPlay.xeProgram;
                Assert.Equal("program", program.Name);
                Assert.NotEmpty(program.GetElementsByTagName("scene").Cast<XmlElement>());
            });
        }

        /// <summary>
        /// A start with a screen entry set to play its program after start-up (fields 8 and 9)
        /// comes up playing it; the same program opened as the last one (fields 6 and 7) comes up
        /// in the editor.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ScreenSetToPlayAfterStartUpComesUpPlaying(bool bplay)
        {
            // A two-scene program under the Personal folder, which the screen entry below names as
            // its file.
            string sfile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "start", "two.xmml");
            Directory.CreateDirectory(Path.GetDirectoryName(sfile));
            File.WriteAllText(sfile, "<xmml><xmedia><program _x=\"0\" _y=\"0\" _w=\"320\" _h=\"240\">" +
                "<scene options=\"0x10\" length=\"1\" _id=\"s1\"/><scene options=\"0x10\" length=\"1\" _id=\"s2\"/></program></xmedia></xmml>");
            p.Ui(() =>
            {
                EditPlay saved = DataCenter.uiEditPlay;
                int k = DataCenter.DirScreens.Count;
                DataCenter.uiEditPlay = null;
                // Replaces the private sScreens list with a single entry. In the play case the
                // path sits in the play-after-start-up fields; otherwise it sits in the
                // last-opened fields.
                typeof(DataCenter).GetField("sScreens", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new[] { bplay
                    ? "0,0,320,240,0,0,0,,1," + sfile + ",0,1,0,0,1" : "0,0,320,240,0,0,1," + sfile + ",0,,0,1,0,0,1" });
                typeof(DataCenter).GetMethod("LoadScreens", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(p.Dc, null);
                EditPlay edit = DataCenter.uiEditPlay;
                // The log's current length is taken first, so only lines written during start-up
                // are checked.
                string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xmplayer" + edit.iScreenIndex + ".log");
                int mark = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
                typeof(guiMain).GetMethod("guiMain_Shown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(DataCenter.uiMain, new object[] { DataCenter.uiMain, EventArgs.Empty });
                // Each line loses its first 24 characters, so the checks match the call text
                // alone.
                string[] calls = File.Exists(log) ? File.ReadAllLines(log).Skip(mark).Select(l => l.Substring(24)).ToArray() : new string[0];
                int index = 0;
                // index is filled in here and names the painter file that playing writes.
                DataCenter.GetXmlByEditPlayForm(edit, ref index);
                string painter = DataCenter.GetRunTemp() + "painter" + index + ".xmml";
                try
                {
                    Assert.Equal(bplay ? 1 : 0, edit.bPlayState);
                    Assert.Equal(bplay, Menu("tsmiPause").Enabled && Menu("tsmiStop").Enabled);
                    Assert.Equal(!bplay, Menu("tsmiPlay").Enabled);
                    // The trailing space after the path keeps a longer file name starting with the
                    // same text from matching.
                    Assert.Equal(bplay, calls.Any(c => c.StartsWith("PlayerWindowOpen") && c.Contains("file=" + painter + " ")));
                    if (bplay)
                    {
                        var doc = new XmlDocument();
                        doc.Load(painter);
                        Assert.Equal(new[] { "s1", "s2" }, doc.GetElementsByTagName("scene").Cast<XmlElement>().Select(x => x.GetAttribute("_id")));
                    }
                }
                finally
                {
                    // Cleanup runs even when an assert fails: play is stopped, the screen count is
                    // reset, and the saved editor gets its program back.
                    DataCenter.uiMain.PlayState("stop", edit, false);
                    p.Dc.SetScreenNum(k);
                    DataCenter.uiEditPlay = saved;
                    p.Dc.SetProgramData(saved.xeProgram, 1);
                }
            });
        }
    }
}
