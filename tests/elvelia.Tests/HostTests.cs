using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using elvelia.PopForm;
using elvelia.SetupForm;
using elvelia.Transform;
using Xunit;
using static elvelia.Tests.ProgramFixture;

namespace elvelia.Tests
{
    /// <summary>
    /// The host list of the Terminal menu with stand-in hosts: folders <ELVELIA_HOSTS>/127.0.0.1_<port>
    /// served by libnetclient.so, and stubs/devices/responder.py answering the LAN search.
    /// </summary>
    [Collection("program")]
    public class HostTests
    {
        private readonly ProgramFixture p;
        public HostTests(ProgramFixture p) { this.p = p; }

        private static string HostDir(int port)
        {
            string dir = Path.Combine(Environment.GetEnvironmentVariable("ELVELIA_HOSTS"), "127.0.0.1_" + port);
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static XmlElement AddHost(int port, string name, string category = "SILVER")
        {
            XmlElement hosts = DataCenter.GetXmlHosts();
            XmlElement xe = hosts.OwnerDocument.CreateElement("host");
            xe.SetAttribute("category", category);
            xe.SetAttribute("ip", "127.0.0.1");
            xe.SetAttribute("port", port.ToString());
            xe.SetAttribute("name", name);
            hosts.AppendChild(xe);
            return xe;
        }

        private static void ClearHosts()
        {
            XmlElement hosts = DataCenter.GetXmlHosts();
            while (hosts.HasChildNodes)
                hosts.RemoveChild(hosts.FirstChild);
        }


        /// <summary>Clicks a button of the form later, so that a dialog it opens does not block the step.</summary>
        private void ClickLater(Form f, string button)
        {
            p.Ui(() => { f.BeginInvoke((Action)(() => Field<Button>(f, button).PerformClick())); });
        }

        private T WaitForm<T>(Func<T, bool> match = null) where T : Form
        {
            for (int i = 0; i < 200; i++)
            {
                T f = p.Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && (match == null || match(x))));
                if (f != null)
                    return f;
                Thread.Sleep(100);
            }
            throw new TimeoutException(typeof(T).Name + " did not open");
        }

        /// <summary>Waits for a dialog's caller to go on after the dialog has closed.</summary>
        private void Until(Func<bool> done)
        {
            for (int i = 0; i < 100 && !p.Ui(done); i++)
                Thread.Sleep(50);
        }

        private HostList OpenList()
        {
            return p.Ui(() =>
            {
                HostList hl = new HostList(p.Dc, DataCenter.GetXmlHosts(), 1, null, null);
                hl.Show(DataCenter.uiMain);
                return hl;
            });
        }

        private static ListViewItem Row(HostList hl, XmlElement host)
        {
            return Field<ListView>(hl, "lstHost").Items.Cast<ListViewItem>().FirstOrDefault(r => r.Tag == host);
        }

        private static string RepoFile(string rel)
        {
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                if (File.Exists(Path.Combine(d.FullName, rel)))
                    return Path.Combine(d.FullName, rel);
            }
            throw new FileNotFoundException(rel);
        }

        [Fact]
        public void SearchAddsTheAnsweringHostsOnline()
        {
            HostDir(29810);
            HostDir(29811);
            p.Ui(ClearHosts);
            Process responder = Process.Start(new ProcessStartInfo("python3", "\"" + RepoFile("stubs/devices/responder.py") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            try
            {
                Assert.StartsWith("responder listening", responder.StandardOutput.ReadLine());
                HostList hl = OpenList();
                p.Ui(() => Field<Button>(hl, "btnSearch").PerformClick());
                p.Ui(() =>
                {
                    foreach (int port in new[] { 29810, 29811 })
                    {
                        XmlElement host = DataCenter.GetXmlHosts().ChildNodes.Cast<XmlElement>().Single(x => x.GetAttribute("port") == port.ToString());
                        Assert.Equal("127.0.0.1", host.GetAttribute("ip"));
                        Assert.Equal("SILVER", host.GetAttribute("category"));
                        Assert.Equal("1", host.GetAttribute("online"));
                        Assert.Equal(host.GetAttribute("id"), Row(hl, host).SubItems[6].Text);
                    }
                    hl.Close();
                });
            }
            finally
            {
                responder.Kill();
                responder.WaitForExit();
            }
        }

        [Fact]
        public void AddEditAndRemoveAreSavedWithTheConfiguration()
        {
            p.Ui(ClearHosts);
            HostList hl = OpenList();
            foreach (string name in new[] { "keep", "drop" })
            {
                ClickLater(hl, "btnInsert");
                HostInfo add = WaitForm<HostInfo>();
                p.Ui(() =>
                {
                    Field<ComboBox>(add, "hosttypesel").SelectedIndex = 3; // SILVER
                    Field<TextBox>(add, "hostnameedit").Text = name;
                    Field<TextBox>(add, "ip0edit").Text = "127";
                    Field<TextBox>(add, "ip3edit").Text = "1";
                    Field<Button>(add, "optsubmit").PerformClick();
                });
                Until(() => add.IsDisposed);
            }
            XmlElement keep = null, drop = null;
            p.Ui(() =>
            {
                keep = DataCenter.GetXmlHosts().ChildNodes.Cast<XmlElement>().Single(x => x.GetAttribute("name") == "keep");
                drop = DataCenter.GetXmlHosts().ChildNodes.Cast<XmlElement>().Single(x => x.GetAttribute("name") == "drop");
                Assert.Equal("SILVER", keep.GetAttribute("category"));
                Assert.Equal("127.0.0.1", keep.GetAttribute("ip"));
                Row(hl, keep).Selected = true;
            });

            ClickLater(hl, "btnFtpSet");
            HostInfo edit = WaitForm<HostInfo>();
            p.Ui(() =>
            {
                Field<TextBox>(edit, "hostnameedit").Text = "kept";
                Field<TextBox>(edit, "mtxtPort").Text = "29820";
                Field<Button>(edit, "optsubmit").PerformClick();
            });
            Until(() => edit.IsDisposed);
            p.Ui(() =>
            {
                Assert.Equal("kept", Row(hl, keep).SubItems[2].Text);
                Row(hl, drop).Checked = true;
            });

            ClickLater(hl, "btnRemove");
            MsgTip confirm = WaitForm<MsgTip>();
            p.Ui(() => Field<Button>(confirm, "btnOk").PerformClick());
            Until(() => Row(hl, drop) == null);
            p.Ui(() =>
            {
                Assert.Null(Row(hl, drop));
                hl.Close();
                typeof(DataCenter).GetMethod("SaveConfig", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            });

            XmlDocument config = new XmlDocument();
            config.Load(DataCenter.GetRunDir() + "configAsyn.xml");
            XmlDocument hosts = new XmlDocument();
            hosts.LoadXml(config.SelectSingleNode("//Hosts").InnerText);
            XmlElement saved = (XmlElement)hosts.DocumentElement.SelectSingleNode("host");
            Assert.Single(hosts.DocumentElement.ChildNodes);
            Assert.Equal("kept", saved.GetAttribute("name"));
            Assert.Equal("29820", saved.GetAttribute("port"));
        }

        [Fact]
        public void AddDialogRefusesAWrongAddress()
        {
            p.Ui(ClearHosts);
            HostList hl = OpenList();
            ClickLater(hl, "btnInsert");
            HostInfo add = WaitForm<HostInfo>();
            p.Ui(() =>
            {
                Field<ComboBox>(add, "hosttypesel").SelectedIndex = 3;
                Field<TextBox>(add, "ip0edit").Text = "300";
                Field<TextBox>(add, "ip3edit").Text = "1";
            });
            ClickLater(add, "optsubmit");
            Form refusal = WaitForm<Form>(f => f.GetType().Name.Contains("MessageBox"));
            p.Ui(() =>
            {
                refusal.Close();
            });
            p.Ui(() =>
            {
                Assert.True(add.Visible);
                Assert.Empty(DataCenter.GetXmlHosts().ChildNodes);
                add.Close();
                hl.Close();
            });
        }

        [Fact]
        public void NetworkSetupWritesIpCfgIntoTheHostAndRestartsIt()
        {
            string dir = HostDir(29812);
            XmlElement host = null;
            p.Ui(() => { ClearHosts(); host = AddHost(29812, "net"); });
            HostList hl = OpenList();
            p.Ui(() => Row(hl, host).Selected = true);
            ClickLater(hl, "btnHostSet");
            HostSetup setup = WaitForm<HostSetup>();
            p.Ui(() =>
            {
                Field<TabControl>(setup, "tabc").SelectedTab = Field<TabPage>(setup, "tapIP");
                Field<RadioButton>(setup, "rbtnStatic").Checked = true;
                Field<TextBox>(setup, "txtIp3").Text = "7";
            });
            ClickLater(setup, "btnSendIP");
            MsgTip done = WaitForm<MsgTip>();
            p.Ui(() =>
            {
                Assert.Equal(DataCenter.GetValueByKey("complated", 3), Field<Label>(done, "lblTxt").Text);
                Field<Button>(done, "btnOk").PerformClick();
            });
            p.Ui(() =>
            {
                setup.Close();
            });
            Until(() => setup.IsDisposed);
            p.Ui(() =>
            {
                // the list shows the new address and keeps the host's name
                Assert.Equal("127.0.0.7", Row(hl, host).SubItems[1].Text);
                Assert.Equal("net", Row(hl, host).SubItems[2].Text);
                hl.Close();
            });
            Assert.StartsWith("address= 127.0.0.7\r\n", File.ReadAllText(Path.Combine(dir, "xmstudio/setting/ip.cfg")));
            Assert.Contains(" reboot", File.ReadAllText(Path.Combine(dir, "agent.log")));
        }

        [Fact]
        public void FtpSyncSetupWritesSyncmediaAndScheduleAndRestartsThePlayer()
        {
            string dir = HostDir(29816);
            XmlElement host = null;
            p.Ui(() => { ClearHosts(); host = AddHost(29816, "sync", "ATOM"); });
            HostList hl = OpenList();
            p.Ui(() => Row(hl, host).Selected = true);
            ClickLater(hl, "btnHostSet");
            HostSetup setup = WaitForm<HostSetup>();
            p.Ui(() =>
            {
                UserControl ftp = Field<UserControl>(setup, "ftpSet");
                Field<CheckBox>(ftp, "chbFtp").Checked = true;
                Field<TextBox>(ftp, "cnInval").Text = "5";
                Field<TextBox>(ftp, "numTxt1").Text = "127";
                Field<TextBox>(ftp, "numTxt4").Text = "1";
                Field<TextBox>(ftp, "txtDir").Text = "pub";
            });
            ClickLater(setup, "btnSenFtp");
            MsgTip done = WaitForm<MsgTip>();
            p.Ui(() => Field<Button>(done, "btnOk").PerformClick());
            // A host that does not answer is told as a failed send.
            Directory.Move(dir, dir + ".off");
            Until(() => Field<Button>(setup, "btnSenFtp").Enabled);
            ClickLater(setup, "btnSenFtp");
            MsgTip failed = WaitForm<MsgTip>();
            Assert.Equal(DataCenter.GetValueByKey("sendfailed", 3), p.Ui(() => Field<Label>(failed, "lblTxt").Text));
            p.Ui(() => Field<Button>(failed, "btnOk").PerformClick());
            Directory.Move(dir + ".off", dir);
            p.Ui(() => setup.Close());
            Until(() => setup.IsDisposed);
            p.Ui(() => hl.Close());
            Assert.Equal("ftp://anonymous:anonymous@mail.com@127.0.0.1:21/pub/media.list\nmedia", File.ReadAllText(Path.Combine(dir, "nand/setting/syncmedia.cfg")));
            XmlDocument schedule = new XmlDocument();
            schedule.Load(Path.Combine(dir, "nand/setting/schedule.conf"));
            XmlElement plan = (XmlElement)schedule.SelectSingleNode("/xmml/xplay/schedule");
            Assert.Equal("/nand/setting/syncmedia.cfg", plan.GetAttribute("access"));
            Assert.Equal("300", plan.GetAttribute("againstep"));
            Assert.Contains(" restart", File.ReadAllText(Path.Combine(dir, "agent.log")));
        }

        /// <summary>Opens the host's item of Terminal > Terminal program and waits until a label reads the text.</summary>
        private terminalProgramInfo ShowInfo(XmlElement host, string label, string text)
        {
            p.Ui(() =>
            {
                guiMain main = DataCenter.uiMain;
                typeof(guiMain).GetMethod("tsmiHostMenu_DropDownOpening", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });
                ToolStripItem item = Field<ToolStripMenuItem>(main, "tsmiTerminal").DropDownItems.Cast<ToolStripItem>().Single(i => i.Tag == host);
                main.BeginInvoke((Action)(() => item.PerformClick()));
            });
            terminalProgramInfo info = WaitForm<terminalProgramInfo>();
            for (int i = 0; i < 80 && p.Ui(() => Field<Label>(info, label).Text) != text; i++)
                Thread.Sleep(100);
            return info;
        }

        [Fact]
        public void TerminalProgramShowsTheVersionOfTheHostsBuildFile()
        {
            string dir = HostDir(29813);
            Directory.CreateDirectory(Path.Combine(dir, "brabedex"));
            File.WriteAllText(Path.Combine(dir, "brabedex/build"), "2026-12-11,10:20:30,3.3.0");
            XmlElement host = null, missing = null;
            p.Ui(() => { ClearHosts(); host = AddHost(29813, "info"); missing = AddHost(29817, "gone"); });
            terminalProgramInfo info = ShowInfo(host, "versionIs", "3.3.0");
            p.Ui(() =>
            {
                Assert.Equal("3.3.0", Field<Label>(info, "versionIs").Text);
                Assert.Equal("2026-12-11 10:20:30", Field<Label>(info, "updateTimeIs").Text);
                info.Close();
            });
            // a host that does not answer: the dialog gives up after about 5 s
            string failed = DataCenter.GetValueByKey("getFailed", 3);
            info = ShowInfo(missing, "version", failed);
            p.Ui(() =>
            {
                Assert.Equal(failed, Field<Label>(info, "version").Text);
                Assert.Equal("", Field<Label>(info, "versionIs").Text);
                info.Close();
            });
        }

        [Fact]
        public void RemoteCommandsPlayPauseAndStopAPcwinHost()
        {
            string log = Path.Combine(HostDir(29814), "agent.log");
            p.Ui(() =>
            {
                ClearHosts();
                AddHost(29814, "pc", "PCWIN");
                AddHost(29815, "led");
                DataCenter.uiMain.BeginInvoke((Action)(() => Field<ToolStripMenuItem>(DataCenter.uiMain, "tsmiRemote").PerformClick()));
            });
            PcwinCmd cmd = WaitForm<PcwinCmd>();
            p.Ui(() =>
            {
                ListView lv = Field<ListView>(cmd, "lvPcwin");
                Assert.Equal("pc", ((XmlElement)lv.Items.Cast<ListViewItem>().Single().Tag).GetAttribute("name"));
                lv.Items[0].Checked = true;
            });
            // State asks the host and shows its answer.
            p.Ui(() => Field<Button>(cmd, "btnState").PerformClick());
            Assert.Equal("play", p.Ui(() => Field<ListView>(cmd, "lvPcwin").Items[0].SubItems[1].Text));
            foreach (string button in new[] { "rbtnPlay", "rbtnStay", "rbtnStop" })
            {
                p.Ui(() => Field<RadioButton>(cmd, button).Checked = true);
                p.Ui(() => Field<Button>(cmd, "btnSend").PerformClick());
            }
            p.Ui(() => cmd.Close());
            string[] sent = File.ReadAllLines(log).Select(l => l.Substring(20)).Where(c => c != "disconnect").ToArray();
            Assert.Equal(new[] { "play", "stay", "stop" }, sent);
        }

        [Fact]
        public void ClickOnAColumnSortsTheHostsAndASecondClickReverses()
        {
            HostList hl = null;
            p.Ui(() =>
            {
                ClearHosts();
                AddHost(29830, "beta");
                AddHost(29831, "alpha");
                AddHost(29832, "gamma");
            });
            hl = OpenList();
            MethodInfo click = typeof(ListView).GetMethod("OnColumnClick", BindingFlags.Instance | BindingFlags.NonPublic);
            Func<string> names = () => string.Join(",", Field<ListView>(hl, "lstHost").Items.Cast<ListViewItem>().Select(r => r.Text + " " + r.SubItems[2].Text));
            p.Ui(() =>
            {
                ListView lv = Field<ListView>(hl, "lstHost");
                click.Invoke(lv, new object[] { new ColumnClickEventArgs(2) });
                Assert.Equal("2 alpha,1 beta,3 gamma", names());
                click.Invoke(lv, new object[] { new ColumnClickEventArgs(2) });
                Assert.Equal("3 gamma,1 beta,2 alpha", names());
                hl.Close();
            });
        }
    }
}
