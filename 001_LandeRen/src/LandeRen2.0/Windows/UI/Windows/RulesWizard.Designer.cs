using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CyberLock
{
    internal partial class RulesWizard : System.Windows.Forms.Form
    {
        private void SetRuleValues()
        {
            try
            {
                avi = (awd ? awc.Ruleset : LocalSettings._CurrentRuleset);

                if (cbEnableRule.Checked)
                {
                    avk = 1;
                }
                else
                {
                    avk = 0;
                }
                if (avl.Equals(RulesItem.fo))
                {
                    avm = RulesItem.fk;
                }
                else if (avl.Equals(RulesItem.fn))
                {
                    avm = RulesItem.fk;
                }
                else if (avl.Equals(RulesItem.fp))
                {
                    avm = RulesItem.fk;
                }
                else if (avl.Equals(RulesItem.fq))
                {
                    avm = RulesItem.fj;
                }
                else
                {
                    avm = txtRulePath.Text;
                }
                if (cbbLandeRenMode.Text.Equals(CurrentData.RM.GetString(Local.ft)))
                {
                    avn = 1;
                }
                else if (cbbLandeRenMode.Text.Equals(CurrentData.RM.GetString(Local.fv)))
                {
                    avn = 2;
                }
                else if (cbbLandeRenMode.Text.Equals(CurrentData.RM.GetString(Local.fo)))
                {
                    avn = 3;
                }
                else if (cbbLandeRenMode.Text.Equals(CurrentData.RM.GetString(Local.fp)))
                {
                    avn = 4;
                }
                else if (cbbLandeRenMode.Text.Equals(CurrentData.RM.GetString(Local.fu)))
                {
                    avn = 5;
                }
                if (cbDigitalSignatureValid.Checked)
                {
                    avt = 1;
                }
                else
                {
                    avt = 0;
                }
                if (cbDigitalSignatureVerified.Checked)
                {
                    avu = 1;
                }
                else
                {
                    avu = 0;
                }
                if (cbAllDigitalSignatures.Checked)
                {
                    avv = 1;
                }
                else
                {
                    avv = 0;
                }
                avx = tbElneNor.Value;
                if (cbOverrideElneNor.Checked)
                {
                    avy = 1;
                }
                else
                {
                    avy = 0;
                }
                if (cbbWhitelistCloudResult.Text.Equals(CurrentData.RM.GetString(Local.fw)))
                {
                    avz = 1;
                }
                else if (cbbWhitelistCloudResult.Text.Equals(CurrentData.RM.GetString(Local.fv)))
                {
                    avz = 2;
                }
                else if (cbbWhitelistCloudResult.Text.Equals(CurrentData.RM.GetString(Local.fo)))
                {
                    avz = 3;
                }
                else if (cbbWhitelistCloudResult.Text.Equals(CurrentData.RM.GetString(Local.ft)))
                {
                    avz = 4;
                }
                if (cbOverrideCustomFolders.Checked)
                {
                    awa = 1;
                }
                else
                {
                    awa = 0;
                }
                if (cbDigitalSignature.Checked)
                {
                    avo = 1;

                    avr = (cbAllDigitalSignatures.Checked ? string.Empty : txtSignerName.Text.Trim());
                    avs = (cbAllDigitalSignatures.Checked ? string.Empty : txtSignerThumbprint.Text.Trim());
                }
                else
                {
                    avo = 0;

                    avr = string.Empty;
                    avs = string.Empty;
                    avt = -1;
                    avu = -1;
                    avv = 0;
                }
                if (cbElneNor.Checked)
                {
                    avp = 1;
                }
                else
                {
                    avp = 0;

                    avw = -1;
                    avx = -1;
                    avy = -1;
                }
                if (cbWhitelistCloudScan.Checked)
                {
                    avq = 1;
                }
                else
                {
                    avq = 0;
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("sdfgyui2: " + ex.Message + " - " + ex.StackTrace);

                throw;
            }
        }

        private void SetDigitalSignatureRuleValues()
        {
            try
            {
                avi = (awd ? awc.Ruleset : LocalSettings._CurrentRuleset);

                if (cbEnableRule.Checked)
                {
                    avk = 1;
                }
                else
                {
                    avk = 0;
                }
                avm = txtRulePath.Text;
                if (cbbLandeRenMode.Text.Equals(CurrentData.RM.GetString(Local.fn)))
                {
                    avn = 1;
                }
                else if (cbbLandeRenMode.Text.Equals(CurrentData.RM.GetString(Local.fy)))
                {
                    avn = 2;
                }
                else if (cbbLandeRenMode.Text.Equals(CurrentData.RM.GetString(Local.fv)))
                {
                    avn = 3;
                }
                else if (cbbLandeRenMode.Text.Equals(CurrentData.RM.GetString(Local.fu)))
                {
                    avn = 4;
                }
                else if (cbbLandeRenMode.Text.Equals(CurrentData.RM.GetString(Local.ft)))
                {
                    avn = 5;
                }
                avo = 1;
                avr = txtSignerName.Text.Trim();
                avs = txtSignerThumbprint.Text.Trim();
                avp = -1;
                avq = -1;

                if (cbDigitalSignatureValid.Checked)
                {
                    avt = 1;
                }
                else
                {
                    avt = 0;
                }
                if (cbDigitalSignatureVerified.Checked)
                {
                    avu = 1;
                }
                else
                {
                    avu = 0;
                }
                avv = -1;
                avw = -1;
                avx = -1;
                avy = -1;
                avz = -1;
                awa = -1;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("sdfgyui2: " + ex.Message + " - " + ex.StackTrace);

                throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Opacity = 0;
            this.Close();
        }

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

        private void ButtonPanel1_MouseEnter(object sender, EventArgs e)
        {
            awr.BackColor = Colors.PromptButtonHoverColor;
        }

        private void ButtonPanel1_MouseLeave(object sender, EventArgs e)
        {
            awr.BackColor = Colors.PromptButtonColor;
        }

        private void ButtonPanel2_MouseEnter(object sender, EventArgs e)
        {
            awu.BackColor = Colors.PromptButtonHoverColor;
        }

        private void ButtonPanel2_MouseLeave(object sender, EventArgs e)
        {
            awu.BackColor = Colors.PromptButtonColor;
        }

        private void ButtonPanel3_MouseEnter(object sender, EventArgs e)
        {
            awx.BackColor = Colors.PromptButtonHoverColor;
        }

        private void ButtonPanel3_MouseLeave(object sender, EventArgs e)
        {
            awx.BackColor = Colors.PromptButtonColor;
        }

        private void ButtonPanel4_MouseEnter(object sender, EventArgs e)
        {
            axa.BackColor = Colors.PromptButtonHoverColor;
        }

        private void ButtonPanel4_MouseLeave(object sender, EventArgs e)
        {
            axa.BackColor = Colors.PromptButtonColor;
        }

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
                    awy.Text = CurrentData.RM.GetString(Local.fu);
                    aws.Text = CurrentData.RM.GetString(Local.fs);
                    awv.Text = CurrentData.RM.GetString(Local.fv);
                    axb.Text = CurrentData.RM.GetString(Local.fv);
                    lbRule.Text = CurrentData.RM.GetString(Local.ft);
                    lbProcessPathRules.Text = CurrentData.RM.GetString(Local.fv);
                    cbbRuleType.Text = CurrentData.RM.GetString(Local.ft);
                    cbbAction.Text = CurrentData.RM.GetString(Local.fw);
                    lbRulesWizard.Text = CurrentData.RM.GetString(Local.fy);
                    cbElneNor.Text = CurrentData.RM.GetString(Local.ft);
                    cbWhitelistCloudScan.Text = CurrentData.RM.GetString(Local.fv);
                    cbDigitalSignature.Text = CurrentData.RM.GetString(Local.ft);
                    lbInclude.Text = CurrentData.RM.GetString(Local.fv);
                    cbbLandeRenMode.Text = CurrentData.RM.GetString(Local.fs);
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
                    cbbWhitelistCloudResult.Location = new System.Drawing.Point(lbWhitelistCloudResultEqualTo.Left + lbWhitelistCloudResultEqualTo.Width + 2, cbbWhitelistCloudResult.Top);
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("drrtyh3" + ex.Message.ToString() + "443fghgh" + ex.StackTrace);
            }
        }

        private void DrawControlBorders(PaintEventArgs e, Panel panel)
        {
            foreach (TextBox textBox in avc.GetAllPanelControls(this, typeof(TextBox), panel).OfType<TextBox>())
            {
                textBox.BorderStyle = BorderStyle.None;

                using (Pen pen = new Pen(Colors.ControlBorderColor))
                {
                    e.Graphics.DrawRectangle(pen, new Rectangle(textBox.Location.X - 1, textBox.Location.Y - 1, textBox.Width + 1, textBox.Height + 1));
                }
            }
            foreach (ComboBox comboBox in avc.GetAllPanelControls(this, typeof(ComboBox), panel).OfType<ComboBox>())
            {
                using (Pen pen = new Pen(Colors.ControlBorderColor))
                {
                    e.Graphics.DrawRectangle(pen, new Rectangle(comboBox.Location.X - 1, comboBox.Location.Y - 1, comboBox.Width + 1, comboBox.Height + 1));
                }
            }
        }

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

        private void btnXRules_MouseEnter(object sender, EventArgs e)
        {
            btnXRules.BackgroundImage = Properties.Resources.closegrey;
        }

        private void btnXRules_MouseLeave(object sender, EventArgs e)
        {
            btnXRules.BackgroundImage = Properties.Resources.closelight;
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle = cp.ExStyle | 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (awq != null))
            {
                awq.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
