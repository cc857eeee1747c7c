/*
 * Event handlers of the Settings form for the per-user settings mode, the rule and firewall
 * options, registration input, the trusted app lists, the password and the UI language. Most
 * handlers follow one pattern: they flip or set a LocalSettings field, write it through VSSettings
 * under a matching key, then update controls or rebuild a list. Both combo-box handlers return
 * early until _FormLoaded is set, so values assigned while the form is being built cause no side
 * effects. The two file-picker handlers share one flow: hash and size the chosen file, then update
 * an existing whitelist entry or add a new one, then rebuild the derived lists and redraw.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using static CyberLock.CurrentData;
using static CyberLock.LocalSettings;
using CyberLock.Properties;

namespace CyberLock
{
    internal partial class Settings : Form
    {
        /// <summary>
        /// Toggles the per-user settings mode after confirmation. Both branches set
        /// _UpdateSettingsDATFilesOnExit and close the form. Answering No to any prompt leaves
        /// every setting untouched and the form open.
        /// </summary>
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
                    // Only a Yes to this second prompt enables the mode. A No falls out of the
                    // switch with nothing changed.
                    switch (MessageBox.Show(CurrentData.RM.GetString("TEXT_PER_USER_SETTINGS_ALSO_STORE_SETTINGS_ON_DISK")
                        + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("TEXT_ARE_YOU_SURE"),
                        CurrentData.RM.GetString("TEXT_QUESTION"), MessageBoxButtons.YesNo))
                    {
                        case DialogResult.Yes:
                            // Turning the mode on also turns BackupSettings off. rjToggleButton32
                            // is unchecked so the control matches the stored value.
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

        /// <summary>
        /// Flips _EnableRules based on the stored flag. Disabling hides the editing controls,
        /// resets the ruleset box and brings pnRulesAlt forward with instruction text. Enabling
        /// shows the rule controls, brings pnRules forward and reloads all rules. The flag is
        /// written only after the controls have been updated.
        /// </summary>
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
                // Puts the stored current ruleset back into the combo, which replaces any text
                // typed into it.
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

                // Rules are reloaded only on the enable path. Disabling leaves the panels'
                // contents as they were.
                LoadAllRules();
            }
        }

        /// <summary>
        /// The branch depends on the stored LocalSettings flag, not on the toggle's Checked value,
        /// so each call inverts whatever was stored. On enable, the tray icon on _Main is shown
        /// only if rjToggleButton25 is checked. On disable, it is always hidden.
        /// </summary>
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

            // Runs on both paths, after the flag has been written.
            UpdateUnresolvedNotSafeItemsStatus();
        }

        /// <summary>
        /// After a Yes, clears the firewall rules under the tag passed below. It then sends a reset
        /// item for each whitelisted process and reloads the list.
        /// </summary>
        void btnClearFirewallRules_Click(object c, EventArgs e)
        {
            if (MessageBox.Show(CurrentData.RM.GetString("TEXT_ARE_YOU_SURE"), CurrentData.RM.GetString("TEXT_CLEAR_RULEST_QUESTION"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                // The button is relabelled and disabled for the duration of the synchronous work
                // below. It is restored at the end.
                btnClearFirewallRules.Text = CurrentData.RM.GetString("TEXT_PLEASE_WAIT");
                btnClearFirewallRules.Enabled = false;

                CSM.Get().ClearFirewallRules("LandeRen");

                // ToList copies the process sequence before the loop, so updates written to the
                // same store inside the loop don't affect what is being enumerated.
                foreach (ProcessItem processItem in CurrentData._whitelistStorage.GetAllProcess(false).ToList())
                {
                    // Each new item copies only the name, path, hash and file size from the stored
                    // entry, plus the current time and user. Every other argument is a fixed
                    // value.
                    ProcessItem process = new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, processItem.ProcessName, processItem.ProcessPath, processItem.ProcessHash, null, null, processItem.FileSize, 0, null, null, 0, 1, -1, -1, -1, 0, 0, null, -1, -1, -1, -1);
                    CurrentData._whitelistStorage.UpdateSiriusGPTFirewallStatus(process);
                }

                // Reloads the list so it shows the statuses just reset.
                LoadSiriusGPTList(false);

                btnClearFirewallRules.Text = CurrentData.RM.GetString("TEXT_CLEAR_ALL_CUSTOM_FIREWALL_RULES");
                btnClearFirewallRules.Enabled = true;
            }
        }

        /// <summary>
        /// KeyDown runs before the pressed key changes Text, so this test sees the text as it was
        /// before this key. If it holds a product key, the code box is disabled, the text is stored
        /// as _Email and _RegCode is emptied, and Enter submits. Otherwise the code box is
        /// re-enabled and Enter does nothing here.
        /// </summary>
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
                    // SuppressKeyPress stops the Enter press from also reaching the text box.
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

        /// <summary>
        /// Trims surrounding whitespace when focus leaves. The KeyDown check above can still see
        /// untrimmed text while typing.
        /// </summary>
        void txtEmail_Leave(object c, EventArgs e)
        {
            txtEmail.Text = txtEmail.Text.Trim();
        }

        /// <summary>
        /// Enter in the code box submits through the same SubmitLogin path as the e-mail box and
        /// the register button.
        /// </summary>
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

		/// <summary>
		/// The button's current label carries the toggle state. If it equals one resource text, the
		/// label is swapped and the flag set true. Any other label, including one that matches
		/// neither text, takes the else branch and sets the flag false. The list is rebuilt before
		/// the flag is written through VSSettings.
		/// </summary>
		private void BtnShowAllVulnerableApps_Click(System.Object sender, EventArgs e)
		{
			if (btnShowAllVulnerableApps.Text.Equals(CurrentData.RM.GetString("he")))
			{
				btnShowAllVulnerableApps.Text = CurrentData.RM.GetString("mt");
				LocalSettings._ShowAllVulnerableApps = true;
			}
			else
			{
				btnShowAllVulnerableApps.Text = CurrentData.RM.GetString("he");
				LocalSettings._ShowAllVulnerableApps = false;
			}
			loadVulnerableApps();
			VSSettings.SetBooleanItem("ShowAllVulnerableApps", LocalSettings._ShowAllVulnerableApps);
		}

		/// <summary>
		/// Same label-driven toggle as the vulnerable-apps button, here for _ShowAllTCPApps and the
		/// web-apps grid.
		/// </summary>
		private void BtnShowAllTcpApps_Click(System.Object sender, EventArgs e)
		{
			if (btnShowAllTCPApps.Text.Equals(CurrentData.RM.GetString("j")))
			{
				btnShowAllTCPApps.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_5");
				LocalSettings._ShowAllTCPApps = true;
			}
			else
			{
				btnShowAllTCPApps.Text = CurrentData.RM.GetString("j");
				LocalSettings._ShowAllTCPApps = false;
			}
			dgvWebApps_rebuildList();
			VSSettings.SetBooleanItem("ShowAllTCPApps", LocalSettings._ShowAllTCPApps);
		}

		/// <summary>
		/// Lets the user pick a file and marks it as a trusted web app. An existing whitelist entry
		/// with the same hash and size gets an update item. Otherwise, a new whitelist entry is
		/// added. Whenever the dialog isn't cancelled, the derived lists are rebuilt and the grid
		/// is redrawn. Any exception is logged and not rethrown.
		/// </summary>
		private void BtnAddFileToTrustedWebAppsListClick(System.Object sender, EventArgs e)
		{
			try
			{
				using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
				{
					openFileDialog1.Title = "LOCALIZED_TEXT_4";
					openFileDialog1.InitialDirectory = @"c:\Windows\System32\";
					openFileDialog1.Filter = "Executable Files (*.exe)|*.exe|All Files (*.*)|*.*";
					// FilterIndex is 1-based, so 2 preselects the All Files filter rather than the
					// .exe filter.
					openFileDialog1.FilterIndex = 2;
					// Restores the process's current directory when the dialog closes, so browsing
					// doesn't change how relative paths resolve elsewhere.
					openFileDialog1.RestoreDirectory = true;
					if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
					{
						var Path = openFileDialog1.FileName;
						// An empty file name skips the whitelist work, but the lists are still
						// rebuilt below.
						if (!string.IsNullOrEmpty(Path))
						{
							var tHash = CSM.Get().GetGUIProcessHash(Path);
							var tFileSize = Utilities.GetFileSize(Path);
							// Matching uses hash and file size together, not path. A copy of an
							// already whitelisted file at another path therefore takes the update
							// branch.
							if (CurrentData.IsProcessInCurrentWhiteListByHashAndFileSize(tHash, tFileSize))
							{
								// The update item carries only the time, user, chosen path and
								// fixed values. Among the last four arguments, the third from last
								// is 1.
								CurrentData._whitelistStorage.UpdateUserWebApp(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, null, Path, null, null, null, 0, 0, null, null, 1, 0, -1, -1, -1, 0, 0, null, -1, 1, -1, -1));
							}
							else
							{
								// The entry name is the file-name part of the path; for example,
								// C:\Tools\app.exe gives app.exe. The digital signature is read
								// from the file at this point.
								CurrentData.AddItemToWhiteList(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, "LOCALIZED_TEXT_1", 0, 0, System.IO.Path.GetFileName(Path), Path, tHash, Utilities.GetDigitalSignature(Path, true), null, tFileSize, 0, null, null, 1, 0, -1, -1, -1, 0, 0, null, -1, 1, -1, -1), true);
							}
						}
						CurrentData.BuildUserWebAppsAndUserVulnerableAppsLists();
						dgvWebApps_rebuildList();
					}
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("BtnAddFileToTrustedWebAppsListClick: " + ex.Message + " " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Same flow as the web-app picker, but it starts browsing at the drive root, uses the
		/// vulnerable-app update call and redraws through loadVulnerableApps.
		/// </summary>
		private void BtnAddFileToTrustedVulnerableAppsListClick(System.Object sender, EventArgs e)
		{
			try
			{
				using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
				{
					openFileDialog1.Title = "LOCALIZED_TEXT_8";
					openFileDialog1.InitialDirectory = @"c:\";
					openFileDialog1.Filter = "Executable Files (*.exe)|*.exe|All Files (*.*)|*.*";
					openFileDialog1.FilterIndex = 2;
					openFileDialog1.RestoreDirectory = true;
					if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
					{
						var Path = openFileDialog1.FileName;
						if (!string.IsNullOrEmpty(Path))
						{
							var tHash = CSM.Get().GetGUIProcessHash(Path);
							var tFileSize = Utilities.GetFileSize(Path);
							if (CurrentData.IsProcessInCurrentWhiteListByHashAndFileSize(tHash, tFileSize))
							{
								// Unlike the web-app item, the last argument here is 1 and the
								// third from last is -1. These are the only differences between
								// the two update items.
								CurrentData._whitelistStorage.UpdateUserVulnerableApp(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, null, Path, null, null, null, 0, 0, null, null, 1, 0, -1, -1, -1, 0, 0, null, -1, -1, -1, 1));
							}
							else
							{
								CurrentData.AddItemToWhiteList(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, "LOCALIZED_TEXT_6", 0, 0, System.IO.Path.GetFileName(Path), Path, tHash, Utilities.GetDigitalSignature(Path, true), null, tFileSize, 0, null, null, 1, 0, -1, -1, -1, 0, 0, null, -1, -1, -1, 1), true);
							}
						}
						CurrentData.BuildUserWebAppsAndUserVulnerableAppsLists();
						loadVulnerableApps();
					}
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("BtnAddFileToTrustedVulnerableAppsListClick: " + ex.Message + " " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Saves a new password and hint when both boxes match. For example, "abc"/"abc" with an
		/// empty hint is rejected before anything is stored. "abc"/"abc" with hint "h" is stored,
		/// and the clear button is shown. Two empty boxes store empty values and hide the clear
		/// button.
		/// </summary>
		private void BtnChangePassword_Click(System.Object sender, EventArgs e)
		{
			if (txtPass1.Text.Equals(txtPass2.Text))
			{
				// The non-short-circuit & evaluates both sides. Both are side-effect free, so the
				// result equals that of &&.
				if (string.IsNullOrEmpty(txtPassHint.Text) & !string.IsNullOrEmpty(txtPass1.Text))
				{
					lbPasswordsDoNotMatch.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_8");
					lbPasswordsDoNotMatch.Visible = true;
					return;
				}
				else
				{
					LocalSettings._Password = txtPass1.Text;
					LocalSettings._Hint = txtPassHint.Text;
					VSSettings.SetStringItem("Password", LocalSettings._Password);
					VSSettings.SetStringItem("Hint", LocalSettings._Hint);
					if (string.IsNullOrEmpty(LocalSettings._Password))
					{
						lbPasswordsDoNotMatch.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_8");
						lbPasswordsDoNotMatch.Visible = true;
						// Refresh repaints the form immediately instead of waiting for the next
						// paint message.
						Refresh();
						btnClearPassword.Visible = false;
					}
					else
					{
						lbPasswordsDoNotMatch.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_0");
						lbPasswordsDoNotMatch.Visible = true;
						VSSettings.SetStringItem("Password", LocalSettings._Password);
						VSSettings.SetStringItem("Hint", LocalSettings._Hint);
						Refresh();
					}
				}
			}
			else
			{
				lbPasswordsDoNotMatch.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_2");
				lbPasswordsDoNotMatch.Visible = true;
			}
			// Reached by every branch that doesn't return, including a mismatch. A password stored
			// earlier keeps the clear button visible.
			if (!string.IsNullOrEmpty(LocalSettings._Password))
			{
				btnClearPassword.Visible = true;
			}
		}

		/// <summary>
		/// Sets the boxes, the fields and the stored values to null, then hides the clear button
		/// and repaints.
		/// </summary>
		private void BtnClearPassword_Click(System.Object sender, EventArgs e)
		{
			txtPass1.Text = null;
			txtPass2.Text = null;
			txtPassHint.Text = null;
			LocalSettings._Password = null;
			LocalSettings._Hint = null;
			VSSettings.SetStringItem("Password", LocalSettings._Password);
			VSSettings.SetStringItem("Hint", LocalSettings._Hint);
			lbPasswordsDoNotMatch.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_2");
			lbPasswordsDoNotMatch.Visible = true;
			btnClearPassword.Visible = false;
			Refresh();
		}

		/// <summary>
		/// Applies the chosen smart-firewall level. Index 0 clears the "Computer" rules. Any other
		/// index first clears the "Applications" rules if a level above 0 was active, then creates
		/// rules for the new index. So switching from 2 to 1 clears and then creates, while
		/// switching from 0 to 1 only creates. The index is then stored in _SmartFirewall and
		/// through VSSettings.
		/// </summary>
		private void cbbSmartFirewall_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (!this._FormLoaded || this.cbbSmartFirewall.SelectedIndex == -1)
				{
					return;
				}
				// The box shows an updating text and is disabled while the rules change.
				this.cbbSmartFirewall.Text = RM.GetString("Updating");
				this.cbbSmartFirewall.Enabled = false;
				if (this.cbbSmartFirewall.SelectedIndex == 0)
				{
					CSM.Get().ClearFirewallRules("Computer");
				}
				else
				{
					// _SmartFirewall still holds the previous level here. It is overwritten below,
					// after the new rules have been created.
					if (_SmartFirewall > 0)
					{
						CSM.Get().ClearFirewallRules("Applications");
					}
					CSM.Get().CreateSmartFirewallRules(this.cbbSmartFirewall.SelectedIndex);
				}
				_SmartFirewall = this.cbbSmartFirewall.SelectedIndex;
				VSSettings.SetIntegerItem("SmartFirewall", _SmartFirewall);
				this.cbbSmartFirewall.Enabled = true;
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Exception in cbbSmartFirewall_SelectedIndexChanged: " + ex.Message + " " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Maps the selected index to a culture name and then to a flag image, by position alone;
		/// for example, index 5 gives en-US and flag_en_US. Reordering the combo's items means
		/// reordering both switches. An index above 26 leaves _UILanguage and the flag unchanged,
		/// but the current _UILanguage is still stored and applied.
		/// </summary>
		private void cbbUILanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this._FormLoaded || this.cbbUILanguage.SelectedIndex == -1)
			{
				return;
			}
			int selectedIndex = this.cbbUILanguage.SelectedIndex;
			switch (selectedIndex)
			{
			case 0:
				_UILanguage = "bg-BG";
				break;
			case 1:
				_UILanguage = "zh-CN";
				break;
			case 2:
				_UILanguage = "cs-CZ";
				break;
			case 3:
				_UILanguage = "da-DK";
				break;
			case 4:
				_UILanguage = "nl-NL";
				break;
			case 5:
				_UILanguage = "en-US";
				break;
			case 6:
				_UILanguage = "et-EE";
				break;
			case 7:
				_UILanguage = "fi-FI";
				break;
			case 8:
				_UILanguage = "fr-FR";
				break;
			case 9:
				_UILanguage = "de-DE";
				break;
			case 10:
				_UILanguage = "el-GR";
				break;
			case 11:
				_UILanguage = "hu-HU";
				break;
			case 12:
				_UILanguage = "it-IT";
				break;
			case 13:
				_UILanguage = "ja-JP";
				break;
			case 14:
				_UILanguage = "lv-LV";
				break;
			case 15:
				_UILanguage = "lt-LT";
				break;
			case 16:
				_UILanguage = "pl-PL";
				break;
			case 17:
				_UILanguage = "pt-PT";
				break;
			case 18:
				_UILanguage = "pt-BR";
				break;
			case 19:
				_UILanguage = "ro-RO";
				break;
			case 20:
				_UILanguage = "ru-RU";
				break;
			case 21:
				_UILanguage = "sk-SK";
				break;
			case 22:
				_UILanguage = "sl-SI";
				break;
			case 23:
				_UILanguage = "es-ES";
				break;
			case 24:
				_UILanguage = "sv-SE";
				break;
			case 25:
				_UILanguage = "tr-TR";
				break;
			case 26:
				_UILanguage = "uk-UA";
				break;
			}
			// Uses the same index order as the switch above. Keep the two in step when adding a
			// language.
			switch (selectedIndex)
			{
			case 0:
				this.pbFlag.BackgroundImage = Resources.flag_bg_BG;
				break;
			case 1:
				this.pbFlag.BackgroundImage = Resources.flag_zh_CN;
				break;
			case 2:
				this.pbFlag.BackgroundImage = Resources.flag_cs_CZ;
				break;
			case 3:
				this.pbFlag.BackgroundImage = Resources.flag_da_DK;
				break;
			case 4:
				this.pbFlag.BackgroundImage = Resources.flag_nl_NL;
				break;
			case 5:
				this.pbFlag.BackgroundImage = Resources.flag_en_US;
				break;
			case 6:
				this.pbFlag.BackgroundImage = Resources.flag_et_EE;
				break;
			case 7:
				this.pbFlag.BackgroundImage = Resources.flag_fi_FI;
				break;
			case 8:
				this.pbFlag.BackgroundImage = Resources.flag_fr_FR;
				break;
			case 9:
				this.pbFlag.BackgroundImage = Resources.flag_de_DE;
				break;
			case 10:
				this.pbFlag.BackgroundImage = Resources.flag_el_GR;
				break;
			case 11:
				this.pbFlag.BackgroundImage = Resources.flag_hu_HU;
				break;
			case 12:
				this.pbFlag.BackgroundImage = Resources.flag_it_IT;
				break;
			case 13:
				this.pbFlag.BackgroundImage = Resources.flag_ja_JP;
				break;
			case 14:
				this.pbFlag.BackgroundImage = Resources.flag_lv_LV;
				break;
			case 15:
				this.pbFlag.BackgroundImage = Resources.flag_lt_LT;
				break;
			case 16:
				this.pbFlag.BackgroundImage = Resources.flag_pl_PL;
				break;
			case 17:
				this.pbFlag.BackgroundImage = Resources.flag_pt_PT;
				break;
			case 18:
				this.pbFlag.BackgroundImage = Resources.flag_pt_BR;
				break;
			case 19:
				this.pbFlag.BackgroundImage = Resources.flag_ro_RO;
				break;
			case 20:
				this.pbFlag.BackgroundImage = Resources.flag_ru_RU;
				break;
			case 21:
				this.pbFlag.BackgroundImage = Resources.flag_sk_SK;
				break;
			case 22:
				this.pbFlag.BackgroundImage = Resources.flag_sl_SI;
				break;
			case 23:
				this.pbFlag.BackgroundImage = Resources.flag_es_ES;
				break;
			case 24:
				this.pbFlag.BackgroundImage = Resources.flag_sv_SE;
				break;
			case 25:
				this.pbFlag.BackgroundImage = Resources.flag_tr_TR;
				break;
			case 26:
				this.pbFlag.BackgroundImage = Resources.flag_uk_UA;
				break;
			}
			// The language is stored before ApplyLanguage runs. pnBasic is repainted afterwards so
			// the new flag shows.
			VSSettings.SetStringItem("UILanguage", _UILanguage);
			this.ApplyLanguage();
			this.pnBasic.Refresh();
		}
    }
}
