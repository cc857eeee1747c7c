/*
 * Describes one command-line rule as a data contract, including a raw pattern and normalized and
 * hashed forms. It can test whether its pattern is a wildcard and whether a given command matches
 * it.
 */
using System;
using LandeRen.API.Utils;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace CyberLock
{
    [DataContract]
    class CommandLineItem
    {
        #region Properties
        [DataMember]
        internal string CommandLine { get; private set; }

        [DataMember]
        internal string Action { get; private set; }

        /// <summary>
        /// The value is stored as a WinPath. Reads return that WinPath converted back to string,
        /// not the exact string that was assigned.
        /// </summary>
        [DataMember]
        public string ProcessPath { get { return processPath; } protected internal set { processPath = (WinPath)value; } }
        WinPath processPath;

        [DataMember]
        public string ParentProcessPath { get { return parentProcessPath; } protected internal set { parentProcessPath = (WinPath)value; } }
        WinPath parentProcessPath;

        [DataMember]
        public int SiriusLLMResult { get; protected internal set; }

        [DataMember]
        public string NormalizedCommandLine { get; protected internal set; }

        [DataMember]
        public string BucketKey { get; protected internal set; }

        [DataMember]
        public string CanonicalHash { get; protected internal set; }
        #endregion


        /// <summary>
        /// Stores every argument as given, with no null replacement. IsWildcard and IsWildcardMatch
        /// require CommandLine to be non-null.
        /// </summary>
        internal CommandLineItem(string _commandLine, string _action, string _processPath, string _parentProcessPath, int _siriusLLMResult,
                                  string _normalizedCommandLine, string _bucketKey, string _canonicalHash)
        {
            CommandLine = _commandLine;
            Action = _action;
            ProcessPath = _processPath;
            ParentProcessPath = _parentProcessPath;
            SiriusLLMResult = _siriusLLMResult;
            NormalizedCommandLine = _normalizedCommandLine;
            BucketKey = _bucketKey;
            CanonicalHash = _canonicalHash;
        }



        /// <summary>
        /// True when CommandLine contains NWOHelperG._Key or NWOHelperB._Key.
        /// </summary>
        internal bool IsWildcard
        {
            get
            {
                return this.CommandLine.Contains(NonWordcharsObfuscatedHelper.NWOHelperG._Key) || this.CommandLine.Contains(NonWordcharsObfuscatedHelper.NWOHelperB._Key);
            }
        }

        internal bool IsWildcardMatch(string command)
        {
            // Regex.Escape makes every character of CommandLine literal. Only the two
            // replacements, NWOHelperA._Key to NWOHelperB._Key and NWOHelperF._Key to
            // NWOHelperE._Key, can bring pattern syntax back into the escaped text.
            String pattern = Regex.Escape(CommandLine).
                                Replace(NonWordcharsObfuscatedHelper.NWOHelperA._Key, NonWordcharsObfuscatedHelper.NWOHelperB._Key).
                                Replace(NonWordcharsObfuscatedHelper.NWOHelperF._Key, NonWordcharsObfuscatedHelper.NWOHelperE._Key);

            // IsMatch searches anywhere in command unless the pattern carries its own anchors. The
            // pattern is rebuilt on every call.
            return Regex.IsMatch(command, pattern);
        }
    }
}
