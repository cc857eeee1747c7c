/*
 * Fills a compact alert window about a blocked process. It applies light colours when dark mode is
 * off, copies the details from up.newProcess into labels, and colours the publisher from signature
 * fields. The verdict then takes one of three paths. With no active internet the item is shown as
 * malicious. A Sirius file type shows an animated control and either calls vr with a type code or
 * builds an AnalysisResult from stored database details. Any other item is judged by signer alone
 * or shown as blocked. The labels are then aligned, the window may grow, tooltips are attached,
 * and after a short delay opacity or a flash count is set.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace LanroTor
{
	internal partial class SimpleMiniPrompt : Form
	{
		private async void InitializePrompt()
		{
			// Starts at the collapsed height. Only the dropped and FileType 2 branches further
			// down enlarge it to 365.
			Height = 105;

			// Colours change only when dark mode is off; otherwise the controls keep the colours
			// they already had. SetLightModeColors must run first so the Colors fields read below
			// hold the light values.
			if (!LocalSettings._DarkMode)
			{
				Colors.SetLightModeColors();

				BackColor = Colors.LargePanelColor;
				lbQuarantine.ForeColor = Colors.RedTextColor;

				vn.BackColor = Colors.WhiteColor;
				vm.BackColor = Colors.WhiteColor;
				vm.ForeColor = Colors.LabelColor;

				vg.BackColor = Colors.WhiteColor;
				lbProcessPath.ForeColor = Colors.LabelColor;
				lbProcessPathInfo.ForeColor = Colors.LabelColor;
				lbProcessHash.ForeColor = Colors.LabelColor;
				lbProcessHashInfo.ForeColor = Colors.LabelColor;
				lbCommandLine.ForeColor = Colors.LabelColor;
				lbFileSize.ForeColor = Colors.LabelColor;
				lbParentProcess.ForeColor = Colors.LabelColor;
				lbParentProcessPath.ForeColor = Colors.LabelColor;
				lbParentProcessPathInfo.ForeColor = Colors.LabelColor;
				lbPublisher.ForeColor = Colors.LabelColor;
				lbPublisherInfo.ForeColor = Colors.LabelColor;
				lbDigitalSignatureVerified.ForeColor = Colors.LabelColor;
				lbDigitalSignatureVerifiedInfo.ForeColor = Colors.LabelColor;
				lbVerdict.ForeColor = Colors.AnalyzingColor;
				lbAnalyzing.ForeColor = Colors.AnalyzingColor;

				vq.Image = Properties.Resources.copydark;
				vp.Image = Properties.Resources.thumbsupdark;
				vo.Image = Properties.Resources.thumbsdowndark;
			}

			if (CurrentData.WindowsSandboxIsInstalled)
			{
				vh.Visible = true;
			}

			vm.MouseClick += new MouseEventHandler(vr);

			// Loads the executable's icon at 16 pixels from its path, for the strip shown beside
			// the name.
			vf.Image = Utilities.GetAppIcon(up.newProcess.ProcessPath, 16);

            var processName = up.newProcess.ProcessName;
			// Keeps long names within the header. For example, a 60-character name ending in
			// ".exe" becomes its first 45 characters plus "(...)" plus ".exe", so the extension
			// stays readable.
			if (processName.Length > 45)
			{
                processName = processName.Substring(0, 45) + "(...)" + Path.GetExtension(up.newProcess.ProcessName);
			}

            lbBlockedItem.Text = processName;
			lbProcessPathInfo.Text = up.newProcess.ProcessPath;
			lbProcessHashInfo.Text = up.newProcess.ProcessHash;
			lbCommandLine.Text = CurrentData.RM.GetString("CommandLineAbbreviation") + ": " + up.newProcess.CommandLine.ToString();
			// Converts bytes to megabytes with two decimals; 5,242,880 bytes gives 5242880 /
			// 1048576 = 5, shown as "5.00 MB".
			lbFileSize.Text = CurrentData.RM.GetString("FileSizeAbbreviation") + ": " + Math.Round((double)up.newProcess.FileSize / 1048576, 2).ToString("0.00") + " MB";
			lbParentProcess.Text = CurrentData.RM.GetString("ParentProcess") + ": " + up.newProcess.ParentProcessName;
			lbParentProcessPathInfo.Text = up.newProcess.ParentProcessPath;

			// A publisher of "-" means the process itself carries none, so the signer name in up
			// is tried instead; with no signer either, the publisher is shown as unknown in red.
			if (up.newProcess.ProcessPublisher.Equals("-"))
			{
				if (string.IsNullOrEmpty(up.SignerName))
				{
					lbPublisherInfo.Text = CurrentData.RM.GetString("UnknownFilePublisher");
					lbPublisherInfo.ForeColor = Colors.RedTextColor;
				}
				else
				{
					lbPublisherInfo.Text = up.SignerName;
					// A verification value of "-" is displayed as "N/A" rather than the bare dash.
					lbDigitalSignatureVerifiedInfo.Text = up.DigitalSignatureVerified.Equals("-") ? "N/A" : up.DigitalSignatureVerified;

					if (up.DigitalSignatureVerified.Equals("Valid"))
					{
						lbPublisherInfo.ForeColor = Colors.BlueTextColor;
						lbDigitalSignatureVerifiedInfo.ForeColor = Colors.BlueTextColor;
					}
					else
					{
						lbPublisherInfo.ForeColor = Colors.RedTextColor;
						lbDigitalSignatureVerifiedInfo.ForeColor = Colors.RedTextColor;
					}
				}
			}
			else
			{
				lbPublisherInfo.Text = up.newProcess.ProcessPublisher;

				// Blue requires all three: a "Valid" signature, DigitalSignatureVoodooVerified
				// equal to -1, and no active internet; any other combination turns both publisher
				// labels red.
				if (up.DigitalSignatureVerified.Equals("Valid") && up.DigitalSignatureVoodooVerified == -1 && !up.InternetIsActive)
				{
					lbPublisherInfo.ForeColor = Colors.BlueTextColor;
					lbDigitalSignatureVerifiedInfo.ForeColor = Colors.BlueTextColor;
				}
				else
				{
					lbPublisherInfo.ForeColor = Colors.RedTextColor;
					lbDigitalSignatureVerifiedInfo.ForeColor = Colors.RedTextColor;
				}
			}

			// With internet inactive the verdict is fixed as malicious without any analysis, and
			// the publisher and signature rows are forced visible.
			if (!up.InternetIsActive)
			{
				lbVerdict.Text = CurrentData.RM.GetString("AppIsMalicious");
				lbVerdict.ForeColor = Colors.RedTextColor;

				lbMessage.Text = CurrentData.RM.GetString("MessageAppBlocked");
				lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;

				lbAnalyzing.Text = CurrentData.RM.GetString("Done");
				lbAnalyzing.ForeColor = Colors.RedTextColor;

				lbPublisher.Visible = true;
				lbPublisherInfo.Visible = true;
				lbDigitalSignatureVerified.Visible = true;
				lbDigitalSignatureVerifiedInfo.Visible = true;

				vm.AppendText(CurrentData.RM.GetString("FileAnalysis"));
				vr();

				ut = true;
			}
			else if (up.SiriusFileType)
			{
				lbAnalyzing.Text = CurrentData.RM.GetString("Analyzing");

				// The token count is refreshed from the database only when the cached value is
				// below 2500; the second output is discarded.
				if (CurrentData.CurrentTokens < 2500)
				{
					SQL.GetCurrentTokens(CurrentData.MachineId, out var currentTokens, out _);
					CurrentData.CurrentTokens = currentTokens;
				}

				// Adds the animated control at the form's top-left with the form's own background
				// colour, then brings it to the front so other controls do not cover it.
				uv = new AIThinkingControl(24, BackColor, CurrentData.Assistant, null)
				{
					Location = new Point(7, 7)
				};
				Controls.Add(uv);
				uv.BringToFront();
				uv.ToggleAnimation(true);

				// FileType 0 and 1 take the file path, and 2 uses the command-line resource
				// strings and lookup; any other value leaves the Sirius branch without calling vr
				// and without setting ut.
				if (up.newProcess.FileType == 0 || up.newProcess.FileType == 1)
				{
					int isScriptExtension = CurrentData.IsScriptExtension(up.newProcess.ProcessPath) ? 1 : 0;

					// A zero SiriusLLMResult goes to vr with the script flag (1 or 0). A nonzero
					// one is rebuilt from stored details: its sign picks the verdict and its
					// magnitude the confidence, so -80 gives a legitimate verdict at confidence
					// 80.
					if (up.newProcess.SiriusLLMResult == 0)
					{
						vr(isScriptExtension);
					}
					else
					{
						var resultTuple = SQL.GetMalwareDetails(CurrentData.SiriusAnalysisTableName, up.newProcess.ProcessHash, up.newProcess.FileSize);
						var analysisResult = new AnalysisService.AnalysisResult
						{
							FinalScore = up.newProcess.SiriusLLMResult,
							Verdict = (up.newProcess.SiriusLLMResult > 0) ? CurrentData.RM.GetString("MaliciousFile") : (up.newProcess.SiriusLLMResult < 0) ? CurrentData.RM.GetString("LegitimateFile") : CurrentData.RM.GetString("Unknown"),
							Confidence = Math.Abs(up.newProcess.SiriusLLMResult),
							MalwareType = (DBNull.Value.Equals(resultTuple.Item1)) ? CurrentData.RM.GetString("NotAvailable") : resultTuple.Item1,
							MalwareName = (DBNull.Value.Equals(resultTuple.Item2)) ? CurrentData.RM.GetString("Unknown") : resultTuple.Item2,
							AnalysisReport = (DBNull.Value.Equals(resultTuple.Item3)) ? CurrentData.RM.GetString("UnableToGenerate") : resultTuple.Item3,
							FilePublisher = up.newProcess.ProcessPublisher ?? up.SignerName ?? CurrentData.RM.GetString("Unknown"),
							AnalysisSuccessful = true,
							RequestTokens = 0,
							ResponseTokens = 0
						};

						ut = true;
						// vm is cleared before the stored result is passed to vr.
						vm.Clear();
						vr(analysisResult);
					}
				}
				else if (up.newProcess.FileType == 2)
				{
					if (up.newProcess.SiriusLLMResult == 0)
					{
						// Command lines use the fixed type code 2 for vr instead of a script flag.
						vr(2);
					}
					else
					{
						var resultTuple = SQL.GetCommandLineMalwareDetails(CurrentData.SiriusCommandLinesTableName, up.newProcess.CommandLine.ToString());
						var analysisResult = new AnalysisService.AnalysisResult
						{
							FinalScore = up.newProcess.SiriusLLMResult,
							Verdict = (up.newProcess.SiriusLLMResult > 0) ? CurrentData.RM.GetString("MaliciousCommandLine") : (up.newProcess.SiriusLLMResult < 0) ? CurrentData.RM.GetString("LegitimateCommandLine") : CurrentData.RM.GetString("Unknown"),
							Confidence = Math.Abs(up.newProcess.SiriusLLMResult),
							MalwareType = (DBNull.Value.Equals(resultTuple.Item1)) ? CurrentData.RM.GetString("NotAvailable") : resultTuple.Item1,
							MalwareName = (DBNull.Value.Equals(resultTuple.Item2)) ? CurrentData.RM.GetString("Malicious") : resultTuple.Item2,
							AnalysisReport = (DBNull.Value.Equals(resultTuple.Item3)) ? CurrentData.RM.GetString("UnableToGenerate") : resultTuple.Item3,
							FilePublisher = up.newProcess.ProcessPublisher ?? up.SignerName ?? CurrentData.RM.GetString("Unknown"),
							AnalysisSuccessful = true,
							RequestTokens = 0,
							ResponseTokens = 0
						};

						ut = true;
						vm.Clear();
						vr(analysisResult);
					}
				}
			}
			else
			{
				// Items allowed by signature alone are judged by whether a signature was verified;
				// "-" means none, so the item is marked malicious with the quarantine option
				// shown.
				if (up.AllowedBySignatureOnlyFileType)
				{
					lbMessage.Text = CurrentData.RM.GetString("AppIsTrustedBySignerOnly");
					lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;

					if (up.DigitalSignatureVerified.Equals("-"))
					{
						vj.Image = Properties.Resources.logo24red;

						lbVerdict.Text = CurrentData.RM.GetString("Malicious");
						lbVerdict.ForeColor = Colors.RedTextColor;
						lbAllow.Text = CurrentData.RM.GetString("Continue");
						lbAllow.ForeColor = Colors.RedTextColor;
						lbBlock.Text = CurrentData.RM.GetString("BlockApplication");
						lbBlock.ForeColor = Colors.RedTextColor;

						lbRecommended.Text = CurrentData.RM.GetString("Recommended");
						lbRecommended.Visible = true;
						lbQuarantine.Visible = true;

						lbAnalyzing.Text = CurrentData.RM.GetString("Current");
						lbAnalyzing.ForeColor = Colors.RedTextColor;
					}
					else
					{
						lbVerdict.Text = CurrentData.RM.GetString("Trusted");
						lbVerdict.ForeColor = Colors.BlueTextColor;
						lbAllow.ForeColor = Colors.BlueTextColor;
						lbBlock.ForeColor = Colors.BlueTextColor;
						lbAnalyzing.Text = CurrentData.RM.GetString("Verified");
						lbAnalyzing.ForeColor = Colors.BlueTextColor;
					}

					// un is read here before the dropped or command-line branches below may set
					// it, so the button text reflects its value on entry.
					if (un)
					{
						lbMoreInfo.Text = CurrentData.RM.GetString("LessInfo");
					}
					else
					{
						lbMoreInfo.Text = CurrentData.RM.GetString("MoreInfo");
					}
				}
				else
				{
					lbVerdict.Text = CurrentData.RM.GetString("WellKnownProcess");
					lbVerdict.ForeColor = Colors.RedTextColor;

					lbMessage.Text = CurrentData.RM.GetString("MessageAppBlocked");
					lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;

					lbAnalyzing.Text = CurrentData.RM.GetString("Done");
					lbAnalyzing.ForeColor = Colors.RedTextColor;

					lbPublisher.Visible = false;
					lbPublisherInfo.Visible = false;
					lbDigitalSignatureVerified.Visible = false;
					lbDigitalSignatureVerifiedInfo.Visible = false;

					lbAllow.ForeColor = Colors.RedTextColor;
					lbBlock.ForeColor = Colors.RedTextColor;

					lbParentProcess.Text = CurrentData.RM.GetString("DefaultUnknownMessage02");

					vm.AppendText(CurrentData.RM.GetString("ScriptAnalysis"));
				}

				vr();

				ut = true;
			}

			// Shows only the first two characters of RuleID, which therefore must be at least two
			// characters long or Substring throws.
			lbRuleID.Text = CurrentData.RM.GetString("Rule") + ": " + up.RuleID.Substring(0, 2);

			// Each value label is placed 4 pixels left of its caption's right edge; a caption at
			// Left 10 and Width 70 puts its value at 76.
			lbPublisherInfo.Left = lbPublisher.Left + lbPublisher.Width - 4;
			lbDigitalSignatureVerifiedInfo.Left = lbDigitalSignatureVerified.Left + lbDigitalSignatureVerified.Width - 4;
			lbProcessPathInfo.Left = lbProcessPath.Left + lbProcessPath.Width - 4;
			lbProcessHashInfo.Left = lbProcessHash.Left + lbProcessHash.Width - 4;
			lbParentProcessPathInfo.Left = lbParentProcessPath.Left + lbParentProcessPath.Width - 4;

			// Re-centres the message after every branch has set its final text; with
			// ClientSize.Width 400 and a 200-wide label, Left becomes 100.
			lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;

			var margin = 3;
			// Centres the icon and name as one group. With vf.Left 10 and vf.Width 16, and the
			// name at Left 29 with Width 100, the group spans 29 + 100 + 3 - 10 = 122. On a
			// 400-wide form vf.Left becomes 200 - 61 + 3 = 142, and the name starts at 142 + 16 +
			// 3 = 161.
			int verticalOffset = lbBlockedItem.Left + lbBlockedItem.Width + margin - vf.Left;
			vf.Left = ClientSize.Width / 2 - verticalOffset / 2 + margin;
			lbBlockedItem.Left = vf.Left + vf.Width + margin;

			// Dropped items open expanded and hide the command line, parent process, rule and
			// more-info controls; the remaining rows move up into the freed space.
			if (up.dropped)
			{
				Height = 365;
				un = true;

				lbAutoCloseMiniPrompt.Visible = false;
                lbMoreInfo.Visible = false;

				lbCommandLine.Visible = false;

				lbParentProcess.Visible = false;
				lbParentProcessPath.Visible = false;
				lbParentProcessPathInfo.Visible = false;

				lbRuleID.Visible = false;

                if (up.SiriusFileType)
                {
                    vg.Visible = false;
                }

				if (CurrentData.IsSignableFileType(up.newProcess.ProcessPath))
				{
					// The publisher rows must read lbFileSize.Top before it is reassigned below;
					// reversing the order would stack them on the command-line row.
					lbPublisher.Top = lbFileSize.Top;
					lbPublisherInfo.Top = lbFileSize.Top;
					lbDigitalSignatureVerified.Top = lbParentProcess.Top;
					lbDigitalSignatureVerifiedInfo.Top = lbParentProcess.Top;
					lbFileSize.Top = lbCommandLine.Top;
				}
				else
				{
					lbPublisher.Visible = false;
					lbPublisherInfo.Visible = false;
					lbDigitalSignatureVerified.Visible = false;
					lbDigitalSignatureVerifiedInfo.Visible = false;

					lbFileSize.Top = lbCommandLine.Top;
				}

				// For items that are neither Sirius types nor signer-only, the freed
				// parent-process label is reused as a path caption.
				if (!up.SiriusFileType && !up.AllowedBySignatureOnlyFileType)
				{
					lbParentProcess.Text = CurrentData.RM.GetString("Path");
					lbParentProcess.Visible = true;
				}

                // Every dropped item is written to the user log with the full process record,
                // stamped with the current time and user.
                CurrentData.WriteToUserLog(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, CurrentData.RM.GetString("DefaultUser"), up.newProcess.FileType, up.newProcess.ProcessID, up.newProcess.ProcessName, up.newProcess.ProcessPath, up.newProcess.ProcessHash, up.newProcess.ProcessPublisher, up.newProcess.CommandLine.ToString(), up.newProcess.FileSize, up.newProcess.ParentProcessID, up.newProcess.ParentProcessName, up.newProcess.ParentProcessPath, up.newProcess.UserManuallyAllowed, up.newProcess.UserFalsePositive, up.newProcess.ScanResult, up.newProcess.ElneNorComposite, up.newProcess.WhitelistCloudResult, up.newProcess.SiriusLLMResult, up.newProcess.FirewallStatus, up.newProcess.ApplicationName, up.newProcess.WebApp, up.newProcess.UserWebApp, up.newProcess.VulnerableApp, up.newProcess.UserVulnerableApp));
            }
			else if (up.newProcess.FileType == 2)
            {
                Height = 365;
                un = true;

				// Command lines have no icon, so the heading is centred alone. The parent path
				// rows take the hash row's position, and the command-line label may grow up to 880
				// by 192.
				vf.Visible = false;
				lbBlockedItem.Text = CurrentData.RM.GetString("CommandLine");
				lbBlockedItem.Left = ClientSize.Width / 2 - lbBlockedItem.Width / 2;

				lbMoreInfo.Visible = false;
				lbProcessHash.Visible = false;
				lbProcessHashInfo.Visible = false;
				lbCommandLine.MaximumSize = new Size(880, 192);
				lbFileSize.Visible = false;
				lbParentProcess.Visible = false;
				lbParentProcessPath.Top = lbProcessHash.Top;
				lbParentProcessPathInfo.Top = lbProcessHash.Top;

				lbPublisher.Visible = false;
				lbPublisherInfo.Visible = false;
				lbDigitalSignatureVerified.Visible = false;
				lbDigitalSignatureVerifiedInfo.Visible = false;
			}

			// Each hover hint uses its own ToolTip instance with balloon style turned off.
			var tooltipBlock = new ToolTip();
			tooltipBlock.SetToolTip(vj, CurrentData.RM.GetString("BlockAppTooltip"));
			tooltipBlock.IsBalloon = false;

			var tooltipAllow = new ToolTip();
			tooltipAllow.SetToolTip(vh, CurrentData.RM.GetString("GoDeeperTooltip"));
			tooltipAllow.IsBalloon = false;

			var tooltipAllowApp = new ToolTip();
			tooltipAllowApp.SetToolTip(vl, CurrentData.RM.GetString("AllowAppTooltip"));
			tooltipAllowApp.IsBalloon = false;

			var tooltipContinue = new ToolTip();
			tooltipContinue.SetToolTip(lbAutoCloseMiniPrompt, CurrentData.RM.GetString("Tooltip71"));
			tooltipContinue.IsBalloon = false;

			var tooltipCopyProcessPath = new ToolTip();
			tooltipCopyProcessPath.SetToolTip(vq, CurrentData.RM.GetString("ProcessPath"));
			tooltipCopyProcessPath.IsBalloon = false;

			var tooltipThumbsUp = new ToolTip();
			tooltipThumbsUp.SetToolTip(vp, CurrentData.RM.GetString("ApproveFalsePositiveTooltip1") + Environment.NewLine + CurrentData.RM.GetString("ApproveFalsePositiveTooltip2"));
			tooltipThumbsUp.IsBalloon = false;

			var tooltipThumbsDown = new ToolTip();
			tooltipThumbsDown.SetToolTip(vo, CurrentData.RM.GetString("FalseNegativeTooltip1") + Environment.NewLine + CurrentData.RM.GetString("ApproveFalsePositiveTooltip1"));
			tooltipThumbsDown.IsBalloon = false;

			vs();
			BringToFront();
			// Because the method is async void, its caller resumes here. The rest runs after 250
			// ms on the UI thread that WinForms captures.
			await Task.Delay(250);

			// With messages enabled the window is repainted and its opacity set from ul; otherwise
			// um receives the configured number of shield flashes.
			if (LocalSettings._Messages)
			{
				Refresh();
				Opacity = ul;
			}
			else
			{
				um = LocalSettings._NumberOfShieldFlashes;
			}
		}
	}
}
