using FSLib.Windows.Sys;
using Xunit;

namespace FSLib.Windows.Tests
{
    public class CommandLineBuilderTests
    {
        [Fact]
        public void BuildQuotesPathActionsParametersAndSwitches()
        {
            CommandLineBuilder builder = new CommandLineBuilder(@"C:\a.exe");
            builder.AddAction("run");
            builder.AddParameter("url", "x");
            builder.AddParameter("url", "y");
            builder.AddSwitch("v");

            Assert.Equal("\"C:\\a.exe\" \"run\" \"/url\" \"x\" \"y\" \"-v\"", builder.Build());
        }
    }
}
