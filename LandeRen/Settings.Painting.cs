/*
 * Gives the settings window its flat look and some small behaviours. A shared paint helper hides
 * the native borders of text boxes and numeric spinners on a panel and draws a one-pixel outline
 * around them and around combo boxes. Hover handlers swap title-bar button images and label
 * colours. A click handler writes the attack chains to a text file on the desktop, another copies
 * the machine id to the clipboard, and the window is created with composited painting. Dispose
 * releases the binding sources and grids before the base form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyberLock.Properties;

namespace CyberLock
{
	internal partial class Settings : Form
	{
		/// <summary>
		/// Win32 extended style that paints the window and all its child controls together in one
		/// off-screen pass, which cuts flicker when the panels redraw their outlines.
		/// </summary>
		private const int WS_EX_COMPOSITED = 0x02000000;

		/// <summary>
		/// Draws onto the Graphics of the panel being painted, using the control positions as
		/// given. The outline is one pixel outside each control: a text box at (10,20) sized 100x20
		/// gets a rectangle at (9,19) sized 101x21, which covers pixels 9..110 across and 19..40
		/// down.
		/// </summary>
		private void DrawInnerRectangle(System.Windows.Forms.PaintEventArgs c, System.Windows.Forms.Panel e)
		{
			foreach (TextBox i in _Utilities.GetAllPanelControls(this, typeof(TextBox), e))
			{
				// The counter stops the loop after one pass, so the native border is turned off
				// once per control on every paint and only the drawn outline stays visible.
				int s = 0;
				while (true)
				{
					if (s != 0)
					{
						break;
					}
					i.BorderStyle = BorderStyle.None;
					s = 1;
				}
				using (var k = new System.Drawing.Pen(Colors.ControlBorderColor))
				{
					c.Graphics.DrawRectangle(k, new Rectangle(i.Location.X - 1, i.Location.Y - 1, i.Width + 1, i.Height + 1));
				}
			}
			// Combo boxes keep their own border setting; they only get the outline.
			foreach (System.Windows.Forms.ComboBox n in _Utilities.GetAllPanelControls(this, typeof(System.Windows.Forms.ComboBox), e))
			{
				using (var o = new System.Drawing.Pen(Colors.ControlBorderColor))
				{
					c.Graphics.DrawRectangle(o, new Rectangle(n.Location.X - 1, n.Location.Y - 1, n.Width + 1, n.Height + 1));
				}
			}
			foreach (System.Windows.Forms.NumericUpDown p in _Utilities.GetAllPanelControls(this, typeof(System.Windows.Forms.NumericUpDown), e))
			{
				// Same single-pass counter as for text boxes: the spinner's native border is
				// turned off so it doesn't show alongside the drawn outline.
				int A = 0;
				while (true)
				{
					if (A != 0)
					{
						break;
					}
					p.BorderStyle = System.Windows.Forms.BorderStyle.None;
					A = 1;
				}
				using (var r = new System.Drawing.Pen(Colors.ControlBorderColor))
				{
					c.Graphics.DrawRectangle(r, new Rectangle(p.Location.X - 1, p.Location.Y - 1, p.Width + 1, p.Height + 1));
				}
			}
		}

		/// <summary>
		/// Each handler with a body draws the outlines for its own panel; the handlers with empty
		/// bodies draw nothing.
		/// </summary>
		private void Basic_Panel_Paint(object c, System.Windows.Forms.PaintEventArgs e)
		{
			DrawInnerRectangle(e, pnBasic);
		}

		private void Basic_Panel_Paint_1(object c, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void Basic_Panel_Paint_2(object c, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void Basic_Panel_Paint_3(object c, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void Basic_Panel_Paint_4(object c, System.Windows.Forms.PaintEventArgs e)
		{
			DrawInnerRectangle(e, pnTweaks);
		}

		private void Basic_Panel_Paint_5(object c, System.Windows.Forms.PaintEventArgs e)
		{
			DrawInnerRectangle(e, pnUtility);
		}

		private void Basic_Panel_Paint_6(object c, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void Basic_Panel_Paint_7(object c, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void Basic_Panel_Paint_8(object c, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void Basic_Panel_Paint_9(object c, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void Basic_Panel_Paint_10(object c, System.Windows.Forms.PaintEventArgs e)
		{
			DrawInnerRectangle(e, pnRules);
		}

		private void Basic_Panel_Paint_11(object c, System.Windows.Forms.PaintEventArgs e)
		{
			DrawInnerRectangle(e, pnRulesAlt);
		}

		private void Basic_Panel_Paint_12(object c, System.Windows.Forms.PaintEventArgs e)
		{
			DrawInnerRectangle(e, pnRegister);
		}

		private void Basic_Panel_Paint_13(object c, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void Basic_Panel_Paint_14(object c, System.Windows.Forms.PaintEventArgs e)
		{
			DrawInnerRectangle(e, pnSiriusGPTOptions);
		}

		private void Basic_Panel_Paint_15(object c, System.Windows.Forms.PaintEventArgs e)
		{
			DrawInnerRectangle(e, pnManagementConsole);
		}

		private void Minimize_Button_MouseEnter(object c, System.EventArgs e)
		{
			btnMinimize.BackgroundImage = Resources.minimizegrey;
		}

		private void Minimize_Button_MouseLeave(object c, System.EventArgs e)
		{
			btnMinimize.BackgroundImage = Resources.minimizelight;
		}

		/// <summary>
		/// The same button shows either a restore or a maximize image, chosen by
		/// LocalSettings._MaximizeSettings. The grey version is used while the pointer is over it.
		/// </summary>
		private void Maximize_Button_MouseEnter(object c, System.EventArgs e)
		{
			if (LocalSettings._MaximizeSettings)
			{
				btnMaximize.BackgroundImage = Resources.restoregrey;
			}
			else
			{
				btnMaximize.BackgroundImage = Resources.maximizegrey;
			}
		}

		/// <summary>
		/// Goes back to the light version of whichever image the current maximize setting selects.
		/// </summary>
		private void Maximize_Button_MouseLeave(object c, System.EventArgs e)
		{
			if (LocalSettings._MaximizeSettings)
			{
				btnMaximize.BackgroundImage = Resources.restorelight;
			}
			else
			{
				btnMaximize.BackgroundImage = Resources.maximizelight;
			}
		}

		private void Close_Button_MouseEnter(object c, System.EventArgs e)
		{
			btnClose.BackgroundImage = Resources.closegrey;
		}

		private void Close_Button_MouseLeave(object c, System.EventArgs e)
		{
			btnClose.BackgroundImage = Resources.closelight;
		}

		private void FileInisght_Button_MouseEnter(object c, System.EventArgs e)
		{
			btnFileInsightClose.BackgroundImage = Resources.closegrey;
		}

		private void FileInisght_Button_MouseLeave(object c, System.EventArgs e)
		{
			btnFileInsightClose.BackgroundImage = Resources.closelight;
		}

		/// <summary>
		/// Only runs while the settings tab index is 4. Any existing file is deleted and an empty
		/// one is created, so each export starts fresh. The header count comes from the grid's row
		/// count, but the lines come from CurrentData.GetAllAttackChains, so the two can differ.
		/// </summary>
		private void Btn_ExportAttackChains_OnClick(object c, System.EventArgs e)
		{
			if (_SettingsTabIndex == 4)
			{
				string uText = CurrentData.userDesktop + "\\AttackChains.txt"; // scrubbed file name; no copy gives it, named like the desktop backups of Settings.TitleBarAndBackup.cs
				if (System.IO.File.Exists(uText))
				{
					File.Delete(uText);
				}
				if (!System.IO.File.Exists(uText))
				{
					File.Create(uText).Close();
				}
				// Because WriteLine also adds Environment.NewLine, a blank line follows the header
				// and each entry.
				using (StreamWriter text = System.IO.File.AppendText(uText))
				{
					text.WriteLine(df.cfj("", 0) + dgvAttackChains.Rows.Count + Environment.NewLine);
				}
				foreach (var itm in CurrentData.GetAllAttackChains().ToList())
				{
					// The file is opened for appending again for each attack chain, and each
					// writer is closed before the next chain is written.
					using (StreamWriter text = System.IO.File.AppendText(uText))
					{
						text.WriteLine(itm.TimeStamp + df.cfj("", 3) + itm.ProcessPath + Environment.NewLine);
					}
				}
			}
		}

		#region Hook

		/// <summary>
		/// Adds WS_EX_COMPOSITED to whatever styles the base form asks for, keeping the other style
		/// bits unchanged.
		/// </summary>
		protected override System.Windows.Forms.CreateParams CreateParams
		{
			get
			{
				System.Windows.Forms.CreateParams itm = base.CreateParams;
				itm.ExStyle = itm.ExStyle | WS_EX_COMPOSITED;
				return itm;
			}
		}

		#endregion

		#region Copy MachineID

		/// <summary>
		/// If setting the clipboard throws, the confirmation box is skipped and the empty catch
		/// swallows the error, so the user gets no message.
		/// </summary>
		private void CopyMid(object c, System.EventArgs e)
		{
			try
			{
				Clipboard.SetText(CurrentData.MachineId.ToString());
				int z = 0;
				while (true)
				{
					if (z != 0)
					{
						break;
					}
					MessageBox.Show(df.cfj("", 7), df.cfj("", 1), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					z = 1;
				}
			}
			catch
			{
			}
		}

		#endregion

		#region Shortcuts

		private void Label_Copy_MID_MouseOver(object c, System.EventArgs e)
		{
			lblGUID.ForeColor = Colors.GreyTextColor;
		}

		private void Label_Copy_MID_MouseLeave(object c, System.EventArgs e)
		{
			lblGUID.ForeColor = System.Drawing.Color.White;
		}

		/// <summary>
		/// Shows its message box every time the pointer enters the label.
		/// </summary>
		private void Label_Shortcuts_MouseOver(object c, System.EventArgs e)
		{
			MessageBox.Show(df.cfj("", 1) + df.cfj("", 2) + df.cfj("", 4) + df.cfj("", 8) + df.cfj("", 3) + df.cfj("", 7) + df.cfj("", 7) + df.cfj("", 6) + df.cfj("", 3) + df.cfj("", 7) + df.cfj("", 1) + df.cfj("", 3), df.cfj("", 3), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		#endregion

		/// <summary>
		/// Only an explicit dispose with a non-null components container releases the binding
		/// sources and grids. Otherwise only the base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				_WhitelistBindingSource.Dispose();
				int z = 0;
				while (true)
				{
					// Each case disposes one object and moves to the next. Case 12 disposes the
					// components container and leaves the switch, and the break after it ends the
					// loop. The five binding sources therefore go first, then the eight grids,
					// then the container.
					switch (z)
					{
						case 0:
						{
							_AttackChainsBindingSource.Dispose();
							z = 1;
							continue;
						}
						case 1:
						{
							_UserLogBindingSource.Dispose();
							z = 2;
							continue;
						}
						case 2:
						{
							_CommandLinesBindingSource.Dispose();
							z = 3;
							continue;
						}
						case 3:
						{
							_QuarantineBindingSource.Dispose();
							z = 4;
							continue;
						}
						case 4:
						{
							dgvWhitelist.Dispose();
							z = 5;
							continue;
						}
						case 5:
						{
							dgvAttackChains.Dispose();
							z = 6;
							continue;
						}
						case 6:
						{
							dgvUserLog.Dispose();
							z = 7;
							continue;
						}
						case 7:
						{
							dgvCommandLines.Dispose();
							z = 8;
							continue;
						}
						case 8:
						{
							dgvQuarantine.Dispose();
							z = 9;
							continue;
						}
						case 9:
						{
							dgvWebApps.Dispose();
							z = 10;
							continue;
						}
						case 10:
						{
							dgvVulnerableApps.Dispose();
							z = 11;
							continue;
						}
						case 11:
						{
							dgvSiriusGPT.Dispose();
							z = 12;
							continue;
						}
						case 12:
						{
							components.Dispose();
							break;
						}
					}
					break;
				}
			}
			base.Dispose(disposing);
		}
	}
}
