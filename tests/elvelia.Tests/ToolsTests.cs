/*
 * Drives the Tools menu and its dialogs through the shared program fixture and checks what they
 * change in DataCenter's static state, in the XML that SaveConfig writes, and in office.log. Each
 * test builds or opens a form and sets its private controls through the fixture's Field helper. It
 * then presses buttons with PerformClick and reads the results back. Dialogs that the menu shows
 * modally are posted with BeginInvoke, so the test thread stays free to poll Application.OpenForms
 * through WaitForm. DataCenter's state is shared across the "program" collection, so several tests
 * put screen counts, timings and restart values back before they end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using elvelia.CControl;
using elvelia.PopForm;
using elvelia.SetupForm;
using elvelia.UIForm;
using Xunit;
using static elvelia.Tests.ProgramFixture;

namespace elvelia.Tests
{
    /// <summary>
    /// The Tools menu and its settings: software settings, timing plans, PC timing, restart advice,
    /// LED screen names, the net link test, new Office documents, the slide show and Office conversion.
    /// </summary>
    [Collection("program")]
    public class ToolsTests
    {
        /// <summary>
        /// The collection fixture; p.Ui runs a delegate for the test and hands back its result, and
        /// p.Dc is the DataCenter instance the forms are built with.
        /// </summary>
        private readonly ProgramFixture p;
        public ToolsTests(ProgramFixture p) { this.p = p; }


        private static void Click(object form, string button)
        {
            // Field fetches a private control by name, and PerformClick raises its Click as a user
            // press would, so callers make this call inside p.Ui.
            Field<Button>(form, button).PerformClick();
        }

        /// <summary>Writes configAsyn.xml as closing the program does and returns one key's text.</summary>
        private static string SavedConfig(string key)
        {
            // SaveConfig is static and non-public, so it is found by reflection and invoked with
            // no target and no arguments, and the file exists before it is loaded.
            typeof(DataCenter).GetMethod("SaveConfig", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            XmlDocument xd = new XmlDocument();
            xd.Load(DataCenter.GetRunDir() + "configAsyn.xml");
            // Only the first element with the tag is read; a missing key gives null, which callers
            // then see as a null string.
            XmlNode xn = xd.GetElementsByTagName(key).Cast<XmlNode>().FirstOrDefault();
            return xn == null ? null : xn.InnerText;
        }

        /// <summary>What opening the Terminal menu does: its items are filled in.</summary>
        private static void MenuOpening(Form guiMain)
        {
            // The handler is private, so it is invoked with a null sender and empty args; tests
            // call this before indexing tsmiTiming's items so the list reflects the current
            // timings.
            guiMain.GetType().GetMethod("tsmiHostMenu_DropDownOpening", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(guiMain, new object[] { null, EventArgs.Empty });
        }

        /// <summary>A message box's text (Mono's MessageBoxForm keeps it in a field).</summary>
        private static bool IsBox(Form f, string text)
        {
            // Both tests must hold: the runtime type name, and some private string field equal to
            // the text, so a form of another type with the same text is not matched.
            return f.GetType().Name == "MessageBoxForm" && f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Any(fi => fi.FieldType == typeof(string) && (string)fi.GetValue(f) == text);
        }

        /// <summary>Waits for an open form that matches, outside the UI thread.</summary>
        private Form WaitForm(Func<Form, bool> match)
        {
            // Polls up to 100 times with 100 ms sleeps, about ten seconds, reading OpenForms
            // through p.Ui each time.
            for (int i = 0; i < 100; i++)
            {
                Form f = p.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(match));
                if (f != null)
                    return f;
                // The sleep is on the calling thread, so the UI thread is not held and can show
                // the awaited form meanwhile.
                Thread.Sleep(100);
            }
            // Null means no match within the time; callers assert NotNull on it.
            return null;
        }

        [Fact]
        public void ScreenCountTwoGivesTwoScreenWindowsKeptInConfig()
        {
            // The starting count is read first, so the test works with whatever screens earlier
            // tests left, e.g. from 1 screen it asks for 2.
            int before = p.Ui(() => DataCenter.DirScreens.Count);
            p.Ui(() =>
            {
                Software frm = new Software(p.Dc);
                frm.Show();
                // Setting the value alone is not checked; btnUpdate is pressed before DirScreens
                // and the tab count are compared.
                Field<NumericUpDown>(frm, "nupdNum").Value = before + 1;
                Click(frm, "btnUpdate");
                Assert.Equal(before + 1, DataCenter.DirScreens.Count);
                Assert.Equal(before + 1, Field<TabControl>(frm, "tabcScreen").TabCount);
                Assert.All(DataCenter.DirScreens.Keys, e => Assert.True(e.Visible));
                frm.Close();
            });
            // Screens are saved as one ';'-separated value; empty entries are dropped so a
            // trailing separator does not raise the count.
            string screens = p.Ui(() => SavedConfig("Screens"));
            Assert.Equal(before + 1, screens.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Length);
            // Puts the count back for later tests in the shared collection.
            p.Ui(() => p.Dc.SetScreenNum(before));
            Assert.Equal(before, p.Ui(() => DataCenter.DirScreens.Count));
        }

        /// <summary>
        /// A screen there before the settings dialog opens (as the screens restored at start are),
        /// lowered away in the dialog, which the menu shows modally: its window goes.
        /// </summary>
        [Fact]
        public void LoweringTheCountInTheDialogClosesAScreenMadeBeforeIt()
        {
            int before = p.Ui(() => DataCenter.DirScreens.Count);
            EditPlay edit = p.Ui(() =>
            {
                // The extra screen is made before the dialog exists and is picked by its edit
                // index, before + 1, so it is the one the lowered count should close.
                p.Dc.SetScreenNum(before + 1);
                return DataCenter.DirScreens.Keys.First(x => x.GetEditIndex() == before + 1);
            });
            // The click is posted with BeginInvoke so p.Ui returns and this thread can wait for
            // the dialog with WaitForm.
            p.Ui(() => DataCenter.uiMain.BeginInvoke(new Action(() => Menu("tsmiStartupSet").PerformClick())));
            Software frm = (Software)WaitForm(f => f is Software);
            Assert.NotNull(frm);
            bool visible = p.Ui(() =>
            {
                Field<NumericUpDown>(frm, "nupdNum").Value = before;
                Click(frm, "btnUpdate");
                // Visibility is read right after btnUpdate and before btnOk, so it reflects the
                // update alone.
                bool b = edit.Visible;
                Click(frm, "btnOk");
                return b;
            });
            // Waits up to about ten seconds for the dialog to leave OpenForms, so SetScreenNum
            // below does not run while it is still open.
            for (int i = 0; i < 100 && p.Ui(() => Application.OpenForms.Cast<Form>().Contains(frm)); i++)
                Thread.Sleep(100);
            // The count is restored before the asserts, so a failing assert does not leave an
            // extra screen behind.
            p.Ui(() => p.Dc.SetScreenNum(before));
            Assert.False(visible);
            Assert.Equal(before, p.Ui(() => DataCenter.DirScreens.Count));
        }

        [Fact]
        public void SchedulePlanAddedIsSavedInTimingsAndRemovedAgain()
        {
            Form guiMain = DataCenter.uiMain;
            ToolStripMenuItem tsmiTiming = Field<ToolStripMenuItem>(guiMain, "tsmiTiming");
            // Filling the menu first makes DropDownItems[0] exist; that item opens PlanSet, and
            // its click is posted so WaitForm can find the form.
            p.Ui(() => MenuOpening(guiMain));
            p.Ui(() => guiMain.BeginInvoke(new Action(() => tsmiTiming.DropDownItems[0].PerformClick())));
            PlanSet plan = (PlanSet)WaitForm(f => f is PlanSet);
            Assert.NotNull(plan);
            // Count of timing nodes before the job is added, so exactly one new child is checked.
            int count = p.Ui(() => DataCenter.GetXmlTiming().ChildNodes.Count);
            p.Ui(() =>
            {
                Field<ComboBox>(plan, "cboInstruct").SelectedIndex = 3;
                Field<NumericUpDown>(plan, "instructnum").Value = 128;
                Click(plan, "bok");
            });
            // The new job is expected as the last child of the timings element.
            XmlElement xe = p.Ui(() => (XmlElement)DataCenter.GetXmlTiming().LastChild);
            Assert.Equal(count + 1, p.Ui(() => DataCenter.GetXmlTiming().ChildNodes.Count));
            Assert.Equal("0x04", xe.GetAttribute("type"));
            Assert.Equal("128", xe.GetAttribute("access"));
            string id = xe.GetAttribute("_id");
            // The job is found in the saved Timings text by its _id, not by position, so other
            // saved jobs do not affect the check.
            Assert.Contains(id, p.Ui(() => SavedConfig("Timings")));

            // The menu lists the job, and its remove item opens the list it is removed from.
            p.Ui(() => MenuOpening(guiMain));
            // Menu items carry their timing element in Tag, compared by reference with the element
            // taken from GetXmlTiming.
            Assert.Contains(p.Ui(() => tsmiTiming.DropDownItems.Cast<ToolStripItem>().ToList()), i => i.Tag == xe);
            // The last drop-down item opens PlanTermi; it is posted as well, so this thread can
            // wait for the list.
            p.Ui(() => guiMain.BeginInvoke(new Action(() => tsmiTiming.DropDownItems[tsmiTiming.DropDownItems.Count - 1].PerformClick())));
            PlanTermi list = (PlanTermi)WaitForm(f => f is PlanTermi);
            Assert.NotNull(list);
            p.Ui(() =>
            {
                // The row is found by the same element reference in Tag, then btnRemove and
                // btnSure apply the removal.
                Field<ListView>(list, "lvPlan").Items.Cast<ListViewItem>().First(i => i.Tag == xe).Checked = true;
                Click(list, "btnRemove");
                Click(list, "btnSure");
            });
            Assert.DoesNotContain(id, p.Ui(() => SavedConfig("Timings")));

            // Two power jobs with other outputs each keep their own mask.
            p.Ui(() =>
            {
                foreach (string chb in new[] { "chbP1", "chbP2" })
                {
                    // Built directly with a null argument and shown non-modally, so its buttons
                    // can be pressed inside this one UI call.
                    PlanSet power = new PlanSet(null);
                    power.Show();
                    Field<ComboBox>(power, "cboInstruct").SelectedIndex = 5;
                    Field<CheckBox>(power, chb).Checked = true;
                    Click(power, "bok");
                }
                XmlElement xetimes = DataCenter.GetXmlTiming();
                XmlElement second = (XmlElement)xetimes.LastChild, first = (XmlElement)second.PreviousSibling;
                // Here access holds a file path and byte 14 of each file is compared; differing
                // bytes prove the two jobs did not write one shared file.
                Assert.Equal(0x04, File.ReadAllBytes(first.GetAttribute("access"))[14]);
                Assert.Equal(0x08, File.ReadAllBytes(second.GetAttribute("access"))[14]);
                // The jobs are removed from the in-memory element only; no save follows in this
                // test.
                xetimes.RemoveChild(first);
                xetimes.RemoveChild(second);
            });
        }

        [Fact]
        public void PcTimingRestartTaskIsSavedAndShownAgain()
        {
            p.Ui(() =>
            {
                PCTiming frm = new PCTiming();
                frm.Show();
                // Pumps pending messages so the form has settled before its buttons are pressed.
                Application.DoEvents();
                Click(frm, "buttonRestart");
                // One hour ahead, so the stored value is expected between 59 and 61 minutes in
                // ticks; e.g. 60 minutes is 36,000,000,000 ticks, with slack for the time the
                // steps take.
                DateTime at = DateTime.Now.AddHours(1);
                Field<DateTimePicker>(frm, "dateTimePickerOperate").Value = at;
                Click(frm, "buttonOK");
                frm.Close();
                // Choosing restart leaves the shutdown value at zero.
                Assert.Equal(0, DataCenter.shutDownComputer);
                Assert.InRange(DataCenter.restartCompuetr, TimeSpan.FromMinutes(59).Ticks, TimeSpan.FromMinutes(61).Ticks);
                // The task text must contain the chosen moment formatted to the second.
                Assert.Contains(at.ToString("yyyy-MM-dd HH:mm:ss"), DataCenter.currentTimingTask);
            });
            // The saved text must equal the static's ToString, so the value is written as a plain
            // number.
            Assert.Equal(p.Ui(() => DataCenter.restartCompuetr.ToString()), p.Ui(() => SavedConfig("restartCompuetr")));
            p.Ui(() =>
            {
                PCTiming frm = new PCTiming();
                frm.Show();
                Application.DoEvents();
                // A fresh form shows the stored task again, proving it lives in DataCenter rather
                // than in the first form.
                Assert.Equal(DataCenter.currentTimingTask, Field<Label>(frm, "currentTaskLable").Text);
                // Cancel task clears it.
                Click(frm, "buttonClear");
                frm.Close();
                // Clearing sets the restart value back to zero, which also leaves the shared state
                // as other tests expect.
                Assert.Equal(0, DataCenter.restartCompuetr);
            });
        }

        [Fact]
        public void RestartAdviceValuesAreShownAgainAndSaved()
        {
            p.Ui(() =>
            {
                // Here the zero first argument leaves the interval box unchecked while the
                // non-zero ones check theirs; 3 * 3600 + 5 = 10805 seconds shows as 03:00:05.
                restartSet frm = new restartSet(0, 3 * 3600 + 5, 1);
                frm.Show();
                Application.DoEvents();
                Assert.True(Field<CheckBox>(frm, "cbTimingRestart").Checked);
                Assert.False(Field<CheckBox>(frm, "cbIntervalRestart").Checked);
                Assert.True(Field<CheckBox>(frm, "cbRestartAfterBreakdown").Checked);
                Assert.Equal(new TimeSpan(3, 0, 5), Field<DateTimePicker>(frm, "dtpoTiming").Value.TimeOfDay);
                Field<CheckBox>(frm, "cbIntervalRestart").Checked = true;
                // Only the time of day is expected to count: 00:30:00 becomes 1800 seconds after
                // okBut.
                Field<DateTimePicker>(frm, "dtpoInterval").Value = new DateTime(2012, 1, 1, 0, 30, 0);
                Click(frm, "okBut");
                Assert.Equal(1800u, frm.intervalRestart);
                Assert.Equal(3u * 3600 + 5, frm.timingRestart);
                Assert.Equal(1u, frm.breakdownRestart);
                frm.Close();
                // The form only holds the results; they are copied to DataCenter here so
                // SaveConfig writes them.
                DataCenter.intervalRestart = frm.intervalRestart;
                DataCenter.timingRestart = frm.timingRestart;
            });
            Assert.Equal("1800", p.Ui(() => SavedConfig("intervalRestart")));
            // 10805 is the 3 * 3600 + 5 seconds given to the constructor.
            Assert.Equal("10805", p.Ui(() => SavedConfig("timingRestart")));
            // An interval left at 00:00:00 as the picker loads it from zero keeps the option off.
            p.Ui(() =>
            {
                restartSet frm = new restartSet(0, 0, 0);
                frm.Show();
                Application.DoEvents();
                // The interval picker starts at 00:00:00 from the zero argument, so checking the
                // box alone still yields 0.
                Field<CheckBox>(frm, "cbIntervalRestart").Checked = true;
                Click(frm, "okBut");
                Assert.Equal(0u, frm.intervalRestart);
                frm.Close();
            });
            // Resets the shared restart values for other tests.
            p.Ui(() => { DataCenter.intervalRestart = 0; DataCenter.timingRestart = 0; });
        }

        [Fact]
        public void RenamingAnLedScreenSendsTheRenameLine()
        {
            // A loopback listener on port 32435 receives what the form sends; it is started before
            // the form so the connection can be accepted.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 32435);
            listener.Start();
            string received = null;
            Thread server = new Thread(() =>
            {
                using (TcpClient c = listener.AcceptTcpClient())
                {
                    byte[] buf = new byte[8192];
                    // A single Read is taken as the whole message, up to 8192 bytes; the reply
                    // goes back on the same connection before it closes.
                    int n = c.GetStream().Read(buf, 0, buf.Length);
                    received = Encoding.Default.GetString(buf, 0, n);
                    byte[] reply = Encoding.Default.GetBytes("LED_Rename,OK");
                    c.GetStream().Write(reply, 0, reply.Length);
                }
            });
            // A background thread cannot keep the test process alive if no connection ever comes.
            server.IsBackground = true;
            server.Start();
            try
            {
                p.Ui(() =>
                {
                    LedList frm = new LedList(new List<string[]> { new[] { "LED 1", "1" }, new[] { "LED 2", "2" } }, false);
                    frm.Show();
                    ListViewItem item = Field<ListView>(frm, "listViewHost").Items[1];
                    // The second row, 'LED 2', is put into the private lviGet field by reflection,
                    // selecting it as the row renamed.
                    frm.GetType().GetField("lviGet", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(frm, item);
                    Field<ToolStripMenuItem>(frm, "renameMenuItem").PerformClick();
                    Field<TextBox>(frm, "RenameTextBox").Text = "Hall";
                    Click(frm, "sure");
                    // The list row shows the new name at once.
                    Assert.Equal("Hall", item.Text);
                    frm.Close();
                });
                // Waits up to 20 seconds for the server thread, so received is only compared once
                // the request was read.
                Assert.True(server.Join(20000));
                // The whole line is compared exactly, trailing space included.
                Assert.Equal("LED_Rename,20,0,0,0,LED 2,Hall ", received);
            }
            finally
            {
                // Stopping in finally frees the port even when an assert fails.
                listener.Stop();
            }
        }

        [Fact]
        public void NetLinkReachesLoopbackAndRejectsMalformedAddress()
        {
            // Expected texts come from the language table by key, so the test does not depend on
            // the current language.
            string success = DataCenter.GetValueByKey("connsuccess", 3);
            NetLink frm = p.Ui(() =>
            {
                NetLink f = new NetLink(p.Dc);
                f.Show();
                Field<RadioButton>(f, "radBIp").Checked = true;
                Field<ccNumTxt>(f, "numTxt1").Text = "127";
                Field<ccNumTxt>(f, "numTxt2").Text = "0";
                Field<ccNumTxt>(f, "numTxt3").Text = "0";
                Field<ccNumTxt>(f, "numTxt4").Text = "1";
                Click(f, "btnTest");
                return f;
            });
            // Success is shown in the form and in a message box of the test thread.
            Form box = WaitForm(f => IsBox(f, success));
            Assert.NotNull(box);
            Assert.Equal(success, p.Ui(() => Field<Label>(frm, "labInfo").Text));
            // The box belongs to another thread, so it is closed through its own Invoke.
            box.Invoke(new Action(box.Close));

            p.Ui(() =>
            {
                // Emptying the last part makes the address malformed; the label is cleared so the
                // later check shows the rejected test wrote nothing there.
                Field<ccNumTxt>(frm, "numTxt4").Text = "";
                Field<Label>(frm, "labInfo").Text = "";
                // Posted so the message box this click shows cannot block p.Ui.
                frm.BeginInvoke(new Action(() => Click(frm, "btnTest")));
            });
            string fail = DataCenter.GetValueByKey("ipformatfail", 3);
            Form msg = WaitForm(f => IsBox(f, fail));
            Assert.NotNull(msg);
            p.Ui(() =>
            {
                msg.Close();
                // A rejected address leaves labInfo empty.
                Assert.Equal("", Field<Label>(frm, "labInfo").Text);
                frm.Close();
            });
        }

        [Fact]
        public void LanguageItemSwitchesAndReloadsCaptions()
        {
            p.Ui(() =>
            {
                Form guiMain = DataCenter.uiMain;
                ToolStripMenuItem tsmiLang = Field<ToolStripMenuItem>(guiMain, "tsmiLang");
                ToolStripMenuItem tsmiToolMenu = Field<ToolStripMenuItem>(guiMain, "tsmiToolMenu");
                // The caption is blanked first, so the final check proves the language switch
                // wrote it again.
                tsmiToolMenu.Text = "";
                tsmiLang.DropDownItems[0].PerformClick();
                // Each language item keeps its language id in Tag; clicking the first must make
                // that id current and check the item.
                Assert.Equal((int)tsmiLang.DropDownItems[0].Tag, DataCenter.GetLangID());
                Assert.True(((ToolStripMenuItem)tsmiLang.DropDownItems[0]).Checked);
                Assert.Equal(DataCenter.GetValueByKey("menutool", 3), tsmiToolMenu.Text);
            });
        }

        /// <summary>
        /// The log of Office calls, read from the test assembly's base directory.
        /// </summary>
        private static readonly string OfficeLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "office.log");

        /// <summary>The calls the Office stand-in logged while the job ran, without their time stamps.</summary>
        private static string[] OfficeCalls(Action job)
        {
            // The line count before the job is the mark, and only later lines are returned; a
            // missing file counts as zero lines.
            int mark = File.Exists(OfficeLog) ? File.ReadAllLines(OfficeLog).Length : 0;
            job();
            // Substring(24) drops a fixed 24-character prefix from each line; a shorter line would
            // throw.
            return File.ReadAllLines(OfficeLog).Skip(mark).Select(l => l.Substring(24)).ToArray();
        }

        private static string Points(int pixels, float dpi)
        {
            // Pixels become points at 72 per inch: 96 pixels at 96 dpi give 72, at 120 dpi 57.6;
            // the invariant culture keeps '.' as the decimal sign to match the log text.
            return ((float)pixels * 72 / dpi).ToString(CultureInfo.InvariantCulture);
        }

        [Fact]
        public void NewWordDocumentHasTheScreensPageSizeAndIsShown()
        {
            string[] calls = OfficeCalls(() => p.Ui(() => Menu("tsmiCreateDoc").PerformClick()));
            // The dpi is read from the main window's Graphics, so the expected sizes use the same
            // screen.
            SizeF dpi = p.Ui(() => { using (Graphics g = Graphics.FromHwnd(DataCenter.uiMain.Handle)) return new SizeF(g.DpiX, g.DpiY); });
            // The second logged call must be adding the document.
            Assert.Equal("Word Documents.Add", calls[1]);
            Assert.Contains("Word PageSetup.PageWidth = " + Points(DataCenter.iScreenWidth, dpi.Width), calls);
            Assert.Contains("Word PageSetup.PageHeight = " + Points(DataCenter.iScreenHeight, dpi.Height), calls);
            // Showing the application must be the last call logged.
            Assert.Equal("Word Visible = True", calls.Last());
        }

        [Fact]
        public void NewExcelWorkbookIsMadeAndShown()
        {
            // All four calls are compared in order, so an extra or reordered call fails the test.
            Assert.Equal(new[] { "Excel Application", "Excel Workbooks.Add", "Excel Visible = True", "Excel Workbook.Activate" },
                OfficeCalls(() => p.Ui(() => Menu("tsmiCreateXls").PerformClick())));
        }

        [Fact]
        public void NewPowerPointPresentationIsMadeAndShown()
        {
            Assert.Equal(new[] { "PowerPoint Application", "PowerPoint Presentations.Add WithWindow = msoTrue",
                "PowerPoint Visible = msoTrue", "PowerPoint Activate" },
                OfficeCalls(() => p.Ui(() => Menu("tsmiCreatePpt").PerformClick())));
        }

        [Fact]
        public void SlideShowPlaysTheFileAtTheBoxesPlaceAndStepsThroughItsSlides()
        {
            // The file is a zip with three entries under ppt/slides, so the show has three
            // positions to step through.
            string show = Path.Combine(DataCenter.GetRunDir(), "tools-test.pptx");
            using (ZipArchive zip = new ZipArchive(File.Create(show), ZipArchiveMode.Create))
                for (int i = 1; i <= 3; i++)
                    zip.CreateEntry("ppt/slides/slide" + i + ".xml");
            PPTPlay frm = null;
            string[] calls = OfficeCalls(() =>
            {
                frm = p.Ui(() =>
                {
                    PPTPlay f = new PPTPlay(p.Dc);
                    f.Show();
                    Field<TextBox>(f, "tbSource").Text = show;
                    Field<NumericUpDown>(f, "nuLeft").Value = 96;
                    Field<NumericUpDown>(f, "nuTop").Value = 48;
                    Field<NumericUpDown>(f, "nuWidth").Value = 480;
                    Field<NumericUpDown>(f, "nuHeight").Value = 192;
                    // Enables btnPlay directly before it is clicked.
                    Field<Button>(f, "btnPlay").Enabled = true;
                    // Begun, so that an error box would not hold the test.
                    f.BeginInvoke(new Action(() => { foreach (string b in new[] { "btnPlay", "btnNext", "btnNext", "btnPrevious", "btnStop" }) Click(f, b); }));
                    return f;
                });
                // An empty UI call made after the posted clicks waits for the UI thread, so the
                // log is read after they have run.
                p.Ui(() => { });
            });
            // Taken from the play form's own handle, so expected points use its screen's dpi.
            SizeF dpi = p.Ui(() => { using (Graphics g = Graphics.FromHwnd(frm.Handle)) return new SizeF(g.DpiX, g.DpiY); });
            p.Ui(() => frm.Close());
            // Box values are expected in points: Left and Width use the horizontal dpi, Top and
            // Height the vertical one, e.g. 96 pixels at 96 dpi as 72.
            Assert.Equal(new[] { "PowerPoint Application", "PowerPoint Presentations.Open " + show, "PowerPoint SlideShowSettings.Run position 1",
                "PowerPoint SlideShowWindow.Left = " + Points(96, dpi.Width), "PowerPoint SlideShowWindow.Top = " + Points(48, dpi.Height),
                "PowerPoint SlideShowWindow.Height = " + Points(192, dpi.Height), "PowerPoint SlideShowWindow.Width = " + Points(480, dpi.Width),
                "PowerPoint View.Next position 2", "PowerPoint View.Next position 3", "PowerPoint View.Previous position 2", "PowerPoint Quit" }, calls);
        }

        [Fact]
        public void WordToRtfEndsWithNoFileWhenOfficeCannotOpen()
        {
            string doc = Path.Combine(DataCenter.GetRunDir(), "tools-test.doc");
            // Plain text under a .doc name, so opening it is expected to fail.
            File.WriteAllText(doc, "not a document");
            // WordToRtf is found by name in the program's assembly and GetRef is invoked as a
            // static method with the file and a second argument.
            Type t = typeof(DataCenter).Assembly.GetType("elvelia.FunClass.WordToRtf");
            string res = (string)t.GetMethod("GetRef").Invoke(null, new object[] { doc, "tt" });
            // A failed conversion comes back as an empty string rather than an exception.
            Assert.Equal("", res);
        }
    }
}
