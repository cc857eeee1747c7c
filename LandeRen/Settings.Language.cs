/*
 * Refreshes every user-visible caption of the settings form from the localized resource lookup
 * held in CurrentData.RM, then re-lays out controls whose positions depend on those captions'
 * widths. The single method first asks CurrentData to set the culture, stops without touching the
 * form if no lookup object exists, and otherwise assigns texts, column headers and menu captions
 * in one pass. It then positions combo boxes, numeric inputs and unit labels next to their labels,
 * refills the fixed-choice combo boxes, and restores the selections and dependent states through
 * other methods of the form. Any exception ends the pass early and is written to the developer
 * log.
 */
namespace CyberLock
{
    using System;

    internal partial class Settings : System.Windows.Forms.Form
    {
        /// <summary>
        /// Can be called more than once, for example after the interface language changes, because
        /// every assignment replaces the previous text and every refilled list is cleared before
        /// being filled again.
        /// </summary>
        private void ApplyLanguage()
        {
            // One try block covers the whole refresh, so a failure in any lookup or assignment
            // stops all later steps; controls already updated keep their new text while the rest
            // keep their old text, and the layout and list steps further down do not run.
            try
            {
                // Culture is set before any lookup so that every GetString call below reads from
                // the same language; reordering this after the first assignment would let early
                // captions come from a different language than later ones.
                CurrentData.SetCulture();
                // With no lookup object there is nothing to read from, so the method leaves the
                // whole form exactly as it was instead of clearing captions; nothing is logged in
                // this case because no exception occurs.
                if (CurrentData.RM == null)
                {
                    return;
                }

                // From here on each caption is read by a key that StringCipher.Decode produces at
                // run time from its two arguments; several controls pass the same arguments and
                // therefore receive the same localized text.
                this.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbHeader.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbRed.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                // The blocked-threat counter is not part of the resource text: the localized
                // label, a decoded separator and the current value of
                // LocalSettings._ThreatsBlocked are joined, so the number shown is the value at
                // the moment this method runs and does not update on its own later.
                lbThreatsBlocked.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2)) + StringCipher.Decode("", 5) + LocalSettings._ThreatsBlocked.ToString();
                // The four search boxes get their prompt text by assigning Text directly, so each
                // call replaces anything the user has typed into them with the localized text.
                txtSearch.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                txtVulnerableAppsSearch.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                txtWebAppsSearch.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                txtSiriusGPTSearch.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                // Buttons that select the settings pages are captioned first; their order here has
                // no effect on layout because none of their widths are read afterwards.
                btnBasic.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                btnAdvanced.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                btnWebApps.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                btnAttackChains.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                btnTweaks.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                btnCustom.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                btnUtility.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                btnWhitelist.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                // Unlike the captions around it, this count is not localized: it is the number of
                // entries in CurrentData.WhiteListedItems at call time, converted with ToString.
                lbWhitelistCount.Text = CurrentData.WhiteListedItems.Count.ToString();
                btnUserLog.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                btnCommands.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                // Same pattern as the whitelist count, taken from CurrentData.CommandLinesItems;
                // both counts are only refreshed when this method runs again.
                lbCommandLinesCount.Text = CurrentData.CommandLinesItems.Count.ToString();
                btnQuarantine.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                btnRules.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                btnManagementConsole.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                btnRegister.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                btnResetWhiteList.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                btnShowAllVulnerableApps.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                btnAddUserVulnerableApp.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                btnShowAllTCPApps.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                btnAddUserWebApp.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                btnEnableCustomFolders.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                btnResetCustomFolders.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                btnPerUserSettings.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                btnUpdate.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                btnClearUserLog.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                btnClearCommandLines.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                btnClearQuarantine.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                btnEnableRules.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                btnCreateRule.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                btnEnableSiriusGPT.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                btnClearFirewallRules.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                btnWebManagementConsole.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                btnResetRegistration.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                btnDefaultSettings.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                // Context menu entries for the grid cells are captioned here along with the
                // controls; these items are not part of the width-based layout that follows.
                CellDeleteWhitelistToolStripMenuItem.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                CellUserLogToolStripMenuItem.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                CellAllowCommandLineToolStripMenuItem.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                CellBlockCommandLineToolStripMenuItem.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                CellAddCommandLineToolStripMenuItem.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                CellEditCommandLineToolStripMenuItem.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                CellDeleteCommandLineToolStripMenuItem.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                CellDeleteAllCommandLineToolStripMenuItem.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                CellRestoreQuarantineToolStripMenuItem.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                CellDeleteQuarantineToolStripMenuItem.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                CellDeleteAllQuarantineToolStripMenuItem.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                // The four labels captioned here are the ones whose widths are compared further
                // down to align the column of combo boxes, so their texts must be assigned before
                // that layout step.
                lbCyberLockMode.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                lbSecurityPosture.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                lbSmartFirewall.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                lbUILanguage.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbUpdateNotify.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lbMessages.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                lbDenybyDefault.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                lbAllowByDigitalSignatureUntilReactivation.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbUSBSupport.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                lbBrowserFocus.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                lbAutoReactivate.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                // The seconds and minutes unit labels get their text here and are later moved to
                // sit right after their numeric inputs, so their final position depends on the
                // widths of both the label before them and the input.
                lbAutoReactivateSeconds.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                lbAutoDeactivate.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lbAutoDeactivateMinutes.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                lbNotifyIfVSisOFF.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbNotifyIfOffMinutes.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                lbAutoCleanTempFolders.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                lbSiriusAntiExploitSettings.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                lbScanChildProcesses.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                lbAllowByParentID.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                lbEnableAntiExploit.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                // Column headers of the data grids are set through HeaderText rather than Text;
                // they take part in no layout calculation in this method.
                dataGridViewTextBoxColumn1.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                dataGridViewTextBoxColumn2.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                dataGridViewTextBoxColumn3.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                dataGridViewTextBoxColumn4.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                dataGridViewTextBoxColumn5.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                dataGridViewTextBoxColumn6.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                dataGridViewTextBoxColumn7.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                dataGridViewTextBoxColumn8.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                dataGridViewTextBoxColumn9.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                // Instruction labels are set like any other caption; their size is not read back,
                // so longer translations are not repositioned by this method.
                lbWebAppsInstructions1.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                lbWebAppsInstructions2.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbWebAppsInstructions3.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                dataGridViewTextBoxColumn10.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                dataGridViewTextBoxColumn11.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                dataGridViewTextBoxColumn12.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                dataGridViewTextBoxColumn13.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                dataGridViewTextBoxColumn14.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                dataGridViewTextBoxColumn15.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                dataGridViewTextBoxColumn16.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                dataGridViewTextBoxColumn17.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                dataGridViewTextBoxColumn18.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                // Display and prompt option labels follow; lbEnableCountdownTimer and
                // lbFlashCyberLockOnBlock among them supply the widths later used to place two of
                // the numeric inputs.
                lbDarkMode.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                lbAutoPositionShield.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                lbAlwaysOnTop.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                lbHideShieldinFullScreen.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lbEnableCountdownTimer.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                lbUserPromptDisplayTime.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                lbFlashCyberLockOnBlock.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lbNumberOfShieldFlashes.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                lbSimpleRightClick.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbRequireCaptcha.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lbCyberLockTransparency.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbWindowsSandboxSettings.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                lbEnableWindowsSandbox.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                lbEnableSandboxButton.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbEmailClientLinks.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                lbCustomFolders.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                lbCustomFoldersInstructions1.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbCustomFoldersInstructions2.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbVSON.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                lbAllow.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                lbVSOFF.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lbBlock.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                // Backup, restore and upload buttons are only captioned here; no state of the
                // whitelist or settings is read or changed by these assignments.
                btnBackupWhitelistToDesktop.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                btnRestoreWhitelistfromFile.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                btnUploadWhitelisttoCloud.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                btnBackupSettingstoDesktop.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                btnRestoreSettingsfromFile.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                btnUploadSettingstoCloud.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                btnClearThreatBlockedCount.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                // Password section captions, including the mismatch message, are assigned
                // unconditionally; whether that message is visible is not decided in this method.
                lbSetCyberLockPassword.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbPassword1.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbPassword2.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbHint.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                btnSetPassword.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                btnClearPassword.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbPasswordsDoNotMatch.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                dataGridViewTextBoxColumn19.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                dataGridViewTextBoxColumn20.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                dataGridViewTextBoxColumn21.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                dataGridViewTextBoxColumn22.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                dataGridViewTextBoxColumn23.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                dataGridViewTextBoxColumn24.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                dataGridViewTextBoxColumn25.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                dataGridViewTextBoxColumn26.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                dataGridViewTextBoxColumn27.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                dataGridViewTextBoxColumn28.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                dataGridViewTextBoxColumn29.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                dataGridViewTextBoxColumn30.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                dataGridViewTextBoxColumn31.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                dataGridViewTextBoxColumn32.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                dataGridViewTextBoxColumn33.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                dataGridViewTextBoxColumn34.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                dataGridViewTextBoxColumn35.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                dataGridViewTextBoxColumn36.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                dataGridViewTextBoxColumn37.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                dataGridViewTextBoxColumn38.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                dataGridViewTextBoxColumn39.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                dataGridViewTextBoxColumn40.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                // These four columns are named after their content rather than numbered, but
                // receive their headers the same way as the numbered columns.
                CommandLinesAction.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                CommandLinesCommandLine.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                CommandLinesProcessPath.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                CommandLinesParentProcessPath.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                dataGridViewTextBoxColumn41.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                dataGridViewTextBoxColumn42.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                dataGridViewTextBoxColumn43.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                dataGridViewTextBoxColumn44.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                dataGridViewTextBoxColumn45.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                dataGridViewTextBoxColumn46.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                dataGridViewTextBoxColumn47.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                dataGridViewTextBoxColumn48.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                dataGridViewTextBoxColumn49.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                dataGridViewTextBoxColumn50.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                dataGridViewTextBoxColumn51.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                // Labels of the rules page; lbAllRules, lbAllowRules, lbBlockRules and lbSimpleDS
                // are later chained left to right using their new widths.
                lbCyberLockRules.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbRulesInstructions1.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                lbRulesInstructions2.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbRulesInstructions3.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                // For a combo box, assigning Text shows the localized text in its edit area; with
                // the DropDownList style Windows Forms only accepts text that matches an existing
                // item, so the visible effect depends on the combo box style set elsewhere.
                cbbRuleset.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                cbbRecentItems.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                lbAllRules.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                lbAllowRules.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                lbBlockRules.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                lbSimpleDS.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lbAddRule.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                btnSaveRuleset.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                btnSaveRulesetCancel.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                btnShareRuleset.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                btnShareRulesetCancel.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                // The instruction and option labels of the assistant page; lbSnapshotScanTimer,
                // lbCreateFirewallRules, lbUnresolvedNotSafeItems and lbWindowsFirewall are
                // measured later to place the controls next to them.
                lbSiriusGPTInstructions1.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lbSiriusGPTInstructions2.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                lbHowSiriusGPTWorks.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                lbShowSiriusGPTTrayIcon.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                lbSnapshotScanTimer.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbNotifyNotSafeItems.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbCreateFirewallRules.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                lbFirewallRulesforNotSafeItems.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lbUnresolvedNotSafeItems.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lbWindowsFirewall.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                lbWindowsFirewallStatus.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                // The last scan time is appended to the localized caption after a decoded
                // separator using the value's own ToString, so its date format is whatever
                // ToString produces under the culture in effect.
                lbLastSnapshotScanTime.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2)) + StringCipher.Decode("", 7) + LocalSettings._LastSnapshotScanTime.ToString();
                // The duration caption is built from four pieces: localized prefix, separator,
                // LocalSettings._LastSnapshotScanDuration formatted with a decoded format string,
                // separator and a localized unit; a format string that does not fit the value
                // makes string.Format throw, which ends the refresh through the catch below.
                lbLastSnapshotScanDuration.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8)) + StringCipher.Decode("", 7) + string.Format(StringCipher.Decode("", 2), LocalSettings._LastSnapshotScanDuration) + StringCipher.Decode("", 7) + CurrentData.RM.GetString(StringCipher.Decode("", 5));
                lbSiriusGPTDescription.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                dataGridViewTextBoxColumn52.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                dataGridViewTextBoxColumn53.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                dataGridViewTextBoxColumn54.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                dataGridViewTextBoxColumn55.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                dataGridViewTextBoxColumn56.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                dataGridViewTextBoxColumn57.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                dataGridViewTextBoxColumn58.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                dataGridViewTextBoxColumn59.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                dataGridViewTextBoxColumn60.HeaderText = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                // Management console, backup and proxy captions are plain text assignments with no
                // dependent layout.
                lbDisableLeftClick.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                lbManagementConsolePassword.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbBackupWhitelist.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                lbBackupSettings.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                lbOnPremiseWebManagementConsole.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbCustomProxy.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbProxy.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                lbProxyPort.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                lbProxyType.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                // Registration captions are assigned here; lblMachineName and lblGUID receive
                // resource text as well, so any machine-specific value they show elsewhere is
                // replaced by the localized text each time this method runs.
                lbRegisterStatus.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbRegisterInfo1.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                lbRegisterInfo2.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                lbRegisterInfo3.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                lbEmail.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbRegCode.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbProError.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lbMachineName.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lblMachineName.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                lbMachineID.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lblGUID.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                lbThankYou1.Text = CurrentData.RM.GetString(StringCipher.Decode("", 1));
                lbWarning.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                lbPatent.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                // File detail captions, including the result labels, are reset to their localized
                // texts, which replaces any result shown there before this call.
                lbFileInsightSiriusGPTResult.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                lbFileInsightFileHashCopiedToClipboard.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                lbFileInsightFileName.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                lbFileInsightFilePath.Text = CurrentData.RM.GetString(StringCipher.Decode("", 0));
                lbFileInsightFileHash.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                lbFileInsightFileSize.Text = CurrentData.RM.GetString(StringCipher.Decode("", 6));
                lbFileInsightFilePublisher.Text = CurrentData.RM.GetString(StringCipher.Decode("", 5));
                lbFileInsightFilePublisherResult.Text = CurrentData.RM.GetString(StringCipher.Decode("", 2));
                lbFileInsightDigitalSignatureVerified.Text = CurrentData.RM.GetString(StringCipher.Decode("", 3));
                lbFileInsightDigitalSignatureVerifiedResult.Text = CurrentData.RM.GetString(StringCipher.Decode("", 7));
                btnFileInsightWhitelistBlacklist.Text = CurrentData.RM.GetString(StringCipher.Decode("", 8));
                btnFileInsightDeleteItem.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));

                // The widest of the four option labels sets a shared column for their combo boxes;
                // for example, widths 80, 120, 95 and 110 give 120, so with lbCyberLockMode.Left
                // at 10 every combo box starts at 10 + 120 + 5 = 135. The widths are read after
                // the captions above, so with auto-sized labels they follow the translated text.
                int maxLabelWidth = Math.Max(lbCyberLockMode.Width, Math.Max(lbSecurityPosture.Width, Math.Max(lbSmartFirewall.Width, lbUILanguage.Width)));
                // Only the first combo box is computed from the label; the other three copy its
                // Left, which keeps them in one vertical line even when a single label is much
                // longer than the rest.
                cbbCyberLockMode.Left = lbCyberLockMode.Left + maxLabelWidth + 5;
                cbbSecurityPosture.Left = cbbCyberLockMode.Left;
                cbbSmartFirewall.Left = cbbCyberLockMode.Left;
                cbbUILanguage.Left = cbbCyberLockMode.Left;
                // The four info pictures form a second column 10 pixels right of the first combo
                // box's right edge, e.g. Left 135 and width 150 give 295; all combo boxes are
                // assumed to share that width, since only the first one is measured.
                pbAboutCyberLockModes.Left = cbbCyberLockMode.Left + cbbCyberLockMode.Width + 10;
                pbAboutSecurityPostures.Left = pbAboutCyberLockModes.Left;
                pbSmartFirewall.Left = pbAboutCyberLockModes.Left;
                pbFlag.Left = pbAboutCyberLockModes.Left;
                // Each numeric input is moved to start exactly at the right edge of its label,
                // keeping its current Top, so only the horizontal position changes; with Left 20
                // and Width 140 the input moves to x = 160.
                nudAutoReactivate.Location = new System.Drawing.Point(lbAutoReactivate.Left + lbAutoReactivate.Width, nudAutoReactivate.Top);
                nudAutoDeactivate.Location = new System.Drawing.Point(lbAutoDeactivate.Left + lbAutoDeactivate.Width, nudAutoDeactivate.Top);
                nudNotifyIfVSisOFF.Location = new System.Drawing.Point(lbNotifyIfVSisOFF.Left + lbNotifyIfVSisOFF.Width, nudNotifyIfVSisOFF.Top);
                // The prompt time input is anchored to lbEnableCountdownTimer, not to
                // lbUserPromptDisplayTime, which is placed after the input as its trailing label a
                // few lines below.
                nudUserPromptDisplayTime.Location = new System.Drawing.Point(lbEnableCountdownTimer.Left + lbEnableCountdownTimer.Width, nudUserPromptDisplayTime.Top);
                nudNumberOfShieldFlashes.Location = new System.Drawing.Point(lbFlashCyberLockOnBlock.Left + lbFlashCyberLockOnBlock.Width, nudNumberOfShieldFlashes.Top);
                // Unit labels are placed from the inputs' new positions, so these lines must stay
                // after the input moves above; continuing the example, an input at 160 with width
                // 50 puts the unit label at 210.
                lbAutoReactivateSeconds.Location = new System.Drawing.Point(nudAutoReactivate.Left + nudAutoReactivate.Width, lbAutoReactivateSeconds.Top);
                lbAutoDeactivateMinutes.Location = new System.Drawing.Point(nudAutoDeactivate.Left + nudAutoDeactivate.Width, lbAutoDeactivateMinutes.Top);
                lbNotifyIfOffMinutes.Location = new System.Drawing.Point(nudNotifyIfVSisOFF.Left + nudNotifyIfVSisOFF.Width, lbNotifyIfOffMinutes.Top);
                lbUserPromptDisplayTime.Location = new System.Drawing.Point(nudUserPromptDisplayTime.Left + nudUserPromptDisplayTime.Width, lbUserPromptDisplayTime.Top);
                lbNumberOfShieldFlashes.Location = new System.Drawing.Point(nudNumberOfShieldFlashes.Left + nudNumberOfShieldFlashes.Width, lbNumberOfShieldFlashes.Top);
                // The email, scan interval and firewall combo boxes follow the same rule as the
                // numeric inputs: their x becomes the label's Left plus Width and their Top is
                // kept.
                cbbEmailClientLinks.Location = new System.Drawing.Point(lbEmailClientLinks.Left + lbEmailClientLinks.Width, cbbEmailClientLinks.Top);
                cbbSnapshotScanTimerInterval.Location = new System.Drawing.Point(lbSnapshotScanTimer.Left + lbSnapshotScanTimer.Width, cbbSnapshotScanTimerInterval.Top);
                cbbFirewallStatus.Location = new System.Drawing.Point(lbCreateFirewallRules.Left + lbCreateFirewallRules.Width, cbbFirewallStatus.Top);
                // This label reads the firewall combo box's position set on the previous line and
                // sits one pixel to its right, so the two lines must keep this order.
                lbFirewallRulesforNotSafeItems.Location = new System.Drawing.Point(cbbFirewallStatus.Left + cbbFirewallStatus.Width + 1, lbFirewallRulesforNotSafeItems.Top);
                // The two status labels sit directly after their caption labels so that a longer
                // translated caption pushes the status text to the right instead of overlapping
                // it.
                lbUnresolvedNotSafeItemsStatus.Location = new System.Drawing.Point(lbUnresolvedNotSafeItems.Left + lbUnresolvedNotSafeItems.Width, lbUnresolvedNotSafeItemsStatus.Top);
                lbWindowsFirewallStatus.Location = new System.Drawing.Point(lbWindowsFirewall.Left + lbWindowsFirewall.Width, lbWindowsFirewallStatus.Top);
                // The four rule filter labels form a chain with 15 pixel gaps: each one is placed
                // from the previous one's final Left and Width, so changing the order of these
                // three lines would place a label from a stale position.
                lbAllowRules.Location = new System.Drawing.Point(lbAllRules.Left + lbAllRules.Width + 15, lbAllowRules.Top);
                lbBlockRules.Location = new System.Drawing.Point(lbAllowRules.Left + lbAllowRules.Width + 15, lbBlockRules.Top);
                lbSimpleDS.Location = new System.Drawing.Point(lbBlockRules.Left + lbBlockRules.Width + 15, lbSimpleDS.Top);

                // Clearing before refilling keeps repeated calls from appending a second copy of
                // every entry; in Windows Forms clearing Items also drops the current selection,
                // which is why the selections are restored after the lists are filled.
                cbbCyberLockMode.Items.Clear();
                cbbSecurityPosture.Items.Clear();
                cbbSmartFirewall.Items.Clear();
                cbbEmailClientLinks.Items.Clear();
                cbbSiriusGPTAutoAllow.Items.Clear();

                // The five mode entries are looked up by fixed literal keys rather than decoded
                // ones, and their order here fixes which position in the list each localized text
                // occupies.
                cbbCyberLockMode.Items.AddRange(new object[]{
                    CurrentData.RM.GetString("AlwaysOnMode"),
                    CurrentData.RM.GetString("SmartMode"),
                    CurrentData.RM.GetString("AutoPilotMode"),
                    CurrentData.RM.GetString("TraningMode"),
                    CurrentData.RM.GetString("OffMode")
                });
                // Four posture entries, again in a fixed order; keys that contain spaces or
                // underscores must match the resource keys exactly as written.
                cbbSecurityPosture.Items.AddRange(new object[]{
                    CurrentData.RM.GetString("MaximumSecurity"),
                    CurrentData.RM.GetString("BalancedMode"),
                    CurrentData.RM.GetString("Relaxed (Allow by Default)"),
                    CurrentData.RM.GetString("Silent__Allow_by_Default_")
                });
                // The firewall list has three entries; two of its keys are shared with the mode
                // list above, so both lists show the same localized texts for those entries.
                cbbSmartFirewall.Items.AddRange(new object[]{
                    CurrentData.RM.GetString("AlwaysOffMode"),
                    CurrentData.RM.GetString("AlwaysOnMode"),
                    CurrentData.RM.GetString("SmartMode")
                });
                // The email link list has two entries, matching the two values of
                // LocalSettings._EmailClientLinks handled below.
                cbbEmailClientLinks.Items.AddRange(new object[]{
                    CurrentData.RM.GetString("Ask"),
                    CurrentData.RM.GetString("SANDBOX")
                });
                // Three entries for the auto-allow list; its displayed text is set at the end of
                // the method from GetDalrilinGPTAutoAllowText once the entries exist.
                cbbSiriusGPTAutoAllow.Items.AddRange(new object[]{
                    CurrentData.RM.GetString("when_CyberLock_is_OFF"),
                    CurrentData.RM.GetString("when_CyberLock_is_AUTOPILOT"),
                    CurrentData.RM.GetString("when_CyberLock_is_ON__OFF__AUTOPILOT")
                });

                // LoadVoodooMode is called only after the mode and posture lists have been
                // refilled, so anything it selects or writes into them is not wiped by the Clear
                // calls above.
                LoadVoodooMode();
                // Only the values 1 and 2 assign a text to the email link combo box; any other
                // value leaves it with no selection after the Clear above.
                if (LocalSettings._EmailClientLinks == 1)
                {
                    cbbEmailClientLinks.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                }
                else if (LocalSettings._EmailClientLinks == 2)
                {
                    cbbEmailClientLinks.Text = CurrentData.RM.GetString(StringCipher.Decode("", 4));
                }

                // Both state updates run after every caption is assigned, so any text or enabled
                // state they set is not overwritten by the assignments earlier in this method.
                UpdateControlStates();
                UpdateUnresolvedNotSafeItemsStatus();
                // The auto-allow text is assigned last, after its list has been filled, because
                // its Items were cleared above and the text it shows comes from
                // GetDalrilinGPTAutoAllowText.
                cbbSiriusGPTAutoAllow.Text = GetDalrilinGPTAutoAllowText();
            }
            catch (Exception ex)
            {
                // The logged line joins decoded separators with the exception message and stack
                // trace; the exception is not rethrown, so callers cannot tell that the refresh
                // stopped partway through.
                DeveloperLog.LogError(StringCipher.Decode("", 7) + ex.Message + StringCipher.Decode("", 7) + ex.StackTrace);
            }
        }
    }
}
