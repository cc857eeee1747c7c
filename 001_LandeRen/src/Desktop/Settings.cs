namespace CyberLock
{
	internal partial class Settings : System.Windows.Forms.Form
	{
		private void lbFileInsightFileHashLink_MouseEnter(object sender, System.EventArgs e)
		{
			lbFileInsightFileHashLink.Font = new System.Drawing.Font(lbFileInsightFileHashLink.Font, System.Drawing.FontStyle.Underline);
		}
		private void lbFileInsightFileHashLink_MouseLeave(object sender, System.EventArgs e)
		{
			lbFileInsightFileHashLink.Font = new System.Drawing.Font(lbFileInsightFileHashLink.Font, System.Drawing.FontStyle.Regular);
		}
		private void lbFileInsightFileHashLink_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Clipboard.SetText(lbFileInsightFileHashLink.Text.Replace(CurrentData.RM.GetString(df.cfj(@"", 8)), null));
			lbFileInsightFileHashCopiedToClipboard.Visible  = true;
			System.Diagnostics.Process.Start(df.cfj(@"", 5) + lbFileInsightFileHashLink.Text + df.cfj(@"", 1));
		}
		private string GetDalrilinGPTAutoAllowText()
		{
			if (LocalSettings._DalrilinGPTAutoAllow == 0)
				return CurrentData.RM.GetString(df.cfj(@"", 3));
			else
				if (LocalSettings._DalrilinGPTAutoAllow == 1)
				return CurrentData.RM.GetString(df.cfj(@"", 3));
			else
				if (LocalSettings._DalrilinGPTAutoAllow == 2)
				return CurrentData.RM.GetString(df.cfj(@"", 1));
			else
				return CurrentData.RM.GetString(df.cfj(@"", 3));
		}
		private string GetModeText(int mode)
		{
			if (mode == 1)
				return CurrentData.RM.GetString(df.cfj(@"", 8));
			else
				if (mode == 2)
				return CurrentData.RM.GetString(df.cfj(@"", 1));
			else
				return CurrentData.RM.GetString(df.cfj(@"", 8));
		}
		private int GetFirewallMode()
		{
			if (!bar.Checked)
			{
				return 0;
			}

			if (cbbFirewallStatus.SelectedIndex == 1)
			{
				return 1;
			}
			else
				if (cbbFirewallStatus.SelectedIndex == 2)
			{
				return 2;
			}
			else
			{
				return 3;
			}
		}
		private string GetIntervalText(int interval)
		{
			switch (interval)
			{
				case 1:
					return CurrentData.RM.GetString(df.cfj(@"", 7));
				case 3:
					return CurrentData.RM.GetString(df.cfj(@"", 8));
				case 6:
					return CurrentData.RM.GetString(df.cfj(@"", 7));
				case 12:
					return CurrentData.RM.GetString(df.cfj(@"", 1));
				case 48:
					return CurrentData.RM.GetString(df.cfj(@"", 7));
				case 144:
					return CurrentData.RM.GetString(df.cfj(@"", 0));
				case 288:
					return CurrentData.RM.GetString(df.cfj(@"", 1));
				default:
					return df.cfj(@"", 3);
			}
		}
		private int GetIntervalValue(string intervalText)
		{
			string text;
			string value = intervalText;

			if (value == null)
			{
				text = "";
			}
			else
			{
				text = value;
			}

			if (text.Equals(CurrentData.RM.GetString(df.cfj(@"", 3))))
			{
				return 1;
			}
			else
				if (text.Equals(CurrentData.RM.GetString(df.cfj(@"", 2))))
			{
				return 3;
			}
			else
				if (text.Equals(CurrentData.RM.GetString(df.cfj(@"", 6))))
			{
				return 6;
			}
			else
				if (text.Equals(CurrentData.RM.GetString(df.cfj(@"", 8))))
			{
				return 12;
			}
			else
				if (text.Equals(CurrentData.RM.GetString(df.cfj(@"", 8))))
			{
				return 48;
			}
			else
				if (text.Equals(CurrentData.RM.GetString(df.cfj(@"", 0))))
			{
				return 144;
			}
			else
				if (text.Equals(CurrentData.RM.GetString(df.cfj(@"", 1))))
			{
				return 288;
			}
			else
			{
				return 12;
			}
		}
		private void UpdateUnresolvedNotSafeItemsStatus()
		{
			bool isConnected;
			int notSafeItemsCount;
			if (lbUnresolvedNotSafeItemsStatus.InvokeRequired)
			{

				lbUnresolvedNotSafeItemsStatus.Invoke((System.Action)UpdateUnresolvedNotSafeItemsStatus);
				return;
			}

			try
			{
				if (LocalSettings._OfflineMode)
				{
					lbUnresolvedNotSafeItemsStatus.Text = CurrentData.RM.GetString(df.cfj(@"", 4));
					if (!azl)
					{
						tmSettingsOneSecondTimer.Enabled  = false;
					}

					return;
				}

				try
				{
					isConnected = Utilities.CheckForInternetConnection(3000);
				}
				catch (System.Exception ex)
				{
					DeveloperLog.LogError(df.cfj(@"", 4) + ex.Message + df.cfj(@"", 8) + ex.StackTrace);
					isConnected = false;
				}

				if (!isConnected)
				{
					lbUnresolvedNotSafeItemsStatus.Text = CurrentData.RM.GetString(df.cfj(@"", 1));
					pbScanning.Visible  = false;
					bei();
					if (!azl)
					{
						tmSettingsOneSecondTimer.Enabled  = false;
					}

					return;
				}

				tmSettingsOneSecondTimer.Enabled  = true;

				if (CurrentData._whitelistStorage.GetAnalyzingItemsCount() > 0 || CurrentData.SnapshotScanRunning)
				{
					lbUnresolvedNotSafeItemsStatus.Text = CurrentData.RM.GetString(df.cfj(@"", 0));
					pbScanning.Visible  = true;
					return;
				}

				notSafeItemsCount = CurrentData._whitelistStorage.GetNotSafeItemsCount();
				LocalSettings._UnresolvedNotSafeItems = notSafeItemsCount;
				VSSettings.SetIntegerItem(df.cfj(@"", 3), notSafeItemsCount);
				if (notSafeItemsCount == 0)
				{
					_Main.DalrilinGPTTrayIcon.Icon  = CyberLock.Properties.Resources.siriusiconblue;
					_Main.DalrilinGPTTrayIcon.Text  = CurrentData.RM.GetString(df.cfj(@"", 4));
					lbUnresolvedNotSafeItemsStatus.Text = CurrentData.RM.GetString(df.cfj(@"", 0));
					lbUnresolvedNotSafeItemsStatus.ForeColor  = Colors.BlueColor;
				}
				else
				{
					_Main.DalrilinGPTTrayIcon.Icon  = CyberLock.Properties.Resources.siriusiconred;
					_Main.DalrilinGPTTrayIcon.Text  = CurrentData.RM.GetString(df.cfj(@"", 0));
					lbUnresolvedNotSafeItemsStatus.Text = notSafeItemsCount.ToString();
					lbUnresolvedNotSafeItemsStatus.ForeColor  = Colors.RedTextColor;
				}
			}
			catch (System.Exception ex)
			{
				DeveloperLog.LogError(df.cfj(@"", 0) + ex.Message + df.cfj(@"", 4) + ex.StackTrace);
				lbUnresolvedNotSafeItemsStatus.Text = CurrentData.RM.GetString(df.cfj(@"", 0));
			}
		}
		private void lbUnresolvedNotSafeItems_MouseEnter(object sender, System.EventArgs e)
		{
			lbUnresolvedNotSafeItems.Font = new System.Drawing.Font(lbUnresolvedNotSafeItems.Font, System.Drawing.FontStyle.Underline);
		}
		private void lbUnresolvedNotSafeItems_MouseLeave(object sender, System.EventArgs e)
		{
			lbUnresolvedNotSafeItems.Font = new System.Drawing.Font(lbUnresolvedNotSafeItems.Font, System.Drawing.FontStyle.Regular);
		}
		private void lbUnresolvedNotSafeItems_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (azj)
			{
				azj = false;
			}
			else
			{
				azj = true;
			}

			bef(azj);
		}
		private void lbWindowsFirewall_MouseEnter(object sender, System.EventArgs e)
		{
			lbWindowsFirewall.Font = new System.Drawing.Font(lbWindowsFirewall.Font, System.Drawing.FontStyle.Underline);
		}
		private void lbWindowsFirewall_MouseLeave(object sender, System.EventArgs e)
		{
			lbWindowsFirewall.Font = new System.Drawing.Font(lbWindowsFirewall.Font, System.Drawing.FontStyle.Regular);
		}
		private void lbWindowsFirewall_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OpenWindowsFirewall();
		}
		private void OpenWindowsFirewall()
		{
			try
			{
				if (lbWindowsFirewallStatus.Text.Equals(CurrentData.RM.GetString(df.cfj(@"", 3))) | !LocalSettings._CreateFirewallRules)
				{
					System.Diagnostics.Process.Start(df.cfj(@"", 0));
					return;
				}
				else
				{
					CheckWindowsFirewall();
				}
			}
			catch (System.Exception ex)
			{
				DeveloperLog.LogError(df.cfj(@"", 8) + ex.Message + df.cfj(@"", 0) + ex.StackTrace);
			}
		}
		private void CheckWindowsFirewall()
		{
			if (!Utilities.IsWindowsDefenderFirewallServiceIsRunning())
			{
				lbWindowsFirewallStatus.Text  = CurrentData.RM.GetString(df.cfj(@"", 2));
				lbWindowsFirewallStatus.ForeColor  = Colors.RedTextColor;
				bar.Checked  = false;
				LocalSettings._CreateFirewallRules = false;
				VSSettings.SetBooleanItem(df.cfj(@"", 1), LocalSettings._CreateFirewallRules);
				return;
			}

			var firewallManager = (NetFwTypeLib.INetFwMgr)System.Activator.CreateInstance(System.Type.GetTypeFromProgID(df.cfj(@"", 2), false));
			if (firewallManager.LocalPolicy.CurrentProfile.FirewallEnabled)
			{
				lbWindowsFirewallStatus.Text  = CurrentData.RM.GetString(df.cfj(@"", 3));
				lbWindowsFirewallStatus.ForeColor  = Colors.BlueColor;
				return;
			}

			lbWindowsFirewallStatus.Text  = CurrentData.RM.GetString(df.cfj(@"", 4));
			lbWindowsFirewallStatus.ForeColor  = Colors.RedTextColor;
			if (!LocalSettings._EnableDalrilinGPT || !LocalSettings._CreateFirewallRules)
			{
				return;
			}

			if (System.Windows.Forms.MessageBox.Show(CurrentData.RM.GetString(df.cfj(@"", 6)) + System.Environment.NewLine + System.Environment.NewLine + CurrentData.RM.GetString(df.cfj(@"", 7)) + System.Environment.NewLine + System.Environment.NewLine + CurrentData.RM.GetString(df.cfj(@"", 5)), CurrentData.RM.GetString(df.cfj(@"", 5)), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
			{
				CSM.Get().EnableWindowsFirewall();
				lbWindowsFirewallStatus.Text  = CurrentData.RM.GetString(df.cfj(@"", 3));
				lbWindowsFirewallStatus.ForeColor  = Colors.BlueColor;
			}
			else
			{
				bar.Checked  = false;
				LocalSettings._CreateFirewallRules = false;
				VSSettings.SetBooleanItem(df.cfj(@"", 0), LocalSettings._CreateFirewallRules);
			}
		}
		private void lbHowDalrilinGPTWorks_MouseEnter(object sender, System.EventArgs e)
		{
			lbHowDalrilinGPTWorks.Font = new System.Drawing.Font(lbHowDalrilinGPTWorks.Font, System.Drawing.FontStyle.Underline);
		}
		private void lbHowDalrilinGPTWorks_MouseLeave(object sender, System.EventArgs e)
		{
			lbHowDalrilinGPTWorks.Font = new System.Drawing.Font(lbHowDalrilinGPTWorks.Font, System.Drawing.FontStyle.Regular);
		}
		private void lbHowDalrilinGPTWorks_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
		private void ScanNow_Click(object sender, System.EventArgs e)
		{
			if (!CurrentData.SnapshotScanRunning && LocalSettings._EnableDalrilinGPT)
			{
				lbUnresolvedNotSafeItemsStatus.ForeColor  = Colors.RedTextColor;
				lbUnresolvedNotSafeItemsStatus.Text  = CurrentData.RM.GetString(df.cfj(@"", 4));
				beh();

				ScannerService.RunManualSnapshotScan();
			}
		}
		private void UpdateNotify_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._UpdateNotify = azz.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 5), LocalSettings._UpdateNotify);
		}
		private void Messages_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._Messages = azy.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 6), LocalSettings._Messages);
		}
		private void DenyByDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._DenyByDefault = azx.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 0), LocalSettings._DenyByDefault);
		}
		private void AllowByDigitalSignatureUntilReactivation_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._AllowByDigitalSignatureUntilReactivation = bag.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 6), LocalSettings._AllowByDigitalSignatureUntilReactivation);
		}
		private void USBSupport_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._USBSupport = baf.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 0), LocalSettings._USBSupport);
		}
		private void BrowserFocus_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._BrowserFocus = bae.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 2), LocalSettings._BrowserFocus);
		}
		private void AutoReactivate_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._AutoReactivate = bad.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 7), LocalSettings._AutoReactivate);
		}
		private void nudAutoReactivate_ValueChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._ReactivateSeconds = (int)nudAutoReactivate.Value;
			VSSettings.SetIntegerItem(df.cfj(@"", 6), LocalSettings._ReactivateSeconds);
		}
		private void AutoDeactivate_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._AutoDeactivate = bac.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 4), LocalSettings._AutoDeactivate);
		}
		private void nudAutoDeactivate_ValueChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._DeactivateSeconds = (int)(nudAutoDeactivate.Value * new decimal(60));
			VSSettings.SetIntegerItem(df.cfj(@"", 7), LocalSettings._DeactivateSeconds);
		}
		private void NotifyIfVSisOFF_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._NotifyIfVSisOFF = bab.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 1), LocalSettings._NotifyIfVSisOFF);
		}
		private void nudNotifyIfVSisOFF_ValueChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._NotifyIfVSisOFFMinutes = (int)nudNotifyIfVSisOFF.Value;
			VSSettings.SetIntegerItem(df.cfj(@"", 5), LocalSettings._NotifyIfVSisOFFMinutes);
		}
		private void AutoCleanTempFolders_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._AutoCleanTempFolders = baa.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 3), LocalSettings._AutoCleanTempFolders);
		}
		private void ScanChildProcesses_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._ScanChildProcesses = bal.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 8), LocalSettings._ScanChildProcesses);
		}
		private void AllowByParentID_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._AllowByParentID = bak.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 7), LocalSettings._AllowByParentID);
		}
		private void EnableAntiExploit_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._EnableAntiExploit = baj.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 1), LocalSettings._EnableAntiExploit);
		}
		private void DarkMode_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._DarkMode = bbc.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 3), LocalSettings._DarkMode);
			if (LocalSettings._DarkMode)
			{
				bgw();
			}
			else
			{
				bgx();
			}

			_Main.SetContextMenuColors();
			bgh();
		}
		private void AutoPositionShield_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!azk)
			{
				return;
			}

			LocalSettings._AutoPositionShield = bbb.Checked ;
			VSSettings.SetBooleanItem(df.cfj(@"", 0), LocalSettings._AutoPositionShield);
		}
	}
}
