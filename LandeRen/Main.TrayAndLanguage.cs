/*
 * Handles the main form's tray, firewall and language chores. It decides whether and how to ask
 * the user about an inactive Windows Firewall, and it switches the tray icon into its warning
 * state. It also resets the whitelist and re-snapshots the system behind a blocking mini prompt,
 * and it applies localized strings to the menus. The methods share state through LocalSettings
 * flags, the CurrentData resource manager RM and VSSettings persistence.
 */
using LandeRen.API;
using CyberLock.Properties;
using NetFwTypeLib;
using System;
using System.Windows.Forms;

namespace CyberLock
{
	internal partial class Main : Form
	{
		/// <summary>
		/// Adds extended style 0x80 (WS_EX_TOOLWINDOW) to the base parameters, which keeps the form
		/// out of the taskbar and the Alt+Tab list.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				createParams.ExStyle |= 128;
				return createParams;
			}
		}

		/// <summary>
		/// If the firewall service is not running, the flag is cleared and stored with no prompt.
		/// If the current profile's firewall is already enabled, nothing happens. Otherwise the
		/// prompts depend on whether this is the first run.
		/// </summary>
		private void SetFirewallStatusSubstance()
		{
			if (!Utilities.IsWindowsDefenderFirewallServiceIsRunning())
			{
				LocalSettings._CreateFirewallRules = false;
				VSSettings.SetBooleanItem("FirstRunFirewallNotOn", LocalSettings._CreateFirewallRules);
				return;
			}
			// Reads the current profile's state through the COM firewall manager registered under
			// ProgID HNetCfg.FwMgr.
			INetFwMgr firewallManager = (INetFwMgr)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwMgr", false));
			if (firewallManager.LocalPolicy.CurrentProfile.FirewallEnabled)
			{
				return;
			}
			// On first run, answering Yes to the first dialog clears the flag and stores it under
			// FirstRunFirewallOn. Answering No leads to a second confirmation, where Yes enables
			// the firewall through CSM and No clears and stores the flag.
			if (LocalSettings._FirstRun)
			{
				if (MessageBox.Show(CurrentData.RM.GetString(df.cfj("", 0)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("firewall_adds_computer_security"), CurrentData.RM.GetString("do_you_want_to_add_firewall_protection"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					LocalSettings._CreateFirewallRules = false;
					VSSettings.SetBooleanItem("FirstRunFirewallOn", LocalSettings._CreateFirewallRules);
					return;
				}
				if (System.Windows.Forms.MessageBox.Show(CurrentData.RM.GetString("do_you_want_to_automatically_add") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("if_you_choose_no") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("you_have_been_warned"), CurrentData.RM.GetString("confirm"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					CSM.Get().EnableWindowsFirewall();
					return;
				}
				LocalSettings._CreateFirewallRules = false;
				VSSettings.SetBooleanItem("FirstRunFirewallNotOn", LocalSettings._CreateFirewallRules);
				return;
			}
			// After the first run, a cleared flag means an earlier prompt was declined, so the
			// user is not asked again.
			if (!LocalSettings._CreateFirewallRules)
			{
				return;
			}
			if (System.Windows.Forms.MessageBox.Show(CurrentData.RM.GetString("local_firewall_appears_to_be_off") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("it_is_recommended_that_you_enable") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("it_is_recommended_that_you_enable"), CurrentData.RM.GetString("windows_firewall_appears_to_be_off"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
			{
				CSM.Get().EnableWindowsFirewall();
			}
			else
			{
				// Declining stores the cleared flag, so later calls stop at the check above.
				LocalSettings._CreateFirewallRules = false;
				VSSettings.SetBooleanItem("FirstRunError", LocalSettings._CreateFirewallRules);
			}
		}

		/// <summary>
		/// The icon and tooltip always change. The mini prompt opens only when _NotifyNotSafeItems
		/// is set, and _DisableMainOnTop is set before it opens.
		/// </summary>
		internal void SetSiriusGPTTrayIconAndDisplayFirewallMiniPrompt()
		{
			SiriusGPTTrayIcon.Icon = Resources.siriusiconred;
			SiriusGPTTrayIcon.Text = CurrentData.RM.GetString("malware_detection_active");
			if (!LocalSettings._NotifyNotSafeItems)
			{
				return;
			}
			LocalSettings._DisableMainOnTop = true;
			OpenMiniPrompt(CurrentData.RM.GetString("your_firewall_is_off"));
		}

		private void SettingsAndDasFixes()
		{
			try
			{
				// ResettingWhitelist stays true from here until the whitelist is reloaded or an
				// error is caught.
				CurrentData.ResettingWhitelist = true;
				Visible = false;
				OpenMiniPrompt(CurrentData.RM.GetString("do_not_interrupt_this"));
				CurrentData.ResetWhiteListNow();
				CurrentData.RecentBlockedProcesses.Clear();
				MiniPromptForm.lbMessage.Text = CurrentData.RM.GetString("scanning_for_malware");
				CSM.Get().TakeSnapshot(LocalSettings._OfflineMode);
				// The SQL update and the advanced snapshot run only when online mode and an
				// internet connection both hold.
				CurrentData.InternetIsActive = Utilities.CheckForInternetConnection(3000);
				if (!LocalSettings._OfflineMode && CurrentData.InternetIsActive)
				{
					SQL.UpdateLandeRenVariablesFromSQLDatabase();
					TakeAdvancedSnapshot();
				}
				CloseMiniPrompt();
				CurrentData.LoadWhiteListItems();
				CurrentData.ResettingWhitelist = false;
				// The manual scan runs after the prompt closes and the whitelist reloads, and only
				// if SiriusGPT is enabled and the machine is online.
				if (LocalSettings._EnableSiriusGPT && CurrentData.InternetIsActive && !LocalSettings._OfflineMode)
				{
					ScannerService.RunManualSnapshotScan();
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(df.cfj("", 6) + ex.Message + df.cfj("", 0) + ex.StackTrace);
				// Closing the prompt and clearing the flag here keeps a failure from leaving the
				// form behind a prompt or the whitelist marked as resetting.
				CloseMiniPrompt();
				CurrentData.ResettingWhitelist = false;
			}
		}

		private void SetLanguageStrings()
		{
			string text = null;
			try
			{
				// The culture is set before RM is checked. A null RM returns early and leaves
				// every menu text unchanged.
				CurrentData.SetCulture();
				if (CurrentData.RM == null)
				{
					return;
				}
				UpdateUIForModeChange(CurrentData.GetMode());
				SnapshotScanToolStripMenuItem.Text = CurrentData.RM.GetString("scan_my_computer_est");
				MoveMeToolStripMenuItem.Text = CurrentData.RM.GetString("notify");
				MinimizeToolStripMenuItem.Text = CurrentData.RM.GetString("notify");
				OfflineModeToolStripMenuItem.Text = CurrentData.RM.GetString("install_new_version");
				// Only the values Windows Vista and n/a change the USB item text; any other
				// product name leaves it as it was.
				text = Utilities.ReadHKLMRegistryValue("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName");
				if (text.Equals("Windows Vista"))
				{
					USBDriveToolStripMenuItem.Text = CurrentData.RM.GetString("only_available_on_windows_7");
				}
				else if (text.Equals("n/a"))
				{
					USBDriveToolStripMenuItem.Text = CurrentData.RM.GetString("not_applicable");
				}
				CloseToolStripMenuItem.Text = CurrentData.RM.GetString("install_new_version");
				TrayIcon.BalloonTipTitle = CurrentData.RM.GetString("landeren_sirius");
				ModeToolStripMenuItem.Text = CurrentData.RM.GetString("notify");
				SettingsToolStripMenuItem.Text = CurrentData.RM.GetString("only_available_on_windows_7");
				RulesToolStripMenuItem.Text = CurrentData.RM.GetString("rules");
				ManagementConsoleSettingsToolStripMenuItem.Text = CurrentData.RM.GetString("advanced_settings");
				RegisterToolStripMenuItem.Text = CurrentData.RM.GetString("notify");
				HelpToolStripMenuItem.Text = CurrentData.RM.GetString(df.cfj("", 4));
				HIWToolStripMenuItem.Text = CurrentData.RM.GetString("show_hide_white_list_of_allowed_items");
				ContextMenuStrip1.Text = CurrentData.RM.GetString("siriusgpt");
			}
			catch (Exception ex)
			{
				// Any error is logged, and the assignments after the failing one are skipped.
				DeveloperLog.LogError(df.cfj("", 2) + ex.Message + df.cfj("", 0) + ex.StackTrace);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// CSM is shut down only on an explicit dispose with components present; the base
			// dispose runs in every case.
			if (disposing && components != null)
			{
				CSM.Shutdown();
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
