/*
 * Event handlers for the tweaks and related pages of the settings form. Each handler copies a
 * control's value into a LocalSettings field and writes it through VSSettings under a matching
 * key, so the field and the stored value stay in step. Most handlers first check _FormLoaded, so
 * controls can be set while the flag is false without anything being saved. A few handlers do
 * more. The sandbox toggle can switch protection off, change the Windows Sandbox state and exit
 * the application. The on-premise address can reset settings and log in again, the backup toggles
 * trigger a cloud save, and the firewall and snapshot toggles fill or empty their combo boxes.
 */
using System;
using System.Windows.Forms;

namespace CyberLock
{
	internal partial class Settings : Form
	{
		private void OnTopToggle(object sender, EventArgs e)
		{
			// Returns early while _FormLoaded is false, so a change made while the flag is cleared
			// is not saved. The same guard opens most handlers below.
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._AlwaysOnTop = rjToggleButton16.Checked;
			VSSettings.SetBooleanItem("AlwaysOnTop", LocalSettings._AlwaysOnTop);
		}

		private void HideShieldinFullScreenToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._HideShieldinFullScreen = rjToggleButton17.Checked;
			VSSettings.SetBooleanItem("HideShieldinFullScreen", LocalSettings._HideShieldinFullScreen);
		}

		private void EnableSandboxToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// The toggle's new state is not read here. CurrentData.WindowsSandboxIsInstalled sets
			// the direction: an installed sandbox leads to turning it off, and an absent one to
			// turning it on.
			if (CurrentData.WindowsSandboxIsInstalled)
			{
				if (MessageBox.Show(CurrentData.RM.GetString(df.cfj("", 3)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(df.cfj("", 2)), CurrentData.RM.GetString(df.cfj("", 3)), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
				{
					// When called off the UI thread of _Main, SetMode is posted with BeginInvoke,
					// which returns without waiting. The sandbox change and Application.Exit then
					// follow at once.
					if (_Main.InvokeRequired)
					{
						_Main.BeginInvoke(new Main.SetModeDelegate(_Main.SetMode), new object[]
						{
							VSMode.DisableProtection
						});
						CSM.Get().EnableWindowsSandbox(false);
						Application.Exit();
						return;
					}
					_Main.SetMode(VSMode.DisableProtection);
					CSM.Get().EnableWindowsSandbox(false);
					Application.Exit();
					return;
				}
				else
				{
					// Declining puts the toggle back on, to match the installed sandbox. Clearing
					// _FormLoaded around the assignment makes any handler raised by it stop at the
					// guard, so no second prompt appears.
					_FormLoaded = false;
					rjToggleButton18.Checked = true;
					_FormLoaded = true;
					return;
				}
			}
			else
			{
				if (MessageBox.Show(CurrentData.RM.GetString(df.cfj("", 4)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(df.cfj("", 4)), CurrentData.RM.GetString(df.cfj("", 2)), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
				{
					if (_Main.InvokeRequired)
					{
						_Main.BeginInvoke(new Main.SetModeDelegate(_Main.SetMode), new object[]
						{
							VSMode.DisableProtection
						});
						CSM.Get().EnableWindowsSandbox(true);
						Application.Exit();
						return;
					}
					_Main.SetMode(VSMode.DisableProtection);
					CSM.Get().EnableWindowsSandbox(true);
					Application.Exit();
					return;
				}
				else
				{
					// Declining puts the toggle back off, with the same guard handling as the
					// installed branch.
					_FormLoaded = false;
					rjToggleButton18.Checked = false;
					_FormLoaded = true;
				}
			}
		}

		private void EnableSandboxButtonMalice(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._EnableSandboxButton = rjToggleButton19.Checked;
			VSSettings.SetBooleanItem("EnableSandboxButton", LocalSettings._EnableSandboxButton);
		}

		private void EmailClientLinksToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// The stored value is 0 when the feature is off, and 1 or 2 when it is on. When turned
			// on, index 1 is stored as 2, while index 0 or no selection (-1) is stored as 1.
			if (rjToggleButton20.Checked)
			{
				cbbEmailClientLinks.Enabled = true;
				if (cbbEmailClientLinks.SelectedIndex == 1)
				{
					cbbEmailClientLinks.Text = CurrentData.RM.GetString(df.cfj("", 8));
					LocalSettings._EmailClientLinks = 2;
					VSSettings.SetIntegerItem("EmailClientLinks", 2);
					return;
				}
				cbbEmailClientLinks.Text = CurrentData.RM.GetString(df.cfj("", 5));
				LocalSettings._EmailClientLinks = 1;
				VSSettings.SetIntegerItem("EmailClientLinks", 1);
				return;
			}
			// Turning off disables and blanks the combo box and stores 0.
			cbbEmailClientLinks.Enabled = false;
			cbbEmailClientLinks.Text = "";
			LocalSettings._EmailClientLinks = 0;
			VSSettings.SetIntegerItem("EmailClientLinks", 0);
		}

		private void cbbEmailClientLinks_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// The stored value is the index plus one: index 0 stores 1 and index 1 stores 2,
			// matching the toggle handler above.
			LocalSettings._EmailClientLinks = cbbEmailClientLinks.SelectedIndex + 1;
			VSSettings.SetIntegerItem("EmailClientLinks", LocalSettings._EmailClientLinks);
			// Moves keyboard focus off the combo box onto the panel once the choice is saved.
			pnTweaks.Focus();
		}

		private void EnableCountdownTimerToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._EnableCountdownTimer = rjToggleButton21.Checked;
			VSSettings.SetBooleanItem("EnableCountdownTimer", LocalSettings._EnableCountdownTimer);
		}

		private void UserPromptDisplayTimenudSeconds_ValueChanged(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// The (int) cast on the decimal Value drops any fraction, so 2.7 would become 2.
			LocalSettings._UserPromptDisplayTime = (int)nudUserPromptDisplayTime.Value;
			VSSettings.SetIntegerItem("UserPromptDisplayTime", LocalSettings._UserPromptDisplayTime);
		}

		private void MakeShieldFlashToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._FlashCyberLockOnBlock = rjToggleButton22.Checked;
			VSSettings.SetBooleanItem("FlashCyberLockOnBlock", LocalSettings._FlashCyberLockOnBlock);
		}

		private void NumberOfShieldFlashesnudNumberOfShieldFlashes_ValueChanged(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// The same decimal-to-int truncation applies to the flash count.
			LocalSettings._NumberOfShieldFlashes = (int)nudNumberOfShieldFlashes.Value;
			VSSettings.SetIntegerItem("NumberOfShieldFlashes", LocalSettings._NumberOfShieldFlashes);
		}

		private void SimpleRightClickToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._SimpleRightClick = rjToggleButton23.Checked;
			VSSettings.SetBooleanItem("SimpleRightClick", LocalSettings._SimpleRightClick);
		}

		private void RequireCaptchaToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._RequireCaptcha = rjToggleButton24.Checked;
			VSSettings.SetBooleanItem("RequireCaptcha", LocalSettings._RequireCaptcha);
		}

		private void tbOpacity_Scroll(object sender, EventArgs e)
		{
			// This only changes the main window's opacity while dragging; the value is saved on
			// mouse up. The bar value is a percentage, so 80 gives 0.8.
			_Main.Opacity = (double)tbOpacity.Value / 100.0;
		}

		private void tbOpacity_MouseUp(object sender, MouseEventArgs e)
		{
			// Persists the raw bar value, for example 80, not the 0.8 fraction.
			LocalSettings._Opacity = tbOpacity.Value;
			VSSettings.SetIntegerItem("Opacity", LocalSettings._Opacity);
		}

		private void cbbSiriusGPTAutoAllow_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// Unlike the email links combo, this index is stored as it is, zero-based.
			LocalSettings._SiriusGPTAutoAllow = cbbSiriusGPTAutoAllow.SelectedIndex;
			VSSettings.SetIntegerItem("SiriusGPTAutoAllow", LocalSettings._SiriusGPTAutoAllow);
			pnSiriusGPT.Focus();
		}

		private void ShowSiriusGPTTrayIconToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// The tray icon is shown or hidden straight away to match the toggle, before the
			// setting is saved.
			if (rjToggleButton25.Checked)
			{
				_Main.SiriusGPTTrayIcon.Visible = true;
			}
			else
			{
				_Main.SiriusGPTTrayIcon.Visible = false;
			}
			LocalSettings._ShowSiriusGPTTrayIcon = rjToggleButton25.Checked;
			VSSettings.SetBooleanItem("ShowSiriusGPTTrayIcon", LocalSettings._ShowSiriusGPTTrayIcon);
		}

		private void SnapshotScanToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// Turning on sets the text from the stored interval through GetIntervalText and adds
			// the choices. Turning off blanks the text and removes every item, so the next turn-on
			// does not add the entries twice.
			if (rjToggleButton34.Checked)
			{
				cbbSnapshotScanTimerInterval.Text = GetIntervalText(LocalSettings._SnapshotScanTimerInterval);
				cbbSnapshotScanTimerInterval.Items.AddRange(new object[]
				{
					CurrentData.RM.GetString("mt"),
					CurrentData.RM.GetString("d"),
					CurrentData.RM.GetString("he"),
					CurrentData.RM.GetString("he"),
					CurrentData.RM.GetString("al"),
					CurrentData.RM.GetString("dj"),
					CurrentData.RM.GetString("j")
				});
			}
			else
			{
				cbbSnapshotScanTimerInterval.Text = "";
				cbbSnapshotScanTimerInterval.Items.Clear();
			}
			LocalSettings._SnapshotScanTimer = rjToggleButton34.Checked;
			VSSettings.SetBooleanItem("SnapshotScanTimer", LocalSettings._SnapshotScanTimer);
		}

		private void cbbSnapshotScanTimerInterval_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// The stored interval comes from the displayed text through GetIntervalValue, not from
			// the selected index.
			LocalSettings._SnapshotScanTimerInterval = GetIntervalValue(cbbSnapshotScanTimerInterval.Text);
			VSSettings.SetIntegerItem("SnapshotScanTimerInterval", LocalSettings._SnapshotScanTimerInterval);
			pnSiriusGPT.Focus();
		}

		private void NotifyNotSafeItemsToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._NotifyNotSafeItems = rjToggleButton27.Checked;
			VSSettings.SetBooleanItem("NotifyNotSafeItems", LocalSettings._NotifyNotSafeItems);
		}

		private void FirewallStatusToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// Like the snapshot toggle, this fills the list when turned on and empties it when
			// turned off, so entries do not pile up.
			if (rjToggleButton28.Checked)
			{
				cbbFirewallStatus.Text = GetModeText(LocalSettings._FirewallStatus);
				cbbFirewallStatus.Items.AddRange(new object[]
				{
					CurrentData.RM.GetString("dj"),
					CurrentData.RM.GetString("j"),
					CurrentData.RM.GetString("he")
				});
			}
			else
			{
				cbbFirewallStatus.Text = "";
				cbbFirewallStatus.Items.Clear();
			}
			// GetFirewallMode is read after the combo box has been filled or emptied, and its
			// result is saved whether the toggle is on or off.
			LocalSettings._FirewallStatus = GetFirewallMode();
			VSSettings.SetIntegerItem("FirewallStatus", LocalSettings._FirewallStatus);
			LocalSettings._CreateFirewallRules = rjToggleButton28.Checked;
			VSSettings.SetBooleanItem("CreateFirewallRules", LocalSettings._CreateFirewallRules);
			// CheckWindowsFirewall runs only when rules are turned on, after both settings are
			// saved.
			if (rjToggleButton28.Checked)
			{
				CheckWindowsFirewall();
			}
		}

		private void cbbFirewallStatus_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._FirewallStatus = GetFirewallMode();
			VSSettings.SetIntegerItem("FirewallStatus", LocalSettings._FirewallStatus);
			pnSiriusGPT.Focus();
		}

		private void DisableLeftClickToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._DisableLeftClick = rjToggleButton29.Checked;
			VSSettings.SetBooleanItem("DisableLeftClick", LocalSettings._DisableLeftClick);
		}

		private void ManagementConsolePasswordToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._ManagementConsolePassword = rjToggleButton30.Checked;
			VSSettings.SetBooleanItem("ManagementConsolePassword", LocalSettings._ManagementConsolePassword);
		}

		private void BackupWhitelistToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._BackupWhitelist = rjToggleButton31.Checked;
			VSSettings.SetBooleanItem("BackupWhitelist", LocalSettings._BackupWhitelist);
			// The cloud save is called only after the flag has been written locally.
			LorviTo.SaveSettingsToTheCloud();
		}

		private void BackupSettingsToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._BackupSettings = rjToggleButton32.Checked;
			VSSettings.SetBooleanItem("BackupSettings", LocalSettings._BackupSettings);
			// Same order as the whitelist backup: local write first, then the cloud save.
			LorviTo.SaveSettingsToTheCloud();
		}

		private void OnPremiseWMC_TextChanged(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// Acts only on settings tab 14, and only when the text differs from the stored
			// address, with a null stored value counting as empty. Every edit that changes the
			// text is therefore saved and prompts again.
			if (_SettingsTabIndex == 14 && !txtOnPremiseWMC.Text.Equals(LocalSettings._OnPremiseWMC ?? string.Empty))
			{
				if (txtOnPremiseWMC.Text.Length == 0)
				{
					// Empty text falls back to the loopback address on port 5080 and stores an
					// empty string.
					CurrentData.CyberLockURL = "http://127.0.0.1:5080";
					LocalSettings._OnPremiseWMC = string.Empty;
					VSSettings.SetStringItem("OnPremiseWMC", string.Empty);
					if (MessageBox.Show(CurrentData.RM.GetString(df.cfj("", 6)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(df.cfj("", 4)), CurrentData.RM.GetString(df.cfj("", 3)), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						// On Yes, settings are reset and SubmitLogin runs; both happen after
						// CyberLockURL has already been changed.
						ResetSettings();
						SubmitLogin();
					}
					return;
				}
				// Any non-empty text is used as the URL exactly as typed.
				CurrentData.CyberLockURL = txtOnPremiseWMC.Text;
				LocalSettings._OnPremiseWMC = txtOnPremiseWMC.Text;
				VSSettings.SetStringItem("OnPremiseWMC", LocalSettings._OnPremiseWMC);
				if (MessageBox.Show(CurrentData.RM.GetString(df.cfj("", 4)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(df.cfj("", 5)), CurrentData.RM.GetString(df.cfj("", 1)), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					ResetSettings();
					SubmitLogin();
				}
			}
		}

		private void CustomProxyToggle(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			LocalSettings._CustomProxy = rjToggleButton33.Checked;
			VSSettings.SetBooleanItem("CustomProxy", LocalSettings._CustomProxy);
		}

		private void txtProxyAddress_TextChanged(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// Saved on every text change, including partial input.
			LocalSettings._ProxyAddress = txtProxyAddress.Text;
			VSSettings.SetStringItem("ProxyAddress", LocalSettings._ProxyAddress);
		}

		private void txtProxyPort_TextChanged(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// The port is kept as text; no number parsing happens here.
			LocalSettings._ProxyPort = txtProxyPort.Text;
			VSSettings.SetStringItem("ProxyPort", LocalSettings._ProxyPort);
		}

		private void cbbProxyType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}
			// Stores the displayed text rather than the index.
			LocalSettings._ProxyType = cbbProxyType.Text;
			VSSettings.SetStringItem("ProxyType", LocalSettings._ProxyType);
			pnSiriusGPT.Focus();
		}

		private void SetDarkMode()
		{
			// The palette is switched first, and ApplyThemeColors is called last, after the arrow
			// images are swapped.
			Colors.SetDarkModeColors();
			btnPreviousRuleLarge.BackgroundImage = Properties.Resources.uparrowlight;
			btnNextRuleLarge.BackgroundImage = Properties.Resources.downarrowlight;
			ApplyThemeColors();
		}

		private void SetLightMode()
		{
			// Uses grey arrows for light mode; otherwise the steps run in the same order as
			// SetDarkMode.
			Colors.SetLightModeColors();
			btnPreviousRuleLarge.BackgroundImage = Properties.Resources.uparrowgrey;
			btnNextRuleLarge.BackgroundImage = Properties.Resources.downarrowgrey;
			ApplyThemeColors();
		}
	}
}
