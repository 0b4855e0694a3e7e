using Xunit;

namespace elvelia.Tests
{
    public class StartTests
    {
        [Fact]
        public void Placeholder() { Assert.True(true); }
    }
}
