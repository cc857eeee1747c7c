using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace CyberLock
{
    internal partial class Settings : Form
    {
        void btnApply_Click(object c, EventArgs e)
        {
            if (!LocalSettings._PerUserSettings)
            {
                if (MessageBox.Show(CurrentData.RM.GetString("TEXT_ENABLE_PER_USER_SETTINGS")
                  + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("TEXT_ENABLE_PER_USER_SETTINGS")
                  + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("TEXT_PER_USER_SETTINGS_REBOOT")
                  + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("TEXT_ARE_YOU_SURE"),
                  CurrentData.RM.GetString("TEXT_ENABLE_PER_USER_SETTINGS"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    switch (MessageBox.Show(CurrentData.RM.GetString("TEXT_PER_USER_SETTINGS_ALSO_STORE_SETTINGS_ON_DISK")
                        + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("TEXT_ARE_YOU_SURE"),
                        CurrentData.RM.GetString("TEXT_QUESTION"), MessageBoxButtons.YesNo))
                    {
                        case DialogResult.Yes:
                            LocalSettings._BackupSettings = false;
                            VSSettings.SetBooleanItem("BackupSettings", LocalSettings._BackupSettings);
                            rjToggleButton32.Checked = false;
                            LocalSettings._PerUserSettings = true;
                            VSSettings.SetBooleanItem("PerUserSettings", LocalSettings._PerUserSettings);
                            LocalSettings._UpdateSettingsDATFilesOnExit = true;
                            Close();
                            break;
                    }
                }
            }
            else
            {
                if (MessageBox.Show(CurrentData.RM.GetString("TEXT_DISABLE_PER_USER_SETTINGS")
                    + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("TEXT_PER_USER_SETTINGS_INSTRUCTIONS"),
                    CurrentData.RM.GetString("TEXT_QUESTION"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    LocalSettings._PerUserSettings = false;
                    VSSettings.SetBooleanItem("PerUserSettings", LocalSettings._PerUserSettings);
                    LocalSettings._UpdateSettingsDATFilesOnExit = true;
                    Close();
                }
            }
        }

        void btnEnableRules_Click(object c, EventArgs e)
        {
            if (LocalSettings._EnableRules)
            {
                btnEnableRules.Text = CurrentData.RM.GetString("TEXT_ENABLE_RULES");
                txtNewRulesetName.Visible = false;
                cbbRulesetAlt.Visible = false;
                btnSaveRuleset.Visible = false;
                btnSaveRulesetCancel.Visible = false;
                btnShareRuleset.Visible = false;
                btnShareRulesetCancel.Visible = false;
                btnCreateRule.Visible = false;
                cbbRuleset.Text = LocalSettings._CurrentRuleset;
                lbCyberLockRules.Text = CurrentData.RM.GetString("TEXT_LANDEREN_FIREWALL_RULES");
                lbRulesInstructions1.Text = CurrentData.RM.GetString("TEXT_LANDEREN_RULES_INSTRUCTIONS1");
                lbRulesInstructions2.Text = CurrentData.RM.GetString("TEXT_LANDEREN_RULES_INSTRUCTIONS2");
                lbRulesInstructions2.Visible = true;
                lbRulesInstructions3.Visible = false;
                pnRulesAlt.BringToFront();
                pnRulesAlt.Visible = true;

                LocalSettings._EnableRules = false;
                VSSettings.SetBooleanItem("EnableRules", LocalSettings._EnableRules);
            }
            else
            {
                btnEnableRules.Text = CurrentData.RM.GetString("TEXT_LANDEREN_FIREWALL_RULES");
                cbbRulesetAlt.Visible = true;
                btnShareRuleset.Visible = true;
                btnShareRulesetCancel.Visible = true;
                btnCreateRule.Visible = true;
                pnRules.BringToFront();
                pnRules.Visible = true;

                LocalSettings._EnableRules = true;
                VSSettings.SetBooleanItem("EnableRules", LocalSettings._EnableRules);

                LoadAllRules();
            }
        }

        void rjToggleButton1_CheckedChanged(object c, EventArgs e)
        {
            if (LocalSettings._EnableSiriusGPT)
            {
                _Main.SiriusGPTTrayIcon.Visible = false;

                LocalSettings._EnableSiriusGPT = false;
                VSSettings.SetBooleanItem("EnableSiriusGPT", LocalSettings._EnableSiriusGPT);
            }
            else
            {
                if (rjToggleButton25.Checked)
                {
                    _Main.SiriusGPTTrayIcon.Visible = true;
                }
                else
                {
                    _Main.SiriusGPTTrayIcon.Visible = false;
                }

                LocalSettings._EnableSiriusGPT = true;
                VSSettings.SetBooleanItem("EnableSiriusGPT", LocalSettings._EnableSiriusGPT);
            }

            UpdateUnresolvedNotSafeItemsStatus();
        }

        void btnClearFirewallRules_Click(object c, EventArgs e)
        {
            if (MessageBox.Show(CurrentData.RM.GetString("TEXT_ARE_YOU_SURE"), CurrentData.RM.GetString("TEXT_CLEAR_RULEST_QUESTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                btnClearFirewallRules.Text = CurrentData.RM.GetString("TEXT_PLEASE_WAIT");
                btnClearFirewallRules.Enabled = false;

                CSM.Get().ClearFirewallRules("LandeRen");

                foreach (ProcessItem processItem in CurrentData._whitelistStorage.GetAllProcess(false).ToList())
                {
                    ProcessItem process = new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, processItem.ProcessName, processItem.ProcessPath, processItem.ProcessHash, null, null, processItem.FileSize, 0, null, null, 0, 1, -1, -1, -1, 0, 0, null, -1, -1, -1, -1);
                    CurrentData._whitelistStorage.UpdateSiriusGPTFirewallStatus(process);
                }

                LoadSiriusGPTList(false);

                btnClearFirewallRules.Text = CurrentData.RM.GetString("TEXT_CLEAR_ALL_CUSTOM_FIREWALL_RULES");
                btnClearFirewallRules.Enabled = true;
            }
        }

        void txtEmail_KeyDown(object c, KeyEventArgs e)
        {
            if (CurrentData.UsingProductKey(txtEmail.Text))
            {
                lbRegCode.Text = CurrentData.RM.GetString("TEXT_PRODUCT_KEY");
                txtRegCode.Enabled = false;
                LocalSettings._Email = txtEmail.Text;
                LocalSettings._RegCode = string.Empty;

                if (e.KeyCode == Keys.Return)
                {
                    e.SuppressKeyPress = true;
                    SubmitLogin();
                }
            }
            else
            {
                lbRegCode.Text = CurrentData.RM.GetString("TEXT_REGISTRATION_CODE");
                txtRegCode.Enabled = true;
            }
        }

        void txtEmail_Leave(object c, EventArgs e)
        {
            txtEmail.Text = txtEmail.Text.Trim();
        }

        void txtRegCode_KeyDown(object c, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                SubmitLogin();
            }
        }

        void btnRegister_Click(object c, EventArgs e)
        {
            SubmitLogin();
        }

        void btnOpenLink_Click(object c, EventArgs e)
        {
            Process.Start("https://www.vendor.example/");
        }
    }
}
