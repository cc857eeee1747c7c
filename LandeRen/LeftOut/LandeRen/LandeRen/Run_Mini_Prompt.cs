/*
 * Fills in and lays out a small block prompt the first time it is shown, using the blockInfo
 * record of a blocked process, file or command line. One Shown handler applies the light palette
 * when needed, copies path, hash, command, size, parent and signer details into labels, then picks
 * a single analysis branch: offline setting, no connection, a scored file type, a signature-only
 * file type, or anything else. Scored types either call ShowAnalysis with a mode number or build
 * an AnalysisResult from database details. It then re-aligns labels, enlarges the form for dropped
 * files and commands, attaches tooltips, calls FinalizeLayout and, after a short pause, sets
 * opacity or loads the shield flash count.
 */
#region

using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using LandeRen.Properties;

#endregion

namespace LandeRen
{
    internal partial class SimpleMiniPrompt : Form
    {
        /// <summary>
        /// Runs from the form's Shown event, which WinForms raises only the first time the form is
        /// displayed, so the event subscription and the AI control added below are set up once per
        /// form instance; async void lets the closing Task.Delay yield the UI thread without
        /// blocking it.
        /// </summary>
        private async void SimpleMiniPrompt_Shown(object sender, EventArgs e)
        {
            // Starts at the short height; only the dropped-file and command-line branches near the
            // end raise it to 365 and set isExpanded.
            Height = 105;
            // Colors are only changed for light mode; in dark mode the controls keep whatever
            // colors they already have, so any label added later needs both paths considered.
            if (!LocalSettings._DarkMode)
            {
                Colors.SetLightModeColors();
                BackColor = Colors.LargePanelColor;
                lbQuarantine.ForeColor = Colors.RedTextColor;
                pnlItemHeader.BackColor = Colors.WhiteColor;
                txtAnalysis.BackColor = Colors.WhiteColor;
                txtAnalysis.ForeColor = Colors.LabelColor;
                pnlAnalysis.BackColor = Colors.WhiteColor;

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
                // The three icon images are swapped for the variants that suit a light background;
                // dark mode keeps the images already on the picture boxes.
                picCopy.Image = Resources.copydark;
                picThumbsUp.Image = Resources.thumbsupdark;
                picThumbsDown.Image = Resources.thumbsdowndark;
            }

            // The sandbox button stays hidden unless the cached CurrentData flag reports the
            // feature as installed.
            if (CurrentData.WindowsSandboxIsInstalled)
                picSandbox.Visible = true;

            // Subscribed here rather than in the constructor; because Shown fires once, the
            // handler is attached only once.
            txtAnalysis.MouseClick += txtAnalysis_MouseClick;

            // Requests a 16-pixel icon for the blocked executable's path.
            picAppIcon.Image = Utilities.GetAppIcon(blockInfo.newProcess.ProcessPath, 16);

            // Long names are cut to 45 characters and the extension is re-appended, e.g. a
            // 50-character "…setup.exe" becomes its first 45 characters + "..." + ".exe", so the
            // file type stays visible after truncation.
            var displayName = blockInfo.newProcess.ProcessName;
            if (displayName.Length > 45)
                displayName = displayName.Substring(0, 45) + "..." +
                              Path.GetExtension(blockInfo.newProcess.ProcessName);
            lbBlockedItem.Text = displayName;

            lbProcessPathInfo.Text = blockInfo.newProcess.ProcessPath;
            lbProcessHashInfo.Text = blockInfo.newProcess.ProcessHash;
            // Caption strings come from the CurrentData.RM resource lookup and are joined to the
            // raw values with a single space.
            lbCommandLine.Text = CurrentData.RM.GetString("Command") + @" " +
                                 blockInfo.newProcess.CommandLine;
            // FileSize is in bytes and divided by 1048576 (1024 × 1024) to show megabytes rounded
            // to two places, e.g. 5,242,880 bytes shows as 5 MB.
            lbFileSize.Text = CurrentData.RM.GetString("File") + @" " +
                              Math.Round(blockInfo.newProcess.FileSize / 1048576.00, 2) + @" MB";
            lbParentProcess.Text = CurrentData.RM.GetString("Command") + @" " +
                                   blockInfo.newProcess.ParentProcessName;
            lbParentProcessPathInfo.Text = blockInfo.newProcess.ParentProcessPath;
            // A publisher equal to this fixed string skips the signer checks entirely and is shown
            // as verified in blue.
            if (blockInfo.newProcess.ProcessPublisher.Equals("Dalrilin, LLC"))
            {
                lbPublisherInfo.Text = CurrentData.RM.GetString("DalrilinLLC");
                lbPublisherInfo.ForeColor = Colors.BlueTextColor;
                lbDigitalSignatureVerifiedInfo.Text = "Yes";
                lbDigitalSignatureVerifiedInfo.ForeColor = Colors.BlueTextColor;
            }
            else
            {
                // With no signer name, the publisher and the signature state are both shown as
                // absent in red.
                if (string.IsNullOrEmpty(blockInfo.SignerName))
                {
                    lbPublisherInfo.Text = CurrentData.RM.GetString("NO_SIGNER");
                    lbPublisherInfo.ForeColor = Colors.RedTextColor;
                    lbDigitalSignatureVerifiedInfo.Text = CurrentData.RM.GetString("No");
                    lbDigitalSignatureVerifiedInfo.ForeColor =
                        Colors.RedTextColor;
                }
                else
                {
                    lbPublisherInfo.Text = blockInfo.SignerName;
                    // A "Yes" result is shown as "Verified"; any other status string is shown
                    // exactly as stored.
                    lbDigitalSignatureVerifiedInfo.Text =
                        blockInfo.DigitalSignatureVerified.Equals("Yes")
                            ? "Verified"
                            : blockInfo.DigitalSignatureVerified;
                    // Blue marks a trusted signature: either it verified, or it is "UNVERIFIED"
                    // while DigitalSignatureVoodooVerified is -1 and there is no internet
                    // connection; every other case falls to red.
                    if (blockInfo.DigitalSignatureVerified.Equals("Yes"))
                    {
                        lbPublisherInfo.ForeColor = Colors.BlueTextColor;
                        lbDigitalSignatureVerifiedInfo.ForeColor =
                            Colors.BlueTextColor;
                    }
                    else if (blockInfo.DigitalSignatureVerified.Equals("UNVERIFIED") &&
                        blockInfo.DigitalSignatureVoodooVerified ==
                        -1 &&
                        !blockInfo.InternetIsActive)
                    {
                        lbPublisherInfo.ForeColor = Colors.BlueTextColor;
                        lbDigitalSignatureVerifiedInfo.ForeColor =
                            Colors.BlueTextColor;
                    }
                    else
                    {
                        lbPublisherInfo.ForeColor = Colors.RedTextColor;
                        lbDigitalSignatureVerifiedInfo.ForeColor =
                            Colors.RedTextColor;
                    }
                }
            }


            // The offline setting is checked before the live connection state, so with both true
            // the "OfflineMessage" text wins; the two branches otherwise set identical labels and
            // visibility.
            if (LocalSettings._OfflineMode)
            {
                lbVerdict.Text = CurrentData.RM.GetString("OFFLINE");
                lbVerdict.ForeColor = Colors.RedTextColor;
                lbMessage.Text = CurrentData.RM.GetString("Blocked_This_Item");
                // Centers the message horizontally: with a client width of 600 and a label width
                // of 200, Left becomes 300 - 100 = 200.
                lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;
                lbAnalyzing.Text =
                    CurrentData.RM.GetString("To_Analyze_This_File_Online");
                lbAnalyzing.ForeColor = Colors.RedTextColor;
                lbPublisher.Visible = true;
                lbPublisherInfo.Visible = true;
                lbDigitalSignatureVerified.Visible = true;
                lbDigitalSignatureVerifiedInfo.Visible = true;
                // AppendText adds to whatever txtAnalysis already contains before ShowAnalysis is
                // called with no arguments.
                txtAnalysis.AppendText(CurrentData.RM.GetString("OfflineMessage"));
                ShowAnalysis();
                analysisDisplayed = true;
            }
            else if (!blockInfo.InternetIsActive)
            {
                // Reached only when the offline setting is off but blockInfo reports no internet;
                // the same layout as the offline branch is used with the no-connection message.
                lbVerdict.Text = CurrentData.RM.GetString("OFFLINE");
                lbVerdict.ForeColor = Colors.RedTextColor;
                lbMessage.Text = CurrentData.RM.GetString("Blocked_This_Item");
                lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;
                lbAnalyzing.Text =
                    CurrentData.RM.GetString("To_Analyze_This_File_Online");
                lbAnalyzing.ForeColor = Colors.RedTextColor;
                lbPublisher.Visible = true;
                lbPublisherInfo.Visible = true;
                lbDigitalSignatureVerified.Visible = true;
                lbDigitalSignatureVerifiedInfo.Visible = true;
                txtAnalysis.AppendText(
                    CurrentData.RM.GetString("NoInternetConnectionMessage"));
                ShowAnalysis();
                analysisDisplayed = true;
            }
            else if (blockInfo.DalrilinFileType)
            {
                // Scored file types: an animated indicator is shown and the result depends on
                // FileType and on the stored score of newProcess.
                lbAnalyzing.Text = CurrentData.RM.GetString("Blocked_This_Item");

                // The token count is refreshed from the database only when the cached value is
                // below 2500; the returned reset time is discarded and only the count is stored
                // back into CurrentData.
                if (CurrentData.CurrentTokens < 2500)
                {
                    SQL.GetCurrentTokens(CurrentData.MachineId, out var currentTokens, out var resetTime);
                    CurrentData.CurrentTokens = currentTokens;
                }

                // Built with size 24 and the form's own BackColor, placed at (7, 7) and brought to
                // the front so no other control covers it; the animation starts immediately.
                aiThinkingControl = new AIThinkingControl(24, BackColor, CurrentData.Assistant) { Location = new Point(7, 7) };
                Controls.Add(aiThinkingControl);
                aiThinkingControl.BringToFront();
                aiThinkingControl.ToggleAnimation(true);

                // Executables and scripts share one path; command lines use the branch further
                // down, and any other FileType in this branch gets no analysis call here.
                if (blockInfo.newProcess.FileType == (int)Features.File.Type.Executable ||
                    blockInfo.newProcess.FileType ==
                    (int)Features.File.Type.Script)
                {
                    // The path is checked for a script extension so that an unscored script gets
                    // ShowAnalysis(1) and an unscored executable ShowAnalysis(0).
                    var scriptExtension = CurrentData.IsScriptExtension(blockInfo.newProcess.ProcessPath);
                    // A stored score of 0 means no result is on record, so the mode-number
                    // overload of ShowAnalysis is used instead of a built result.
                    if (blockInfo.newProcess.DalrilinLLMResult == 0)
                    {
                        ShowAnalysis(scriptExtension ? 1 : 0);
                    }
                    else
                    {
                        // Looks up type, name and report in the analysis table by hash plus file
                        // size; any of the three can come back as DBNull, which the initializer
                        // below replaces with resource strings.
                        var (malwareType, malwareName, analysisReport) = SQL.GetMalwareDetails(
                            CurrentData.DalrilinAnalysisTableName,
                            blockInfo.newProcess.ProcessHash, blockInfo.newProcess.FileSize);

                        // The score's sign picks the verdict and its magnitude becomes the
                        // confidence: a score of -40 gives "Suspicious_File" with confidence 40,
                        // and +40 gives "Possibly_Malware" with confidence 40. FilePublisher falls
                        // back only on null, so an empty publisher string is kept as it is.
                        var dalrilinReputation = new AnalysisService.AnalysisResult
                        {
                            FinalScore = blockInfo.newProcess.DalrilinLLMResult,
                            Verdict = blockInfo.newProcess.DalrilinLLMResult > 0
                            ? CurrentData.RM.GetString("Possibly_Malware")
                            : blockInfo.newProcess.DalrilinLLMResult < 0
                            ? CurrentData.RM.GetString("Suspicious_File")
                            : CurrentData.RM.GetString("NOT_AVAILABLE"),
                            Confidence = Math.Abs(blockInfo.newProcess.DalrilinLLMResult),
                            MalwareType = DBNull.Value.Equals(malwareType)
                            ? CurrentData.RM.GetString("UNKNOWN")
                            : malwareType,
                            MalwareName =
                            DBNull.Value.Equals(malwareName)
                            ? CurrentData.RM.GetString("NONE")
                            : malwareName,
                            AnalysisReport =
                            DBNull.Value.Equals(analysisReport)
                            ? CurrentData.RM.GetString("UNKNOWN")
                            : analysisReport,
                            FilePublisher = blockInfo.newProcess.ProcessPublisher ?? blockInfo.SignerName ?? CurrentData.RM.GetString("REVIEWING"),
                            AnalysisSuccessful = true,
                            RequestTokens = 0,
                            ResponseTokens = 0,
                        };

                        // The flag is set and the text box cleared before the built result is
                        // rendered, so earlier text does not mix with the report.
                        analysisDisplayed = true;

                        txtAnalysis.Clear();
                        ShowAnalysis(dalrilinReputation);
                    }
                }
                else if (blockInfo.newProcess.FileType == (int)Features.File.Type.Command)
                {
                    // An unscored command line uses ShowAnalysis(2).
                    if (blockInfo.newProcess.DalrilinLLMResult == 0)
                    {
                        ShowAnalysis(2);
                    }
                    else
                    {
                        // Command details are keyed by the command-line text in the command-lines
                        // table instead of by hash and size.
                        var (malwareType, malwareName, analysisReport) =
                            SQL.GetCommandLineMalwareDetails(
                                CurrentData.DalrilinCommandLinesTableName,
                                blockInfo.newProcess.CommandLine.ToString());
                        // For command lines the sign maps to other labels than for files: a
                        // positive score gives "Suspicious_Software" and a negative one
                        // "Clean_Software", e.g. -40 gives "Clean_Software" with confidence 40.
                        // The DBNull defaults also differ, with "NONE" for type, "UNKNOWN" for
                        // name and "REVIEWING" for the report.
                        var dalrilinReputation = new AnalysisService.AnalysisResult
                        {
                            FinalScore = blockInfo.newProcess.DalrilinLLMResult,
                            Verdict = blockInfo.newProcess.DalrilinLLMResult > 0
                            ? CurrentData.RM.GetString("Suspicious_Software")
                            : blockInfo.newProcess.DalrilinLLMResult < 0
                            ? CurrentData.RM.GetString("Clean_Software")
                            : CurrentData.RM.GetString("NOT_AVAILABLE"),
                            Confidence = Math.Abs(blockInfo.newProcess.DalrilinLLMResult),
                            MalwareType = DBNull.Value.Equals(malwareType)
                            ? CurrentData.RM.GetString("NONE")
                            : malwareType,
                            MalwareName =
                            DBNull.Value.Equals(malwareName)
                            ? CurrentData.RM.GetString("UNKNOWN")
                            : malwareName,
                            AnalysisReport =
                            DBNull.Value.Equals(analysisReport)
                            ? CurrentData.RM.GetString("REVIEWING")
                            : analysisReport,
                            FilePublisher = blockInfo.newProcess.ProcessPublisher ?? blockInfo.SignerName ?? CurrentData.RM.GetString("REVIEWING"),
                            AnalysisSuccessful = true,
                            RequestTokens = 0,
                            ResponseTokens = 0,
                        };

                        analysisDisplayed = true;

                        txtAnalysis.Clear();
                        ShowAnalysis(dalrilinReputation);
                    }
                }
            }
            else if (blockInfo.AllowedBySignatureOnlyFileType)
            {
                // Signature-only file types are judged solely by whether the signature status
                // equals "Yes"; no score is consulted.
                lbMessage.Text = CurrentData.RM.GetString("Blocked_This_Item");
                lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;
                // Anything other than "Yes", including "UNVERIFIED", takes the unsigned look with
                // the red logo and the quarantine label shown.
                if (!blockInfo.DigitalSignatureVerified.Equals("Yes"))
                {
                    picLogo.Image = Resources.logo24red;
                    lbVerdict.Text = CurrentData.RM.GetString("Unsigned");
                    lbVerdict.ForeColor = Colors.RedTextColor;

                    lbAllow.Text = CurrentData.RM.GetString("ALLOW_THIS_ITEM");

                    lbAllow.ForeColor = Colors.RedTextColor;
                    lbBlock.Text = CurrentData.RM.GetString("Delete");
                    lbBlock.ForeColor = Colors.RedTextColor;
                    lbRecommended.Text = CurrentData.RM.GetString("ALLOW_THIS_ITEM");
                    lbRecommended.Visible = true;
                    lbQuarantine.Visible = true;
                    lbAnalyzing.Text =
                        CurrentData.RM.GetString("Unable_To_Analyze_This_File_Type");
                    lbAnalyzing.ForeColor = Colors.RedTextColor;

                    // The more-info text depends on isExpanded as it stands at this moment, before
                    // the dropped-file and command-line branches below can set it to true.
                    if (!isExpanded)
                        lbMoreInfo.Text = CurrentData.RM.GetString("Block_This_Item_And_Re-analyze_Again");
                    else
                        lbMoreInfo.Text = CurrentData.RM.GetString("Block_This_Item_And_Re-analyze");
                }
                else
                {
                    lbVerdict.Text = CurrentData.RM.GetString("Signed");
                    lbVerdict.ForeColor = Colors.BlueTextColor;

                    lbAllow.ForeColor = Colors.BlueTextColor;

                    lbBlock.ForeColor = Colors.BlueTextColor;
                    lbAnalyzing.Text = CurrentData.RM.GetString("Standalone_Review_Incomplete");
                    lbAnalyzing.ForeColor = Colors.BlueTextColor;

                    if (!isExpanded)
                        lbMoreInfo.Text = CurrentData.RM.GetString("Report_By_Voodoo");
                    else
                        lbMoreInfo.Text = CurrentData.RM.GetString("Block_It_And_Report_It_By_Voodoo");
                }

                // Both signature outcomes finish with the no-argument ShowAnalysis and mark the
                // analysis as displayed.
                ShowAnalysis();
                analysisDisplayed = true;
            }
            else
            {
                // Fallback for every other case: the item is shown as unsigned and the publisher
                // and signature rows are hidden.
                lbVerdict.Text = CurrentData.RM.GetString("Unsigned");
                lbVerdict.ForeColor = Colors.RedTextColor;
                lbMessage.Text = CurrentData.RM.GetString("Blocked_This_Item");
                lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;
                lbAnalyzing.Text =
                    CurrentData.RM.GetString("Unable_To_Analyze_This_File_Type");
                lbAnalyzing.ForeColor = Colors.RedTextColor;
                lbPublisher.Visible = false;
                lbPublisherInfo.Visible = false;
                lbDigitalSignatureVerified.Visible = false;
                lbDigitalSignatureVerifiedInfo.Visible = false;
                lbAllow.ForeColor = Colors.RedTextColor;
                lbBlock.ForeColor = Colors.RedTextColor;
                lbParentProcess.Text = CurrentData.RM.GetString("No");
                txtAnalysis.AppendText(CurrentData.RM.GetString("Unsigned"));
                ShowAnalysis();
                analysisDisplayed = true;
            }

            // Shows "R-" plus the first two characters of RuleID, so RuleID needs at least two
            // characters here.
            lbRuleID.Text = @"R-" + blockInfo.RuleID.Substring(0, 2);
            // Each value label is placed right after its caption, overlapping it by 4 pixels; this
            // has to run after the captions received their final text, since their widths depend
            // on it.
            lbProcessPathInfo.Left = lbProcessPath.Left +
                                     lbProcessPath.Width - 4;
            lbProcessHashInfo.Left = lbProcessHash.Left +
                                     lbProcessHash.Width - 4;
            lbParentProcessPathInfo.Left =
                lbParentProcessPath.Left +
                lbParentProcessPath.Width - 4;
            lbPublisherInfo.Left = lbPublisher.Left +
                                   lbPublisher.Width - 4;
            lbDigitalSignatureVerifiedInfo.Left =
                lbDigitalSignatureVerified.Left +
                lbDigitalSignatureVerified.Width - 4;
            // Re-centers the message because its text, and with it its width, may have changed in
            // the branches above.
            lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2;
            // Centers the icon and the name together as one group: lbImage is the span from the
            // icon's left edge to 3 pixels past the name. With a client width of 600 and a span of
            // 200, the icon goes to 600/2 - 100 + 3 = 203 and the name starts 3 pixels after the
            // icon.
            var lbImage = lbBlockedItem.Left + lbBlockedItem.Width + 3 - picAppIcon.Left;
            picAppIcon.Left = ClientSize.Width / 2 - lbImage / 2 + 3;
            lbBlockedItem.Left = picAppIcon.Left + picAppIcon.Width + 3;

            // Dropped files open at the tall height and drop the parent, command-line and rule
            // rows, which do not apply to them.
            if (blockInfo.dropped)
            {
                Height = 365;
                isExpanded = true;
                lbAutoCloseMiniPrompt.Visible = false;
                lbMoreInfo.Visible = false;
                lbCommandLine.Visible = false;
                lbParentProcess.Visible = false;
                lbParentProcessPath.Visible = false;
                lbParentProcessPathInfo.Visible = false;
                lbRuleID.Visible = false;
                if (blockInfo.DalrilinFileType)
                    pnlAnalysis.Visible = false;
                if (CurrentData.IsSignableFileType(blockInfo.newProcess.ProcessPath))
                {
                    // The Top values are read before they are overwritten: publisher rows move up
                    // into the file-size row and signature rows into the parent-process row, and
                    // only then does the file-size row move into the command-line row. Reversing
                    // these steps would stack two rows on the same line.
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

                // The freed parent-process row is reused for a "Dropped_File" note, but only for
                // items that are neither a scored type nor a signature-only type.
                if (!blockInfo.DalrilinFileType && !blockInfo.AllowedBySignatureOnlyFileType)
                {
                    lbParentProcess.Text = CurrentData.RM.GetString("Dropped_File");
                    lbParentProcess.Visible = true;
                }

                // Only dropped files are written to the user log here, with the localized
                // "Blocked" action, the current time and every newProcess field passed in the
                // constructor's order.
                CurrentData.WriteToUserLog(new ProcessItem(DateTime.Now, CurrentData._CurrentUser,
                    CurrentData.RM.GetString("Blocked"), blockInfo.newProcess.FileType,
                    blockInfo.newProcess.ProcessID, blockInfo.newProcess.ProcessName,
                    blockInfo.newProcess.ProcessPath, blockInfo.newProcess.ProcessHash,
                    blockInfo.newProcess.ProcessPublisher, (string)blockInfo.newProcess.CommandLine,
                    blockInfo.newProcess.FileSize, blockInfo.newProcess.ParentProcessID,
                    blockInfo.newProcess.ParentProcessName, blockInfo.newProcess.ParentProcessPath,
                    blockInfo.newProcess.UserManuallyAllowed, blockInfo.newProcess.UserFalsePositive,
                    blockInfo.newProcess.ScanResult, blockInfo.newProcess.ElneNorComposite,
                    blockInfo.newProcess.WhitelistCloudResult, blockInfo.newProcess.DalrilinLLMResult,
                    blockInfo.newProcess.FirewallStatus, blockInfo.newProcess.ApplicationName,
                    blockInfo.newProcess.WebApp, blockInfo.newProcess.UserWebApp,
                    blockInfo.newProcess.VulnerableApp, blockInfo.newProcess.UserVulnerableApp));
            }
            else if (blockInfo.newProcess.FileType == (int)Features.File.Type.Command)
            {
                // Command lines have no icon, hash, size or signer, so those rows are hidden, the
                // title becomes the "Command" caption and the form opens expanded.
                Height = 365;
                isExpanded = true;
                picAppIcon.Visible = false;
                lbBlockedItem.Text = CurrentData.RM.GetString("Command");
                lbBlockedItem.Left = ClientSize.Width / 2 - lbBlockedItem.Width / 2;
                lbMoreInfo.Visible = false;
                lbProcessHash.Visible = false;
                lbProcessHashInfo.Visible = false;
                // Caps the command-line label at 880 × 192 pixels so that a long command cannot
                // stretch it beyond that area.
                lbCommandLine.MaximumSize = new Size(880, 192);
                lbFileSize.Visible = false;
                lbParentProcess.Visible = false;
                // Moves the parent-path rows up into the hidden hash row.
                lbParentProcessPath.Top = lbProcessHash.Top;
                lbParentProcessPathInfo.Top = lbProcessHash.Top;
                lbPublisher.Visible = false;
                lbPublisherInfo.Visible = false;
                lbDigitalSignatureVerified.Visible = false;
                lbDigitalSignatureVerifiedInfo.Visible = false;
            }
            // A separate ToolTip with balloon style turned off is created for each of seven
            // controls; texts come from the resource lookup.
            var toolTip1 = new ToolTip();
            toolTip1.SetToolTip(picSandbox, CurrentData.RM.GetString("Analyze_It_Online"));
            toolTip1.IsBalloon = false;
            var toolTip2 = new ToolTip();
            toolTip2.SetToolTip(picAnalyzeOnline, CurrentData.RM.GetString("Analyze_It_Online"));
            toolTip2.IsBalloon = false;
            var toolTip3 = new ToolTip();
            toolTip3.SetToolTip(lbAutoCloseMiniPrompt, CurrentData.RM.GetString("Close"));
            toolTip3.IsBalloon = false;
            var toolTip4 = new ToolTip();
            toolTip4.SetToolTip(picLogo, CurrentData.RM.GetString("PWV_BR"));
            toolTip4.IsBalloon = false;
            var toolTip5 = new ToolTip();
            toolTip5.SetToolTip(picCopy, CurrentData.RM.GetString("Copy_To_The_Clipboard"));
            toolTip5.IsBalloon = false;
            var toolTip6 = new ToolTip();
            toolTip6.SetToolTip(picThumbsUp, CurrentData.RM.GetString("ToolTipGood") + Environment.NewLine +
                                     CurrentData.RM.GetString("BuildDalrilinKnowledgeANI"));
            toolTip6.IsBalloon = false;
            var toolTip7 = new ToolTip();
            toolTip7.SetToolTip(picThumbsDown, CurrentData.RM.GetString("BuildDalrilinKnowledgeANI") + Environment.NewLine +
                                     CurrentData.RM.GetString("ToolTipBad"));
            toolTip7.IsBalloon = false;
            // Runs after every size, position and visibility change above, so FinalizeLayout sees
            // the final state of the controls.
            FinalizeLayout();

            BringToFront();

            // A 250 ms pause happens after layout and before the form becomes visible or flashes;
            // the UI thread stays free during the wait.
            await Task.Delay(250);

            // With messages enabled the form is repainted and made visible at promptOpacity.
            if (LocalSettings._Messages)
            {
                Refresh();
                Opacity = promptOpacity;
            }
            else
            {
                // With messages turned off the opacity is not changed here; only the flash count
                // is loaded from the settings.
                shieldFlashCount = LocalSettings._NumberOfShieldFlashes;
            }
        }
    }
}
