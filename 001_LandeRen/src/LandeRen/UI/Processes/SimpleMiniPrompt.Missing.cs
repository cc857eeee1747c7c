// Members of SimpleMiniPrompt that the prompt's files call but no file defines,
// written from their callers (ctor, SimpleMiniPrompt_Shown, ShowAnalysisResult) with only what they use.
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
            if (!LocalSettings._DarkMode)
            {
                Colors.SetLightModeColors();
                BackColor = Colors.LargePanelColor;
            }
        }

        private Task EvaluateWithSirius()
        {
            siriusEvaluated = true;
            StartModelAnalysis(processContainer.newProcess.FileType == 2 ? 2 : 0);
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
