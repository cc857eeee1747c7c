/*
 * Awaits a background analysis task and passes its outcome to the form on the UI thread. On
 * success the best result's final score is stored on the process record. On any exception the
 * score becomes -1 and a null result is shown.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Net.Http;
using AnalysisService;
using ControlManager.Features;
using log4net;

namespace LanroTor
{
    internal partial class SimpleMiniPrompt : Form
    {
        private async Task AwaitAnalysisResultAsync(Task<(AnalysisResult, int)> analysisTask)
        {
            try
            {
                var analysis = await analysisTask;
                // Only the first tuple element is used; the int is ignored.
                AnalysisResult bestResult = analysis.Item1;

                // BeginInvoke queues the update on the UI thread without blocking. A disposed form
                // is skipped, though disposal is checked only before queueing.
                if (InvokeRequired && !IsDisposed)
                {
                    BeginInvoke(new Action(() =>
                    {
                        promptInfo.newProcess.SiriusLLMResult = bestResult.FinalScore;
                        analysisDone = true;
                        ShowAnalysisResult(bestResult);
                    }));
                }
                else if (!IsDisposed)
                {
                    promptInfo.newProcess.SiriusLLMResult = bestResult.FinalScore;
                    analysisDone = true;
                    ShowAnalysisResult(bestResult);
                }
            }
            catch (Exception)
            {
                if (InvokeRequired && !IsDisposed)
                {
                    BeginInvoke(new Action(() =>
                    {
                        // The score -1 marks a failed analysis, and ShowAnalysisResult receives
                        // null.
                        promptInfo.newProcess.SiriusLLMResult = -1;
                        analysisDone = true;
                        ShowAnalysisResult(null);
                    }));
                }
                else if (!IsDisposed)
                {
                    promptInfo.newProcess.SiriusLLMResult = -1;
                    analysisDone = true;
                    ShowAnalysisResult(null);
                }
            }
        }
    }
}
