/*
 * Receives new-process notifications from a driver communication service through a WCF duplex
 * callback, decides whether each process may start, and sends that verdict back through the same
 * client. One shared dispatcher is created lazily, and its constructor connects the client with a
 * thread count that is also given to a NewProcessHandler. Each notification goes to the thread
 * pool, where HandleProcess fills a ProcessContainer, may hash and inspect the file, and resolves
 * the process identity. It then runs the rule-gathering step, the evaluation step and the title
 * step in that order. A ref flag lets each context be answered at most once, and the finally block
 * denies any context no earlier step answered; a denied process with a known window title then has
 * its window sent a close message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using CyberLock.DriverCommService;
using CyberLock.ExecutionIdentity;

namespace CyberLock
{
    /// <summary>
    /// Callbacks may run on many threads at once, so OnProcessCreation and everything it reaches
    /// must cope with concurrent calls; they are also not marshalled to any synchronization
    /// context.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class SrvRequestDispatcher : IDriverCommunicationServiceCallback, IDisposable
    {
        /// <summary>
        /// Guards only the creation of _instance inside GetInstance.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// Cleared by Dispose when it still refers to the disposed object, so the next GetInstance
        /// builds a fresh dispatcher and connection.
        /// </summary>
        private static SrvRequestDispatcher _instance;

        /// <summary>
        /// Used by the parameterless GetInstance both for the handler's thread count and for
        /// Connect.
        /// </summary>
        private const int DefaultInstanceThreads = 10;

        /// <summary>
        /// Built around an InstanceContext wrapping this object, so the service delivers
        /// OnProcessCreation callbacks here.
        /// </summary>
        private DriverCommunicationServiceClient _client;
        /// <summary>
        /// The Windows WM_CLOSE message value, sent to windows found by KillProcessByTitle.
        /// </summary>
        private const int WinMessage_Close = 0x0010;
        private NewProcessHandler _newProcessHandler;
        /// <summary>
        /// Set in Dispose's finally; CompleteProcess checks it and sends no further replies once it
        /// is true.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Private so that instances come only from GetInstance; a failed connection throws and
        /// leaves nothing half-open behind.
        /// </summary>
        private SrvRequestDispatcher(int threads)
        {
            // Created before Connect, so the handler already exists when callbacks start arriving
            // on this object.
            _newProcessHandler = new NewProcessHandler(threads);
            try
            {
                _client = new DriverCommunicationServiceClient(new InstanceContext(this));
                // A false result is turned into an exception so the cleanup below runs the same
                // way as for a thrown failure.
                if (!_client.Connect(threads))
                    throw new CommunicationException("Connection attempt failed."); 
            }
            catch
            {
                // Abort is used because the channel may be faulted or half-open; each cleanup call
                // has its own try so one failure cannot skip the other, and the bare throw keeps
                // the original exception.
                try { _client?.Abort(); } catch (Exception) { }
                try { _newProcessHandler?.Dispose(); } catch (Exception) { }
                throw;
            }
        }

        public static SrvRequestDispatcher GetInstance()
        {
            // Delegates with the default thread count of 10.
            return GetInstance(DefaultInstanceThreads);
        }

        /// <summary>
        /// Double-checked locking: the unlocked test avoids the lock once an instance exists. The
        /// threads value only matters for the call that actually creates the instance. If the
        /// constructor throws, _instance stays null and a later call tries again.
        /// </summary>
        public static SrvRequestDispatcher GetInstance(int threads)
        {
            if (_instance == null)
            {
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new SrvRequestDispatcher(threads);
                }
            }
            return _instance;
        }  

        /// <summary>
        /// Returns at once so the service callback is not held up; the verdict is sent later from
        /// the pool thread by CompleteProcess.
        /// </summary>
        public void OnProcessCreation(ProcessCreationCtx ctx)
        {
            ThreadPool.QueueUserWorkItem(HandleProcess, ctx);
        }

		/// <summary>
		/// Runs on a pool thread for one notification. It allows everything in the Expired and
		/// DisableProtection modes, and otherwise gathers file data and identity, then evaluates.
		/// It replies before any window closing.
		/// </summary>
		[System.Security.Permissions.EnvironmentPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted = true)]
        public void HandleProcess(object state)
        {
            // Passed by ref to every CompleteProcess call, so whichever call runs first sends the
            // single reply.
            bool contextCompleted = false;
            // Starts as the default value; the catch and finally blocks ask TryGetFinal and fall
            // back to deny whenever it reports no final decision.
            AuthorizationOutcome authOutcome = default(AuthorizationOutcome);
            // Receives the window title found by GetCommandLine; it stays empty unless that method
            // recognised the command.
            string NotInCyberLock = string.Empty;
            // Read once so every step of this request sees the same mode even if the global mode
            // changes meanwhile.
            VSMode currentMode = CurrentData.GetMode();
            // A state that is not a ProcessCreationCtx gives null; the body and the finally reply
            // are then both skipped.
            ProcessCreationCtx ctx = state as ProcessCreationCtx;
            try
            {
                if (ctx != null)
                {
                    ProcessIdentity processIdentity = null;
                    ProcessContainer processContainer = new ProcessContainer();
                    processContainer.currentMode = currentMode;
                    // The path loses the "\\?\" prefix and trailing spaces, e.g.
                    // "\\?\C:\Tools\a.exe " becomes "C:\Tools\a.exe", which is the form later
                    // compared with rules and allowed paths.
                    processContainer.newProcess = new ProcessItem(
                        DateTime.Now,
                        CurrentData._CurrentUser,
                        string.Empty,
                        ctx.Info.FileType,
                        ctx.Info.ProcessID,
                        ctx.Info.ProcessName,
                        ctx.Info.ProcessPath.Replace(@"\\?\", "").TrimEnd(' '),
                        ctx.Info.ProcessHash,
                        ctx.Info.ProcessPublisher,
                        ctx.Info.CommandLine,
                        ctx.Info.FileSize,
                        ctx.Info.ParentProcessID,
                        ctx.Info.ParentProcessName,
                        ctx.Info.ParentProcessPath,
                        0, 0, -1, -1.0, -1, 0, 0, null, -1, -1, -1, -1);

                    try
                    {
                        // Bypass modes allow the process without inspecting the file or the
                        // identity.
                        if (currentMode == VSMode.Expired || currentMode == VSMode.DisableProtection)
                        {
                            authOutcome = AuthorizationOutcome.Final(true, DecisionReason.ModeBypass, processContainer.RuleID);
                            CompleteProcess(ctx, authOutcome.GetFinalAllow(), ref contextCompleted);
                            // The reply is sent before Environment.Exit, so the driver is not left
                            // waiting on this request when the process ends.
                            if (_newProcessHandler.UpdateRequested)
                            {
                                DeveloperLog.LogInfo("SrvRequestDispatcher: UpdateRequested.");
                                Environment.Exit(-1);                         
                            }
                            // The finally block still runs, but contextCompleted is already true
                            // so no second reply goes out.
                            return;
                        }      

                        // The file is read only when the driver sent no hash, a path is known and
                        // the FileType is not 2.
                        if (string.IsNullOrEmpty(processContainer.newProcess.ProcessHash) &&
                            !string.IsNullOrEmpty(processContainer.newProcess.ProcessPath) &&
                            processContainer.newProcess.FileType != 2) //File can't be read (locked), ex. \pagefile.sys
                        {
                            // Compute a SHA‑256 hash of the executable on disk.
                            processContainer.newProcess.ProcessHash = Crypto.GetSHA256(processContainer.newProcess.ProcessPath);

                            // The publisher is looked up only for file types CurrentData reports
                            // as signable.
                            if (CurrentData.IsSignableFileType(processContainer.newProcess.ProcessPath))
                            {
                                processContainer.newProcess.ProcessPublisher = Utilities.GetDigitalSignature(processContainer.newProcess.ProcessPath, true);
                            }

                            processContainer.newProcess.FileSize = Utilities.GetFileSize(processContainer.newProcess.ProcessPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A read failure is logged and swallowed; evaluation goes on with whatever
                        // fields were filled before the failure.
                        DeveloperLog.LogInfo("SrvRequestDispatcher: Unable to inspect file " + processContainer.newProcess.ProcessPath + ": " + ex.Message);
                    }

                    bool userForLogEnriched = false;
                    // In these modes the identity is resolved up front; in other modes
                    // ComputeGatherRulesAndCmdHandler resolves it only in the branches that need
                    // it.
                    if (currentMode == VSMode.SmartOFF || currentMode == VSMode.SmartON || currentMode == VSMode.AlwaysOFF || currentMode == VSMode.AlwaysON || currentMode == VSMode.AutoPilot)
                    {
                        processIdentity = ResolveProcessIdentityOrFallback(ctx);
                        // True for OtherExecutionIdentity; it later cancels direct allows from the
                        // gathering step and stops rule matches from adding whitelist entries.
                        userForLogEnriched = processIdentity.Classification == ProcessIdentityKind.OtherExecutionIdentity;
                        processContainer.newProcess.User = processIdentity.UserForLog;
                    }

                    // Sets allows, CanAccessFile, Action and User, and may fill processIdentity
                    // through the ref so the evaluation below reuses it.
                    ComputeGatherRulesAndCmdHandler(processContainer, ctx, ref processIdentity, userForLogEnriched);

                    EvaluateProcessAccess(processContainer, ctx, processIdentity, currentMode, userForLogEnriched);

                    // Only sets processContainer.title, which is used below to close the window of
                    // a denied process.
                    GetCommandLine(processContainer, ctx);

                    authOutcome = AuthorizationOutcome.Final(processContainer.allows, DecisionReason.LegacyEvaluation, processContainer.RuleID);
                    NotInCyberLock = processContainer.title;
                    // Replying before KillProcessByTitle means the driver does not wait through up
                    // to 500 retries of 10 ms, about five seconds.
                    CompleteProcess(ctx, authOutcome.GetFinalAllow(), ref contextCompleted);

                    if (_newProcessHandler.UpdateRequested)
                    {
                        Environment.Exit(-1);
                    }

                    // Only denied processes with a known title have a window closed.
                    if (!authOutcome.GetFinalAllow() && !string.IsNullOrEmpty(NotInCyberLock))
                    {
                        KillProcessByTitle(NotInCyberLock, 500, 10);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions whose message contains "Web response" are not logged, but still fall
                // through to a deny.
                if (!ex.Message.Contains("Web response"))
                {
                    DeveloperLog.LogError("NewProcessHandler - HandleProcess Exception: {0}", ex.Message);
                }

                if (authOutcome.TryGetFinal(out _) == false)
                {
                    authOutcome = AuthorizationOutcome.Final(false, DecisionReason.ExceptionFallback, null);
                }
            }
            finally
            {
                // Sends a deny unless a final allow was reached and not yet reported, so no
                // context is left unanswered after an exception.
                if (ctx != null && contextCompleted == false)
                {
                    if (!authOutcome.TryGetFinal(out bool finalAllow)) finalAllow = false;
                    CompleteProcess(ctx, finalAllow, ref contextCompleted);
                }
            }
        }

        /// <summary>
        /// Sorts the process by whether its file exists, by FileType and by identity. It sets
        /// allows for direct allows, and CanAccessFile when EvaluateProcessAccess must run the full
        /// evaluation. A case with neither flag stays denied unless the identity is verified
        /// system. The identity is passed by ref so one resolved here is reused by the caller.
        /// </summary>
        private static void ComputeGatherRulesAndCmdHandler(ProcessContainer processContainer, ProcessCreationCtx ctx, ref ProcessIdentity processIdentity, bool userForLogEnriched)
        {
            // Fills BlockedFileType, which the block below checks after the existence branches.
            CurrentData.HandleBlockedFileTypes(processContainer);

            if (!File.Exists(processContainer.newProcess.ProcessPath))
            {
                // A missing file of type 0 or 1 is treated as deleted; other missing types are
                // simply sent to evaluation.
                if (processContainer.newProcess.FileType == 0 || processContainer.newProcess.FileType == 1)
                {
                    DeveloperLog.LogInfo("SrvRequestDispatcher: DELETED FILE: " + processContainer.newProcess.ProcessPath);

                    // A deleted file already whitelisted or in an allowed Windows or Program Files
                    // path is allowed directly.
                    if (CurrentData._whitelistStorage.DoesProcessExists(processContainer.newProcess) ||
                        CurrentData.IsProcessInAllowedWindowsPath(processContainer.newProcess) ||
                        CurrentData.IsProcessInAllowedProgramFilesPath(processContainer.newProcess))
                    {
                        processContainer.newProcess.Action = CurrentData.RM.GetString("0");
                        processContainer.allows = true;
                        DeveloperLog.LogInfo("SrvRequestDispatcher: DELETION ALLOWED: " + processContainer.newProcess.ProcessPath);
                    }
                    else
                    {
                        if (processIdentity == null)
                            processIdentity = ResolveProcessIdentityOrFallback(ctx);
                        processContainer.newProcess.User = processIdentity.UserForLog;

                        DeveloperLog.LogInfo("SrvRequestDispatcher: DELETED FILE IDENTITY: " + processContainer.newProcess.ProcessPath +
                            ", User: " + processContainer.newProcess.User +
                            ", ControllingUser: " + processIdentity.IsControllingUser(Program.ControllingUserSid).ToString() +
                            ", VerifiedSystem: " + processIdentity.IsVerifiedSystem.ToString());

                        // These identities send the deleted file to full evaluation; any other
                        // identity gets action "2" and leaves both flags false, so
                        // EvaluateProcessAccess keeps it denied.
                        if (processIdentity.IsControllingUser(Program.ControllingUserSid) || processIdentity.IsVerifiedSystem || processIdentity.Classification == ProcessIdentityKind.OtherExecutionIdentity)
                        {
                            processContainer.CanAccessFile = true;
                            DeveloperLog.LogInfo("SrvRequestDispatcher: DELETED FILE NEEDS EVALUATION: " + processContainer.newProcess.ProcessPath);
                        }
                        else
                        {
                            processContainer.newProcess.Action = CurrentData.RM.GetString("2");
                            DeveloperLog.LogInfo("SrvRequestDispatcher: DELETION DENIED: " + processContainer.newProcess.ProcessPath);
                        }

                        // For Sirius file types the best stored LLM result is looked up by hash
                        // and file size.
                        processContainer.SiriusFileType = CurrentData.IsSiriusFileType(processContainer.newProcess.ProcessPath);
                        if (processContainer.SiriusFileType)
                        {
                            processContainer.newProcess.SiriusLLMResult = CurrentData.GetBestSiriusLLMResult(
                                CurrentData.SiriusAnalysisTableName,
                                processContainer.newProcess.ProcessHash,
                                processContainer.newProcess.FileSize);
                        }

                        // The user log entry is written only when an action string has been set.
                        if (!string.IsNullOrEmpty(processContainer.newProcess.Action))
                        {
                            CurrentData.WriteToUserLog(processContainer.newProcess);
                        }

                        DeveloperLog.LogInfo("SrvRequestDispatcher: SURVEYING " + processContainer.newProcess.ProcessPath);
                    }
                }
                else if (processContainer.newProcess.FileType > 1)
                {
                    // File does not exist, not enough info & can not decide yet.
                    processContainer.CanAccessFile = true;
                }
            }
            else if (processContainer.newProcess.FileType == 2)
            {
                // Existing files of type 2 are handled by identity: trusted identities are
                // evaluated and others go through command-line matching.
                if (processIdentity == null)
                    processIdentity = ResolveProcessIdentityOrFallback(ctx);
                processContainer.newProcess.User = processIdentity.UserForLog;

                if (processIdentity.IsControllingUser(Program.ControllingUserSid) || processIdentity.IsVerifiedSystem || processIdentity.Classification == ProcessIdentityKind.OtherExecutionIdentity)
                {
                    processContainer.CanAccessFile = true;
                    // Ordinal, case-sensitive comparison, so only this exact spelling of the path
                    // skips the log line.
                    if (!processContainer.newProcess.ProcessPath.Equals("C:\\WINDOWS\\regedit.exe"))
                    {
                        DeveloperLog.LogInfo("SrvRequestDispatcher: IDENTITY WAS NOT LOADED BEFORE PROCESS RULES! " + processContainer.newProcess.ProcessPath);
                    }
                }
                else
                {
                    // A command-line match allows the process directly with action "1"; a mismatch
                    // sends it to full evaluation instead of denying it here.
                    processContainer.allows = CommandLineHandler.CompareCommandLine(processContainer);
                    processContainer.newProcess.User = Enumerable.Last(processContainer.newProcess.User.Split('\\'));
                    if (processContainer.allows)
                    {
                        processContainer.newProcess.Action = "1";
                    }
                    else
                    {
                        processContainer.CanAccessFile = true;
                    }
                    DeveloperLog.LogInfo("SrvRequestDispatcher: ALLOWED PROCESS: " + processContainer.newProcess.ProcessPath);
                }
            }
            else
            {
                // Any other existing file always goes to full evaluation.
                processContainer.CanAccessFile = true;
            }

            // File type is blocked
            if (!string.IsNullOrEmpty(processContainer.BlockedFileType))
            {
                DeveloperLog.LogInfo("SrvRequestDispatcher: FileType not found: " + processContainer.newProcess.ProcessPath);

                if (processIdentity == null)
                    processIdentity = ResolveProcessIdentityOrFallback(ctx);

                processContainer.newProcess.User = processIdentity.UserForLog;

                // For trusted identities a missing file from the controlling user or verified
                // system is allowed outright; an OtherExecutionIdentity or an existing file goes
                // to evaluation.
                if (processIdentity.IsControllingUser(Program.ControllingUserSid) || processIdentity.IsVerifiedSystem || processIdentity.Classification == ProcessIdentityKind.OtherExecutionIdentity)
                {
                    if (File.Exists(processContainer.newProcess.ProcessPath) == false &&
                        (processIdentity.IsControllingUser(Program.ControllingUserSid) || processIdentity.IsVerifiedSystem))
                    {
                        processContainer.allows = true;
                    }
                    else
                    {
                        processContainer.CanAccessFile = true;
                    }

                    DeveloperLog.LogInfo("SrvRequestDispatcher: ITERATING SYSTEM PROCESS. WE SCREWED. " + processContainer.newProcess.ProcessPath);
                }
                else
                {
                    bool userRuleMatched = false;
                    var rulesItems = CurrentData.RulesItems;
                    // Iterates over a copy so changes to the shared rules during the loop cannot
                    // break enumeration; a null collection gives an empty list.
                    List<RulesItem> rulesSnapshot = rulesItems?.ToList() ?? new List<RulesItem>();
                    foreach (var rule in rulesSnapshot)
                    {
                        string lowerPath = rule.RulePath.ToLower();

                        // A rule matches when it is enabled, has action "2", belongs to the
                        // current ruleset and mode, has type "3", a path longer than two
                        // characters, and the process path ends with it ignoring case; e.g.
                        // "\tool.exe" matches "C:\Apps\Tool.exe". The loop does not stop at the
                        // first match.
                        if (!processContainer.possibleExploit && rule.EnableRule == 1 && rule.Action.Equals("2") && rule.Ruleset.Equals(LocalSettings._CurrentRuleset) && 
                            CurrentData.RuleModeMatches(processContainer.currentMode, rule.LandeRenMode) &&
                            rule.RuleType.Equals("3") && rule.RulePath.Length > 2 && processContainer.newProcess.ProcessPath.ToLower().EndsWith(rule.RulePath.ToLower()))
                        {
                            processContainer.newProcess.Action = CurrentData.RM.GetString("2");
                            if (!userForLogEnriched)
                            {
                                // Not done for enriched identities, so only the action string
                                // changes for them.
                                CurrentData.AddItemToWhiteList(processContainer.newProcess, true);
                            }
                            userRuleMatched = true;
                        }
                    }

                    // A matching deny rule sends the process to full evaluation instead of denying
                    // it here.
                    if (userRuleMatched)
                    {
                        processContainer.CanAccessFile = true;
                    }
                    DeveloperLog.LogInfo("SrvRequestDispatcher: ITERATED RULES DB. " + processContainer.newProcess.ProcessPath);
                }
            }

            // An enriched identity never keeps a direct allow from this step; it is reset and
            // forced through full evaluation.
            if (userForLogEnriched && processContainer.allows)
            {
                processContainer.allows = false;
                processContainer.CanAccessFile = true;
            }
        }

        /// <summary>
        /// Runs the NewProcessHandler evaluation when the gathering step asked for it. It allows
        /// verified system identities that were not sent to evaluation, and leaves every other
        /// undecided case denied.
        /// </summary>
        private void EvaluateProcessAccess(ProcessContainer processContainer, ProcessCreationCtx ctx, ProcessIdentity processIdentity, VSMode currentMode, bool userForLogEnriched)
        {
            // Skipped when the process is already allowed, the info is null, or the mode is a
            // bypass mode; all three cases end with allows set to true.
            if (ctx.Info != null && !processContainer.allows && currentMode != VSMode.Expired && currentMode != VSMode.DisableProtection)
            {
                try
                {
                    if (processContainer.CanAccessFile)
                    {
                        // Only the provisional allow of the handler's result is kept.
                        processContainer.allows = _newProcessHandler.EvaluateProcess(processContainer, userForLogEnriched).GetProvisionalAllow();
                    }
                    else if (processIdentity != null && processIdentity.IsVerifiedSystem)
                    {
                        // A verified system identity not marked for evaluation is allowed; any
                        // other case here keeps allows false.
                        processContainer.allows = true;
                    }
                }
                catch (Exception ex)
                {
                    DeveloperLog.LogError("SrvRequestDispatcher: EvaluateProcess failed for " + ctx.Info.ProcessName +
                        ", " + ctx.Info.ProcessPath +
                        ", " + ctx.Info.CommandLine +
                        ", parent: " + ctx.Info.ParentProcessPath + " - " + ex.Message +
                        Environment.NewLine + ex.StackTrace);
                    // An evaluation failure denies the process.
                    processContainer.allows = false;
                }
            }
            else
            {
                processContainer.allows = true;
            }
        }

        /// <summary>
        /// Sets processContainer.title for two cases only; the title is later used to find a window
        /// to close.
        /// </summary>
        private static void GetCommandLine(ProcessContainer processContainer, ProcessCreationCtx ctx)
        {
            // Exact, case-sensitive match on the whole command line, so "cmd.exe /k" does not
            // match.
            if (ctx.Info.CommandLine.Equals("cmd.exe") || ctx.Info.CommandLine.Equals("cmd"))
            {
                processContainer.title = "Command Prompt";
                return;
            }

            if (ctx.Info.ProcessPath.Equals("C:\\Windows\\System32\\notepad.exe"))
            {
                // Example: the command line notepad.exe "C:\notes\a.txt" gives the title
                // C:\notes\a.txt.
                processContainer.title = ctx.Info.CommandLine.Replace("notepad.exe", "").Replace("\"", "").Trim();
            }
        }

        private void CompleteProcess(ProcessCreationCtx ctx, bool allow, ref bool contextCompleted)
        {
            // Skipped silently when already answered, after Dispose, or when there is no client.
            if (contextCompleted || ctx == null || _disposed || _client == null)
                return;

            // The flag is set before the call, so a failing call is not retried by HandleProcess's
            // finally block.
            contextCompleted = true;
            try
            {
                _client.CompleteProcess(ctx.Id, allow);
            }
            catch (Exception ex)
            {
                // A failure here is only written to the console, not to the developer log.
                Console.WriteLine("SrvRequestDispatcher: CompleteProcess failed: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Resolves the identity of the new process through the service; falls back to an empty identity.
        /// </summary>
        private static ProcessIdentity ResolveProcessIdentityOrFallback(ProcessCreationCtx ctx)
        {
            try
            {
                // The identity is looked up by the process ID cast to int, the image path and the
                // time the request was received.
                var csmIdentity = CSM.Get().GetProcessIdentity(
                    (int)ctx.Info.ProcessID,
                    ctx.Info.IdentityImagePath,
                    ctx.Info.IdentityReceivedAtFileTimeUtc);
                if (csmIdentity == null)
                {
                    return new ProcessIdentity();
                }

                // Only classification, account name and SID are copied; the classification is
                // converted to ProcessIdentityKind by numeric cast.
                return new ProcessIdentity
                {
                    Classification = (ProcessIdentityKind)csmIdentity.Classification,
                    AccountName = csmIdentity.AccountName,
                    ProcessSid = csmIdentity.ProcessSid
                };
            }      
            catch (Exception)
            {
                return new ProcessIdentity();
            }
        }

		[System.Security.Permissions.EnvironmentPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted = true)]
        private bool IsPIDAlive(uint pid)
        {
            uint captured = pid;
            return Process.GetProcesses().Any(x => x.Id == captured);
        }

        /// <summary>
        /// Closes the window of a blocked process, retrying until it appears or the attempts run out.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="attempts"></param>
        /// <param name="timeout"></param>
        private void KillProcessByTitle(string title, int attempts = 500, int timeout = 10)
        {
            // Each attempt tries the exact title, then a "0"-prefixed dialog title, then the Save
            // As and Save dialogs, and sleeps only when none is found.
            for (int i = 0; i < attempts; i++)
            {
                nint hwnd = IntPtr.Zero;
                if (!string.IsNullOrWhiteSpace(title))
                {
                    // Exact caption match on a top-level window of any class.
                    hwnd = NativeMethods.FindWindow(null, title);
                    // Falls back to the standard dialog class #32770 with "0" put before the
                    // title, e.g. "Report" becomes "0Report".
                    if (hwnd == IntPtr.Zero && !title.StartsWith("0", StringComparison.Ordinal))
                    {
                        hwnd = NativeMethods.FindWindow("#32770", "0" + title);
                    }
                    if (hwnd != IntPtr.Zero)
                    {
                        NativeMethods.SendMessage(hwnd, WinMessage_Close, IntPtr.Zero, IntPtr.Zero);
                        return;
                    }
                }

                // Runs even when the title is blank, closing a dialog whose caption contains "Save
                // As".
                hwnd = RescueHostCloseRequester("#32770", "Save As");

                if (hwnd != IntPtr.Zero)
                {
                    NativeMethods.SendMessage(hwnd, WinMessage_Close, IntPtr.Zero, IntPtr.Zero);
                    return;
                }

                // Matches any caption containing "Save", which includes "Save As" captions as
                // well.
                hwnd = RescueHostCloseRequester("#32770", "Save");

                if (hwnd != IntPtr.Zero)
                {
                    NativeMethods.SendMessage(hwnd, WinMessage_Close, IntPtr.Zero, IntPtr.Zero);
                    return;
                }

                // Sleeps before the next attempt so the window has time to appear.
                Thread.Sleep(timeout);
            }
        }

        /// <summary>
        /// Finds a top-level window of the given class whose caption contains the given text.
        /// </summary>
        /// <param name="dialogClass">The class name of the window to find.</param>
        /// <param name="dialogTitle">Text the window caption must contain.</param>
        /// <returns>The window handle if found; otherwise, IntPtr.Zero.</returns>
        private nint RescueHostCloseRequester(string dialogClass, string dialogTitle)
        {
            StringBuilder windowTitle;
            nint hwnd = IntPtr.Zero;
            while (true)
            {
                // With a null parent and the previous handle as the start point, each call returns
                // the next top-level window of the class, and Zero after the last one.
                hwnd = NativeMethods.FindWindowEx(IntPtr.Zero, hwnd, dialogClass, null);
                if (hwnd == IntPtr.Zero) break;

                // A fresh 256-character buffer per window; longer captions are cut off before the
                // comparison.
                windowTitle = new StringBuilder(256);
                NativeMethods.GetWindowText(hwnd, windowTitle, windowTitle.Capacity);

                string actualTitle = windowTitle.ToString();

                // Case-insensitive substring test, so "Save" also matches "Save As" or "Save
                // Image".
                if (actualTitle.IndexOf(dialogTitle, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return hwnd;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// Logging failures are swallowed so Dispose cannot throw from its error reporting.
        /// </summary>
        private static void WriteLog(string message, Exception ex)
        {
            try
            {
                DeveloperLog.LogError("SrvRequestDispatcher error in " + message + ": " + ex.Message);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Releases the handler and the client and marks the object disposed. The first call does
        /// all the work and later calls return at once. The finally block runs even for disposing
        /// false or a failed cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;
            try
            {
                if (disposing)
                {
                    try
                    {
                        _newProcessHandler?.Dispose();
                    }
                    catch (Exception e)
                    {
                        WriteLog("SrvRequestDispatcher.Dispose(), Disconnect", e);
                    }

                    if (_client != null)
                    {
                        try
                        {
                            // A faulted channel cannot be closed gracefully, so it is aborted.
                            if (_client.State == CommunicationState.Faulted)
                                _client.Abort();
                            else
                            {
                                // Disconnect is called only on an opened channel; Close is
                                // attempted in every non-faulted state.
                                if (_client.State == CommunicationState.Opened)
                                    _client.Disconnect();
                                _client.Close();
                            }
                        }
                        catch (Exception e)
                        {
                            // A failed Close or Disconnect is followed by Abort so the channel is
                            // not left open.
                            try { _client.Abort(); } catch (Exception) { }
                            WriteLog("SrvRequestDispatcher.Dispose(), Close", e);
                        }
                    }
                }
            }
            finally
            {
                // Clears the shared instance only when it is this object, so a newer dispatcher
                // stored there is kept.
                if (ReferenceEquals(_instance, this)) _instance = null;
                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed after the explicit cleanup.
            GC.SuppressFinalize(this);
        }
    }
}
