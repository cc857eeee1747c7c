/*
 * Each method switches the settings form to one page. It stores the page number in iFormSelected
 * and stops the one-second timer unless an analysis is flagged as running. It then closes the
 * submenu, highlights the page's button in blue, and fills the header and status labels from the
 * resource manager. Finally it shows the page's panel and sets its z-order against pnButtons. Only
 * the SiriusGPT page sets bAnalysisRunning and turns the timer on, so the other pages leave the
 * timer running while that flag stays true.
 */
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
			// Page number 12; the other pages here use 13 to 16.
			iFormSelected = 12;
			// The timer is kept alive only while an analysis is flagged, so leaving the SiriusGPT
			// page mid-scan does not stop its updates.
			if (!bAnalysisRunning)
			{
				tmSettingsOneSecondTimer.Enabled = false;
			}
			CloseFormSubMenuIfNecessary();
			btnRules.BackColor = Colors.BlueColor;
			lbHeader.Text = CurrentData.RM.GetString("LOCALIZED_TEXT_116");
			lbRed.Visible = false;
			// A count of exactly 1 gets its own resource string; any other count, including 0, is
			// shown as the number plus a second string, e.g. 3 gives "3 " followed by
			// LOCALIZED_TEXT_5.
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
				// Sizes the container to stack its children, assuming each is as tall as the
				// first: 4 rows of 30 px give 120 px. With no children the height is left
				// unchanged.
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
			// Only one of the two rules panels is brought forward, chosen by the enable flag.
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
			// Raised last so the button strip stays above whichever rules panel was just brought
			// forward.
			pnButtons.BringToFront();
		}
		private void ShowButtonSiriusGPT()
		{
			iFormSelected = 13;
			// Either pending analysis items or a running snapshot scan marks analysis as running,
			// which keeps the timer on after leaving this page.
			if (CurrentData._whitelistStorage.GetAnalyzingItemsCount() > 0 || CurrentData.SnapshotScanRunning)
			{
				bAnalysisRunning = true;
			}
			tmSettingsOneSecondTimer.Enabled = true;
			pnSiriusGPT.Size = pnBasic.Size;
			pnSiriusGPT.Left = pnBasic.Left;
			// The grid fills what is left below the options bar and search box: a 500 px panel
			// with an 80 px bar and a 20 px box leaves a 400 px grid.
			dgvSiriusGPT.Size = new System.Drawing.Size(pnSiriusGPT.Size.Width, pnSiriusGPT.Height - pnSiriusGPTOptions.Height - txtSiriusGPTSearch.Height);
			pnSiriusGPTOptions.Width = pnSiriusGPT.Width;
			lbSiriusGPTDescription.Width = pnSiriusGPT.Width;
			txtSiriusGPTSearch.Width = pnSiriusGPT.Width;
			txtSiriusGPTSearch.Location = new System.Drawing.Point(0, pnSiriusGPTOptions.Height);
			// Right-aligns the indicator 7 px inside the options bar: a 600 px bar and a 32 px
			// indicator give a left of 561.
			pbScanning.Left = pnSiriusGPTOptions.Width - pbScanning.Width - 7;
			// The animation box may not exist yet; when it does, it sits exactly over the scanning
			// indicator.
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
				// Defender results are rebuilt only while the internet is active; the local
				// results below are built in every case.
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
			// Brought forward after pnButtons so this page lies on top of the button strip.
			pnSiriusGPT.BringToFront();
			UpdateInternalDefenderData();
			// Lets pending window messages, such as repaints of the layout above, run before the
			// second data update starts.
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
			// Forces an immediate repaint instead of waiting for the next paint cycle.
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
	}
}
