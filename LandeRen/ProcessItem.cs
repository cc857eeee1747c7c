/*
 * Holds one observed process event as a data contract. It carries identity, file, parent, scan,
 * cloud and user-verdict fields. The constructor normalizes strings, and the path setters convert
 * through WinPath. Dispose only sets a flag.
 */
using System;
using System.Runtime.Serialization;
using System.IO;

namespace CyberLock
{
    [DataContract]
    class ProcessItem : IDisposable
    {
        #region Properties
        /// <summary>
        /// TimeStamp, ProcessID, ParentProcessID and ScanResult have private setters and are fixed
        /// at construction. The other properties can be reassigned from within the assembly.
        /// </summary>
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

        /// <summary>
        /// Setting a non-empty path also overwrites ProcessName with the file name of the converted
        /// path.
        /// </summary>
        [DataMember]
        public string ProcessPath { get { return processPath; } protected internal set { processPath = (WinPath)value; if (!string.IsNullOrEmpty(value)) ProcessName = Path.GetFileName(processPath); } }
        WinPath processPath;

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
        public string ParentProcessPath { get { return parentProcessPath; } protected internal set { parentProcessPath = (WinPath)value; } }
        WinPath parentProcessPath;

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
        #endregion


        /// <summary>
        /// Null strings become empty strings. Names, paths and the hash are lowercased. User,
        /// action, publisher and application name keep their original case. Numeric arguments are
        /// stored unchanged.
        /// </summary>
        internal ProcessItem(DateTime _TimeStamp, string _User, string _Action, Int32 _FileType,
            uint _processID, string _processName, string _processPath, string _processHash, string _processPublisher, string _commandLine, long _fileSize,
            uint _parentProcessId, string _parentProcessName, string _parentProcessPath, int _UserManuallyAllowed, int _UserFalsePositive, int _scanResult, double _ElneNorComposite, int _WhitelistCloudResult, int _siriusLLMResult, int _FirewallStatus,
            string _ApplicationName, Int32 _WebApp, Int32 _UserWebApp, Int32 _VulnerableApp, Int32 _UserVulnerableApp)
        {
            TimeStamp = _TimeStamp;

            if (_User == null)
                User = string.Empty;
            else
                User = _User;

            if (_Action == null)
                Action = string.Empty;
            else
                Action = _Action;

            FileType = _FileType;

            ProcessID = _processID;

            // This value is temporary when a path is supplied. The ProcessPath assignment that
            // follows replaces it.
            if (_processName == null)
                ProcessName = string.Empty;
            else
                ProcessName = _processName.ToLower();

            // Example: "C:\Tools\App.exe" is lowercased to "c:\tools\app.exe", and the setter then
            // sets ProcessName to "app.exe", whatever _processName was.
            if (_processPath == null)
                ProcessPath = string.Empty;
            else
                ProcessPath = _processPath.ToLower();

            // Lowercasing makes uppercase and lowercase hex forms of one hash identical.
            if (_processHash == null)
                ProcessHash = string.Empty;
            else
                ProcessHash = _processHash.ToLower();

            if (_processPublisher == null)
                ProcessPublisher = string.Empty;
            else
                ProcessPublisher = _processPublisher;

            // Both branches go through the explicit WinCmd conversion, so CommandLine is set even
            // when the argument is null.
            if (_commandLine == null)
                CommandLine = (WinCmd)string.Empty;
            else
                CommandLine = (WinCmd)_commandLine;

            FileSize = _fileSize;

            ParentProcessID = _parentProcessId;

            if (_parentProcessName == null)
                ParentProcessName = string.Empty;
            else
                ParentProcessName = _parentProcessName.ToLower();

            // ParentProcessName is not derived from this path. It keeps the separately passed
            // name.
            if (_parentProcessPath == null)
                ParentProcessPath = string.Empty;
            else
                ParentProcessPath = _parentProcessPath.ToLower();

            UserManuallyAllowed = _UserManuallyAllowed;

            UserFalsePositive = _UserFalsePositive;

            ScanResult = _scanResult;

            ElneNorComposite = _ElneNorComposite;

            WhitelistCloudResult = _WhitelistCloudResult;

            SiriusLLMResult = _siriusLLMResult;

            FirewallStatus = _FirewallStatus;

            if (_ApplicationName == null)
                ApplicationName = string.Empty;
            else
                ApplicationName = _ApplicationName;

            WebApp = _WebApp;

            UserWebApp = _UserWebApp;

            VulnerableApp = _VulnerableApp;

            UserVulnerableApp = _UserVulnerableApp;
        }




        #region IDisposable implementation
        bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Marks the object disposed on the first call and does nothing on later calls. No
        /// resources are held or released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            while (true)
            {
                if (disposed != true)
                {
                    // Note disposing has been done.
                    disposed = true;
                    break;
                }
                else
                {
                    break;
                }
            }
        }
        #endregion
    }
}
