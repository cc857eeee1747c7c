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
        private void UpdateUILanguage()
        {
            switch (LocalSettings._UILanguage)
            {
                case "en-US":
                    cbbUILanguage.Text = "English US";
                    pbFlag.BackgroundImage = Resources.flag_en_US;
                    break;
                case "bg-BG":
                    cbbUILanguage.Text = "Български BG";
                    pbFlag.BackgroundImage = Resources.flag_bg_BG;
                    break;
                case "zh-CN":
                    cbbUILanguage.Text = "中文 CN";
                    pbFlag.BackgroundImage = Resources.flag_zh_CN;
                    break;
                case "cs-CZ":
                    cbbUILanguage.Text = "Čeština CZ";
                    pbFlag.BackgroundImage = Resources.flag_cs_CZ;
                    break;
                case "da-DK":
                    cbbUILanguage.Text = "Dansk DK";
                    pbFlag.BackgroundImage = Resources.flag_da_DK;
                    break;
                case "nl-NL":
                    cbbUILanguage.Text = "Nederlands NL";
                    pbFlag.BackgroundImage = Resources.flag_nl_NL;
                    break;
                case "et-EE":
                    cbbUILanguage.Text = "Eesti keel EE";
                    pbFlag.BackgroundImage = Resources.flag_et_EE;
                    break;
                case "fi-FI":
                    cbbUILanguage.Text = "Suomi FI";
                    pbFlag.BackgroundImage = Resources.flag_fi_FI;
                    break;
                case "fr-FR":
                    cbbUILanguage.Text = "Français FR";
                    pbFlag.BackgroundImage = Resources.flag_fr_FR;
                    break;
                case "de-DE":
                    cbbUILanguage.Text = "Deutsch DE";
                    pbFlag.BackgroundImage = Resources.flag_de_DE;
                    break;
                case "el-GR":
                    cbbUILanguage.Text = "Ελληνικά GR";
                    pbFlag.BackgroundImage = Resources.flag_el_GR;
                    break;
                case "hu-HU":
                    cbbUILanguage.Text = "Magyar HU";
                    pbFlag.BackgroundImage = Resources.flag_hu_HU;
                    break;
                case "it-IT":
                    cbbUILanguage.Text = "Italiano IT";
                    pbFlag.BackgroundImage = Resources.flag_it_IT;
                    break;
                case "ja-JP":
                    cbbUILanguage.Text = "日本語 JP";
                    pbFlag.BackgroundImage = Resources.flag_ja_JP;
                    break;
                case "lv-LV":
                    cbbUILanguage.Text = "Latviešu LV";
                    pbFlag.BackgroundImage = Resources.flag_lv_LV;
                    break;
                case "lt-LV":
                    cbbUILanguage.Text = "Lietuvių LT";
                    pbFlag.BackgroundImage = Resources.flag_lt_LT;
                    break;
                case "pl-PL":
                    cbbUILanguage.Text = "Polski PL";
                    pbFlag.BackgroundImage = Resources.flag_pl_PL;
                    break;
                case "pt-PT":
                    cbbUILanguage.Text = "Português PT";
                    pbFlag.BackgroundImage = Resources.flag_pt_PT;
                    break;
                case "pt-BR":
                    cbbUILanguage.Text = "Português BR";
                    pbFlag.BackgroundImage = Resources.flag_pt_BR;
                    break;
                case "ro-RO":
                    cbbUILanguage.Text = "Română RO";
                    pbFlag.BackgroundImage = Resources.flag_ro_RO;
                    break;
                case "ru-RU":
                    cbbUILanguage.Text = "Русский RU";
                    pbFlag.BackgroundImage = Resources.flag_ru_RU;
                    break;
                case "sk-SK":
                    cbbUILanguage.Text = "Slovenčina SK";
                    pbFlag.BackgroundImage = Resources.flag_sk_SK;
                    break;
                case "sl-SI":
                    cbbUILanguage.Text = "Slovensko SI";
                    pbFlag.BackgroundImage = Resources.flag_sl_SI;
                    break;
                case "es-ES":
                    cbbUILanguage.Text = "Español ES";
                    pbFlag.BackgroundImage = Resources.flag_es_ES;
                    break;
                case "sv-SE":
                    cbbUILanguage.Text = "Svenska SE";
                    pbFlag.BackgroundImage = Resources.flag_sv_SE;
                    break;
                case "tr-TR":
                    cbbUILanguage.Text = "Türkçe TR";
                    pbFlag.BackgroundImage = Resources.flag_tr_TR;
                    break;
                case "uk-UA":
                    cbbUILanguage.Text = "Українська UA";
                    pbFlag.BackgroundImage = Resources.flag_uk_UA;
                    break;
            }
        }

        private void SettingsLoad()
        {

            if (LocalSettings._LandeRenPro)
            {
                TimeSpan daysLeft = LocalSettings._RegExpires.Subtract(DateTime.Now);
                lbRegisterStatus.Text = CurrentData.RM.GetString("GetProProduct");
                lbRegisterInfo1.Text = CurrentData.RM.GetString("GetProProduct") + " " + LocalSettings._RegExpires.ToString("dd MMM yyyy") + ".";
                if (LocalSettings._RegExpires < DateTime.Now)
                {
                    lbRegisterInfo1.Visible = false;
                }
                lbRegisterInfo2.Text = CurrentData.RM.GetString("YouHave") + " " + daysLeft.Days.ToString() + " " + CurrentData.RM.GetString("daysLeft");
                if (LocalSettings._RegExpires < DateTime.Now)
                {
                    lbRegisterInfo2.Visible = false;
                }
                lbRegisterInfo3.Text = CurrentData.RM.GetString("EmailForReactivation");
                btnRenew.Text = CurrentData.RM.GetString("RenewSubscription") + Environment.NewLine + CurrentData.RM.GetString("WillBeAddedInAdvance");
                btnSubmit.Text = CurrentData.RM.GetString("YouHave");
            }
            else
            {
                btnRenew.Text = CurrentData.RM.GetString("GetProProduct") + Environment.NewLine + CurrentData.RM.GetString("Instantly");
                btnSubmit.Text = CurrentData.RM.GetString("CancelActivation") + Environment.NewLine + CurrentData.RM.GetString("ActivationCancelType");
            }

            if (LocalSettings._RegExpires < DateTime.Now && LocalSettings._RegExpires != DateTime.MinValue)
            {
                lbRegisterStatus.Text = CurrentData.RM.GetString("YourLastRegistrationHasExpiredOn") + " " + LocalSettings._RegExpires.ToString("dd MMM yyyy") + ".";
                lbRegisterInfo1.Text = CurrentData.RM.GetString("RegistrationExpiredInfo1");
                lbRegisterInfo2.Text = CurrentData.RM.GetString("RegistrationExpiredInfo2");
                lbRegisterInfo3.Visible = false;
            }

            txtEmail.Text = LocalSettings._Email;
            txtRegCode.Text = LocalSettings._RegCode;
            if (string.IsNullOrEmpty(LocalSettings._MachineName))
            {
                VSSettings.SetStringItem("MachineName", Environment.MachineName);
                LocalSettings._MachineName = VSSettings.GetStringItem("MachineName");
            }
            lblMachineName.Text = LocalSettings._MachineName;
            if (string.IsNullOrEmpty(LocalSettings._GUID))
            {
                VSSettings.SetStringItem("GUID", CSM.Get().GetMachineGUID());
                LocalSettings._GUID = VSSettings.GetStringItem("GUID");
            }
            
            lblGUID.Text = LocalSettings._GUID;
            //End Registration information area
            

        }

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
                LocalSettings._ReactivateSeconds = (int)nudAutoReactivate.Value;
                LocalSettings._AutoDeactivate = chbAutoDeactivate.Checked;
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
                LocalSettings._SiriusGPTAutoAllow = cbbSiriusGPTAutoAllow.SelectedIndex;
                LocalSettings._ShowSiriusGPTTrayIcon = chbShowSiriusGPTTrayIcon.Checked;
                LocalSettings._SnapshotScanTimer = chbSnapshotScanTimer.Checked;
                LocalSettings._SnapshotScanTimerInterval = SetSnapshotScanTimerInterval(cbbSnapshotScanTimerInterval.Text);
                LocalSettings._NotifyNotSafeItems = chbNotifyNotSafeItems.Checked;
                LocalSettings._CreateFirewallRules = chbCreateFirewallRules.Checked;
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
                if (LocalSettings._AutoPositionShield)
                {
                    _Main.AutoPositionShield();
                }
                LocalSettings.SaveSettingsToFile();
                
                
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("In Settings.cs / InsertSettingsToFile. An error occured while updating settings file: Exception Message " + ex.Message + " Stack " + ex.StackTrace);
            }

        }

        private void ClearAllContextMenus()
        {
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
            return new [] { mnuWhitelist, mnuUserLog, mnuCommandLine, mnuQuarantine, mnuAttackChains }.Any(menu => menu.Visible);
        }

        private void Form_MouseDown(MouseEventArgs c)
        {
            // If it's not the left mouse button, don't initiate a drag operation
            if (c.Button != MouseButtons.Left)
                return;
            isMouseDown = true;
            lastCursorPosition = new Point(c.X, c.Y);
        }

        private void Form_MouseMove()
        {
            if (!isMouseDown)
                return;

            var currentCursorPosition = Cursor.Position;

            this.Location = new Point(
                currentCursorPosition.X - lastCursorPosition.X,
                currentCursorPosition.Y - lastCursorPosition.Y
            );
        }

        private void Form_MouseUp()
        {
            isMouseDown = false;
        }
    }
}
