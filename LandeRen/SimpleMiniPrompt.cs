/*
 * Shows a prompt about a flagged process, with its details, a countdown that can start closing the
 * form, an optional model-analysis verdict and a rich-text details pane with clickable path and
 * hash links. The constructor copies the container's flags and starts the details, and the
 * countdown is driven by CountdownTick. StartModelAnalysis awaits the analysis on the thread pool,
 * sets analysisCompleted, then marshals the result to ShowAnalysisResult on the UI thread.
 * ShowAnalysisResult colours the labels by score and appends token, path, size and publisher text.
 * AppendPathAndHashLinks records character ranges in rtbDetails, and rtbDetails_MouseClick tests
 * clicks against those ranges.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CyberLock.Properties;
namespace CyberLock;

internal partial class SimpleMiniPrompt : System.Windows.Forms.Form
{
        internal Main _Main;

	private double currentOpacity;

	/// <summary>
	/// Seconds left on the countdown, starting at the user's display time; CountdownTick decrements
	/// it, and both pausing and a shown analysis result reset it.
	/// </summary>
	private int remainingSeconds;

	private bool showingMoreInfo;

	/// <summary>
	/// While true, each countdown tick resets remainingSeconds to the full display time instead of
	/// decrementing it.
	/// </summary>
	private bool countdownPaused;

	private ProcessContainer processContainer;

	private bool allows;

	private int userManuallyAllowed;

	private int userFalsePositive;

	/// <summary>
	/// Set by the background task in StartModelAnalysis; it gates the countdown for Sirius file
	/// types and the early return in ShowAnalysisResult.
	/// </summary>
	private bool analysisCompleted;

	private bool siriusEvaluated;

	private AIThinkingControl thinkingControl;

	/// <summary>
	/// The link fields hold the real targets plus half-open [start, end) character ranges in
	/// rtbDetails, written by AppendPathAndHashLinks and read on mouse clicks.
	/// </summary>
	private string virusTotalUrl;

	private string processPathLink;

	private int virusTotalLinkStart;

	private int virusTotalLinkEnd;

	private int pathLinkStart;

	private int pathLinkEnd;

	private System.ComponentModel.IContainer components;

	internal System.Windows.Forms.Label lbAutoCloseMiniPrompt;

	internal System.Windows.Forms.Label lbMessage;

	private System.Windows.Forms.Timer fadeTimer;

	internal System.Windows.Forms.Label lbAllow;

	internal System.Windows.Forms.Label lbMoreInfo;

	private System.Windows.Forms.Button btnClose;

	private System.Windows.Forms.PictureBox pbBlockedItemIcon;

	internal System.Windows.Forms.Label lbBlockedItem;

	internal System.Windows.Forms.Label lbProcessPath;

	internal System.Windows.Forms.Label lbProcessHash;

	internal System.Windows.Forms.Label lbFileSize;

	internal System.Windows.Forms.Label lbPublisher;

	internal System.Windows.Forms.Label lbDigitalSignatureVerified;

	internal System.Windows.Forms.Label lbParentProcess;

	internal System.Windows.Forms.Label lbParentProcessPath;

	internal System.Windows.Forms.Label lbCommandLine;

	internal System.Windows.Forms.Label lbProcessHashInfo;

	private System.Windows.Forms.Panel pnlDetails;

	internal System.Windows.Forms.Label lbRuleID;

	private System.Windows.Forms.PictureBox pbSandbox;

	internal System.Windows.Forms.Label lbProcessPathInfo;

	private System.Windows.Forms.Timer countdownTimer;

	internal System.Windows.Forms.Label lbParentProcessPathInfo;

	internal System.Windows.Forms.Label lbAnalyzing;

	internal System.Windows.Forms.Label lbQuarantine;

	private System.Windows.Forms.PictureBox pbLogo;

	private System.Windows.Forms.Button btnMaximize;

	private System.Windows.Forms.PictureBox pbLogoSmall;

	private System.Windows.Forms.RichTextBox rtbDetails;

	private System.Windows.Forms.Panel pnlText;

	internal System.Windows.Forms.Label lbBlock;

	internal System.Windows.Forms.Label lbVerdict;

	internal System.Windows.Forms.Label lbMalwareType;

	internal System.Windows.Forms.Label lbMalwareName;

	internal System.Windows.Forms.Label lbDigitalSignatureVerifiedInfo;

	internal System.Windows.Forms.Label lbPublisherInfo;

	private System.Windows.Forms.Button btnThumbsDown;

	private System.Windows.Forms.Button btnThumbsUp;

	private System.Windows.Forms.Button btnCopy;

	internal System.Windows.Forms.Label lbRecommended;

	internal bool AllowsValue
	{
		get
		{
			return allows;
		}
		set
		{
			allows = value;
		}
	}

	internal int UserManuallyAllowedValue
	{
		get
		{
			return userManuallyAllowed;
		}
		set
		{
			userManuallyAllowed = value;
		}
	}

	internal int UserFalsePositiveValue
	{
		get
		{
			return userFalsePositive;
		}
		set
		{
			userFalsePositive = value;
		}
	}

	internal SimpleMiniPrompt(ProcessContainer _VC)
	{
		// Makes any control access from a non-UI thread throw, which is why the tick and analysis
		// code marshal through BeginInvoke.
		Control.CheckForIllegalCrossThreadCalls = true;
		// If no open form has this name, the lookup yields null and _Main stays null.
		_Main = (Main)Application.OpenForms["Main"];
		InitializeComponent();
		AssignEvents();
		currentOpacity = 1.0;
		remainingSeconds = LocalSettings._UserPromptDisplayTime;
		ApplyGlobalAestheticTheme();
		processContainer = _VC;
		allows = _VC.allows;
		userManuallyAllowed = _VC.newProcess.UserManuallyAllowed;
		userFalsePositive = _VC.newProcess.UserFalsePositive;
		// Runs last, after processContainer and the copied values have been assigned.
		FillProcessDetails();
	}

	/// <summary>
	/// Runs the Sirius evaluation at most once, and only for a Sirius file type whose analysis has
	/// already completed; errors are caught here because an async void handler has no caller to
	/// observe them.
	/// </summary>
	private async void SimpleMiniPrompt_Shown(object sender, EventArgs e)
	{
		try
		{
			if (processContainer.SiriusFileType && analysisCompleted && !siriusEvaluated)
			{
				await EvaluateWithSirius();
			}
			return;
		}
		catch (Exception ex)
		{
			MessageBox.Show(CurrentData.RM.GetString("UnhandledExceptionMessageText") + "\n\n" + ex.Message);
			return;
		}
	}

	private void SimpleMiniPrompt_FormClosing(object sender, FormClosingEventArgs e)
	{
		rtbDetails.MouseClick -= rtbDetails_MouseClick;
	}

	private void StartModelAnalysis(int modelSelection)
	{
		// The analysis task is started on the calling thread; only the wait for its result moves
		// to the thread pool.
		System.Threading.Tasks.Task<(AnalysisService.AnalysisResult, int)> analysisTask = AnalysisService.AnalyzeWithModelSelectionAsync(modelSelection, processContainer.newProcess.ProcessPath, processContainer.newProcess.ProcessHash, processContainer.newProcess.CommandLine.ToString(), processContainer.newProcess.ProcessPublisher, processContainer.newProcess.FileSize, processContainer.newProcess.ParentProcessPath, CurrentData.LLMResultThreshold);
		System.Threading.Tasks.Task.Run(async delegate
		{
			AnalysisService.AnalysisResult analysisResult = (await analysisTask).Item1;
			// Must be set before marshalling, otherwise ShowAnalysisResult's guard would discard
			// the result.
			analysisCompleted = true;
			BeginInvoke(new Action<AnalysisService.AnalysisResult>(ShowAnalysisResult), new object[] { analysisResult });
		});
	}

	/// <summary>
	/// Has the TimerCallback shape, so it may run off the UI thread; every UI call goes through
	/// InvokeRequired.
	/// </summary>
	private void CountdownTick(object state)
	{
		try
		{
			// The countdown runs only when enabled and, for Sirius file types, only after analysis
			// completes, so a prompt awaiting analysis does not count down.
			if (LocalSettings._EnableCountdownTimer && ((processContainer.SiriusFileType && analysisCompleted) || !processContainer.SiriusFileType))
			{
				if (!countdownPaused)
				{
					// Closing starts on the tick that sees exactly 5; with a display time of 10,
					// that is the sixth tick (10, 9, 8, 7, 6, then 5). The decrement still happens
					// on that tick.
					if (remainingSeconds == 5 && lbAutoCloseMiniPrompt.Visible)
					{
						if (InvokeRequired)
						{
							BeginInvoke(new Action(StartClosing));
						}
						else
						{
							StartClosing();
						}
					}
					remainingSeconds--;
				}
				else
				{
					// Resetting on every paused tick means resuming restarts the full countdown.
					remainingSeconds = LocalSettings._UserPromptDisplayTime;
				}
				if (InvokeRequired)
				{
					BeginInvoke(new Action(UpdateCountdown));
				}
				else
				{
					UpdateCountdown();
				}
			}
			// While an online Sirius analysis is pending, this calls ShowAnalysisResult with null
			// each tick, which returns at once through its guard.
			if (processContainer.SiriusFileType && !analysisCompleted && processContainer.InternetIsActive)
			{
				if (InvokeRequired)
				{
					BeginInvoke(new Action<AnalysisService.AnalysisResult>(ShowAnalysisResult), new object[] { null });
				}
				else
				{
					ShowAnalysisResult((AnalysisService.AnalysisResult)null);
				}
			}
		}
		catch (Exception ex)
		{
			DeveloperLog.LogError("LaunchTimer Exception: " + ex.Message + Environment.NewLine + ex.StackTrace);
		}
	}

	private void ShowAnalysisResult(AnalysisService.AnalysisResult result)
	{
		try
		{
			// Ignores calls before analysis finishes or without a result.
			if (!analysisCompleted || result == null)
			{
				return;
			}
			// Restarts the countdown so the user gets the full display time to read the verdict.
			remainingSeconds = LocalSettings._UserPromptDisplayTime;
			lbMessage.Text = CurrentData.RM.GetString("SimilaritySearchPositiveText");
			lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;
			// A score of exactly -2500 takes its own malicious branch with the similarity-search
			// caption. Positive scores read as trusted, zero as still in progress, and other
			// negatives as malicious with a block recommendation.
			if (result.FinalScore == -2500)
			{
				pbLogo.Image = Resources.logo24red;
				lbVerdict.Text = CurrentData.RM.GetString("LLMResultMaliciousText");
				lbVerdict.ForeColor = Colors.RedTextColor;
				lbAllow.ForeColor = Colors.RedTextColor;
				lbBlock.ForeColor = Colors.RedTextColor;
				lbAnalyzing.Text = CurrentData.RM.GetString("AnalyzedBySimilaritySearchText");
				lbAnalyzing.ForeColor = Colors.RedTextColor;
				if (!showingMoreInfo)
				{
					lbMoreInfo.Text = CurrentData.RM.GetString("ClickToShowMoreInfoText");
				}
				else
				{
					lbMoreInfo.Text = CurrentData.RM.GetString("ShowLessInfoText");
				}
			}
			else
			{
				if (result.FinalScore >= 0)
				{
					if (result.FinalScore > 0)
					{
						lbVerdict.Text = CurrentData.RM.GetString("LLMResultTrustedText");
						lbVerdict.ForeColor = Colors.BlueTextColor;
						lbAllow.ForeColor = Colors.BlueTextColor;
						lbBlock.ForeColor = Colors.BlueTextColor;
						lbAnalyzing.Text = CurrentData.RM.GetString("AnalyzedByAgenticAIClientText");
						lbAnalyzing.ForeColor = Colors.BlueTextColor;
						if (showingMoreInfo)
						{
							lbMoreInfo.Text = CurrentData.RM.GetString("ShowLessInfoText");
						}
						else
						{
							lbMoreInfo.Text = CurrentData.RM.GetString("ClickToShowMoreInfoText");
						}
					}
					else
					{
						lbVerdict.Text = CurrentData.RM.GetString("UnderLLMAnalysisInProgressText");
						lbVerdict.ForeColor = Colors.RedTextColor;
						lbAllow.ForeColor = Colors.RedTextColor;
						lbBlock.ForeColor = Colors.RedTextColor;
						lbAnalyzing.Text = CurrentData.RM.GetString("AnalyzingBehaviorsOfFilesText");
						lbAnalyzing.ForeColor = Colors.RedTextColor;
						if (showingMoreInfo)
						{
							lbMoreInfo.Text = CurrentData.RM.GetString("ShowExtendedDHAInformation");
						}
						else
						{
							lbMoreInfo.Text = CurrentData.RM.GetString("ClickToShowMoreInfoText");
						}
					}
				}
				else
				{
					pbLogo.Image = Resources.logo24red;
					lbVerdict.Text = CurrentData.RM.GetString("LLMResultMaliciousText");
					lbVerdict.ForeColor = Colors.RedTextColor;
					lbMalwareType.Text = Convert.ToString(result?.MalwareType);
					// The label is hidden only when the value is DBNull; null or empty text leaves
					// it visible.
					lbMalwareType.Visible = !Convert.IsDBNull(result?.MalwareType);
					lbMalwareName.Text = Convert.ToString(result?.MalwareName);
					lbMalwareName.Visible = !Convert.IsDBNull(result?.MalwareName);
					lbAllow.Text = CurrentData.RM.GetString("UnderLLMAnalysisInProgressText");
					lbAllow.ForeColor = Colors.RedTextColor;
					lbBlock.Text = CurrentData.RM.GetString("TheBlockingActionRecommendedText");
					lbBlock.ForeColor = Colors.RedTextColor;
					lbRecommended.Text = CurrentData.RM.GetString("RecommendedText");
					lbRecommended.Visible = true;
					lbQuarantine.Visible = true;
					lbAnalyzing.Text = CurrentData.RM.GetString("AnalyzingBehaviorsOfFilesText");
					lbAnalyzing.ForeColor = Colors.RedTextColor;
					if (showingMoreInfo)
					{
						lbMoreInfo.Text = CurrentData.RM.GetString("ShowExtendedDHAInformation");
					}
					else
					{
						lbMoreInfo.Text = CurrentData.RM.GetString("ClickToShowMoreInfoText");
					}
				}
			}
			// Total tokens for display and deduction; for example, 1200 request plus 300 response
			// gives 1500.
			int num = result.RequestTokens + result.ResponseTokens;
			rtbDetails.AppendText(string.Format(CurrentData.RM.GetString("TokensConsumptionText"), num, result.RequestTokens, result.ResponseTokens));
			// File types 0 and 1 get links, size and publisher lines, while type 2 gets the
			// interpreter, parent and script lines. Any other type gets none of these.
			if (processContainer.newProcess.FileType == 0 || processContainer.newProcess.FileType == 1)
			{
				// Only the displayed path has the user profile folder replaced by %USERPROFILE%;
				// the link still opens the real path.
				AppendPathAndHashLinks(processContainer.newProcess.ProcessPath, processContainer.newProcess.ProcessHash, processContainer.newProcess.ProcessPath.Replace(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "%USERPROFILE%"));
				// Bytes are converted to megabytes and rounded to two places; for example,
				// 5,767,168 bytes gives 5.5.
				rtbDetails.AppendText(string.Format(CurrentData.RM.GetString("FileSizeText"), Math.Round((double)Utilities.GetFileSize(processContainer.newProcess.ProcessPath) / 1048576.0, 2)));
				AppendPublisherInfo(processContainer.newProcess.ProcessPath, result.FilePublisher);
			}
			else if (processContainer.newProcess.FileType == 2)
			{
				rtbDetails.AppendText("Process Image: " + processContainer.newProcess.ProcessPath + " (Interpreter Resolved)");
				rtbDetails.AppendText("Parent Process: " + processContainer.newProcess.ParentProcessPath + Environment.NewLine);
				rtbDetails.AppendText("Command Line: " + processContainer.newProcess.CommandLine.ToString() + " (Script)");
			}
			rtbDetails.AppendText(Environment.NewLine);
			// The verdict and confidence line is added only when the stored LLM result is neither
			// Unknown nor Malicious.
			if (processContainer.newProcess.SiriusLLMResult != LLMAnalysisResult.Unknown && processContainer.newProcess.SiriusLLMResult != LLMAnalysisResult.Malicious)
			{
				rtbDetails.AppendText(string.Format(CurrentData.RM.GetString("AgenticAIResultText"), result.Verdict, result.Confidence));
			}
			if (!string.IsNullOrEmpty(result.AnalysisReport))
			{
				rtbDetails.AppendText(result.AnalysisReport);
				// Moves the caret back to the start so the pane shows the top of the appended
				// report.
				rtbDetails.SelectionStart = 0;
				rtbDetails.ScrollToCaret();
			}
			ArrangeLabels();
			// The thinking animation is stopped only if that control was added to the form.
			if (Controls.Contains(thinkingControl))
			{
				thinkingControl.ToggleAnimation(enable: false);
			}
			Invalidate();
			Refresh();
			if (num > 0 && result.AnalysisSuccessful)
			{
				// Tokens are deducted only for a positive count on a successful analysis; the
				// remaining balance is written back into CurrentData.CurrentTokens.
				SQL.DeductTokens(CurrentData.MachineId, num, out CurrentData.CurrentTokens, out string _);
			}
		}
		catch (Exception ex)
		{
			DeveloperLog.LogError("SimilaritySearchDone LaunchTimer Exception: " + ex.Message + Environment.NewLine + ex.StackTrace);
		}
	}

	/// <summary>
	/// The copy and feedback buttons appear only while the whole details text fits in the box.
	/// </summary>
	private void UpdateActionButtonsVisibility(object sender, EventArgs e)
	{
		if (IsTextFullyVisible(rtbDetails))
		{
			btnCopy.Visible = true;
			btnThumbsDown.Visible = true;
			btnThumbsUp.Visible = true;
		}
		else
		{
			btnCopy.Visible = false;
			btnThumbsDown.Visible = false;
			btnThumbsUp.Visible = false;
		}
	}

	private bool IsTextFullyVisible(RichTextBox textBox)
	{
		// Empty text counts as fully visible.
		if (textBox.TextLength == 0)
		{
			return true;
		}
		// Compares the top of the last character with the client height, so a last line cut off at
		// its bottom still counts as visible.
		return textBox.GetPositionFromCharIndex(textBox.TextLength - 1).Y <= textBox.ClientSize.Height;
	}

	private void AppendPathAndHashLinks(string processPath, string processHash, string displayPath)
	{
		// Turns off automatic URL detection so that only the recorded ranges behave as links.
		rtbDetails.DetectUrls = false;
		rtbDetails.AppendText("Path");
		// The range starts after the caption, so only the value itself is clickable.
		pathLinkStart = rtbDetails.TextLength;
		rtbDetails.AppendText(displayPath);
		pathLinkEnd = rtbDetails.TextLength;
		rtbDetails.Select(pathLinkStart, pathLinkEnd - pathLinkStart);
		rtbDetails.SelectionFont = new Font(rtbDetails.Font, FontStyle.Underline);
		rtbDetails.SelectionColor = Colors.LabelColor;
		// Collapses the selection at the end so later appended text does not inherit the underline
		// and colour.
		rtbDetails.Select(rtbDetails.TextLength, 0);
		rtbDetails.AppendText(Environment.NewLine);
		// Each call overwrites the stored ranges, so only the most recently appended links respond
		// to clicks.
		processPathLink = processPath;
		virusTotalUrl = "https://www.virustotal.com/gui/search/" + processHash + "/files";
		rtbDetails.AppendText("VirusTotal Link");
		virusTotalLinkStart = rtbDetails.TextLength;
		rtbDetails.AppendText(processHash);
		virusTotalLinkEnd = rtbDetails.TextLength;
		rtbDetails.Select(virusTotalLinkStart, virusTotalLinkEnd - virusTotalLinkStart);
		rtbDetails.SelectionFont = new Font(rtbDetails.Font, FontStyle.Underline);
		rtbDetails.SelectionColor = Colors.LabelColor;
		rtbDetails.Select(rtbDetails.TextLength, 0);
		rtbDetails.AppendText(Environment.NewLine);
	}

	private void rtbDetails_MouseClick(object sender, MouseEventArgs e)
	{
		// If no links were appended, every range is 0 to 0 and empty, so clicks do nothing.
		int charIndexFromPosition = rtbDetails.GetCharIndexFromPosition(e.Location);
		try
		{
			if (charIndexFromPosition >= pathLinkStart && charIndexFromPosition < pathLinkEnd)
			{
				Utilities.OpenPathInWindowsExplorer(processPathLink, ShowPrompt: true);
			}
			else if (charIndexFromPosition >= virusTotalLinkStart && charIndexFromPosition < virusTotalLinkEnd)
			{
				Process.Start(virusTotalUrl);
			}
		}
		catch (Exception ex)
		{
			// Failures to open the path or URL are shown to the user instead of being thrown.
			MessageBox.Show(CurrentData.RM.GetString("BuiltingUserNonEliminatedError") + Environment.NewLine + ex.Message);
		}
	}

	/// <summary>
	/// Writes certificate lines from a '|'-separated publisher string and needs more than three
	/// fields. For example, "a|CN=X|b||c|Desc" prints Subject CN=X, Issuer -1 (the issuer field is
	/// empty) and Description Desc.
	/// </summary>
	private void AppendPublisherInfo(string processPath, string publisher)
	{
		if (!string.IsNullOrEmpty(publisher))
		{
			// This sentinel value marks a script without a certificate and ends the method early.
			if (publisher.Equals("_SCRIPT_WITHOUT_CERT"))
			{
				rtbDetails.AppendText("-- Script File (No Certificate) --");
				return;
			}
			string[] array = publisher.Split('|');
			if (array.Length > 3)
			{
				rtbDetails.AppendText("Subject: " + array[1] + Environment.NewLine);
				rtbDetails.AppendText("Issuer: " + ((array[3] == "") ? "-1" : array[3]) + Environment.NewLine);
				// The description is read only when a sixth field exists; an empty one prints
				// None.
				if (array.Length > 5)
				{
					rtbDetails.AppendText("Description: " + (string.IsNullOrEmpty(array[5]) ? "None" : array[5]) + Environment.NewLine);
				}
			}
			else
			{
				rtbDetails.AppendText("Invalid Certificate");
			}
		}
		else if (CurrentData.IsSignableFileType(processPath))
		{
			rtbDetails.AppendText("Unsigned-File");
		}
		else
		{
			rtbDetails.AppendText("-- Script File --");
		}
	}
}
