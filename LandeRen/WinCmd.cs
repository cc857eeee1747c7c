/*
 * Wraps a raw command line and splits it lazily into an executable path and an argument string,
 * using a shared regex on the first read of either part.
 */
using System;
using System.Text.RegularExpressions;

namespace CyberLock
{
    class WinCmd
    {
        WinPath _process; string _arguments; string _cmd;

        WinCmd(string cmd) { _cmd = cmd; }
        /// <summary>
        /// A null command yields null. If the pattern fails or its args group is missing, splitting
        /// runs again on every read and an empty path is returned.
        /// </summary>
        internal WinPath Process { get { if (_cmd == null) { return null; } if (_process == null) { DoCmdSplitting(); } if (_process == null) { return (WinPath)string.Empty; } return _process; } }
        internal string Arguments { get { if (_cmd == null) { return null; } if (_arguments == null) { DoCmdSplitting(); } if (_arguments == null) { return (WinPath)string.Empty; } return _arguments; } }

        public static implicit operator string(WinCmd cmd) { return cmd._cmd; }
        public static explicit operator WinCmd(string cmd) { return new WinCmd(cmd); }
        void DoCmdSplitting()
        {
            try
            {
                Match _match = Regex.Match(_cmd, Common.CmdSplitPattern);
                if (!_match.Success) { return; }
                // The path is kept only when the args group matched. Surrounding quotes and
                // whitespace are stripped before it is normalized through WinPath.
                if (_match.Groups["args"].Success) { _process = (WinPath)_match.Groups["path"].Value.Trim(new char[] { '"' }).Trim(); }
                if (_match.Groups["rest"].Success) { _arguments = _match.Groups["rest"].Value.Trim(); }
            }
            catch (Exception ex) { DeveloperLog.LogError("Exception " + ex.Message + Environment.NewLine + ex.StackTrace); }
        }
        public override string ToString() { return _cmd; }
    }
}
