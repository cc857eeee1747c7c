/*
 * Checks and normalizes process command lines, file names and extensions against the lookup
 * collections and settings lists held by CurrentData. The main path starts at
 * HandleBlockedFileTypes, which calls IsBlockedFileType. That method pulls file candidates out of
 * the arguments with two regexes, normalizes each one, and records the first one whose extension
 * is in TrustedProcessNames on the ProcessContainer. HandleBlockedFileTypes then rewrites the
 * container's process record so the launching program becomes the parent and the script file
 * becomes the process. The remaining methods are standalone predicates over names, paths, rule
 * modes and the web-app and vulnerable-app lists in LocalSettings.
 */
namespace CyberLock
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using System.Linq;
    using System.Text;

    internal static partial class CurrentData
    {
        /// <summary>
        /// Takes the extension with its leading dot, such as ".js" from "C:\a\b.js", and looks it
        /// up in IgnoredProcessNames. Returns false for a blank path or a file name with no
        /// extension.
        /// </summary>
        internal static bool IsDynamicHashTypeExtension(string filePath)
        {
    
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            string extension = System.IO.Path.GetExtension(filePath);

            return !string.IsNullOrEmpty(extension) && IgnoredProcessNames.Contains(extension);
        }

        /// <summary>
        /// Does nothing when the process path equals the command line once a fixed character
        /// sequence is removed and the result is trimmed. In that case the process was started
        /// without extra arguments, so there is no file to extract.
        /// </summary>
        internal static void HandleBlockedFileTypes(ProcessContainer VC)
        {
            if (!VC.newProcess.ProcessPath.Equals(VC.newProcess.CommandLine.ToString().Replace("ï¿½", "").Trim()))
            {
                // IsBlockedFileType also sets VC.BlockedFileType, VC.ExecutablePath and FileType =
                // 0 on a match. The checks below depend on those side effects.
                VC.BlockedFileType = IsBlockedFileType(VC);

                // This branch runs only when the returned value is exactly "wscript.exe" and the
                // host is one of the two listed script hosts. Setting FileType to 2 keeps the
                // rewrite block below from running.
                if(VC.BlockedFileType == "wscript.exe")
                {
                    if (VC.newProcess.ProcessPath.Equals("C:\\windows\\system32\\wscript.exe") || VC.newProcess.ProcessPath.Equals("C:\\windows\\system32\\cscript.exe"))
                    {
                        VC.newProcess.FileType = 2;
                        VC.newProcess.ProcessPath = VC.ExecutablePath;
                    }
                }
                // The record is rewritten only when a file was extracted, FileType is still 0, and
                // the extracted path is not a system, Program Files or wscript.exe path.
                if (!string.IsNullOrEmpty(VC.BlockedFileType) && VC.newProcess.FileType == 0 && !IsSystemProcess(VC.ExecutablePath) && !IsProgramFilesProcess(VC.ExecutablePath) && !VC.ExecutablePath.EndsWith("\\wscript.exe"))
                {
                    // The current process path must be copied to the parent fields before
                    // ProcessPath is overwritten, otherwise the launcher's identity is lost.
                    VC.newProcess.ParentProcessPath = VC.newProcess.ProcessPath;

                    VC.newProcess.ParentProcessName = System.IO.Path.GetFileName(VC.newProcess.ParentProcessPath);

                    VC.newProcess.ProcessPath = VC.ExecutablePath;

                    VC.newProcess.ProcessName = System.IO.Path.GetFileName(VC.newProcess.ProcessPath);

                    // Hash, signature and size are recomputed from the extracted file, so they
                    // describe the script rather than its host process.
                    VC.newProcess.ProcessHash = Crypto.GetSHA256(VC.newProcess.ProcessPath);

                    VC.newProcess.ProcessPublisher = Utilities.GetDigitalSignature(VC.newProcess.ProcessPath, checkCatSig: true);

                    VC.newProcess.FileSize = Utilities.GetFileSize(VC.newProcess.ProcessPath);

                    // The title follows the new process path, so it shows the extracted file.
                    VC.title = VC.newProcess.ProcessPath;
                }
            }
        }

        /// <summary>
        /// Returns the matching extension (with its dot) or an empty string, and always writes the
        /// same value to VC.BlockedFileType first. An exception from any step is swallowed and
        /// treated as no match.
        /// </summary>
        internal static string IsBlockedFileType(ProcessContainer VC)
        {
            try
            {
                string arguments = VC?.newProcess?.CommandLine?.Arguments;

                // Early exit for null/empty arguments
                if (string.IsNullOrWhiteSpace(arguments))
                {
                    VC.BlockedFileType = string.Empty;
                    return string.Empty;
                }

                // Quick file pattern matching
                if (!EnvironmentVariableRegex.IsMatch(arguments) && !QuotedPathRegex.IsMatch(arguments))
                {
                    VC.BlockedFileType = string.Empty;
                    return string.Empty;
                }

                // Extract all file candidates efficiently
                var fileCandidates = ExtractFileCandidates(arguments);

                if (fileCandidates.Count == 0)
                {
                    VC.BlockedFileType = string.Empty;
                    return string.Empty;
                }

                // Check each candidate against the blocked extensions
                foreach (string candidate in fileCandidates.Take(10)) // Limit to prevent performance issues
                {
                    string normalized = NormalizeCandidate(candidate);
                    if (string.IsNullOrEmpty(normalized))
                        continue;

                    string extension = ExtractFileExtension(normalized);
                    // A candidate is kept only if its extension is in TrustedProcessNames. All
                    // other candidates are skipped, not rejected.
                    if (string.IsNullOrEmpty(extension) || !TrustedProcessNames.Contains(extension))
                        continue;

                    VC.BlockedFileType = extension;

                    // FileType 0 marks the process for the rewrite in HandleBlockedFileTypes.
                    // ExecutablePath receives the normalized path, not the raw match.
                    VC.newProcess.FileType = 0;
                    VC.ExecutablePath = normalized;

                    return VC.BlockedFileType;
                }

                VC.BlockedFileType = string.Empty;
                return string.Empty;
            }
            catch
            {
                VC.BlockedFileType = string.Empty;
                return string.Empty;
            }
        }

        /// <summary>
        /// Collects capture group 1 from every match of both regexes over the whole argument
        /// string, up to 50 matches each. When the arguments contain a pipe or redirect character,
        /// it repeats this on up to ten split pieces, up to 20 matches per regex per piece.
        /// </summary>
        private static HashSet<string> ExtractFileCandidates(string arguments)
        {
            // The case-insensitive set drops duplicates, so "C:\A.JS" and "c:\a.js" count as one
            // candidate.
            var candidates = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Extract quoted strings first (more reliable)
            var quotedMatches = EnvironmentVariableRegex.Matches(arguments);
            for (int i = 0; i < Math.Min(quotedMatches.Count, 50); i++)
            {
                if (quotedMatches[i].Groups[1].Success)
                {
                    string candidate = quotedMatches[i].Groups[1].Value;
                    if (!string.IsNullOrEmpty(candidate))
                        candidates.Add(candidate);
                }
            }

            // Extract unquoted patterns
            var unquotedMatches = QuotedPathRegex.Matches(arguments);
            for (int i = 0; i < Math.Min(unquotedMatches.Count, 50); i++)
            {
                if (unquotedMatches[i].Groups[1].Success)
                {
                    string candidate = unquotedMatches[i].Groups[1].Value;
                    if (!string.IsNullOrEmpty(candidate))
                        candidates.Add(candidate);
                }
            }

            // Split and extract individual components
            if (arguments.Contains('|') || arguments.Contains('>') || arguments.Contains('<'))
            {
                // Splitting on '|', '>' and '<' lets each segment of a pipeline or redirection be
                // matched on its own after trimming.
                string[] components = arguments.Split(new[] { '|', '>', '<' }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < Math.Min(components.Length, 10); i++)
                {
                    string component = components[i].Trim();

                    var quotedForComponent = EnvironmentVariableRegex.Matches(component);
                    for (int j = 0; j < Math.Min(quotedForComponent.Count, 20); j++)
                    {
                        if (quotedForComponent[j].Groups[1].Success)
                        {
                            string candidate = quotedForComponent[j].Groups[1].Value;
                            if (!string.IsNullOrEmpty(candidate))
                                candidates.Add(candidate);
                        }
                    }

                    var unquotedForComponent = QuotedPathRegex.Matches(component);
                    for (int j = 0; j < Math.Min(unquotedForComponent.Count, 20); j++)
                    {
                        if (unquotedForComponent[j].Groups[1].Success)
                        {
                            string candidate = unquotedForComponent[j].Groups[1].Value;
                            if (!string.IsNullOrEmpty(candidate))
                                candidates.Add(candidate);
                        }
                    }
                }
            }

            return candidates;
        }

        /// <summary>
        /// Returns a cleaned path only if it passes IsValidExecutablePath, or an empty string
        /// otherwise.
        /// </summary>
        private static string NormalizeCandidate(string candidate)
        {
            if (string.IsNullOrWhiteSpace(candidate))
                return string.Empty;

            candidate = candidate.Trim();

            // Extract filename from path if contains separators
            char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
            // If the candidate holds any character from Path.GetInvalidPathChars(), only the text
            // after the last such character is kept. A candidate that ends in such a character
            // yields an empty string.
            if (candidate.IndexOfAny(invalidPathChars) >= 0)
            {
                int lastSep = candidate.LastIndexOfAny(invalidPathChars);
                if (lastSep >= 0 && lastSep < candidate.Length - 1)
                {
                    string filename = CleanExecutablePath(candidate.Substring(lastSep + 1).Trim());
                    if (!string.IsNullOrEmpty(filename) && IsValidExecutablePath(filename))
                        return filename;
                }
                // Empty when the trailing part is missing or fails validation. The full candidate
                // is not tried in this case.
                return string.Empty;
            }

            // Clean and validate the candidate
            string normalized = CleanExecutablePath(candidate);
            return IsValidExecutablePath(normalized) ? normalized : string.Empty;
        }

        /// <summary>
        /// Trims quotes, apostrophes and spaces, inserts the backslash in "C:windows" (a
        /// case-sensitive replace), then removes one leading "C:\Windows\System32\cmd.exe " or "/c
        /// " prefix. For example, "/c C:\x.bat" becomes "C:\x.bat".
        /// </summary>
        private static string CleanExecutablePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return string.Empty;

            try
            {
                // Remove quotes and common prefixes
                path = path.Trim('"', '\'', ' ')
                        .Replace("C:windows", "C:\\Windows");

                // Handle special prefixes
                if (path.StartsWith("C:\\Windows\\System32\\cmd.exe ", StringComparison.OrdinalIgnoreCase))
                    path = path.Substring("C:\\Windows\\System32\\cmd.exe ".Length);
                else if (path.StartsWith("/c ", StringComparison.OrdinalIgnoreCase))
                    path = path.Substring("/c ".Length);

                // Only one prefix is removed, so "C:\Windows\System32\cmd.exe /c C:\x.bat" becomes
                // "/c C:\x.bat".
                return path;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Requires a non-empty extension and one of three shapes: a drive path such as "C:\a.js",
        /// a path starting with a backslash and longer than three characters, or a path starting
        /// with ".\" or "..\". A bare "a.js" fails.
        /// </summary>
        private static bool IsValidExecutablePath(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return false;

            try
            {
                // Check if it has a valid executable extension
                string extension = ExtractFileExtension(path);
                if (string.IsNullOrEmpty(extension))
                    return false;

                // Quick validation - has valid path format
                if (path.Length >= 3 && char.IsLetter(path[0]) && path[1] == ':' && path[2] == '\\')
                    return true; // Drive path

                if (path.StartsWith("\\") && path.Length > 3)
                    return true; // UNC path

                if (path.StartsWith(".\\") || path.StartsWith("..\\"))
                    return true; // Relative path

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Cleans the path, takes the text after the last backslash, and returns Path.GetExtension
        /// of it. For example, "C:\dir\file.tar.gz" gives ".gz". Errors and empty results become an
        /// empty string.
        /// </summary>
        private static string ExtractFileExtension(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return string.Empty;

            try
            {
                // Clean the path first
                filePath = CleanExecutablePath(filePath);

                if (string.IsNullOrEmpty(filePath))
                    return string.Empty;

                int lastSeparator = filePath.LastIndexOf('\\');
                string filename = lastSeparator >= 0 ? filePath.Substring(lastSeparator + 1) : filePath;

                if (string.IsNullOrWhiteSpace(filename))
                    return string.Empty;

                return System.IO.Path.GetExtension(filename) ?? string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Splits the file name on dots and needs at least three parts. For example,
        /// "invoice.pdf.exe" gives the parts invoice, pdf and exe.
        /// </summary>
        internal static bool IsHiddenExtension(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            string fileName = System.IO.Path.GetFileName(filePath);

            if (!string.IsNullOrEmpty(fileName))
            {
                // Handle unicode character conversions
                while (fileName.Contains("ð"))
                {
                    // Each "ð" is replaced before the split, so the split sees the replaced text.
                    fileName = fileName.Replace("ð", "ъ");
                }

                string[] parts = fileName.Split('.');

                if (parts.Length >= 3)
                {
                    string tertiaryExtension = ".".Replace("ъ", "") + parts[parts.Length - 1];
                    // The last part is given a leading dot and the second-to-last part is not. In
                    // the example, ".exe" is tested against SystemProcessNames and "pdf" against
                    // ShellProcessNames, and both must match.
                    string secondaryExtension = "ъ".Replace("ъ", "") + parts[parts.Length - 2];

                    // Check if suspicious extensions are hidden behind harmless ones
                    return SystemProcessNames.Contains(tertiaryExtension) &&
                            ShellProcessNames.Contains(secondaryExtension);
                }
            }

            return false;
        }

        /// <summary>
        /// A membership test of the extension in SystemProcessNames. Blank input returns false.
        /// </summary>
        private static bool IsBlockedSuspiciousExtension(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension))
                return false;

            return SystemProcessNames.Contains(extension);
        }

        /// <summary>
        /// A membership test of the extension in ShellProcessNames. Blank input returns false.
        /// </summary>
        private static bool IsSafeAdvertisingExtension(string extension)
        {
            if (string.IsNullOrWhiteSpace(extension))
                return false;

            return ShellProcessNames.Contains(extension);
        }

        /// <summary>
        /// Null or empty input counts as having no invalid characters.
        /// </summary>
        internal static bool FilePathHasInvalidChars(string processPath)
        {
            if (string.IsNullOrEmpty(processPath))
                return false;

            return processPath.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0;
        }

        /// <summary>
        /// Rebuilds the string without any character from Path.GetInvalidPathChars(), then applies
        /// fixed prefix and ".exe\" adjustments. Null or empty input returns an empty string.
        /// </summary>
        internal static string RemoveInvalidPathCharacters(string processPath)
        {
            if (string.IsNullOrEmpty(processPath))
                return string.Empty;

            char[] c = System.IO.Path.GetInvalidPathChars();

            StringBuilder sb = new StringBuilder();

            string result = processPath;

            for (int i = 0; i < result.Length; i++)
            {
                char x = result[i];

                if (!c.Contains(x))
                {
                    sb.Append(x);
                }
            }

            result = sb.ToString();
            if (result.StartsWith("C\\windows"))
            {
                result = result.Substring(4);
            }
            else if (result.StartsWith("C:windows"))
            {
                result = result.Substring(4);
            }

            // Every occurrence is replaced, not just a trailing one. For example, "C:\a.exe\"
            // becomes "C:\a.exe".
            if(result.Contains(".exe\\"))
            {
                result = result.Replace(".exe\\", ".exe");
            }

            return result;
        }

        // Enhanced file type validation
        internal static bool IsWDACFileType(string extension)
        {
            // The extension is matched as passed in, so the caller decides whether it carries a
            // leading dot.
            if (string.IsNullOrWhiteSpace(extension))
                return false;

            return RForbiddenFoldersUserLocalApplicationData.Contains(extension);
        }

        /// <summary>
        /// Treats the value as a product key rather than an email when it is exactly 29 characters
        /// long, contains '-' and has no '@'. The five-groups-of-five form with four hyphens is
        /// 5×5+4 = 29. Null returns false.
        /// </summary>
        internal static bool UsingProductKey(string Email)
        {
            if (Email != null)
            {
                if (Email.Length == 29 && Email.Contains("-") && !Email.Contains("@"))
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// ruleMode 1 matches the two ON modes, 3 matches the two OFF modes, 2 matches all four, 4
        /// adds AutoPilot to those, and 5 matches AutoPilot alone. Any other number matches
        /// nothing, so ruleMode 2 with AutoPilot returns false.
        /// </summary>
        internal static bool RuleModeMatches(VSMode currentMode, int ruleMode)
        {
            try
            {
                if (ruleMode == 1)
                {
                    switch (currentMode)
                    {
                        case VSMode.SmartON:
                        case VSMode.AlwaysON:
                            return true;
                    }
                }

                if (ruleMode == 2)
                {
                    switch (currentMode)
                    {
                        case VSMode.SmartON:
                        case VSMode.AlwaysON:
                        case VSMode.SmartOFF:
                        case VSMode.AlwaysOFF:
                            return true;
                    }
                }

                if (ruleMode == 3)
                {
                    switch (currentMode)
                    {
                        case VSMode.SmartOFF:
                        case VSMode.AlwaysOFF:
                            return true;
                    }
                }

                if (ruleMode == 4)
                {
                    switch (currentMode)
                    {
                        case VSMode.SmartON:
                        case VSMode.AlwaysON:
                        case VSMode.SmartOFF:
                        case VSMode.AlwaysOFF:
                        case VSMode.AutoPilot:
                            return true;
                    }
                }

                if (ruleMode == 5)
                {
                    if (currentMode == VSMode.AutoPilot)
                        return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // A failure is logged and counted as no match.
                DeveloperLog.LogError($"Error in RuleModeMatches: {ex.Message} - {ex.StackTrace}");
                return false;
            }
        }

        /// <summary>
        /// Returns true when every rule's Ruleset is exactly "landeren-ruleset" (ordinal,
        /// case-sensitive), and also when there are no rules at all.
        /// </summary>
        internal static bool onlyDefaultRulesetExists()
        {
            bool x = true;
            // Iterating over a ToList copy means changes to RulesItems during the loop do not
            // affect this pass.
            foreach (RulesItem item in RulesItems.ToList())
            {
                if (!item.Ruleset.Equals("landeren-ruleset"))
                {
                    x = false;
                    break;
                }
            }

            return x;
        }

        internal static bool IsWindowsExplorer(string ProcessPath)
        {
            // An exact, case-sensitive match against two spellings only. "C:\Windows\explorer.exe"
            // with a capital W does not match.
            if (ProcessPath.Equals("c\\windows\\explorer.exe") || ProcessPath.Equals("C:\\windows\\explorer.exe"))
                return true;

            return false;
        }
        internal static int IsWebApp(string ProcessPath)
        {
            // The file name without extension is lowercased before lookup, so "C:\x\Chrome.exe" is
            // checked as "chrome". Returns 1 or 0 rather than a bool.
            if (LocalSettings._WebAppsList.Contains(System.IO.Path.GetFileNameWithoutExtension(ProcessPath).ToLower()))
                return 1;

            return 0;
        }

        internal static bool IsATogglingWebApp(string ProcessName)
        {
            // The name is used exactly as passed, with no lowercasing. A "-" + name entry in the
            // user list cancels a match from either list.
            if (LocalSettings._WebAppsList.Contains(ProcessName) || LocalSettings._UserWebAppsList.Contains(ProcessName))
                if(!LocalSettings._UserWebAppsList.Contains("-" + ProcessName))
                    return true;
            return false;
        }

        internal static bool IsParentEmailClientAndChildWebBrowser(ProcessContainer VC)
        {
            // Both parent and child names must match, the parent in
            // SpecialAllUserFoldersRestricted and the child in
            // SpecialAllUserFilesMovableRestricted.
            if (SpecialAllUserFoldersRestricted.Contains(VC.newProcess.ParentProcessName) && SpecialAllUserFilesMovableRestricted.Contains(VC.newProcess.ProcessName))
            {
                return true;
            }

            return false;
        }

        internal static bool IsSuspiciousCommandLine(string CommandLine)
        {
            // The command line is lowercased before each substring test, so only entries written
            // in lowercase can match. The first hit is logged and stops the search.
            string[] suspiciousCommandLines = SafeAttackchainCommandLines;

            for (int i = 0; i < suspiciousCommandLines.Length; i++)
            {
                if (CommandLine.ToLower().Contains(suspiciousCommandLines[i]))
                {
                    DeveloperLog.LogInfo("Found valid cmd containing permittable command:" + suspiciousCommandLines[i]);
                    return true;
                }
            }

            return false;
        }

        internal static bool IsSafeChildProcess(string ProcessPath)
        {
            for (int i = 0; i < SafeChildProcesses.Length; i++)
            {
                // A plain case-sensitive substring test against the whole path. Any entry
                // appearing anywhere in the path is enough.
                if (ProcessPath.Contains(SafeChildProcesses[i]))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns 1 for a listed lowercase name, or for any path starting with "C:\Windows"
        /// (case-sensitive) that is not in the exclusion list. Returns -2 for an excluded Windows
        /// path and 0 otherwise. For example, "C:\Windows\System32\notepad.exe" that is not
        /// excluded gives 1.
        /// </summary>
        internal static int IsVulnerableApp(string ProcessPath)
        {
            if (LocalSettings._VulnerableAppsList.Contains(System.IO.Path.GetFileNameWithoutExtension(ProcessPath).ToLower()))
                return 1;

            if (ProcessPath.StartsWith("C:\\Windows"))
            {
                if (LocalSettings._WindowsExludedVulnerableAppsList.Contains(ProcessPath.ToLower()))
                    return -2;

                return 1;
            }

            return 0;
        }

        /// <summary>
        /// The parent and child are compared by file name without extension.
        /// </summary>
        internal static bool IsParentAWebOrVulnerableApp(ProcessItem NewProcess)
        {
            string child = System.IO.Path.GetFileNameWithoutExtension(NewProcess.ProcessName);
            string parent;
            parent = System.IO.Path.GetFileNameWithoutExtension(NewProcess.ParentProcessName);

            // A user "-" web-app entry or "+" vulnerable-app entry for the parent opts it out, and
            // this is checked before any list match.
            if (LocalSettings._UserWebAppsList.Contains("-" + parent) || LocalSettings._UserVulnerableAppsList.Contains("+" + parent))
                return false;

            // A parent in a list counts only when the child is not in the same list, so a listed
            // app starting another app from that list does not count.
            if((LocalSettings._WebAppsList.Contains(parent) && !LocalSettings._WebAppsList.Contains(child)) || (LocalSettings._UserWebAppsList.Contains(parent) &&!LocalSettings._UserWebAppsList.Contains(child)))
                return true;

            if ((LocalSettings._VulnerableAppsList.Contains(parent) && !LocalSettings._VulnerableAppsList.Contains(child)) || (LocalSettings._UserVulnerableAppsList.Contains(parent) && !LocalSettings._UserVulnerableAppsList.Contains(child)))
                return true;

            // A parent under C:\Windows also counts unless the child lives under C:\Program Files.
            // For example, parent "C:\Windows\explorer.exe" with child "C:\Users\a\b.exe" returns
            // true.
            if (NewProcess.ParentProcessPath.StartsWith("C:\\Windows", StringComparison.OrdinalIgnoreCase) && !NewProcess.ProcessPath.StartsWith("C:\\Program Files", StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Follows the same order as IsParentAWebOrVulnerableApp, with a system-process check on
        /// the parent path added after the opt-outs. The opt-outs therefore still take precedence
        /// over the system check.
        /// </summary>
        internal static bool IsParentAWindowsSystemOrWebAppOrVulnerableApp(ProcessItem NewProcess)
        {
            string child = System.IO.Path.GetFileNameWithoutExtension(NewProcess.ProcessName);
            string parent;
            parent = System.IO.Path.GetFileNameWithoutExtension(NewProcess.ParentProcessName);

            if (LocalSettings._UserWebAppsList.Contains("-" + parent) || LocalSettings._UserVulnerableAppsList.Contains("+" + parent))
                return false;

            if (IsSystemProcess(NewProcess.ParentProcessPath))
                return true;

            if ((LocalSettings._WebAppsList.Contains(parent) && !LocalSettings._WebAppsList.Contains(child)) || (LocalSettings._UserWebAppsList.Contains(parent) && !LocalSettings._UserWebAppsList.Contains(child)))
                return true;

            if ((LocalSettings._VulnerableAppsList.Contains(parent) && !LocalSettings._VulnerableAppsList.Contains(child)) || (LocalSettings._UserVulnerableAppsList.Contains(parent) && !LocalSettings._UserVulnerableAppsList.Contains(child)))
                return true;

            if (NewProcess.ParentProcessPath.StartsWith("C:\\Windows", StringComparison.OrdinalIgnoreCase) && !NewProcess.ProcessPath.StartsWith("C:\\Program Files", StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }

        internal static bool IsAWebAppOrVulnerableApp(string ProcessPath)
        {
            try
            {
                string child = System.IO.Path.GetFileNameWithoutExtension(ProcessPath);

                // The file name without extension is used as-is, unlike IsWebApp, which lowercases
                // it first.
                if ((LocalSettings._WebAppsList.Contains(child) || LocalSettings._UserWebAppsList.Contains(child)))
                    if (!LocalSettings._UserWebAppsList.Contains("-" + child))
                        return true;

                // A vulnerable-app match also needs no "+" opt-out and needs the lowercased full
                // path to be absent from the Windows exclusion list.
                if ((LocalSettings._VulnerableAppsList.Contains(child) || LocalSettings._UserVulnerableAppsList.Contains(child)))
                    if (!LocalSettings._UserVulnerableAppsList.Contains("+" + child))
                        if (!LocalSettings._WindowsExludedVulnerableAppsList.Contains(ProcessPath.ToLower()))
                            return true;

                return false;
            }
            catch (Exception ex)
            {
                // Any exception is logged with its stack trace and treated as not a web or
                // vulnerable app.
                DeveloperLog.LogError($"Error in IsAWebAppOrVulnerableApp: {ex.Message} {ex.StackTrace}");
                return false;
            }

        }
    }
}
