/*
 * Builds in-memory application lists from stored settings and reconciles per-user lists with
 * stored process records, then picks a single model confidence score for a file or a command line
 * from stored results. BuildWebAppsAndVulnerableAppsLists reloads four pipe-separated setting
 * lists, seeding and saving defaults where a list is empty, and then always runs
 * BuildUserWebAppsAndUserVulnerableAppsLists, which rewrites the user lists from each stored
 * process's flags. The score lookups query SQL for (model, confidence) pairs and either return one
 * model's value or rank models 0, 1 and 2 by threshold, closeness to the strongest score and a
 * fixed priority. ShouldUseArgumentAsTitle decides from a process's command line whether its
 * argument is an existing file path.
 */
using CyberLock.Features;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using System.Security.Cryptography;

namespace CyberLock
{
    internal static partial class CurrentData
    {
        /// <summary>
        /// Each list is cleared before loading, so calling this again replaces rather than appends;
        /// RemoveEmptyEntries means a stored value of "" or "||" yields an empty list and triggers
        /// the default branch.
        /// </summary>
        internal static void BuildWebAppsAndVulnerableAppsLists()
        {
            LocalSettings._WebAppsList.Clear();
            LocalSettings._WebAppsList.AddRange(VSSettings.GetStringItem("WebAppsList").Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries));
            if (LocalSettings._WebAppsList.Count == 0)
            {
                // A default is written back to settings right away, so later loads read it as a
                // normal saved value and never re-seed unless the setting is emptied again.
                LocalSettings._WebAppsList.AddRange(PassThroughUserFolders);
                VSSettings.SetStringItem("WebAppsList", string.Join("|", LocalSettings._WebAppsList));
            }

            LocalSettings._VulnerableAppsList.Clear();
            LocalSettings._VulnerableAppsList.AddRange(VSSettings.GetStringItem("VulnerableAppsList").Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries));
            if (LocalSettings._VulnerableAppsList.Count == 0)
            {
                LocalSettings._VulnerableAppsList.AddRange(RestrictedUserFolders);
                VSSettings.SetStringItem("VulnerableAppsList", string.Join("|", LocalSettings._VulnerableAppsList));
            }
            LocalSettings._WindowsExludedVulnerableAppsList.Clear();
            LocalSettings._WindowsExludedVulnerableAppsList.AddRange(VSSettings.GetStringItem("WindowsExludedVulnerableAppsList").Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries));
            if (LocalSettings._WindowsExludedVulnerableAppsList.Count == 0)
            {
                LocalSettings._WindowsExludedVulnerableAppsList.AddRange(ProtectedUserFolders);
                VSSettings.SetStringItem("WindowsExludedVulnerableAppsList", string.Join("|", LocalSettings._WindowsExludedVulnerableAppsList));
            }
            LocalSettings._ExcludedTCPAppsList.Clear();
            LocalSettings._ExcludedTCPAppsList.AddRange(VSSettings.GetStringItem("ExcludedTCPAppsList").Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries));
            if (LocalSettings._ExcludedTCPAppsList.Count == 0)
            {
                LocalSettings._ExcludedTCPAppsList.AddRange(ProgramDataImmovableRestricted);
                VSSettings.SetStringItem("ExcludedTCPAppsList", string.Join("|", LocalSettings._ExcludedTCPAppsList));
            }
            // Called last so the user lists are rebuilt after the base lists have been reloaded.
            BuildUserWebAppsAndUserVulnerableAppsLists();
        }
        /// <summary>
        /// The user lists are not cleared first: entries persist across calls and are only
        /// replaced, added or pruned below, and List.Contains compares names case-sensitively, so
        /// "Foo" and "foo" count as different apps.
        /// </summary>
        internal static void BuildUserWebAppsAndUserVulnerableAppsLists()
        {
            // Collects every stored process name so the pruning loops below can drop list entries
            // that no longer match any stored process.
            List<string> processNames = new List<string>();
            foreach (var process in _whitelistStorage.GetAllProcess(false).ToList())
            {
                // Stored names are compared without their extension, so "chrome.exe" becomes
                // "chrome" in both lists.
                string name = Path.GetFileNameWithoutExtension(process.ProcessName);
                processNames.Add(name);
                // UserWebApp 0 stores the name with a "-" prefix and 1 stores it bare; each branch
                // first removes the opposite form so a name never appears in both forms, and any
                // other value leaves the list untouched for this process.
                if (process.UserWebApp == 0)
                {
                    if (LocalSettings._UserWebAppsList.Contains(name))
                    {
                        LocalSettings._UserWebAppsList.Remove(name);
                    }
                    if (!LocalSettings._UserWebAppsList.Contains("-" + name))
                    {
                        LocalSettings._UserWebAppsList.Add("-" + name);
                    }
                }
                else if (process.UserWebApp == 1)
                {
                    if (LocalSettings._UserWebAppsList.Contains("-" + name))
                    {
                        LocalSettings._UserWebAppsList.Remove("-" + name);
                    }
                    if (!LocalSettings._UserWebAppsList.Contains(name))
                    {
                        LocalSettings._UserWebAppsList.Add(name);
                    }
                }
                // UserVulnerableApp uses the same scheme with a "+" prefix for 0; the continue
                // statements only skip the remaining vulnerable-app steps for this process, since
                // the web-app step above has already run.
                if (process.UserVulnerableApp == 0)
                {
                    if (LocalSettings._UserVulnerableAppsList.Contains(name))
                    {
                        LocalSettings._UserVulnerableAppsList.Remove(name);
                    }
                    if (!LocalSettings._UserVulnerableAppsList.Contains("+" + name))
                    {
                        LocalSettings._UserVulnerableAppsList.Add("+" + name);
                    }
                    continue;
                }
                if (process.UserVulnerableApp != 1)
                {
                    continue;
                }
                if (LocalSettings._UserVulnerableAppsList.Contains("+" + name))
                {
                    LocalSettings._UserVulnerableAppsList.Remove("+" + name);
                }
                if (!LocalSettings._UserVulnerableAppsList.Contains(name))
                {
                    LocalSettings._UserVulnerableAppsList.Add(name);
                }
            }
            // Iterates over a copy from ToList because entries are removed from the live list
            // inside the loop; TrimStart strips every leading "-", so "-notepad" is kept while a
            // stored process named "notepad" exists.
            foreach (string webApp in LocalSettings._UserWebAppsList.ToList())
            {
                if (!processNames.Contains(webApp.TrimStart('-')))
                {
                    if (LocalSettings._UserWebAppsList.Contains(webApp))
                    {
                        LocalSettings._UserWebAppsList.Remove(webApp);
                    }
                    if (LocalSettings._UserWebAppsList.Contains("-" + webApp))
                    {
                        LocalSettings._UserWebAppsList.Remove("-" + webApp);
                    }
                }
            }
            // Same pruning for the vulnerable list, stripping leading "+" before matching against
            // the collected names.
            foreach (string vulnerableApp in LocalSettings._UserVulnerableAppsList.ToList())
            {
                if (!processNames.Contains(vulnerableApp.TrimStart('+')))
                {
                    if (LocalSettings._UserVulnerableAppsList.Contains(vulnerableApp))
                    {
                        LocalSettings._UserVulnerableAppsList.Remove(vulnerableApp);
                    }
                    if (LocalSettings._UserVulnerableAppsList.Contains("+" + vulnerableApp))
                    {
                        LocalSettings._UserVulnerableAppsList.Remove("+" + vulnerableApp);
                    }
                }
            }
            processNames.Clear();
        }
        /// <summary>
        /// Returns the confidence of the first stored row whose model number equals model, or 0
        /// when none matches, so a missing result and a stored confidence of 0 look the same to
        /// callers.
        /// </summary>
        internal static int GetSiriusLLMResult(string tableName, string fileHash, long fileSize, int model)
        {
            foreach (var result in SQL.GetAllModelResults(tableName, fileHash, fileSize))
            {
                Tuple<int, int> tuple = result;
                int resultModel = tuple.Item1;
                int confidence = tuple.Item2;
                if (resultModel == model)
                {
                    return confidence;
                }
            }
            return 0;
        }
        /// <summary>
        /// Chooses one confidence for a file; any exception, including one from the query, yields
        /// 0. The sign of the stored value is kept, and only its absolute value is used for
        /// comparisons.
        /// </summary>
        internal static int GetBestSiriusLLMResult(string tableName, string fileHash, long fileSize)
        {
            try
            {
                List<Tuple<int, int>> allModelResults = SQL.GetAllModelResults(tableName, fileHash, fileSize);
                if (!allModelResults.Any())
                {
                    return 0;
                }
                // Models 0 and then 1 win outright if their absolute confidence reaches the
                // threshold; e.g. with a threshold of 70, a model 0 result of -80 is returned at
                // once without looking at model 1 or 2.
                int llmResultThreshold = LLMResultThreshold;
                Tuple<int, int> model0Result = allModelResults.FirstOrDefault((Tuple<int, int> s) => s.Item1 == 0);
                if (model0Result != null)
                {
                    int absConfidence = Math.Abs(model0Result.Item2);
                    int confidence = model0Result.Item2;
                    if (absConfidence >= llmResultThreshold)
                    {
                        return confidence;
                    }
                }
                Tuple<int, int> model1Result = allModelResults.FirstOrDefault((Tuple<int, int> s) => s.Item1 == 1);
                if (model1Result != null)
                {
                    int absConfidence = Math.Abs(model1Result.Item2);
                    int confidence = model1Result.Item2;
                    if (absConfidence >= llmResultThreshold)
                    {
                        return confidence;
                    }
                }
                Tuple<int, int> model2Result = allModelResults.FirstOrDefault((Tuple<int, int> s) => s.Item1 == 2);
                // Without a model 2 result, model 1's value is preferred over model 0's even below
                // the threshold; 0 is returned when the rows hold only other model numbers.
                if (model2Result == null)
                {
                    if (model1Result != null)
                    {
                        return model1Result.Item2;
                    }
                    if (model0Result != null)
                    {
                        return model0Result.Item2;
                    }
                    return 0;
                }
                // Ranking only happens when model 2 exists, and model 2 is always a candidate.
                var candidates = new List<(int AbsConfidence, int Confidence, int Model)>();
                if (model0Result != null)
                {
                    candidates.Add((Math.Abs(model0Result.Item2), model0Result.Item2, 0));
                }
                if (model1Result != null)
                {
                    candidates.Add((Math.Abs(model1Result.Item2), model1Result.Item2, 1));
                }
                candidates.Add((Math.Abs(model2Result.Item2), model2Result.Item2, 2));
                // Keeps candidates within 5 of the strongest absolute score and orders them model
                // 1, then 0, then 2. With threshold 70, model0 = 40, model1 = -50 and model2 = 52,
                // the cutoff is 47, so model 1 and model 2 remain and -50 is returned.
                int maxAbsConfidence = candidates.Max(((int AbsConfidence, int Confidence, int Model) r) => r.AbsConfidence);
                var ranked = (from r in candidates
                              where r.AbsConfidence >= maxAbsConfidence - 5
                              orderby r.Model switch
                              {
                                  0 => 1,
                                  2 => 2,
                                  1 => 0,
                                  _ => 3,
                              }
                              select r).ToList();
                // ranked is never empty because the candidate holding the maximum always passes
                // its own cutoff, so First cannot throw here.
                return ranked.First().Confidence;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Command-line counterpart of GetSiriusLLMResult, matching rows by the command-line text
        /// instead of hash and size; it also returns 0 for no match.
        /// </summary>
        internal static int GetSiriusCommandLineLLMResult(string tableName, string commandLine, int model)
        {
            foreach (var result in SQL.GetAllCommandLineModelResults(tableName, commandLine))
            {
                Tuple<int, int> tuple = result;
                int resultModel = tuple.Item1;
                int confidence = tuple.Item2;
                if (resultModel == model)
                {
                    return confidence;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same selection rules as GetBestSiriusLLMResult applied to command-line results:
        /// threshold check for model 0 then 1, fallback without model 2, and otherwise the within-5
        /// ranking favouring model 1, then 0, then 2.
        /// </summary>
        internal static int GetBestSiriusCommandLineLLMResult(string tableName, string commandLine)
        {
            try
            {
                List<Tuple<int, int>> allCommandLineModelResults = SQL.GetAllCommandLineModelResults(tableName, commandLine);
                if (!allCommandLineModelResults.Any())
                {
                    return 0;
                }
                int llmResultThreshold = LLMResultThreshold;
                Tuple<int, int> model0Result = allCommandLineModelResults.FirstOrDefault((Tuple<int, int> s) => s.Item1 == 0);
                if (model0Result != null)
                {
                    int absConfidence = Math.Abs(model0Result.Item2);
                    int confidence = model0Result.Item2;
                    if (absConfidence >= llmResultThreshold)
                    {
                        return confidence;
                    }
                }
                Tuple<int, int> model1Result = allCommandLineModelResults.FirstOrDefault((Tuple<int, int> s) => s.Item1 == 1);
                if (model1Result != null)
                {
                    int absConfidence = Math.Abs(model1Result.Item2);
                    int confidence = model1Result.Item2;
                    if (absConfidence >= llmResultThreshold)
                    {
                        return confidence;
                    }
                }
                Tuple<int, int> model2Result = allCommandLineModelResults.FirstOrDefault((Tuple<int, int> s) => s.Item1 == 2);
                if (model2Result == null)
                {
                    if (model1Result != null)
                    {
                        return model1Result.Item2;
                    }
                    if (model0Result != null)
                    {
                        return model0Result.Item2;
                    }
                    return 0;
                }
                var candidates = new List<(int AbsConfidence, int Confidence, int Model)>();
                if (model0Result != null)
                {
                    candidates.Add((Math.Abs(model0Result.Item2), model0Result.Item2, 0));
                }
                if (model1Result != null)
                {
                    candidates.Add((Math.Abs(model1Result.Item2), model1Result.Item2, 1));
                }
                candidates.Add((Math.Abs(model2Result.Item2), model2Result.Item2, 2));
                int maxAbsConfidence = candidates.Max(((int AbsConfidence, int Confidence, int Model) r) => r.AbsConfidence);
                var ranked = (from r in candidates
                              where r.AbsConfidence >= maxAbsConfidence - 5
                              orderby r.Model switch
                              {
                                  0 => 1,
                                  2 => 2,
                                  1 => 0,
                                  _ => 3,
                              }
                              select r).ToList();
                return ranked.First().Confidence;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// True only when the process has non-blank arguments, its full command line differs from
        /// its process path ignoring case, and the arguments name a file that exists; any exception
        /// while reading the command line or checking the file gives false.
        /// </summary>
        internal static bool ShouldUseArgumentAsTitle(ProcessItem newProcess)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(newProcess.CommandLine.Arguments))
                {
                    return false;
                }
                // Trim('"') removes quotes only at both ends, so an argument of
                // "\"C:\docs\a.txt\"" is checked as C:\docs\a.txt.
                string commandLine = newProcess.CommandLine.ToString().Trim('"');
                string arguments = newProcess.CommandLine.Arguments.Trim('"');
                // The path comparison excludes a command line that is just the executable's own
                // path with nothing else after it.
                return !string.Equals(commandLine, newProcess.ProcessPath, StringComparison.OrdinalIgnoreCase) && File.Exists(arguments);
            }
            catch
            {
                return false;
            }
        }
    }
}
