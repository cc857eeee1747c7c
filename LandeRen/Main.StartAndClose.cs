/*
 * Runs the main form's start-up and shut-down. When the form is first shown, Main_Shown settles
 * first-run and registration state and, when online, checks the pro licence against network time.
 * It then lays out the shield and tray icons, starts two background loops, and handles a first-run
 * How It Works or silent install and any file passed on the command line. Show_SilentInstall and
 * CheckTrialStatus both run a LoginDialog, reload settings, apply the entered credentials and a
 * mode, and save the result. Main_FormClosing sets the mode to DisableProtection, unhooks the
 * connection, settings and system events, and hides both tray icons.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using CyberLock.Properties;
using LandeRen.API;

namespace CyberLock
{
    internal partial class Main : Form
    {
        /// <summary>
        /// Gives the strip and every listed item the same background, then the same foreground,
        /// from Colors. A menu item added to the designer keeps default colors until it gets a line
        /// in each of the two groups here.
        /// </summary>
        internal void SetContextMenuColors()
        {
            ContextMenuStrip1.BackColor = Colors.ContextMenuBackColor;
            ModeToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            ALWAYSONModeToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            SMARTModeToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            AUTOPILOTModeToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            TRAININGModeToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            DISABLEPROTECTIONModeToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            SecurityPostureToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            AggressiveToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            ModerateToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            RelaxedToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            SilentToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            ExpandingToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            SettingsToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            RulesToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            ManagementConsoleSettingsToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            RegisterToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            HelpToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            HIWToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            SnapshotScanToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            MoveMeToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            MinimizeToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            OfflineModeToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            USBDriveToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CloseToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            ContextMenuStrip1.ForeColor = Colors.ContextMenuForeColor;
            ModeToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            ALWAYSONModeToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            SMARTModeToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            AUTOPILOTModeToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            TRAININGModeToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            DISABLEPROTECTIONModeToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            SecurityPostureToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            AggressiveToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            ModerateToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            RelaxedToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            SilentToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            ExpandingToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            SettingsToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            RulesToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            ManagementConsoleSettingsToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            RegisterToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            HelpToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            HIWToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            SnapshotScanToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            MoveMeToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            MinimizeToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            OfflineModeToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            USBDriveToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CloseToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
        }
        /// <summary>
        /// Runs once when the form first appears. Any exception that escapes the inner licence try
        /// is logged at the bottom, and the rest of start-up is skipped.
        /// </summary>
        private void Main_Shown(object sender, EventArgs e)
        {
            try
            {
                string[] cmdArgs;

                // On a first run, the sandbox-dependent settings are seeded and saved to file
                // before the mini prompt is closed. On later runs, a missing registration code is
                // handled instead.
                if (LocalSettings._FirstRun)
                {
                    MiniPromptForm.lbMessage.Text = CurrentData.RM.GetString("Launching");
                    MiniPromptForm.Refresh();

                    if (CurrentData.WindowsSandboxIsInstalled)
                    {
                        LocalSettings._EnableSandboxButton = true;
                        LocalSettings._EmailClientLinks = 1;
                    }

                    LocalSettings.SaveSettingsToFile();
                    CloseMiniPrompt();
                }
                else if (string.IsNullOrEmpty(LocalSettings._RegCode))
                {
                    // A product-key account gets the literal code "product key", which is
                    // persisted so this branch is not taken again.
                    if (CurrentData.UsingProductKey(LocalSettings._Email))
                    {
                        LocalSettings._RegCode = "product key";
                        VSSettings.SetStringItem("RegCode", LocalSettings._RegCode);
                    }
                    else if (LocalSettings._CyberLockPro)
                    {
                        // The owner is a new TopMost form, which keeps the prompt above other
                        // windows. Yes opens settings on page 15. No closes this form.
                        if (MessageBox.Show(new Form { TopMost = true }, CurrentData.RM.GetString("RegistrationInfoMissing") +
                                                                     Environment.NewLine + Environment.NewLine +
                                                                     CurrentData.RM.GetString("ChangeRegistrationInfo"),
                                             CurrentData.RM.GetString("RegistrationCodeLabel"), MessageBoxButtons.YesNo,
                                             MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            OpenSettings(15);
                        }
                        else
                        {
                            Close();
                        }
                    }
                }

                // Any exception during the licence check clears _CyberLockPro in memory only.
                // Nothing is written to VSSettings in that case.
                try
                {
                    if (CurrentData.InternetIsActive)
                    {
                        if (LocalSettings._CyberLockPro)
                        {
                            // A licence is still valid while network time is on or before the
                            // expiration date. For example, an opacity setting of 85 makes Opacity
                            // 0.85. An Expired mode is switched to SmartON unless _SavedMode is
                            // -1.
                            if (CurrentData.NISTTime <= LorviTo.GetExpirationDate())
                            {
                                LocalSettings._CyberLockPro = true;

                                VSSettings.SetBooleanItem("CyberLockPro", true);

                                Opacity = LocalSettings._Opacity / 100.0;
                                Visible = true;

                                if (CurrentData.GetMode() == VSMode.Expired && LocalSettings._SavedMode != -1)
                                {
                                    SetMode(VSMode.SmartON);
                                }
                            }
                            else
                            {
                                // A lapsed licence is expired, and settings are opened on page 15.
                                ExpireProLicense();
                                OpenSettings(15);
                            }
                        }
                        else
                        {
                            // Offline runs skip this block entirely, so the stored pro flag is
                            // cleared only when online and not pro.
                            LocalSettings._CyberLockPro = false;
                            VSSettings.SetBooleanItem("CyberLockPro", false);
                        }
                    }
                }
                catch (Exception d)
                {
                    LocalSettings._CyberLockPro = false;
                }
                SetContextMenuLayout();

                // The register item, the How It Works item and the separator between them are
                // hidden regardless of licence state.
                RegisterToolStripMenuItem.Visible = false;
                HIWToolStripMenuItem.Visible = false;
                ToolStripSeparator3.Visible = false;

                // The item text names the state the click would switch to. A hidden shield offers
                // "Visible", and a shown one offers "Hidden".
                if (LocalSettings._HideShield)
                {
                    MinimizeToolStripMenuItem.Text = CurrentData.RM.GetString("Visible");
                    Visible = false;
                }
                else
                {
                    MinimizeToolStripMenuItem.Text = CurrentData.RM.GetString("Hidden");
                    Visible = true;
                }

                if (LocalSettings._AutoPositionShield)
                {
                    AutoPositionShield();
                }
                else
                {
                    ManualPostionShield();
                }

                TrayIcon.Text = "LandeRen " + LocalSettings._CurrentVersionNumber;
                TrayIcon.Visible = true;
                // The second tray icon needs both its feature flag and its own show flag.
                if (LocalSettings._EnableSiriusGPT == true && LocalSettings._ShowSiriusGPTTrayIcon == true)
                {
                    SiriusGPTTrayIcon.Visible = true;
                }
                

                BackgroundWorkerAfterVSLoadsHandler();

                // The update check runs only when online, after the first run, with update notices
                // on, and when no exit has been requested.
                if (CurrentData.InternetIsActive && !LocalSettings._FirstRun && LocalSettings._UpdateNotify && !_exitRequested)
                {
                    CheckForVSUpdate();
                }

                // Both loops are background threads, so they do not keep the process alive once
                // the form's thread ends. The mode monitor runs at the highest thread priority.
                _modeMonitorThread = new Thread(ModeMonitorLoop)
                {
                    IsBackground = true,
                    Priority = ThreadPriority.Highest
                };
                _modeMonitorThread.Start();

                _maintenanceThread = new Thread(MaintenanceLoop)
                {
                    IsBackground = true,
                };
                _maintenanceThread.Start();
                
                // An exit request stops start-up here, after both loops have already been started.
                if (_exitRequested) return;
                if (LocalSettings._EnableSiriusGPT == true)
                {
                    // The icon turns red only when online, with nothing still being analyzed and
                    // at least one item not safe.
                    if (CurrentData.InternetIsActive == true &&
                        CurrentData._whitelistStorage.GetAnalyzingItemsCount() == 0 &&
                        CurrentData._whitelistStorage.GetNotSafeItemsCount() > 0)
                    {
                        SiriusGPTTrayIcon.Icon = Resources.siriusiconred;

                        SiriusGPTTrayIcon.Text = CurrentData.RM.GetString("SiriusGPTText");
                    }

                    if (LocalSettings._ShowSiriusGPTTrayIcon == true)
                    {
                        SiriusGPTTrayIcon.Visible = true;
                    }

                    // StartSiriusGPT(); is defined nowhere: the first SiriusGPT scan is started by MaintenanceLoop (tick 12)
                }

                // Without Windows Sandbox, the sandbox button and client links are turned off and
                // persisted. This undoes any earlier value on every start.
                if (CurrentData.WindowsSandboxIsInstalled == false)
                {
                    LocalSettings._EnableSandboxButton = false;
                    VSSettings.SetBooleanItem("EnableSandboxButton", LocalSettings._EnableSandboxButton);
                    LocalSettings._EmailClientLinks = 0;
                    VSSettings.SetIntegerItem("EmailClientLinks", LocalSettings._EmailClientLinks);
                }

                // A normal first run shows How It Works on page 1. A silent install goes straight
                // to the registration login.
                if (LocalSettings._FirstRun)
                {
                    if (!LocalSettings._SilentInstall)
                    {
                        OpenHowItWorks(1);
                    }
                    else
                    {
                        Show_SilentInstall();
                    }
                }
                else
                {
                    LocalSettings._DisableMainOnTop = false;
                }

                // CleanUpUtility(); is defined nowhere: MaintenanceLoop does the periodic cleanups

                Opacity = LocalSettings._Opacity / 100.0;
                BringToFront();

                // Element 0 is the program path, so only the first real argument, if any, is
                // passed to LoadFile. Later arguments are ignored.
                cmdArgs = Environment.GetCommandLineArgs();

                if (cmdArgs.Length > 1)
                {
                    LoadFile(cmdArgs[1]);
                }

            }
            catch (Exception g)
            {
                DeveloperLog.LogError("Error in main.app: " + g.Message + " " + g.StackTrace);
            }
        }
        /// <summary>
        /// Reads the registration file written for a silent install, logs in with it, then applies
        /// and saves pro settings. A missing file throws from File.ReadLines, and the caller's
        /// handler logs it.
        /// </summary>
        private void Show_SilentInstall()
        {
            string reg = string.Empty;

            string email = string.Empty;
            foreach (string line in File.ReadLines(LocalSettings._SilentInstallRegisterFile))
            {
                // The prefix test is case-insensitive, but the removal is not. "reg code: X"
                // yields "X". Later matching lines overwrite earlier ones, and the continue stops
                // a code line from also being read as an email.
                if (line.ToLower().StartsWith("reg code")) { reg = line.Replace("reg code:", "").Trim(); continue; }
                if (line.ToLower().StartsWith("email")) { email = line.Replace("email:", "").Trim(); }
            }

            // A machine name and GUID are stored before the dialog if either is missing.
            if (string.IsNullOrEmpty(LocalSettings._MachineName) || string.IsNullOrEmpty(LocalSettings._GUID))
            {
                SaveMachineIdentity();
            }

            // The flag stays set for the lifetime of the login dialog and is cleared at the end of
            // the method.
            LocalSettings._DisableMainOnTop = true;
            using (LoginDialog loginForm = new LoginDialog(reg, email))
            {
                if (loginForm.ShowDialog() == DialogResult.OK)
                {
                    // Settings are reloaded first, so the values assigned next are the ones
                    // SaveSettingsToFile writes.
                    LocalSettings.LoadSettingsIntoVariables();

                    LocalSettings._CyberLockPro = true;
                    LocalSettings._Email = loginForm.Username();
                    LocalSettings._RegCode = loginForm.Password();
                    LocalSettings._EnableSiriusGPT = true;

                    // A saved mode of 0 is replaced by 3 before the cast to VSMode.
                    if (LocalSettings._SavedMode == 0)
                        LocalSettings._SavedMode = 3;

                    SetMode((VSMode)LocalSettings._SavedMode);
                    LocalSettings._HideShield = false;
                    LocalSettings._AutoPositionShield = true;

                    // The return value is discarded. Only the call's own effects matter here.
                    LorviTo.GetExpirationDate();
                    LocalSettings.SaveSettingsToFile();
                }
                else
                {
                    // Cancelling exits the application. The return skips deleting the file and
                    // clearing FirstRun, so both remain for the next start.
                    Application.Exit();
                    return;
                }

                // The registration file is removed only after a successful login.
                if (File.Exists(LocalSettings._SilentInstallRegisterFile)) File.Delete(LocalSettings._SilentInstallRegisterFile);
            }

            LocalSettings._DisableMainOnTop = false;
            LocalSettings._FirstRun = false;
            
            // FirstRun is persisted as false, so later starts take the non-first-run path.
            VSSettings.SetBooleanItem("FirstRun", LocalSettings._FirstRun);
            
        }

        /// <summary>
        /// Branches on the date CheckTrial returns for this machine. One sentinel date creates a
        /// trial, and another prompts for a login or exits. Any other date is treated as the trial
        /// end and compared with network time.
        /// </summary>
        private void CheckTrialStatus()
        {
            DateTime trialTime = SQL.CheckTrial(VSSettings.GetStringItem("MachineName"), VSSettings.GetStringItem("GUID"));

            if (trialTime == DateTime.Parse(@"1900-01-01", CultureInfo.InvariantCulture))
            {
                // The first sentinel registers a trial for the stored machine name and GUID and
                // returns without any prompt.
                SQL.CreateTrial(LocalSettings._MachineName, LocalSettings._GUID);

                return;
            }

            if (trialTime == DateTime.Parse(@"1900-01-03", CultureInfo.InvariantCulture))
            {
                var newTrialForm = new Form() { TopMost = true };
                if (MessageBox.Show(newTrialForm, CurrentData.RM.GetString("InactiveProgramMessage1") + Environment.NewLine
                    + Environment.NewLine + CurrentData.RM.GetString("InactiveProgramMessage2"),
                    CurrentData.RM.GetString("InactiveTrial"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {


                    if (string.IsNullOrEmpty(LocalSettings._MachineName) || string.IsNullOrEmpty(LocalSettings._GUID))
                    {
                        SaveMachineIdentity();
                    }
                    LocalSettings._DisableMainOnTop = true;

                    using (LoginDialog loginForm = new LoginDialog(String.Empty, String.Empty))
                    {
                        if (loginForm.ShowDialog() == DialogResult.OK)
                        {
                            LocalSettings.LoadSettingsIntoVariables();

                            // Unlike the silent install, the pro flag here comes from
                            // LorviTo.IsProUser rather than being forced to true.
                            LocalSettings._CyberLockPro = LorviTo.IsProUser();
                            LocalSettings._Email = loginForm.Username();
                            LocalSettings._RegCode = loginForm.Password();
                            if (LocalSettings._SavedMode == 0)
                                LocalSettings._SavedMode = 3;

                            SetMode((VSMode)LocalSettings._SavedMode);
                            LocalSettings._HideShield = false;
                            LocalSettings._AutoPositionShield = true;
                            LocalSettings.SaveSettingsToFile();
                        }
                        else
                        {
                            Application.Exit();
                            return;
                        }
                    }

                    LocalSettings._DisableMainOnTop = false;
                }
                else
                {
                    // Declining the prompt ends the process at once with exit code -1.
                    Environment.Exit(-1);
                }
            }
            else
            {
                // A trial date earlier than network time expires the licence. Yes opens the store
                // page and then settings on page 15. No exits with -1. Dates on or after network
                // time fall through with no action.
                if (trialTime < Utilities.GetNistTime())
                {
                    ExpireProLicense();

                    var newTrialForm = new Form() { TopMost = true };
                    if (MessageBox.Show(newTrialForm, CurrentData.RM.GetString("TrialExpiredMessage") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("VisitWorldwideSite"),
                        CurrentData.RM.GetString("TrialExpired"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start("https://store.example/get-pro.php");
                        OpenSettings(15);
                    }
                    else
                        Environment.Exit(-1);
                }
            }
        }

        /// <summary>
        /// Runs before the form closes. Any failure is logged, and the process is then ended with
        /// exit code -1.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The closing flag and the DisableProtection mode are set first, before any
                // teardown runs.
                _isClosing = true;

                CurrentData.Mode = VSMode.DisableProtection;

                CSM.Get().UserExited(true);

                StopRequestDispatcher(); // RemoveMouseHook: no mouse hook in this version; the teardown that stands uncalled

                // Each removal must match its subscription. SystemEvents is static and keeps
                // references to its handlers, so leaving them attached would let callbacks reach a
                // closed form.
                LorviTo.Instance.InstantConnection.ConnectionStateChange -= new EventHandler<LandeRen.API.EventArgs.ConnectionStateChangedEventArgs>(OnConnectionStateChanged);
                LorviTo.SettingsHasBeenChanged -= new LorviTo.SettingsHasBeenChangedEventHandler(RefreshModeDisplay);
                Microsoft.Win32.SystemEvents.PowerModeChanged -= new Microsoft.Win32.PowerModeChangedEventHandler(this.OnPowerModeChanged);
                Microsoft.Win32.SystemEvents.SessionEnding -= new Microsoft.Win32.SessionEndingEventHandler(this.SystemEvents_SessionEnding);
                Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new EventHandler(this.SystemEvents_DisplaySettingsChanged);

                // Both tray icons are hidden explicitly so they do not stay in the notification
                // area after exit.
                if (TrayIcon.Visible) { TrayIcon.Visible = false; }
                if (SiriusGPTTrayIcon.Visible) { SiriusGPTTrayIcon.Visible = false; }
            }
            catch (Exception g)
            {
                DeveloperLog.LogError("Error in main.app: " + g.Message + " " + g.StackTrace);
                Environment.Exit(-1);
            }
        }
    }
}
