/*
 * Shows a small prompt window for a newly seen process and fills it with the result of a file
 * analysis. When the form is shown, an analysis job is queued and a quick rating starts. A
 * countdown tick then drives the on-screen messages and, for files that go through analysis, calls
 * DisplayResults. DisplayResults sets the verdict labels from the score, writes path, hash, size,
 * signature and report text into a rich text box, lays out the action labels and deducts the
 * tokens used. InsertLocalTargetText records the character ranges of the path and hash in shared
 * fields, and LinkClicked reads those ranges to decide what a click opens.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Management;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.IO;

namespace LanroTor
{
    internal partial class SimpleMiniPrompt : Form
    {
        /// <summary>
        /// Looked up by form name among the open forms, so it is null if no form named "Main" is
        /// open when the prompt is built.
        /// </summary>
        internal Main _Main;
        /// <summary>
        /// Starts fully opaque at 1.0.
        /// </summary>
        double opacityCoefficient = 1.0;
        /// <summary>
        /// Seconds left before the prompt acts on its own. It starts from the user setting and is
        /// set back to that value whenever results arrive or the allow/block state requests a
        /// restart.
        /// </summary>
        int CountDown = LocalSettings._UserPromptDisplayTime;
        /// <summary>
        /// While true, the tick handler restarts the countdown each tick instead of decrementing
        /// it, so the prompt does not time out.
        /// </summary>
        bool allowOrBlock = false;
        bool currentMouseOverMoreInfo = false; // controls the message shown for the more info box
        /// <summary>
        /// Source of every process detail shown here: path, hash, file type, parent, command line
        /// and the flags that select which layout applies.
        /// </summary>
        ProcessContainer processContainer;
        /// <summary>
        /// Copied from the container in the constructor and exposed through AllowsValue, so later
        /// changes here do not flow back into the container.
        /// </summary>
        bool allows = false;
        int userManuallyAllowed = 0;
        int userFalsePositive = 0;
        /// <summary>
        /// Gates the countdown for analysed file types: it only runs once this is true.
        /// DisplayResults also ignores a result unless this is true.
        /// </summary>
        bool analysisCompleted = false;
        private bool explainVerdictDisplayed = false;
        AIThinkingControl thinkingAnimation;

        //Global var for URL target
        string contactSiriusURL;
        /// <summary>
        /// Real path of the file on disk, used when the path link is clicked. The text shown in the
        /// box may be shortened with %userprofile%.
        /// </summary>
        string yourFilePath;
        /// <summary>
        /// Character offsets of the hash text in the rich text box, treated as the range
        /// [linkStart, linkEnd) by LinkClicked.
        /// </summary>
        int linkStart, linkEnd;
        /// <summary>
        /// Character offsets of the displayed path in the rich text box, treated as the range
        /// [localStart, localEnd).
        /// </summary>
        int localStart, localEnd;

        private System.ComponentModel.IContainer components;
        internal Label lbAutoCloseMiniPrompt;
        internal Label lbMessage;
        private System.Windows.Forms.Timer timerCountdown;
        internal Label lbAllow;
        internal Label lbMoreInfo;
        private Button buttonClose;
        private PictureBox pictureBoxClose;
        internal Label lbBlockedItem;
        internal Label lbProcessPath;
        internal Label lbProcessHash;
        internal Label lbFileSize;
        internal Label lbPublisher;
        internal Label lbDigitalSignatureVerified;
        internal Label lbParentProcess;
        internal Label lbParentProcessPath;
        internal Label lbCommandLine;
        internal Label lbProcessHashInfo;
        private Panel panelCloseSMPrompt;
        internal Label lbRuleID;
        private PictureBox pictureBoxInfo;
        internal Label lbProcessPathInfo;
        private System.Windows.Forms.Timer timerOpacity;
        internal Label lbParentProcessPathInfo;
        internal Label lbAnalyzing;
        internal Label lbQuarantine;
        private PictureBox logoImgPictureBox;
        private Button buttonMoreInfo;
        private PictureBox pictureBoxExplain;
        private RichTextBox richTextBox_incoming;
        private Panel panelExplain;
        internal Label lbBlock;
        internal Label lbVerdict;
        internal Label lbMalwareType;
        internal Label lbMalwareName;
        internal Label lbDigitalSignatureVerifiedInfo;
        internal Label lbPublisherInfo;
        private Button lbButtonDownExplain;
        private Button lbButtonUpExplain;
        private Button lbButtonScrollExplain;
        internal Label lbRecommended;

        /// <summary>
        /// InitializeComponent runs first because it creates the controls, so nothing else may
        /// touch them before it. The user's earlier allow and false-positive choices are copied
        /// from the new process record into local fields.
        /// </summary>
        internal SimpleMiniPrompt(ProcessContainer _VC)
        {
            _Main = (Main)Application.OpenForms["Main"];
            InitializeComponent();
            InitializeThinkingAnimation();
            processContainer = _VC;
            allows = _VC.allows;
            userManuallyAllowed = _VC.newProcess.UserManuallyAllowed;
            userFalsePositive = _VC.newProcess.UserFalsePositive;
        }
        /// <summary>
        /// Plain accessors over the copied values, so other code can read or change the prompt's
        /// choice without touching the container.
        /// </summary>
        internal bool AllowsValue
        {
            get { return allows; }
            set { allows = value; }
        }
        internal int UserManuallyAllowedValue
        {
            get { return userManuallyAllowed; }
            set { userManuallyAllowed = value; }
        }
        internal int UserFalsePositiveValue
        {
            get { return userFalsePositive; }
            set { userFalsePositive = value; }
        }

        /// <summary>
        /// The quick rating is started without awaiting it, so it runs alongside the queued job.
        /// The handler then awaits only the enqueue task. CountDown is passed to the queue at its
        /// current value, which is the full display time at this point.
        /// </summary>
        async void SimpleMiniPrompt_Shown(object sender, EventArgs e)
        {
            AnalysisJobQueue.Initialize(CountDown, 75);
            var analysisJobTask = AnalysisJobQueue.CreateAnalysisJobAndEnqueueAsync(AnalysisTaskTypes.SingleFileAnalysisTask, processContainer);
            ProcessQuickRatingAsync(); // no await, let it run async
            await analysisJobTask;
        }

        /// <summary>
        /// Detaches the click handler so LinkClicked cannot run against a closing form.
        /// </summary>
        void SimpleMiniPrompt_FormClosing(object sender, FormClosingEventArgs e)
        {
            // unsubscribes to event
            richTextBox_incoming.MouseClick -= LinkClicked;
        }

        /// <summary>
        /// Runs on each countdown tick. Updates the countdown and the displayed
        /// messages, and shows the results once they are expected.
        /// </summary>
        void TimerCountdown_Tick(object sender)
        {

            // Any exception is logged and swallowed so a failing tick does not stop later ticks.
            try
            {
                // The countdown runs only when the setting enables it. For analysed file types it
                // also waits until analysisCompleted is true, so the prompt cannot close while the
                // analysis is still pending. Other file types count down at once.
                if (LocalSettings._EnableCountdownTimer &&
                    ((processContainer.SiriusFileType && analysisCompleted) || !processContainer.SiriusFileType))
                {
                    if (!allowOrBlock)
                    {
                        // Displays message when five seconds remain
                        if (CountDown == 5 && lbAutoCloseMiniPrompt.Visible == true)
                        {
                            // The InvokeRequired checks let this handler run on a non-UI thread.
                            // Label updates are then marshalled to the form's thread with
                            // BeginInvoke, which does not wait for them to finish.
                            if (InvokeRequired)
                            {
                                BeginInvoke((Action)NonAPlusDisplayMessage);
                            }
                            else
                            {
                                NonAPlusDisplayMessage();
                            }
                        }

                        // Example: with a display time of 10, the message at five seconds appears
                        // on the tick that sees CountDown at 5, after five decrements.
                        CountDown--;
                    }
                    else
                    {
                        // Restarts counter
                        CountDown = LocalSettings._UserPromptDisplayTime;
                    }

                    if (InvokeRequired)
                    {
                        BeginInvoke((Action)APlusDisplayMessage);
                    }
                    else
                    {
                        APlusDisplayMessage();
                    }
                }

                // Calls DisplayResults with a null result while the analysis is unfinished and the
                // internet is active. DisplayResults acts only on a non-null result after
                // analysisCompleted is set.
                if (processContainer.SiriusFileType && !analysisCompleted && processContainer.InternetIsActive)
                {
                    if (InvokeRequired)
                    {
                        // The null result is wrapped in an object array so BeginInvoke passes it
                        // as the single argument.
                        BeginInvoke((Action<AnalysisService.AnalysisResult>)DisplayResults, new object[] { null });
                    }
                    else
                    {
                        DisplayResults(null);
                    }
                }
            }
            catch (Exception x)
            {
                DeveloperLog.LogError("AI > " + x.Message + Environment.NewLine + x.StackTrace);
            }
        }

        /// <summary>
        /// Fills the prompt from one analysis result. It chooses a verdict branch from FinalScore,
        /// appends the details and report to the rich text box, lays out the action labels and
        /// stops the thinking animation. At the end it charges the tokens used.
        /// </summary>
        void DisplayResults(AnalysisService.AnalysisResult analysisResult)
        {
            int requestTokens = default(int);
            try
            {
                if (analysisCompleted && analysisResult != null)
                {
                    // Restarts the countdown so the user gets the full display time to read the
                    // result.
                    CountDown = LocalSettings._UserPromptDisplayTime;
                    lbMessage.Text = $"{CurrentData.RM.GetString(Locales.FILE_NAME_CAP)}";
                    // Integer centering. Example: client width 400 and label width 120 give 200 −
                    // 60 = 140.
                    lbMessage.Left = ClientSize.Width / 2 - lbMessage.Width / 2; // centers the text

                    // No internet connection
                    if (analysisResult.FinalScore == -2500)
                    {
                        logoImgPictureBox.Image = Properties.Resources.logo24red;
                        lbVerdict.Text = $"{CurrentData.RM.GetString(Locales.NO_INTERNET_CONNECTION)}";
                        lbVerdict.ForeColor = Colors.RedTextColor;
                        lbAllow.ForeColor = Colors.RedTextColor;
                        lbBlock.ForeColor = Colors.RedTextColor;
                        lbAnalyzing.Text = $"{CurrentData.RM.GetString(Locales.WAITING_CAP)}";
                        lbAnalyzing.ForeColor = Colors.RedTextColor;
                        if (!currentMouseOverMoreInfo)
                        {
                            lbMoreInfo.Text = $"{CurrentData.RM.GetString(Locales.NETWORK_ERROR_CAP)}";
                        }
                        else
                        {
                            lbMoreInfo.Text = $"{CurrentData.RM.GetString(Locales.NETWORK_ERROR2_CAP)}";
                        }
                    }
                    // File is marked as malicious
                    else if (analysisResult.FinalScore < 0)
                    {
                        logoImgPictureBox.Image = Properties.Resources.logo24red;
                        lbVerdict.Text = $"{CurrentData.RM.GetString(Locales.MALICIOUS_BEHAVIOR_ATTEMPT)}";
                        lbVerdict.ForeColor = Colors.RedTextColor;
                        lbMalwareType.Text = Convert.ToString(analysisResult?.MalwareType);
                        // The labels are hidden only when the value is DBNull; any other value,
                        // including an empty string, stays visible.
                        lbMalwareType.Visible = !Convert.IsDBNull(analysisResult?.MalwareType);
                        lbMalwareName.Text = Convert.ToString(analysisResult?.MalwareName);
                        lbMalwareName.Visible = !Convert.IsDBNull(analysisResult?.MalwareName);

                        lbAllow.Text = $"{CurrentData.RM.GetString(Locales.STATUS_ANALYZING)}";
                        lbAllow.ForeColor = Colors.RedTextColor;
                        lbBlock.Text = $"{CurrentData.RM.GetString(Locales.MALICIOUS_BEHAVIOR_ATTEMPT)}";
                        lbBlock.ForeColor = Colors.RedTextColor;

                        lbRecommended.Text = $"{CurrentData.RM.GetString(Locales.RECOMMENDED)}";
                        lbRecommended.Visible = true;
                        lbQuarantine.Visible = true;

                        lbAnalyzing.Text = $"{CurrentData.RM.GetString(Locales.ANALYZING_COMPLETE)}";
                        lbAnalyzing.ForeColor = Colors.RedTextColor;
                        if (!currentMouseOverMoreInfo)
                        {
                            lbMoreInfo.Text = $"{CurrentData.RM.GetString(Locales.MORE_INFO)}";
                        }
                        else
                        {
                            lbMoreInfo.Text = $"{CurrentData.RM.GetString(Locales.HIDE_INFO)}";
                        }
                    }
                    // File is not marked as malicious
                    else if (analysisResult.FinalScore > 0)
                    {
                        lbVerdict.Text = $"{CurrentData.RM.GetString(Locales.SAFE)}";
                        lbVerdict.ForeColor = Colors.BlueTextColor;
                        lbAllow.ForeColor = Colors.BlueTextColor;
                        lbBlock.ForeColor = Colors.BlueTextColor;
                        lbAnalyzing.Text = $"{CurrentData.RM.GetString(Locales.STATUS_ANALYZING_COMPLETE)}";
                        lbAnalyzing.ForeColor = Colors.BlueTextColor;
                        if (!currentMouseOverMoreInfo)
                        {
                            lbMoreInfo.Text = $"{CurrentData.RM.GetString(Locales.MORE_INFO)}";
                        }
                        else
                        {
                            lbMoreInfo.Text = $"{CurrentData.RM.GetString(Locales.HIDE_INFO)}";
                        }
                    }
                    else
                    {
                        lbVerdict.Text = $"{CurrentData.RM.GetString(Locales.UNKNOWN)}";
                        lbVerdict.ForeColor = Colors.RedTextColor;
                        lbAllow.ForeColor = Colors.RedTextColor;
                        lbBlock.ForeColor = Colors.RedTextColor;
                        lbAnalyzing.Text = $"{CurrentData.RM.GetString(Locales.WAITING_CAP)}";
                        lbAnalyzing.ForeColor = Colors.RedTextColor;
                        if (!currentMouseOverMoreInfo)
                        {
                            lbMoreInfo.Text = $"{CurrentData.RM.GetString(Locales.UNKNOWN_ERROR_CAP)}";
                        }
                        else
                        {
                            lbMoreInfo.Text = $"{CurrentData.RM.GetString(Locales.UNKNOWN_ERROR2_CAP)}";
                        }
                    }

                    // The set of tokens used in the request and response
                    requestTokens = analysisResult.RequestTokens + analysisResult.ResponseTokens;

                    // Adds the tokens used to the report
                    richTextBox_incoming.AppendText(string.Format(Locales.MINI_DISPLAY_TOKEN_USAGE, requestTokens, analysisResult.RequestTokens, analysisResult.ResponseTokens));

                    // Opening text
                    if (processContainer.newProcess.FileType == 0 || processContainer.newProcess.FileType == 1)
                    {
                        // Explorer.exe path
                        string processPathURL = processContainer.newProcess.ProcessPath.Replace(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "%userprofile%");

                        // Adds the file path and the hash link to the RichTextBox
                        InsertLocalTargetText(processContainer.newProcess.ProcessPath, processContainer.newProcess.ProcessHash, processPathURL);

                        // Adds the file size to the RichTextBox
                        richTextBox_incoming.AppendText(string.Format(Environment.NewLine + "File size: {0} MB ", Math.Round(Utilities.GetFileSize(processContainer.newProcess.ProcessPath) / 1048576d, 2)));

                        // Gets the file's digital signature if applicable
                        CheckDigitalSignature(processContainer.newProcess.ProcessPath, analysisResult.FilePublisher);
                    }
                    else if (processContainer.newProcess.FileType == 2)
                    {
                        // py path
                        richTextBox_incoming.AppendText("Script: " + processContainer.newProcess.ProcessPath + Environment.NewLine);
                        // Parent process
                        richTextBox_incoming.AppendText("Parent process: " + processContainer.newProcess.ParentProcessPath + Environment.NewLine);
                        // Arguments
                        richTextBox_incoming.AppendText("Arguments: " + processContainer.newProcess.CommandLine.ToString() + Environment.NewLine);
                    }
                    // Blank line separating the file details from the status line and the report.
                    richTextBox_incoming.AppendText(Environment.NewLine);
                    // Adds the report to the RichTextBox
                    if (processContainer.newProcess.SiriusLLMResult != 0 && processContainer.newProcess.SiriusLLMResult != -2500)
                    {
                        //Display Verdict if files are not SKIPPED or Results are not INTERNET_ERROR.
                        richTextBox_incoming.AppendText(string.Format("Status: {0} | Confidence: {1}" + Environment.NewLine, analysisResult.Verdict, analysisResult.Confidence));
                    }
                    // After the report is appended, the caret is moved to the start and scrolled
                    // into view so the box opens at the top rather than at the end of the long
                    // text.
                    if (!string.IsNullOrEmpty(analysisResult.AnalysisReport))
                    {
                        richTextBox_incoming.AppendText(analysisResult.AnalysisReport);
                        richTextBox_incoming.SelectionStart = 0;
                        richTextBox_incoming.ScrollToCaret();
                    }

                    // Lays out the action labels and stops the animation only if that control is
                    // still on the form, then repaints.
                    ResetMainWindowSize();
                    if (Controls.Contains(thinkingAnimation))
                    {
                        thinkingAnimation.ToggleAnimation(false);
                    }
                    Invalidate();

                    // Redraws mini prompt form (for animating AI rows)
                    Refresh();
                }
                // Tokens are deducted only when some were used and the analysis reports success.
                // The remaining balance is written back into CurrentData.CurrentTokens.
                if (requestTokens > 0 && (bool)analysisResult?.AnalysisSuccessful)
                {
                    // Removes tokens from user's account linked to the MachineId
                    SQL.DeductTokens(CurrentData.MachineId, requestTokens, out CurrentData.CurrentTokens, out string errorMessage);
                }
            }
            catch (Exception x)
            {
                DeveloperLog.LogError("AI > " + x.Message + Environment.NewLine + x.StackTrace);
            }
        }

        /// <summary>
        /// Shows the three scroll buttons only when the text overflows the box.
        /// </summary>
        void RichTextBox_MouseEnter(object sender, EventArgs e)
        {
            if (IsVerticalScrollBarVisible(richTextBox_incoming))
            {
                lbButtonScrollExplain.Visible = true;
                lbButtonDownExplain.Visible = true;
                lbButtonUpExplain.Visible = true;
            }
            else
            {
                lbButtonScrollExplain.Visible = false;
                lbButtonDownExplain.Visible = false;
                lbButtonUpExplain.Visible = false;
            }
        }

        /// <summary>
        /// Treats the scrollbar as visible when the top of the last character lies below the client
        /// area. Example: last character at Y 310 in a box 250 high returns true.
        /// </summary>
        bool IsVerticalScrollBarVisible(RichTextBox richTextBox)
        {
            if (richTextBox.TextLength == 0)
            {
                return true; // it's impossible to know if the scrollbar is visible
            }
            return richTextBox.GetPositionFromCharIndex(richTextBox.TextLength - 1).Y > richTextBox.ClientSize.Height;
        }

        /// <summary>
        /// Writes the path and hash lines, underlining and colouring each and recording their
        /// character ranges for LinkClicked. URL detection is turned off so that only these
        /// recorded ranges act as links.
        /// </summary>
        void InsertLocalTargetText(string localTarget, string fileHash, string localPath)
        {
            richTextBox_incoming.DetectUrls = false;

            richTextBox_incoming.AppendText(Locales.MINI_DISPLAY_FILE_PATH);

            // Calculations for the Local Start and End Text
            localStart = richTextBox_incoming.TextLength;
            richTextBox_incoming.AppendText(localPath);
            localEnd = richTextBox_incoming.TextLength;

            // Formats only the just-appended path by selecting from its start offset for its
            // length.
            richTextBox_incoming.Select(localStart, localEnd - localStart);
            richTextBox_incoming.SelectionFont = new Font(richTextBox_incoming.Font, FontStyle.Underline);
            richTextBox_incoming.SelectionColor = Colors.LabelColor;

            // Collapses the selection to the end of the text before appending more, moving it off
            // the formatted range.
            richTextBox_incoming.Select(richTextBox_incoming.TextLength, 0);
            richTextBox_incoming.AppendText(Environment.NewLine);
            
            yourFilePath = localTarget; // updates variable for the source
            // The report link is built by placing the hash inside a fixed address. It is opened
            // later by LinkClicked.
            contactSiriusURL = "https://sirius.example/hash/" + fileHash + "/"; // updates variable for the report link

            richTextBox_incoming.AppendText("Hash: ");

            // Calculations for the Link Start and End Text
            linkStart = richTextBox_incoming.TextLength;
            // Example: if the text is 40 characters long before a 64-character hash, the range
            // becomes [40, 104).
            richTextBox_incoming.AppendText(fileHash);
            linkEnd = richTextBox_incoming.TextLength;

            richTextBox_incoming.Select(linkStart, linkEnd - linkStart);
            richTextBox_incoming.SelectionFont = new Font(richTextBox_incoming.Font, FontStyle.Underline);
            richTextBox_incoming.SelectionColor = Colors.LabelColor;

            richTextBox_incoming.Select(richTextBox_incoming.TextLength, 0);
            richTextBox_incoming.AppendText(Environment.NewLine);
        }

        /// <summary>
        /// Maps the click point to the nearest character index and tests it against the two
        /// half-open ranges. Clicks outside both ranges do nothing.
        /// </summary>
        void LinkClicked(object sender, MouseEventArgs e) // checks which portion of the RichTextBox was clicked
        {
            int characterIndex = richTextBox_incoming.GetCharIndexFromPosition(e.Location);

            try
            {
                if (characterIndex >= localStart && characterIndex < localEnd) // local file path link
                {
                    // Uses yourFilePath, the unshortened path, not the displayed %userprofile%
                    // text.
                    Utilities.OpenPathInWindowsExplorer(yourFilePath, true);
                }
                else if (characterIndex >= linkStart && characterIndex < linkEnd) // analysis report link
                {
                    // Opens the address with the system's default handler for it.
                    Process.Start(contactSiriusURL);
                }
            }
            catch (Exception ex)
            {
                // A failure to open either link is reported to the user instead of being thrown.
                MessageBox.Show($"{CurrentData.RM.GetString(Locales.MINI_DISPLAY_CANNOT_LINK)}" + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Appends signature lines built from the publisher string. An empty publisher produces a
        /// message chosen by whether the file type can be signed. Otherwise the string is split on
        /// '|'.
        /// </summary>
        void CheckDigitalSignature(string yourPath, string yourPublisher)
        {
            string[] digitalSig;

            // Digital Signature
            if (string.IsNullOrEmpty(yourPublisher)) // if EngineService policy is sent without AI results
            {
                if (CurrentData.IsSignableFileType(yourPath))
                {
                    richTextBox_incoming.AppendText(Locales.MINI_DISPLAY_NO_DIGITAL_SIGNATURE);
                }
                else
                {
                    richTextBox_incoming.AppendText(Locales.EMPTY);
                }
                return;
            }
            else if (yourPublisher.Equals(Locales.VERIFIED))
            {
                richTextBox_incoming.AppendText(Locales.MINI_DISPLAY_NO_DIGITAL_SIGNATURE);
            }
            else
            {
                digitalSig = yourPublisher.Split('|');
                // Uses fields 1 and 3, and field 5 when present. Example: "a|b|c|d" (four fields)
                // shows b as the signature and d as the publisher, with no issuer line. A sixth
                // field adds the issuer line.
                if (digitalSig.Length > 3) // Digital Signature Values
                {
                    richTextBox_incoming.AppendText(Locales.MINI_DISPLAY_DIGITAL_SIG + digitalSig[1] + Environment.NewLine);
                    // A publisher field equal to Locales.VERIFIED is displayed as the no-publisher
                    // text.
                    richTextBox_incoming.AppendText($"  • {Locales.PUBLISHER} " + (digitalSig[3] == Locales.VERIFIED ? Locales.NO_PUBLISHER : digitalSig[3]) + Environment.NewLine);
                    if (digitalSig.Length > 5) // Intermediate CA
                    {
                        // An empty issuer field is displayed as Locales.EMPTY.
                        richTextBox_incoming.AppendText($"  • {Locales.MINI_DISPLAY_ISSUER} " + (string.IsNullOrEmpty(digitalSig[5]) ? Locales.EMPTY : digitalSig[5]) + Environment.NewLine);
                    }
                }
                else
                {
                    richTextBox_incoming.AppendText(Locales.MINI_DISPLAY_NO_DIGITAL_SIGNATURE);
                }
            }
        }

        /// <summary>
        /// Centres the allow, block and optional quarantine labels in a row 15 pixels apart, and
        /// shows the verdict and action labels. For all other process types it only hides
        /// lbMessage.
        /// </summary>
        void ResetMainWindowSize()
        {
            int totalWidth;

            if (processContainer.SiriusFileType || processContainer.AllowedBySignatureOnlyFileType ||
                    !string.IsNullOrEmpty(processContainer.BlockedFileType))
            {
                // Quarantine is hidden for file type 2 before the width is computed, because the
                // total width depends on whether it is visible.
                if (processContainer.newProcess.FileType == 2)
                {
                    lbQuarantine.Visible = false;
                }

                const int space = 15;

                if (lbQuarantine.Visible)
                {
                    totalWidth = lbAllow.Width + space + lbBlock.Width + space + lbQuarantine.Width;
                }
                else
                {
                    totalWidth = lbAllow.Width + space + lbBlock.Width;
                }

                Size currentSize = ClientSize;

                // Example: widths 80, 90 and 100 give 80+15+90+15+100 = 300. In a client width of
                // 400 the offset is 50, so allow sits at 50, block at 145 and quarantine at 250.
                // The offset goes negative if the row is wider than the client area.
                int offset = (int)Math.Round((double)(currentSize.Width - totalWidth) / 2);

                lbAllow.Left = offset;
                lbBlock.Left = lbAllow.Left + lbAllow.Width + space;
                // Centres the recommended label under the block label. Example: block at 145,
                // width 90, recommended width 60 gives 145 + 15 = 160.
                lbRecommended.Left = lbBlock.Left + ((lbBlock.Width - lbRecommended.Width) / 2);
                if (lbQuarantine.Visible)
                {
                    lbQuarantine.Left = lbBlock.Left + lbBlock.Width + space;
                }

                lbVerdict.Visible = true;
                lbAllow.Visible = true;
                lbBlock.Visible = true;
            }
            else
            {
                lbMessage.Visible = false;
            }
        }
    }
}
