using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Jobs
{
    // Sirius analysis in the prompt, Windows Sandbox, USB access and the firewall status, each from its place in the
    // program, with the stand-ins of JobsTests' fixture (LLMServer on 5095, ServiceHost behind CSM).
    [Collection("LLM stand-in")]
    public class MoreJobsTests
    {
        static MoreJobsTests() { TestEnvironment.Use(); LocalSettings.LoadSettingsIntoVariables(); LocalSettings._ScreenDPI = Utilities.GetScreenDPI(); }

        readonly LLMServerFixture _stubs;
        public MoreJobsTests(LLMServerFixture stubs) { _stubs = stubs; }

        static bool WaitFor(Func<bool> done, int ms = 30000)
        {
            for (int i = 0; i < ms / 50 && !done(); i++) { Application.DoEvents(); Thread.Sleep(50); }
            return done();
        }

        static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static void Click(Form f, string handler) =>
            f.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });

        // a file as Main.PromptForDroppedFile hands it to the prompt
        static ProcessContainer Dropped(string path, string text = null)
        {
            if (text == null) File.Copy(typeof(MoreJobsTests).Assembly.Location.Replace("LandeRen.Tests.dll", "LandeRen.exe"), path); else File.WriteAllText(path, text);
            var vc = new ProcessContainer
            {
                newProcess = new ProcessItem(DateTime.Now, "user", "", CurrentData.IsScriptExtension(path) ? 1 : 0, 0, Path.GetFileName(path), path, Crypto.GetSHA256(path), "-", path,
                    new FileInfo(path).Length, 0, "", "", 0, 0, -1, -1.0, -1, 0, 0, null, -1, -1, -1, -1),
                InternetIsActive = true,
                dropped = true,
                SiriusFileType = CurrentData.IsSiriusFileType(path)
            };
            CurrentData.InternetIsActive = true;
            return vc;
        }

        [Fact]
        public void A_program_analysed_in_the_prompt_shows_the_LLM_verdict_and_the_thinking_control_stops()
        {
            CurrentData.CurrentTokens = 100000;   // the balance SQL Server would give
            var vc = Dropped(Path.Combine(Path.GetTempPath(), "malware-test-marker-" + Guid.NewGuid().ToString("N") + ".exe"));   // a real PE, a marker the stand-in knows
            using (var f = new SimpleMiniPrompt(vc))
            {
                f.Show();
                var thinking = Field<Control>(f, "thinkingControl");
                Assert.True(thinking.Visible);
                Assert.True(WaitFor(() => f.lbMalwareName.Text == "Test marker"));
                Assert.Equal(CurrentData.RM.GetString("LLMResultMaliciousText"), f.lbVerdict.Text);
                Assert.Contains("Verdict: Malware", Field<RichTextBox>(f, "rtbDetails").Text);
                Assert.Contains("File size: ", Field<RichTextBox>(f, "rtbDetails").Text);
                Assert.True(WaitFor(() => !thinking.Visible, 5000));
            }
        }

        [Fact]
        public void A_script_analysed_in_the_prompt_goes_to_the_LLM_as_a_script()
        {
            CurrentData.CurrentTokens = 100000;
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ps1");
            using (var f = new SimpleMiniPrompt(Dropped(path, "Write-Host hello")))
            {
                f.Show();
                Assert.True(WaitFor(() => _stubs.Lines.Any(l => l.Contains(" type 1 ") && l.Contains(Path.GetFileName(path)))));
            }
        }

        [Fact]
        public void An_exe_dropped_on_the_shield_and_allowed_in_the_prompt_is_whitelisted()
        {
            string path = @"c:\tools\" + Guid.NewGuid().ToString("N") + ".exe";
            File.Copy(typeof(MoreJobsTests).Assembly.Location.Replace("LandeRen.Tests.dll", "LandeRen.exe"), path);   // a real PE
            LocalSettings._Password = null;
            LocalSettings._OfflineMode = true;   // the drop's internet check answers without a request
            var allow = new System.Windows.Forms.Timer { Interval = 200 };
            allow.Tick += (s, e) => { foreach (var p in Application.OpenForms.OfType<SimpleMiniPrompt>().Where(p => p.Visible).ToList()) Click(p, "lbAllow_Click"); };
            using (var main = new Main())
            {
                allow.Start();
                typeof(Main).GetMethod("Main_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main.pbShield,
                    new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
                allow.Stop();
            }
            _stubs.UseService();   // Main's Dispose shuts CSM's client down
            Assert.Contains(CurrentData._whitelistStorage.GetAllProcess(false), w => w.ProcessPath == path && w.ProcessHash == Crypto.GetSHA256(path));
        }

        [Fact]
        public void Without_a_token_balance_the_prompt_shows_the_refusal_without_asking_the_LLM()
        {
            CurrentData.CurrentTokens = 0;   // SQL.GetCurrentTokens fails here: no SQL Server
            var vc = Dropped(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".exe"), "MZ");
            using (var f = new SimpleMiniPrompt(vc))
            {
                f.Show();
                Assert.True(WaitFor(() => f.lbAnalyzing.Text == CurrentData.RM.GetString("AnalyzedBySimilaritySearchText")));
                Assert.Equal(CurrentData.RM.GetString("LLMResultMaliciousText"), f.lbVerdict.Text);
                Assert.Contains(AZ.AnalysisReport, Field<RichTextBox>(f, "rtbDetails").Text);
            }
        }

        [Fact]
        public void The_prompts_sandbox_icon_writes_the_wsb_file_and_logs_the_failed_launch()
        {
            var log = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(log);
            string cwd = Environment.CurrentDirectory, dir = Path.Combine(Path.GetTempPath(), "sandbox-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;   // the Windows folder is "" under Mono: the sandbox files land here
            try
            {
                CurrentData.WindowsSandboxIsInstalled = true;
                var vc = Dropped(Path.Combine(dir, "tool.exe"), "MZ");
                using (var f = new SimpleMiniPrompt(vc))
                {
                    f.Show();
                    Assert.True(Field<PictureBox>(f, "pbSandbox").Visible);
                    Click(f, "SandboxButton_Click");
                    Assert.Equal(DialogResult.Cancel, f.DialogResult);
                }
                string wsb = File.ReadAllText(DataObfuscation.WindowsSandboxWSBXLocation);
                Assert.StartsWith("<Configuration>", wsb);
                Assert.Contains(@"<Command>start C:\Users\WDAGUtilityAccount\Desktop\sandbox\tool.exe</Command>", wsb);   // where the sandbox maps the folder
                Assert.True(File.Exists(DataObfuscation.WindowsSandboxFolderLocation + "tool.exe"));
                Assert.Contains(log.GetEvents(), e => e.RenderedMessage.StartsWith(DataObfuscation.SandboxLaunch));
            }
            finally
            {
                CurrentData.WindowsSandboxIsInstalled = false;
                Environment.CurrentDirectory = cwd;
                ((log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository()).Root.RemoveAppender(log);
            }
        }

        [Fact]
        public void Without_Windows_Sandbox_the_prompt_offers_its_download_and_writes_nothing()
        {
            CurrentData.WindowsSandboxIsInstalled = false;   // what Main's start-up finds here
            var vc = Dropped(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".exe"), "MZ");
            if (File.Exists(DataObfuscation.WindowsSandboxWSBXLocation)) File.Delete(DataObfuscation.WindowsSandboxWSBXLocation);
            var asked = new System.Collections.Generic.List<string>();
            var no = new System.Windows.Forms.Timer { Interval = 100 };
            no.Tick += (s, e) => { foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList()) { asked.Add(m.Text); m.DialogResult = DialogResult.No; } };
            using (var f = new SimpleMiniPrompt(vc))
            {
                f.Show();
                no.Start();
                Click(f, "SandboxButton_Click");
                no.Stop();
            }
            Assert.Equal(new[] { CurrentData.RM.GetString(DataObfuscation.WindowsSandboxRequired) }, asked);
            Assert.False(File.Exists(DataObfuscation.WindowsSandboxWSBXLocation));
        }

        [Fact]
        public void The_USB_drive_menu_item_blocks_then_allows_USB_storage_through_the_service()
        {
            LocalSettings._Password = null;
            var usb = new System.Collections.Generic.List<string>();
            using (var main = new Main())
            {
                foreach (string caption in new[] { "Enable_USB_Drives", "Disable_USB_Drives" })
                {
                    main.USBDriveToolStripMenuItem.PerformClick();   // the designer wires it to USBDriveToolStripMenuItem_Click
                    Assert.Equal(CurrentData.RM.GetString(caption), main.USBDriveToolStripMenuItem.Text);
                }
                usb.AddRange(_stubs.Lines.Where(l => l.StartsWith("USB access")));
            }
            _stubs.UseService();   // Main's Dispose shuts CSM's client down
            Assert.Equal(new[] { "USB access blocked", "USB access allowed" }, usb);
        }

        [Fact]
        public void Turning_on_firewall_rules_without_the_firewall_service_turns_them_off_again()
        {
            using (var settings = new Settings(13))
            {
                settings.Show();
                var toggle = Field<RJToggleButton>(settings, "rjToggleButton28");
                toggle.Checked = true;   // FirewallStatusToggle -> CheckWindowsFirewall: no MpsSvc here
                Assert.False(toggle.Checked);
                Assert.False(LocalSettings._CreateFirewallRules);
                Assert.Equal(Colors.RedTextColor, settings.lbWindowsFirewallStatus.ForeColor);
            }
        }
    }
}
