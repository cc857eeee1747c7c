using System.Windows.Forms;

namespace CyberLock
{
    internal partial class SimpleMiniPrompt : Form
    {
        private delegate void ShowResultDelegate(AnalysisService.AnalysisResult bestResult);
        private delegate void ShowErrorDelegate();
        private delegate void ShowMessageDelegate();
    }
}
