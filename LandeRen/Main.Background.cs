using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CyberLock
{
    internal partial class Main : Form
    {
        private void Main_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                LorviTo.Instance.InstantConnection.Disconnect();

                if (!LocalSettings._UpdateSettingsDATFilesOnExit)
                    return;

                string sharedFile = "";
                string backupFile = "";
                string userFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "";

                if (LocalSettings._PerUserSettings)
                {
                    if (!Directory.Exists(Paths.AppDataPath))
                        Directory.CreateDirectory(Paths.AppDataPath);

                    if (!File.Exists(sharedFile))
                        return;

                    File.Copy(sharedFile, userFile, true);
                    File.Move(sharedFile, backupFile);
                    File.Delete(sharedFile);
                }
                else
                {
                    if (!Directory.Exists(Paths.ProgramDataPath))
                        Directory.CreateDirectory(Paths.ProgramDataPath);

                    if (!File.Exists(userFile))
                        return;

                    File.Copy(userFile, sharedFile, true);
                    File.Delete(userFile);
                    Directory.Delete(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "");
                    File.Delete(backupFile);
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("" + ex.Message + "" + ex.StackTrace);

                if (TrayIcon.Visible)
                    TrayIcon.Visible = false;

                if (SiriusGPTTrayIcon.Visible)
                    SiriusGPTTrayIcon.Visible = false;

                Environment.Exit(-1);
            }
        }

        private void PositionShield()
        {
            if (IsDisposed)
                return;

            if (LocalSettings._AutoPositionShield)
            {
                AutoPositionShield();
                return;
            }

            ManualPostionShield();

            bool onScreen = false;
            Rectangle bounds = Bounds;
            Screen[] screens = Screen.AllScreens;
            for (int index = 0; index < screens.Length; index++)
            {
                Rectangle workingArea = screens[index].WorkingArea;
                if (workingArea.IntersectsWith(bounds))
                {
                    onScreen = true;
                    break;
                }
            }

            if (!onScreen)
                AutoPositionShield();
        }

        private void ExpireProLicense()
        {
            LocalSettings._CyberLockPro = false;
            VSSettings.SetBooleanItem("CyberLockPro", false);
            SetMode(VSMode.Expired);
            Opacity = LocalSettings._Opacity / 100d;
            Visible = true;
            LocalSettings._HideShield = false;
        }

        private void SaveMachineIdentity()
        {
            LocalSettings._MachineName = Environment.MachineName;
            VSSettings.SetStringItem("MachineName", LocalSettings._MachineName);
            LocalSettings._GUID = CSM.Get().GetMachineGUID();
            VSSettings.SetStringItem("GUID", LocalSettings._GUID);
        }

        internal void BackgroundWorkerAfterVSLoadsHandler()
        {
            if (!BackgroundWorkerAfterVSLoads.IsBusy)
                BackgroundWorkerAfterVSLoads.RunWorkerAsync();
        }

        private void BackgroundWorkerAfterVSLoads_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                while (LocalSettings._FirstRun || CurrentData.SnapshotScanRunning)
                    Thread.Sleep(250);

                if (LocalSettings._CyberLockPro & CurrentData.InternetIsActive)
                {
                    if (!LocalSettings._OfflineMode)
                    {
                        WmcMaintenanceCoordinator coordinator = _maintenanceCoordinator;
                        if (coordinator != null)
                            coordinator.RunNow(true, "");
                    }

                    if (CurrentData.NISTTime >= LorviTo.GetExpirationDate().AddDays(-7d)
                        && MessageBox.Show(new Form { TopMost = true },
                            CurrentData.RM.GetString("") + "" + Convert.ToString(LocalSettings._RegExpires) + "" + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(""),
                            CurrentData.RM.GetString(""), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        Process.Start("");
                        OpenSettings(15);
                    }
                }

                if (_stateFlag11)
                {
                    if (MessageBox.Show(new Form { TopMost = true },
                            CurrentData.RM.GetString("") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(""),
                            CurrentData.RM.GetString(""), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        this.DownloadAndInstallUpdate(false);
                    }

                    if (InvokeRequired)
                        BeginInvoke(new CloseDelegate(Close));
                    else
                        Close();
                }

                HideProgressBar();

                if (LocalSettings._BackupWhitelist)
                {
                    CurrentData.SyncWhitelistToTheCloud();
                    CurrentData.ClearWhitelistCloudSyncPending();
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }

        private void BackgroundWorkerAfterVSLoads_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (LocalSettings._AutoPositionShield)
                AutoPositionShield();
            else
                ManualPostionShield();
        }

        internal void BackgroundWorkerUpdateCheckHandler()
        {
            if (!BackgroundWorkerUpdateCheck.IsBusy)
                BackgroundWorkerUpdateCheck.RunWorkerAsync();
        }

        private void BackgroundWorkerUpdateCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            this.DownloadAndInstallUpdate(true);
        }

        private void BackgroundWorkerUpdateCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            if (e.Reason == SessionEndReasons.SystemShutdown)
                Close();
        }

        // Wired in Main_Load, unwired in Main_FormClosing: a changed display may leave the shield off screen.
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            PositionShield();
        }

        private bool StartRequestDispatcher()
        {
            if (_srvRequestDispatcher == null)
                _srvRequestDispatcher = SrvRequestDispatcher.GetInstance();

            return false;
        }

        private void StopRequestDispatcher()
        {
            try
            {
                if (_srvRequestDispatcher != null)
                    _srvRequestDispatcher.Dispose();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }

        private void ModeMonitorLoop()
        {
            try
            {
                int counter = 0;
                while (!_isClosing)
                {
                    Thread.Sleep(500);
                    VSMode mode = CurrentData.GetMode();

                    if (mode != VSMode.Expired && mode != VSMode.DisableProtection && mode != VSMode.Training)
                    {
                        if (LocalSettings._ToggleVSMode)
                        {
                            LocalSettings._ToggleVSMode = false;
                            if (InvokeRequired)
                            {
                                if (mode == VSMode.SmartON)
                                    BeginInvoke(new SetModeDelegate(SetMode), VSMode.SmartOFF);
                                if (mode == VSMode.AlwaysON)
                                    BeginInvoke(new SetModeDelegate(SetMode), VSMode.AlwaysOFF);
                            }
                            else
                            {
                                if (mode == VSMode.SmartON)
                                    SetMode(VSMode.SmartOFF);
                                if (mode == VSMode.AlwaysON)
                                    SetMode(VSMode.AlwaysOFF);
                            }
                        }

                        if (InvokeRequired)
                            BeginInvoke(new AutoToggleDelegate(AutoToggle), mode);
                        else
                            AutoToggle(mode);

                        if (counter % 5 == 0 && !LocalSettings._FirstRun && !LocalSettings._DisableMainOnTop && CurrentData.RecentBlockedProcesses.Count == 0 && !_exitRequested)
                        {
                            if (InvokeRequired)
                                BeginInvoke(new MainOnTopDelegate(MainOnTop));
                            else
                                MainOnTop();
                        }

                        if (counter % 10 == 0)
                            _utilities.DetectTCPApps();
                    }

                    counter++;
                    if (counter == 600)
                        counter = 0;
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }

        private void MaintenanceLoop()
        {
            try
            {
                CurrentData.BuildWebAppsAndVulnerableAppsLists();
                int ticks = 0;
                int intervals = 0;

                while (!_isClosing)
                {
                    Thread.Sleep(5000);

                    try
                    {
                        _maintenanceCoordinator?.RunIfDue();
                    }
                    catch (Exception ex)
                    {
                        DeveloperLog.LogError("" + ex.Message + "" + ex.StackTrace);
                    }

                    if (ticks == 0 && intervals > 0)
                    {
                        if (intervals % LocalSettings._SnapshotScanTimerInterval == 0 && LocalSettings._EnableSiriusGPT && LocalSettings._SnapshotScanTimer)
                        {
                            ScannerService.RunScheduledSnapshotScan();
                            DeveloperLog.LogInfo("" + DateTime.Now.ToString());
                        }
                        else if (intervals % 12 == 0)
                        {
                            CurrentData.CleanupAttackChainStorageItems();
                            if (!(LocalSettings._EnableSiriusGPT && LocalSettings._CyberLockPro && LocalSettings._SnapshotScanTimer))
                            {
                                CSM.Get().CleanupWhitelist();
                                DeveloperLog.LogInfo("" + DateTime.Now.ToString());
                            }
                        }

                        if (intervals % 48 == 0 && Utilities.GetRandom(1, 4) == 1)
                        {
                            SQL.UpdateLandeRenVariablesFromSQLDatabase();
                            DeveloperLog.LogInfo("" + DateTime.Now.ToString());
                            LocalSettings._TCPPIDList.Clear();
                        }
                    }

                    if (ticks == 12 && intervals == 0 && LocalSettings._EnableSiriusGPT)
                        ScannerService.RunScheduledSnapshotScan();

                    if (!LocalSettings._CyberLockPro && ticks == 36 && intervals == 0)
                    {
                        if (InvokeRequired)
                            BeginInvoke(new MethodInvoker(CheckTrialStatus));
                        else
                            CheckTrialStatus();
                    }

                    ticks++;
                    if (ticks == 60)
                    {
                        intervals++;
                        ticks = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }

        private void AutoToggle(VSMode mode)
        {
            try
            {
                if (!LocalSettings._ManuallyDeactivatedShieldClicked)
                {
                    if (mode == VSMode.SmartOFF)
                    {
                        if (LocalSettings._USBSupport && _usbDriveCount > 0 && !LocalSettings._ManuallyDeactivatedUSB)
                        {
                            SetMode(VSMode.SmartON);
                        }
                        else
                        {
                            if (!LocalSettings._ManuallyDeactivatedUSB & Utilities.BrowserProcessIsRunning())
                                SetMode(VSMode.SmartON);

                            if (LocalSettings._BrowserFocus && CurrentData.IsATogglingWebApp(Utilities.GetForegroundProcessName().ToLower()))
                                SetMode(VSMode.SmartON);
                        }
                    }
                    else if (mode == VSMode.SmartON)
                    {
                        if (!LocalSettings._StayActive & !Utilities.BrowserProcessIsRunning() && !(LocalSettings._USBSupport && _usbDriveCount > 0 && !LocalSettings._ManuallyDeactivatedUSB))
                            SetMode(VSMode.SmartOFF);
                        else if (LocalSettings._USBSupport && _usbDriveCount > 0 && !pbShieldProgressBar.Visible)
                            lbUSB.Visible = true;
                    }
                    else if (mode == VSMode.AlwaysOFF)
                    {
                        if (LocalSettings._BrowserFocus && CurrentData.IsATogglingWebApp(Utilities.GetForegroundProcessName().ToLower()))
                            SetMode(VSMode.AlwaysON);
                    }
                }
                else if (LocalSettings._BrowserFocus & !LocalSettings._UserClickedNo & !_browserFocusPromptOpen)
                {
                    _browserFocusPromptOpen = true;

                    if (CurrentData.IsATogglingWebApp(Utilities.GetForegroundProcessName().ToLower()))
                    {
                        if (mode == VSMode.SmartOFF || mode == VSMode.AlwaysOFF)
                        {
                            if (MessageBox.Show(new Form { TopMost = true }, CurrentData.RM.GetString(""), CurrentData.RM.GetString(""), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                            {
                                LocalSettings._ManuallyDeactivatedShieldClicked = false;
                                LocalSettings._UserClickedNo = false;

                                if (mode == VSMode.SmartOFF)
                                    SetMode(VSMode.SmartON);
                                else if (mode == VSMode.AlwaysOFF)
                                    SetMode(VSMode.AlwaysON);
                            }
                            else
                            {
                                LocalSettings._UserClickedNo = true;
                            }
                        }
                        else
                        {
                            LocalSettings._ManuallyDeactivatedShieldClicked = false;
                        }
                    }

                    _browserFocusPromptOpen = false;
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }
    }
}
