/*
 * Decides whether a newly started process's command line matches a known pattern and should be
 * accepted; CompareCommandLine returns true to accept it and false otherwise. It lowercases the
 * command line and tries hard-coded rules built from the process path, parent path, process name
 * and signer. It then tries the exact, fragment and prefix lists, then a dedup engine indexed from
 * the user's allowed command lines, and finally a banded edit-distance test against canonicalised
 * fuzzy entries. The engine is built lazily under a lock and discarded by MarkDedupEngineDirty;
 * the canonical fuzzy array is built once and kept.
 */
using CyberLock;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CyberLock
{
    /// <summary>
    /// CommandLineHandler
    ///
    /// Checks the command line of a newly started process against known system / update / installer
    /// patterns and against the user's allowed command lines.
    /// </summary>
    internal class CommandLineHandler
    {
        /// <summary>
        /// Compiled once and shared; CompareCommandLine uses it only after two cheaper Contains
        /// checks pass, so most command lines never reach the regex.
        /// </summary>
        private static readonly Regex webAppPattern = new Regex(df.cfj("", 4), RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Shared by the dedup engine and by every Normalize call here, so index entries and probed
        /// command lines are canonicalised the same way. The fuzzy loop in CompareCommandLine uses
        /// its own 0.2 literal, so changing MaxEditRatio does not change that loop.
        /// </summary>
        private static readonly CommandLineDeduper.Options dedupOptions = new CommandLineDeduper.Options
        {
            TokenSimilarityThreshold = 0.85,
            UseLevenshteinAsTieBreaker = true,
            LevenshteinGate = 0.75,
            MaxEditRatio = 0.20,
            MinCanonicalLengthForApproximateMatching = 14,
            NormalizeIPs = true,
            NormalizeUrls = true
        };

        /// <summary>
        /// Volatile so the lock-free fast path in EnsureDedupEngineBuilt and the read in
        /// CompareCommandLine see the most recently published engine. It is null both before the
        /// first build and when the allow list is empty.
        /// </summary>
        private static volatile CommandLineDeduper.Engine dedupEngine = null;
        /// <summary>
        /// Starts true so the first EnsureDedupEngineBuilt call builds the engine.
        /// MarkDedupEngineDirty sets it back to true after the allow list changes.
        /// </summary>
        private static volatile bool dedupEngineDirty = true;
        /// <summary>
        /// Null until GetCanonicalFuzzyCommandLines first runs. It is not cleared by
        /// MarkDedupEngineDirty, because it depends only on the fixed fuzzyCommandLines array.
        /// </summary>
        private static string[] canonicalFuzzyCommandLines = null;
        private static readonly object canonicalCacheLock = new object();
        private static readonly object dedupEngineLock = new object();

        /// <summary>
        /// Command lines that are accepted when they match exactly.
        /// </summary>
        private static readonly string[] exactCommandLines =
        {
            df.cfj("", 6), df.cfj("", 5), df.cfj("", 5), df.cfj("", 7), df.cfj("", 1), df.cfj("", 3), df.cfj("", 0), df.cfj("", 8), df.cfj("", 0), df.cfj("", 8),
            df.cfj("", 5), df.cfj("", 3), df.cfj("", 5), df.cfj("", 0), df.cfj("", 8), df.cfj("", 8), df.cfj("", 7), df.cfj("", 8), df.cfj("", 8), df.cfj("", 5),
            df.cfj("", 5), df.cfj("", 7), df.cfj("", 1), df.cfj("", 3), df.cfj("", 0), df.cfj("", 2), df.cfj("", 1), df.cfj("", 5), df.cfj("", 4), df.cfj("", 6),
            df.cfj("", 1), df.cfj("", 0), df.cfj("", 4), df.cfj("", 8), df.cfj("", 3), df.cfj("", 3), df.cfj("", 1), df.cfj("", 6), df.cfj("", 0), df.cfj("", 5),
            df.cfj("", 4), df.cfj("", 4), df.cfj("", 0), df.cfj("", 6), df.cfj("", 2), df.cfj("", 7), df.cfj("", 8), df.cfj("", 2), df.cfj("", 7), df.cfj("", 5),
            df.cfj("", 5), df.cfj("", 6), df.cfj("", 2), df.cfj("", 7), df.cfj("", 8), df.cfj("", 8), df.cfj("", 4), df.cfj("", 1), df.cfj("", 6), df.cfj("", 7),
            df.cfj("", 1), df.cfj("", 3), df.cfj("", 3), df.cfj("", 2), df.cfj("", 7), df.cfj("", 4), df.cfj("", 7), df.cfj("", 5), df.cfj("", 5), df.cfj("", 5),
            df.cfj("", 6), df.cfj("", 0), df.cfj("", 7), df.cfj("", 2), df.cfj("", 1), df.cfj("", 0), df.cfj("", 7), df.cfj("", 4), df.cfj("", 1), df.cfj("", 2),
            df.cfj("", 3), df.cfj("", 8), df.cfj("", 7), df.cfj("", 8), df.cfj("", 1), df.cfj("", 4), df.cfj("", 6), df.cfj("", 6), df.cfj("", 8), df.cfj("", 4)
        };

        /// <summary>
        /// Fragments that are accepted when the command line contains them and the process runs its parent's image.
        /// </summary>
        private static readonly string[] commandLineFragments = { df.cfj("↹", 7), df.cfj("↸ↂ", 8), df.cfj("↸ↂ", 8), df.cfj("↥", 2), df.cfj("↰", 4), df.cfj("↯↯", 0), df.cfj("↪↪", 0), df.cfj("↾", 6), df.cfj("↹", 7), df.cfj("↹", 6), df.cfj("↸↻ↂↂⅤ├", 8), df.cfj("↥", 2), df.cfj("↰ↁↄ", 6), df.cfj("↰↺", 2), df.cfj("↹", 7), df.cfj("↰↰↱↨↰", 4), df.cfj("„‟", 8), df.cfj("‚…", 8), " --type=crashpad-handler ", " --type=gpu-process ", " --type=utility " };
        /// <summary>
        /// Prefixes that are accepted when the command line starts with them and they name the process's image.
        /// </summary>
        private static readonly string[] commandLinePrefixes = { @"c:\windows\system32\svchost.exe -k ", @"\??\c:\windows\system32\conhost.exe ", @"c:\windows\system32\wbem\wmiprvse.exe ", @"c:\windows\system32\dllhost.exe /processid:", @"c:\windows\system32\sihost.exe", "taskhostw.exe ", @"""c:\windows\system32\backgroundtaskhost.exe"" ", @"c:\windows\system32\runtimebroker.exe -embedding", @"c:\windows\system32\searchprotocolhost.exe ", @"c:\windows\system32\searchfilterhost.exe ", @"c:\windows\system32\wermgr.exe -upload", @"c:\windows\system32\compattelrunner.exe", @"c:\windows\system32\mousocoreworker.exe -embedding" };
        /// <summary>
        /// Command lines that are accepted when they are approximately equal after normalisation.
        /// </summary>
        private static readonly string[] fuzzyCommandLines = { df.cfj("", 6), df.cfj("", 6), df.cfj("", 1), df.cfj("", 5), df.cfj("", 7), df.cfj("", 1), df.cfj("", 8), df.cfj("", 0), df.cfj("", 5), df.cfj("", 3), df.cfj("", 2), df.cfj("", 1) };

        /// <summary>
        /// Used only by the prefix loop, which tries a prefix against both the raw and the
        /// rewritten command line. The replacement ignores case, so it also works on text that has
        /// not been lowercased.
        /// </summary>
        private static string NormalizeCommandLine(string commandLine)
        {
            return Regex.Replace(commandLine, df.cfj("", 2), df.cfj("", 4), RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Mark the dedup engine as dirty so it will be rebuilt on next use.
        /// Call this whenever the Allow Command Lines list changes.
        /// </summary>
        internal static void MarkDedupEngineDirty()
        {
            // Takes the same lock as the builder, so a build already in progress finishes first
            // and is then discarded. An engine built from an outdated allow list therefore never
            // survives this call.
            lock (dedupEngineLock)
            {
                dedupEngine = null;
                dedupEngineDirty = true;
            }
        }

        /// <summary>
        /// Build the dedup engine (if needed) from the current allow-list snapshot.
        /// Called on whichever thread first needs it.
        /// </summary>
        internal static void EnsureDedupEngineBuilt()
        {
            try
            {
                // Fast path without the lock: once an engine exists and is not dirty, callers
                // return without contending for the lock.
                var engine = dedupEngine;
                if (!dedupEngineDirty && engine != null) return;

                lock (dedupEngineLock)
                {
                    // Checked again inside the lock, because another thread may have built the
                    // engine while this one was waiting.
                    engine = dedupEngine;
                    if (!dedupEngineDirty && engine != null) return;

                    List<string> allowedCommandLines = CurrentData.GetAllowCommandLinesOnly();
                    // With an empty or null list, the engine stays null and the dirty flag is
                    // cleared. Later calls then return at once instead of rebuilding, until
                    // MarkDedupEngineDirty is called.
                    if (allowedCommandLines == null || allowedCommandLines.Count == 0)
                    {
                        dedupEngine = null;
                        dedupEngineDirty = false;
                        return;
                    }

                    // The index is built on a local object and published only after BuildIndex
                    // returns, so readers never see a half-built index.
                    var newEngine = new CommandLineDeduper.Engine(dedupOptions);
                    newEngine.BuildIndex(allowedCommandLines);
                    dedupEngine = newEngine;
                    dedupEngineDirty = false;
                }
            }
            catch (Exception ex)
            {
                // A failed build is logged and not rethrown. The dirty flag stays true, so the
                // next call tries the build again, and CompareCommandLine simply skips the engine
                // check.
                DeveloperLog.LogError(df.cfj("", 7) + ex.Message + df.cfj("чнхıủ刷", 8) + ex.StackTrace);
            }
        }

        /// <summary>
        /// Return the lazily cached array of canonical fuzzy-match command lines
        /// </summary>
        private static string[] GetCanonicalFuzzyCommandLines()
        {
            // Lock-free read of the cached array; the lock is taken only while the cache is still
            // null.
            var cached = canonicalFuzzyCommandLines;
            if (cached != null) return cached;

            lock (canonicalCacheLock)
            {
                if (canonicalFuzzyCommandLines == null)
                {
                    // Normalise once so IP/URL variants compare canonically.
                    canonicalFuzzyCommandLines = fuzzyCommandLines
                                          .Select(item => CommandLineDeduper.Normalize(item, dedupOptions).Canonical)
                                          .Where(item => !string.IsNullOrWhiteSpace(item))
                                          .ToArray();
                }
                // Entries that normalise to blank are dropped, so the array can hold fewer items
                // than fuzzyCommandLines.
                return canonicalFuzzyCommandLines;
            }
        }

        /// <summary>
        /// Orchestrates the command-line suppression checks
        /// </summary>
        internal static bool CompareCommandLine(ProcessContainer VC)
        {
            try
            {
                // A null container or a null process means the process is not accepted.
                ProcessItem process = VC?.newProcess;
                if (process == null) return false;
                string commandLine = process.CommandLine?.ToString();
                if (string.IsNullOrEmpty(commandLine)) return false;
                // Only the command line is lowercased, so every literal compared against it must
                // be written in lowercase. Path and name comparisons use the values exactly as the
                // process item reports them.
                commandLine = commandLine.ToLower();
                // Command lines shorter than five characters are accepted at once, before any
                // other rule runs.
                if (commandLine.Length < 5) return true;

                // Needs two substrings, the regex and a web-app parent: IsWebApp must return
                // exactly 1, so any other value rejects this rule.
                if (commandLine.Contains(df.cfj("", 6)) && commandLine.Contains(df.cfj("", 2)) && webAppPattern.IsMatch(commandLine) && CurrentData.IsWebApp(process.ParentProcessPath) == 1)
                    return true;

                if (process.ProcessPath.StartsWith(df.cfj("", 7)) && process.ParentProcessPath.Equals(df.cfj("", 2)) && commandLine.Contains(df.cfj("", 0)))
                    return true;

                if (process.ProcessPath.Equals(df.cfj("", 7)))
                {
                    if (process.ParentProcessPath.Equals(df.cfj("", 5)) || process.ParentProcessPath.Equals(df.cfj("", 2)))
                    {
                        // The command line must have exactly 76 characters as well as the expected
                        // start and end, which pins this rule to one fixed argument shape.
                        if (commandLine.StartsWith(df.cfj("", 7)) && commandLine.EndsWith(df.cfj("", 0)) && commandLine.Length == 76)
                            return true;
                    }
                }

                if (process.ProcessPath.Equals(df.cfj("", 8)) && process.ParentProcessPath.Equals(df.cfj("", 2)) && commandLine.StartsWith(df.cfj("", 4)))
                    return true;

                if (process.ProcessPath.Equals(df.cfj("", 8)) && process.ParentProcessPath.Equals(df.cfj("", 2)))
                    return true;

                if (process.ProcessPath.Equals(df.cfj("", 6)) && process.ParentProcessPath.StartsWith(df.cfj("", 8)))
                    return true;

                if (process.ProcessName.Equals(df.cfj("", 3)) && process.ParentProcessPath.Equals(df.cfj("", 8)) && commandLine.StartsWith(df.cfj("", 3)))
                    return true;

                if (process.ProcessPath.Equals(df.cfj("", 0)) && process.ParentProcessPath.Equals(df.cfj("", 6)))
                {
                    if (commandLine.StartsWith(df.cfj("", 3)) || commandLine.StartsWith(df.cfj("", 8)))
                    {
                        if (commandLine.EndsWith(df.cfj("", 8)))
                            return true;
                    }
                }

                // These rules compare the parsed Process and Arguments parts rather than the
                // lowercased string. Each test removes one substring from the arguments before
                // checking how they start.
                if (process.CommandLine.Process.ToString().Equals(df.cfj("", 1)) || process.CommandLine.Process.ToString().Equals(df.cfj("", 6)))
                {
                    if (process.CommandLine.Arguments.ToString().Replace(df.cfj("", 6), "").StartsWith(df.cfj("", 3))
                        || process.CommandLine.Arguments.ToString().Replace(df.cfj("", 5), "").StartsWith(df.cfj("", 0))
                        || process.CommandLine.Arguments.ToString().Replace(df.cfj("", 6), "").StartsWith(df.cfj("", 3))
                        || process.CommandLine.Arguments.ToString().Replace(df.cfj("", 7), "").StartsWith(df.cfj("", 5)))
                        return true;
                }

                if (process.CommandLine.Process.ToString().Equals(df.cfj("", 1)) && process.ParentProcessPath.Equals(df.cfj("", 7)))
                {
                    if (process.CommandLine.Arguments.ToString().Replace(df.cfj("", 7), "").Equals(df.cfj("", 3)) || process.CommandLine.Arguments.ToString().Equals(df.cfj("", 0)))
                        return true;
                }

                if (process.ParentProcessPath.Equals(df.cfj("", 4)) && process.ProcessPath.Equals(df.cfj("", 6)) && process.CommandLine.Arguments.Equals(df.cfj("", 4)))
                    return true;

                if (process.ProcessPath.EndsWith(@"\windows\system32\conhost.exe") && commandLine.Contains("0xffffffff -forcev1"))
                    return true;

                if (commandLine.StartsWith(@"c:\windows\system32\svchost.exe -k ") && commandLine.Contains(" -p"))
                    return true;

                // Needs three things: a parent match, a signer-name fragment, and arguments that
                // contain the user's local application data path plus a suffix. The inner test
                // then also accepts any process whose own path appears in its arguments.
                if (process.ParentProcessPath.Equals(df.cfj("", 6)) && VC.SignerName.Contains(df.cfj("", 7)) && process.CommandLine.Arguments.Contains(CurrentData.userLocalApplicationData + df.cfj("", 1)))
                {
                    if (process.ProcessPath.Equals(df.cfj("", 5)) || process.ProcessPath.Equals(df.cfj("", 5)) || process.CommandLine.Arguments.Contains(process.ProcessPath))
                        return true;
                }

                if (process.ProcessPath.Equals(df.cfj("", 5)) && process.ParentProcessPath.Equals(df.cfj("", 4)) && VC.SignerName.Contains(df.cfj("", 8)) && commandLine.Contains(df.cfj("", 0)))
                    return true;

                if (process.ParentProcessPath.Equals(df.cfj("", 8)))
                {
                    if (process.ProcessPath.Equals(df.cfj("", 7)) || process.ProcessPath.Equals(df.cfj("", 3)))
                        return true;
                }

                // Accepts a 32-bit msiexec started with " -embedding " by any msiexec parent,
                // whatever folder that parent runs from.
                if (process.ParentProcessPath.EndsWith(@"\msiexec.exe") && commandLine.StartsWith(@"c:\windows\syswow64\msiexec.exe") && commandLine.Contains(" -embedding "))
                    return true;

                if (process.ProcessPath.Equals(df.cfj("", 7)) && process.ParentProcessPath.Equals(df.cfj("", 2)) && commandLine.Contains(df.cfj("", 0)))
                    return true;

                if (process.ParentProcessPath.Equals(df.cfj("", 1)) && process.ProcessPath.Equals(df.cfj("", 7)))
                {
                    if (commandLine.Equals(df.cfj("", 6)) || commandLine.Equals(df.cfj("", 2)) || commandLine.Equals(df.cfj("", 1))
                        || commandLine.Equals(df.cfj("", 8)) || commandLine.Equals(df.cfj("", 1)) || commandLine.Equals(df.cfj("", 0))
                        || commandLine.Equals(df.cfj("", 7)) || commandLine.Equals(df.cfj("", 7)) || commandLine.Equals(df.cfj("", 2))
                        || commandLine.Equals(df.cfj("", 1)) || commandLine.Equals(df.cfj("", 7)) || commandLine.Equals(df.cfj("", 4))
                        || commandLine.Equals(df.cfj("", 2)) || commandLine.Equals(df.cfj("", 8)))
                        return true;
                }

                if (process.ParentProcessPath.Equals(df.cfj("", 0)) && process.ProcessPath.Equals(df.cfj("", 8)) && commandLine.Equals(df.cfj("", 2)))
                    return true;

                if (process.ParentProcessPath.Equals(df.cfj("", 8)) && process.ProcessPath.Equals(df.cfj("", 4)))
                {
                    if (commandLine.Equals(df.cfj("", 1)) || commandLine.Equals(df.cfj("", 8)))
                        return true;
                }

                if (process.ParentProcessPath.Equals(df.cfj("", 7)) && process.ProcessPath.Equals(df.cfj("", 4)))
                {
                    if (commandLine.Equals(df.cfj("", 1)) || commandLine.Equals(df.cfj("", 8)) || commandLine.Equals(df.cfj("", 4)))
                        return true;
                }

                // Applies to parents under Program Files, except those that CurrentData reports as
                // web apps or vulnerable apps.
                if (!CurrentData.IsAWebAppOrVulnerableApp(process.ParentProcessPath) && CurrentData.IsProgramFilesProcess(process.ParentProcessPath))
                {
                    if (commandLine.StartsWith(df.cfj("", 4)) || commandLine.StartsWith(df.cfj("", 0)) || commandLine.StartsWith(df.cfj("", 5)))
                        return true;
                }

                if (process.ProcessPath.Equals(df.cfj("", 7)) && commandLine.Contains(df.cfj("", 1)))
                    return true;

                if (commandLine.StartsWith(@"c:\windows\system32\wbem\wmiprvse.exe") && commandLine.EndsWith("-embedding"))
                    return true;

                if (commandLine.StartsWith(@"c:\windows\system32\runtimebroker.exe") && commandLine.EndsWith("-embedding"))
                    return true;

                // Plain Equals, so an entry must match the whole lowercased command line exactly.
                foreach (string exact in exactCommandLines)
                {
                    if (commandLine.Equals(exact)) return true;
                }

                foreach (string fragment in commandLineFragments)
                {
                    // A fragment is accepted only when the process runs the same image as its
                    // parent. Child processes that a program starts from its own executable pass
                    // this way.
                    if (commandLine.Contains(fragment) && process.ProcessPath.Equals(process.ParentProcessPath)) return true;
                }

                foreach (string prefix in commandLinePrefixes)
                {
                    // The prefix must also contain the process name, so a prefix naming one system
                    // binary cannot accept a different binary. For example, a conhost prefix has
                    // no effect for a process named svchost.exe.
                    if ((commandLine.StartsWith(prefix) || NormalizeCommandLine(commandLine).StartsWith(prefix)) && prefix.Contains(process.ProcessName)) return true;
                }

                // Built here on first use, so the first caller after an allow-list change pays the
                // cost of building the index.
                EnsureDedupEngineBuilt();
                CommandLineDeduper.Normalized normalized;
                // The normalized result is not used. A null engine, meaning an empty allow list or
                // a failed build, skips this check.
                if (dedupEngine != null && dedupEngine.IsDuplicate(commandLine, out normalized, null)) return true;

                // Fuzzy matching runs only for command lines longer than 14 characters, the same
                // figure as MinCanonicalLengthForApproximateMatching.
                if (commandLine.Length > 14)
                {
                    string canonical = CommandLineDeduper.Normalize(commandLine, dedupOptions).Canonical;
                    foreach (string candidate in GetCanonicalFuzzyCommandLines())
                    {
                        // Accepts when the edit distance is below 20% of the average length of the
                        // two canonical strings. For example, canonical lengths 40 and 50 give an
                        // average of 45; a distance of 6 gives 0.133 and matches, while a distance
                        // of 9 gives 0.2 and does not.
                        if (GetEditDistanceRatio(canonical, candidate) < 0.2) return true;
                    }
                }

                // No rule matched, so the process is not accepted.
                return false;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError(df.cfj("", 3) + ex.Message + df.cfj("", 6) + ex.StackTrace);
            }
            // Reached only after an exception has been logged, so an error inside the checks
            // leaves the process not accepted.
            return false;
        }

        /// <summary>
        /// Returns distance divided by average length, or 1.0 when the distance exceeds the band,
        /// so callers can compare it against a threshold such as 0.2.
        /// </summary>
        private static double GetEditDistanceRatio(string source, string target)
        {
            // 1. Handle edge cases
            if (source == null) source = string.Empty;
            if (target == null) target = string.Empty;

            int sourceLength = source.Length;
            int targetLength = target.Length;

            if (sourceLength == 0 && targetLength == 0) return 0;      // identical empty strings
            if (sourceLength == 0 || targetLength == 0) return 1;      // one is empty -> max difference

            // 2. Calculate Maximum Allowed Distance (20% of the average length)
            double averageLength = (sourceLength + targetLength) / 2.0;
            // The band is 20% of the average length, rounded up. For "kitten" and "sitting", the
            // average is 6.5, giving a band of ceil(1.3) = 2. Their true distance is 3, so the
            // banded search returns -1 and the ratio is 1.0.
            int maxDistance = (int)Math.Ceiling(averageLength * 0.2);

            // Safety clamps
            if (maxDistance < 1) maxDistance = 1;
            // Capping the band at 80 bounds the work for very long command lines. Once the average
            // length is over 400, a distance above 80 is always reported as 1.0, even when its
            // ratio would be under 0.2.
            if (maxDistance > 80) maxDistance = 80;

            // 3. Get Exact Banded Levenshtein Distance
            int distance = GetBandedEditDistance(source, target, maxDistance);

            // If it returns -1, the distance is strictly greater than max allowed distance
            if (distance < 0) return 1.0;
            return (double)distance / averageLength;
        }

        /// <summary>
        /// Returns the exact Levenshtein distance when it is at most maxDistance, otherwise -1. It
        /// keeps two rows of the dynamic-programming table and fills only cells within maxDistance
        /// of the diagonal.
        /// </summary>
        private static int GetBandedEditDistance(string source, string target, int maxDistance)
        {
            if (source == null) source = string.Empty;
            if (target == null) target = string.Empty;

            // Ensure 'source' is the shorter string to optimize memory
            int sourceLength = source.Length;
            int targetLength = target.Length;

            // The edit distance is never smaller than the length difference, so a difference above
            // the band can be rejected before any table work.
            if (Math.Abs(sourceLength - targetLength) > maxDistance) return -1;

            // Rows are sized by the source, so swapping puts the shorter string there. Edit
            // distance is symmetric, so the result does not change.
            if (sourceLength > targetLength)
            {
                string swap = source;
                source = target;
                target = swap;
                sourceLength = source.Length;
                targetLength = target.Length;
            }

            int[] previous = new int[sourceLength + 1];
            int[] current = new int[sourceLength + 1];

            // Row zero holds the cost of building each source prefix from an empty target prefix,
            // which is i insertions.
            for (int i = 0; i <= sourceLength; i++)
                previous[i] = i;

            // Iterate 'target'
            for (int j = 1; j <= targetLength; j++)
            {
                char targetChar = target[j - 1];
                // Column zero is the cost of deleting the first j target characters.
                current[0] = j;

                int rowMinimum = current[0];

                // Calculate banded window boundaries
                int low = Math.Max(1, j - maxDistance);
                // The band for row j covers columns j-maxDistance to j+maxDistance, clipped to the
                // table. For example, with j = 10 and maxDistance = 3, columns 7 to 13 are
                // computed.
                int high = Math.Min(sourceLength, j + maxDistance);

                // Cells left of the band get maxDistance+1, so when they are read through previous
                // or current[i-1] they count as already over the limit.
                for (int i = 1; i < low; i++) current[i] = maxDistance + 1;

                for (int i = low; i <= high; i++)
                {
                    int cost = (source[i - 1] == targetChar) ? 0 : 1;
                    int deletion = previous[i] + 1;
                    int insertion = current[i - 1] + 1;
                    int substitution = previous[i - 1] + cost;
                    int best = deletion;

                    if (insertion < best) best = insertion;
                    if (substitution < best) best = substitution;

                    current[i] = best;
                    if (best < rowMinimum) rowMinimum = best;
                }

                // The same over-the-limit value fills cells right of the band, so the next row
                // never reads a stale value from two rows back.
                for (int i = high + 1; i <= sourceLength; i++) current[i] = maxDistance + 1;

                // Costs never decrease along any path through later rows, so once every cell in
                // this row is over the band, the final distance must be too.
                if (rowMinimum > maxDistance) return -1;

                // Swapping the arrays reuses them instead of allocating new rows. After the swap,
                // previous holds the row just computed.
                var swapRows = previous;
                previous = current;
                current = swapRows;
            }

            // The final cell can still exceed the band even when each row had some in-band cell.
            // That case is reported as -1 as well.
            if (previous[sourceLength] > maxDistance) return -1;
            return previous[sourceLength];
        }
    }
}
