/*
 * Decides whether a newly started process may run and records what was decided. HandleProcess,
 * which EvaluateProcess wraps, passes one ProcessContainer through a fixed order of stages: the
 * autopilot pre-check, the password gate, hash and path shortcuts, a whitelist snapshot lookup,
 * per-file-type tests in HandleSecondPass, score and posture tests in HandleNormalMode, user
 * rules, autopilot restrictions, and finally a prompt when the process is still blocked. Each
 * stage reads and overwrites VC.allows and its companion flags, so a later stage can undo an
 * earlier one. TrackProcessOutcome and ProcessPostExecution then update the attack chain, missed
 * items and the log, while ParentWhitelist carries allowed paths between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CyberLock
{
    using static AnalysisService;
    using static CurrentData;
    using static Utilities;

    internal partial class NewProcessHandler : IDisposable
    {
        /// <summary>
        /// The open form named "Main", read once in the constructor. Every prompt and UI callback
        /// in this class goes through _Main.Invoke or calls it directly, so the handler must be
        /// built while that form is open; Application.OpenForms returns null for a name it can't
        /// find.
        /// </summary>
        internal Main _Main;
        /// <summary>
        /// Paths of processes that were allowed, added and removed by ProcessWhitelistStorage.
        /// HandleNormalMode allows a child whose parent path is listed here. Every read and write
        /// is done under objNewProcessHandler because several evaluations may run at once.
        /// </summary>
        private List<string> ParentWhitelist;
        /// <summary>
        /// Lock object for ParentWhitelist; each Contains, Add and Remove on that list in this
        /// class is taken under it.
        /// </summary>
        private object objNewProcessHandler;
        /// <summary>
        /// Set to true only when the user accepts the upgrade prompt for an installer; nothing in
        /// this class sets it back to false, so the caller sees it through UpdateRequested until
        /// the handler is replaced.
        /// </summary>
        private bool _UpdateRequested;
        internal bool UpdateRequested => _UpdateRequested;
        /// <summary>
        /// Guards the check-then-add sequence on CurrentData.RecentMissedItems in
        /// RecordMissedProcess, so the duplicate test and the size cap see a consistent list.
        /// </summary>
        private readonly object _decisionLock = new object();
        /// <summary>
        /// Set by Dispose(bool) so that a second Dispose call returns at once.
        /// </summary>
        private bool _disposed;

        // =====================================================================
        // TOP-LEVEL 1: HandleProcess
        // =====================================================================

        internal NewProcessHandler(int threadCount)
        {
            // The cast fails only if a form registered under "Main" is of another type; a missing
            // form gives null, and later calls on _Main would then throw inside HandleProcess's
            // catch.
            _Main = (Main)Application.OpenForms["Main"];
            // Both objects must exist before any evaluation: ParentWhitelist is read in
            // HandleNormalMode and written in ProcessWhitelistStorage, and objNewProcessHandler is
            // the lock both use.
            try { ParentWhitelist = new List<string>(); objNewProcessHandler = new object(); }
            catch (Exception) { }
        }

        /// <summary>
        /// Wraps the boolean decision as a provisional outcome with the LegacyEvaluation reason.
        /// Arguments are evaluated left to right, so VC?.RuleID is read after HandleProcess has run
        /// and carries the rule ID chosen during evaluation; a null VC gives a true decision and a
        /// null rule ID.
        /// </summary>
        internal AuthorizationOutcome EvaluateProcess(ProcessContainer VC, bool useAutoPilotAuthorization = false)
        {
            return AuthorizationOutcome.Provisional(
                HandleProcess(VC, useAutoPilotAuthorization),
                DecisionReason.LegacyEvaluation,
                VC?.RuleID);
        }

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        internal bool HandleProcess(ProcessContainer VC, bool useAutoPilotAuthorization = false)
        {
            // A missing container or process item is let through at once, with no logging, no
            // attack chain entry and no missed-item record.
            if (VC == null) { return true; }
            if (VC.newProcess == null) { return true; }

            // Only set on the autopilot path when the process ends up allowed;
            // ProcessPostExecution then records execution statistics for it, which the
            // non-autopilot path does inline instead.
            bool isSuspicious = false;

            // Disposes the container on every exit from this method, including the early returns
            // inside the try block.
            using (VC)
            {
                // Default title shown for the decision; the sandbox, email, file-opening and
                // suspicious-command-line paths replace it with a URL, a file argument or an empty
                // string.
                VC.title = VC.newProcess.ProcessPath;
                while (true)
                {
                    // Reset before any stage runs so a value left from an earlier use of the
                    // container doesn't carry into this decision.
                    VC.ruleAction = CyberLockRuleAction.Allow;
                    try
                    {
                        // Disposes the process item when the try block is left, whether by a
                        // return, the end of the block or an exception.
                        using (VC.newProcess)
                        {
                            // Autopilot pre-check. When HandleTrainingMode reports a policy block,
                            // ProcessBlock writes the block to the user log and returns false;
                            // because the return is inside try, the finally block still runs
                            // TrackProcessOutcome, but ProcessPostExecution is skipped.
                            if (HandleTrainingMode(VC, useAutoPilotAuthorization)) { return ProcessBlock(VC); }
                            // HandleFirstPassSpecialCases returns false only after the password
                            // dialog refused the launch, and VC.allows is false at that point, so
                            // the process is blocked without any of the later stages.
                            if (!HandleFirstPassSpecialCases(VC)) { return VC.allows; }

                            // Special cases: Sandbox and Email
                            if (CurrentData.WindowsSandboxIsInstalled)
                            {
                                // Architecture code 1 is paired with the X86 trigger hash and code
                                // 2 with the X64 one; any other code skips this test. A match
                                // opens the sandbox with no URL and blocks the original process.
                                if ((CurrentData.SystemArchitecture == 1 && VC.newProcess.ProcessHash.Equals(SandboxTriggerHashX86)) || (CurrentData.SystemArchitecture == 2 && VC.newProcess.ProcessHash.Equals(SandboxTriggerHashX64)))
                                {
                                    WindowsSandbox.RunInWindowsSandbox(VC, string.Empty);
                                    return false;
                                }

                                // _EmailClientLinks selects the handling of links opened from an
                                // email client into a browser: 0 turns it off, 1 asks the user
                                // through OpenMicroPrompt, 2 sends the link to the sandbox without
                                // asking.
                                if (LocalSettings._EmailClientLinks > 0 && CurrentData.IsParentEmailClientAndChildWebBrowser(VC))
                                {
                                    // Read before the lowercasing further down, so the extracted
                                    // URL keeps its original letter case.
                                    string arguments = VC.newProcess.CommandLine.Arguments;
                                    string sandboxUrl = WindowsSandbox.ExtractUrl(arguments);
                                    // A URL already sent recently is blocked with an empty title,
                                    // so a repeated launch neither opens a second sandbox nor
                                    // shows a title.
                                    if (WindowsSandbox.IsRecentDuplicate(sandboxUrl))
                                    {
                                        VC.title = string.Empty;
                                        return false;
                                    }

                                    bool RunInSandbox = false;
                                    if (LocalSettings._EmailClientLinks == 1)
                                    {
                                        // Invoke runs the prompt on the UI thread and waits for
                                        // it; the prompt receives RunInSandbox by reference and
                                        // may also change VC.allows, which is tested next.
                                        _Main.Invoke(new Action(() => _Main.OpenMicroPrompt(VC, ref RunInSandbox)));
                                    }
                                    else if (LocalSettings._EmailClientLinks == 2)
                                    {
                                        RunInSandbox = true;
                                    }

                                    // If the prompt allowed the launch, the browser starts
                                    // normally and every remaining stage, including
                                    // TrackProcessOutcome's logging path in ProcessPostExecution,
                                    // is skipped apart from the finally block.
                                    if (VC.@allows)
                                    {
                                        return true;
                                    }

                                    // The sandbox is opened only when a URL could be extracted;
                                    // with no URL the event is logged and the browser launch is
                                    // still blocked below.
                                    if (RunInSandbox)
                                    {
                                        if (!string.IsNullOrEmpty(sandboxUrl))
                                        {
                                            WindowsSandbox.RunInWindowsSandbox(VC, sandboxUrl);
                                        }
                                        else
                                        {
                                            DeveloperLog.LogError("No valid URL file found in command line for sandbox: " + arguments);
                                        }
                                    }

                                    // Ordinal, case-sensitive comparison of the parent name
                                    // against two fixed executable names; for those parents the
                                    // title shows the URL, for any other parent it is blank. Every
                                    // path through this block returns false, so the direct browser
                                    // launch never runs.
                                    if (VC.newProcess.ParentProcessName.Equals("olk.exe", StringComparison.Ordinal) || VC.newProcess.ParentProcessName.Equals("outlook.exe", StringComparison.Ordinal))
                                    {
                                        VC.title = sandboxUrl;
                                    }
                                    else
                                    {
                                        VC.title = string.Empty;
                                    }
                                    return false;
                                }
                            }

                            // From here on the whole command line is lowercased, so every later
                            // Equals, StartsWith and Contains on it is ordinal against lowercase
                            // text; constants compared with it must be lowercase to match.
                            VC.newProcess.CommandLine = (WinCmd)VC.newProcess.CommandLine.ToString().ToLower();

                            // When the process is the Notepad.Path executable with a non-empty
                            // argument, the file named in the argument is loaded into the main
                            // form on a background task and the real launch is blocked. Example:
                            // arguments equal to Notepad.Argument followed by a path leave just
                            // that path as both the file to load and the title.
                            if (VC.newProcess.CommandLine.Process.ToString().Equals(Notepad.Path) && !string.IsNullOrEmpty(VC.newProcess.CommandLine.Arguments.ToString()))
                            {
                                Task.Run(() => _Main.LoadFile(VC.newProcess.CommandLine.Arguments.Replace(Notepad.Argument, "")));
                                VC.title = VC.newProcess.CommandLine.Arguments.Replace(Notepad.Argument, "");
                                return false;
                            }
                            // Launching the WebClient.Path executable opens settings page 1 on a
                            // background task instead, and the launch itself is blocked.
                            if (VC.newProcess.ProcessPath.Equals(WebClient.Path))
                            {
                                Task.Run(() => _Main.OpenSettings(1));
                                return false;
                            }
                            // OpenSSL.Path is allowed outright when its command line starts with
                            // OpenSSL.Arg1 and the parent path equals OpenSSL.ParentPath.
                            if (VC.newProcess.ProcessPath.Equals(OpenSSL.Path) && VC.newProcess.CommandLine.ToString().StartsWith(OpenSSL.Arg1) && VC.newProcess.ParentProcessPath.Equals(OpenSSL.ParentPath)) { return true; }
                            // Second allowance: command line starts with OpenSSL.Arg2 and
                            // IsParentProcessInCurrentWhiteList, called here with the process's
                            // own path and file size, returns a positive value.
                            if (VC.newProcess.ProcessPath.Equals(OpenSSL.Path) && VC.newProcess.CommandLine.ToString().StartsWith(OpenSSL.Arg2) && IsParentProcessInCurrentWhiteList(VC.newProcess.ProcessPath, VC.newProcess.FileSize) > 0) { return true; }

                            // The non-short-circuit & evaluates both comparisons. On a match the
                            // parent name and path are replaced by the exception name and
                            // explorerPath, so every later parent test treats this process as
                            // started from that path.
                            if (VC.newProcess.ParentProcessName.Equals(externalChildProcessExceptionName) & VC.newProcess.ParentProcessPath.Equals(externalChildProcessPathExceptionTyporaPath))
                            {
                                VC.newProcess.ParentProcessName = externalChildProcessExceptionTyporaName;
                                VC.newProcess.ParentProcessPath = explorerPath;
                            }

                            // For skypeProcPath, the signature string is fetched up to twice; its
                            // uppercased form starting with either NewSigThumbprint or
                            // OldSigThumbprint allows the process at once.
                            if (VC.newProcess.ProcessPath.Equals(skypeProcPath))
                            {
                                if (GetDigitalSignature(VC.newProcess.ProcessPath, true).ToUpper().StartsWith(NewSigThumbprint) || GetDigitalSignature(VC.newProcess.ProcessPath, true).ToUpper().StartsWith(OldSigThumbprint)) { return true; }
                            }
                            // A command line containing P2PFileSharingArg1 is blocked and removed
                            // from further evaluation, so HandleSecondPass returns at its first
                            // line and HandleNormalMode is skipped; rules and the approval prompt
                            // later can still change the result.
                            if (VC.newProcess.CommandLine.ToString().Contains(P2PFileSharingArg1))
                            {
                                VC.allows = false;
                                VC.evaluateCurrentProcess = false;
                            }
                            // Same handling when P2PFileSharingArg2 appears and the path left
                            // after removing P2PFileSharingArg3 from the arguments does not exist
                            // on disk.
                            if (VC.newProcess.CommandLine.ToString().Contains(P2PFileSharingArg2) && !File.Exists(VC.newProcess.CommandLine.Arguments.ToString().Replace(P2PFileSharingArg3, "")))
                            {
                                VC.allows = false;
                                VC.evaluateCurrentProcess = false;
                            }

                            // The snapshot lookup runs here only outside autopilot, because
                            // HandleTrainingMode already did it for autopilot; file types 2 and
                            // above never get a lookup, so their snapshot value stays as it was
                            // set before this call.
                            if (!useAutoPilotAuthorization && VC.newProcess.FileType < 2) { VC.IsProcessInCurrentSnapShot = IsProcessInCurrentWhiteList(VC); }
                            // A value below 1 means the process is not in the whitelist snapshot:
                            // connectivity, file-type flags and signatures are gathered so
                            // HandleSecondPass and HandleNormalMode have data to score with.
                            if (VC.IsProcessInCurrentSnapShot < 1)
                            {
                                if (!LocalSettings._OfflineMode)
                                {
                                    // Updates both the shared CurrentData flag and the container's
                                    // own copy, waiting at most 3000 ms; in offline mode neither
                                    // is touched and VC.InternetIsActive keeps its earlier value,
                                    // which GetFileInsight reads.
                                    CurrentData.InternetIsActive = CheckForInternetConnection(3000);
                                    VC.InternetIsActive = CurrentData.InternetIsActive;
                                }
                                VC.SiriusFileType = IsSiriusFileType(VC.newProcess.ProcessPath);
                                // AllowedBySignatureOnlyFileType is only worked out for files that
                                // are not of the SiriusFileType kind; otherwise it keeps its prior
                                // value.
                                if (!VC.SiriusFileType) { VC.AllowedBySignatureOnlyFileType = CurrentData.IsAllowedBySignatureOnlyFileType(VC.newProcess.ProcessPath); }
                                // Skipped under autopilot because HandleTrainingMode already
                                // called GetDigitalSignatureResults; file type 2 and file types
                                // that IsSignableFileType rejects get no signature data here.
                                if (!useAutoPilotAuthorization && VC.newProcess.FileType != 2 && CurrentData.IsSignableFileType(VC.newProcess.ProcessPath)) { GetDigitalSignatureResults(VC); }

                                // Under autopilot this flag is false here, since
                                // HandleTrainingMode cleared it; otherwise it holds whatever was
                                // set on the container before this call. Rules are matched again
                                // later in HandleRulesAllowBlock.
                                if (VC.AllowRuleExists)
                                {
                                    VC.newProcess.Action = CurrentData.RM.GetString(ActionAllowKey);
                                    if (!useAutoPilotAuthorization) { CurrentData.AddItemToWhiteList(VC.newProcess, true); }
                                    VC.allows = true;
                                    VC.evaluateCurrentProcess = false;
                                    DeveloperLog.LogInfo("Allowing per Allow Rule - " + VC.newProcess.ProcessPath);
                                }
                                else
                                {
                                    // Without an allow rule, file insight (the logged details and
                                    // a stored score lookup) is fetched only when
                                    // IsParsableCommandLine rejects the process name.
                                    if (!IsParsableCommandLine(VC.newProcess.ProcessName)) { GetFileInsight(VC); }
                                }
                            }
                            else
                            {
                                // The process is in the snapshot; a block rule forces fresh
                                // connectivity, insight and signature data so later stages judge
                                // it on current values.
                                if (VC.IsProcessInCurrentSnapShot > 0)
                                {
                                    if (VC.BlockRuleExists)
                                    {
                                        if (!LocalSettings._OfflineMode)
                                        {
                                            CurrentData.InternetIsActive = CheckForInternetConnection(3000);
                                            VC.InternetIsActive = CurrentData.InternetIsActive;
                                        }
                                        GetFileInsight(VC);
                                        GetDigitalSignatureResults(VC);
                                    }
                                    else
                                    {
                                        // A known process without a block rule is allowed at once
                                        // with the ActionDeleteKey string as its Action. The
                                        // return inside try skips rules, prompts and
                                        // ProcessPostExecution; only the finally block still runs.
                                        VC.newProcess.Action = CurrentData.RM.GetString(ActionDeleteKey);
                                        VC.allows = true;
                                        return true;
                                    }
                                }
                            }

                            // An installer accepted by IsValidQuadaTecInstaller (and not at
                            // MemzPath) leaves further per-type evaluation and asks the user on
                            // the UI thread, through Invoke when called from another thread,
                            // whether this is an upgrade.
                            if (!VC.newProcess.ProcessPath.Equals(MemzPath) && IsValidQuadaTecInstaller(VC))
                            {
                                VC.evaluateCurrentProcess = false;
                                bool upgradingCyberLock = false;
                                if (_Main.InvokeRequired) { upgradingCyberLock = (bool)(_Main.Invoke(new Func<bool>(() => _Main.upgradingCyberLockPrompt()))); }
                                else { upgradingCyberLock = _Main.upgradingCyberLockPrompt(); }
                                if (upgradingCyberLock)
                                {
                                    // Accepting sets UpdateRequested and returns true at once,
                                    // skipping the rest of the stages and ProcessPostExecution.
                                    _UpdateRequested = true;
                                    DeveloperLog.LogInfo("CyberLock Updater prompt" + VC.newProcess.ProcessPath);
                                    return true;
                                }
                                else { VC.newProcess.Action = CurrentData.RM.GetString(ActionDeleteKey); }
                            }

                            // File type 4 is allowed, cleared as an exploit and taken out of
                            // further per-type evaluation; rules, exploit patterns and the prompt
                            // further down can still block it.
                            if (VC.newProcess.FileType == 4)
                            {
                                VC.possibleExploit = false;
                                VC.allows = true;
                                VC.evaluateCurrentProcess = false;
                                DeveloperLog.LogInfo("Non EXE Item: " + VC.newProcess.ProcessPath);
                            }

                            // In Training mode every process is allowed and its evaluation stops.
                            // File types other than 2 end with the ActionAllowKey string; type 2
                            // keeps ActionAddKey and, when it has arguments and the command line
                            // differs from the bare name, the command line is stored under
                            // RULEID_VOODOO_SIGNED.
                            if (VC.currentMode == VSMode.Training)
                            {
                                VC.newProcess.Action = CurrentData.RM.GetString(ActionAddKey);
                                VC.allows = true;
                                VC.evaluateCurrentProcess = false;
                                if (VC.newProcess.FileType != 2)
                                {
                                    VC.newProcess.Action = CurrentData.RM.GetString(ActionAllowKey);
                                    DeveloperLog.LogInfo("Allowing per Training Mode - " + VC.newProcess.ProcessPath);
                                }
                                else if (VC.newProcess.CommandLine.Arguments.Length > 0 & (VC.newProcess.ProcessName != (string)VC.newProcess.CommandLine))
                                {
                                    CurrentData.UpdateCommandLine(VC.newProcess.CommandLine, RULEID_VOODOO_SIGNED, VC.newProcess.ProcessPath, VC.newProcess.ParentProcessPath, VC.newProcess.SiriusLLMResult);
                                    DeveloperLog.LogInfo("No Command Line detected: - " + VC.newProcess.CommandLine.ToString());
                                }
                            }

                            // Offline mode in Training, SmartOFF or AlwaysOFF allows the process
                            // and stops further evaluation. Non-type-2 files get the
                            // ActionExceptionKey string; type 2 with arguments has its command
                            // line stored under RULEID_VOODOO_UNSIGNED except under autopilot,
                            // where only the log line is written.
                            if (LocalSettings._OfflineMode && (VC.currentMode == VSMode.Training || VC.currentMode == VSMode.SmartOFF || VC.currentMode == VSMode.AlwaysOFF))
                            {
                                VC.newProcess.Action = CurrentData.RM.GetString(ActionAllowKey);
                                VC.allows = true;
                                VC.evaluateCurrentProcess = false;
                                if (VC.newProcess.FileType != 2)
                                {
                                    VC.newProcess.Action = CurrentData.RM.GetString(ActionExceptionKey);
                                    DeveloperLog.LogInfo("Allowing per Offline Mode - " + VC.newProcess.ProcessPath);
                                }
                                else if (VC.newProcess.CommandLine.Arguments.Length > 0 & (VC.newProcess.ProcessName != (string)VC.newProcess.CommandLine))
                                {
                                    if (!useAutoPilotAuthorization)
                                    {
                                        CurrentData.UpdateCommandLine(VC.newProcess.CommandLine, RULEID_VOODOO_UNSIGNED, VC.newProcess.ProcessPath, VC.newProcess.ParentProcessPath, VC.newProcess.SiriusLLMResult);
                                    }
                                    DeveloperLog.LogInfo("Allowing Command Line per Offline Mode - " + VC.newProcess.CommandLine.ToString());
                                }
                            }

                            // Parent-based allowance for command-line hosts: the parent path is
                            // non-empty and outside windrive, IsParsableCommandLine accepts the
                            // process name, the parent is in the whitelist by path and size, its
                            // name differs from CPLPath.Parent and it isn't a web or vulnerable
                            // app. Evaluation still continues, so later stages may reverse this.
                            if (VC.newProcess.ParentProcessPath.Length > 0 && !VC.newProcess.ParentProcessPath.StartsWith(
                                windrive) && IsParsableCommandLine(VC.newProcess.ProcessName) && IsParentProcessInCurrentWhiteList(
                                    VC.newProcess.ParentProcessPath, GetFileSize(VC.newProcess.ParentProcessPath)) > 0 && !VC.newProcess.ParentProcessName.Equals(CPLPath.Parent) && !IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                            {
                                VC.allows = true;
                            }

                            // Custom folders are consulted only for processes not marked as
                            // exploits and still under evaluation. A Block decision sets allows to
                            // false but leaves evaluation on, so later stages may still allow; an
                            // Allow decision ends per-type evaluation.
                            if (!VC.possibleExploit & VC.evaluateCurrentProcess & LocalSettings._EnableCustomFolders)
                            {
                                CurrentData.CustomFolderDecision customFoldersDecision = CurrentData.GetCustomFolderDecision(VC.newProcess, VC.currentMode);
                                if (customFoldersDecision == CurrentData.CustomFolderDecision.Block)
                                {
                                    VC.CustomFoldersBlockItem = true;
                                    VC.allows = false;
                                    DeveloperLog.LogInfo("Custom Folders Override - Block Decision Detected: " + VC.newProcess.ProcessPath);
                                }
                                if (customFoldersDecision == CurrentData.CustomFolderDecision.Allow)
                                {
                                    VC.CustomFoldersAllowItem = true;
                                    VC.newProcess.Action = CurrentData.RM.GetString(ActionAddKey);
                                    VC.allows = true;
                                    VC.evaluateCurrentProcess = false;
                                    DeveloperLog.LogInfo("Custom Folders Override - Allow Decision Detected: " + VC.newProcess.ProcessPath);
                                }
                            }

                            // HandleSecondPass builds its outcome from VC.allows, so reading the
                            // provisional value back keeps VC.allows and the outcome in step.
                            var outcome = HandleSecondPass(VC, useAutoPilotAuthorization);
                            VC.allows = outcome.GetProvisionalAllow();

                            // In SmartON and AlwaysON outside autopilot, a process that
                            // HandleSecondPass only marked ScanAndAllow is blocked here even if a
                            // score test inside HandleSecondPass had allowed it.
                            if (VC.ScanAndAllow && !useAutoPilotAuthorization && (VC.currentMode == VSMode.SmartON || VC.currentMode == VSMode.AlwaysON))
                            {
                                VC.allows = false;
                            }
                            // Score and posture tests apply only to file types 0 and 1 that are
                            // still under evaluation.
                            if (VC.evaluateCurrentProcess && (VC.newProcess.FileType == 0 || VC.newProcess.FileType == 1))
                            {
                                var normalModeOutcome = HandleNormalMode(VC, useAutoPilotAuthorization);
                                VC.allows = normalModeOutcome.GetProvisionalAllow();
                            }

                            // These exploit patterns run after every allowance above and force a
                            // block; setting possibleExploit also makes HandleRulesAllowBlock skip
                            // every allow rule for this process.
                            if (VC.newProcess.CommandLine.ToString().Contains(DesktopModifyExploitArg) && !VC.newProcess.ProcessName.Equals(DesktopModifyExploitExemptName))
                            {
                                VC.allows = false;
                                VC.possibleExploit = true;
                            }

                            // The single | evaluates both path comparisons; either
                            // ExploitProcessPath or ExploitProcessPath2 together with
                            // VScodeExploitCmdLineArg in the arguments counts as an exploit.
                            if ((VC.newProcess.ProcessPath.Equals(ExploitProcessPath) | VC.newProcess.ProcessPath.Equals(ExploitProcessPath2)) && VC.newProcess.CommandLine.Arguments.Contains(VScodeExploitCmdLineArg))
                            {
                                VC.allows = false;
                                VC.possibleExploit = true;
                            }
                            if (VC.newProcess.ProcessPath.Equals(ExploitProcessPath) && VC.newProcess.CommandLine.Arguments.Contains(GitExploitCmdLineArg))
                            {
                                VC.allows = false;
                                VC.possibleExploit = true;
                            }

                            // Attack-chain fallback for a blocked process still under evaluation,
                            // file type below 3, no blocked file type, and a parent that is not
                            // explorer, not a web or vulnerable app, not appData or programFiles
                            // exactly, and not an exploit.
                            if (!VC.allows && VC.evaluateCurrentProcess && LocalSettings._AllowByParentID)
                            {
                                if (VC.newProcess.FileType < 3 && VC.BlockedFileType == string.Empty && !CurrentData.IsWindowsExplorer(VC.newProcess.ParentProcessPath) && !CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath) && !VC.newProcess.ParentProcessPath.Equals(appData) && !VC.newProcess.ParentProcessPath.Equals(programFiles) && !VC.possibleExploit)
                                {
                                    // The parent must be in AttackChainNodes under its process ID,
                                    // and the stored path must match case-insensitively; an ID
                                    // reused by a process at another path doesn't match.
                                    if (CurrentData.AttackChainNodes.TryGetValue(VC.newProcess.ParentProcessID.ToString(), out ProcessNode parentNode) && parentNode.ProcessPath.Equals(VC.newProcess.ParentProcessPath, StringComparison.OrdinalIgnoreCase))
                                    {
                                        // Refreshes the parent node through Touch before the child
                                        // is allowed with RULEID_VOODOO_PARENT.
                                        parentNode.Touch();
                                        VC.RuleID = RULEID_VOODOO_PARENT;
                                        VC.newProcess.Action = CurrentData.RM.GetString(ActionAddKey);
                                        VC.allows = true;
                                    }
                                }
                            }

                            // Rules run after every built-in stage, so a matching rule overrides
                            // them. Block is applied after allow, so when both flags end up true
                            // the process is blocked with the ActionDeleteKey string.
                            if (LocalSettings._EnableRules)
                            {
                                HandleRulesAllowBlock(VC, useAutoPilotAuthorization);
                                // A signer flagged as possible signed malware cancels any allow
                                // rule match.
                                if (VC.PossibleSignedMalware) { VC.AllowRuleExists = false; }
                                if (VC.AllowRuleExists)
                                {
                                    VC.newProcess.Action = CurrentData.RM.GetString(ActionAddKey);
                                    if (!useAutoPilotAuthorization) { CurrentData.AddItemToWhiteList(VC.newProcess, true); }
                                    VC.allows = true;
                                    DeveloperLog.LogInfo("Allowing per Rule - " + VC.newProcess.ProcessPath);
                                }
                                if (VC.BlockRuleExists)
                                {
                                    VC.newProcess.Action = CurrentData.RM.GetString(ActionDeleteKey);
                                    VC.allows = false;
                                    DeveloperLog.LogInfo("Blocking per Rule - " + VC.newProcess.ProcessPath);
                                }
                            }

                            // Under autopilot a block rule or a custom-folder block without an
                            // allow rule ends the decision through ProcessBlock; the finally block
                            // still runs.
                            if (useAutoPilotAuthorization)
                            {
                                var autoPilotOutcome = HandleAutoPilotMode(VC);
                                if (autoPilotOutcome.State == AuthorizationState.PolicyBlock)
                                    return ProcessBlock(VC);
                            }

                            // Every path that leaves the process blocked here, autopilot included,
                            // ends in the approval prompt, whose result replaces VC.allows.
                            if (!VC.allows)
                            {
                                var approvalOutcome = HandleApprovalMode(VC);
                                VC.allows = approvalOutcome.GetProvisionalAllow();
                            }
                            else if (useAutoPilotAuthorization)
                            {
                                // Autopilot approvals defer their execution statistics to
                                // ProcessPostExecution, where a failure to record them turns the
                                // decision into a block.
                                isSuspicious = true;
                            }
                            else
                            {
                                // Non-autopilot approvals record their statistics immediately.
                                UpdateAllowOrBlockExecStatistics(VC);
                            }

                            // Updates ParentWhitelist, the recent-blocked list and optional
                            // firewall rules from the final decision.
                            ProcessWhitelistStorage(VC);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception under autopilot blocks the process with the ActionDeleteKey
                        // string; outside autopilot VC.allows keeps whatever value it had when the
                        // exception was thrown.
                        if (useAutoPilotAuthorization)
                        {
                            VC.allows = false;
                            VC.newProcess.Action = CurrentData.RM.GetString(ActionDeleteKey);
                        }
                        // Exceptions whose message contains "was not found" are not logged; all
                        // others are logged with their stack trace.
                        if (!ex.Message.Contains("was not found")) { DeveloperLog.LogError("Critical Error: " + ex.Message + " - " + ex.StackTrace); }
                    }
                    finally
                    {
                        // Runs on every exit from the try block, including the early returns, so
                        // the attack chain or missed-item list is updated even when later stages
                        // were skipped.
                        TrackProcessOutcome(VC);
                    }
                    // Reached only when the try block finished without returning or an exception
                    // was caught; the early returns above bypass it.
                    return ProcessPostExecution(VC, isSuspicious);
                }
            }
        }

        // =====================================================================
        // TOP-LEVEL 2: HandleTrainingMode
        // =====================================================================

        private bool HandleTrainingMode(ProcessContainer VC, bool useAutoPilotAuthorization)
        {
            // Only autopilot evaluation does anything here; otherwise false is returned without
            // touching the container. It gathers snapshot state, signatures, custom-folder flags
            // and rule matches, then asks HandleAutoPilotMode for a restriction.
            if (useAutoPilotAuthorization)
            {
                // Snapshot lookup is limited to file types 0 and 1, matching the non-autopilot
                // lookup in HandleProcess.
                if (VC.newProcess.FileType < 2) { VC.IsProcessInCurrentSnapShot = IsProcessInCurrentWhiteList(VC); }
                GetDigitalSignatureResults(VC);
                if (LocalSettings._EnableCustomFolders)
                {
                    CurrentData.CustomFolderDecision customFoldersDecision = CurrentData.GetCustomFolderDecision(VC.newProcess, VC.currentMode);
                    // Both flags are written from a single decision, so at most one of them ends
                    // up true.
                    VC.CustomFoldersBlockItem = (customFoldersDecision == CurrentData.CustomFolderDecision.Block);
                    VC.CustomFoldersAllowItem = (customFoldersDecision == CurrentData.CustomFolderDecision.Allow);
                }

                if (LocalSettings._EnableRules)
                {
                    // Passes true for the rule matcher's flag, which makes it clear both rule
                    // flags before matching and keep any block found along the way.
                    HandleRulesAllowBlock(VC, useAutoPilotAuthorization);
                }

                // A possible signed malware signer can't be saved by an allow rule, so the
                // restriction test below sees the custom-folder block unopposed.
                if (VC.PossibleSignedMalware)
                {
                    VC.AllowRuleExists = false;
                }

                AuthorizationOutcome outcome = HandleAutoPilotMode(VC);

                // True tells HandleProcess to block at once through ProcessBlock.
                if (outcome.State == AuthorizationState.PolicyBlock)
                {
                    return true;
                }
                // Cleared so HandleProcess's early allow-rule branch can't allow this process;
                // rules are matched again at the EnableRules stage.
                VC.AllowRuleExists = false;
            }
            return false;
        }

        // =====================================================================
        // TOP-LEVEL 3: HandleAutoPilotMode
        // =====================================================================

        private static AuthorizationOutcome HandleAutoPilotMode(ProcessContainer VC)
        {
            // A block rule always restricts; a custom-folder block restricts only when no allow
            // rule matched. Example: CustomFoldersBlockItem true and AllowRuleExists true gives
            // the default outcome. Callers block only when the returned State is PolicyBlock.
            if (VC.BlockRuleExists || (VC.CustomFoldersBlockItem && !VC.AllowRuleExists))
                return AuthorizationOutcome.Restriction(VC.RuleID);
            return default(AuthorizationOutcome);
        }

        // =====================================================================
        // TOP-LEVEL 4: HandleFirstPassSpecialCases
        // =====================================================================

        private bool HandleFirstPassSpecialCases(ProcessContainer VC)
        {
            // With no password configured the gate is open and evaluation continues.
            if (string.IsNullOrEmpty(LocalSettings._Password)) { return true; }

            bool requiresPassword = false;
            // A password is needed only for the listed module names started from explorer, from
            // the three parent paths dllhostpath, msiinstallpath and groovepath, or from
            // hookspath; every other launch continues without a prompt.
            if (CurrentData.IsWindowsExplorer(VC.newProcess.ParentProcessPath))
            {
                if (VC.newProcess.ProcessName.Equals(WindowsPlayerModule_module) || VC.newProcess.ProcessName.Equals(filemgmt_module) || VC.newProcess.ProcessName.Equals(devenum_module) ||
                    VC.newProcess.ProcessName.Equals(CommonDialogsModule_module) || VC.newProcess.ProcessName.Equals(CommonDialogsModule_module1) || VC.newProcess.ProcessName.Equals(devices_module) ||
                    VC.newProcess.ProcessName.Equals(ActiveAccessModule_module) || VC.newProcess.ProcessName.Equals(DirectShowModule_module) || VC.newProcess.ProcessName.Equals(AdoMajorModule_module) ||
                    VC.newProcess.ProcessName.Equals(filetransportui_module) || VC.newProcess.ProcessName.Equals(tquery_module) || VC.newProcess.ProcessName.Equals(CLRModule_module))
                {
                    requiresPassword = true;
                }
            }
            if (VC.newProcess.ParentProcessPath.Equals(dllhostpath) || VC.newProcess.ParentProcessPath.Equals(msiinstallpath) || VC.newProcess.ParentProcessPath.Equals(groovepath))
            {
                if (VC.newProcess.ProcessName.Equals(oleauto_module) || VC.newProcess.ProcessName.Equals(AdoMajorModule_module))
                {
                    requiresPassword = true;
                }
            }
            if (VC.newProcess.ParentProcessPath.Equals(hookspath))
            {
                if (VC.newProcess.ProcessName.Equals(hooks_module) || VC.newProcess.ProcessName.Equals(ie_module))
                {
                    requiresPassword = true;
                }
            }
            if (!requiresPassword) { return true; }

            // Copied to a local so the lambda passed to Invoke captures that variable rather than
            // the container.
            ProcessItem newProcessForPassword = VC.newProcess;
            // The password dialog must run on the UI thread, so it is called directly when already
            // there and through Invoke otherwise; its result becomes VC.allows.
            VC.allows = !_Main.InvokeRequired ? UpdateAllowOrBlockPendingProcesses(newProcessForPassword) : (bool)_Main.Invoke(new Func<bool>(() => UpdateAllowOrBlockPendingProcesses(newProcessForPassword)));
            // Returning false makes HandleProcess return the false VC.allows without any further
            // stages.
            if (!VC.allows) { return false; }
            // For OS versions below 8 the one-shot flag is cleared after each authorization, so
            // the next gated launch asks for the password again instead of passing on the
            // remembered approval.
            if (Convert.ToInt32(LocalSettings._OSVersion) < 8) { LocalSettings._AlreadyAllowed = false; }
            return true;
        }

        // =====================================================================
        // TOP-LEVEL 5: HandleSecondPass
        // =====================================================================

        private AuthorizationOutcome HandleSecondPass(ProcessContainer VC, bool useAutoPilotAuthorization = false)
        {
            // Processes taken out of evaluation by an earlier stage keep their current decision
            // and rule ID.
            if (!VC.evaluateCurrentProcess) { return AuthorizationOutcome.Provisional(VC.allows, DecisionReason.LegacyEvaluation, VC.RuleID); }
            int ftype = VC.newProcess.FileType;
            // File types 0 to 3 each have a case; any other value falls through with VC.allows and
            // RuleID unchanged.
            switch (ftype)
            {
                // File type 0 walks an else-if chain keyed mostly on where the parent and the
                // process live; the first matching branch sets RuleID and may allow or mark
                // ScanAndAllow. Score checks and the strict-mode block after the chain apply
                // whichever branch matched.
                case 0:
                    // Either signed updater parent path qualifies when its signature, fetched up
                    // to twice, uppercased, starts with NewSigThumbprint or OldSigThumbprint.
                    if ((VC.newProcess.ParentProcessPath.Equals(signedUpdaterParentPath) || VC.newProcess.ParentProcessPath.Equals(signedUpdaterParentPath2)) &&
                        (GetDigitalSignature(VC.newProcess.ParentProcessPath, true).ToUpper().StartsWith(NewSigThumbprint) || GetDigitalSignature(VC.newProcess.ParentProcessPath, true).ToUpper().StartsWith(OldSigThumbprint)))
                    {
                        VC.RuleID = RULEID_VOODOO_SIGNED;
                        VC.allows = true;
                    }
                    else if (CurrentData.IsWindowsExplorer(VC.newProcess.ParentProcessPath) && VC.newProcess.CommandLine.Process.ToString().Equals(VC.newProcess.ProcessPath))
                    {
                        VC.RuleID = RULEID_VOODOO_PORTABLE;
                        // For the comspec file name, IdentifyExploits may rewrite the process
                        // path, hash and command line to the program named in the arguments.
                        if (VC.newProcess.ProcessName.Equals(comspec_filename)) { IdentifyExploits(VC); }
                        // Program Files and system processes are allowed; anything else is
                        // deferred to the ScanAndAllow score checks below.
                        if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath) || CurrentData.IsSystemProcess(VC.newProcess.ProcessPath))
                        {
                            VC.allows = true;
                        }
                        else
                        {
                            VC.ScanAndAllow = true;
                        }
                        // A suspicious command line overrides the allowance above and marks the
                        // process as an exploit, which later makes ProcessPostExecution use the
                        // arguments as the title.
                        if (CurrentData.IsSuspiciousCommandLine(VC.newProcess.CommandLine.ToString()))
                        {
                            VC.allows = false;
                            VC.SuspiciousCommandLine = true;
                            VC.possibleExploit = true;
                        }
                    }
                    else if (VC.newProcess.ProcessPath.StartsWith(portableAppsPath))
                    {
                        VC.RuleID = RULEID_VOODOO_PORTABLE;
                        if (VC.newProcess.ProcessName.Equals(VC.newProcess.ParentProcessName)) { VC.allows = true; }
                        if (CurrentData.IsWindowsExplorer(VC.newProcess.ParentProcessPath) || VC.newProcess.ParentProcessPath.Equals(sysintParentName) || VC.newProcess.ParentProcessPath.Equals(BITTORRENT_PATH) || VC.newProcess.ParentProcessPath.Equals(BITTORRENT2_PATH)) { VC.allows = true; }
                        if (string.IsNullOrEmpty(VC.newProcess.ParentProcessPath) && VC.newProcess.ParentProcessName.Equals(powershellname)) { VC.allows = true; }
                        if (VC.newProcess.ParentProcessPath.Equals(xPlatParentPath) && VC.newProcess.ProcessPath.StartsWith(commonAppdataPath)) { VC.allows = true; }
                        if (VC.newProcess.ParentProcessName.Equals(comspec_filename) && VC.newProcess.ParentProcessPath.StartsWith(System32ExePath) && VC.newProcess.ProcessName.Equals(comspec_filename)) { VC.allows = true; }
                        // A System32 process started by an explorer executable in System32 is
                        // allowed only when both sit in the same directory, compared
                        // case-insensitively.
                        if (VC.newProcess.ProcessPath.StartsWith(System32ExePath) && VC.newProcess.ParentProcessPath.StartsWith(System32ExePath) && VC.newProcess.ParentProcessPath.EndsWith(ExplorerExe) && string.Equals(Path.GetDirectoryName(VC.newProcess.ProcessPath), Path.GetDirectoryName(VC.newProcess.ParentProcessPath), StringComparison.OrdinalIgnoreCase)) { VC.allows = true; }
                        // When ShouldUseArgumentAsTitle agrees, the title becomes the arguments
                        // with Quote characters trimmed from both ends.
                        if (CurrentData.ShouldUseArgumentAsTitle(VC.newProcess))
                        {
                            VC.title = VC.newProcess.CommandLine.Arguments.Trim(Quote);
                        }
                    }
                    else if (IsParsableCommandLine(VC.newProcess.ProcessName) && CurrentData.IsWindowsExplorer(VC.newProcess.ParentProcessPath) && string.IsNullOrEmpty(VC.newProcess.CommandLine.Arguments.ToString()))
                    {
                        VC.RuleID = RULEID_ROOTKIT;
                        if (VC.newProcess.ProcessPath.Equals(edgeProcPath) || VC.newProcess.ProcessPath.Equals(chromeProcPath))
                        {
                            VC.allows = true;
                        }
                    }
                    else if (CurrentData.IsSystemProcess(VC.newProcess.ParentProcessPath))
                    {
                        VC.RuleID = RULEID_ROOTKIT;
                        if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath) || CurrentData.IsSystemProcess(VC.newProcess.ProcessPath) || CurrentData.IsWindowsExplorer(VC.newProcess.ProcessPath))
                        {
                            VC.allows = true;
                        }
                        // Both paths under programFiles and a signer name containing
                        // MICROSOFT_CORPORATION.
                        if (VC.newProcess.ParentProcessPath.StartsWith(programFiles) && VC.newProcess.ProcessPath.StartsWith(programFiles) && VC.SignerName.Contains(MICROSOFT_CORPORATION))
                        {
                            VC.allows = true;
                        }
                        if (VC.newProcess.ParentProcessPath.Equals(xPlatParentPath) && VC.newProcess.ProcessPath.StartsWith(cmdPromptPathx86) && VC.newProcess.ProcessName.Equals(xPlatProcessName))
                        {
                            VC.allows = true;
                        }
                        if (VC.newProcess.ParentProcessPath.Equals(programFiles) && VC.SignerName.Contains(MICROSOFT_CORPORATION) && VC.newProcess.ProcessPath.StartsWith(nugetPath) && VC.newProcess.ProcessName.Equals(xPlatDotNetProcessName))
                        {
                            VC.allows = true;
                        }
                        // The expected prefix is userLocalApplicationData and commonAppdatapath
                        // joined directly, with no separator added by this code.
                        if (VC.newProcess.ParentProcessPath.Equals(appData) && VC.SignerName.Contains(NodeParentSignerName) && VC.newProcess.ProcessPath.StartsWith(CurrentData.userLocalApplicationData + commonAppdatapath))
                        {
                            if (VC.newProcess.ProcessName.Equals(nodejsExecName) || VC.newProcess.ProcessName.Equals(xPlatDotNetProcessName))
                            {
                                VC.allows = true;
                            }
                        }
                        if (VC.newProcess.ParentProcessPath.Equals(programFiles) && VC.SignerName.Contains(AbletonSignerName))
                        {
                            if (VC.newProcess.ProcessPath.Equals(MayaExeProc) || VC.newProcess.ProcessPath.Equals(LiveExeProc) || VC.newProcess.ProcessPath.Equals(NodeExeProc) || VC.newProcess.ProcessPath.Equals(NodeExeProc2))
                            {
                                VC.allows = true;
                            }
                        }
                        // The parent must equal one of four exact paths, and the child must carry
                        // NodeExeProcName and sit under userLocalApplicationData.
                        if (VC.newProcess.ParentProcessPath.Equals(appData) || VC.newProcess.ParentProcessPath.Equals(LiveExeProc) || VC.newProcess.ParentProcessPath.Equals(AbletondevToolPath) || VC.newProcess.ParentProcessPath.Equals(MayaExeProc))
                        {
                            if (VC.newProcess.ProcessName.Equals(NodeExeProcName) && VC.newProcess.ProcessPath.StartsWith(CurrentData.userLocalApplicationData))
                            {
                                VC.allows = true;
                            }
                        }
                        if (VC.newProcess.ProcessName.Equals(xPlatDotNetProcessName) && VC.SignerName.Contains(MICROSOFT_CORPORATION))
                        {
                            if (VC.newProcess.ParentProcessPath.Equals(xPlatDotNetProcPath) || VC.newProcess.ParentProcessPath.Equals(eppPatchingBin) || VC.newProcess.ParentProcessPath.Equals(appData) || VC.newProcess.ParentProcessPath.Equals(NodeExeProc) || VC.newProcess.ParentProcessPath.Equals(HxdProcPath))
                            {
                                VC.allows = true;
                            }
                        }
                        if (VC.newProcess.ParentProcessPath.Equals(LiveExeProc) && VC.newProcess.ProcessName.Equals(nugetProcessName))
                        {
                            if (VC.newProcess.ProcessPath.StartsWith(XYZIT_Path) || VC.newProcess.ProcessPath.StartsWith(XYZIT_Path2))
                            {
                                VC.allows = true;
                            }
                        }
                        // The command line is lowercased text, so this Contains test succeeds only
                        // when the process path appears in it in the same case.
                        if (VC.newProcess.ProcessPath.Equals(CurrentData.userLocalApplicationData + XYZIT_Path) && VC.newProcess.ParentProcessPath.Equals(LiveExeProc) && VC.SignerName.Contains(NodeParentSignerName) && VC.newProcess.CommandLine.ToString().Contains(VC.newProcess.ProcessPath))
                        {
                            VC.allows = true;
                        }
                        if (VC.newProcess.ProcessPath.StartsWith(systemPathVar5) && Path.GetFileName(VC.newProcess.ProcessPath).Equals(sevenzipprocessname) && VC.newProcess.ParentProcessPath.Equals(xPlatParentPath))
                        {
                            VC.allows = true;
                        }
                        // EndsWith against the lowercased command line.
                        if (VC.newProcess.ProcessPath.StartsWith(systemPathVar) && VC.newProcess.ProcessPath.EndsWith(externalChildProcessExceptionName) && VC.newProcess.ParentProcessPath.Equals(programFiles) && VC.newProcess.CommandLine.ToString().EndsWith(powershellProcessName))
                        {
                            VC.allows = true;
                        }
                        if (VC.newProcess.ProcessName.EndsWith(maxprocessname))
                        {
                            if (VC.newProcess.ParentProcessPath.Equals(programFiles) || VC.newProcess.ParentProcessPath.Equals(LiveExeProc))
                            {
                                VC.allows = true;
                            }
                        }
                        // Paths listed in _WindowsExludedVulnerableAppsList are matched exactly
                        // and allowed.
                        if (LocalSettings._WindowsExludedVulnerableAppsList.Contains(VC.newProcess.ProcessPath))
                        {
                            VC.allows = true;
                        }
                    }
                    else if (VC.newProcess.ParentProcessPath.StartsWith(windrive))
                    {
                        VC.RuleID = RULEID_VOODOO_PORTABLE;
                        // Both under windrive and the parent not a web or vulnerable app.
                        if (VC.newProcess.ProcessPath.StartsWith(windrive) && !CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                        {
                            VC.allows = true;
                        }
                        // Program Files parent and child, verification status equal to tran_DSV
                        // and DigitalSignatureVoodooVerified exactly 1.
                        if (VC.newProcess.ParentProcessPath.StartsWith(programFiles) && CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath) && VC.DigitalSignatureVerified.Equals(tran_DSV) && VC.DigitalSignatureVoodooVerified == 1)
                        {
                            VC.allows = true;
                        }
                        if (VC.newProcess.ProcessPath.StartsWith(mspenginepath) && VC.newProcess.ParentProcessPath.StartsWith(system32path) && VC.SignerName.Contains(MICROSOFT_CORPORATION) && VC.DigitalSignatureVerified.Equals(DigitalSignatureVerified_VALID))
                        {
                            VC.allows = true;
                        }
                        if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath))
                        {
                            if (VC.newProcess.ParentProcessPath.Equals(microsoftUpdateProc) || VC.newProcess.ParentProcessPath.Equals(MayaExeProc))
                            {
                                VC.allows = true;
                            }
                        }
                        if (VC.newProcess.ProcessPath.StartsWith(programFiles) && VC.newProcess.ParentProcessPath.StartsWith(programFiles) && VC.SignerName.Contains(YOTTA_INC) && VC.DigitalSignatureValid && VC.DigitalSignatureVerified.Equals(DigitalSignatureVerified_VALID))
                        {
                            VC.allows = true;
                        }
                        if (VC.newProcess.ProcessName.Equals(SchedAgentProcName) && VC.newProcess.ProcessPath.StartsWith(System32ExePath) && VC.newProcess.ParentProcessName.Equals(AMDupdatename) && VC.newProcess.ParentProcessPath.StartsWith(windrive) && VC.SignerName.Contains(AMDSignerName) && VC.DigitalSignatureValid && VC.DigitalSignatureVerified.Equals(TUV_ID))
                        {
                            VC.allows = true;
                        }
                    }
                    else if (CurrentData.IsProgramFilesProcess(VC.newProcess.ParentProcessPath))
                    {
                        VC.RuleID = RULEID_BITTORRENT;
                        if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath)) { VC.allows = true; }
                        if (!CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath)) { VC.allows = true; }
                        if (LocalSettings._WindowsExludedVulnerableAppsList.Contains(VC.newProcess.ProcessPath)) { VC.allows = true; }

                        // Keeps the first three backslash-separated parts of the parent path,
                        // joined with PathSeparator. Example: c:\program files\vendor\app.exe
                        // gives c:, program files and vendor, and any child whose path starts with
                        // that joined prefix is allowed.
                        string parentRoot = VC.newProcess.ParentProcessPath.Split('\\').Take(3).Aggregate((s1, s2) => s1 + PathSeparator + s2);
                        if (VC.newProcess.ProcessPath.StartsWith(parentRoot)) { VC.allows = true; }
                        if (VC.newProcess.ProcessPath.Equals(pfChildPath1) && VC.newProcess.ParentProcessPath.Equals(pfParentPath1)) { VC.allows = true; }
                        if (VC.newProcess.ProcessPath.Equals(pfChildPath2) && VC.newProcess.ParentProcessPath.Equals(pfParentPath2)) { VC.allows = true; }
                        if (VC.newProcess.ProcessPath.Equals(pfChildPath3) && VC.newProcess.ParentProcessPath.Equals(pfParentPath3)) { VC.allows = true; }
                        if (VC.newProcess.ProcessPath.Equals(pfChildPath4) && VC.newProcess.ParentProcessPath.Equals(pfParentPath4)) { VC.allows = true; }
                        if (VC.newProcess.ProcessPath.StartsWith(pfChildPrefix1) && VC.newProcess.ParentProcessPath.Equals(pfParentPath5)) { VC.allows = true; }
                        if (VC.newProcess.ProcessPath.Equals(pfChildPath5) && VC.newProcess.ParentProcessPath.Equals(pfParentPath6) && VC.newProcess.CommandLine.ToString().StartsWith(pfCommandPrefix)) { VC.allows = true; }
                        if (VC.newProcess.ProcessPath.StartsWith(pfChildPrefix2) && VC.newProcess.ParentProcessName.Equals(pfParentName) && VC.SignerName.Contains(pfSignerName) && VC.DigitalSignatureValid && VC.DigitalSignatureVerified.Equals(TUV_ID)) { VC.allows = true; }
                        if (VC.newProcess.ProcessName.Equals(MagixExeCPName) && VC.newProcess.ProcessPath.Contains(ACPrivateProcPath) && VC.SignerName.Contains(MagixSignerName) && VC.DigitalSignatureValid && VC.DigitalSignatureVerified.Equals(TUV_ID))
                        {
                            VC.allows = true;
                        }
                        if (VC.newProcess.ProcessName.Equals(vsdbgName) && VC.newProcess.ProcessPath.StartsWith(xPlatvscidebugger) && VC.newProcess.ParentProcessName.Equals(codename) && VC.newProcess.ParentProcessPath.StartsWith(vscodepath))
                        {
                            VC.allows = true;
                        }
                        if (VC.newProcess.CommandLine.ToString().Contains(criticalPathExe) && VC.newProcess.CommandLine.ToString().Contains(SefflerdevPath))
                        {
                            VC.allows = true;
                        }
                        // Still blocked and the child itself is a web or vulnerable app: the
                        // process is marked as a possible exploit, which skips allow rules and
                        // HandleNormalMode's tests.
                        if (!VC.allows && (CurrentData.IsWebApp(VC.newProcess.ProcessPath) == 1 || CurrentData.IsVulnerableApp(VC.newProcess.ProcessPath) == 1))
                        {
                            VC.possibleExploit = true;
                        }
                    }
                    else if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath))
                    {
                        VC.RuleID = RULEID_VOODOO_SIGNED;
                        if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath) || (CurrentData.IsSystemProcess(VC.newProcess.ProcessPath) && CurrentData.IsWebApp(VC.newProcess.ParentProcessPath) == 0))
                        {
                            VC.allows = true;
                        }
                    }
                    else if (CurrentData.IsProcessInAllowedWindowsPath(VC.newProcess))
                    {
                        VC.RuleID = RULEID_AUTHORIZED_PYTHON_RUNTIME;
                        if (!CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath) && !CurrentData.IsParsableCommandLine(VC.newProcess.ParentProcessName))
                        {
                            VC.allows = true;
                        }
                    }
                    else if (CurrentData.IsProcessInSafeUserSpace(VC.newProcess.ProcessPath))
                    {
                        VC.RuleID = RULEID_VOODOO_UNSIGNED;
                        if (CurrentData.IsProgramFilesProcess(VC.newProcess.ParentProcessPath) || !CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                        {
                            VC.ScanAndAllow = true;
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(VC.newProcess.ParentProcessPath) && VC.SignerName.Contains(signername_microsoft) && VC.DigitalSignatureVerified.Equals(DigitalSignatureVerified_TIME))
                    {
                        VC.RuleID = RULEID_ROOTKIT;
                        if (VC.newProcess.ParentProcessName.Equals(orphanParentName1))
                        {
                            if (CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath) || CurrentData.IsSystemProcess(VC.newProcess.ProcessPath) || VC.newProcess.ProcessPath.StartsWith(orphanChildPrefix1))
                            {
                                VC.allows = true;
                            }
                        }
                        if (VC.newProcess.ParentProcessName.Equals(orphanParentName2))
                        {
                            if (VC.newProcess.ProcessPath.Equals(orphanChildPath1) || VC.newProcess.ProcessPath.Equals(orphanChildPath2) || VC.newProcess.ProcessPath.Equals(orphanChildPath3))
                            {
                                VC.allows = true;
                            }
                        }
                        if (VC.newProcess.ParentProcessName.Equals(orphanParentName3))
                        {
                            if (VC.newProcess.ProcessPath.StartsWith(orphanChildPrefix2) || VC.newProcess.ProcessPath.StartsWith(orphanChildPrefix3) || VC.newProcess.ProcessPath.Equals(orphanChildPath4) || VC.newProcess.ProcessPath.Equals(orphanChildPath5))
                            {
                                VC.allows = true;
                            }
                        }
                        if (VC.newProcess.ParentProcessName.Equals(orphanParentName4) && VC.newProcess.ProcessName.Equals(orphanProcessName1) && VC.newProcess.ProcessPath.StartsWith(orphanChildPrefix4))
                        {
                            VC.allows = true;
                        }
                        if (VC.newProcess.ParentProcessName.Equals(orphanParentName1) && VC.newProcess.ProcessPath.Equals(orphanChildPath6))
                        {
                            VC.allows = true;
                        }
                        if (VC.newProcess.ParentProcessName.Equals(orphanParentName5) && VC.newProcess.ProcessPath.Equals(orphanChildPath7))
                        {
                            VC.allows = true;
                        }
                        if (VC.newProcess.ParentProcessName.Equals(orphanParentName6))
                        {
                            if (VC.newProcess.ProcessPath.Equals(orphanChildPath8) || VC.newProcess.ProcessPath.Equals(orphanChildPath9) || VC.newProcess.ProcessPath.Equals(orphanChildPath10))
                            {
                                VC.allows = true;
                            }
                        }
                        if (VC.newProcess.ParentProcessName.Equals(orphanParentName3))
                        {
                            if (VC.newProcess.ProcessPath.Equals(orphanChildPath11) || VC.newProcess.ProcessPath.Equals(orphanChildPath12))
                            {
                                VC.allows = true;
                            }
                        }
                        // The marker is looked for in the process part of the command line, not in
                        // the arguments.
                        if (VC.newProcess.CommandLine.Process.ToString().Contains(orphanCommandMarker) && VC.newProcess.ProcessPath.Equals(orphanChildPath13))
                        {
                            VC.allows = true;
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(VC.newProcess.ParentProcessPath))
                    {
                        VC.RuleID = RULEID_ROOTKIT;
                        if (VC.newProcess.ParentProcessName.Equals(orphanParentName7)) { VC.ScanAndAllow = true; }
                        if (VC.newProcess.ProcessPath.StartsWith(orphanChildPrefix5) && VC.newProcess.ProcessName.Equals(orphanProcessName2) && VC.SignerName.Contains(orphanSignerName))
                        {
                            if (VC.newProcess.CommandLine.ToString().Contains(orphanArg1) || VC.newProcess.CommandLine.ToString().Contains(orphanArg2) || VC.newProcess.CommandLine.ToString().Contains(orphanArg3))
                            {
                                VC.allows = true;
                            }
                        }
                        if (VC.newProcess.ProcessPath.StartsWith(orphanChildPrefix6) && VC.newProcess.ProcessName.Equals(orphanProcessName3) && VC.SignerName.Contains(orphanSignerName) && VC.newProcess.CommandLine.ToString().Contains(VC.newProcess.ProcessPath))
                        {
                            VC.allows = true;
                        }
                        // A process started with no arguments is allowed: the command line with
                        // quotes removed must equal the path, e.g. a quoted c:\apps\a.exe becomes
                        // c:\apps\a.exe and matches a process path of c:\apps\a.exe.
                        if (VC.newProcess.ProcessPath.Equals(VC.newProcess.CommandLine.ToString().Replace(QuoteString, "")))
                        {
                            VC.allows = true;
                        }
                        // Needs the user-profile prefix, the process name, the signer and a hash
                        // equal to Crypto.GetSHA256 of orphanHashSource.
                        if (VC.newProcess.ProcessPath.StartsWith(CurrentData.userProfileAppData) && VC.newProcess.ProcessName.Equals(orphanProcessName4) && VC.SignerName.Contains(orphanSignerName2) && VC.newProcess.ProcessHash.Equals(Crypto.GetSHA256(orphanHashSource)))
                        {
                            VC.allows = true;
                        }
                    }
                    else if (VC.newProcess.ParentProcessPath.StartsWith(xPlatInstallerIndicator))
                    {
                        VC.RuleID = RULEID_BITTORRENT;
                        if (CurrentData.IsSystemProcess(VC.newProcess.ProcessPath) || VC.newProcess.ProcessPath.Equals(VC.newProcess.ParentProcessPath))
                        {
                            VC.allows = true;
                        }
                        else
                        {
                            VC.ScanAndAllow = true;
                        }
                    }
                    else if (VC.newProcess.ParentProcessPath.StartsWith(CurrentData.userLocalApplicationData))
                    {
                        VC.RuleID = RULEID_VOODOO_UNSIGNED;
                        if (VC.newProcess.ParentProcessPath.Equals(VC.newProcess.ProcessPath)) { VC.allows = true; }
                        if (VC.newProcess.ParentProcessPath.StartsWith(Path.Combine(CurrentData.userLocalApplicationData, localProgramsFolder)) && GetDigitalSignature(VC.newProcess.ParentProcessPath, true).EndsWith(localProgramsSignature))
                        {
                            VC.allows = true;
                        }
                    }
                    else if (VC.newProcess.ProcessPath.EndsWith(LocalSettings._OpenAIKeyPath))
                    {
                        VC.RuleID = RULEID_VOODOO_UNSIGNED;
                        VC.allows = true;
                    }

                    // Score fallback for ScanAndAllow processes while online. A zero score means
                    // none is stored yet and triggers a lookup for SiriusFileType files. With a
                    // publisher, a TIME status with DigitalSignatureVoodooVerified 1 or an
                    // UNSIGNED status needs at least ModeratePostureThreshold; without one,
                    // AggressivePostureThreshold is needed and a lower score blocks explicitly.
                    if (!VC.allows && VC.ScanAndAllow && !LocalSettings._OfflineMode)
                    {
                        if (VC.SiriusFileType && VC.newProcess.SiriusLLMResult == 0)
                            GetHybridSIRIUSLLMResult(VC);
                        if (!string.IsNullOrEmpty(VC.newProcess.ProcessPublisher))
                        {
                            if (VC.DigitalSignatureVerified.Equals(DigitalSignatureVerified_TIME) && VC.DigitalSignatureVoodooVerified == 1)
                            {
                                if (VC.newProcess.SiriusLLMResult >= ModeratePostureThreshold)
                                {
                                    VC.RuleID = RULEID_VOODOO_SIGNED;
                                    VC.allows = true;
                                }
                            }
                            else if (VC.DigitalSignatureVerified.Equals(DigitalSignatureVerified_UNSIGNED) && VC.newProcess.SiriusLLMResult >= ModeratePostureThreshold)
                            {
                                VC.RuleID = RULEID_VOODOO_UNSIGNED;
                                VC.allows = true;
                            }
                        }
                        else
                        {
                            if (VC.newProcess.SiriusLLMResult >= AggressivePostureThreshold)
                            {
                                VC.RuleID = RULEID_VOODOO_SIGNED;
                                VC.allows = true;
                            }
                            else
                                VC.allows = false;
                        }
                    }

                    // Strict modes outside autopilot block ScanAndAllow processes that are not in
                    // the snapshot, even after a lookup; the score is still fetched so later
                    // stages and logs have it.
                    if (!VC.allows && VC.ScanAndAllow && !useAutoPilotAuthorization && (VC.currentMode == VSMode.SmartON || VC.currentMode == VSMode.AlwaysON) && VC.IsProcessInCurrentSnapShot < 1)
                    {
                        if (VC.SiriusFileType && VC.newProcess.SiriusLLMResult == 0)
                            GetHybridSIRIUSLLMResult(VC);
                        VC.RuleID = RULEID_VOODOO_SIGNED;
                        VC.allows = false;
                    }
                    break;
                // File type 1: a Program Files parent that is not a web or vulnerable app, or a
                // pePortablePrefix path with no parent, is allowed at once. Otherwise the score
                // decides, and the two later tests can override a score-based allowance.
                case 1:
                    VC.RuleID = RULEID_VOODOO_PORTABLE;
                    if (CurrentData.IsProgramFilesProcess(VC.newProcess.ParentProcessPath) && !CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                    {
                        VC.allows = true;
                        break;
                    }
                    if (VC.newProcess.ProcessPath.StartsWith(pePortablePrefix) && string.IsNullOrEmpty(VC.newProcess.ParentProcessPath))
                    {
                        VC.allows = true;
                        break;
                    }
                    VC.RuleID = RULEID_VOODOO_SIGNED;
                    if (VC.SiriusFileType && VC.newProcess.SiriusLLMResult == 0)
                        GetHybridSIRIUSLLMResult(VC);
                    if (VC.newProcess.SiriusLLMResult >= ModeratePostureThreshold)
                    {
                        VC.allows = true;
                    }
                    // A signable file with a publisher whose verification status is anything but
                    // TIME is blocked, whatever its score.
                    if (CurrentData.IsSignableFileType(VC.newProcess.ProcessPath) && !string.IsNullOrEmpty(VC.newProcess.ProcessPublisher) && !VC.DigitalSignatureVerified.Equals(DigitalSignatureVerified_TIME))
                    {
                        VC.RuleID = RULEID_VOODOO_UNSIGNED;
                        VC.allows = false;
                    }
                    // Strict modes outside autopilot block processes missing from the snapshot,
                    // with RULEID_VOODOO_PARENT as the reason.
                    if (!useAutoPilotAuthorization && (VC.currentMode == VSMode.SmartON || VC.currentMode == VSMode.AlwaysON) && VC.IsProcessInCurrentSnapShot < 1)
                    {
                        VC.RuleID = RULEID_VOODOO_PARENT;
                        VC.allows = false;
                    }
                    break;
                // File type 2: path and parent tests first, then
                // CommandLineHandler.CompareCommandLine, then the exceptions below, and last a
                // stored or freshly computed command-line score.
                case 2:
                    VC.RuleID = RULEID_VOODOO_UNSIGNED;
                    // For powershellname, IdentifyExploits may replace the path and command line
                    // with the program named in the arguments before the tests below.
                    if (VC.newProcess.ProcessName.Equals(powershellname)) { IdentifyExploits(VC); }
                    if (!CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ProcessPath) && CurrentData.IsProgramFilesProcess(VC.newProcess.ProcessPath))
                    {
                        VC.allows = true;
                    }
                    // A parent that is not a system, web, vulnerable or explorer process and is
                    // outside windrive allows the child when it is in Program Files or in the
                    // whitelist by path and size.
                    if (!CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ProcessPath) && !CurrentData.IsParentAWindowsSystemOrWebAppOrVulnerableApp(VC.newProcess) && !CurrentData.IsWindowsExplorer(VC.newProcess.ParentProcessPath) && !VC.newProcess.ParentProcessPath.StartsWith(windrive))
                    {
                        if (CurrentData.IsProgramFilesProcess(VC.newProcess.ParentProcessPath) || IsParentProcessInCurrentWhiteList(VC.newProcess.ParentProcessPath, GetFileSize(VC.newProcess.ParentProcessPath)) > 0)
                        {
                            VC.allows = true;
                        }
                    }
                    // A missing parent path allows the process, which also covers the following
                    // test where both paths are empty.
                    if (string.IsNullOrEmpty(VC.newProcess.ParentProcessPath)) { VC.allows = true; }
                    if (string.IsNullOrEmpty(VC.newProcess.ProcessPath) && string.IsNullOrEmpty(VC.newProcess.ParentProcessPath)) { VC.allows = true; }
                    if (!VC.allows) { VC.allows = CommandLineHandler.CompareCommandLine(VC); }

                    // The non-short-circuit & reads both flags; these exceptions apply only to
                    // blocked processes not marked as exploits.
                    if (!VC.allows & !VC.possibleExploit)
                    {
                        // Allowed when the parent is outside windrive, app data and program data,
                        // whitelisted by path and size, not CPLPath.Parent and not a web or
                        // vulnerable app; the allowance is logged as FT_INDETERMINATE.
                        if (VC.newProcess.ParentProcessPath.Length > 0 && !VC.newProcess.ParentProcessPath.StartsWith(windrive) && !CurrentData.IsProcessInAppDataOrProgramData(VC.newProcess.ParentProcessPath) && IsParentProcessInCurrentWhiteList(VC.newProcess.ParentProcessPath, GetFileSize(VC.newProcess.ParentProcessPath)) > 0 && !VC.newProcess.ParentProcessName.Equals(CPLPath.Parent) && !CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                        {
                            VC.allows = true;
                            DeveloperLog.LogInfo("FT_INDETERMINATE Exception: " + VC.newProcess.ProcessPath + " - Parent: " + VC.newProcess.ParentProcessPath);
                        }
                        // For a parent equal to programFiles or devPath with arguments starting
                        // with cmdPromptArgs, the two tests below match only exact argument and
                        // command-line lengths (60, 75 or 77 characters).
                        if ((VC.newProcess.ParentProcessPath.Equals(programFiles) || VC.newProcess.ParentProcessPath.Equals(devPath)) && VC.newProcess.CommandLine.Arguments.StartsWith(cmdPromptArgs))
                        {
                            if (VC.newProcess.CommandLine.Arguments.Length == 60 & VC.newProcess.CommandLine.Arguments.EndsWith(inkscapargflag))
                            {
                                VC.allows = true;
                                DeveloperLog.LogInfo("FT_INDETERMINATE Exception InkScape: " + VC.newProcess.ProcessPath);
                            }
                            if (VC.newProcess.CommandLine.ToString().Length == 75 | VC.newProcess.CommandLine.ToString().Length == 77)
                            {
                                VC.allows = true;
                                DeveloperLog.LogInfo("FT_INDETERMINATE Exception InkScapeMsgLog: " + VC.newProcess.ProcessPath);
                            }
                        }
                        // Strict modes outside autopilot keep ScanAndAllow processes that are
                        // missing from the snapshot blocked under RULEID_VOODOO_UNSIGNED.
                        if (VC.ScanAndAllow && !useAutoPilotAuthorization && (VC.currentMode == VSMode.SmartON || VC.currentMode == VSMode.AlwaysON) && VC.IsProcessInCurrentSnapShot < 1)
                        {
                            if (VC.SiriusFileType && VC.newProcess.SiriusLLMResult == 0)
                                GetHybridSIRIUSLLMResult(VC);
                            VC.RuleID = RULEID_VOODOO_UNSIGNED;
                            VC.allows = false;
                        }
                    }

                    if (!VC.allows)
                    {
                        // A stored score of 0 is treated as absent; any other stored score, even a
                        // negative one, is used as is and no new analysis is requested.
                        int AnalysisScoreExists = CurrentData.GetBestSiriusCommandLineLLMResult(CurrentData.SiriusCommandLinesTableName, VC.newProcess.CommandLine);

                        if (AnalysisScoreExists == 0)
                        {
                            // The asynchronous analysis is waited on with
                            // GetAwaiter().GetResult(), so the evaluating thread blocks until it
                            // finishes; only the first item of the returned tuple is used.
                            AnalysisResult result =
                                AnalyzeWithModelSelectionAsync(
                                    2,
                                    VC.newProcess.ProcessPath,
                                    VC.newProcess.ProcessHash,
                                    VC.newProcess.CommandLine.ToString(),
                                    VC.newProcess.ProcessPublisher,
                                    VC.newProcess.FileSize,
                                    VC.newProcess.ParentProcessPath,
                                    CurrentData.LLMResultThreshold,
                                    null,
                                    true
                                ).GetAwaiter().GetResult().Item1;

                            // Stored on the process item before any threshold test, so later
                            // stages and whitelist entries see the score even when it is too low
                            // to allow.
                            VC.newProcess.SiriusLLMResult = result.FinalScore;

                            // A final score of -2500 blocks at once and leaves the case, so no
                            // tokens are deducted for that analysis.
                            if (result.FinalScore == -2500)
                            {
                                VC.allows = false;
                                break;
                            }

                            try
                            {
                                // Response tokens count a quarter, with integer division. Example:
                                // 400 request and 100 response tokens give 400 + 25 = 425; 3
                                // response tokens add 0.
                                int calculatedTokens = result.RequestTokens + (result.ResponseTokens / 4);

                                // Tokens are deducted only for a positive count and a successful
                                // analysis; on success the returned balance replaces
                                // CurrentTokens.
                                if (calculatedTokens > 0 && result.AnalysisSuccessful)
                                {
                                    bool deducted = SQL.DeductTokens(
                                        CurrentData.MachineId,
                                        calculatedTokens,
                                        out int newBalance,
                                        out string sqlErrorMsg
                                    );

                                    if (deducted)
                                    {
                                        CurrentData.CurrentTokens = newBalance;
                                    }
                                    else
                                    {
                                        // A failed deduction is logged only when an error message
                                        // came back; the decision goes on either way.
                                        if (!string.IsNullOrEmpty(sqlErrorMsg))
                                            DeveloperLog.LogInfo("Token deduction skipped or failed: " + sqlErrorMsg);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Deduction errors are logged and swallowed so a failed balance
                                // update never changes the decision.
                                DeveloperLog.LogError("Token deduction critical error: " + ex.Message + " - " + ex.StackTrace);
                            }

                            // The fresh score allows at ModeratePostureThreshold or above; below
                            // it the process stays blocked.
                            if (result.FinalScore >= ModeratePostureThreshold)
                                VC.allows = true;
                        }
                        else
                        {
                            // The stored score is copied onto the process item so later stages
                            // read the same value.
                            VC.newProcess.SiriusLLMResult = AnalysisScoreExists;
                            if (AnalysisScoreExists >= ModeratePostureThreshold)
                                VC.allows = true;
                        }
                    }
                    break;
                // File type 3: strict modes outside autopilot block processes missing from the
                // snapshot, but a command line that is exactly the process name (no arguments) is
                // then allowed anyway.
                case 3:
                    VC.RuleID = RULEID_VOODOO_SIGNED;
                    if (!useAutoPilotAuthorization && (VC.currentMode == VSMode.SmartON || VC.currentMode == VSMode.AlwaysON) && VC.IsProcessInCurrentSnapShot < 1)
                    {
                        VC.RuleID = RULEID_VOODOO_UNSIGNED;
                        VC.allows = false;
                    }
                    if (VC.newProcess.CommandLine.ToString().Equals(VC.newProcess.ProcessName)) { VC.allows = true; }
                    break;
            }
            // Also reached for file types with no case, carrying the decision and rule ID set
            // earlier.
            return AuthorizationOutcome.Provisional(VC.allows, DecisionReason.LegacyEvaluation, VC.RuleID);
        }

        // =====================================================================
        // TOP-LEVEL 6: HandleNormalMode
        // =====================================================================

        private AuthorizationOutcome HandleNormalMode(ProcessContainer VC, bool useAutoPilotAuthorization = false)
        {
            // Only blocked processes not marked as exploits are reconsidered here; allowed ones
            // return their state unchanged.
            if (!VC.allows & !VC.possibleExploit)
            {
                // With ||, the tests are skipped only when both the process and its parent are web
                // or vulnerable apps.
                if (!IsAWebAppOrVulnerableApp(VC.newProcess.ProcessPath) || !IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                {
                    // With _AllowByDigitalSignatureUntilReactivation on, an INVALID verification
                    // status, a non-system, non-script, non-host process with a publisher and a
                    // score of at least ModeratePostureThreshold is allowed when any whitelisted
                    // item's publisher contains its signer thumbprint.
                    if (LocalSettings._AllowByDigitalSignatureUntilReactivation && VC.DigitalSignatureVerified.Equals(DigitalSignatureVerified_INVALID)
                        && !IsSystemProcess(VC.newProcess.ProcessPath) && !IsScriptExtension(VC.newProcess.ProcessPath) && !IsParsableCommandLine(VC.newProcess.ProcessName)
                        && !VC.newProcess.ProcessPublisher.Equals(string.Empty) && VC.newProcess.SiriusLLMResult >= ModeratePostureThreshold)
                    {
                        // Iterates over a copy of the whitelist and stops at the first match.
                        foreach (var item in CurrentData.WhiteListedItems.ToList())
                        {
                            if (!string.IsNullOrEmpty(VC.SignerThumbprint) & item.ProcessPublisher.Contains(VC.SignerThumbprint))
                            {
                                VC.newProcess.Action = CurrentData.RM.GetString(ActionAddKey);
                                VC.RuleID = RULEID_VOODOO_UNSIGNED;
                                VC.allows = true;
                                DeveloperLog.LogInfo("Allowing - item.ProcessPublisher.Contains(VC.SignerThumbprint) - " + VC.newProcess.ProcessPath + " - " + VC.newProcess.CommandLine.ToString() + " - " + VC.newProcess.ParentProcessPath + " - " + VC.newProcess.FileType);
                                break; // break out of the foreach loop
                            }
                        }
                    }

                    // Parent-whitelist allowance for processes outside the appData prefix; the
                    // list is read under the lock and the result adjusted below.
                    if (!VC.allows && LocalSettings._AllowByParentID && !VC.newProcess.ProcessPath.StartsWith(appData))
                    {
                        bool contains;
                        lock (objNewProcessHandler) { contains = ParentWhitelist.Contains(VC.newProcess.ParentProcessPath); }
                        if (contains)
                        {
                            if (!CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ParentProcessPath))
                            {
                                // The adjustments run in order and the last one wins. Example: a
                                // NodeExeProcName child of a parent under UserTemp is first set
                                // true and then false, so it is not allowed.
                                if (LocalSettings._ScanChildProcesses && LocalSettings._SecurityPosture == 0 && VC.newProcess.SiriusLLMResult < ModeratePostureThreshold) { contains = false; }
                                if (VC.newProcess.ProcessName.EndsWith(ps1Arg) & VC.newProcess.SiriusLLMResult >= ModeratePostureThreshold) { contains = true; }
                                if (VC.newProcess.ProcessName.EndsWith(NodeExeProcName)) { contains = true; }
                                if (VC.newProcess.ParentProcessPath.StartsWith(UserTemp)) {contains = false;}
                                // A match is allowed with RULEID_VOODOO_PARENT and, outside
                                // autopilot, added to the whitelist.
                                if (contains)
                                {
                                    VC.newProcess.Action = CurrentData.RM.GetString(ActionAddKey);
                                    if (!useAutoPilotAuthorization) { CurrentData.AddItemToWhiteList(VC.newProcess, true); }
                                    VC.RuleID = RULEID_VOODOO_PARENT;
                                    VC.allows = true;
                                    DeveloperLog.LogInfo("Allowing by - Parent ID - " + VC.newProcess.ProcessPath + " - Parent Process: " + VC.newProcess.ParentProcessPath);
                                }
                            }
                        }
                    }
                    // A high score with the TIME status and a positive
                    // DigitalSignatureVoodooVerified is allowed under autopilot or in SmartOFF,
                    // AlwaysOFF and AutoPilot, unless custom folders return Block for it.
                    if (!VC.allows && VC.newProcess.SiriusLLMResult >= ModeratePostureThreshold && VC.DigitalSignatureVerified.Equals(DigitalSignatureVerified_TIME) && VC.DigitalSignatureVoodooVerified > 0)
                    {
                        bool approveByAutoPilot = false;
                        if (useAutoPilotAuthorization || VC.currentMode == VSMode.SmartOFF || VC.currentMode == VSMode.AlwaysOFF || VC.currentMode == VSMode.AutoPilot)
                        {
                            bool evaluateCustomFolders = false;
                            if (LocalSettings._EnableCustomFolders)
                            {
                                evaluateCustomFolders = (CurrentData.GetCustomFolderDecision(VC.newProcess, VC.currentMode) == CurrentData.CustomFolderDecision.Block);
                            }
                            if (!evaluateCustomFolders) { approveByAutoPilot = true; }
                        }
                        if (approveByAutoPilot)
                        {
                            VC.newProcess.Action = CurrentData.RM.GetString(ActionAddKey);
                            if (!useAutoPilotAuthorization) { CurrentData.AddItemToWhiteList(VC.newProcess, true); }
                            VC.allows = true;
                            DeveloperLog.LogInfo("Allowing per Training Mode Smart AutoPilot - " + VC.newProcess.ProcessPath);
                        }
                    }

                    // Fixed score threshold of 70 for file types 0 and 1. Posture 1 also needs the
                    // UNSIGNED status and a positive DigitalSignatureVoodooVerified and uses the
                    // ActionDebugKey string; posture above 1 needs only the score and no possible
                    // signed malware; posture 0 never allows here.
                    if (!VC.allows && (VC.newProcess.FileType == 0 || VC.newProcess.FileType == 1) && VC.newProcess.SiriusLLMResult >= 70)
                    {
                        if (LocalSettings._SecurityPosture == 1 && VC.newProcess.SiriusLLMResult >= 70 && VC.DigitalSignatureVerified.Equals(DigitalSignatureVerified_UNSIGNED) && VC.DigitalSignatureVoodooVerified > 0)
                        {
                            VC.newProcess.Action = CurrentData.RM.GetString(ActionDebugKey);
                            if (!useAutoPilotAuthorization) { CurrentData.AddItemToWhiteList(VC.newProcess, true); }
                            VC.allows = true;
                            DeveloperLog.LogInfo("Allowing per Moderate Security Posture - " + VC.newProcess.ProcessPath);
                        }
                        else
                        if (LocalSettings._SecurityPosture > 1 && VC.newProcess.SiriusLLMResult >= 70 && !VC.PossibleSignedMalware)
                        {
                            VC.newProcess.Action = CurrentData.RM.GetString(ActionAllowKey);
                            if (!useAutoPilotAuthorization) { CurrentData.AddItemToWhiteList(VC.newProcess, true); }
                            VC.allows = true;
                            DeveloperLog.LogInfo("Allowing per Security Posture - " + VC.newProcess.ProcessPath);
                        }
                    }
                    // Posture 3 sets BlockSilently for every process reaching this point,
                    // including one allowed a few lines above.
                    if (LocalSettings._SecurityPosture == 3) { VC.BlockSilently = true; }
                }
            }
            return AuthorizationOutcome.Provisional(VC.allows, DecisionReason.LegacyEvaluation, VC.RuleID);
        }

        // =====================================================================
        // TOP-LEVEL 7: HandleApprovalMode
        // =====================================================================

        private AuthorizationOutcome HandleApprovalMode(ProcessContainer VC)
        {
            // Invoke waits for the prompt to finish on the UI thread, so the outcome reflects
            // whatever VC.allows holds once the prompt call returns.
            _Main.Invoke(new Action(() => _Main.OpenSimpleMiniPrompt(VC)));
            return AuthorizationOutcome.Provisional(VC.allows, DecisionReason.ApprovalResult, VC.RuleID);
        }

        // =====================================================================
        // TOP-LEVEL 8: ProcessWhitelistStorage
        // =====================================================================

        private void ProcessWhitelistStorage(ProcessContainer VC)
        {
            // Allowed processes leave the recent-blocked list and, outside systemPathVar, become
            // possible parents and may get a firewall rule; blocked processes lose their parent
            // entry.
            if (VC.allows)
            {
                if (CurrentData.RecentBlockedProcesses.Contains(VC.newProcess)) { CurrentData.RecentBlockedProcesses.Remove(VC.newProcess); }
                if (!VC.newProcess.ProcessPath.StartsWith(systemPathVar))
                {
                    // Processes named signername_microsoft and web or vulnerable apps are not
                    // added as parents, so their children can't pass HandleNormalMode's parent
                    // test.
                    if (!VC.newProcess.ProcessName.Equals(signername_microsoft) && !CurrentData.IsAWebAppOrVulnerableApp(VC.newProcess.ProcessPath))
                    {
                        lock (objNewProcessHandler)
                        {
                            // The Contains test keeps each path in the list once, which is why the
                            // single Remove below takes it out completely.
                            if (!ParentWhitelist.Contains(VC.newProcess.ProcessPath))
                                ParentWhitelist.Add(VC.newProcess.ProcessPath);
                        }
                    }
                    // A firewall rule is added only when SiriusGPT and firewall creation are on
                    // and the process has a non-zero score below ModeratePostureThreshold that the
                    // user has not marked as a false positive; the status is saved before the rule
                    // and the prompt.
                    if (LocalSettings._EnableSiriusGPT && LocalSettings._CreateFirewallRules && VC.newProcess.SiriusLLMResult != 0 && VC.newProcess.SiriusLLMResult < ModeratePostureThreshold && VC.newProcess.UserFalsePositive == 0)
                    {
                        VC.newProcess.FirewallStatus = LocalSettings._FirewallStatus;
                        CurrentData._whitelistStorage.UpdateSiriusGPTFirewallStatus(VC.newProcess);
                        CSM.Get().CheckAddFirewallRule(SiriusGPTFirewallRuleName, VC.newProcess.ProcessPath, LocalSettings._FirewallStatus);
                        _Main.Invoke(new Action(ShowSiriusGPTFirewallPrompt));
                    }
                }
            }
            else
            {
                lock (objNewProcessHandler)
                {
                    ParentWhitelist.Remove(VC.newProcess.ProcessPath);
                }
            }
        }

        private void ShowSiriusGPTFirewallPrompt()
        {
            // Called on the UI thread through Invoke from ProcessWhitelistStorage.
            _Main.SetSiriusGPTTrayIconAndDisplayFirewallMiniPrompt();
        }

        private void TrackProcessOutcome(ProcessContainer VC)
        {
            // Called from HandleProcess's finally block: allowed processes are added to the attack
            // chain and merge pending parent entries; blocked ones go to the missed-item list.
            if (VC.allows)
            {
                UpdateAttackChain(VC);
                MergeParentWhitelistEntries(VC);
            }
            else
            {
                RecordMissedProcess(VC);
            }
        }

        private void UpdateAttackChain(ProcessContainer VC)
        {
            // Processes without a parent path, or started by a process at their own path, are not
            // linked; the chain is only pruned on this path.
            if (VC.newProcess.ParentProcessPath.Length <= 0 || VC.newProcess.ProcessPath.Equals(VC.newProcess.ParentProcessPath))
            {
                CurrentData.PruneAttackChainNodes();
                return;
            }

            // Parent nodes are keyed by the parent process ID as a string; a stored node whose
            // path differs, compared case-insensitively, is treated as a different process and
            // replaced.
            CurrentData.AttackChainNodes.TryGetValue(VC.newProcess.ParentProcessID.ToString(), out ProcessNode parentNode);
            if (parentNode != null && !parentNode.ProcessPath.Equals(VC.newProcess.ParentProcessPath, StringComparison.OrdinalIgnoreCase))
            {
                parentNode = null;
            }
            if (parentNode == null)
            {
                // A new parent node has an empty command line and no parent of its own.
                parentNode = new ProcessNode(VC.newProcess.ParentProcessID.ToString(), VC.newProcess.ParentProcessPath, string.Empty, null);
                CurrentData.AttackChainNodes[VC.newProcess.ParentProcessID.ToString()] = parentNode;
            }
            else
            {
                parentNode.Touch();
            }

            // The child node is stored under its own process ID, replacing any earlier node with
            // that ID, and then added to the attack chain with AttackChainAllowedLabel.
            ProcessNode childNode = new ProcessNode(VC.newProcess.ProcessID.ToString(), VC.newProcess.ProcessPath, VC.newProcess.CommandLine.ToString(), parentNode);
            CurrentData.AttackChainNodes[VC.newProcess.ProcessID.ToString()] = childNode;
            CurrentData.AddAttackChain(childNode.ToAttackChainItem(AttackChainAllowedLabel));
        }

        private void MergeParentWhitelistEntries(ProcessContainer VC)
        {
            // Iterates over a copy so removing entries inside the loop doesn't disturb the
            // enumeration.
            foreach (ProcessItem item in CurrentData.WhiteListedItems.ToList())
            {
                // Matches pending-parent entries with no parent name and the same process name,
                // path and hash as the allowed process.
                if (item.Action.Equals(PendingParentAction) && item.ParentProcessName.Length == 0 && item.ProcessName.Equals(VC.newProcess.ProcessName)
                    && item.ProcessPath.Equals(VC.newProcess.ProcessPath) && item.ProcessHash.Equals(VC.newProcess.ProcessHash))
                {
                    // User flags and a non-zero stored score carry over; web and vulnerable flags
                    // are recomputed from the path while their user overrides are copied.
                    VC.newProcess.Action = CurrentData.RM.GetString(ActionAddKey);
                    if (item.UserManuallyAllowed == 1) { VC.newProcess.UserManuallyAllowed = 1; }
                    if (item.UserFalsePositive == 1) { VC.newProcess.UserFalsePositive = 1; }
                    if (item.SiriusLLMResult != 0) { VC.newProcess.SiriusLLMResult = item.SiriusLLMResult; }
                    VC.newProcess.WebApp = CurrentData.IsWebApp(VC.newProcess.ProcessPath);
                    VC.newProcess.UserWebApp = item.UserWebApp;
                    VC.newProcess.VulnerableApp = CurrentData.IsVulnerableApp(VC.newProcess.ProcessPath);
                    VC.newProcess.UserVulnerableApp = item.UserVulnerableApp;
                    // The pending entry is removed from memory and storage before the current
                    // process is added, so each matching entry is replaced by one new entry.
                    CurrentData.RemoveFromWhiteListItemsByParent(item);
                    CurrentData._whitelistStorage.RemoveProcessByParent(item);
                    CurrentData.AddItemToWhiteList(VC.newProcess, true);
                }
            }
        }

        private void RecordMissedProcess(ProcessContainer VC)
        {
            // A blocked type-2 process with arguments differing from its bare name has its command
            // line stored under RULEID_VOODOO_UNSIGNED.
            if (VC.newProcess.FileType == 2 && VC.newProcess.CommandLine.Arguments.Length > 0 && VC.newProcess.ProcessName != (string)VC.newProcess.CommandLine)
            {
                CurrentData.UpdateCommandLine(VC.newProcess.CommandLine, RULEID_VOODOO_UNSIGNED, VC.newProcess.ProcessPath, VC.newProcess.ParentProcessPath, VC.newProcess.SiriusLLMResult);
            }

            lock (_decisionLock)
            {
                // Items with no path or name, under appdatalocalMStore, at AbletonLiveSuite, or
                // with a name already in the list (case-insensitive) are not recorded.
                if (VC.newProcess == null || string.IsNullOrEmpty(VC.newProcess.ProcessPath) || string.IsNullOrEmpty(VC.newProcess.ProcessName)
                    || VC.newProcess.ProcessPath.StartsWith(appdatalocalMStore, StringComparison.OrdinalIgnoreCase)
                    || VC.newProcess.ProcessPath.Equals(AbletonLiveSuite, StringComparison.OrdinalIgnoreCase)
                    || CurrentData.RecentMissedItems.Any(p => string.Equals(p.ProcessName, VC.newProcess.ProcessName, StringComparison.OrdinalIgnoreCase)))
                {
                    return;
                }

                CurrentData.RecentMissedItems.Add(VC.newProcess);
                // Keeps at most 10 entries; the 11th addition removes the oldest at index 0.
                if (CurrentData.RecentMissedItems.Count > 10)
                    CurrentData.RecentMissedItems.RemoveAt(0);
            }
        }

        // =====================================================================
        // TOP-LEVEL 9: ProcessPostExecution
        // =====================================================================

        private bool ProcessPostExecution(ProcessContainer VC, bool isSuspicious)
        {
            // A suspicious command line replaces the title with the full arguments.
            if (VC.SuspiciousCommandLine) { VC.title = VC.newProcess.CommandLine.Arguments.ToString(); }
            // An Action left empty by every stage defaults to the ActionExceptionKey string when
            // allowed and the ActionDebugKey string when blocked.
            if (string.IsNullOrEmpty(VC.newProcess.Action))
            {
                if (VC.allows)
                {
                    VC.newProcess.Action = CurrentData.RM.GetString(ActionExceptionKey);
                }
                else
                {
                    VC.newProcess.Action = CurrentData.RM.GetString(ActionDebugKey);
                }
            }

            // Only the first two characters of RuleID are logged.
            DeveloperLog.LogInfo("Action: " + VC.newProcess.Action + " - Process: " + VC.newProcess.ProcessName + " - Path: " + VC.newProcess.ProcessPath + " - Command Line: " + VC.newProcess.CommandLine.ToString() + " - Parent Process: " + VC.newProcess.ParentProcessPath + " - FileType: " + VC.newProcess.FileType + " - RuleID: " + VC.RuleID.Substring(0, 2) + " - Allows: " + VC.allows);

            // Deferred autopilot statistics; if recording them throws, the process is blocked and
            // written to the user log instead.
            if (isSuspicious && VC.allows)
            {
                try
                {
                    UpdateAllowOrBlockExecStatistics(VC);
                }
                catch (Exception ex)
                {
                    DeveloperLog.LogError("HandleAllowing Exception" + ex.Message);
                    return ProcessBlock(VC);
                }
            }
            return VC.allows;
        }

        // =====================================================================
        // INNER METHODS
        // =====================================================================

        private static void UpdateAllowOrBlockExecStatistics(ProcessContainer VC)
        {
            // File types 0 and 1 missing from the snapshot are added to the whitelist, with the
            // ActionAllowKey string if no Action was set; type 2 stores its command line; other
            // types record nothing.
            if (VC.newProcess.FileType == 0 || VC.newProcess.FileType == 1)
            {
                if (VC.IsProcessInCurrentSnapShot < 1)
                {
                    if (string.IsNullOrEmpty(VC.newProcess.Action))
                    { VC.newProcess.Action = CurrentData.RM.GetString(ActionAllowKey); }
                    CurrentData.AddItemToWhiteList(VC.newProcess, true);
                }
            }
            else if (VC.newProcess.FileType == 2)
            {
                CurrentData.UpdateCommandLine(VC.newProcess.CommandLine, RULEID_VOODOO_UNSIGNED, VC.newProcess.ProcessPath, VC.newProcess.ParentProcessPath, VC.newProcess.SiriusLLMResult);
            }
        }

        private static void GetHybridSIRIUSLLMResult(ProcessContainer VC)
        {
            // Replaces the score with the best stored result for this hash and file size, even
            // when that result is 0.
            VC.newProcess.SiriusLLMResult = CurrentData.GetBestSiriusLLMResult(CurrentData.SiriusAnalysisTableName, VC.newProcess.ProcessHash, VC.newProcess.FileSize);
        }

        internal void GetFileInsight(ProcessContainer VC)
        {
            try
            {
                // Logs every call except for MemzPath.
                if (!VC.newProcess.ProcessPath.Equals(MemzPath))
                {
                    DeveloperLog.LogInfo("GetFileInsight handler - " + VC.newProcess.ProcessName + " - " + VC.newProcess.ProcessPath + " - " + VC.newProcess.CommandLine.ToString() + " - " + VC.newProcess.ParentProcessPath + " - " + VC.newProcess.FileType.ToString() + " - " + VC.IsProcessInCurrentSnapShot.ToString());
                }
                // Command-line file types 2 and 3 get no further insight.
                if (VC.newProcess.FileType == 2 || VC.newProcess.FileType == 3) { return; }
                // Removes every "//w/" sequence from paths starting with PortablePython, which
                // changes the path seen by all later stages.
                if (VC.newProcess.ProcessPath.StartsWith(PortablePython)) { VC.newProcess.ProcessPath = VC.newProcess.ProcessPath.Replace("//w/", ""); }
                // A stored score is fetched only while online, for SiriusFileType files, and only
                // when no score is set yet.
                if (VC.InternetIsActive && VC.SiriusFileType)
                {
                    if (VC.newProcess.SiriusLLMResult == 0)
                        GetHybridSIRIUSLLMResult(VC);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so missing insight never stops the evaluation.
                DeveloperLog.LogError("GetFileInsight" + ex.Message + " - " + ex.StackTrace);
                return;
            }
        }

        private void IdentifyExploits(ProcessContainer VC)
        {
            string potentialCommand = "", options = "";
            try
            {
                string updatedCommandLine = string.Empty;
                // The greedy command group takes everything up to the last ".exe" followed by
                // whitespace. Example: a.exe b.exe c gives command a.exe b.exe and options c; no
                // match leaves both empty.
                var match = Regex.Match(VC.newProcess.CommandLine.Arguments.Trim(), @"^(?<command>.*\.exe)\s+(?<options>.+)", RegexOptions.IgnoreCase);
                potentialCommand = match.Groups["command"].Value;
                options = match.Groups["options"].Value;

                // Strips one pair of single quotes around the command.
                if (potentialCommand.StartsWith("'") && potentialCommand.EndsWith("'"))
                {
                    potentialCommand = potentialCommand.Substring(1, potentialCommand.Length - 2);
                }

                // Double quotes are removed from the options before they are rejoined with the
                // command.
                options = Regex.Replace(options, "\"", "").Trim();
                // Command lines starting with SearchProtocol, MicrosoftEdgex64 or sqlcmd, or with
                // no command found, keep their original text.
                if (!string.IsNullOrEmpty(potentialCommand) && !VC.newProcess.CommandLine.ToString().StartsWith(SearchProtocol)
                    && !VC.newProcess.CommandLine.ToString().StartsWith(MicrosoftEdgex64) && !VC.newProcess.CommandLine.ToString().StartsWith(sqlcmd))
                {
                    if (string.IsNullOrEmpty(options))
                    {
                        updatedCommandLine = potentialCommand;
                    }
                    else
                    {
                        updatedCommandLine = potentialCommand + " " + options;
                    }
                }
                else
                {
                    updatedCommandLine = VC.newProcess.CommandLine;
                }
                // When the command ends in one of the listed extensions, the process is
                // re-identified as that program: path, hash, publisher (for signable types other
                // than 2), command line and file size are rewritten, so later tests judge the
                // program named in the arguments.
                if (potentialCommand.EndsWith(".exe") || potentialCommand.EndsWith(".bat") || potentialCommand.EndsWith(".cmd") || potentialCommand.EndsWith(".ps1") || potentialCommand.EndsWith(".vbs"))
                {
                    VC.newProcess.ProcessPath = CurrentData.RemoveInvalidPathCharacters(potentialCommand).Trim();
                    VC.newProcess.ProcessHash = Crypto.GetSHA256(VC.newProcess.ProcessPath);
                    if (VC.newProcess.FileType != 2 && CurrentData.IsSignableFileType(VC.newProcess.ProcessPath))
                    {
                        VC.newProcess.ProcessPublisher = GetDigitalSignature(VC.newProcess.ProcessPath, true);
                    }
                    VC.newProcess.CommandLine = (WinCmd)CurrentData.RemoveInvalidPathCharacters(updatedCommandLine).Trim();
                    VC.newProcess.FileSize = GetFileSize(VC.newProcess.ProcessPath);
                }
                else
                {
                    // Otherwise only the command line is replaced, and only when the rebuilt text
                    // is non-empty.
                    if (!string.IsNullOrEmpty(updatedCommandLine))
                    {
                        VC.newProcess.CommandLine = (WinCmd)updatedCommandLine;
                    }
                }
            }
            catch (Exception) { }
        }

        private bool UpdateAllowOrBlockPendingProcesses(ProcessItem process)
        {
            bool authorized = false;
            try
            {
                // _AlreadyAllowed works as a one-shot pass. Example: first call, dialog OK sets it
                // true; second call clears it and authorizes without a dialog; third call shows
                // the dialog again. Cancel clears it and refuses.
                if (!LocalSettings._AlreadyAllowed)
                {
                    using (Password f = new Password(langstrings.TrustedProcesses))
                    {
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            LocalSettings._AlreadyAllowed = true;
                            authorized = true;
                        }
                        else
                        {
                            LocalSettings._AlreadyAllowed = false;
                            authorized = false;
                        }
                    }
                }
                else
                {
                    LocalSettings._AlreadyAllowed = false;
                    authorized = true;
                }
            }
            catch (Exception ex)
            {
                // Errors while showing the dialog are logged and the launch is authorized.
                DeveloperLog.LogError("Error in UpdateAllowOrBlockPendingProcesses: " + ex.Message + " - " + ex.StackTrace);
                authorized = true;
            }
            return authorized;
        }

        private static bool ProcessBlock(ProcessContainer VC)
        {
            VC.allows = false;
            // Uses the ActionDeleteKey string when a block rule matched and the ActionExceptionKey
            // string otherwise, then writes the process to the user log.
            VC.newProcess.Action = CurrentData.RM.GetString(VC.BlockRuleExists ? ActionDeleteKey : ActionExceptionKey);
            CurrentData.WriteToUserLog(VC.newProcess);
            return false;
        }

        private void HandleRulesAllowBlock(ProcessContainer VC, bool e = false)
        {
            string rulePath;
            bool preExisitingBlockRuleExists = false;
            bool earlierAllowRuleExists = false; // an allow rule that matched stays matched when a later rule does not
            // Callers pass useAutoPilotAuthorization here; when true both flags are cleared so
            // matching starts from scratch, otherwise values already on the container take part.
            if (e) { VC.AllowRuleExists = VC.BlockRuleExists = false; }

            // Rules are read from a copy; each rule may change the flags, and a continue skips the
            // remaining checks for that rule only.
            foreach (var item in CurrentData.RulesItems.ToList())
            {
                // Under e, a block found by any earlier rule is remembered, so a later
                // custom-folder override can't remove it from the final result.
                if (e) { preExisitingBlockRuleExists |= VC.BlockRuleExists; }
                earlierAllowRuleExists |= VC.AllowRuleExists;
                // Lowercased for the prefix tests below; the process path is compared as stored.
                rulePath = item.RulePath.ToLower();

                // Allow rules apply only to processes not marked as exploits, when enabled, in the
                // current ruleset and matching the current mode.
                if (!VC.possibleExploit && item.EnableRule == 1 && item.Action.Equals(CyberLockRuleAction.Allow_) && item.Ruleset.Equals(LocalSettings._CurrentRuleset)
                    && CurrentData.RuleModeMatches(VC.currentMode, item.LandeRenMode))
                {
                    // Signer rules need the same signer name and a thumbprint equal ignoring case;
                    // continue skips the signature, ElneNor, cloud and custom-folder checks for
                    // them.
                    if (item.RuleType.Equals(CyberLockRuleType.Signer))
                    {
                        if (item.SignerName.Equals(VC.SignerName) & item.SignerThumbprint.ToUpper().Equals(VC.SignerThumbprint.ToUpper()))
                        {
                            VC.AllowRuleExists = true;
                        }
                        else { VC.AllowRuleExists = false; }
                        continue;
                    }
                    else
                    {
                        if (item.RuleType.Equals(CyberLockRuleType.Path))
                        {
                            // Path rules longer than 2 characters match by suffix ignoring case;
                            // e.g. a rule \tool.exe matches c:\apps\tool.exe. A miss leaves the
                            // flag as it was and the checks below still run.
                            if (item.RulePath.Length > 2 && VC.newProcess.ProcessPath.ToLower().EndsWith(item.RulePath.ToLower()))
                            {
                                VC.AllowRuleExists = true;
                            }
                        }
                        else if (!item.RuleType.Equals(CyberLockRuleType.RuleName))
                        {
                            // Other rule types, except RuleName, match a process path starting
                            // with the rule path or a rule path equal to drive; a miss clears the
                            // flag and moves on.
                            if (VC.newProcess.ProcessPath.StartsWith(rulePath) || rulePath.Equals(drive))
                            {
                                VC.AllowRuleExists = true;
                            }
                            else
                            {
                                VC.AllowRuleExists = false;
                                continue;
                            }
                        }
                    }

                    // With signature conditions, a specific signer must match unless
                    // AllDigitalSignatures is 1, and then the required validity and verification
                    // states must hold; any failed condition clears the flag and ends this rule.
                    if (item.IncludeDigitalSignature == 1)
                    {
                        if (item.AllDigitalSignatures == 0)
                        {
                            if (item.SignerName.Equals(VC.SignerName) & item.SignerThumbprint.ToUpper().Equals(VC.SignerThumbprint.ToUpper()))
                            {
                                VC.AllowRuleExists = true;
                            }
                            else { VC.AllowRuleExists = false; continue; }
                        }
                        else if (item.AllDigitalSignatures == 1)
                        {
                            VC.AllowRuleExists = true;
                        }
                        if (item.DigitalSignatureValid == 1 & item.DigitalSignatureVerified == 1)
                        {
                            if (VC.DigitalSignatureValid & VC.DigitalSignatureVerified.Equals(DigitalSignatureVerified_VALID))
                            {
                                VC.AllowRuleExists = true;
                            }
                            else { VC.AllowRuleExists = false; continue; }
                        }
                        else if (item.DigitalSignatureValid == 1)
                        {
                            if (VC.DigitalSignatureValid)
                            {
                                VC.AllowRuleExists = true;
                            }
                            else { VC.AllowRuleExists = false; continue; }
                        }
                        else if (item.DigitalSignatureVerified == 1)
                        {
                            if (VC.DigitalSignatureVerified.Equals(DigitalSignatureVerified_TIME))
                            {
                                VC.AllowRuleExists = true;
                            }
                            else { VC.AllowRuleExists = false; continue; }
                        }
                        else { VC.AllowRuleExists = true; }
                    }

                    // ElneNor conditions: a composite of -1 fails the rule; a composite times 100
                    // at or below the rule's ElneNorValue passes; above it, the rule fails unless
                    // OverrideElneNor is 1, where the cloud result decides.
                    if (item.IncludeElneNor == 1)
                    {
                        if (VC.newProcess.ElneNorComposite == -1)
                        {
                            VC.AllowRuleExists = false;
                            continue;
                        }
                        else if (VC.newProcess.ElneNorComposite * 100 <= item.ElneNorValue)
                        {
                            VC.AllowRuleExists = true;
                        }
                        else if (item.OverrideElneNor == 0) { VC.AllowRuleExists = false; continue; }
                        else if (item.OverrideElneNor == 1)
                        {
                            if (item.IncludeWhitelistCloudScan == 1 && item.WhitelistCloudResult == 1 && VC.newProcess.WhitelistCloudResult == 1)
                            {
                                VC.AllowRuleExists = true;
                            }
                            else if (item.IncludeWhitelistCloudScan == 1 && item.WhitelistCloudResult > 1 && VC.newProcess.WhitelistCloudResult < 1)
                            {
                                VC.AllowRuleExists = false;
                                continue;
                            }
                        }
                    }

                    // A cloud result of 1 on the process re-decides the flag: with ElneNor also
                    // included both must pass, otherwise the rule's cloud result of 1 allows and
                    // above 1 refuses.
                    if (item.IncludeWhitelistCloudScan == 1 && VC.newProcess.WhitelistCloudResult == 1)
                    {
                        if (item.IncludeElneNor == 1)
                        {
                            if (item.WhitelistCloudResult == 1 && VC.newProcess.ElneNorComposite * 100 <= item.ElneNorValue)
                            {
                                VC.AllowRuleExists = true;
                            }
                            else
                                VC.AllowRuleExists = false;
                        }
                        else
                        {
                            if (item.WhitelistCloudResult == 1)
                            { VC.AllowRuleExists = true; }
                            else if (item.WhitelistCloudResult > 1) { VC.AllowRuleExists = false; }
                        }
                    }

                    // Unless the rule overrides custom folders, a custom-folder block cancels this
                    // rule's allowance.
                    if (LocalSettings._EnableCustomFolders && item.OverrideCustomFolders == 0 && VC.AllowRuleExists && VC.CustomFoldersBlockItem) { VC.AllowRuleExists = false; }
                }


                else if (item.EnableRule == 1 && item.Action.Contains(CyberLockRuleAction.Block_Silently) && item.Ruleset.Equals(LocalSettings._CurrentRuleset) &&
                    CurrentData.RuleModeMatches(VC.currentMode, item.LandeRenMode))
                {
                    // Block rules are those whose action contains Block_Silently; only an exact
                    // match also sets BlockSilently. They are reached only when the allow-rule
                    // test above fails for the item.
                    if (item.Action.Equals(CyberLockRuleAction.Block_Silently)) { VC.BlockSilently = true; }
                    // A BlockSigner rule with the same signer name and thumbprint ignoring case
                    // blocks at once; otherwise its path is tested below.
                    if (item.RuleType.Equals(CyberLockRuleType.BlockSigner))
                    {
                        if (item.SignerName.Equals(VC.SignerName) & item.SignerThumbprint.ToUpper().Equals(VC.SignerThumbprint.ToUpper())) { VC.BlockRuleExists = true; continue; }
                    }

                    // Matches a path prefix, a lowercased rule path equal to the Block_Silently
                    // value, or, only when e is true, a case-insensitive suffix for Path rules
                    // longer than 2 characters.
                    if (VC.newProcess.ProcessPath.StartsWith(rulePath) || rulePath.Equals(CyberLockRuleAction.Block_Silently) || (e && item.RuleType.Equals(CyberLockRuleType.Path) && item.RulePath.Length > 2 && VC.newProcess.ProcessPath.EndsWith(item.RulePath, StringComparison.OrdinalIgnoreCase)))
                    {
                        // A specific-signer condition that matches blocks at once and skips the
                        // remaining checks.
                        if (item.IncludeDigitalSignature == 1 && item.AllDigitalSignatures == 0 && (item.SignerName.Equals(VC.SignerName) & item.SignerThumbprint.ToUpper().Equals(VC.SignerThumbprint.ToUpper())))
                        {
                            VC.BlockRuleExists = true;
                            continue;
                        }
                        // Blocks when the composite times 100 is at least ElneNorValue, when the
                        // cloud condition holds, or unconditionally when the rule uses neither
                        // ElneNor nor the cloud scan.
                        if (item.IncludeElneNor == 1 && VC.newProcess.ElneNorComposite * 100 >= item.ElneNorValue)
                        {
                            VC.BlockRuleExists = true;
                        }
                        if (item.IncludeWhitelistCloudScan == 1 && item.WhitelistCloudResult > 1 && VC.newProcess.WhitelistCloudResult < 1)
                        {
                            VC.BlockRuleExists = true;
                        }
                        if (item.IncludeElneNor == 0 && item.IncludeWhitelistCloudScan == 0)
                        {
                            VC.BlockRuleExists = true;
                        }
                        // Unless the rule overrides custom folders, a custom-folder allowance
                        // cancels the block; when e is false this can also clear a block set by an
                        // earlier rule.
                        if (LocalSettings._EnableCustomFolders && item.OverrideCustomFolders == 0 && VC.BlockRuleExists && VC.CustomFoldersAllowItem) { VC.BlockRuleExists = false; }
                    }
                }
            }
            // Restores any block seen during the loop under e.
            if (e) { VC.BlockRuleExists |= preExisitingBlockRuleExists; }
            // The final allow flag is true if any rule left it true, or if the last rule did.
            VC.AllowRuleExists |= earlierAllowRuleExists;
        }

        /// <summary>
        /// Only marks the handler as disposed; it releases no resources of its own.
        /// </summary>
        public void Dispose() { Dispose(true); }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;

            _disposed = true;
        }
    }
}
