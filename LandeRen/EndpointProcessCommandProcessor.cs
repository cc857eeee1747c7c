/*
 * Pulls a batch of pending endpoint process commands through injected delegates, applies each one
 * locally, and reports every outcome back by acknowledgement. ProcessPendingCommands is the only
 * entry point: it blocks overlapping runs with an interlocked flag and checks shutdown and
 * eligibility before handing off to the internal loop. Commands are handled strictly in pulled
 * order, and the loop stops at the first delegate exception or malformed response rather than
 * skipping ahead. Commands whose action type is AnalyzeWithSirius first go through a started-mark
 * handshake, whose status decides whether they are applied, skipped or halt the batch. Error and
 * server messages are flattened and length-capped before being logged or sent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LandeRen.API.Entities;

namespace CyberLock
{
    /// <summary>
    /// Outcome of applying one command locally; Success decides whether an error message is built
    /// and sent, while MatchedCount and ChangedCount only feed log lines here.
    /// </summary>
    internal sealed class EndpointProcessCommandLocalResult
    {
        internal bool Success { get; set; }
        internal bool AlreadySatisfied { get; set; }
        internal int MatchedCount { get; set; }
        internal int ChangedCount { get; set; }
        internal string ErrorMessage { get; set; }
        internal string ErrorCode { get; set; }
        /// <summary>
        /// Passed through unchanged to the acknowledgement; null is allowed.
        /// </summary>
        internal int? ResultScore { get; set; }
    }

    internal sealed class EndpointProcessCommandProcessor
    {
        private const string AnalyzeWithSiriusActionType = "AnalyzeWithSirius";

        /// <summary>
        /// Count handed to pullCommands on each run; the loop itself iterates whatever list comes
        /// back.
        /// </summary>
        internal const int MaxCommandTake = 50;
        /// <summary>
        /// Cap applied by SanitizeMessage both to error messages sent in acknowledgements and to
        /// server messages written to the log.
        /// </summary>
        private const int MaxErrorMessageLength = 4000;

        private readonly Func<int, IList<EndpointProcessCommand>> pullCommands;
        private readonly Func<long, EndpointProcessCommandAckResponse> markCommandStarted;
        private readonly Func<long, bool, string, string, int?, EndpointProcessCommandAckResponse> acknowledgeCommand;
        private readonly Func<EndpointProcessCommand, EndpointProcessCommandLocalResult> applyLocalCommand;
        private readonly Func<bool> isEligible;
        private readonly Func<bool> isShuttingDown;
        private readonly Action<string> logInfo;
        private readonly Action<string> logError;
        /// <summary>
        /// 0 while idle and 1 while a run is in progress; it is changed only through Interlocked,
        /// so two threads calling ProcessPendingCommands at once can't both enter.
        /// </summary>
        private int isProcessing;

        internal EndpointProcessCommandProcessor(
            Func<int, IList<EndpointProcessCommand>> pullCommands,
            Func<long, EndpointProcessCommandAckResponse> markCommandStarted,
            Func<long, bool, string, string, int?, EndpointProcessCommandAckResponse> acknowledgeCommand,
            Func<EndpointProcessCommand, EndpointProcessCommandLocalResult> applyLocalCommand,
            Func<bool> isEligible,
            Func<bool> isShuttingDown,
            Func<DateTime> utcNow,
            Action<string> logInfo = null,
            Action<string> logError = null,
            TimeSpan? pollInterval = null)
        {
            // Six delegates are required and throw ArgumentNullException when null; the two log
            // delegates are optional and every log call uses ?.Invoke, so passing null just
            // silences logging.
            this.pullCommands = pullCommands ?? throw new ArgumentNullException(nameof(pullCommands));
            this.markCommandStarted = markCommandStarted ?? throw new ArgumentNullException(nameof(markCommandStarted));
            this.acknowledgeCommand = acknowledgeCommand ?? throw new ArgumentNullException(nameof(acknowledgeCommand));
            this.applyLocalCommand = applyLocalCommand ?? throw new ArgumentNullException(nameof(applyLocalCommand));
            this.isEligible = isEligible ?? throw new ArgumentNullException(nameof(isEligible));
            this.isShuttingDown = isShuttingDown ?? throw new ArgumentNullException(nameof(isShuttingDown));
            this.logInfo = logInfo;
            this.logError = logError;
        }

        internal bool ProcessPendingCommands()
        {
            // Atomically flips 0 to 1; a caller that finds 1 returns false at once without
            // waiting, so overlapping calls are dropped, not queued.
            if (Interlocked.CompareExchange(ref isProcessing, 1, 0) != 0)
            {
                return false;
            }

            try
            {
                if (isShuttingDown())
                {
                    return false;
                }

                if (!isEligible())
                {
                    return false;
                }

                ProcessPendingCommandsInternal();
                // True means the loop ran, not that every command succeeded, because failures
                // inside the loop are logged and end it with a normal return.
                return true;
            }
            catch (Exception ex)
            {
                // Catches exceptions from calls made outside the inner try blocks, such as
                // isShuttingDown, isEligible or the log delegates themselves.
                logError?.Invoke("Endpoint process command processing failed: " + ex.Message);
                return false;
            }
            finally
            {
                // Reset in finally so an exception or early return can't leave the flag at 1,
                // which would make every later call return false.
                Interlocked.Exchange(ref isProcessing, 0);
            }
        }

        private void ProcessPendingCommandsInternal()
        {
            IList<EndpointProcessCommand> commands;
            try
            {
                // A null list is treated as empty, so the run ends quietly with nothing logged.
                commands = pullCommands(MaxCommandTake) ?? new List<EndpointProcessCommand>();
            }
            catch (Exception ex)
            {
                logError?.Invoke("Endpoint process command pull failed: " + ex.Message);
                return;
            }

            if (commands.Count > 0)
            {
                logInfo?.Invoke("Endpoint process command pull returned " + commands.Count.ToString() + " command(s).");
            }

            // Every return below abandons the rest of this batch; the remaining commands are not
            // attempted in this run.
            foreach (EndpointProcessCommand command in commands)
            {
                // Checked before each command, so a long batch stops between commands and never
                // partway through one.
                if (isShuttingDown())
                {
                    return;
                }

                // A null entry or a non-positive id ends the whole batch, not just that entry.
                if (command == null)
                {
                    logError?.Invoke("Endpoint process command pull returned a null command.");
                    return;
                }

                if (command.Id <= 0L)
                {
                    logError?.Invoke("Endpoint process command pull returned an invalid command id.");
                    return;
                }

                // Starts as true so commands of other action types skip the handshake and go
                // straight to local apply.
                bool shouldApplyLocalCommand = true;
                if (IsAnalyzeWithSiriusCommand(command))
                {
                    // False from TryMarkCommandStarted means the handshake failed and the batch
                    // stops; true with shouldApplyLocalCommand false means skip only this command
                    // and continue.
                    if (!TryMarkCommandStarted(command, out shouldApplyLocalCommand))
                    {
                        return;
                    }

                    if (!shouldApplyLocalCommand)
                    {
                        continue;
                    }
                }

                EndpointProcessCommandLocalResult localResult;

                try
                {
                    localResult = applyLocalCommand(command);
                }
                catch (Exception ex)
                {
                    logError?.Invoke("Endpoint process command local apply failed for " + BuildCommandLogContext(command) + ": " + ex.Message);
                    return;
                }

                if (localResult == null)
                {
                    logError?.Invoke("Endpoint process command local apply returned no result for " + BuildCommandLogContext(command) + ".");
                    return;
                }

                // Null on success; on failure an empty or blank message becomes
                // "LocalApplyFailed", so a failed acknowledgement always carries non-empty text.
                string errorMessage = localResult.Success
                    ? null
                    : NormalizeErrorMessage(localResult.ErrorMessage);

                if (!localResult.Success)
                {
                    logError?.Invoke("Endpoint process command local apply failed for " + BuildCommandLogContext(command) + " matched=" + localResult.MatchedCount.ToString() + " changed=" + localResult.ChangedCount.ToString() + " error=" + errorMessage + ".");
                }

                EndpointProcessCommandAckResponse ackResponse;
                try
                {
                    // Sent for failed local applies too; only an exception or a null result from
                    // applyLocalCommand skips the acknowledgement.
                    ackResponse = acknowledgeCommand(command.Id, localResult.Success, errorMessage, localResult.ErrorCode, localResult.ResultScore);
                }
                catch (Exception ex)
                {
                    logError?.Invoke("Endpoint process command acknowledgement failed for " + BuildCommandLogContext(command) + ": " + ex.Message);
                    return;
                }

                // False (null response, id mismatch, or blank status without Success) stops the
                // batch.
                if (!LogAckResponse(command, localResult, ackResponse))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Maps the started-mark status to continue or stop, using case-insensitive matches:
        /// "expired" logs a skip and returns true with apply false; "AlreadyWorking", or a null
        /// status with Success true, returns true with apply true; anything else, such as an
        /// unknown status or a null status with Success false, returns false and halts the batch.
        /// </summary>
        private bool TryMarkCommandStarted(EndpointProcessCommand command, out bool shouldApplyLocalCommand)
        {
            // Set first so every false-returning path leaves it false.
            shouldApplyLocalCommand = false;

            EndpointProcessCommandAckResponse startedResponse;
            try
            {
                startedResponse = markCommandStarted(command.Id);
            }
            catch (Exception ex)
            {
                logError?.Invoke("Endpoint process command started mark failed for " + BuildCommandLogContext(command) + ": " + ex.Message);
                return false;
            }

            if (startedResponse == null)
            {
                logError?.Invoke("Endpoint process command started mark returned no response for " + BuildCommandLogContext(command) + ".");
                return false;
            }

            // Rejects a response that belongs to a different command, so a stale or crossed reply
            // can't authorize applying this one.
            if (startedResponse.CommandId != command.Id)
            {
                logError?.Invoke("Endpoint process command started mark returned a mismatched command id for " + BuildCommandLogContext(command) + ".");
                return false;
            }

            if (string.Equals(startedResponse.Status, "AlreadyWorking", StringComparison.OrdinalIgnoreCase))
            {
                shouldApplyLocalCommand = true;
                return true;
            }

            if (string.Equals(startedResponse.Status, "AlreadyTerminal", StringComparison.OrdinalIgnoreCase)
                || string.Equals(startedResponse.Status, "NotFound", StringComparison.OrdinalIgnoreCase)
                || string.Equals(startedResponse.Status, "Expired", StringComparison.OrdinalIgnoreCase))
            {
                logInfo?.Invoke("Endpoint process command skipped after started mark for " + BuildCommandLogContext(command) + " status=" + startedResponse.Status + ".");
                return true;
            }

            if (startedResponse.Status == null && startedResponse.Success)
            {
                logInfo?.Invoke("Endpoint process command started mark succeeded without a status for " + BuildCommandLogContext(command) + ".");
                shouldApplyLocalCommand = true;
                return true;
            }

            logError?.Invoke("Endpoint process command started mark returned an unexpected status for " + BuildCommandLogContext(command) + ".");
            return false;
        }

        /// <summary>
        /// Returns whether the loop may go on. Unlike the started mark, any non-blank unrecognized
        /// status is logged as info and tolerated, so only a null response, an id mismatch, or a
        /// blank status without a null-and-Success pairing stops the batch.
        /// </summary>
        private bool LogAckResponse(
            EndpointProcessCommand command,
            EndpointProcessCommandLocalResult localResult,
            EndpointProcessCommandAckResponse ackResponse)
        {
            if (ackResponse == null)
            {
                logError?.Invoke("Endpoint process command acknowledgement returned no response for " + BuildCommandLogContext(command) + ".");
                return false;
            }

            if (ackResponse.CommandId != command.Id)
            {
                logError?.Invoke("Endpoint process command acknowledgement returned a mismatched command id for " + BuildCommandLogContext(command) + ".");
                return false;
            }

            if (string.Equals(ackResponse.Status, "Processed", StringComparison.OrdinalIgnoreCase))
            {
                logInfo?.Invoke("Endpoint process command acknowledged for " + BuildCommandLogContext(command) + " localSuccess=" + localResult.Success.ToString() + " matched=" + localResult.MatchedCount.ToString() + " changed=" + localResult.ChangedCount.ToString() + ".");
                return true;
            }

            if (string.Equals(ackResponse.Status, "AlreadyProcessed", StringComparison.OrdinalIgnoreCase))
            {
                logInfo?.Invoke("Endpoint process command already processed on server for " + BuildCommandLogContext(command) + " localSuccess=" + localResult.Success.ToString() + " message=" + SanitizeMessage(ackResponse.Message) + ".");
                return true;
            }

            if (string.Equals(ackResponse.Status, "AlreadyWorking", StringComparison.OrdinalIgnoreCase))
            {
                logInfo?.Invoke("Endpoint process command acknowledged while already working for " + BuildCommandLogContext(command) + ".");
                return true;
            }

            // Only an actual null counts here; an empty or whitespace status with Success true
            // skips this branch and the next, and ends up on the error path.
            if (ackResponse.Status == null && ackResponse.Success)
            {
                logInfo?.Invoke("Endpoint process command acknowledged without a status for " + BuildCommandLogContext(command) + ".");
                return true;
            }

            if (!string.IsNullOrWhiteSpace(ackResponse.Status))
            {
                logInfo?.Invoke("Endpoint process command acknowledgement returned an unexpected status for " + BuildCommandLogContext(command) + " status=" + ackResponse.Status + ".");
                return true;
            }

            logError?.Invoke("Endpoint process command acknowledgement returned an invalid response for " + BuildCommandLogContext(command) + ".");
            return false;
        }

        /// <summary>
        /// Null-tolerant, case-insensitive match on the action type.
        /// </summary>
        private static bool IsAnalyzeWithSiriusCommand(EndpointProcessCommand command)
        {
            return command != null
                && string.Equals(command.ActionType, AnalyzeWithSiriusActionType, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads command.Id without a null check; this holds because the loop rejects null commands
        /// before any call.
        /// </summary>
        private static string BuildCommandLogContext(EndpointProcessCommand command)
        {
            return "command " + command.Id.ToString()
                   + " action=" + (command.ActionType ?? string.Empty)
                   + " hash=" + GetLogHashPrefix(command.Hash);
        }

        /// <summary>
        /// Example: "   " sanitizes to an empty string, so the result is "LocalApplyFailed"; any
        /// non-blank text is returned sanitized.
        /// </summary>
        private static string NormalizeErrorMessage(string value)
        {
            string sanitized = SanitizeMessage(value);
            if (string.IsNullOrWhiteSpace(sanitized))
            {
                return "LocalApplyFailed";
            }

            return sanitized;
        }

        private static string SanitizeMessage(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }

            // Example: "Disk\r\n  full\t" becomes "Disk    full " after the replacements, "Disk
            // full" after Trim, and "Disk full" after the loop below.
            string sanitized = value.Replace('\r', ' ')
                .Replace('\n', ' ')
                .Replace('\t', ' ')
                .Trim();
            // Repeated because one Replace pass only halves a run of spaces; four spaces become
            // two, then one.
            while (sanitized.Contains("  "))
            {
                sanitized = sanitized.Replace("  ", " ");
            }

            // Truncation runs after collapsing, so the cap counts final characters, and it can cut
            // mid-word.
            if (sanitized.Length > MaxErrorMessageLength)
            {
                sanitized = sanitized.Substring(0, MaxErrorMessageLength);
            }

            return sanitized;
        }

        /// <summary>
        /// Logs at most the first 12 characters, trimmed and lowercased, and "unknown" for null or
        /// blank. Example: " ABCDEF0123456789 " gives "abcdef012345".
        /// </summary>
        private static string GetLogHashPrefix(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "unknown";
            }

            string normalized = value.Trim().ToLowerInvariant();
            if (normalized.Length > 12)
            {
                return normalized.Substring(0, 12);
            }

            return normalized;
        }
    }
}
