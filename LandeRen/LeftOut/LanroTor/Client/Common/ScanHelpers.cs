/*
 * Defines string wrappers for command lines and file paths, plus the records that describe a
 * process being evaluated. WinPath normalises a path when a string is explicitly converted to it.
 * WinCmd keeps a raw command line and splits it lazily into a WinPath and an argument string; both
 * wrappers convert back to their raw text implicitly. ProcessItem is a data-contract record that
 * cleans its strings through these wrappers, and ProcessContainer pairs one ProcessItem with rule,
 * verdict and signature fields. Paths fixes the data file locations once, in its static
 * constructor.
 */
using System;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace LanroTor
{
    // Strong type helpers
    internal class WinCmd
    {
        /// <summary>
        /// Private, so instances come only from the explicit string conversion; the raw text is
        /// kept and is parsed only when Process or Arguments is first read.
        /// </summary>
        private WinCmd(string cmd)
        {
            _cmd = cmd;
        }

        internal WinPath Process
        {
            get
            {
                // A WinCmd built from null yields null here, while a command that did not parse
                // yields an empty WinPath instead.
                if (_cmd == null)
                    return null;
                // Parse fills both _cmdPath and _cmdArgs, so after it succeeds neither property
                // parses again; a failed parse leaves the fields null and is retried on the next
                // read.
                if (_cmdPath == null)
                    Parse();
                if (_cmdPath == null)
                    return (WinPath)string.Empty;
                return _cmdPath;
            }
        }

        internal string Arguments
        {
            get
            {
                if (_cmd == null)
                    return null;
                if (_cmdArgs == null)
                    Parse();
                // Unlike Process, this falls back to an empty string rather than a wrapper when no
                // argument part was found.
                if (_cmdArgs == null)
                    return string.Empty;
                return _cmdArgs;
            }
        }

        private WinPath _cmdPath;
        private string _cmdArgs;
        private string _cmd;

        /// <summary>
        /// Returns the exact text passed in, not the parsed parts.
        /// </summary>
        public static implicit operator string (WinCmd cmd)
        { return cmd._cmd; }

        public static explicit operator WinCmd(string cmd)
        { return new WinCmd(cmd); }

        /// <summary>
        /// Sets each field only from a match group that succeeded, trimming quotes and spaces from
        /// the executable part. Any exception is logged and leaves the fields as they were, so the
        /// properties fall back to their empty results.
        /// </summary>
        private void Parse()
        {
            try
            {
                Match match = Regex.Match(_cmd, "");
                if (!match.Success)
                    return;

                if (match.Groups[""].Success)
                    _cmdPath = (WinPath)match.Groups[""].Value.Trim('"').Trim();

                if (match.Groups[""].Success)
                    _cmdArgs = match.Groups[""].Value.Trim();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("" + ex.Message + "" + ex.StackTrace);
            }
        }

        public override string ToString()
        { return _cmd; }
    }

    internal class WinPath
    {
        /// <summary>
        /// Private, so every instance passes through the normalising conversion below.
        /// </summary>
        private WinPath(string p)
        {
            _path = p;
        }

        public static implicit operator string (WinPath p)
        { return p._path; }

        /// <summary>
        /// For example, "\Device\Mup\srv\share\a.EXE" loses its device prefix, becomes
        /// "\\srv\share\a.exe" and is flagged as a network path. A null input throws inside the
        /// try, so the result is a logged null rather than an exception.
        /// </summary>
        public static explicit operator WinPath(string p)
        {
            WinPath ret;
            try
            {
                bool direct = true;

                // Quotes are removed first so that the prefix checks below see the path itself.
                p = p.Trim('"');

                // Remove DOS device prefix
                if (p.StartsWith(@"\\?\"))
                    p = p.Substring(@"\\?\".Length);

                // Remove object manager prefix
                if (p.StartsWith(@"\??\"))
                    p = p.Substring(@"\??\".Length);

                // Device placemarker
                if (p.ToUpperInvariant().StartsWith(@"\DEVICE\MUP"))
                {
                    // The remainder still starts with a backslash, so adding one more gives a UNC
                    // form beginning with two backslashes.
                    p = @"\" + p.Substring(@"\DEVICE\MUP".Length);
                    direct = false;
                }
                // Device placemarker
                p = Regex.Replace(p, @"\\Device\\(Lanmanredirector|Mup)", @"\", RegexOptions.IgnoreCase);

                // The path is stored lowercased, so two spellings that differ only in case give
                // equal text.
                ret = new WinPath(p.ToLowerInvariant())
                {
                    IsNetworkPath = !direct
                };
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("(WinPath)" + ex.Message + "\n" + ex.StackTrace);
                ret = null;
            }
            return ret;
        }

        public override string ToString()
        { return _path; }

        internal bool IsNetworkPath { get; private set; }

        private string _path;
    }

    internal static class Paths
    {
        internal static string ProgramDataPath { get; set; }
        internal static string AppDataPath { get; set; }

        internal static string GetPath()
        {
            return ProgramDataPath;
        }

        /// <summary>
        /// Settings move to the per-user AppDataPath, which is created if absent, only while an
        /// upgrade\newagentflag file exists under ProgramDataPath; otherwise they stay beside the
        /// other data files.
        /// </summary>
        internal static string GetSettingsPath()
        {
            // first try to see if new agent flag is in the directory
            if (File.Exists(ProgramDataPath + @"\upgrade\newagentflag"))
            {
                if (!Directory.Exists(AppDataPath))
                    Directory.CreateDirectory(AppDataPath);

                return AppDataPath;
            }

            return ProgramDataPath;
        }

        internal static string SettingsPath { get; set; }
        internal static string UserLogPath { get; set; }
        internal static string WhitelistPath { get; set; }
        internal static string CommandLinePath { get; set; }
        internal static string AttackChainPath { get; set; }
        internal static string QuarantinePath { get; set; }
        internal static string CustomFoldersPath { get; set; }
        internal static string RulesPath { get; set; }
        internal static string SignersPath { get; set; }
        internal static string UtilityPath { get; set; }

        static Paths()
        {
            // These two paths must be set first because GetSettingsPath and GetPath read them.
            ProgramDataPath = @"C:\ProgramData\Landeren";
            AppDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Cyberlock";
            // Only SettingsPath can resolve to the per-user folder. The flag file is checked once,
            // when the class is first used, so a flag created later has no effect within the same
            // process.
            SettingsPath = GetSettingsPath() + "\\lanrotor.cfg";
            UserLogPath = GetPath() + "\\userprompt.log";
            WhitelistPath = GetPath() + "\\programwhitelist.cfg";
            CommandLinePath = GetPath() + "\\programcommandline.cfg";
            AttackChainPath = GetPath() + "\\attackchainlist.cfg";
            QuarantinePath = GetPath() + "\\quarantine";
            CustomFoldersPath = GetPath() + "\\customfolders.cfg";
            RulesPath = GetPath() + "\\rules.cfg";
            SignersPath = GetPath() + "\\signers.cfg";
            UtilityPath = GetPath();
        }
    }

    /// <summary>
    /// Holds one process under evaluation together with its rule, verdict and signature fields;
    /// disposing it also disposes the ProcessItem in newProcess.
    /// </summary>
    internal class ProcessContainer : IDisposable
    {
        internal ProcessItem newProcess;
        internal string ExecutablePath;
        internal string title;
        internal bool CanAccessFile;
        internal string RuleID;
        internal bool allows;
        internal bool ScanAndAllow;
        internal bool InternetIsActive;
        internal string BlockedFileType;

        internal int IsProcessInCurrentSnapShot;

        internal bool SuspiciousCommandLine;
        internal bool possibleExploit;
        internal bool SiriusFileType;
        internal bool AllowedBySignatureOnlyFileType;
        internal bool dropped;

        internal string ruleAction;
        internal bool evaluateCurrentProcess;

        internal bool AllowRuleExists;
        internal bool BlockRuleExists;

        // digital signature details
        internal string SignerName;
        internal string CounterSignerName;
        internal string SignerThumbprint;
        internal bool DigitalSignatureValid;
        internal string DigitalSignatureVerified;
        internal int DigitalSignatureVoodooVerified;
        internal bool PossibleSignedMalware;

        internal bool CustomFoldersBlockItem;
        internal bool CustomFoldersAllowItem;
        internal bool BlockSilently;
        internal bool UserPromptTopMost;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// m_Disposed makes any second Dispose call return without touching newProcess again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_Disposed)
                return;

            if (disposing)
            {
                // IDisposable Objects
                newProcess.Dispose();
            }
            m_Disposed = true;
        }

        public ProcessContainer()
        {
            ExecutablePath = string.Empty;
            title = string.Empty;
            // RuleID starts as "all" and evaluateCurrentProcess starts as true.
            // DigitalSignatureVoodooVerified starts at -1, so it differs from an int field's
            // default of 0.
            RuleID = "all";
            BlockedFileType = string.Empty;
            ruleAction = string.Empty;
            evaluateCurrentProcess = true;
            SignerName = string.Empty;
            CounterSignerName = string.Empty;
            SignerThumbprint = string.Empty;
            DigitalSignatureVerified = string.Empty;
            DigitalSignatureVoodooVerified = -1;
            UserPromptTopMost = true;
        }

        private bool m_Disposed;
    }

    /// <summary>
    /// Every property carries DataMember, including the internal ones, so a DataContractSerializer
    /// writes all of them.
    /// </summary>
    [DataContract]
    internal class ProcessItem : IDisposable
    {
        /// <summary>
        /// Null strings become empty, and names, paths and the hash are lowercased. Both paths pass
        /// through WinPath and the command line passes through WinCmd.
        /// </summary>
        internal ProcessItem(
            DateTime _TimeStamp,
            string _User,
            string _Action,
            int _FileType,
            uint _processID,
            string _processName,
            string _processPath,
            string _processHash,
            string _processPublisher,
            string _commandLine,
            long _fileSize,
            uint _parentProcessId,
            string _parentProcessName,
            string _parentProcessPath,
            int _UserManuallyAllowed,
            int _UserFalsePositive,
            int _scanResult,
            double _ElneNorComposite,
            int _WhitelistCloudResult,
            int _siriusLLMResult,
            int _FirewallStatus,
            string _ApplicationName,
            int _WebApp,
            int _UserWebApp,
            int _VulnerableApp,
            int _UserVulnerableApp)
        {
            TimeStamp = _TimeStamp;
            if (_User == null) User = string.Empty; else User = _User;
            if (_Action == null) Action = string.Empty; else Action = _Action;
            FileType = _FileType;
            ProcessID = _processID;
            if (_processName == null) ProcessName = string.Empty; else ProcessName = _processName.ToLower();
            // Setting ProcessPath also overwrites ProcessName with the file name of the normalised
            // path, replacing the name set just above. For example, path "C:\Tools\App.exe" leaves
            // ProcessName as "app.exe", and an empty path leaves it empty.
            if (_processPath == null) ProcessPath = string.Empty; else ProcessPath = _processPath.ToLower();
            if (_processHash == null) ProcessHash = string.Empty; else ProcessHash = _processHash.ToLower();
            if (_processPublisher == null) ProcessPublisher = string.Empty; else ProcessPublisher = _processPublisher;
            // A null command line still produces a WinCmd, so CommandLine is never null right
            // after construction.
            if (_commandLine == null) CommandLine = (WinCmd)string.Empty; else CommandLine = (WinCmd)_commandLine;
            FileSize = _fileSize;
            ParentProcessID = _parentProcessId;
            if (_parentProcessName == null) ParentProcessName = string.Empty; else ParentProcessName = _parentProcessName.ToLower();
            if (_parentProcessPath == null) ParentProcessPath = string.Empty; else ParentProcessPath = _parentProcessPath.ToLower();
            UserManuallyAllowed = _UserManuallyAllowed;
            UserFalsePositive = _UserFalsePositive;
            ScanResult = _scanResult;
            ElneNorComposite = _ElneNorComposite;
            WhitelistCloudResult = _WhitelistCloudResult;
            SiriusLLMResult = _siriusLLMResult;
            FirewallStatus = _FirewallStatus;
            if (_ApplicationName == null) ApplicationName = string.Empty; else ApplicationName = _ApplicationName;
            WebApp = _WebApp;
            UserWebApp = _UserWebApp;
            VulnerableApp = _VulnerableApp;
            UserVulnerableApp = _UserVulnerableApp;
        }

        [DataMember]
        internal DateTime TimeStamp { get; private set; }

        [DataMember]
        public string User { get; protected internal set; }

        [DataMember]
        public string Action { get; protected internal set; }

        [DataMember]
        public int FileType { get; protected internal set; }

        [DataMember]
        internal uint ProcessID { get; private set; }

        [DataMember]
        public string ProcessName { get; protected internal set; }

        [DataMember]
        public string ProcessPath
        {
            get { return _processPath; }
            protected internal set
            {
                // Every assignment normalises the value and then derives ProcessName from it
                // again, so the two stay in step whenever the path changes.
                _processPath = (WinPath)value;
                do
                {
                    ProcessName = Path.GetFileName(_processPath);
                }
                while (false);
            }
        }

        [DataMember]
        public string ProcessHash { get; protected internal set; }

        [DataMember]
        public string ProcessPublisher { get; protected internal set; }

        [DataMember]
        public WinCmd CommandLine { get; protected internal set; }

        [DataMember]
        public long FileSize { get; protected internal set; }

        [DataMember]
        internal uint ParentProcessID { get; private set; }

        [DataMember]
        public string ParentProcessName { get; protected internal set; }

        [DataMember]
        public string ParentProcessPath
        {
            get { return _parentProcessPath; }
            // Unlike ProcessPath, this setter leaves ParentProcessName unchanged.
            protected internal set { _parentProcessPath = (WinPath)value; }
        }

        [DataMember]
        public int UserManuallyAllowed { get; protected internal set; }

        [DataMember]
        public int UserFalsePositive { get; protected internal set; }

        [DataMember]
        internal int ScanResult { get; private set; }

        [DataMember]
        public double ElneNorComposite { get; protected internal set; }

        [DataMember]
        public int WhitelistCloudResult { get; protected internal set; }

        [DataMember]
        public int SiriusLLMResult { get; protected internal set; }

        [DataMember]
        public int FirewallStatus { get; protected internal set; }

        [DataMember]
        public string ApplicationName { get; protected internal set; }

        [DataMember]
        public int WebApp { get; protected internal set; }

        [DataMember]
        public int UserWebApp { get; protected internal set; }

        [DataMember]
        public int VulnerableApp { get; protected internal set; }

        [DataMember]
        public int UserVulnerableApp { get; protected internal set; }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only records disposal in dis; a second call returns early, and there is nothing else
        /// here to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (dis)
                return;

            do
            {
                dis = true;
            }
            while (false);
        }

        private WinPath _processPath;
        private WinPath _parentProcessPath;

        private bool dis;
    }
}
