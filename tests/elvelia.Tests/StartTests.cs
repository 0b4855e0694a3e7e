using System.Linq;
using System.Xml;
using Xunit;

namespace elvelia.Tests
{
    [Collection("program")]
    public class StartTests
    {
        private readonly ProgramFixture p;
        public StartTests(ProgramFixture p) { this.p = p; }

        [Fact]
        public void StartShowsEditorWithFirstScreenAndProgram()
        {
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
    }
}
