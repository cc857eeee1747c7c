/*
 * Scores a file, script or command line with up to three LLM models in turn and keeps the verdict.
 * AnalyzeWithModelSelectionAsync first lets identical concurrent requests share one running task
 * through a static dictionary. The core method then calls AnalyzeAsync for models 0, 1 and 2 in
 * that order, stopping early when a result's confidence reaches the threshold. AnalyzeAsync reuses
 * a stored score when one exists; otherwise it builds report lines, appends hidden-file and
 * signature details, sends them through SendToLLM and parses the reply with GetFinalVerdict.
 * AddToDatabase writes a chosen result back only when no earlier model threw, and the full
 * three-model path also needs the successful models to form an unbroken run from model 0.
 */
using CyberLock.Features;
using Microsoft.Win32;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace CyberLock
{
    /// <summary>
    /// Every member shown is static. The only shared state is the InFlight dictionary, while user
    /// settings are read from CurrentData each time they are needed.
    /// </summary>
    internal class AnalysisService
    {
        /// <summary>
        /// Outcome of one model run, or of the model selection. AnalyzeAsync's error returns leave
        /// AnalysisSuccessful false and put the reason in ErrorMessage. A successful result has
        /// Verdict, Confidence and FinalScore filled in.
        /// </summary>
        internal class AnalysisResult
        {
            /// <summary>
            /// Signed score: Confidence for a clean verdict, minus Confidence for malware, 0 when
            /// unsuccessful, and -2500 when the token gate skipped the run. Example: malware at 80
            /// gives -80.
            /// </summary>
            internal int FinalScore { get; set; }
            internal string Verdict { get; set; }
            /// <summary>
            /// Between 50 and 100 for a freshly parsed successful result; for a stored result it is
            /// the absolute value of the stored score.
            /// </summary>
            internal int Confidence { get; set; }
            /// <summary>
            /// Holds either a string or DBNull.Value; MalwareName follows the same rule, and both
            /// are DBNull.Value when no text is available.
            /// </summary>
            internal object MalwareType { get; set; }
            internal object MalwareName { get; set; }
            internal string AnalysisReport { get; set; }
            /// <summary>
            /// Set from the signature text returned by AddDigitalSignature for files and scripts,
            /// or from the caller's publisher for stored results.
            /// </summary>
            internal string FilePublisher { get; set; }
            internal bool AnalysisSuccessful { get; set; }
            // Estimated request/response token counts; zero when the result came from a stored
            // analysis or was shared with a concurrent caller.
            internal int RequestTokens { get; set; }
            internal int ResponseTokens { get; set; }
            /// <summary>
            /// Report lines sent to the model; Clone copies this list so separate callers never
            /// share one list instance.
            /// </summary>
            internal List<string> Lines { get; set; }
            /// <summary>
            /// Set by AnalyzeAsync's error returns and by the token gate. It stays null on
            /// successful results and on the placeholder made when model 0 throws.
            /// </summary>
            internal string ErrorMessage { get; set; }
        }

        /// <summary>
        /// In-flight coalescing key. Two concurrent calls share one analysis only when every
        /// component is equal, including the user's skill level, analysis type and verdict type.
        /// </summary>
        private sealed class InFlightKey : IEquatable<InFlightKey>
        {
            /// <summary>
            /// Every field below takes part in both Equals and GetHashCode, so adding a field means
            /// updating both, or equal keys could hash differently.
            /// </summary>
            private readonly int instructionType;
            private readonly string filePath;
            private readonly string fileHash;
            private readonly string commandLine;
            // Order-insensitive fingerprint of the command line (command-line instructions only);
            // empty for other instruction types.
            private readonly string commandLineCanonicalHash;
            private readonly string filePublisher;
            private readonly long fileSize;
            private readonly string parentProcessPath;
            private readonly string extension;
            /// <summary>
            /// Compared with double.Equals, so a different threshold starts a separate analysis
            /// even for the same file.
            /// </summary>
            private readonly double llmResultThreshold;
            /// <summary>
            /// These three settings are copied from CurrentData when the key is created, not when
            /// the analysis runs.
            /// </summary>
            private readonly int userSkillLevel;
            private readonly int analysisType;
            private readonly int verdictType;

            private InFlightKey(int instructionType, string filePath, string fileHash, string commandLine,
                                string commandLineCanonicalHash, string filePublisher, long fileSize,
                                string parentProcessPath, string extension, double llmResultThreshold,
                                int userSkillLevel, int analysisType, int verdictType)
            {
                this.instructionType = instructionType;
                // Null strings become empty so StringComparer.Ordinal.GetHashCode, which rejects
                // null, can hash them. A null and an empty value therefore give the same key.
                this.filePath = filePath ?? string.Empty;
                this.fileHash = fileHash ?? string.Empty;
                this.commandLine = commandLine ?? string.Empty;
                this.commandLineCanonicalHash = commandLineCanonicalHash ?? string.Empty;
                this.filePublisher = filePublisher ?? string.Empty;
                this.fileSize = fileSize;
                this.parentProcessPath = parentProcessPath ?? string.Empty;
                this.extension = extension ?? string.Empty;
                this.llmResultThreshold = llmResultThreshold;
                this.userSkillLevel = userSkillLevel;
                this.analysisType = analysisType;
                this.verdictType = verdictType;
            }

            /// <summary>
            /// Builds a key from the call arguments plus the extension of filePath and the current
            /// CurrentData settings. Example: two requests for the same file and hash with
            /// thresholds 80 and 90 yield different keys and run separately.
            /// </summary>
            internal static InFlightKey Create(int instructionType, string filePath, string fileHash, string commandLine,
                                               string filePublisher, long fileSize, string parentProcessPath,
                                               double llmResultThreshold)
            {
                string commandLineCanonicalHash = string.Empty;
                if (instructionType == 2) // a command line
                {
                    try
                    {
                        // Canonical (order-insensitive) fingerprint via the shared CommandLineDeduper.
                        commandLineCanonicalHash = CommandLineDeduper.Normalize(commandLine, null)?.CanonicalHash ?? string.Empty;
                    }
                    catch
                    {
                        // A normalization failure leaves the fingerprint empty instead of failing
                        // the request; the raw command line is still part of the key.
                        commandLineCanonicalHash = string.Empty;
                    }
                }
                return new InFlightKey(instructionType, filePath, fileHash, commandLine,
                                       commandLineCanonicalHash, filePublisher, fileSize,
                                       parentProcessPath, Path.GetExtension(filePath), llmResultThreshold,
                                       CurrentData.UserSkillLevel, CurrentData.AnalysisType,
                                       CurrentData.VerdictType);
            }

            /// <summary>
            /// Ordinal comparison of every field; ReferenceEquals is only a shortcut for the same
            /// instance.
            /// </summary>
            public bool Equals(InFlightKey other)
            {
                if (other == null) return false;
                if (ReferenceEquals(this, other)) return true;

                return instructionType == other.instructionType
                    && string.Equals(filePath, other.filePath, StringComparison.Ordinal)
                    && string.Equals(fileHash, other.fileHash, StringComparison.Ordinal)
                    && string.Equals(commandLine, other.commandLine, StringComparison.Ordinal)
                    && string.Equals(commandLineCanonicalHash, other.commandLineCanonicalHash, StringComparison.Ordinal)
                    && string.Equals(filePublisher, other.filePublisher, StringComparison.Ordinal)
                    && fileSize == other.fileSize
                    && string.Equals(parentProcessPath, other.parentProcessPath, StringComparison.Ordinal)
                    && string.Equals(extension, other.extension, StringComparison.Ordinal)
                    && llmResultThreshold.Equals(other.llmResultThreshold)
                    && userSkillLevel == other.userSkillLevel
                    && analysisType == other.analysisType
                    && verdictType == other.verdictType;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as InFlightKey);
            }

            /// <summary>
            /// Multiply-by-31-and-add combination inside unchecked, so overflow wraps instead of
            /// throwing. It starts at 17*31 plus the instruction type's hash, then multiplies the
            /// running value by 31 before adding each later field.
            /// </summary>
            public override int GetHashCode()
            {
                unchecked
                {
                    int hash = 17;
                    hash = hash * 31 + instructionType.GetHashCode();
                    hash = hash * 31 + StringComparer.Ordinal.GetHashCode(filePath);
                    hash = hash * 31 + StringComparer.Ordinal.GetHashCode(fileHash);
                    hash = hash * 31 + StringComparer.Ordinal.GetHashCode(commandLine);
                    hash = hash * 31 + StringComparer.Ordinal.GetHashCode(commandLineCanonicalHash);
                    hash = hash * 31 + StringComparer.Ordinal.GetHashCode(filePublisher);
                    hash = hash * 31 + fileSize.GetHashCode();
                    hash = hash * 31 + StringComparer.Ordinal.GetHashCode(parentProcessPath);
                    hash = hash * 31 + StringComparer.Ordinal.GetHashCode(extension);
                    hash = hash * 31 + llmResultThreshold.GetHashCode();
                    hash = hash * 31 + userSkillLevel.GetHashCode();
                    hash = hash * 31 + analysisType.GetHashCode();
                    hash = hash * 31 + verdictType.GetHashCode();
                    return hash;
                }
            }
        }

        // Maps each in-flight analysis to the single shared task that performs it. The caller that
        // created the entry removes it once the task has finished, whether it succeeded or failed.
        private static readonly ConcurrentDictionary<InFlightKey, Lazy<Task<ValueTuple<AnalysisResult, int>>>> InFlight
            = new ConcurrentDictionary<InFlightKey, Lazy<Task<ValueTuple<AnalysisResult, int>>>>();

        /// <summary>
        /// Runs up to three models in turn and returns the chosen result together with the index
        /// of the winning model. Concurrent identical requests without a notification callback
        /// share one analysis.
        /// </summary>
        internal static async Task<ValueTuple<AnalysisResult, int>> AnalyzeWithModelSelectionAsync(int instructionType, string filePath, string fileHash, string commandLine, string filePublisher, long fileSize, string parentProcessPath, double llmResultThreshold, Action<string> notifyCallback = null, bool allowInFlightCoalescing = true)
        {
            // A caller with a notification callback, or one that opts out, runs its own analysis.
            // The shared task below is started without a callback and could not deliver progress
            // messages to it.
            if (!allowInFlightCoalescing || notifyCallback != null)
            {
                return await AnalyzeWithModelSelectionCoreAsync(instructionType, filePath, fileHash, commandLine, filePublisher,
                                                                 fileSize, parentProcessPath, llmResultThreshold, notifyCallback).ConfigureAwait(false);
            }

            // The key snapshots the CurrentData settings now, so a settings change between two
            // calls keeps them apart.
            InFlightKey key = InFlightKey.Create(instructionType, filePath, fileHash, commandLine,
                                                 filePublisher, fileSize, parentProcessPath, llmResultThreshold);
            // If a concurrent caller already registered the operation, GetOrAdd returns THEIR Lazy
            // (the candidate is discarded unstarted); only the inserting caller launches the analysis.
            Lazy<Task<ValueTuple<AnalysisResult, int>>> candidateOperation = new Lazy<Task<ValueTuple<AnalysisResult, int>>>(delegate
            {
                // No callback is passed, so the shared run reports nothing.
                // ExecutionAndPublication makes sure this factory runs once even if several
                // callers read Value at the same time.
                return AnalyzeWithModelSelectionCoreAsync(instructionType, filePath, fileHash, commandLine, filePublisher,
                                                          fileSize, parentProcessPath, llmResultThreshold);
            }, LazyThreadSafetyMode.ExecutionAndPublication);

            // GetOrAdd with a ready value runs no factory of its own; the Lazy starts nothing
            // until some caller reads Value.
            var operation = InFlight.GetOrAdd(key, candidateOperation);
            // Reference identity, not Equals, tells whether this call inserted the entry and
            // therefore keeps the token counts and does the removal.
            bool isNewOperation = ReferenceEquals(candidateOperation, operation);

            try
            {
                // All callers await the SAME task and receive the identical
                // (AnalysisResult, winningModelIndex).
                var result = await operation.Value.ConfigureAwait(false);

                // Callers that join an existing operation must not count its tokens again.
                AnalysisResult analysis = Clone(result.Item1);
                // The owner keeps the real counts and every joiner's copy reports zero. Example:
                // three callers sharing one analysis of 2900 request tokens add up to 2900, not
                // 8700.
                if (!isNewOperation && analysis != null)
                {
                    analysis.RequestTokens = 0;
                    analysis.ResponseTokens = 0;
                }

                // The winning model index is shared unchanged; only the result object is a
                // per-caller copy.
                return new ValueTuple<AnalysisResult, int>(analysis, result.Item2);
            }
            finally
            {
                // Only the owner removes the finished entry (success OR failure) so a failed
                // operation does not block a later retry.
                if (isNewOperation)
                {
                    // If the shared task throws, the await rethrows in every caller and this still
                    // runs for the owner. A request arriving after removal starts a fresh
                    // analysis.
                    InFlight.TryRemove(key, out _);
                }
            }
        }

        // Copy so a joining caller can reset its token counts without touching the shared result.
        private static AnalysisResult Clone(AnalysisResult r)
        {
            // Value fields and string references are carried over as they are. MalwareType and
            // MalwareName point to the same objects, and only Lines gets a new list.
            if (r == null) return null;
            return new AnalysisResult
            {
                FinalScore = r.FinalScore,
                Verdict = r.Verdict,
                Confidence = r.Confidence,
                MalwareType = r.MalwareType,
                MalwareName = r.MalwareName,
                AnalysisReport = r.AnalysisReport,
                FilePublisher = r.FilePublisher,
                AnalysisSuccessful = r.AnalysisSuccessful,
                RequestTokens = r.RequestTokens,
                ResponseTokens = r.ResponseTokens,
                Lines = r.Lines != null ? new List<string>(r.Lines) : null,
                ErrorMessage = r.ErrorMessage
            };
        }

        /// <summary>
        /// Runs models 0, 1 and 2 in order and decides both which result to return and whether to
        /// store it. Each model step catches its own exceptions, so a throwing model only sets
        /// analysisFailed and the next model still runs.
        /// </summary>
        private static async Task<ValueTuple<AnalysisResult, int>> AnalyzeWithModelSelectionCoreAsync(int instructionType, string filePath, string fileHash, string commandLine, string filePublisher, long fileSize, string parentProcessPath, double llmResultThreshold, Action<string> notifyCallback = null)
        {
            // Below 2500 remaining tokens, skip the analysis.
            if (CurrentData.CurrentTokens < 2500)
            {
                // The callback is copied to a local before the null check; the same pattern
                // repeats at each notification below.
                Action<string> skipNotify = notifyCallback;
                if (skipNotify != null) skipNotify(AZ.DS);

                // Index -1 tells callers no model ran. The -2500 score marks this skip apart from
                // any parsed score, which stays within -100 to 100.
                var skipped = new ValueTuple<AnalysisResult, int>(new AnalysisResult
                {
                    FinalScore = -2500,
                    Verdict = AZ.Error,
                    Confidence = 0,
                    AnalysisReport = AZ.AnalysisReport,
                    FilePublisher = filePublisher ?? AZ.NA,
                    AnalysisSuccessful = false,
                    ErrorMessage = AZ.Q
                }, -1);
                return skipped;
            }

            // Collects (model index, FinalScore) for every model whose result was successful. It
            // is stored with the analysis and also decides below whether the run is complete.
            List<Tuple<int, int>> analysisScores = new List<Tuple<int, int>>();
            // Set when any model step throws. A thrown step blocks saving on the model 1 and full
            // paths; a model that returns unsuccessfully without throwing does not set it.
            bool analysisFailed = false;

            // Model 0: a confident result is saved and returned at once.
            AnalysisResult firstResult = null;
            try
            {
                // Task.Run moves the call off the caller's context, and awaiting it unwraps the
                // inner task, so exceptions from AnalyzeAsync land in the catch below.
                firstResult = await Task.Run(() => AnalyzeAsync(0, instructionType, filePath, fileHash, commandLine, filePublisher, fileSize, parentProcessPath));
                if (firstResult.AnalysisSuccessful)
                {
                    analysisScores.Add(Tuple.Create(0, firstResult.FinalScore));
                    // Example: with threshold 80, confidence 85 stops here and stores model 0's
                    // result, while confidence 70 reports below-threshold and goes on to model 1.
                    if (Math.Abs(firstResult.Confidence) >= llmResultThreshold)
                    {
                        Action<string> winNotify = notifyCallback;
                        if (winNotify != null) winNotify(string.Format(AZ.V4, firstResult.Verdict, firstResult.Confidence));
                        AddToDatabase(firstResult, instructionType, analysisScores, filePath, fileHash, commandLine, fileSize, parentProcessPath);
                        return new ValueTuple<AnalysisResult, int>(firstResult, 0);
                    }
                    Action<string> lowNotify = notifyCallback;
                    if (lowNotify != null) lowNotify(string.Format(AZ.BelowThreshold, firstResult.Confidence, firstResult.Verdict, llmResultThreshold));
                }
                else
                {
                    Action<string> fallNotify = notifyCallback;
                    if (fallNotify != null) fallNotify(AZ.DS);
                }
            }
            catch (Exception ex)
            {
                analysisFailed = true;
                Action<string> failNotify = notifyCallback;
                if (failNotify != null) failNotify(AZ.DS + ex.Message + AZ.QB);
            }

            // Fallback when model 0 threw: an unsuccessful placeholder, so result is never null
            // for the later checks.
            AnalysisResult result = firstResult ?? new AnalysisResult { AnalysisSuccessful = false };
            int winningModel = 0;

            // Model 1: a confident result is saved and returned at once.
            AnalysisResult secondResult = null;
            try
            {
                // Model 1 runs whenever model 0 did not return early, whether model 0 succeeded
                // below threshold, came back unsuccessful or threw.
                secondResult = await Task.Run(() => AnalyzeAsync(1, instructionType, filePath, fileHash, commandLine, filePublisher, fileSize, parentProcessPath));
                if (secondResult.AnalysisSuccessful)
                {
                    analysisScores.Add(Tuple.Create(1, secondResult.FinalScore));
                    // A successful model 1 result replaces model 0's as the current choice even
                    // when it is below the threshold.
                    result = secondResult;
                    winningModel = 1;
                    if (Math.Abs(secondResult.Confidence) >= llmResultThreshold)
                    {
                        Action<string> winNotify = notifyCallback;
                        if (winNotify != null) winNotify(string.Format(AZ.I, secondResult.Verdict, secondResult.Confidence));
                        // If model 0 threw, model 1's confident result is still returned but not
                        // stored.
                        if (!analysisFailed)
                        {
                            AddToDatabase(secondResult, instructionType, analysisScores, filePath, fileHash, commandLine, fileSize, parentProcessPath);
                        }
                        else
                        {
                            Action<string> skipNotify = notifyCallback;
                            if (skipNotify != null) skipNotify(AZ.SaveSkipped);
                        }
                        return new ValueTuple<AnalysisResult, int>(secondResult, 1);
                    }
                    Action<string> lowNotify = notifyCallback;
                    if (lowNotify != null) lowNotify(string.Format(AZ.BelowThreshold, secondResult.Confidence, secondResult.Verdict, llmResultThreshold));
                }
                else
                {
                    Action<string> fallNotify = notifyCallback;
                    if (fallNotify != null) fallNotify(AZ.DS);
                }
            }
            catch (Exception ex)
            {
                analysisFailed = true;
                Action<string> failNotify = notifyCallback;
                if (failNotify != null) failNotify(AZ.DS + ex.Message + AZ.MsgDot);
            }

            // Model 2: pick the most confident successful result; on a tie model 1 wins over
            // model 0, and model 0 over model 2.
            try
            {
                AnalysisResult thirdResult = await Task.Run(() => AnalyzeAsync(2, instructionType, filePath, fileHash, commandLine, filePublisher, fileSize, parentProcessPath));
                if (thirdResult.AnalysisSuccessful)
                {
                    analysisScores.Add(Tuple.Create(2, thirdResult.FinalScore));
                    // Set provisionally; the candidate vote below may switch the choice back to
                    // model 0 or 1.
                    result = thirdResult;
                    winningModel = 2;

                    // Only successful results enter the vote, compared by absolute confidence.
                    List<ValueTuple<double, AnalysisResult, int>> candidates = new List<ValueTuple<double, AnalysisResult, int>>();
                    if (firstResult != null && firstResult.AnalysisSuccessful)
                    {
                        candidates.Add(new ValueTuple<double, AnalysisResult, int>(Math.Abs(firstResult.Confidence), firstResult, 0));
                    }
                    if (secondResult != null && secondResult.AnalysisSuccessful)
                    {
                        candidates.Add(new ValueTuple<double, AnalysisResult, int>(Math.Abs(secondResult.Confidence), secondResult, 1));
                    }
                    candidates.Add(new ValueTuple<double, AnalysisResult, int>(Math.Abs(thirdResult.Confidence), thirdResult, 2));

                    // thirdResult is always added as a candidate, so the list is never empty and
                    // Max cannot throw.
                    double maxAbsConfidence = candidates.Max(r => r.Item1);
                    // Example: confidences 90, 90 and 85 for models 0, 1 and 2 leave models 0 and
                    // 1 at the maximum, and the ordering key (1 first, then 0, then 2) picks model
                    // 1.
                    List<ValueTuple<double, AnalysisResult, int>> best = candidates
                        .Where(r => r.Item1 == maxAbsConfidence)
                        .OrderBy(r => r.Item3 == 1 ? 0 : r.Item3 == 0 ? 1 : r.Item3 == 2 ? 2 : 3)
                        .ToList();
                    result = best.First().Item2;
                    winningModel = best.First().Item3;

                    Action<string> bestNotify = notifyCallback;
                    if (bestNotify != null) bestNotify(string.Format(AZ.BestOfThree, thirdResult.Confidence, thirdResult.Verdict, result.Verdict, result.Confidence, winningModel));
                }
                else if (secondResult != null && secondResult.AnalysisSuccessful)
                {
                    // Model 2 was unsuccessful, so the choice falls back to model 1, then to model
                    // 0, in that order of preference.
                    result = secondResult;
                    winningModel = 1;
                    Action<string> fallNotify = notifyCallback;
                    if (fallNotify != null) fallNotify(string.Format(AZ.Fallback, result.Verdict, result.Confidence, winningModel));
                }
                else if (firstResult != null && firstResult.AnalysisSuccessful)
                {
                    result = firstResult;
                    winningModel = 0;
                    Action<string> fallNotify = notifyCallback;
                    if (fallNotify != null) fallNotify(string.Format(AZ.Fallback, result.Verdict, result.Confidence, winningModel));
                }
                else
                {
                    Action<string> noneNotify = notifyCallback;
                    if (noneNotify != null) noneNotify(AZ.NoSuccessfulAnalysis);
                }
            }
            catch (Exception ex)
            {
                analysisFailed = true;
                Action<string> failNotify = notifyCallback;
                if (failNotify != null) failNotify(AZ.DS + ex.Message + AZ.P);

                // Model 2 threw: the same fallback order as above applies, but analysisFailed now
                // prevents saving.
                if (secondResult != null && secondResult.AnalysisSuccessful)
                {
                    result = secondResult;
                    winningModel = 1;
                    Action<string> fallNotify = notifyCallback;
                    if (fallNotify != null) fallNotify(string.Format(AZ.Fallback, result.Verdict, result.Confidence, winningModel));
                }
                else if (firstResult != null && firstResult.AnalysisSuccessful)
                {
                    result = firstResult;
                    winningModel = 0;
                    Action<string> fallNotify = notifyCallback;
                    if (fallNotify != null) fallNotify(string.Format(AZ.Fallback, result.Verdict, result.Confidence, winningModel));
                }
                else
                {
                    Action<string> noneNotify = notifyCallback;
                    if (noneNotify != null) noneNotify(AZ.NoSuccessfulAnalysis);
                }
            }

            // True only when the successful models are exactly {0}, {0, 1} or {0, 1, 2}. Example:
            // if models 0 and 2 succeed while 1 returns unsuccessful, that gives {0, 2} and
            // nothing is saved. If models 0 and 1 succeed and 2 returns unsuccessful, that gives
            // {0, 1}, which counts as complete.
            bool allExpectedReported = analysisScores.Count == 1 && analysisScores.Any(s => s.Item1 == 0)
                || analysisScores.Count == 2 && analysisScores.Any(s => s.Item1 == 0) && analysisScores.Any(s => s.Item1 == 1)
                || analysisScores.Count == 3 && analysisScores.Any(s => s.Item1 == 0) && analysisScores.Any(s => s.Item1 == 1) && analysisScores.Any(s => s.Item1 == 2);

            // Saved only when no model failed and every expected model has reported.
            if (!analysisFailed && result.AnalysisSuccessful && allExpectedReported)
            {
                // result is the chosen model's result, while analysisScores carries the scores of
                // all successful models.
                AddToDatabase(result, instructionType, analysisScores, filePath, fileHash, commandLine, fileSize, parentProcessPath);
                Action<string> successNotify = notifyCallback;
                if (successNotify != null) successNotify(string.Format(AZ.R, winningModel));
            }
            else
            {
                // The first failing condition wins: a thrown model outranks an unsuccessful
                // result, which outranks an incomplete set of scores.
                string reason = analysisFailed ? AZ.AnalysisErrorReason : !result.AnalysisSuccessful ? AZ.UnsuccessfulReason : AZ.IncompleteReason;
                Action<string> notSavedNotify = notifyCallback;
                if (notSavedNotify != null) notSavedNotify(AZ.NotSavedPrefix + reason + AZ.NotSavedSuffix);
            }

            // Returned whether or not it was saved. When no model succeeded it is model 0's
            // unsuccessful result, or the placeholder if model 0 threw, with index 0.
            return new ValueTuple<AnalysisResult, int>(result, winningModel);
        }

        /// <summary>
        /// Stores a successful analysis with the scores of every model that reported.
        /// </summary>
        private static void AddToDatabase(AnalysisResult result, int instructionType, List<Tuple<int, int>> analysisScores, string filePath, string fileHash, string commandLine, long fileSize, string parentProcessPath)
        {
            // Unsuccessful results are not stored, even when a caller passes one.
            if (!result.AnalysisSuccessful)
            {
                return;
            }

            // Files and scripts are stored with name, path, hash and size; command lines with the
            // raw text, its arguments and the parent process. Other instruction types store
            // nothing.
            if (instructionType == InstructionType.file || instructionType == InstructionType.script)
            {
                string fileName = Path.GetFileName(filePath);
                // The user profile folder is replaced by a token in the stored path, as
                // AnalyzeAsync does for the path it sends to the model.
                string displayPath = filePath.Replace(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), AZ.UserProfileToken);
                SQL.AddOrUpdateSiriusAnalysis(0, null, instructionType, fileName, displayPath, fileHash, result.FilePublisher, fileSize, -1, AZ.AnalysisOrigin, 0, 0, null, null, null, analysisScores, 0, 0, result.MalwareType, result.MalwareName, result.AnalysisReport);
            }
            else if (instructionType == InstructionType.commandLine)
            {
                // An explicit conversion to WinCmd supplies the argument part, which is stored
                // alongside the full command line.
                WinCmd winCmd = (WinCmd)commandLine;
                SQL.AddOrUpdateSiriusCommandLine(false, false, commandLine, winCmd.Arguments, filePath, parentProcessPath, 0, 0, 0, null, null, null, analysisScores, 0, 0, result.MalwareType, result.MalwareName, result.AnalysisReport);
            }
        }

        /// <summary>
        /// Returns the stored result of the chosen LLM model, or builds the request for the
        /// instruction type, sends it to the model and parses the verdict.
        /// </summary>
        internal static async Task<AnalysisResult> AnalyzeAsync(int model, int instructionType, string filePath, string fileHash, string commandLine, string filePublisher, long fileSize, string parentProcessPath)
        {
            // Starts unsuccessful with FinalScore 0 and empty Lines. Each error return below
            // leaves it unsuccessful, with the reason in ErrorMessage.
            AnalysisResult result = new AnalysisResult
            {
                Lines = new List<string>(),
                MalwareType = DBNull.Value,
                MalwareName = DBNull.Value
            };

            // filePath must exist for every instruction type, command lines included.
            if (!File.Exists(filePath))
            {
                result.ErrorMessage = AZ.FileNotFound;
                return result;
            }
            if (!CurrentData.InternetIsActive)
            {
                result.ErrorMessage = AZ.NoInternet;
                return result;
            }

            // Lower-cased for the allowed-extension check and for the model request.
            string extension = Path.GetExtension(filePath).ToLower();
            string userProfile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string displayPath = filePath.Replace(userProfile, AZ.UserProfileToken);

            // Checked before the stored-result lookup, so a zero-byte file never reuses a stored
            // score.
            if (fileSize == 0L)
            {
                result.ErrorMessage = AZ.EmptyFile;
                return result;
            }

            if (instructionType == InstructionType.file || instructionType == InstructionType.script)
            {
                // A stored score of 0 counts as no stored result, and the model is asked afresh.
                int storedScore = CurrentData.GetSiriusLLMResult(CurrentData.SiriusAnalysisTableName, fileHash, fileSize, model);
                if (storedScore != 0)
                {
                    ValueTuple<string, string, string> details = SQL.GetMalwareDetails(CurrentData.SiriusAnalysisTableName, fileHash, fileSize);
                    // Example: a stored -87 becomes a malware verdict with Confidence 87 and
                    // FinalScore -87, while RequestTokens and ResponseTokens stay 0.
                    result.Verdict = storedScore > 0 ? V.Clean : V.Malware;
                    result.Confidence = Math.Abs(storedScore);
                    result.AnalysisReport = details.Item3 ?? AZ.NoReport;
                    result.FilePublisher = filePublisher;
                    result.MalwareType = !string.IsNullOrEmpty(details.Item1) ? (object)details.Item1 : DBNull.Value;
                    result.MalwareName = !string.IsNullOrEmpty(details.Item2) ? (object)details.Item2 : DBNull.Value;
                    result.AnalysisSuccessful = true;
                    result.FinalScore = storedScore;
                    return result;
                }
            }
            else if (instructionType == InstructionType.commandLine)
            {
                string tableName = CurrentData.SiriusCommandLinesTableName;
                // Looked up by the exact command line text and model, without file size or hash.
                int storedScore = CurrentData.GetSiriusCommandLineLLMResult(tableName, commandLine, model);
                if (storedScore != 0)
                {
                    ValueTuple<string, string, string> details = SQL.GetCommandLineMalwareDetails(tableName, commandLine);
                    result.Verdict = storedScore > 0 ? V.Clean : V.Malware;
                    result.Confidence = Math.Abs(storedScore);
                    result.AnalysisReport = details.Item3 ?? AZ.NoReport;
                    result.FilePublisher = filePublisher;
                    result.MalwareType = !string.IsNullOrEmpty(details.Item1) ? (object)details.Item1 : DBNull.Value;
                    result.MalwareName = !string.IsNullOrEmpty(details.Item2) ? (object)details.Item2 : DBNull.Value;
                    result.AnalysisSuccessful = true;
                    result.FinalScore = storedScore;
                    return result;
                }
            }

            if (instructionType == InstructionType.commandLine)
            {
                // Command lines are described by path, parent process and command line text only;
                // no file content is read.
                result.Lines.AddRange(new List<string>
                {
                    AZ.CommandLineHeader,
                    string.Empty,
                    AZ.PathLabel + displayPath,
                    AZ.ParentProcessLabel + parentProcessPath,
                    AZ.CommandLineLabel + commandLine,
                    string.Empty
                });
            }
            else if (instructionType == InstructionType.file)
            {
                try
                {
                    // Rejects anything that is not a PE file. It also rejects PE files that fail
                    // IsValidExe, unless their lower-cased extension equals AZ.AllowedExtension.
                    if (!PeFile.IsPEFile(filePath) || (!ValidateFile.IsValidExe(filePath) && !extension.Equals(AZ.AllowedExtension)))
                    {
                        result.ErrorMessage = AZ.NotExecutable;
                        return result;
                    }

                    // The extractor receives the current skill level, analysis type and verdict
                    // type. It is disposed when the block ends, including on the early returns
                    // inside it.
                    using (ElneNor extractor = new ElneNor(filePath, fileHash, fileSize, CurrentData.UserSkillLevel, CurrentData.AnalysisType, CurrentData.VerdictType))
                    {
                        if (!extractor.ExtractionSuccessful)
                        {
                            result.ErrorMessage = AZ.ExtractionFailed;
                            return result;
                        }
                        result.Lines = extractor.ReturnLines();
                        if (result.Lines.Count == 0)
                        {
                            result.ErrorMessage = AZ.NoExtractedLines;
                            return result;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Drops any partial lines so the result carries only the error.
                    result.Lines.Clear();
                    result.ErrorMessage = AZ.ExtractionError + ex.Message;
                    return result;
                }
            }
            else if (instructionType == InstructionType.script)
            {
                // Read outside any try, so an I/O exception surfaces to the awaiting caller; in
                // the model selection it counts as a thrown model step.
                string scriptText = File.ReadAllText(filePath);
                // Example: a 20,000-character script sends only its first 15,000 characters, while
                // the hash and size still describe the whole file.
                string scriptContent = scriptText.Length > 15000 ? scriptText.Substring(0, 15000) : scriptText;
                result.Lines.AddRange(new List<string>
                {
                    AZ.ScriptHeader,
                    string.Empty,
                    AZ.PathLabel + displayPath,
                    AZ.ExtensionLabel + extension,
                    AZ.HashLabel + fileHash,
                    string.Format(AZ.SizeFormat, fileSize),
                    string.Empty,
                    AZ.ContentHeader,
                    string.Empty,
                    scriptContent,
                    string.Empty,
                    AZ.ContentFooter,
                    string.Empty
                });
            }
            else
            {
                // Any other instruction type stops here with an error, before any request is sent.
                result.ErrorMessage = AZ.UnsupportedInstructionType;
                return result;
            }

            try
            {
                if (result.Lines.Count > 0)
                {
                    if (instructionType == InstructionType.file || instructionType == InstructionType.script)
                    {
                        // The hidden attribute and the hidden extension are checked separately.
                        // Either one adds the block, and each flag that is present adds its own
                        // line.
                        bool isHidden = (File.GetAttributes(filePath) & FileAttributes.Hidden) == FileAttributes.Hidden;
                        bool hasHiddenExtension = CurrentData.IsHiddenExtension(filePath);
                        if (isHidden | hasHiddenExtension)
                        {
                            result.Lines.Add(AZ.HiddenHeader);
                            result.Lines.Add(string.Empty);
                            if (isHidden)
                            {
                                result.Lines.Add(AZ.HiddenFile);
                            }
                            if (hasHiddenExtension)
                            {
                                result.Lines.Add(AZ.HiddenExtension);
                            }
                            result.Lines.Add(string.Empty);
                        }
                        // For files and scripts the signature text replaces the caller's
                        // publisher; command lines keep FilePublisher null on this path.
                        result.FilePublisher = AddDigitalSignature(filePath, result.Lines);
                    }

                    string content = string.Join(AZ.MsgNL, result.Lines);
                    // Example: 3,900 characters of content estimate 1,000 tokens; a file at
                    // verdict type 1 adds 1,900, giving 2,900.
                    result.RequestTokens = EstimateTokens(content) + EstimateRequestInstructionTokens(instructionType, CurrentData.UserSkillLevel, CurrentData.VerdictType);
                    // SendToLLM turns a failed request into a fixed sentinel reply, which goes
                    // through the same parsing as a real one.
                    string response = await SendToLLM(model, instructionType, filePath, extension, content);
                    result.ResponseTokens = EstimateTokens(response);

                    ValueTuple<string, int, object, object> finalVerdict = GetFinalVerdict(response);
                    result.Verdict = finalVerdict.Item1;
                    result.Confidence = finalVerdict.Item2;
                    result.MalwareType = finalVerdict.Item3;
                    result.MalwareName = finalVerdict.Item4;
                    result.AnalysisReport = response;

                    bool isMalware = string.Equals(result.Verdict, V.Malware, StringComparison.OrdinalIgnoreCase);
                    bool isClean = string.Equals(result.Verdict, V.Clean, StringComparison.OrdinalIgnoreCase);
                    // Success needs a confidence from 50 to 100 inclusive and a Malware or Clean
                    // verdict in any letter case. Example: Clean at 49 is unsuccessful with
                    // FinalScore 0, and Malware at 72 gives FinalScore -72.
                    result.AnalysisSuccessful = result.Confidence >= 50 && result.Confidence <= 100 && (isMalware | isClean);
                    result.FinalScore = result.AnalysisSuccessful ? (isClean ? result.Confidence : -result.Confidence) : 0; // positive trusts, as its callers read it
                }
            }
            catch (Exception ex)
            {
                // Reached, for instance, when the score text cannot be parsed as an int. Fields
                // set before the failure, such as RequestTokens, stay on the result.
                result.ErrorMessage = AZ.AnalysisError + ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Rough token estimate for a text blob (about 3.9 characters per token); -1 on failure.
        /// </summary>
        internal static int EstimateTokens(string text)
        {
            int tokens;
            try
            {
                // Example: 10 characters gives ceiling(2.56) = 3 tokens, and an empty string gives
                // 0. A null text throws inside the try and yields -1.
                tokens = (int)Math.Ceiling(text.Length / 3.9);
            }
            catch (Exception)
            {
                tokens = -1;
            }
            return tokens;
        }

        /// <summary>
        /// Joins the lines with Environment.NewLine so the separators count toward the estimate.
        /// </summary>
        internal static int EstimateTokens(IEnumerable<string> lines)
        {
            return EstimateTokens(string.Join(Environment.NewLine, lines));
        }

        /// <summary>
        /// Fixed token counts for the instructions sent with each request, and the three skill
        /// level branches return the same values. For files it is 750, 1900 or 2400 at verdict
        /// types 0, 1 and 2, and 1900 otherwise. For scripts and command lines it is 750 at verdict
        /// type 2 and 670 otherwise.
        /// </summary>
        internal static int EstimateRequestInstructionTokens(int instructionType, int userSkillLevel, int verdictType)
        {
            switch (instructionType)
            {
                case InstructionType.file:
                    if (userSkillLevel == 0)
                    {
                        return verdictType == 0 ? 750 : verdictType == 1 ? 1900 : verdictType == 2 ? 2400 : 1900;
                    }
                    if (userSkillLevel == 1)
                    {
                        return verdictType == 0 ? 750 : verdictType == 1 ? 1900 : verdictType == 2 ? 2400 : 1900;
                    }
                    if (userSkillLevel == 2)
                    {
                        return verdictType == 0 ? 750 : verdictType == 1 ? 1900 : verdictType == 2 ? 2400 : 1900;
                    }

                    // Here verdict type is ignored: skill level 3 with verdict type 2 gives 1900,
                    // not 2400.
                    return 1900; // other user skill level values

                case InstructionType.script:
                case InstructionType.commandLine:
                    if (userSkillLevel == 0)
                    {
                        return verdictType == 2 ? 750 : 670;
                    }
                    if (userSkillLevel == 1)
                    {
                        return verdictType == 2 ? 750 : 670;
                    }
                    if (userSkillLevel == 2)
                    {
                        return verdictType == 2 ? 750 : 670;
                    }

                    return 670; // other user skill level values

                default:
                    // Unknown instruction types add nothing to the estimate.
                    return 0;
            }
        }

        /// <summary>
        /// Sends a request to the LLM via the shared LLM adapter.
        /// </summary>
        internal static async Task<string> SendToLLM(int Model, int instructionType, string filePath, string extension, string content)
        {
            string result;
            // A new client per request, disposed when the block ends, including after a failure.
            using (LLMClient client = new LLMClient())
            {
                // Skill level and verdict type are read from CurrentData here, separately from the
                // reads used for the token estimate and the in-flight key.
                var request = new LLMRequest
                {
                    ModelId = Model,
                    InstructionType = instructionType,
                    UserSkillLevel = CurrentData.UserSkillLevel,
                    VerdictType = CurrentData.VerdictType,
                    FilePath = filePath,
                    Extension = extension,
                    Messages = new List<Message>
                    {
                        new Message { Role = AZ.File, Content = content }
                    },
                    Temperature = 0,
                    MaxTokens = 8192
                };
                try
                {
                    // Any exception is logged to the console and replaced by the sentinel, so a
                    // failed request does not throw out of SendToLLM.
                    result = await client.GetResponseAsync(request);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(AZ.U + ex.Message);
                    result = AZ.Api; // sentinel: a throw is not a conversational reply
                }
            }
            return result;
        }

        /// <summary>
        /// Splits a raw LLM response into the verdict text, score, and malware type/name.
        /// </summary>
        /// <param name="input">Raw response text from the LLM.</param>
        /// <returns>Verdict string, numeric score, malware type (string or DBNull) and malware name (string or DBNull).</returns>
        internal static ValueTuple<string, int, object, object> GetFinalVerdict(string input)
        {
            // Splits on both CR and LF, drops empty lines and strips leading dashes, spaces and
            // tabs, so bulleted or indented replies match like plain ones. It then rejoins the
            // lines with AZ.MsgNL.
            string cleanedInput = string.Join(AZ.MsgNL,
                input.Split(new char[]
                { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.TrimStart(new char[]
                {
                    '-',
                    ' ',
                    '\t'
                })));
            string pattern = AZ.BK;
            // Multiline makes ^ and $ in the pattern match at each rejoined line, and IgnoreCase
            // lets the pattern match in any letter case.
            Match match = Regex.Match(cleanedInput, pattern,
                RegexOptions.IgnoreCase | RegexOptions.Multiline);
            if (match.Success)
            {
                string verdict = match.Groups[AZ.BX].Value.Replace(AZ.Key, string.Empty).Trim();
                // int.Parse throws on text that is not a whole number or that overflows int;
                // AnalyzeAsync's catch turns that into an unsuccessful result.
                int score = int.Parse(match.Groups[AZ.BY].Value);
                object malwareType = DBNull.Value;
                object malwareName = DBNull.Value;
                // Malware type and name are filled in only for a malware verdict; other verdicts
                // return DBNull.Value for both.
                if (verdict.Equals(V.Malware, StringComparison.OrdinalIgnoreCase))
                {
                    if (match.Groups[AZ.BY].Success)
                    {
                        string t = match.Groups[AZ.BZ].Value.Trim().Replace(AZ.Q1, string.Empty);
                        // Capped at 100 characters. Example: a 130-character type keeps its first
                        // 100.
                        if (t.Length > 100) { malwareType = t.Substring(0, 100); } else { malwareType = t; }
                    }
                    if (match.Groups[AZ.B0].Success)
                    {
                        string t = match.Groups[AZ.B1].Value.Trim().Replace(AZ.Q2, string.Empty);
                        if (t.Length > 100) { malwareName = t.Substring(0, 100); } else { malwareName = t; }
                    }
                }
                return new ValueTuple<string, int, object, object>(
                    verdict, score, malwareType, malwareName);

            }
            // No match gives the inconclusive verdict with score 0, which AnalyzeAsync always
            // treats as unsuccessful because 0 is below 50.
            return new ValueTuple<string, int, object, object>(
                V.InconclusiveCapital, 0, DBNull.Value, DBNull.Value);
        }

        /// <summary>
        /// Appends the file's digital signature (when signable) to the analysis lines and
        /// returns the signature text used as the verification column value.
        /// </summary>
        /// <param name="filePath">Absolute path of the analyzed file.</param>
        /// <param name="lines">Analysis report lines the signature block is appended to.</param>
        /// <returns>Signature text, or an empty string when the file is not signable.</returns>
        internal static string AddDigitalSignature(string filePath, List<string> lines)
        {
            string text2;
            try
            {
                // Non-signable file types get a fixed block of lines and an empty return value.
                if (CurrentData.IsSignableFileType(filePath))
                {
                    string SIGU = CSM.Get().GetGUIDigitalSignature(filePath);
                    // The error value returns a fixed publisher text instead of the raw signature
                    // string.
                    if (SIGU.Equals(AZ.SignatureError))
                    {
                        lines.Add(AZ.SignatureErrorHeader);
                        lines.Add(string.Empty);
                        lines.Add(AZ.SignatureErrorText);
                        return AZ.SignatureErrorPublisher;
                    }

                    string SIGB = string.Empty;
                    string SIGN = string.Empty;
                    string SIGV = string.Empty;
                    string SIGB2 = string.Empty;

                    // Fields are taken by position in the '|' list: 0, 1, 3 and 5, with positions
                    // 2 and 4 unused here. Example: "a|b|c|d|e|f" gives SIGB a, SIGN b, SIGB2 d
                    // and SIGV f; a shorter list leaves the missing ones empty.
                    string[] array = string.IsNullOrEmpty(SIGU) ? Array.Empty<string>() : SIGU.Split(new char[] { '|' });
                    if (array.Length != 0)
                    {
                        SIGB = array[0];
                    }
                    if (array.Length > 1)
                    {
                        SIGN = array[1];
                    }
                    if (array.Length > 3)
                    {
                        SIGB2 = array[3];
                    }
                    if (array.Length > 5)
                    {
                        SIGV = array[5];
                    }

                    bool flag3 = string.IsNullOrEmpty(SIGU);
                    if (flag3)
                    {
                        lines.Add(AZ.AView);
                        lines.Add(string.Empty);
                        lines.Add(AZ.AView);
                    }
                    else
                    {
                        // SIGB2 matching AZ.BR picks one layout. Any other value picks the second
                        // layout, which also lists SIGB2 itself.
                        bool flag4 = SIGB2.Equals(AZ.BR);
                        if (flag4)
                        {
                            lines.Add(AZ.BH);
                            lines.Add(string.Empty);
                            lines.Add(AZ.SignatureDetails);
                            lines.Add(AZ.Prefix + SIGN);
                            lines.Add(AZ.BM + SIGV);
                            lines.Add(AZ.Q3 + SIGB);
                        }
                        else
                        {
                            lines.Add(AZ.SignatureHeader);
                            lines.Add(string.Empty);
                            lines.Add(AZ.Q4 + SIGB2);
                            lines.Add(AZ.BM + SIGN);
                            lines.Add(AZ.GE + SIGV);
                            lines.Add(AZ.SignerLabel + SIGB);
                        }
                    }
                    // The whole unsplit signature string is returned and becomes FilePublisher.
                    text2 = SIGU;
                }
                else
                {
                    lines.Add(AZ.AView);
                    lines.Add(string.Empty);
                    lines.Add(AZ.BT);
                    text2 = string.Empty;
                }
            }
            catch (Exception)
            {
                // Any exception yields an empty publisher; lines already added before the failure
                // stay in the list.
                text2 = string.Empty;
            }
            return text2;
        }
    }
}
