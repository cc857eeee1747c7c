using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Forms
{
    // The Settings window under Xvfb, on the storages CurrentData holds (TestEnvironment's temp folder).
    public class SettingsTests
    {
        // what Main_Load reads before any window opens: the stored settings and the screen scale
        static SettingsTests() { TestEnvironment.Use(); LocalSettings.LoadSettingsIntoVariables(); LocalSettings._ScreenDPI = Utilities.GetScreenDPI(); }

        // answers the message boxes the page's handler shows, as its user would, and keeps their texts
        static Timer Answer(DialogResult answer, System.Collections.Generic.List<string> shown)
        {
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) => { foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList()) { shown.Add(m.Text); m.DialogResult = answer; } };
            t.Start();
            return t;
        }

        [Fact]
        public void OpensOnThePageItIsGivenAndItsButtonsSwitchPages()
        {
            using (var settings = new Settings(15))
            {
                settings.Show();
                Assert.True(settings.pnRegister.Visible);
                Assert.False(settings.pnSiriusGPT.Visible);

                settings.btnUserLog.PerformClick();
                Assert.True(settings.pnUserLog.Visible);
                Assert.False(settings.pnRegister.Visible);
            }
        }

        [Fact]
        public void LoadShowsTheStoredTogglesAndAToggleSurvivesARestart()
        {
            LocalSettings._Messages = true;
            using (var settings = new Settings(1))
            {
                settings.Show();
                // the "messages" toggle (a private field of the form)
                var toggle = (RJToggleButton)typeof(Settings).GetField("rjToggleButton2", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(settings);
                Assert.True(toggle.Checked);

                toggle.Checked = false;
                Assert.False(LocalSettings._Messages);
                LocalSettings.SaveSettingsToFile();
                LocalSettings._Messages = true;
                LocalSettings.LoadSettingsIntoVariables();
                Assert.False(LocalSettings._Messages);
            }
        }

        [Fact]
        public void CommandLinesPageRemovesTheSelectedLine()
        {
            string path = @"c:\t47-" + Guid.NewGuid().ToString("N") + @"\cmd.exe";
            CurrentData.UpdateCommandLine(path + " /c dir", "Allow", path, @"c:\windows\explorer.exe", 0);
            using (var settings = new Settings(10))
            {
                settings.Show();
                var row = settings.dgvCommandLines.Rows.Cast<DataGridViewRow>().Single(r => path.Equals(r.Cells["fullPathRow"].Value));
                settings.dgvCommandLines.ClearSelection();
                row.Selected = true;
                var shown = new System.Collections.Generic.List<string>();
                using (Answer(DialogResult.Yes, shown))
                    settings.CellDeleteCommandLineToolStripMenuItem.PerformClick();
                Assert.NotEmpty(shown);
                Assert.DoesNotContain(CurrentData._commandlineStorage.GetAllCommandLines(), c => c.ProcessPath == path);
                Assert.DoesNotContain(settings.dgvCommandLines.Rows.Cast<DataGridViewRow>(), r => path.Equals(r.Cells["fullPathRow"].Value));
            }
        }

        [Fact]
        public void WhitelistResetThatFailsClosesItsPromptAndShowsTheWindowAgain()
        {
            TestEnvironment.UseService(TestEnvironment.FreePort());   // no service there: the reset's snapshot step throws
            var shown = new System.Collections.Generic.List<string>();
            using (var main = new Main())
            using (var settings = new Settings(8) { _Main = main })
            using (Answer(DialogResult.Yes, shown))
            {
                settings.Show();
                settings.btnResetWhiteList.PerformClick();
                Assert.NotEmpty(shown);
                Assert.False(CurrentData.ResettingWhitelist);
                Assert.True(main.MiniPromptForm.IsDisposed);   // this reset's prompt (another test's may still be open)
                Assert.True(settings.Visible);
            }
        }

        [Fact]
        public void RegisterPageReportsAnEmptyEmail()
        {
            // the account server answers (the check before the fields' checks)
            var port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            port.Start(); int n = ((System.Net.IPEndPoint)port.LocalEndpoint).Port; port.Stop();
            var server = new System.Net.HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + n + "/");
            server.Start();
            server.BeginGetContext(r => server.EndGetContext(r).Response.Close(), null);
            CurrentData.CyberLockURL = "http://127.0.0.1:" + n + "/";
            LocalSettings._OfflineMode = false;
            using (server)
            using (var settings = new Settings(15))
            {
                settings.Show();
                settings.txtEmail.Text = "";
                settings.btnSubmit.PerformClick();
                Assert.True(settings.lbProError.Visible);
                Assert.Equal(CurrentData.RM.GetString("Err_Email"), settings.lbProError.Text);
            }
        }
    }
}
