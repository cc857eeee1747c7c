// Members of SimpleMiniPrompt that the prompt's files call but no file defines,
// written from their callers (ctor, SimpleMiniPrompt_Shown, ShowAnalysisResult) with only what they use.
using System;
using System.Threading.Tasks;

namespace CyberLock
{
    internal partial class SimpleMiniPrompt
    {
        // The designer wires neither Shown nor rtbDetails.MouseClick; FormClosing unsubscribes the latter.
        private void AssignEvents()
        {
            Shown += SimpleMiniPrompt_Shown;
            rtbDetails.MouseClick += rtbDetails_MouseClick;
        }

        private void ApplyGlobalAestheticTheme()
        {
            Height = 105; // starts folded: ToggleMoreInfo unfolds it to 370 (Run_Mini_Prompt.cs Shown does the same)
            PositionWindow();
            pbSandbox.Visible = CurrentData.WindowsSandboxIsInstalled; // the other copies show the sandbox icon when it is installed
            if (!LocalSettings._DarkMode)
            {
                Colors.SetLightModeColors();
                BackColor = Colors.LargePanelColor;
            }
        }

        // The process details into the designer's labels (no built piece fills them; the captions are SetText's).
        private void FillProcessDetails()
        {
            ProcessItem p = processContainer.newProcess;
            SetText();
            pbBlockedItemIcon.Image = Utilities.GetAppIcon(p.ProcessPath, 16);
            lbBlockedItem.Text = p.ProcessName;
            lbProcessPathInfo.Text = p.ProcessPath;
            lbProcessHashInfo.Text = p.ProcessHash;
            lbCommandLine.Text = CurrentData.RM.GetString("CommandLineAbbreviation") + ": " + p.CommandLine;
            lbFileSize.Text = CurrentData.RM.GetString("FileSizeAbbreviation") + ": " + Math.Round(p.FileSize / 1048576.0, 2).ToString("0.00") + " MB";
            lbParentProcess.Text = CurrentData.RM.GetString("ParentProcess") + ": " + p.ParentProcessName;
            lbParentProcessPathInfo.Text = p.ParentProcessPath;
            lbPublisherInfo.Text = string.IsNullOrEmpty(processContainer.SignerName) ? p.ProcessPublisher : processContainer.SignerName;
            lbDigitalSignatureVerifiedInfo.Text = processContainer.DigitalSignatureVerified;
            analysisCompleted = !processContainer.SiriusFileType || !processContainer.InternetIsActive;
            ArrangeLabels();
            if (!analysisCompleted) Load += (s, e) => EvaluateWithSirius();   // the analysis starts with the prompt, once its window exists: StartModelAnalysis hands the result on with BeginInvoke
        }

        private Task EvaluateWithSirius()
        {
            siriusEvaluated = true;
            thinkingControl = new AIThinkingControl(24, BackColor, CurrentData.Assistant) { Location = new System.Drawing.Point(7, 7) };
            Controls.Add(thinkingControl);
            thinkingControl.BringToFront();
            thinkingControl.ToggleAnimation(true);
            StartModelAnalysis(processContainer.newProcess.FileType == 2 ? 2 : CurrentData.IsScriptExtension(processContainer.newProcess.ProcessPath) ? 1 : 0); // command line, script or file, as the other copies
            return Task.CompletedTask;
        }
    }

    // Values of ProcessItem.SiriusLLMResult that ShowAnalysisResult compares against (0: not analysed, -2500: the malicious score it shows in red).
    internal static class LLMAnalysisResult
    {
        internal const int Unknown = 0;
        internal const int Malicious = -2500;
    }
}
