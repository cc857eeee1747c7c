using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Jobs
{
    // stubs/LLMServer on app.config's LLMUrl port (5095), started for the Sirius analysis, and stubs/ServiceHost on a
    // free port, the app's ICyberLock client (CSM) pointed at it.
    public sealed class LLMServerFixture : IDisposable
    {
        readonly Process _server, _service;

        // What the stand-ins print, line by line.
        public readonly System.Collections.Concurrent.ConcurrentQueue<string> Lines = new System.Collections.Concurrent.ConcurrentQueue<string>();

        public LLMServerFixture()
        {
            _server = TestEnvironment.StandIn("LLMServer", "5095", Lines.Enqueue);
            _port = TestEnvironment.FreePort();
            _service = TestEnvironment.StandIn("ServiceHost", "--port " + _port, Lines.Enqueue);
            UseService();
        }

        readonly int _port;

        public void UseService() => TestEnvironment.UseService(_port);

        public void Dispose()
        {
            try { _server.Kill(); } catch { }
            try { _service.Kill(); } catch { }
        }
    }

    // One LLM stand-in on its fixed port for every class that needs it.
    [CollectionDefinition("LLM stand-in")]
    public class LLMStandIn : ICollectionFixture<LLMServerFixture> { }

    [Collection("LLM stand-in")]
    public class JobsTests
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
            Assert.Equal(-95, bad.FinalScore);
            Assert.Equal("Encoded PowerShell", bad.MalwareName);

            var good = AnalysisService.AnalyzeAsync(0, InstructionType.commandLine, file, "00", "notepad.exe readme.txt", null, 4, @"c:\windows\explorer.exe").Result;
            Assert.Equal("Clean", good.Verdict);
            Assert.Equal(90, good.FinalScore);
        }

        static void Click(Form f, string handler) =>
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });

        static bool WaitFor(Func<bool> done, int ms = 20000)
        {
            for (int i = 0; i < ms / 50 && !done(); i++) { Application.DoEvents(); Thread.Sleep(50); }
            return done();
        }

        [Fact]
        public void Quarantine_from_the_prompt_moves_the_file_and_Settings_restores_it()
        {
            string path = @"c:\lr-jobs\" + Guid.NewGuid().ToString("N") + ".exe";
            File.WriteAllText(path, "MZ");
            var vc = new ProcessContainer
            {
                newProcess = new ProcessItem(DateTime.Now, "user", "", 0, 4243, Path.GetFileName(path.Replace('\\', '/')), path, Crypto.GetSHA256(path), "", path,
                    2, 777, "parent.exe", @"c:\lr-jobs\parent.exe", 0, 0, -1, -1.0, -1, 0, 0, null, -1, -1, -1, -1)
            };
            using (var f = new SimpleMiniPrompt(vc)) { f.Show(); Click(f, "lbQuarantine_Click"); }
            Assert.True(WaitFor(() => !File.Exists(path)));
            Assert.True(File.Exists(CurrentData.QuarantinePath + vc.newProcess.ProcessName + ".quarantine"));

            var boxes = new System.Collections.Generic.HashSet<Form>();
            var answer = new System.Windows.Forms.Timer { Interval = 200 };   // Yes to "restore?", OK to "restored"
            answer.Tick += (s, e) => { foreach (var box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList()) { boxes.Add(box); box.DialogResult = DialogResult.Yes; } };
            using (var settings = new Settings(11))
            {
                settings.Show();
                var row = settings.dgvQuarantine.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells["Summary"].Value) == path);
                var cell = settings.dgvQuarantine.GetCellDisplayRectangle(0, row.Index, false);
                typeof(Settings).GetField("_HitTestInfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, settings.dgvQuarantine.HitTest(cell.X + 2, cell.Y + 2));
                answer.Start();
                Click(settings, "RestoreToolStripMenuItem_Click");
                answer.Stop();
            }
            Assert.True(WaitFor(() => File.Exists(path)));
            Assert.Equal(2, boxes.Count);
            Assert.DoesNotContain(CurrentData.GetQuarantineLogTable().Rows.Cast<System.Data.DataRow>(), r => Convert.ToString(r["ProcessPath"]) == path);
        }
    }
}
