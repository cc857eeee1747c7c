/*
 * Event handlers and helpers for a settings form. Hover handlers underline link-style labels, and
 * click handlers copy a hash, start a process, flip a list filter or check the firewall. Each
 * toggle or numeric control's change handler copies its value into LocalSettings and saves it
 * through VSSettings under the same-named key. These handlers return early until _FormLoaded is
 * set, so filling controls during load does not write settings back.
 * UpdateUnresolvedNotSafeItemsStatus runs itself on the UI thread and picks an offline,
 * no-connection, scanning or item-count state, updating the status label, tray icon and one-second
 * timer.
 */
namespace CyberLock
{
	internal partial class Settings : System.Windows.Forms.Form
	{
		/// <summary>
		/// On hover the label gets a new Font built from its current font with Underline style, and
		/// MouseLeave swaps it back to Regular.
		/// </summary>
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
			// Replace with a null new value deletes every occurrence of the resource string, so
			// only the remaining text reaches the clipboard before the copied notice is shown.
			System.Windows.Forms.Clipboard.SetText(lbFileInsightFileHashLink.Text.Replace(CurrentData.RM.GetString(df.cfj(@"", 8)), null));
			lbFileInsightFileHashCopiedToClipboard.Visible  = true;
			// The started process string wraps the unmodified label text between two df.cfj
			// strings, unlike the trimmed text copied to the clipboard.
			System.Diagnostics.Process.Start(df.cfj(@"", 5) + lbFileInsightFileHashLink.Text + df.cfj(@"", 1));
		}
		/// <summary>
		/// Maps LocalSettings._SiriusGPTAutoAllow to display text, with branches for 0, 1 and 2;
		/// any other stored value takes the final return.
		/// </summary>
		private string GetDalrilinGPTAutoAllowText()
		{
			if (LocalSettings._SiriusGPTAutoAllow == 0)
				return CurrentData.RM.GetString(df.cfj(@"", 3));
			else
				if (LocalSettings._SiriusGPTAutoAllow == 1)
				return CurrentData.RM.GetString(df.cfj(@"", 3));
			else
				if (LocalSettings._SiriusGPTAutoAllow == 2)
				return CurrentData.RM.GetString(df.cfj(@"", 1));
			else
				return CurrentData.RM.GetString(df.cfj(@"", 3));
		}
		/// <summary>
		/// Only 1 and 2 have their own branches; any other mode, including 0 or a negative value,
		/// takes the final return.
		/// </summary>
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
		/// <summary>
		/// Derives the firewall mode from the UI. It returns 0 whenever rjToggleButton28 is off,
		/// whatever the combo box shows. Otherwise combo index 1 gives 1 and index 2 gives 2. Any
		/// other index gives 3, including 0 and -1 (no selection).
		/// </summary>
		private int GetFirewallMode()
		{
			if (!rjToggleButton28.Checked)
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
		/// <summary>
		/// Only 1, 3, 6, 12, 48, 144 and 288 have resource text. Any other interval returns the
		/// df.cfj string directly, without a resource lookup. GetIntervalValue maps text back to
		/// these numbers.
		/// </summary>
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

			// Null input becomes an empty string, so text.Equals below is never called on null.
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
				// Text that matches none of the resource strings, including an empty string, falls
				// back to 12.
				return 12;
			}
		}
		private void UpdateUnresolvedNotSafeItemsStatus()
		{
			bool isConnected;
			int notSafeItemsCount;
			// When called from a worker thread, the method re-runs itself synchronously on the
			// label's UI thread and returns, so every control update below happens on the UI
			// thread.
			if (lbUnresolvedNotSafeItemsStatus.InvokeRequired)
			{

				lbUnresolvedNotSafeItemsStatus.Invoke((System.Action)UpdateUnresolvedNotSafeItemsStatus);
				return;
			}

			try
			{
				// Offline mode shows fixed text and skips the connectivity check. It stops the
				// one-second timer only if no animation is marked running.
				if (LocalSettings._OfflineMode)
				{
					lbUnresolvedNotSafeItemsStatus.Text = CurrentData.RM.GetString(df.cfj(@"", 4));
					if (!_SiriusAnimationRunning)
					{
						tmSettingsOneSecondTimer.Enabled  = false;
					}

					return;
				}

				try
				{
					// Any exception from the 3000-argument connectivity check is logged and
					// treated the same as having no connection.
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
					// The flag is read after StopSiriusAnimation, so the timer is disabled only if
					// the animation is no longer marked running at that point.
					StopSiriusAnimation();
					if (!_SiriusAnimationRunning)
					{
						tmSettingsOneSecondTimer.Enabled  = false;
					}

					return;
				}

				// Past the offline and connection checks, the timer is switched on again even if
				// an earlier call turned it off.
				tmSettingsOneSecondTimer.Enabled  = true;

				// While any item is being analyzed or a snapshot scan runs, this shows the
				// scanning text and image and returns before counting. The stored count therefore
				// stays unchanged during a scan.
				if (CurrentData._whitelistStorage.GetAnalyzingItemsCount() > 0 || CurrentData.SnapshotScanRunning)
				{
					lbUnresolvedNotSafeItemsStatus.Text = CurrentData.RM.GetString(df.cfj(@"", 0));
					pbScanning.Visible  = true;
					return;
				}

				// The fresh count is kept in LocalSettings and also saved, so it persists beyond
				// this form.
				notSafeItemsCount = CurrentData._whitelistStorage.GetNotSafeItemsCount();
				LocalSettings._UnresolvedNotSafeItems = notSafeItemsCount;
				VSSettings.SetIntegerItem("UnresolvedNotSafeItems", notSafeItemsCount);
				// Zero items gives a blue tray icon and blue label text. Any other count gives a
				// red icon and a red label showing the number, so 3 items displays "3".
				if (notSafeItemsCount == 0)
				{
					_Main.SiriusGPTTrayIcon.Icon  = CyberLock.Properties.Resources.siriusiconblue;
					_Main.SiriusGPTTrayIcon.Text  = CurrentData.RM.GetString(df.cfj(@"", 4));
					lbUnresolvedNotSafeItemsStatus.Text = CurrentData.RM.GetString(df.cfj(@"", 0));
					lbUnresolvedNotSafeItemsStatus.ForeColor  = Colors.BlueColor;
				}
				else
				{
					_Main.SiriusGPTTrayIcon.Icon  = CyberLock.Properties.Resources.siriusiconred;
					_Main.SiriusGPTTrayIcon.Text  = CurrentData.RM.GetString(df.cfj(@"", 0));
					lbUnresolvedNotSafeItemsStatus.Text = notSafeItemsCount.ToString();
					lbUnresolvedNotSafeItemsStatus.ForeColor  = Colors.RedTextColor;
				}
			}
			catch (System.Exception ex)
			{
				// Any other failure is logged and the label gets fallback text. The tray icon
				// keeps whatever it showed before.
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
			// Each click flips _HideBlockedSiriusItems and reloads the list with the new value, so
			// clicks alternate between the two views.
			if (_HideBlockedSiriusItems)
			{
				_HideBlockedSiriusItems = false;
			}
			else
			{
				_HideBlockedSiriusItems = true;
			}

			LoadSiriusGPTList(_HideBlockedSiriusItems);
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
				// The plain process start is used when the status label already shows one resource
				// text, or when rule creation is off. Otherwise the firewall state is checked
				// again. Exceptions from either path, including from CheckWindowsFirewall, are
				// logged and go no further.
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
			// With the firewall service stopped, the status turns red and rule creation is
			// switched off, both on the toggle and in saved settings.
			if (!Utilities.IsWindowsDefenderFirewallServiceIsRunning())
			{
				lbWindowsFirewallStatus.Text  = CurrentData.RM.GetString(df.cfj(@"", 2));
				lbWindowsFirewallStatus.ForeColor  = Colors.RedTextColor;
				rjToggleButton28.Checked  = false;
				LocalSettings._CreateFirewallRules = false;
				VSSettings.SetBooleanItem("CreateFirewallRules", LocalSettings._CreateFirewallRules);
				return;
			}

			// GetTypeFromProgID with false returns null instead of throwing for an unregistered
			// ProgID. Activator.CreateInstance then throws on the null type, and
			// OpenWindowsFirewall's catch logs it.
			var firewallManager = (NetFwTypeLib.INetFwMgr)System.Activator.CreateInstance(System.Type.GetTypeFromProgID("HNetCfg.FwMgr", false));
			// An enabled firewall in the current profile only updates the label to blue, with no
			// prompt.
			if (firewallManager.LocalPolicy.CurrentProfile.FirewallEnabled)
			{
				lbWindowsFirewallStatus.Text  = CurrentData.RM.GetString(df.cfj(@"", 3));
				lbWindowsFirewallStatus.ForeColor  = Colors.BlueColor;
				return;
			}

			lbWindowsFirewallStatus.Text  = CurrentData.RM.GetString(df.cfj(@"", 4));
			lbWindowsFirewallStatus.ForeColor  = Colors.RedTextColor;
			// For a disabled firewall, the prompt appears only when both SiriusGPT and firewall
			// rule creation are turned on. Otherwise only the red status is shown.
			if (!LocalSettings._EnableSiriusGPT || !LocalSettings._CreateFirewallRules)
			{
				return;
			}

			// Yes asks CSM to enable the firewall and sets the enabled status without querying it
			// again. No turns rule creation off and saves that choice.
			if (System.Windows.Forms.MessageBox.Show(CurrentData.RM.GetString(df.cfj(@"", 6)) + System.Environment.NewLine + System.Environment.NewLine + CurrentData.RM.GetString(df.cfj(@"", 7)) + System.Environment.NewLine + System.Environment.NewLine + CurrentData.RM.GetString(df.cfj(@"", 5)), CurrentData.RM.GetString(df.cfj(@"", 5)), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
			{
				CSM.Get().EnableWindowsFirewall();
				lbWindowsFirewallStatus.Text  = CurrentData.RM.GetString(df.cfj(@"", 3));
				lbWindowsFirewallStatus.ForeColor  = Colors.BlueColor;
			}
			else
			{
				rjToggleButton28.Checked  = false;
				LocalSettings._CreateFirewallRules = false;
				VSSettings.SetBooleanItem("CreateFirewallRules", LocalSettings._CreateFirewallRules);
			}
		}
		private void lbHowDalrilinGPTWorks_MouseEnter(object sender, System.EventArgs e)
		{
			lbHowSiriusGPTWorks.Font = new System.Drawing.Font(lbHowSiriusGPTWorks.Font, System.Drawing.FontStyle.Underline);
		}
		private void lbHowDalrilinGPTWorks_MouseLeave(object sender, System.EventArgs e)
		{
			lbHowSiriusGPTWorks.Font = new System.Drawing.Font(lbHowSiriusGPTWorks.Font, System.Drawing.FontStyle.Regular);
		}
		private void lbHowDalrilinGPTWorks_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}
		private void ScanNow_Click(object sender, System.EventArgs e)
		{
			// The click does nothing while a snapshot scan runs or SiriusGPT is disabled.
			// Otherwise the label and animation are set before the scan starts, so the status
			// shows immediately.
			if (!CurrentData.SnapshotScanRunning && LocalSettings._EnableSiriusGPT)
			{
				lbUnresolvedNotSafeItemsStatus.ForeColor  = Colors.RedTextColor;
				lbUnresolvedNotSafeItemsStatus.Text  = CurrentData.RM.GetString(df.cfj(@"", 4));
				StartSiriusAnimation();

				ScannerService.RunManualSnapshotScan();
			}
		}
		private void UpdateNotify_CheckedChanged(object sender, System.EventArgs e)
		{
			// This guard, repeated in every change handler below, ignores events raised while the
			// form is still loading control values.
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._UpdateNotify = rjToggleButton1.Checked ;
			VSSettings.SetBooleanItem("UpdateNotify", LocalSettings._UpdateNotify);
		}
		private void Messages_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._Messages = rjToggleButton2.Checked ;
			VSSettings.SetBooleanItem("Messages", LocalSettings._Messages);
		}
		private void DenyByDefault_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._DenyByDefault = rjToggleButton3.Checked ;
			VSSettings.SetBooleanItem("DenyByDefault", LocalSettings._DenyByDefault);
		}
		private void AllowByDigitalSignatureUntilReactivation_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._AllowByDigitalSignatureUntilReactivation = rjToggleButton4.Checked ;
			VSSettings.SetBooleanItem("AllowByDigitalSignatureUntilReactivation", LocalSettings._AllowByDigitalSignatureUntilReactivation);
		}
		private void USBSupport_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._USBSupport = rjToggleButton5.Checked ;
			VSSettings.SetBooleanItem("USBSupport", LocalSettings._USBSupport);
		}
		private void BrowserFocus_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._BrowserFocus = rjToggleButton6.Checked ;
			VSSettings.SetBooleanItem("BrowserFocus", LocalSettings._BrowserFocus);
		}
		private void AutoReactivate_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._AutoReactivate = rjToggleButton7.Checked ;
			VSSettings.SetBooleanItem("AutoReactivate", LocalSettings._AutoReactivate);
		}
		private void nudAutoReactivate_ValueChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			// The control value is stored as seconds unchanged, unlike the deactivate delay below.
			LocalSettings._ReactivateSeconds = (int)nudAutoReactivate.Value;
			VSSettings.SetIntegerItem("ReactivateSeconds", LocalSettings._ReactivateSeconds);
		}
		private void AutoDeactivate_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._AutoDeactivate = rjToggleButton8.Checked ;
			VSSettings.SetBooleanItem("AutoDeactivate", LocalSettings._AutoDeactivate);
		}
		private void nudAutoDeactivate_ValueChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			// The control holds minutes and the setting holds seconds, so a value of 5 is stored
			// as 300.
			LocalSettings._DeactivateSeconds = (int)(nudAutoDeactivate.Value * new decimal(60));
			VSSettings.SetIntegerItem("DeactivateSeconds", LocalSettings._DeactivateSeconds);
		}
		private void NotifyIfVSisOFF_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._NotifyIfVSisOFF = rjToggleButton9.Checked ;
			VSSettings.SetBooleanItem("NotifyIfVSisOFF", LocalSettings._NotifyIfVSisOFF);
		}
		private void nudNotifyIfVSisOFF_ValueChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			// The value is stored as minutes, matching the saved key name, with no conversion.
			LocalSettings._NotifyIfVSisOFFMinutes = (int)nudNotifyIfVSisOFF.Value;
			VSSettings.SetIntegerItem("NotifyIfVSisOFFMinutes", LocalSettings._NotifyIfVSisOFFMinutes);
		}
		private void AutoCleanTempFolders_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._AutoCleanTempFolders = rjToggleButton10.Checked ;
			VSSettings.SetBooleanItem("AutoCleanTempFolders", LocalSettings._AutoCleanTempFolders);
		}
		private void ScanChildProcesses_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._ScanChildProcesses = rjToggleButton11.Checked ;
			VSSettings.SetBooleanItem("ScanChildProcesses", LocalSettings._ScanChildProcesses);
		}
		private void AllowByParentID_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._AllowByParentID = rjToggleButton12.Checked ;
			VSSettings.SetBooleanItem("AllowByParentID", LocalSettings._AllowByParentID);
		}
		private void EnableAntiExploit_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._EnableAntiExploit = rjToggleButton13.Checked ;
			VSSettings.SetBooleanItem("EnableAntiExploit", LocalSettings._EnableAntiExploit);
		}
		private void DarkMode_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._DarkMode = rjToggleButton14.Checked ;
			VSSettings.SetBooleanItem("DarkMode", LocalSettings._DarkMode);
			// After saving, the chosen theme is applied to this form, the main window's context
			// menu colors are set again, and all rules are reloaded.
			if (LocalSettings._DarkMode)
			{
				SetDarkMode();
			}
			else
			{
				SetLightMode();
			}

			_Main.SetContextMenuColors();
			LoadAllRules();
		}
		/// <summary>
		/// This toggle uses the same guard-then-save pattern, with rjToggleButton15 backing the
		/// AutoPositionShield key.
		/// </summary>
		private void AutoPositionShield_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			LocalSettings._AutoPositionShield = rjToggleButton15.Checked ;
			VSSettings.SetBooleanItem("AutoPositionShield", LocalSettings._AutoPositionShield);
		}
	}
}
