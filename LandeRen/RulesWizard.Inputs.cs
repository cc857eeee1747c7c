using System;
using System.IO;
using System.Windows.Forms;

namespace CyberLock
{
    #region << RulesWizard >>

    /// <summary>
    /// Provides methods for create or modify process rules settings.
    /// </summary>
    internal partial class RulesWizard : Form
    {
        #region << Event Handlers >>

        /// <summary>
        /// Event handler for when the currently selected combobox value changes.  Load and update the wizard display appropriately.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        private void cbbRuleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // selected rule type is single application path.
                if (cbbRuleType.Text.Equals(CurrentData.RM.GetString("rl_program")))
                {
                    // only while the wizard is not fully transparent.
                    if (Opacity != 0d)
                    {
                        // set the selected rule type.
                        ruleType = "1";

                        cbDigitalSignature.Checked = true;
                        cbDigitalSignature.Enabled = true;
                        cbWhitelistCloudScan.Checked = true;
                        cbWhitelistCloudScan.Enabled = true;
                        cbElneNor.Checked = true;
                        cbElneNor.Enabled = true;

                        using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                        {
                            if (folderBrowserDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(folderBrowserDialog.SelectedPath))
                            {
                                txtRulePath.Text = folderBrowserDialog.SelectedPath;
                            }
                            else
                            {
                                lbRule.Text = cbbAction.Text;
                            }
                        }
                    }
                }
                // selected rule type is especific application path + cmdline.
                else if (cbbRuleType.Text.Equals(CurrentData.RM.GetString("rule_wizard_rules_type_program_and_cmdline")))
                {
                    // set the selected rule type.
                    ruleType = "7";

                    cbDigitalSignature.Checked = true;
                    cbDigitalSignature.Enabled = false;
                    cbWhitelistCloudScan.Checked = true;
                    cbWhitelistCloudScan.Enabled = true;
                    cbElneNor.Checked = true;
                    cbElneNor.Enabled = true;

                    if (newProcess != null)
                    {
                        txtRulePath.Text = newProcess.ProcessPath;
                    }
                }
                else if (cbbRuleType.Text.Equals(CurrentData.RM.GetString("rl_cmdline")))
                {
                    // set the selected rule type.
                    ruleType = "2";

                    cbDigitalSignature.Checked = true;
                    cbDigitalSignature.Enabled = false;
                    cbWhitelistCloudScan.Checked = false;
                    cbWhitelistCloudScan.Enabled = false;
                    cbElneNor.Checked = false;
                    cbElneNor.Enabled = false;

                    if (newProcess != null)
                    {
                        txtRulePath.Text = newProcess.ProcessPath;
                    }

                    // ensure path is valid.
                    if (string.IsNullOrEmpty(txtRulePath.Text))
                    {
                        txtRulePath.Text = CurrentData.RM.GetString("rl_wizard_any_cmdline");
                    }
                }
                // select rule type is win32 service.
                else if (cbbRuleType.Text.Equals(CurrentData.RM.GetString("rule_wizard_rules_type_windows_service")))
                {
                    ruleType = "4";

                    cbDigitalSignature.Checked = false;
                    cbDigitalSignature.Enabled = false;
                    cbWhitelistCloudScan.Checked = false;
                    cbWhitelistCloudScan.Enabled = false;
                    cbElneNor.Checked = false;
                    cbElneNor.Enabled = false;

                    if (newProcess != null)
                    {
                        txtRulePath.Text = newProcess.ProcessPath;
                    }

                    // define empty display for win32 service rule type.
                    if (string.IsNullOrEmpty(txtRulePath.Text))
                    {
                        txtRulePath.Text = CurrentData.RM.GetString("rl_wizard_target_service");
                    }
                }
                // selected rule type is any win32 service.
                else if (cbbRuleType.Text.Equals(CurrentData.RM.GetString("rl_service_any")))
                {
                    ruleType = "5";

                    if (cbbAction.Text.Equals(CurrentData.RM.GetString("process_action_allow")))
                    {
                        cbDigitalSignature.Checked = true;
                        cbDigitalSignature.Enabled = true;
                    }

                    cbWhitelistCloudScan.Checked = true;
                    cbElneNor.Checked = false;
                    cbElneNor.Enabled = false;
                    txtRulePath.Text = null;
                }
                else
                {
                    switch (cbbRuleType.Text)
                    {
                        // process rule type is a single file.
                        case var value when value.Equals(CurrentData.RM.GetString("rl_file")):
                        {
                            txtRulePath.Text = CurrentData.RM.GetString("rl_wizard_click_browse_text");
                            ruleType = "6";
                            break;
                        }
                        // process rule type is a wildcard application source path.
                        case var value when value.StartsWith(CurrentData.RM.GetString("rl_parent_wild")):
                        {
                            txtRulePath.Text = value.Replace(CurrentData.RM.GetString("rl_pattern_description"), "").Trim();
                            ruleType = "3" + txtRulePath.Text;
                            break;
                        }
                        // process rule type is a directory.
                        case var value when value.Equals(CurrentData.RM.GetString("rl_directory")):
                        {
                            txtRulePath.Text = "*";
                            ruleType = "8";
                            break;
                        }
                        // process rule type is any application.
                        case var value when value.Equals(CurrentData.RM.GetString("rl_any")):
                        {
                            txtRulePath.Text = "*.*";
                            ruleType = "9";
                            break;
                        }
                    }

                    if (cbbAction.Text.Equals(CurrentData.RM.GetString("process_action_allow")))
                    {
                        cbDigitalSignature.Checked = true;
                        cbDigitalSignature.Enabled = true;
                    }

                    cbWhitelistCloudScan.Checked = true;
                    cbWhitelistCloudScan.Enabled = true;
                    cbElneNor.Checked = true;
                    cbElneNor.Enabled = true;
                }

                // flag whether this is a new rule.
                ruleMode = ruleType == "0" ? 1 : 0;

                UpdateRule();

                // set the focus for the combobox for fast configuration.
                if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("rl_directory")))
                {
                    cbbCyberLockMode.Focus();
                }
                else
                {
                    pnNext.Focus();
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("{cbbRuleType_SelectedIndexChanged Logged Error}" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Event handler for when the browse button control is clicked.  Load and update the wizard display appropriately.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        private void btnBrowsePath_Click(object sender, EventArgs e)
        {
            txtRulePath.SelectionLength = 0;

            // handle rule type selections
            switch (cbbRuleType.Text)
            {
                // handle file type selection
                case var value when value.Contains(CurrentData.RM.GetString("rl_file")):
                {
                    using (OpenFileDialog openFileDialog = new OpenFileDialog())
                    {
                        // we have a valid file path selected
                        if (openFileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
                        {
                            // set the file name
                            txtRulePath.Text = openFileDialog.FileName;

                            // assign the digital signer
                            RefreshToggleDigitalSignatureControls(Utilities.GetDigitalSignature(openFileDialog.FileName, true));

                            // if no file insight value is available.
                            if (string.IsNullOrEmpty(signerThumbprint))
                            {
                                AddAlertForDigitalSignature();

                                // update information.
                                lbRule.Text = lbRule.Text + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("rl_wizard_file_information");

                                // clear path
                                txtRulePath.Text = CurrentData.RM.GetString("rl_wizard_click_browse_text");
                            }
                        }
                    }

                    break;
                }
                // handle directory selection
                case var value when value.Equals(CurrentData.RM.GetString("rl_directory")):
                {
                    using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                    {
                        if (folderBrowserDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(folderBrowserDialog.SelectedPath))
                        {
                            txtRulePath.Text = folderBrowserDialog.SelectedPath;
                        }
                        else
                        {
                            lbRule.Text = cbbAction.Text;
                        }
                    }

                    break;
                }
            }

            // process rule wizard edits
            UpdateRule();

            // the user is configuring for CyberLock mode edit, and has just changed the type.
            if (cbbCyberLockMode.Text.Equals(CurrentData.RM.GetString("rl_directory")))
            {
                // set the focus for the combobox for fast configuration.
                cbbCyberLockMode.Focus();
            }
            else
            {
                pnNext.Focus();
            }
        }

        /// <summary>
        /// Event handler for when the action control value is changed.  Load and update the wizard display appropriately.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        /// <summary>
        /// Event handler for when the digital signature check control is changed.  Load and update the wizard display appropriately.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        private void cbDigitalSignature_CheckedChanged(object sender, EventArgs e)
        {
            // if the digital signature checkbox is checked.
            if (cbDigitalSignature.Checked)
            {
                // enable digital signature validation (pass)
                cbDigitalSignatureValid.Checked = true;

                // enable digital signature verification (path + pass)
                cbDigitalSignatureVerified.Checked = true;
            }
            else
            {
                // disable digital signature validation (fail)
                cbDigitalSignatureValid.Checked = false;

                // disable digital signature verification (path + fail)
                cbDigitalSignatureVerified.Checked = false;

                // clear digital signature name text.
                txtSignerName.Text = null;

                // clear digital signature thumbprint text.
                txtSignerThumbprint.Text = null;
            }
        }

        /// <summary>
        /// Event handler for when the digital signature validation or verification controls are changed.  Update the rule wizard display.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        private void cbDigitalSignatureValid_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRule();
        }

        /// <summary>
        /// Event handler for when the digital signature values are changed.  Update the rule wizard display.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        private void txtSignerName_TextChanged(object sender, EventArgs e)
        {
            UpdateRule();
        }

        /// <summary>
        /// Event handler for when the user requests to verify on digital signer thumbprint or validate all certificates to the chain.  Update the display.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        private void cbAllDigitalSignatures_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // if we are verifying all certificates to the chain.
                if (cbAllDigitalSignatures.Checked)
                {
                    txtSignerName.Text = CurrentData.RM.GetString("rl_wizard_any_certificate");
                    txtSignerThumbprint.Text = CurrentData.RM.GetString("rl_wizard_any_thumbprint");
                    txtSignerName.Enabled = false;
                    txtSignerThumbprint.Enabled = false;
                }
                else
                {
                    txtSignerName.Text = "";
                    txtSignerThumbprint.Text = "";
                    txtSignerName.Enabled = true;
                    txtSignerThumbprint.Enabled = true;
                }

                UpdateRule();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("{cbAllDigitalSignatures_CheckedChanged Logged Error}" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Event handler for when the file insight check control is changed.  Load and update the wizard display appropriately.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        private void cbElneNor_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRule();
        }

        /// <summary>
        /// Event handler for when the file insight track bar control is scrolled.  Load and update the wizard display appropriately.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        private void tbFileInsight_Scroll(object sender, EventArgs e)
        {
            // get the value of the trackbar to the label.
            lbElneNorValue.Text = tbElneNor.Value.ToString();
        }

        /// <summary>
        /// Event handler for when the file insight less or more control is changed.  Load and update the wizard display appropriately.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        private void lbScoreFileInsight_MouseUp(object sender, MouseEventArgs e)
        {
            UpdateRule();
        }

        /// <summary>
        /// Event handler for when the file application path is changed.  Load and update the wizard display appropriately.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        private void txtRulePath_TextChanged(object sender, EventArgs e)
        {
            UpdateRule();
        }

        /// <summary>
        /// Event handler for when the whitelist cloud scan control is changed.  Load and update the wizard display appropriately.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        private void cbWhitelistCloudScan_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRule();
        }

        /// <summary>
        /// Event handler for when the whitelist cloud scan result control is changed.  Load and update the wizard display appropriately.
        /// </summary>
        /// <param name="sender">The object invoking this event.</param>
        /// <param name="e">System.Event.EventArgs managed information about the event.</param>
        private void cbbWhitelistCloudResult_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateRule();
        }

        #endregion

        #region << Methods >>

        /// <summary>
        /// Add loaded rule type references to the rule type combobox.
        /// </summary>
        private void AddRuleTypesToComboBox()
        {
            try
            {
                // variables.
                DriveInfo[] logicalDrives;
                int driveIndex;

                // clear the combobox.
                cbbRuleType.Items.Clear();

                // add rule type items to the combobox.
                cbbRuleType.Items.AddRange(new object[]
                {
                    CurrentData.RM.GetString("rl_program"),
                    CurrentData.RM.GetString("rl_cmdline"),
                    CurrentData.RM.GetString("rule_wizard_rules_type_program_and_cmdline"),
                    CurrentData.RM.GetString("rule_wizard_rules_type_windows_service")
                });

                // iterate through and add current logical drive letters to the combobox.
                logicalDrives = DriveInfo.GetDrives();
                driveIndex = 0;
                while (driveIndex < logicalDrives.Length)
                {
                    DriveInfo driveInfo = logicalDrives[driveIndex];
                    cbbRuleType.Items.Add(CurrentData.RM.GetString("rl_parent_wild") + " (" + driveInfo.Name);
                    driveIndex++;
                }

                // add rule type items to the combobox.
                cbbRuleType.Items.AddRange(new object[]
                {
                    CurrentData.RM.GetString("rl_file"),
                    CurrentData.RM.GetString("rl_service_any"),
                    CurrentData.RM.GetString("rl_directory"),
                    CurrentData.RM.GetString("rl_any")
                });
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("{AddRuleTypesToComboBox Logged Error}" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Handle UI behaviors of the rule wizard.
        /// </summary>
        private void UpdateRuleWizardDisplay()
        {
            try
            {
                // if the digital signature checkbox is not checked, disable it from the wizard.
                if (!cbDigitalSignature.Checked)
                {
                    // update the signer name label.
                    lbDigitalSignatureSigner.Text = CurrentData.RM.GetString("rl_wizard_signer_name");

                    // hide the signer name textbox.
                    txtSignerName.Visible = false;

                    // hide the signer thumbprint label.
                    lbDigitalSignatureThumbprint.Visible = false;

                    // hide the signer thumbprint textbox.
                    txtSignerThumbprint.Visible = false;

                    // hide the digital signature valid checkbox.
                    cbDigitalSignatureValid.Visible = false;

                    // hide the digital signature verified checkbox.
                    cbDigitalSignatureVerified.Visible = false;

                    // hide the all signature results checkbox.
                    cbAllDigitalSignatures.Visible = false;
                }
                else
                {
                    AddAlertForDigitalSignature();

                    // show the signer name textbox.
                    txtSignerName.Visible = true;

                    // show the signer thumbprint label.
                    lbDigitalSignatureThumbprint.Visible = true;

                    // show the signer thumbprint textbox.
                    txtSignerThumbprint.Visible = true;

                    // handle digital signature info. ( valid must always be checked )
                    cbDigitalSignatureValid.Visible = true;

                    // handle authorized application path.
                    cbDigitalSignatureVerified.Visible = true;

                    // the process rule is not type winsvc or win32 service, or service any.
                    if (!cbbRuleType.Text.Equals(CurrentData.RM.GetString("rl_service_any")) &
                        !cbbRuleType.Text.Equals(CurrentData.RM.GetString("rule_wizard_rules_type_windows_service")))
                    {
                        cbAllDigitalSignatures.Visible = true;
                    }
                }

                // the file insight checkbox is not checked.
                if (!cbElneNor.Checked)
                {
                    // update the file insight profile text with the default value.
                    lbElneNorFileInsight.Text = CurrentData.RM.GetString("rl_wizard_elnenor_odisabled");

                    // hide the file insight less or more label.
                    lbElneNorLessMoreThan.Visible = false;

                    // hide the file insight override checkbox.
                    cbOverrideElneNor.Visible = false;

                    // hide the file insight score track bar.
                    tbElneNor.Visible = false;

                    // hide the safe file insight label.
                    lbSafeElneNor.Visible = false;

                    // hide the file insight result label.
                    lbElneNorValue.Visible = false;

                    // hide the unsafe file insight label.
                    lbUnSafeElneNor.Visible = false;
                }
                else
                {
                    // update the file insight profile text with the results from the scanner.
                    lbElneNorFileInsight.Text = CurrentData.RM.GetString("rl_wizard_elnenor_enabled");

                    // show the file insight less or more label.
                    lbElneNorLessMoreThan.Visible = true;

                    // allowed option
                    if (cbbAction.Text.Equals(CurrentData.RM.GetString("process_action_allow")))
                    {
                        // show the file insight override checkbox.
                        cbOverrideElneNor.Visible = true;
                    }

                    // show the file insight score track bar.
                    tbElneNor.Visible = true;

                    // show the safe file insight label.
                    lbSafeElneNor.Visible = true;

                    // show the file insight result label.
                    lbElneNorValue.Visible = true;

                    // show the unsafe file insight label.
                    lbUnSafeElneNor.Visible = true;
                }

                // if the whitelist cloud scan checkbox is not checked.
                if (!cbWhitelistCloudScan.Checked)
                {
                    // update the whitelist cloud scan text.
                    lbWhitelistCloudScanFileInsight.Text = CurrentData.RM.GetString("rl_wizard_whitelist_cloud_disabled");

                    // hide the whitelist cloud check value result label.
                    lbWhitelistCloudResultEqualTo.Visible = false;

                    // hide the whitelist cloud match result combobox.
                    cbbWhitelistCloudResult.Visible = false;
                }
                else
                {
                    // update the whitelist cloud scan text.
                    lbWhitelistCloudScanFileInsight.Text = CurrentData.RM.GetString("rl_wizard_whitelist_cloud_enabled");

                    // show the whitelist cloud check value result label.
                    lbWhitelistCloudResultEqualTo.Visible = true;

                    // show the whitelist cloud match result combobox.
                    cbbWhitelistCloudResult.Visible = true;
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("{UpdateRuleWizardDisplay Logged Error}" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }
        #endregion
    }

    #endregion
}
