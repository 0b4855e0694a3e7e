using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using elvelia.PopForm;
using Xunit;

namespace elvelia.Tests
{
    [Collection("program")]
    public class LogViewTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly ProgramFixture p;
        public LogViewTests(ProgramFixture p) { this.p = p; }

        private static string Line(string time, string action, string media)
        {
            return time + "\t1\t" + action + "\t" + media + "\tok";
        }

        /// <summary>A new folder holding the given logs, name then lines.</summary>
        private static string Folder(params object[] logs)
        {
            string dir = Path.Combine(Path.GetTempPath(), "logs" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            for (int i = 0; i < logs.Length; i += 2)
                File.WriteAllLines(Path.Combine(dir, (string)logs[i]), (string[])logs[i + 1]);
            return dir;
        }

        /// <summary>A picture started and stopped twice (10 s, 20 s) and a video played once (90 s).</summary>
        private static string TwoLogs()
        {
            return Folder("a.log", new[] {
                Line("2020-05-01 10:00:00", "start", @"C:\media\pic1.jpg"),
                Line("2020-05-01 10:00:10", "stop", @"C:\media\pic1.jpg"),
                Line("2020-05-01 10:05:00", "start", @"C:\media\pic1.jpg"),
                Line("2020-05-01 10:05:20", "stop", @"C:\media\pic1.jpg") },
                "b.log", new[] {
                Line("2020-05-02 09:00:00", "open", @"C:\media\clip.mp4"),
                Line("2020-05-02 09:01:30", "close", @"C:\media\clip.mp4") });
        }

        private T WaitFor<T>(Func<T> find) where T : class
        {
            for (int i = 0; i < 150; i++)
            {
                T found = p.Ui(find);
                if (found != null)
                    return found;
                Thread.Sleep(100);
            }
            throw new TimeoutException("nothing came up");
        }

        private T OpenForm<T>() where T : Form
        {
            return WaitFor(() => Application.OpenForms.OfType<T>().FirstOrDefault());
        }

        /// <summary>Opens the log window from the main window's Log item, as a user does.</summary>
        private LogView OpenLogView(string folder)
        {
            p.Ui(() => DataCenter.sLogPath = folder);
            return OpenLogView();
        }

        private LogView OpenLogView()
        {
            // A log window left open by a failed test is closed first.
            p.Ui(() => Application.OpenForms.OfType<LogView>().ToList().ForEach(o => o.Close()));
            var item = (ToolStripMenuItem)typeof(guiMain).GetField("tsmiLog", Any).GetValue(DataCenter.uiMain);
            DataCenter.uiMain.BeginInvoke(new Action(() => item.PerformClick()));
            return OpenForm<LogView>();
        }

        /// <summary>Clicks a button of the log window without waiting for the dialog it opens.</summary>
        private void Press(LogView f, string button)
        {
            var b = (ToolStripButton)typeof(LogView).GetField(button, Any).GetValue(f);
            f.BeginInvoke(new Action(() => b.PerformClick()));
        }

        /// <summary>The dialog form of a common dialog the log window has open.</summary>
        private T Dialog<T>() where T : CommonDialog
        {
            return WaitFor(() => Application.OpenForms.Cast<Form>()
                .Select(f => f.GetType().GetField("owner", Any)?.GetValue(f))
                .OfType<T>().FirstOrDefault());
        }

        private static object Field(object o, string name)
        {
            Type t = o.GetType();
            while (t.GetField(name, Any) == null)
                t = t.BaseType;
            return t.GetField(name, Any).GetValue(o);
        }

        private static ListView List(Form f, string name)
        {
            return (ListView)f.Controls.Find(name, true)[0];
        }

        private static string[] Column(ListView lv, int c)
        {
            return lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[c].Text).ToArray();
        }

        private string[] Rows(LogView f, string list, int c)
        {
            return p.Ui(() => Column(List(f, list), c));
        }

        private void Close(LogView f)
        {
            p.Ui(() => f.Close());
            p.Ui(() => DataCenter.sLogPath = null);
        }

        [Fact]
        public void OpenTwoLogsListsThreePlaysAndCountsTwoMedia()
        {
            string dir = TwoLogs();
            LogView f = OpenLogView(null);
            Press(f, "fbtnOpen");
            OpenFileDialog open = Dialog<OpenFileDialog>();
            p.Ui(() =>
            {
                ((ComboBox)Field(open, "fileNameComboBox")).Text =
                    "\"" + Path.Combine(dir, "a.log") + "\" \"" + Path.Combine(dir, "b.log") + "\"";
                ((Button)Field(open, "openSaveButton")).PerformClick();
            });
            WaitFor(() => Column(List(f, "lstvLook"), 3).Length == 3 ? "" : null);

            Assert.Equal(new[] { "pic1.jpg", "pic1.jpg", "clip.mp4" }, Rows(f, "lstvLook", 1));
            Assert.Equal(new[] { "00:00:10", "00:00:20", "00:01:30" }, Rows(f, "lstvLook", 3));
            p.Ui(() => ((TabControl)f.Controls.Find("tabcLog", true)[0]).SelectedIndex = 1);
            Assert.Equal(new[] { "pic1.jpg", "clip.mp4" }, Rows(f, "lstvCount", 1));
            Assert.Equal(new[] { "2", "1" }, Rows(f, "lstvCount", 2));
            Assert.Equal(new[] { "00:00:30", "00:01:30" }, Rows(f, "lstvCount", 3));
            Close(f);
        }

        [Fact]
        public void ClickOnSpanHeaderSortsBySpanThenReverses()
        {
            LogView f = OpenLogView(TwoLogs());
            MethodInfo click = typeof(ListView).GetMethod("OnColumnClick", Any);
            p.Ui(() => click.Invoke(List(f, "lstvLook"), new object[] { new ColumnClickEventArgs(3) }));
            Assert.Equal(new[] { "00:00:10", "00:00:20", "00:01:30" }, Rows(f, "lstvLook", 3));
            p.Ui(() => click.Invoke(List(f, "lstvLook"), new object[] { new ColumnClickEventArgs(3) }));
            Assert.Equal(new[] { "00:01:30", "00:00:20", "00:00:10" }, Rows(f, "lstvLook", 3));
            Close(f);
        }

        [Fact]
        public void PrintOpensPreview()
        {
            LogView f = OpenLogView(TwoLogs());
            Press(f, "fbtnPrint");
            PrintPreviewDialog preview = OpenForm<PrintPreviewDialog>();
            Thread.Sleep(1000);
            // Without a printer Mono's preview says so in a message box over the preview.
            p.Ui(() =>
            {
                foreach (Form other in Application.OpenForms.Cast<Form>().Where(o => o.Modal && o != f && o != preview).ToList())
                    other.Close();
            });
            p.Ui(() => preview.Close());
            Close(f);
        }

        [Fact]
        public void SaveWritesExportIntoChosenFolder()
        {
            LogView f = OpenLogView(TwoLogs());
            string outDir = Folder();
            Press(f, "fbtnSave");
            FolderBrowserDialog fld = Dialog<FolderBrowserDialog>();
            p.Ui(() =>
            {
                fld.SelectedPath = outDir;
                ((Button)Field(fld, "okButton")).PerformClick();
            });
            string file = WaitFor(() => Directory.GetFiles(outDir, "*.xls").FirstOrDefault());
            Thread.Sleep(500);
            string[] lines = File.ReadAllLines(file);
            Assert.Equal("Play log", lines[0]);
            Assert.Equal(6, lines.Length);
            Assert.Contains(lines.Skip(3), l => l.EndsWith("\tclip.mp4\t2020-05-02 09:00:00\t00:01:30\tok\tC:\\media\\clip.mp4"));
            Close(f);
        }

        [Fact]
        public void MalformedLinesAreLeftOutAndTheOthersShown()
        {
            LogView f = OpenLogView(Folder("bad.log", new[] {
                Line("2020-05-03 08:00:00", "start", @"C:\media\x.jpg"),
                "this line is broken",
                Line("not-a-time", "start", @"C:\media\y.jpg"),
                Line("2020-05-03 08:00:05", "stop", @"C:\media\x.jpg"),
                Line("2020-05-03 08:01:00", "stop", @"C:\media\y.jpg"),
                Line("2020-05-03 09:00:00", "start", @"C:\media\z.jpg"),
                Line("2020-05-03 09:00:07", "stop", @"C:\media\z.jpg") }));
            Assert.Equal(new[] { "x.jpg", "z.jpg" }, Rows(f, "lstvLook", 1));
            Assert.Equal(new[] { "00:00:05", "00:00:07" }, Rows(f, "lstvLook", 3));
            Close(f);

            // A folder without any .log file opens with an empty list.
            f = OpenLogView(Folder("notes.txt", new[] { "x" }));
            Assert.Empty(Rows(f, "lstvLook", 1));
            Close(f);
        }

        [Fact]
        public void FilterByMediaNameAndByDateRange()
        {
            LogView f = OpenLogView(TwoLogs());
            p.Ui(() =>
            {
                ((CheckBox)f.Controls.Find("chbFile", true)[0]).Checked = true;
                f.Controls.Find("txtFile", true)[0].Text = "clip";
            });
            Assert.Equal(new[] { "clip.mp4" }, Rows(f, "lstvLook", 1));
            p.Ui(() =>
            {
                ((CheckBox)f.Controls.Find("chbFile", true)[0]).Checked = false;
                ((DateTimePicker)f.Controls.Find("dtIntervalStart", true)[0]).Value = new DateTime(2020, 5, 1);
                ((DateTimePicker)f.Controls.Find("timeIntervalStart", true)[0]).Value = new DateTime(2020, 5, 1, 10, 1, 0);
                ((DateTimePicker)f.Controls.Find("dtIntervalStop", true)[0]).Value = new DateTime(2020, 5, 2);
                ((DateTimePicker)f.Controls.Find("timeIntervalStop", true)[0]).Value = new DateTime(2020, 5, 2, 9, 0, 0);
                ((CheckBox)f.Controls.Find("chbDateInterval", true)[0]).Checked = true;
            });
            // Both ends count: the play that starts at the stop time is kept.
            Assert.Equal(new[] { "00:00:20", "00:01:30" }, Rows(f, "lstvLook", 3).OrderBy(s => s));
            Close(f);
        }

        [Fact]
        public void SetChoosesTheFolderTheLogWindowLoadsOnOpening()
        {
            string dir = TwoLogs();
            LogView f = OpenLogView(null);
            Press(f, "fbtnSet");
            LogSet set = OpenForm<LogSet>();
            p.Ui(() =>
            {
                set.Controls.Find("txtDir", true)[0].Text = dir;
                ((Button)set.Controls.Find("btnSure", true)[0]).PerformClick();
            });
            p.Ui(() => f.Close());
            f = OpenLogView();
            Assert.Equal(3, Rows(f, "lstvLook", 3).Length);
            Close(f);
        }
    }
}
