/*
 * Timer, blink, reminder and update handlers for the shield form: they place the form on screen,
 * run the update check and silent installer, show and hide the progress bar, flash the tray icon,
 * and switch protection modes in response to idle time, a reactivation countdown and an
 * off-reminder. Calls that can come from another thread hop onto the UI thread with BeginInvoke
 * before touching controls. The handlers share several fields: `_idleDeactivated` lets the idle
 * timer switch to Training without the off-reminder firing. `_currentIcon` and `BlinkTimer.Tag`
 * carry the blink state between ticks. `LocalSettings._SavedMode` is the mode every restore path
 * returns to.
 */
using System;
using LandeRen.API;
using System.Text;
using System.Security;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using Newtonsoft.Json.Linq;
using CyberLock.Properties;
using System.Net.Http.Headers;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Policy;
using System.Timers;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using System.Net.NetworkInformation;

using System.Data;
using System.Data.SQLite;


using log4net;
namespace CyberLock
{
    internal partial class Main : Form
    {
        /// <summary>
        /// Puts the form at the saved position, or at the bottom-right corner of the working area
        /// of the screen that contains point (0,0) when either saved coordinate falls outside it.
        /// Example: a 1920x1040 working area and a 200x100 form give a limit of 940 for top and
        /// 1720 for left, so a saved top of -5 resets both values to (1720, 940). The position is
        /// then saved again, so a corrected value replaces the bad one.
        /// </summary>
        internal void ManualPostionShield()
        {
            var WorkingArea = Screen.GetWorkingArea(new Point(0, 0));
            var bottomtop = WorkingArea.Height - this.Height;
            var rightleft = WorkingArea.Width - this.Width;
            // Both coordinates are reset together even when only one is out of range, which keeps
            // the form fully inside the area.
            if (LocalSettings._FormTop < 0 || LocalSettings._FormTop > bottomtop || LocalSettings._FormLeft < 0 || LocalSettings._FormLeft > rightleft)
            {
                LocalSettings._FormTop = bottomtop;
                LocalSettings._FormLeft = rightleft;
            }
            Location = new Point(LocalSettings._FormLeft, LocalSettings._FormTop);
            VSSettings.SetIntegerItem("FormLeft", LocalSettings._FormLeft);
            VSSettings.SetIntegerItem("FormTop", LocalSettings._FormTop);
        }

        /// <summary>
        /// Asks the update service for a download location and, if one is returned, offers to
        /// update now. Any exception is logged as #315 rather than shown.
        /// </summary>
        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        void CheckForVSUpdate()
        {
            //update available?
            try
            {
                string DownloadURL;

                DownloadURL = Utilities.CheckForUpdate();

                // A result of two characters or fewer is treated as "no update available"; a
                // longer result is the download location and is shown in the prompt.
                if (DownloadURL.Length > 2)
                {
                    //yes
                    if (System.Windows.Forms.MessageBox.Show(CurrentData.RM.GetString("UpdateAvailable_a") + DownloadURL + CurrentData.RM.GetString("NewVer_c") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("UpdateNow"), CurrentData.RM.GetString("VSUpdate_Capt"), System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        // Both tray icons are hidden before the update handler runs, so none is
                        // left in the tray while the update proceeds.
                        this.TrayIcon.Visible = this.SiriusGPTTrayIcon.Visible = false;
                        BackgroundWorkerUpdateCheckHandler();
                    }
                }
            }
            catch (Exception ex)
            {
                {
                    DeveloperLog.LogError("#315: " + ex.Message + " : " + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Asks whether to replace the installed program and returns true only on Yes, hiding both
        /// tray icons in that case. The owner is a new topmost form, so the dialog shows above
        /// other windows.
        /// </summary>
        internal bool upgradingCyberLockPrompt()
        {
            var frm = new Form() { TopMost = true };

            if (System.Windows.Forms.MessageBox.Show(frm, CurrentData.RM.GetString("ConfirmReplace01") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("ConfirmReplace02") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("UpdateNow"), CurrentData.RM.GetString("ConfirmReplace02"), System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                this.TrayIcon.Visible = this.SiriusGPTTrayIcon.Visible = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Downloads the installer and runs it silently, then exits the application. When the
        /// download yields no path, the user chooses Abort to exit the process with code -1, Ignore
        /// to give up and keep running, or Retry to try again with a fresh downloader.
        /// </summary>
        void DownloadAndInstallUpdate(bool updatetemp)
        {
            //download and install update
            try
            {
                DialogResult DLResult = DialogResult.Retry;
                // The loop only repeats through the Retry branch. Every other path leaves it with
                // break, Close or exit.
                while (DLResult == DialogResult.Retry)
                {
                    using (UpdateDownloader updateDownloader = new UpdateDownloader())
                    {
                        string localpath = null;

                        // `updatetemp` selects the begin/end download pair instead of a single
                        // Download call. An exception from EndDownload is swallowed and leaves
                        // `localpath` null, which leads to the failure prompt below.
                        if (updatetemp)
                        {
                            updateDownloader.BeginDownload();
                            try
                            {
                                localpath = updateDownloader.EndDownload();
                            }
                            catch (Exception) { }
                        }
                        else
                        {
                            localpath = updateDownloader.Download();
                        }
                        if (localpath == null)
                        {
                            // All three buttons are handled below, so this branch never falls
                            // through to starting the installer with a null path.
                            DLResult = MessageBox.Show(CurrentData.RM.GetString("UpdateFailedCloseNow") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("UpdateReleaseSite") + Environment.NewLine + CurrentData.RM.GetString("TimeoutOpenSite") + Environment.NewLine + CurrentData.RM.GetString("UpdateFailedCloseNow"), CurrentData.RM.GetString("UpdateFailedCloseNow"), System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Hand);
                            if (DLResult == DialogResult.Abort)
                            {
                                Close();
                                Environment.Exit(-1);
                            }
                            if (DLResult == DialogResult.Ignore)
                            {
                                break;
                            }
                            if (DLResult == DialogResult.Retry)
                            {
                                // continue ends the current `using` block, so the old downloader
                                // is disposed before a new one is created.
                                continue;
                            }
                        }

                        // updated installer
                        Process.Start(new ProcessStartInfo() { FileName = localpath, Arguments = "/VERYSILENT", RedirectStandardOutput = true, UseShellExecute = false, CreateNoWindow = true });
                        // The form is closed and the application exits right after the installer
                        // process starts. The loop is left either way.
                        Close();
                        Application.Exit();
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                DeveloperLog.LogError("#312: " + e.Message + " : " + e.StackTrace);
            }
        }

        /// <summary>
        /// Hides the progress bar from any thread. It does nothing before the window handle exists,
        /// because BeginInvoke needs a handle.
        /// </summary>
        internal void HideProgressBar()
        {
            try
            {
                if (this.IsHandleCreated)
                {
                    if (this.InvokeRequired)
                        this.BeginInvoke(new HideShieldProgressBarDelegate(HideShieldProgressBar));
                    else
                        HideShieldProgressBar();
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#303: " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The USB label is shown again only if it was visible when the bar appeared and at least
        /// one drive is still counted.
        /// </summary>
        void HideShieldProgressBar()
        {
            try
            {
                if (pbShieldProgressBar.Visible)
                    pbShieldProgressBar.Hide();

                if (_usbLabelWasVisible && _usbDriveCount > 0)
                    lbUSB.Visible = true;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#301: " + ex.Message + " : " + ex.StackTrace);
            }
        }
        

        /// <summary>
        /// Shows the progress bar from any thread, but skips it while the form itself is hidden.
        /// </summary>
        internal void ShowProgressBar()
        {
            try
            {
                if (!this.Visible)
                    return;

                if (this.IsHandleCreated)
                {
                    if (this.InvokeRequired)
                        this.BeginInvoke(new ShowShieldProgressBarDelegate(ShowShieldProgressBar));
                    else
                        ShowShieldProgressBar();
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#304: " + ex.Message + " : " + ex.StackTrace);
            }
        }
      
        void ShowShieldProgressBar()
        {
            try
            {
                // The label's visibility must be recorded before it is hidden, because
                // HideShieldProgressBar restores it from this value.
                _usbLabelWasVisible = lbUSB.Visible;
                //
                lbUSB.Visible = false;

                pbShieldProgressBar.Refresh();
                if (!pbShieldProgressBar.Visible)
                    pbShieldProgressBar.Show();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#299: " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Starts the blink from any thread once the handle exists. The work runs on the UI thread.
        /// </summary>
        void StartBlinkTimer()
        {
            try
            {
                if (this.IsHandleCreated)
                {
                    if (this.InvokeRequired)
                        this.BeginInvoke(new StartBlinkTimerDelegate(StartShieldBlinkTimer));
                    else
                        StartShieldBlinkTimer();
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#316: " + ex.Message + " : " + ex.StackTrace);
            }
        }

        

        /// <summary>
        /// Begins flashing the tray icon unless a blink is already running. Calling it again
        /// mid-blink does not reset the count or overwrite the saved icon.
        /// </summary>
        void StartShieldBlinkTimer()
        {
            try
            {
                //only start if it isn't already started
                if (!BlinkTimer.Enabled)
                {
                    // The current icon is kept so the icon shown between flashes and at the end is
                    // the one in use before the blink.
                    _currentIcon = TrayIcon.Icon;
                    // Tag holds the number of flashes still to show, which BlinkTimerTick counts
                    // down.
                    BlinkTimer.Tag = LocalSettings._NumberOfShieldFlashes;
                    // True means the next tick shows the flash image; false means it shows the
                    // normal icon.
                    _blinkFlashPhase = true;
                    BlinkTimer.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#297: " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Stops the blink from any thread. BlinkTimerTick reaches the stop through here.
        /// </summary>
        void StopBlinkTimer()
        {
            try
            {
                if (this.IsHandleCreated)
                {
                    if (this.InvokeRequired)
                        this.BeginInvoke(new StopBlinkTimerDelegate(StopShieldBlinkTimer));
                    else
                        StopShieldBlinkTimer();
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#267: " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Restores the saved tray icon and clears it, but only when a blink was running. The flash
        /// picture is hidden in every case.
        /// </summary>
        internal void StopShieldBlinkTimer()
        {
            try
            {
                if (BlinkTimer.Enabled)
                {
                    BlinkTimer.Enabled = false;
                    TrayIcon.Icon = _currentIcon;
                    _currentIcon = null;
                }
                pbFlash.Visible = false;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#103: " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Each flash takes two ticks: one showing the flash icon and picture, one restoring the
        /// normal icon and counting down. Example: with three flashes set, ticks run on, off (2
        /// left), on, off (1), on, off (0), and the sixth tick stops the timer.
        /// </summary>
        private void BlinkTimerTick(object sender, System.EventArgs e)
        {
            try
            {
                // The count is read back from Tag on every tick, because Tag is where the
                // remaining count lives between ticks.
                _flashesRemaining = Convert.ToInt32(BlinkTimer.Tag);
                if (_blinkFlashPhase)
                {
                    pbFlash.Visible = true;
                    TrayIcon.Icon = Resources.flashtrayicon;
                }
                else
                {
                    pbFlash.Visible = false;
                    TrayIcon.Icon = _currentIcon;
                    _flashesRemaining -= 1;
                    BlinkTimer.Tag = _flashesRemaining;
                    if (_flashesRemaining == 0)
                        StopBlinkTimer();
                       
                }
                _blinkFlashPhase = !_blinkFlashPhase;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#410: " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Works only when auto-deactivate is on. When idle time passes the threshold, an active
        /// mode is switched to Training and `_idleDeactivated` is set. Once idle time drops below
        /// the threshold, `_SavedMode` is restored.
        /// </summary>
        private void IdleTimerTick(object sender, System.EventArgs e)
        {
            try
            {
                if (!LocalSettings._AutoDeactivate)
                    return;

                if (!_idleDeactivated)
                {
                    //user went idle: switch protection off for now
                    VSMode mode = CurrentData.GetMode();
                    // Only these five modes are switched off for idleness. If the mode is already
                    // Training, nothing changes and the flag stays clear.
                    if ((mode == VSMode.AlwaysON || mode == VSMode.AlwaysOFF || mode == VSMode.SmartOFF || mode == VSMode.SmartON || mode == VSMode.AutoPilot) && Utilities.GetIdleSeconds() > LocalSettings._DeactivateSeconds)
                    {
                        _idleDeactivated = true;
                        SetMode(VSMode.Training);
                    }
                }
                else if (Utilities.GetIdleSeconds() < LocalSettings._DeactivateSeconds)
                {
                    //user is back: restore the saved mode
                    _idleDeactivated = false;
                    SetMode((VSMode)LocalSettings._SavedMode);
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("IdleTimerTick: " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Every call first cancels any pending reactivation, so each mode change restarts the
        /// countdown or drops it. A new countdown starts only when auto-reactivate is on and the
        /// new mode is SmartOFF, AlwaysOFF or AutoPilot.
        /// </summary>
        internal void HandleAutoReactivateOption(VSMode currentMode)
        {
            try
            {
                //cancel timer if on
                if (_reactivateTimer.Enabled)
                    _reactivateTimer.Enabled = false;
                //
                if (LocalSettings._AutoReactivate)
                {
                    //set only if in the  right mode
                    if ((currentMode) == (VSMode.SmartOFF) || (currentMode) == (VSMode.AlwaysOFF) || (currentMode) == (VSMode.AutoPilot))
                    {
                        // The setting is in seconds and the interval in milliseconds; 600 seconds
                        // gives 600000.
                        _reactivateTimer.Interval = LocalSettings._ReactivateSeconds * 1000;
                        _reactivateTimer.Enabled = true;
                        // Starting the countdown clears the earlier "user clicked No" answer.
                        LocalSettings._UserClickedNo = false;
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#301: " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The Elapsed event of a System.Timers timer can run on a worker thread, so the
        /// reactivation is moved onto the UI thread when needed.
        /// </summary>
        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        internal void ReactivateTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ReactivateTimerElapsedDelegate(DoReactivate));
            }
            else
            {
                DoReactivate();
            }
        }

        /// <summary>
        /// Turns protection back on in the saved mode and clears the flag for a manual shield
        /// switch-off. SmartON is restored only while a browser process is running. Any other saved
        /// mode leaves the current mode unchanged.
        /// </summary>
        void DoReactivate()
        {
            try
            {
                LocalSettings._ManuallyDeactivatedShieldClicked = false;
                if ((LocalSettings._SavedMode) == (int)VSMode.AlwaysON)
                {
                    SetMode(VSMode.AlwaysON);
                }
                else
                {
                    if (LocalSettings._SavedMode == (int)VSMode.SmartON)
                    {
                        if (Utilities.BrowserProcessIsRunning())
                        {
                            SetMode(VSMode.SmartON);
                        }
                    }
                    else if ((LocalSettings._SavedMode) == (int)VSMode.AutoPilot)
                    {
                        SetMode(VSMode.AutoPilot);
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#361: " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Restarts the off-reminder each time the mode changes. It is armed only when the option
        /// is on, the new mode is SmartOFF or Training, and the Training mode does not come from
        /// the idle timer.
        /// </summary>
        internal void HandleNotifyOFFOption(VSMode currentMode)
        {
            try
            {
                //cancel timer if on
                if (_notifyOffTimer.Enabled)
                    _notifyOffTimer.Enabled = false;
                //
                if (LocalSettings._NotifyIfVSisOFF && !_idleDeactivated)
                {
                    if ((currentMode) == (VSMode.SmartOFF)||(currentMode)==VSMode.Training)
                    {
                        // The setting is in minutes; 15 minutes gives 15 * 60 * 1000 = 900000 ms.
                        _notifyOffTimer.Interval = LocalSettings._NotifyIfVSisOFFMinutes * 60 * 1000;
                        _notifyOffTimer.Enabled = true;
                    }
                    else  
                        _notifyOffTimer.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#301: " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Moves the reminder onto the UI thread, because the Elapsed event can run off it.
        /// </summary>
        void NotifyTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new NotifyTimerElapsedDelegate(ShowAlert));
            }
            else
            {
                ShowAlert();
            }
        }

        /// <summary>
        /// Runs when the off-reminder fires. It does nothing while idle-deactivated. If another app
        /// is full-screen, protection is restored at once without a prompt; otherwise the user is
        /// asked and the reminder is re-armed if they decline.
        /// </summary>
        void ShowAlert()
        {
            try
            {
                if (_idleDeactivated)
                    return;

                //fs app
                if (FullScreenDetector.IsAnotherAppFullScreen())
                {
                    //full-screen app active: stop the reminder and restore protection without asking
                    _notifyOffTimer.Enabled = false;
                    // From Training the saved mode is restored as stored. Otherwise the saved mode
                    // is mapped to AutoPilot or AlwaysON, and any other value becomes SmartON.
                    if (CurrentData.GetMode() == VSMode.Training)
                    {
                        SetMode((VSMode)LocalSettings._SavedMode);
                    }
                    else if (LocalSettings._SavedMode == (int)VSMode.AutoPilot)
                    {
                        SetMode(VSMode.AutoPilot);
                    }
                    else if (LocalSettings._SavedMode == (int)VSMode.AlwaysON)
                    {
                        SetMode(VSMode.AlwaysON);
                    }
                    else
                    {
                        SetMode(VSMode.SmartON);
                    }
                }
                else
                {
                    //ask to turn back ON
                    if (LocalSettings._NotifyIfVSisOFF)
                    {
                        // The timer is stopped while the modal prompt is open, so it cannot fire
                        // again before the user answers.
                        _notifyOffTimer.Enabled = false;

                        var frm = new Form() { TopMost = true };
                        if (System.Windows.Forms.MessageBox.Show(frm, CurrentData.RM.GetString("WindowState_Fullscreen") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("OffAlert_c"), CurrentData.RM.GetString("AlertTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        {
                            // A Yes uses the same mapping as the full-screen path, so a saved mode
                            // other than AutoPilot or AlwaysON comes back as SmartON.
                            if (LocalSettings._SavedMode == (int)VSMode.AutoPilot)
                            {
                                SetMode(VSMode.AutoPilot);
                            }
                            else if (LocalSettings._SavedMode == (int)VSMode.AlwaysON)
                            {
                                SetMode(VSMode.AlwaysON);
                            }
                            else
                            {
                                SetMode(VSMode.SmartON);
                            }
                        }
                        else
                        {
                              // A No re-enables the timer, so the question comes back after
                              // another interval.
                              _notifyOffTimer.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("#339: " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Tells a single click on the shield from a double click. Each tick adds 100 to the
        /// elapsed count. Once the count reaches the system double-click time, the timer stops and
        /// either the settings page (double) or the shield click action (single) runs on the UI
        /// thread. Example: with a 500 ms double-click time, the decision comes on the fifth tick.
        /// </summary>
        private void SingleMouseClickTimeTick(object sender, System.EventArgs e)
        {
            _clickElapsedMs += 100;

            if (_clickElapsedMs >= SystemInformation.DoubleClickTime)
            {
                _clickTimer.Stop();

                if (_doubleClickDetected)
                {
                    if (this.InvokeRequired)
                    {
                        this.BeginInvoke(new PerformDoubleMouseClickDelegate(OpenSettingsPage));
                    }
                    else
                    {
                        OpenSettingsPage();
                    }
                }
                else
                {
                    if (this.InvokeRequired)
                    {
                        this.BeginInvoke(new PerformSingleMouseClickDelegate(ShieldClicked));
                    }
                    else
                    {
                        ShieldClicked();
                    }
                }
                // The click state is reset after dispatching, so the next click starts a fresh
                // sequence.
                _awaitingFirstClick = true;
                _doubleClickDetected = false;
                _clickElapsedMs = 0;
            }
        }

    }
}
