/*
 * Handles mouse and click events for a small prompt window that counts down and offers actions on
 * a process. Hovering over almost any label, icon or detail area sets countdownPaused. Leaving
 * clears it only once the cursor is outside the window's client area, so moving between controls
 * keeps the countdown stopped. Link-style labels are underlined on hover and reset on leave.
 * Clicks open the process or parent path in Windows Explorer, open a web page for the file hash,
 * copy the details text or record a single thumbs up or down vote. ToggleMoreInfo switches the
 * window between 105 and 370 pixel heights, and SetText fills labels from the localized resources.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CyberLock.Properties;

namespace CyberLock
{
	internal partial class SimpleMiniPrompt : Form
	{
		/// <summary>
		/// Hovering stops the countdown; every MouseEnter handler below sets countdownPaused the
		/// same way, and it is cleared again only by the MouseLeave checks and the collapse branch
		/// of ToggleMoreInfo.
		/// </summary>
		private void lbMessage_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
		}

		private void lbMessage_MouseLeave(object sender, System.EventArgs e)
		{
			// Control.MousePosition is in screen coordinates, so it is converted to client
			// coordinates before the test. Example: with the client origin at screen (100,100), a
			// client size of 300x105 and the cursor at (150,120), the point becomes (50,20), which
			// is inside, so the countdown stays paused.
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			// A child control's Leave also fires when the cursor moves onto a neighbouring control
			// or the form background, so the countdown resumes only when the pointer has left the
			// whole client area.
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
		}

		private void BlockedItem_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
			// new Font(font, style) replaces the whole style, so the underline drops any bold or
			// italic the label had, and the Regular font set on leave clears it again.
			this.lbBlockedItem.Font = new Font(this.lbBlockedItem.Font, FontStyle.Underline);
		}

		private void BlockedItem_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
			// The underline is removed whether or not the countdown resumes, because the cursor
			// has left this label either way.
			this.lbBlockedItem.Font = new Font(this.lbBlockedItem.Font, FontStyle.Regular);
		}

		private void BlockedItem_Click(object sender, System.EventArgs e)
		{
			// Opens the blocked process's path in Explorer; ProcessPathInfo_Click makes the same
			// call.
			Utilities.OpenPathInWindowsExplorer(this.processContainer.newProcess.ProcessPath, true);
		}

		private void MoreInfo_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
			this.lbMoreInfo.Font = new Font(this.lbMoreInfo.Font, FontStyle.Underline);
		}

		private void MoreInfo_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
			this.lbMoreInfo.Font = new Font(this.lbMoreInfo.Font, FontStyle.Regular);
		}

		/// <summary>
		/// showingMoreInfo picks the direction, and the flag is flipped only after the new height
		/// and icon are applied.
		/// </summary>
		private void ToggleMoreInfo()
		{
			try
			{
				if (this.showingMoreInfo)
				{
					this.lbMoreInfo.Text = CurrentData.RM.GetString("More_Info");
					this.Height = 105;
					// The countdown is resumed here even if the cursor is still over the window,
					// since no MouseLeave check runs on this path.
					this.countdownPaused = false;
					this.btnMaximize.Image = global::CyberLock.Properties.Resources.maximizelight;
				}
				else
				{
					// For paths accepted by CurrentData.IsSiriusFileType, the details panel is
					// hidden even in the expanded window.
					if (CurrentData.IsSiriusFileType(this.processContainer.newProcess.ProcessPath))
					{
						this.pnlDetails.Visible = false;
					}
					this.lbMoreInfo.Text = CurrentData.RM.GetString("More_Info");
					this.Height = 370;
					this.btnMaximize.Image = global::CyberLock.Properties.Resources.restorelight;
				}
				// If any earlier step throws, this line is skipped, so the next call tries the
				// same direction again.
				this.showingMoreInfo = (this.showingMoreInfo == false);
				// PositionWindow is called after Height is set, so it sees the new size.
				this.PositionWindow();
			}
			catch (System.Exception exc)
			{
				// Errors are logged as a pipe-separated record with message and stack trace and
				// are not rethrown, so a failed toggle leaves whatever changes were already made.
				DeveloperLog.LogError((("Exception|UACVOP|InitWindow|" + exc.Message) + "|StackTrace|" + exc.StackTrace));
			}
		}

		private void Allow_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
			this.lbAllow.Font = new Font(this.lbAllow.Font, FontStyle.Underline);
		}

		private void Allow_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
			this.lbAllow.Font = new Font(this.lbAllow.Font, FontStyle.Regular);
		}

		private void Block_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
			this.lbBlock.Font = new Font(this.lbBlock.Font, FontStyle.Underline);
		}

		private void Block_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
			this.lbBlock.Font = new Font(this.lbBlock.Font, FontStyle.Regular);
		}

		private void Quarantine_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
			this.lbQuarantine.Font = new Font(this.lbQuarantine.Font, FontStyle.Underline);
		}

		private void Quarantine_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
			this.lbQuarantine.Font = new Font(this.lbQuarantine.Font, FontStyle.Regular);
		}

		private void pbBlockedItemIcon_MouseEnter(object sender, System.EventArgs e)
		{
			// The icon, path, hash, size, publisher, signature and parent labels only pause and
			// resume the countdown and change no font.
			this.countdownPaused = true;
		}

		private void pbBlockedItemIcon_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
		}

		private void lbProcessPath_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
		}

		private void lbProcessPath_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
		}

		private void ProcessPathInfo_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
			this.lbProcessPathInfo.Font = new Font(this.lbProcessPathInfo.Font, FontStyle.Underline);
		}

		private void ProcessPathInfo_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
			this.lbProcessPathInfo.Font = new Font(this.lbProcessPathInfo.Font, FontStyle.Regular);
		}

		private void ProcessPathInfo_Click(object sender, System.EventArgs e)
		{
			Utilities.OpenPathInWindowsExplorer(this.processContainer.newProcess.ProcessPath, true);
		}

		private void lbProcessHash_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
		}

		private void lbProcessHash_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
		}

		private void ProcessHashInfo_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
			// The hash link is underlined only when processContainer.InternetIsActive is true; the
			// leave handler resets it to regular either way.
			if (this.processContainer.InternetIsActive)
			{
				this.lbProcessHashInfo.Font = new Font(this.lbProcessHashInfo.Font, FontStyle.Underline);
			}
		}

		private void ProcessHashInfo_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
			this.lbProcessHashInfo.Font = new Font(this.lbProcessHashInfo.Font, FontStyle.Regular);
		}

		private void ProcessHashInfo_Click(object sender, System.EventArgs e)
		{
			// Appends the process hash to a fixed web address and opens the result with
			// Process.Start.
			Process.Start(("https://www.virustotal.com/gui/file/" + (this.processContainer.newProcess.ProcessHash + "/details")));
		}

		private void lbFileSize_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
		}

		private void lbFileSize_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
		}

		private void lbPublisher_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
		}

		private void lbPublisher_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
		}

		private void lbDigitalSignatureVerified_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
		}

		private void lbDigitalSignatureVerified_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
		}

		private void lbParentProcess_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
		}

		private void lbParentProcess_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
		}

		private void ParentProcessPathInfo_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
			this.lbParentProcessPathInfo.Font = new Font(this.lbParentProcessPathInfo.Font, FontStyle.Underline);
		}

		private void ParentProcessPathInfo_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
			this.lbParentProcessPathInfo.Font = new Font(this.lbParentProcessPathInfo.Font, FontStyle.Regular);
		}

		private void ParentProcessPathInfo_Click(object sender, System.EventArgs e)
		{
			// Uses ParentProcessPath, unlike the other two path links, which open ProcessPath.
			Utilities.OpenPathInWindowsExplorer(this.processContainer.newProcess.ParentProcessPath, true);
		}

		private void lbParentProcessPath_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
		}

		private void lbParentProcessPath_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
		}

		/// <summary>
		/// The detail areas pause the countdown like the labels, so it stays paused while the
		/// pointer is over the expanded details.
		/// </summary>
		private void DetailArea10_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
		}

		private void DetailArea10_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
		}

		private void DetailArea11_MouseEnter(object sender, System.EventArgs e)
		{
			this.countdownPaused = true;
		}

		private void DetailArea11_MouseLeave(object sender, System.EventArgs e)
		{
			Rectangle drawRectangle;
			drawRectangle = this.ClientRectangle;
			if (!drawRectangle.Contains(this.PointToClient(Control.MousePosition)))
			{
				this.countdownPaused = false;
			}
		}

		private void CopyButton_MouseLeave(object sender, System.EventArgs e)
		{
			// Leaving always restores the grey icon; entering picks the light icon in dark mode
			// and the dark icon otherwise.
			this.btnCopy.Image = global::CyberLock.Properties.Resources.copygrey;
		}

		private void CopyButton_MouseEnter(object sender, System.EventArgs e)
		{
			if (LocalSettings._DarkMode)
			{
				this.btnCopy.Image = global::CyberLock.Properties.Resources.copylight;
			}
			else
			{
				this.btnCopy.Image = global::CyberLock.Properties.Resources.copydark;
			}
		}

		private void CopyButton_Click(object sender, System.EventArgs e)
		{
			// The click reapplies the same theme-dependent icon as the hover.
			if (LocalSettings._DarkMode)
			{
				this.btnCopy.Image = global::CyberLock.Properties.Resources.copylight;
			}
			else
			{
				this.btnCopy.Image = global::CyberLock.Properties.Resources.copydark;
			}
			// Only non-empty details are copied; the clipboard is cleared first and then given the
			// text in the plain text format, so an empty details box leaves the clipboard
			// untouched.
			if (!string.IsNullOrEmpty(this.rtbDetails.Text))
			{
				Clipboard.Clear();
				Clipboard.SetData(DataFormats.Text, this.rtbDetails.Text);
			}
		}

		private void ThumbsUp_MouseLeave(object sender, System.EventArgs e)
		{
			// Leaving always resets to grey, which after a vote matches the grey set by the click.
			this.btnThumbsUp.Image = global::CyberLock.Properties.Resources.thumbsupgrey;
		}

		private void ThumbsUp_MouseEnter(object sender, System.EventArgs e)
		{
			// Once a vote is cast, hover highlighting stops, so both buttons stay grey.
			if (this.siriusEvaluated)
			{
				return;
			}
			if (LocalSettings._DarkMode)
			{
				this.btnThumbsUp.Image = global::CyberLock.Properties.Resources.thumbsuplight;
			}
			else
			{
				this.btnThumbsUp.Image = global::CyberLock.Properties.Resources.thumbsupdark;
			}
		}

		private void ThumbsUp_Click(object sender, System.EventArgs e)
		{
			// siriusEvaluated allows one vote per prompt instance; later clicks on either button
			// return here without another database write.
			if (this.siriusEvaluated)
			{
				return;
			}
			// The flag is set before SQL.UpdateThumbs, so even if that call throws, no second vote
			// is sent.
			this.siriusEvaluated = true;
			this.btnThumbsUp.Image = global::CyberLock.Properties.Resources.thumbsupgrey;
			this.btnThumbsDown.Image = global::CyberLock.Properties.Resources.thumbsdowngrey;
			// Records an up vote (true) for this process hash and file size in the table named by
			// CurrentData.SiriusAnalysisTableName.
			SQL.UpdateThumbs(CurrentData.SiriusAnalysisTableName, this.processContainer.newProcess.ProcessHash, this.processContainer.newProcess.FileSize, true);
		}

		private void ThumbsDown_MouseLeave(object sender, System.EventArgs e)
		{
			this.btnThumbsDown.Image = global::CyberLock.Properties.Resources.thumbsdowngrey;
		}

		private void ThumbsDown_MouseEnter(object sender, System.EventArgs e)
		{
			if (this.siriusEvaluated)
			{
				return;
			}
			if (LocalSettings._DarkMode)
			{
				this.btnThumbsDown.Image = global::CyberLock.Properties.Resources.thumbsdownlight;
			}
			else
			{
				this.btnThumbsDown.Image = global::CyberLock.Properties.Resources.thumbsdowndark;
			}
		}

		private void ThumbsDown_Click(object sender, System.EventArgs e)
		{
			if (this.siriusEvaluated)
			{
				return;
			}
			this.siriusEvaluated = true;
			this.btnThumbsUp.Image = global::CyberLock.Properties.Resources.thumbsupgrey;
			this.btnThumbsDown.Image = global::CyberLock.Properties.Resources.thumbsdowngrey;
			// Same write as ThumbsUp_Click, with false for a down vote.
			SQL.UpdateThumbs(CurrentData.SiriusAnalysisTableName, this.processContainer.newProcess.ProcessHash, this.processContainer.newProcess.FileSize, false);
		}

		private void SetText()
		{
			try
			{
				// SetCulture runs first so the culture is set before any string is read from
				// CurrentData.RM.
				CurrentData.SetCulture();
				// When RM is null, every label keeps its designer text.
				if (CurrentData.RM != null)
				{
					this.Text = CurrentData.RM.GetString("TorreLio");
					this.lbMessage.Text = CurrentData.RM.GetString("TorreLio");
					this.lbMoreInfo.Text = CurrentData.RM.GetString("TorreLio");
					this.lbAllow.Text = CurrentData.RM.GetString("Allow");
					this.lbBlock.Text = CurrentData.RM.GetString("Block");
					this.lbQuarantine.Text = CurrentData.RM.GetString("TorreLio");
					this.lbProcessPath.Text = CurrentData.RM.GetString("Process_Path");
					this.lbProcessHash.Text = CurrentData.RM.GetString("App_Hash");
					this.lbCommandLine.Text = CurrentData.RM.GetString("CommandLineAbbreviation");
					this.lbFileSize.Text = CurrentData.RM.GetString("TorreLio");
					this.lbParentProcess.Text = CurrentData.RM.GetString("ParentProcess");
					this.lbParentProcessPath.Text = CurrentData.RM.GetString("Parent");
					this.lbPublisher.Text = CurrentData.RM.GetString("Publisher");
					this.lbDigitalSignatureVerified.Text = CurrentData.RM.GetString("Signature_Verified");
					// Joins the Allow string with remainingSeconds as it stands at this call, so
					// 15 seconds gives the Allow text followed by ": 15"; this line does not
					// refresh the label later.
					this.lbAutoCloseMiniPrompt.Text = (CurrentData.RM.GetString("Allow") + (": " + this.remainingSeconds.ToString()));
				}
			}
			catch (System.Exception exc)
			{
				// As in ToggleMoreInfo, failures are only logged, so labels set before the
				// exception keep their new text.
				DeveloperLog.LogError((("Exception|UACVOP|SetText|" + exc.Message) + "|StackTrace|" + exc.StackTrace));
			}
		}

		protected override void Dispose(bool disposing)
		{
			// components is released only on an explicit Dispose (disposing true), not from a
			// finalizer, and base.Dispose then releases the form itself.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
