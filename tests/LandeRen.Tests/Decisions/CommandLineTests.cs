using System.Linq;
using CyberLock;
using CyberLock.DriverCommService;
using LandeRen.Tests.Forms;
using Xunit;
using static LandeRen.Tests.Decisions.DecisionTests;

namespace LandeRen.Tests.Decisions
{
    // A command-line process (FileType 2) through SrvRequestDispatcher.HandleProcess, with the service stand-in behind
    // the app's ICyberLock client (the decision path asks it for the identity and file sizes).
    public class CommandLineTests : IClassFixture<ServiceHostFixture>
    {
        public CommandLineTests()
        {
            TestEnvironment.Use();
            LocalSettings._OfflineMode = true;
            LocalSettings._EnableRules = true;
            LocalSettings._EnableCustomFolders = false;
            CurrentData.ResetRulesItems(new RulesItem[0]);
        }

        [Fact]
        public void CommandLineIsPromptedAndStoredThenAllowedWithoutPrompt()
        {
            string path = NewFile("cmd.exe"), commandLine = path + " /c echo hello";
            ProcessCreationCtx Event() { var ctx = Ctx(path); ctx.Info.FileType = 2; ctx.Info.CommandLine = commandLine; return ctx; }
            using (var main = new Main())
            {
                var _ = main.Handle;
                AnswerPromptWith("lbAllow_Click");
                Assert.True(Answer(Dispatcher(main), Event()));
            }
            Assert.Contains(CurrentData._commandlineStorage.GetAllCommandLines(), c => c.CommandLine == commandLine && c.ProcessPath == path);
            Assert.True(Answer(Dispatcher(), Event()));   // no Main: a prompt could not open
        }

        // A known command-line text is allowed only for the image that it belongs to.
        [Fact]
        public void KnownCommandLineTextsAreAllowedOnlyForTheirOwnImage()
        {
            string path = NewFile("cmd.exe"), other = @"c:\lr-decisions\parent.exe";
            ProcessCreationCtx Event(string commandLine, string parent) { var ctx = Ctx(path); ctx.Info.FileType = 2; ctx.Info.CommandLine = commandLine; ctx.Info.ParentProcessPath = parent; return ctx; }
            var dispatcher = Dispatcher();   // one client: the test service takes ten sessions at most
            Assert.False(Answer(dispatcher, Event(@"\??\c:\windows\system32\conhost.exe 0xffffffff -forcev1", other)));
            Assert.False(Answer(dispatcher, Event(path + " --type=utility --lang=en", other)));
            Assert.True(Answer(dispatcher, Event(path + " --type=utility --lang=en", path)));   // a browser's own helper
        }
    }
}
