// CommandLineBuilder: the quoted line it builds, its prefix and layout options, and what it ignores or removes.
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
            // A closing backslash and inner quotes are escaped, so each value reads back whole.
            builder.AddParameter("dir", @"C:\d\");
            builder.AddParameter("dir", "a \"b\"");
            builder.AddSwitch("v");

            // Every token is quoted and joined by spaces, and a repeated parameter name is written
            // once with all its values; parameters take / and switches take -, so url x then y
            // becomes "/url" "x" "y".
            Assert.Equal(@"""C:\a.exe"" ""run"" ""/url"" ""x"" ""y"" ""/dir"" ""C:\d\\"" ""a \""b\"""" ""-v""", builder.Build());
        }

        [Fact]
        public void OptionsSetPrefixesAndCombineOnlyASingleValue()
        {
            CommandLineBuilder builder = new CommandLineBuilder(@"C:\a.exe")
            {
                PreferUseSlashForParameter = false,
                PreferUseSingleLineForSwitch = false,
                ComineSingleValueParameterToName = true
            };
            builder.AddParameter("url", "x");
            builder.AddParameter("n", 1);
            builder.AddParameter("n", 2);
            builder.AddSwitch("v");

            // With both prefix options off, parameters take - and switches take --; the combine
            // option turns url's single value into -url:x, while n with two values stays split.
            Assert.Equal("\"C:\\a.exe\" \"-url:x\" \"-n\" \"1\" \"2\" \"--v\"", builder.Build());
        }

        [Fact]
        public void DuplicatesWithoutCaseAndEmptyNamesAreIgnored()
        {
            CommandLineBuilder builder = new CommandLineBuilder(@"C:\a.exe");
            builder.AddAction("run");
            builder.AddAction("RUN");
            builder.AddAction("");
            builder.AddParameter("url", "x");
            builder.AddParameter("url", "X");
            builder.AddParameter("", "y");
            builder.AddParameter("q", null);
            builder.AddSwitch("v");
            builder.AddSwitch("V");
            builder.AddSwitch(null);

            // Names compare without case and the first spelling wins, so RUN, V and the value X
            // after x are dropped; an empty action or name, a null value and a null switch add
            // nothing, so q never appears.
            Assert.Equal("\"C:\\a.exe\" \"run\" \"/url\" \"x\" \"-v\"", builder.Build());
        }

        [Fact]
        public void RemovalsIgnoreCaseAndSkipAParameterLeftWithoutValues()
        {
            // No ExePath: the line starts with the actions.
            CommandLineBuilder builder = new CommandLineBuilder();
            builder.AddAction("run");
            builder.AddAction("go");
            builder.AddParameter("url", "x");
            builder.AddParameter("url", "y");
            builder.AddParameter("tmp", "t");
            builder.AddParameter("out", "z");
            builder.AddSwitch("v");
            builder.AddSwitch("w");

            builder.RemoveAction("Run");
            builder.RemoveParameter("url", "X");
            builder.RemoveParameter("url", "y");
            builder.RemoveParameter("tmp");
            builder.RemoveSwitch("V");

            // Removals match without case: Run removes run, and X and y remove both url values,
            // after which url is left out entirely; RemoveParameter with only a name drops tmp
            // together with its value.
            Assert.Equal(" \"go\" \"/out\" \"z\" \"-w\"", builder.Build());
        }
    }
}
