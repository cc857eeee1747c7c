/*
 * Manages the protection mode of the main window and how that mode is shown. SetMode stores the
 * mode in CurrentData, runs the auto-reactivate and notify handlers, then refreshes the label,
 * shield image, tray icon and menu. It also persists the mode when CurrentData.OnMode accepts it.
 * CheckConflictingWindow looks for a window by title and offers once per appearance to switch an
 * ON mode to its OFF counterpart; the _conflictingWindowHandled flag is cleared only once that
 * window is gone. MainOnTop sets visibility and topmost state from the hide settings and
 * full-screen detection, and RefreshModeDisplay restores the saved mode and opacity on the UI
 * thread. Every method here catches exceptions and logs the message and stack trace instead of
 * rethrowing.
 */
using System;
using System.ServiceProcess;
using System.Diagnostics;
using System.Resources;
using Microsoft.Win32;
using System.Management;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Windows.Forms;
using LandeRen;
using NetFwTypeLib;
using System.IO.Compression;
using System.Security.Policy;
using System.Text;
using System.CodeDom.Compiler;
using LandeRen.API;
namespace CyberLock
{
    internal partial class Main : Form
    {
        /// <summary>
        /// Meant to be called repeatedly; the _conflictingWindowHandled field carries state between
        /// calls so the user is prompted once per appearance of the window, not on every call.
        /// </summary>
        private void CheckConflictingWindow(VSMode mode)
        {
            try
            {
                // Systems older than version 10 search for a different window title and show a
                // different message text; otherwise the two branches behave the same.
                if(Convert.ToInt32(LocalSettings._OSVersion) < 10)
                {
                    // FindWindow with a null class name matches on the window title alone; a
                    // nonzero result means a matching top-level window exists.
                    int num = (int)NativeMethods.FindWindow(null, df.cfj("QJ>v\u0003c\n\u0015|\bQJ>v\u0017QJ>v?/Q\u0015|\nc%\u000fvv2&.,%60{n1!QJ>v\u0003c\b'\"8?Y/?>$tv{,8,>b~g+*%y~",3));
                    // Both operands are plain bools, so the non-short-circuit & gives the same
                    // result as &&.
                    if((num != 0) & !this._conflictingWindowHandled)
                    {
                        // Set before the dialog is shown, so a later call does not prompt again
                        // while the window stays open, whether the user answers Yes or No.
                        this._conflictingWindowHandled = true;
                        // Modes other than SmartON and AlwaysON still mark the window as handled
                        // but show no prompt.
                        if(mode == VSMode.SmartON || mode == VSMode.AlwaysON)
                        {
                            // A TopMost owner form makes the message box appear above other
                            // windows; the body is two resource strings separated by a blank line.
                            if(MessageBox.Show(new Form
                            {
                                TopMost = true
                            }, CurrentData.RM.GetString(df.cfj("QJ>v\u0003v\n\u000b#\u000bQJ>v\u0017QJ>v?/Q\u0015|\nc|;X//{?g$w>3X6;~y~#%4?=!~m!6lu\u00019u+i~7=&kt?8< ",6)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(df.cfj("QJ>v\u0003c\n\u0015|\bQJ>v\u0017QJ>v?/Q\u0015|\nc%\u000fvv2&.,%60{n1!QJ>v\u0003t\u0015\u0017 \u001fA\u0019'$x}g#w9?/O81(8~m%&$?y}c}",2)), CurrentData.RM.GetString(df.cfj("QJ>v\u0003c\n\u0015|\bQJ>v\u0017QJ>v?/Q\u0015|\nc|;X//{?g$w>3X6;~y~#%4?=!~m!6lu\u00019u+i~7=&(xugdr7?)#v-)=|y%%y|i|r",8)), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                            {
                                // Recorded before the mode change so other code can tell that the
                                // user turned the shield off.
                                LocalSettings._ManuallyDeactivatedShieldClicked = true;
                                // Each ON mode maps to its matching OFF mode: SmartON becomes
                                // SmartOFF and AlwaysON becomes AlwaysOFF.
                                if(mode == VSMode.SmartON)
                                {
                                    this.SetMode(VSMode.SmartOFF);
                                }
                                else if(mode == VSMode.AlwaysON)
                                {
                                    this.SetMode(VSMode.AlwaysOFF);
                                }
                            }
                        }
                    }
                    // Clearing the flag when the window is gone means its next appearance triggers
                    // a new prompt.
                    if(num == 0)
                    {
                        this._conflictingWindowHandled = false;
                    }
                }
                else
                {
                    // Same lookup as above for version 10 and later, with a different title.
                    int num2 = (int)NativeMethods.FindWindow(null, df.cfj("QJ>v\u0003c\n\u0015|\bQJ>v\u0017QJ>v?/Q\u0015|\nc%\u000fvv2&.,%60{n1!QJ>v\u0003c\b'\"8?Y/?>$tv{,8,>b~g+*%y|;{2k+\"2%G.g%$4*4lz<&${c}r?&)}K0018=~$68",5));
                    if((num2 != 0) & !this._conflictingWindowHandled)
                    {
                        this._conflictingWindowHandled = true;
                        if(mode == VSMode.SmartON || mode == VSMode.AlwaysON)
                        {
                            if(MessageBox.Show(new Form
                            {
                                TopMost = true
                            }, CurrentData.RM.GetString(df.cfj("QJ>v\u0003v\n\u000b#\u000bQJ>v\u0017QJ>v?/Q\u0015|\nc|;X//{?g$w>3X6;~y~#%4?=!~m!6lu\u00019u+i~7=&kt?8< ",0)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(df.cfj("QJ>v\u0003c\n\u0015|\bQJ>v\u0017QJ>v?/Q\u0015|\nc%\u000fvv2&.,%60{n1!QJ>v\u0003t\b\"#%A\u0019'$x}g#w9?/O81(8~m%&$?y|;p!&-i,}6(5 %}i>9'&v&,~\u0014",6)), CurrentData.RM.GetString(df.cfj("QJ>v\u0003c\n\u0015|\bQJ>v\u0017QJ>v?/Q\u0015|\nc%\u000fvv2&.,%60{n1!QJ>v\u0003t\b\"#%A\u0019'$x}g#w9?/O81(8~m%&$?y|;p!&-i,}6(5 %}i>9'&v&,~\u0014(2t|~ ?)#}$ ?62h}~g`4,tb~",6)), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                            {
                                LocalSettings._ManuallyDeactivatedShieldClicked = true;
                                if(mode == VSMode.SmartON)
                                {
                                    this.SetMode(VSMode.SmartOFF);
                                }
                                else if(mode == VSMode.AlwaysON)
                                {
                                    this.SetMode(VSMode.AlwaysOFF);
                                }
                            }
                        }
                    }
                    if(num2 == 0)
                    {
                        this._conflictingWindowHandled = false;
                    }
                }
            }
            catch(Exception ex)
            {
                // Failures are logged with message and stack trace, and the next call simply tries
                // again.
                DeveloperLog.LogError(df.cfj(".;}\u0011c\u0019 ,9k|-/ \" {dp\t$m*/mw-0($bv2:",1) + ex.Message + df.cfj("x8{l\u000f",5) + ex.StackTrace);
            }
        }

        /// <summary>
        /// The checks run in priority order: the hide setting wins over everything, then
        /// full-screen detection, then the normal show path.
        /// </summary>
        internal void MainOnTop()
        {
            try
            {
                if(LocalSettings._HideShield)
                {
                    // When the shield is hidden, TopMost is also cleared so a hidden window does
                    // not keep its topmost state.
                    this.Visible = false;
                    if(TopMost)
                    {
                        TopMost = false;
                    }
                    return;
                }
                // The full-screen check runs only when the shield is not hidden by setting.
                bool flag = FullScreenDetector.IsAnotherAppFullScreen();
                if(LocalSettings._HideShieldinFullScreen & flag)
                {
                    this.Visible = false;
                    return;
                }
                // Another app is full screen but hiding is off, so visibility and TopMost are left
                // exactly as they were.
                if(flag)
                {
                    return;
                }
                this.Visible = true;
                // TopMost is only raised here; when _AlwaysOnTop is false the current value is
                // left unchanged.
                if(LocalSettings._AlwaysOnTop)
                {
                    TopMost = true;
                }
            }
            catch(Exception ex)
            {
                DeveloperLog.LogError(df.cfj("x8{l\u000f\u001e7t\u0015$y s) w$p ;2u6b7e<}8v=}}9q77dap\u001f!z k$~4#\";v\u0010",4) + ex.Message + df.cfj("x8{l\u000f",3) + ex.StackTrace);
            }
        }

        /// <summary>
        /// _UpdateVSMode acts as a one-shot skip: when it is false, a call does no refresh and sets
        /// it back to true, so the following call refreshes normally.
        /// </summary>
        private void RefreshModeDisplay()
        {
            try
            {
                if(LocalSettings._UpdateVSMode)
                {
                    Action action = new Action(this.RestoreSavedMode);
                    Action action2 = new Action(this.ApplyOpacitySetting);
                    // From a worker thread, both actions are queued on the UI thread in order and
                    // the method returns before they run; on the UI thread they run at once.
                    if(base.InvokeRequired)
                    {
                        BeginInvoke(action);
                        BeginInvoke(action2);
                    }
                    else
                    {
                        action.Invoke();
                        action2.Invoke();
                    }
                }
                else
                {
                    LocalSettings._UpdateVSMode = true;
                }
            }
            catch(Exception ex)
            {
                DeveloperLog.LogError(df.cfj("3{f|\u0014c~c9exgc~c9apcexwb~cey/}rcepf{uedcubxqbf\"",7) + ex.Message + df.cfj("x8{l\u000f",5) + ex.StackTrace);
            }
        }

        /// <summary>
        /// CurrentData.Mode is set first, so the two handlers and the UI update all see the new
        /// mode.
        /// </summary>
        internal void SetMode(VSMode currentMode)
        {
            CurrentData.Mode = currentMode;
            HandleAutoReactivateOption(currentMode);
            HandleNotifyOFFOption(currentMode);
            UpdateUIForModeChange(currentMode);
            // Only modes accepted by CurrentData.OnMode are written to both LocalSettings and
            // VSSettings; other modes change the current state but not the saved one.
            if(CurrentData.OnMode(currentMode))
            {
                LocalSettings._SavedMode = (int)currentMode;
                VSSettings.SetIntegerItem("SavedMode", (int)currentMode); // the key LocalSettings keeps _SavedMode under
            }
        }

        internal void UpdateUIForModeChange(VSMode currentMode)
        {
            // After closing has begun, the method returns without touching any control.
            if(this._isClosing)
            {
                return;
            }
            try
            {
                // While BlinkTimer runs, this call is dropped rather than deferred, so the new
                // mode is not shown until a later call.
                if(this.BlinkTimer.Enabled)
                {
                    return;
                }
                // Expired and DisableProtection show the grey shield and expired tray icon;
                // AutoPilot, SmartON and AlwaysON show blue with the on icon; Training and any
                // other mode show red with the off icon.
                if(currentMode == VSMode.Expired)
                {
                    this._noCopyLabel.Text = CurrentData.RM.GetString(df.cfj("{'~w{v~ v2=e\u00178:\u0014t",3));
                    this.pbShield.Image = CyberLock.Properties.Resources.gadgetgrey;
                    this.TrayIcon.Icon = CyberLock.Properties.Resources.expiredtrayicon;
                }
                else if(currentMode == VSMode.DisableProtection)
                {
                    this._noCopyLabel.Text = CurrentData.RM.GetString(df.cfj("4}x\u007f04}x\u007f",5));
                    this.pbShield.Image = CyberLock.Properties.Resources.gadgetgrey;
                    this.TrayIcon.Icon = CyberLock.Properties.Resources.expiredtrayicon;
                }
                else if(currentMode == VSMode.AutoPilot)
                {
                    this._noCopyLabel.Text = CurrentData.RM.GetString(df.cfj("4}x\u007f\u0005v\u007fk8c~2&\"",7));
                    this.pbShield.Image = CyberLock.Properties.Resources.gadgetblue;
                    this.TrayIcon.Icon = CyberLock.Properties.Resources.ontrayicon;
                }
                else if(currentMode == VSMode.SmartON || currentMode == VSMode.AlwaysON)
                {
                    this._noCopyLabel.Text = CurrentData.RM.GetString(df.cfj("4}x\u007f\u0005v\u007fk8c~2&\"",7));
                    this.pbShield.Image = CyberLock.Properties.Resources.gadgetblue;
                    this.TrayIcon.Icon = CyberLock.Properties.Resources.ontrayicon;
                }
                else if(currentMode == VSMode.Training)
                {
                    this._noCopyLabel.Text = CurrentData.RM.GetString(df.cfj("4}x\u007f04}x\u007f",5));
                    this.pbShield.Image = CyberLock.Properties.Resources.gadgetred;
                    this.TrayIcon.Icon = CyberLock.Properties.Resources.offtrayicon;
                }
                else
                {
                    this._noCopyLabel.Text = CurrentData.RM.GetString(df.cfj("{'~w{v~ v2=e\u00178:\u0014t",2));
                    this.pbShield.Image = CyberLock.Properties.Resources.gadgetred;
                    this.TrayIcon.Icon = CyberLock.Properties.Resources.offtrayicon;
                }
                // The bold font shrinks as the label grows: for example, a 9-character text gets
                // 8.25 pt, 10 or 11 characters get 6.75 pt, and 12 or more get 5.25 pt.
                if(this._noCopyLabel.Text.Length < 10)
                {
                    this._noCopyLabel.Font = new System.Drawing.Font(df.cfj("~~{hyv",8), 8.25f, System.Drawing.FontStyle.Bold);
                }
                else if(this._noCopyLabel.Text.Length < 12)
                {
                    this._noCopyLabel.Font = new System.Drawing.Font(df.cfj("~~{hyv",8), 6.75f, System.Drawing.FontStyle.Bold);
                }
                else
                {
                    this._noCopyLabel.Font = new System.Drawing.Font(df.cfj("~~{hyv",8), 5.25f, System.Drawing.FontStyle.Bold);
                }
                // The menu is updated last, after the label text, shield image and tray icon have
                // been set for the same mode.
                this.UpdateMenuItem(currentMode);
            }
            catch(Exception ex)
            {
                DeveloperLog.LogError(df.cfj("x8{l\u000f",5) + ex.Message + df.cfj("x8{l\u000f",2) + ex.StackTrace);
            }
        }
    }
}
