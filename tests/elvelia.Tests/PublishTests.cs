/*
 * Builds a small program with two pictures, a text, a video and a rich text in a fresh folder, and
 * stages it with the nPrepare dialog under a given key. The staged package is then sent through
 * several dialogs: HostSend copies it to an agent host folder under ELVELIA_HOSTS, FtpSend uploads
 * it to a local FTP server, HostTimeSend with PlanTermi removes a schedule on a host, and Waiting
 * packs it into an archive. Each dialog is shown modally inside p.Ui, and its DialogResult is
 * checked before the files it left behind. Sends read the staged files from the run folder, so
 * Prepare must succeed first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
    /// Publishing: a program with two pictures, a text, a video and a rich text prepared as "Send other file" does
    /// (File menu), then sent by agent (netclient stand-in host folder), by FTP (Debian's pyftpdlib on
    /// 127.0.0.1), packed for publishing (7za), and a plan deleted in the terminal's schedule list.
    /// </summary>
    [Collection("program")]
    public class PublishTests
    {
        private readonly ProgramFixture p;
        private readonly string work;

        public PublishTests(ProgramFixture p)
        {
            this.p = p;
            // xUnit makes a new instance for each test, so each test gets its own folder named by
            // a new GUID.
            work = Path.Combine(Path.GetTempPath(), "pub" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
        }

        /// <summary>Two pictures, a text and a video in one scene, saved as a program file.</summary>
        private string MakeProgram()
        {
            // One 64x48 bitmap is reused: red.png is red, while blue.jpg and f.png are both saved
            // after it is cleared to blue.
            using (Bitmap b = new Bitmap(64, 48))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Red);
                b.Save(Path.Combine(work, "red.png"), ImageFormat.Png);
                using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.Blue);
                b.Save(Path.Combine(work, "blue.jpg"), ImageFormat.Jpeg);
                b.Save(Path.Combine(work, "f.png"), ImageFormat.Png);
            }
            File.WriteAllText(Path.Combine(work, "note.txt"), "Hello LED");
            File.WriteAllText(Path.Combine(work, "note.rtf"), @"{\rtf1\ansi{\fonttbl\f0 Arial;}\f0\fs24 Hello \b rich\b0  text.\par}");
            // mencoder turns f.png into clip.avi at 5 frames per second; WaitForExit makes the
            // video exist before the program names it.
            Process.Start(new ProcessStartInfo("mencoder", "-really-quiet mf://" + work + "/f.png -mf fps=5:type=png -ovc lavc -o " + work + "/clip.avi")
                { UseShellExecute = false, RedirectStandardOutput = true }).WaitForExit();
            string sfile = Path.Combine(work, "show.xmml");
            // Four windows fill a 284x262 program; every source is a name relative to the work
            // folder, and the rich text's file is given in _source.
            File.WriteAllText(sfile, "<?xml version=\"1.0\" encoding=\"utf-8\"?><xmml publish=\"1.0\"><xmedia _id=\"p1\"><program _w=\"284\" _h=\"262\"><scene _name=\"1\" length=\"1\">"
                + "<window left=\"0\" top=\"0\" width=\"200\" height=\"168\">"
                + "<matter _designer=\"picture\" player=\"0x0047504A\"><source options=\"0x00000000\">blue.jpg</source></matter>"
                + "<matter _designer=\"picture\" player=\"0x00504D42\"><source options=\"0x00000000\">red.png</source></matter></window>"
                + "<window left=\"0\" top=\"168\" width=\"200\" height=\"60\"><matter _designer=\"text\"><source options=\"0x00000000\">note.txt</source></matter></window>"
                + "<window left=\"200\" top=\"0\" width=\"84\" height=\"100\"><matter _designer=\"media\" player=\"0x00564F4D\"><source options=\"0x00000010\">clip.avi</source>"
                + "<property name=\"_quality\" type=\"2\">1</property></matter></window>"
                + "<window left=\"200\" top=\"100\" width=\"84\" height=\"100\"><matter _designer=\"rtext\" _source=\"note.rtf\"><source options=\"0x00000000\">x</source></matter></window></scene></program></xmedia></xmml>");
            return sfile;
        }

        /// <summary>What File > Send other file does before the terminal list: the play copy, then the package.</summary>
        private DialogResult Prepare(string sorg, string skey, string sdir, bool bpublish)
        {
            return p.Ui(() =>
            {
                string sfile = sorg;
                // Rewrites sfile by ref to the play copy's path and must return true.
                Assert.True(p.Dc.ArrageXmmlByOnlyPath(ref sfile, 3, 0));
                XmlElement xe = new XmlDocument().CreateElement("program");
                xe.SetAttribute("path", sfile);
                // The original folder, with a trailing slash.
                xe.SetAttribute("abs", Path.GetDirectoryName(sorg) + "/");
                // One program element filed under skey, staged into sdir.
                nPrepare f = new nPrepare(new Dictionary<string, List<XmlElement>> { { skey, new List<XmlElement> { xe } } }, sdir, DataCenter.GetAbsDir());
                f.bPublish = bpublish;
                // ShowDialog returns once the form closes itself; its result is the function's
                // result.
                DialogResult dr = f.ShowDialog();
                f.Close();
                return dr;
            });
        }

        private static XmlElement Host(string category, int port, string path)
        {
            // Created in the hosts document but never appended to it.
            XmlElement xe = DataCenter.GetXmlHosts().OwnerDocument.CreateElement("host");
            xe.SetAttribute("category", category);
            xe.SetAttribute("ip", "127.0.0.1");
            xe.SetAttribute("port", port.ToString());
            xe.SetAttribute("user", "led");
            xe.SetAttribute("pass", "led");
            xe.SetAttribute("path", path);
            return xe;
        }

        private static string HostDir(int port)
        {
            string sdir = Path.Combine(Environment.GetEnvironmentVariable("ELVELIA_HOSTS"), "127.0.0.1_" + port);
            Directory.CreateDirectory(sdir);
            return sdir;
        }


        [Fact]
        public void SentProgramLandsOnAgentHostAndIsLoaded_SendingAgainSkipsItsFiles()
        {
            Assert.Equal(DialogResult.OK, Prepare(MakeProgram(), "media_0", DataCenter.GetRunDir(), false));
            string shost = HostDir(19811);
            XmlElement xehost = Host("SILVER", 19811, "");
            // "Use the saved settings" with the SD card chosen before.
            DataCenter.bSendSame = true;
            // The saved send settings string, used as is.
            DataCenter.sSendSame = "0;/mnt/sd/;0;0";
            Func<DialogResult> send = () => p.Ui(() =>
            {
                HostSend f = new HostSend(xehost, 1, "0", DataCenter.GetRunDir());
                DialogResult dr = f.ShowDialog();
                f.Close();
                return dr;
            });

            Assert.Equal(DialogResult.OK, send());
            string smedia = Path.Combine(shost, "mnt/sd/media");
            string[] files = Directory.GetFiles(smedia).Select(Path.GetFileName).ToArray();
            // Five media files: the two pictures and the text, the video, and one bitmap.
            Assert.Equal(5, files.Length);
            Assert.Equal(3, files.Count(s => s.EndsWith(".jpg") || s.EndsWith(".png") || s.EndsWith(".txt")));
            Assert.Single(files, s => s.EndsWith(".avi"));
            Assert.Single(files, s => s.EndsWith(".bmp"));
            string slist = File.ReadAllText(Path.Combine(shost, "mnt/sd/media.list"));
            // The media list names every file under media/.
            Assert.All(files, s => Assert.Contains("media/" + s, slist));
            Assert.Contains("media/", File.ReadAllText(Path.Combine(shost, "mnt/sd/media.xmml")));
            Assert.Contains("load /mnt/sd/media.xmml", File.ReadAllText(Path.Combine(shost, "agent.log")));

            // Every file is given an old fixed time, so any rewrite by the second send would
            // change it.
            DateTime old = new DateTime(2000, 1, 1);
            foreach (string s in Directory.GetFiles(smedia)) File.SetLastWriteTime(s, old);
            Assert.Equal(DialogResult.OK, send());
            // The second send succeeds and leaves every file's time unchanged.
            Assert.All(Directory.GetFiles(smedia), s => Assert.Equal(old, File.GetLastWriteTime(s)));
        }

        [Fact]
        public void PngPictureConvertedForTheHostTakesTheSizeItIsGiven()
        {
            MakeProgram();
            // Source, a destination in a new conv folder, width 32, height 16 and a null fifth
            // argument.
            object[] args = { Path.Combine(work, "red.png"), Path.Combine(work, "conv", "red.png"), 32, 16, null };
            Assert.Equal(true, typeof(DataCenter).Assembly.GetType("elvelia.FunctionClass.ImgClass").GetMethod("CopyImg").Invoke(null, args));
            using (Bitmap b = new Bitmap((string)args[1]))
                Assert.Equal(new Size(32, 16), b.Size);
        }

        [Fact]
        public void FtpSendUploadsPackageIntoHostFolder_HostWithoutFolderFails()
        {
            Assert.Equal(DialogResult.OK, Prepare(MakeProgram(), "media_0", DataCenter.GetRunDir(), false));
            // Binding to port 0 picks a free port, which is released for the FTP server to take.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            string sroot = Path.Combine(work, "ftp");
            Directory.CreateDirectory(sroot);
            // Serves the ftp folder with write access for one user.
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -w -d " + sroot + " -u led -P led")
                { UseShellExecute = false, RedirectStandardError = true });
            try
            {
                // Tries to connect up to 50 times, 100 ms apart, before going on.
                for (int i = 0; i < 50; i++)
                {
                    try { new TcpClient("127.0.0.1", port).Close(); break; } catch (SocketException) { Thread.Sleep(100); }
                }
                Func<XmlElement, DialogResult> send = xe => p.Ui(() =>
                {
                    FtpSend f = new FtpSend(xe, DataCenter.GetRunDir(), "media");
                    DialogResult dr = f.ShowDialog();
                    f.Close();
                    return dr;
                });

                Assert.Equal(DialogResult.OK, send(Host("FTPS", port, "led1")));
                // The five media files land in the host path's media folder, next to media.xmml
                // and media.list.
                Assert.Equal(5, Directory.GetFiles(Path.Combine(sroot, "led1/media")).Length);
                Assert.True(File.Exists(Path.Combine(sroot, "led1/media.xmml")));
                Assert.True(File.Exists(Path.Combine(sroot, "led1/media.list")));
                // A send that fails before its upload leaves the host's description files.
                string slist = Directory.GetFiles(DataCenter.GetRunDir(), "media*.list")[0];
                File.Move(slist, slist + ".off");
                Assert.NotEqual(DialogResult.OK, send(Host("FTPS", port, "led1")));
                File.Move(slist + ".off", slist);
                // media.xmml from the first send is still there after the failed send.
                Assert.True(File.Exists(Path.Combine(sroot, "led1/media.xmml")));

                // A host with an empty path fails.
                Assert.NotEqual(DialogResult.OK, send(Host("FTPS", port, "")));
            }
            finally
            {
                // Killed in finally, so the server never outlives the test.
                ftp.Kill();
            }
        }

        [Fact]
        public void DeletingPlanInTerminalScheduleListRemovesItFromHostPlaylist()
        {
            string shost = HostDir(19812);
            Directory.CreateDirectory(Path.Combine(shost, "mnt/sd"));
            string sxmml = Path.Combine(shost, "mnt/sd/media.xmml");
            // Two schedules, morning and evening, in the host's playlist.
            File.WriteAllText(sxmml, "<?xml version=\"1.0\"?><xmml publish=\"1.0\"><xmedia><program/></xmedia><xplay>"
                + "<schedule _name=\"morning\" startdate=\"20260101\" beginclock=\"08:00:00\" stopdate=\"20261231\" endclock=\"12:00:00\"/>"
                + "<schedule _name=\"evening\" startdate=\"20260101\" beginclock=\"18:00:00\" stopdate=\"20261231\" endclock=\"22:00:00\"/></xplay></xmml>");
            XmlElement xehost = Host("SILVER", 19812, "");
            DataCenter.bSendSame = true;
            DataCenter.sSendSame = "0;/mnt/sd/;0;0";
            HostTimeSend hts = null;
            // As the terminal list's Check button: the schedule list opens from the transfer's worker.
            p.Ui(() => DataCenter.uiMain.BeginInvoke(new Action(() =>
            {
                hts = new HostTimeSend(xehost, 1, "0", DataCenter.GetRunTemp());
                hts.ShowDialog();
                hts.Close();
            })));
            PlanTermi plan = null;
            // Polls up to 300 times, 100 ms apart, for the schedule list to open.
            for (int i = 0; i < 300 && plan == null; i++)
            {
                Thread.Sleep(100);
                plan = Application.OpenForms.OfType<PlanTermi>().FirstOrDefault();
            }
            Assert.NotNull(plan);
            // Runs on the form's own thread.
            plan.Invoke(new Action(() =>
            {
                ListView lv = Field<ListView>(plan, "lvPlan");
                Assert.Equal(2, lv.Items.Count);
                // Checks the first schedule (morning), removes it and confirms.
                lv.Items[0].Checked = true;
                Field<Button>(plan, "btnRemove").PerformClick();
                Field<Button>(plan, "btnSure").PerformClick();
            }));
            string slog = Path.Combine(shost, "agent.log");
            // Waits up to 300 polls for the agent log to record a load.
            for (int i = 0; i < 300 && !(File.Exists(slog) && File.ReadAllText(slog).Contains("load")); i++)
                Thread.Sleep(100);

            Assert.Contains("load /mnt/sd/media.xmml", File.ReadAllText(slog));
            string sleft = File.ReadAllText(sxmml);
            // Only the checked schedule is gone from the playlist.
            Assert.DoesNotContain("morning", sleft);
            Assert.Contains("evening", sleft);
        }

        [Fact]
        public void PublishAsArchiveWithPasswordPacksPackageIntoMediaZip()
        {
            // On Windows the program finds 7za.exe in its own folder; here that folder is put on PATH.
            string sexe = AppDomain.CurrentDomain.BaseDirectory;
            // The colon separator is the one PATH uses on Unix.
            Environment.SetEnvironmentVariable("PATH", sexe + ":" + Environment.GetEnvironmentVariable("PATH"));
            string sout = work + "/out/";
            string sres = sout + "pack/";
            Directory.CreateDirectory(sres);
            Assert.Equal(DialogResult.OK, Prepare(MakeProgram(), "media", sres, true));
            Func<DialogResult> pack = () => p.Ui(() =>
            {
                // Packs the staged folder with an empty file list and a password.
                Waiting f = new Waiting(sres, sres, new List<string>(), "secret");
                DialogResult dr = f.ShowDialog();
                f.Close();
                return dr;
            });
            string szip = sout + "media.zip";

            // An archiver that fails (a folder stands where media.zip goes) leaves the package whole.
            Directory.CreateDirectory(szip);
            // A failed pack gives Cancel and keeps media.xmml in the package.
            Assert.Equal(DialogResult.Cancel, pack());
            Assert.True(File.Exists(sres + "media.xmml"));
            Directory.Delete(szip);

            Assert.Equal(DialogResult.OK, pack());
            Assert.True(File.Exists(szip));
            // Lists the archive's entries in detail with the same password.
            Process un = Process.Start(new ProcessStartInfo("7za", "l -slt -psecret " + szip) { UseShellExecute = false, RedirectStandardOutput = true });
            string slist = un.StandardOutput.ReadToEnd();
            un.WaitForExit();
            Assert.Contains("Path = media.xmml", slist);
            Assert.Contains("Path = media.list", slist);
            // The archive holds the package's description files, encrypted.
            Assert.Contains("Encrypted = +", slist);
        }
    }
}
