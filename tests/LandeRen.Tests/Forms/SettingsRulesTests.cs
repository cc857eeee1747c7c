using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Forms
{
    // The Rules page of Settings (page 12) on rules stored as the RulesWizard stores them, each test in a ruleset of its own.
    public class SettingsRulesTests
    {
        static SettingsRulesTests() { TestEnvironment.Use(); LocalSettings.LoadSettingsIntoVariables(); LocalSettings._ScreenDPI = Utilities.GetScreenDPI(); }

        static void Click(Form f, string handler) =>
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });

        // a rule of the current ruleset, stored by the RulesWizard's "Done" on a recently blocked process
        static RulesItem AddRule(string ruleset)
        {
            LocalSettings._CurrentRuleset = ruleset;
            string folder = Path.GetTempPath() + "rules-" + Guid.NewGuid().ToString("N");
            var vc = new ProcessContainer { ruleAction = "Ignore", newProcess = new ProcessItem(DateTime.Now, "user", "", 1, 10, "app.exe", folder + "/app.exe", "abcd", "-",
                folder + "/app.exe", 2048, 1, "explorer.exe", @"c:\windows\explorer.exe", 0, 0, 0, 0, 0, 0, 0, "", 0, 0, 0, 0) };
            using (var w = new RulesWizard(vc, null))
            {
                w.Show();
                Click(w, "pnDone_Click");
            }
            return Stored(folder);
        }

        static RulesItem Stored(string rulePath) => CurrentData._rulesStorage.GetRules().SingleOrDefault(r => r.RulePath == rulePath);

        // the page as its menu entry opens it; windows other tests disposed without closing stay subscribed to the
        // rules' static events: they are closed first, as their user would
        static Settings Open()
        {
            var stale = ((Delegate)typeof(Rule).GetField("RuleDeleted", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))?.GetInvocationList()
                .Select(d => d.Target).OfType<Settings>().Where(f => f.IsDisposed).ToList();
            stale?.ForEach(f => typeof(Settings).GetMethod("Settings_FormClosed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, new FormClosedEventArgs(CloseReason.UserClosing) }));
            var settings = new Settings(12);
            settings.Show();
            return settings;
        }

        static Rule[] Rows(Settings settings) => settings.pnContainer.Controls.OfType<Rule>().ToArray();

        [Fact]
        public void TheRulesOfTheCurrentRulesetAreListed()
        {
            string ruleset = "t-" + Guid.NewGuid().ToString("N");
            AddRule(ruleset);
            using (var settings = Open())
            {
                Assert.Equal(ruleset, settings.cbbRuleset.Text);
                Assert.Single(Rows(settings));
                settings.Close();
            }
        }

        [Fact]
        public void TheRulesetDropdownChoosesTheRulesetShown()
        {
            string other = "t-" + Guid.NewGuid().ToString("N");
            AddRule(other);
            AddRule(other);
            AddRule("t-" + Guid.NewGuid().ToString("N"));
            using (var settings = Open())
            {
                Assert.Single(Rows(settings));
                settings.cbbRuleset.SelectedIndex = settings.cbbRuleset.Items.IndexOf(other);
                Assert.Equal(2, Rows(settings).Length);
                Assert.Equal(other, VSSettings.GetStringItem("CurrentRuleset"));
                settings.Close();
            }
        }

        [Fact]
        public void DisablingARuleStoresIt()
        {
            var rule = AddRule("t-" + Guid.NewGuid().ToString("N"));
            using (var settings = Open())
            {
                Rows(settings).Single().cbEnableRule.Checked = false;
                settings.Close();
            }
            Assert.Equal(0, Stored(rule.RulePath).EnableRule);
        }

        [Fact]
        public void TheRulesToggleStoresWhetherRulesAreOn()
        {
            AddRule("t-" + Guid.NewGuid().ToString("N"));
            LocalSettings._EnableRules = false;
            using (var settings = Open())
            {
                settings.btnEnableRules.PerformClick();
                Assert.True(VSSettings.GetBooleanItem("EnableRules"));
                Assert.Single(Rows(settings));
                settings.btnEnableRules.PerformClick();
                Assert.False(VSSettings.GetBooleanItem("EnableRules"));
                // the page of rules off (pnRulesAlt) comes over the rules, not over the button that turns them on again
                var button = settings.PointToClient(settings.btnEnableRules.PointToScreen(new System.Drawing.Point(5, 5)));
                Assert.Same(settings.pnRules, settings.GetChildAtPoint(button, GetChildAtPointSkip.Invisible));
                settings.Close();
            }
        }

        [Fact]
        public void EditOpensTheRuleInTheRulesWizardAndStoresTheChange()
        {
            var rule = AddRule("t-" + Guid.NewGuid().ToString("N"));
            string edited = rule.RulePath + "-edited";
            using (var settings = Open())
            using (var answer = new Timer { Interval = 100 })
            {
                // the user changes the rule's folder in the wizard and clicks "Done"
                answer.Tick += (s, e) => { foreach (var w in Application.OpenForms.OfType<RulesWizard>().ToList()) { w.txtRulePath.Text = edited; Click(w, "pnDone_Click"); } };
                answer.Start();
                Rows(settings).Single().btnEditRule.PerformClick();
                Assert.Single(Rows(settings));
                settings.Close();
            }
            Assert.Equal(rule.ID, Stored(edited)?.ID);
        }

        [Fact]
        public void DeletingTheLastRuleOfARulesetRemovesItAndReturnsToTheDefaultRuleset()
        {
            var rule = AddRule("t-" + Guid.NewGuid().ToString("N"));
            using (var settings = Open())
            {
                Rows(settings).Single().btnDeleteRule.PerformClick();
                Assert.Null(Stored(rule.RulePath));
                Assert.Empty(Rows(settings));
                Assert.Equal(CurrentData.RM.GetString("Str60"), VSSettings.GetStringItem("CurrentRuleset"));
                settings.Close();
            }
        }

        // a fresh install has no current ruleset: the wizard's rule goes to the default one, where its row's Delete finds it
        [Fact]
        public void ARuleMadeBeforeAnyRulesetIsChosenIsDeletedByItsRow()
        {
            var rule = AddRule("");
            using (var settings = Open())
            {
                Rows(settings).Single().btnDeleteRule.PerformClick();
                Assert.Null(Stored(rule.RulePath));
                Assert.Empty(Rows(settings));
                settings.Close();
            }
        }
    }
}
