/*
 * Lets the user whitelist process entries chosen in the user log grid, and adds a reflection
 * helper that turns on double buffering for a DataGridView. The click handler reads the path,
 * command line and parent path from the row under the last hit test and asks for confirmation. It
 * then collects every stored log entry that matches all three values, adds a whitelist item for
 * each on a worker thread, and flags local and cloud whitelist sync. _HitTestInfo must hold a
 * valid row index before this menu item runs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CyberLock
{
    internal partial class Settings : Form
    {
        private async void deleteSelectedWhitelistEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Convert.ToString turns a null cell value into an empty string, so the Equals calls
            // below are never made on null.
            var processPath =
                Convert.ToString(dgvUserLog.Rows[_HitTestInfo.RowIndex]
                    .Cells["ColumnUserLogProcessPath"].Value);
            var commandLine =
                Convert.ToString(dgvUserLog.Rows[_HitTestInfo.RowIndex]
                    .Cells["ColumnUserLogCmdLine"].Value);
            var parentProcessPath =
                Convert.ToString(dgvUserLog.Rows[_HitTestInfo.RowIndex]
                    .Cells["ColumnUserLogParentProcess"].Value);

            if (MessageBox.Show(
                CurrentData.RM.GetString("Settings_024_003") + Environment.NewLine + Environment.NewLine +
                processPath,
                CurrentData.RM.GetString("Settings_024_003"), MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // An entry matches only if all three values are equal, so an entry with the same
                // path but a different command line or parent is skipped. The list is built on the
                // UI thread before Task.Run.
                var matchingItems = CurrentData._userLogStorage.GetAllProcess(false).Where(item =>
                    processPath.Equals(item.ProcessPath) &&
                    commandLine.Equals(item.CommandLine.ToString()) &&
                    parentProcessPath.Equals(item.ParentProcessPath))
                    .ToList();

                // The additions run off the UI thread while the handler awaits them, so the form
                // stays responsive.
                await Task.Run(() =>
                {
                    foreach (var matchingItem in matchingItems)
                    {
                        // Each whitelist item copies the log entry's fields, except that it gets a
                        // fixed label from GetString and 0 in two numeric slots.
                        CurrentData.AddItemToWhiteList(new ProcessItem(matchingItem.TimeStamp, matchingItem.User,
                                CurrentData.RM.GetString("Settings_039_024"),
                                matchingItem.FileType, 0, matchingItem.ProcessName, matchingItem.ProcessPath,
                                matchingItem.ProcessHash, matchingItem.ProcessPublisher,
                                matchingItem.CommandLine.ToString(), matchingItem.FileSize, 0,
                                matchingItem.ParentProcessName, parentProcessPath, matchingItem.UserManuallyAllowed,
                                matchingItem.UserFalsePositive, matchingItem.ScanResult,
                                matchingItem.ElneNorComposite, matchingItem.WhitelistCloudResult,
                                matchingItem.SiriusLLMResult, matchingItem.FirewallStatus,
                                matchingItem.ApplicationName, matchingItem.WebApp,
                                matchingItem.UserWebApp, matchingItem.VulnerableApp,
                                matchingItem.UserVulnerableApp), true);
                        // Both sync flags are set inside the loop, so if nothing matches, neither
                        // is set.
                        _WhitelistSyncNeeded = true;
                        CurrentData.MarkWhitelistCloudSyncPending();
                    }
                });
            }
        }

    }

    internal static class ExtensionMethods
    {
        internal static void DoubleBuffered(this DataGridView dgv, bool setting)
        {
            var dgvType = dgv.GetType();
            // DoubleBuffered is a protected property of Control, so it can only be reached through
            // reflection with NonPublic instance binding.
            var pi = dgvType.GetProperty("DoubleBuffered",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
    }
}
