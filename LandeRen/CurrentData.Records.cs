/*
 * Keeps the program's records in step across memory, local storage and a remote service, for four
 * kinds of data: the allow list, attack chains, the user log and command-line rules. The allow
 * list lives both in the in-memory `_whiteListedItems`, which is guarded by
 * `WhiteListedItemsLock`, and in `_whitelistStorage`; cloud sync merges downloaded entries into
 * storage and uploads a snapshot when the counts differ. Attack chains are strings of process
 * paths joined by `ChainArrowsSeparator`, and several helpers split them to pick out the parent,
 * child, first or last process. Each command-line change is written to `_commandlineStorage` and
 * then followed by `CommandLineHandler.MarkDedupEngineDirty`, while `LoadCommandLineItems` calls
 * `EnsureDedupEngineBuilt`.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
// using CyberLock.Core.Reputation;  (stands nowhere in the tree; nothing in this file needs it)
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Resources;
// using static LandeRen.License;  (stands nowhere in the tree)


namespace CyberLock
{
    internal static partial class CurrentData
    {
        /// <summary>
        /// Removes every in-memory entry whose path and hash both match `newProcess`, so duplicates
        /// go together; the comparison is exact and case-sensitive. Stored entries are not touched
        /// here. A null list, item, path or hash makes the call do nothing.
        /// </summary>
        internal static void RemoveFromWhiteListItems(ProcessItem newProcess)
        {
            if (_whiteListedItems != null && newProcess?.ProcessPath != null && newProcess?.ProcessHash != null)
            {
                lock (WhiteListedItemsLock)
                {
                    _whiteListedItems.RemoveAll(itemToRemove =>
                        itemToRemove != null && itemToRemove.ProcessPath == newProcess.ProcessPath &&
                        itemToRemove.ProcessHash == newProcess.ProcessHash);
                }
            }
        }
        /// <summary>
        /// Same as `RemoveFromWhiteListItems`, but an entry must also match the parent path, so the
        /// same executable allowed under another parent stays. A null parent path makes the call do
        /// nothing.
        /// </summary>
        internal static void RemoveFromWhiteListItemsByParent(ProcessItem newProcess)
        {
            if (_whiteListedItems != null && newProcess?.ProcessPath != null && newProcess?.ProcessHash != null && newProcess?.ParentProcessPath != null)
            {
                lock (WhiteListedItemsLock)
                {
                    _whiteListedItems.RemoveAll(itemToRemove =>
                        itemToRemove != null && itemToRemove.ProcessPath == newProcess.ProcessPath &&
                                    itemToRemove.ProcessHash == newProcess.ProcessHash && itemToRemove.ParentProcessPath == newProcess.ParentProcessPath);
                }
            }
        }

        /// <summary>
        /// Merges the downloaded allow list into local storage and pushes a snapshot back when the
        /// two sides differ in size.
        /// </summary>
        internal static void SyncWhitelistToTheCloud()
        {
            bool syncStarted = false;
            try
            {
                // Skips the run if another sync is in progress, if backup is off, if the
                // connectivity check with a 3000 argument fails, or if `LorviTo.IsProUser` returns
                // false. Because `syncStarted` is still false at this point, the finally block
                // leaves the shared flag alone.
                if (LocalSettings._SyncingWithWebManagementConsole || !LocalSettings._BackupWhitelist || !Utilities.CheckForInternetConnection(3000) || !LorviTo.IsProUser())
                {
                    return;
                }

                LocalSettings._SyncingWithWebManagementConsole = syncStarted = true;
                
                var allowListFromCloud = LorviTo.DownloadAllowedProcesses();
                // The local list is read once, before merging, so `Contains` checks only against
                // entries that were there at the start; how two items count as equal depends on
                // `ProcessItem`.
                var allowListFromLocalDB = _whitelistStorage.GetAllProcess(false).ToList();

                if (allowListFromCloud.Count > 0)
                {
                    foreach (ProcessItem processItem in allowListFromCloud)
                    {
                        if (!allowListFromLocalDB.Contains(processItem))
                        {
                            // Downloaded entries with no action get the value
                            // `RM.GetString("Command_allow")` before they are stored.
                            if (String.IsNullOrEmpty(processItem.Action))
                            {
                                processItem.Action = RM.GetString("Command_allow");
                            }
                            AddItemToWhiteList(processItem, false);
                        }
                    }
                }
                
                // Only the counts are compared. For example, 5 cloud entries against 7 local
                // entries after the merge triggers an upload of all 7. Equal counts with different
                // contents upload nothing, and an empty download with any local entries always
                // uploads.
                if (allowListFromCloud.Count != _whitelistStorage.GetAllProcess(false).Count)
                {
                    LorviTo.UploadSnapshot(_whitelistStorage.GetAllProcess(false).ToList());
                }
            }
            catch (Exception ex)
            {
                // Log the exception details
                DeveloperLog.LogError("Error in SyncWhitelistToTheCloud: " + ex.Message + " Stack trace: " +
                                      ex.StackTrace);
            }
            finally
            {
                if (syncStarted) // a call that returned early leaves a running sync's flag alone
                    LocalSettings._SyncingWithWebManagementConsole = false;
            }
        }


        
        /// <summary>
        /// Reloads the local list first and then asks the remote side to reset its snapshot, so a
        /// failure in the reload stops the remote reset from running.
        /// </summary>
        internal static void RestoreWhiteList()
        {
            DeveloperLog.LogInfo("Restoring whitelist to the factory settings");
            
            LoadWhiteListItems();
            DeveloperLog.LogInfo("Calling the API to restore the Whitelisted items in UMCs Man Console");
            // Call the API to restore the Whitelisted items
            LorviTo.ResetSnapshot();
        }

        /// <summary>
        /// Clear and AddRange run under one lock, so code that also takes `WhiteListedItemsLock`
        /// never sees the list half rebuilt. Passing null leaves the list empty, and storage is not
        /// touched.
        /// </summary>
        internal static void ResetWhiteListItems(IList<ProcessItem> newItems)
        {
            lock (WhiteListedItemsLock)
            {
                // Clear existing items
                _whiteListedItems.Clear();
                if (newItems != null)
                {
                    _whiteListedItems.AddRange(newItems);
                }
            }
        }

        /// <summary>
        /// Clears in three steps, in this order: the in-memory list, then local storage, then the
        /// remote snapshot.
        /// </summary>
        internal static void ResetWhiteListNow()
        {
            DeveloperLog.LogInfo("Clearing all the whitelist");
            
            ResetWhiteListItems(new List<ProcessItem>());
            _whitelistStorage.ClearAll();
            DeveloperLog.LogInfo("Clearing whitelist items in UMCs Man Console");
            // Clear UMCs Man Console Whitelist Items
            LorviTo.ResetSnapshot();
        }

        internal static DataTable GetAttackChainsTable()
        {
            return _attackchainStorage.GetAttackChainsTable();
        }

        /// <summary>
        /// A false result from storage is only logged; the caller gets no failure signal.
        /// </summary>
        internal static void AddAttackChain(AttackChainItem Item)
        {
            if (_attackchainStorage.AddAttackChain(Item) == false)
            {
                DeveloperLog.LogError(
                    "BUG: Failed to store attack chain.  This could be due to a missing 'SQLEntryKey' key.");
            }
        }

        internal static List<AttackChainItem> GetAllAttackChains()
        {
            return _attackchainStorage.GetAllAttackChains();
        }
        
        /// <summary>
        /// `ToList` hands `RemoveRedundantSubstrings` a copy, because that method sorts and removes
        /// items from the list it is given. The stored set is then replaced by the chains that are
        /// not contained in a longer one.
        /// </summary>
        internal static void CleanupAttackChainStorageItems()
        {
            var allItems = _attackchainStorage.GetAllAttackChains();
            var cleanedItems = RemoveRedundantSubstrings(allItems.ToList());
            _attackchainStorage.ReplaceAll(cleanedItems);
        }
        
        internal static void RemoveAttackChainItem(AttackChainItem Item)
        {
            _attackchainStorage.RemoveItem(Item);
        }

        /// <summary>
        /// The in-memory `AttackChainNodes` are cleared only when asked, while the stored chains
        /// are always cleared.
        /// </summary>
        internal static void ClearAttackChains(bool ClearTransient)
        {
            if (ClearTransient)
            {
                AttackChainNodes.Clear();
            }
            _attackchainStorage.ClearAll();
        }

        /// <summary>
        /// Picks the first and second non-empty pieces of the chain. For pieces [A, B, C], first is
        /// A and second is B; C is never read. `ProcessPath` must not be null because it is split
        /// directly.
        /// </summary>
        internal static string GetPrimaryParentApp(string ProcessPath)
        {
            string firstProcessSeen = String.Empty;
            string secondProcessSeen = String.Empty;
            bool isFirstProcess = false;

            foreach (string processInAttackChain in ProcessPath.Split(ChainArrowsSeparator,
                StringSplitOptions.None))
            {
                if (string.IsNullOrEmpty(processInAttackChain))
                {
                    continue;
                }
                
                if (!isFirstProcess)
                {
                    firstProcessSeen = processInAttackChain;
                    isFirstProcess = true;
                    continue;
                }

                secondProcessSeen = processInAttackChain;
                break;
            }

            // If the first process is launched from Program Files it is the parent; if it is the Windows explorer or a Windows parent process then the second process is the parent
            if (IsProgramFilesProcess(firstProcessSeen))
            {
                return firstProcessSeen;
            }
            // When the chain starts at explorer or one of the listed system parents, the process
            // it launched is returned. If there is no second piece, this is an empty string.
            if (IsWindowsExplorer(firstProcessSeen))
            {
                return secondProcessSeen;
            }
            if (IsWindowsParentProcess(firstProcessSeen))
            {
                return secondProcessSeen;
            }
            //if it's from the program files dir then it's a desireable process and should be considered a parent process
            if (firstProcessSeen.StartsWith(@"C:\Program Files\") || firstProcessSeen.StartsWith(@"C:\Program Files (x86)\"))
            {
                return firstProcessSeen;
            }

            // Unlike the `AttackChainItem` overload, the fallback here returns the first process
            // with no prefix.
            return firstProcessSeen;
        }

        /// <summary>
        /// Follows the same steps as the string overload, applied to `Item.ProcessPath`, except
        /// that the final fallback prefixes "Unknown: ". For example, a first piece X that matches
        /// none of the checks returns "Unknown: X".
        /// </summary>
        internal static string GetPrimaryParentApp(AttackChainItem Item)
        {
            string firstProcessSeen = String.Empty;
            string secondProcessSeen = String.Empty;
            bool isFirstProcess = false;
            
            foreach (string processInAttackChain in Item.ProcessPath.Split(ChainArrowsSeparator,
                StringSplitOptions.None))
            {
                if (string.IsNullOrEmpty(processInAttackChain))
                {
                    continue;
                }
                
                if (!isFirstProcess)
                {
                    firstProcessSeen = processInAttackChain;
                    isFirstProcess = true;
                    continue;
                }

                secondProcessSeen = processInAttackChain;
                break;
            }

            // If the first process is launched from Program Files it is the parent; if it is the Windows explorer or a Windows parent process then the second process is the parent
            if (IsProgramFilesProcess(firstProcessSeen))
            {
                return firstProcessSeen;
            }
            if (IsWindowsExplorer(firstProcessSeen))
            {
                return secondProcessSeen;
            }
            if (IsWindowsParentProcess(firstProcessSeen))
            {
                return secondProcessSeen;
            }
            if (firstProcessSeen.StartsWith(@"C:\Program Files\") || firstProcessSeen.StartsWith(@"C:\Program Files (x86)\"))
            {
                return firstProcessSeen;
            }

            return "Unknown: " + firstProcessSeen;
        }
        
        /// <summary>
        /// Uses exact, case-sensitive equality against uppercase full paths, so a path written in a
        /// different case or form does not match.
        /// </summary>
        internal static bool IsWindowsParentProcess(string p)
        {
            if (p.Equals(@"C:\WINDOWS\SYSTEM32\CMD.EXE")
                || p.Equals(@"C:\WINDOWS\SYSTEM32\WMIADAP.EXE")
                || p.Equals(@"C:\WINDOWS\SYSTEM32\WMI" +
                            @"PRVSE.EXE")
                || p.Equals(@"C:\WINDOWS\SYSTEM32\SVCHOST.EXE")
                || p.Equals(@"C:\WINDOWS\SYSTEM32\SERVICES.EXE"))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Builds one string per consecutive pair of pieces, each followed by `ChainArrows`. For
        /// pieces [A, B, C] this gives A+arrows+B+arrows and B+arrows+C+arrows. A chain with zero
        /// or one piece gives an empty list.
        /// </summary>
        internal static List<String> GetParentAndChildAttackChainStrings(string source)
        {
            string[] arrowSeparated = source.Split(ChainArrowsSeparator,
                StringSplitOptions.None);

            List<String> myList = new List<string>();
            string parent = string.Empty;
            string child = string.Empty;

            foreach (string xx in arrowSeparated)
            {
                if (string.IsNullOrEmpty(xx))
                {
                    continue;
                }

                // Shifting `child` into `parent` on every piece is what makes each new piece pair
                // with the one before it; the first piece has no parent and is skipped.
                parent = child;
                child = xx;

                if (!string.IsNullOrEmpty(parent))
                {
                    string setting = parent + ChainArrows + child + ChainArrows;
                    myList.Add(setting);
                }
            }

            // Return the result as a list  
            return myList;
        }

        /// <summary>
        /// Returns the pieces in order with the empty ones dropped. Empty pieces come from
        /// separators at the start, at the end or next to each other.
        /// </summary>
        internal static List<String> GetAttackChainStrings(string source)
        {
            string[] arrowSeparated = source.Split(ChainArrowsSeparator,
                StringSplitOptions.None);

            List<String> myList = new List<string>();

            foreach (string xx in arrowSeparated)
            {
                if (string.IsNullOrEmpty(xx))
                {
                    continue;
                }

                myList.Add(xx);
            }

            // Return the result as a list  
            return myList;
        }

        /// <summary>
        /// Returns the first two non-empty pieces. Any " -&gt; " is stripped from the first and any
        /// " ; " from the second, and both are trimmed. With a single piece the child is an empty
        /// string.
        /// </summary>
        internal static Tuple<string, string> GetFirstParentAndChildProcesses(string source)
        {
            string[] chainComponents = source.Split(ChainArrowsSeparator,
                StringSplitOptions.None);
            
            string parentprocess = string.Empty;
            string childprocess = string.Empty;
            bool isFirstProcess = false;

            foreach (string XX in chainComponents)
            {
                if (string.IsNullOrEmpty(XX))
                {
                    continue;
                }

                if (!isFirstProcess)
                {
                    parentprocess = XX;
                    isFirstProcess = true;
                    continue;
                }

                childprocess = XX;
                break;
            }

            return Tuple.Create(parentprocess.Replace(" -> ", "").Trim(), childprocess.Replace(" ; ","").Trim());
        }

        /// <summary>
        /// Keeps a sliding pair so that, after the loop, the pair holds the last two non-empty
        /// pieces. For [A, B, C] it returns (B, C); for [A] it returns ("", A); for no pieces it
        /// returns ("", "").
        /// </summary>
        internal static Tuple<string, string> GetLastParentAndChildProcesses(string source)
        {
            string[] attackChainInListForm = source.Split(ChainArrowsSeparator,
                StringSplitOptions.None);

            string firstProcess = string.Empty;
            string lastProcess = string.Empty;

            foreach (string processInChain in attackChainInListForm)
            {
                if (string.IsNullOrEmpty(processInChain))
                {
                    continue;
                }

                firstProcess = lastProcess;
                lastProcess = processInChain;
            }

            return Tuple.Create(firstProcess.Replace(" -> ","").Trim(), lastProcess.Replace(" ; ", "").Trim());
        }

        /// <summary>
        /// Drops every chain whose `ProcessPath` appears, as a substring, inside a longer surviving
        /// chain. The recursion goes one level per item and changes the list passed in.
        /// </summary>
        internal static List<AttackChainItem> RemoveRedundantSubstrings(List<AttackChainItem> chain)
        {
            if (chain.Count <= 1)
            {
                return chain;
            }

            // Sort the strings by length in ascending order
            chain.Sort((x, y) => x.ProcessPath.Length.CompareTo(y.ProcessPath.Length));

            // Take the first string from the sorted list
            var item = chain[0];
            chain.RemoveAt(0);

            // Recursively remove this string from the rest of the list
            var cleanedChain = RemoveRedundantSubstrings(chain);

            // Check if the item string is contained in any of the cleaned-up strings
            foreach (var cleanedItem in cleanedChain)
            {
                // Trace: ["A", "C", "A>B"] removes "A" and recurses on ["C", "A>B"]. "C" is kept
                // alongside "A>B", and then "A" is dropped because "A>B" contains it, giving
                // ["A>B", "C"].
                if (cleanedItem.ProcessPath.Contains(item.ProcessPath))
                {
                    // If it is, discard the item string and return the cleaned-up list
                    return cleanedChain;
                }
            }

            // Otherwise, add the item string to the cleaned-up list and return it
            cleanedChain.Add(item);
            return cleanedChain;
        }

        /// <summary>
        /// Removes nodes that have been idle longer than `AttackChainIdleWindow`. If the window
        /// were 10 minutes, a node last seen 15 minutes ago goes and one seen 5 minutes ago stays;
        /// a node seen exactly at the cutoff stays, because the test is &gt;=.
        /// </summary>
        internal static void PruneAttackChainNodes()
        {
            var cutoff = DateTime.Now - AttackChainIdleWindow;
            foreach (var kv in AttackChainNodes)
            {
                if (kv.Value.LastSeen >= cutoff)
                {
                    continue;
                }

                AttackChainNodes.TryRemove(kv.Key, out _);
            }
        }

        internal static DataTable GetUserLogTable()
        {
            return _userLogStorage.GetUserLogTable();
        }

        /// <summary>
        /// The publisher string is rewritten before the path check, so the caller's item changes
        /// even when nothing is stored. `ProcessPublisher` must not be null.
        /// </summary>
        internal static void WriteToUserLog(ProcessItem Item)
        {
            string[] parts = Item.ProcessPublisher.Split('|');
            if (parts.Length > 3)
            {
                // Only when there are at least four '|' fields, the fourth is reduced to two
                // values. For example, "a|b|c|Trusted" becomes "a|b|c|Signed" and "a|b|c|Revoked"
                // becomes "a|b|c|NotSigned".
                parts[3] = parts[3] == "Signed" || parts[3] == "Trusted" ? "Signed" : "NotSigned";
            }
            Item.ProcessPublisher = string.Join("|", parts);
            
            // Placeholder paths are not logged. Because of the short-circuit, `AddUserLog` runs
            // only for real paths, so the error is logged only when an actual write fails.
            if (Item.ProcessPath.Equals("Unknown") == false && 
                Item.ProcessPath.Equals("<no path>") == false &&
                _userLogStorage.AddUserLog(Item) == false)
            {
                DeveloperLog.LogError(
                    "BUG: Failed to store into user log.  This could be due to a missing 'SQLEntryKey' key.");
            }
        }

        internal static void ClearUserLog()
        {
            _userLogStorage.ClearAll();
        }

        /// <summary>
        /// Each read queries storage again and returns a new read-only copy. A failure is logged
        /// and gives an empty collection instead of an exception.
        /// </summary>
        internal static ReadOnlyCollection<CommandLineItem> CommandLinesItems
        {
            get
            {
                ReadOnlyCollection<CommandLineItem> retVal;
                try
                {
                    retVal = (_commandlineStorage.GetAllCommandLines().ToList()).AsReadOnly();
                }
                catch (Exception ex)
                {
                    DeveloperLog.LogError("Exception during " +
                                          "SqlCommandLinesItems.GetAllCommandLines: " + ex.Message +
                                          " Stack trace: " + ex.StackTrace);
                    retVal = new List<CommandLineItem>().AsReadOnly();
                }
                return retVal;
            }
        }

        /// <summary>
        /// Return the CommandLine column only of the allowed command lines.
        /// </summary>
        internal static System.Collections.Generic.List<string> GetAllowCommandLinesOnly()
        {
            System.Collections.Generic.List<string> retVal;
            try
            {
                retVal = _commandlineStorage.GetAllowCommandLinesOnly();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception during " +
                                      "SqlCommandLinesItems.GetAllowCommandLinesOnly: " + ex.Message +
                                      " Stack trace: " + ex.StackTrace);
                // On failure, callers get an empty list rather than null, so they can iterate the
                // result without a check.
                retVal = new System.Collections.Generic.List<string>();
            }
            return retVal;
        }

        /// <summary>
        /// Any exception from building the engine is logged and swallowed, so startup goes on
        /// without it.
        /// </summary>
        internal static void LoadCommandLineItems()
        {
            try
            {
                CommandLineHandler.EnsureDedupEngineBuilt();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Failed trying to load command line items: " + ex.Message + " " +
                                      "Stack trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Stores or updates a command-line rule unless one of the filters below rejects it. All
        /// errors are logged, not thrown.
        /// </summary>
        internal static void UpdateCommandLine(string CommandLine, string Action, string ProcessPath,
            string ParentProcessPath, int SiriusLLMResult)
        {
            try
            {
                if (string.IsNullOrEmpty(CommandLine))
                {
                    return;
                }
                // Text containing these markers, or equal to the placeholder values, is not
                // stored; every check is case-sensitive.
                if (CommandLine.Contains("+Allowed"))
                {
                    return;
                }

                if (CommandLine.Contains("+Hash: "))
                {
                    return;
                }

                if (CommandLine.Equals("Unknown"))
                {
                    return;
                }

                if (CommandLine.Equals("<no path>"))
                {
                    return;
                }

                // Null paths are turned into empty strings so the stored item never carries null
                // for them.
                if (ProcessPath == null)
                    ProcessPath = string.Empty;
                if (ParentProcessPath == null)
                    ParentProcessPath = string.Empty;

                //Dont handle command lines that are part of the excluded vulnerable apps list
                if (LocalSettings._WindowsExludedVulnerableAppsList != null)
                {
                    // A command line containing any non-empty entry of the excluded list is
                    // ignored. For example, an entry "foo.exe" excludes "c:\x\foo.exe -run".
                    foreach (string item in LocalSettings._WindowsExludedVulnerableAppsList)
                    {
                        if (!String.IsNullOrEmpty(item) && CommandLine.Contains(item))
                        {
                            return;
                        }
                    }
                }

                // A command line already covered by a wildcard rule with the same action is not stored again
                try
                {
                    foreach (CommandLineItem existingItem in _commandlineStorage.GetAllCommandLines())
                    {
                        if (existingItem == null)
                        {
                            continue;
                        }
                        // A rule counts as covering the line only if it is a wildcard, matches the
                        // text, and has an action exactly equal to `Action`. A wildcard with a
                        // different action does not stop the store.
                        if (existingItem.IsWildcard
                            && existingItem.IsWildcardMatch(CommandLine)
                            && existingItem.Action != null
                            && existingItem.Action.Equals(Action))
                        {
                            return;
                        }
                    }
                }
                catch
                {
                }

                _commandlineStorage.UpdateCommandLine(new CommandLineItem(
                    CommandLine,
                    Action,
                    ProcessPath,
                    ParentProcessPath,
                    SiriusLLMResult,
                    String.Empty,
                    String.Empty,
                    String.Empty));
                // Every successful write is followed by this call so the handler's dedup data is
                // marked as out of date with storage.
                CommandLineHandler.MarkDedupEngineDirty();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception during " +
                                      "UpdateCommandLine_CmdLines: " + ex.Message + " Stack trace: " +
                                      ex.StackTrace);
            }
        }

        internal static void UpdateCommandLineAction(string commandLine, string oldAction, string newAction, string processPath, string parentProcessPath)
        {
            try
            {
                // The item carries the old action and a score of 0, while the new action goes as a
                // separate argument; the three empty strings fill the remaining fields.
                _commandlineStorage.UpdateAction(new CommandLineItem(
                                commandLine,
                                oldAction,
                                processPath,
                                parentProcessPath,
                                0,
                                String.Empty,
                                String.Empty,
                                String.Empty
                                ), newAction);
                CommandLineHandler.MarkDedupEngineDirty();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception during " +
                                      "UpdateCommandLineAction: " + ex.Message + " Stack trace: " +
                                      ex.StackTrace);
            }
        }

        /// <summary>
        /// Replaces a stored command line with a new one.
        /// </summary>
        internal static void ReplaceCommandLine(CommandLineItem oldCmd, CommandLineItem newCmd)
        {
            try
            {
                // A null old item, or one with no action or command line, ends the call before
                // anything is changed or marked dirty. `newCmd` is not checked here.
                if (oldCmd == null || String.IsNullOrEmpty(oldCmd.Action) || String.IsNullOrEmpty(oldCmd.CommandLine))
                {
                    return;
                }

                // With no storage in place the replace is skipped, but the dedup engine is still
                // marked dirty.
                CommandLineStorage commandLineStorage = _commandlineStorage;
                if (commandLineStorage != null)
                {
                    commandLineStorage.ReplaceCommandLine(oldCmd, newCmd);
                }
                CommandLineHandler.MarkDedupEngineDirty();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception during " +
                                      "ReplaceCommandLine: " + ex.Message + " Stack trace: " +
                                      ex.StackTrace);
            }
        }

        internal static void ResetCommandLineItems(IList<CommandLineItem> newItems)
        {
        }
    }
}
