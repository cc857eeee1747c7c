/*
 * Drives a rule editor window with five sliding panels. It animates the move between panels on a
 * timer, lets the user drag the window, checks the inputs, and builds a RulesItem that either
 * replaces an existing rule or is added as a new rule for a detected process. Another part of the
 * class sets Page and SlidePanelNext and turns on ScrollPanelTimer; each tick then moves the
 * panels until the target panel snaps into place. bbSubmit_Click runs Check_Controls before it
 * builds the rule, and RuleId chooses between the edit path, which uses EditableRule.ID, and the
 * new-rule path, which needs DetectedProcess. PopulateValues copies EditableRule into the controls
 * and into the shared Ref_ fields that the submit path reads later.
 */
using System;
using System.Windows.Forms;
using System.Net.Http;
using System.Threading;
using System.ServiceProcess;
using System.Diagnostics;
using Voodoo_Sniffer;
using System.IO;

namespace CyberLock
{
    partial class RulesWizard
    {
        #region ScrollPanelTimer_Tick
        /// <summary>
        /// On each tick the pair of panels for the current Page moves by WizardSpeed, to the left
        /// when SlidePanelNext is set and to the right when it is not, and then the step grows by
        /// 5. Starting from a speed of 1 (each finished slide resets it to 1), the offsets add up
        /// to 1, 7, 18, 34 and so on: 15 ticks reach 540 and the 16th reaches 616, which passes the
        /// 550 limit and ends the slide.
        /// </summary>
        private void ScrollPanelTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Going forward, Page N moves panels N and N+1, so the panel numbered Page leaves
                // and the next one comes in; at Page 5 only pnElement5 moves.
                if (SlidePanelNext)
                {
                    if (Page == 1)
                    {
                        pnElement1.Left -= WizardSpeed;

                        pnElement2.Left -= WizardSpeed;
                    }

                    else if (Page == 2)
                    {
                        pnElement2.Left -= WizardSpeed;

                        pnElement3.Left -= WizardSpeed;
                    }

                    else if (Page == 3)
                    {
                        pnElement3.Left -= WizardSpeed;

                        pnElement4.Left -= WizardSpeed;
                    }

                    else if (Page == 4)
                    {
                        pnElement4.Left -= WizardSpeed;

                        pnElement5.Left -= WizardSpeed;
                    }

                    else if (Page == 5)
                    {
                        pnElement5.Left -= WizardSpeed;
                    }
                }
                else
                {
                    // Going back, Page N moves panels N+1 and N+2 to the right, so
                    // pnElement(Page+1) comes back in; at Page 4 only pnElement5 moves.
                    if (Page == 0)
                    {
                        pnElement1.Left += WizardSpeed;

                        pnElement2.Left += WizardSpeed;
                    }

                    else if (Page == 1)
                    {
                        pnElement2.Left += WizardSpeed;

                        pnElement3.Left += WizardSpeed;
                    }

                    else if (Page == 2)
                    {
                        pnElement3.Left += WizardSpeed;

                        pnElement4.Left += WizardSpeed;
                    }

                    else if (Page == 3)
                    {
                        pnElement4.Left += WizardSpeed;

                        pnElement5.Left += WizardSpeed;
                    }

                    else if (Page == 4)
                    {
                        pnElement5.Left += WizardSpeed;
                    }
                }

                // The step grows after every move, so the slide speeds up the longer it runs.
                WizardSpeed += 5;

                // The growing step overshoots the limit, so the finish checks test for crossing
                // -550 or 0 and then set the exact positions, which leaves no gap between panels.
                if (SlidePanelNext)
                {
                        if (Page == 1)
                        {
                            if (pnElement1.Left < -550)
                        {
                            ScrollPanelTimer.Enabled = false;

                            WizardSpeed = 1;

                            pnElement1.Left = -550;

                            pnElement2.Left = 0;

                            // Forward Page 1 and backward Page 1 both end with pnElement2 at 0,
                            // and both cases focus txtSignerName.
                            txtSignerName.Focus();
                        }
                    }

                    else if (Page == 2)
                    {
                        if (pnElement2.Left < -550)
                        {
                            ScrollPanelTimer.Enabled = false;

                            WizardSpeed = 1;

                            pnElement2.Left = -550;

                            pnElement3.Left = 0;
                        }
                    }

                    else if (Page == 3)
                    {
                        if (pnElement3.Left < -550)
                        {
                            ScrollPanelTimer.Enabled = false;

                            WizardSpeed = 1;

                            pnElement3.Left = -550;

                            pnElement4.Left = 0;
                        }
                    }

                    else if (Page == 4)
                    {
                        if (pnElement4.Left < -550)
                        {
                            ScrollPanelTimer.Enabled = false;

                            WizardSpeed = 1;

                            pnElement4.Left = -550;

                            pnElement5.Left = 0;
                        }
                    }

                    else if (Page == 5)
                    {
                        if (pnElement5.Left < -550)
                        {
                            ScrollPanelTimer.Enabled = false;

                            WizardSpeed = 1;

                            pnElement5.Left = -550;
                        }
                    }
                }
                else
                {
                        // Going back, the slide ends when the returning panel passes 0; it is set
                        // to 0 and the panel after it is put back at 550.
                        if (Page == 0)
                        {
                            if (pnElement1.Left > 0)
                        {
                            ScrollPanelTimer.Enabled = false;

                            WizardSpeed = 1;

                            pnElement1.Left = 0;

                            pnElement2.Left = 550;
                        }
                    }

                    else if (Page == 1)
                    {
                        if (pnElement2.Left > 0)
                        {
                            ScrollPanelTimer.Enabled = false;

                            WizardSpeed = 1;

                            pnElement2.Left = 0;

                            pnElement3.Left = 550;

                            txtSignerName.Focus();
                        }
                    }

                    else if (Page == 2)
                    {
                        if (pnElement3.Left > 0)
                        {
                            ScrollPanelTimer.Enabled = false;

                            WizardSpeed = 1;

                            pnElement3.Left = 0;

                            pnElement4.Left = 550;
                        }
                    }

                    else if (Page == 3)
                    {
                        if (pnElement4.Left > 0)
                        {
                            ScrollPanelTimer.Enabled = false;

                            WizardSpeed = 1;

                            pnElement4.Left = 0;

                            pnElement5.Left = 550;
                        }
                    }

                    else if (Page == 4)
                    {
                        if (pnElement5.Left > 0)
                        {
                            ScrollPanelTimer.Enabled = false;

                            WizardSpeed = 1;

                            pnElement5.Left = 0;
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // An exception is only logged, and the timer keeps whatever Enabled state it had,
                // so a later tick can finish the slide.
                DeveloperLog.LogError("ScrollPanelTimer_Tick:" + error.Message + "\r\n" + error.StackTrace);
            }
        }
        #endregion

        #region MoveForm
        /// <summary>
        /// Stores the cursor position relative to the window's top-left corner in screen
        /// coordinates. For example, with Left at 100 and the cursor at X 130, the stored offset is
        /// 30.
        /// </summary>
        private void MoveForm_MouseDown(object sender, MouseEventArgs e)
        {
            MouseIsDown = true;

            MoveFormLastX = Cursor.Position.X - this.Left;

            MoveFormLastY = Cursor.Position.Y - this.Top;
        }

        /// <summary>
        /// While the button is held, the window is moved so the stored offset stays the same.
        /// Continuing the example, a cursor at X 200 gives Left 170.
        /// </summary>
        private void MoveForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (MouseIsDown)
            {
                this.Top = Cursor.Position.Y - MoveFormLastY;

                this.Left = Cursor.Position.X - MoveFormLastX;
            }
        }

        /// <summary>
        /// Clearing the flag ends the drag, so later mouse moves no longer move the window.
        /// </summary>
        private void MoveForm_MouseUp(object sender, MouseEventArgs e)
        {
            MouseIsDown = false;
        }
        #endregion

        #region bbSubmit_Click
        /// <summary>
        /// Checks the controls, then either updates the rule being edited or adds a new rule built
        /// from DetectedProcess, and closes the window on success. Any failure is logged and shown
        /// as a generic error, and the window stays open.
        /// </summary>
        private void bbSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // Check_Controls has already shown its own warning when it fails, so this only
                // returns and the window stays open for correction.
                if (Check_Controls() == false)
                {
                    return;
                }

                // Ref_SimpleDigitalSignature becomes 1 only when Ref_RuleType exactly equals this
                // string, and the same value is passed to the RulesItem below.
                if (Ref_RuleType == "Cbb_ActionValue1")
                {
                    Ref_SimpleDigitalSignature = 1;
                }

                else
                {
                    Ref_SimpleDigitalSignature = 0;
                }

                // The GUI controls are disabled for 0 and enabled for 1, and this happens before
                // the rule is saved.
                if (Ref_SimpleDigitalSignature == 0)
                {
                    Disable_GUI_Controls();
                }

                else
                {
                    Enable_GUI_Controls();
                }

                // In edit mode the existing EditableRule.ID is kept and every process argument is
                // passed as 0 or null, so EditableRule must be set whenever RuleId is true.
                if (RuleId)
                {
                    NewRule = new RulesItem(
                        EditableRule.ID,
                        DateTime.Now,
                        CurrentData._CurrentUser,
                        RuleAction,
                        0,
                        null,
                        null,
                        null,
                        null,
                        null,
                        0,
                        0,
                        null,
                        null,
                        0,
                        0,
                        0,
                        0,
                        Ref_Ruleset,
                        Ref_RulesetDisplayName,
                        Ref_RuleTypeDisplayName,
                        Ref_RuleType,
                        Ref_RulePath,
                        Ref_CyberLockMode,
                        Ref_DigitalSignatureValid,
                        Ref_DigitalSignatureVerified,
                        Ref_AllDigitalSignatures,
                        Ref_SignerName,
                        Ref_SignerThumbprint,
                        Ref_IncludeDigitalSignature,
                        Ref_ElneNorValue,
                        Ref_OverrideElneNor,
                        Ref_ElneNorLessMoreThan,
                        Ref_IncludeElneNor,
                        Ref_WhitelistCloudResult,
                        Ref_IncludeWhitelistCloudScan,
                        Ref_OverrideCustomFolders,
                        Ref_SimpleDigitalSignature
                        );

                    // The window closes right after the update; in edit mode there is no duplicate
                    // check, no reload and no success notice.
                    CurrentData.UpdateCurrentRule(NewRule);

                    this.Close();

                    return;
                }

                // NEW RULE\\
                if (DetectedProcess == null)
                {
                    // Throwing here sends control to the catch below, which logs the error and
                    // shows the generic submit error.
                    throw new InvalidOperationException("DetectedProcess is null in New rule mode.");
                }
                // New rules pass 0 as the ID and take every process field from DetectedProcess;
                // the rule settings come from the same Ref_ fields as in edit mode.
                NewRule = new RulesItem(
                    0,
                    DateTime.Now,
                    CurrentData._CurrentUser,
                    RuleAction,
                    DetectedProcess.ProcessID,
                    DetectedProcess.ProcessName,
                    DetectedProcess.ProcessPath,
                    DetectedProcess.ProcessHash,
                    DetectedProcess.ProcessPublisher,
                    DetectedProcess.CommandLine,
                    DetectedProcess.FileSize,
                    DetectedProcess.ParentProcessID,
                    DetectedProcess.ParentProcessName,
                    DetectedProcess.ParentProcessPath,
                    DetectedProcess.UserManuallyAllowed,
                    DetectedProcess.UserFalsePositive,
                    DetectedProcess.ScanResult,
                    DetectedProcess.ElneNorComposite,
                    Ref_Ruleset,
                    Ref_RulesetDisplayName,
                    Ref_RuleTypeDisplayName,
                    Ref_RuleType,
                    Ref_RulePath,
                    Ref_CyberLockMode,
                    Ref_DigitalSignatureValid,
                    Ref_DigitalSignatureVerified,
                    Ref_AllDigitalSignatures,
                    Ref_SignerName,
                    Ref_SignerThumbprint,
                    Ref_IncludeDigitalSignature,
                    Ref_ElneNorValue,
                    Ref_OverrideElneNor,
                    Ref_ElneNorLessMoreThan,
                    Ref_IncludeElneNor,
                    Ref_WhitelistCloudResult,
                    Ref_IncludeWhitelistCloudScan,
                    Ref_OverrideCustomFolders,
                    Ref_SimpleDigitalSignature
                    );

                // When a matching rule already exists, an information message is shown and the
                // method returns before anything is stored, so the window stays open.
                if (CurrentData._rulesStorage.DoesRuleExists(NewRule))
                {
                    MessageBox.Show(CurrentData.RM.GetString("Cyberlock_SimiliarRuleExists"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                CurrentData.AddCurrentRule(NewRule);

                // The rule list is reloaded after the add, before the notice is shown and the
                // window closes.
                CurrentData.LoadRulesItems();

                // lbRule.Text is used as the summary; if it is blank, RuleSucessfullyAdded shows
                // nothing.
                RuleSucessfullyAdded(lbRule.Text);


                this.Close();
            }
            catch (Exception error)
            {
                DeveloperLog.LogError("bbSubmit_Click:" + error.Message + "\r\n" + error.StackTrace);

                // This fixed message is shown for every exception in the handler, including the
                // DetectedProcess check.
                MessageBox.Show("Unable to submit the rule", "Error Submitting", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }
        }
        #endregion
        #region Check_Controls
        /// <summary>
        /// Runs the checks in order and stops at the first failure, showing a warning and returning
        /// false. For RuleType4 it also rewrites txtRulePath.Text into a normalized extension when
        /// the check passes.
        /// </summary>
        private bool Check_Controls()
        {
            // Fails when no rule type is stored or when the combo box still shows the text of
            // resource Cbb_RuleTypeValue1.
            if (string.IsNullOrWhiteSpace(Ref_RuleType) || cbbRuleType.Text == CurrentData.RM.GetString("Cbb_RuleTypeValue1"))
            {
                MessageBox.Show(CurrentData.RM.GetString("Cbb_RuleTypeValue1_MessageBox_selectRuleType"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The mode fails if it shows the Cbb_CyberLockModeValue1 text, or if nothing is
            // selected and the typed text matches no item in the list.
            if (cbbCyberLockMode.Text == CurrentData.RM.GetString("Cbb_CyberLockModeValue1") || (cbbCyberLockMode.SelectedIndex < 0 && cbbCyberLockMode.Items.IndexOf(cbbCyberLockMode.Text) < 0))
            {
                MessageBox.Show(CurrentData.RM.GetString("CbbCyberLockModeValue1_MessageBox_selectCyberLockMode"), "Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // For RuleType2 the path must be a directory that exists now; a file path or a missing
            // folder fails.
            if (Ref_RuleType == "RuleType2" && !System.IO.Directory.Exists(txtRulePath.Text))
            {
                MessageBox.Show(CurrentData.RM.GetString("RulePath2_MessageBox_1"), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // The RuleType4 input can be a bare extension or the path of an existing file.
            // Examples: " PDF " becomes ".PDF" and then ".pdf"; an existing "C:\a\b.TXT" gives
            // ".TXT" and then ".txt".
            if (Ref_RuleType == "RuleType4")
            {
                string ext = txtRulePath.Text ?? string.Empty;

                ext = ext.Trim();

                if (System.IO.File.Exists(ext))
                {
                    // A file with no extension gives an empty string here, which becomes "." and
                    // then fails the length check.
                    ext = System.IO.Path.GetExtension(ext);
                }

                if (!ext.StartsWith(".", StringComparison.Ordinal))
                {
                    ext = "." + ext;
                }

                // The result must be 2 to 32 characters long, with no invalid file-name
                // characters, slashes, spaces or tabs, and with no second dot. So "tar.gz" becomes
                // ".tar.gz" and is rejected, and empty input becomes "." and is rejected.
                if (ext.Length >= 2 && ext.Length <= 32 &&
                    ext.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0 &&
                    ext.IndexOfAny(new[] { '/', '\\', ' ', '\t' }) < 0 &&
                    ext.IndexOf('.', 1) < 0)
                {
                    // On success the lower-case extension is written back into the text box.
                    txtRulePath.Text = ext.ToLowerInvariant();
                }
                else
                {
                    MessageBox.Show(CurrentData.RM.GetString("RulePath_MessageBox_4"), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            // A thumbprint is required only when the signature checkbox is ticked and the
            // all-signatures checkbox is not.
            if (cbDigitalSignature.Checked && !cbAllDigitalSignatures.Checked && string.IsNullOrWhiteSpace(txtSignerThumbprint.Text))
            {
                MessageBox.Show(CurrentData.RM.GetString("Thumbprint_MessageBox"), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Shows the success notice for the given summary and returns at once when the summary is
        /// null or whitespace. Any error is only logged and never reaches the caller.
        /// </summary>
        private static void RuleSucessfullyAdded(string summary)
        {
            var localSummary = summary;
            if (string.IsNullOrWhiteSpace(localSummary))
            {
                return;
            }

            try
            {
                // On an STA thread, such as the usual WinForms UI thread, the notice is shown
                // directly.
                if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                {
                    ShowRuleSucessfullyAdded(localSummary);
                    return;
                }

                // From any other thread, the notice runs on a new background STA thread, because
                // WinForms UI code needs a single-threaded apartment.
                var uiThread = new Thread(() => ShowRuleSucessfullyAdded(localSummary)) { IsBackground = true, Name = "Cyberlock_RuleEditWindow" };
                uiThread.SetApartmentState(ApartmentState.STA);
                uiThread.Start();
                // The wait is capped at 1500 ms. After that the caller goes on while the notice
                // thread keeps running, and because that thread is a background thread it does not
                // keep the process alive.
                uiThread.Join(1500);
            }
            catch (Exception error)
            {
                DeveloperLog.LogError("RuleSucessfullyAdded:" + error.Message + "\r\n" + error.StackTrace);
            }
        }


        #region PopulateValues
        /// <summary>
        /// Copies EditableRule into the controls and into the Ref_ fields that bbSubmit_Click
        /// reads, so submitting without changes keeps the stored ruleset, signer values,
        /// ElneNorLessMoreThan and simple-signature flag. If any step throws, it is logged and the
        /// controls set after that step keep their previous values.
        /// </summary>
        private void PopulateValues()
        {
            try
            {
                // The action text is looked up by building the resource key from the stored action
                // plus "_Value".
                cbbAction.Text = CurrentData.RM.GetString(EditableRule.Action + "_Value");

                // For a type such as "RuleType4", the text of resource RuleType2 is followed by
                // "4". Other types are looked up directly, and a null RuleType throws here and
                // ends the method through the catch.
                if (EditableRule.RuleType.StartsWith("RuleType"))
                {
                    cbbRuleType.Text = CurrentData.RM.GetString("RuleType2") + EditableRule.RuleType.Replace("RuleType", "");
                }
                else
                {
                    cbbRuleType.Text = CurrentData.RM.GetString(EditableRule.RuleType);
                }

                Ref_Ruleset = EditableRule.Ruleset;

                Ref_SimpleDigitalSignature = EditableRule.SimpleDigitalSignature;

                Ref_ElneNorLessMoreThan = EditableRule.ElneNorLessMoreThan;

                txtRulePath.Text = EditableRule.RulePath;

                // CyberLockMode values other than 1 to 5 leave the mode combo box as it was.
                if (EditableRule.CyberLockMode == 1)
                {
                    cbbCyberLockMode.Text = CurrentData.RM.GetString("CbbCyberLockModeValue2");
                }

                else if (EditableRule.CyberLockMode == 2)
                {
                    cbbCyberLockMode.Text = CurrentData.RM.GetString("CbbCyberLockModeValue3");
                }

                else if (EditableRule.CyberLockMode == 3)

                {
                    cbbCyberLockMode.Text = CurrentData.RM.GetString("CbbCyberLockModeValue1");
                }

                else if (EditableRule.CyberLockMode == 4)

                {
                    cbbCyberLockMode.Text = CurrentData.RM.GetString("CbbCyberLockModeValue5");
                }

                else if (EditableRule.CyberLockMode == 5)
                {
                    cbbCyberLockMode.Text = CurrentData.RM.GetString("CbbCyberLockModeValue1");
                }

                Ref_SignerName = EditableRule.SignerName;

                Ref_SignerThumbprint = EditableRule.SignerThumbprint;

                txtSignerName.Text = EditableRule.SignerName;

                txtSignerThumbprint.Text = EditableRule.SignerThumbprint;

                // Each stored flag counts as checked only when it equals 1; any other value
                // unchecks the box.
                if (EditableRule.DigitalSignatureValid == 1)
                {
                    cbDigitalSignatureValid.Checked = true;
                }

                else
                {
                    cbDigitalSignatureValid.Checked = false;
                }

                if (EditableRule.DigitalSignatureVerified == 1)
                {
                    cbDigitalSignatureVerified.Checked = true;
                }

                else
                {
                    cbDigitalSignatureVerified.Checked = false;
                }

                if (EditableRule.AllDigitalSignatures == 1)
                {
                    cbAllDigitalSignatures.Checked = true;
                }

                else
                {
                    cbAllDigitalSignatures.Checked = false;
                }

                // A simple-signature rule forces the signature box on and locks it, and turns off
                // and disables ElneNor and the cloud scan. None of the other settings in the else
                // branch are restored in this case.
                if (EditableRule.SimpleDigitalSignature == 1)
                {
                    cbDigitalSignature.Checked = true;

                    cbDigitalSignature.Enabled = false;

                    cbElneNor.Checked = false;

                    cbElneNor.Enabled = false;

                    cbWhitelistCloudScan.Checked = false;

                    cbWhitelistCloudScan.Enabled = false;
                }

                else
                {
                    if (cbbAction.Text.Equals(CurrentData.RM.GetString("Cbb_ActionValue2")))
                    {
                        lbElneNorLessMoreThan.Text = CurrentData.RM.GetString("CbbCyberLockModeValue2");
                    }

                    else if (cbbAction.Text.Equals(CurrentData.RM.GetString("Cbb_ActionValue4")))
                    {
                        lbElneNorLessMoreThan.Text = CurrentData.RM.GetString("Cbb_ActionValue4");
                    }

                    // A negative ElneNorValue leaves the track bar and its label unchanged. A
                    // value outside the track bar's Minimum to Maximum range makes the Value
                    // setter throw, which skips the rest of the method.
                    if (EditableRule.ElneNorValue >= 0)
                    {
                        tbElneNor.Value = Convert.ToInt32(EditableRule.ElneNorValue);

                        lbElneNorValue.Text = Convert.ToString(EditableRule.ElneNorValue);
                    }

                    if (EditableRule.OverrideElneNor == 1)
                    {
                        cbOverrideElneNor.Checked = true;
                    }

                    else
                    {
                        cbOverrideElneNor.Checked = false;
                    }

                    // WhitelistCloudResult values other than 1 to 4 leave the combo box text
                    // unchanged.
                    if (EditableRule.WhitelistCloudResult == 1)
                    {
                        cbbWhitelistCloudResult.Text = CurrentData.RM.GetString("Cbb_WhitelistCloudResultKnown");
                    }

                    else if (EditableRule.WhitelistCloudResult == 2)
                    {
                        cbbWhitelistCloudResult.Text = CurrentData.RM.GetString("CbbCyberLockModeValue2");
                    }

                    else if (EditableRule.WhitelistCloudResult == 3)
                    {
                        cbbWhitelistCloudResult.Text = CurrentData.RM.GetString("Cbb_ActionValue2");
                    }

                    else if (EditableRule.WhitelistCloudResult == 4)
                    {
                        cbbWhitelistCloudResult.Text = CurrentData.RM.GetString("Cbb_ActionValue2");
                    }

                    if (EditableRule.IncludeDigitalSignature == 1)
                    {
                        cbDigitalSignature.Checked = true;
                    }

                    else
                    {
                        cbDigitalSignature.Checked = false;
                    }

                    if (EditableRule.IncludeElneNor == 1)
                    {
                        cbElneNor.Checked = true;
                    }

                    else
                    {
                        cbElneNor.Checked = false;
                    }

                    if (EditableRule.IncludeWhitelistCloudScan == 1)
                    {
                        cbWhitelistCloudScan.Checked = true;
                    }

                    else
                    {
                        cbWhitelistCloudScan.Checked = false;
                    }

                    if (EditableRule.OverrideCustomFolders == 1)
                    {
                        cbOverrideCustomFolders.Checked = true;
                    }

                    else
                    {
                        cbOverrideCustomFolders.Checked = false;
                    }
                }

                // This runs on both branches, but it is skipped if an earlier step throws.
                cbEnableRule.Checked = EditableRule.EnableRule == 1;
            }
            catch (Exception error)
            {
                DeveloperLog.LogError("PopulateValues:" + error.Message + "\r\n" + error.StackTrace);
            }
        }
        #endregion
    }
}
