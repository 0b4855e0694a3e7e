using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static elvelia.Tests.ProgramFixture;

namespace elvelia.Tests
{
    /// <summary>
    /// The main window's menu: each item opens its form or runs its job without an error box, and
    /// the keys dialog writes the shortcut file that the next start reads.
    /// </summary>
    [Collection("program")]
    public class MainMenuTests
    {
        private readonly ProgramFixture p;
        public MainMenuTests(ProgramFixture p) { this.p = p; }


        private Form[] Shown()
        {
            return p.Ui(() => Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray());
        }

        private static bool IsErrorBox(Form f)
        {
            return f is elvelia.PopForm.MsgTip || f.GetType().Name.Contains("MessageBox");
        }

        /// <summary>Waits for a shown form of the type named, up to 15 s.</summary>
        private Form WaitFor(string type)
        {
            for (int i = 0; i < 150; i++)
            {
                Form f = Shown().FirstOrDefault(x => x.GetType().Name == type);
                if (f != null)
                    return f;
                Thread.Sleep(100);
            }
            return null;
        }

        private void CloseAndWait(Form f)
        {
            p.Ui(() => f.Close());
            for (int i = 0; i < 100 && Shown().Contains(f); i++)
                Thread.Sleep(100);
        }

        [Fact]
        public void EachItemOpensItsFormOrRunsItsJobWithoutErrorBox()
        {
            var forms = new[]
            {
                new[] { "tsmiPublish", "PublishSet" }, new[] { "tsmiPPTPlay", "PPTPlay" },
                new[] { "tsmiHost", "HostList" }, new[] { "tsmiSearch", "HostSearch" },
                new[] { "tsmiRemote", "PcwinCmd" },
                new[] { "tsmiStartupSet", "Software" }, new[] { "tsmiPCTiming", "PCTiming" },
                new[] { "tsmiRestart", "restartSet" }, new[] { "tsmiShortcut", "ShortKeySet" },
                new[] { "tsmiNetLink", "NetLink" }, new[] { "tsmiLog", "LogView" }, new[] { "tsmiLogSet", "LogSet" },
                new[] { "tsmiSysInfo", "SysInfo" },
            };
            Form[] before = Shown();
            foreach (string[] f in forms)
            {
                ToolStripMenuItem item = Menu(f[0]);
                DataCenter.uiMain.BeginInvoke(new Action(() => item.PerformClick()));
                Form opened = WaitFor(f[1]);
                Assert.True(opened != null, f[0] + " opened no " + f[1] + "; shown: " + string.Join(", ", Shown().Select(x => x.GetType().Name)));
                Assert.DoesNotContain(Shown(), IsErrorBox);
                CloseAndWait(opened);
            }

            // Jobs without a form of their own: the overlays (twice: open, close), the display
            // test, new Office documents (made in the Office stand-in, which opens no window) and
            // the play-window items.
            string[] jobs = { "tsmiSubtitle", "tsmiSubtitle", "tsmiSport", "tsmiSport", "tsmiDisplay",
                "tsmiCreateDoc", "tsmiCreateXls", "tsmiCreatePpt", "tsmiTop", "tsmiTop", "tsmiHide", "tsmiFront", "tsmiRefresh" };
            foreach (string name in jobs)
            {
                DataCenter.uiMain.BeginInvoke(new Action(() => Menu(name).PerformClick()));
                Form[] extra = Shown().Except(before).ToArray();
                foreach (Form f in extra)
                    CloseAndWait(f);
                Assert.True(extra.Length == 0, name + " left " + string.Join(", ", extra.Select(x => x.GetType().Name + " " + x.Text)));
            }
            Assert.False(p.Ui(() => Menu("tsmiSubtitle").Checked || Menu("tsmiSport").Checked));
        }

        [Fact]
        public void KeysDialogChangesAKeyThatWorksAndIsReadBackFromShortCutSet()
        {
            ToolStripMenuItem log = Menu("tsmiLog");
            DataCenter.uiMain.BeginInvoke(new Action(() => Menu("tsmiShortcut").PerformClick()));
            Form dlg = WaitFor("ShortKeySet");
            Assert.NotNull(dlg);
            Keys key = Keys.Control | Keys.Shift | Keys.L;
            p.Ui(() =>
            {
                ListView lv = (ListView)dlg.Controls["lvKeys"];
                lv.Items.Cast<ListViewItem>().First(i => ((object[])i.Tag)[0] == log).Selected = true;
                // The key pressed in the key box, as the box receives it.
                TextBox txt = (TextBox)dlg.Controls["txtKey"];
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(txt, new object[] { new KeyEventArgs(key) });
                ((Button)dlg.Controls["btnSure"]).PerformClick();
            });
            Assert.Equal(key, p.Ui(() => log.ShortcutKeys));

            // The new key, pressed in the main window, opens the play log.
            DataCenter.uiMain.BeginInvoke(new Action(() =>
            {
                Message m = Message.Create(DataCenter.uiMain.Handle, 0x100, (IntPtr)(int)Keys.L, IntPtr.Zero);
                object[] args = { m, key };
                typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(DataCenter.uiMain, args);
            }));
            Form logView = WaitFor("LogView");
            Assert.NotNull(logView);
            CloseAndWait(logView);

            // What the next start reads (the shortcut file, mode 6): the menu key under the item's
            // name, the tree toolbar's keys under the names the tree asks for.
            DataCenter.xeShort = null;
            Assert.Equal("Ctrl+Shift+L", DataCenter.GetValueByKey("logshow", 6));
            Assert.Equal(key, DataCenter.GetShortKeyByString(DataCenter.GetValueByKey("logshow", 6)));
            Assert.Equal("Ctrl+Shift+N", DataCenter.GetValueByKey("pages", 6));
            Assert.Equal("Ctrl+Down", DataCenter.GetValueByKey("down", 6));
        }
    }
}
