using CyberLock;
using Xunit;

namespace LandeRen.Tests.Core
{
    public class MatchingTests
    {
        [Theory]
        [InlineData(@"c:\tools\*.exe", @"c:\tools\app.exe", true)]
        [InlineData(@"c:\tools\*.exe", @"c:\tools\app.dll", false)]
        [InlineData(@"c:\tools\a?p.exe", @"c:\tools\*", true)]
        [InlineData(@"c:\tools\app", @"c:\tools\app*?", true)]
        public void WildcardsIntersect(string a, string b, bool expected)
        {
            Assert.Equal(expected, WildcardUtils.WildcardsIntersect(a, b));
        }

        [Fact]
        public void CommandLineDuplicateIsFoundAndOtherIsNot()
        {
            var engine = new CommandLineDeduper.Engine();
            engine.BuildIndex(new[] { @"""C:\Windows\System32\cmd.exe"" /c copy c:\data\report.txt \\10.0.0.5\share" });

            Assert.True(engine.IsDuplicate(@"""C:\Windows\System32\cmd.exe"" /c copy c:\data\report.txt \\10.0.0.9\share", out _));
            Assert.False(engine.IsDuplicate(@"C:\Windows\System32\notepad.exe c:\data\other-file-name.txt", out _));
        }

        // Paths and command lines as the driver reports them, as the decision code reads them.
        [Fact]
        public void SharePathsKeepTheirLeadingSlashesAndCommandLinesSplitOffTheirArguments()
        {
            Assert.Equal(@"\\server\share\app.exe", (string)(WinPath)@"\Device\Mup\server\share\app.exe");
            Assert.Equal(@"\\server\share\app.exe", (string)(WinPath)@"\\server\share\\app.exe");
            Assert.Equal("/c dir", ((WinCmd)@"""c:\windows\system32\cmd.exe"" /c dir").Arguments);
        }

        [Fact]
        public void EqualAttackChainsAreOneInAHashSet()
        {
            Assert.Single(new System.Collections.Generic.HashSet<AttackChain> { new AttackChain(@"c:\p.exe", @"c:\a.exe"), new AttackChain(@"c:\p.exe", @"c:\a.exe") });
        }
    }
}
