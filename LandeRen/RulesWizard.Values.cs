/*
 * Turns the rules wizard's check boxes, combo boxes, track bar and text boxes into the integer and
 * string fields of a rule, and supplies the form's presentation handlers. SetRuleValues and
 * SetDigitalSignatureRuleValues both first pick the ruleset from the edited item or from local
 * settings. They then store each option as 1 or 0 and use -1 to mark a whole condition group as
 * unused. The combo box mappings compare the displayed text with strings from CurrentData.RM, so a
 * match needs the box to show exactly the text the resource manager returns. The remaining
 * handlers block typing in drop-down lists, swap hover colours and images, translate captions,
 * draw flat borders around inputs, and dispose components.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CyberLock
{
    internal partial class RulesWizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads the full wizard state into the rule fields. Per-option flags are written first as
        /// 0/1, and later blocks overwrite some of them with -1 or 0 when their whole group is
        /// switched off. Keep this order: moving the cbDigitalSignature or cbElneNor blocks above
        /// the per-option checks would let the 0/1 values replace those markers.
        /// </summary>
        private void SetRuleValues()
        {
            try
            {
                // In edit mode the rule keeps the ruleset of the item being edited; otherwise it
                // goes into the current ruleset from local settings.
                currentRuleset = (isEditMode ? editRuleItem.Ruleset : LocalSettings._CurrentRuleset);

                if (cbEnableRule.Checked)
                {
                    selectedRuleIndex = 1;
                }
                else
                {
                    selectedRuleIndex = 0;
                }
                // Four rule types store a fixed path from df.cfj, called with index 1 or 0,
                // instead of the typed path; every other rule type takes txtRulePath as typed,
                // untrimmed.
                if (ruleType.Equals(df.cfj(string.Empty, 3)))
                {
                    rulePath = df.cfj(string.Empty, 1);
                }
                else if (ruleType.Equals(df.cfj(string.Empty, 2)))
                {
                    rulePath = df.cfj(string.Empty, 1);
                }
                else if (ruleType.Equals(df.cfj(string.Empty, 4)))
                {
                    rulePath = df.cfj(string.Empty, 1);
                }
                else if (ruleType.Equals(df.cfj(string.Empty, 5)))
                {
                    rulePath = df.cfj(string.Empty, 0);
                }
                else
                {
                    rulePath = txtRulePath.Text;
                }
                // Maps the selected mode text to 1 through 5 by comparing it with resources
                // CbbCyberLockModeValue2 to CbbCyberLockModeValue6. If none matches, elementHeight
                // keeps the value it held before this call.
                if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("CbbCyberLockModeValue2")))
                {
                    elementHeight = 1;
                }
                else if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("CbbCyberLockModeValue3")))
                {
                    elementHeight = 2;
                }
                else if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("CbbCyberLockModeValue4")))
                {
                    elementHeight = 3;
                }
                else if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("CbbCyberLockModeValue5")))
                {
                    elementHeight = 4;
                }
                else if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("CbbCyberLockModeValue6")))
                {
                    elementHeight = 5;
                }
                // The valid, verified and all-signatures check boxes fill elneNorMin, elneNorMax
                // and elneNorThreshold; the cbDigitalSignature block below replaces all three when
                // signature checks are off.
                if (cbDigitalSignatureValid.Checked)
                {
                    elneNorMin = 1;
                }
                else
                {
                    elneNorMin = 0;
                }
                if (cbDigitalSignatureVerified.Checked)
                {
                    elneNorMax = 1;
                }
                else
                {
                    elneNorMax = 0;
                }
                if (cbAllDigitalSignatures.Checked)
                {
                    elneNorThreshold = 1;
                }
                else
                {
                    elneNorThreshold = 0;
                }
                // The track bar's integer Value is stored unchanged; it becomes -1 further down
                // when cbElneNor is unchecked.
                elneNorScore = tbElneNor.Value;
                if (cbOverrideElneNor.Checked)
                {
                    scrollStart = 1;
                }
                else
                {
                    scrollStart = 0;
                }
                // scrollEnd becomes 1 to 4 depending on which of four resource strings the
                // cloud-result combo shows; with no match it keeps its previous value.
                if (cbbWhitelistCloudResult.Text.Equals(CurrentData.RM.GetString(Local.fw)))
                {
                    scrollEnd = 1;
                }
                else if (cbbWhitelistCloudResult.Text.Equals(CurrentData.RM.GetString(Local.fv)))
                {
                    scrollEnd = 2;
                }
                else if (cbbWhitelistCloudResult.Text.Equals(CurrentData.RM.GetString(Local.fo)))
                {
                    scrollEnd = 3;
                }
                else if (cbbWhitelistCloudResult.Text.Equals(CurrentData.RM.GetString(Local.ft)))
                {
                    scrollEnd = 4;
                }
                if (cbOverrideCustomFolders.Checked)
                {
                    scrollPosition = 1;
                }
                else
                {
                    scrollPosition = 0;
                }
                // With signature checks on, ticking all-signatures stores an empty signer name and
                // thumbprint; otherwise both are trimmed so surrounding spaces are not kept. With
                // checks off, both are emptied, min and max become -1 and the threshold 0.
                if (cbDigitalSignature.Checked)
                {
                    elementTop = 1;

                    signerName = (cbAllDigitalSignatures.Checked ? string.Empty : txtSignerName.Text.Trim());
                    signerThumbprint = (cbAllDigitalSignatures.Checked ? string.Empty : txtSignerThumbprint.Text.Trim());
                }
                else
                {
                    elementTop = 0;

                    signerName = string.Empty;
                    signerThumbprint = string.Empty;
                    elneNorMin = -1;
                    elneNorMax = -1;
                    elneNorThreshold = 0;
                }
                // Unchecking cbElneNor sets whitelistCloudResult, elneNorScore and scrollStart to
                // -1, overriding the values assigned above.
                if (cbElneNor.Checked)
                {
                    panelTop = 1;
                }
                else
                {
                    panelTop = 0;

                    whitelistCloudResult = -1;
                    elneNorScore = -1;
                    scrollStart = -1;
                }
                if (cbWhitelistCloudScan.Checked)
                {
                    panelHeight = 1;
                }
                else
                {
                    panelHeight = 0;
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged under a fixed tag, then the bare throw
                // passes the same exception on with its original stack trace.
                DeveloperLog.LogError("sdfgyui2: " + ex.Message + " - " + ex.StackTrace);

                throw;
            }
        }

        /// <summary>
        /// Fills the same fields for a rule that tests only the digital signature. elementTop is
        /// always 1, the path always comes from txtRulePath, and the mode, signer, thumbprint,
        /// valid and verified values are the only ones taken from the form. Every other group field
        /// is set to -1. Unlike SetRuleValues, cbAllDigitalSignatures is not read here, so signer
        /// and thumbprint always come from their text boxes.
        /// </summary>
        private void SetDigitalSignatureRuleValues()
        {
            try
            {
                currentRuleset = (isEditMode ? editRuleItem.Ruleset : LocalSettings._CurrentRuleset);

                if (cbEnableRule.Checked)
                {
                    selectedRuleIndex = 1;
                }
                else
                {
                    selectedRuleIndex = 0;
                }
                rulePath = txtRulePath.Text;
                // Same mode mapping as in SetRuleValues; if no resource string matches,
                // elementHeight keeps its earlier value.
                if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("CbbCyberLockModeValue2")))
                {
                    elementHeight = 1;
                }
                else if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("CbbCyberLockModeValue3")))
                {
                    elementHeight = 2;
                }
                else if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("CbbCyberLockModeValue4")))
                {
                    elementHeight = 3;
                }
                else if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("CbbCyberLockModeValue5")))
                {
                    elementHeight = 4;
                }
                else if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("CbbCyberLockModeValue6")))
                {
                    elementHeight = 5;
                }
                elementTop = 1;
                signerName = txtSignerName.Text.Trim();
                signerThumbprint = txtSignerThumbprint.Text.Trim();
                panelTop = -1;
                panelHeight = -1;

                if (cbDigitalSignatureValid.Checked)
                {
                    elneNorMin = 1;
                }
                else
                {
                    elneNorMin = 0;
                }
                if (cbDigitalSignatureVerified.Checked)
                {
                    elneNorMax = 1;
                }
                else
                {
                    elneNorMax = 0;
                }
                elneNorThreshold = -1;
                whitelistCloudResult = -1;
                elneNorScore = -1;
                scrollStart = -1;
                scrollEnd = -1;
                scrollPosition = -1;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("sdfgyui2: " + ex.Message + " - " + ex.StackTrace);

                throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting Opacity to 0 first makes the form invisible before Close runs.
            this.Opacity = 0;
            this.Close();
        }

        /// <summary>
        /// Marking every key press as handled stops typed characters from reaching the combo box,
        /// so its text only changes when an item is picked.
        /// </summary>
        private void cbbRuleType_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cbbAction_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cbbLandeRenMode_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void cbbWhitelistCloudResult_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Each button panel switches between PromptButtonHoverColor and PromptButtonColor; each
        /// Enter handler needs its matching Leave handler on the same panel, or the panel keeps the
        /// hover colour.
        /// </summary>
        private void Done_MouseEnter(object sender, EventArgs e)
        {
            pnDone.BackColor = Colors.PromptButtonHoverColor;
        }

        private void Done_MouseLeave(object sender, EventArgs e)
        {
            pnDone.BackColor = Colors.PromptButtonColor;
        }

        private void Previous_MouseEnter(object sender, EventArgs e)
        {
            pnPrevious.BackColor = Colors.PromptButtonHoverColor;
        }

        private void Previous_MouseLeave(object sender, EventArgs e)
        {
            pnPrevious.BackColor = Colors.PromptButtonColor;
        }

        private void Next_MouseEnter(object sender, EventArgs e)
        {
            pnNext.BackColor = Colors.PromptButtonHoverColor;
        }

        private void Next_MouseLeave(object sender, EventArgs e)
        {
            pnNext.BackColor = Colors.PromptButtonColor;
        }

        private void DenyWrite_MouseEnter(object sender, EventArgs e)
        {
            pnDenyWrite.BackColor = Colors.PromptButtonHoverColor;
        }

        private void DenyWrite_MouseLeave(object sender, EventArgs e)
        {
            pnDenyWrite.BackColor = Colors.PromptButtonColor;
        }

        /// <summary>
        /// Sets the culture, then fills every caption from the resource manager; if CurrentData.RM
        /// is null all captions stay as they were. Exceptions are logged and not rethrown, so a
        /// failing lookup leaves the remaining captions unset without stopping the caller.
        /// </summary>
        private void SetLanguage()
        {
            try
            {
                CurrentData.SetCulture();

                if (CurrentData.RM != null)
                {
                    lbRuleWarning.Text = CurrentData.RM.GetString(Local.fu);
                    lbUnSafeElneNor.Text = CurrentData.RM.GetString(Local.fo);
                    cbOverrideElneNor.Text = CurrentData.RM.GetString(Local.fn);
                    lbElneNorFileInsight.Text = CurrentData.RM.GetString(Local.fv);
                    lbSafeElneNor.Text = CurrentData.RM.GetString(Local.ft);
                    lbToggleHeader.Text = CurrentData.RM.GetString(Local.fw);
                    lbNext.Text = CurrentData.RM.GetString(Local.fu);
                    lbDone.Text = CurrentData.RM.GetString(Local.fs);
                    lbPrevious.Text = CurrentData.RM.GetString(Local.fv);
                    lbDenyWrite.Text = CurrentData.RM.GetString(Local.fv);
                    lbRule.Text = CurrentData.RM.GetString(Local.ft);
                    lbProcessPathRules.Text = CurrentData.RM.GetString(Local.fv);
                    cbbRuleType.Text = CurrentData.RM.GetString(Local.ft);
                    cbbAction.Text = CurrentData.RM.GetString(Local.fw);
                    lbRulesWizard.Text = CurrentData.RM.GetString(Local.fy);
                    cbElneNor.Text = CurrentData.RM.GetString(Local.ft);
                    cbWhitelistCloudScan.Text = CurrentData.RM.GetString(Local.fv);
                    cbDigitalSignature.Text = CurrentData.RM.GetString(Local.ft);
                    lbInclude.Text = CurrentData.RM.GetString(Local.fv);
                    cbbCyberLockMode.Text = CurrentData.RM.GetString(Local.fs);
                    lbParentProcessPathRules.Text = CurrentData.RM.GetString(Local.fw);
                    lbElneNorLessMoreThan.Text = CurrentData.RM.GetString(Local.fv);
                    cbbWhitelistCloudResult.Text = CurrentData.RM.GetString(Local.fo);
                    lbWhitelistCloudResultEqualTo.Text = CurrentData.RM.GetString(Local.fs);
                    lbWhitelistCloudScanFileInsight.Text = CurrentData.RM.GetString(Local.fy);
                    cbAllDigitalSignatures.Text = CurrentData.RM.GetString(Local.fv);
                    lbDigitalSignatureThumbprint.Text = CurrentData.RM.GetString(Local.fw);
                    cbDigitalSignatureVerified.Text = CurrentData.RM.GetString(Local.fu);
                    cbDigitalSignatureValid.Text = CurrentData.RM.GetString(Local.fu);
                    lbDigitalSignatureSigner.Text = CurrentData.RM.GetString(Local.fw);
                    lbElneNorValue.Text = CurrentData.RM.GetString(Local.fw);
                    cbAutoForward.Text = CurrentData.RM.GetString(Local.fu);
                    lbFinish.Text = CurrentData.RM.GetString(Local.fy);
                    cbEnableRule.Text = CurrentData.RM.GetString(Local.ft);
                    cbOverrideCustomFolders.Text = CurrentData.RM.GetString(Local.fr);
                    this.Text = CurrentData.RM.GetString(Local.fy);
                    // Runs after the captions are set because it reads the label's Width: the
                    // combo box moves to 2 pixels right of the label's right edge and keeps its
                    // Top. For example, a label at Left 10 with Width 80 puts the combo box at X
                    // 92.
                    cbbWhitelistCloudResult.Location = new System.Drawing.Point(lbWhitelistCloudResultEqualTo.Left + lbWhitelistCloudResultEqualTo.Width + 2, cbbWhitelistCloudResult.Top);
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("drrtyh3" + ex.Message.ToString() + "443fghgh" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Draws a one-pixel ControlBorderColor frame around each text box and combo box that
        /// utilities.GetAllPanelControls returns for the panel, using the panel's paint Graphics.
        /// The rectangle starts one pixel up and left and is Width+1 by Height+1, and DrawRectangle
        /// includes its far edge, so a 100x20 box at (10,10) gets a frame from (9,9) to (110,30),
        /// just outside the control.
        /// </summary>
        private void DrawControlBorders(PaintEventArgs e, Panel panel)
        {
            foreach (TextBox textBox in utilities.GetAllPanelControls(this, typeof(TextBox), panel).OfType<TextBox>())
            {
                // Text boxes lose their native border so only the drawn frame shows; combo boxes
                // keep their own style and get the frame on top.
                textBox.BorderStyle = BorderStyle.None;

                using (Pen pen = new Pen(Colors.ControlBorderColor))
                {
                    e.Graphics.DrawRectangle(pen, new Rectangle(textBox.Location.X - 1, textBox.Location.Y - 1, textBox.Width + 1, textBox.Height + 1));
                }
            }
            foreach (ComboBox comboBox in utilities.GetAllPanelControls(this, typeof(ComboBox), panel).OfType<ComboBox>())
            {
                using (Pen pen = new Pen(Colors.ControlBorderColor))
                {
                    e.Graphics.DrawRectangle(pen, new Rectangle(comboBox.Location.X - 1, comboBox.Location.Y - 1, comboBox.Width + 1, comboBox.Height + 1));
                }
            }
        }

        /// <summary>
        /// Drawn frames are not kept between paints, so each panel's Paint event must redraw them
        /// or they vanish after any repaint.
        /// </summary>
        private void pnElement1_Paint(object sender, PaintEventArgs e)
        {
            DrawControlBorders(e, pnElement1);
        }

        private void pnElement2_Paint(object sender, PaintEventArgs e)
        {
            DrawControlBorders(e, pnElement2);
        }

        private void pnElement4_Paint(object sender, PaintEventArgs e)
        {
            DrawControlBorders(e, pnElement4);
        }

        private void pnElement5_Paint(object sender, PaintEventArgs e)
        {
            DrawControlBorders(e, pnElement5);
        }

        /// <summary>
        /// Swaps the close button image between the grey hover version and the light default.
        /// </summary>
        private void btnXRules_MouseEnter(object sender, EventArgs e)
        {
            btnXRules.BackgroundImage = Properties.Resources.closegrey;
        }

        private void btnXRules_MouseLeave(object sender, EventArgs e)
        {
            btnXRules.BackgroundImage = Properties.Resources.closelight;
        }
        /// <summary>
        /// The WS_EX_COMPOSITED flag makes Windows paint the form and all its child windows
        /// bottom-to-top in one double-buffered pass, which cuts flicker when panels and their
        /// drawn borders repaint.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle = cp.ExStyle | 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        /// <summary>
        /// The component container is disposed only on an explicit Dispose and only if one was
        /// created; base.Dispose then releases the window handle and the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
