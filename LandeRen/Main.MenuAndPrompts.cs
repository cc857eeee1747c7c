/*
 * Handles the tray context menu's commands and the modal prompts they open. Each click handler
 * reads and flips fields on LocalSettings and writes them to VSSettings. Guarded actions (snapshot
 * scan, enabling USB drives, settings, exit) first call OpenPassword when a password is set, and
 * go on only if it returns true. ShowContextMenu sets item texts and visibility, then shows the
 * strip at the bottom-right of the working area; ContextMenuStrip1_Closed undoes those changes.
 * LocalSettings._DisableMainOnTop stays set while a menu or dialog is up and is cleared when it
 * ends.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace CyberLock
{
	internal partial class Main : Form
	{
		/// <summary>
		/// Without a password the scan starts at once; with one it needs OpenPassword to succeed.
		/// When _EnableSiriusGPT is set, ScannerService runs the scan. Otherwise it runs here on
		/// the UI thread: show the mini prompt, clean the whitelist, log, take the snapshot, then
		/// close the prompt.
		/// </summary>
		private void SnapshotScanToolStripMenuItem_Click(object c, EventArgs e)
		{
			if (string.IsNullOrEmpty(LocalSettings._Password))
			{
				if (LocalSettings._EnableSiriusGPT)
				{
					ScannerService.RunManualSnapshotScan();
				}
				else
				{
					OpenMiniPrompt(CurrentData.RM.GetString(df.cfj("", 7)));
					CSM.Get().CleanupWhitelist();
					DeveloperLog.LogInfo(df.cfj("", 2) + DateTime.Now);
					CSM.Get().TakeSnapshot(LocalSettings._OfflineMode);
					CloseMiniPrompt();
				}
			}
			else if (OpenPassword(df.cfj("", 7)))
			{
				if (LocalSettings._EnableSiriusGPT)
				{
					ScannerService.RunManualSnapshotScan();
				}
				else
				{
					OpenMiniPrompt(CurrentData.RM.GetString(df.cfj("", 7)));
					CSM.Get().CleanupWhitelist();
					DeveloperLog.LogInfo(df.cfj("", 0) + DateTime.Now);
					CSM.Get().TakeSnapshot(LocalSettings._OfflineMode);
					CloseMiniPrompt();
				}
			}
		}

		/// <summary>
		/// There are three cases. With auto-positioning on, the user confirms: Yes turns it off and
		/// turns move mode on, No leaves auto-positioning on. With it off, _MoveMe simply toggles.
		/// Both flags are written in every case.
		/// </summary>
		private void MoveShieldToolStripMenuItem_Click(object c, EventArgs e)
		{
			if (LocalSettings._AutoPositionShield)
			{
				if (MessageBox.Show(new Form
				{
					TopMost = true
				}, CurrentData.RM.GetString(df.cfj("", 0)), CurrentData.RM.GetString(df.cfj("", 4)), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					LocalSettings._AutoPositionShield = false;
					LocalSettings._MoveMe = true;
				}
				else
				{
					LocalSettings._AutoPositionShield = true;
					LocalSettings._MoveMe = false;
				}
			}
			else if (LocalSettings._MoveMe)
			{
				LocalSettings._MoveMe = false;
			}
			else
			{
				LocalSettings._MoveMe = true;
			}
			VSSettings.SetBooleanItem("AutoPositionShield", LocalSettings._AutoPositionShield);
			VSSettings.SetBooleanItem("MoveMe", LocalSettings._MoveMe);
		}

		private void OfflineModeToolStripMenuItem_Click(object c, EventArgs e)
		{
			// Toggles offline mode and writes it to settings before acting on it.
			if (LocalSettings._OfflineMode)
			{
				LocalSettings._OfflineMode = false;
				DeveloperLog.LogInfo(df.cfj("", 0));
			}
			else
			{
				LocalSettings._OfflineMode = true;
				DeveloperLog.LogInfo(df.cfj("", 2));
			}
			VSSettings.SetBooleanItem("OfflineMode", LocalSettings._OfflineMode);
			// Going offline drops the instant connection and returns, so the cloud backup and
			// maintenance run below only happen when going back online.
			if (LocalSettings._OfflineMode)
			{
				LorviTo.Instance.InstantConnection.Disconnect();
				return;
			}
			if (LocalSettings._BackupSettings)
			{
				LorviTo.SaveSettingsToTheCloud();
			}
			// The null-conditional call skips the immediate run when no coordinator exists.
			this._maintenanceCoordinator?.RequestImmediateRun(true, df.cfj("", 1));
		}

		private void USBDriveToolStripMenuItem_Click(object c, EventArgs e)
		{
			// The USBSTOR service Start value uses the Windows service start types: "3" loads on
			// demand (USB storage usable) and "4" is disabled. Disabling needs no password.
			// Enabling asks for one when it is set. Any other value leaves everything as it is.
			string text = Utilities.ReadHKLMRegistryValue("SYSTEM\\CurrentControlSet\\Services\\USBSTOR", "Start");
			if (text.Equals("3"))
			{
				CSM.Get().AllowUSBAccess(bAllowAccess: false);
				USBDriveToolStripMenuItem.Text = CurrentData.RM.GetString("Enable_USB_Drives");
			}
			else if (text.Equals("4"))
			{
				if (string.IsNullOrEmpty(LocalSettings._Password))
				{
					CSM.Get().AllowUSBAccess(bAllowAccess: true);
					USBDriveToolStripMenuItem.Text = CurrentData.RM.GetString("Disable_USB_Drives");
				}
				else if (OpenPassword(df.cfj("", 1)))
				{
					CSM.Get().AllowUSBAccess(bAllowAccess: true);
					USBDriveToolStripMenuItem.Text = CurrentData.RM.GetString("Disable_USB_Drives");
				}
			}
		}

		private void MinimizeToolStripMenuItem_Click(object c, EventArgs e)
		{
			// The item's current text decides the branch. If it equals the text set when hiding,
			// the form is shown again; otherwise the user must confirm before hiding.
			if (MinimizeToolStripMenuItem.Text.Equals(CurrentData.RM.GetString(df.cfj("", 8))))
			{
				MinimizeToolStripMenuItem.Text = CurrentData.RM.GetString(df.cfj("", 6));
				Visible = true;
				LocalSettings._HideShield = false;
			}
			else if (MessageBox.Show(new Form
			{
				TopMost = true
			}, CurrentData.RM.GetString(df.cfj("", 6)), CurrentData.RM.GetString(df.cfj("", 3)), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
			{
				MinimizeToolStripMenuItem.Text = CurrentData.RM.GetString(df.cfj("", 8));
				Visible = false;
				LocalSettings._HideShield = true;
			}
			// Runs on every path, including when the user answers No; the unchanged _HideShield is
			// then written again.
			HideProgressBar();
			VSSettings.SetBooleanItem("HideShield", LocalSettings._HideShield);
		}

		private void ExitToolStripMenuItem_Click(object c, EventArgs e)
		{
			// Set before any prompt. It is reset only when no password is set and the user
			// declines the confirmation or captcha. If the password prompt fails, it stays true.
			_exitRequested = true;
			if (string.IsNullOrEmpty(LocalSettings._Password))
			{
				// When required, the captcha replaces the Yes/No confirmation.
				if (LocalSettings._RequireCaptcha)
				{
					if (OpenCaptcha())
					{
						Close();
						return;
					}
				}
				else if (MessageBox.Show(new Form
				{
					TopMost = true
				}, CurrentData.RM.GetString(df.cfj("", 0)), CurrentData.RM.GetString(df.cfj("", 3)), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					Close();
					return;
				}
				_exitRequested = false;
			}
			else if (OpenPassword(df.cfj("", 6)))
			{
				Close();
			}
		}

		private bool _inContextMenuOpening; // Mono's ToolStripDropDown.Show raises Opening again when called from Opening; .NET ignores that nested Show

		private void ShowContextMenu(object c, CancelEventArgs e)
		{
			// The early return keeps a nested Opening from redoing the layout and calling Show a
			// second time.
			if (_inContextMenuOpening) return;
			Rectangle workingArea = default(Rectangle);
			// Stops the main form from forcing itself on top while the menu is open;
			// ContextMenuStrip1_Closed clears it.
			LocalSettings._DisableMainOnTop = true;
			SetContextMenuLayout();
			ManagementConsoleSettingsToolStripMenuItem.Visible = true;
			RegisterToolStripMenuItem.Visible = false;
			HIWToolStripMenuItem.Visible = false;
			ToolStripSeparator3.Visible = false;
			// With SiriusGPT, the scan item is disabled while a scan runs or while offline. The
			// offline check runs second, so its text wins when both hold.
			if (LocalSettings._EnableSiriusGPT)
			{
				if (CurrentData.SnapshotScanRunning)
				{
					SnapshotScanToolStripMenuItem.Text = CurrentData.RM.GetString(df.cfj("", 4));
					SnapshotScanToolStripMenuItem.Enabled = false;
				}
				if (LocalSettings._OfflineMode)
				{
					SnapshotScanToolStripMenuItem.Text = CurrentData.RM.GetString(df.cfj("", 1));
					SnapshotScanToolStripMenuItem.Enabled = false;
				}
			}
			else
			{
				SnapshotScanToolStripMenuItem.Text = CurrentData.RM.GetString(df.cfj("", 1));
			}
			UpdateMenuItem(CurrentData.GetMode());
			if (Visible)
			{
				MinimizeToolStripMenuItem.Text = CurrentData.RM.GetString(df.cfj("", 8));
			}
			else
			{
				MinimizeToolStripMenuItem.Text = CurrentData.RM.GetString(df.cfj("", 1));
			}
			// The layout must finish before the Width and Height below are read, so the menu size
			// reflects the items just shown or hidden.
			ContextMenuStrip1.PerformLayout();
			// This anchors the menu's bottom-right corner to that of the working area containing
			// the origin. Example: a 1920x1040 area and a 200x300 menu give a position of (1720,
			// 740).
			workingArea = Screen.GetWorkingArea(new Point(0, 0));
			_inContextMenuOpening = true;
			ContextMenuStrip1.Show(workingArea.Width - ContextMenuStrip1.Width, workingArea.Height - ContextMenuStrip1.Height);
			_inContextMenuOpening = false;
			// Opacity drops to zero after Show, and DoEvents lets pending messages run before
			// FadeTimer takes over from there.
			ContextMenuStrip1.Opacity = 0.0;
			Application.DoEvents();
			FadeTimer.Start();
		}

		private void ContextMenuStrip1_Closing(object c, ToolStripDropDownClosingEventArgs e)
		{
			// A one-shot guard: a close is cancelled while _allowMenuClose is false, and the flag
			// is reset so the next close attempt goes through.
			e.Cancel = !_allowMenuClose;
			_allowMenuClose = true;
		}

		private void ContextMenuStrip1_Closed(object c, ToolStripDropDownClosedEventArgs e)
		{
			// In simple mode, the mode and posture items fold back behind
			// ExpandingToolStripMenuItem after every close.
			if (LocalSettings._SimpleRightClick)
			{
				ExpandingToolStripMenuItem.Visible = true;
				ModeToolStripMenuItem.Visible = false;
				ALWAYSONModeToolStripMenuItem.Visible = false;
				SMARTModeToolStripMenuItem.Visible = false;
				AUTOPILOTModeToolStripMenuItem.Visible = false;
				TRAININGModeToolStripMenuItem.Visible = false;
				DISABLEPROTECTIONModeToolStripMenuItem.Visible = false;
				SecurityPostureToolStripMenuItem.Visible = false;
				AggressiveToolStripMenuItem.Visible = false;
				ModerateToolStripMenuItem.Visible = false;
				RelaxedToolStripMenuItem.Visible = false;
				SilentToolStripMenuItem.Visible = false;
			}
			LocalSettings._DisableMainOnTop = false;
			// Resets the text and enabled state that ShowContextMenu may have changed on the scan
			// item.
			SnapshotScanToolStripMenuItem.Text = CurrentData.RM.GetString(df.cfj("", 0));
			SnapshotScanToolStripMenuItem.Enabled = true;
		}

		private void OpenHowItWorks(int c)
		{
			new HowItWorks(c)
			{
				_Main = this
			}.Show();
		}

		internal void OpenMiniPrompt(string miniPromptMessage)
		{
			try
			{
				// The MiniPromptForm field is replaced on each call, and CloseMiniPrompt closes
				// whichever form it holds. Failures are logged, not thrown.
				MiniPromptForm = new MiniPrompt(miniPromptMessage);
				MiniPromptForm._Main = this;
				MiniPromptForm.Show();
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(df.cfj("", 3) + ex.Message + df.cfj("", 1) + ex.StackTrace);
			}
		}

		internal void CloseMiniPrompt()
		{
			try
			{
				// Closes only when Utilities reports the prompt open, so a second close is
				// skipped.
				if (Utilities.IsMiniPromptOpen())
				{
					MiniPromptForm.Close();
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(df.cfj("", 7) + ex.Message + df.cfj("", 7) + ex.StackTrace);
			}
		}

		/// <summary>
		/// Returns true only when the dialog ends with OK. After OK, a saved password clears the
		/// management console password flag. If none was saved and no password exists, the flag is
		/// set. Exceptions are logged and give false.
		/// </summary>
		internal bool OpenPassword(string LastForm)
		{
			try
			{
				LocalSettings._DisableMainOnTop = true;
				using (Password Password = new Password(LastForm))
				{
					Password._Main = this;
					if (Password.ShowDialog() == DialogResult.OK)
					{
						if (Password.SavePassword())
						{
							LocalSettings._ManagementConsolePassword = false;
							VSSettings.SetBooleanItem("ManagementConsolePassword", value: false);
						}
						else if (string.IsNullOrEmpty(LocalSettings._Password))
						{
							LocalSettings._ManagementConsolePassword = true;
							VSSettings.SetBooleanItem("ManagementConsolePassword", value: true);
						}
						LocalSettings._DisableMainOnTop = false;
						return true;
					}
					LocalSettings._DisableMainOnTop = false;
				}
				return false;
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(df.cfj("", 1) + ex.Message + df.cfj("", 3) + ex.StackTrace);
			}
			return false;
		}

		/// <summary>
		/// Same shape as OpenPassword, without any password or flag handling; exceptions are logged
		/// and give false.
		/// </summary>
		private bool OpenCaptcha()
		{
			try
			{
				LocalSettings._DisableMainOnTop = true;
				using (Captcha Captcha = new Captcha())
				{
					if (Captcha.ShowDialog() == DialogResult.OK)
					{
						LocalSettings._DisableMainOnTop = false;
						return true;
					}
					LocalSettings._DisableMainOnTop = false;
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(df.cfj("", 3) + ex.Message + df.cfj("", 0) + ex.StackTrace);
			}
			return false;
		}

		internal void OpenSettings(int SettingsTab)
		{
			// Returns at once if a settings window is already open, so two modal copies never
			// stack.
			if (Utilities.IsCyberLockSettingsOpen())
			{
				return;
			}
			try
			{
				if (string.IsNullOrEmpty(LocalSettings._Password))
				{
					using (Settings Settings = new Settings(SettingsTab))
					{
						Settings._Main = this;
						Settings.ShowDialog();
					}
				}
				else if (OpenPassword(df.cfj("", 1)))
				{
					using (Settings Settings2 = new Settings(SettingsTab))
					{
						Settings2._Main = this;
						Settings2.ShowDialog();
					}
				}
				// Runs after either path, including when the password was refused, so language
				// changes made in Settings show on the form.
				SetLanguageStrings();
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(df.cfj("", 3) + ex.Message + df.cfj("", 1) + ex.StackTrace);
			}
		}

		internal void OpenSimpleMiniPrompt(ProcessContainer VC)
		{
			try
			{
				// While another application is full screen, the prompt is not kept topmost.
				if (FullScreenDetector.IsAnotherAppFullScreen())
				{
					VC.UserPromptTopMost = false;
				}
				if (!VC.dropped && LocalSettings._FlashCyberLockOnBlock)
				{
					StartBlinkTimer();
				}
				// Results are copied back into VC only after the modal dialog closes. The stop
				// condition for blinking also checks BlockSilently, which the start condition does
				// not.
				using (SimpleMiniPrompt SimpleMiniPrompt = new SimpleMiniPrompt(VC))
				{
					SimpleMiniPrompt.ShowDialog();
					VC.allows = SimpleMiniPrompt.AllowsValue;
					VC.newProcess.UserManuallyAllowed = SimpleMiniPrompt.UserManuallyAllowedValue;
					VC.newProcess.UserFalsePositive = SimpleMiniPrompt.UserFalsePositiveValue;
				}
				if (!VC.dropped && !VC.BlockSilently)
				{
					StopBlinkTimer();
				}
				if (pbFlash.Visible)
				{
					pbFlash.Visible = false;
				}
				Refresh();
			}
			catch (Exception)
			{
			}
		}

		internal void OpenMicroPrompt(ProcessContainer VC, ref bool RunInSandbox)
		{
			try
			{
				// RunInSandbox reaches the caller through ref. If an exception occurs, it keeps
				// the caller's earlier value.
				using (MicroPrompt MicroPrompt = new MicroPrompt(VC))
				{
					MicroPrompt.ShowDialog();
					VC.allows = MicroPrompt.allowsValue;
					RunInSandbox = MicroPrompt.runinsandboxValue;
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(df.cfj("", 6) + ex.Message + df.cfj("", 4) + ex.StackTrace);
			}
		}

		internal void AutoPositionShield()
		{
			Rectangle workingArea = Screen.GetWorkingArea(new Point(0, 0));
			// Puts the form 18 px from the right edge with its bottom on the working area's
			// bottom. Example: a 1920x1040 area and a 120x150 form give (1782, 890).
			Location = new Point(workingArea.Width - Width - 18, workingArea.Height - Height);
			if (Height + Top > workingArea.Height)
			{
				Top = workingArea.Height - Height;
			}
			// Saves the new position and turns move mode off, so later starts reuse this spot.
			LocalSettings._FormLeft = Left;
			LocalSettings._FormTop = Top;
			VSSettings.SetIntegerItem("FormLeft", LocalSettings._FormLeft);
			VSSettings.SetIntegerItem("FormTop", LocalSettings._FormTop);
			LocalSettings._MoveMe = false;
			VSSettings.SetBooleanItem("MoveMe", LocalSettings._MoveMe);
		}
	}
}
