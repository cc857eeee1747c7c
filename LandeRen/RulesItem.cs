using System;
using System.Runtime.Serialization;

namespace CyberLock
{
    [DataContract()]
    class RulesItem
    {
        private string pstrProcessName;
        private WinPath pstrProcessPath;
        private WinPath pstrParentProcessPath;

        internal RulesItem(
            int _ID,
            DateTime _TimeStamp,
            string _User,
            string _Action,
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
            string _Ruleset,
            int _RuleIndex,
            int _EnableRule,
            string _RuleType,
            string _RulePath,
            int _LandeRenMode,
            int _IncludeDigitalSignature,
            int _IncludeElneNor,
            int _IncludeWhitelistCloudScan,
            string _SignerName,
            string _SignerThumbprint,
            int _DigitalSignatureValid,
            int _DigitalSignatureVerified,
            int _AllDigitalSignatures,
            int _ElneNorLessMoreThan,
            double _ElneNorValue,
            int _OverrideElneNor,
            int _WhitelistCloudResult,
            int _OverrideCustomFolders,
            int _SimpleDigitalSignature)
        {
            ID = _ID;
            TimeStamp = _TimeStamp;
            User = _User == null ? string.Empty : _User;
            Action = _Action == null ? string.Empty : _Action;
            ProcessID = _processID;
            ProcessName = _processName == null ? string.Empty : _processName.ToLower();
            ProcessPath = _processPath == null ? string.Empty : _processPath.ToLower();
            ProcessHash = _processHash == null ? string.Empty : _processHash.ToLower();
            ProcessPublisher = _processPublisher == null ? string.Empty : _processPublisher;
            CommandLine = _commandLine == null ? (WinCmd)string.Empty : (WinCmd)_commandLine.ToLower();
            FileSize = _fileSize;
            ParentProcessID = _parentProcessId;
            ParentProcessName = _parentProcessName == null ? string.Empty : _parentProcessName.ToLower();
            ParentProcessPath = _parentProcessPath == null ? string.Empty : _parentProcessPath.ToLower();
            UserManuallyAllowed = _UserManuallyAllowed;
            UserFalsePositive = _UserFalsePositive;
            ScanResult = _scanResult;
            ElneNorComposite = _ElneNorComposite;
            Ruleset = _Ruleset == null ? string.Empty : _Ruleset;
            RuleIndex = _RuleIndex;
            EnableRule = _EnableRule;
            RuleType = _RuleType == null ? string.Empty : _RuleType;
            RulePath = _RulePath == null ? string.Empty : _RulePath;
            LandeRenMode = _LandeRenMode;
            IncludeDigitalSignature = _IncludeDigitalSignature;
            IncludeElneNor = _IncludeElneNor;
            IncludeWhitelistCloudScan = _IncludeWhitelistCloudScan;
            SignerName = _SignerName == null ? string.Empty : _SignerName;
            SignerThumbprint = _SignerThumbprint == null ? string.Empty : _SignerThumbprint;
            DigitalSignatureValid = _DigitalSignatureValid;
            DigitalSignatureVerified = _DigitalSignatureVerified;
            AllDigitalSignatures = _AllDigitalSignatures;
            ElneNorLessMoreThan = _ElneNorLessMoreThan;
            ElneNorValue = _ElneNorValue;
            OverrideElneNor = _OverrideElneNor;
            WhitelistCloudResult = _WhitelistCloudResult;
            OverrideCustomFolders = _OverrideCustomFolders;
            SimpleDigitalSignature = _SimpleDigitalSignature;
        }

        [DataMember]
        public int ID { get; protected internal set; }
        [DataMember]
        internal DateTime TimeStamp { get; private set; }
        [DataMember]
        internal string User { get; private set; }
        [DataMember]
        internal string Action { get; private set; }
        [DataMember]
        internal uint ProcessID { get; private set; }
        [DataMember]
        internal string ProcessName {
            get
            {
                return pstrProcessName;
            }
            private set
            {
                pstrProcessName = value;
            }
        }
        [DataMember]
        internal string ProcessPath {
            get
            {
                return pstrProcessPath;
            }
            set
            {
                pstrProcessPath = (WinPath)value;
                pstrProcessName = System.IO.Path.GetFileName(pstrProcessPath);
            }
        }
        [DataMember]
        internal string ProcessHash { get; set; }
        [DataMember]
        public string ProcessPublisher { get; protected internal set; }
        [DataMember]
        internal WinCmd CommandLine { get; set; }
        [DataMember]
        internal long FileSize { get; private set; }
        [DataMember]
        internal uint ParentProcessID { get; private set; }
        [DataMember]
        internal string ParentProcessName { get; private set; }
        [DataMember]
        internal string ParentProcessPath {
            get
            {
                return pstrParentProcessPath;
            }
            private set
            {
                pstrParentProcessPath = (WinPath)value;
            }
        }

        [DataMember]
        internal int UserManuallyAllowed { get; private set; } 
        [DataMember]
        internal int UserFalsePositive { get; private set; } 
        [DataMember]
        internal int ScanResult { get; private set; } 
        [DataMember]
        internal double ElneNorComposite { get; private set; } 
        [DataMember]
        internal string Ruleset { get; private set; } 
        [DataMember]
        public int RuleIndex { get; protected internal set; } 
        [DataMember]
        public int EnableRule { get; protected internal set; } 
        [DataMember]
        internal string RuleType { get; private set; } 
        [DataMember]
        internal string RulePath { get; private set; } 
        [DataMember]
        internal int LandeRenMode { get; private set; } 
        [DataMember]
        internal int IncludeDigitalSignature { get; private set; } 
        [DataMember]
        internal int IncludeElneNor { get; private set; } 
        [DataMember]
        internal int IncludeWhitelistCloudScan { get; private set; } 
        [DataMember]
        internal string SignerName { get; private set; } 
        [DataMember]
        internal string SignerThumbprint { get; private set; } 
        [DataMember]
        internal int DigitalSignatureValid { get; private set; } 
        [DataMember]
        internal int DigitalSignatureVerified { get; private set; } 
        [DataMember]
        internal int AllDigitalSignatures { get; private set; } 
        [DataMember]
        internal int ElneNorLessMoreThan { get; private set; } 
        [DataMember]
        internal double ElneNorValue { get; private set; } 
        [DataMember]
        internal int OverrideElneNor { get; private set; } 
        [DataMember]
        internal int WhitelistCloudResult { get; private set; } 
        [DataMember]
        internal int OverrideCustomFolders { get; private set; } 
        [DataMember]
        internal int SimpleDigitalSignature { get; private set; } 
    }
}
