using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using CyberLock;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LandeRen.Tests.Cloud
{
    // stubs/CloudServer (built through the test project's reference) on a free port, with a Pro account "ann";
    // the app's storages and settings in TestEnvironment's temp folder, its base URL and machine id pointed at the stand-in.
    public sealed class CloudServerFixture : IDisposable
    {
        internal readonly string Url;
        internal readonly ConcurrentQueue<string> Lines = new ConcurrentQueue<string>();
        readonly Process _server;

        public CloudServerFixture()
        {
            int port = TestEnvironment.FreePort();
            _server = TestEnvironment.StandIn("CloudServer", port + " --account ann:pw:pro", Lines.Enqueue);

            TestEnvironment.Use();
            LocalSettings._OfflineMode = false;   // DecisionTests sets it for the process: the cloud jobs do nothing offline
            Url = CurrentData.CyberLockURL = "http://127.0.0.1:" + port;
            LocalSettings._GUID = CloudTests.MachineId;
            // LorviTo.Instance keeps the hub address it was first made with (another class's server): make it anew here
            typeof(LorviTo).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }

        public void Dispose()
        {
            try { _server.Kill(); } catch { }
        }
    }

    // The cloud jobs through LorviTo (LorviTo.Instance is one LandeRenApi for the process) against the stand-in.
    public class CloudTests : IClassFixture<CloudServerFixture>
    {
        internal const string MachineId = "cloud-test-machine";
        readonly CloudServerFixture _cloud;
        string Url => _cloud.Url;

        public CloudTests(CloudServerFixture cloud) { _cloud = cloud; }

        JToken Admin(string method, string route, object body = null)
        {
            using (var web = new WebClient())
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                string reply = method == "GET" ? web.DownloadString(Url + "/admin/" + route)
                    : web.UploadString(Url + "/admin/" + route, method, body == null ? "null" : JToken.FromObject(body).ToString());
                return reply.Length == 0 ? null : JToken.Parse(reply);
            }
        }

        static void WaitFor(Func<bool> done, string what)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < 15000) Thread.Sleep(100);
            Assert.True(done(), what);
        }

        void LoginAnnAndRegister()
        {
            Assert.Equal("", LorviTo.LoginPro("ann", "pw", Url));
            LorviTo.GetAccountData(true);
            Assert.True(LorviTo.RegisterDevice());
            WaitFor(() => LorviTo.Instance.InstantConnection.IsConnected, "the SignalR connection came up");
        }

        static ProcessItem Item(string path, string hash) => new ProcessItem(DateTime.Now, "user", "Allow", 1, 10, Path.GetFileName(path), path, hash, "pub|x|y|-",
            path, 1234, 1, "explorer.exe", @"c:\windows\explorer.exe", 0, 0, 0, 0, 0, 0, 0, "", 0, 0, 0, 0);

        [Fact]
        public void Login_shows_pro_free_and_the_servers_error()
        {
            Assert.Equal("The user name or password is incorrect.", LorviTo.LoginPro("ann", "wrong", Url));
            Assert.False(LorviTo.Instance.IsUserLoggedIn);

            Assert.Equal("", LorviTo.LoginFree("bob@example.org"));
            Assert.Equal("Free", LorviTo.GetAccountData(true).Type);
            Assert.False(LorviTo.IsProUser());

            Assert.Equal("", LorviTo.LoginPro("ann", "pw", Url));
            LorviTo.GetAccountData(true);
            Assert.True(LorviTo.IsProUser());
        }

        [Fact]
        public void Wrong_password_in_LoginDialog_shows_the_servers_error()
        {
            using (var f = new LoginDialog("", ""))
            using (var closer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // the error path also shows a message box: close it as a user would
                closer.Tick += (s, e) => { foreach (var m in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList()) m.Close(); };
                f.Show();
                closer.Start();
                f.txtProEmail.Text = "ann";
                f.txtProPassword.Text = "wrong";
                f.btnRegisterPro.PerformClick();
                Assert.Equal("The user name or password is incorrect.", f.lbProError.Text);
            }
        }

        [Fact]
        public void Empty_password_in_LoginDialog_is_reported_before_any_login()
        {
            using (var f = new LoginDialog("", ""))
            {
                f.Show();
                f.txtProEmail.Text = "ann";
                f.btnRegisterPro.PerformClick();
                Assert.Equal(CurrentData.RM.GetString("CANT_LEAVE_PASSWORD_BLANK"), f.lbProError.Text);
                Assert.False(string.IsNullOrEmpty(f.lbProError.Text));
            }
        }

        [Fact]
        public void A_new_email_on_LoginDialogs_free_panel_is_logged_in_as_free()
        {
            // a Pro user: for the others the free registration checks the trial first, and that refuses here (no SQL Server)
            Assert.Equal("", LorviTo.LoginPro("ann", "pw", Url));
            LorviTo.GetAccountData(true);
            LocalSettings._CyberLockPro = LorviTo.IsProUser();
            using (var f = new LoginDialog("", ""))
            {
                f.Show();
                f.btnRegisterFree.PerformClick();
                Assert.Equal(CurrentData.RM.GetString("INCORRECT_EMAIL_FORMAT"), f.lbFreeError.Text);   // the empty e-mail
                f.txtFreeEmail.Text = "new-" + Guid.NewGuid().ToString("N") + "@example.org";
                f.btnRegisterFree.PerformClick();
                Assert.Equal(System.Windows.Forms.DialogResult.OK, f.DialogResult);
            }
            LocalSettings._CyberLockPro = false;
            Assert.Contains(_cloud.Lines, l => l.StartsWith("POST /api/v3/account/loginfree"));
            Assert.Equal("Free", LorviTo.GetAccountData(true).Type);
        }

        [Fact]
        public void The_internet_check_takes_204_No_Content_for_an_answer()
        {
            string url = "http://127.0.0.1:" + TestEnvironment.FreePort() + "/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                listener.BeginGetContext(r => { var c = listener.EndGetContext(r); c.Response.StatusCode = 204; c.Response.Close(); }, null);
                Assert.True((bool)typeof(Utilities).GetMethod("UrlRespondsOk", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { url + "generate_204", 3000 }));
            }
        }

        [Fact]
        public void Registered_device_is_connected_to_the_hub()
        {
            LoginAnnAndRegister();
            WaitFor(() => Admin("GET", "devices").Any(d => (string)d["MachineId"] == MachineId && (int)d["Connections"] > 0), "the hub knows the device");
        }

        [Fact]
        public void Settings_go_up_and_changes_pushed_over_the_hub_reach_LocalSettings()
        {
            LoginAnnAndRegister();
            LocalSettings._Opacity = 70;
            LocalSettings._AlwaysOnTop = true;
            LorviTo.SaveSettingsToTheCloud();
            Assert.Equal(70, (int)LorviTo.Instance.GetSettings().Opacity);

            Admin("POST", "devices/" + MachineId + "/settings", new { Opacity = 42 });
            WaitFor(() => LocalSettings._Opacity == 42, "the pushed opacity reached LocalSettings");
            Assert.True(LocalSettings._AlwaysOnTop);
        }

        [Fact]
        public void Snapshot_uploads_and_allowed_processes_come_back_into_the_whitelist()
        {
            LoginAnnAndRegister();
            LorviTo.UploadSnapshot(new List<ProcessItem> { Item(@"c:\tools\snap.exe", "aa11") });
            Assert.Contains(LorviTo.DownloadAllowedProcesses(), p => p.ProcessPath == @"c:\tools\snap.exe");

            Admin("POST", "devices/" + MachineId + "/allowed", new { ProcessPath = @"c:\tools\pushed.exe", ProcessName = "pushed.exe", ProcessHash = "bb22",
                ProcessPublisher = "pub|x|y|-", CommandLine = @"c:\tools\pushed.exe", ParentProcessName = "", ParentProcessPath = "", TimeStamp = DateTime.Now, User = "admin" });
            WaitFor(() => CurrentData._whitelistStorage.GetProcessesByHash("bb22").Count == 1, "the pushed process is whitelisted");

            LocalSettings._SyncingWithWebManagementConsole = true;   // a sync is running: another call leaves it marked
            CurrentData.SyncWhitelistToTheCloud();
            Assert.True(LocalSettings._SyncingWithWebManagementConsole);
            LocalSettings._SyncingWithWebManagementConsole = false;
        }

        [Fact]
        public void Endpoint_commands_are_applied_and_acknowledged_by_Mains_processor()
        {
            LoginAnnAndRegister();
            CurrentData.AddItemToWhiteList(Item(@"c:\tools\allow.exe", "cc33"), false);
            CurrentData.AddItemToWhiteList(Item(@"c:\tools\delete.exe", "dd44"), false);
            CurrentData.LoadWhiteListItems();
            long allow = (long)Admin("POST", "devices/" + MachineId + "/commands", new { ActionType = "AllowProcess", Path = @"c:\tools\allow.exe", Hash = "cc33" })["Id"];
            long delete = (long)Admin("POST", "devices/" + MachineId + "/commands", new { ActionType = "DeleteProcess", Path = @"c:\tools\delete.exe", Hash = "dd44" })["Id"];
            long analyze = (long)Admin("POST", "devices/" + MachineId + "/commands", new { ActionType = "AnalyzeWithSirius", Path = @"c:\tools\gone.exe", Hash = "ee55" })["Id"];

            // Main builds the processor and the maintenance coordinator that runs it (MaintenanceLoop, BackgroundWorkerAfterVSLoads).
            using (var main = new Main())
            {
                var coordinator = (WmcMaintenanceCoordinator)typeof(Main).GetField("_maintenanceCoordinator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                Assert.True(Task.Run(() => coordinator.RunNow(false)).Wait(60000), "the maintenance run ended");
            }

            var states = Admin("GET", "devices/" + MachineId + "/commands").ToDictionary(c => (long)c["Id"], c => (string)c["State"]);
            Assert.Equal("Processed", states[allow]);
            Assert.Equal("Processed", states[delete]);
            Assert.Equal("Failed", states[analyze]); // started mark answered AlreadyWorking: run (the file is missing) and acknowledged
            var unknown = LorviTo.Instance.AckProcessCommand(987654, true); // 404: no such command, Success=false without a status
            Assert.False(unknown.Success);
            Assert.Null(unknown.Status);
            Assert.Equal(1, CurrentData._whitelistStorage.GetProcessesByHash("cc33").Single().UserManuallyAllowed);
            Assert.Empty(CurrentData._whitelistStorage.GetProcessesByHash("dd44"));
        }

        [Fact]
        public void Errors_logged_by_the_app_reach_the_servers_log()
        {
            LoginAnnAndRegister();
            DeveloperLog.LogError("cloud-test error line");
            WaitFor(() => _cloud.Lines.Any(l => l.StartsWith("log: [ERROR]") && l.Contains("cloud-test error line")), "the server logged the error");
        }

        [Fact]
        public void Update_check_reads_the_servers_answer()
        {
            LoginAnnAndRegister();
            string installer = Path.Combine(Path.GetTempPath(), "LandeRenSetup.exe");
            File.Delete(installer);
            Admin("PUT", "update", new { NewVersion = "9.9", DownloadUrl = Url + "/admin/devices" });
            Assert.Equal("9.9", LorviTo.GetUpdateInfo().NewVersion);
            // Main's update worker downloads the installer the answer names (starting it then fails: it is no program)
            var work = typeof(Main).GetMethod("BackgroundWorkerUpdateCheck_DoWork", BindingFlags.NonPublic | BindingFlags.Instance);
            using (var main = new Main())
                Assert.True(Task.Run(() => work.Invoke(main, new object[] { null, null })).Wait(30000), "the update worker ended");
            Assert.Contains(MachineId, File.ReadAllText(installer));
            Admin("PUT", "update", null);
            Assert.Null(LorviTo.GetUpdateInfo());

            // without an installer address the download fails: the worker offers Abort/Retry/Ignore, and Ignore ends it
            var asked = new List<string>();
            using (var main = new Main())
            using (var ignore = new System.Windows.Forms.Timer { Interval = 200 })
            {
                ignore.Tick += (s, e) => { foreach (var m in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(x => x.GetType().Name.Contains("MessageBox")).ToList()) { asked.Add(m.Text); m.DialogResult = System.Windows.Forms.DialogResult.Ignore; } };
                ignore.Start();
                work.Invoke(main, new object[] { null, null });
            }
            Assert.Equal(new[] { CurrentData.RM.GetString("UpdateFailedCloseNow") }, asked);
        }

        // Server answers without a status: a successful started mark and acknowledgement run the batch on, a failed mark stops it.
        [Fact]
        public void A_started_mark_without_a_status_runs_the_batch_on_success_and_stops_it_on_failure()
        {
            var applied = new List<long>();
            void Run(bool started) => new EndpointProcessCommandProcessor(
                take => new List<LandeRen.API.Entities.EndpointProcessCommand> { new LandeRen.API.Entities.EndpointProcessCommand { Id = 1, ActionType = "AnalyzeWithSirius" }, new LandeRen.API.Entities.EndpointProcessCommand { Id = 2, ActionType = "AllowProcess" } },
                id => new LandeRen.API.Entities.EndpointProcessCommandAckResponse { CommandId = id, Success = started },
                (id, ok, code, message, score) => new LandeRen.API.Entities.EndpointProcessCommandAckResponse { CommandId = id, Success = true },
                command => { applied.Add(command.Id); return new EndpointProcessCommandLocalResult { Success = true }; },
                () => true, () => false, () => DateTime.UtcNow).ProcessPendingCommands();
            Run(true);
            Assert.Equal(new long[] { 1, 2 }, applied);
            Run(false);
            Assert.Equal(new long[] { 1, 2 }, applied);
        }
    }
}
