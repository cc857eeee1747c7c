using System;
using System.Windows.Forms;

namespace CyberLock
{
    // One row of the Rules pane of Settings (LoadAllRules stacks one per rule in pnContainer).
    // Written from its callers: the constructor of LandeRen/Settings.2.cs and the two static events Settings.2.cs subscribes to.
    internal class Rule : UserControl
    {
        internal static event Action<int> RuleDeleted;
        internal static event Action<int> RuleEdited;

        private readonly Label _text = new Label();

        internal Rule(int id, Panel container, Panel view, int ruleIndex, string text, int enableRule)
        {
            Dock = DockStyle.Top;
            Height = 30;
            _text.Dock = DockStyle.Fill;
            _text.AutoEllipsis = true;
            _text.Text = text;
            _text.Enabled = enableRule != 0;
            Controls.Add(_text);
        }
    }
}
