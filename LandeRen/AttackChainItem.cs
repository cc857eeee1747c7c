/*
 * Holds one recorded process chain as a data contract: a timestamp, an action and chain text for
 * PIDs, paths and command lines. The Dispose pair only sets a flag.
 */
using System;
using System.Runtime.Serialization;

namespace CyberLock
{
    [DataContract]
    class AttackChainItem
    {
        #region Properties
        /// <summary>
        /// Only [DataMember] properties are serialized. The disposed flag has no such attribute and
        /// is not part of the contract.
        /// </summary>
        [DataMember]
        internal DateTime TimeStamp { get; private set; }

        [DataMember]
        internal string Action { get; private set; }

        [DataMember]
        internal string PID { get; private set; }

        [DataMember]
        internal string ProcessPath { get; private set; }

        [DataMember]
        internal string CommandLine { get; private set; }
        #endregion

        /// <summary>
        /// Any null string argument becomes an empty string, so none of the string properties is
        /// ever null after construction.
        /// </summary>
        internal AttackChainItem(DateTime _TimeStamp, string _Action, string _PID, string _ProcessPath, string _CommandLine)
        {
            TimeStamp = _TimeStamp;
            if (_Action == null)
                Action = string.Empty;
            else
                Action = _Action;
            if (_PID == null)
                PID = string.Empty;
            else
                PID = _PID;
            if (_ProcessPath == null)
                ProcessPath = string.Empty;
            else
                ProcessPath = _ProcessPath;
            if (_CommandLine == null)
                CommandLine = string.Empty;
            else
                CommandLine = _CommandLine;
        }

        #region Dispose implementation
        bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Sets the flag on the first call. The loop always exits on its first pass, and any later
        /// call returns at the first check. No resources are released.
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
