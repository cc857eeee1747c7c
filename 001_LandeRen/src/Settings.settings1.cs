using System;
using System.Windows.Forms;

namespace CyberLock
{
    // Members of Settings that its pieces use and no piece declares, written from their callers
    // (Settings.2.cs, NonProduction/LandeRen/Settings.cs).
    internal partial class Settings : Form
    {
        // The two toggles beside lbAllowSystem32 / lbAllowProgramFiles; switched off while custom folders are on.
        private RJToggleButton tglAllowSystem32;
        private RJToggleButton tglAllowProgramFiles;

        // Rule.RuleEdited: the edited rule is shown anew.
        private void Rule_RuleEdited(int ruleIndex)
        {
            LoadAllRules();
        }

        // pnContainer (the rule rows, as tall as all of them) scrolls inside pnView.
        private void Panel3_MouseWheel(object sender, MouseEventArgs e)
        {
            int top = pnContainer.Top + e.Delta / 4;
            pnContainer.Top = Math.Max(Math.Min(top, 0), Math.Min(0, pnView.Height - pnContainer.Height));
        }
    }
}
