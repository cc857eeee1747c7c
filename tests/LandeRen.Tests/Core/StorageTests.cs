using System;
using System.IO;
using System.Linq;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Core
{
    // The SQLite storages on a temp database (System.Data.SQLite 2.0.4 + e_sqlite3).
    public class StorageTests : IDisposable
    {
        static StorageTests() => TestEnvironment.Use();   // its own databases, but WhitelistStorage's queries touch CurrentData
        readonly string _dir = Path.Combine(Path.GetTempPath(), "lr-core-" + Guid.NewGuid().ToString("N"));
        public StorageTests() { Directory.CreateDirectory(_dir); }
        public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

        static ProcessItem Item(string path, string hash) => new ProcessItem(DateTime.Now, "user", "Allow", 1, 10, Path.GetFileName(path), path, hash, "pub",
            path + " /x", 1234, 1, "explorer.exe", @"c:\windows\explorer.exe", 1, 0, 0, 0, 0, 0, 0, "", 0, 0, 0, 0);

        static RulesItem Rule(string ruleset, string rulePath) => new RulesItem(0, DateTime.Now, "user", "Allow", 0, "a.exe", @"c:\a\a.exe", "hash", "pub", "", 1,
            0, "p.exe", @"c:\p.exe", 0, 0, -1, -1, ruleset, 0, 1, "Path", rulePath, 2, 0, 0, 0, "", "", 0, 0, 0, 0, 0, 0, 0, 0, 0);

        [Fact]
        public void RuleIsStoredAndFoundAgain()
        {
            var path = Path.Combine(_dir, "rules.db");
            Assert.True(Storage.InitializeRulesFileSchema(path));
            var rules = new RulesStorage(path);
            var rule = Rule("Default", @"c:\tools\*.exe");

            Assert.False(rules.DoesRuleExists(rule));
            Assert.True(rules.AddRule(rule));
            Assert.True(rules.DoesRuleExists(rule));
            Assert.Equal(@"c:\tools\*.exe", rules.GetRules().Single().RulePath);
        }

        [Fact]
        public void RulesOfAMissingDatabaseFileAreNone()
        {
            var rules = new RulesStorage(Path.Combine(_dir, "missing.db"));
            Assert.Empty(rules.GetRules() ?? new System.Collections.Generic.List<RulesItem>());
        }

        [Fact]
        public void WhitelistedItemIsFoundByHashAndPath()
        {
            var path = Path.Combine(_dir, "whitelist.db");
            Assert.True(Storage.InitializeWhitelistFileSchema(path));
            var whitelist = new WhitelistStorage(path);
            var item = Item(@"C:\Tools\App.exe", "ABCDEF");

            Assert.True(whitelist.AddProcess(item));
            Assert.True(whitelist.AddProcess(item));   // already stored: no second row
            Assert.Equal(@"c:\tools\app.exe", whitelist.GetProcessesByHash("abcdef").Single().ProcessPath);
            Assert.Empty(whitelist.GetProcessesByHash("other"));
        }

        [Fact]
        public void UserLogIsWrittenAndReadBack()
        {
            var path = Path.Combine(_dir, "userlog.db");
            Assert.True(Storage.InitializeUserLogFileSchema(path));
            var log = new UserLogStorage(path);

            Assert.True(log.AddUserLog(Item(@"c:\tools\app.exe", "abc")));
            Assert.True(log.AddUserLog(Item(@"c:\tools\app.exe", "abc")));   // the same event within 5 minutes is kept once
            var read = log.GetAllProcess().Single();
            Assert.Equal(@"c:\tools\app.exe", read.ProcessPath);
            Assert.Equal("Allow", read.Action);
        }

        [Fact]
        public void CommandLineIsReplacedAndTheReplaceReportsIt()
        {
            var path = Path.Combine(_dir, "commandline.db");
            Assert.True(Storage.InitializeCommandLineFileSchema(path));
            var commandLines = new CommandLineStorage(path);
            var old = new CommandLineItem(@"c:\tools\app.exe /a", "1", @"c:\tools\app.exe", @"c:\windows\explorer.exe", 0, "", "", "");

            Assert.True(commandLines.UpdateCommandLine(old));
            Assert.True(commandLines.ReplaceCommandLine(old, new CommandLineItem(@"c:\tools\app.exe /b", "2", @"c:\tools\app.exe", @"c:\windows\explorer.exe", 0, "", "", "")));
            Assert.Equal(@"c:\tools\app.exe /b", commandLines.GetAllCommandLines().Single().CommandLine);

            // the start's cleanup keeps the same text stored for another program
            Assert.True(commandLines.UpdateCommandLine(new CommandLineItem(@"c:\tools\app.exe /b", "2", @"c:\tools\other.exe", @"c:\windows\explorer.exe", 0, "", "", "")));
            commandLines.CleanupCommandLines();
            Assert.Equal(2, commandLines.GetAllCommandLines().Count);
        }
    }
}
