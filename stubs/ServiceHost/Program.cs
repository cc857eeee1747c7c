// STAND-IN, not the product's code: the LandeRen Windows service that owns the kernel filter driver.
// The real service reports each new process that the driver sees to the GUI and waits for the GUI's
// allow/block answer; it also does the privileged work the GUI asks of it. This console program serves the
// same two WCF contracts (Contracts.cs) with NetTcpBinding, security None, on 127.0.0.1:
//   net.tcp://127.0.0.1:<port>/DriverCommunicationService   IDriverCommunicationService (duplex, sessions)
//   net.tcp://127.0.0.1:<port>/CyberLock                    ICyberLock
// When the GUI calls Connect it keeps the GUI's callback channel and reports to it, through
// OnProcessCreation, the process-creation events it is given: lines of the files named as arguments and
// lines typed on stdin, each
//   proc [pid=N] [ppid=N] [parent=PATH] [type=N] [hash=HEX] [user=interactive|system|other|unknown] IMAGEPATH [COMMAND LINE]
// (IMAGEPATH may be in double quotes; the command line defaults to the image path). The event is filled
// from the file when it exists (name, size, lowercase SHA-256 like the GUI's Crypto.GetSHA256) and from the
// options; events given before the GUI connects wait for it. It prints each CompleteProcess decision:
//   decision <ctxId> allow|block <imagepath>
// ICyberLock is answered plainly from what it has: a machine GUID it keeps in machine-guid.txt beside the
// program, file hash/size/version name, the USB state it is told (USBSTOR's Start in the registry Mono gives it
// and the app: 3 enabled, 4 disabled, 3 where absent; printed), the firewall rules it is told (recorded and printed),
// quarantine moves, and TakeSnapshot writes the running processes into the app's whitelist (Snapshot.cs);
// there is no driver to install and no Authenticode or catalog signature here, so those calls are printed and
// answered "done"/"unsigned".
//
//   mono ServiceHost.exe [--port N] [--whitelist DB] [FILE]...   (default port 5090; prints "listening ..." when ready)
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;
using Microsoft.Win32;

namespace ServiceHostStub
{
    internal sealed class Injected
    {
        public ProcessCreationCtx Ctx;
        public ProcessIdentityKind User;
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal sealed class StandInService : IDriverCommunicationService, ICyberLock
    {
        private static readonly object Gate = new object();
        private static readonly Queue<Injected> Waiting = new Queue<Injected>();
        private static readonly ConcurrentDictionary<ulong, Injected> Pending = new ConcurrentDictionary<ulong, Injected>();
        private static readonly ConcurrentDictionary<uint, Injected> ByPid = new ConcurrentDictionary<uint, Injected>();
        private static readonly HashSet<string> FirewallRules = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private static IDriverCommunicationServiceCallback gui;
        private static long lastCtxId;
        private static int lastPid = 10000;

        private static readonly object OutLock = new object();
        internal static void Say(string line)
        {
            lock (OutLock) { Console.Out.WriteLine(line); Console.Out.Flush(); }
        }

        // ---- injection ----

        private static readonly string[] Keys = { "pid", "ppid", "parent", "type", "hash", "user" };

        internal static void Command(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            string word = line.Split(new[] { ' ', '\t' }, 2)[0].ToLowerInvariant();
            string rest = line.Substring(word.Length).Trim();
            switch (word)
            {
                case "proc":
                    string error;
                    Injected ev;
                    try { ev = Parse(rest, out error); }
                    catch (Exception ex) { ev = null; error = ex.Message; }
                    if (ev == null) { Say("error: " + error); return; }
                    ByPid[ev.Ctx.Info.ProcessID] = ev;
                    lock (Gate)
                    {
                        Waiting.Enqueue(ev);
                        if (gui == null) Say("queued " + ev.Ctx.Id + " " + ev.Ctx.Info.ProcessPath + " (waiting for the GUI to connect)");
                        Monitor.PulseAll(Gate);
                    }
                    break;
                case "list":
                    lock (Gate) foreach (Injected w in Waiting) Say("waiting " + w.Ctx.Id + " " + w.Ctx.Info.ProcessPath);
                    foreach (Injected p in Pending.Values) Say("pending " + p.Ctx.Id + " " + p.Ctx.Info.ProcessPath);
                    Say("gui " + (gui == null ? "not connected" : "connected"));
                    break;
                case "quit":
                case "exit":
                    Environment.Exit(0);
                    break;
                default:
                    Say("commands: proc [pid=N] [ppid=N] [parent=PATH] [type=N] [hash=HEX] [user=interactive|system|other|unknown] IMAGEPATH [COMMAND LINE] | list | quit");
                    break;
            }
        }

        private static string Token(ref string rest)
        {
            rest = rest.TrimStart();
            string tok;
            if (rest.StartsWith("\""))
            {
                int end = rest.IndexOf('"', 1);
                if (end < 0) end = rest.Length;
                tok = rest.Substring(1, Math.Max(0, end - 1));
                rest = end < rest.Length ? rest.Substring(end + 1) : "";
            }
            else
            {
                int end = rest.IndexOfAny(new[] { ' ', '\t' });
                if (end < 0) end = rest.Length;
                tok = rest.Substring(0, end);
                rest = rest.Substring(end);
            }
            return tok;
        }

        private static string FileName(string path)
        {
            int i = Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
            return path.Substring(i + 1);
        }

        internal static Injected Parse(string rest, out string error)
        {
            error = null;
            var opts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            while (true)
            {
                string trimmed = rest.TrimStart();
                int eq = trimmed.IndexOf('=');
                string key = eq > 0 ? trimmed.Substring(0, eq) : null;
                if (key == null || !Keys.Contains(key, StringComparer.OrdinalIgnoreCase)) break;
                rest = trimmed.Substring(eq + 1);
                opts[key] = rest.StartsWith(" ") ? "" : Token(ref rest);
            }
            string image = Token(ref rest);
            if (image.Length == 0) { error = "proc needs an image path"; return null; }
            string commandLine = rest.Trim();
            if (commandLine.Length == 0) commandLine = image.Contains(" ") ? "\"" + image + "\"" : image;

            uint pid, ppid;
            int type;
            ProcessIdentityKind user;
            string s;
            pid = opts.TryGetValue("pid", out s) ? uint.Parse(s) : (uint)Interlocked.Increment(ref lastPid);
            ppid = opts.TryGetValue("ppid", out s) ? uint.Parse(s) : (uint)Process.GetCurrentProcess().Id;
            type = opts.TryGetValue("type", out s) ? int.Parse(s) : 0;
            string parent = opts.TryGetValue("parent", out s) ? s : typeof(StandInService).Assembly.Location;
            switch (opts.TryGetValue("user", out s) ? s.ToLowerInvariant() : "interactive")
            {
                case "interactive": user = ProcessIdentityKind.InteractiveUser; break;
                case "system": user = ProcessIdentityKind.SystemIdentity; break;
                case "other": user = ProcessIdentityKind.OtherExecutionIdentity; break;
                case "unknown": user = ProcessIdentityKind.Unknown; break;
                default: error = "user= is interactive, system, other or unknown"; return null;
            }

            bool exists = File.Exists(image);
            var info = new ProcessInfo
            {
                ProcessID = pid,
                ProcessName = FileName(image),
                ProcessPath = image,
                ExecutablePath = image,
                CommandLine = commandLine,
                FileType = type,
                FileSize = exists ? new FileInfo(image).Length : 0,
                ProcessHash = opts.TryGetValue("hash", out s) ? s : (exists ? Sha256(image) : ""),
                ProcessPublisher = "",
                ParentProcessID = ppid,
                ParentProcessPath = parent,
                ParentProcessName = FileName(parent),
                IdentityImagePath = image,
                IdentityReceivedAtFileTimeUtc = DateTime.UtcNow.ToFileTimeUtc(),
            };
            if (!exists) Say("note: " + image + " does not exist here: reported without hash and size");
            return new Injected
            {
                Ctx = new ProcessCreationCtx { Id = (ulong)Interlocked.Increment(ref lastCtxId), Info = info },
                User = user,
            };
        }

        internal static void DeliverLoop()
        {
            while (true)
            {
                Injected ev;
                IDriverCommunicationServiceCallback to;
                lock (Gate)
                {
                    while (gui == null || Waiting.Count == 0) Monitor.Wait(Gate);
                    ev = Waiting.Peek();
                    to = gui;
                }
                Pending[ev.Ctx.Id] = ev;
                try
                {
                    to.OnProcessCreation(ev.Ctx);
                    lock (Gate) Waiting.Dequeue();
                    ProcessInfo i = ev.Ctx.Info;
                    Say("reported " + ev.Ctx.Id + " pid=" + i.ProcessID + " ppid=" + i.ParentProcessID + " type=" + i.FileType +
                        " " + i.ProcessPath + " cmdline=" + i.CommandLine + " hash=" + i.ProcessHash);
                }
                catch (Exception ex)
                {
                    Injected dropped;
                    Pending.TryRemove(ev.Ctx.Id, out dropped);
                    Say("could not report " + ev.Ctx.Id + " (" + ex.Message + "); waiting for the GUI to connect again");
                    lock (Gate) if (gui == to) gui = null;
                }
            }
        }

        // ---- IDriverCommunicationService ----

        public bool Connect(int threads)
        {
            var callback = OperationContext.Current.GetCallbackChannel<IDriverCommunicationServiceCallback>();
            IContextChannel channel = OperationContext.Current.Channel;
            EventHandler gone = (s, e) =>
            {
                lock (Gate) if (gui == callback) { gui = null; Say("GUI disconnected"); }
            };
            channel.Closed += gone;
            channel.Faulted += gone;
            Say("GUI connected (threads=" + threads + ")");
            // Reports start once this call has returned, as the driver's do after the GUI has connected.
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Thread.Sleep(200);
                lock (Gate) { gui = callback; Monitor.PulseAll(Gate); }
            });
            return true;
        }

        public void CompleteProcess(ulong ctxId, bool allow)
        {
            Injected ev;
            string path = Pending.TryRemove(ctxId, out ev) ? ev.Ctx.Info.ProcessPath : "(unknown context)";
            Say("decision " + ctxId + " " + (allow ? "allow" : "block") + " " + path);
        }

        public void Disconnect()
        {
            lock (Gate) gui = null;
            Say("GUI disconnected");
        }

        // ---- ICyberLock ----

        public void UserExited(bool Exited) { Say("UserExited " + Exited); }

        public bool AllowUSBAccess(bool bAllowAccess)
        {
            UsbStart(bAllowAccess ? 3 : 4, false);
            Say("USB access " + (bAllowAccess ? "allowed" : "blocked"));
            return true;
        }

        // Windows' USB-storage switch, which the app reads: HKLM\SYSTEM\CurrentControlSet\Services\USBSTOR, Start
        internal static void UsbStart(int start, bool ifAbsent)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SYSTEM\\CurrentControlSet\\Services\\USBSTOR"))
                    if (!ifAbsent || key.GetValue("Start") == null) key.SetValue("Start", start, RegistryValueKind.DWord);
            }
            catch (Exception ex) { Say("USBSTOR Start not written: " + ex.Message); }
        }

        public void TakeSnapshot(bool OfflineMode)
        {
            try { Say("TakeSnapshot offline=" + OfflineMode + ": " + Snapshot.Take(GetApplicationName) + " processes added to " + Snapshot.WhitelistFile); }
            catch (Exception ex) { Say("TakeSnapshot offline=" + OfflineMode + " failed: " + ex.Message); }
        }

        public void CleanupWhitelist() { Say("CleanupWhitelist"); }

        public void QuarantineFile(string Source, string Destination) { Move("QuarantineFile", Source, Destination); }

        public void RestoreQuarantineFile(string Source, string Destination) { Move("RestoreQuarantineFile", Source, Destination); }

        private static void Move(string what, string source, string destination)
        {
            try
            {
                string dir = Path.GetDirectoryName(destination);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                File.Move(source, destination);
                Say(what + " " + source + " -> " + destination);
            }
            catch (Exception ex)
            {
                Say(what + " " + source + " -> " + destination + " failed: " + ex.Message);
            }
        }

        public string GetMachineGUID()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "machine-guid.txt");
            lock (Gate)
            {
                if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString());
                return File.ReadAllText(file).Trim();
            }
        }

        public bool IsDriverInstalled() { return true; }

        public bool IsDriverStarted() { return true; }

        public bool InstallDriver() { Say("InstallDriver (the stand-in is the driver)"); return true; }

        public bool StartDriverService() { Say("StartDriverService (the stand-in is the driver)"); return true; }

        public ProcessIdentity GetProcessIdentity(int processId, string expectedImagePath, long receivedAtFileTimeUtc)
        {
            Injected ev;
            ProcessIdentityKind kind = ByPid.TryGetValue((uint)processId, out ev) ? ev.User : ProcessIdentityKind.InteractiveUser;
            var identity = new ProcessIdentity { Classification = kind };
            if (kind == ProcessIdentityKind.InteractiveUser)
            {
                identity.AccountName = Environment.UserDomainName + "\\" + Environment.UserName;
                identity.ProcessSid = CurrentSid();
            }
            else if (kind == ProcessIdentityKind.SystemIdentity)
            {
                identity.AccountName = "NT AUTHORITY\\SYSTEM";
                identity.ProcessSid = "S-1-5-18";
            }
            Say("GetProcessIdentity " + processId + " -> " + kind + " " + identity.AccountName);
            return identity;
        }

        private static string CurrentSid()
        {
            try { using (var wi = WindowsIdentity.GetCurrent()) return wi.User?.Value; }
            catch (SystemException) { return null; } // Mono has no SIDs
        }

        public string GetGUIProcessHash(string processPath) { return File.Exists(processPath) ? Sha256(processPath) : ""; }

        internal static string Sha256(string path)
        {
            using (var fs = File.OpenRead(path))
            using (var sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(fs)).Replace("-", "").ToLower();
        }

        public bool HasValidCatalogSignature(string filePath, bool requireMicrosoftSigner) { return false; }

        public string GetGUIDigitalSignature(string processPath) { return ""; }

        public long GetGUIFileSize(string processPath) { return File.Exists(processPath) ? new FileInfo(processPath).Length : 0; }

        public string GetApplicationName(string ProcessPath)
        {
            if (string.IsNullOrEmpty(ProcessPath)) return "";
            try
            {
                FileVersionInfo v = FileVersionInfo.GetVersionInfo(ProcessPath);
                if (!string.IsNullOrWhiteSpace(v.FileDescription)) return v.FileDescription;
                if (!string.IsNullOrWhiteSpace(v.ProductName)) return v.ProductName;
            }
            catch (Exception) { }
            string name = FileName(ProcessPath);
            int dot = name.LastIndexOf('.');
            return dot > 0 ? name.Substring(0, dot) : name;
        }

        public void CleanTemporaryFolders(string UserTempPath) { Say("CleanTemporaryFolders " + UserTempPath + " (left alone)"); }

        public void EnableWindowsSandbox(bool Enabled) { Say("EnableWindowsSandbox " + Enabled); }

        public void EnableWindowsFirewall() { Say("EnableWindowsFirewall"); }

        public bool CheckAddFirewallRule(string RulePrefix, string processPath, int FirewallStatus)
        {
            lock (FirewallRules) FirewallRules.Add(RulePrefix + "|" + processPath);
            Say("firewall rule " + RulePrefix + " " + processPath + " status=" + FirewallStatus);
            return true;
        }

        public bool CheckRemoveFirewallRule(string RulePrefix, string processPath)
        {
            bool removed;
            lock (FirewallRules) removed = FirewallRules.Remove(RulePrefix + "|" + processPath);
            Say("firewall rule removed " + RulePrefix + " " + processPath + ": " + removed);
            return removed;
        }

        public bool ClearFirewallRules(string RulePrefix)
        {
            int n;
            lock (FirewallRules) n = FirewallRules.RemoveWhere(r => r.StartsWith(RulePrefix + "|", StringComparison.OrdinalIgnoreCase));
            Say("firewall rules cleared " + RulePrefix + ": " + n);
            return true;
        }

        public bool CreateSmartFirewallRules(int Mode) { Say("CreateSmartFirewallRules mode=" + Mode); return true; }
    }

    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = 5090;
            var files = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--whitelist" && i + 1 < args.Length) Snapshot.WhitelistFile = args[++i];
                else files.Add(args[i]);
            }

            string baseAddress = "net.tcp://127.0.0.1:" + port;
            var binding = new NetTcpBinding(SecurityMode.None)
            {
                ReceiveTimeout = TimeSpan.MaxValue, // the GUI's session stays open while it runs
                SendTimeout = TimeSpan.FromMinutes(1),
            };
            var host = new System.ServiceModel.ServiceHost(new StandInService());
            host.AddServiceEndpoint(typeof(IDriverCommunicationService), binding, baseAddress + "/DriverCommunicationService");
            host.AddServiceEndpoint(typeof(ICyberLock), binding, baseAddress + "/CyberLock");
            host.Open();
            StandInService.UsbStart(3, true);

            new Thread(StandInService.DeliverLoop) { IsBackground = true, Name = "deliver" }.Start();
            foreach (string file in files)
                foreach (string line in File.ReadAllLines(file))
                    StandInService.Command(line);

            StandInService.Say("listening " + baseAddress + "/DriverCommunicationService " + baseAddress + "/CyberLock");
            string input;
            while ((input = Console.ReadLine()) != null)
                StandInService.Command(input);
            Thread.Sleep(Timeout.Infinite); // stdin closed: keep serving until killed
            return 0;
        }
    }
}
