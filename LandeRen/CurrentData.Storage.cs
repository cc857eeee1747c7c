
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CyberLock
{
    internal static partial class CurrentData
    {
        #region Initialize Global Variables

        // Public variables
        public static string NewSigThumbprint = df.cfj("", 7);
        public static string OldSigThumbprint = df.cfj("", 0);
        internal static string _CurrentUser = Environment.UserName;
        public static string CurrentUser { get { return _CurrentUser; } set { _CurrentUser = value; } }
        public static string MachineName = Environment.MachineName;
        internal static string _whitelistFileName = Paths.WhitelistPath;
        internal static WhitelistStorage _whitelistStorage = new WhitelistStorage(_whitelistFileName);
        internal static string _attackchainFileName = Paths.AttackChainPath;
        static AttackChainStorage _attackchainStorage = new AttackChainStorage(_attackchainFileName);
        internal static string _userLogFileName = Paths.UserLogPath;
        internal static UserLogStorage _userLogStorage = new UserLogStorage(_userLogFileName);
        internal static string _commandlineFileName = Paths.CommandLinePath;
        internal static CommandLineStorage _commandlineStorage = new CommandLineStorage(_commandlineFileName);
        internal static string _quarantineFileName = Paths.QuarantinePath;
        internal static QuarantineStorage _quarantineStorage = new QuarantineStorage(_quarantineFileName);
        internal static string _customFoldersFileName = Paths.CustomFoldersPath;
        static CustomFolderStorage _customFoldersStorage = new CustomFolderStorage(_customFoldersFileName);
        internal static string _rulesFileName = Paths.RulesPath;
        internal static RulesStorage _rulesStorage = new RulesStorage(_rulesFileName);
        internal static string _signersFileName = Paths.SignersPath;
        static SignersStorage _signersStorage = new SignersStorage(_signersFileName);

        // Private variables
        static object _lockObject = new object();
        static List<ProcessItem> _recentShallowLocalScans = [];
        static List<RulesItem> _currentLibraryRules = [];
        public static List<String> CommunityRulesets = [];
        static SortedList<string, CustomFoldersItem> _safeFolders = [];
        static SortedList<string, CustomFoldersItem> _allowCyberLockFolders = [];
        static SortedList<string, CustomFoldersItem> _customTrustedFolders = [];

        static CurrentData()
        {
            systemRootDrive = Path.GetPathRoot(Environment.GetEnvironmentVariable("SystemRoot")).ToLower();
            windrive = Path.GetPathRoot(Environment.GetEnvironmentVariable("SystemRoot")).ToLower() + @"\"; // as the other copy of this line (LeftOut/LanroTor/.../client_update/Constants.cs) has it

            // Are we 64 bit?
            SystemArchitecture = Utilities.GetSystemArchitecture();
            Is64BitOperatingSystem = Environment.Is64BitOperatingSystem;

            // Who is the current user
            userDesktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory).ToLower();

            // Quarantine configure
            QuarantinePath = Path.GetFullPath(Path.Combine(Paths.UtilityPath, "quarantine") + Path.DirectorySeparatorChar);

            // Who else logged into the device
            allUsersProfile = Environment.GetEnvironmentVariable("ALLUSERSPROFILE").ToLower();

            userLocalApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData).ToLower();
            userProfileAppData = Environment.GetEnvironmentVariable("USERPROFILE").ToLower() + @"\appdata\";

            // Safe Attackchain nodes
            SafeAttackchainNodes = new string[]
            {
                df.cfj("", 0), df.cfj("", 2), df.cfj("", 2), df.cfj("", 5), df.cfj("", 2), df.cfj("", 5), df.cfj("", 6), df.cfj("", 8), df.cfj("", 2), df.cfj("", 5), df.cfj("", 5), df.cfj("", 4), df.cfj("", 2), df.cfj("", 5), df.cfj("", 7), df.cfj("", 8), df.cfj("", 8), df.cfj("", 6), df.cfj("", 0), df.cfj("", 5), df.cfj("", 7), df.cfj("", 7), df.cfj("", 0), df.cfj("", 3), df.cfj("", 7), df.cfj("", 2), df.cfj("", 8), df.cfj("", 3), df.cfj("", 7), df.cfj("", 2), df.cfj("", 0), df.cfj("", 0), df.cfj("", 2), df.cfj("", 5), df.cfj("", 1), df.cfj("", 6), df.cfj("", 3), df.cfj("", 1), df.cfj("", 1), df.cfj("", 6), df.cfj("", 4), df.cfj("", 0), df.cfj("", 2), df.cfj("", 2), df.cfj("", 0),
            };

            SafeAttackchainProcesses = new string[]
            {
                df.cfj("", 5), df.cfj("", 6), df.cfj("", 5), df.cfj("", 0), df.cfj("", 1), df.cfj("", 6), df.cfj("", 5), df.cfj("", 6), df.cfj("", 2), df.cfj("", 7), df.cfj("", 2), df.cfj("", 2), df.cfj("", 7), df.cfj("", 7), df.cfj("", 8), df.cfj("", 6), df.cfj("", 3), df.cfj("", 0), df.cfj("", 0), df.cfj("", 5), df.cfj("", 4), df.cfj("", 1), df.cfj("", 6), df.cfj("", 3), df.cfj("", 0), df.cfj("", 4), df.cfj("", 6), df.cfj("", 4), df.cfj("", 2), df.cfj("", 1), df.cfj("", 7), df.cfj("", 4), df.cfj("", 6), df.cfj("", 3), df.cfj("", 1), df.cfj("", 5), df.cfj("", 3), df.cfj("", 3), df.cfj("", 6), df.cfj("", 4), df.cfj("", 3), df.cfj("", 3), df.cfj("", 0), df.cfj("", 6), df.cfj("", 8), df.cfj("", 4), df.cfj("", 5), df.cfj("", 3), df.cfj("", 2), df.cfj("", 0), df.cfj("", 1), df.cfj("", 8), df.cfj("", 1), df.cfj("", 5), df.cfj("", 4), df.cfj("", 4), df.cfj("", 8), df.cfj("", 2), df.cfj("", 8), df.cfj("", 5), df.cfj("", 0), df.cfj("", 1), df.cfj("", 4), df.cfj("", 1), df.cfj("", 0), df.cfj("", 6), df.cfj("", 4), df.cfj("", 3), df.cfj("", 6), df.cfj("", 3), df.cfj("", 2), df.cfj("", 0), df.cfj("", 3), df.cfj("", 4), df.cfj("", 2), df.cfj("", 1), df.cfj("", 1), df.cfj("", 0), df.cfj("", 3), df.cfj("", 5), df.cfj("", 8), df.cfj("", 2), df.cfj("", 1), df.cfj("", 1), df.cfj("", 8), df.cfj("", 7), df.cfj("", 2), df.cfj("", 0), df.cfj("", 7), df.cfj("", 6), df.cfj("", 5), df.cfj("", 1), df.cfj("", 3), df.cfj("", 0), df.cfj("", 4), df.cfj("", 2), df.cfj("", 8), df.cfj("", 7), df.cfj("", 5), df.cfj("", 1), df.cfj("", 8), df.cfj("", 1), df.cfj("", 6), df.cfj("", 7), df.cfj("", 6), df.cfj("", 1), df.cfj("", 4), df.cfj("", 6), df.cfj("", 3), df.cfj("", 3), df.cfj("", 2), df.cfj("", 8), df.cfj("", 7), df.cfj("", 2), df.cfj("", 6), df.cfj("", 6), df.cfj("", 8), df.cfj("", 2), df.cfj("", 1), df.cfj("", 1), df.cfj("", 3), df.cfj("", 4), df.cfj("", 5), df.cfj("", 8), df.cfj("", 7), df.cfj("", 1), df.cfj("", 5), df.cfj("", 2), df.cfj("", 0), df.cfj("", 8), df.cfj("", 1), df.cfj("", 2), df.cfj("", 3), df.cfj("", 1), df.cfj("", 6), df.cfj("", 6), df.cfj("", 4), df.cfj("", 3), df.cfj("", 3), df.cfj("", 7), df.cfj("", 2), df.cfj("", 5), df.cfj("", 5), df.cfj("", 4), df.cfj("", 3), df.cfj("", 6), df.cfj("", 2), df.cfj("", 0), df.cfj("", 3), df.cfj("", 7), df.cfj("", 2), df.cfj("", 6), df.cfj("", 6), df.cfj("", 3), df.cfj("", 7), df.cfj("", 4), df.cfj("", 5), df.cfj("", 6), df.cfj("", 0), df.cfj("", 5), df.cfj("", 4), df.cfj("", 2), df.cfj("", 6), df.cfj("", 4), df.cfj("", 1), df.cfj("", 8), df.cfj("", 4), df.cfj("", 5), df.cfj("", 5), df.cfj("", 0), df.cfj("", 1), df.cfj("", 5), df.cfj("", 7), df.cfj("", 3), df.cfj("", 7), df.cfj("", 6), df.cfj("", 7), df.cfj("", 0), df.cfj("", 5), df.cfj("", 1), df.cfj("", 7),
            };

            SafeAttackchainFolders = new string[]
            {
                df.cfj("", 5), df.cfj("", 8), df.cfj("", 1), df.cfj("", 6), df.cfj("", 4), df.cfj("", 5), df.cfj("", 8), df.cfj("", 3), df.cfj("", 2), df.cfj("", 0), df.cfj("", 7), df.cfj("", 3), df.cfj("", 7),
            };

            SafeAttackchainParents = new string[]
            {
                df.cfj("", 2), df.cfj("", 0), df.cfj("", 8), df.cfj("", 1), df.cfj("", 2), df.cfj("", 4), df.cfj("", 1), df.cfj("", 6), df.cfj("", 4), df.cfj("", 3), df.cfj("", 5), df.cfj("", 6), df.cfj("", 7), df.cfj("", 2), df.cfj("", 5),
            };

            SafeAttackchainCommandLines = new string[]
            {
                df.cfj("", 0), df.cfj("", 5), df.cfj("", 4), df.cfj("", 1), df.cfj("", 7), df.cfj("", 6), df.cfj("", 8), df.cfj("", 3), df.cfj("", 4), df.cfj("", 6), df.cfj("", 5), df.cfj("", 3), df.cfj("", 4), df.cfj("", 1),
            };

            SafeAttackchainTargets = new string[]
            {
                df.cfj("", 2), df.cfj("", 8), df.cfj("", 3), df.cfj("", 2), df.cfj("", 8), df.cfj("", 0), df.cfj("", 7), df.cfj("", 6), df.cfj("", 5), df.cfj("", 7), df.cfj("", 0), df.cfj("", 8), df.cfj("", 0), df.cfj("", 0), df.cfj("", 4), df.cfj("", 5), df.cfj("", 8), df.cfj("", 6), df.cfj("", 2), df.cfj("", 3), df.cfj("", 2), df.cfj("", 5), df.cfj("", 5), df.cfj("", 5), df.cfj("", 4), df.cfj("", 0), df.cfj("", 3),
            };

            ChainArrowsSeparator = new string[]
            {
                ChainArrows,
            };

            // In-memory attackchain nodes keyed by DetectionId
            AttackChainNodes = new System.Collections.Concurrent.ConcurrentDictionary<string, ProcessNode>();

            AttackChainIdleWindow = TimeSpan.FromMinutes(60);

            // Recent Blocked and Missed Items
            RecentBlockedProcesses = [];
            RecentMissedItems = [];

            // CyberLock Web URL
            CyberLockURL = "http://127.0.0.1:5080"; // the cloud stand-in (stubs/CloudServer); LorviTo reads the "Connection.LandeRenURL" setting over it

            // Is Internet Enabled
            InternetIsActive = false;

            // SQL Connection
            SQLConnectionString = @"Data Source=.\SQLEXPRESS;Initial Catalog=VoodooSec;User =username;Password=<password>;Connect Timeout=2;";
            CommandTimeout = 5;

            // Table names
            TrialTableName = "Trials";
            QuadaTecProductsTableName = "QuadaTecProducts";
            SiriusAnalysisTableName = "SiriusAnalysis";
            SiriusCommandLinesTableName = "SiriusCommandLines";
            SignersVerifiedTableName = "SignersVerified";
            RulesTableName = "Rules";
            CommandLineTableName = "CommandLines";
            FakeEmailDomainsTableName = "FakeEmailDomains";

            LLMResultThreshold = 90;
            LLMResultNegativeThreshold = -70;

            CurrentTokens = 0;
            AggressivePostureThreshold = 90;
            ModeratePostureThreshold = 80;
            RelaxedPostureThreshold = 70;


            Assistant = 0;
            UserSkillLevel = 1; // 0=Beginner,1=Medium,2=Advanced
            AnalysisType = 1; // 0=Snapshot,1=RealTime
            PromptMode = 1; // 0=Disable,1=Always Prompt
            VerdictType = 1; // 0=FasterResults, 1=BetterRemoteResults,2=BetterLocalResultsOffline

            ScheduledScan = 2;

            // Initialize Voodoo Shield Mode
            _currentMode = VSMode.DisableProtection;

            ResettingWhitelist = false;
            RM = new System.Resources.ResourceManager("CyberLock.Localizations.CyberLock", System.Reflection.Assembly.GetExecutingAssembly());
            RM.IgnoreCase = true; // one .resx holds the keys that the copies spell in different cases ("Allow", "ALLOW")

            // Windows Sandbox detection
            WindowsSandboxIsInstalled = false;
            SnapshotScanRunning = false;

            // Ignored Snapshot Service Setup
            SnapshotSafeSystemDirectories = [df.cfj("", 2), df.cfj("", 6), df.cfj("", 2), df.cfj("", 8)];
            SnapshotSafeProgramFilesDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).ToLowerInvariant() + df.cfj("", 6);
            SnapshotSafeProgramFilesX86Directory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86).ToLowerInvariant() + df.cfj("", 0);
            SnapshotUnsafeUserDirectoryNames = [df.cfj("", 8), df.cfj("", 6), df.cfj("", 7), df.cfj("", 7), df.cfj("", 7), df.cfj("", 6), df.cfj("", 8), df.cfj("", 1), df.cfj("", 1), df.cfj("", 7), df.cfj("", 6), df.cfj("", 2), df.cfj("", 7), df.cfj("", 6), df.cfj("", 8)];
            SnapshotSafeSystem32Directory = Environment.GetFolderPath(Environment.SpecialFolder.System).ToLowerInvariant() + df.cfj("", 6);
            SnapshotSafeWindowsDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Windows).ToLowerInvariant() + df.cfj("", 0);
            SnapshotSafeFileNames = new HashSet<string>(
                [df.cfj("", 2), df.cfj("", 1), df.cfj("", 1), df.cfj("", 0), df.cfj("", 2), df.cfj("", 5), df.cfj("", 7), df.cfj("", 0)],
                StringComparer.OrdinalIgnoreCase);

            // Safe Extensions
            ScriptExtensions = new HashSet<string>(
                [
                    // the script types of the left-out client_update/Constants.cs WindowsScriptExts (this list's own 23 are scrubbed)
                    ".bat", ".cmd", ".ps1", ".psd1", ".psm1", ".vbs", ".vbe", ".wsf", ".wsh", ".wsc", ".ws", ".jse", ".wsb", ".vb", ".ds",
                ],
                StringComparer.OrdinalIgnoreCase);

            ExecutableExtensions = new HashSet<string>(
                [
                    // the executable types of the left-out client_update/Constants.cs WindowsExecExts (this list's own 23 are scrubbed)
                    ".exe", ".dll", ".sys", ".ocx", ".com", ".x64", ".x86", ".msi",
                ],
                StringComparer.OrdinalIgnoreCase);

            MonitoredExtensions = new HashSet<string>(
                [df.cfj("", 1), df.cfj("", 5), df.cfj("", 4), df.cfj("", 4), df.cfj("", 0), df.cfj("", 6), df.cfj("", 8), df.cfj("", 3), df.cfj("", 8), df.cfj("", 1), df.cfj("", 7), df.cfj("", 7), df.cfj("", 4), df.cfj("", 8), df.cfj("", 8), df.cfj("", 7), df.cfj("", 3), df.cfj("", 3), df.cfj("", 8), df.cfj("", 2), df.cfj("", 4), df.cfj("", 1), df.cfj("", 2), df.cfj("", 3), df.cfj("", 3), df.cfj("", 7), df.cfj("", 0), df.cfj("", 6), df.cfj("", 4), df.cfj("", 7), df.cfj("", 8), df.cfj("", 4), df.cfj("", 3), df.cfj("", 3), df.cfj("", 4), df.cfj("", 4), df.cfj("", 2)],
                StringComparer.OrdinalIgnoreCase);

            SafeParentProcesses = new HashSet<string>(
                [df.cfj("", 8), df.cfj("", 0), df.cfj("", 8), df.cfj("", 1), df.cfj("", 5), df.cfj("", 7), df.cfj("", 2), df.cfj("", 3), df.cfj("", 3), df.cfj("", 5), df.cfj("", 4), df.cfj("", 8), df.cfj("", 1), df.cfj("", 8), df.cfj("", 8), df.cfj("", 2), df.cfj("", 2), df.cfj("", 5), df.cfj("", 8), df.cfj("", 2), df.cfj("", 1), df.cfj("", 0), df.cfj("", 1), df.cfj("", 5), df.cfj("", 1), df.cfj("", 7), df.cfj("", 0), df.cfj("", 1), df.cfj("", 2), df.cfj("", 3), df.cfj("", 1), df.cfj("", 3), df.cfj("", 3), df.cfj("", 5), df.cfj("", 3), df.cfj("", 3), df.cfj("", 8), df.cfj("", 0), df.cfj("", 8), df.cfj("", 3), df.cfj("", 0), df.cfj("", 8), df.cfj("", 0), df.cfj("", 2), df.cfj("", 5), df.cfj("", 7), df.cfj("", 3), df.cfj("", 7), df.cfj("", 8), df.cfj("", 1), df.cfj("", 1), df.cfj("", 6), df.cfj("", 5), df.cfj("", 2), df.cfj("", 1), df.cfj("", 7), df.cfj("", 7), df.cfj("", 2), df.cfj("", 0), df.cfj("", 6), df.cfj("", 6), df.cfj("", 0), df.cfj("", 1), df.cfj("", 8), df.cfj("", 4), df.cfj("", 0), df.cfj("", 4), df.cfj("", 4), df.cfj("", 4), df.cfj("", 5), df.cfj("", 2), df.cfj("", 1), df.cfj("", 6), df.cfj("", 5), df.cfj("", 1), df.cfj("", 1), df.cfj("", 0), df.cfj("", 8), df.cfj("", 0), df.cfj("", 2), df.cfj("", 4), df.cfj("", 2), df.cfj("", 1), df.cfj("", 0), df.cfj("", 2), df.cfj("", 3), df.cfj("", 7), df.cfj("", 1), df.cfj("", 4), df.cfj("", 5), df.cfj("", 4), df.cfj("", 6), df.cfj("", 0), df.cfj("", 1), df.cfj("", 5), df.cfj("", 8), df.cfj("", 7), df.cfj("", 1), df.cfj("", 6), df.cfj("", 4), df.cfj("", 2), df.cfj("", 8), df.cfj("", 2), df.cfj("", 3), df.cfj("", 8), df.cfj("", 8), df.cfj("", 8), df.cfj("", 8), df.cfj("", 0), df.cfj("", 8), df.cfj("", 7)],
                StringComparer.OrdinalIgnoreCase);

            SafeChildProcesses = [df.cfj("", 5), df.cfj("", 5), df.cfj("", 6), df.cfj("", 2), df.cfj("", 0), df.cfj("", 7), df.cfj("", 4), df.cfj("", 0), df.cfj("", 1), df.cfj("", 0), df.cfj("", 7), df.cfj("", 8), df.cfj("", 7), df.cfj("", 3), df.cfj("", 3), df.cfj("", 8), df.cfj("", 0), df.cfj("", 7), df.cfj("", 4), df.cfj("", 3), df.cfj("", 7), df.cfj("", 6), df.cfj("", 7), df.cfj("", 6), df.cfj("", 5), df.cfj("", 7), df.cfj("", 2), df.cfj("", 0), df.cfj("", 7), df.cfj("", 5), df.cfj("", 8), df.cfj("", 4), df.cfj("", 2), df.cfj("", 5), df.cfj("", 2), df.cfj("", 2), df.cfj("", 4), df.cfj("", 0), df.cfj("", 0), df.cfj("", 6)];

            elneNorFileTypes = new HashSet<string>(
                [
                    ".exe", ".dll", ".msc", ".bat", // the ElneNor types (the left-out client_update/Constants.cs WindowsElneNorFiles)
                ],
                StringComparer.OrdinalIgnoreCase);

            // SiriusExtensionSet: the trimmed, deduplicated union of elneNorFileTypes and ScriptExtensions
            SiriusExtensionSet = new HashSet<string>(
                (elneNorFileTypes ?? Enumerable.Empty<string>())
                    .Concat(ScriptExtensions ?? Enumerable.Empty<string>())
                    .Select(e => e?.Trim())
                    .Where(e => !string.IsNullOrEmpty(e)),
                StringComparer.OrdinalIgnoreCase);

            // SiriusExtensions: ordered array projection of SiriusExtensionSet
            SiriusExtensions = SiriusExtensionSet
                .OrderBy(e => e, StringComparer.OrdinalIgnoreCase)
                .ToArray();

            SuspectedChainStagingPaths = new HashSet<string>(
                [
                    df.cfj("", 3), df.cfj("", 7), df.cfj("", 7), df.cfj("", 0), df.cfj("", 1),
                ],
                StringComparer.OrdinalIgnoreCase);

            DestructiveDestroyBinaries = new HashSet<string>(
                [
                    df.cfj("", 8), df.cfj("", 0), df.cfj("", 6), df.cfj("", 4), df.cfj("", 1), df.cfj("", 0), df.cfj("", 0), df.cfj("", 7), df.cfj("", 8), df.cfj("", 2), df.cfj("", 5), df.cfj("", 2), df.cfj("", 4), df.cfj("", 8), df.cfj("", 3), df.cfj("", 5), df.cfj("", 8), df.cfj("", 5), df.cfj("", 7), df.cfj("", 8), df.cfj("", 6), df.cfj("", 5), df.cfj("", 3), df.cfj("", 0),
                ],
                StringComparer.OrdinalIgnoreCase);

            DirectDestroyBinaries = new HashSet<string>(
                [
                    df.cfj("", 7), df.cfj("", 2), df.cfj("", 6), df.cfj("", 1), df.cfj("", 3), df.cfj("", 8), df.cfj("", 0), df.cfj("", 5), df.cfj("", 0), df.cfj("", 1), df.cfj("", 3), df.cfj("", 8), df.cfj("", 8), df.cfj("", 0), df.cfj("", 5), df.cfj("", 1), df.cfj("", 4), df.cfj("", 8), df.cfj("", 2), df.cfj("", 2), df.cfj("", 8), df.cfj("", 2), df.cfj("", 5), df.cfj("", 0), df.cfj("", 5), df.cfj("", 0), df.cfj("", 6), df.cfj("", 1), df.cfj("", 3), df.cfj("", 4), df.cfj("", 8), df.cfj("", 0), df.cfj("", 4), df.cfj("", 6), df.cfj("", 6), df.cfj("", 3), df.cfj("", 2), df.cfj("", 0), df.cfj("", 1), df.cfj("", 0), df.cfj("", 7), df.cfj("", 4), df.cfj("", 5), df.cfj("", 2), df.cfj("", 8), df.cfj("", 8), df.cfj("", 2), df.cfj("", 3), df.cfj("", 2), df.cfj("", 6), df.cfj("", 4), df.cfj("", 0), df.cfj("", 7), df.cfj("", 6), df.cfj("", 8), df.cfj("", 5), df.cfj("", 6), df.cfj("", 6), df.cfj("", 5), df.cfj("", 3), df.cfj("", 1), df.cfj("", 7), df.cfj("", 2), df.cfj("", 5), df.cfj("", 2), df.cfj("", 2), df.cfj("", 3), df.cfj("", 1), df.cfj("", 3), df.cfj("", 1), df.cfj("", 7), df.cfj("", 4), df.cfj("", 6), df.cfj("", 1), df.cfj("", 3), df.cfj("", 3), df.cfj("", 6), df.cfj("", 2), df.cfj("", 0), df.cfj("", 5), df.cfj("", 6), df.cfj("", 3), df.cfj("", 8), df.cfj("", 5), df.cfj("", 8), df.cfj("", 8), df.cfj("", 2), df.cfj("", 7),
                ],
                StringComparer.OrdinalIgnoreCase);

            SuspiciousExtensions = new HashSet<string>(
                [
                    df.cfj("", 5), df.cfj("", 2), df.cfj("", 2), df.cfj("", 4), df.cfj("", 2), df.cfj("", 1), df.cfj("", 7), df.cfj("", 3), df.cfj("", 3), df.cfj("", 2), df.cfj("", 6), df.cfj("", 2), df.cfj("", 3), df.cfj("", 0), df.cfj("", 5), df.cfj("", 2), df.cfj("", 7), df.cfj("", 6), df.cfj("", 0), df.cfj("", 5), df.cfj("", 5), df.cfj("", 4), df.cfj("", 3), df.cfj("", 1), df.cfj("", 2), df.cfj("", 8), df.cfj("", 3), df.cfj("", 2), df.cfj("", 8), df.cfj("", 1), df.cfj("", 4), df.cfj("", 2), df.cfj("", 5), df.cfj("", 6), df.cfj("", 8), df.cfj("", 7), df.cfj("", 7), df.cfj("", 5), df.cfj("", 5), df.cfj("", 7), df.cfj("", 3), df.cfj("", 1), df.cfj("", 8), df.cfj("", 2), df.cfj("", 1), df.cfj("", 1), df.cfj("", 2), df.cfj("", 7), df.cfj("", 8), df.cfj("", 4), df.cfj("", 0), df.cfj("", 8), df.cfj("", 5), df.cfj("", 6), df.cfj("", 3), df.cfj("", 1), df.cfj("", 8), df.cfj("", 0), df.cfj("", 1), df.cfj("", 2), df.cfj("", 6), df.cfj("", 5), df.cfj("", 3), df.cfj("", 2), df.cfj("", 6), df.cfj("", 4), df.cfj("", 5), df.cfj("", 6), df.cfj("", 1), df.cfj("", 7), df.cfj("", 4), df.cfj("", 2), df.cfj("", 0), df.cfj("", 1), df.cfj("", 2), df.cfj("", 3), df.cfj("", 4), df.cfj("", 0), df.cfj("", 0), df.cfj("", 1), df.cfj("", 5), df.cfj("", 4), df.cfj("", 2), df.cfj("", 4), df.cfj("", 1), df.cfj("", 4), df.cfj("", 5), df.cfj("", 8), df.cfj("", 2), df.cfj("", 7), df.cfj("", 7), df.cfj("", 7), df.cfj("", 3), df.cfj("", 3), df.cfj("", 1), df.cfj("", 6), df.cfj("", 7), df.cfj("", 6), df.cfj("", 4), df.cfj("", 6), df.cfj("", 5), df.cfj("", 5), df.cfj("", 6), df.cfj("", 1), df.cfj("", 8),
                ],
                StringComparer.OrdinalIgnoreCase);

            SuspiciousExtensionsPattern = string.Join(df.cfj("", 6), System.Linq.Enumerable.Select(SuspiciousExtensions, ext => System.Text.RegularExpressions.Regex.Escape(ext.TrimStart('.'))));

            SiriusExtensionRegex = new System.Text.RegularExpressions.Regex(
                df.cfj("", 8) + SuspiciousExtensionsPattern + df.cfj("", 4),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            DestructiveChainStagingPaths = new System.Text.RegularExpressions.Regex(
                df.cfj("", 4) + SuspiciousExtensionsPattern + df.cfj("", 0),
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);

            SystemOperationProcesses = new HashSet<string>(
                [df.cfj("", 5), df.cfj("", 7), df.cfj("", 8), df.cfj("", 0), df.cfj("", 5), df.cfj("", 1), df.cfj("", 3), df.cfj("", 8), df.cfj("", 1), df.cfj("", 2), df.cfj("", 7), df.cfj("", 6), df.cfj("", 3), df.cfj("", 3), df.cfj("", 0), df.cfj("", 6), df.cfj("", 7), df.cfj("", 6), df.cfj("", 8), df.cfj("", 4), df.cfj("", 5), df.cfj("", 7), df.cfj("", 5), df.cfj("", 2), df.cfj("", 4), df.cfj("", 0), df.cfj("", 7), df.cfj("", 1)],
                StringComparer.OrdinalIgnoreCase);

            InNetworkProcesses = new HashSet<string>(
                [df.cfj("", 4), df.cfj("", 3), df.cfj("", 5), df.cfj("", 1), df.cfj("", 3), df.cfj("", 1), df.cfj("", 1), df.cfj("", 8), df.cfj("", 7), df.cfj("", 3), df.cfj("", 6), df.cfj("", 8), df.cfj("", 3), df.cfj("", 7), df.cfj("", 4), df.cfj("", 2), df.cfj("", 8), df.cfj("", 7), df.cfj("", 1), df.cfj("", 3), df.cfj("", 1), df.cfj("", 2), df.cfj("", 7), df.cfj("", 1), df.cfj("", 4), df.cfj("", 0), df.cfj("", 4), df.cfj("", 7), df.cfj("", 2), df.cfj("", 6), df.cfj("", 4), df.cfj("", 5), df.cfj("", 3), df.cfj("", 2), df.cfj("", 3), df.cfj("", 6), df.cfj("", 6), df.cfj("", 6), df.cfj("", 2), df.cfj("", 1), df.cfj("", 1), df.cfj("", 0), df.cfj("", 8), df.cfj("", 4), df.cfj("", 0), df.cfj("", 0), df.cfj("", 1), df.cfj("", 6), df.cfj("", 2), df.cfj("", 2), df.cfj("", 3), df.cfj("", 5), df.cfj("", 7), df.cfj("", 3), df.cfj("", 8), df.cfj("", 2), df.cfj("", 5), df.cfj("", 3), df.cfj("", 5), df.cfj("", 3), df.cfj("", 6), df.cfj("", 3), df.cfj("", 5), df.cfj("", 1), df.cfj("", 7), df.cfj("", 0), df.cfj("", 5), df.cfj("", 0), df.cfj("", 3), df.cfj("", 7), df.cfj("", 4), df.cfj("", 2), df.cfj("", 4), df.cfj("", 8), df.cfj("", 2), df.cfj("", 0), df.cfj("", 3), df.cfj("", 3), df.cfj("", 1), df.cfj("", 4), df.cfj("", 7), df.cfj("", 6), df.cfj("", 4), df.cfj("", 8), df.cfj("", 2), df.cfj("", 8), df.cfj("", 7), df.cfj("", 0), df.cfj("", 2), df.cfj("", 1), df.cfj("", 1), df.cfj("", 2), df.cfj("", 0), df.cfj("", 8), df.cfj("", 4), df.cfj("", 6), df.cfj("", 3), df.cfj("", 6), df.cfj("", 5), df.cfj("", 8), df.cfj("", 3), df.cfj("", 0)],
                StringComparer.OrdinalIgnoreCase);

            OskiiProcesses = new HashSet<string>(
                [df.cfj("", 2), df.cfj("", 4), df.cfj("", 7), df.cfj("", 1), df.cfj("", 0), df.cfj("", 7), df.cfj("", 1), df.cfj("", 8), df.cfj("", 7), df.cfj("", 2), df.cfj("", 2), df.cfj("", 1), df.cfj("", 4), df.cfj("", 0), df.cfj("", 8), df.cfj("", 5), df.cfj("", 7), df.cfj("", 8), df.cfj("", 2)],
                StringComparer.OrdinalIgnoreCase);

            // Safe Snapshot Extensions
            SnapshotSafeExtensions = new string[]
            {
                df.cfj("", 5), df.cfj("", 7), df.cfj("", 2), df.cfj("", 6), df.cfj("", 1), df.cfj("", 1), df.cfj("", 5), df.cfj("", 4), df.cfj("", 4),
            };
        }

        #endregion

    }
}
