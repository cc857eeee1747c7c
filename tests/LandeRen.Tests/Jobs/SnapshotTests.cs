using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Jobs
{
    // stubs/ServiceHost on a free port, writing its snapshots into the whitelist database of TestEnvironment,
    // and the app's ICyberLock client (CSM) pointed at it.
    public sealed class SnapshotServiceFixture : IDisposable
    {
        readonly Process _service;

        public SnapshotServiceFixture()
        {
            int port = TestEnvironment.FreePort();
            _service = TestEnvironment.StandIn("ServiceHost", $"--port {port} --whitelist \"{Path.GetFullPath(CurrentData._whitelistFileName)}\"");
            TestEnvironment.UseService(port);
        }

        public void Dispose()
        {
            CSM.Shutdown();
            try { _service.Kill(); } catch { }
        }
    }

    public class SnapshotTests : IClassFixture<SnapshotServiceFixture>
    {
        static SnapshotTests() => TestEnvironment.Use();

        [Fact]
        public void The_shields_snapshot_scan_puts_the_running_processes_in_the_whitelist()
        {
            string path = new[] { "/usr/bin/sleep", "/bin/sleep" }.First(File.Exists);
            using (var sleep = Process.Start(new ProcessStartInfo(path, "60") { UseShellExecute = false }))
            {
                try
                {
                    LocalSettings._Password = null;
                    LocalSettings._EnableSiriusGPT = false;   // without SiriusGPT the menu takes the service's snapshot itself
                    using (var main = new Main())
                        main.SnapshotScanToolStripMenuItem.PerformClick();

                    Assert.Contains(CurrentData._whitelistStorage.GetAllProcess(false), w =>
                        w.ProcessPath == path && w.ProcessHash.Length == 64 && w.Action == "SNAPSHOT");
                }
                finally { sleep.Kill(); }
            }
        }

        [Fact]
        public void Resetting_the_whitelist_is_refused_while_a_snapshot_scan_runs()
        {
            string path = @"c:\snap\" + Guid.NewGuid().ToString("N") + ".exe";
            CurrentData.AddItemToWhiteList(new ProcessItem(DateTime.Now, "user", "SNAPSHOT", 0, 1, "x.exe", path, "00", "", path,
                1, 0, "", "", 0, 0, -1, -1, -1, 0, 0, "x", 0, -1, 0, -1), false);
            var shown = new System.Collections.Generic.List<string>();
            var answer = new System.Windows.Forms.Timer { Interval = 100 };
            answer.Tick += (s, e) => { foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList()) { shown.Add(m.Text); m.DialogResult = DialogResult.OK; } };
            CurrentData.SnapshotScanRunning = true;
            try
            {
                using (var settings = new Settings(8))
                {
                    settings.Show();
                    answer.Start();
                    settings.btnResetWhiteList.PerformClick();
                    answer.Stop();
                }
            }
            finally { CurrentData.SnapshotScanRunning = false; }

            Assert.Equal(new[] { "rm187" }, shown);   // the warning's caption
            Assert.Contains(CurrentData._whitelistStorage.GetAllProcess(false), w => w.ProcessPath == path);
        }
    }
}
