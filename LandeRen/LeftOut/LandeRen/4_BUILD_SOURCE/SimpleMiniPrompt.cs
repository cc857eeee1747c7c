/*
 * Passes the new process held in the form's process container to AnalyzeProcess.
 */
using System.Windows.Forms;
using AnalysisService;
using LandeRen.AiSiriusAlgorithms;
using LandeRen.AiSiriusAlgorithms.Core;
using LandeRen.API;
using LandeRen.Utilities;

namespace LandeRen
{
    internal partial class SimpleMiniPrompt : Form
    {
        private ProcessContainer processContainer;

        private void AutoAnalysis()
        {
            // Reads newProcess when called, so whatever the container holds at that moment is what
            // gets analyzed.
            this.AnalyzeProcess(processContainer.newProcess);
        }
    }
}
