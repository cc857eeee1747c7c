/*
 * Wires the lifecycle and background events of the Settings form. Settings_LoadLayout sizes and
 * localizes controls, loads settings and rulesets, and subscribes to change events from LorviTo,
 * RulesWizard and Rule; Settings_FormClosed removes those same subscriptions and saves the
 * maximize flag. BackgroundWorkerSyncWithManagementConsole runs cloud syncs off the UI thread,
 * driven by flags the form sets. Settings_SettingsHasBeenChanged reloads the displayed settings on
 * the UI thread whichever thread raises the change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using LandeRen.API;

namespace CyberLock
{
    internal partial class Settings : Form
    {
        private void Settings_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The main window's on-top suppression is lifted only when no mini prompt is open, so
            // a prompt that is still showing keeps it in place.
            if (!Utilities.IsMiniPromptOpen())
            {
                LocalSettings._DisableMainOnTop = false;
            }

            VSSettings.SetBooleanItem("MaximizeSettings", LocalSettings._MaximizeSettings);
            // These removals match the five subscriptions made at the end of Settings_LoadLayout;
            // without them the closed form would keep receiving these events. Removing a handler
            // that was never added does nothing, so this stays harmless if loading failed before
            // subscribing.
            LorviTo.SettingsHasBeenChanged -= Settings_SettingsHasBeenChanged;
            RulesWizard.RefreshRules -= new RulesWizard.RefreshRulesEventHandler(LoadAllRules);
            RulesWizard.BuildRulesetComboBox -= LoadRuleset;
            Rule.RuleDeleted -= DeleteRule;
            Rule.RuleEdited -= Rule_RuleEdited;
            CurrentData.BuildWebAppsAndVulnerableAppsLists();
            // When this flag is set, closing Settings ends the whole application, not just this
            // form.
            if (LocalSettings._UpdateSettingsDATFilesOnExit)
            {
                Application.Exit();
            }
        }

        internal void BackgroundWorkerSyncWithManagementConsoleHandler()
        {
            // RunWorkerAsync throws if the worker is already running, so a request made while a
            // sync is in progress is dropped rather than queued.
            if (!BackgroundWorkerSyncWithManagementConsole.IsBusy)
            {
                BackgroundWorkerSyncWithManagementConsole.RunWorkerAsync();
            }
        }

        private void BackgroundWorkerSyncWithManagementConsole_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Whitelist work is due if this form flagged it or CurrentData reports a sync still
            // pending from elsewhere.
            bool flushWhitelist = this._WhitelistSyncNeeded || CurrentData.IsWhitelistCloudSyncPending();
            // Only one branch runs per call, in priority order: whitelist or settings sync, then
            // the snapshot reset, then the pending settings save. Example: with
            // _SettingsSyncNeeded and _SnapshotResetPending both true, only the settings branch
            // runs and the snapshot reset waits for a later run.
            if (flushWhitelist || this._SettingsSyncNeeded)
            {
                // With whitelist backup turned off the flush is skipped and _WhitelistSyncNeeded
                // stays true, so this branch is entered again on the next run.
                if (flushWhitelist && LocalSettings._BackupWhitelist)
                {
                    LorviTo.ResetSnapshot();
                    CurrentData.SyncWhitelistToTheCloud();
                    CurrentData.ClearWhitelistCloudSyncPending();
                    this._WhitelistSyncNeeded = false;
                }
                // _SettingsSyncNeeded is not cleared here, unlike _WhitelistSyncNeeded above.
                if (this._SettingsSyncNeeded && LocalSettings._BackupSettings)
                {
                    LorviTo.SaveSettingsToTheCloud();
                }
                return;
            }
            // Performs the same reset, upload and clearing steps as the whitelist branch, but
            // without checking _BackupWhitelist.
            if (this._SnapshotResetPending)
            {
                LorviTo.ResetSnapshot();
                CurrentData.SyncWhitelistToTheCloud();
                CurrentData.ClearWhitelistCloudSyncPending();
                this._SnapshotResetPending = false;
                return;
            }
            if (!this._SettingsCloudSavePending)
            {
                return;
            }
            // The pending flag is cleared only after the save call returns; an exception from the
            // save leaves it set.
            LorviTo.SaveSettingsToTheCloud();
            this._SettingsCloudSavePending = false;
        }

        private void workerThread_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this._Main.CloseMiniPrompt();
        }

        private void Settings_LoadLayout(object sender, EventArgs e)
        {
            // Any exception is logged and the rest of the layout is skipped, including the event
            // subscriptions at the end.
            try
            {
                // Keeps the main window from staying on top while Settings is open;
                // Settings_FormClosed lifts this unless a mini prompt is open.
                LocalSettings._DisableMainOnTop = true;
                if (!LocalSettings._OfflineMode)
                {
                    // The connectivity check gets a 3000 timeout and is skipped entirely in
                    // offline mode, leaving InternetIsActive unchanged.
                    CurrentData.InternetIsActive = Utilities.CheckForInternetConnection(3000);
                }

                // Half the space above btnBasic beyond 40 pixels. Example: btnBasic.Top 100 gives
                // (100 - 40) / 2 = 30, so the logo moves 30 right and 30 down.
                int num = (int)((double)(this.btnBasic.Top - 40) / 2.0);

                this.pbAppLogo.Location = new Point(this.pbAppLogo.Left + num, this.pbAppLogo.Top + num);

                this.ApplyLanguage();

                // The interval list is filled only when the snapshot scan timer is on; otherwise
                // the box is left empty with no choices.
                if (LocalSettings._SnapshotScanTimer)
                {
                    this.cbbSnapshotScanTimerInterval.Text = this.GetIntervalText(LocalSettings._SnapshotScanTimerInterval);
                    this.cbbSnapshotScanTimerInterval.Items.AddRange(new object[]
                    {
                            CurrentData.RM.GetString("mt"),
                            CurrentData.RM.GetString("d"),
                            CurrentData.RM.GetString("he"),
                            CurrentData.RM.GetString("he"),
                            CurrentData.RM.GetString("al"),
                            CurrentData.RM.GetString("dj"),
                            CurrentData.RM.GetString("j")
                    });
                }
                else
                {
                    this.cbbSnapshotScanTimerInterval.Text = "";
                    this.cbbSnapshotScanTimerInterval.Items.Clear();
                }

                // Same pattern as the interval box: the firewall status choices exist only when
                // firewall rule creation is enabled.
                if (LocalSettings._CreateFirewallRules)
                {
                    this.cbbFirewallStatus.Text = this.GetModeText(LocalSettings._FirewallStatus);
                    this.cbbFirewallStatus.Items.AddRange(new object[]
                    {
                            CurrentData.RM.GetString("dj"),
                            CurrentData.RM.GetString("j"),
                            CurrentData.RM.GetString("he")
                    });
                }
                else
                {
                    this.cbbFirewallStatus.Text = "";
                    this.cbbFirewallStatus.Items.Clear();
                }

                // Each region starts at (1,1) and is two pixels shorter than the control, so the
                // control's leftmost column and its top and bottom rows are not drawn.
                this.cbbCyberLockMode.Region = new Region(new Rectangle(1, 1, this.cbbCyberLockMode.Width, this.cbbCyberLockMode.Height - 2));
                this.cbbSecurityPosture.Region = new Region(new Rectangle(1, 1, this.cbbSecurityPosture.Width, this.cbbSecurityPosture.Height - 2));
                this.cbbSmartFirewall.Region = new Region(new Rectangle(1, 1, this.cbbSmartFirewall.Width, this.cbbSmartFirewall.Height - 2));
                this.cbbUILanguage.Region = new Region(new Rectangle(1, 1, this.cbbUILanguage.Width, this.cbbUILanguage.Height - 2));
                this.cbbEmailClientLinks.Region = new Region(new Rectangle(1, 1, this.cbbEmailClientLinks.Width, this.cbbEmailClientLinks.Height - 2));
                this.cbbRulesetAlt.Region = new Region(new Rectangle(1, 1, this.cbbRulesetAlt.Width, this.cbbRulesetAlt.Height - 2));
                this.cbbRuleset.Region = new Region(new Rectangle(1, 1, this.cbbRuleset.Width, this.cbbRuleset.Height - 2));
                this.cbbRecentItems.Region = new Region(new Rectangle(1, 1, this.cbbRecentItems.Width, this.cbbRecentItems.Height - 2));
                this.cbbSiriusGPTAutoAllow.Region = new Region(new Rectangle(1, 1, this.cbbSiriusGPTAutoAllow.Width, this.cbbSiriusGPTAutoAllow.Height - 2));
                this.cbbSnapshotScanTimerInterval.Region = new Region(new Rectangle(1, 1, this.cbbSnapshotScanTimerInterval.Width, this.cbbSnapshotScanTimerInterval.Height - 2));
                this.cbbFirewallStatus.Region = new Region(new Rectangle(1, 1, this.cbbFirewallStatus.Width, this.cbbFirewallStatus.Height - 2));
                this.cbbProxyType.Region = new Region(new Rectangle(1, 1, this.cbbProxyType.Width, this.cbbProxyType.Height - 2));
                // Scales fixed column widths by the DPI factor. Example: a width of 80 at
                // _ScreenDPI 1.25 becomes 100. Running this a second time would scale the widths
                // again.
                this.dgvVulnerableApps.Columns[3].Width = (int)((double)this.dgvVulnerableApps.Columns[3].Width * LocalSettings._ScreenDPI);
                this.dgvVulnerableApps.Columns[4].Width = (int)((double)this.dgvVulnerableApps.Columns[4].Width * LocalSettings._ScreenDPI);
                this.dgvWebApps.Columns[3].Width = (int)((double)this.dgvWebApps.Columns[3].Width * LocalSettings._ScreenDPI);
                this.dgvWebApps.Columns[4].Width = (int)((double)this.dgvWebApps.Columns[4].Width * LocalSettings._ScreenDPI);
                this.dgvSiriusGPT.Columns[7].Width = (int)((double)this.dgvSiriusGPT.Columns[7].Width * LocalSettings._ScreenDPI);
                this.dgvSiriusGPT.Columns[8].Width = (int)((double)this.dgvSiriusGPT.Columns[8].Width * LocalSettings._ScreenDPI);
                this.dgvWhitelist.Columns[4].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgvUserLog.Columns[4].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgvQuarantine.Columns[4].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgvWebApps.Columns[3].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgvWebApps.Columns[4].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgvVulnerableApps.Columns[3].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgvVulnerableApps.Columns[4].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgvSiriusGPT.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                this.dgvSiriusGPT.Columns[5].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgvSiriusGPT.Columns[7].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgvSiriusGPT.Columns[8].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgvSiriusGPT.Columns[9].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgvSiriusGPT.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                this.dgvSiriusGPT.Columns[9].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                // Centers pnFileInsight over pnBasic. Example: pnBasic at Left 0 and Width 800
                // with pnFileInsight Width 300 gives x = 0 + 400 - 150 = 250; y is computed the
                // same way from the heights.
                this.pnFileInsight.Location = new Point((int)((double)this.pnBasic.Left + ((double)this.pnBasic.Width / 2.0 - (double)this.pnFileInsight.Width / 2.0)), (int)((double)this.pnBasic.Top + ((double)this.pnBasic.Height / 2.0 - (double)this.pnFileInsight.Height / 2.0)));
                this.ResizeSiriusGPTColumns();
                if (!LocalSettings._ShowAllVulnerableApps)
                {
                    this.btnShowAllVulnerableApps.Text = CurrentData.RM.GetString("he");
                }
                else
                {
                    this.btnShowAllVulnerableApps.Text = CurrentData.RM.GetString("mt");
                }

                if (!LocalSettings._ShowAllTCPApps)
                {
                    this.btnShowAllTCPApps.Text = CurrentData.RM.GetString("j");
                }
                else
                {
                    this.btnShowAllTCPApps.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_5");
                }

                // The path is relative, so the check looks in the current working directory. The
                // presence of that file alone decides per-user mode, and the result is persisted
                // right after.
                if (File.Exists("AddInModule.dll"))
                {
                    LocalSettings._PerUserSettings = true;
                    this.btnPerUserSettings.Text = CurrentData.RM.GetString("st");
                }
                else
                {
                    LocalSettings._PerUserSettings = false;
                    this.btnPerUserSettings.Text = CurrentData.RM.GetString("v");
                }

                VSSettings.SetBooleanItem("PerUserSettings", LocalSettings._PerUserSettings);
                this.pnContainer.Width = this.pnRules.Width - 10;
                this.pnView.Width = this.pnRules.Width - 10;
                // The clear button is shown only when there is a nonzero blocked count to clear.
                if (LocalSettings._ThreatsBlocked > 0)
                {
                    this.btnClearThreatBlockedCount.Visible = true;
                }
                else
                {
                    this.btnClearThreatBlockedCount.Visible = false;
                }

                string text;
                // On success the token count is written into CurrentData.CurrentTokens and shown
                // with group separators, e.g. 12345 as "12,345" under the current culture.
                if (SQL.GetCurrentTokens(CurrentData.MachineId, out CurrentData.CurrentTokens, out text))
                {
                    this.lbTokens.Text = CurrentData.RM.GetString("yw") + ": " + CurrentData.CurrentTokens.ToString("#,0");
                }
                else
                {
                    this.lbTokens.Text = CurrentData.RM.GetString("gc") + ": Not configured";
                }

                // For product-key users the registration code box is locked and the stored code is
                // overwritten with the "PRODUCT_KEY" marker.
                if (CurrentData.UsingProductKey(LocalSettings._Email))
                {
                    this.lbRegCode.Text = CurrentData.RM.GetString("yw");
                    this.txtRegCode.Enabled = false;
                    LocalSettings._RegCode = "PRODUCT_KEY";
                    VSSettings.SetStringItem("RegCode", LocalSettings._RegCode);
                }

                // Light mode is applied only when dark mode is off; no call here switches to dark
                // mode.
                if (!LocalSettings._DarkMode)
                {
                    this.SetLightMode();
                }

                this.LoadSettings();
                if (!LocalSettings._CyberLockPro)
                {
                    this.btnResetRegistration.Enabled = false;
                }

                if (LocalSettings._EnableCustomFolders)
                {
                    this.tglAllowProgramFiles.Enabled = false;
                    this.tglAllowSystem32.Enabled = false;
                }

                this.lbPasswordsDoNotMatch.Visible = false;
                // Tab index 15 opens straight onto the registration panel. Index 13 sets the hide
                // flag only when the whitelist storage holds at least one not-safe item.
                if (this._SettingsTabIndex == 15)
                {
                    this.showSettingsTab();
                    this.pnRegister.BringToFront();
                }
                else if (this._SettingsTabIndex == 13 && CurrentData._whitelistStorage.GetNotSafeItemsCount() > 0)
                {
                    this._HideBlockedSiriusItems = true;
                }

                this.LoadRuleset();
                // Captured before ShowFullScreen runs, so these hold the size and position the
                // form has up to this point.
                this._RestoreSize = new Size(base.Width, base.Height);
                this._RestoreLocation = new Point(base.Left, base.Top);
                // Adds extra pixels at higher scaling: 2 at 1.5 and above, 1 at 1.25 up to below
                // 1.5, none below 1.25. Example: _ScreenDPI 1.25 grows pnBasic by 1 in each
                // dimension.
                if (LocalSettings._ScreenDPI >= 1.5)
                {
                    this.pnBasic.Size = new Size(this.pnBasic.Width + 2, this.pnBasic.Height + 2);
                    this.pnButtons.Width += 2;
                }
                else if (LocalSettings._ScreenDPI >= 1.25)
                {
                    this.pnBasic.Size = new Size(this.pnBasic.Width + 1, this.pnBasic.Height + 1);
                    this.pnButtons.Width++;
                }

                // Taken after the DPI padding above, so the saved size includes it.
                this._RestoreBasicPanelSize = new Size(this.pnBasic.Width, this.pnBasic.Height);
                // The indent is the rendered size of this fixed text in the attack chain grid's
                // cell font, so it follows that font's size.
                this._ChainArrowIndent = TextRenderer.MeasureText("erer", this.dgvAttackChains.DefaultCellStyle.Font);
                this._StringFormat.Alignment = StringAlignment.Near;
                this._StringFormat.LineAlignment = StringAlignment.Center;
                this.ShowFullScreen();

                // Subscriptions come last so no event reaches the form before its controls and
                // settings are loaded.
                LorviTo.SettingsHasBeenChanged += Settings_SettingsHasBeenChanged;
                RulesWizard.RefreshRules += new RulesWizard.RefreshRulesEventHandler(LoadAllRules);
                RulesWizard.BuildRulesetComboBox += LoadRuleset;
                Rule.RuleDeleted += DeleteRule;
                Rule.RuleEdited += Rule_RuleEdited;
                this.pnContainer.MouseWheel += new MouseEventHandler(this.Panel3_MouseWheel);
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Settings: Settings_LoadLayout: " + ex.Message + " - " + ex.StackTrace);
            }
        }

        private void Settings_Shown(object sender, EventArgs e)
        {
            // Set only once the form is first displayed, after Settings_LoadLayout has finished.
            this._FormLoaded = true;
            // Turns off TopMost now that the form is shown, so other windows can again be brought
            // in front of it.
            this.TopMost = false;
            // Clears any text selection in the mode box and moves focus to the toggle button.
            this.cbbCyberLockMode.SelectionLength = 0;
            this.rjToggleButton1.Focus();
        }

        private void Settings_ClickMouseClicked(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
        }

        private void Settings_SettingsHasBeenChanged()
        {
            try
            {
                // The change event may be raised on a worker thread; BeginInvoke queues
                // LoadSettings on the UI thread without waiting for it, and a call already on the
                // UI thread runs it directly.
                Action method = new Action(this.LoadSettings);
                if (base.InvokeRequired)
                {
                    base.BeginInvoke(method);
                }
                else
                {
                    method();
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Settings: Settings_SettingsHasBeenChanged: " + ex.Message + " - " + ex.StackTrace);
            }
        }

        private void Settings_Resize(object sender, EventArgs e)
        {
            // Each Resize event sets the window state to Minimized, whatever size change raised
            // it.
            this.WindowState = FormWindowState.Minimized;
        }

        private void Register_DoubleClick(object sender, EventArgs e)
        {
            // Toggles the maximize preference; ShowFullScreen then applies it. Settings_FormClosed
            // persists the value.
            if (LocalSettings._MaximizeSettings)
            {
                LocalSettings._MaximizeSettings = false;
            }
            else
            {
                LocalSettings._MaximizeSettings = true;
            }

            this.ShowFullScreen();
        }
    }
}
