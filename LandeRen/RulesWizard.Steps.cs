/*
 * Handles the loading and button events of a multi-step wizard for building a rule. Load parks the
 * later step panels just past the form's right edge, applies light-mode colours and adjusts a font
 * for one DPI range. The Next and Finish handlers move the shared ruleId step counter forward or
 * back, call UpdateRule, and start ScrollPanelTimer to animate the change. Both handlers ignore
 * clicks while that timer is enabled, so only one step change runs at a time. When step 0 or 1
 * fails validation, the window shakes, an error is appended to lbRule, and the wizard stays on the
 * current step.
 */
#region Using directives

using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

#endregion Using directives

namespace CyberLock
{
// Wizard used to create rules
    internal partial class RulesWizard : Form
    {
#region GUI Code

        /// <summary>
        /// Runs once before the form is displayed. Any exception is logged rather than rethrown, so
        /// a failure partway through leaves the rest of the styling unapplied.
        /// </summary>
        private void Load_RulesWizard(object sender, EventArgs e)
        {
            try
            {
                // This shared flag is set to true here and is not cleared anywhere in these
                // handlers.
                LocalSettings._DisableMainOnTop = true;

            // Main size
                Size = new Size(550, 350);

            // GUI positioning
                pnElement2.Location = new Point(550, 154);
                // The form is 550 pixels wide, so x = 550 puts panels 2 to 5 just off its right
                // edge, at the same height (154) as the first panel, until a step scrolls them in.
                pnElement3.Location = new Point(550, 154);
                pnElement4.Location = new Point(550, 154);
                pnElement5.Location = new Point(550, 154);
                // The clip region starts at (1,1) and is two pixels shorter than the control,
                // which trims the top row, left column and bottom row of each combo box's drawing.
                cbbAction.Region = new Region(new Rectangle(1, 1, cbbAction.Width, cbbAction.Height - 2));
                cbbRuleType.Region = new Region(new Rectangle(1, 1, cbbRuleType.Width, cbbRuleType.Height - 2));
                cbbCyberLockMode.Region = new Region(new Rectangle(1, 1, cbbCyberLockMode.Width, cbbCyberLockMode.Height - 2));
                cbbWhitelistCloudResult.Region = new Region(new Rectangle(1, 1, cbbWhitelistCloudResult.Width, cbbWhitelistCloudResult.Height - 2));

            // ElneNor bar position
                Position_tbElneNor();

            // Reset Finish message
                lbFinish.Text = CurrentData.RM.GetString("UI716") + Environment.NewLine + CurrentData.RM.GetString("UI716");

            // Header
                lbRulesWizard.Text = LocalSettings._CurrentRuleset;

                // Light-mode colours are set only when dark mode is off; otherwise the designer's
                // colours stay in place.
                if (!LocalSettings._DarkMode)
                {
                    pnRulesWizard.BackColor = Colors.SmallPanelColor;
                    pnElement1.BackColor = Colors.SmallPanelColor;
                    pnElement2.BackColor = Colors.SmallPanelColor;
                    pnElement3.BackColor = Colors.SmallPanelColor;
                    pnElement4.BackColor = Colors.SmallPanelColor;
                    pnElement5.BackColor = Colors.SmallPanelColor;
                    lbRulesWizard.ForeColor = Colors.LabelColor;
                    lbInclude.ForeColor = Colors.LabelColor;
                    cbDigitalSignature.ForeColor = Colors.LabelColor;
                    cbElneNor.ForeColor = Colors.LabelColor;
                    cbWhitelistCloudScan.ForeColor = Colors.LabelColor;
                    lbDigitalSignatureSigner.ForeColor = Colors.LabelColor;
                    lbDigitalSignatureThumbprint.ForeColor = Colors.LabelColor;
                    cbAllDigitalSignatures.ForeColor = Colors.LabelColor;
                    cbDigitalSignatureValid.ForeColor = Colors.LabelColor;
                    cbDigitalSignatureVerified.ForeColor = Colors.LabelColor;
                    lbElneNorFileInsight.ForeColor = Colors.LabelColor;
                    lbElneNorLessMoreThan.ForeColor = Colors.LabelColor;
                    lbSafeElneNor.ForeColor = Colors.LabelColor;
                    lbElneNorValue.ForeColor = Colors.LabelColor;
                    lbUnSafeElneNor.ForeColor = Colors.LabelColor;
                    cbOverrideElneNor.ForeColor = Colors.LabelColor;
                    lbWhitelistCloudScanFileInsight.ForeColor = Colors.LabelColor;
                    lbWhitelistCloudResultEqualTo.ForeColor = Colors.LabelColor;
                    cbbWhitelistCloudResult.ForeColor = Colors.LabelColor;
                    lbFinish.ForeColor = Colors.LabelColor;
                    cbOverrideCustomFolders.ForeColor = Colors.LabelColor;
                    cbEnableRule.ForeColor = Colors.LabelColor;
                    cbbAction.ForeColor = Colors.LabelColor;
                    cbbRuleType.ForeColor = Colors.LabelColor;
                    cbbCyberLockMode.ForeColor = Colors.LabelColor;
                    cbbWhitelistCloudResult.ForeColor = Colors.LabelColor;
                    txtSignerName.ForeColor = Colors.LabelColor;
                    txtSignerThumbprint.ForeColor = Colors.LabelColor;
                    txtRulePath.ForeColor = Colors.LabelColor;
                    txtRulePathFinal.ForeColor = Colors.LabelColor;
                    cbbAction.BackColor = Colors.PromptButtonColor;
                    cbbRuleType.BackColor = Colors.PromptButtonColor;
                    cbbCyberLockMode.BackColor = Colors.PromptButtonColor;
                    cbbWhitelistCloudResult.BackColor = Colors.PromptButtonColor;
                    txtSignerName.BackColor = Colors.PromptButtonColor;
                    txtSignerThumbprint.BackColor = Colors.PromptButtonColor;
                    txtRulePath.BackColor = Colors.PromptButtonColor;
                    txtRulePathFinal.BackColor = Colors.PromptButtonColor;
                    tbElneNor.BackColor = Colors.WhiteColor;
                    pnDone.BackColor = Colors.PromptButtonColor;
                    pnPrevious.BackColor = Colors.PromptButtonColor;
                    pnNext.BackColor = Colors.PromptButtonColor;
                    pnDenyWrite.BackColor = Colors.PromptButtonColor;
                    pnPreviousPlaceholder.BackColor = Colors.PromptButtonColor;
                    lbDone.ForeColor = Colors.LabelColor;
                    lbPrevious.ForeColor = Colors.LabelColor;
                    lbNext.ForeColor = Colors.LabelColor;
                    lbDenyWrite.ForeColor = Colors.LabelColor;
                }

                // Only the range from 1.25 up to, but not including, 1.5 gets the smaller font.
                // For example, 1.25 matches, while 1.5 and 1.0 keep the existing font.
                if (LocalSettings._ScreenDPI < 1.5 && LocalSettings._ScreenDPI >= 1.25)
                {
                    lbRule.Font = new Font("Segoe UI", 7);
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("--- Error in (Load_RulesWizard) sub, UI is below --- " + ex.Message + " --- (Load_RulesWizard) UI is above --- " + ex.StackTrace);
            }
        }

        private void Shown_RulesWizard(object sender, EventArgs e)
        {
            // The form becomes fully opaque only once it is first shown, after Load has finished
            // resizing and recolouring it.
            Opacity = 1;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets a caller that opened the wizard with
            // ShowDialog see Cancel as the result.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Moves the wizard back one step, the reverse of btnNext_Click.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            try
            {
                // A click during the scroll animation is dropped, so ruleId cannot change while
                // panels are still moving.
                if (ScrollPanelTimer.Enabled)
                {
                // Scroll not yet finished
                    return;
                }

                // Going back from step 1 lands on step 0, which has no earlier step. Previous is
                // hidden, and the all-signatures option that btnNext_Click hid for signature rule
                // types is shown again.
                if (ruleId == 1)
                {
                // Digital Signature

                    pnPrevious.Visible = false;

                    pnNext.Visible = true;

                // Show that we can use all digital signatures
                    cbAllDigitalSignatures.Visible = true;
                }
                else if (ruleId == 4)
                {
                    // Leaving the last step restores Next, which btnNext_Click hid on the way in,
                    // and rebuilds the finish text with UI715 as its second line.
                    pnNext.Visible = true;

                    lbFinish.Text = CurrentData.RM.GetString("UI716") + Environment.NewLine + CurrentData.RM.GetString("UI715");
                }

                // This is set to false before stepping back, while btnNext_Click sets it to true
                // before stepping forward, so it records the direction of the latest step change.
                ruleEnabled = false;

            // Scroll back panels around
                ruleId--;

                // ruleId is already decremented here, so UpdateRule sees the destination step. For
                // a directory rule that jumped from step 0 straight to step 4, going back reaches
                // step 3, not step 0.
                UpdateRule();

            // Scroll
                ScrollPanelTimer.Enabled = true;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("--- Error in (btnFinish_Click) sub, UI is below --- " + ex.Message + " --- (btnFinish_Click) UI is above --- " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Blocks the UI thread for about 198 ms, six sleeps of 33 ms each. During that time the
        /// window is nudged left and right by 20, 10 and then 5 pixels. It then returns to the
        /// saved Left value, so it ends exactly where it started.
        /// </summary>
        private void Shake_Wizard()
        {
            try
            {
                int location = Left;
                Left = Left - 20;
                Thread.Sleep(33);
                Left = Left + 20;
                Thread.Sleep(33);
                Left = Left - 10;
                Thread.Sleep(33);
                Left = Left + 10;
                Thread.Sleep(33);
                Left = Left - 5;
                Thread.Sleep(33);
                Left = Left + 5;
                Thread.Sleep(33);
                Left = location;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("--- Error in (Shake_Wizard) sub, UI is below --- " + ex.Message + " --- (Shake_Wizard) UI is above --- " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Validates the current step and then advances ruleId by one; a failed check returns
        /// before the increment.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // A click during the scroll animation is dropped so that a second step cannot
                // start mid-scroll.
                if (ScrollPanelTimer.Enabled)
                {
                // Scroll not yet finished
                    return;
                }

                // Step 0 checks, in order, that a rule type is chosen, that an extension is long
                // enough, that a directory exists and that a mode is chosen. Only the first
                // failure is reported.
                if (ruleId == 0)
                {
                // Rules Wizard >> Rule Type / Path / Action Check
                    UpdateRule();

                    // The comparison is an exact, case-sensitive string match against the resource
                    // text, so the combo box must still show the UI22B0 text exactly for this to
                    // count as no selection.
                    if (cbbRuleType.Text.Equals(CurrentData.RM.GetString("UI22B0")))
                    {
                    // No rule type selected
                        Shake_Wizard();
                        // The error goes below the existing rule description, separated by four
                        // line breaks.
                        lbRule.Text = lbRule.Text + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("UI6053");
                        cbbRuleType.Focus();
                    // Don't scroll and wait for valid name
                        return;
                    }

                    UpdateRule();

                    // Paths shorter than 3 characters are rejected for the UI6048 type; for
                    // example, "ab" fails and "abc" passes.
                    if (cbbRuleType.Text.Equals(CurrentData.RM.GetString("UI6048")) && txtRulePath.Text.Length < 3)
                    {
                    // Empty extension
                        Shake_Wizard();
                        lbRule.Text = lbRule.Text + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("UI6051");
                        cbbRuleType.Focus();
                    // Don't scroll and wait for valid name
                        return;
                    }

                    UpdateRule();

                    // Directory.Exists returns false for an empty or malformed path as well as a
                    // missing one, so all of those are rejected here.
                    if (cbbRuleType.Text.Equals(CurrentData.RM.GetString("UI6104")) && !Directory.Exists(txtRulePath.Text))
                    {
                    // Directory doesn't exist
                        Shake_Wizard();
                        lbRule.Text = lbRule.Text + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("UI6104");
                        cbbRuleType.Focus();
                    // Don't scroll and wait for valid name
                        return;
                    }

                    UpdateRule();

                // Rules Wizard >> Action
                    if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("UI22B0")))
                    {
                    // User hasn't made a selection yet
                        Shake_Wizard();
                        lbRule.Text = lbRule.Text + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("UI6045");
                        cbbCyberLockMode.Focus();
                    // Don't scroll and wait for valid name
                        return;
                    }

                    UpdateRule();

                    // Once step 0 passes, there is an earlier step to return to.
                    pnPrevious.Visible = true;

                    // For both signature-based types, the all-signatures option is hidden, and the
                    // signer boxes are filled from the stored signerName and signerThumbprint.
                    if (cbbRuleType.Text.Equals(CurrentData.RM.GetString("UI6046")))
                    {
                    // Digital Signature was selected from start so this is already checked
                        cbDigitalSignature.Checked = true;

                        cbAllDigitalSignatures.Visible = false;

                        txtSignerName.Text = signerName;
                        txtSignerThumbprint.Text = signerThumbprint;
                    }
                    else if (cbbRuleType.Text.Equals(CurrentData.RM.GetString("UI6047")))
                    {
                        // For UI6047, Next is hidden after this step, so the user can go no
                        // further than step 1.
                        pnNext.Visible = false;

                        cbAllDigitalSignatures.Visible = false;

                        txtSignerName.Text = signerName;
                        txtSignerThumbprint.Text = signerThumbprint;
                    }
                    else if (cbbRuleType.Text.Equals(CurrentData.RM.GetString("UI6104")))
                    {
                    // Directory rule skips ahead
                        pnNext.Visible = false;

                        // Setting ruleId to 3 means the shared increment below makes it 4, which
                        // skips steps 1 to 3 for directory rules.
                        ruleId = 3;
                    }
                }
                else if (ruleId == 1)
                {
                // Digital Signature
                    if (cbDigitalSignature.Checked)
                    {
                    // No signature selected so show error
                        if (!cbAllDigitalSignatures.Checked && String.IsNullOrEmpty(txtSignerThumbprint.Text))
                        {
                            // Rejects a signature rule that names no thumbprint unless every
                            // signature is allowed. If the checkbox is unchecked, the step
                            // advances without this check.
                            Shake_Wizard();
                            lbRule.Text = lbRule.Text + Environment.NewLine + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("UI6053") + Environment.NewLine + CurrentData.RM.GetString("UI6051");
                            return;
                        }

                        UpdateRule();
                    }
                }
                else if (ruleId == 3)
                {
                // Finish
                    pnNext.Visible = false;

                    // The final box receives the path as it stands now, so later edits to
                    // txtRulePath are not copied until this step is passed again.
                    txtRulePathFinal.Text = txtRulePath.Text;
                }

                // Scroll Normally
                ruleEnabled = true;

                // Scroll Forward
                ruleId++;

                // UpdateRule runs after the increment so that it works with the destination step.
                UpdateRule();

                Prevent_Flicker();

                // Starting the timer begins the scroll. Until the timer is disabled again, both
                // step buttons ignore clicks.
                ScrollPanelTimer.Enabled = true;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("--- Error in (btnNext_Click) sub, UI is below --- " + ex.Message + " --- (btnNext_Click) UI is above --- " + ex.StackTrace);
            }
        }

#endregion GUI Code
    }
}
