using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Forms
{
    // stubs/ServiceHost on a free port, the app's ICyberLock client (CSM) pointed at it (the whitelist's removal asks it).
    public sealed class ServiceHostFixture : IDisposable
    {
        readonly Process _service;
        internal readonly int Port = TestEnvironment.FreePort();
        readonly object _client = Client.GetValue(null);
        static readonly FieldInfo Client = typeof(CSM).GetField("_client", BindingFlags.NonPublic | BindingFlags.Static);

        public ServiceHostFixture()
        {
            _service = TestEnvironment.StandIn("ServiceHost", "--port " + Port);
            TestEnvironment.UseService(Port);
        }

        public void Dispose()
        {
            Client.SetValue(null, _client);
            try { _service.Kill(); } catch { }
        }
    }

    // The Settings pages' jobs through the real form under Xvfb: Basic (1), Whitelist (8), User log (9), Command lines (10), Quarantine (11).
    public class SettingsPagesTests : IClassFixture<ServiceHostFixture>
    {
        static SettingsPagesTests() { TestEnvironment.Use(); LocalSettings.LoadSettingsIntoVariables(); LocalSettings._ScreenDPI = Utilities.GetScreenDPI(); }

        // CSM on the stand-in again for each test (a Main's Dispose shuts its client down)
        public SettingsPagesTests(ServiceHostFixture service) { TestEnvironment.UseService(service.Port); }

        // answers the message boxes the handler shows, as its user would, and keeps their texts
        static Timer Answer(List<string> shown)
        {
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) => { foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList()) { shown.Add(m.Text); m.DialogResult = DialogResult.Yes; } };
            t.Start();
            return t;
        }

        static bool WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
            return done();
        }

        // a right click on the row: the grid's own MouseDown/MouseClick, as the designer wires its handlers
        static void RightClick(DataGridView grid, DataGridViewRow row)
        {
            var cell = grid.GetCellDisplayRectangle(0, row.Index, false);
            var click = new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0);
            foreach (string raise in new[] { "OnMouseDown", "OnMouseClick" })
                typeof(Control).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { click });
        }

        // a row the prompt's Block wrote (its action is RM "13")
        static ProcessItem Item(string path) => new ProcessItem(DateTime.Now, "user", CurrentData.RM.GetString("13"), 1, 10, Path.GetFileName(path), path, path.Substring(12, 8), "pub",
            path + " /x", 1234, 1, "explorer.exe", @"c:\windows\explorer.exe", 1, 0, 0, 0, 0, 0, 0, "", 0, 0, 0, 0);

        static string NewPath() => @"c:\tools\pg-" + Guid.NewGuid().ToString("N") + ".exe";

        // the grid's rows once the window has handled its pending messages (the grid rebinds to the new list)
        static IEnumerable<string> Listed(DataGridView grid, string column)
        {
            Application.DoEvents();
            return grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToList();
        }

        [Fact]
        public void BasicPageFillsItsDropdownsAndStoresTheChosenModeAndPosture()
        {
            using (var main = new Main())
            using (var settings = new Settings(1))
            {
                settings.Show();
                Assert.Equal(new[] { 5, 4, 3, 2, 3 }, new[] { settings.cbbCyberLockMode, settings.cbbSecurityPosture, settings.cbbSmartFirewall, settings.cbbEmailClientLinks, settings.cbbSiriusGPTAutoAllow }.Select(c => c.Items.Count));

                settings.cbbSecurityPosture.SelectedIndex = 2;
                Assert.Equal(2, LocalSettings._SecurityPosture);
                Assert.Equal(2, VSSettings.GetIntegerItem("SecurityPosture"));
                using (var again = new Settings(1))
                {
                    again.Show();
                    Assert.Equal(2, again.cbbSecurityPosture.SelectedIndex);   // shown as stored, not as Balanced
                }

                settings._Main = main;
                settings.cbbCyberLockMode.SelectedIndex = 2;
                Assert.Equal(VSMode.AutoPilot, CurrentData.GetMode());
            }
        }

        [Fact]
        public void WhitelistAddsTheUserLogsRowAndListsIt()
        {
            string path = NewPath();
            CurrentData.WriteToUserLog(Item(path));
            using (var settings = new Settings(9))
            {
                settings.Show();
                RightClick(settings.dgvUserLog, settings.dgvUserLog.Rows.Cast<DataGridViewRow>().Single(r => path.Equals(r.Cells["ColumnUserLogProcessPath"].Value)));
                var shown = new List<string>();
                using (Answer(shown))
                {
                    settings.CellUserLogToolStripMenuItem.PerformClick();
                    Assert.True(WaitFor(() => CurrentData._whitelistStorage.GetAllProcess(false).Any(p => p.ProcessPath == path && (string)p.CommandLine == path + " /x")));
                }
                settings.mnuUserLog.Close();
                Assert.NotEmpty(shown);

                settings.btnWhitelist.PerformClick();
                Assert.Contains(path, Listed(settings.dgvWhitelist, "ColumnWhitelistProcessPath"));
            }
        }

        [Fact]
        public void WhitelistRemovesTheRightClickedRow()
        {
            string path = NewPath();
            Assert.True(CurrentData._whitelistStorage.AddProcess(Item(path)));
            using (var settings = new Settings(8))
            {
                settings.Show();
                RightClick(settings.dgvWhitelist, settings.dgvWhitelist.Rows.Cast<DataGridViewRow>().Single(r => path.Equals(r.Cells["ColumnWhitelistProcessPath"].Value)));
                Assert.True(settings.mnuWhitelist.Visible);
                using (Answer(new List<string>()))
                    settings.CellDeleteWhitelistToolStripMenuItem.PerformClick();
                settings.mnuWhitelist.Close();

                Assert.DoesNotContain(CurrentData._whitelistStorage.GetAllProcess(false), p => p.ProcessPath == path);
                Assert.DoesNotContain(path, Listed(settings.dgvWhitelist, "ColumnWhitelistProcessPath"));
            }
        }

        [Fact]
        public void WhitelistRemoveWithNothingSelectedAsksNothingAndKeepsTheList()
        {
            string path = NewPath();
            Assert.True(CurrentData._whitelistStorage.AddProcess(Item(path)));
            using (var settings = new Settings(8))
            {
                settings.Show();
                settings.dgvWhitelist.ClearSelection();
                var shown = new List<string>();
                using (Answer(shown))
                    settings.CellDeleteWhitelistToolStripMenuItem.PerformClick();
                Assert.Empty(shown);
                Assert.Contains(CurrentData._whitelistStorage.GetAllProcess(false), p => p.ProcessPath == path);
            }
        }

        [Fact]
        public void WhitelistSearchShowsOnlyTheMatchingPaths()
        {
            string path = NewPath().Replace("pg-", "pg'[s]-"), other = NewPath();   // a quote and brackets are searched as text
            CurrentData._whitelistStorage.AddProcess(Item(path));
            CurrentData._whitelistStorage.AddProcess(Item(other));
            using (var settings = new Settings(8))
            {
                settings.Show();
                settings.txtSearch.Text = Path.GetFileName(path.Replace('\\', '/'));
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(settings.txtSearch, new object[] { new KeyEventArgs(Keys.E) });
                Assert.Equal(new[] { path }, Listed(settings.dgvWhitelist, "ColumnWhitelistProcessPath"));
            }
        }

        [Fact]
        public void WhitelistRestoreFromABackupFileBringsBackTheBackedUpList()
        {
            string backup = Path.Combine(Path.GetTempPath(), "lr-" + Guid.NewGuid().ToString("N") + ".c2l"), path = NewPath();
            File.Copy(Paths.WhitelistPath, backup);
            CurrentData._whitelistStorage.AddProcess(Item(path));
            using (var settings = new Settings(8))
            using (var timer = new Timer { Interval = 200 })   // the file dialog's name box and Open, then Yes to "restore?" and to "restored"
            {
                settings.Show();
                timer.Tick += (o, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
                    if (dialog != null) { dialog.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = backup; dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick(); }
                    foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList()) m.DialogResult = DialogResult.Yes;
                };
                timer.Start();
                settings.btnRestoreWhitelistfromFile.PerformClick();
            }
            Assert.DoesNotContain(CurrentData._whitelistStorage.GetAllProcess(false), p => p.ProcessPath == path);
        }

        [Fact]
        public void UserLogClearEmptiesTheLog()
        {
            CurrentData.WriteToUserLog(Item(NewPath()));
            using (var settings = new Settings(9))
            {
                settings.Show();
                Assert.NotEmpty(Listed(settings.dgvUserLog, "ColumnUserLogProcessPath"));
                using (Answer(new List<string>()))
                    settings.btnClearUserLog.PerformClick();
                Assert.Equal(0, CurrentData.GetUserLogTable().Rows.Count);

                settings.btnUserLog.PerformClick();
                Assert.Empty(Listed(settings.dgvUserLog, "ColumnUserLogProcessPath"));
            }
        }

        [Fact]
        public void CommandLinesAllowAndBlockChangeTheStoredAction()
        {
            string blocked = NewPath(), allowed = NewPath();
            CurrentData.UpdateCommandLine(blocked + " /c dir", "1", blocked, @"c:\windows\explorer.exe", 0);
            CurrentData.UpdateCommandLine(allowed + " /c dir", "2", allowed, @"c:\windows\explorer.exe", 0);
            using (var settings = new Settings(10))
            {
                settings.Show();
                foreach (var (path, item) in new[] { (blocked, settings.CellAllowCommandLineToolStripMenuItem), (allowed, settings.CellBlockCommandLineToolStripMenuItem) })
                {
                    settings.dgvCommandLines.ClearSelection();
                    settings.dgvCommandLines.Rows.Cast<DataGridViewRow>().Single(r => path.Equals(r.Cells["fullPathRow"].Value)).Selected = true;
                    item.PerformClick();
                }
            }
            var stored = CurrentData._commandlineStorage.GetAllCommandLines();
            Assert.Equal("2", stored.Single(c => c.ProcessPath == blocked).Action);
            Assert.Equal("1", stored.Single(c => c.ProcessPath == allowed).Action);
        }

        [Fact]
        public void QuarantineRestoreThenDeleteRemovesTheOtherItemAndItsFile()
        {
            CurrentData.ClearQuarantineLog();   // the two are the page's rows, the restored one first
            Directory.CreateDirectory(CurrentData.QuarantinePath);
            var items = new[] { Item(NewPath()), Item(NewPath()) };
            foreach (var item in items)
            {
                CurrentData.WriteToQuarantineLog(item);
                File.WriteAllText(CurrentData.QuarantinePath + item.ProcessName + ".quarantine", "MZ");
            }
            string file = CurrentData.QuarantinePath + items[1].ProcessName + ".quarantine";
            using (var settings = new Settings(11))
            {
                settings.Show();
                var shown = new List<string>();
                using (Answer(shown))
                    foreach (var (item, menu) in new[] { (items[0], settings.CellRestoreQuarantineToolStripMenuItem), (items[1], settings.CellDeleteQuarantineToolStripMenuItem) })
                    {
                        RightClick(settings.dgvQuarantine, settings.dgvQuarantine.Rows.Cast<DataGridViewRow>().Single(r => item.ProcessPath.Equals(r.Cells["Summary"].Value)));
                        menu.PerformClick();
                        settings.mnuQuarantine.Close();
                    }

                Assert.NotEmpty(shown);
                Assert.False(File.Exists(file));
                Assert.DoesNotContain(CurrentData.GetQuarantineLogTable().Rows.Cast<System.Data.DataRow>(), r => items.Any(i => i.ProcessPath == Convert.ToString(r["ProcessPath"])));
                Assert.Empty(Listed(settings.dgvQuarantine, "Summary").Intersect(items.Select(i => i.ProcessPath)));
            }
        }

        // ---- handlers joined from the other Settings pieces (Utility 7, Basic 1, Advanced 2, Web apps 6)

        [Fact]
        public void UtilityPageSetsThePasswordThatSettingsAndExitAskForAndClearsIt()
        {
            using (var settings = new Settings(7))
            {
                settings.Show();
                settings.txtPass1.Text = "pw"; settings.txtPass2.Text = "other"; settings.txtPassHint.Text = "hint";
                settings.btnSetPassword.PerformClick();
                Assert.True(settings.lbPasswordsDoNotMatch.Visible);
                Assert.True(string.IsNullOrEmpty(VSSettings.GetStringItem("Password")));
                settings.txtPass2.Text = "pw";
                settings.btnSetPassword.PerformClick();
                Assert.Equal("pw", VSSettings.GetStringItem("Password"));
            }
            using (var main = new Main())
            {
                var answers = new Queue<string>(new[] { "", "guess", "pw" });
                var accepted = new List<bool>();
                bool settingsOpened = false, exitAsked = false;
                var timer = new Timer { Interval = 200 };   // the dialogs are modal: answer them from inside their loops
                timer.Tick += (o, e) =>
                {
                    var open = Application.OpenForms.OfType<Settings>().FirstOrDefault();
                    if (open != null) { settingsOpened = true; open.Close(); return; }
                    var password = Application.OpenForms.OfType<Password>().FirstOrDefault(f => f.Visible);
                    if (password == null) return;
                    if (answers.Count == 0) { exitAsked = true; password.Close(); return; }
                    password.txtPassword.Text = answers.Dequeue();
                    password.btnOK.PerformClick();
                    accepted.Add(password.DialogResult == DialogResult.OK);
                };
                timer.Start();
                main.SettingsToolStripMenuItem.PerformClick();
                main.CloseToolStripMenuItem.PerformClick();
                timer.Dispose();
                Assert.Equal(new[] { false, false, true }, accepted);   // empty and wrong refused, the set one accepted
                Assert.True(settingsOpened);
                Assert.True(exitAsked);
                Assert.False(main.IsDisposed);
            }
            using (var settings = new Settings(7))
            {
                settings.Show();
                settings.btnClearPassword.PerformClick();
                Assert.True(string.IsNullOrEmpty(LocalSettings._Password));
                Assert.True(string.IsNullOrEmpty(VSSettings.GetStringItem("Password")));
            }
        }

        [Fact]
        public void BasicPageStoresTheSmartFirewallAndLanguageChosenAndShowsThemAfterARestart()
        {
            using (var settings = new Settings(1))
            {
                settings.Show();
                Application.DoEvents();   // Shown: the page's handlers act from here on
                settings.cbbSmartFirewall.SelectedIndex = 2;
                settings.cbbUILanguage.SelectedIndex = 8;
                Assert.Equal(2, settings.cbbSmartFirewall.SelectedIndex);   // the page shown in the new language keeps the choices
            }
            LocalSettings.LoadSettingsIntoVariables();
            Assert.Equal(2, LocalSettings._SmartFirewall);
            Assert.Equal("fr-FR", LocalSettings._UILanguage);
            using (var settings = new Settings(1))
            {
                settings.Show();
                Assert.Equal(2, settings.cbbSmartFirewall.SelectedIndex);
                Assert.Equal(8, settings.cbbUILanguage.SelectedIndex);
            }
        }

        [Fact]
        public void AdvancedPageShowAllButtonsSwitchTheirListsOnAndOff()
        {
            using (var settings = new Settings(2))
            {
                settings.Show();
                foreach (var (button, stored) in new (Button, string)[] { (settings.btnShowAllVulnerableApps, "ShowAllVulnerableApps"), (settings.btnShowAllTCPApps, "ShowAllTCPApps") })
                {
                    button.PerformClick();
                    Assert.True(VSSettings.GetBooleanItem(stored));
                    button.PerformClick();
                    Assert.False(VSSettings.GetBooleanItem(stored));
                }
            }
        }

        [Fact]
        public void AdvancedPageSearchListsTheVulnerableAppsWithTheTextTyped()
        {
            string path = NewPath(), other = NewPath();
            CurrentData._whitelistStorage.AddProcess(Item(path));
            CurrentData._whitelistStorage.AddProcess(Item(other));
            LocalSettings._ShowAllVulnerableApps = true;
            using (var settings = new Settings(2))
            {
                settings.Show();
                settings.txtVulnerableAppsSearch.Text = Path.GetFileName(path);   // the key's release: the text holds the key typed
                typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(settings.txtVulnerableAppsSearch, new object[] { new KeyEventArgs(Keys.E) });
                Assert.Equal(new[] { path }, settings.dgvVulnerableApps.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[6].Value)));
            }
        }

        [Fact]
        public void WebAppsPageAddsTheChosenFileToTheUsersWebAppsAndListsIt()
        {
            // a path with a drive colon, as the whitelist keeps, and a dash in the name as the web-app lists' marks have
            string file = Path.Combine(Path.GetTempPath(), "c:", "web-app" + Guid.NewGuid().ToString("N") + ".exe");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "MZ web app");
            using (var settings = new Settings(6))
            {
                settings.Show();
                var timer = new Timer { Interval = 200 };   // the file dialog: its name box and Open, as its user would
                timer.Tick += (o, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                    if (dialog == null) return;
                    timer.Stop();
                    dialog.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = file;
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                };
                timer.Start();
                settings.btnAddUserWebApp.PerformClick();
                timer.Dispose();
                Assert.Contains(CurrentData._whitelistStorage.GetAllProcess(false), p => p.ProcessPath == file && p.UserWebApp == 1);
                Assert.Contains(file, settings.dgvWebApps.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[6].Value)));
                Assert.Contains(Path.GetFileNameWithoutExtension(file), LocalSettings._UserWebAppsList);
            }
        }
    }
}
