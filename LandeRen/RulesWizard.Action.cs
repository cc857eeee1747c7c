/*
 * Builds the preview text of a rule in lbRule from the wizard's controls and reacts to changes of
 * the chosen action. UpdateRule works in stages chosen by ruleId: stage 0 fills processName, stage
 * 1 extends it into processPath, stage 2 extends that into parentProcessPath, and stage 3 extends
 * that into processHash. Each later stage starts from the field the earlier stage left behind, so
 * those fields must already hold the current text. The action handler sets ruleAction, the
 * background and the Elne layout first, then calls UpdateRule, because stage 2 reads ruleAction.
 */
using System;
using System.Windows.Forms;
using CyberLock.Properties;


namespace CyberLock
{
    internal partial class RulesWizard : Form
    {
        /// <summary>
        /// Copies of the Protection constants. Each one is used both as a literal piece of the rule
        /// text and as a key for CurrentData.RM.GetString, so changing a Protection value changes
        /// both uses.
        /// </summary>
        private const string _sym = Protection.sym;
        private const string _buank = Protection.buank;
        private const string _map = Protection.map;
        private const string _skim = Protection.skim;
        private const string _board = Protection.board;
        private const string _str = Protection.str;
        private const string _pre = Protection.pre;
        private const string _book = Protection.book;
        private const string _bac = Protection.bac;

        void UpdateRule()
        {
            // These start as null; a null strSigner1 at the signature step means no extra
            // signature line is appended.
            string strSigner1 = null;
            string rdcb = null, condLBRule2 = null, mw = null, mwe = null, ElneNor = null;

            try
            {
                // This is the default signature prefix. Stage 1 replaces it when only a thumbprint
                // is given.
                string DigiCertComb = (CurrentData.RM.GetString(_sym) + _buank);
                rdcb = _pre;

                // Stage 0 only sets processName on the branches that reach lbRule through it. The
                // early returns at the _bac and _map checks leave processName unchanged.
                if (ruleId == 0)
                {
                    lbRule.Text = cbbAction.Text;
                    if (cbbRuleType.Text.Equals(CurrentData.RM.GetString(_bac)))
                    {
                        condLBRule2 = null;
                        return;
                    }

                    condLBRule2 = cbbRuleType.Text;

                    if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString(_map)))
                    {
                        if (!cbbRuleType.Text.Equals(CurrentData.RM.GetString(_skim)) && cbbRuleType.Text.Equals(CurrentData.RM.GetString(_book)))
                        {
                            // If _board is not in the path, LastIndexOf returns -1 and the +1
                            // makes Substring start at 0, so the whole path is upper-cased.
                            condLBRule2 = CurrentData.RM.GetString(_board) + _sym + txtRulePath.Text.Substring(txtRulePath.Text.LastIndexOf(_board) + 1).ToUpper();
                        }

                        lbRule.Text = cbbAction.Text + _map + condLBRule2;
                        return;
                    }

                    if (cbbRuleType.Text.Equals(CurrentData.RM.GetString(_sym)))
                    {
                        // When the text names an existing file, only its extension is kept. For
                        // example, a path ending in app.exe becomes .exe before the prefix and
                        // lower-casing below.
                        if (System.IO.File.Exists(txtRulePath.Text))
                        {
                            txtRulePath.Text = System.IO.Path.GetExtension(txtRulePath.Text);
                        }

                        if (!txtRulePath.Text.StartsWith(_map))
                        {
                            txtRulePath.Text = _board + txtRulePath.Text;
                        }

                        txtRulePath.Text = txtRulePath.Text.ToLower();
                        processName = cbbAction.Text + _map + txtRulePath.Text + _sym + cbbRuleType.Text + _pre + cbbCyberLockMode.Text + System.Environment.NewLine;
                    }

                    else
                    {
                        if (cbbRuleType.Text.Equals(CurrentData.RM.GetString(_skim)))
                        {
                            // Texts of three characters or fewer are used whole behind the _bac
                            // prefix. Longer ones keep only the part after the last _book,
                            // upper-cased.
                            if (txtRulePath.Text.Length > 3)
                            {
                                condLBRule2 = CurrentData.RM.GetString(_map) + _book + txtRulePath.Text.Substring(txtRulePath.Text.LastIndexOf(_book) + 1).ToUpper();
                            }
                            else
                            {
                                condLBRule2 = CurrentData.RM.GetString(_bac) + _sym + txtRulePath.Text;
                            }

                            processName = cbbAction.Text + _map + condLBRule2 + _board + cbbCyberLockMode.Text + System.Environment.NewLine;
                        }

                        else
                        {
                            processName = cbbAction.Text + _map + cbbRuleType.Text + _str + cbbCyberLockMode.Text + System.Environment.NewLine;
                        }
                    }

                    lbRule.Text = processName;
                    return;
                }

                if (ruleId == 1)
                {
                    // The all-signatures option is disabled only when the action text matches the
                    // _pre resource. Any other action enables it again.
                    if (cbbAction.Text.Equals(CurrentData.RM.GetString(_pre)))
                    {
                        cbAllDigitalSignatures.Enabled = false;
                    }
                    else
                    {
                        cbAllDigitalSignatures.Enabled = true;
                    }

                    if (cbDigitalSignature.Checked)
                    {
                        // Only a thumbprint and no signer name switches the prefix to the _skim
                        // resource plus _sym.
                        if (txtSignerName.TextLength == 0 && txtSignerThumbprint.TextLength > 0)
                        {
                            DigiCertComb = (CurrentData.RM.GetString(_skim) + _sym);
                            rdcb = _pre;
                        }
                        else
                        {
                            if (txtSignerName.TextLength > 0 && txtSignerThumbprint.TextLength == 0)
                            {
                                rdcb = _pre;
                            }
                        }

                        // Both boxes checked keeps this default. Valid alone or verified alone
                        // picks one of the _book variants, and neither checked sets null, so no
                        // second line is written.
                        strSigner1 = _sym + CurrentData.RM.GetString(_skim);
                        if (cbDigitalSignatureValid.Checked && !cbDigitalSignatureVerified.Checked)
                        {
                            strSigner1 = _book + CurrentData.RM.GetString(_map);
                        }
                        else
                        {
                            if (!cbDigitalSignatureValid.Checked && cbDigitalSignatureVerified.Checked)
                            {
                                strSigner1 = _book + CurrentData.RM.GetString(_bac);
                            }
                            else
                            {
                                if (!cbDigitalSignatureValid.Checked && !cbDigitalSignatureVerified.Checked)
                                {
                                    strSigner1 = null;
                                }
                            }
                        }


                        if (txtSignerName.TextLength > 0 || txtSignerThumbprint.TextLength > 0)
                        {
                            // Signer names are cut to 25 characters for the preview. A
                            // 30-character name shows only its first 25.
                            string t3 = (txtSignerName.Text.Length <= 25) ? txtSignerName.Text : txtSignerName.Text.Substring(0, 25);
                            mw = t3 + rdcb + txtSignerThumbprint.Text;

                            // With all signatures checked, the name and thumbprint text is
                            // replaced by the _sym resource even though one of them was typed.
                            if (cbAllDigitalSignatures.Checked)
                            {
                                mw = CurrentData.RM.GetString(_sym);
                            }

                            if (strSigner1 != null)
                            {
                                processPath = processName + DigiCertComb + mw + System.Environment.NewLine + strSigner1 + System.Environment.NewLine;
                            }
                            else
                            {
                                processPath = processName + DigiCertComb + mw + System.Environment.NewLine;
                            }

                            lbRule.Text = processPath;
                            return;
                        }

                        // This case covers no name and no thumbprint. A signature part is added
                        // only when all signatures is checked; otherwise processPath equals
                        // processName.
                        if (txtSignerName.TextLength == 0 && txtSignerThumbprint.TextLength == 0)
                        {
                            if (cbAllDigitalSignatures.Checked)
                            {
                                if (strSigner1 == null)
                                {
                                    processPath = processName + DigiCertComb + CurrentData.RM.GetString(_pre) + System.Environment.NewLine;
                                }
                                else
                                {
                                    processPath = processName + DigiCertComb + CurrentData.RM.GetString(_skim) + System.Environment.NewLine + strSigner1 + System.Environment.NewLine;
                                }
                            }
                            else
                            {
                                processPath = processName;
                            }
                            lbRule.Text = processPath;
                            return;
                        }

                        lbRule.Text = processName;
                        return;
                    }

                    processPath = processName;
                    lbRule.Text = processPath;
                    return;
                }

                if (ruleId == 2)
                {
                    // Stage 2 appends the Elne line to processPath. Its prefix depends on
                    // ruleAction, which cbbAction_SelectedIndexChanged sets before calling
                    // UpdateRule.
                    if (cbElneNor.Checked)
                    {
                        ElneNor = CurrentData.RM.GetString(_str) + _pre;
                        if (ruleAction == NewProcessHandler.CyberLockRuleAction.Block_Silently)
                        {
                            ElneNor = CurrentData.RM.GetString(_skim) + _pre;
                        }

                        // The override choice adds a trailing _pre plus the _str resource to the
                        // same line.
                        if (cbOverrideElneNor.Checked)
                        {
                            parentProcessPath = processPath + ElneNor + lbElneNorValue.Text + _pre + CurrentData.RM.GetString(_str) + System.Environment.NewLine;
                        }
                        else
                        {
                            parentProcessPath = processPath + ElneNor + lbElneNorValue.Text + System.Environment.NewLine;
                        }
                        lbRule.Text = parentProcessPath;
                    }

                    else
                    {
                        parentProcessPath = processPath;
                        lbRule.Text = parentProcessPath;
                    }

                    return;
                }

                if (ruleId == 3)
                {
                    // Stage 3 appends the cloud-scan line with the selected result. Without it,
                    // processHash is simply the stage 2 text.
                    if (cbWhitelistCloudScan.Checked)
                    {
                        mwe = CurrentData.RM.GetString(_str) + _buank;
                        processHash = parentProcessPath + mwe + cbbWhitelistCloudResult.Text + _sym + System.Environment.NewLine;
                        lbRule.Text = processHash;
                    }
                    else
                    {
                        processHash = parentProcessPath;

                        lbRule.Text = parentProcessPath;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with message and stack trace and not rethrown, so the
                // event handler that called UpdateRule finishes normally.
                DeveloperLog.LogError(_map + ex.Message + _str + ex.StackTrace);
            }
        }

        private void cbbAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // An index of -1 means the combo has no selected item, and nothing is changed.
                if (cbbAction.SelectedIndex == -1)
                {
                    return;
                }

                // Index 0 is handled as the allow case, with the blue background and the override
                // box shown. Higher indexes use the red background, hide the override box and set
                // Block_Silently.
                if (cbbAction.SelectedIndex > 0)
                {
                    pnRulesWizard.BackgroundImage = Resources.redrules;
                    lbElneNorLessMoreThan.Text = CurrentData.RM.GetString(_sym) + _skim;
                    cbOverrideElneNor.Visible = false;

                    if (cbbAction.SelectedIndex == 1)
                    {
                        cbbAction.Text = CurrentData.RM.GetString(NewProcessHandler.CyberLockRuleAction.Block_Silently);
                        ruleAction = NewProcessHandler.CyberLockRuleAction.Block_Silently;
                    }
                    else
                    {
                        if (cbbAction.SelectedIndex == 2)
                        {
                            cbbAction.Text = CurrentData.RM.GetString(NewProcessHandler.CyberLockRuleAction.Block_Silently);
                            ruleAction = NewProcessHandler.CyberLockRuleAction.Block_Silently;
                        }
                    }
                }

                else
                {
                    pnRulesWizard.BackgroundImage = (System.Drawing.Image)CyberLock.Properties.Resources.bluerules;
                    lbElneNorLessMoreThan.Text = CurrentData.RM.GetString(_skim) + _buank;
                    cbOverrideElneNor.Visible = true;
                    cbbAction.Text = CurrentData.RM.GetString(NewProcessHandler.CyberLockRuleAction.Allow_);
                    ruleAction = NewProcessHandler.CyberLockRuleAction.Allow_;
                }

                // The positions follow the current width of lbElneNorLessMoreThan, which just
                // received new text. For example, a label at Left 10 and Width 40 puts tbElneNor
                // at 55.
                tbElneNor.Location = new System.Drawing.Point((int)(lbElneNorLessMoreThan.Left + lbElneNorLessMoreThan.Width + 5), tbElneNor.Top);
                // Centres the value label over the trackbar. With tbElneNor at 55 and 200 wide and
                // the label 30 wide, x = 55 + 100 - 15 = 140, truncated to int.
                lbElneNorValue.Location = new System.Drawing.Point((int)(lbElneNorLessMoreThan.Left + lbElneNorLessMoreThan.Width + 5 + ((tbElneNor.Width / 2d) - (lbElneNorValue.Width / 2d))), lbElneNorValue.Top);
                lbSafeElneNor.Location = new System.Drawing.Point((int)(tbElneNor.Left + 5), lbSafeElneNor.Top);
                // Right-aligns the unsafe label 5 pixels inside the trackbar's right edge,
                // mirroring the 5-pixel left inset of the safe label.
                lbUnSafeElneNor.Location = new System.Drawing.Point((int)(tbElneNor.Left + tbElneNor.Width - lbUnSafeElneNor.Width - 5), lbUnSafeElneNor.Top);

                // This runs after ruleAction is set so that the Elne prefix chosen in stage 2
                // matches the new action.
                UpdateRule();
                Prevent_Flicker();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError(_buank + ex.Message + _map + ex.StackTrace);
            }
        }
    }
}
