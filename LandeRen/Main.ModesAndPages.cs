/*
 * Handles files dropped on the main form or loaded by path, along with the tray-icon, menu and
 * protection-mode handlers. A dropped or loaded file can be resolved as a shortcut through
 * LnkParser. It is then packed into a ProcessItem with its name, SHA-256 hash, signature and size.
 * After an optional password check it goes to PromptForDroppedFile, which classifies it, gathers
 * signature and online analysis results and shows a mini prompt on the UI thread. The mode
 * handlers use IsSameOrStricterMode so that only a move to a less strict mode needs the password,
 * and they save settings to the cloud when backup is on.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.Permissions;
using System.ServiceModel;
using System.Timers;
using System.Windows.Forms;

namespace CyberLock
{
	internal partial class Main : Form
	{
		private void Main_DragDrop(object c, DragEventArgs e)
		{
			try
			{
				string[] array = (string[])e.Data.GetData(DataFormats.FileDrop, true);
				// More than three dropped files are refused as a whole with a message, so none of
				// them is processed.
				if (array.Count<string>() > 3)
				{
					MessageBox.Show(CurrentData.RM.GetString(CyberLock.df.cfj("", 3)), CyberLock.df.cfj("", 2), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					foreach (string text in array)
					{
						// Becomes the item's FileType: it stays 0 for a plain file and is set to 2
						// when a command line, rather than a file, is what the item stands for.
						int num = 0;
						string text2 = text.ToLower();
						// The default command line is the lowered path wrapped between two fixed
						// strings; the shortcut branches below may replace it.
						string loweredFullPath = CyberLock.df.cfj("", 6) + text2 + CyberLock.df.cfj("", 4);
						long num2 = 0L;
						if (string.Equals(Path.GetExtension(text), CyberLock.df.cfj("", 0), StringComparison.OrdinalIgnoreCase))
						{
							LnkInfo lnkInfo = LnkParser.ParseLnkFile(text);
							if (string.IsNullOrEmpty(lnkInfo.Error))
							{
								string text7 = lnkInfo.TargetPath ?? string.Empty;
								string text8 = text7.Trim();
								string text9 = (lnkInfo.FullCommandLineRaw ?? string.Empty).Trim();
								// When the shortcut's target is a host whose command line can be
								// parsed, the item is treated as a command line. It gets FileType
								// 2, the target path and the shortcut's full lowered command line.
								if (CurrentData.IsParsableCommandLine(Path.GetFileName(text8).ToLowerInvariant()))
								{
									num = 2;
									text2 = text8;
									loweredFullPath = text9.ToLowerInvariant();
								}
								else if (!string.IsNullOrWhiteSpace(text8) && File.Exists(text8))
								{
									// An existing target replaces the path, but the command line
									// stays the one built from the lowered shortcut path.
									text2 = text8;
								}
								else
								{
									// A missing or blank target is still treated as a command
									// line; a blank target falls back to the shortcut's own path.
									num = 2;
									text2 = ((!string.IsNullOrWhiteSpace(text8)) ? text8 : text);
									loweredFullPath = text9.ToLowerInvariant();
								}
							}
							else
							{
								// If the shortcut cannot be parsed, its own lowered path is used
								// as the command line and FileType is 2.
								num = 2;
								loweredFullPath = text.ToLowerInvariant();
							}
						}
						// If the resolved path does not exist, for example a command-line target
						// that is missing, then name, hash and signature are empty and size is 0.
						bool flag = File.Exists(text2);
						string text10 = flag ? Path.GetFileName(text2) : string.Empty;
						string sha = flag ? Crypto.GetSHA256(text2) : string.Empty;
						string text11 = flag ? Utilities.GetDigitalSignature(text2, true) : string.Empty;
						num2 = (flag ? Utilities.GetFileSize(text2) : 0L);
						ProcessContainer processContainer = new ProcessContainer();
						processContainer.newProcess = new ProcessItem(DateTime.Now, CurrentData._CurrentUser, CurrentData.RM.GetString(CyberLock.df.cfj("", 5)), num, 0U, text10, text2, sha, text11, loweredFullPath, num2, 0U, CyberLock.df.cfj("", 3), CyberLock.df.cfj("", 1), 0, 0, -1, -1.0, -1, 0, 0, null, -1, -1, -1, -1);
						// With a password set, OpenPassword runs once per file inside the loop, so
						// dropping three files can ask three times.
						if (string.IsNullOrEmpty(LocalSettings._Password))
						{
							this.PromptForDroppedFile(processContainer.newProcess);
						}
						else if (this.OpenPassword(CyberLock.df.cfj("", 7)))
						{
							this.PromptForDroppedFile(processContainer.newProcess);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An exception stops the remaining files and is only logged.
				DeveloperLog.LogError(CyberLock.df.cfj("", 1) + ex.Message + CyberLock.df.cfj("", 2) + ex.StackTrace);
			}
		}

		[EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
		internal void LoadFile(string theFile)
		{
			// Single-path version of the drop handling. It does nothing for a path that does not
			// exist, and unlike the drop handler it does not catch exceptions.
			if (File.Exists(theFile))
			{
				int num = 0;
				string text = theFile.ToLower();
				string text2 = CyberLock.df.cfj("", 6) + text + CyberLock.df.cfj("", 2);
				string text3 = string.Empty;
				string text4 = string.Empty;
				string text5 = string.Empty;
				long num2 = 0L;
				if (string.Equals(Path.GetExtension(theFile), CyberLock.df.cfj("", 7), StringComparison.OrdinalIgnoreCase))
				{
					LnkInfo lnkInfo = LnkParser.ParseLnkFile(theFile);
					if (string.IsNullOrEmpty(lnkInfo.Error))
					{
						string text7 = lnkInfo.TargetPath ?? string.Empty;
						string text8 = text7.Trim();
						string text9 = (lnkInfo.FullCommandLineRaw ?? string.Empty).Trim();
						if (CurrentData.IsParsableCommandLine(Path.GetFileName(text8).ToLowerInvariant()))
						{
							num = 2;
							text = text8;
							text2 = text9.ToLowerInvariant();
						}
						else if (!string.IsNullOrWhiteSpace(text8) && File.Exists(text8))
						{
							text = text8;
						}
						else
						{
							num = 2;
							text = (string.IsNullOrWhiteSpace(text8) ? theFile : text8);
							text2 = text9.ToLowerInvariant();
						}
					}
					else
					{
						num = 2;
						text2 = theFile.ToLowerInvariant();
					}
				}
				bool flag = File.Exists(text);
				text3 = (flag ? Path.GetFileName(text) : string.Empty);
				text4 = (flag ? Crypto.GetSHA256(text) : string.Empty);
				text5 = (flag ? Utilities.GetDigitalSignature(text, true) : string.Empty);
				num2 = (flag ? Utilities.GetFileSize(text) : 0L);
				ProcessContainer processContainer = new ProcessContainer();
				processContainer.newProcess = new ProcessItem(DateTime.Now, CurrentData._CurrentUser, CurrentData.RM.GetString(CyberLock.df.cfj("", 2)), num, 0U, text3, text, text4, text5, text2, num2, 0U, CyberLock.df.cfj("", 4), CyberLock.df.cfj("", 5), 0, 0, -1, -1.0, -1, 0, 0, null, -1, -1, -1, -1);
				if (string.IsNullOrEmpty(LocalSettings._Password))
				{
					this.PromptForDroppedFile(processContainer.newProcess);
					return;
				}
				// If the password check fails, the file is silently dropped.
				if (this.OpenPassword(CyberLock.df.cfj("", 7)))
				{
					this.PromptForDroppedFile(processContainer.newProcess);
					return;
				}
			}
		}

		private void PromptForDroppedFile(ProcessItem c)
		{
			// Files of the IsElneNorFileType kind must report a machine type from 1 to 4. They
			// must also either have the extension given here or pass ValidateFile.IsValidExe.
			// Otherwise a message is shown and no prompt opens.
			if (CurrentData.IsElneNorFileType(c.ProcessPath))
			{
				int machineType = CurrentData.GetMachineType(c.ProcessPath);
				if (machineType < 1 || machineType > 4 || (!Path.GetExtension(c.ProcessPath).ToLower().Equals(CyberLock.df.cfj("", 8)) && !ValidateFile.IsValidExe(c.ProcessPath)))
				{
					MessageBox.Show(CurrentData.RM.GetString(CyberLock.df.cfj("", 1)), CurrentData.RM.GetString(CyberLock.df.cfj("", 5)), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
			}
			// fileInfo is disposed in the finally block, so OpenSimpleMiniPrompt must be done with
			// it before returning. Invoke waits for the UI thread, so disposal still comes after
			// the prompt.
			ProcessContainer fileInfo = new ProcessContainer();
			try
			{
				fileInfo.newProcess = c;
				// FileType precedence: an existing 2 is kept, then script gives 1, non-executable
				// gives 4, otherwise 0. A path that is both a script and executable therefore gets
				// 1.
				if (c.FileType == 2)
				{
					fileInfo.newProcess.FileType = 2;
				}
				else if (CurrentData.IsScriptExtension(fileInfo.newProcess.ProcessPath))
				{
					fileInfo.newProcess.FileType = 1;
				}
				else if (!CurrentData.IsExecutablePath(fileInfo.newProcess.ProcessPath))
				{
					fileInfo.newProcess.FileType = 4;
				}
				else
				{
					fileInfo.newProcess.FileType = 0;
				}
				fileInfo.InternetIsActive = Utilities.CheckForInternetConnection(3000);
				fileInfo.dropped = true;
				fileInfo.ruleAction = CyberLock.df.cfj("", 0);
				// AllowedBySignatureOnlyFileType is only evaluated for non-Sirius types and keeps
				// its default otherwise.
				fileInfo.SiriusFileType = CurrentData.IsSiriusFileType(fileInfo.newProcess.ProcessPath);
				if (!fileInfo.SiriusFileType)
				{
					fileInfo.AllowedBySignatureOnlyFileType = CurrentData.IsAllowedBySignatureOnlyFileType(fileInfo.newProcess.ProcessPath);
				}
				// Command-line items (FileType 2) skip signature checking and the online lookup,
				// since they may have no file to inspect.
				if (c.FileType != 2)
				{
					Utilities.GetDigitalSignatureResults(fileInfo);
					// The online lookup by hash and size runs only when the internet check
					// succeeded, the type is a Sirius type and no result is set yet (0).
					if (fileInfo.InternetIsActive && fileInfo.SiriusFileType && fileInfo.newProcess.SiriusLLMResult == 0)
					{
						fileInfo.newProcess.SiriusLLMResult = CurrentData.GetBestSiriusLLMResult(CurrentData.SiriusAnalysisTableName, fileInfo.newProcess.ProcessHash, fileInfo.newProcess.FileSize);
					}
				}
				// LoadFile may be called off the UI thread, so the prompt is marshalled onto it.
				if (base.InvokeRequired)
				{
					base.Invoke(new Action(() => this.OpenSimpleMiniPrompt(fileInfo)));
				}
				else
				{
					this.OpenSimpleMiniPrompt(fileInfo);
				}
			}
			finally
			{
				if (fileInfo != null)
				{
					((IDisposable)fileInfo).Dispose();
				}
			}
		}

		/// <summary>
		/// Two-click detection: the first left click clears _awaitingFirstClick and starts
		/// _clickTimer. A second click arriving while _clickElapsedMs is still under the system
		/// double-click time sets _doubleClickDetected and re-arms for a new first click. A later
		/// click changes nothing here.
		/// </summary>
		private void TrayIcon_MouseDown(object c, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					if (this._awaitingFirstClick)
					{
						this._awaitingFirstClick = false;
						this._clickTimer.Start();
					}
					else if (this._clickElapsedMs < SystemInformation.DoubleClickTime)
					{
						this._doubleClickDetected = true;
						this._awaitingFirstClick = true;
					}
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(CyberLock.df.cfj("", 2) + ex.Message + CyberLock.df.cfj("", 2) + ex.StackTrace);
			}
		}

		private void OpenSettingsPage13_Click(object c, EventArgs e)
		{
			try
			{
				this.OpenSettings(13);
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(CyberLock.df.cfj("", 0) + ex.Message + CyberLock.df.cfj("", 8) + ex.StackTrace);
			}
		}

		/// <summary>
		/// Without the Pro flag, a Yes/No dialog is shown; Yes opens a fixed target and settings
		/// page 15. With Pro, the password is asked only when no product key is used for the email
		/// and either the console-password flag or a general password is set. Otherwise the console
		/// URL opens directly.
		/// </summary>
		private void ManagementConsole_Click(object c, EventArgs e)
		{
			try
			{
				if (!LocalSettings._CyberLockPro)
				{
					if (MessageBox.Show(CurrentData.RM.GetString(CyberLock.df.cfj("", 8)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(CyberLock.df.cfj("", 2)) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(CyberLock.df.cfj("", 1)), CurrentData.RM.GetString(CyberLock.df.cfj("", 7)), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						Process.Start(CyberLock.df.cfj("", 4));
						this.OpenSettings(15);
					}
				}
				else if (!CurrentData.UsingProductKey(LocalSettings._Email) && (LocalSettings._ManagementConsolePassword || !string.IsNullOrEmpty(LocalSettings._Password)))
				{
					if (this.OpenPassword("managementconsole"))
					{
						Process.Start(LorviTo.Instance.ManagementConsoleUrl);
					}
				}
				else
				{
					Process.Start(LorviTo.Instance.ManagementConsoleUrl);
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(CyberLock.df.cfj("", 2) + ex.Message + CyberLock.df.cfj("", 3) + ex.StackTrace);
			}
		}

		private void OpenSettingsPage12_Click(object c, EventArgs e)
		{
			this.OpenSettings(12);
		}

		private void OpenSettingsPage1_Click(object c, EventArgs e)
		{
			this.OpenSettings(1);
		}

		private void OpenSettingsPage15_Click(object c, EventArgs e)
		{
			this.OpenSettings(15);
		}

		private void OpenLink_Click(object c, EventArgs e)
		{
			try
			{
				Process.Start(CyberLock.df.cfj("", 6));
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(CyberLock.df.cfj("", 1) + ex.Message + CyberLock.df.cfj("", 1) + ex.StackTrace);
			}
		}

		private void HIWToolStripMenuItem_Click(object c, EventArgs e)
		{
			this.OpenHowItWorks(2);
		}

		/// <summary>
		/// Strictness ranks from low to high: DisableProtection/Expired, Training, AutoPilot,
		/// SmartOFF/SmartON, AlwaysOFF/AlwaysON, with ON and OFF equal within a tier. It returns
		/// false only when the requested mode c ranks below the current mode. For example, current
		/// SmartON with request AutoPilot gives false, request SmartOFF gives true and request
		/// AlwaysON gives true. A current mode of DisableProtection or Expired, or one not listed,
		/// allows anything.
		/// </summary>
		private bool IsSameOrStricterMode(VSMode c)
		{
			if (c == VSMode.DisableProtection)
			{
				c = VSMode.DisableProtection;
			}
			VSMode mode = CurrentData.GetMode();
			if (mode == VSMode.DisableProtection || mode == VSMode.Expired)
			{
				return true;
			}
			if (mode == VSMode.Training)
			{
				if (c == VSMode.DisableProtection || c == VSMode.Expired)
				{
					return false;
				}
			}
			else if (mode == VSMode.SmartOFF || mode == VSMode.SmartON)
			{
				if (c == VSMode.DisableProtection || c == VSMode.Expired || c == VSMode.Training || c == VSMode.AutoPilot)
				{
					return false;
				}
			}
			else if (mode == VSMode.AlwaysOFF || mode == VSMode.AlwaysON)
			{
				if (c == VSMode.DisableProtection || c == VSMode.Expired || c == VSMode.Training || c == VSMode.AutoPilot || c == VSMode.SmartOFF || c == VSMode.SmartON)
				{
					return false;
				}
			}
			else if (mode == VSMode.AutoPilot && (c == VSMode.DisableProtection || c == VSMode.Expired || c == VSMode.Training))
			{
				return false;
			}
			return true;
		}

		private void AutoPilotMode_Click(object c, EventArgs e)
		{
			// The password is needed only when one is set and the new mode is less strict than the
			// current one.
			if (string.IsNullOrEmpty(LocalSettings._Password) || this.IsSameOrStricterMode(VSMode.AutoPilot))
			{
				this.SetMode(VSMode.AutoPilot);
			}
			else if (this.OpenPassword(CyberLock.df.cfj("", 8)))
			{
				this.SetMode(VSMode.AutoPilot);
			}
			// The cloud save runs after the attempt whether or not the mode changed. _UpdateVSMode
			// is cleared before saving.
			if (LocalSettings._BackupSettings)
			{
				LocalSettings._UpdateVSMode = false;
				LorviTo.SaveSettingsToTheCloud();
			}
		}

		private void TrainingMode_Click(object c, EventArgs e)
		{
			if (string.IsNullOrEmpty(LocalSettings._Password) || this.IsSameOrStricterMode(VSMode.Training))
			{
				this.SetMode(VSMode.Training);
			}
			else if (this.OpenPassword(CyberLock.df.cfj("", 2)))
			{
				this.SetMode(VSMode.Training);
			}
			if (LocalSettings._BackupSettings)
			{
				LocalSettings._UpdateVSMode = false;
				LorviTo.SaveSettingsToTheCloud();
			}
		}

		private void SmartOnMode_Click(object c, EventArgs e)
		{
			if (string.IsNullOrEmpty(LocalSettings._Password) || this.IsSameOrStricterMode(VSMode.SmartON))
			{
				// Only the SmartON and AlwaysON handlers clear the manual-deactivation flag before
				// switching.
				LocalSettings._ManuallyDeactivatedShieldClicked = false;
				this.SetMode(VSMode.SmartON);
			}
			else if (this.OpenPassword(CyberLock.df.cfj("", 7)))
			{
				LocalSettings._ManuallyDeactivatedShieldClicked = false;
				this.SetMode(VSMode.SmartON);
			}
			if (LocalSettings._BackupSettings)
			{
				LocalSettings._UpdateVSMode = false;
				LorviTo.SaveSettingsToTheCloud();
			}
		}

		private void AlwaysOnMode_Click(object c, EventArgs e)
		{
			if (string.IsNullOrEmpty(LocalSettings._Password) || this.IsSameOrStricterMode(VSMode.AlwaysON))
			{
				LocalSettings._ManuallyDeactivatedShieldClicked = false;
				this.SetMode(VSMode.AlwaysON);
			}
			else if (this.OpenPassword(CyberLock.df.cfj("", 8)))
			{
				LocalSettings._ManuallyDeactivatedShieldClicked = false;
				this.SetMode(VSMode.AlwaysON);
			}
			if (LocalSettings._BackupSettings)
			{
				LocalSettings._UpdateVSMode = false;
				LorviTo.SaveSettingsToTheCloud();
			}
		}

		private void DisableProtection_Click(object c, EventArgs e)
		{
			// DisableProtection ranks lowest, so this check passes only when the current mode is
			// already DisableProtection or Expired, or is unlisted. Otherwise a set password is
			// always asked.
			if (string.IsNullOrEmpty(LocalSettings._Password) || this.IsSameOrStricterMode(VSMode.DisableProtection))
			{
				this.SetMode(VSMode.DisableProtection);
			}
			else if (this.OpenPassword(CyberLock.df.cfj("", 5)))
			{
				this.SetMode(VSMode.DisableProtection);
			}
			if (LocalSettings._BackupSettings)
			{
				LocalSettings._UpdateVSMode = false;
				LorviTo.SaveSettingsToTheCloud();
			}
		}
	}
}
