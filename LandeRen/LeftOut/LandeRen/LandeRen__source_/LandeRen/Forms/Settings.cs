/*
 * Copies the state of the form's checkboxes, spinners, combo boxes, slider and text fields into
 * the static LocalSettings values and then writes them out with SaveSettingsToFile. It also closes
 * any of the form's five context menus that are showing, and lets the user drag the form. Dragging
 * works in three steps: a left-button press records where the form was grabbed and sets
 * isMouseDown, each move repositions the form while that flag is set, and releasing the button
 * clears it.
 */
using LandeRen.API;
using LandeRen.Features.BackupRestore;
using LandeRen.Features.Emails;
using LandeRen.Features.Firewall;
using LandeRen.Features.Messaging;
using LandeRen.Features.OSUtilities;
using LandeRen.Features.RuleManagement;
using LandeRen.Features.Services;
using LandeRen.Main_Panel;
using LandeRen.Properties;
using LandeRen.Watchdogs;
using Features.Integrity_Checkers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Windows.Forms;

namespace LandeRen
{
    internal partial class Settings : Form
    {


        /// <summary>
        /// Every value is assigned before SaveSettingsToFile runs. If any step throws, the save is
        /// skipped and the error is only logged, but the values already assigned stay in
        /// LocalSettings in memory.
        /// </summary>
        private void InsertSettingsToFile()
        {
            try
            {
                LocalSettings._UpdateNotify = chbUpdateNotification.Checked;
                LocalSettings._Messages = chbMessages.Checked;
                LocalSettings._DenyByDefault = chbDenyByDefault.Checked;
                LocalSettings._AllowByDigitalSignatureUntilReactivation = chbAllowByDigitalSignatureUntilReactivate.Checked;
                LocalSettings._USBSupport = chbActivateOnUSBPlugIn.Checked;
                LocalSettings._BrowserFocus = chbActivateOnBrowserFocus.Checked;
                LocalSettings._AutoReactivate = chbAutoReactivateAfterDefinedSeconds.Checked;
                // Casting the spinner's decimal value to int drops any fractional part.
                LocalSettings._ReactivateSeconds = (int)nudAutoReactivate.Value;
                LocalSettings._AutoDeactivate = chbAutoDeactivate.Checked;
                // The spinner is in minutes and the setting is in seconds, so 2 becomes 120 and
                // 1.5 becomes 90.
                LocalSettings._DeactivateSeconds = (int)(nudAutoDeactivate.Value * 60);
                LocalSettings._NotifyIfVSisOFF = chbNotifyIfVSisOFF.Checked;
                LocalSettings._NotifyIfVSisOFFMinutes = (int)nudNotifyIfVSisOFF.Value;
                LocalSettings._AutoCleanTempFolders = chbAutoCleanTempFolders.Checked;
                LocalSettings._ScanChildProcesses = chbScanChildProcesses.Checked;
                LocalSettings._AllowByParentID = chbAllowByParentID.Checked;
                LocalSettings._EnableAntiExploit = chbEnableAntiExploit.Checked;
                
                LocalSettings._DarkMode = chbDarkMode.Checked;
                LocalSettings._AutoPositionShield = chbPositionShield.Checked;
                LocalSettings._AlwaysOnTop = chbAlwaysOnTop.Checked;
                LocalSettings._HideShieldinFullScreen = chbHideInFullScreen.Checked;
                LocalSettings._EnableSandboxButton = chbEnableSandboxButton.Checked;
                // Three states are packed into one number. It is 0 whenever the shield menu is
                // off, whatever the combo shows, and 1 when the first combo entry is selected. Any
                // other index gives 2, including -1 when nothing is selected.
                if (chbEnableShieldMenu.Checked)
                {
                    if (cbbEmailClientLinks.SelectedIndex == 0)
                    {
                        LocalSettings._EmailClientLinks = 1;
                    }
                    else
                    {
                        LocalSettings._EmailClientLinks = 2;
                    }
                }
                else
                {
                    LocalSettings._EmailClientLinks = 0;
                }
                LocalSettings._EnableCountdownTimer = chbEnableCountdownTimer.Checked;
                LocalSettings._UserPromptDisplayTime = (int)nudUserPromptDisplayTime.Value;
                LocalSettings._FlashLandeRenOnBlock = chbFlashLandeRenOnBlock.Checked;
                LocalSettings._NumberOfShieldFlashes = (int)nudNumberOfShieldFlashes.Value;
                LocalSettings._SimpleRightClick = chbAlwaysAllowRightClick.Checked;
                LocalSettings._RequireCaptcha = chbRequireCaptchaAfterIgnore.Checked;
                LocalSettings._Opacity = tbOpacity.Value;
                // The raw combo index is stored, so it is -1 when nothing is selected.
                LocalSettings._SiriusGPTAutoAllow = cbbSiriusGPTAutoAllow.SelectedIndex;
                LocalSettings._ShowSiriusGPTTrayIcon = chbShowSiriusGPTTrayIcon.Checked;
                LocalSettings._SnapshotScanTimer = chbSnapshotScanTimer.Checked;
                // The interval comes from the combo's displayed text, not from its selected index.
                LocalSettings._SnapshotScanTimerInterval = SetSnapshotScanTimerInterval(cbbSnapshotScanTimerInterval.Text);
                LocalSettings._NotifyNotSafeItems = chbNotifyNotSafeItems.Checked;
                LocalSettings._CreateFirewallRules = chbCreateFirewallRules.Checked;
                // The firewall status is taken from GetFirewallStatus when saving rather than from
                // a control.
                LocalSettings._FirewallStatus = GetFirewallStatus();
                LocalSettings._DisableLeftClick = chbDisableLeftClick.Checked;
                LocalSettings._ManagementConsolePassword = chbManagementConsolePassword.Checked;
                LocalSettings._BackupWhitelist = chbBackupWhitelist.Checked;
                LocalSettings._BackupSettings = chbBackupSettings.Checked;
                LocalSettings._OnPremiseWMC = txtOnPremiseWMC.Text;
                LocalSettings._CustomProxy = chbCustomProxy.Checked;
                LocalSettings._ProxyAddress = txtProxyAddress.Text;
                LocalSettings._ProxyPort = txtProxyPort.Text;
                LocalSettings._ProxyType = cbbProxyType.Text;
                // Repositioning happens before saving, so if it throws, the catch skips
                // SaveSettingsToFile.
                if (LocalSettings._AutoPositionShield)
                {
                    _Main.AutoPositionShield();
                }
                LocalSettings.SaveSettingsToFile();
                
                
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller gets no sign that saving
                // failed.
                DeveloperLog.LogError("In Settings.cs / InsertSettingsToFile. An error occured while updating settings file: Exception Message " + ex.Message + " Stack " + ex.StackTrace);
            }

        }

        private void ClearAllContextMenus()
        {
            // This list must stay the same as the one in isAnyContextMenuOpened. Only menus that
            // are currently visible get closed.
            var listOfMenus = new ContextMenuStrip[] { mnuWhitelist, mnuUserLog, mnuCommandLine, mnuQuarantine, mnuAttackChains };

            foreach(var menu in listOfMenus)
            {
                if (menu.Visible)
                {
                    menu.Close();
                }
            }
        }

        private bool isAnyContextMenuOpened()
        {
            // Returns true if at least one of the five menus is visible, otherwise false.
            return new [] { mnuWhitelist, mnuUserLog, mnuCommandLine, mnuQuarantine, mnuAttackChains }.Any(menu => menu.Visible);
        }

        private void Form_MouseDown(MouseEventArgs c)
        {
            // If it's not the left mouse button, don't initiate a drag operation
            if (c.Button != MouseButtons.Left)
                return;
            // Only a left-button press starts a drag, so releasing any button while no drag is
            // active has no effect.
            isMouseDown = true;
            // The press point is relative to the form, which makes it the offset of the grab point
            // from the form's corner.
            lastCursorPosition = new Point(c.X, c.Y);
        }

        private void Form_MouseMove()
        {
            if (!isMouseDown)
                return;

            // Cursor.Position is in screen coordinates. Subtracting the grab offset keeps the
            // grabbed point under the cursor, so a cursor at (300,200) with an offset of (10,5)
            // puts the form at (290,195).
            var currentCursorPosition = Cursor.Position;

            this.Location = new Point(
                currentCursorPosition.X - lastCursorPosition.X,
                currentCursorPosition.Y - lastCursorPosition.Y
            );
        }

        private void Form_MouseUp()
        {
            // Clearing the flag makes later mouse moves return early until the next left-button
            // press.
            isMouseDown = false;
        }
    }
}
