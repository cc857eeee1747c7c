using System;
using System.Windows.Forms;

namespace CyberLock
{
	internal partial class Settings : Form
	{
		private void OnTopToggle(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._AlwaysOnTop = bba.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 7), LocalSettings._AlwaysOnTop);
		}

		private void HideShieldinFullScreenToggle(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._HideShieldinFullScreen = baz.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 3), LocalSettings._HideShieldinFullScreen);
		}

		private void EnableSandboxToggle(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			if (CurrentData.WindowsSandboxIsInstalled)
			{
				if (MessageBox.Show(CurrentData.RM.GetString(df.cfj("", 3)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(df.cfj("", 2)), CurrentData.RM.GetString(df.cfj("", 3)), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
				{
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
					azk = false;
					bbm.Checked = true;
					azk = true;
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
					azk = false;
					bbm.Checked = false;
					azk = true;
				}
			}
		}

		private void EnableSandboxButtonMalice(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._EnableSandboxButton = bbe.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 2), LocalSettings._EnableSandboxButton);
		}

		private void EmailClientLinksToggle(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			if (bbl.Checked)
			{
				cbbEmailClientLinks.Enabled = true;
				if (cbbEmailClientLinks.SelectedIndex == 1)
				{
					cbbEmailClientLinks.Text = CurrentData.RM.GetString(df.cfj("", 8));
					LocalSettings._EmailClientLinks = 2;
					VSSettings.SetIntegerItem(df.cfj("", 8), 2);
					return;
				}
				cbbEmailClientLinks.Text = CurrentData.RM.GetString(df.cfj("", 5));
				LocalSettings._EmailClientLinks = 1;
				VSSettings.SetIntegerItem(df.cfj("", 0), 1);
				return;
			}
			cbbEmailClientLinks.Enabled = false;
			cbbEmailClientLinks.Text = "";
			LocalSettings._EmailClientLinks = 0;
			VSSettings.SetIntegerItem(df.cfj("", 6), 0);
		}

		private void cbbEmailClientLinks_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._EmailClientLinks = cbbEmailClientLinks.SelectedIndex + 1;
			VSSettings.SetIntegerItem(df.cfj("", 1), LocalSettings._EmailClientLinks);
			pnTweaks.Focus();
		}

		private void EnableCountdownTimerToggle(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._EnableCountdownTimer = bay.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 0), LocalSettings._EnableCountdownTimer);
		}

		private void UserPromptDisplayTimenudSeconds_ValueChanged(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._UserPromptDisplayTime = (int)nudUserPromptDisplayTime.Value;
			VSSettings.SetIntegerItem(df.cfj("", 3), LocalSettings._UserPromptDisplayTime);
		}

		private void MakeShieldFlashToggle(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._FlashLandeRenOnBlock = bax.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 2), LocalSettings._FlashLandeRenOnBlock);
		}

		private void NumberOfShieldFlashesnudNumberOfShieldFlashes_ValueChanged(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._NumberOfShieldFlashes = (int)nudNumberOfShieldFlashes.Value;
			VSSettings.SetIntegerItem(df.cfj("", 0), LocalSettings._NumberOfShieldFlashes);
		}

		private void SimpleRightClickToggle(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._SimpleRightClick = baw.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 7), LocalSettings._SimpleRightClick);
		}

		private void RequireCaptchaToggle(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._RequireCaptcha = bav.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 8), LocalSettings._RequireCaptcha);
		}

		private void tbOpacity_Scroll(object sender, EventArgs e)
		{
			_Main.Opacity = (double)tbOpacity.Value / 100.0;
		}

		private void tbOpacity_MouseUp(object sender, MouseEventArgs e)
		{
			LocalSettings._Opacity = tbOpacity.Value;
			VSSettings.SetIntegerItem(df.cfj("", 1), LocalSettings._Opacity);
		}

		private void cbbSiriusGPTAutoAllow_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._SiriusGPTAutoAllow = cbbSiriusGPTAutoAllow.SelectedIndex;
			VSSettings.SetIntegerItem(df.cfj("", 1), LocalSettings._SiriusGPTAutoAllow);
			pnSiriusGPT.Focus();
		}

		private void ShowSiriusGPTTrayIconToggle(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			if (bau.Checked)
			{
				_Main.SiriusGPTTrayIcon.Visible = true;
			}
			else
			{
				_Main.SiriusGPTTrayIcon.Visible = false;
			}
			LocalSettings._ShowSiriusGPTTrayIcon = bau.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 2), LocalSettings._ShowSiriusGPTTrayIcon);
		}

		private void SnapshotScanToggle(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			if (bat.Checked)
			{
				cbbSnapshotScanTimerInterval.Text = beg(LocalSettings._SnapshotScanTimerInterval);
				cbbSnapshotScanTimerInterval.Items.AddRange(new object[]
				{
					CurrentData.RM.GetString(df.cfj("", 4)),
					CurrentData.RM.GetString(df.cfj("", 4)),
					CurrentData.RM.GetString(df.cfj("", 1)),
					CurrentData.RM.GetString(df.cfj("", 7)),
					CurrentData.RM.GetString(df.cfj("", 3)),
					CurrentData.RM.GetString(df.cfj("", 8)),
					CurrentData.RM.GetString(df.cfj("", 6))
				});
			}
			else
			{
				cbbSnapshotScanTimerInterval.Text = "";
				cbbSnapshotScanTimerInterval.Items.Clear();
			}
			LocalSettings._SnapshotScanTimer = bat.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 4), LocalSettings._SnapshotScanTimer);
		}

		private void cbbSnapshotScanTimerInterval_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._SnapshotScanTimerInterval = bef(cbbSnapshotScanTimerInterval.Text);
			VSSettings.SetIntegerItem(df.cfj("", 0), LocalSettings._SnapshotScanTimerInterval);
			pnSiriusGPT.Focus();
		}

		private void NotifyNotSafeItemsToggle(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._NotifyNotSafeItems = bas.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 8), LocalSettings._NotifyNotSafeItems);
		}

		private void FirewallStatusToggle2(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			if (bar.Checked)
			{
				cbbFirewallStatus.Text = bef(LocalSettings._FirewallStatus);
				cbbFirewallStatus.Items.AddRange(new object[]
				{
					CurrentData.RM.GetString(df.cfj("", 3)),
					CurrentData.RM.GetString(df.cfj("", 7)),
					CurrentData.RM.GetString(df.cfj("", 0))
				});
			}
			else
			{
				cbbFirewallStatus.Text = "";
				cbbFirewallStatus.Items.Clear();
			}
			LocalSettings._FirewallStatus = bgs();
			VSSettings.SetIntegerItem(df.cfj("", 2), LocalSettings._FirewallStatus);
			LocalSettings._CreateFirewallRules = bar.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 3), LocalSettings._CreateFirewallRules);
			if (bar.Checked)
			{
				bgv();
			}
		}

		private void cbbFirewallStatus_SelectedIndexChanged2(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._FirewallStatus = bgs();
			VSSettings.SetIntegerItem(df.cfj("", 4), LocalSettings._FirewallStatus);
			pnSiriusGPT.Focus();
		}

		private void DisableLeftClickToggle2(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._DisableLeftClick = baq.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 1), LocalSettings._DisableLeftClick);
		}

		private void ManagementConsolePasswordToggle2(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._ManagementConsolePassword = bap.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 7), LocalSettings._ManagementConsolePassword);
		}

		private void BackupWhitelistToggle2(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._BackupWhitelist = bao.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 8), LocalSettings._BackupWhitelist);
			LorviTo.SaveSettingsToTheCloud();
		}

		private void BackupSettingsToggle2(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._BackupSettings = ban.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 8), LocalSettings._BackupSettings);
			LorviTo.SaveSettingsToTheCloud();
		}

		private void OnPremiseWMC_TextChanged(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			if (ayk == 14)
			{
				if (txtOnPremiseWMC.Text.Length == 0)
				{
					CurrentData.LandeRenURL = df.cfj("", 7);
					LocalSettings._OnPremiseWMC = string.Empty;
					VSSettings.SetStringItem(df.cfj("", 7), string.Empty);
					if (MessageBox.Show(CurrentData.RM.GetString(df.cfj("", 6)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(df.cfj("", 4)), CurrentData.RM.GetString(df.cfj("", 3)), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						bfh();
						bfj();
					}
					return;
				}
				CurrentData.LandeRenURL = txtOnPremiseWMC.Text;
				LocalSettings._OnPremiseWMC = txtOnPremiseWMC.Text;
				VSSettings.SetStringItem(df.cfj("", 3), LocalSettings._OnPremiseWMC);
				if (MessageBox.Show(CurrentData.RM.GetString(df.cfj("", 4)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(df.cfj("", 5)), CurrentData.RM.GetString(df.cfj("", 1)), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					bfh();
					bfj();
				}
			}
		}

		private void CustomProxyToggle(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._CustomProxy = bam.Checked;
			VSSettings.SetBooleanItem(df.cfj("", 4), LocalSettings._CustomProxy);
		}

		private void txtProxyAddress_TextChanged(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._ProxyAddress = txtProxyAddress.Text;
			VSSettings.SetStringItem(df.cfj("", 1), LocalSettings._ProxyAddress);
		}

		private void txtProxyPort_TextChanged(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._ProxyPort = txtProxyPort.Text;
			VSSettings.SetStringItem(df.cfj("", 6), LocalSettings._ProxyPort);
		}

		private void cbbProxyType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!azk)
			{
				return;
			}
			LocalSettings._ProxyType = cbbProxyType.Text;
			VSSettings.SetStringItem(df.cfj("", 2), LocalSettings._ProxyType);
			pnSiriusGPT.Focus();
		}

		private void SetDarkMode()
		{
			Colors.SetDarkModeColors();
			btnPreviousRuleLarge.BackgroundImage = Properties.Resources.uparrowlight;
			btnNextRuleLarge.BackgroundImage = Properties.Resources.downarrowlight;
			bgy();
		}

		private void SetLightMode()
		{
			Colors.SetLightModeColors();
			btnPreviousRuleLarge.BackgroundImage = Properties.Resources.uparrowgrey;
			btnNextRuleLarge.BackgroundImage = Properties.Resources.downarrowgrey;
			bgy();
		}
	}
}
