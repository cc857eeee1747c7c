/*
 * Keeps the in-memory and persisted state for several rule sets: command-line rules, the
 * quarantine log, process rules, community rulesets and custom folders. Each of these reads or
 * writes through its storage object, and some also keep a cached list in sync with it. Load
 * methods fetch everything from storage and hand it to a matching Reset method, which replaces the
 * cached copy. The custom-folder methods share the `_restrictedFolders` and `_protectedFolders`
 * maps, and the static `_sensitiveFolders` field points at whichever map the last update or
 * removal picked. The remaining helpers classify a file path by location, by extension or by the
 * machine field in its PE header.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections.ObjectModel;

namespace CyberLock
{
    internal static partial class CurrentData
    {
        /// <summary>
        /// Removes one command-line rule from storage and then marks the command-line dedup engine
        /// dirty, so the change is seen there; any exception is logged, not rethrown.
        /// </summary>
        internal static void RemoveCommandLineItem(CommandLineItem item)
        {
            try
            {
                // A null item or an empty command line is a no-op, and the dedup engine is not
                // marked dirty in that case.
                if (item == null || string.IsNullOrEmpty(item.CommandLine)) return;
                 _commandlineStorage?.RemoveItem(item);
                CommandLineHandler.MarkDedupEngineDirty();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("RemoveCommandLineItem: " + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clear command line ruleset
        /// </summary>
        internal static void ClearCommandLine()
        {
            // Unlike RemoveCommandLineItem there is no null check on `_commandlineStorage`; a null
            // storage throws here, and the catch only logs it.
            try
            {
                _commandlineStorage.ClearAll();
                CommandLineHandler.MarkDedupEngineDirty();
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("ClearCommandLine: " + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Pass-through: the storage object builds and returns the quarantine log as a DataTable.
        /// </summary>
        internal static DataTable GetQuarantineLogTable()
        {
            return _quarantineStorage.GetQuarantineLogTable();
        }

        /// <summary>
        /// Mutates the caller's item before storing it: the fourth '|' field of ProcessPublisher is
        /// normalized. There is no try here, so a null ProcessPublisher throws to the caller.
        /// </summary>
        internal static void WriteToQuarantineLog(ProcessItem Item)
        {
            var parts = Item.ProcessPublisher.Split('|');

            // Only strings with at least four fields are touched. For example, with a fourth field
            // equal to AllowedBy or AutoAllowed it becomes AutoAllowed; with any other value, as
            // in "a|b|c|x", it becomes NotApplicable.
            if (parts.Length > 3)
            {
                parts[3] = parts[3] == Mode_library.AllowedBy || parts[3] == Mode_library.AutoAllowed
                     ? Mode_library.AutoAllowed
                     : Mode_library.NotApplicable;
            }

            // Rejoining with the same separator keeps every other field unchanged, so a string
            // with fewer than four fields is written back as it came in.
            Item.ProcessPublisher = string.Join("|", parts);
            // A false result from storage is only logged; the item keeps its rewritten publisher
            // either way.
            if (!_quarantineStorage.AddQuarantineLog(Item))
                DeveloperLog.LogError(Mode_library.MadeItQuarantineItem);
        }

        internal static void RemoveFromQuarantineLog(ProcessItem Item)
        {
            _quarantineStorage.RemoveItem(Item);
        }

        internal static void ClearQuarantineLog()
        {
            _quarantineStorage.ClearAll();
        }

        /// <summary>
        /// AsReadOnly wraps the live list rather than copying it, so callers see later Reset and
        /// Remove changes through the same object.
        /// </summary>
        internal static ReadOnlyCollection<RulesItem> RulesItems => _rulesItems.AsReadOnly();

        /// <summary>
        /// The new list starts empty, so the rules are always fetched from `_rulesStorage` and then
        /// swapped into the cache.
        /// </summary>
        internal static void LoadRulesItems()
        {
            try
            {
                List<RulesItem> newRulesItems = new List<RulesItem>();
                if (newRulesItems.Count <= 0)
                    newRulesItems = _rulesStorage.GetRules();
                // If storage returns null, AddRange throws after the cache was already cleared, so
                // the cache ends empty and the error is logged.
                ResetRulesItems(newRulesItems);
            }
            catch (Exception e)
            {
                DeveloperLog.LogError(Strings.LoadRulesetError + e.Message + "\r\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Replaces the cached rules wholesale: clear, then add in the given order, with no
        /// deduplication.
        /// </summary>
        internal static void ResetRulesItems(IList<RulesItem> newItems)
        {
            _rulesItems.Clear();
            _rulesItems.AddRange(newItems);
        }

        internal static DataTable GetAllRules()
        {
            return _rulesStorage.GetAllRulesTable();
        }

        /// <summary>
        /// Like WriteToQuarantineLog, this rewrites the fourth '|' field of the caller's item
        /// before persisting, but with different rules: AllowedBy or BlockedBy become
        /// NotApplicable, and any other value becomes AutoBlocked.
        /// </summary>
        internal static void AddCurrentRule(RulesItem Item)
        {
            var parts = Item.ProcessPublisher.Split('|');

            // For example, "p|q|r|x" is stored as "p|q|r|" followed by AutoBlocked; strings with
            // three or fewer fields are stored as given.
            if (parts.Length > 3)
            {
                parts[3] = parts[3] == Mode_library.AllowedBy || parts[3] == Mode_library.BlockedBy
                     ? Mode_library.NotApplicable
                     : Mode_library.AutoBlocked;
            }

            Item.ProcessPublisher = string.Join("|", parts);
            if (!_rulesStorage.AddRule(Item))
                DeveloperLog.LogError(Mode_library.MadeItQuarantineItem);
        }

        /// <summary>
        /// Only persists; the cached `_rulesItems` list is not touched here.
        /// </summary>
        internal static void UpdateCurrentRule(RulesItem Item)
        {
            if (!_rulesStorage.UpdateRule(Item))
                DeveloperLog.LogError(Strings.HandleQuarantineActionError);
        }

        internal static int GetCurrentRuleIndex(string Ruleset)
        {
            return _rulesStorage.GetRuleIndex(Ruleset);
        }

        /// <summary>
        /// The in-memory item is changed first, so it keeps the new index even if the storage
        /// update fails.
        /// </summary>
        internal static void UpdateCurrentRuleIndex(RulesItem item, int newIndex)
        {
            item.RuleIndex = newIndex;
            _rulesStorage.UpdateRuleIndex(item, newIndex);
        }

        /// <summary>
        /// Same order as the index update: set the field on the item, then write it to storage.
        /// </summary>
        internal static void UpdateCurrentRuleEnableRule(RulesItem item, int enabled)
        {
            item.EnableRule = enabled;
            _rulesStorage.UpdateEnableRule(item, enabled);
        }

        /// <summary>
        /// Removes the ruleset from the rule storage and the DataBinding
        /// </summary>
        /// <param name="item"></param>
        internal static void RemoveCurrentRule(RulesItem item)
        {
            // Drops the rule from the cached list first, then from storage; exceptions from either
            // are logged only.
            try
            {
                if (item == null || string.IsNullOrEmpty(item.Ruleset) || _rulesItems == null)
                    return;

                // Matching needs both the ruleset name (compared case-insensitively) and the same
                // RuleIndex. Every cached entry that matches is removed, and null entries or
                // entries with an empty ruleset are skipped.
                _rulesItems.RemoveAll(x => x != null &&
                    !string.IsNullOrEmpty(x.Ruleset) &&
                    x.Ruleset.Equals(item.Ruleset, StringComparison.OrdinalIgnoreCase) &&
                    x.RuleIndex == item.RuleIndex);

                // A null `_rulesStorage` is skipped, so in that case only the cache changes.
                _rulesStorage?.RemoveRule(item);
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("RemoveCurrentRule: " + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears persisted rules only; `_rulesItems` keeps its entries until the next load or
        /// reset.
        /// </summary>
        internal static void ClearRules()
        {
            _rulesStorage.ClearAll();
        }

        internal static ReadOnlyCollection<string> CommunityRulesestList => CommunityRulesets.AsReadOnly();

        /// <summary>
        /// Empties the cached community list and then calls the SQL fetch; exceptions from either
        /// step are logged with the load-error prefix.
        /// </summary>
        internal static void LoadCommunityRulesets()
        {
            try
            {
                CommunityRulesets.Clear();
                var Item = SQL.GetCommunityRulesetsFromElneNorSQLDatabase();
            }
            catch (Exception e)
            {
                DeveloperLog.LogError(Strings.LoadCommunityRulesetError + e.Message + "\r\n" + e.StackTrace);
            }
        }
        /// <summary>
        /// Replaces the community ruleset names wholesale, in the given order.
        /// </summary>
        internal static void ResetCommunityRulesets(IList<string> newItems)
        {
            CommunityRulesets.Clear();
            CommunityRulesets.AddRange(newItems);
        }

        /// <summary>
        /// Builds a new list on every read: restricted folders first, then protected ones, each in
        /// reverse of its stored order. Callers therefore get a snapshot that later updates do not
        /// change.
        /// </summary>
        internal static ReadOnlyCollection<CustomFoldersItem> CustomFoldersItems =>
        (_restrictedFolders.Values.Reverse().Concat(_protectedFolders.Values.Reverse())).ToList().AsReadOnly();

        /// <summary>
        /// The list starts empty, so folders are always read from storage; an empty or null result
        /// makes ResetCustomFoldersItems seed the default folders.
        /// </summary>
        internal static void LoadCustomFolderItems()
        {
            try
            {
                var newItems = new List<CustomFoldersItem>();
                if (newItems.Count <= 0)
                    newItems = _customFoldersStorage.GetAllCustomFolders();
                ResetCustomFoldersItems(newItems);
            }
            catch (Exception e)
            {
                DeveloperLog.LogError(Strings.LoadCustomFolderError + e.Message + Strings.LoadCustomFolderError + e.StackTrace);
            }
        }

        /// <summary>
        /// Seeds the default entries through UpdateCustomFolder, so each default is written to
        /// storage as well as to the maps. The key is the lower-cased path, and the original casing
        /// is passed as the last argument.
        /// </summary>
        private static void OnNewCustomFolderDo()
        {
            List<string> defaultFolders = new List<string>()
            {
                @"C:\Program Files\Standard Notes\Standard Notes.exe"
            };

            foreach (string folder in defaultFolders)
            {
                UpdateCustomFolder(new CustomFoldersItem(
                    Mode_library.userProtectedMode,
                    Mode_library.allowedCustomAction,
                    folder.ToLower(),
                    Mode_library.allowedExtension,
                    folder));
            }

        }

        /// <summary>
        /// Upsert: picks the map by Mode, removes any entry with the same Path, adds the new one
        /// and persists it. An empty Path is ignored.
        /// </summary>
        internal static void UpdateCustomFolder(CustomFoldersItem CustomFolder)
        {
            try
            {
                if (string.IsNullOrEmpty(CustomFolder.Path))
                    return;

                // Only allowedMode and deniedMode are accepted here. Any other mode throws inside
                // the try, so it is logged and nothing is stored.
                if (CustomFolder.Mode.Equals(Mode_library.allowedMode))
                {
                    _sensitiveFolders = _restrictedFolders;
                }
                else if (CustomFolder.Mode.Equals(Mode_library.deniedMode))
                {
                    _sensitiveFolders = _protectedFolders;
                }
                else
                    throw new ArgumentException(Mode_library.badMode + CustomFolder.Mode);

                // Removing before adding lets the same path be written again without a
                // duplicate-key error, replacing the old entry.
                _sensitiveFolders.Remove(CustomFolder.Path);
                _sensitiveFolders.Add(CustomFolder.Path, CustomFolder);
                // Storage is written after the map, so if this call throws, the map already holds
                // the new entry.
                _customFoldersStorage.UpdateCustomFolders(CustomFolder);
            }
            catch (Exception e)
            {
                DeveloperLog.LogError(Strings.updateCustomFolderError + e.Message + Strings.updateCustomFolderError + e.StackTrace);
            }

        }

        /// <summary>
        /// Removes every entry under the given folder but keeps the folder's own entry, from both
        /// storage and the selected map.
        /// </summary>
        internal static void RemoveCustomSubFolder(CustomFoldersItem CustomFolder)
        {
            /// Checks if a custom folder or subbranch is present and if it is, removes it from the RulesStorage and the SelectedList

            string path;
            KeyValuePair<string, CustomFoldersItem> parentFolder;
            var itemsToRemove = new List<int>();

            // The mode check sits outside the try, so an unknown mode throws an ArgumentException
            // to the caller instead of being logged.
            if (CustomFolder.Mode.Equals(Mode_library.allowedMode))
            {
                _sensitiveFolders = _restrictedFolders;
            }
            else if (CustomFolder.Mode.Equals(Mode_library.deniedMode))
            {
                _sensitiveFolders = _protectedFolders;
            }
            else
            {
                throw new ArgumentException(Mode_library.badMode + CustomFolder.Mode);
            }

            try
            {
                for (int i = 0; i <= _sensitiveFolders.Count - 1; i++)
                {
                    parentFolder = _sensitiveFolders.ElementAt(i);
                    path = parentFolder.Key;
                    
                    // This is a plain string prefix test, which is case-sensitive. For example,
                    // with Path "c:\a" and keys "c:\a", "c:\a\b" and "c:\ab", indexes 1 and 2 are
                    // collected and "c:\a" itself stays.
                    if (path.StartsWith(CustomFolder.Path) && (!path.Equals(CustomFolder.Path)))
                    {
                        itemsToRemove.Add(i);
                    }
                }
                // The indexes need to be sorted reversely so that removing a list element
                // doesn't affect the subsequent indexes still being removed.
                itemsToRemove.Reverse(); 

                // Each entry is removed from storage first, by looking it up at the same index,
                // and then from the map.
                foreach (int index in itemsToRemove)
                {
                    _customFoldersStorage.RemoveItem(_sensitiveFolders.ElementAt(index).Value);
                    _sensitiveFolders.RemoveAt(index);
                }
            }
            catch (Exception e)
            {
                DeveloperLog.LogError(Strings.RemoveSubFolderError + e.Message + Strings.RemoveSubFolderError + e.StackTrace);
            }
        }

        /// <summary>
        /// Both maps are cleared before loading, so the previous contents never survive a reset.
        /// </summary>
        internal static void ResetCustomFoldersItems(IList<CustomFoldersItem> newItems)
        {
            _restrictedFolders.Clear();
            _protectedFolders.Clear();
            // With no items, the defaults are seeded and persisted instead; this also happens
            // after ClearCustomFolders.
            if (newItems == null || newItems.Count == 0)
            {
                OnNewCustomFolderDo();
                return;
            }
            // We process items by mode and ignore CustomActions to prevent causing
            // issues with restricted options, the settings will apply to Custom Folders
            // we just need to make sure we've got the list set up properly.
            foreach (CustomFoldersItem customFolderItem in newItems.Where(i => i.Mode.Equals(Mode_library.userProtectedMode)))
            {
                // Items are split by mode: userProtectedMode goes to the restricted map and
                // communityProtectedMode to the protected map. Items with any other mode are
                // dropped, and a duplicate Path makes Add throw to the caller.
                _restrictedFolders.Add(customFolderItem.Path, customFolderItem);
            }
            foreach (CustomFoldersItem customFolderItem in newItems.Where(i => i.Mode.Equals(Mode_library.communityProtectedMode)))
            {
                _protectedFolders.Add(customFolderItem.Path, customFolderItem);
            }
        }

        /// <summary>
        /// Storage is cleared first, then the maps are reset with an empty list, which seeds and
        /// persists the default folders again.
        /// </summary>
        internal static void ClearCustomFolders()
        {
            _customFoldersStorage.ClearAll();
            ResetCustomFoldersItems(new List<CustomFoldersItem>());
        }

        /// <summary>
        /// Unknown is only returned when custom folders are disabled; the main overload turns an
        /// enabled but unmatched lookup into Allow or Block.
        /// </summary>
        internal enum CustomFolderDecision { Unknown, Allow, Block }
        /// <summary>
        /// The overloads without a mode use CurrentData.Mode, and all of them end in the
        /// string-and-mode overload.
        /// </summary>
        internal static CustomFolderDecision GetCustomFolderDecision(ProcessItem process)
        {
            return GetCustomFolderDecision(process.ProcessPath);
        }

        internal static CustomFolderDecision GetCustomFolderDecision(string processPath)
        {
            return GetCustomFolderDecision(processPath, CurrentData.Mode);
        }

        internal static CustomFolderDecision GetCustomFolderDecision(ProcessItem process, VSMode originalMode)
        {
            return GetCustomFolderDecision(process.ProcessPath, originalMode);
        }
        internal static CustomFolderDecision GetCustomFolderDecision(string processPath, VSMode originalMode)
        {
            var Decision = CustomFolderDecision.Unknown;
            // The current mode is mapped to the folder mode that entries must carry to count in
            // this lookup.
            var selectedListed = CustomFolderProtectedMode(originalMode);

            // With custom folders turned off in LocalSettings, the answer is Unknown and no entry
            // is examined.
            if (LocalSettings._EnableCustomFolders)
            {
                foreach (CustomFoldersItem path in CustomFoldersItems)
                {
                    // An entry matches only when the process path starts with its Path
                    // (case-sensitive), its Extensions equal allExtensions and its Mode equals the
                    // mapped mode.
                    if (processPath.StartsWith(path.Path) &&
                        path.Extensions.Equals(Mode_library.allExtensions) &&
                        path.Mode.Equals(selectedListed)
                       )
                    {
                        // The first matching entry decides, in CustomFoldersItems order. If its
                        // action is neither denied nor allowed, the loop still stops and the
                        // decision stays Unknown.
                        if (path.Action.Equals(Mode_library.deniedCustomAction))
                        {
                            Decision = CustomFolderDecision.Block;
                        }
                        if (path.Action.Equals(Mode_library.allowedCustomAction))
                        {
                            Decision = CustomFolderDecision.Allow;
                        }
                        break;
                    }
                }
            }
            else
            {
                return CustomFolderDecision.Unknown;
            }

            // Fallback when nothing decided: if the mapped mode is deniedMode the process is
            // allowed, otherwise it is blocked. For example, with no matching entry and a mapped
            // mode of deniedMode, the result is Allow.
            if (Decision == CustomFolderDecision.Unknown)
            {
                if (selectedListed.Equals(Mode_library.deniedMode))
                {
                    return CustomFolderDecision.Allow;
                }

                return CustomFolderDecision.Block;
            }

            return Decision;
        }

        /// <summary>
        /// Lower-cases the path with the current culture and tests three prefixes, so
        /// `allUsersProfile` and `userProfileAppData` only match if they are lower-case. A null
        /// path throws.
        /// </summary>
        internal static bool IsProcessInAppDataOrProgramData(string FilePath)
        {
            if (FilePath.ToLower().StartsWith(allUsersProfile) ||
                FilePath.ToLower().StartsWith(userProfileAppData) ||
                FilePath.ToLower().StartsWith(@"c:\programdata\"))
                return true;

            return false;
        }

        /// <summary>
        /// An index of 1 for ":\" means a drive-letter rooted path. For example, "d:\tools\x.exe"
        /// returns true, while a UNC path or a path under one of the three excluded prefixes
        /// returns false.
        /// </summary>
        internal static bool IsProcessInSafeUserSpace(string FilePath)
        {
            // Allowed location like c:/temp or d:/foo.exe
            if (FilePath.ToLower().IndexOf(@":\") == 1 &&
                !FilePath.ToLower().StartsWith(allUsersProfile) &&
                !FilePath.ToLower().StartsWith(userProfileAppData) &&
                !FilePath.ToLower().StartsWith(@"c:\programdata\"))
                return true;

            return false;
        }

        /// <summary>
        /// Empty or whitespace input is false. GetFullPath resolves relative parts and ".."
        /// segments before the lower-case prefix checks, so "c:\x\..\program files" is judged by
        /// its resolved form.
        /// </summary>
        internal static bool IsProgramFilesProcess(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            try
            {
                // Canonicalize
                string full = System.IO.Path.GetFullPath(filePath).ToLowerInvariant();

                // 1) Prefix check (e.g., "c:\program files\..." or "c:\program files (x86)\...")
                if (full.StartsWith(ForbiddenPathPrefix) || full.StartsWith(ForbiddenPathSuffix))
                    return true;

                // 2) Suffix check (e.g., "d:\program files\..." or "e:\program files (x86)\...")
                string[] suffixes = RForbiddenFoldersSystemRoot;
                // Unlike the prefix tests, this matches the configured fragments anywhere in the
                // full path.
                for (int i = 0; i < suffixes.Length; i++)
                {
                    if (full.Contains(suffixes[i]))
                        return true;
                }
            }
            catch (Exception)
            {
                // If path parsing fails, be conservative:
                return false;
            }

            return false;
        }

        /// <summary>
        /// Same shape as IsProgramFilesProcess: normalize, lower-case, then prefix tests. Any parse
        /// error returns false.
        /// </summary>
        internal static bool IsSystemProcess(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            try
            {
                // Normalization first means a relative path is judged by where it resolves against
                // the current directory.
                string full = System.IO.Path.GetFullPath(filePath).ToLowerInvariant();

                // 1) Windows root
                if (full.StartsWith(AllUsersPathPrefix))
                    return true;

                // 2) C:\System\
                if (full.StartsWith(AllUsersPathSuffix))
                    return true;

                // 3) Known Windows shell subfolders
                for (int i = 0; i < RForbiddenFoldersAllUsersProfile.Length; i++)
                {
                    var pat = RForbiddenFoldersAllUsersProfile[i];
                    if (full.StartsWith(pat))
                        return true;
                }
            }
            catch (Exception)
            {
                // Keep conservative on parse errors
                return false;
            }

            return false;
        }

        /// <summary>
        /// True only when the path passes IsProgramFilesProcess and the process name itself is not
        /// in the set consulted by IsParsableCommandLine.
        /// </summary>
        internal static bool IsProcessInAllowedProgramFilesPath(ProcessItem newProcess)
        {
            if (IsProgramFilesProcess(newProcess.ProcessPath) &&
                        !IsParsableCommandLine(newProcess.ProcessName))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Same rule as the Program Files check, but using IsSystemProcess for the location.
        /// </summary>
        internal static bool IsProcessInAllowedWindowsPath(ProcessItem newProcess)
        {
            if (IsSystemProcess(newProcess.ProcessPath) &&
                        !IsParsableCommandLine(newProcess.ProcessName))
                return true;
            else
                return false;
        }

        // ---------- Main checks ----------

        internal static bool IsExecutablePath(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            // GetExtension returns the extension with its leading dot, for example ".exe" for
            // "c:\a\b.exe", and an empty string when there is none; empty never matches.
            var ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && ExecutableExtensions.Contains(ext);
        }

        /// <summary>
        /// Same pattern as IsExecutablePath, checked against ScriptExtensions.
        /// </summary>
        internal static bool IsScriptExtension(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            var ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && ScriptExtensions.Contains(ext);
        }

        /// <summary>
        /// Same pattern, but the set consulted is InstallerExtensions.
        /// </summary>
        internal static bool IsMacroExtension(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            var ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && InstallerExtensions.Contains(ext);
        }

        /// <summary>
        /// Same pattern, checked against ArchiveExtensions.
        /// </summary>
        internal static bool IsSignableFileType(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            var ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && ArchiveExtensions.Contains(ext);
        }

        /// <summary>
        /// Same pattern, checked against DocumentExtensions.
        /// </summary>
        internal static bool IsCatSigFileType(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            var ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && DocumentExtensions.Contains(ext);
        }

        /// <summary>
        /// Tests the whole name against MacroDocumentExtensions, not an extension taken from it.
        /// </summary>
        internal static bool IsParsableCommandLine(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return false;

            return MacroDocumentExtensions.Contains(name);
        }

        /// <summary>
        /// Checks if a file is just a general executable file by just it's extension type.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        internal static bool IsElneNorFileType(string filePath)
        {
            // Returns true exactly when the file's extension is in `elneNorFileTypes`; no file
            // content is read.
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            var ext = System.IO.Path.GetExtension(filePath);
            if (string.IsNullOrEmpty(ext) || !elneNorFileTypes.Contains(ext))
                return false; // extension not in our allow/deny set

            return true;
        }

        /// <summary>
        /// Returns 0 when the file is missing, shorter than 64 bytes, unreadable or of an unlisted
        /// machine type. Otherwise it returns 1 to 4 as mapped in the switch below.
        /// </summary>
        internal static int GetMachineType(string filePath)
        {
            byte[] databuffer;
            int bytesRead, peHeader;
            ushort magic;

            if (!System.IO.File.Exists(filePath))
                return 0;
            try
            {
                // The share flags let the file be opened while other processes are writing to it
                // or deleting it.
                using (var fs = new System.IO.FileStream(
                    filePath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read,
                    System.IO.FileShare.ReadWrite | System.IO.FileShare.Delete))
                {
                    // Ensure fair sample size
                    if (fs.Length < 64)
                        return 0;

                    // Only the first 4096 bytes are read, so a PE header that starts beyond the
                    // read bytes yields 0.
                    databuffer = new byte[4096];
                    bytesRead = fs.Read(databuffer, 0, databuffer.Length);
                    if (bytesRead < 64)
                        return 0;

                    // Offset 0x3C of the DOS header holds the file offset of the PE header.
                    peHeader = BitConverter.ToInt32(databuffer, 0x3C);
                    // The bound makes sure the two machine bytes at header+4 and header+5 lie
                    // inside the bytes read. For example, with a header at 0x80, the value is read
                    // at 0x84.
                    if (peHeader < 0 || peHeader + 0x06 > bytesRead)
                        return 0;

                    // Machine field of the COFF header, which follows the 4-byte "PE\0\0"
                    // signature; 0x8664 maps to 2.
                    magic = BitConverter.ToUInt16(databuffer, peHeader + 0x04);
                    switch (magic)
                    {
                        case 0x014C:   // IMAGE_FILE_MACHINE_I386
                            return 1;            // x86
                        case 0x8664:   // IMAGE_FILE_MACHINE_AMD64
                            return 2;            // x64
                        case 0x01C0:   // IMAGE_FILE_MACHINE_ARM
                        case 0x01C4:   // IMAGE_FILE_MACHINE_ARMNT
                            return 3;            // ARM
                        case 0xAA64:   // IMAGE_FILE_MACHINE_ARM64
                            return 4;            // ARM64
                        default:
                            return 0;
                    }
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }


        /// <summary>
        /// Extension check against the same `elneNorFileTypes` set as IsElneNorFileType; it does
        /// not open the file.
        /// </summary>
        internal static bool IsPortableExecutable(string filePath)
        {

            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            var ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && elneNorFileTypes.Contains(ext);
        }

        /// <summary>
        /// Extension-only membership test against SiriusExtensionSet; the file is not read.
        /// </summary>
        internal static bool IsSiriusFileTypeExtensionOnly(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            var ext = System.IO.Path.GetExtension(filePath);
            if (string.IsNullOrEmpty(ext))
                return false;

            return SiriusExtensionSet.Contains(ext);
        }
        /// <summary>
        /// True if the extension is in either `elneNorFileTypes` or ScriptExtensions.
        /// </summary>
        internal static bool IsSiriusFileType(string filePath)
        {
            return IsElneNorFileType(filePath) || IsScriptExtension(filePath);
        }
        /// <summary>
        /// Same extension pattern, checked against IgnoredExtensions.
        /// </summary>
        internal static bool IsAllowedBySignatureOnlyFileType(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            var ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && IgnoredExtensions.Contains(ext);
        }
    }
}
