/*
 * Applies endpoint process commands to the local machine: allow a process by hash, delete a
 * process by hash, or score a file through AnalysisService. Allow and delete write through
 * WhitelistStorage, rebuild the in-memory snapshot with the replace delegate, and report success
 * only after storage and snapshot are re-read and agree. When these two operations throw, the
 * catch blocks refresh and re-read state to decide whether the change landed anyway. Analysis
 * checks the path and the command hash against a freshly computed file hash, then tries a cached
 * score before checking the token balance and calling the service. Every outcome is returned as an
 * EndpointProcessCommandLocalResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LandeRen.API.Entities;
namespace CyberLock
{
    /// <summary>
    /// The constructor receives the storage and snapshot access as delegates, so results depend
    /// only on what those delegates return. Calls are not synchronized, and several steps re-read
    /// shared storage and snapshot state.
    /// </summary>
    internal sealed class EndpointProcessCommandLocalActions
    {
        /// <summary>
        /// The three action type constants are compared case-insensitively in ApplyCommand, so
        /// "allowprocess" and "ALLOWPROCESS" route to the same handler.
        /// </summary>
        private const string AllowProcessActionType = "AllowProcess";
        private const string DeleteProcessActionType = "DeleteProcess";
        private const string AnalyzeWithSiriusActionType = "AnalyzeWithSirius";
        private const int ManualAllowValue = 1;
        private const string DefaultManualAllowAction = "Administrator Allowed";
        private const string UnsupportedCommandActionMessage = "Unsupported command action.";
        private const string CommandHashRequiredMessage = "Command hash is required.";
        private const string NoMatchingProcessMessage = "No matching local process was found for the command hash.";
        private const string AllowProcessFinalStateMessage = "AllowProcess local action did not reach the desired final state.";
        private const string DeleteProcessFinalStateMessage = "DeleteProcess local action did not reach the desired final state.";
        private const string FileNotFoundErrorCode = "FileNotFound";
        private const string AccessDeniedErrorCode = "AccessDenied";
        private const string FileChangedErrorCode = "FileChanged";
        private const string UnsupportedFileTypeErrorCode = "UnsupportedFileType";
        private const string SiriusFailedErrorCode = "SiriusFailed";
        private const string UnknownFailureErrorCode = "UnknownFailure";
        /// <summary>
        /// Holds the persisted whitelist rows. The code reads from it again after each write to
        /// confirm that the write took effect.
        /// </summary>
        private readonly WhitelistStorage _whitelistStorage;
        /// <summary>
        /// Returns the current snapshot list. GetSnapshotItemsByHash filters this list when it
        /// checks that the snapshot matches storage.
        /// </summary>
        private readonly Func<IList<ProcessItem>> _loadSnapshotItems;
        /// <summary>
        /// Receives the full row set from storage on each refresh and replaces the snapshot with
        /// it.
        /// </summary>
        private readonly Action<IList<ProcessItem>> _replaceSnapshotItems;
        /// <summary>
        /// Called once per distinct process path after a delete. Each call sits in its own try
        /// block, so one failing path does not stop the others.
        /// </summary>
        private readonly Func<string, bool> _removeFirewallRule;
        /// <summary>
        /// Optional. It runs only after a change is confirmed, and any exception it throws is
        /// logged rather than rethrown.
        /// </summary>
        private readonly Action _markWhitelistPendingSync;
        /// <summary>
        /// Both log delegates are optional. When one is null, the null-conditional calls make that
        /// kind of logging silent.
        /// </summary>
        private readonly Action<string> _logInfo;
        private readonly Action<string> _logError;
        /// <summary>
        /// The action text written together with the manual-allow flag when a process is allowed.
        /// </summary>
        private readonly string _manualAllowAction;

        /// <summary>
        /// The first four dependencies are required and throw ArgumentNullException when null. The
        /// rest may be omitted.
        /// </summary>
        internal EndpointProcessCommandLocalActions(
            WhitelistStorage whitelistStorage,
            Func<IList<ProcessItem>> loadSnapshotItems,
            Action<IList<ProcessItem>> replaceSnapshotItems,
            Func<string, bool> removeFirewallRule,
            Action markWhitelistPendingSync = null,
            Action<string> logInfo = null,
            Action<string> logError = null,
            string manualAllowAction = "Administrator Allowed")
        {
            _whitelistStorage = whitelistStorage ?? throw new ArgumentNullException(df.cfj("賡帛彯忯彝怱彯彲忯彝忯帜彥彡忯彝帜彯彜扢彣彽尰彞尷寲寯彞彜", 8));
            _loadSnapshotItems = loadSnapshotItems ?? throw new ArgumentNullException(df.cfj("賡帛彯忯彝怱彯彲忯彝忯帜彥彡忯彝怰彞彜彭彧彰彞彝彥忳", 2));
            _replaceSnapshotItems = replaceSnapshotItems ?? throw new ArgumentNullException(df.cfj("賡帛彯忯彝怱彯彲忯彝忯帜彥彡忯彝怰彞彜彭彧彰彞彝彥忱", 1));
            _removeFirewallRule = removeFirewallRule ?? throw new ArgumentNullException(df.cfj("賡帛彯忯彝怱彯彲忯彝忯快彡忯弱彣彯彴彲彯忯彧疯彯彭彡彲弴彯彩彮彡忯甯弧氳尯", 6));
            _markWhitelistPendingSync = markWhitelistPendingSync;
            _logInfo = logInfo;
            _logError = logError;
            // A null, empty or whitespace-only action text is replaced by a fallback value, so the
            // stored action text is never blank.
            _manualAllowAction = string.IsNullOrWhiteSpace(manualAllowAction) ? df.cfj("帲彯忧彥疯忢彲彵帧弱彲", 3) : manualAllowAction;
        }

        /// <summary>
        /// Dispatches on ActionType. A null command or an unknown type goes through CreateFailure,
        /// which logs the failure and returns zero counts.
        /// </summary>
        internal EndpointProcessCommandLocalResult ApplyCommand(EndpointProcessCommand command)
        {
            if (command == null)
            {
                return CreateFailure(df.cfj("", 7), df.cfj("", 3));
            }
            if (string.Equals(command.ActionType, AllowProcessActionType, StringComparison.OrdinalIgnoreCase))
            {
                return ApplyAllowProcess(command);
            }
            if (string.Equals(command.ActionType, DeleteProcessActionType, StringComparison.OrdinalIgnoreCase))
            {
                return ApplyDeleteProcess(command);
            }
            if (string.Equals(command.ActionType, AnalyzeWithSiriusActionType, StringComparison.OrdinalIgnoreCase))
            {
                return ApplyAnalyzeWithSirius(command);
            }
            // A null ActionType is concatenated as an empty string so the log message can still be
            // built.
            return CreateFailure(df.cfj("", 1) + (command.ActionType ?? string.Empty) + df.cfj("", 5), df.cfj("", 5));
        }

        internal EndpointProcessCommandLocalResult ApplyAllowProcess(EndpointProcessCommand command)
        {
            // Null or blank hashes become null and are rejected before storage is touched.
            string normalizedHash = NormalizeHash(command?.Hash);
            if (normalizedHash == null)
            {
                return CreateFailure(df.cfj("", 8), df.cfj("", 0));
            }
            int matchedCount = 0;
            int changedCount = 0;
            try
            {
                List<ProcessItem> matchingItems = _whitelistStorage.GetProcessesByHash(normalizedHash);
                // With no matching rows, the snapshot is still refreshed so the in-memory view
                // reflects storage, and then the call reports failure.
                if (matchingItems.Count == 0)
                {
                    RefreshSnapshot();
                    _logError?.Invoke(df.cfj("", 7) + ShortenHash(normalizedHash) + df.cfj("", 0));
                    return new EndpointProcessCommandLocalResult
                    {
                        Success = false,
                        AlreadySatisfied = false,
                        MatchedCount = 0,
                        ChangedCount = 0,
                        ErrorMessage = df.cfj("", 6)
                    };
                }
                matchedCount = matchingItems.Count;
                // Counts only the rows not yet flagged. Example: three matches, one already set to
                // 1, gives matchedCount 3 and changedCount 2.
                changedCount = matchingItems.Count(p => p.UserManuallyAllowed != 1);
                // The storage write happens only when some row differs, but the snapshot is
                // refreshed in both branches.
                if (changedCount > 0)
                {
                    _whitelistStorage.UpdateProcessesByHashManualAllow(normalizedHash, 1, _manualAllowAction);
                    RefreshSnapshot();
                }
                else
                {
                    RefreshSnapshot();
                }
                // Verification re-reads storage and the snapshot. If rows are added or removed
                // between the first read and this check, the counts no longer equal matchedCount
                // and the call fails.
                if (IsAllowProcessApplied(normalizedHash, matchedCount))
                {
                    // Pending sync and the info log are triggered only by a real change. A pure
                    // no-op returns success with AlreadySatisfied true.
                    if (changedCount > 0)
                    {
                        MarkWhitelistPendingSync();
                        _logInfo?.Invoke(string.Format(df.cfj("", 0), ShortenHash(normalizedHash), matchedCount, changedCount));
                    }
                    return new EndpointProcessCommandLocalResult
                    {
                        Success = true,
                        AlreadySatisfied = changedCount == 0,
                        MatchedCount = matchedCount,
                        ChangedCount = changedCount,
                        ErrorMessage = null
                    };
                }
                _logError?.Invoke(df.cfj("", 5) + ShortenHash(normalizedHash) + df.cfj("", 0));
                return new EndpointProcessCommandLocalResult
                {
                    Success = false,
                    AlreadySatisfied = false,
                    MatchedCount = matchedCount,
                    ChangedCount = changedCount,
                    ErrorMessage = df.cfj("", 3)
                };
            }
            catch (Exception ex)
            {
                // Reached when storage, the refresh or the verification throws. The code then
                // tries to confirm that the allow was persisted despite the exception.
                _logError?.Invoke(string.Format(df.cfj("", 7), ShortenHash(normalizedHash), ex));
                int persistedCount;
                // Success here requires a refreshed snapshot, a readable count above zero, and
                // every stored and snapshot row flagged. The verification uses the persisted count
                // because matchedCount may still be 0 if the exception came early.
                if (TryRefreshSnapshot() && TryGetPersistedCount(normalizedHash, out persistedCount) && persistedCount > 0 && IsAllowProcessApplied(normalizedHash, persistedCount))
                {
                    // If the exception came before changedCount was computed, changedCount is
                    // still 0, so pending sync is not marked on this path.
                    if (changedCount > 0)
                    {
                        MarkWhitelistPendingSync();
                    }
                    // AlreadySatisfied stays false on this recovery path even when nothing was
                    // changed.
                    return new EndpointProcessCommandLocalResult
                    {
                        Success = true,
                        AlreadySatisfied = false,
                        MatchedCount = persistedCount,
                        ChangedCount = changedCount,
                        ErrorMessage = null
                    };
                }
                return new EndpointProcessCommandLocalResult
                {
                    Success = false,
                    AlreadySatisfied = false,
                    MatchedCount = matchedCount,
                    ChangedCount = changedCount,
                    ErrorMessage = df.cfj("", 0)
                };
            }
        }

        internal EndpointProcessCommandLocalResult ApplyDeleteProcess(EndpointProcessCommand command)
        {
            string normalizedHash = NormalizeHash(command?.Hash);
            if (normalizedHash == null)
            {
                return CreateFailure(df.cfj("", 2), df.cfj("", 1));
            }
            // These flags record how far the try block got, so the catch block does not repeat
            // side effects. Each flag is set just before its step runs, so true means the step was
            // started.
            int matchedCount = 0;
            int deletedRowCount = 0;
            bool snapshotReplaced = false;
            bool firewallCleaned = false;
            bool pendingSyncMarked = false;
            List<string> processPaths = new List<string>();
            try
            {
                List<ProcessItem> matchingItems = _whitelistStorage.GetProcessesByHash(normalizedHash);
                matchedCount = matchingItems.Count;
                // Paths are captured before the delete removes the rows. Blank paths are dropped
                // and duplicates that differ only in case collapse, so "C:\a.exe" and "c:\A.EXE"
                // lead to one removal.
                processPaths = matchingItems
                    .Select(p => p.ProcessPath)
                    .Where(p => !string.IsNullOrWhiteSpace(p))
                    .Distinct(StringComparer.OrdinalIgnoreCase)
                    .ToList();
                if (matchedCount > 0)
                {
                    // The order is storage delete, then snapshot rebuild, then firewall cleanup,
                    // so a throw from storage leaves the firewall rules in place for the catch
                    // block to decide on.
                    deletedRowCount = _whitelistStorage.DeleteProcessesByHash(normalizedHash);
                    snapshotReplaced = true;
                    RefreshSnapshot();
                    firewallCleaned = true;
                    RemoveFirewallRules(processPaths);
                }
                else
                {
                    RefreshSnapshot();
                }
                // Success requires that the hash be absent from both storage and the snapshot.
                if (IsDeleteProcessApplied(normalizedHash))
                {
                    if (matchedCount > 0)
                    {
                        // Normalizes the reported count when the delete call returned 0 rows even
                        // though rows matched.
                        deletedRowCount = GetDeleteChangedCount(matchedCount, deletedRowCount, snapshotReplaced, false);
                        pendingSyncMarked = true;
                        MarkWhitelistPendingSync();
                        _logInfo?.Invoke(string.Format(df.cfj("", 5), ShortenHash(normalizedHash), matchedCount, deletedRowCount));
                    }
                    // When nothing matched, the hash was already gone, so the call reports success
                    // with AlreadySatisfied true.
                    return new EndpointProcessCommandLocalResult
                    {
                        Success = true,
                        AlreadySatisfied = matchedCount == 0,
                        MatchedCount = matchedCount,
                        ChangedCount = deletedRowCount,
                        ErrorMessage = null
                    };
                }
                _logError?.Invoke(df.cfj("", 3) + ShortenHash(normalizedHash) + df.cfj("", 7));
                return new EndpointProcessCommandLocalResult
                {
                    Success = false,
                    AlreadySatisfied = false,
                    MatchedCount = matchedCount,
                    ChangedCount = GetDeleteChangedCount(matchedCount, deletedRowCount, snapshotReplaced, false),
                    ErrorMessage = df.cfj("", 1)
                };
            }
            catch (Exception ex)
            {
                _logError?.Invoke(string.Format(df.cfj("", 2), ShortenHash(normalizedHash), ex));
                // If storage and the snapshot show the hash gone after the exception, the delete
                // counts as done, and any firewall cleanup or pending sync not yet started runs
                // now.
                if (TryRefreshSnapshot() && IsDeleteProcessApplied(normalizedHash))
                {
                    // If the exception came from the initial lookup, matchedCount is 0, so no
                    // cleanup runs and the result reports AlreadySatisfied.
                    if (matchedCount > 0)
                    {
                        if (!firewallCleaned)
                        {
                            RemoveFirewallRules(processPaths);
                        }
                        if (!pendingSyncMarked)
                        {
                            MarkWhitelistPendingSync();
                        }
                    }
                    return new EndpointProcessCommandLocalResult
                    {
                        Success = true,
                        AlreadySatisfied = matchedCount == 0,
                        MatchedCount = matchedCount,
                        ChangedCount = GetDeleteChangedCount(matchedCount, deletedRowCount, snapshotReplaced, true),
                        ErrorMessage = null
                    };
                }
                return new EndpointProcessCommandLocalResult
                {
                    Success = false,
                    AlreadySatisfied = false,
                    MatchedCount = matchedCount,
                    ChangedCount = GetDeleteChangedCount(matchedCount, deletedRowCount, snapshotReplaced, false),
                    ErrorMessage = df.cfj("", 5)
                };
            }
        }

        internal EndpointProcessCommandLocalResult ApplyAnalyzeWithSirius(EndpointProcessCommand command)
        {
            // A null path becomes empty and surrounding whitespace is trimmed before the file
            // checks below.
            string path = command?.Path ?? string.Empty;
            path = path.Trim();
            string normalizedHash = NormalizeHash(command?.Hash);
            // The checks run in this order: path, hash, existence, file type, hash computation,
            // and then the hash comparison. The first one that fails determines the returned
            // message and code.
            if (string.IsNullOrWhiteSpace(path))
            {
                return CreateFailure(df.cfj("", 2), df.cfj("", 4), df.cfj("", 2));
            }
            if (normalizedHash == null)
            {
                return CreateFailure(df.cfj("", 0), df.cfj("", 7), df.cfj("", 1));
            }
            if (!File.Exists(path))
            {
                return CreateFailure(df.cfj("", 2) + path, df.cfj("", 2), df.cfj("", 4));
            }
            if (!CurrentData.IsSiriusFileType(path))
            {
                return CreateFailure(df.cfj("", 3) + path + df.cfj("", 3), df.cfj("", 0), df.cfj("", 0));
            }
            // The hash is recomputed from disk so the analysis runs only on the exact content the
            // command names.
            if (!TryComputeFileHash(path, out string computedHash, out string hashErrorCode, out string hashErrorMessage))
            {
                return CreateFailure(df.cfj("", 6) + path + df.cfj("", 7), hashErrorMessage, hashErrorCode);
            }
            // The comparison ignores case, although both sides are already lowercase.
            if (!string.Equals(computedHash, normalizedHash, StringComparison.OrdinalIgnoreCase))
            {
                return CreateFailure(df.cfj("", 7) + path + df.cfj("", 2), df.cfj("", 6), df.cfj("", 2));
            }
            FileInfo fileInfo;
            try
            {
                // The FileInfo supplies the length used as part of the cache key and passed to the
                // analysis.
                fileInfo = new FileInfo(path);
            }
            catch (Exception ex)
            {
                _logError?.Invoke(df.cfj("", 8) + path + df.cfj("", 8) + ex);
                return new EndpointProcessCommandLocalResult
                {
                    Success = false,
                    AlreadySatisfied = false,
                    MatchedCount = 1,
                    ChangedCount = 0,
                    ErrorMessage = df.cfj("", 1),
                    ErrorCode = df.cfj("", 2)
                };
            }
            // The cache is keyed by hash and length. A hit returns the stored score with
            // AlreadySatisfied true and skips the token check and the analysis.
            if (TryGetCachedSiriusResult(computedHash, fileInfo.Length, out int cachedResultScore))
            {
                _logInfo?.Invoke(df.cfj("", 5) + path + df.cfj("", 3));
                return new EndpointProcessCommandLocalResult
                {
                    Success = true,
                    AlreadySatisfied = true,
                    MatchedCount = 1,
                    ChangedCount = 0,
                    ErrorMessage = null,
                    ErrorCode = null,
                    ResultScore = cachedResultScore
                };
            }
            // The token balance is checked only on a cache miss, so cached results never need
            // tokens.
            if (!EnsureSiriusTokens(out string failureMessage))
            {
                return CreateFailure(df.cfj("", 0), failureMessage, df.cfj("", 4));
            }
            try
            {
                string publisher = string.IsNullOrWhiteSpace(command.Publisher) ? string.Empty : command.Publisher;
                // The first argument is 1 for script extensions and 0 otherwise. The async call is
                // blocked on with GetAwaiter().GetResult(), so its exceptions surface in the catch
                // block below.
                var analysisTask = AnalysisService.AnalyzeWithModelSelectionAsync(
                    CurrentData.IsScriptExtension(path) ? 1 : 0,
                    path,
                    computedHash,
                    string.Empty,
                    publisher,
                    fileInfo.Length,
                    string.Empty,
                    CurrentData.LLMResultThreshold,
                    null,
                    true).GetAwaiter();
                AnalysisService.AnalysisResult siriusResult = analysisTask.GetResult().Item1;
                // Accepts only scores from -100 to 100 excluding 0, the same rule the cache lookup
                // applies. A score of 0 or 150 is reported as failure.
                if (siriusResult == null || !siriusResult.AnalysisSuccessful || siriusResult.FinalScore < -100 || siriusResult.FinalScore > 100 || siriusResult.FinalScore == 0)
                {
                    return CreateFailure(df.cfj("", 1) + path + df.cfj("", 2), df.cfj("", 8), df.cfj("", 3));
                }
                // ChangedCount is 1 because a new analysis was produced.
                return new EndpointProcessCommandLocalResult
                {
                    Success = true,
                    AlreadySatisfied = false,
                    MatchedCount = 1,
                    ChangedCount = 1,
                    ErrorMessage = null,
                    ErrorCode = null,
                    ResultScore = siriusResult.FinalScore
                };
            }
            catch (Exception ex)
            {
                _logError?.Invoke(df.cfj("", 6) + path + df.cfj("", 5) + ex);
                return new EndpointProcessCommandLocalResult
                {
                    Success = false,
                    AlreadySatisfied = false,
                    MatchedCount = 1,
                    ChangedCount = 0,
                    ErrorMessage = df.cfj("", 4),
                    ErrorCode = df.cfj("", 3)
                };
            }
        }

        /// <summary>
        /// Requires a balance of 2500 tokens. The cached balance is trusted when it is high enough,
        /// and only a low balance triggers a database query, whose result overwrites the shared
        /// CurrentData value.
        /// </summary>
        private bool EnsureSiriusTokens(out string failureMessage)
        {
            failureMessage = null;
            if (CurrentData.CurrentTokens >= 2500)
            {
                return true;
            }
            int currentTokens;
            string tokenError;
            // Example: a cached 2400 with a fresh 3000 updates the cache and passes, while a fresh
            // 2000 updates the cache and fails.
            if (!SQL.GetCurrentTokens(CurrentData.MachineId, out currentTokens, out tokenError))
            {
                failureMessage = df.cfj("", 0);
                return false;
            }
            CurrentData.CurrentTokens = currentTokens;
            if (CurrentData.CurrentTokens < 2500)
            {
                failureMessage = df.cfj("", 5);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A blank hash or a size of zero or less is a miss without any query, and a lookup
        /// exception is logged and also treated as a miss.
        /// </summary>
        private bool TryGetCachedSiriusResult(string hash, long fileSize, out int resultScore)
        {
            resultScore = 0;
            if (string.IsNullOrWhiteSpace(hash) || fileSize <= 0L)
            {
                return false;
            }
            try
            {
                int cachedResultScore = CurrentData.GetBestSiriusLLMResult(CurrentData.SiriusAnalysisTableName, hash, fileSize);
                // Applies the same valid range as fresh results, so a stored 0 or an out-of-range
                // value forces a new analysis.
                if (cachedResultScore < -100 || cachedResultScore > 100 || cachedResultScore == 0)
                {
                    return false;
                }
                resultScore = cachedResultScore;
                return true;
            }
            catch (Exception ex)
            {
                _logError?.Invoke(df.cfj("", 0) + ShortenHash(hash) + df.cfj("", 8) + ex);
                return false;
            }
        }

        /// <summary>
        /// Computes the SHA-256 hash of the file in lowercase hex, matching the lowercase form of
        /// NormalizeHash. On failure it returns an error code and message instead of throwing.
        /// </summary>
        private bool TryComputeFileHash(string path, out string hash, out string errorCode, out string errorMessage)
        {
            hash = null;
            errorCode = null;
            errorMessage = null;
            try
            {
                // The share mode lets the file be read while other processes hold it open for
                // writing or deletion.
                using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
                using (System.Security.Cryptography.SHA256 sha256 = System.Security.Cryptography.SHA256.Create())
                {
                    hash = BitConverter.ToString(sha256.ComputeHash(new BufferedStream(fileStream))).Replace(df.cfj("", 7), string.Empty).ToLowerInvariant();
                }
                if (string.IsNullOrWhiteSpace(hash))
                {
                    errorCode = df.cfj("", 3);
                    errorMessage = df.cfj("", 6);
                    return false;
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                errorCode = df.cfj("", 1);
                errorMessage = df.cfj("", 5);
                return false;
            }
            catch (FileNotFoundException)
            {
                errorCode = df.cfj("", 0);
                errorMessage = df.cfj("", 6);
                return false;
            }
            catch (DirectoryNotFoundException)
            {
                errorCode = df.cfj("", 8);
                errorMessage = df.cfj("", 4);
                return false;
            }
            catch (IOException ioException)
            {
                // Rechecks existence so a file removed during the read is reported like a missing
                // file rather than a read error.
                if (!File.Exists(path))
                {
                    errorCode = df.cfj("", 3);
                    errorMessage = df.cfj("", 6);
                    return false;
                }
                // Message-text matching sorts certain IO failures into their own code without
                // logging them. Unmatched ones fall through to the logged case below.
                if (ioException.Message.IndexOf(df.cfj("", 0), StringComparison.OrdinalIgnoreCase) >= 0 ||
                    ioException.Message.IndexOf(df.cfj("", 1), StringComparison.OrdinalIgnoreCase) >= 0 ||
                    ioException.Message.IndexOf(df.cfj("", 7), StringComparison.OrdinalIgnoreCase) >= 0 ||
                    ioException.Message.IndexOf(df.cfj("", 2), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    errorCode = df.cfj("", 5);
                    errorMessage = df.cfj("", 0);
                    return false;
                }
                _logError?.Invoke(df.cfj("", 2) + path + df.cfj("", 6) + ioException);
                errorCode = df.cfj("", 5);
                errorMessage = df.cfj("", 7);
                return false;
            }
            catch (Exception ex)
            {
                _logError?.Invoke(df.cfj("", 6) + path + df.cfj("", 1) + ex);
                errorCode = df.cfj("", 0);
                errorMessage = df.cfj("", 5);
                return false;
            }
        }

        /// <summary>
        /// Logs the message and returns a failure with zero matched and changed counts.
        /// </summary>
        private EndpointProcessCommandLocalResult CreateFailure(string logMessage, string errorMessage, string errorCode = null)
        {
            _logError?.Invoke(logMessage);
            return new EndpointProcessCommandLocalResult
            {
                Success = false,
                AlreadySatisfied = false,
                MatchedCount = 0,
                ChangedCount = 0,
                ErrorMessage = errorMessage,
                ErrorCode = errorCode
            };
        }

        /// <summary>
        /// Example: "  AB12 " becomes "ab12", and null, empty or whitespace-only input becomes
        /// null.
        /// </summary>
        private static string NormalizeHash(string hash)
        {
            if (string.IsNullOrWhiteSpace(hash))
            {
                return null;
            }
            return hash.Trim().ToLowerInvariant();
        }

        /// <summary>
        /// Both storage and the snapshot must hold exactly matchedCount rows, every row flagged
        /// with 1. A count of zero never passes.
        /// </summary>
        private bool IsAllowProcessApplied(string normalizedHash, int matchedCount)
        {
            var pendingItems = _whitelistStorage.GetProcessesByHash(normalizedHash);
            if (pendingItems.Count != matchedCount || pendingItems.Count == 0)
            {
                return false;
            }
            if (pendingItems.Any(p => p.UserManuallyAllowed != 1))
            {
                return false;
            }
            var snapshotItems = GetSnapshotItemsByHash(normalizedHash);
            return snapshotItems.Count == matchedCount && snapshotItems.All(p => p.UserManuallyAllowed == 1);
        }

        private bool IsDeleteProcessApplied(string normalizedHash)
        {
            return _whitelistStorage.GetProcessesByHash(normalizedHash).Count == 0 && GetSnapshotItemsByHash(normalizedHash).Count == 0;
        }

        /// <summary>
        /// Normalizes each snapshot hash before comparing, so mixed-case stored hashes still match,
        /// and null items are skipped.
        /// </summary>
        private List<ProcessItem> GetSnapshotItemsByHash(string normalizedHash)
        {
            return _loadSnapshotItems()
                .Where(p => p != null && string.Equals(NormalizeHash(p.ProcessHash), normalizedHash, StringComparison.Ordinal))
                .ToList();
        }

        private void RefreshSnapshot()
        {
            // Replaces the whole snapshot from storage. Exceptions from GetAllProcessesOrThrow
            // propagate to the caller.
            _replaceSnapshotItems(_whitelistStorage.GetAllProcessesOrThrow());
        }

        /// <summary>
        /// Used on recovery paths, where a second exception must not escape. A failed refresh makes
        /// the caller report failure.
        /// </summary>
        private bool TryRefreshSnapshot()
        {
            try
            {
                RefreshSnapshot();
                return true;
            }
            catch (Exception ex)
            {
                _logError?.Invoke(string.Format(df.cfj("", 0), ex));
                return false;
            }
        }

        /// <summary>
        /// Returns false with a count of 0 when the lookup throws, which the allow recovery path
        /// treats as unconfirmed.
        /// </summary>
        private bool TryGetPersistedCount(string normalizedHash, out int persistedCount)
        {
            try
            {
                persistedCount = _whitelistStorage.GetProcessesByHash(normalizedHash).Count;
                return true;
            }
            catch (Exception ex)
            {
                _logError?.Invoke(string.Format(df.cfj("", 5), ShortenHash(normalizedHash), ex));
                persistedCount = 0;
                return false;
            }
        }

        /// <summary>
        /// Swallows exceptions from the sync delegate, so a failed sync marking cannot turn an
        /// applied change into a failure.
        /// </summary>
        private void MarkWhitelistPendingSync()
        {
            try
            {
                _markWhitelistPendingSync?.Invoke();
            }
            catch (Exception ex)
            {
                _logError?.Invoke(string.Format(df.cfj("", 4), ex));
            }
        }

        private void RemoveFirewallRules(IEnumerable<string> processPaths)
        {
            foreach (string processPath in processPaths)
            {
                try
                {
                    _removeFirewallRule(processPath);
                }
                catch (Exception ex)
                {
                    _logError?.Invoke(string.Format(df.cfj("", 5), processPath, ex));
                }
            }
        }

        /// <summary>
        /// Examples: 3 rows deleted gives 3. 0 deleted with 0 matched gives 0. 0 deleted with 2
        /// matched and the snapshot replaced gives 2. 0 deleted with 2 matched and neither flag set
        /// gives 0.
        /// </summary>
        private static int GetDeleteChangedCount(int matchedCount, int deletedRowCount, bool snapshotReplaced, bool pendingSyncMarked = false)
        {
            if (deletedRowCount > 0)
            {
                return deletedRowCount;
            }
            if (matchedCount == 0)
            {
                return 0;
            }
            if (!(snapshotReplaced | pendingSyncMarked))
            {
                return 0;
            }
            return matchedCount;
        }

        /// <summary>
        /// Trims hashes for log messages to at most 12 characters, and a blank hash yields a fixed
        /// placeholder.
        /// </summary>
        private static string ShortenHash(string normalizedHash)
        {
            if (string.IsNullOrWhiteSpace(normalizedHash))
            {
                return df.cfj("", 2);
            }
            if (normalizedHash.Length <= 12)
            {
                return normalizedHash;
            }
            return normalizedHash.Substring(0, 12);
        }
    }
}
