// Members of RulesWizard that its files call (or its designer wires) but no built file defines,
// written from their callers. The panel scroll and the form drag follow the same handlers of the
// other version of the class (LeftOut/LandeRen/CyberLock/RulesWizard.Actions.cs, left out of the build), on this copy's fields:
// the step is ruleId, the direction ruleEnabled (true: forward), the speed scrollStep.
using System;
using System.Drawing;
using System.Windows.Forms;
using CyberLock.Properties;

namespace CyberLock
{
    internal partial class RulesWizard
    {
        private bool moveFormMouseDown;
        private int moveFormLastX, moveFormLastY;

        private void SetBackground()
        {
            pnRulesWizard.BackgroundImage = Resources.bluerules;
        }

        // Edit mode: the rule's path, toggles and mode into the controls (RulesItem fields in the order SetRuleValues writes them).
        private void RefreshRuleType()
        {
            txtRulePath.Text = editRuleItem.RulePath;
        }

        private void RefreshToggleSettings()
        {
            cbEnableRule.Checked = editRuleItem.EnableRule == 1;
            cbDigitalSignature.Checked = editRuleItem.IncludeDigitalSignature == 1;
            cbElneNor.Checked = editRuleItem.IncludeElneNor == 1;
            cbWhitelistCloudScan.Checked = editRuleItem.IncludeWhitelistCloudScan == 1;
            cbDigitalSignatureValid.Checked = editRuleItem.DigitalSignatureValid == 1;
            cbDigitalSignatureVerified.Checked = editRuleItem.DigitalSignatureVerified == 1;
            cbAllDigitalSignatures.Checked = editRuleItem.AllDigitalSignatures == 1;
            cbOverrideElneNor.Checked = editRuleItem.OverrideElneNor == 1;
            cbOverrideCustomFolders.Checked = editRuleItem.OverrideCustomFolders == 1;
            cbbCyberLockMode.Text = CurrentData.RM.GetString("CbbCyberLockModeValue" + (editRuleItem.LandeRenMode + 1));
            if (editRuleItem.ElneNorValue >= tbElneNor.Minimum && editRuleItem.ElneNorValue <= tbElneNor.Maximum)
            {
                tbElneNor.Value = Convert.ToInt32(editRuleItem.ElneNorValue);
            }
        }

        // The track bar beside its label, as cbbAction_SelectedIndexChanged places it.
        private void Position_tbElneNor()
        {
            tbElneNor.Location = new Point(lbElneNorLessMoreThan.Left + lbElneNorLessMoreThan.Width + 5, tbElneNor.Top);
            lbElneNorValue.Location = new Point((int)(lbElneNorLessMoreThan.Left + lbElneNorLessMoreThan.Width + 5 + (tbElneNor.Width / 2d - lbElneNorValue.Width / 2d)), lbElneNorValue.Top);
            lbSafeElneNor.Location = new Point(tbElneNor.Left + 5, lbSafeElneNor.Top);
            lbUnSafeElneNor.Location = new Point(tbElneNor.Left + tbElneNor.Width - lbUnSafeElneNor.Width - 5, lbUnSafeElneNor.Top);
        }

        private void Prevent_Flicker()
        {
            Refresh();
        }

        private void ScrollPanelTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Panel[] panels = { pnElement1, pnElement2, pnElement3, pnElement4, pnElement5 };
                int page = ruleId;
                if (ruleEnabled)
                {
                    panels[page - 1].Left -= scrollStep;
                    if (page < panels.Length) panels[page].Left -= scrollStep;
                    scrollStep += 5;
                    if (panels[page - 1].Left < -550)
                    {
                        ScrollPanelTimer.Enabled = false;
                        scrollStep = 1;
                        panels[page - 1].Left = -550;
                        if (page < panels.Length) panels[page].Left = 0;
                    }
                }
                else
                {
                    panels[page].Left += scrollStep;
                    if (page + 1 < panels.Length) panels[page + 1].Left += scrollStep;
                    scrollStep += 5;
                    if (panels[page].Left > 0)
                    {
                        ScrollPanelTimer.Enabled = false;
                        scrollStep = 1;
                        panels[page].Left = 0;
                        if (page + 1 < panels.Length) panels[page + 1].Left = 550;
                    }
                }
            }
            catch (Exception ex)
            {
                ScrollPanelTimer.Enabled = false;
                DeveloperLog.LogError("ScrollPanelTimer_Tick:" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        private void pnRulesWizard_MouseDown(object sender, MouseEventArgs e)
        {
            moveFormMouseDown = true;
            moveFormLastX = Cursor.Position.X - Left;
            moveFormLastY = Cursor.Position.Y - Top;
        }

        private void pnRulesWizard_MouseMove(object sender, MouseEventArgs e)
        {
            if (moveFormMouseDown)
            {
                Top = Cursor.Position.Y - moveFormLastY;
                Left = Cursor.Position.X - moveFormLastX;
            }
        }

        private void pnRulesWizard_MouseUp(object sender, MouseEventArgs e)
        {
            moveFormMouseDown = false;
        }

        // "Done": the values SetRuleValues / SetDigitalSignatureRuleValues collect, stored as a rule through RulesStorage
        // (CurrentData.AddCurrentRule / UpdateCurrentRule); the RulesItem arguments follow that order.
        private void pnDone_Click(object sender, EventArgs e)
        {
            try
            {
                if (ScrollPanelTimer.Enabled)
                {
                    return;
                }
                if (ruleMode == 1)
                {
                    SetDigitalSignatureRuleValues();
                }
                else
                {
                    SetRuleValues();
                }
                ProcessItem p = newProcess;
                RulesItem item = new RulesItem(isEditMode ? editRuleItem.ID : 0, DateTime.Now, CurrentData._CurrentUser, ruleAction,
                    p == null ? 0 : p.ProcessID, p?.ProcessName, p?.ProcessPath, p?.ProcessHash, p?.ProcessPublisher, p == null ? null : p.CommandLine.ToString(),
                    p == null ? 0 : p.FileSize, p == null ? 0 : p.ParentProcessID, p?.ParentProcessName, p?.ParentProcessPath,
                    p == null ? 0 : p.UserManuallyAllowed, p == null ? 0 : p.UserFalsePositive, p == null ? 0 : p.ScanResult, p == null ? 0 : p.ElneNorComposite,
                    currentRuleset, currentRuleIndex, selectedRuleIndex, ruleType, rulePath, elementHeight, elementTop, panelTop, panelHeight,
                    signerName, signerThumbprint, elneNorMin, elneNorMax, elneNorThreshold, whitelistCloudResult, elneNorScore,
                    scrollStart, scrollEnd, scrollPosition, ruleMode);
                if (isEditMode)
                {
                    CurrentData.UpdateCurrentRule(item);
                }
                else
                {
                    CurrentData.AddCurrentRule(item);
                }
                CurrentData.LoadRulesItems();
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("pnDone_Click:" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }
    }
}
