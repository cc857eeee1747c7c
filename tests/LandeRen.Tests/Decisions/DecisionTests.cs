using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Windows.Forms;
using CyberLock;
using CyberLock.DriverCommService;
using Xunit;

namespace LandeRen.Tests.Decisions
{
    // The service's side of IDriverCommunicationService as the dispatcher's client calls it: records the answers.
    [ServiceContract(Name = "IDriverCommunicationService", Namespace = "http://tempuri.org/", CallbackContract = typeof(IDriverCommunicationServiceCallback))]
    public interface IServiceSide
    {
        [OperationContract(Action = "http://tempuri.org/IDriverCommunicationService/Connect", ReplyAction = "http://tempuri.org/IDriverCommunicationService/ConnectResponse")]
        bool Connect(int threads);
        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/IDriverCommunicationService/CompleteProcess")]
        void CompleteProcess(ulong ctxId, bool allow);
        [OperationContract(IsOneWay = true, Action = "http://tempuri.org/IDriverCommunicationService/Disconnect")]
        void Disconnect();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ServiceSide : IServiceSide
    {
        public readonly ConcurrentDictionary<ulong, bool> Answers = new ConcurrentDictionary<ulong, bool>();
        public bool Connect(int threads) => true;
        public void CompleteProcess(ulong ctxId, bool allow) => Answers[ctxId] = allow;
        public void Disconnect() { }
    }

    // A new process through SrvRequestDispatcher.HandleProcess (what OnProcessCreation queues) to the answer the
    // service gets, with the storages in TestEnvironment's temp folder.
    public class DecisionTests
    {
        static readonly ServiceSide Service = new ServiceSide();
        static readonly string Address = "net.tcp://127.0.0.1:" + (25000 + new Random().Next(5000)) + "/DriverCommunicationService";
        static long lastId;

        static DecisionTests()
        {
            TestEnvironment.Use();
            var host = new ServiceHost(Service);
            host.AddServiceEndpoint(typeof(IServiceSide), new NetTcpBinding(SecurityMode.None), Address);
            host.Open();
        }

        // other classes' tests change these settings of the process
        public DecisionTests()
        {
            LocalSettings._OfflineMode = true;
            LocalSettings._EnableRules = true;
            LocalSettings._CurrentRuleset = "Default";
            LocalSettings._EnableCustomFolders = false;
        }

        // The dispatcher as GetInstance builds it, its client on the test's service (the app's is in app.config).
        internal static SrvRequestDispatcher Dispatcher(Main main = null)
        {
            var d = (SrvRequestDispatcher)FormatterServices.GetUninitializedObject(typeof(SrvRequestDispatcher));
            var handler = new NewProcessHandler(1) { _Main = main };
            var client = new DriverCommunicationServiceClient(new InstanceContext(d), new NetTcpBinding(SecurityMode.None), new EndpointAddress(Address));
            Assert.True(client.Connect(1));
            typeof(SrvRequestDispatcher).GetField("_newProcessHandler", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(d, handler);
            typeof(SrvRequestDispatcher).GetField("_client", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(d, client);
            return d;
        }

        // A Windows path as the driver reports it (the app keeps only such paths in the whitelist and user log);
        // under Mono it is a file of that name in the working folder.
        internal static string NewFile(string name)
        {
            string path = @"c:\lr-decisions\" + Guid.NewGuid().ToString("N").Substring(0, 8) + name;
            File.WriteAllText(path, "MZ " + path);
            return path;
        }

        internal static ProcessCreationCtx Ctx(string path, string hash = null) => new ProcessCreationCtx
        {
            Id = (ulong)System.Threading.Interlocked.Increment(ref lastId),
            Info = new ProcessInfo
            {
                ProcessID = 4242, ProcessName = path.Substring(path.LastIndexOf('\\') + 1), ProcessPath = path, CommandLine = path,
                FileSize = new FileInfo(path).Length, ProcessHash = hash ?? Crypto.GetSHA256(path), ProcessPublisher = "",
                ParentProcessID = 1, ParentProcessName = "parent.exe", ParentProcessPath = @"c:\lr-decisions\parent.exe",
            }
        };

        internal static bool Answer(SrvRequestDispatcher d, ProcessCreationCtx ctx, VSMode mode = VSMode.SmartON)
        {
            CurrentData.Mode = mode;
            d.HandleProcess(ctx);
            for (int i = 0; i < 100 && !Service.Answers.ContainsKey(ctx.Id); i++) System.Threading.Thread.Sleep(50);
            return Service.Answers[ctx.Id];
        }

        static bool Logged(string path) => CurrentData._userLogStorage.GetAllProcess().Any(p => p.ProcessPath == path.ToLower());

        static RulesItem Rule(string action, string rulePath, string type = "3") => new RulesItem(0, DateTime.Now, "user", action, 0, "", "", "", "", "", 0,
            0, "", "", 0, 0, -1, -1, "Default", 0, 1, type, rulePath, 2, 0, 0, 0, "", "", 0, 0, 0, 0, 0, 0, 0, 0, 0);

        // The prompt is answered as its button's handler does; the answer must reach the service.
        internal static void AnswerPromptWith(string handler)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var prompt = Application.OpenForms.OfType<SimpleMiniPrompt>().FirstOrDefault();
                if (prompt == null) return;
                timer.Stop();
                prompt.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(prompt, new object[] { prompt, EventArgs.Empty });
            };
            timer.Start();
        }

        [Fact]
        public void SafeUserSpaceIsADrivePathOutsideProgramDataAndAppData()
        {
            Assert.True(CurrentData.IsProcessInSafeUserSpace(@"d:\tools\app.exe"));
            Assert.False(CurrentData.IsProcessInSafeUserSpace(@"c:\programdata\tools\app.exe"));
        }

        [Fact]
        public void ParentInTheWindowsFolderIsTakenForASystemParent()
        {
            var started = new ProcessItem(DateTime.Now, "user", "", 1, 10, "app.exe", @"d:\tools\app.exe", "", "", "", 0, 1, "svchost.exe", @"c:\windows\system32\svchost.exe", 0, 0, 0, 0, 0, 0, 0, "", 0, 0, 0, 0);
            Assert.True(CurrentData.IsParentAWebOrVulnerableApp(started));
        }

        [Fact]
        public void AllowRuleIsAnsweredAllowWithoutAPromptAndLogged()
        {
            string path = NewFile("tool.exe");
            // a later allow rule for another folder does not undo the match
            CurrentData.ResetRulesItems(new[] { Rule("1", path.Substring(path.LastIndexOf('\\') + 1)), Rule("1", @"c:\lr-elsewhere", "2") });
            Assert.True(Answer(Dispatcher(), Ctx(path)));   // no Main: a prompt could not open
            Assert.True(Logged(path));
        }

        // The Rules page's Create on a recent item: the user picks Allowed and the first mode, leaves out signature and
        // ElneNor, clicks "Done"; the stored rule answers the process's next start.
        [Fact]
        public void ARuleMadeInTheRulesWizardAllowsItsProcessWithoutAPrompt()
        {
            string path = NewFile("alpha.exe");
            LocalSettings._CurrentRuleset = "t-" + Guid.NewGuid().ToString("N");
            var recent = new ProcessItem(DateTime.Now, "user", "", 1, 10, "alpha.exe", path, "", "", path, 0, 1, "parent.exe", @"c:\lr-decisions\parent.exe", 0, 0, 0, 0, 0, 0, 0, "", 0, 0, 0, 0);
            using (var w = new RulesWizard(new ProcessContainer { ruleAction = "Ignore", newProcess = recent }, null))
            {
                w.Show();
                w.cbbAction.SelectedIndex = 0;
                w.cbbCyberLockMode.SelectedIndex = 0;
                w.txtRulePath.Text = @"c:\lr-decisions";   // the folder it fills in is empty under Mono (no Windows paths)
                w.cbDigitalSignature.Checked = w.cbElneNor.Checked = false;
                w.GetType().GetMethod("pnDone_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(w, new object[] { w, EventArgs.Empty });
            }
            Assert.True(Answer(Dispatcher(), Ctx(path)));   // no Main: a prompt could not open
        }

        [Fact]
        public void WhitelistedProcessReportedWithoutHashIsHashedAndAllowed()
        {
            string path = NewFile("listed.exe");
            var ctx = Ctx(path);
            CurrentData.AddItemToWhiteList(new ProcessItem(DateTime.Now, "user", "0", 0, 1, ctx.Info.ProcessName, path, ctx.Info.ProcessHash, "", path, ctx.Info.FileSize,
                1, "parent.exe", ctx.Info.ParentProcessPath, 1, 0, -1, -1, -1, 0, 0, "listed", 0, 0, 0, 0), false);
            ctx.Info.ProcessHash = "";                       // the driver could not hash it: the GUI does
            Assert.True(Answer(Dispatcher(), ctx));
        }

        [Fact]
        public void UnknownProcessOpensThePromptAndItsAllowGoesToTheService()
        {
            string path = NewFile("unknown.exe");
            CurrentData.ResetRulesItems(new RulesItem[0]);
            using (var main = new Main())
            {
                var _ = main.Handle;
                AnswerPromptWith("lbAllow_Click");
                Assert.True(Answer(Dispatcher(main), Ctx(path)));
            }
            Assert.True(Logged(path));
        }

        [Fact]
        public void BlockRuleIsAnsweredBlockAndLogged()
        {
            string path = NewFile("evil.exe");
            CurrentData.ResetRulesItems(new[] { Rule("2", path.ToLower()) });
            using (var main = new Main())
            {
                var _ = main.Handle;
                AnswerPromptWith("lbBlock_Click");          // the prompt opens for the rule's block, its Block keeps it
                Assert.False(Answer(Dispatcher(main), Ctx(path)));
            }
            Assert.True(Logged(path));
        }

        [Fact]
        public void DisableProtectionAllowsAnUnknownProcess()
        {
            CurrentData.ResetRulesItems(new RulesItem[0]);
            Assert.True(Answer(Dispatcher(), Ctx(NewFile("any.exe")), VSMode.DisableProtection));
        }
    }
}
