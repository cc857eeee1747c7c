/*
 * Runs a Windows Forms wizard that either pre-fills a new rule from a detected process or loads an
 * existing rule for editing. The constructor picks the ruleset and then fills the controls. It
 * chooses a branch by comparing the incoming action with values from df.cfj. Publisher text is
 * split on '|' into signer fields, and those fields drive the signature label colour and wording.
 * On close, the form raises two static events so that other windows can reload their rule lists
 * and ruleset choices.
 */
using LandeRen.API;
using CyberLock.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace CyberLock
{
	internal partial class RulesWizard : Form
	{
		/// <summary>
		/// The container supplies the detected process and the requested action; _RuleItem is read
		/// only on the edit branch.
		/// </summary>
		internal RulesWizard(ProcessContainer _VariableContainer, RulesItem _RuleItem)
		{
			this.utilities = new Utilities();
			// With no ruleset chosen, the name falls back to resource "Str60" and is saved through
			// VSSettings, so later reads see the same name.
			if (string.IsNullOrEmpty(LocalSettings._CurrentRuleset))
			{
				LocalSettings._CurrentRuleset = CurrentData.RM.GetString("Str60");
				VSSettings.SetStringItem("CurrentRuleset", LocalSettings._CurrentRuleset);
			}
			this.currentRuleset = LocalSettings._CurrentRuleset;
			// The index is looked up after the fallback, so it always uses the name stored just
			// above.
			this.currentRuleIndex = CurrentData.GetCurrentRuleIndex(LocalSettings._CurrentRuleset);
			this.signerName = string.Empty;
			this.signerThumbprint = string.Empty;
			// The wizard starts at step 1, and new rules start enabled.
			this.currentStep = 1;
			this.ruleEnabled = true;
			try
			{
				// Every control accessed below is created here; if this throws, the catch block
				// logs the error and the form stays unconfigured.
				this.InitializeComponent();
				this.SetBackground();
				// The outer test separates pre-filling from a process (first block) from loading a
				// stored rule (else block).
				if (!_VariableContainer.ruleAction.Equals(df.cfj("Lock", 3)))
				{
					this.newProcess = _VariableContainer.newProcess;
					this.ruleAction = _VariableContainer.ruleAction;
					if (this.ruleAction.Equals(df.cfj("Ignore", 3)) || this.ruleAction.Equals(df.cfj("Let", 0)))
					{
						// Without a known process path, the rule type and path boxes are left
						// untouched; only the action is set.
						if (!string.IsNullOrEmpty(this.newProcess.ProcessPath))
						{
							this.cbbRuleType.Text = CurrentData.RM.GetString(df.cfj("ProcessFolder_Text", 8));
							this.ruleType = NewProcessHandler.CyberLockRuleType.Folder;
							// GetDirectoryName strips the file part, so C:\Tools\app.exe becomes
							// C:\Tools.
							this.txtRulePath.Text = Path.GetDirectoryName(this.newProcess.ProcessPath);
						}
						// The action becomes Allow_ whether or not a path was found.
						this.cbbAction.Text = CurrentData.RM.GetString(NewProcessHandler.CyberLockRuleAction.Allow_);
						this.ruleAction = NewProcessHandler.CyberLockRuleAction.Allow_;
					}
					else if (this.ruleAction.Equals(df.cfj("Lock", 2)))
					{
						if (!string.IsNullOrEmpty(this.newProcess.ProcessPath))
						{
							this.cbbRuleType.Text = CurrentData.RM.GetString(df.cfj("ProcessParentFolder_Text", 4));
							this.ruleType = df.cfj("File", 2);
							this.txtRulePath.Text = Path.GetDirectoryName(this.newProcess.ProcessPath);
						}
						this.cbbAction.Text = CurrentData.RM.GetString(df.cfj("Ignore", 0));
						this.ruleAction = df.cfj("Lock", 4);
						// The red background marks a rule whose action is not Allow_.
						this.pnRulesWizard.BackgroundImage = Resources.redrules;
					}
					else if (this.ruleAction.Equals(df.cfj("Lock", 2)))
					{
						this.cbbRuleType.Text = CurrentData.RM.GetString(df.cfj("ProcessPath_Text", 7));
						this.ruleType = df.cfj("Hash", 1);
						this.cbbCyberLockMode.Text = CurrentData.RM.GetString(df.cfj("Lock", 0));
						// In this branch the signature, cloud scan and cbElneNor options are
						// switched off and unchecked before ruleMode is set to 1.
						this.cbDigitalSignature.Enabled = false;
						this.cbWhitelistCloudScan.Checked = false;
						this.cbWhitelistCloudScan.Enabled = false;
						this.cbElneNor.Checked = false;
						this.cbElneNor.Enabled = false;
						// Here the full process path is used, not its folder.
						this.txtRulePath.Text = this.newProcess.ProcessPath;
						this.ruleMode = 1;
						this.cbbAction.Text = CurrentData.RM.GetString(df.cfj("Lock", 5));
						this.ruleAction = df.cfj("Lock", 0);
					}
					else if (this.ruleAction.Equals(df.cfj("Lock", 5)))
					{
						this.cbbRuleType.Text = CurrentData.RM.GetString(df.cfj("ProcessName_Text", 6));
						this.ruleType = df.cfj("Name", 7);
						this.cbbCyberLockMode.Text = CurrentData.RM.GetString(df.cfj("Lock", 0));
						this.cbDigitalSignature.Enabled = false;
						this.txtRulePath.Text = this.newProcess.ProcessPath;
						this.cbbAction.Text = CurrentData.RM.GetString(df.cfj("Ignore", 8));
						this.ruleAction = df.cfj("Ignore", 6);
					}
					// All pre-fill branches converge here: signer fields come from the process
					// publisher, and lbRule copies the action shown in the combo box.
					this.RefreshToggleDigitalSignatureControls(this.newProcess.ProcessPublisher);
					this.lbRule.Text = this.cbbAction.Text;
				}
				else
				{
					if (_VariableContainer.ruleAction.Equals(df.cfj("Lock", 2)))
					{
						// Edit mode takes its action and type from the stored rule. The red
						// background again marks any action other than Allow_.
						this.editRuleItem = _RuleItem;
						this.ruleAction = this.editRuleItem.Action;
						if (this.ruleAction != NewProcessHandler.CyberLockRuleAction.Allow_)
						{
							this.pnRulesWizard.BackgroundImage = Resources.redrules;
						}
						this.ruleType = this.editRuleItem.RuleType;
						this.isEditMode = true;
						this.RefreshToggleDigitalSignatureControls(this.editRuleItem.ProcessPublisher);
						this.RefreshRuleType();
						this.AddAlertForDigitalSignature();
						// These calls run only after editRuleItem, ruleType and isEditMode have
						// been assigned.
						this.RefreshToggleSettings();
					}
				}
				// The drop-down lists are filled from localized resource strings, after the
				// branches above have set the displayed text.
				this.cbbAction.Items.AddRange(new object[]
				{
					CurrentData.RM.GetString(NewProcessHandler.CyberLockRuleAction.Allow_),
					CurrentData.RM.GetString(NewProcessHandler.CyberLockRuleAction.Block_Silently),
					CurrentData.RM.GetString(NewProcessHandler.CyberLockRuleAction.Block_Silently)
				});
				this.cbbCyberLockMode.Items.AddRange(new object[]
				{
					CurrentData.RM.GetString("CbbCyberLockModeValue2"),
					CurrentData.RM.GetString("CbbCyberLockModeValue3"),
					CurrentData.RM.GetString("CbbCyberLockModeValue4"),
					CurrentData.RM.GetString("CbbCyberLockModeValue5"),
					CurrentData.RM.GetString("CbbCyberLockModeValue6")
				});
				this.cbbWhitelistCloudResult.Items.AddRange(new object[]
				{
					CurrentData.RM.GetString(df.cfj("Lock", 7)),
					CurrentData.RM.GetString(df.cfj("Lock", 4)),
					CurrentData.RM.GetString(df.cfj("Lock", 6)),
					CurrentData.RM.GetString(df.cfj("Lock", 0))
				});
			}
			catch (Exception ex)
			{
				// Any setup failure is logged with its message and stack trace and is not
				// rethrown, so the caller still gets a form.
				DeveloperLog.LogError(df.cfj("ElneNor value changed.", 1) + ex.Message + df.cfj("Least Restricted", 5) + ex.StackTrace);
			}
		}

		/// <summary>
		/// Parses publisher text shaped like thumbprint|name|verified|valid. For example,
		/// "AB12|Signer|True|False" gives thumbprint AB12, name Signer, verified true and valid
		/// false.
		/// </summary>
		private void RefreshToggleDigitalSignatureControls(string _ProcessPublisher)
		{
			try
			{
				// Resetting first means a null or empty publisher clears any values left over from
				// earlier calls.
				this.signerName = string.Empty;
				this.signerThumbprint = string.Empty;
				this.signatureVerified = false;
				this.signatureValid = false;
				if (!string.IsNullOrEmpty(_ProcessPublisher))
				{
					string[] parts = _ProcessPublisher.Split(new char[]
					{
						'|'
					});
					// Splitting a non-empty string yields at least one part, so the thumbprint is
					// set here. Absent later parts keep their reset values.
					if (parts.Length != 0)
					{
						this.signerThumbprint = parts[0];
					}
					if (parts.Length > 1)
					{
						this.signerName = parts[1];
					}
					if (parts.Length > 2)
					{
						bool isVerified;
						// A flag counts as true when it equals the df.cfj value or parses as a
						// true boolean; bool.TryParse ignores case, so "true" also counts.
						this.signatureVerified = (parts[2] == df.cfj("Learn More", 8) || (bool.TryParse(parts[2], out isVerified) && isVerified));
					}
					if (parts.Length > 3)
					{
						bool isValid;
						this.signatureValid = (parts[3] == df.cfj("Lock", 1) || (bool.TryParse(parts[3], out isValid) && isValid));
					}
				}
				this.txtSignerName.Text = this.signerName;
				this.txtSignerThumbprint.Text = this.signerThumbprint;
				// The label is refreshed last so it reflects the flags just parsed.
				this.AddAlertForDigitalSignature();
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(df.cfj("The Rules Wizard has an error with digital Signature.", 2) + ex.Message + df.cfj("System", 1) + ex.StackTrace);
			}
		}

		/// <summary>
		/// Sets the signer label text and colour from the thumbprint, the all-signatures checkbox
		/// and the two signature flags.
		/// </summary>
		private void AddAlertForDigitalSignature()
		{
			try
			{
				// An empty thumbprint or a checked all-signatures box shows the neutral text and
				// skips the flag checks.
				if (this.txtSignerThumbprint.TextLength == 0 || this.cbAllDigitalSignatures.Checked)
				{
					this.lbDigitalSignatureSigner.ForeColor = Colors.LabelColor;
					this.lbDigitalSignatureSigner.Text = CurrentData.RM.GetString(df.cfj("Lock", 7));
					return;
				}
				this.lbDigitalSignatureSigner.ForeColor = Colors.LabelColor;
				// Verified-and-valid and valid-only both use the same resource key.
				if (this.signatureVerified && this.signatureValid)
				{
					this.lbDigitalSignatureSigner.Text = CurrentData.RM.GetString(df.cfj("Lock", 4));
				}
				else if (this.signatureVerified && !this.signatureValid)
				{
					this.lbDigitalSignatureSigner.Text = CurrentData.RM.GetString(df.cfj("Lock", 0));
				}
				else if (!this.signatureVerified && this.signatureValid)
				{
					this.lbDigitalSignatureSigner.Text = CurrentData.RM.GetString(df.cfj("Lock", 4));
				}
				else
				{
					// Red text appears only when the signature is neither verified nor valid.
					this.lbDigitalSignatureSigner.ForeColor = Colors.RedTextColor;
					this.lbDigitalSignatureSigner.Text = CurrentData.RM.GetString(df.cfj("Not Installed", 4));
				}
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError(df.cfj("Rules Wizard has an error with digital signature alert.", 8) + ex.Message + df.cfj("ElneNor Value", 4) + ex.StackTrace);
			}
		}

		/// <summary>
		/// Releases the main window's on-top suppression unless the settings window is still open,
		/// then notifies subscribers.
		/// </summary>
		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			if (!Utilities.IsCyberLockSettingsOpen())
			{
				LocalSettings._DisableMainOnTop = false;
			}
			// Copying the static event to a local before the null check keeps the call working
			// even if a handler unsubscribes in between.
			RulesWizard.RefreshRulesEventHandler refreshRulesEvent = RulesWizard.RefreshRules;
			if (refreshRulesEvent != null)
			{
				refreshRulesEvent();
			}
			RulesWizard.BuildRulesetComboBoxEventHandler buildRulesetComboBoxEvent = RulesWizard.BuildRulesetComboBox;
			if (buildRulesetComboBoxEvent != null)
			{
				buildRulesetComboBoxEvent();
			}
		}

		/// <summary>
		/// These events are static, so subscribers stay attached across every wizard instance until
		/// they remove themselves.
		/// </summary>
		internal static event RulesWizard.RefreshRulesEventHandler RefreshRules;

		internal static event RulesWizard.BuildRulesetComboBoxEventHandler BuildRulesetComboBox;

		private bool isScrolling;

		private int scrollTarget;

		private int scrollStep;

		private IContainer components;

		internal Label lbRuleWarning;

		internal Label lbUnSafeElneNor;

		internal CheckBox cbOverrideElneNor;

		internal Label lbElneNorFileInsight;

		internal Label lbSafeElneNor;

		internal Button btnXRules;

		internal Label lbToggleHeader;

		internal Label lbRule;

		internal Label lbProcessPathRules;

		internal PictureBox pbFolderRules;

		internal PictureBox pbFolderParentRules;

		internal Panel pnElement1;

		internal ComboBox cbbRuleType;

		internal ComboBox cbbAction;

		internal Label lbRulesWizard;

		internal CheckBox cbElneNor;

		internal CheckBox cbWhitelistCloudScan;

		internal CheckBox cbDigitalSignature;

		internal Label lbInclude;

		internal ComboBox cbbCyberLockMode;

		internal Label lbParentProcessPathRules;

		internal Label lbElneNorLessMoreThan;

		internal Panel pnElement4;

		internal ComboBox cbbWhitelistCloudResult;

		internal Label lbWhitelistCloudResultEqualTo;

		internal Label lbWhitelistCloudScanFileInsight;

		internal Timer ScrollPanelTimer;

		internal Panel pnElement2;

		internal CheckBox cbAllDigitalSignatures;

		internal Label lbDigitalSignatureThumbprint;

		internal CheckBox cbDigitalSignatureVerified;

		internal CheckBox cbDigitalSignatureValid;

		internal TextBox txtSignerThumbprint;

		internal TextBox txtSignerName;

		internal Label lbDigitalSignatureSigner;

		internal Panel pnElement3;

		internal Label lbElneNorValue;

		internal TrackBar tbElneNor;

		internal CheckBox cbAutoForward;

		internal Panel pnElement5;

		internal Label lbFinish;

		internal CheckBox cbEnableRule;

		internal CheckBox cbOverrideCustomFolders;

		internal Panel pnRulesWizard;

		private Panel pnDone;

		private Label lbDone;

		private PictureBox pbDone;

		private Panel pnPrevious;

		private Label lbPrevious;

		private PictureBox pbPrevious;

		private Panel pnNext;

		private Label lbNext;

		private PictureBox pbNext;

		private Panel pnDenyWrite;

		private Label lbDenyWrite;

		private PictureBox pbDenyWrite;

		private Panel pnPreviousPlaceholder;

		internal TextBox txtRulePath;

		internal TextBox txtRulePathFinal;

		private Utilities utilities;

		private ProcessItem newProcess;

		private RulesItem ruleItem;

		/// <summary>
		/// Set only by RefreshToggleDigitalSignatureControls, and read by
		/// AddAlertForDigitalSignature to choose the label.
		/// </summary>
		private bool signatureVerified;

		private bool signatureValid;

		/// <summary>
		/// Holds the action as a string; it is compared both with df.cfj results and with
		/// NewProcessHandler.CyberLockRuleAction constants.
		/// </summary>
		private string ruleAction;

		private string currentRuleset;

		/// <summary>
		/// The index of currentRuleset, obtained from CurrentData when the form is constructed.
		/// </summary>
		private int currentRuleIndex;

		private int selectedRuleIndex;

		/// <summary>
		/// Assigned from CyberLockRuleType, df.cfj values or the edited rule, depending on the
		/// constructor branch.
		/// </summary>
		private string ruleType;

		private string rulePath;

		private int elementHeight;

		private int elementTop;

		private int panelTop;

		private int panelHeight;

		private string signerName;

		/// <summary>
		/// An empty value makes AddAlertForDigitalSignature show the neutral label, because it
		/// checks the text box that mirrors this field.
		/// </summary>
		private string signerThumbprint;

		private int elneNorMin;

		private int elneNorMax;

		private int elneNorThreshold;

		private int whitelistCloudResult;

		private double elneNorScore;

		private int scrollStart;

		private int scrollEnd;

		private int scrollPosition;

		/// <summary>
		/// Set to 1 only in the constructor branch that disables the signature and cloud options.
		/// </summary>
		private int ruleMode;

		/// <summary>
		/// Assigned only on the edit branch; it stays null when the form pre-fills from a process.
		/// </summary>
		private RulesItem editRuleItem;

		/// <summary>
		/// True only after a stored rule has been loaded in the constructor.
		/// </summary>
		private bool isEditMode;

		private int ruleId;

		/// <summary>
		/// Initialized to 1 in the constructor.
		/// </summary>
		private int currentStep;

		/// <summary>
		/// Initialized to true in the constructor.
		/// </summary>
		private bool ruleEnabled;

		private string processName;

		private string processPath;

		private string parentProcessPath;

		private string processHash;
	}
}
