/*
 * Backs the vulnerable-apps grid on the settings form and the mode selector. loadVulnerableApps
 * rebuilds the grid from the whitelist storage, filtering by exclusion lists, visibility flags and
 * the search box, and fills eleven columns whose indexes the click handler and ModifyDataGridWidth
 * rely on. Clicking a cell toggles the row's shown flag, toggles its two firewall check boxes
 * (combining them into one status value that is applied and stored), opens the file location, or
 * fills and shows the file insight panel. The mode combo box maps its selected index to a VSMode
 * and hands it to the main form on that form's thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CyberLock
{
    internal partial class Settings : Form
    {
        private void DataGridVulnerableApps_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A row index of -1 is the column header row, which holds no application data.
            if (e.RowIndex == -1) { return; }
            // Values are read by column index, matching the order used in Rows.Add in
            // loadVulnerableApps: 5 process name, 6 path, 7 hash, 9 file size in bytes; reordering
            // grid columns would break these reads.
            var applicationName = Convert.ToString(dgvVulnerableApps[5, e.RowIndex].Value);
            var applicationPath = Convert.ToString(dgvVulnerableApps[6, e.RowIndex].Value);
            var applicationHash = Convert.ToString(dgvVulnerableApps[7, e.RowIndex].Value);
            var applicationSize = Convert.ToInt64(dgvVulnerableApps[9, e.RowIndex].Value);

            switch (e.ColumnIndex)
            {
                case 6:
                    // Only when the open call returns a positive value is the path label suffixed,
                    // and only if it does not already carry the file-not-found text, so repeated
                    // clicks do not keep appending suffixes.
                    if (Utilities.OpenPathInWindowsExplorer(applicationPath, true) > 0)
                    {
                        if (!lbFileInsightFilePathLink.Text.Contains(CurrentData.RM.GetString("InsightPathFileNotFoundLabel")))
                        {
                            lbFileInsightFilePathLink.Text = lbFileInsightFilePathLink.Text + " - " + CurrentData.RM.GetString("InsightOpenInWindowsExplorerLabel");
                        }
                    }
                    return;
                case 0:
                    {
                        int resultIn;
                        // Column 0 holds a bool, so the cast expects the grid to have been filled
                        // with a bool there; the stored value is flipped and its new state becomes
                        // resultIn (1 shown, 0 hidden).
                        if ((bool)dgvVulnerableApps[0, e.RowIndex].Value)
                        {
                            dgvVulnerableApps[0, e.RowIndex].Value = false;
                            resultIn = 0;
                        }
                        else
                        {
                            dgvVulnerableApps[0, e.RowIndex].Value = true;
                            resultIn = 1;
                        }
                        // Marks the whitelist for reloading, since the change below alters stored
                        // data it depends on.
                        _ReloadWhitelist = true;
                        // Only the path, the current user and the toggled resultIn as the last
                        // constructor argument carry row data; the other arguments are fixed
                        // values.
                        CurrentData._whitelistStorage.UpdateUserVulnerableApp(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, null, applicationPath, null, null, null, 0, 0, null, null, 0, 1, -1, -1, -1, 0, 0, null, -1, -1, -1, resultIn));
                        break;
                    }
                case 3:
                case 4:
                    {
                        // The two check boxes are packed into one value: column 3 adds 1 and
                        // column 4 adds 2, giving 0 for neither, 1 for column 3 only, 2 for column
                        // 4 only and 3 for both, the same encoding loadVulnerableApps decodes.
                        int firewallStatus;
                        if (e.ColumnIndex == 3)
                        {
                            if ((bool)dgvVulnerableApps[3, e.RowIndex].Value)
                            {
                                dgvVulnerableApps[3, e.RowIndex].Value = false;
                                // Unticking column 3 leaves only column 4's contribution: for
                                // example if column 4 is ticked the status goes from 3 to 2.
                                firewallStatus = (!(bool)dgvVulnerableApps[4, e.RowIndex].Value) ? 0 : 2;
                            }
                            else
                            {
                                dgvVulnerableApps[3, e.RowIndex].Value = true;
                                firewallStatus = (!(bool)dgvVulnerableApps[4, e.RowIndex].Value) ? 1 : 3;
                            }
                        }
                        else
                        {
                            if ((bool)dgvVulnerableApps[4, e.RowIndex].Value)
                            {
                                dgvVulnerableApps[4, e.RowIndex].Value = false;
                                // Unticking column 4 leaves only column 3's contribution: if
                                // column 3 is ticked the status goes from 3 to 1, otherwise to 0.
                                firewallStatus = (!(bool)dgvVulnerableApps[3, e.RowIndex].Value) ? 0 : 1;
                            }
                            else
                            {
                                dgvVulnerableApps[4, e.RowIndex].Value = true;
                                firewallStatus = (!(bool)dgvVulnerableApps[3, e.RowIndex].Value) ? 2 : 3;
                            }
                        }
                        // The combined status is first applied through CheckAddFirewallRule and
                        // then persisted, so both receive the same value for the row's path.
                        CSM.Get().CheckAddFirewallRule("AllowedLabel", applicationPath, firewallStatus);
                        CurrentData._whitelistStorage.UpdateSiriusGPTFirewallStatus(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, applicationName, applicationPath, applicationHash, null, null, applicationSize, 0, null, null, 0, 1, -1, -1, -1, 0, firewallStatus, null, -1, -1, -1, -1));
                        return;
                    }
                case 2:
                    {
                        // Column 8 holds the publisher record as pipe-separated fields: field 1 is
                        // the publisher name and field 3 a boolean false-positive flag; for
                        // example "a|Signer|True|False" gives publisher "Signer" and falsepositive
                        // false.
                        var publisherInfo = Convert.ToString(dgvVulnerableApps[8, e.RowIndex].Value);
                        // When the record is empty or has only one field, the publisher stays the
                        // untrusted-signer text.
                        string publisher = CurrentData.RM.GetString("InsightUntrustedSignerLabel");
                        bool falsepositive = false;
                        if (!string.IsNullOrEmpty(publisherInfo))
                        {
                            var parts = publisherInfo.Split('|');
                            if (parts.Length > 1)
                            {
                                publisher = parts[1];
                            }
                            if (parts.Length > 2)
                            {
                                Convert.ToBoolean(parts[2]);
                            }
                            if (parts.Length > 3)
                            {
                                // Convert.ToBoolean accepts "True" or "False" in any case; other
                                // text throws a FormatException.
                                falsepositive = Convert.ToBoolean(parts[3]);
                            }
                        }
                        // All three result labels start red and are switched to blue below only
                        // when their condition holds.
                        lbFileInsightDigitalSignatureVerifiedResult.ForeColor = Colors.RedTextColor;
                        lbFileInsightFilePublisherResult.ForeColor = Colors.RedTextColor;
                        lbFileInsightSiriusGPTResult.ForeColor = Colors.RedTextColor;
                        lbFileInsightFileName.Text = CurrentData.RM.GetString("AnalysisReasonLabel") + " --> " + applicationName;
                        lbFileInsightFilePathLink.Text = applicationPath;
                        lbFileInsightFileHashLink.Text = applicationHash;
                        // Dividing by 1048576 (1024 × 1024) turns bytes into megabytes; for
                        // example 5242880 bytes shows as "5.00 MB", and the format string groups
                        // larger values with spaces.
                        lbFileInsightFileSize.Text = CurrentData.RM.GetString("InsightFileSizeLabel") + ": " + Math.Round(applicationSize / 1048576.0, 2).ToString("### ### ##0.00") + " MB";
                        lbFileInsightFilePublisherResult.Text = publisher;
                        // Only the trusted-signer text counts as verified; any other publisher
                        // shows the false-positive flag as "True" or "False".
                        if (publisher.Equals(CurrentData.RM.GetString("InsightTrustedSignerLabel")))
                        {
                            lbFileInsightDigitalSignatureVerifiedResult.Text = CurrentData.RM.GetString("InsightYesLabel");
                        }
                        else
                        {
                            lbFileInsightDigitalSignatureVerifiedResult.Text = Convert.ToString(falsepositive);
                        }
                        // Column 10 holds the risk text computed in loadVulnerableApps.
                        lbFileInsightSiriusGPTResult.Text = Convert.ToString(dgvVulnerableApps[10, e.RowIndex].Value);
                        if (!lbFileInsightFilePublisherResult.Text.Equals(CurrentData.RM.GetString("InsightTrustedSignerLabel")))
                        {
                            lbFileInsightFilePublisherResult.ForeColor = Colors.BlueColor;
                        }
                        if (falsepositive)
                        {
                            lbFileInsightDigitalSignatureVerifiedResult.ForeColor = Colors.BlueColor;
                        }
                        if (lbFileInsightSiriusGPTResult.Text.Equals("InsightRiskyFileLabel"))
                        {
                            lbFileInsightSiriusGPTResult.ForeColor = Colors.BlueColor;
                        }
                        // The blacklist button appears, centred in the panel, for every row whose
                        // risk text is not the trusted-signer text, which includes risky,
                        // not-risky and unknown rows.
                        if (!Convert.ToString(dgvVulnerableApps[10, e.RowIndex].Value).Equals(CurrentData.RM.GetString("InsightTrustedSignerLabel")))
                        {
                            btnFileInsightWhitelistBlacklist.Visible = true;
                            btnFileInsightWhitelistBlacklist.Text = CurrentData.RM.GetString("InsightBlacklistFileButton");
                            btnFileInsightWhitelistBlacklist.Left = (pnFileInsight.Width - btnFileInsightWhitelistBlacklist.Width) / 2;
                        }
                        else
                        {
                            btnFileInsightWhitelistBlacklist.Visible = false;
                        }
                        btnFileInsightDeleteItem.Visible = false;
                        // Each value label is placed 4 pixels before the right edge of its caption
                        // label, so captions of different widths in other languages still line up
                        // with their values.
                        lbFileInsightFilePathLink.Left = lbFileInsightFilePath.Left + lbFileInsightFilePath.Width - 4;
                        lbFileInsightFileHashLink.Left = lbFileInsightFileHash.Left + lbFileInsightFileHash.Width - 4;
                        lbFileInsightFilePublisherResult.Left = lbFileInsightFilePublisher.Left + lbFileInsightFilePublisher.Width - 4;
                        lbFileInsightDigitalSignatureVerifiedResult.Left = lbFileInsightDigitalSignatureVerified.Left + lbFileInsightDigitalSignatureVerified.Width - 4;
                        pbIcon.BackgroundImage = Utilities.GetAppIcon(applicationPath, 32);
                        // The copied-to-clipboard notice is hidden so it does not carry over from
                        // an earlier file.
                        lbFileInsightFileHashCopiedToClipboard.Visible = false;
                        // The panel is shown, raised above the grid and focused so it appears on
                        // top of the list.
                        pnFileInsight.Visible = true;
                        pnFileInsight.BringToFront();
                        pnFileInsight.Focus();
                        break;
                    }
            }

        }

        private void DataGridVulnerableApps_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1) { return; }
            // Hovering a cell removes the underline; CellMouseLeave puts it back, so the underline
            // marks cells that are not under the pointer.
            dgvVulnerableApps.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Font = new Font(dgvVulnerableApps.DefaultCellStyle.Font, FontStyle.Regular);
        }

        private void DataGridVulnerableApps_CellMouseLeave(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1) { return; }
            dgvVulnerableApps.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Font = new Font(dgvVulnerableApps.DefaultCellStyle.Font, FontStyle.Underline);
        }

        private void pnVulnerableApps_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Clicking the panel background moves focus to the grid; any failure is only
                // logged.
                dgvVulnerableApps.Select();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("MouseDown => Settings - pnVulnerableApps : " + ex.Message + "\nStackTrace : " + ex.StackTrace);
            }
        }

        private void txtVulnerableAppsSearch_Enter(object sender, EventArgs e)
        {
            // Entering the search box clears the grid selection so no row stays highlighted while
            // typing.
            dgvVulnerableApps.ClearSelection();
        }

        private void txtVulnerableAppsSearch_MouseDown(object sender, MouseEventArgs e)
        {
            // The box shows the search placeholder until it is clicked; then the text is cleared
            // and the normal colour restored, so the placeholder is never used as a filter.
            if (txtVulnerableAppsSearch.Text.StartsWith(CurrentData.RM.GetString("SettingsSearchLabel")))
            {
                txtVulnerableAppsSearch.ForeColor = Colors.LabelColor;
                txtVulnerableAppsSearch.Text = string.Empty;
            }
        }

        private void txtVulnerableAppsSearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Every key release reloads the whole grid from storage with the current search text.
            loadVulnerableApps();
        }

        private void ModifyDataGridWidth()
        {
            // Column 6 (path) takes the width left over after columns 0 to 4 and both borders,
            // minus the scroll bar's width while the grid's vertical scroll bar is visible.
            if (dgvVulnerableApps.Controls.OfType<VScrollBar>().First().Visible)
            {
                dgvVulnerableApps.Columns[6].Width = dgvVulnerableApps.Width - dgvVulnerableApps.Columns[0].Width - dgvVulnerableApps.Columns[1].Width - dgvVulnerableApps.Columns[2].Width - dgvVulnerableApps.Columns[3].Width - dgvVulnerableApps.Columns[4].Width - SystemInformation.VerticalScrollBarWidth - (SystemInformation.BorderSize.Width * 2);
            }
            else
            {
                dgvVulnerableApps.Columns[6].Width = dgvVulnerableApps.Width - dgvVulnerableApps.Columns[0].Width - dgvVulnerableApps.Columns[1].Width - dgvVulnerableApps.Columns[2].Width - dgvVulnerableApps.Columns[3].Width - dgvVulnerableApps.Columns[4].Width - (SystemInformation.BorderSize.Width * 2);
            }
        }

        private void loadVulnerableApps()
        {
            try
            {
                // The grid is cleared before filling, so each call replaces the rows rather than
                // adding to them.
                dgvVulnerableApps.Rows.Clear();
                var addedItems = new List<string>();
                var databaseInfos = CurrentData._whitelistStorage.GetAllProcess(false);
                foreach (var databaseInfo in databaseInfos.ToList())
                {
                    // Entries are de-duplicated by process path, and the first entry for a path
                    // wins even if it is then skipped by a filter below.
                    if (addedItems.Contains(databaseInfo.ProcessPath))
                    {
                        continue;
                    }
                    addedItems.Add(databaseInfo.ProcessPath);
                    // Skips entries whose file name without extension is in the web-apps list or
                    // whose full path is in the excluded list.
                    if (LocalSettings._WebAppsList.Contains(Path.GetFileNameWithoutExtension(databaseInfo.ProcessPath))
                        | LocalSettings._WindowsExludedVulnerableAppsList.Contains(databaseInfo.ProcessPath))
                    {
                        continue;
                    }

                    // An entry is shown when it is flagged vulnerable or the user marked it; a
                    // user value of 0 then overrides both, so a user hide always wins.
                    var showEntry = false;
                    if (databaseInfo.VulnerableApp == 1 || databaseInfo.UserVulnerableApp == 1)
                    {
                        showEntry = true;
                    }
                    if (databaseInfo.UserVulnerableApp == 0)
                    {
                        showEntry = false;
                    }
                    // Hidden entries still appear when the show-all setting is on, with their
                    // first column unticked.
                    if (!LocalSettings._ShowAllVulnerableApps && !showEntry)
                    {
                        continue;
                    }
                    // Risk text: a positive LLM result or a user false-positive gives not risky, a
                    // negative result gives risky, and a zero result gives unknown when offline
                    // and otherwise keeps the trusted-signer text.
                    var riskResult = CurrentData.RM.GetString("InsightTrustedSignerLabel");
                    if (databaseInfo.SiriusLLMResult > 0
                        || databaseInfo.UserFalsePositive == 1)
                    {
                        riskResult = CurrentData.RM.GetString("InsightNotRiskyFileLabel");
                    }
                    else if (databaseInfo.SiriusLLMResult < 0)
                    {
                        riskResult = CurrentData.RM.GetString("InsightRiskyFileLabel");
                    }
                    else if (!CurrentData.InternetIsActive)
                    {
                        riskResult = CurrentData.RM.GetString("InsightUnkownShortLabel");
                    }
                    var siriusGPTdeny = false;
                    // Decodes the firewall status packed by the click handler: values 1 and 3 tick
                    // column 3, values 2 and 3 tick column 4.
                    if (databaseInfo.FirewallStatus == 1 | databaseInfo.FirewallStatus == 3)
                    {
                        siriusGPTdeny = true;
                    }
                    var siriusGPTallow = false;
                    if (databaseInfo.FirewallStatus == 2 | databaseInfo.FirewallStatus == 3)
                    {
                        siriusGPTallow = true;
                    }
                    // Entries whose vulnerable flag and user flag are both -1 or lower are never
                    // listed, even with show-all on.
                    if (!(databaseInfo.VulnerableApp > -1 | databaseInfo.UserVulnerableApp > -1))
                    {
                        continue;
                    }
                    // The search filter applies only when the box holds text other than the
                    // placeholder, and matches case-insensitively against either the path or the
                    // application name.
                    if (txtVulnerableAppsSearch.Text.Length > 0
                        && !txtVulnerableAppsSearch.Text.Equals(CurrentData.RM.GetString("SettingsSearchLabel")))
                    {
                        if (!(databaseInfo.ProcessPath.ToLower().Contains(txtVulnerableAppsSearch.Text.ToLower())
                                | databaseInfo.ApplicationName.ToLower().Contains(txtVulnerableAppsSearch.Text.ToLower())))
                        {
                            continue;
                        }
                    }
                    // The argument order defines the column indexes read everywhere else in this
                    // class, from 0 (shown flag) to 10 (risk text).
                    dgvVulnerableApps.Rows.Add(showEntry, Utilities.GetAppIcon(databaseInfo.ProcessPath, 16), databaseInfo.ApplicationName, siriusGPTdeny, siriusGPTallow, databaseInfo.ProcessName, databaseInfo.ProcessPath, databaseInfo.ProcessHash, databaseInfo.ProcessPublisher, databaseInfo.FileSize, riskResult);
                }
                // Rows are sorted by application name, column 2, ascending after all are added.
                dgvVulnerableApps.Sort(dgvVulnerableApps.Columns[2], ListSortDirection.Ascending);
                addedItems.Clear();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("loadVulnerableApp => Settings - pnVulnerableApps : " + ex.Message + " --> " + ex.StackTrace);
            }
        }

        private void cbbLandeRenMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignores changes raised before _FormLoaded is set, a cleared selection, and any
                // change while the product mode is Expired.
                if (!_FormLoaded || cbbCyberLockMode.SelectedIndex == -1 || CurrentData.GetMode() == VSMode.Expired)
                {
                    return;
                }
                // Indexes 0 to 4 map to AlwaysON, SmartON, AutoPilot, Training and
                // DisableProtection; any other index falls back to SmartON.
                var newMode = VSMode.SmartON;
                if (cbbCyberLockMode.SelectedIndex == 0)
                {
                    // Choosing AlwaysON or SmartON resets the manually-deactivated-shield flag;
                    // the other modes leave it unchanged.
                    LocalSettings._ManuallyDeactivatedShieldClicked = false;
                    newMode = VSMode.AlwaysON;
                }
                else if (cbbCyberLockMode.SelectedIndex == 1)
                {
                    LocalSettings._ManuallyDeactivatedShieldClicked = false;
                    newMode = VSMode.SmartON;
                }
                else if (cbbCyberLockMode.SelectedIndex == 2)
                {
                    newMode = VSMode.AutoPilot;
                }
                else if (cbbCyberLockMode.SelectedIndex == 3)
                {
                    newMode = VSMode.Training;
                }
                else if (cbbCyberLockMode.SelectedIndex == 4)
                {
                    newMode = VSMode.DisableProtection;
                }
                // When called from a thread other than the main form's, SetMode is queued on that
                // form's thread with BeginInvoke and this handler returns without waiting.
                if (_Main.InvokeRequired)
                {
                    _Main.BeginInvoke(new Main.SetModeDelegate(_Main.SetMode), newMode);
                }
                else
                {
                    _Main.SetMode(newMode);
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("SettingsModeCombobox => Settings - Settings : " + ex.Message + "\nStackTrace : " + ex.StackTrace);
            }
        }
    }
}
