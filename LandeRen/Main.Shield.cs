/*
 * Drives the floating shield picture box on the main form. UpdateMenuItem relabels the posture and
 * mode menu items from resource strings, using LocalSettings._SecurityPosture and the mode passed
 * in, and decides whether the USB label shows. The mouse handlers move the form by dragging and
 * tell single presses from double presses. ShieldClicked then discards drag releases before
 * ToggleShieldMode flips an on/off mode pair through SetMode. During a drag,
 * LocalSettings._FormLeft and _FormTop hold the cursor offset; after release they hold the form
 * position again.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Media;
using System.Resources;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using LandeRen.API;
using Microsoft.Win32;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using File = System.IO.File;
using Timer = System.Timers.Timer;

namespace CyberLock
{
	internal partial class Main : Form
	{
		/// <summary>
		/// Builds every label from CurrentData.RM lookups. Any exception is logged and swallowed,
		/// so the labels can be left partly updated.
		/// </summary>
		internal void UpdateMenuItem(VSMode currentMode)
		{
			string text = null;
			try
			{
				// Defaults for the mode text (text2) and posture text (text). A posture outside
				// 0–3 leaves the four posture items with their old text and keeps this posture
				// default.
				string text2 = CurrentData.RM.GetString(df.cfj("", 5));
				text = CurrentData.RM.GetString(df.cfj("", 8));
				// Each posture case prefixes each of the four posture items and picks the posture
				// text used in the combined label below.
				switch (LocalSettings._SecurityPosture)
				{
				case 0:
					this.AggressiveToolStripMenuItem.Text = df.cfj("", 8) + CurrentData.RM.GetString(df.cfj("", 6));
					this.ModerateToolStripMenuItem.Text = df.cfj("", 5) + CurrentData.RM.GetString(df.cfj("", 7));
					this.RelaxedToolStripMenuItem.Text = df.cfj("", 8) + CurrentData.RM.GetString(df.cfj("", 5));
					this.SilentToolStripMenuItem.Text = df.cfj("", 8) + CurrentData.RM.GetString(df.cfj("", 6));
					text = CurrentData.RM.GetString(df.cfj("", 8));
					break;
				case 1:
					this.AggressiveToolStripMenuItem.Text = df.cfj("", 1) + CurrentData.RM.GetString(df.cfj("", 4));
					this.ModerateToolStripMenuItem.Text = df.cfj("", 5) + CurrentData.RM.GetString(df.cfj("", 8));
					this.RelaxedToolStripMenuItem.Text = df.cfj("", 1) + CurrentData.RM.GetString(df.cfj("", 4));
					this.SilentToolStripMenuItem.Text = df.cfj("", 3) + CurrentData.RM.GetString(df.cfj("", 0));
					text = CurrentData.RM.GetString(df.cfj("", 8));
					break;
				case 2:
					this.AggressiveToolStripMenuItem.Text = df.cfj("", 3) + CurrentData.RM.GetString(df.cfj("", 7));
					this.ModerateToolStripMenuItem.Text = df.cfj("", 7) + CurrentData.RM.GetString(df.cfj("", 5));
					this.RelaxedToolStripMenuItem.Text = df.cfj("", 7) + CurrentData.RM.GetString(df.cfj("", 7));
					this.SilentToolStripMenuItem.Text = df.cfj("", 0) + CurrentData.RM.GetString(df.cfj("", 3));
					text = CurrentData.RM.GetString(df.cfj("", 4));
					break;
				case 3:
					this.AggressiveToolStripMenuItem.Text = df.cfj("", 4) + CurrentData.RM.GetString(df.cfj("", 6));
					this.ModerateToolStripMenuItem.Text = df.cfj("", 2) + CurrentData.RM.GetString(df.cfj("", 2));
					this.RelaxedToolStripMenuItem.Text = df.cfj("", 2) + CurrentData.RM.GetString(df.cfj("", 4));
					this.SilentToolStripMenuItem.Text = df.cfj("", 7) + CurrentData.RM.GetString(df.cfj("", 7));
					text = CurrentData.RM.GetString(df.cfj("", 4));
					break;
				}
				// SmartON and SmartOFF share one branch, as do AlwaysON and AlwaysOFF. Any other
				// mode, such as Expired, matches no branch, so the mode items keep their old text
				// and text2 keeps its default.
				if (currentMode == VSMode.DisableProtection)
				{
					this.ALWAYSONModeToolStripMenuItem.Text = df.cfj("", 0) + CurrentData.RM.GetString(df.cfj("", 5));
					this.SMARTModeToolStripMenuItem.Text = df.cfj("", 4) + CurrentData.RM.GetString(df.cfj("", 2));
					this.AUTOPILOTModeToolStripMenuItem.Text = df.cfj("", 6) + CurrentData.RM.GetString(df.cfj("", 3));
					this.TRAININGModeToolStripMenuItem.Text = df.cfj("", 3) + CurrentData.RM.GetString(df.cfj("", 4));
					this.DISABLEPROTECTIONModeToolStripMenuItem.Text = df.cfj("", 3) + CurrentData.RM.GetString(df.cfj("", 1));
					text2 = CurrentData.RM.GetString(df.cfj("", 5));
				}
				else if (currentMode == VSMode.Training)
				{
					this.ALWAYSONModeToolStripMenuItem.Text = df.cfj("", 0) + CurrentData.RM.GetString(df.cfj("", 3));
					this.SMARTModeToolStripMenuItem.Text = df.cfj("", 5) + CurrentData.RM.GetString(df.cfj("", 8));
					this.AUTOPILOTModeToolStripMenuItem.Text = df.cfj("", 6) + CurrentData.RM.GetString(df.cfj("", 8));
					this.TRAININGModeToolStripMenuItem.Text = df.cfj("", 7) + CurrentData.RM.GetString(df.cfj("", 0));
					this.DISABLEPROTECTIONModeToolStripMenuItem.Text = df.cfj("", 3) + CurrentData.RM.GetString(df.cfj("", 8));
					text2 = CurrentData.RM.GetString(df.cfj("", 7));
				}
				else if (currentMode == VSMode.AutoPilot)
				{
					this.ALWAYSONModeToolStripMenuItem.Text = df.cfj("", 6) + CurrentData.RM.GetString(df.cfj("", 4));
					this.SMARTModeToolStripMenuItem.Text = df.cfj("", 1) + CurrentData.RM.GetString(df.cfj("", 4));
					this.AUTOPILOTModeToolStripMenuItem.Text = df.cfj("", 8) + CurrentData.RM.GetString(df.cfj("", 5));
					this.TRAININGModeToolStripMenuItem.Text = df.cfj("", 7) + CurrentData.RM.GetString(df.cfj("", 1));
					this.DISABLEPROTECTIONModeToolStripMenuItem.Text = df.cfj("", 0) + CurrentData.RM.GetString(df.cfj("", 1));
					text2 = CurrentData.RM.GetString(df.cfj("", 2));
				}
				else if (currentMode == VSMode.SmartOFF || currentMode == VSMode.SmartON)
				{
					this.ALWAYSONModeToolStripMenuItem.Text = df.cfj("", 0) + CurrentData.RM.GetString(df.cfj("", 2));
					this.SMARTModeToolStripMenuItem.Text = df.cfj("", 4) + CurrentData.RM.GetString(df.cfj("", 3));
					this.AUTOPILOTModeToolStripMenuItem.Text = df.cfj("", 1) + CurrentData.RM.GetString(df.cfj("", 0));
					this.TRAININGModeToolStripMenuItem.Text = df.cfj("", 4) + CurrentData.RM.GetString(df.cfj("", 1));
					this.DISABLEPROTECTIONModeToolStripMenuItem.Text = df.cfj("", 3) + CurrentData.RM.GetString(df.cfj("", 4));
					text2 = CurrentData.RM.GetString(df.cfj("", 8));
				}
				else if (currentMode == VSMode.AlwaysON || currentMode == VSMode.AlwaysOFF)
				{
					this.ALWAYSONModeToolStripMenuItem.Text = df.cfj("", 6) + CurrentData.RM.GetString(df.cfj("", 3));
					this.SMARTModeToolStripMenuItem.Text = df.cfj("", 0) + CurrentData.RM.GetString(df.cfj("", 0));
					this.AUTOPILOTModeToolStripMenuItem.Text = df.cfj("", 3) + CurrentData.RM.GetString(df.cfj("", 4));
					this.TRAININGModeToolStripMenuItem.Text = df.cfj("", 3) + CurrentData.RM.GetString(df.cfj("", 6));
					this.DISABLEPROTECTIONModeToolStripMenuItem.Text = df.cfj("", 7) + CurrentData.RM.GetString(df.cfj("", 4));
					text2 = CurrentData.RM.GetString(df.cfj("", 5));
				}
				// The summary item joins the mode text and the posture text chosen above, so it
				// reflects both settings at once.
				this.ExpandingToolStripMenuItem.Text = text2 + df.cfj("", 2) + CurrentData.RM.GetString(df.cfj("", 7)) + df.cfj("", 8) + text;
				// Only the prefix changes with the flag. The resource text comes from a separate
				// lookup in each branch.
				if (LocalSettings._MoveMe)
				{
					this.MoveMeToolStripMenuItem.Text = df.cfj("", 0) + CurrentData.RM.GetString(df.cfj("", 2));
				}
				else
				{
					this.MoveMeToolStripMenuItem.Text = CurrentData.RM.GetString(df.cfj("", 3));
				}
				if (LocalSettings._OfflineMode)
				{
					this.OfflineModeToolStripMenuItem.Text = df.cfj("", 7) + CurrentData.RM.GetString(df.cfj("", 5));
				}
				else
				{
					this.OfflineModeToolStripMenuItem.Text = CurrentData.RM.GetString(df.cfj("", 1));
				}
				// The USB label is hidden if USB support is off, no drives are counted, or the
				// progress bar is showing. Otherwise it appears only in the Smart and Always
				// modes. For example, with _usbDriveCount = 2 and Training mode, it stays hidden.
				if (!LocalSettings._USBSupport || this._usbDriveCount <= 0 || this.pbShieldProgressBar.Visible)
				{
					this.lbUSB.Visible = false;
				}
				else if (currentMode == VSMode.SmartOFF || currentMode == VSMode.SmartON || currentMode == VSMode.AlwaysOFF || currentMode == VSMode.AlwaysON)
				{
					this.lbUSB.Visible = true;
				}
				else
				{
					this.lbUSB.Visible = false;
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(df.cfj("", 1) + ex.Message + df.cfj("", 4) + ex.StackTrace);
			}
		}

		/// <summary>
		/// Reads the current mode and either switches it or only explains it. SmartON→SmartOFF,
		/// AlwaysOFF↔AlwaysON. SmartOFF→SmartON only while Utilities.BrowserProcessIsRunning() is
		/// true; otherwise a tooltip is shown instead. Expired does nothing. DisableProtection,
		/// Training and AutoPilot only set a tooltip on pbShield.
		/// </summary>
		private void ToggleShieldMode()
		{
			try
			{
				// With left click disabled, a prompt opens and the mode is left unchanged.
				if (LocalSettings._DisableLeftClick)
				{
					this.OpenMiniPrompt(CurrentData.RM.GetString(df.cfj("", 7)));
					return;
				}
				VSMode vsmode = CurrentData.GetMode();
				switch (vsmode)
				{
				case VSMode.Expired:
					break;
				case VSMode.DisableProtection:
					this.ToolTip.SetToolTip(this.pbShield, CurrentData.RM.GetString(df.cfj("", 4)) + Environment.NewLine + CurrentData.RM.GetString(df.cfj("", 1)));
					break;
				case VSMode.Training:
					this.ToolTip.SetToolTip(this.pbShield, CurrentData.RM.GetString(df.cfj("", 7)) + Environment.NewLine + CurrentData.RM.GetString(df.cfj("", 6)));
					break;
				case VSMode.SmartON:
					this.SetMode(VSMode.SmartOFF);
					break;
				case VSMode.SmartOFF:
					if (Utilities.BrowserProcessIsRunning())
					{
						this.SetMode(VSMode.SmartON);
					}
					else
					{
						this.ToolTip.SetToolTip(this.pbShield, CurrentData.RM.GetString(df.cfj("", 3)) + Environment.NewLine + CurrentData.RM.GetString(df.cfj("", 2)));
					}
					break;
				case VSMode.AlwaysOFF:
					this.SetMode(VSMode.AlwaysON);
					break;
				case VSMode.AlwaysON:
					this.SetMode(VSMode.AlwaysOFF);
					break;
				case VSMode.AutoPilot:
					this.ToolTip.SetToolTip(this.pbShield, CurrentData.RM.GetString(df.cfj("", 4)) + Environment.NewLine + CurrentData.RM.GetString(df.cfj("", 3)));
					break;
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(df.cfj("", 5) + ex.Message + df.cfj("", 3) + ex.StackTrace);
			}
		}

		/// <summary>
		/// While dragging, places the form so the cursor keeps the offset recorded at MouseDown.
		/// For example, cursor X = 500 with offset 20 gives Left = 480. The checked block makes an
		/// int overflow throw, and nothing here catches it.
		/// </summary>
		private void pbShield_MouseMove(object c, MouseEventArgs e)
		{
			checked
			{
				if (this._isDraggingShield)
				{
					this._shieldWasDragged = true;
					this.Left = Cursor.Position.X - LocalSettings._FormLeft;
					this.Top = Cursor.Position.Y - LocalSettings._FormTop;
				}
			}
		}

		/// <summary>
		/// Runs for every button release, not only after a drag. It ends any drag and turns
		/// _FormLeft/_FormTop back from a cursor offset into the form position. The position is
		/// then saved through VSSettings, so it is stored on each release.
		/// </summary>
		private void pbShield_MouseUp(object c, MouseEventArgs e)
		{
			this._isDraggingShield = false;
			LocalSettings._FormLeft = this.Left;
			LocalSettings._FormTop = this.Top;
			VSSettings.SetIntegerItem("FormLeft", LocalSettings._FormLeft);
			VSSettings.SetIntegerItem("FormTop", LocalSettings._FormTop);
			// Auto positioning runs after the saved values are written and may move the form
			// again.
			if (LocalSettings._AutoPositionShield)
			{
				this.AutoPositionShield();
			}
		}

		/// <summary>
		/// Reacts only to the left button.
		/// </summary>
		private void pbShield_MouseDown(object c, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					// Dragging is allowed only when MoveMe is set. _FormLeft/_FormTop are
					// overwritten with the cursor offset here, so until MouseUp they do not hold
					// the form position.
					if (LocalSettings._MoveMe)
					{
						this._isDraggingShield = true;
						this._shieldWasDragged = false;
						LocalSettings._FormLeft = checked(Cursor.Position.X - this.Left);
						LocalSettings._FormTop = checked(Cursor.Position.Y - this.Top);
					}
					// The first press clears the flag and starts _clickTimer. A later press counts
					// as a double press only when _clickElapsedMs is below the system
					// DoubleClickTime; it then sets _doubleClickDetected and re-arms the
					// first-click state. A later press at or above that time changes nothing here,
					// and _clickElapsedMs is not updated in this method.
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
				DeveloperLog.LogError(df.cfj("", 7) + ex.Message + df.cfj("", 3) + ex.StackTrace);
			}
		}

		/// <summary>
		/// The order of checks matters. The disabled-click prompt appears only for a real click. A
		/// release that ends a drag clears _shieldWasDragged and returns, so moving the shield
		/// never toggles the mode.
		/// </summary>
		private void ShieldClicked()
		{
			try
			{
				if (LocalSettings._DisableLeftClick && !this._shieldWasDragged)
				{
					this.OpenMiniPrompt(CurrentData.RM.GetString(df.cfj("", 7)));
					return;
				}
				if (this._shieldWasDragged)
				{
					this._shieldWasDragged = false;
					return;
				}
				VSMode mode = CurrentData.GetMode();
				// Before the toggle turns an active mode off, it records that the user did it.
				// Leaving SmartON also sets _ManuallyDeactivatedUSB and clears _StayActive.
				if (mode == VSMode.SmartON)
				{
					LocalSettings._ManuallyDeactivatedUSB = true;
					LocalSettings._StayActive = false;
				}
				if (mode == VSMode.SmartON || mode == VSMode.AlwaysON)
				{
					LocalSettings._ManuallyDeactivatedShieldClicked = true;
				}
				this.ToggleShieldMode();
			}
			catch (Exception ex)
			{
				// The loop body runs once: the error is logged, then i = 1 ends the loop.
				int i = 0;
				for (; ; )
				{
					if (i != 0)
					{
						break;
					}
					DeveloperLog.LogError(df.cfj("", 1) + ex.Message + df.cfj("", 3) + ex.StackTrace);
					i = 1;
				}
			}
		}

		private void OpenSettingsPage()
		{
			// Passes 1 to OpenSettings.
			this.OpenSettings(1);
		}

		/// <summary>
		/// Offers a copy effect only when the dragged data contains files. For any other data,
		/// Effect is left as it was.
		/// </summary>
		private void Main_DragEnter(object c, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}
	}
}
