/*
 * Holds process-wide shared state in a static partial class: operating mode, culture, environment
 * paths, thresholds and, above all, the in-memory process whitelist. Whitelist lookups take a
 * locked copy of the list and scan it in order. They return 2 for a user-approved match, 1 for a
 * plain match and 0 for no match or on error, and one lookup returns -1 when only the parent
 * differs. Additions and upgrades change the in-memory list under its lock, repeat the change in
 * _whitelistStorage and can also pass it to LorviTo.AddToSnapshot. A separate atomic flag records
 * that the whitelist still needs a cloud sync. Mode helpers map VSMode values to on/off answers
 * and to "High"/"Low" labels.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Threading;

namespace CyberLock
{
    internal static partial class CurrentData
    {
        internal static Guid MachineId;


        // Guards every access to the whitelist collection; readers get a ReadOnlyCollection snapshot.
        static readonly object WhiteListedItemsLock = new object();
        /// <summary>
        /// The backing list for the whitelist. Code outside this class should read it through
        /// WhiteListedItems or GetWhiteListItemsSnapshotCopy, and change it only inside
        /// ExecuteWithWhitelistSyncLock, so that every access goes through WhiteListedItemsLock.
        /// </summary>
        private static List<ProcessItem> _whiteListedItems = new List<ProcessItem>();
        /// <summary>
        /// The cloud-sync flag is an int rather than a bool because the Interlocked methods below
        /// work on int. 1 means a sync is pending and 0 means clear.
        /// </summary>
        private static int _whitelistCloudSyncPending;
        private static List<RulesItem> _rulesItems = new List<RulesItem>();


        /// <summary>
        /// These three folder tables are keyed by string, and a SortedList keeps its keys in sorted
        /// order, so the same key cannot be stored twice.
        /// </summary>
        private static SortedList<string, CustomFoldersItem> _sensitiveFolders = new SortedList<string, CustomFoldersItem>();
        private static SortedList<string, CustomFoldersItem> _restrictedFolders = new SortedList<string, CustomFoldersItem>();
        private static SortedList<string, CustomFoldersItem> _protectedFolders = new SortedList<string, CustomFoldersItem>();

        internal static string systemRootDrive;
        internal static string windrive;
        internal static int SystemArchitecture;
        internal static bool Is64BitOperatingSystem;
        internal static string userDesktop;
        internal static string QuarantinePath;
        internal static string allUsersProfile;
        internal static string userLocalApplicationData;
        internal static string userProfileAppData;

        static readonly string[] PassThroughUserFolders = [];
        static readonly string[] RestrictedUserFolders = [];
        static readonly string[] ProtectedUserFolders = [];
        static readonly string[] ProgramDataImmovableRestricted = [];
        static readonly string[] SpecialAllUserFoldersRestricted = [];
        static readonly string[] SpecialAllUserFilesMovableRestricted = [];

        /// <summary>
        /// The separator placed between the entries of a displayed chain; ChainArrowsSeparator is
        /// the split form for the same text.
        /// </summary>
        internal const string ChainArrows = "   >>   ";
        internal static readonly string[] ChainArrowsSeparator;
        internal static ConcurrentDictionary<string, ProcessNode> AttackChainNodes;
        internal static readonly TimeSpan AttackChainIdleWindow;
        internal static List<ProcessItem> RecentBlockedProcesses;
        internal static List<ProcessItem> RecentMissedItems;
        internal static DateTime NISTTime;
        internal static string CyberLockURL;
        internal static bool InternetIsActive;
        internal static string SQLConnectionString;
        internal static int CommandTimeout;
        internal static string TrialTableName;
        internal static string QuadaTecProductsTableName;
        internal static string SiriusAnalysisTableName;
        internal static string SiriusCommandLinesTableName;
        internal static string SignersVerifiedTableName;
        internal static string RulesTableName;
        internal static string CommandLineTableName;
        internal static string FakeEmailDomainsTableName;
        internal static int LLMResultThreshold;
        internal static int LLMResultNegativeThreshold;
        internal static int CurrentTokens;
        internal static int AggressivePostureThreshold;
        internal static int ModeratePostureThreshold;
        internal static int RelaxedPostureThreshold;
        internal static int Assistant;
        internal static int UserSkillLevel;
        internal static int AnalysisType;
        internal static int PromptMode;
        internal static int VerdictType;
        internal static int ScheduledScan;

        static VSMode _currentMode;

        internal static bool ResettingWhitelist;
        internal static ResourceManager RM;
        internal static bool VerboseLanguage;
        internal static bool WindowsSandboxIsInstalled;
        internal static bool SnapshotScanRunning;

        static readonly string[] RForbiddenFoldersSystemRoot = [];
        static readonly string ForbiddenPathPrefix;
        static readonly string ForbiddenPathSuffix;
        static readonly string[] RForbiddenFoldersAllUsersProfile = [];
        static readonly string AllUsersPathPrefix;
        static readonly string AllUsersPathSuffix;
        static readonly HashSet<string> ExecutableExtensions;
        internal static readonly HashSet<string> ScriptExtensions;
        static readonly HashSet<string> InstallerExtensions = [];
        static readonly HashSet<string> ArchiveExtensions = [];
        static readonly HashSet<string> DocumentExtensions = [];
        static readonly HashSet<string> MacroDocumentExtensions = [];
        internal static readonly HashSet<string> elneNorFileTypes;
        internal static readonly HashSet<string> SiriusExtensionSet;
        internal static readonly string[] SiriusExtensions;
        static readonly HashSet<string> IgnoredExtensions = [];
        static readonly HashSet<string> IgnoredProcessNames = [];
        static readonly HashSet<string> TrustedProcessNames = [];
        static readonly string PathSeparatorPattern;
        static readonly Regex EnvironmentVariableRegex;
        static readonly Regex QuotedPathRegex;
        static readonly HashSet<string> SystemProcessNames = [];
        static readonly HashSet<string> ShellProcessNames = [];
        static readonly HashSet<string> ScriptHostProcessNames;
        static string[] RForbiddenFoldersUserLocalApplicationData = [];
        internal static string[] SafeChildProcesses;

        /// <summary>
        /// Builds a specific culture from the "VS_Locale" setting and sets it as the default for
        /// threads created after this call. The thread that is already running keeps its own
        /// culture.
        /// </summary>
        internal static void SetCulture()
        {
            string sLanguage = VSSettings.GetStringItem("VS_Locale");

            // method using name, creates culture to match name of culture.
            CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture(sLanguage); // en-US, es-ES, etc...
            CultureInfo CI = CultureInfo.CurrentCulture;

            // When the setting asks for English but the machine culture is Chinese, number and
            // date formatting stays Chinese while the UI resources switch to English. For example,
            // VS_Locale "en-US" on a "zh-CN" system gives a formatting culture of zh-CN and a UI
            // culture of en-US.
            if ((sLanguage == "en-US") && (CI.Name == "zh-CN"))
            {
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = CI;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
            }
            else
            {
                // In every other case, both formatting and UI use the configured culture, so
                // "es-ES" on any system gives es-ES for both.
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
            }

            // VerboseLanguage
            VerboseLanguage = (sLanguage == "zh-CN" || sLanguage == "en-US"); // not lazy language or full verboose
        }

        /// <summary>
        /// A plain wrapper around _currentMode with no lock or validation, so reads and writes from
        /// different threads are not ordered with each other.
        /// </summary>
        internal static VSMode Mode
        {
            get { return _currentMode; }
            set { _currentMode = value; }
        }

        internal static VSMode GetMode()
        {
            return Mode;
        }

        /// <summary>
        /// Copies every field one by one into the API entity. The two process IDs go from uint to
        /// int; under C#'s default unchecked context, a value above int.MaxValue wraps to a
        /// negative number, so 4294967295 becomes -1.
        /// </summary>
        internal static LandeRen.API.Entities.ProcessItem ConvertProcessItemToWMC(ProcessItem PI)
        {
            return new LandeRen.API.Entities.ProcessItem
            {
                TimeStamp = PI.TimeStamp,
                User = PI.User,
                Action = PI.Action,
                FileType = PI.FileType,
                ProcessID = (int)PI.ProcessID,
                ProcessName = PI.ProcessName,
                ProcessPath = PI.ProcessPath,
                ProcessHash = PI.ProcessHash,
                ProcessPublisher = PI.ProcessPublisher,
                CommandLine = PI.CommandLine,
                FileSize = PI.FileSize,
                ParentProcessID = (int)PI.ParentProcessID,
                ParentProcessName = PI.ParentProcessName,
                ParentProcessPath = PI.ParentProcessPath,
                UserManuallyAllowed = PI.UserManuallyAllowed,
                UserFalsePositive = PI.UserFalsePositive,
                ScanResult = PI.ScanResult,
                ElneNorComposite = PI.ElneNorComposite,
                WhitelistCloudResult = PI.WhitelistCloudResult,
                SiriusLLMResult = PI.SiriusLLMResult,
                FirewallStatus = PI.FirewallStatus,
                ApplicationName = PI.ApplicationName,
                WebApp = PI.WebApp,
                UserWebApp = PI.UserWebApp,
                VulnerableApp = PI.VulnerableApp,
                UserVulnerableApp = PI.UserVulnerableApp
            };
        }

        /// <summary>
        /// The reverse of ConvertProcessItemToWMC, passing the values to the ProcessItem
        /// constructor in its parameter order. The int IDs are cast back to uint, so -1 returns to
        /// 4294967295 and a round trip keeps the original value.
        /// </summary>
        internal static ProcessItem ConvertProcessItemToLocal(LandeRen.API.Entities.ProcessItem PI)
        {
            return new ProcessItem(
                PI.TimeStamp,
                PI.User,
                PI.Action,
                PI.FileType,
                (uint)PI.ProcessID,
                PI.ProcessName,
                PI.ProcessPath,
                PI.ProcessHash,
                PI.ProcessPublisher,
                PI.CommandLine,
                PI.FileSize,
                (uint)PI.ParentProcessID,
                PI.ParentProcessName,
                PI.ParentProcessPath,
                PI.UserManuallyAllowed,
                PI.UserFalsePositive,
                PI.ScanResult,
                PI.ElneNorComposite,
                PI.WhitelistCloudResult,
                PI.SiriusLLMResult,
                PI.FirewallStatus,
                PI.ApplicationName,
                PI.WebApp,
                PI.UserWebApp,
                PI.VulnerableApp,
                PI.UserVulnerableApp
            );
        }

        /// <summary>
        /// Treats exactly three modes as "on": SmartON, AlwaysON and AutoPilot. Every other VSMode
        /// value, including SmartOFF and AlwaysOFF, returns false.
        /// </summary>
        internal static bool OnMode(VSMode currentMode)
        {
            switch (currentMode)
            {
                case VSMode.SmartON:
                case VSMode.AlwaysON:
                case VSMode.AutoPilot:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reports whether the current Mode is one of the five modes listed. Any other VSMode value
        /// makes this return false, which sets it apart from OnMode, where the OFF variants are
        /// also false.
        /// </summary>
        internal static bool ActiveMode()
        {
            if (Mode == VSMode.SmartON || Mode == VSMode.SmartOFF || Mode == VSMode.AlwaysON || Mode == VSMode.AlwaysOFF || Mode == VSMode.AutoPilot)
                return true;
            else
                return false;
        }

        internal static string CustomFolderProtectedMode()
        {
            return CustomFolderProtectedMode(Mode);
        }

        /// <summary>
        /// Uses the same three "on" modes as OnMode. For example, AutoPilot yields "High" and
        /// SmartOFF yields "Low".
        /// </summary>
        internal static string CustomFolderProtectedMode(VSMode originalMode)
        {
            switch (originalMode)
            {
                case VSMode.SmartON:
                case VSMode.AlwaysON:
                case VSMode.AutoPilot:
                    return "High";
                default:
                    return "Low";
            }
        }

        /// <summary>
        /// Each read copies the list while holding the lock and wraps the copy. Callers can
        /// therefore enumerate it while other threads add or remove entries, but the copy will not
        /// show changes made after it was taken.
        /// </summary>
        internal static ReadOnlyCollection<ProcessItem> WhiteListedItems
        {
            get
            {
                lock (WhiteListedItemsLock)
                    return new ReadOnlyCollection<ProcessItem>(_whiteListedItems.ToList());
            }
        }

        /// <summary>
        /// Runs the supplied action while holding the same lock protecting the whitelist collection.
        /// Inside the action, `CurrentData._whiteListedItems` is safe to read/mutate without
        /// extra locking because all other whitelist mutations also acquire this lock.
        /// </summary>
        internal static T ExecuteWithWhitelistSyncLock<T>(Func<T> action)
        {
            // The null check runs before the lock is taken, so a null action throws without
            // blocking anyone.
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            // Because C# locks are re-entrant, the action may call WhiteListedItems or
            // AddItemToWhiteList on the same thread without deadlocking. A slow action holds up
            // every other whitelist reader and writer until it returns.
            lock (WhiteListedItemsLock)
                return action();
        }

        /// <summary>
        /// Returns a snapshot copy of the current whitelist list while holding the whitelist lock.
        /// The returned list is independent of further mutations to CurrentData._whiteListedItems.
        /// </summary>
        internal static IList<ProcessItem> GetWhiteListItemsSnapshotCopy()
        {
            // Returns a mutable List copy. The caller may sort or edit it freely without touching
            // the shared list.
            lock (WhiteListedItemsLock)
                return _whiteListedItems.ToList();
        }

        /// <summary>
        /// Marks the whitelist as dirty so the next periodic sync cycle will push it to
        /// VoodooCloud, even if no new process events arrived in the meantime.
        /// </summary>
        internal static void MarkWhitelistCloudSyncPending()
        {
            // Exchange writes 1 atomically, so calling this several times before a sync has the
            // same effect as calling it once.
            Interlocked.Exchange(ref _whitelistCloudSyncPending, 1);
        }

        /// <summary>
        /// Returns true if the whitelist has been modified since the last successful cloud sync.
        /// </summary>
        internal static bool IsWhitelistCloudSyncPending()
        {
            // CompareExchange with 0 as both the new value and the comparand never changes the
            // field. It serves as an atomic read that also gives up-to-date visibility across
            // threads.
            return Interlocked.CompareExchange(ref _whitelistCloudSyncPending, 0, 0) == 1;
        }

        /// <summary>
        /// Clears the pending-sync flag after a successful cloud sync so the next cycle waits
        /// for a new event before pushing again.
        /// </summary>
        internal static void ClearWhitelistCloudSyncPending()
        {
            // If a mark arrives between the caller's sync and this clear, the clear erases it.
            // Callers should clear only right after the data they pushed was read.
            Interlocked.Exchange(ref _whitelistCloudSyncPending, 0);
        }

        /// Loads the whitelist from the SQLite database.
        internal static void LoadWhiteListItems()
        {
            // Any exception, from either the storage read or ResetWhiteListItems, is logged here
            // and the method returns normally.
            try
            {
                // Because this list starts out empty, the Count check below is always true and the
                // storage read always runs.
                List<ProcessItem> dbProcesses = new List<ProcessItem>();

                // Try to load from new SQLite storage first
                if (dbProcesses.Count <= 0)
                    dbProcesses = _whitelistStorage.GetAllProcess(false);

                // The whole loaded list is handed to ResetWhiteListItems in one call, which covers
                // the case where storage returns an empty list.
                ResetWhiteListItems(dbProcesses);
            }
            catch (Exception ex)
            {
                // Record the failure for diagnostics and continue with whatever whitelist state is already loaded.
                DeveloperLog.LogError($"{nameof(LoadWhiteListItems)} failed: {ex.Message}{Environment.NewLine}{ex.StackTrace}");
            }
        }

        // Determines if a process is in the current whitelist
        internal static bool IsProcessInCurrentWhiteListByHashAndFileSize(string ProcessHash, long FileSize)
        {
            // Matches on the hash and the exact byte size together. A file with the same hash but
            // a different recorded size is not treated as whitelisted.
            try
            {
                // ToList copies a list that WhiteListedItems has already copied under the lock.
                // The loop never touches the shared list, so it cannot fail when another thread
                // changes it.
                foreach (ProcessItem w in WhiteListedItems.ToList())
                {
                    // Equals is ordinal and case-sensitive, so hash strings that differ only in
                    // letter case do not match. A null ProcessHash on an entry throws here, and
                    // the catch returns false.
                    if (w.ProcessHash.Equals(ProcessHash) && w.FileSize == FileSize)
                        return true;
                }
                return false;
            }
            catch (System.Exception ex)
            {
                // Log so a whitelist lookup failure is distinguishable from a genuine "not in whitelist" result.
                DeveloperLog.LogError($"{nameof(IsProcessInCurrentWhiteListByHashAndFileSize)} failed: {ex.Message}{Environment.NewLine}{ex.StackTrace}");
                return false;
            }
        }

        /// <summary>
        /// Returns 2 if the path and hash match with the same parent and the entry was approved by
        /// the user. It returns 1 for the same match without approval, and also when neither side
        /// has a parent. It returns -1 if at least one entry matched path and hash but none passed
        /// the parent check, and 0 if nothing matched or an exception occurred.
        /// </summary>
        internal static int IsProcessInCurrentWhiteList(ProcessContainer VC)
        {
            int returnResult;

            try
            {
                // This flag is set when a path+hash match fails both parent checks. The loop then
                // keeps searching, because a later entry may still match the parent exactly.
                bool matchedAltParent = false;
                foreach (ProcessItem w in WhiteListedItems.ToList())
                {
                    // Both comparisons are ordinal, so a path that differs only in letter case is
                    // a different entry.
                    if (w.ProcessPath.Equals(VC.newProcess.ProcessPath) && w.ProcessHash.Equals(VC.newProcess.ProcessHash))
                    {
                        // Could be same processPath and Hash, but different parentprocess
                        if (VC.newProcess.ParentProcessPath.Length > 0 && w.ParentProcessPath.Equals(VC.newProcess.ParentProcessPath))
                        {
                            // Old items in whitelist do not have certificate, checking with both same process path/hash, and parentpath
                            if (!LocalSettings._OfflineMode && w.ProcessPublisher.EndsWith("|"))
                            {
                                DeveloperLog.LogInfo("|");

                                // One problem, we just disregard the file size differences, for the signed file itself.
                                // Not for the parent process.
                                VC.newProcess.Action = w.Action;
                                // Just upgrading whitelist to contain certificate.
                                VC.newProcess.ProcessPublisher = Utilities.GetDigitalSignature(VC.newProcess.ProcessPath, true);

                                // The stored entry is replaced only when the new signature no
                                // longer ends in "|". The replacement removes the entry from
                                // memory and from storage, then adds it again with syncing on.
                                // This is safe during the loop because the loop runs over a copy.
                                if (!VC.newProcess.ProcessPublisher.EndsWith("|"))
                                {
                                    // Purge from program
                                    RemoveFromWhiteListItemsByParent(w);
                                    // Purge from SQLite database
                                    _whitelistStorage.RemoveProcessByParent(w);

                                    AddItemToWhiteList(VC.newProcess, true);
                                }
                            }

                            // If item is user validated, return 2, else return 1.
                            if (w.UserManuallyAllowed == 1)
                            {
                                returnResult = 2;
                                return returnResult;
                            }
                            else
                            {
                                // A process that the caller now marks as user-approved upgrades an
                                // entry that was not approved. The new entry keeps the stored
                                // Action but still returns 1 on this call, because the result
                                // comes from the old entry.
                                if (w.UserManuallyAllowed == 0 && VC.newProcess.UserManuallyAllowed == 1)
                                {
                                    VC.newProcess.Action = w.Action;
                                    RemoveFromWhiteListItemsByParent(w);
                                    // Parent process will be upgraded.
                                    // Purge from SQLite database
                                    _whitelistStorage.RemoveProcessByParent(w);

                                    // Add back
                                    AddItemToWhiteList(VC.newProcess, true);
                                }

                                returnResult = 1;
                                return returnResult;
                            }
                        }
                        else if (string.IsNullOrEmpty(VC.newProcess.ParentProcessPath) && string.IsNullOrEmpty(w.ParentProcessPath))
                        {
                            // Both parents are empty. Item had been executed by itself.
                            returnResult = 1;
                            return returnResult;
                        }
                        matchedAltParent = true;
                    }
                }

                // -1 tells the caller that this exact binary is known but was started by a
                // different parent. It is kept separate from 0, which means the binary is not
                // known at all.
                if (matchedAltParent)
                {
                    returnResult = -1;
                }
                else
                {
                    returnResult = 0;
                }
            }
            catch (Exception ex)
            {
                // Record whitelist matching failures for diagnostics and keep the existing no-match fallback.
                DeveloperLog.LogError($"{nameof(IsProcessInCurrentWhiteList)} failed: {ex.Message}{Environment.NewLine}{ex.StackTrace}");
                // Errors are folded into 0, "not whitelisted", so a failing lookup makes the
                // caller treat the process as unknown rather than as allowed.
                returnResult = 0;
            }

            return returnResult;
        }

        /// <summary>
        /// A stricter match that also requires the command line strings to be equal, ignoring the
        /// parent. It returns 2 for a user-approved entry, 1 for any other match, and 0 for no
        /// match or an exception.
        /// </summary>
        internal static int IsProcessInCurrentWhiteListWithMatchingCommandLine(ProcessContainer VC)
        {
            int returnResult;

            try
            {
                foreach (ProcessItem w in WhiteListedItems.ToList())
                {
                    // Calling ToString on both command lines compares their text form exactly, so
                    // extra spaces or different quoting make the match fail.
                    if (w.ProcessPath.Equals(VC.newProcess.ProcessPath) && w.ProcessHash.Equals(VC.newProcess.ProcessHash) && w.CommandLine.ToString().Equals(VC.newProcess.CommandLine.ToString()))
                    {
                        if (w.UserManuallyAllowed == 1)
                        {
                            returnResult = 2;
                            return returnResult;
                        }

                        returnResult = 1;
                        return returnResult;
                    }
                }

                returnResult = 0;
            }
            catch (Exception ex)
            {
                // Record command-line whitelist lookup failures for diagnostics and keep the existing no-match fallback.
                DeveloperLog.LogError($"{nameof(IsProcessInCurrentWhiteListWithMatchingCommandLine)} failed: {ex.Message}{Environment.NewLine}{ex.StackTrace}");
                returnResult = 0;
            }

            return returnResult;
        }

        /// <summary>
        /// Ignores the path, so a renamed or moved copy of a whitelisted binary still matches if
        /// its hash, size and parent path are all the same.
        /// </summary>
        internal static int IsProcessInCurrentWhiteListByHashFileSizeAndParent(ProcessContainer VC)
        {
            long FileSize;
            int returnResult;

            try
            {
                foreach (ProcessItem w in WhiteListedItems.ToList())
                {
                    if (w.ProcessHash.Equals(VC.newProcess.ProcessHash))
                    {
                        FileSize = w.FileSize;
                        // Parent paths are compared with ordinal Equals, so two empty parents
                        // match each other. A null parent on the stored entry throws, and the
                        // catch returns 0.
                        if (FileSize.Equals(VC.newProcess.FileSize) && w.ParentProcessPath.Equals(VC.newProcess.ParentProcessPath))
                        {
                            if (w.UserManuallyAllowed == 1)
                            {
                                returnResult = 2;
                                return returnResult;
                            }

                            returnResult = 1;
                            return returnResult;
                        }
                    }
                }

                returnResult = 0;
            }
            catch (Exception ex)
            {
                // Record parent-child whitelist lookup failures for diagnostics and keep the existing no-match fallback.
                DeveloperLog.LogError($"{nameof(IsProcessInCurrentWhiteListByHashFileSizeAndParent)} failed: {ex.Message}{Environment.NewLine}{ex.StackTrace}");
                returnResult = 0;
            }

            return returnResult;
        }

        /// <summary>
        /// Looks up a parent binary by path and exact size only, with no hash check. For example,
        /// an entry for a path recorded at 1048576 bytes matches that path only when it is again
        /// 1048576 bytes.
        /// </summary>
        internal static int IsParentProcessInCurrentWhiteList(string ProcessPath, long FileSize)
        {
            long whitelistedFileSize;
            int returnResult;

            try
            {
                foreach (ProcessItem w in WhiteListedItems.ToList())
                {
                    if (w.ProcessPath.Equals(ProcessPath))
                    {
                        whitelistedFileSize = w.FileSize;
                        if (whitelistedFileSize.Equals(FileSize))
                        {
                            if (w.UserManuallyAllowed == 1)
                            {
                                returnResult = 2;
                                return returnResult;
                            }

                            returnResult = 1;
                            return returnResult;
                        }
                    }
                }

                returnResult = 0;
            }
            catch (Exception ex)
            {
                // Record parent whitelist lookup failures for diagnostics and keep the existing no-match fallback.
                DeveloperLog.LogError($"{nameof(IsParentProcessInCurrentWhiteList)} failed: {ex.Message}{Environment.NewLine}{ex.StackTrace}");
                returnResult = 0;
            }

            return returnResult;
        }

        /// <summary>
        /// The flow is as follows. First the publisher's fourth field is normalised. A duplicate is
        /// then either upgraded or skipped. Unusable paths are rejected, and a display name is
        /// resolved. Finally a copy stamped with the current time is added to memory and storage,
        /// optionally passed to LorviTo.AddToSnapshot, and written to the user log.
        /// </summary>
        internal static void AddItemToWhiteList(ProcessItem newProcess, bool syncToWebManagementConsole = true)
        {
            try
            {
                // The publisher text is split on "|", and at least four fields are needed before
                // the fourth one is rewritten.
                string[] splittedSigners = newProcess.ProcessPublisher.Split('|');

                if (splittedSigners.Length > 3)
                {
                    // The fourth field becomes a flag: "-" or "x" turns into an empty string and
                    // any other value turns into "✓". For example, "A|B|C|x" becomes "A|B|C|" and
                    // "A|B|C|yes" becomes "A|B|C|✓". This changes the caller's object as well.
                    splittedSigners[3] = (splittedSigners[3] == "-" || splittedSigners[3] == "x" ? "" : "✓");
                    newProcess.ProcessPublisher = String.Join("|", splittedSigners);
                }

                // When storage already holds the process, only an entry approved by the user goes
                // through. That entry first has its old records removed by parent, so the add
                // below replaces them instead of creating a duplicate.
                if (_whitelistStorage.DoesProcessExists(newProcess))
                {
                    if (newProcess.UserManuallyAllowed == 1)
                    {
                        // A temporary copy is built only to serve as the removal key. The using
                        // block disposes it as soon as both removals have finished.
                        using (ProcessItem parentProcess = new ProcessItem(
                            DateTime.Now,
                            newProcess.User,
                            newProcess.Action,
                            newProcess.FileType,
                            newProcess.ProcessID,
                            newProcess.ProcessName,
                            newProcess.ProcessPath,
                            newProcess.ProcessHash,
                            newProcess.ProcessPublisher,
                            (string)newProcess.CommandLine,
                            newProcess.FileSize,
                            newProcess.ParentProcessID,
                            newProcess.ParentProcessName,
                            newProcess.ParentProcessPath,
                            newProcess.UserManuallyAllowed,
                            newProcess.UserFalsePositive,
                            newProcess.ScanResult,
                            newProcess.ElneNorComposite,
                            newProcess.WhitelistCloudResult,
                            newProcess.SiriusLLMResult,
                            newProcess.FirewallStatus,
                            newProcess.ApplicationName,
                            newProcess.WebApp,
                            newProcess.UserWebApp,
                            newProcess.VulnerableApp,
                            newProcess.UserVulnerableApp
                        ))
                        {
                            RemoveFromWhiteListItemsByParent(parentProcess);

                            // Purge from SQLite database
                            _whitelistStorage.RemoveProcessByParent(parentProcess);
                        }
                    }
                    else
                    {
                        // The & operator evaluates both operands, and the duplicate is passed to
                        // the snapshot only when backup is on and syncing was requested. The
                        // in-memory list and storage are left unchanged.
                        if (LocalSettings._BackupWhitelist & syncToWebManagementConsole)
                            LorviTo.AddToSnapshot(newProcess);
                        return;
                    }
                }

                // A process name that IsParsableCommandLine accepts is never stored; the method
                // returns before anything is added.
                if (IsParsableCommandLine(newProcess.ProcessName))
                    return;

                string tApplicationName = null;
                 // Needed a f**k ton of checks to not put a bullshit folder or file here.
                if (newProcess != null && newProcess.ProcessPath.Contains(":") && !FilePathHasInvalidChars(newProcess.ProcessPath))
                {
                    tApplicationName = newProcess.ApplicationName;
                }
                else
                {
                    return;
                }

                string tempProcessPath = newProcess.ProcessPath;
                // For dual command lines, or paths that end in ":" or ".", the name lookup uses
                // the executable from the command line when it is a valid executable path, and
                // otherwise uses the parent path. The stored ProcessPath itself stays the same.
                if (newProcess.FileType == VS_FileType.DualCommandLine || tempProcessPath.EndsWith(":") || tempProcessPath.EndsWith("."))
                {
                    if (!string.IsNullOrEmpty(newProcess.CommandLine.Process.ToString()) && IsExecutablePath(newProcess.CommandLine.Process.ToString()))
                        tempProcessPath = newProcess.CommandLine.Process.ToString();
                    else
                        tempProcessPath = newProcess.ParentProcessPath;
                }

                // Final fallback lookup attempt when caller did not pre-populate ApplicationName.
                try
                {
                    // The lookup through CSM runs only when no name was supplied. If it throws,
                    // tApplicationName stays null and the item is still added.
                    if (string.IsNullOrEmpty(tApplicationName))
                        tApplicationName = CSM.Get().GetApplicationName(tempProcessPath);
                }
                catch (Exception ex)
                {
                    // A metadata helper failure should not prevent adding the process with a safe fallback name.
                    DeveloperLog.LogError($"{nameof(AddItemToWhiteList)} application name lookup failed: {ex.Message}{Environment.NewLine}{ex.StackTrace}");
                }

                // The stored copy gets a fresh timestamp, and it recomputes WebApp and
                // VulnerableApp from the path instead of trusting the caller's flags. The user's
                // own UserWebApp and UserVulnerableApp choices are kept.
                ProcessItem newItem = new ProcessItem(
                    DateTime.Now,
                    newProcess.User,
                    newProcess.Action,
                    newProcess.FileType,
                    newProcess.ProcessID,
                    newProcess.ProcessName,
                    newProcess.ProcessPath,
                    newProcess.ProcessHash,
                    newProcess.ProcessPublisher,
                    (string)newProcess.CommandLine,
                    newProcess.FileSize,
                    newProcess.ParentProcessID,
                    newProcess.ParentProcessName,
                    newProcess.ParentProcessPath,
                    newProcess.UserManuallyAllowed,
                    newProcess.UserFalsePositive,
                    newProcess.ScanResult,
                    newProcess.ElneNorComposite,
                    newProcess.WhitelistCloudResult,
                    newProcess.SiriusLLMResult,
                    newProcess.FirewallStatus,
                    tApplicationName,
                    IsWebApp(newProcess.ProcessPath),
                    newProcess.UserWebApp,
                    IsVulnerableApp(newProcess.ProcessPath),
                    newProcess.UserVulnerableApp
                );
                {
                    // Only the in-memory add is done under the lock. The storage write, snapshot
                    // and log calls that follow run after the lock is released, so other threads
                    // can see the item before it is saved.
                    lock (WhiteListedItemsLock)
                        _whiteListedItems.Add(newItem);

                    // Add to SQLite database
                    _whitelistStorage.AddProcess(newItem);

                    if (LocalSettings._BackupWhitelist & syncToWebManagementConsole)
                        LorviTo.AddToSnapshot(newItem);

                    // Regardless of process been successful added to the right dictionary or not, write to log
                    WriteToUserLog(newItem);
                }
            }
            catch (Exception ex)
            {
                // Record whitelist insertion failures for diagnostics without changing caller control flow.
                DeveloperLog.LogError($"{nameof(AddItemToWhiteList)} failed: {ex.Message}{Environment.NewLine}{ex.StackTrace}");
            }
        }
    }
}
