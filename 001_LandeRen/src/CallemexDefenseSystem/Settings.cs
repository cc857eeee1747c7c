using System;
using System.Diagnostics;
using System.Drawing;
using System.ServiceProcess;
using System.Windows.Forms;
using VSGUI.Properties;
using Microsoft.Win32;
using System.Collections.Concurrent;
using Features;
using System.IO;
using Newtonsoft.Json;
using System.Data.SqlClient;
using System.Data;
using LandeRen.API;
using SCH;
using log4net;

namespace LandeRen
{
    internal partial class Settings : Form
    {
		private void ShowButtonRules()
		{
			iFormSelected = 12;
			if (!bAnalysisRunning)
			{
				tmSettingsOneSecondTimer.Enabled = false;
			}
			CloseFormSubMenuIfNecessary();
			btnRules.BackColor = Colors.BlueColor;
			lbHeader.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_116");
			lbRed.Visible = false;
			if (LocalSettings._CurrentRulesetCount == 1)
			{
				lbThreatsBlocked.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_124");
			}
			else
			{
				lbThreatsBlocked.Text = LocalSettings._CurrentRulesetCount.ToString() + " " + CurrentData.RM.GetString("LOCALIZED_TEXT_5");
			}
			cbbRuleset.Text = LocalSettings._CurrentRuleset;
			if (pnContainer.Controls.Count > 0)
			{
				pnContainer.Height = pnContainer.Controls.Count * pnContainer.Controls[0].Height;
			}
			if (LocalSettings._EnableRules)
			{
				btnEnableRules.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_117");
			}
			btnEnableRules.Visible = true;
			btnCreateRule.Visible = true;
			cbbRulesetAlt.Visible = false;
			btnShareRuleset.Visible = false;
			btnShareRulesetCancel.Visible = false;
			if (LocalSettings._EnableRules)
			{
				pnRules.BringToFront();
				pnRules.Visible = true;
			}
			else
			{
				pnRulesAlt.BringToFront();
				pnRulesAlt.Visible = true;
			}
			pnButtons.BringToFront();
		}
		private void ShowButtonSiriusGPT()
		{
			iFormSelected = 13;
			if (CurrentData._whitelistStorage.GetAnalyzingItemsCount() > 0 || CurrentData.SnapshotScanRunning)
			{
				bAnalysisRunning = true;
			}
			tmSettingsOneSecondTimer.Enabled = true;
			pnSiriusGPT.Size = pnBasic.Size;
			pnSiriusGPT.Left = pnBasic.Left;
			dgvSiriusGPT.Size = new System.Drawing.Size(pnSiriusGPT.Size.Width, pnSiriusGPT.Height - pnSiriusGPTOptions.Height - txtSiriusGPTSearch.Height);
			pnSiriusGPTOptions.Width = pnSiriusGPT.Width;
			lbSiriusGPTDescription.Width = pnSiriusGPT.Width;
			txtSiriusGPTSearch.Width = pnSiriusGPT.Width;
			txtSiriusGPTSearch.Location = new System.Drawing.Point(0, pnSiriusGPTOptions.Height);
			pbScanning.Left = pnSiriusGPTOptions.Width - pbScanning.Width - 7;
			if (scanAnimationBox != null)
			{
				scanAnimationBox.Location = new System.Drawing.Point(pbScanning.Left, pbScanning.Top);
			}
			dgvSiriusGPT.Location = new System.Drawing.Point(0, txtSiriusGPTSearch.Top + txtSiriusGPTSearch.Height);
			CloseFormSubMenuIfNecessary();
			btnSiriusGPT.BackColor = Colors.BlueColor;
			lbRed.Visible = false;
			lbThreatsBlocked.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_0") + " " + LocalSettings._ThreatsBlocked.ToString();
			pnSiriusGPT.Visible = true;
			btnEnableSiriusGPT.Visible = true;
			lbHeader.Text = "LOCALIZED_TEXT_0";
			if (LocalSettings._EnableSiriusGPT)
			{
				btnEnableSiriusGPT.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_7");
				btnClearFirewallRules.Visible = true;
				pnSiriusGPTOptions.Visible = true;
				dgvSiriusGPT.Visible = true;
				txtSiriusGPTSearch.Visible = true;
				lbSiriusGPT.Visible = false;
				lbSiriusGPTInstructions1.Visible = false;
				lbSiriusGPTInstructions2.Visible = false;
				lbHowSiriusGPTWorks.Location = new System.Drawing.Point(lbLastSnapshotScanDuration.Left, lbFirewallRulesforNotSafeItems.Top);
				lbHowSiriusGPTWorks.BringToFront();
				if (CurrentData.InternetIsActive)
				{
					pbScanning.Visible = true;
					BuildMicrosoftDefenderResults(microsoftDefenderResults);
				}
				BuildSiriusGPTResults();
				btnWhitelist.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_1");
				lbWhitelistCount.Text = CurrentData.WhiteListedItems.Count.ToString();
				lbLastSnapshotScanTime.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_8") + ": " + LocalSettings._LastSnapshotScanTime.ToString();
				lbLastSnapshotScanDuration.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_7") + ": " + string.Format("{0:0}", LocalSettings._LastSnapshotScanDuration) + " " + CurrentData.RM.GetString("LOCALIZED_TEXT_3");
				if (CurrentData.SnapshotScanRunning)
				{
					UpdateScanAnimation();
				}
			}
			else
			{
				btnEnableSiriusGPT.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_8");
				pnSiriusGPTOptions.Visible = false;
				dgvSiriusGPT.Visible = false;
				txtSiriusGPTSearch.Visible = false;
				lbSiriusGPT.Visible = true;
				lbSiriusGPTInstructions1.Visible = true;
				lbSiriusGPTInstructions2.Visible = true;
				lbHowSiriusGPTWorks.Location = new System.Drawing.Point(lbSiriusGPTInstructions2.Left, lbSiriusGPTInstructions2.Top + lbSiriusGPTInstructions2.Height * 2);
			}
			pnButtons.BringToFront();
			pnSiriusGPT.BringToFront();
			UpdateInternalDefenderData();
			System.Windows.Forms.Application.DoEvents();
			UpdateMicrosoftDefenderData();
			siriusGPTFocusTarget.Focus();
		}
		private void ShowButtonManagementConsole()
		{
			iFormSelected = 14;
			if (!bAnalysisRunning)
			{
				tmSettingsOneSecondTimer.Enabled = false;
			}
			CloseFormSubMenuIfNecessary();
			btnManagementConsole.BackColor = Colors.BlueColor;
			lbHeader.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_16");
			lbRed.Visible = false;
			lbThreatsBlocked.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_16") + " " + LocalSettings._ThreatsBlocked.ToString();
			btnWebManagementConsole.Visible = true;
			pnButtons.BringToFront();
			pnManagementConsole.BringToFront();
			pnManagementConsole.Visible = true;
			pnManagementConsole.Refresh();
			managementConsoleFocusTarget.Focus();
		}
		private void ShowButtonRegister()
		{
			iFormSelected = 15;
			if (!bAnalysisRunning)
			{
				tmSettingsOneSecondTimer.Enabled = false;
			}
			CloseFormSubMenuIfNecessary();
			btnRegister.BackColor = Colors.BlueColor;
			lbHeader.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_0");
			lbRed.Visible = false;
			lbThreatsBlocked.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_4") + " " + LocalSettings._ThreatsBlocked.ToString();
			btnResetRegistration.Visible = true;
			pnButtons.BringToFront();
			pnRegister.BringToFront();
			pnRegister.Visible = true;
			txtEmail.Focus();
		}
		private void ShowButtonAbout()
		{
			iFormSelected = 16;
			if (!bAnalysisRunning)
			{
				tmSettingsOneSecondTimer.Enabled = false;
			}
			CloseFormSubMenuIfNecessary();
			btnAbout.BackColor = Colors.BlueColor;
			lbHeader.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_0");
			lbRed.Visible = false;
			lbThreatsBlocked.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_7") + " " + LocalSettings._ThreatsBlocked.ToString();
			btnDefaultSettings.Visible = true;
			pnButtons.BringToFront();
			pnAbout.BringToFront();
			pnAbout.Visible = true;
		}
		private void BtnShowAllVulnerableApps_Click(System.Object sender, EventArgs e)
		{
			if (btnShowAllVulnerableApps.Text.Equals(CurrentData.RM.GetString("LOCALIZED_TEXT_4")))
			{
				btnShowAllVulnerableApps.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_3");
				LocalSettings._ShowAllVulnerableApps = true;
			}
			else
			{
				btnShowAllVulnerableApps.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_4");
				LocalSettings._ShowAllVulnerableApps = false;
			}
			BuildUserVulnerableApps();
			VSSettings.SetBooleanItem(ShowAllVulnerableAppsKey, LocalSettings._ShowAllVulnerableApps);
		}
		private void BtnShowAllTcpApps_Click(System.Object sender, EventArgs e)
		{
			if (btnShowAllTCPApps.Text.Equals(CurrentData.RM.GetString("LOCALIZED_TEXT_8")))
			{
				btnShowAllTCPApps.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_5");
				LocalSettings._ShowAllTCPApps = true;
			}
			else
			{
				btnShowAllTCPApps.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_1");
				LocalSettings._ShowAllTCPApps = false;
			}
			BuildUserWebApps();
			VSSettings.SetBooleanItem(ShowAllTcpAppsKey, LocalSettings._ShowAllTCPApps);
		}
		private void BtnAddFileToTrustedWebAppsListClick(System.Object sender, EventArgs e)
		{
			try
			{
				using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
				{
					openFileDialog1.Title = "LOCALIZED_TEXT_4";
					openFileDialog1.InitialDirectory = @"c:\Windows\System32\";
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
								CurrentData._whitelistStorage.UpdateUserWebApp(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, null, Path, null, null, null, 0, 0, null, null, 1, 0, -1, -1, -1, 0, 0, null, -1, 1, -1, -1));
							}
							else
							{
								CurrentData.AddItemToWhiteList(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, "LOCALIZED_TEXT_1", 0, 0, System.IO.Path.GetFileName(Path), Path, tHash, Utilities.GetDigitalSignature(Path, true), null, tFileSize, 0, null, null, 1, 0, -1, -1, -1, 0, 0, null, -1, 1, -1, -1), true);
							}
						}
						CurrentData.BuildUserWebAppsAndUserVulnerableAppsLists();
						BuildUserWebApps();
					}
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("BtnAddFileToTrustedWebAppsListClick: " + ex.Message + " " + ex.StackTrace);
			}
		}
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
								CurrentData._whitelistStorage.UpdateUserVulnerableApp(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, null, 0, 0, null, Path, null, null, null, 0, 0, null, null, 1, 0, -1, -1, -1, 0, 0, null, -1, -1, -1, 1));
							}
							else
							{
								CurrentData.AddItemToWhiteList(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, "LOCALIZED_TEXT_6", 0, 0, System.IO.Path.GetFileName(Path), Path, tHash, Utilities.GetDigitalSignature(Path, true), null, tFileSize, 0, null, null, 1, 0, -1, -1, -1, 0, 0, null, -1, -1, -1, 1), true);
							}
						}
						CurrentData.BuildUserWebAppsAndUserVulnerableAppsLists();
						BuildUserVulnerableApps();
					}
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("BtnAddFileToTrustedVulnerableAppsListClick: " + ex.Message + " " + ex.StackTrace);
			}
		}
		private void BtnChangePassword_Click(System.Object sender, EventArgs e)
		{
			if (txtPass1.Text.Equals(txtPass2.Text))
			{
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
					VSSettings.SetStringItem(PasswordKey, LocalSettings._Password);
					VSSettings.SetStringItem(HintKey, LocalSettings._Hint);
					if (string.IsNullOrEmpty(LocalSettings._Password))
					{
						lbPasswordsDoNotMatch.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_8");
						lbPasswordsDoNotMatch.Visible = true;
						Refresh();
						btnClearPassword.Visible = false;
					}
					else
					{
						lbPasswordsDoNotMatch.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_0");
						lbPasswordsDoNotMatch.Visible = true;
						VSSettings.SetStringItem(PasswordKey, LocalSettings._Password);
						VSSettings.SetStringItem(HintKey, LocalSettings._Hint);
						Refresh();
					}
				}
			}
			else
			{
				lbPasswordsDoNotMatch.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_2");
				lbPasswordsDoNotMatch.Visible = true;
			}
			if (!string.IsNullOrEmpty(LocalSettings._Password))
			{
				btnClearPassword.Visible = true;
			}
		}
		private void BtnClearPassword_Click(System.Object sender, EventArgs e)
		{
			txtPass1.Text = null;
			txtPass2.Text = null;
			txtPassHint.Text = null;
			LocalSettings._Password = null;
			LocalSettings._Hint = null;
			VSSettings.SetStringItem(PasswordKey, LocalSettings._Password);
			VSSettings.SetStringItem(HintKey, LocalSettings._Hint);
			lbPasswordsDoNotMatch.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_2");
			lbPasswordsDoNotMatch.Visible = true;
			btnClearPassword.Visible = false;
			Refresh();
		}
	}
}
