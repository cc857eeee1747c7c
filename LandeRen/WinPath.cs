/*
 * Normalizes Windows paths into a lowercased form and flags network paths, and holds static
 * locations for the program's data files. Converting from a string strips quotes and extended or
 * object-manager prefixes, rewrites MUP device paths to UNC form, and collapses repeated
 * separators. Paths fixes each derived location once, in its static constructor, from either the
 * ProgramData placeholder or a per-user AppData folder. ProcessContainer carries per-process
 * evaluation state, with defaults set in its constructor.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace CyberLock
{
    class WinPath
    {
        string _path; bool _isNetworkPath;

        WinPath(string p) { _path = p; }
        /// <summary>
        /// Only the string conversion sets this, and it is true only when a MUP device prefix was
        /// rewritten.
        /// </summary>
        internal bool IsNetworkPath { get { return _isNetworkPath; } private set { _isNetworkPath = value; } }
        public static implicit operator string(WinPath p) { return p._path; }
        /// <summary>
        /// Any exception, such as a null input reaching Trim, is logged and leaves the result null,
        /// so callers must expect null.
        /// </summary>
        public static explicit operator WinPath(string p)
        {
            WinPath _winPath = null;
            try
            {
                bool localPath = true;
                p = p.Trim(new char[] { '"' });
                // The extended-length prefix is removed first and the object-manager prefix
                // second, so each is stripped at most once.
                if (p.StartsWith(@"\\?\")) { p = p.Substring(@"\\?\".Length); }
                if (p.StartsWith(@"\??\")) { p = p.Substring(@"\??\".Length); }
                // For example, \Device\Mup\srv\share\a.exe becomes \\srv\share\a.exe and is marked
                // as a network path. The prefix test ignores case.
                if (p.ToUpperInvariant().StartsWith(@"\DEVICE\MUP\")) { p = @"\\" + p.Substring(@"\DEVICE\MUP\".Length); localPath = false; }
                // The lookbehind keeps matches from starting at position zero, so a leading UNC
                // double backslash survives while later runs collapse. For example, c:\dir//f.exe
                // becomes c:\dir\f.exe before lowercasing.
                p = Regex.Replace(p, @"(?<!^)[\\\/]{2,}", @"\", RegexOptions.IgnoreCase);
                _winPath = new WinPath(p.ToLowerInvariant()) { IsNetworkPath = !localPath };
            }
            catch (Exception ex) { DeveloperLog.LogError("Exception " + ex.Message + "" + ex.StackTrace); }
            return _winPath;
        }
        public override string ToString() { return _path; }
    }

    static class Paths
    {
        static string programDataPath; static string appDataPath; static string settingsPath;
        static string userLogPath; static string whitelistPath; static string commandLinePath; static string attackChainPath;
        static string quarantinePath; static string customFoldersPath; static string rulesPath; static string signersPath; static string utilityPath;

        internal static string ProgramDataPath { get { return programDataPath; } set { programDataPath = value; } }
        internal static string AppDataPath { get { return appDataPath; } set { appDataPath = value; } }
        /// <summary>
        /// Every derived path is computed once here, so later assignments to ProgramDataPath do not
        /// update them. ProgramDataPath starts as the unexpanded %ProgramData% text, and the
        /// GetSettingsPath call can create a folder.
        /// </summary>
        static Paths() { programDataPath = @"%ProgramData%"; appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\CyberLock"; settingsPath = GetSettingsPath() + @"\Settings"; userLogPath = GetPath() + @"\UserLog.ini"; whitelistPath = GetPath() + @"\Whitelisted.ini"; commandLinePath = GetPath() + @"\CommandLog.ini"; attackChainPath = GetPath() + @"\CommandChains.db"; quarantinePath = GetPath() + @"\Quarantine"; customFoldersPath = GetPath() + @"\Folders"; rulesPath = GetPath() + @"\Rules"; signersPath = GetPath() + @"\Signers.ini"; utilityPath = GetPath(); }
        internal static string GetPath() { return ProgramDataPath; }
        /// <summary>
        /// When the marker file exists under the expanded ProgramData CyberLock folder, the AppData
        /// folder is created if missing and returned. Otherwise the ProgramDataPath value is
        /// returned.
        /// </summary>
        internal static string GetSettingsPath() { if (File.Exists(Environment.ExpandEnvironmentVariables(@"%ProgramData%\CyberLock\FirstRunAfterUpdate.ini"))) { if (!Directory.Exists(AppDataPath)) { Directory.CreateDirectory(AppDataPath); } return AppDataPath; } return ProgramDataPath; }
        internal static string SettingsPath { get { return settingsPath; } set { settingsPath = value; } }
        internal static string UserLogPath { get { return userLogPath; } set { userLogPath = value; } }
        internal static string WhitelistPath { get { return whitelistPath; } set { whitelistPath = value; } }
        internal static string CommandLinePath { get { return commandLinePath; } set { commandLinePath = value; } }
        internal static string AttackChainPath { get { return attackChainPath; } set { attackChainPath = value; } }
        internal static string QuarantinePath { get { return quarantinePath; } set { quarantinePath = value; } }
        internal static string CustomFoldersPath { get { return customFoldersPath; } set { customFoldersPath = value; } }
        internal static string RulesPath { get { return rulesPath; } set { rulesPath = value; } }
        internal static string SignersPath { get { return signersPath; } set { signersPath = value; } }
        internal static string UtilityPath { get { return utilityPath; } set { utilityPath = value; } }
    }

    partial class ProcessContainer : IDisposable
    {
        /// <summary>
        /// Most string fields are set to empty in the constructor rather than left null.
        /// </summary>
        bool disposed; internal VSMode currentMode; internal ProcessItem newProcess; internal string ExecutablePath, title;
        internal bool CanAccessFile; internal string RuleID; internal bool allows, ScanAndAllow;
        internal bool InternetIsActive; internal string BlockedFileType;

        internal int IsProcessInCurrentSnapShot;

        internal bool SuspiciousCommandLine, possibleExploit;

        internal bool SiriusFileType, AllowedBySignatureOnlyFileType, dropped;

        internal string ruleAction; internal bool evaluateCurrentProcess;

        internal bool AllowRuleExists, BlockRuleExists;
        internal string SignerName, CounterSignerName, SignerThumbprint;
        internal bool DigitalSignatureValid; internal string DigitalSignatureVerified; internal int DigitalSignatureVoodooVerified;
        internal bool PossibleSignedMalware;

        internal bool CustomFoldersBlockItem, CustomFoldersAllowItem;

        internal bool BlockSilently, UserPromptTopMost;

        public void Dispose() { Dispose(true); }
        /// <summary>
        /// The disposed flag turns repeated calls into no-ops, and newProcess is disposed only when
        /// disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing) { if (disposed) { return; } if (disposing) { newProcess.Dispose(); } disposed = true; }
        /// <summary>
        /// The mode is read once at construction, so this instance does not see later mode changes.
        /// </summary>
        public ProcessContainer() { currentMode = CurrentData.GetMode(); ExecutablePath = string.Empty; title = string.Empty; RuleID = "00000000000000000000000000000000"; BlockedFileType = string.Empty; ruleAction = string.Empty; evaluateCurrentProcess = true; SignerName = string.Empty; CounterSignerName = string.Empty; SignerThumbprint = string.Empty; DigitalSignatureVerified = string.Empty; DigitalSignatureVoodooVerified = -1; UserPromptTopMost = true; }
    }
}
