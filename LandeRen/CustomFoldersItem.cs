/*
 * Holds one custom-folder rule as a data contract with mode, action, path, extensions and scan
 * fields.
 */
using System;
using LandeRen.API.Utils;
using System.Runtime.Serialization;

namespace CyberLock
{
    [DataContract]
    class CustomFoldersItem
    {
        #region Properties
        [DataMember]
        internal string Mode { get; private set; }

        [DataMember]
        internal string Action { get; private set; }

        [DataMember]
        internal string Path { get; private set; }

        [DataMember]
        internal string Extensions { get; private set; }

        [DataMember]
        internal string Scan { get; private set; }
        #endregion

        /// <summary>
        /// Stores the arguments unchanged, so any property may be null.
        /// </summary>
        internal CustomFoldersItem(string _Mode, string _Action, string _Path, string _Extensions, string _Scan)
        {
            Mode = _Mode;
            Action = _Action;
            Path = _Path;
            Extensions = _Extensions;
            Scan = _Scan;
        }

        public override string ToString()
        {
            // NWOHelperF._Key is the format string. Mode, Action and Path fill indexes 0 to 2, and
            // Extensions and Scan are left out. A format index above 2 would throw
            // FormatException.
            return (string.Format(NonWordcharsObfuscatedHelper.NWOHelperF._Key, this.Mode, this.Action, this.Path));
        }
    }
}
