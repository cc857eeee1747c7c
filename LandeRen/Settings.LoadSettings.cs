/*
 * Sizes the settings form for maximized or restored mode, filters the vulnerable-apps grid by
 * search text, drives a one-second timer for snapshot scans and their animation, and copies stored
 * settings into the page controls. ShowFullScreen hides the form by zero opacity while it resizes
 * every page panel to match pnBasic. It then re-runs the show routine picked by _SettingsTabIndex
 * and ShowSettingsPage, places the header labels and restores opacity. The timer tick and the
 * start and stop animation methods share _SiriusAnimationRunning, _AIThinkingControl and the
 * timer's Enabled flag. LoadSettings and LoadVoodooMode only read LocalSettings and CurrentData
 * and write control values.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using LandeRen;
using CyberLock.Properties;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace CyberLock
{
    internal partial class Settings : Form
    {


        #region Fullscreen Settings
        /// <summary>
        /// Layout runs between Opacity 0 and Opacity 1, so the intermediate sizes and positions of
        /// the many panels are never shown on screen.
        /// </summary>
        private void ShowFullScreen()
        {
            Rectangle resolution;
            this.Opacity = 0;

            if (LocalSettings._MaximizeSettings)
            {
                this.Location = new Point(0, 0);
                // GetWorkingArea returns the area of the screen holding point (0,0) without the
                // taskbar, so the maximized form does not cover it.
                resolution = Screen.GetWorkingArea(new Point(0, 0));
                this.Size = new Size(resolution.Width, resolution.Height);

                // pnBasic fills the form minus its own left and top offset, the button strip and a
                // 3 pixel margin; with a 1920x1040 form, pnBasic at (200,60) and a 50 pixel strip
                // it becomes 1717x927.
                pnBasic.Size = new Size(this.Width - pnBasic.Left - 3, this.Height - pnBasic.Top - pnButtons.Height - 3);

                btnMaximize.BackgroundImage = Resources.restorelight;

            }
            else //Not MaximizedMode
            {

                // Restored mode reuses the stored location and sizes instead of computing them.
                this.Location = _RestoreLocation;
                this.Size = _RestoreSize;
                pnBasic.Size = _RestoreBasicPanelSize;

                btnMaximize.BackgroundImage = Resources.maximizelight;
            }
            // The caption buttons are laid out from the right edge: with a width of 800, close
            // sits at x 774, maximize at 751 and minimize at 728.
            btnClose.Location = new Point(this.Width - 26, 6);
            btnMaximize.Location = new Point(btnClose.Left - 23, 6);
            btnMinimize.Location = new Point(btnClose.Left - 46, 6);



            // Every page panel copies pnBasic's size, so this block must follow the sizing of
            // pnBasic above and all pages share one footprint.
            pnAdvanced.Size = pnBasic.Size;

            pnWebApps.Size = pnBasic.Size;

            pnAttackChains.Size = pnBasic.Size;

            pnTweaks.Size = pnBasic.Size;

            pnCustom.Size = pnBasic.Size;

            pnUtility.Size = pnBasic.Size;

            pnWhitelist.Size = pnBasic.Size;

            pnUserLog.Size = pnBasic.Size;

            pnCommandLines.Size = pnBasic.Size;

            // Called once pnCommandLines has its new size.
            ResizeAltFillCommandLineColumns();

            pnQuarantine.Size = pnBasic.Size;

            pnRules.Size = pnBasic.Size;

            pnRulesAlt.Size = pnBasic.Size;

            pnRegister.Size = pnBasic.Size;

            pnSiriusGPT.Size = pnBasic.Size;

            pnManagementConsole.Size = pnBasic.Size;

            pnAbout.Size = pnBasic.Size;

            pnBlank.Size = pnBasic.Size;

            // Both grids stretch from their own top down to pnBasic's height.
            dgvVulnerableApps.Height = pnBasic.Height - dgvVulnerableApps.Top;

            dgvWebApps.Height = pnBasic.Height - dgvWebApps.Top;

            // Multiplication binds first, so this is height minus four label heights plus 7; with
            // pnBasic 900 high and lbVSON 20 high the tree views become 827 high.
            int heightIssub = pnBasic.Height - lbVSON.Height * 4 + 7;


            tvVSON.Height = heightIssub;
            tvVSOFF.Height = heightIssub;


            pnContainer.Height = pnBasic.Height;

            pnView.Height = pnBasic.Height;

            // Re-runs the current page's show routine so its contents take the new sizes; index 0
            // and any index outside 0 to 16 run nothing here. The log, command-line, banned and
            // quarantine pages also re-apply the search filter.
            switch (_SettingsTabIndex)
            {
                case 0: //Basic
                    break;

                case 1: //Advanced
                    ShowAdvancedOptions();
                    break;

                case 2: //Web Apps
                    ShowWebProtection();
                    break;

                case 3: //Attack Chains
                    ShowVulLinks();
                    break;

                case 4: //Tweaks
                    ShowImprovisedOptions(false);
                    break;

                case 5: //Custom
                    ShowCustomPolicy();
                    break;

                case 6: //Utility
                    ShowUtilityHelpers();
                    break;

                case 7: //Whitelist
                    ShowWhitelist();
                    break;

                case 8: //User Log
                    ShowUserLog();
                    SearchInAll();
                    break;

                case 9: //Command Lines
                    ShowCommandLines();
                    SearchInAll();
                    break;

                case 10: //Banned Items
                    ShowBannedItems();
                    SearchInAll();
                    break;

                case 11: //Quarantined Items
                    ShowQuarantinedItems();
                    SearchInAll();
                    break;

                case 12: //Rules
                    ShowRules();
                    break;

                case 13: //RulesAlt
                    ShowRulesAlt();
                    break;

                case 14: //Register
                    ShowRegister();
                    break;

                case 15: //SiriusGPT
                    ShowSiriusGPTOptions();
                    break;

                case 16: //Management Console
                    ShowManagementConsole();
                    break;
            }
            ShowSettingsPage(); // this switch counts the pages as an older version did (14 Register, 15 SiriusGPT); the callers' index (15 Register, 13 SiriusGPT) picks the page

            //Center lbHeader text inside ClientSize
            lbHeader.Location = new Point((int)(ClientSize.Width / 2d - (lbHeader.Width / 2d) + 4), 19);

            // Centers each label on three quarters of the client width; with a width of 800 and a
            // 100 pixel label, Left becomes 550.
            lbRed.Left = (int)(ClientSize.Width * 0.75 - (lbRed.Width / 2.00));

            lbThreatsBlocked.Left = (int)(ClientSize.Width * 0.75 - (lbThreatsBlocked.Width / 2.00));

            // lbTokens is right-aligned 7 pixels inside the form, and label1 stays 16 pixels to
            // its left.
            lbTokens.Left = this.Width - lbTokens.Width - 7;

            label1.Left = lbTokens.Left - 16;

            // The thinking control is drawn over pbScanning, so it is moved whenever pbScanning
            // moves.
            pbScanning.Left = pnSiriusGPTOptions.Width - pbScanning.Width - 7;

            if (_AIThinkingControl is not null)
                _AIThinkingControl.Location = new Point(pbScanning.Left, pbScanning.Top);

            // pnFileInsight is centered inside pnBasic on both axes.
            pnFileInsight.Location = new Point((int)(pnBasic.Left + (pnBasic.Width / 2d - pnFileInsight.Width / 2d)),
                (int)(pnBasic.Top + (pnBasic.Height / 2d - pnFileInsight.Height / 2d)));

            // The button strip is pinned 3 pixels above the bottom, as wide as pnBasic, and
            // brought to front so the resized panels do not cover it.
            pnButtons.Top = this.Height - pnButtons.Height - 3;

            pnButtons.Width = pnBasic.Width;
            pnButtons.BringToFront();

            this.Opacity = 1;
        }
        #endregion

        #region Search in Views
        /// <summary>
        /// Placeholder text means no search and leaves the filter as it is; empty text removes the
        /// filter, and any other text fills placeholder {0} of the _Recentitems format string.
        /// </summary>
        private void SearchInAll()
        {
            if (!txtSearch.Text.Equals(Strings.SearchString))
            {
                if (string.IsNullOrEmpty(txtSearch.Text))
                {
                    __VulnerableAppsListBindingSource.Filter = null;
                }
                else
                {
                    __VulnerableAppsListBindingSource.Filter = string.Format(_Recentitems,
                                                                    txtSearch.Text);
                }

                // Puts the caret at the end with nothing selected after the filter changes.
                txtSearch.SelectionStart = txtSearch.Text.Length;
                txtSearch.SelectionLength = 0;
            }
        }
        #endregion

        #region Monitor User Input
        /// <summary>
        ///     Applies the settings and closes the window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CS_IsDirty(object sender, EventArgs e)
        {
            // Hides the form first, then runs the follow-up work before Close.
            this.Visible = false;

            if (LocalSettings._AutoPositionShield)
            {
                _Main.AutoPositionShield();
            }

            CurrentData.LoadCommandLineItems();

            if (LocalSettings._BackupSettings)
            {
                // The flag is cleared before the cloud upload is started.
                LocalSettings._UpdateVSMode = false;
                LorviTo.SaveSettingsToTheCloud();
            }
            Close();
        }
        #endregion

        #region Monitor Form Events
        /// <summary>
        /// Each tick refreshes the attack chain grid when _SettingsTabIndex is 4. While the
        /// animation flag and SiriusGPT are both on, queued items start a scan if none is running;
        /// an empty queue waits for a running scan to end, then stops the animation and shows the
        /// last scan results.
        /// </summary>
        private void tmSettingsOneSecondTimer_Tick(object sender, EventArgs e)
        {
            if (_SettingsTabIndex is 4) //Attack Chains mode
                RefreshAttackChainsGrid();
            if (_SiriusAnimationRunning && LocalSettings._EnableSiriusGPT)
            {
                if (CurrentData._whitelistStorage.GetAnalyzingItemsCount() > 0)
                {
                    if (!CurrentData.SnapshotScanRunning)
                    {
                        // Re-asserts the animation and timer before starting a scan, and returns
                        // so the empty-queue handling cannot run on this tick.
                        StartSiriusAnimation();
                        ScannerService.RunScheduledSnapshotScan();
                        if (_SettingsTabIndex == 13)
                        {
                            LoadSiriusGPTList(_HideBlockedSiriusItems);
                        }
                        return;
                    }

                }
                else //There is nothing to scan
                {
                    // Items are gone but the scan is still running, so the status labels wait for
                    // a later tick.
                    if (CurrentData.SnapshotScanRunning)
                        return;

                    _SiriusAnimationRunning = false;
                    StopSiriusAnimation();
                    btnWhitelist.Text = CurrentData.RM.GetString("Whitelist"); //Default
                    lbWhitelistCount.Text = CurrentData.WhiteListedItems.Count.ToString();
                    // Time and duration come from LocalSettings; a duration of 3.456 shows as 3.46
                    // followed by the seconds label.
                    lbLastSnapshotScanTime.Text = CurrentData.RM.GetString("SnapshotScanTime") + ": " + LocalSettings._LastSnapshotScanTime.ToString();
                    lbLastSnapshotScanDuration.Text = CurrentData.RM.GetString("SnapshotScanDuration")
                                                      + ": "
                                                      + string.Format("{0:0.00}", LocalSettings._LastSnapshotScanDuration)
                                                      + " " + CurrentData.RM.GetString("Seconds");

                    //Refresh snapshot date if the SnapshotScanDetails are showing
                    if (_SettingsTabIndex == 13)
                    {
                        LoadSiriusGPTList(_HideBlockedSiriusItems);
                        UpdateUnresolvedNotSafeItemsStatus();
                    }

                    // On tab 4 the timer keeps running because the attack chain grid refresh at
                    // the top of the tick depends on it.
                    if (_SettingsTabIndex is not 4)
                        tmSettingsOneSecondTimer.Enabled = false;
                }

            }

        }

        /// <summary>
        /// Turns on the flag and the timer that the tick checks, so the tick can later detect the
        /// end of the scan and stop the animation.
        /// </summary>
        private void StartSiriusAnimation()
        {
            _SiriusAnimationRunning = true;
            tmSettingsOneSecondTimer.Enabled = true;
            // The control is created lazily and replaced if it was disposed, then added to
            // pnSiriusGPTOptions once per instance.
            if (_AIThinkingControl is null || _AIThinkingControl.IsDisposed)
            {
                _AIThinkingControl = new AIThinkingControl(24, pnSiriusGPTOptions.BackColor, CurrentData.Assistant)
                { Location = new Point(pbScanning.Left, pbScanning.Top) };

                pnSiriusGPTOptions.Controls.Add(_AIThinkingControl);
            }

            // Repositioned every time because ShowFullScreen may have moved pbScanning since the
            // control was created.
            _AIThinkingControl.Location = new Point(pbScanning.Left, pbScanning.Top);
            _AIThinkingControl.BringToFront();
            _AIThinkingControl.ToggleAnimation(true);
        }

        private void StopSiriusAnimation()
        {
            // Toggles only a live control that is still inside the panel; a missing or disposed
            // one is left alone.
            if (_AIThinkingControl is not null && !_AIThinkingControl.IsDisposed && pnSiriusGPTOptions.Controls.Contains(_AIThinkingControl))
                _AIThinkingControl.ToggleAnimation(false);

            // Invalidate followed by Refresh repaints the form at once rather than on a later
            // paint.
            Invalidate();
            Refresh();
        }
        #endregion

        #region Update All Settings
        /// <summary>
        /// One try block covers all assignments, so an exception, such as a NumericUpDown value
        /// outside its Minimum and Maximum, is logged and every control after the failing line
        /// keeps its previous value.
        /// </summary>
        internal void LoadSettings()
        {
            try
            {
                LoadVoodooMode();
                rjToggleButton1.Checked = LocalSettings._UpdateNotify;
                rjToggleButton2.Checked = LocalSettings._Messages;
                rjToggleButton3.Checked = LocalSettings._DenyByDefault;
                rjToggleButton4.Checked = LocalSettings._AllowByDigitalSignatureUntilReactivation;
                rjToggleButton5.Checked = LocalSettings._USBSupport;
                rjToggleButton6.Checked = LocalSettings._BrowserFocus;

                rjToggleButton7.Checked = LocalSettings._AutoReactivate;
                nudAutoReactivate.Value = (decimal)LocalSettings._ReactivateSeconds;

                rjToggleButton8.Checked = LocalSettings._AutoDeactivate;
                // Stored seconds are shown as minutes: 90 seconds displays as 1.5.
                nudAutoDeactivate.Value = (decimal)(LocalSettings._DeactivateSeconds / 60.00);

                rjToggleButton9.Checked = LocalSettings._NotifyIfVSisOFF;
                nudNotifyIfVSisOFF.Value = (decimal)LocalSettings._NotifyIfVSisOFFMinutes;

                rjToggleButton10.Checked = LocalSettings._AutoCleanTempFolders;

                rjToggleButton11.Checked = LocalSettings._ScanChildProcesses;
                rjToggleButton12.Checked = LocalSettings._AllowByParentID;

                rjToggleButton13.Checked = LocalSettings._EnableAntiExploit;

                rjToggleButton14.Checked = LocalSettings._DarkMode;

                rjToggleButton15.Checked = LocalSettings._AutoPositionShield;
                rjToggleButton16.Checked = LocalSettings._AlwaysOnTop;
                rjToggleButton17.Checked = LocalSettings._HideShieldinFullScreen;

                // Windows Sandbox is not available on Home Edition
                if (LocalSettings._IsWindowsHomeEdition)
                {
                    // On Home edition the sandbox and email-link controls are hidden, while the
                    // lines below still set their values.
                    lbWindowsSandboxSettings.Visible = false;
                    rjToggleButton19.Visible = false;
                    lbEnableWindowsSandbox.Visible = false;
                    rjToggleButton18.Visible = false;
                    lbEnableSandboxButton.Visible = false;
                    rjToggleButton20.Visible = false;
                    lbEmailClientLinks.Visible = false;
                    cbbEmailClientLinks.Visible = false;
                }
                else
                {
                    rjToggleButton18.Checked = CurrentData.WindowsSandboxIsInstalled;
                }

                // Loaded whether or not the sandbox is installed; the block further down overrides
                // it.
                rjToggleButton19.Checked = LocalSettings._EnableSandboxButton;

                // 0 turns email links off, 1 selects the first list entry, and any other value
                // selects the second.
                if (LocalSettings._EmailClientLinks == 0)
                {
                    rjToggleButton20.Checked = false;
                    cbbEmailClientLinks.Enabled = false;
                }
                else
                {
                    if (LocalSettings._EmailClientLinks == 1)
                    {
                        rjToggleButton20.Checked = true;
                        cbbEmailClientLinks.Enabled = true;
                        cbbEmailClientLinks.SelectedIndex = 0;
                    }
                    else
                    {
                        rjToggleButton20.Checked = true;
                        cbbEmailClientLinks.Enabled = true;
                        cbbEmailClientLinks.SelectedIndex = 1;
                    }
                }

                // Windows sandbox requires Windows support
                if (!CurrentData.WindowsSandboxIsInstalled)
                {
                    // Runs after the email-link block so that, without the sandbox feature, these
                    // controls end unchecked and disabled whatever was stored.
                    rjToggleButton19.Checked = false;
                    rjToggleButton19.Enabled = false;
                    lbEnableSandboxButton.Enabled = false;
                    rjToggleButton20.Checked = false;
                    rjToggleButton20.Enabled = false;
                    lbEmailClientLinks.Enabled = false;
                    cbbEmailClientLinks.Enabled = false;
                }

                rjToggleButton21.Checked = LocalSettings._EnableCountdownTimer;
                nudUserPromptDisplayTime.Value = (decimal)LocalSettings._UserPromptDisplayTime;

                //.Blocked Item PopUp Window
                rjToggleButton22.Checked = LocalSettings._FlashCyberLockOnBlock;
                nudNumberOfShieldFlashes.Value = (decimal)LocalSettings._NumberOfShieldFlashes;

                rjToggleButton23.Checked = LocalSettings._SimpleRightClick;

                rjToggleButton24.Checked = LocalSettings._RequireCaptcha;

                //.Opacity
                tbOpacity.Value = LocalSettings._Opacity;

                //.Password
                txtPass1.Text = LocalSettings._Password;
                txtPass2.Text = LocalSettings._Password;
                txtPassHint.Text = LocalSettings._Hint;

                //.SiriusGPT
                cbbSiriusGPTAutoAllow.Text = GetDalrilinGPTAutoAllowText(); //Load SiriusGPT AutoAllow setting
                rjToggleButton25.Checked = LocalSettings._ShowSiriusGPTTrayIcon; //Load SiriusGPT tray icon setting
                rjToggleButton34.Checked = LocalSettings._SnapshotScanTimer; //Load Schedule Snapshot Scan setting
                rjToggleButton27.Checked = LocalSettings._NotifyNotSafeItems;
                rjToggleButton28.Checked = LocalSettings._CreateFirewallRules;
                rjToggleButton29.Checked = LocalSettings._DisableLeftClick;

                //.ManagementConsole
                rjToggleButton30.Checked = LocalSettings._ManagementConsolePassword;
                rjToggleButton31.Checked = LocalSettings._BackupWhitelist;
                rjToggleButton32.Checked = LocalSettings._BackupSettings;
                txtOnPremiseWMC.Text = LocalSettings._OnPremiseWMC;

                //.Proxy
                rjToggleButton33.Checked = LocalSettings._CustomProxy;

                // The proxy type list is cleared before it is refilled, so repeated loads do not
                // add duplicate entries; its Text is set before the items are added.
                if (LocalSettings._CustomProxy)
                {
                    txtProxyAddress.Enabled = true;
                    txtProxyPort.Enabled = true;
                    cbbProxyType.Items.Clear();
                    cbbProxyType.Text = LocalSettings._ProxyType;
                    cbbProxyType.Items.Add(CurrentData.RM.GetString("HTTP"));
                    cbbProxyType.Items.Add(CurrentData.RM.GetString("SOCKS_v4"));
                    cbbProxyType.Items.Add(CurrentData.RM.GetString("SOCKS_v5"));

                }
                else
                {
                    // With no custom proxy the fields are disabled and the type list is emptied.
                    txtProxyAddress.Enabled = false;
                    txtProxyPort.Enabled = false;
                    cbbProxyType.Text = "";
                    cbbProxyType.Items.Clear();
                }

                // Address and port are loaded in both cases, so disabled fields still show the
                // stored values.
                txtProxyAddress.Text = LocalSettings._ProxyAddress;
                txtProxyPort.Text = LocalSettings._ProxyPort;

            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Error:" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        ///     Sets LandeRen's mode.
        /// </summary>
        private void LoadVoodooMode()
        {
            // Maps the mode to one combo label; SmartON and SmartOFF share one label, as do
            // AlwaysOFF and AlwaysON, and any other mode leaves the text unchanged.
            VSMode vssMode = CurrentData.GetMode();

            if (vssMode is VSMode.AutoPilot)
            {
                cbbCyberLockMode.Text = CurrentData.RM.GetString("AutoPilotMode");
            }
            else if (vssMode is VSMode.Training)
            {
                cbbCyberLockMode.Text = CurrentData.RM.GetString("TraningMode");
            }
            else if (vssMode is VSMode.SmartON or VSMode.SmartOFF)
            {
                cbbCyberLockMode.Text = CurrentData.RM.GetString("SmartMode");
            }
            else if (vssMode is VSMode.AlwaysOFF or VSMode.AlwaysON)
            {
                cbbCyberLockMode.Text = CurrentData.RM.GetString("AlwaysOnMode");
            }
            else if (vssMode is VSMode.DisableProtection)
            {
                cbbCyberLockMode.Text = CurrentData.RM.GetString("OffMode");
            }

            //Set SecurityPosture
            if (LocalSettings._SecurityPosture == 0)
                cbbSecurityPosture.Text = CurrentData.RM.GetString("MaximumSecurity");
            else if (LocalSettings._SecurityPosture == 1)
                cbbSecurityPosture.Text = CurrentData.RM.GetString("BalancedMode");
            else if (LocalSettings._SecurityPosture == 2)
                cbbSecurityPosture.Text = CurrentData.RM.GetString("Relaxed (Allow by Default)");
            else if (LocalSettings._SecurityPosture == 3)
                cbbSecurityPosture.Text = CurrentData.RM.GetString("Silent__Allow_by_Default_");

            //Set SmartFirewall
            if (LocalSettings._SmartFirewall == 0)
            {
                cbbSmartFirewall.Text = CurrentData.RM.GetString("AlwaysOffMode");
            }
            else if (LocalSettings._SmartFirewall == 1)
            {
                cbbSmartFirewall.Text = CurrentData.RM.GetString("AlwaysOnMode");
            }
            else if (LocalSettings._SmartFirewall == 2)
            {
                cbbSmartFirewall.Text = CurrentData.RM.GetString("SmartMode");
            }
        }

        #endregion
    }
}
