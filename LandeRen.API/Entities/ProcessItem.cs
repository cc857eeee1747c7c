/*
 * Flat record of one process event: who ran it and how, its file details, its parent process, and
 * the outcomes of several checks, stored as plain integers and one double.
 */
using System;

namespace LandeRen.API.Entities
{
    public class ProcessItem
    {
        public DateTime TimeStamp { get; set; }
        public string User { get; set; }
        public string Action { get; set; }
        public int FileType { get; set; }
        public int ProcessID { get; set; }
        public string ProcessName { get; set; }
        public string ProcessPath { get; set; }
        public string ProcessHash { get; set; }
        public string ProcessPublisher { get; set; }
        public string CommandLine { get; set; }
        /// <summary>
        /// Non-nullable here, unlike the FileSize on EndpointProcessCommand, so an unknown size
        /// stays 0.
        /// </summary>
        public long FileSize { get; set; }
        /// <summary>
        /// Plain int, so when no parent is set it stays 0.
        /// </summary>
        public int ParentProcessID { get; set; }
        public string ParentProcessName { get; set; }
        public string ParentProcessPath { get; set; }
        /// <summary>
        /// These flag and result fields are ints rather than bools or enums, so their meaning rests
        /// on the values callers store.
        /// </summary>
        public int UserManuallyAllowed { get; set; }
        public int UserFalsePositive { get; set; }
        public int ScanResult { get; set; }
        public double ElneNorComposite { get; set; }
        public int WhitelistCloudResult { get; set; }
        public int SiriusLLMResult { get; set; }
        public int FirewallStatus { get; set; }
        public string ApplicationName { get; set; }
        public int WebApp { get; set; }
        public int UserWebApp { get; set; }
        public int VulnerableApp { get; set; }
        public int UserVulnerableApp { get; set; }
    }
}
