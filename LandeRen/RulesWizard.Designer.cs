using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyberLock
{
    internal partial class RulesWizard : Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RulesWizard));
            this.lbRuleWarning = new System.Windows.Forms.Label();
            this.lbUnSafeElneNor = new System.Windows.Forms.Label();
            this.cbOverrideElneNor = new System.Windows.Forms.CheckBox();
            this.lbElneNorFileInsight = new System.Windows.Forms.Label();
            this.lbSafeElneNor = new System.Windows.Forms.Label();
            this.btnXRules = new System.Windows.Forms.Button();
            this.lbToggleHeader = new System.Windows.Forms.Label();
            this.lbRule = new System.Windows.Forms.Label();
            this.lbProcessPathRules = new System.Windows.Forms.Label();
            this.pbFolderRules = new System.Windows.Forms.PictureBox();
            this.pbFolderParentRules = new System.Windows.Forms.PictureBox();
            this.pnElement1 = new System.Windows.Forms.Panel();
            this.cbbRuleType = new System.Windows.Forms.ComboBox();
            this.cbbAction = new System.Windows.Forms.ComboBox();
            this.lbRulesWizard = new System.Windows.Forms.Label();
            this.cbElneNor = new System.Windows.Forms.CheckBox();
            this.cbWhitelistCloudScan = new System.Windows.Forms.CheckBox();
            this.cbDigitalSignature = new System.Windows.Forms.CheckBox();
            this.lbInclude = new System.Windows.Forms.Label();
            this.cbbCyberLockMode = new System.Windows.Forms.ComboBox();
            this.lbParentProcessPathRules = new System.Windows.Forms.Label();
            this.lbElneNorLessMoreThan = new System.Windows.Forms.Label();
            this.pnElement4 = new System.Windows.Forms.Panel();
            this.cbbWhitelistCloudResult = new System.Windows.Forms.ComboBox();
            this.lbWhitelistCloudResultEqualTo = new System.Windows.Forms.Label();
            this.lbWhitelistCloudScanFileInsight = new System.Windows.Forms.Label();
            this.ScrollPanelTimer = new System.Windows.Forms.Timer(this.components);
            this.pnElement2 = new System.Windows.Forms.Panel();
            this.cbAllDigitalSignatures = new System.Windows.Forms.CheckBox();
            this.lbDigitalSignatureThumbprint = new System.Windows.Forms.Label();
            this.cbDigitalSignatureVerified = new System.Windows.Forms.CheckBox();
            this.cbDigitalSignatureValid = new System.Windows.Forms.CheckBox();
            this.txtSignerThumbprint = new System.Windows.Forms.TextBox();
            this.txtSignerName = new System.Windows.Forms.TextBox();
            this.lbDigitalSignatureSigner = new System.Windows.Forms.Label();
            this.pnElement3 = new System.Windows.Forms.Panel();
            this.lbElneNorValue = new System.Windows.Forms.Label();
            this.tbElneNor = new System.Windows.Forms.TrackBar();
            this.cbAutoForward = new System.Windows.Forms.CheckBox();
            this.pnElement5 = new System.Windows.Forms.Panel();
            this.lbFinish = new System.Windows.Forms.Label();
            this.cbEnableRule = new System.Windows.Forms.CheckBox();
            this.cbOverrideCustomFolders = new System.Windows.Forms.CheckBox();
            this.pnRulesWizard = new System.Windows.Forms.Panel();
            this.pnNext = new System.Windows.Forms.Panel();
            this.lbNext = new System.Windows.Forms.Label();
            this.pbNext = new System.Windows.Forms.PictureBox();
            this.pnDone = new System.Windows.Forms.Panel();
            this.lbDone = new System.Windows.Forms.Label();
            this.pbDone = new System.Windows.Forms.PictureBox();
            this.pnDenyWrite = new System.Windows.Forms.Panel();
            this.lbDenyWrite = new System.Windows.Forms.Label();
            this.pbDenyWrite = new System.Windows.Forms.PictureBox();
            this.pnPrevious = new System.Windows.Forms.Panel();
            this.lbPrevious = new System.Windows.Forms.Label();
            this.pbPrevious = new System.Windows.Forms.PictureBox();
            this.pnPreviousPlaceholder = new System.Windows.Forms.Panel();
            this.txtRulePath = new System.Windows.Forms.TextBox();
            this.txtRulePathFinal = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbFolderRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFolderParentRules)).BeginInit();
            this.pnElement1.SuspendLayout();
            this.pnElement4.SuspendLayout();
            this.pnElement2.SuspendLayout();
            this.pnElement3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbElneNor)).BeginInit();
            this.pnElement5.SuspendLayout();
            this.pnRulesWizard.SuspendLayout();
            this.pnNext.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNext)).BeginInit();
            this.pnDone.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDone)).BeginInit();
            this.pnDenyWrite.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDenyWrite)).BeginInit();
            this.pnPrevious.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPrevious)).BeginInit();
            this.SuspendLayout();
            // 
            // lbRuleWarning
            // 
            this.lbRuleWarning.AutoEllipsis = true;
            this.lbRuleWarning.BackColor = System.Drawing.Color.Transparent;
            this.lbRuleWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbRuleWarning.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(85)))), ((int)(((byte)(105)))));
            this.lbRuleWarning.Location = new System.Drawing.Point(240, 164);
            this.lbRuleWarning.Margin = new System.Windows.Forms.Padding(0);
            this.lbRuleWarning.Name = "lbRuleWarning";
            this.lbRuleWarning.Size = new System.Drawing.Size(300, 15);
            this.lbRuleWarning.TabIndex = 66;
            this.lbRuleWarning.Text = "Rule with these settings already exists";
            this.lbRuleWarning.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lbRuleWarning.Visible = false;
            // 
            // lbUnSafeElneNor
            // 
            this.lbUnSafeElneNor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbUnSafeElneNor.AutoSize = true;
            this.lbUnSafeElneNor.BackColor = System.Drawing.Color.Transparent;
            this.lbUnSafeElneNor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbUnSafeElneNor.ForeColor = System.Drawing.Color.White;
            this.lbUnSafeElneNor.Location = new System.Drawing.Point(472, 57);
            this.lbUnSafeElneNor.Margin = new System.Windows.Forms.Padding(0);
            this.lbUnSafeElneNor.Name = "lbUnSafeElneNor";
            this.lbUnSafeElneNor.Size = new System.Drawing.Size(43, 13);
            this.lbUnSafeElneNor.TabIndex = 69;
            this.lbUnSafeElneNor.Text = "Unsafe";
            this.lbUnSafeElneNor.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cbOverrideElneNor
            // 
            this.cbOverrideElneNor.AutoSize = true;
            this.cbOverrideElneNor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbOverrideElneNor.ForeColor = System.Drawing.Color.White;
            this.cbOverrideElneNor.Location = new System.Drawing.Point(13, 101);
            this.cbOverrideElneNor.Name = "cbOverrideElneNor";
            this.cbOverrideElneNor.Size = new System.Drawing.Size(297, 17);
            this.cbOverrideElneNor.TabIndex = 69;
            this.cbOverrideElneNor.Text = "Override default ElneNor Risk Level";
            this.cbOverrideElneNor.UseVisualStyleBackColor = true;
            this.cbOverrideElneNor.CheckedChanged += new System.EventHandler(this.cbElneNor_CheckedChanged);
            // 
            // lbElneNorFileInsight
            // 
            this.lbElneNorFileInsight.AutoSize = true;
            this.lbElneNorFileInsight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbElneNorFileInsight.ForeColor = System.Drawing.Color.White;
            this.lbElneNorFileInsight.Location = new System.Drawing.Point(10, 10);
            this.lbElneNorFileInsight.Name = "lbElneNorFileInsight";
            this.lbElneNorFileInsight.Size = new System.Drawing.Size(60, 15);
            this.lbElneNorFileInsight.TabIndex = 1;
            this.lbElneNorFileInsight.Text = "ElneNor";
            // 
            // lbSafeElneNor
            // 
            this.lbSafeElneNor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbSafeElneNor.AutoSize = true;
            this.lbSafeElneNor.BackColor = System.Drawing.Color.Transparent;
            this.lbSafeElneNor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbSafeElneNor.ForeColor = System.Drawing.Color.White;
            this.lbSafeElneNor.Location = new System.Drawing.Point(225, 57);
            this.lbSafeElneNor.Margin = new System.Windows.Forms.Padding(0);
            this.lbSafeElneNor.Name = "lbSafeElneNor";
            this.lbSafeElneNor.Size = new System.Drawing.Size(29, 13);
            this.lbSafeElneNor.TabIndex = 68;
            this.lbSafeElneNor.Text = "Safe";
            // 
            // btnXRules
            // 
            this.btnXRules.BackColor = System.Drawing.Color.Transparent;
            this.btnXRules.BackgroundImage = global::CyberLock.Properties.Resources.closelight;
            this.btnXRules.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnXRules.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnXRules.FlatAppearance.BorderSize = 0;
            this.btnXRules.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnXRules.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnXRules.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnXRules.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnXRules.Location = new System.Drawing.Point(525, 5);
            this.btnXRules.Margin = new System.Windows.Forms.Padding(2);
            this.btnXRules.Name = "btnXRules";
            this.btnXRules.Size = new System.Drawing.Size(20, 20);
            this.btnXRules.TabIndex = 60;
            this.btnXRules.TabStop = false;
            this.btnXRules.UseVisualStyleBackColor = false;
            this.btnXRules.Click += new System.EventHandler(this.btnClose_Click);
            this.btnXRules.MouseEnter += new System.EventHandler(this.btnXRules_MouseEnter);
            this.btnXRules.MouseLeave += new System.EventHandler(this.btnXRules_MouseLeave);
            // 
            // lbToggleHeader
            // 
            this.lbToggleHeader.AutoEllipsis = true;
            this.lbToggleHeader.BackColor = System.Drawing.Color.Transparent;
            this.lbToggleHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbToggleHeader.ForeColor = System.Drawing.Color.White;
            this.lbToggleHeader.Location = new System.Drawing.Point(337, 10);
            this.lbToggleHeader.Margin = new System.Windows.Forms.Padding(0);
            this.lbToggleHeader.Name = "lbToggleHeader";
            this.lbToggleHeader.Size = new System.Drawing.Size(190, 19);
            this.lbToggleHeader.TabIndex = 56;
            this.lbToggleHeader.Text = "Rules \"Path\"";
            this.lbToggleHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbToggleHeader.Visible = false;
            // 
            // lbRule
            // 
            this.lbRule.BackColor = System.Drawing.Color.Transparent;
            this.lbRule.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbRule.ForeColor = System.Drawing.Color.White;
            this.lbRule.Location = new System.Drawing.Point(10, 45);
            this.lbRule.Margin = new System.Windows.Forms.Padding(0);
            this.lbRule.Name = "lbRule";
            this.lbRule.Size = new System.Drawing.Size(540, 102);
            this.lbRule.TabIndex = 25;
            this.lbRule.Text = "In CyberLock the first rule in the list is the active one, CyberLock scans rules" +
    " until the base rule matches then stops, each rule must be unique";
            // 
            // lbProcessPathRules
            // 
            this.lbProcessPathRules.AutoEllipsis = true;
            this.lbProcessPathRules.BackColor = System.Drawing.Color.Transparent;
            this.lbProcessPathRules.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbProcessPathRules.ForeColor = System.Drawing.Color.White;
            this.lbProcessPathRules.Location = new System.Drawing.Point(30, 45);
            this.lbProcessPathRules.Margin = new System.Windows.Forms.Padding(0);
            this.lbProcessPathRules.Name = "lbProcessPathRules";
            this.lbProcessPathRules.Size = new System.Drawing.Size(510, 51);
            this.lbProcessPathRules.TabIndex = 55;
            this.lbProcessPathRules.Text = "Insert the folder where the \"Process\" tried to \"Write to Away\" a file";
            this.lbProcessPathRules.Visible = false;
            // 
            // pbFolderRules
            // 
            this.pbFolderRules.BackColor = System.Drawing.Color.Transparent;
            this.pbFolderRules.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbFolderRules.Location = new System.Drawing.Point(11, 45);
            this.pbFolderRules.Name = "pbFolderRules";
            this.pbFolderRules.Size = new System.Drawing.Size(20, 20);
            this.pbFolderRules.TabIndex = 57;
            this.pbFolderRules.TabStop = false;
            this.pbFolderRules.Visible = false;
            // 
            // pbFolderParentRules
            // 
            this.pbFolderParentRules.BackColor = System.Drawing.Color.Transparent;
            this.pbFolderParentRules.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pbFolderParentRules.Location = new System.Drawing.Point(11, 96);
            this.pbFolderParentRules.Name = "pbFolderParentRules";
            this.pbFolderParentRules.Size = new System.Drawing.Size(20, 20);
            this.pbFolderParentRules.TabIndex = 59;
            this.pbFolderParentRules.TabStop = false;
            this.pbFolderParentRules.Visible = false;
            // 
            // pnElement1
            // 
            this.pnElement1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnElement1.Controls.Add(this.txtRulePath);
            this.pnElement1.Controls.Add(this.cbbRuleType);
            this.pnElement1.Controls.Add(this.cbbAction);
            this.pnElement1.Controls.Add(this.lbRulesWizard);
            this.pnElement1.Controls.Add(this.cbElneNor);
            this.pnElement1.Controls.Add(this.cbWhitelistCloudScan);
            this.pnElement1.Controls.Add(this.cbDigitalSignature);
            this.pnElement1.Controls.Add(this.lbInclude);
            this.pnElement1.Controls.Add(this.cbbCyberLockMode);
            this.pnElement1.Location = new System.Drawing.Point(0, 154);
            this.pnElement1.Name = "pnElement1";
            this.pnElement1.Size = new System.Drawing.Size(550, 129);
            this.pnElement1.TabIndex = 5;
            this.pnElement1.Paint += new System.Windows.Forms.PaintEventHandler(this.pnElement1_Paint);
            // 
            // cbbRuleType
            // 
            this.cbbRuleType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.cbbRuleType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbbRuleType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbbRuleType.ForeColor = System.Drawing.Color.White;
            this.cbbRuleType.FormattingEnabled = true;
            this.cbbRuleType.Location = new System.Drawing.Point(113, 35);
            this.cbbRuleType.Name = "cbbRuleType";
            this.cbbRuleType.Size = new System.Drawing.Size(168, 21);
            this.cbbRuleType.TabIndex = 6;
            this.cbbRuleType.Text = "Exact Match on \"File\"";
            this.cbbRuleType.SelectedValueChanged += new System.EventHandler(this.cbbRuleType_SelectedIndexChanged);
            this.cbbRuleType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbbRuleType_KeyPress);
            // 
            // cbbAction
            // 
            this.cbbAction.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.cbbAction.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbbAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbbAction.ForeColor = System.Drawing.Color.White;
            this.cbbAction.FormattingEnabled = true;
            this.cbbAction.Location = new System.Drawing.Point(13, 35);
            this.cbbAction.Name = "cbbAction";
            this.cbbAction.Size = new System.Drawing.Size(95, 21);
            this.cbbAction.TabIndex = 4;
            this.cbbAction.Text = "Allow Write";
            this.cbbAction.SelectedIndexChanged += new System.EventHandler(this.cbbAction_SelectedIndexChanged);
            this.cbbAction.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbbAction_KeyPress);
            // 
            // lbRulesWizard
            // 
            this.lbRulesWizard.AutoSize = true;
            this.lbRulesWizard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbRulesWizard.ForeColor = System.Drawing.Color.White;
            this.lbRulesWizard.Location = new System.Drawing.Point(10, 10);
            this.lbRulesWizard.Name = "lbRulesWizard";
            this.lbRulesWizard.Size = new System.Drawing.Size(76, 15);
            this.lbRulesWizard.TabIndex = 5;
            this.lbRulesWizard.Text = "Select one";
            // 
            // cbElneNor
            // 
            this.cbElneNor.AutoSize = true;
            this.cbElneNor.Checked = true;
            this.cbElneNor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbElneNor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbElneNor.ForeColor = System.Drawing.Color.White;
            this.cbElneNor.Location = new System.Drawing.Point(276, 69);
            this.cbElneNor.Name = "cbElneNor";
            this.cbElneNor.Size = new System.Drawing.Size(77, 17);
            this.cbElneNor.TabIndex = 10;
            this.cbElneNor.Text = "ElneNor";
            this.cbElneNor.UseVisualStyleBackColor = true;
            // 
            // cbWhitelistCloudScan
            // 
            this.cbWhitelistCloudScan.AutoSize = true;
            this.cbWhitelistCloudScan.Checked = true;
            this.cbWhitelistCloudScan.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbWhitelistCloudScan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbWhitelistCloudScan.ForeColor = System.Drawing.Color.White;
            this.cbWhitelistCloudScan.Location = new System.Drawing.Point(376, 69);
            this.cbWhitelistCloudScan.Name = "cbWhitelistCloudScan";
            this.cbWhitelistCloudScan.Size = new System.Drawing.Size(130, 17);
            this.cbWhitelistCloudScan.TabIndex = 9;
            this.cbWhitelistCloudScan.Text = "Whitelist Cloud Scan";
            this.cbWhitelistCloudScan.UseVisualStyleBackColor = true;
            // 
            // cbDigitalSignature
            // 
            this.cbDigitalSignature.AutoSize = true;
            this.cbDigitalSignature.Checked = true;
            this.cbDigitalSignature.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDigitalSignature.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbDigitalSignature.ForeColor = System.Drawing.Color.White;
            this.cbDigitalSignature.Location = new System.Drawing.Point(140, 69);
            this.cbDigitalSignature.Name = "cbDigitalSignature";
            this.cbDigitalSignature.Size = new System.Drawing.Size(113, 17);
            this.cbDigitalSignature.TabIndex = 3;
            this.cbDigitalSignature.Text = "Digital Signature";
            this.cbDigitalSignature.UseVisualStyleBackColor = true;
            this.cbDigitalSignature.Click += new System.EventHandler(this.cbDigitalSignature_CheckedChanged);
            // 
            // lbInclude
            // 
            this.lbInclude.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbInclude.ForeColor = System.Drawing.Color.White;
            this.lbInclude.Location = new System.Drawing.Point(10, 70);
            this.lbInclude.Name = "lbInclude";
            this.lbInclude.Size = new System.Drawing.Size(130, 18);
            this.lbInclude.TabIndex = 11;
            this.lbInclude.Text = "Include";
            // 
            // cbbCyberLockMode
            // 
            this.cbbCyberLockMode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.cbbCyberLockMode.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbbCyberLockMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbbCyberLockMode.ForeColor = System.Drawing.Color.White;
            this.cbbCyberLockMode.FormattingEnabled = true;
            this.cbbCyberLockMode.Location = new System.Drawing.Point(286, 35);
            this.cbbCyberLockMode.Name = "cbbCyberLockMode";
            this.cbbCyberLockMode.Size = new System.Drawing.Size(251, 21);
            this.cbbCyberLockMode.TabIndex = 13;
            this.cbbCyberLockMode.Text = "CyberLock Green Mode (Normal Mode)";
            this.cbbCyberLockMode.TextChanged += new System.EventHandler(this.txtRulePath_TextChanged);
            this.cbbCyberLockMode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbbLandeRenMode_KeyPress);
            // 
            // lbParentProcessPathRules
            // 
            this.lbParentProcessPathRules.AutoEllipsis = true;
            this.lbParentProcessPathRules.BackColor = System.Drawing.Color.Transparent;
            this.lbParentProcessPathRules.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbParentProcessPathRules.ForeColor = System.Drawing.Color.White;
            this.lbParentProcessPathRules.Location = new System.Drawing.Point(30, 96);
            this.lbParentProcessPathRules.Margin = new System.Windows.Forms.Padding(0);
            this.lbParentProcessPathRules.Name = "lbParentProcessPathRules";
            this.lbParentProcessPathRules.Size = new System.Drawing.Size(510, 51);
            this.lbParentProcessPathRules.TabIndex = 58;
            this.lbParentProcessPathRules.Text = "How did the \"Process\" (process.exe) start? Has it been started by a \"Master Clie" +
    "nt\" (CyberLock.exe) or i.e. by explorer.exe?";
            this.lbParentProcessPathRules.Visible = false;
            // 
            // lbElneNorLessMoreThan
            // 
            this.lbElneNorLessMoreThan.AutoSize = true;
            this.lbElneNorLessMoreThan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbElneNorLessMoreThan.ForeColor = System.Drawing.Color.White;
            this.lbElneNorLessMoreThan.Location = new System.Drawing.Point(13, 38);
            this.lbElneNorLessMoreThan.Name = "lbElneNorLessMoreThan";
            this.lbElneNorLessMoreThan.Size = new System.Drawing.Size(178, 13);
            this.lbElneNorLessMoreThan.TabIndex = 33;
            this.lbElneNorLessMoreThan.Text = "ElneNor is \"Less\" than value above";
            // 
            // pnElement4
            // 
            this.pnElement4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnElement4.Controls.Add(this.cbbWhitelistCloudResult);
            this.pnElement4.Controls.Add(this.lbWhitelistCloudResultEqualTo);
            this.pnElement4.Controls.Add(this.lbWhitelistCloudScanFileInsight);
            this.pnElement4.Location = new System.Drawing.Point(550, 260);
            this.pnElement4.Name = "pnElement4";
            this.pnElement4.Size = new System.Drawing.Size(550, 129);
            this.pnElement4.TabIndex = 33;
            this.pnElement4.Paint += new System.Windows.Forms.PaintEventHandler(this.pnElement4_Paint);
            // 
            // cbbWhitelistCloudResult
            // 
            this.cbbWhitelistCloudResult.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.cbbWhitelistCloudResult.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbbWhitelistCloudResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbbWhitelistCloudResult.ForeColor = System.Drawing.Color.White;
            this.cbbWhitelistCloudResult.FormattingEnabled = true;
            this.cbbWhitelistCloudResult.Location = new System.Drawing.Point(222, 35);
            this.cbbWhitelistCloudResult.Name = "cbbWhitelistCloudResult";
            this.cbbWhitelistCloudResult.Size = new System.Drawing.Size(150, 21);
            this.cbbWhitelistCloudResult.TabIndex = 71;
            this.cbbWhitelistCloudResult.Text = "Trusted";
            this.cbbWhitelistCloudResult.TextChanged += new System.EventHandler(this.cbbWhitelistCloudResult_SelectedIndexChanged);
            this.cbbWhitelistCloudResult.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbbWhitelistCloudResult_KeyPress);
            // 
            // lbWhitelistCloudResultEqualTo
            // 
            this.lbWhitelistCloudResultEqualTo.AutoSize = true;
            this.lbWhitelistCloudResultEqualTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbWhitelistCloudResultEqualTo.ForeColor = System.Drawing.Color.White;
            this.lbWhitelistCloudResultEqualTo.Location = new System.Drawing.Point(13, 38);
            this.lbWhitelistCloudResultEqualTo.Name = "lbWhitelistCloudResultEqualTo";
            this.lbWhitelistCloudResultEqualTo.Size = new System.Drawing.Size(203, 13);
            this.lbWhitelistCloudResultEqualTo.TabIndex = 32;
            this.lbWhitelistCloudResultEqualTo.Text = "Whitelist Cloud Scan results \"Equal To\"";
            // 
            // lbWhitelistCloudScanFileInsight
            // 
            this.lbWhitelistCloudScanFileInsight.AutoSize = true;
            this.lbWhitelistCloudScanFileInsight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbWhitelistCloudScanFileInsight.ForeColor = System.Drawing.Color.White;
            this.lbWhitelistCloudScanFileInsight.Location = new System.Drawing.Point(10, 10);
            this.lbWhitelistCloudScanFileInsight.Name = "lbWhitelistCloudScanFileInsight";
            this.lbWhitelistCloudScanFileInsight.Size = new System.Drawing.Size(114, 15);
            this.lbWhitelistCloudScanFileInsight.TabIndex = 70;
            this.lbWhitelistCloudScanFileInsight.Text = "Whitelist Cloud Scan";
            // 
            // ScrollPanelTimer
            // 
            this.ScrollPanelTimer.Interval = 15;
            this.ScrollPanelTimer.Tick += new System.EventHandler(this.ScrollPanelTimer_Tick);
            // 
            // pnElement2
            // 
            this.pnElement2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnElement2.Controls.Add(this.cbAllDigitalSignatures);
            this.pnElement2.Controls.Add(this.lbDigitalSignatureThumbprint);
            this.pnElement2.Controls.Add(this.cbDigitalSignatureVerified);
            this.pnElement2.Controls.Add(this.cbDigitalSignatureValid);
            this.pnElement2.Controls.Add(this.txtSignerThumbprint);
            this.pnElement2.Controls.Add(this.txtSignerName);
            this.pnElement2.Controls.Add(this.lbDigitalSignatureSigner);
            this.pnElement2.Location = new System.Drawing.Point(550, 0);
            this.pnElement2.Name = "pnElement2";
            this.pnElement2.Size = new System.Drawing.Size(550, 129);
            this.pnElement2.TabIndex = 32;
            this.pnElement2.Paint += new System.Windows.Forms.PaintEventHandler(this.pnElement2_Paint);
            // 
            // cbAllDigitalSignatures
            // 
            this.cbAllDigitalSignatures.AutoSize = true;
            this.cbAllDigitalSignatures.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbAllDigitalSignatures.ForeColor = System.Drawing.Color.White;
            this.cbAllDigitalSignatures.Location = new System.Drawing.Point(388, 37);
            this.cbAllDigitalSignatures.Name = "cbAllDigitalSignatures";
            this.cbAllDigitalSignatures.Size = new System.Drawing.Size(97, 17);
            this.cbAllDigitalSignatures.TabIndex = 15;
            this.cbAllDigitalSignatures.Text = "All Signatures";
            this.cbAllDigitalSignatures.UseVisualStyleBackColor = true;
            this.cbAllDigitalSignatures.CheckedChanged += new System.EventHandler(this.cbAllDigitalSignatures_CheckedChanged);
            // 
            // lbDigitalSignatureThumbprint
            // 
            this.lbDigitalSignatureThumbprint.AutoSize = true;
            this.lbDigitalSignatureThumbprint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDigitalSignatureThumbprint.ForeColor = System.Drawing.Color.White;
            this.lbDigitalSignatureThumbprint.Location = new System.Drawing.Point(10, 70);
            this.lbDigitalSignatureThumbprint.Name = "lbDigitalSignatureThumbprint";
            this.lbDigitalSignatureThumbprint.Size = new System.Drawing.Size(163, 15);
            this.lbDigitalSignatureThumbprint.TabIndex = 14;
            this.lbDigitalSignatureThumbprint.Text = "Thumbprint \"Contains\"";
            // 
            // cbDigitalSignatureVerified
            // 
            this.cbDigitalSignatureVerified.AutoSize = true;
            this.cbDigitalSignatureVerified.Checked = true;
            this.cbDigitalSignatureVerified.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDigitalSignatureVerified.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbDigitalSignatureVerified.ForeColor = System.Drawing.Color.White;
            this.cbDigitalSignatureVerified.Location = new System.Drawing.Point(388, 97);
            this.cbDigitalSignatureVerified.Name = "cbDigitalSignatureVerified";
            this.cbDigitalSignatureVerified.Size = new System.Drawing.Size(118, 17);
            this.cbDigitalSignatureVerified.TabIndex = 13;
            this.cbDigitalSignatureVerified.Text = "Signature \"Verified\"";
            this.cbDigitalSignatureVerified.UseVisualStyleBackColor = true;
            this.cbDigitalSignatureVerified.CheckedChanged += new System.EventHandler(this.cbDigitalSignatureValid_CheckedChanged);
            // 
            // cbDigitalSignatureValid
            // 
            this.cbDigitalSignatureValid.AutoSize = true;
            this.cbDigitalSignatureValid.Checked = true;
            this.cbDigitalSignatureValid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDigitalSignatureValid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbDigitalSignatureValid.ForeColor = System.Drawing.Color.White;
            this.cbDigitalSignatureValid.Location = new System.Drawing.Point(388, 67);
            this.cbDigitalSignatureValid.Name = "cbDigitalSignatureValid";
            this.cbDigitalSignatureValid.Size = new System.Drawing.Size(104, 17);
            this.cbDigitalSignatureValid.TabIndex = 12;
            this.cbDigitalSignatureValid.Text = "Signature Valid";
            this.cbDigitalSignatureValid.UseVisualStyleBackColor = true;
            this.cbDigitalSignatureValid.CheckedChanged += new System.EventHandler(this.cbDigitalSignatureValid_CheckedChanged);
            // 
            // txtSignerThumbprint
            // 
            this.txtSignerThumbprint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.txtSignerThumbprint.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSignerThumbprint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSignerThumbprint.ForeColor = System.Drawing.Color.White;
            this.txtSignerThumbprint.Location = new System.Drawing.Point(13, 95);
            this.txtSignerThumbprint.Name = "txtSignerThumbprint";
            this.txtSignerThumbprint.Size = new System.Drawing.Size(348, 18);
            this.txtSignerThumbprint.TabIndex = 11;
            this.txtSignerThumbprint.TextChanged += new System.EventHandler(this.txtSignerName_TextChanged);
            // 
            // txtSignerName
            // 
            this.txtSignerName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.txtSignerName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSignerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSignerName.ForeColor = System.Drawing.Color.White;
            this.txtSignerName.Location = new System.Drawing.Point(13, 35);
            this.txtSignerName.Name = "txtSignerName";
            this.txtSignerName.Size = new System.Drawing.Size(348, 18);
            this.txtSignerName.TabIndex = 10;
            this.txtSignerName.TextChanged += new System.EventHandler(this.txtSignerName_TextChanged);
            // 
            // lbDigitalSignatureSigner
            // 
            this.lbDigitalSignatureSigner.AutoSize = true;
            this.lbDigitalSignatureSigner.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDigitalSignatureSigner.ForeColor = System.Drawing.Color.White;
            this.lbDigitalSignatureSigner.Location = new System.Drawing.Point(10, 10);
            this.lbDigitalSignatureSigner.Name = "lbDigitalSignatureSigner";
            this.lbDigitalSignatureSigner.Size = new System.Drawing.Size(133, 15);
            this.lbDigitalSignatureSigner.TabIndex = 9;
            this.lbDigitalSignatureSigner.Text = "Signer \"Contains\"";
            // 
            // pnElement3
            // 
            this.pnElement3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnElement3.Controls.Add(this.lbUnSafeElneNor);
            this.pnElement3.Controls.Add(this.cbOverrideElneNor);
            this.pnElement3.Controls.Add(this.lbElneNorFileInsight);
            this.pnElement3.Controls.Add(this.lbSafeElneNor);
            this.pnElement3.Controls.Add(this.lbElneNorLessMoreThan);
            this.pnElement3.Controls.Add(this.lbElneNorValue);
            this.pnElement3.Controls.Add(this.tbElneNor);
            this.pnElement3.Location = new System.Drawing.Point(550, 130);
            this.pnElement3.Name = "pnElement3";
            this.pnElement3.Size = new System.Drawing.Size(550, 129);
            this.pnElement3.TabIndex = 38;
            // 
            // lbElneNorValue
            // 
            this.lbElneNorValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbElneNorValue.AutoSize = true;
            this.lbElneNorValue.BackColor = System.Drawing.Color.Transparent;
            this.lbElneNorValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbElneNorValue.ForeColor = System.Drawing.Color.White;
            this.lbElneNorValue.Location = new System.Drawing.Point(370, 57);
            this.lbElneNorValue.Margin = new System.Windows.Forms.Padding(0);
            this.lbElneNorValue.Name = "lbElneNorValue";
            this.lbElneNorValue.Size = new System.Drawing.Size(19, 13);
            this.lbElneNorValue.TabIndex = 67;
            this.lbElneNorValue.Text = "33";
            this.lbElneNorValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbElneNor
            // 
            this.tbElneNor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(42)))), ((int)(((byte)(51)))));
            this.tbElneNor.Location = new System.Drawing.Point(220, 33);
            this.tbElneNor.Maximum = 100;
            this.tbElneNor.Name = "tbElneNor";
            this.tbElneNor.Size = new System.Drawing.Size(300, 45);
            this.tbElneNor.TabIndex = 15;
            this.tbElneNor.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbElneNor.Value = 33;
            this.tbElneNor.Scroll += new System.EventHandler(this.tbFileInsight_Scroll);
            this.tbElneNor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbScoreFileInsight_MouseUp);
            // 
            // cbAutoForward
            // 
            this.cbAutoForward.AutoSize = true;
            this.cbAutoForward.Checked = true;
            this.cbAutoForward.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAutoForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbAutoForward.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(42)))), ((int)(((byte)(51)))));
            this.cbAutoForward.Location = new System.Drawing.Point(13, 440);
            this.cbAutoForward.Name = "cbAutoForward";
            this.cbAutoForward.Size = new System.Drawing.Size(97, 17);
            this.cbAutoForward.TabIndex = 34;
            this.cbAutoForward.Text = "Auto Forward";
            this.cbAutoForward.UseVisualStyleBackColor = true;
            // 
            // pnElement5
            // 
            this.pnElement5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnElement5.Controls.Add(this.txtRulePathFinal);
            this.pnElement5.Controls.Add(this.lbFinish);
            this.pnElement5.Controls.Add(this.cbEnableRule);
            this.pnElement5.Controls.Add(this.cbOverrideCustomFolders);
            this.pnElement5.Location = new System.Drawing.Point(550, 390);
            this.pnElement5.Name = "pnElement5";
            this.pnElement5.Size = new System.Drawing.Size(550, 129);
            this.pnElement5.TabIndex = 37;
            this.pnElement5.Paint += new System.Windows.Forms.PaintEventHandler(this.pnElement5_Paint);
            // 
            // lbFinish
            // 
            this.lbFinish.AutoSize = true;
            this.lbFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbFinish.ForeColor = System.Drawing.Color.White;
            this.lbFinish.Location = new System.Drawing.Point(10, 10);
            this.lbFinish.Name = "lbFinish";
            this.lbFinish.Size = new System.Drawing.Size(38, 13);
            this.lbFinish.TabIndex = 17;
            this.lbFinish.Text = "Finish";
            // 
            // cbEnableRule
            // 
            this.cbEnableRule.AutoSize = true;
            this.cbEnableRule.Checked = true;
            this.cbEnableRule.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEnableRule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbEnableRule.ForeColor = System.Drawing.Color.White;
            this.cbEnableRule.Location = new System.Drawing.Point(13, 75);
            this.cbEnableRule.Name = "cbEnableRule";
            this.cbEnableRule.Size = new System.Drawing.Size(87, 17);
            this.cbEnableRule.TabIndex = 16;
            this.cbEnableRule.Text = "Enable Rule";
            this.cbEnableRule.UseVisualStyleBackColor = true;
            // 
            // cbOverrideCustomFolders
            // 
            this.cbOverrideCustomFolders.AutoSize = true;
            this.cbOverrideCustomFolders.Checked = true;
            this.cbOverrideCustomFolders.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbOverrideCustomFolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cbOverrideCustomFolders.ForeColor = System.Drawing.Color.White;
            this.cbOverrideCustomFolders.Location = new System.Drawing.Point(13, 52);
            this.cbOverrideCustomFolders.Name = "cbOverrideCustomFolders";
            this.cbOverrideCustomFolders.Size = new System.Drawing.Size(282, 17);
            this.cbOverrideCustomFolders.TabIndex = 15;
            this.cbOverrideCustomFolders.Text = "Override detected Custom Folder e.g. \"My Pictures\"";
            this.cbOverrideCustomFolders.UseVisualStyleBackColor = true;
            // 
            // pnRulesWizard
            // 
            this.pnRulesWizard.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnRulesWizard.BackgroundImage = global::CyberLock.Properties.Resources.bluerules;
            this.pnRulesWizard.Controls.Add(this.pnNext);
            this.pnRulesWizard.Controls.Add(this.pnDone);
            this.pnRulesWizard.Controls.Add(this.pnDenyWrite);
            this.pnRulesWizard.Controls.Add(this.pnPrevious);
            this.pnRulesWizard.Controls.Add(this.lbRuleWarning);
            this.pnRulesWizard.Controls.Add(this.btnXRules);
            this.pnRulesWizard.Controls.Add(this.lbToggleHeader);
            this.pnRulesWizard.Controls.Add(this.lbRule);
            this.pnRulesWizard.Controls.Add(this.lbProcessPathRules);
            this.pnRulesWizard.Controls.Add(this.lbParentProcessPathRules);
            this.pnRulesWizard.Controls.Add(this.pbFolderRules);
            this.pnRulesWizard.Controls.Add(this.pbFolderParentRules);
            this.pnRulesWizard.Controls.Add(this.pnElement1);
            this.pnRulesWizard.Controls.Add(this.pnPreviousPlaceholder);
            this.pnRulesWizard.Location = new System.Drawing.Point(0, 0);
            this.pnRulesWizard.Name = "pnRulesWizard";
            this.pnRulesWizard.Size = new System.Drawing.Size(550, 350);
            this.pnRulesWizard.TabIndex = 36;
            this.pnRulesWizard.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnRulesWizard_MouseDown);
            this.pnRulesWizard.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnRulesWizard_MouseMove);
            this.pnRulesWizard.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnRulesWizard_MouseUp);
            // 
            // pnNext
            // 
            this.pnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnNext.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnNext.Controls.Add(this.lbNext);
            this.pnNext.Controls.Add(this.pbNext);
            this.pnNext.Location = new System.Drawing.Point(366, 283);
            this.pnNext.Name = "pnNext";
            this.pnNext.Size = new System.Drawing.Size(184, 67);
            this.pnNext.TabIndex = 95;
            this.pnNext.Click += new System.EventHandler(this.btnNext_Click);
            this.pnNext.MouseEnter += new System.EventHandler(this.Next_MouseEnter);
            this.pnNext.MouseLeave += new System.EventHandler(this.Next_MouseLeave);
            // 
            // lbNext
            // 
            this.lbNext.AutoSize = true;
            this.lbNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbNext.ForeColor = System.Drawing.Color.White;
            this.lbNext.Location = new System.Drawing.Point(60, 21);
            this.lbNext.MaximumSize = new System.Drawing.Size(115, 25);
            this.lbNext.Name = "lbNext";
            this.lbNext.Size = new System.Drawing.Size(60, 25);
            this.lbNext.TabIndex = 93;
            this.lbNext.Text = "Next";
            this.lbNext.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbNext.Click += new System.EventHandler(this.btnNext_Click);
            this.lbNext.MouseEnter += new System.EventHandler(this.Next_MouseEnter);
            // 
            // pbNext
            // 
            this.pbNext.BackColor = System.Drawing.Color.Transparent;
            this.pbNext.BackgroundImage = global::CyberLock.Properties.Resources.iconnext;
            this.pbNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbNext.Location = new System.Drawing.Point(14, 14);
            this.pbNext.Name = "pbNext";
            this.pbNext.Size = new System.Drawing.Size(40, 40);
            this.pbNext.TabIndex = 91;
            this.pbNext.TabStop = false;
            this.pbNext.Click += new System.EventHandler(this.btnNext_Click);
            this.pbNext.MouseEnter += new System.EventHandler(this.Next_MouseEnter);
            // 
            // pnDone
            // 
            this.pnDone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnDone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnDone.Controls.Add(this.lbDone);
            this.pnDone.Controls.Add(this.pbDone);
            this.pnDone.Location = new System.Drawing.Point(366, 283);
            this.pnDone.Name = "pnDone";
            this.pnDone.Size = new System.Drawing.Size(184, 67);
            this.pnDone.TabIndex = 96;
            this.pnDone.Click += new System.EventHandler(this.pnDone_Click);
            this.pnDone.MouseEnter += new System.EventHandler(this.Done_MouseEnter);
            this.pnDone.MouseLeave += new System.EventHandler(this.Done_MouseLeave);
            // 
            // lbDone
            // 
            this.lbDone.AutoSize = true;
            this.lbDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDone.ForeColor = System.Drawing.Color.White;
            this.lbDone.Location = new System.Drawing.Point(60, 21);
            this.lbDone.MaximumSize = new System.Drawing.Size(115, 25);
            this.lbDone.Name = "lbDone";
            this.lbDone.Size = new System.Drawing.Size(58, 25);
            this.lbDone.TabIndex = 93;
            this.lbDone.Text = "Done";
            this.lbDone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbDone.Click += new System.EventHandler(this.pnDone_Click);
            this.lbDone.MouseEnter += new System.EventHandler(this.Done_MouseEnter);
            // 
            // pbDone
            // 
            this.pbDone.BackColor = System.Drawing.Color.Transparent;
            this.pbDone.BackgroundImage = global::CyberLock.Properties.Resources.iconcheck;
            this.pbDone.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbDone.Location = new System.Drawing.Point(14, 14);
            this.pbDone.Name = "pbDone";
            this.pbDone.Size = new System.Drawing.Size(40, 40);
            this.pbDone.TabIndex = 91;
            this.pbDone.TabStop = false;
            this.pbDone.Click += new System.EventHandler(this.pnDone_Click);
            this.pbDone.MouseEnter += new System.EventHandler(this.Done_MouseEnter);
            // 
            // pnDenyWrite
            // 
            this.pnDenyWrite.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnDenyWrite.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnDenyWrite.Controls.Add(this.lbDenyWrite);
            this.pnDenyWrite.Controls.Add(this.pbDenyWrite);
            this.pnDenyWrite.Location = new System.Drawing.Point(183, 283);
            this.pnDenyWrite.Name = "pnDenyWrite";
            this.pnDenyWrite.Size = new System.Drawing.Size(184, 67);
            this.pnDenyWrite.TabIndex = 94;
            this.pnDenyWrite.Click += new System.EventHandler(this.btnCancel_Click);
            this.pnDenyWrite.MouseEnter += new System.EventHandler(this.DenyWrite_MouseEnter);
            this.pnDenyWrite.MouseLeave += new System.EventHandler(this.DenyWrite_MouseLeave);
            // 
            // lbDenyWrite
            // 
            this.lbDenyWrite.AutoSize = true;
            this.lbDenyWrite.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDenyWrite.ForeColor = System.Drawing.Color.White;
            this.lbDenyWrite.Location = new System.Drawing.Point(60, 21);
            this.lbDenyWrite.MaximumSize = new System.Drawing.Size(115, 25);
            this.lbDenyWrite.Name = "lbDenyWrite";
            this.lbDenyWrite.Size = new System.Drawing.Size(84, 25);
            this.lbDenyWrite.TabIndex = 93;
            this.lbDenyWrite.Text = "Deny Write";
            this.lbDenyWrite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbDenyWrite.Click += new System.EventHandler(this.btnCancel_Click);
            this.lbDenyWrite.MouseEnter += new System.EventHandler(this.DenyWrite_MouseEnter);
            // 
            // pbDenyWrite
            // 
            this.pbDenyWrite.BackColor = System.Drawing.Color.Transparent;
            this.pbDenyWrite.BackgroundImage = global::CyberLock.Properties.Resources.icondonot;
            this.pbDenyWrite.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbDenyWrite.Location = new System.Drawing.Point(14, 14);
            this.pbDenyWrite.Name = "pbDenyWrite";
            this.pbDenyWrite.Size = new System.Drawing.Size(40, 40);
            this.pbDenyWrite.TabIndex = 91;
            this.pbDenyWrite.TabStop = false;
            this.pbDenyWrite.Click += new System.EventHandler(this.btnCancel_Click);
            this.pbDenyWrite.MouseEnter += new System.EventHandler(this.DenyWrite_MouseEnter);
            // 
            // pnPrevious
            // 
            this.pnPrevious.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnPrevious.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnPrevious.Controls.Add(this.lbPrevious);
            this.pnPrevious.Controls.Add(this.pbPrevious);
            this.pnPrevious.Location = new System.Drawing.Point(0, 283);
            this.pnPrevious.Name = "pnPrevious";
            this.pnPrevious.Size = new System.Drawing.Size(184, 67);
            this.pnPrevious.TabIndex = 95;
            this.pnPrevious.Visible = false;
            this.pnPrevious.Click += new System.EventHandler(this.btnFinish_Click);
            this.pnPrevious.MouseEnter += new System.EventHandler(this.Previous_MouseEnter);
            this.pnPrevious.MouseLeave += new System.EventHandler(this.Previous_MouseLeave);
            // 
            // lbPrevious
            // 
            this.lbPrevious.AutoSize = true;
            this.lbPrevious.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbPrevious.ForeColor = System.Drawing.Color.White;
            this.lbPrevious.Location = new System.Drawing.Point(60, 21);
            this.lbPrevious.MaximumSize = new System.Drawing.Size(115, 25);
            this.lbPrevious.Name = "lbPrevious";
            this.lbPrevious.Size = new System.Drawing.Size(104, 25);
            this.lbPrevious.TabIndex = 93;
            this.lbPrevious.Text = "Previous";
            this.lbPrevious.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbPrevious.Click += new System.EventHandler(this.btnFinish_Click);
            this.lbPrevious.MouseEnter += new System.EventHandler(this.Previous_MouseEnter);
            // 
            // pbPrevious
            // 
            this.pbPrevious.BackColor = System.Drawing.Color.Transparent;
            this.pbPrevious.BackgroundImage = global::CyberLock.Properties.Resources.iconprevious;
            this.pbPrevious.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbPrevious.Location = new System.Drawing.Point(14, 14);
            this.pbPrevious.Name = "pbPrevious";
            this.pbPrevious.Size = new System.Drawing.Size(40, 40);
            this.pbPrevious.TabIndex = 91;
            this.pbPrevious.TabStop = false;
            this.pbPrevious.Click += new System.EventHandler(this.btnFinish_Click);
            this.pbPrevious.MouseEnter += new System.EventHandler(this.Previous_MouseEnter);
            // 
            // pnPreviousPlaceholder
            // 
            this.pnPreviousPlaceholder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.pnPreviousPlaceholder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnPreviousPlaceholder.Location = new System.Drawing.Point(0, 283);
            this.pnPreviousPlaceholder.Name = "pnPreviousPlaceholder";
            this.pnPreviousPlaceholder.Size = new System.Drawing.Size(184, 67);
            this.pnPreviousPlaceholder.TabIndex = 97;
            // 
            // txtRulePath
            // 
            this.txtRulePath.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.txtRulePath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRulePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRulePath.ForeColor = System.Drawing.Color.White;
            this.txtRulePath.Location = new System.Drawing.Point(13, 97);
            this.txtRulePath.Name = "txtRulePath";
            this.txtRulePath.Size = new System.Drawing.Size(524, 18);
            this.txtRulePath.TabIndex = 36;
            this.txtRulePath.DoubleClick += new System.EventHandler(this.btnBrowsePath_Click);
            // 
            // txtRulePathFinal
            // 
            this.txtRulePathFinal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(34)))), ((int)(((byte)(46)))));
            this.txtRulePathFinal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtRulePathFinal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRulePathFinal.ForeColor = System.Drawing.Color.White;
            this.txtRulePathFinal.Location = new System.Drawing.Point(13, 97);
            this.txtRulePathFinal.Name = "txtRulePathFinal";
            this.txtRulePathFinal.Size = new System.Drawing.Size(524, 18);
            this.txtRulePathFinal.TabIndex = 37;
            // 
            // RulesWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(550, 350);
            this.ControlBox = false;
            this.Controls.Add(this.pnElement4);
            this.Controls.Add(this.pnElement2);
            this.Controls.Add(this.pnElement3);
            this.Controls.Add(this.cbAutoForward);
            this.Controls.Add(this.pnElement5);
            this.Controls.Add(this.pnRulesWizard);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RulesWizard";
            this.Opacity = 0D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CyberLock";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.Load_RulesWizard);
            this.Shown += new System.EventHandler(this.Shown_RulesWizard);
            ((System.ComponentModel.ISupportInitialize)(this.pbFolderRules)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbFolderParentRules)).EndInit();
            this.pnElement1.ResumeLayout(false);
            this.pnElement1.PerformLayout();
            this.pnElement4.ResumeLayout(false);
            this.pnElement4.PerformLayout();
            this.pnElement2.ResumeLayout(false);
            this.pnElement2.PerformLayout();
            this.pnElement3.ResumeLayout(false);
            this.pnElement3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbElneNor)).EndInit();
            this.pnElement5.ResumeLayout(false);
            this.pnElement5.PerformLayout();
            this.pnRulesWizard.ResumeLayout(false);
            this.pnNext.ResumeLayout(false);
            this.pnNext.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNext)).EndInit();
            this.pnDone.ResumeLayout(false);
            this.pnDone.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDone)).EndInit();
            this.pnDenyWrite.ResumeLayout(false);
            this.pnDenyWrite.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDenyWrite)).EndInit();
            this.pnPrevious.ResumeLayout(false);
            this.pnPrevious.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPrevious)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
