using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Jobs
{
    // stubs/LLMServer on app.config's LLMUrl port (5095), started for the Sirius analysis.
    public sealed class LLMServerFixture : IDisposable
    {
        readonly Process _server;

        static string ServerExe([CallerFilePath] string here = "")
            => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here), "..", "..", "..", "stubs", "LLMServer", "bin", "Debug", "net48", "LLMServer.exe"));

        public LLMServerFixture()
        {
            _server = Process.Start(new ProcessStartInfo("mono", "\"" + ServerExe() + "\" 5095") { UseShellExecute = false, RedirectStandardOutput = true });
            var listening = new ManualResetEventSlim();
            _server.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("listening")) listening.Set(); };
            _server.BeginOutputReadLine();
            Assert.True(listening.Wait(30000), "the LLM stand-in did not start");
        }

        public void Dispose()
        {
            try { _server.Kill(); } catch { }
        }
    }

    public class JobsTests : IClassFixture<LLMServerFixture>
    {
        static JobsTests() => TestEnvironment.Use();

        [Fact]
        public void Sirius_analysis_of_a_command_line_takes_the_verdict_the_LLM_answers()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "echo");
            CurrentData.InternetIsActive = true;

            var bad = AnalysisService.AnalyzeAsync(0, InstructionType.commandLine, file, "00", "powershell -EncodedCommand SQBFAFgA", null, 4, @"c:\windows\explorer.exe").Result;
            Assert.Equal("Malware", bad.Verdict);
            Assert.Equal(95, bad.FinalScore);
            Assert.Equal("Encoded PowerShell", bad.MalwareName);

            var good = AnalysisService.AnalyzeAsync(0, InstructionType.commandLine, file, "00", "notepad.exe readme.txt", null, 4, @"c:\windows\explorer.exe").Result;
            Assert.Equal("Clean", good.Verdict);
            Assert.Equal(-90, good.FinalScore);
        }
    }
}
