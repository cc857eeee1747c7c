/*
 * Runs a small prompt form that asks the user what to do about the process or file held in
 * processContainer.newProcess: allow, block, quarantine, sandbox or dismiss. Each choice writes a
 * resource string into newProcess.Action, usually records a ProcessItem through CurrentData, and
 * ends the modal dialog by setting DialogResult, which is OK for allow and Cancel for the other
 * choices. Layout helpers centre the action labels according to PromptMode and file type. A fade
 * timer lowers Opacity until it reaches zero, then records an action and cancels. The mouse
 * handlers share the countdownPaused and remainingSeconds fields with the countdown display.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CyberLock.Properties;

namespace CyberLock
{
    internal partial class SimpleMiniPrompt : Form
    {
        /// <summary>
        /// Lays out the label row for the current prompt. In PromptMode 0 only the centred message
        /// and the block label are shown. In other modes the allow, block and optional quarantine
        /// labels are centred as one group.
        /// </summary>
        private void ArrangeLabels()
        {
            // Mode 0 centres each label on its own: with a client width of 400 and a label width
            // of 120, Left = 200 - 60 = 140.
            if (CurrentData.PromptMode == 0)
            {
                this.lbMessage.Text = CurrentData.RM.GetString("8");
                Size clientSize = base.ClientSize;
                this.lbMessage.Left = clientSize.Width / 2 - this.lbMessage.Width / 2;
                this.lbBlock.Text = CurrentData.RM.GetString("11");
                clientSize = base.ClientSize;
                this.lbBlock.Left = clientSize.Width / 2 - this.lbBlock.Width / 2;
                // A positive SiriusLLMResult only recolours the block label; it changes neither
                // its text nor its visibility.
                if (this.processContainer.newProcess.SiriusLLMResult > 0)
                {
                    this.lbBlock.ForeColor = Colors.BlueTextColor;
                }
                this.lbAllow.Visible = false;
                this.lbBlock.Visible = true;
                this.lbQuarantine.Visible = false;
                return;
            }

            // If none of the three file-type markers on the container is set, only the message is
            // hidden and the button row keeps its current layout and visibility.
            if (!this.processContainer.SiriusFileType && !this.processContainer.AllowedBySignatureOnlyFileType && string.IsNullOrEmpty(this.processContainer.BlockedFileType))
            {
                this.lbMessage.Visible = false;
                return;
            }
            // FileType 2 never offers quarantine, so the row is laid out with two labels.
            if (this.processContainer.newProcess.FileType == 2)
            {
                this.lbQuarantine.Visible = false;
            }
            int spacing = 15;
            int totalWidth;
            if (this.lbQuarantine.Visible)
            {
                // Example: allow 80, block 80, quarantine 100 and spacing 15 give 80+15+80+15+100
                // = 290.
                totalWidth = this.lbAllow.Width + spacing + this.lbBlock.Width + spacing + this.lbQuarantine.Width;
            }
            else
            {
                totalWidth = this.lbAllow.Width + spacing + this.lbBlock.Width;
            }
            Size size = base.ClientSize;
            // The subtraction is done in integers, then divided as a double and rounded.
            // Math.Round rounds halves to even, so a gap of 111 gives 55.5 → 56 and 109 gives 54.5
            // → 54. With width 400 and total 290, left = 55, block sits at 150 and quarantine at
            // 245.
            int left = (int)Math.Round((size.Width - totalWidth) / 2.0);
            this.lbAllow.Left = left;
            this.lbBlock.Left = this.lbAllow.Left + this.lbAllow.Width + spacing;
            // Centres lbRecommended under the block label using integer division, so an odd width
            // difference shifts it one pixel left.
            this.lbRecommended.Left = this.lbBlock.Left + (this.lbBlock.Width - this.lbRecommended.Width) / 2;
            if (this.lbQuarantine.Visible)
            {
                this.lbQuarantine.Left = this.lbBlock.Left + this.lbBlock.Width + spacing;
            }
            // The allow and block labels are made visible again here, because mode 0 hides allow.
            // Quarantine keeps whatever visibility it already had.
            this.lbVerdict.Visible = true;
            this.lbAllow.Visible = true;
            this.lbBlock.Visible = true;
        }

        private void SimpleMiniPrompt_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(Colors.MediumGreyColor, 1f))
            {
                // The rectangle is one pixel smaller than the client area because DrawRectangle
                // with a 1-pixel pen covers width+1 by height+1 pixels. At full size the right and
                // bottom edges would fall outside the form.
                Rectangle rect = new Rectangle(0, 0, base.ClientSize.Width - 1, base.ClientSize.Height - 1);
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// Places the form bottom-centre of the working area of the screen that contains point
        /// (0,0). Example: a 1920x1040 working area and a 400x120 form give Location (760, 920).
        /// The working area's own X and Y offsets are not added.
        /// </summary>
        private void PositionWindow()
        {
            Rectangle workingArea = Screen.GetWorkingArea(new Point(0, 0));
            int left = workingArea.Width / 2 - this.Width / 2;
            int top = workingArea.Height - this.Height;
            this.Location = new Point(left, top);
        }

        private void SimpleMiniPrompt_Load(object sender, EventArgs e)
        {
            this.CountdownTick(sender);
        }

        /// <summary>
        /// Each tick lowers Opacity by 0.02 while it is at or below currentOpacity, so a fade from
        /// 1.0 takes about 50 ticks. Form.Opacity clamps its value to the 0–1 range, so repeated
        /// subtraction ends at exactly 0.0, where the timer is stopped and the prompt cancels.
        /// </summary>
        private void tmrClosing_Tick(object sender, EventArgs e)
        {
            try
            {
                if (this.Opacity == 0.0)
                {
                    this.fadeTimer.Stop();
                    // A fade to zero stores resource string "14" as the action and closes with
                    // Cancel, without writing a user-log entry here.
                    this.processContainer.newProcess.Action = CurrentData.RM.GetString("14");
                    base.DialogResult = DialogResult.Cancel;
                }
                else if (this.Opacity <= this.currentOpacity)
                {
                    this.Opacity -= 0.02;
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("[SimpleMiniPrompt] Closing.Tick Err: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Starting fadeTimer begins the fade. tmrClosing_Tick stops the same timer once Opacity
        /// reaches zero.
        /// </summary>
        private void StartClosing()
        {
            this.fadeTimer.Start();
        }

        /// <summary>
        /// Refreshes the auto-close label from countdownPaused and remainingSeconds. It raises the
        /// form to the top only while no other application is full screen, so a full-screen program
        /// is not covered.
        /// </summary>
        private void UpdateCountdown()
        {
            if (!FullScreenDetector.IsAnotherAppFullScreen())
            {
                if (!base.TopMost)
                {
                    base.TopMost = true;
                }
                base.BringToFront();
            }
            if (this.countdownPaused)
            {
                this.lbAutoCloseMiniPrompt.ForeColor = Colors.GreyTextColor;
                this.lbAutoCloseMiniPrompt.Text = CurrentData.RM.GetString("13");
            }
            else
            {
                this.lbAutoCloseMiniPrompt.ForeColor = Color.White;
                // The label shows a resource string followed by the seconds left, for example
                // "<text> 7".
                this.lbAutoCloseMiniPrompt.Text = CurrentData.RM.GetString("15") + " " + this.remainingSeconds.ToString();
            }
            // This only ever turns the label on. A click that hid it lasts until the next call
            // while _EnableCountdownTimer is set.
            if (LocalSettings._EnableCountdownTimer)
            {
                this.lbAutoCloseMiniPrompt.Visible = true;
            }
        }

        private void lbAutoCloseMiniPrompt_Click(object sender, EventArgs e)
        {
            this.lbAutoCloseMiniPrompt.Visible = false;
        }

        private void SandboxMenu_Click(object sender, EventArgs e)
        {
            this.ToggleMoreInfo();
        }

        /// <summary>
        /// Records resource string "13" as the action, hands the whole container to WindowsSandbox
        /// with an empty second argument, then closes with Cancel.
        /// </summary>
        private void SandboxButton_Click(object sender, EventArgs e)
        {
            this.processContainer.newProcess.Action = CurrentData.RM.GetString("13");
            WindowsSandbox.RunInWindowsSandbox(this.processContainer, string.Empty);
            base.DialogResult = DialogResult.Cancel;
        }

        private void MoreOptions_Click(object sender, EventArgs e)
        {
            this.TogglePanel();
        }

        private void MoreOptionsIcon_Click(object sender, EventArgs e)
        {
            this.TogglePanel();
        }

        /// <summary>
        /// When the extra info is not showing, the details panel is hidden and ToggleMoreInfo is
        /// called. When it is showing, only the panel's visibility is flipped.
        /// </summary>
        private void TogglePanel()
        {
            if (!this.showingMoreInfo)
            {
                this.pnlDetails.Visible = false;
                this.ToggleMoreInfo();
                return;
            }
            if (this.pnlDetails.Visible)
            {
                this.pnlDetails.Visible = false;
                return;
            }
            this.pnlDetails.Visible = true;
        }

        /// <summary>
        /// Dismiss logs the item with resource string "15" as its action and closes with Cancel, so
        /// the caller sees the same DialogResult as block.
        /// </summary>
        private void Dismiss_Click(object sender, EventArgs e)
        {
            this.processContainer.newProcess.Action = CurrentData.RM.GetString("15");
            CurrentData.WriteToUserLog(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, this.processContainer.newProcess.Action, this.processContainer.newProcess.FileType, this.processContainer.newProcess.ProcessID, this.processContainer.newProcess.ProcessName, this.processContainer.newProcess.ProcessPath, this.processContainer.newProcess.ProcessHash, this.processContainer.newProcess.ProcessPublisher, this.processContainer.newProcess.CommandLine, this.processContainer.newProcess.FileSize, this.processContainer.newProcess.ParentProcessID, this.processContainer.newProcess.ParentProcessName, this.processContainer.newProcess.ParentProcessPath, this.processContainer.newProcess.UserManuallyAllowed, this.processContainer.newProcess.UserFalsePositive, this.processContainer.newProcess.ScanResult, this.processContainer.newProcess.ElneNorComposite, this.processContainer.newProcess.WhitelistCloudResult, this.processContainer.newProcess.SiriusLLMResult, this.processContainer.newProcess.FirewallStatus, this.processContainer.newProcess.ApplicationName, this.processContainer.newProcess.WebApp, this.processContainer.newProcess.UserWebApp, this.processContainer.newProcess.VulnerableApp, this.processContainer.newProcess.UserVulnerableApp));
            base.DialogResult = DialogResult.Cancel;
        }

        private void SandboxIcon_Click(object sender, EventArgs e)
        {
            this.ToggleMoreInfo();
        }

        /// <summary>
        /// Handles allow in two ways. With _DisableLeftClick set, it sends a request through
        /// LorviTo instead of allowing locally. Otherwise it whitelists according to FileType and
        /// logs the action. Any exception is logged and DialogResult is left unset.
        /// </summary>
        private void lbAllow_Click(object sender, EventArgs e)
        {
            try
            {
                // While lbAnalyzing shows either of these two resource strings, the user must
                // confirm. Answering No leaves the prompt open and unchanged.
                if (this.lbAnalyzing.Text == CurrentData.RM.GetString("13") || this.lbAnalyzing.Text == CurrentData.RM.GetString("14"))
                {
                    // A new TopMost Form is passed as owner so the message box appears above other
                    // windows, including this TopMost prompt.
                    if (MessageBox.Show(new Form
                    {
                        TopMost = true
                    }, CurrentData.RM.GetString("16") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("14"), CurrentData.RM.GetString("13"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                    {
                        return;
                    }
                }
                if (LocalSettings._DisableLeftClick)
                {
                    try
                    {
                        // The form is hidden before the request so that another mini prompt can be
                        // shown in its place.
                        this.Hide();
                        this.processContainer.newProcess.Action = CurrentData.RM.GetString("15");
                        LorviTo.Instance.RequestProcess(CurrentData.ConvertProcessItemToWMC(this.processContainer.newProcess));
                    }
                    catch
                    {
                        // On a failed request the result prompt "17" is opened and the method
                        // returns without setting DialogResult.
                        this._Main.OpenMiniPrompt(CurrentData.RM.GetString("17"));
                        return;
                    }
                    // A sent request shows prompt "16" and closes with OK even though nothing was
                    // whitelisted locally.
                    this._Main.OpenMiniPrompt(CurrentData.RM.GetString("16"));
                    base.DialogResult = DialogResult.OK;
                    return;
                }
                this.Hide();
                this.Visible = false;
                // These two fields record the local allow for code outside this method.
                // userManuallyAllowed is set on the form, not on newProcess.
                this.allows = true;
                this.userManuallyAllowed = 1;
                this.processContainer.newProcess.Action = CurrentData.RM.GetString("12");
                // FileType 0 and 1 whitelist the process itself. A dropped item is whitelisted as
                // it stands, while any other item is copied with UserManuallyAllowed forced to 1
                // and UserFalsePositive to 0.
                if (this.processContainer.newProcess.FileType == 0 || this.processContainer.newProcess.FileType == 1)
                {
                    if (this.processContainer.dropped)
                    {
                        CurrentData.AddItemToWhiteList(this.processContainer.newProcess, true);
                    }
                    else
                    {
                        CurrentData.AddItemToWhiteList(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, this.processContainer.newProcess.Action, this.processContainer.newProcess.FileType, this.processContainer.newProcess.ProcessID, this.processContainer.newProcess.ProcessName, this.processContainer.newProcess.ProcessPath, this.processContainer.newProcess.ProcessHash, this.processContainer.newProcess.ProcessPublisher, this.processContainer.newProcess.CommandLine, this.processContainer.newProcess.FileSize, this.processContainer.newProcess.ParentProcessID, this.processContainer.newProcess.ParentProcessName, this.processContainer.newProcess.ParentProcessPath, 1, 0, this.processContainer.newProcess.ScanResult, this.processContainer.newProcess.ElneNorComposite, this.processContainer.newProcess.WhitelistCloudResult, this.processContainer.newProcess.SiriusLLMResult, this.processContainer.newProcess.FirewallStatus, this.processContainer.newProcess.ApplicationName, this.processContainer.newProcess.WebApp, this.processContainer.newProcess.UserWebApp, this.processContainer.newProcess.VulnerableApp, this.processContainer.newProcess.UserVulnerableApp), true);
                    }
                }
                else if (this.processContainer.newProcess.FileType == 2)
                {
                    // FileType 2 records a command-line decision instead of a whitelist entry. The
                    // literal "13" is passed as written, not looked up in RM.
                    CurrentData.UpdateCommandLine(this.processContainer.newProcess.CommandLine, "13", this.processContainer.newProcess.ProcessPath, this.processContainer.newProcess.ParentProcessPath, this.processContainer.newProcess.SiriusLLMResult);
                }
                else if (this.processContainer.newProcess.FileType == 3)
                {
                    // FileType 3 whitelists the parent process instead. The entry is built as
                    // FileType 0 from the parent path, with hash, signature and size computed from
                    // that path, and the unknown fields filled with null, 0 or -1.
                    CurrentData.AddItemToWhiteList(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, this.processContainer.newProcess.Action, 0, this.processContainer.newProcess.ParentProcessID, this.processContainer.newProcess.ParentProcessName, this.processContainer.newProcess.ParentProcessPath, CSM.Get().GetGUIProcessHash(this.processContainer.newProcess.ParentProcessPath), Utilities.GetDigitalSignature(this.processContainer.newProcess.ParentProcessPath, true), null, Utilities.GetFileSize(this.processContainer.newProcess.ParentProcessPath), 0U, null, null, 1, 0, -1, -1.0, -1, 0, 0, null, -1, -1, -1, -1), true);
                }
                // The log entry copies newProcess as it stands, so its UserManuallyAllowed is the
                // item's own value, not the 1 given to the whitelist copy. Other FileType values
                // reach here without any whitelist change.
                CurrentData.WriteToUserLog(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, this.processContainer.newProcess.Action, this.processContainer.newProcess.FileType, this.processContainer.newProcess.ProcessID, this.processContainer.newProcess.ProcessName, this.processContainer.newProcess.ProcessPath, this.processContainer.newProcess.ProcessHash, this.processContainer.newProcess.ProcessPublisher, this.processContainer.newProcess.CommandLine, this.processContainer.newProcess.FileSize, this.processContainer.newProcess.ParentProcessID, this.processContainer.newProcess.ParentProcessName, this.processContainer.newProcess.ParentProcessPath, this.processContainer.newProcess.UserManuallyAllowed, this.processContainer.newProcess.UserFalsePositive, this.processContainer.newProcess.ScanResult, this.processContainer.newProcess.ElneNorComposite, this.processContainer.newProcess.WhitelistCloudResult, this.processContainer.newProcess.SiriusLLMResult, this.processContainer.newProcess.FirewallStatus, this.processContainer.newProcess.ApplicationName, this.processContainer.newProcess.WebApp, this.processContainer.newProcess.UserWebApp, this.processContainer.newProcess.VulnerableApp, this.processContainer.newProcess.UserVulnerableApp));
                base.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("[SimpleMiniPrompt] Allow.Click Err: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Block only records resource string "13" and writes a user-log entry before cancelling.
        /// It has no try block, so a logging exception propagates to the event caller.
        /// </summary>
        private void lbBlock_Click(object sender, EventArgs e)
        {
            this.processContainer.newProcess.Action = CurrentData.RM.GetString("13");
            CurrentData.WriteToUserLog(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, this.processContainer.newProcess.Action, this.processContainer.newProcess.FileType, this.processContainer.newProcess.ProcessID, this.processContainer.newProcess.ProcessName, this.processContainer.newProcess.ProcessPath, this.processContainer.newProcess.ProcessHash, this.processContainer.newProcess.ProcessPublisher, this.processContainer.newProcess.CommandLine, this.processContainer.newProcess.FileSize, this.processContainer.newProcess.ParentProcessID, this.processContainer.newProcess.ParentProcessName, this.processContainer.newProcess.ParentProcessPath, this.processContainer.newProcess.UserManuallyAllowed, this.processContainer.newProcess.UserFalsePositive, this.processContainer.newProcess.ScanResult, this.processContainer.newProcess.ElneNorComposite, this.processContainer.newProcess.WhitelistCloudResult, this.processContainer.newProcess.SiriusLLMResult, this.processContainer.newProcess.FirewallStatus, this.processContainer.newProcess.ApplicationName, this.processContainer.newProcess.WebApp, this.processContainer.newProcess.UserWebApp, this.processContainer.newProcess.VulnerableApp, this.processContainer.newProcess.UserVulnerableApp));
            base.DialogResult = DialogResult.Cancel;
        }

        private void lbQuarantine_Click(object sender, EventArgs e)
        {
            // The quarantine action string is set before QuarantineProcess runs because both log
            // entries copy newProcess.Action.
            this.processContainer.newProcess.Action = CurrentData.RM.GetString("16");
            this.QuarantineProcess();
        }

        /// <summary>
        /// Writes the same item to the user log and the quarantine log, then moves the file on a
        /// new thread. DialogResult is set to Cancel without waiting for that thread, so the dialog
        /// can close while the file is still being moved.
        /// </summary>
        private void QuarantineProcess()
        {
            try
            {
                this.allows = false;
                CurrentData.WriteToUserLog(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, this.processContainer.newProcess.Action, this.processContainer.newProcess.FileType, this.processContainer.newProcess.ProcessID, this.processContainer.newProcess.ProcessName, this.processContainer.newProcess.ProcessPath, this.processContainer.newProcess.ProcessHash, this.processContainer.newProcess.ProcessPublisher, this.processContainer.newProcess.CommandLine, this.processContainer.newProcess.FileSize, this.processContainer.newProcess.ParentProcessID, this.processContainer.newProcess.ParentProcessName, this.processContainer.newProcess.ParentProcessPath, this.processContainer.newProcess.UserManuallyAllowed, this.processContainer.newProcess.UserFalsePositive, this.processContainer.newProcess.ScanResult, this.processContainer.newProcess.ElneNorComposite, this.processContainer.newProcess.WhitelistCloudResult, this.processContainer.newProcess.SiriusLLMResult, this.processContainer.newProcess.FirewallStatus, this.processContainer.newProcess.ApplicationName, this.processContainer.newProcess.WebApp, this.processContainer.newProcess.UserWebApp, this.processContainer.newProcess.VulnerableApp, this.processContainer.newProcess.UserVulnerableApp));
                CurrentData.WriteToQuarantineLog(new ProcessItem(DateTime.Now, CurrentData._CurrentUser, this.processContainer.newProcess.Action, this.processContainer.newProcess.FileType, this.processContainer.newProcess.ProcessID, this.processContainer.newProcess.ProcessName, this.processContainer.newProcess.ProcessPath, this.processContainer.newProcess.ProcessHash, this.processContainer.newProcess.ProcessPublisher, this.processContainer.newProcess.CommandLine, this.processContainer.newProcess.FileSize, this.processContainer.newProcess.ParentProcessID, this.processContainer.newProcess.ParentProcessName, this.processContainer.newProcess.ParentProcessPath, this.processContainer.newProcess.UserManuallyAllowed, this.processContainer.newProcess.UserFalsePositive, this.processContainer.newProcess.ScanResult, this.processContainer.newProcess.ElneNorComposite, this.processContainer.newProcess.WhitelistCloudResult, this.processContainer.newProcess.SiriusLLMResult, this.processContainer.newProcess.FirewallStatus, this.processContainer.newProcess.ApplicationName, this.processContainer.newProcess.WebApp, this.processContainer.newProcess.UserWebApp, this.processContainer.newProcess.VulnerableApp, this.processContainer.newProcess.UserVulnerableApp));
                // The lambda reads processContainer.newProcess when the thread runs, not at the
                // moment of the click.
                Thread thread = new Thread(() => this.QuarantineFile(this.processContainer.newProcess));
                thread.Start();
                base.DialogResult = DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("[SimpleMiniPrompt] Block.Click Err: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs on the background thread. It creates the quarantine folder if it is missing and
        /// does nothing when the file no longer exists. Errors are logged and not passed back to
        /// the UI.
        /// </summary>
        private void QuarantineFile(ProcessItem item)
        {
            try
            {
                if (!Directory.Exists(CurrentData.QuarantinePath))
                {
                    Directory.CreateDirectory(CurrentData.QuarantinePath);
                }
                if (File.Exists(item.ProcessPath))
                {
                    CSM.Get().QuarantineFile(item.ProcessPath, this.GetQuarantineFilePath(item.ProcessName));
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("[SimpleMiniPrompt] QuarantineFile Err: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns a quarantine path that did not exist when checked. The name first gets
        /// ".quarantine", then a counter is placed before that suffix: "app.exe" →
        /// "app.exe.quarantine", then "app.exe1.quarantine", "app.exe2.quarantine" and so on. If a
        /// file check throws, the last path built is returned.
        /// </summary>
        private string GetQuarantineFilePath(string name)
        {
            string path = Path.Combine(CurrentData.QuarantinePath, name + ".quarantine");
            string result;
            try
            {
                int counter = 0;
                while (File.Exists(path))
                {
                    counter++;
                    string fileName = name + counter.ToString() + ".quarantine";
                    path = Path.Combine(CurrentData.QuarantinePath, fileName);
                }
                result = path;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("[SimpleMiniPrompt] FixCaseForQuarantine Err: " + ex.Message + Environment.NewLine + ex.StackTrace);
                result = path;
            }
            return result;
        }

        /// <summary>
        /// Hovering the form pauses the countdown, cancels any fade in progress by restoring
        /// currentOpacity and stopping fadeTimer, and resets the seconds to the configured display
        /// time.
        /// </summary>
        private void Prompt_MouseEnter(object sender, EventArgs e)
        {
            this.countdownPaused = true;
            base.Opacity = this.currentOpacity;
            this.fadeTimer.Stop();
            this.remainingSeconds = LocalSettings._UserPromptDisplayTime;
            // The label update is marshalled onto the UI thread with BeginInvoke when the handler
            // runs on another thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new SimpleMiniPrompt.ShowMessageDelegate(this.UpdateCountdown));
                return;
            }
            this.UpdateCountdown();
        }

        /// <summary>
        /// MouseLeave also fires when the cursor moves onto a child control. The countdown
        /// therefore resumes only if the cursor has left the form's client area completely.
        /// </summary>
        private void Prompt_MouseLeave(object sender, EventArgs e)
        {
            if (!base.ClientRectangle.Contains(base.PointToClient(Control.MousePosition)))
            {
                this.countdownPaused = false;
            }
        }

        /// <summary>
        /// Unlike Prompt_MouseEnter, this resets and pauses the countdown but does not restore
        /// Opacity or stop a fade already running.
        /// </summary>
        private void Content_MouseEnter(object sender, EventArgs e)
        {
            this.remainingSeconds = LocalSettings._UserPromptDisplayTime;
            this.countdownPaused = true;
        }

        private void Content_MouseLeave(object sender, EventArgs e)
        {
            if (!base.ClientRectangle.Contains(base.PointToClient(Control.MousePosition)))
            {
                this.countdownPaused = false;
            }
        }

        /// <summary>
        /// Same as Content_MouseEnter: it resets and pauses the countdown but leaves any fade
        /// running.
        /// </summary>
        private void Footer_MouseEnter(object sender, EventArgs e)
        {
            this.remainingSeconds = LocalSettings._UserPromptDisplayTime;
            this.countdownPaused = true;
        }

        private void Footer_MouseLeave(object sender, EventArgs e)
        {
            if (!base.ClientRectangle.Contains(base.PointToClient(Control.MousePosition)))
            {
                this.countdownPaused = false;
            }
        }

        /// <summary>
        /// The hover image depends on showingMoreInfo: a restore icon while the extra info is
        /// shown, a maximize icon otherwise.
        /// </summary>
        private void MaximizeButton_MouseEnter(object sender, EventArgs e)
        {
            this.countdownPaused = true;
            if (this.showingMoreInfo)
            {
                this.btnMaximize.Image = Resources.restoregrey;
                return;
            }
            this.btnMaximize.Image = Resources.maximizegrey;
        }

        /// <summary>
        /// The countdown resumes only if the cursor is outside the form, and the light icon
        /// matching showingMoreInfo is put back.
        /// </summary>
        private void MaximizeButton_MouseLeave(object sender, EventArgs e)
        {
            Rectangle clientRectangle = base.ClientRectangle;
            if (!clientRectangle.Contains(base.PointToClient(Control.MousePosition)))
            {
                this.countdownPaused = false;
            }
            if (this.showingMoreInfo)
            {
                this.btnMaximize.Image = Resources.restorelight;
                return;
            }
            this.btnMaximize.Image = Resources.maximizelight;
        }

        private void CloseButton_MouseEnter(object sender, EventArgs e)
        {
            this.countdownPaused = true;
            this.btnClose.Image = Resources.closegrey;
        }

        /// <summary>
        /// Restores the light close icon on every leave, and resumes the countdown only when the
        /// cursor is outside the form.
        /// </summary>
        private void CloseButton_MouseLeave(object sender, EventArgs e)
        {
            Rectangle clientRectangle = base.ClientRectangle;
            if (!clientRectangle.Contains(base.PointToClient(Control.MousePosition)))
            {
                this.countdownPaused = false;
            }
            this.btnClose.Image = Resources.closelight;
        }

        private void SandboxIcon_MouseEnter(object sender, EventArgs e)
        {
            this.countdownPaused = true;
            this.pbSandbox.Image = Resources.sandboxgrey;
        }

        /// <summary>
        /// Restores the plain sandbox image on every leave, and resumes the countdown only when the
        /// cursor is outside the form.
        /// </summary>
        private void SandboxIcon_MouseLeave(object sender, EventArgs e)
        {
            Rectangle clientRectangle = base.ClientRectangle;
            if (!clientRectangle.Contains(base.PointToClient(Control.MousePosition)))
            {
                this.countdownPaused = false;
            }
            this.pbSandbox.Image = Resources.sandbox;
        }

        private void Logo_MouseEnter(object sender, EventArgs e)
        {
            this.countdownPaused = true;
            this.pbLogoSmall.Image = Resources.logo16grey;
        }

        /// <summary>
        /// Restores the normal logo on every leave, and resumes the countdown only when the cursor
        /// is outside the form.
        /// </summary>
        private void Logo_MouseLeave(object sender, EventArgs e)
        {
            Rectangle clientRectangle = base.ClientRectangle;
            if (!clientRectangle.Contains(base.PointToClient(Control.MousePosition)))
            {
                this.countdownPaused = false;
            }
            this.pbLogoSmall.Image = Resources.logo16;
        }

        /// <summary>
        /// Any other activity only pauses the countdown. It neither resets remainingSeconds nor
        /// stops a fade.
        /// </summary>
        private void Prompt_Activity(object sender, EventArgs e)
        {
            this.countdownPaused = true;
        }
    }
}
