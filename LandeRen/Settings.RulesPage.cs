using System;
using System.Linq;
using System.Windows.Forms;

namespace CyberLock
{
    // Members of Settings that its pieces use and no piece declares, written from their callers
    // (Settings.Events.cs, Settings.GridRefresh.cs).
    internal partial class Settings : Form
    {
        // The two toggles beside lbAllowSystem32 / lbAllowProgramFiles; switched off while custom folders are on.
        private RJToggleButton tglAllowSystem32;
        private RJToggleButton tglAllowProgramFiles;

        // Rule.RuleEdited: the rule of the current ruleset with that index (as DeleteRule finds it) opens in the RulesWizard
        // (its "Lock" container is the wizard's edit mode); the wizard's closing lists the rules anew.
        private void Rule_RuleEdited(int ruleIndex)
        {
            RulesItem rule = CurrentData.RulesItems.LastOrDefault(ri => ri.Ruleset.Equals(LocalSettings._CurrentRuleset) && ri.RuleIndex == ruleIndex);
            if (rule != null)
            {
                using (RulesWizard wizard = new RulesWizard(new ProcessContainer { ruleAction = "Lock" }, rule))
                {
                    wizard.ShowDialog(this);
                }
            }
        }

        // cbbRuleset: the chosen ruleset becomes the current one and its rules are listed (LoadRuleset's choice of the
        // current one, when the window opens, lists them too); the separator and the headings are no ruleset.
        private void cbbRuleset_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbbRuleset.SelectedIndex < 0)
            {
                return;
            }
            if (new[] { "My_Rulesets", "Str78", "Create_a_new_Ruleset", "Community_Rulesets" }.Any(key => cbbRuleset.Text.Equals(CurrentData.RM.GetString(key))))
            {
                cbbRuleset.Text = LocalSettings._CurrentRuleset;
                return;
            }
            LocalSettings._CurrentRuleset = cbbRuleset.Text;
            VSSettings.SetStringItem("CurrentRuleset", LocalSettings._CurrentRuleset);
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
