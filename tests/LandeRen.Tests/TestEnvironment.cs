using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using CyberLock;
using CyberLock.LandeRenService;
using Xunit;

namespace LandeRen.Tests
{
    // The app's static state is made once per process: CurrentData creates its storages from Paths when first touched,
    // VSSettings reads Paths.SettingsPath once. So every test class that touches them (itself or through the app's code)
    // calls TestEnvironment.Use() first: all of Paths in one temp folder, with the files Main_Load's start-up creates.
    static class TestEnvironment
    {
        static TestEnvironment()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lr-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Mono's registry (HKLM\...\USBSTOR, which the app reads and the service stand-in sets) in the same folder, for
            // this process and the stand-ins it starts: fresh each run, and writable without root
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "registry"));
            Paths.ProgramDataPath = Paths.AppDataPath = Paths.UtilityPath = dir;
            Paths.SettingsPath = Path.Combine(dir, "Settings");
            Paths.UserLogPath = Path.Combine(dir, "UserLog.ini");
            Paths.WhitelistPath = Path.Combine(dir, "Whitelisted.ini");
            Paths.CommandLinePath = Path.Combine(dir, "CommandLog.ini");
            Paths.AttackChainPath = Path.Combine(dir, "CommandChains.db");
            Paths.QuarantinePath = Path.Combine(dir, "Quarantine");
            Paths.CustomFoldersPath = Path.Combine(dir, "Folders");
            Paths.RulesPath = Path.Combine(dir, "Rules");
            Paths.SignersPath = Path.Combine(dir, "Signers.ini");
            Storage.InitializeUserLogFileSchema(CurrentData._userLogFileName);
            Storage.InitializeWhitelistFileSchema(CurrentData._whitelistFileName);
            Storage.InitializeCommandLineFileSchema(CurrentData._commandlineFileName);
            Storage.InitializeAttackChainFileSchema(CurrentData._attackchainFileName);
            Storage.InitializeQuarantineFileSchema(CurrentData._quarantineFileName);
            Storage.InitializeCustomFoldersFileSchema(CurrentData._customFoldersFileName);
            Storage.InitializeRulesFileSchema(CurrentData._rulesFileName);
            Storage.InitializeSignersFileSchema(CurrentData._signersFileName);
            // the machine's identity, as stored once Settings' Load has asked the service for it: test classes without the service open Settings too
            VSSettings.SetStringItem("MachineName", Environment.MachineName);
            VSSettings.SetStringItem("GUID", "test-machine");
            LocalSettings._MachineName = Environment.MachineName;   // and as Main_Load reads it, before any test class loads the settings
            LocalSettings._GUID = "test-machine";
            // as Program.Main joins the app: an exception on the UI thread is logged by Program's handler (Mono's default, with none, closes every open form)
            Application.ThreadException += (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler),
                typeof(Main).Assembly.GetType("CyberLock.Program").GetMethod("Application_ThreadException", BindingFlags.NonPublic | BindingFlags.Static));
        }

        internal static void Use() { }

        internal static int FreePort() { var l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int p = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return p; }

        // stubs/NAME started with ARGS, once it prints that it is listening; each line it prints goes to lines too
        internal static Process StandIn(string name, string args, Action<string> lines = null)
        {
            string exe = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(ThisFile()), "..", "..", "stubs", name, "bin", "Debug", "net48", name + ".exe"));
            var p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true });
            var listening = new ManualResetEventSlim();
            p.OutputDataReceived += (s, e) => { if (e.Data == null) return; lines?.Invoke(e.Data); if (e.Data.Contains("listening")) listening.Set(); };
            p.BeginOutputReadLine();
            Assert.True(listening.Wait(30000), name + " did not start");
            return p;
        }

        static string ThisFile([CallerFilePath] string path = "") => path;

        // the app's ICyberLock client (CSM) on the service stand-in at PORT (again after Main's Dispose has shut it down)
        internal static void UseService(int port) => typeof(CSM).GetField("_client", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null,
            new LanroTor(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://127.0.0.1:" + port + "/CyberLock")));
    }
}
