/*
 * Backs the web apps grid in the settings window: it fills the grid from stored process records,
 * answers clicks on its cells and highlights rows whose apps are running. dgvWebApps_rebuildList
 * drops duplicate paths, filters by the app name lists and the search box, then calls
 * dgvWebApps_highlightRunningProcesses. A click on the name column fills the file insight panel.
 * Clicks on the inbound and outbound checkboxes set a firewall action and store it, and a click on
 * the first column toggles whether the app is enabled. The handlers read cells by fixed column
 * index, so the column order in Rows.Add must stay in step with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;
#pragma warning disable IDE1006, IDE0044, IDE0017, IDE0049, IDE0051, IDE0000, IDE0018, IDE0011, IDE0060, IDE0063

namespace CyberLock
{
    internal partial class Settings
    {
        private void dgvWebApps_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A row index of -1 is the header row, which holds no record to act on.
            if (e.RowIndex == -1)
            {
                return;
            }

            // The indexes match the order used by Rows.Add in dgvWebApps_rebuildList: 5 name, 6
            // path, 7 hash, 8 publisher data, 9 size in bytes, 10 result text.
            String ProcessName = Convert.ToString(dgvWebApps[5, e.RowIndex].Value);
            String ProcessPath = Convert.ToString(dgvWebApps[6, e.RowIndex].Value);
            String ProcessHash = Convert.ToString(dgvWebApps[7, e.RowIndex].Value);
            Int64 FileSize = Convert.ToInt64(dgvWebApps[9, e.RowIndex].Value);
            String ProcessPublisher;
            bool DigitalSignatureVerified = false;

            int Action = 0;
            int Enabled;

            // Column 2 is the application name, and clicking it opens the file insight panel
            // instead of changing any state.
            if (e.ColumnIndex == 2)
            {
                String[] Publisher;

                String PublisherData = Convert.ToString(dgvWebApps[8, e.RowIndex].Value);

                // Defaults to the localized unknown text so the labels below still read sensibly
                // when the publisher cell is empty.
                ProcessPublisher = CurrentData.RM.GetString("strUnknown");
                DigitalSignatureVerified = false;

                if (!String.IsNullOrEmpty(PublisherData))
                {

                    // The publisher cell holds pipe-separated fields: index 1 is the publisher
                    // name and index 3 is the signature-verified flag, so "x|Acme|true|true"
                    // yields publisher "Acme" and verified true.
                    Publisher = PublisherData.Split('|');

                    if (Publisher.Length > 1)
                    {
                        ProcessPublisher = Publisher[1];
                    }
                    if (Publisher.Length > 2)
                    {
                        Convert.ToBoolean(Publisher[2]);
                    }
                    if (Publisher.Length > 3)
                    {
                        DigitalSignatureVerified = Convert.ToBoolean(Publisher[3]);
                    }
                }
                
                // All three result labels start red and are turned blue below only when their
                // value passes its check.
                lbFileInsightFilePublisherResult.ForeColor = Colors.RedTextColor;
                lbFileInsightDigitalSignatureVerifiedResult.ForeColor = Colors.RedTextColor;
                lbFileInsightSiriusGPTResult.ForeColor = Colors.RedTextColor;

                lbFileInsightFileName.Text = CurrentData.RM.GetString("strFilename") + ": " + ProcessName;
                lbFileInsightFilePathLink.Text = ProcessPath;
                lbFileInsightFileHashLink.Text = ProcessHash;
                // Bytes are shown in MB with two decimals, e.g. 5,242,880 / 1,048,576 = 5.00 MB.
                lbFileInsightFileSize.Text = CurrentData.RM.GetString("strFileSize") + ": " + (Math.Round((FileSize / (1024.0 * 1024.0)), 2)).ToString("0.00") + " " + CurrentData.RM.GetString("strMB");
                lbFileInsightFilePublisherResult.Text = ProcessPublisher;
                // With an unknown publisher the label shows the localized "No" whatever the
                // verified flag holds.
                if (ProcessPublisher.Equals(CurrentData.RM.GetString("strUnknown")))
                {
                    lbFileInsightDigitalSignatureVerifiedResult.Text = CurrentData.RM.GetString("strNo");
                }
                else
                {
                    lbFileInsightDigitalSignatureVerifiedResult.Text = Convert.ToString(DigitalSignatureVerified);
                }
                lbFileInsightSiriusGPTResult.Text = Convert.ToString(dgvWebApps[10, e.RowIndex].Value);


                if (!lbFileInsightFilePublisherResult.Text.Equals(CurrentData.RM.GetString("strTrusted")))
                {
                    lbFileInsightFilePublisherResult.ForeColor = Colors.BlueColor; 
                }
                
                if (DigitalSignatureVerified)
                {
                    lbFileInsightDigitalSignatureVerifiedResult.ForeColor = Colors.BlueColor;
                }

                if (lbFileInsightSiriusGPTResult.Text.Equals(CurrentData.RM.GetString("strTrusted")))
                {
                    lbFileInsightSiriusGPTResult.ForeColor = Colors.BlueColor;
                }

                // Rows whose result reads as overwritten get no whitelist button; for the rest the
                // button is shown and centred in the panel.
                if (Convert.ToString(dgvWebApps[10, e.RowIndex].Value).Equals(CurrentData.RM.GetString("strOverwrited")))
                {
                    btnFileInsightWhitelistBlacklist.Visible = false;
                }
                else
                {
                    btnFileInsightWhitelistBlacklist.Visible = true;
                    btnFileInsightWhitelistBlacklist.Text = CurrentData.RM.GetString("strWhitelistUserapp");

                    btnFileInsightWhitelistBlacklist.Left = (pnFileInsight.Width - btnFileInsightWhitelistBlacklist.Width) / 2;
                }

                btnFileInsightDeleteItem.Visible = false;

                // Each value label is placed 4 pixels short of the right edge of its caption
                // label, so the pair lines up however long the localized caption is.
                lbFileInsightFilePathLink.Left = lbFileInsightFilePath.Left + lbFileInsightFilePath.Width - 4;
                lbFileInsightFileHashLink.Left = lbFileInsightFileHash.Left + lbFileInsightFileHash.Width - 4;
                lbFileInsightFilePublisherResult.Left = lbFileInsightFilePublisher.Left + lbFileInsightFilePublisher.Width - 4;
                lbFileInsightDigitalSignatureVerifiedResult.Left = lbFileInsightDigitalSignatureVerified.Left + lbFileInsightDigitalSignatureVerified.Width - 4;

                pbIcon.BackgroundImage = Utilities.GetAppIcon(ProcessPath, 32);
                lbFileInsightFileHashCopiedToClipboard.Visible = false;
                pnFileInsight.Visible = true;
                pnFileInsight.BringToFront();
                pnFileInsight.Focus();
                return;
            }
            else if (e.ColumnIndex == 3 || e.ColumnIndex == 4)
            {

                // Action codes follow the pair of checkboxes: 0 neither, 1 inbound, 2 outbound, 3
                // both. dgvWebApps_rebuildList decodes FirewallStatus the same way.
                Action = 0;

                // Each branch flips the clicked box first and then reads the other box to get the
                // combined code, e.g. with inbound ticked, ticking outbound gives 3.
                if (e.ColumnIndex == 3)
                {
                    if ((bool)dgvWebApps[3, e.RowIndex].Value == true)
                    {
                        dgvWebApps[3, e.RowIndex].Value = false;

                        if ((bool)dgvWebApps[4, e.RowIndex].Value == true)
                        {
                            Action = 2; /* BLOCK OUTBOUND */
                        }
                        else
                        {
                            Action = 0; /* ALLOW */
                        }

                    }
                    else
                    {
                        dgvWebApps[3, e.RowIndex].Value = true;

                        if ((bool)dgvWebApps[4, e.RowIndex].Value == true)
                        {
                            Action = 3; /* BLOCK INBOUND & OUTBOUND */
                        }
                        else
                        {
                            Action = 1; /* BLOCK */
                        }
                    }
                }
                else if (e.ColumnIndex == 4)
                {
                    
                    if ((bool)dgvWebApps[4, e.RowIndex].Value == true)
                    {
                        dgvWebApps[4, e.RowIndex].Value = false;
                        if ((bool)dgvWebApps[3, e.RowIndex].Value == true)
                        {
                            Action = 1; /* BLOCK */
                        }
                        else
                        {
                            Action = 0; /* ALLOW */
                        }
                    }
                    else
                    {
                        dgvWebApps[4, e.RowIndex].Value = true;

                        if ((bool)dgvWebApps[3, e.RowIndex].Value == true)
                        {
                            Action = 3; /* BLOCK INBOUND & OUTBOUND */
                        }
                        else
                        {
                            Action = 2; /* BLOCK OUTBOUND */
                        }
                    }
                }

                
                // The grid shows the new state before the firewall rule and the stored status are
                // updated; both calls get the same Action code.
                CSM.Get().CheckAddFirewallRule("strGptFirewallRuleName", ProcessPath, Action);
                CurrentData._whitelistStorage.UpdateSiriusGPTFirewallStatus(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, ProcessName, ProcessPath, ProcessHash, null, null, FileSize, 0, null, null, 0, 1, -1, -1, -1, 0, Action, null, -1, -1, -1, -1));

                return;
                
            }
            else if (e.ColumnIndex == 6)
            {
                // A positive return from opening the path adds a note to the path label, unless
                // the label already contains the localized failure text.
                if (Utilities.OpenPathInWindowsExplorer(ProcessPath, true) > 0)
                {
                    if (lbFileInsightFilePathLink.Text.Contains(CurrentData.RM.GetString("strFailed")) == false)
                        lbFileInsightFilePathLink.Text = lbFileInsightFilePathLink.Text + " - " + CurrentData.RM.GetString("strOnlyCallFirst");
                    return;
                }
            }
            else if (e.ColumnIndex == 0)
            {
                // Column 0 is the whitelist checkbox; its new state becomes the Enabled value
                // passed to UpdateUserWebApp.
                if ((bool)dgvWebApps[0, e.RowIndex].Value == true)
                {
                    dgvWebApps[0, e.RowIndex].Value = false;
                    Enabled = 0;
                }
                else
                {
                    dgvWebApps[0, e.RowIndex].Value = true;
                    Enabled = 1;
                }

                // Sets the shared _ReloadWhitelist flag before the change is stored.
                _ReloadWhitelist = true;

                CurrentData._whitelistStorage.UpdateUserWebApp(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, null, ProcessPath, null, null, null, 0, 0, null, null, 0, 1, -1, -1, -1, 0, 0, null, -1, Enabled, -1, -1));

            }

        }

        private void dgvWebApps_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {

            if (e.RowIndex == -1)
            {
                return;
            }
            // Underlines a cell while the mouse is pressed on it; dgvWebApps_CellMouseLeave puts
            // the regular font back.
            dgvWebApps.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Font = new Font(dgvWebApps.DefaultCellStyle.Font, FontStyle.Underline);
        }

        private void dgvWebApps_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }
            dgvWebApps.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Font = new Font(dgvWebApps.DefaultCellStyle.Font, FontStyle.Regular);
        }

        private void dgvWebApps_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Gives the grid focus whenever the pointer moves over it; any exception is logged
                // and not rethrown.
                dgvWebApps.Select();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Error: dgvWebApps_MouseMove:" + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void dgvWebApps_BindingContextChanged(object sender, EventArgs e)
        {
            // Keeps the grid from showing a preselected row after it is bound.
            dgvWebApps.ClearSelection();
        }

        private void txtWebAppsSearch_MouseClick(object sender, MouseEventArgs e)
        {

            // The box holds the localized search text as a placeholder, and the first click on it
            // clears the text and sets the normal colour.
            if (txtWebAppsSearch.Text.StartsWith(CurrentData.RM.GetString("strSearch")))
            {
                txtWebAppsSearch.ForeColor = Colors.LabelColor;
                txtWebAppsSearch.Text = String.Empty;

            }

        }

        private void txtWebAppsSearch_KeyUp(object sender, KeyEventArgs e)
        {
            // Every key release rebuilds the whole grid, so filtering follows each keystroke.
            dgvWebApps_rebuildList();
        }

        private void adjustDataGridViewWidth()
        {
            // Column 6 (path) takes whatever width the other five columns leave, minus the scroll
            // bar width when the vertical bar is visible and minus both borders.
            if (dgvWebApps.Controls.OfType<VScrollBar>().First().Visible)
            {
                dgvWebApps.Columns[6].Width = dgvWebApps.Width - dgvWebApps.Columns[0].Width - dgvWebApps.Columns[1].Width - dgvWebApps.Columns[2].Width - dgvWebApps.Columns[3].Width - dgvWebApps.Columns[4].Width - SystemInformation.VerticalScrollBarWidth - (SystemInformation.BorderSize.Width * 2);
            }
            else
            {
                dgvWebApps.Columns[6].Width = dgvWebApps.Width - dgvWebApps.Columns[0].Width - dgvWebApps.Columns[1].Width - dgvWebApps.Columns[2].Width - dgvWebApps.Columns[3].Width - dgvWebApps.Columns[4].Width - (SystemInformation.BorderSize.Width * 2);
            }
        }

        private void dgvWebApps_rebuildList()
        {
            try
            {
                // Clears all rows first, so a rebuild never leaves entries from a previous search
                // or state.
                dgvWebApps.Rows.Clear();

                // Paths already added are kept here, so when records share a path only the first
                // one returned is shown.
                List<String> MappedFiles = new List<String>();

                string ProcessName;
                bool WhitelistedApp;
                String SiriusGPTResult;
                bool BlockInbound, BlockOutbound;


                foreach (var result in CurrentData._whitelistStorage.GetAllProcess(false).ToList())
                {

                    if (MappedFiles.Contains(result.ProcessPath))
                    {
                        continue;
                    }
                    MappedFiles.Add(result.ProcessPath);

                    ProcessName = Path.GetFileNameWithoutExtension(result.ProcessPath);

                    // Keeps a record only if its file name without extension is in the web apps
                    // list or the user web apps list, or is in the TCP apps list while
                    // _ShowAllTCPApps is on.
                    if (!LocalSettings._WebAppsList.Contains(ProcessName) && !LocalSettings._UserWebAppsList.Contains(ProcessName) && !(LocalSettings._ShowAllTCPApps && LocalSettings._TCPAppsList.Contains(ProcessName)))
                    {
                        continue;
                    }
                    

                    // Ticked only when WebApp or UserWebApp is 1 and UserWebApp is not 0, so
                    // UserWebApp 0 clears the box even for a built-in web app.
                    WhitelistedApp = false;

                    if ((result.WebApp == 1 | result.UserWebApp == 1))
                    {
                        WhitelistedApp = true;
                    }

                    if (result.UserWebApp == 0)
                    {
                        WhitelistedApp = false;
                    }

                    // A positive LLM result or a user false positive reads trusted, a negative one
                    // reads overwritten, and zero reads unable to get results when the internet is
                    // down, otherwise trusted. For example, -1 gives the overwritten text, which
                    // hides the whitelist button in the insight panel.
                    SiriusGPTResult = CurrentData.RM.GetString("strTrusted");
                    if (result.SiriusLLMResult > 0 || result.UserFalsePositive == 1)
                    {
                        SiriusGPTResult = CurrentData.RM.GetString("strTrusted");
                    }
                    else if (result.SiriusLLMResult < 0)
                    {
                        SiriusGPTResult = CurrentData.RM.GetString("strOverwrited");
                    }
                    else if (CurrentData.InternetIsActive  == false)
                    {
                        SiriusGPTResult = CurrentData.RM.GetString("strUnableToGetResults");
                    }
                    else
                    {
                        SiriusGPTResult = CurrentData.RM.GetString("strTrusted");
                    }

                    BlockInbound = false;
                    // FirewallStatus 1 or 3 ticks inbound and 2 or 3 ticks outbound, the reverse
                    // of the Action codes built in dgvWebApps_CellMouseClick.
                    if (result.FirewallStatus == 1 | result.FirewallStatus == 3)
                    {
                        BlockInbound = true;
                    }

                    BlockOutbound = false;
                    if (result.FirewallStatus == 2 | result.FirewallStatus == 3)
                    {
                        BlockOutbound = true;
                    }


                    // Records whose WebApp and UserWebApp are both -1 or lower are never shown,
                    // even when their name is in one of the lists.
                    if ((result.WebApp > -1 | result.UserWebApp > -1))
                    {
                        // When the search box holds real text, a row is kept only if that text
                        // appears in the path or the application name, ignoring case.
                        if (txtWebAppsSearch.Text.Length > 0 && !txtWebAppsSearch.Text.Equals(CurrentData.RM.GetString("strSearch")))
                        {
                            if (result.ProcessPath.ToLower().Contains(txtWebAppsSearch.Text.ToLower()) | result.ApplicationName.ToLower().Contains(txtWebAppsSearch.Text.ToLower()))
                            {
                                // The argument order fixes the column indexes that the click
                                // handler and dgvWebApps_highlightRunningProcesses read.
                                dgvWebApps.Rows.Add(WhitelistedApp, Utilities.GetAppIcon(result.ProcessPath, 16), result.ApplicationName, BlockInbound, BlockOutbound, result.ProcessName, result.ProcessPath, result.ProcessHash, result.ProcessPublisher, result.FileSize, SiriusGPTResult);
                            }
                        }
                        else
                        {
                            dgvWebApps.Rows.Add(WhitelistedApp, Utilities.GetAppIcon(result.ProcessPath, 16), result.ApplicationName, BlockInbound, BlockOutbound, result.ProcessName, result.ProcessPath, result.ProcessHash, result.ProcessPublisher, result.FileSize, SiriusGPTResult);
                        }

                    }

                }

                // Rows are sorted by application name after all are added, so the display order
                // does not depend on the storage order.
                dgvWebApps.Sort(dgvWebApps.Columns[2], System.ComponentModel.ListSortDirection.Ascending);

                MappedFiles.Clear();

                // Highlighting runs after the sort, on the final row set.
                dgvWebApps_highlightRunningProcesses();
            }
            catch (Exception ex)
            {
                // Any failure while building the list is logged, and the grid keeps whatever rows
                // were added before it.
                DeveloperLog.LogError("Error: dgvWebApps_rebuildList:" + ex.Message + Environment.NewLine + ex.StackTrace);
            }

        }

        private void dgvWebApps_highlightRunningProcesses()
        {
            String ProcessPath;

            // One process snapshot is taken up front and reused for every row.
            List<Process> MappedProcesses = Process.GetProcesses().ToList();


            foreach (DataGridViewRow dgvRow in dgvWebApps.Rows)
            {
                // The name to match is the file name of the path in column 6 without its
                // extension, the same form used by the name lists.
                ProcessPath = Path.GetFileNameWithoutExtension(Convert.ToString(dgvRow.Cells[6].Value));

                // Rows not in either web app list, including those shown only through the TCP apps
                // list, keep their current colours.
                if (LocalSettings._WebAppsList.Contains(ProcessPath) | LocalSettings._UserWebAppsList.Contains(ProcessPath))
                {
                    // GetProcessesByName checks whether any process by that name exists before the
                    // snapshot is scanned.
                    if (Process.GetProcessesByName(ProcessPath).Length > 0)
                    {
                        foreach (Process OS in MappedProcesses)
                        {
                            // Every process in the snapshot with a matching name, ignoring case,
                            // sets the colours in turn, so the last match decides the row's look.
                            if (OS.ProcessName.ToLower().Equals(ProcessPath.ToLower()))
                            {

                                if (Utilities.IsAnActiveProcessRunning(OS))
                                {
                                    // An active process gets a yellow background, with a
                                    // foreground colour chosen for dark or light mode.
                                    if (LocalSettings._DarkMode)
                                    {
                                        dgvRow.DefaultCellStyle.ForeColor = Colors.SmallPanelColor;
                                    }
                                    else
                                    {
                                        dgvRow.DefaultCellStyle.ForeColor = Colors.LabelColor;
                                    }

                                    dgvRow.DefaultCellStyle.BackColor = Colors.YellowColor;
                                }
                                else
                                {
                                    dgvRow.DefaultCellStyle.ForeColor = Colors.LabelColor;
                                    dgvRow.DefaultCellStyle.BackColor = Colors.SmallPanelColor;
                                }

                            }
                        }

                    }
                    else
                    {
                        // A listed app with no running process gets the default colours, which
                        // clears any earlier highlight.
                        dgvRow.DefaultCellStyle.ForeColor = Colors.LabelColor;
                        dgvRow.DefaultCellStyle.BackColor = Colors.SmallPanelColor;
                    }

                }

            }
        }
    }
}
