/*
 * Handles mouse events for the form's copy and thumbs labels, swapping icon images between grey
 * hover versions and light or dark versions picked by LocalSettings._DarkMode. Clicking the copy
 * label puts vm's text on the clipboard. Clicking thumbs up or down records one vote through
 * SQL.UpdateThumbs, keyed by the new process's hash and file size; the shared uu flag lets only
 * the first vote through. SetupLanguage fills label captions from CurrentData.RM, and Dispose
 * releases vc with the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using static IAV.Constants;
using static IAV.Constants.MimeTypeConstants;

namespace LanroTor
{
    /// <summary>
    /// Simplified Sirius Process Verification Popup Window
    /// </summary>
    partial class SimpleMiniPrompt : Form
    {


        /// <summary>
        /// Hover shows the grey image; the MouseLeave handler below puts the theme-specific image
        /// back.
        /// </summary>
        private void lbQuarantine_MouseEnter(object sender, EventArgs e)
        {
            vq.Image = Properties.Resources.copygrey;
        }

        private void lbQuarantine_MouseLeave(object sender, EventArgs e)
        {
            if (LocalSettings._DarkMode)
            {
                vq.Image = Properties.Resources.copylight;
            }
            else
            {
                vq.Image = Properties.Resources.copydark;
            }
        }

        /// <summary>
        /// The theme image is restored first because the click follows a hover that left vq grey.
        /// </summary>
        private void lbQuarantine_Click(object sender, EventArgs e)
        {
            if (LocalSettings._DarkMode)
            {
                vq.Image = Properties.Resources.copylight;
            }
            else
            {
                vq.Image = Properties.Resources.copydark;
            }

            // Null or empty text returns early, so the clipboard keeps whatever it held before.
            if (string.IsNullOrEmpty(vm.Text)) { return; }
            // The clipboard is emptied before the text is placed in plain-text format.
            Clipboard.Clear();
            Clipboard.SetData(DataFormats.Text, vm.Text);
        }

        private void lbUp_MouseEnter(object sender, EventArgs e)
        {
            vp.Image = Properties.Resources.thumbsupgrey;
        }

        private void lbUp_MouseLeave(object sender, EventArgs e)
        {
            // Once a vote is cast, uu stays true, so leaving keeps the grey images set by the
            // click instead of restoring the theme colours.
            if (uu) return;
            if (LocalSettings._DarkMode)
            {
                vp.Image = Properties.Resources.thumbsuplight;
            }
            else
            {
                vp.Image = Properties.Resources.thumbsupdark;
            }
        }

        private void lbUp_Click(object sender, EventArgs e)
        {
            // The uu guard is shared with lbDown_Click, so the first click on either thumb is the
            // only one that reaches the database.
            if (uu) return;
            uu = true;
            vp.Image = Properties.Resources.thumbsupgrey;
            vo.Image = Properties.Resources.thumbsdowngrey;

            // True records an up vote; lbDown_Click passes false for the same process hash and
            // size.
            SQL.UpdateThumbs(CurrentData.SiriusAnalysisTableName, up.newProcess.ProcessHash, up.newProcess.FileSize, true);
        }

        private void lbDown_MouseEnter(object sender, EventArgs e)
        {
            vo.Image = Properties.Resources.thumbsdowngrey;
        }

        private void lbDown_MouseLeave(object sender, EventArgs e)
        {
            if (uu) return;
            if (LocalSettings._DarkMode)
            {
                vo.Image = Properties.Resources.thumbsdownlight;
            }
            else
            {
                vo.Image = Properties.Resources.thumbsdowndark;
            }
        }

        private void lbDown_Click(object sender, EventArgs e)
        {
            // Same guard as lbUp_Click: after any vote, this click does nothing.
            if (uu) return;
            uu = true;
            vp.Image = Properties.Resources.thumbsupgrey;
            vo.Image = Properties.Resources.thumbsdowngrey;

            SQL.UpdateThumbs(CurrentData.SiriusAnalysisTableName, up.newProcess.ProcessHash, up.newProcess.FileSize, false);
        }
        /// <summary>
        /// SetCulture runs before the lookups so RM resolves strings for the current culture. If RM
        /// is null, every label keeps its designer text.
        /// </summary>
        private void SetupLanguage()
        {
            try
            {
                CurrentData.SetCulture();
                if (CurrentData.RM != null)
                {
                    this.Text = CurrentData.RM.GetString(TitleWord);
                    lbMessage.Text = CurrentData.RM.GetString(CautionWord);
					lbMoreInfo.Text = CurrentData.RM.GetString(CautionWord);
                    lbAllow.Text = CurrentData.RM.GetString(TitleWord);
                    lbBlock.Text = CurrentData.RM.GetString(ProcessWord);
                    lbQuarantine.Text = CurrentData.RM.GetString(QuarantineWord);
                    lbProcessPath.Text = CurrentData.RM.GetString(ProcessWord);
                    lbProcessHash.Text = CurrentData.RM.GetString(TitleWord);
                    lbCommandLine.Text = CurrentData.RM.GetString(ProcessWord);
                    lbFileSize.Text = CurrentData.RM.GetString(QuarantineWord);
                    lbParentProcess.Text = CurrentData.RM.GetString(QuarantineWord);
                    lbParentProcessPath.Text = CurrentData.RM.GetString(ProcessPathWord);
                    lbPublisher.Text = CurrentData.RM.GetString(PublisherWord);
                    lbDigitalSignatureVerified.Text = CurrentData.RM.GetString(CautionWord);
                    // The caption ends with a dash and the value of um.
                    lbAutoCloseMiniPrompt.Text = CurrentData.RM.GetString(QuarantineWord) + " - " + um.ToString();
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so a failed lookup still lets the form open.
                DeveloperLog.LogError("DeveloperLogMessage LoadLanguage Exception error: " + e.Message + Environment.NewLine + e.StackTrace);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // vc is released only on an explicit dispose; base.Dispose runs in both cases.
            if (disposing)
            {
                if (vc != null)
                {
                    vc.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
