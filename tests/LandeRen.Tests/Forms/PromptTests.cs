using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Forms
{
    // The dialogs' jobs through their own handlers (what a click on them runs).
    public class PromptTests
    {
        static PromptTests() => TestEnvironment.Use();

        static void Click(Form f, string handler) =>
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });

        static ProcessContainer NewProcess(string name, string path) => new ProcessContainer
        {
            newProcess = new ProcessItem(DateTime.Now, "user", "", 1, 10, name, path, "abcd", "-", path + " /x", 2048,
                1, "explorer.exe", @"c:\windows\explorer.exe", 0, 0, 0, 0, 0, 0, 0, "", 0, 0, 0, 0)
        };

        [Fact]
        public void PromptShowsTheProcessAndAllowAnswersAllow()
        {
            var vc = NewProcess("new.exe", "/tools/new.exe");
            using (var f = new SimpleMiniPrompt(vc))
            {
                f.Show();
                Assert.Equal("new.exe", f.lbBlockedItem.Text);
                Assert.Equal("/tools/new.exe", f.lbProcessPathInfo.Text);
                Assert.Equal(CurrentData.RM.GetString("Signature_Verified"), f.lbDigitalSignatureVerified.Text);
                Click(f, "lbAllow_Click");
                Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.True(f.AllowsValue);
                Assert.Equal(1, f.UserManuallyAllowedValue);
            }
        }

        [Fact]
        public void PromptBlockAnswersBlock()
        {
            var vc = NewProcess("bad.exe", "/tools/bad.exe");
            vc.allows = false;
            using (var f = new SimpleMiniPrompt(vc))
            {
                f.Show();
                Click(f, "lbBlock_Click");
                Assert.Equal(DialogResult.Cancel, f.DialogResult);
                Assert.False(f.AllowsValue);
            }
        }

        [Fact]
        public void PasswordRefusesAWrongOneAndAcceptsTheStoredOne()
        {
            LocalSettings._Password = "secret";
            using (var f = new Password(df.cfj("", 1))) // what Main.OpenSettings passes
            {
                f.Show();
                f.txtPassword.Text = "guess";
                f.btnOK.PerformClick();
                Assert.NotEqual(DialogResult.OK, f.DialogResult);
                Assert.True(f.lbIncorrectPassword.Visible);
                f.txtPassword.Text = "secret";
                f.btnOK.PerformClick();
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
        }

        [Fact]
        public void RulesWizardDoneStoresARuleThatRulesStorageFinds()
        {
            string folder = Path.GetTempPath() + "wizard-" + Guid.NewGuid().ToString("N");
            var vc = NewProcess("app.exe", folder + "/app.exe");
            vc.ruleAction = "Ignore";
            LocalSettings._CurrentRuleset = "t-" + Guid.NewGuid().ToString("N");   // not the default ruleset the Rules page tests empty
            using (var w = new RulesWizard(vc, null))
            {
                w.Show();
                Click(w, "pnDone_Click");
                Assert.Equal(DialogResult.OK, w.DialogResult);
            }
            Assert.Contains(CurrentData._rulesStorage.GetRules(), r => r.RulePath == folder);
        }

        [Fact]
        public void LoginWithoutAServerReportsTheError()
        {
            using (var f = new LoginDialog("", ""))
            using (var closer = new Timer { Interval = 200 })
            {
                // the error path also shows a message box: close it as a user would
                closer.Tick += (s, e) => { foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList()) m.Close(); };
                f.Show();
                closer.Start();
                f.txtProEmail.Text = "alice@example.com";
                f.txtProPassword.Text = "secret";
                f.btnRegisterPro.PerformClick();
                Assert.True(f.lbProError.Visible);
                Assert.NotEqual(DialogResult.OK, f.DialogResult);
            }
        }

        [Fact]
        public void LoginDialogExitClosesOnlyWhenTheUserConfirms()
        {
            using (var f = new LoginDialog("", ""))
            {
                f.Show();
                foreach (var answer in new[] { DialogResult.No, DialogResult.Yes })
                {
                    using (var t = new Timer { Interval = 200 })
                    {
                        t.Tick += (s, e) => { foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList()) m.DialogResult = answer; };
                        t.Start();
                        f.btnExit.PerformClick();
                    }
                    Assert.Equal(answer == DialogResult.Yes ? DialogResult.Cancel : DialogResult.None, f.DialogResult);
                }
            }
        }

        [Fact]
        public void MiniPromptShowsItsMessageCountsDownAndClosesOnAClick()
        {
            LocalSettings._EnableCountdownTimer = true;
            var f = new MiniPrompt("Taking a snapshot");
            f.Show();
            Assert.Equal("Taking a snapshot", f.lbMessage.Text);
            Assert.True(f.CountdownTimer.Enabled);   // Load starts it after the slide-in (user32 AnimateWindow)
            f.GetType().GetMethod("lbMessage_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(f, new object[] { f.lbMessage, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
            Assert.True(f.IsDisposed);
        }

        [Fact]
        public void MicroPromptBrowserAllowsAndTheOtherChoiceRunsInTheSandbox()
        {
            using (var f = new MicroPrompt(NewProcess("page.html", "/tools/page.html")))
            {
                f.Show();
                Click(f, "panel2_Click");
                Assert.True(f.allowsValue);
                Assert.False(f.runinsandboxValue);
            }
            using (var f = new MicroPrompt(NewProcess("page.html", "/tools/page.html")))
            {
                f.Show();
                Click(f, "panel1_Click");
                Assert.False(f.allowsValue);
                Assert.True(f.runinsandboxValue);
            }
        }

        [Fact]
        public void HowItWorksFromTheTrayPagesForwardAndEndsTheFirstRun()
        {
            LocalSettings._Password = null;
            LocalSettings._FirstRun = false;
            VSSettings.SetBooleanItem("FirstRun", true);
            using (var main = new Main())
            {
                Click(main, "HIWToolStripMenuItem_Click");   // the tray menu's How It Works (OpenHowItWorks(2))
                var f = Application.OpenForms.OfType<HowItWorks>().Last();
                f.cbbUILanguage.SelectedIndex = f.cbbUILanguage.Items.IndexOf("Lietuvis (Lithuanian)");
                Assert.Equal("lt-LT", VSSettings.GetStringItem("UILanguage"));
                f.cbbUILanguage.SelectedIndex = f.cbbUILanguage.Items.IndexOf("English (United States)");
                Assert.Equal("en-US", VSSettings.GetStringItem("UILanguage"));
                Assert.Equal(0, f.Controls.GetChildIndex(f.btnNext));
                f.btnNext.PerformClick();
                Assert.Equal(0, f.Controls.GetChildIndex(f.btnPrevious));
                Assert.True(f.Controls.GetChildIndex(f.pnHowItWorks2) < f.Controls.GetChildIndex(f.pnHowItWorks1));
                f.Close();
                Assert.False(VSSettings.GetBooleanItem("FirstRun"));
            }
        }

        [Fact]
        public void FirstRunPillsSetTheModeTheirLabelsName()
        {
            using (var main = new Main())
            {
                foreach (var (pill, mode) in new[] { ("lbBluePill_Click", VSMode.AutoPilot), ("lbRedPill_Click", VSMode.SmartON) })
                {
                    using (var f = new HowItWorks(1) { _Main = main })   // as the first start opens it (OpenHowItWorks(1))
                    {
                        f.Show();
                        Click(f, pill);
                        Assert.Equal(mode, CurrentData.GetMode());
                    }
                }
            }
        }
    }
}
