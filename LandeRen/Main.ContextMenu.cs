/*
 * Adds executables found in the Windows Compatibility Assistant registry store to the whitelist,
 * switches protection modes on device-change messages, and handles the tray context menu.
 * TakeAdvancedSnapshot reads candidate paths from the machine-wide and per-user keys, turns each
 * into a lowercase long path, and whitelists files that pass IsWebApp and have a 64-character
 * hash. WndProc uses _usbDriveCount to decide when SetMode and the LocalSettings flags change. The
 * posture handlers store SecurityPosture 0 to 3 and back up settings when enabled. The layout
 * methods switch the menu between its simple and full item sets, and FadeTimer fades the expanded
 * menu in.
 */
using System;
using System.IO;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CyberLock
{
	internal partial class Main : Form
	{
		/// <summary>
		/// Runs two passes, each with its own try/catch/finally, so an exception in the HKLM pass
		/// is logged and the HKCU pass still runs. Both keys are opened read-only and closed in
		/// finally.
		/// </summary>
		[EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
		internal void TakeAdvancedSnapshot()
		{
			RegistryKey machineKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\AppCompatFlags\\Compatibility Assistant\\Store", false);
			try
			{
				// In the HKLM pass the paths come from the data of the values in each subkey, not
				// from the value names, and values with null data are skipped.
				foreach (string subKeyName in machineKey.GetSubKeyNames())
				{
					RegistryKey registryKey = machineKey.OpenSubKey(subKeyName);
					foreach (string path in registryKey.GetValueNames())
					{
						object value = registryKey.GetValue(path);
						if (value == null)
						{
							continue;
						}
						// Invalid path characters are removed so that the later File.Exists and
						// Path.GetFileName calls get a usable string.
						string lower = value.ToString().ToLower().ToLower();
						foreach (char c in Path.GetInvalidPathChars())
						{
							lower = lower.Replace(Convert.ToString(c), "");
						}
						// Replace swaps every occurrence of systemRootDrive, not just the prefix,
						// for the lowercased root of Environment.SystemDirectory, such as "c:\"
						// when the system directory is on drive C.
						if (lower.StartsWith(CurrentData.systemRootDrive))
						{
							lower = lower.Replace(CurrentData.systemRootDrive, Path.GetPathRoot(Environment.SystemDirectory).ToLower());
						}
						// A tilde marks an 8.3 short name. Expanding it keeps the stored path in
						// the same long form as paths seen elsewhere.
						if (lower.Contains("~"))
						{
							lower = Utilities.GetLongFilename(lower).ToLower();
						}
						if (Convert.ToBoolean(CurrentData.IsWebApp(lower)) && File.Exists(lower))
						{
							string fileName = Path.GetFileName(lower).ToLower();
							string hash = CSM.Get().GetGUIProcessHash(lower);
							string certificate = Utilities.GetDigitalSignature(lower, true);
							long size = Utilities.GetFileSize(lower);
							// Only a 64-character hash, the length of a hex SHA-256 digest, leads
							// to an entry. Any other length skips the file without logging.
							if (hash.Length == 64)
							{
								// The source tag "REGISTRY" marks entries from the HKLM pass.
								// IsWebApp and IsVulnerableApp are evaluated again for the stored
								// item.
								ProcessItem item = new ProcessItem(DateTime.Now, CurrentData._CurrentUser, "REGISTRY", 0, 0U, fileName, lower, hash, certificate, null, size, 0U, null, null, 0, 0, -1, -1.0, -1, 0, 0, null, CurrentData.IsWebApp(lower), -1, CurrentData.IsVulnerableApp(lower), -1);
								CurrentData.AddItemToWhiteList(item, true);
								DeveloperLog.LogInfo(string.Concat(new string[]
								{
									"Advanced Snapshot: Could not obtain sha256 hash for [",
									fileName,
									"] ",
									lower,
									" (",
									hash
								}));
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Advanced Snapshot (for HKLM): failed due to exception: " + ex.Message + " - " + ex.StackTrace);
			}
			finally
			{
				if (machineKey != null)
				{
					machineKey.Close();
				}
			}
			// The HKCU pass reads paths from the value names themselves, so its clean-up differs
			// from the HKLM pass.
			RegistryKey userKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\AppCompatFlags\\Compatibility Assistant\\Store", false);
			try
			{
				foreach (string valueName in userKey.GetValueNames())
				{
					string lower = valueName.ToLower().ToLower();
					// Value names that begin with "*" are skipped and never reach the path checks.
					if (lower.StartsWith("*"))
					{
						continue;
					}
					// Replace removes every "\.exe" in the name. For example, "c:\tools\app\.exe"
					// becomes "c:\tools\app".
					if (lower.EndsWith("\\.exe"))
					{
						lower = lower.Replace("\\.exe", "");
					}
					// Only the suffix token is dropped. For example, "c:\app\run.exe.fq7cpze"
					// becomes "c:\app\run.exe".
					if (lower.EndsWith(".exe.fq7cpze"))
					{
						lower = lower.Replace(".fq7cpze", "");
					}
					foreach (char c in Path.GetInvalidPathChars())
					{
						lower = lower.Replace(Convert.ToString(c), "");
					}
					if (lower.StartsWith(CurrentData.systemRootDrive))
					{
						lower = lower.Replace(CurrentData.systemRootDrive, Path.GetPathRoot(Environment.SystemDirectory).ToLower());
					}
					if (lower.Contains("~"))
					{
						lower = Utilities.GetLongFilename(lower).ToLower();
					}
					if (Convert.ToBoolean(CurrentData.IsWebApp(lower)) && File.Exists(lower))
					{
						string fileName = Path.GetFileName(lower).ToLower();
						string hash = CSM.Get().GetGUIProcessHash(lower);
						string certificate = Utilities.GetDigitalSignature(lower, true);
						long size = Utilities.GetFileSize(lower);
						if (hash.Length == 64)
						{
							// "/HKCU/" tags entries from the per-user pass, in contrast to
							// "REGISTRY" from the HKLM pass.
							ProcessItem item = new ProcessItem(DateTime.Now, CurrentData._CurrentUser, "/HKCU/", 0, 0U, fileName, lower, hash, certificate, null, size, 0U, null, null, 0, 0, -1, -1.0, -1, 0, 0, null, CurrentData.IsWebApp(lower), -1, CurrentData.IsVulnerableApp(lower), -1);
							CurrentData.AddItemToWhiteList(item, true);
							DeveloperLog.LogInfo(string.Concat(new string[]
							{
								"Advanced Snapshot: Cannot parse path to file [",
								fileName,
								"] ",
								lower,
								" (",
								hash
							}));
						}
					}
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Advanced Snapshot (for HKCU): failed due to exception: " + ex.Message + " - " + ex.StackTrace);
			}
			finally
			{
				if (userKey != null)
				{
					userKey.Close();
				}
			}
		}

		/// <summary>
		/// Tracks how many drives are present from WM_DEVICECHANGE messages and ties the active
		/// state to that count.
		/// </summary>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			VSMode mode = CurrentData.GetMode();
			if (m.Msg == this._wmDeviceChange)
			{
				// An arrival is counted only when USB support is on. Removals are handled in
				// either case.
				if (LocalSettings._USBSupport && m.WParam == new IntPtr(32768))
				{
					this._usbDriveCount++;
					LocalSettings._ManuallyDeactivatedUSB = false;
					LocalSettings._StayActive = true;
					// Only the two OFF modes are switched to their ON counterparts. Other modes
					// stay as they are while the stay-active flags are set.
					if (mode == VSMode.SmartOFF)
					{
						this.SetMode(VSMode.SmartON);
					}
					else if (mode == VSMode.AlwaysOFF)
					{
						this.SetMode(VSMode.AlwaysON);
					}
				}
				else if (m.WParam == new IntPtr(32772))
				{
					// The count never drops below zero. For example, with two drives attached, one
					// removal leaves the count at 1 and changes nothing; the second brings it to
					// 0, clears StayActive and reapplies the mode read on entry.
					if (this._usbDriveCount > 0)
					{
						this._usbDriveCount--;
					}
					if (this._usbDriveCount == 0)
					{
						LocalSettings._ManuallyDeactivatedUSB = true;
						LocalSettings._StayActive = false;
						this.SetMode(mode);
					}
				}
			}
			// Every message, device-change or not, still reaches the base form handler.
			base.WndProc(ref m);
		}

		/// <summary>
		/// These handlers forward menu events to the shield and drag handlers, so the menu reacts
		/// like the shield picture. The overloads taking DragEventArgs share names with the mouse
		/// handlers.
		/// </summary>
		private void ContextMenuStrip1_MouseUp(object sender, MouseEventArgs e)
		{
			this.pbShield_MouseUp(sender, e);
		}

		private void ContextMenuStrip1_MouseDown(object sender, MouseEventArgs e)
		{
			this.pbShield_MouseDown(sender, e);
		}

		private void ContextMenuStrip1_MouseLeave(object sender, MouseEventArgs e)
		{
			this.pbShield_MouseMove(sender, e);
		}

		private void ContextMenuStrip1_DragEnter(object sender, DragEventArgs e)
		{
			this.Main_DragEnter(sender, e);
		}

		private void ContextMenuStrip1_DragOver(object sender, DragEventArgs e)
		{
			this.Main_DragDrop(sender, e);
		}

		private void ContextMenuStrip1_DoubleClick(object sender, MouseEventArgs e)
		{
			this.pbShield_MouseUp(sender, e);
		}

		private void ContextMenuStrip1_MouseClick(object sender, MouseEventArgs e)
		{
			this.pbShield_MouseDown(sender, e);
		}

		private void ContextMenuStrip1_MouseMove(object sender, MouseEventArgs e)
		{
			this.pbShield_MouseMove(sender, e);
		}

		private void ContextMenuStrip1_MouseUp(object sender, DragEventArgs e)
		{
			this.Main_DragEnter(sender, e);
		}

		private void ContextMenuStrip1_MouseDown(object sender, DragEventArgs e)
		{
			this.Main_DragDrop(sender, e);
		}

		/// <summary>
		/// Moving to a lower posture number is allowed without a prompt, and so is any change when
		/// no password is set. Otherwise OpenPassword must succeed. For example, from 3 the choice
		/// of 0 needs no prompt, but picking 0 again when already at 0 asks for the password.
		/// </summary>
		private void AggressiveToolStripMenuItem_MouseUp(object sender, MouseEventArgs e)
		{
			if (string.IsNullOrEmpty(LocalSettings._Password) || LocalSettings._SecurityPosture > 0)
			{
				LocalSettings._SecurityPosture = 0;
				VSSettings.SetIntegerItem("SecurityPosture", LocalSettings._SecurityPosture);
			}
			else if (this.OpenPassword("securityposture"))
			{
				LocalSettings._SecurityPosture = 0;
				VSSettings.SetIntegerItem("SecurityPosture", LocalSettings._SecurityPosture);
			}
			// The cloud backup runs whenever backup is enabled, even if the password prompt was
			// refused and the posture did not change.
			if (LocalSettings._BackupSettings)
			{
				LorviTo.SaveSettingsToTheCloud();
			}
		}

		/// <summary>
		/// Same rule with threshold 1: from posture 0 or 1 with a password set, a prompt is
		/// required.
		/// </summary>
		private void ModerateToolStripMenuItem_MouseUp(object sender, MouseEventArgs e)
		{
			if (string.IsNullOrEmpty(LocalSettings._Password) || LocalSettings._SecurityPosture > 1)
			{
				LocalSettings._SecurityPosture = 1;
				VSSettings.SetIntegerItem("SecurityPosture", LocalSettings._SecurityPosture);
			}
			else if (this.OpenPassword("moderate"))
			{
				LocalSettings._SecurityPosture = 1;
				VSSettings.SetIntegerItem("SecurityPosture", LocalSettings._SecurityPosture);
			}
			if (LocalSettings._BackupSettings)
			{
				LorviTo.SaveSettingsToTheCloud();
			}
		}

		private void RelaxedToolStripMenuItem_MouseUp(object sender, MouseEventArgs e)
		{
			if (string.IsNullOrEmpty(LocalSettings._Password) || LocalSettings._SecurityPosture > 2)
			{
				LocalSettings._SecurityPosture = 2;
				VSSettings.SetIntegerItem("SecurityPosture", LocalSettings._SecurityPosture);
			}
			else if (this.OpenPassword("relaxed"))
			{
				LocalSettings._SecurityPosture = 2;
				VSSettings.SetIntegerItem("SecurityPosture", LocalSettings._SecurityPosture);
			}
			if (LocalSettings._BackupSettings)
			{
				LorviTo.SaveSettingsToTheCloud();
			}
		}

		private void SilentToolStripMenuItem_MouseUp(object sender, MouseEventArgs e)
		{
			if (string.IsNullOrEmpty(LocalSettings._Password) || LocalSettings._SecurityPosture > 3)
			{
				LocalSettings._SecurityPosture = 3;
				VSSettings.SetIntegerItem("SecurityPosture", LocalSettings._SecurityPosture);
			}
			else if (this.OpenPassword("silent"))
			{
				LocalSettings._SecurityPosture = 3;
				VSSettings.SetIntegerItem("SecurityPosture", LocalSettings._SecurityPosture);
			}
			if (LocalSettings._BackupSettings)
			{
				LorviTo.SaveSettingsToTheCloud();
			}
		}

		/// <summary>
		/// In simple layout only the Expanding item is visible. Otherwise all mode and posture
		/// items are shown and Expanding is hidden.
		/// </summary>
		private void SetContextMenuLayout()
		{
			bool simple = LocalSettings._SimpleRightClick;
			this.ExpandingToolStripMenuItem.Visible = simple;
			this.ModeToolStripMenuItem.Visible = !simple;
			this.ALWAYSONModeToolStripMenuItem.Visible = !simple;
			this.SMARTModeToolStripMenuItem.Visible = !simple;
			this.AUTOPILOTModeToolStripMenuItem.Visible = !simple;
			this.TRAININGModeToolStripMenuItem.Visible = !simple;
			this.DISABLEPROTECTIONModeToolStripMenuItem.Visible = !simple;
			this.SecurityPostureToolStripMenuItem.Visible = !simple;
			this.AggressiveToolStripMenuItem.Visible = !simple;
			this.ModerateToolStripMenuItem.Visible = !simple;
			this.RelaxedToolStripMenuItem.Visible = !simple;
			this.SilentToolStripMenuItem.Visible = !simple;
		}

		/// <summary>
		/// Opacity starts at 0 and _allowMenuClose is cleared so the menu stays open while it
		/// grows. DoEvents lets the new items lay out before the fade starts.
		/// </summary>
		private void ExpandingToolStripMenuItem_MouseUp(object sender, MouseEventArgs e)
		{
			this.ContextMenuStrip1.Opacity = 0.0;
			this._allowMenuClose = false;
			this.ExpandingToolStripMenuItem.Visible = false;
			this.ModeToolStripMenuItem.Visible = true;
			this.ALWAYSONModeToolStripMenuItem.Visible = true;
			this.SMARTModeToolStripMenuItem.Visible = true;
			this.AUTOPILOTModeToolStripMenuItem.Visible = true;
			this.TRAININGModeToolStripMenuItem.Visible = true;
			this.DISABLEPROTECTIONModeToolStripMenuItem.Visible = true;
			this.SecurityPostureToolStripMenuItem.Visible = true;
			this.AggressiveToolStripMenuItem.Visible = true;
			this.ModerateToolStripMenuItem.Visible = true;
			this.RelaxedToolStripMenuItem.Visible = true;
			this.SilentToolStripMenuItem.Visible = true;
			Application.DoEvents();
			this.FadeTimer.Start();
		}

		/// <summary>
		/// Each tick adds 0.1, so the menu goes from 0 to fully opaque in about ten ticks, after
		/// which the timer stops itself.
		/// </summary>
		private void FadeTimer_Tick(object sender, EventArgs e)
		{
			if (this.ContextMenuStrip1.Opacity < 1.0)
			{
				this.ContextMenuStrip1.Opacity += 0.1;
				return;
			}
			this.FadeTimer.Stop();
		}
	}
}
