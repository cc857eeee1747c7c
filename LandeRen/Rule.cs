using System;
using System.Linq;
using System.Windows.Forms;

namespace CyberLock
{
    // One row of the Rules pane of Settings (LoadAllRules stacks one per rule in pnContainer).
    // Written from its callers: the constructor of Settings.Rules.cs and the two static events Settings.Events.cs subscribes to
    // (RuleDeleted -> DeleteRule, RuleEdited -> Rule_RuleEdited, both given the rule's index in the current ruleset);
    // its enable box stores the rule through CurrentData.UpdateCurrentRuleEnableRule (by the rule's ID).
    internal class Rule : UserControl
    {
        internal static event Action<int> RuleDeleted;
        internal static event Action<int> RuleEdited;

        private readonly Label _text = new Label();
        internal readonly CheckBox cbEnableRule = new CheckBox();
        internal readonly Button btnEditRule = new Button();
        internal readonly Button btnDeleteRule = new Button();

        internal Rule(int id, Panel container, Panel view, int ruleIndex, string text, int enableRule)
        {
            Dock = DockStyle.Top;
            Height = 30;
            _text.Dock = DockStyle.Fill;
            _text.AutoEllipsis = true;
            _text.Text = text;
            _text.Enabled = enableRule != 0;
            cbEnableRule.Dock = DockStyle.Left;
            cbEnableRule.Width = 24;
            cbEnableRule.Checked = enableRule != 0;
            btnEditRule.Dock = btnDeleteRule.Dock = DockStyle.Right;
            btnEditRule.Width = btnDeleteRule.Width = 80;
            btnEditRule.Text = CurrentData.RM.GetString("Edit_Rule");
            btnDeleteRule.Text = CurrentData.RM.GetString("Delete");
            Controls.AddRange(new Control[] { _text, btnEditRule, btnDeleteRule, cbEnableRule });

            cbEnableRule.CheckedChanged += (s, e) =>
            {
                RulesItem rule = CurrentData.RulesItems.FirstOrDefault(ri => ri.ID == id);
                if (rule != null)
                {
                    CurrentData.UpdateCurrentRuleEnableRule(rule, cbEnableRule.Checked ? 1 : 0);
                }
                _text.Enabled = cbEnableRule.Checked;
            };
            btnEditRule.Click += (s, e) => RuleEdited?.Invoke(ruleIndex);
            btnDeleteRule.Click += (s, e) => RuleDeleted?.Invoke(ruleIndex);
        }
    }
}
