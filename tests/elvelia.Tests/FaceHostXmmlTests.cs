/*
 * Tests two DataCenter helpers on the shared program fixture. The first builds the file-choice
 * filter for picture matter and hands it to an OpenFileDialog. The second splits a temporary
 * media.xmml into its xmedia and xplay elements and a list of names to keep.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace elvelia.Tests
{
    /// <summary>
    /// DataCenter's file-choice filter from face.xml and the split of a host's media.xmml.
    /// </summary>
    [Collection("program")]
    public class FaceHostXmmlTests
    {
        private readonly ProgramFixture p;
        public FaceHostXmmlTests(ProgramFixture p) { this.p = p; }

        [Fact]
        public void FaceFilterOfPictureMatterIsAnOpenFileDialogFilter()
        {
            string sfilter = DataCenter.GetFaceFilter("picture");
            Assert.Contains("*.jpg", sfilter);
            Assert.DoesNotContain("*.mp3", sfilter);
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = sfilter;
                // Setting Filter throws on a string that is not valid description|pattern pairs,
                // so reaching this check shows the filter is usable as built.
                Assert.Equal(sfilter, ofd.Filter);
            }
        }

        [Fact]
        public void HostMediaXmmlSplitsIntoItsMediaAndPlayParts()
        {
            // A fresh GUID name in the temp folder keeps runs apart, and the finally block deletes
            // the file.
            string sfile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xmml");
            File.WriteAllText(sfile,
                "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
                "<xmml publish=\"1.0\">" +
                "<xmedia><program><scene><window><matter><source>media/a.jpg</source></matter></window></scene></program></xmedia>" +
                "<xplay><program access=\"dynamic/d1.xmml\"><font file=\"fonts/b.ttf\"/></program></xplay>" +
                "</xmml>");
            try
            {
                XmlElement xmedia, xplay;
                List<string> lstkeep;
                // All three results come back through out parameters from the one file read.
                DataCenter.CompHostXmml(sfile, out xmedia, out xplay, out lstkeep);
                Assert.Equal("xmedia", xmedia.Name);
                Assert.Equal("program", xmedia.FirstChild.Name);
                Assert.Equal("xplay", xplay.Name);
                Assert.Equal("dynamic/d1.xmml", ((XmlElement)xplay.FirstChild).GetAttribute("access"));
                // The keep list is expected to hold the matter's source as written, its bare file
                // name, and the font's bare name without its fonts/ folder.
                Assert.Contains("media/a.jpg", lstkeep);
                Assert.Contains("a.jpg", lstkeep);
                Assert.Contains("b.ttf", lstkeep);
            }
            finally
            {
                File.Delete(sfile);
            }
        }
    }
}
