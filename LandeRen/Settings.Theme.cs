/*
 * Recolors the Settings form and the controls it names with values read from the Colors members.
 * The form surface gets the large-panel color, the tab panels and input boxes get the small-panel
 * color, text gets the label color, and a few warning and result labels get a red text color. The
 * single method only assigns properties: it keeps no state, computes nothing and reads nothing
 * back, so its statements could run in any order. Each value is read from Colors at the moment of
 * the call, so running the method again after those members change carries the new palette onto
 * every listed control. A control left off the list keeps whatever colors it had before.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.SQLite;
using System.Security.Cryptography;

namespace CyberLock
{
    partial class Settings
    {
        /// <summary>
        /// Every control field named here must already be constructed. An assignment through a null
        /// field throws NullReferenceException and stops the method partway, leaving the earlier
        /// controls recolored and the later ones in the old palette. WinForms controls invalidate
        /// themselves when BackColor or ForeColor changes, so the standard controls show their new
        /// colors on the next paint without an explicit Refresh.
        /// </summary>
        void ApplyThemeColors()
        {
            // In WinForms, a child control whose BackColor was never set takes its parent's color,
            // so any such control placed directly on the form follows this value. The panels below
            // opt out of that by getting an explicit color of their own.
            BackColor = Colors.LargePanelColor;

            // Each tab's content panel gets the same small-panel color, which sets it apart from
            // the larger form surface it sits on. A tab panel added to the form needs its own line
            // here, or it keeps its old color when the palette changes.
            pnBasic.BackColor = Colors.SmallPanelColor;
            pnAdvanced.BackColor = Colors.SmallPanelColor;
            pnWebApps.BackColor = Colors.SmallPanelColor;
            pnAttackChains.BackColor = Colors.SmallPanelColor;
            pnTweaks.BackColor = Colors.SmallPanelColor;
            pnCustom.BackColor = Colors.SmallPanelColor;
            pnUtility.BackColor = Colors.SmallPanelColor;
            pnWhitelist.BackColor = Colors.SmallPanelColor;
            pnUserLog.BackColor = Colors.SmallPanelColor;
            pnCommandLines.BackColor = Colors.SmallPanelColor;
            pnQuarantine.BackColor = Colors.SmallPanelColor;
            pnRules.BackColor = Colors.SmallPanelColor;
            pnRulesAlt.BackColor = Colors.SmallPanelColor;
            pnRegister.BackColor = Colors.SmallPanelColor;
            pnSiriusGPT.BackColor = Colors.SmallPanelColor;
            pnManagementConsole.BackColor = Colors.SmallPanelColor;
            pnAbout.BackColor = Colors.SmallPanelColor;
            pnBlank.BackColor = Colors.SmallPanelColor;

            // The button strip uses the panel color, not the form color, so it matches the content
            // panels beside it.
            pnButtons.BackColor = Colors.SmallPanelColor;

            // BasicTab
            lbCyberLockMode.ForeColor = Colors.LabelColor;
            // Combo boxes take both a background and a text color. Setting only one of them would
            // mix values from two palettes in the same box, and its text could then end up close
            // in color to its background.
            cbbCyberLockMode.BackColor = Colors.SmallPanelColor;
            cbbCyberLockMode.ForeColor = Colors.LabelColor;
            lbSecurityPosture.ForeColor = Colors.LabelColor;
            cbbSecurityPosture.BackColor = Colors.SmallPanelColor;
            cbbSecurityPosture.ForeColor = Colors.LabelColor;
            lbSmartFirewall.ForeColor = Colors.LabelColor;
            cbbSmartFirewall.BackColor = Colors.SmallPanelColor;
            cbbSmartFirewall.ForeColor = Colors.LabelColor;

            lbUILanguage.ForeColor = Colors.LabelColor;
            cbbUILanguage.BackColor = Colors.SmallPanelColor;
            cbbUILanguage.ForeColor = Colors.LabelColor;

            // Only the off-state colors of each toggle are assigned here. Its on-state colors are
            // never touched in this method, so they look the same whatever Colors supplies. This
            // pair of assignments repeats for every numbered toggle button through the rest of the
            // method, usually followed by the label placed after it.
            rjToggleButton1.OffBackColor = Colors.OffBackColor;
            rjToggleButton1.OffToggleColor = Colors.OffToggleColor;
            lbUpdateNotify.ForeColor = Colors.LabelColor;

            rjToggleButton2.OffBackColor = Colors.OffBackColor;
            rjToggleButton2.OffToggleColor = Colors.OffToggleColor;
            lbMessages.ForeColor = Colors.LabelColor;

            rjToggleButton3.OffBackColor = Colors.OffBackColor;
            rjToggleButton3.OffToggleColor = Colors.OffToggleColor;
            lbDenybyDefault.ForeColor = Colors.LabelColor;

            rjToggleButton4.OffBackColor = Colors.OffBackColor;
            rjToggleButton4.OffToggleColor = Colors.OffToggleColor;
            lbAllowByDigitalSignatureUntilReactivation.ForeColor = Colors.LabelColor;

            rjToggleButton5.OffBackColor = Colors.OffBackColor;
            rjToggleButton5.OffToggleColor = Colors.OffToggleColor;
            lbUSBSupport.ForeColor = Colors.LabelColor;

            rjToggleButton6.OffBackColor = Colors.OffBackColor;
            rjToggleButton6.OffToggleColor = Colors.OffToggleColor;
            lbBrowserFocus.ForeColor = Colors.LabelColor;

            rjToggleButton7.OffBackColor = Colors.OffBackColor;
            rjToggleButton7.OffToggleColor = Colors.OffToggleColor;
            lbAutoReactivate.ForeColor = Colors.LabelColor;

            // Numeric up-down boxes are colored like text inputs, with a panel background and
            // label-colored text. Their caption and unit labels get the plain label color.
            nudAutoReactivate.BackColor = Colors.SmallPanelColor;
            nudAutoReactivate.ForeColor = Colors.LabelColor;
            lbAutoReactivateSeconds.ForeColor = Colors.LabelColor;

            rjToggleButton8.OffBackColor = Colors.OffBackColor;
            rjToggleButton8.OffToggleColor = Colors.OffToggleColor;
            lbAutoDeactivate.ForeColor = Colors.LabelColor;

            nudAutoDeactivate.BackColor = Colors.SmallPanelColor;
            nudAutoDeactivate.ForeColor = Colors.LabelColor;
            lbAutoDeactivateMinutes.ForeColor = Colors.LabelColor;

            rjToggleButton9.OffBackColor = Colors.OffBackColor;
            rjToggleButton9.OffToggleColor = Colors.OffToggleColor;
            lbNotifyIfVSisOFF.ForeColor = Colors.LabelColor;

            // This box and its minutes label follow the same pattern as the auto-reactivate and
            // auto-deactivate boxes above.
            nudNotifyIfVSisOFF.BackColor = Colors.SmallPanelColor;
            nudNotifyIfVSisOFF.ForeColor = Colors.LabelColor;
            lbNotifyIfOffMinutes.ForeColor = Colors.LabelColor;

            rjToggleButton10.OffBackColor = Colors.OffBackColor;
            rjToggleButton10.OffToggleColor = Colors.OffToggleColor;
            lbAutoCleanTempFolders.ForeColor = Colors.LabelColor;

            // AdvancedTab
            lbSiriusAntiExploitSettings.ForeColor = Colors.LabelColor;
            // The advanced tab holds three toggles and their labels. Its heading label takes the
            // same label color as the option labels, so headings and body text are not told apart
            // by color.
            rjToggleButton11.OffBackColor = Colors.OffBackColor;
            rjToggleButton11.OffToggleColor = Colors.OffToggleColor;
            lbScanChildProcesses.ForeColor = Colors.LabelColor;

            rjToggleButton12.OffBackColor = Colors.OffBackColor;
            rjToggleButton12.OffToggleColor = Colors.OffToggleColor;
            lbAllowByParentID.ForeColor = Colors.LabelColor;

            rjToggleButton13.OffBackColor = Colors.OffBackColor;
            rjToggleButton13.OffToggleColor = Colors.OffToggleColor;
            lbEnableAntiExploit.ForeColor = Colors.LabelColor;

            // WebAppsTabs
            txtVulnerableAppsSearch.BackColor = Colors.SmallPanelColor;
            // Search boxes get the panel background and label text, the same pairing used for
            // every text input in this method.
            txtVulnerableAppsSearch.ForeColor = Colors.LabelColor;

            // For a DataGridView, BackgroundColor fills only the area not covered by rows,
            // GridColor draws the cell borders, and the two default cell styles cover the column
            // headers and the body cells. The header colors take effect only when the grid's
            // EnableHeadersVisualStyles is false, and this method does not set that property. A
            // style set on a column, row or single cell overrides DefaultCellStyle. Selection and
            // alternating-row colors are left as they were.
            dgvVulnerableApps.BackgroundColor = Colors.SmallPanelColor;
            dgvVulnerableApps.GridColor = Colors.GridColor;
            dgvVulnerableApps.ColumnHeadersDefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvVulnerableApps.ColumnHeadersDefaultCellStyle.ForeColor = Colors.LabelColor;
            dgvVulnerableApps.DefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvVulnerableApps.DefaultCellStyle.ForeColor = Colors.LabelColor;

            // This grid gets the same six assignments as the vulnerable-apps grid, so both grids
            // on the tab look alike. A new grid needs all six lines: leaving one out leaves that
            // part of the grid in the previous palette.
            dgvWebApps.BackgroundColor = Colors.SmallPanelColor;
            dgvWebApps.GridColor = Colors.GridColor;
            dgvWebApps.ColumnHeadersDefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvWebApps.ColumnHeadersDefaultCellStyle.ForeColor = Colors.LabelColor;
            dgvWebApps.DefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvWebApps.DefaultCellStyle.ForeColor = Colors.LabelColor;

            // Each instruction label is set separately, because setting one label's ForeColor does
            // not change its siblings.
            lbWebAppsInstructions1.ForeColor = Colors.LabelColor;
            lbWebAppsInstructions2.ForeColor = Colors.LabelColor;
            lbWebAppsInstructions3.ForeColor = Colors.LabelColor;

            txtWebAppsSearch.BackColor = Colors.SmallPanelColor;
            txtWebAppsSearch.ForeColor = Colors.LabelColor;

            // TweaksTab
            rjToggleButton14.OffBackColor = Colors.OffBackColor;
            // Toggles fourteen through twenty-four sit in the tweaks section. Some of them are
            // followed by an input whose colors follow the text-input pattern.
            rjToggleButton14.OffToggleColor = Colors.OffToggleColor;
            lbDarkMode.ForeColor = Colors.LabelColor;

            rjToggleButton15.OffBackColor = Colors.OffBackColor;
            rjToggleButton15.OffToggleColor = Colors.OffToggleColor;
            lbAutoPositionShield.ForeColor = Colors.LabelColor;

            rjToggleButton16.OffBackColor = Colors.OffBackColor;
            rjToggleButton16.OffToggleColor = Colors.OffToggleColor;
            lbAlwaysOnTop.ForeColor = Colors.LabelColor;

            rjToggleButton17.OffBackColor = Colors.OffBackColor;
            rjToggleButton17.OffToggleColor = Colors.OffToggleColor;
            lbHideShieldinFullScreen.ForeColor = Colors.LabelColor;

            // The sandbox heading is colored before the toggle below it. Like the other headings
            // in this method, it gets the plain label color.
            lbWindowsSandboxSettings.ForeColor = Colors.LabelColor;
            rjToggleButton18.OffBackColor = Colors.OffBackColor;
            rjToggleButton18.OffToggleColor = Colors.OffToggleColor;
            lbEnableWindowsSandbox.ForeColor = Colors.LabelColor;

            rjToggleButton19.OffBackColor = Colors.OffBackColor;
            rjToggleButton19.OffToggleColor = Colors.OffToggleColor;
            lbEnableSandboxButton.ForeColor = Colors.LabelColor;

            rjToggleButton20.OffBackColor = Colors.OffBackColor;
            rjToggleButton20.OffToggleColor = Colors.OffToggleColor;
            lbEmailClientLinks.ForeColor = Colors.LabelColor;
            // This combo box sits under toggle twenty and receives the panel background and label
            // text like the basic tab's combo boxes.
            cbbEmailClientLinks.BackColor = Colors.SmallPanelColor;
            cbbEmailClientLinks.ForeColor = Colors.LabelColor;

            rjToggleButton21.OffBackColor = Colors.OffBackColor;
            rjToggleButton21.OffToggleColor = Colors.OffToggleColor;
            lbEnableCountdownTimer.ForeColor = Colors.LabelColor;
            // The prompt display time box follows the numeric up-down pattern. Its caption label
            // is set right after it, and the flash count box and label below repeat the same
            // shape.
            nudUserPromptDisplayTime.BackColor = Colors.SmallPanelColor;
            nudUserPromptDisplayTime.ForeColor = Colors.LabelColor;
            lbUserPromptDisplayTime.ForeColor = Colors.LabelColor;

            rjToggleButton22.OffBackColor = Colors.OffBackColor;
            rjToggleButton22.OffToggleColor = Colors.OffToggleColor;
            lbFlashCyberLockOnBlock.ForeColor = Colors.LabelColor;
            nudNumberOfShieldFlashes.BackColor = Colors.SmallPanelColor;
            nudNumberOfShieldFlashes.ForeColor = Colors.LabelColor;
            lbNumberOfShieldFlashes.ForeColor = Colors.LabelColor;

            rjToggleButton23.OffBackColor = Colors.OffBackColor;
            rjToggleButton23.OffToggleColor = Colors.OffToggleColor;
            lbSimpleRightClick.ForeColor = Colors.LabelColor;

            rjToggleButton24.OffBackColor = Colors.OffBackColor;
            rjToggleButton24.OffToggleColor = Colors.OffToggleColor;
            lbRequireCaptcha.ForeColor = Colors.LabelColor;
            lbCyberLockTransparency.ForeColor = Colors.LabelColor;
            // Only the track bar's BackColor is assigned. No other track bar property is changed
            // here.
            tbOpacity.BackColor = Colors.SmallPanelColor;

            // CustomTab
            lbCustomFolders.ForeColor = Colors.LabelColor;
            // The custom tab's caption and instruction labels all get the plain label color.
            lbVSON.ForeColor = Colors.LabelColor;
            lbVSOFF.ForeColor = Colors.LabelColor;
            lbAllow.ForeColor = Colors.LabelColor;
            lbBlock.ForeColor = Colors.LabelColor;
            lbCustomFoldersInstructions1.ForeColor = Colors.LabelColor;
            lbCustomFoldersInstructions2.ForeColor = Colors.LabelColor;
            // Tree views take both colors so their node text is drawn on the panel background. A
            // ForeColor or BackColor set on an individual TreeNode overrides these tree-wide
            // values.
            tvVSON.BackColor = Colors.SmallPanelColor;
            tvVSON.ForeColor = Colors.LabelColor;
            tvVSOFF.BackColor = Colors.SmallPanelColor;
            tvVSOFF.ForeColor = Colors.LabelColor;

            lbSetCyberLockPassword.ForeColor = Colors.LabelColor;
            lbPassword1.ForeColor = Colors.LabelColor;
            // Both password boxes and the hint box share the text-input pairing, so they look the
            // same as the other inputs on the form.
            txtPass1.BackColor = Colors.SmallPanelColor;
            txtPass1.ForeColor = Colors.LabelColor;
            lbPassword2.ForeColor = Colors.LabelColor;
            txtPass2.BackColor = Colors.SmallPanelColor;
            txtPass2.ForeColor = Colors.LabelColor;
            lbHint.ForeColor = Colors.LabelColor;
            txtPassHint.BackColor = Colors.SmallPanelColor;
            txtPassHint.ForeColor = Colors.LabelColor;
            // The mismatch warning uses the red text color instead of the label color, so it
            // stands out from the rest of the tab's text. Whether the warning is shown is decided
            // elsewhere; this line only sets its color.
            lbPasswordsDoNotMatch.ForeColor = Colors.RedTextColor;

            // UtilityTab
            txtSearch.BackColor = Colors.SmallPanelColor;
            // The search box at the top of the utility tab uses the text-input colors.
            txtSearch.ForeColor = Colors.LabelColor;

            // The utility tab's five grids each receive the same six assignments. The notes on the
            // vulnerable-apps grid apply to each of them, including the dependence of header
            // colors on EnableHeadersVisualStyles.
            dgvWhitelist.BackgroundColor = Colors.SmallPanelColor;
            dgvWhitelist.GridColor = Colors.GridColor;
            dgvWhitelist.ColumnHeadersDefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvWhitelist.ColumnHeadersDefaultCellStyle.ForeColor = Colors.LabelColor;
            dgvWhitelist.DefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvWhitelist.DefaultCellStyle.ForeColor = Colors.LabelColor;

            // Attack chain grid; its context menu is colored at the end of the method.
            dgvAttackChains.BackgroundColor = Colors.SmallPanelColor;
            dgvAttackChains.GridColor = Colors.GridColor;
            dgvAttackChains.ColumnHeadersDefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvAttackChains.ColumnHeadersDefaultCellStyle.ForeColor = Colors.LabelColor;
            dgvAttackChains.DefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvAttackChains.DefaultCellStyle.ForeColor = Colors.LabelColor;

            // User log grid, colored the same way as the whitelist grid.
            dgvUserLog.BackgroundColor = Colors.SmallPanelColor;
            dgvUserLog.GridColor = Colors.GridColor;
            dgvUserLog.ColumnHeadersDefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvUserLog.ColumnHeadersDefaultCellStyle.ForeColor = Colors.LabelColor;
            dgvUserLog.DefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvUserLog.DefaultCellStyle.ForeColor = Colors.LabelColor;

            // Command line grid; its menu items are listed with the other context menu items at
            // the end.
            dgvCommandLines.BackgroundColor = Colors.SmallPanelColor;
            dgvCommandLines.GridColor = Colors.GridColor;
            dgvCommandLines.ColumnHeadersDefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvCommandLines.ColumnHeadersDefaultCellStyle.ForeColor = Colors.LabelColor;
            dgvCommandLines.DefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvCommandLines.DefaultCellStyle.ForeColor = Colors.LabelColor;

            // Quarantine grid; this is the last of the five utility grids.
            dgvQuarantine.BackgroundColor = Colors.SmallPanelColor;
            dgvQuarantine.GridColor = Colors.GridColor;
            dgvQuarantine.ColumnHeadersDefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvQuarantine.ColumnHeadersDefaultCellStyle.ForeColor = Colors.LabelColor;
            dgvQuarantine.DefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvQuarantine.DefaultCellStyle.ForeColor = Colors.LabelColor;

            // RulesTab
            lbCyberLockRules.ForeColor = Colors.LabelColor;
            // All three rules instruction labels take the plain label color.
            lbRulesInstructions1.ForeColor = Colors.LabelColor;
            lbRulesInstructions2.ForeColor = Colors.LabelColor;
            lbRulesInstructions3.ForeColor = Colors.LabelColor;

            // The new ruleset name box and the three combo boxes below share the panel background
            // with label-colored text.
            txtNewRulesetName.BackColor = Colors.SmallPanelColor;
            txtNewRulesetName.ForeColor = Colors.LabelColor;
            cbbRulesetAlt.BackColor = Colors.SmallPanelColor;
            cbbRulesetAlt.ForeColor = Colors.LabelColor;
            cbbRuleset.BackColor = Colors.SmallPanelColor;
            cbbRuleset.ForeColor = Colors.LabelColor;
            cbbRecentItems.BackColor = Colors.SmallPanelColor;
            cbbRecentItems.ForeColor = Colors.LabelColor;

            // The rule category labels get the plain label color as well.
            lbAllRules.ForeColor = Colors.LabelColor;
            lbAllowRules.ForeColor = Colors.LabelColor;
            lbBlockRules.ForeColor = Colors.LabelColor;
            lbSimpleDS.ForeColor = Colors.LabelColor;

            // RegisterTab
            lbRegisterStatus.ForeColor = Colors.LabelColor;

            // The register tab's information labels and its heading above all take the label
            // color.
            lbRegisterInfo1.ForeColor = Colors.LabelColor;
            lbRegisterInfo2.ForeColor = Colors.LabelColor;
            lbRegisterInfo3.ForeColor = Colors.LabelColor;

            lbEmail.ForeColor = Colors.LabelColor;
            // The email and registration code boxes use the same input pairing as every other text
            // box in this method.
            txtEmail.BackColor = Colors.SmallPanelColor;
            txtEmail.ForeColor = Colors.LabelColor;

            lbRegCode.ForeColor = Colors.LabelColor;
            txtRegCode.BackColor = Colors.SmallPanelColor;
            txtRegCode.ForeColor = Colors.LabelColor;

            lbMachineName.ForeColor = Colors.LabelColor;
            // The lbl-prefixed labels beside lbMachineName and lbMachineID get the same color as
            // those captions, so captions and their values are not told apart by color.
            lblMachineName.ForeColor = Colors.LabelColor;
            lbMachineID.ForeColor = Colors.LabelColor;
            lblGUID.ForeColor = Colors.LabelColor;

            // SiriusGPTTab
            lbSiriusGPT.ForeColor = Colors.LabelColor;
            lbSiriusGPTInstructions1.ForeColor = Colors.LabelColor;
            lbSiriusGPTInstructions2.ForeColor = Colors.LabelColor;

            // The options panel on the SiriusGPT tab gets the small-panel color explicitly. If its
            // BackColor were never set, it would take its parent's color instead.
            pnSiriusGPTOptions.BackColor = Colors.SmallPanelColor;

            // This combo box follows the same background-and-text pairing as the other combo
            // boxes.
            cbbSiriusGPTAutoAllow.BackColor = Colors.SmallPanelColor;
            cbbSiriusGPTAutoAllow.ForeColor = Colors.LabelColor;
            lbUnresolvedNotSafeItems.ForeColor = Colors.LabelColor;

            rjToggleButton25.OffBackColor = Colors.OffBackColor;
            rjToggleButton25.OffToggleColor = Colors.OffToggleColor;
            lbShowSiriusGPTTrayIcon.ForeColor = Colors.LabelColor;

            lbWindowsFirewall.ForeColor = Colors.LabelColor;
            rjToggleButton26.OffBackColor = Colors.OffBackColor;
            rjToggleButton26.OffToggleColor = Colors.OffToggleColor;

            lbSnapshotScanTimer.ForeColor = Colors.LabelColor;
            // The snapshot interval combo box uses the panel background with label-colored text.
            cbbSnapshotScanTimerInterval.BackColor = Colors.SmallPanelColor;
            cbbSnapshotScanTimerInterval.ForeColor = Colors.LabelColor;

            lbLastSnapshotScanTime.ForeColor = Colors.LabelColor;

            rjToggleButton27.OffBackColor = Colors.OffBackColor;
            rjToggleButton27.OffToggleColor = Colors.OffToggleColor;
            lbNotifyNotSafeItems.ForeColor = Colors.LabelColor;

            lbLastSnapshotScanDuration.ForeColor = Colors.LabelColor;
            rjToggleButton28.OffBackColor = Colors.OffBackColor;
            rjToggleButton28.OffToggleColor = Colors.OffToggleColor;
            lbCreateFirewallRules.ForeColor = Colors.LabelColor;

            // The firewall status combo box is colored before the label set after it, which shows
            // again that the order of these assignments does not matter.
            cbbFirewallStatus.BackColor = Colors.SmallPanelColor;
            cbbFirewallStatus.ForeColor = Colors.LabelColor;
            lbFirewallRulesforNotSafeItems.ForeColor = Colors.LabelColor;

            txtSiriusGPTSearch.BackColor = Colors.SmallPanelColor;
            txtSiriusGPTSearch.ForeColor = Colors.LabelColor;

            // The SiriusGPT grid receives the same six grid assignments as the other grids.
            dgvSiriusGPT.BackgroundColor = Colors.SmallPanelColor;
            dgvSiriusGPT.GridColor = Colors.GridColor;
            dgvSiriusGPT.ColumnHeadersDefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvSiriusGPT.ColumnHeadersDefaultCellStyle.ForeColor = Colors.LabelColor;
            dgvSiriusGPT.DefaultCellStyle.BackColor = Colors.SmallPanelColor;
            dgvSiriusGPT.DefaultCellStyle.ForeColor = Colors.LabelColor;

            // ManagementConsoleTab
            rjToggleButton29.OffBackColor = Colors.OffBackColor;
            // The management console section uses the same toggle-and-label pattern, from toggle
            // twenty-nine through thirty-three.
            rjToggleButton29.OffToggleColor = Colors.OffToggleColor;
            lbDisableLeftClick.ForeColor = Colors.LabelColor;

            rjToggleButton30.OffBackColor = Colors.OffBackColor;
            rjToggleButton30.OffToggleColor = Colors.OffToggleColor;
            lbManagementConsolePassword.ForeColor = Colors.LabelColor;

            rjToggleButton31.OffBackColor = Colors.OffBackColor;
            rjToggleButton31.OffToggleColor = Colors.OffToggleColor;
            lbBackupWhitelist.ForeColor = Colors.LabelColor;

            rjToggleButton32.OffBackColor = Colors.OffBackColor;
            rjToggleButton32.OffToggleColor = Colors.OffToggleColor;
            lbBackupSettings.ForeColor = Colors.LabelColor;

            lbOnPremiseWebManagementConsole.ForeColor = Colors.LabelColor;
            // The on-premise console address box uses the text-input colors.
            txtOnPremiseWMC.BackColor = Colors.SmallPanelColor;
            txtOnPremiseWMC.ForeColor = Colors.LabelColor;

            rjToggleButton33.OffBackColor = Colors.OffBackColor;
            rjToggleButton33.OffToggleColor = Colors.OffToggleColor;

            lbCustomProxy.ForeColor = Colors.LabelColor;
            lbProxy.ForeColor = Colors.LabelColor;
            lbProxyPort.ForeColor = Colors.LabelColor;
            lbProxyType.ForeColor = Colors.LabelColor;
            // The proxy address and port boxes and the proxy type combo box all use the panel
            // background with label text. Their four captions above are set to the label color.
            txtProxyAddress.BackColor = Colors.SmallPanelColor;
            txtProxyAddress.ForeColor = Colors.LabelColor;
            txtProxyPort.BackColor = Colors.SmallPanelColor;
            txtProxyPort.ForeColor = Colors.LabelColor;
            cbbProxyType.BackColor = Colors.SmallPanelColor;
            cbbProxyType.ForeColor = Colors.LabelColor;

            // AboutTab
            lbCyberLockVersion.ForeColor = Colors.LabelColor;
            // The about tab uses only the plain label color for its labels.
            lbThankYou1.ForeColor = Colors.LabelColor;
            lbWarning.ForeColor = Colors.LabelColor;
            lbPatent.ForeColor = Colors.LabelColor;

            // FileInsight
            pnFileInsight.BackColor = Colors.SmallPanelColor;
            // The icon picture box takes the large-panel color, unlike the other file-insight
            // items, so its background is the same as the form's own background set at the top of
            // this method.
            pbIcon.BackColor = Colors.LargePanelColor;
            // Result labels in the file-insight panel use the red text color, while their caption
            // labels use the label color. This keeps a fixed color for results whatever text those
            // labels hold.
            lbFileInsightSiriusGPTResult.ForeColor = Colors.RedTextColor;
            lbFileInsightFileName.ForeColor = Colors.LabelColor;
            lbFileInsightFilePath.ForeColor = Colors.LabelColor;
            lbFileInsightFilePathLink.ForeColor = Colors.LabelColor;
            lbFileInsightFileHash.ForeColor = Colors.LabelColor;
            lbFileInsightFileHashLink.ForeColor = Colors.LabelColor;
            lbFileInsightFileSize.ForeColor = Colors.LabelColor;
            lbFileInsightFilePublisher.ForeColor = Colors.LabelColor;
            // The publisher result uses red text as well, following the same caption-then-result
            // pairing.
            lbFileInsightFilePublisherResult.ForeColor = Colors.RedTextColor;
            lbFileInsightDigitalSignatureVerified.ForeColor = Colors.LabelColor;
            // The signature result uses red text too, and the clipboard notice below uses the
            // plain label color.
            lbFileInsightDigitalSignatureVerifiedResult.ForeColor = Colors.RedTextColor;
            lbFileInsightFileHashCopiedToClipboard.ForeColor = Colors.LabelColor;

            // Context Menu Strips
            mnuWhitelist.BackColor = Colors.ContextMenuBackColor;
            mnuAttackChains.BackColor = Colors.ContextMenuBackColor;
            mnuUserLog.BackColor = Colors.ContextMenuBackColor;
            mnuCommandLine.BackColor = Colors.ContextMenuBackColor;
            mnuQuarantine.BackColor = Colors.ContextMenuBackColor;

            // Each of the sixteen menu items gets its own background. An item added to one of
            // these menus must be added both here and in the matching ForeColor list below, or it
            // keeps its old colors.
            CellDeleteWhitelistToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellAllowAttackChainToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellBlockAttackChainToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellDeleteAttackChainToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellAddAttackChainToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellEditAttackChainToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellUserLogToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellAllowCommandLineToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellBlockCommandLineToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellAddCommandLineToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellEditCommandLineToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellDeleteCommandLineToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellDeleteAllCommandLineToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellRestoreQuarantineToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellDeleteQuarantineToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;
            CellDeleteAllQuarantineToolStripMenuItem.BackColor = Colors.ContextMenuBackColor;

            // The text colors for the same five menus and sixteen items follow as a second pass.
            // Splitting the work into two passes has no effect on the result, since each
            // assignment is independent.
            mnuWhitelist.ForeColor = Colors.ContextMenuForeColor;
            mnuAttackChains.ForeColor = Colors.ContextMenuForeColor;
            mnuUserLog.ForeColor = Colors.ContextMenuForeColor;
            mnuCommandLine.ForeColor = Colors.ContextMenuForeColor;
            mnuQuarantine.ForeColor = Colors.ContextMenuForeColor;

            // This list must stay in step with the background list above item for item. A menu
            // item that appears in only one of the two lists ends up with one color from the new
            // palette and one from the old.
            CellDeleteWhitelistToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellAllowAttackChainToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellBlockAttackChainToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellDeleteAttackChainToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellAddAttackChainToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellEditAttackChainToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellUserLogToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellAllowCommandLineToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellBlockCommandLineToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellAddCommandLineToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellEditCommandLineToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellDeleteCommandLineToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellDeleteAllCommandLineToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellRestoreQuarantineToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellDeleteQuarantineToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
            CellDeleteAllQuarantineToolStripMenuItem.ForeColor = Colors.ContextMenuForeColor;
        }

    }
}
