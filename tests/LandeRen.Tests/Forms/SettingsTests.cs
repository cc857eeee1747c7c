using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Forms
{
    // The Settings window under Xvfb, on the storages CurrentData holds (TestEnvironment's temp folder).
    public class SettingsTests
    {
        static SettingsTests() => TestEnvironment.Use();

        [Fact]
        public void OpensOnThePageItIsGivenAndItsButtonsSwitchPages()
        {
            using (var settings = new Settings(11))
            {
                settings.Show();
                Assert.True(settings.pnQuarantine.Visible);
                Assert.False(settings.pnBasic.Visible);

                settings.btnUserLog.PerformClick();
                Assert.True(settings.pnUserLog.Visible);
                Assert.False(settings.pnQuarantine.Visible);
            }
        }

        [Fact]
        public void WhitelistPageListsWhatTheWhitelistHolds()
        {
            var path = @"c:\tools\t47-" + Guid.NewGuid().ToString("N") + ".exe";
            var item = new ProcessItem(DateTime.Now, "user", "Allow", 1, 10, Path.GetFileName(path), path, "ABCDEF", "pub",
                path + " /x", 1234, 1, "explorer.exe", @"c:\windows\explorer.exe", 1, 0, 0, 0, 0, 0, 0, "", 0, 0, 0, 0);
            Assert.True(CurrentData._whitelistStorage.AddProcess(item));

            using (var settings = new Settings(8))
            {
                settings.Show();
                var listed = settings.dgvWhitelist.Rows.Cast<DataGridViewRow>()
                    .Select(r => Convert.ToString(r.Cells["ColumnWhitelistProcessPath"].Value)).ToList();
                Assert.Contains(path, listed);
            }
        }
    }
}
