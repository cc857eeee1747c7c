/*
 * Copies a wizard summary string to the Windows clipboard as Unicode text and logs any failure
 * instead of throwing, so callers must set the summary field before calling the copy method.
 */
using System;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace CyberLock
{
    internal partial class RulesWizard : Form
    {
        internal delegate void BuildRulesetComboBoxEventHandler();
        internal delegate void RefreshRulesEventHandler();
        private sealed class SummaryClipboardCopier
        {
            public string summary;
            public SummaryClipboardCopier()
            {
            }
            internal void CopySummaryToClipboard()
            {

                try
                {
                    // A null or empty summary, or a busy clipboard, makes this call throw; the
                    // catch below logs that instead.
                    Clipboard.SetText(summary, TextDataFormat.UnicodeText);
                }
                catch (Exception ex)
                {
                    DeveloperLog.LogError("" + ex.Message + "" + ex.StackTrace);
                }
            }
        }
    }
}
