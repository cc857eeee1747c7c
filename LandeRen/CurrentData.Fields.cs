using System.Collections.Generic;
using System.Text.RegularExpressions;

// Written from the static constructor in CurrentData.2.cs, which assigns these fields;
// their declarations stand nowhere in the tree (types as the assignments give them).
namespace CyberLock
{
    internal static partial class CurrentData
    {
        internal static string[] SafeAttackchainNodes, SafeAttackchainProcesses, SafeAttackchainFolders, SafeAttackchainParents, SafeAttackchainCommandLines, SafeAttackchainTargets;
        internal static string[] SnapshotSafeSystemDirectories, SnapshotUnsafeUserDirectoryNames, SnapshotSafeExtensions;
        internal static string SnapshotSafeProgramFilesDirectory, SnapshotSafeProgramFilesX86Directory, SnapshotSafeSystem32Directory, SnapshotSafeWindowsDirectory;
        internal static HashSet<string> SnapshotSafeFileNames, MonitoredExtensions, SafeParentProcesses, SuspectedChainStagingPaths, DestructiveDestroyBinaries, DirectDestroyBinaries, SuspiciousExtensions, SystemOperationProcesses, InNetworkProcesses, OskiiProcesses;
        internal static string SuspiciousExtensionsPattern;
        internal static Regex SiriusExtensionRegex, DestructiveChainStagingPaths;
    }
}

// Written from their callers in CurrentData (Process_Lasso piece: custom folders, quarantine
// log, rules; CurrentData.cs: AddItemToWhiteList); they stand nowhere in the tree. Only the
// members called. Custom-folder modes are the values CurrentData.CustomFolderProtectedMode
// gives ("High" in the ON modes, where the list holds allowed folders; "Low" otherwise, where
// unlisted folders are allowed); actions after CustomFolderDecision's Allow/Block.
namespace CyberLock
{
    internal static class Mode_library
    {
        internal const string allowedMode = "High", userProtectedMode = allowedMode;
        internal const string deniedMode = "Low", communityProtectedMode = deniedMode;
        internal const string allowedCustomAction = "Allow", deniedCustomAction = "Block";
        internal const string allExtensions = "*", allowedExtension = allExtensions;
        internal const string badMode = "Unknown custom folder mode: ";
        // marks in the fourth field of ProcessPublisher ("-" = none, as AddItemToWhiteList reads it)
        internal const string AllowedBy = "Allowed", AutoAllowed = "AutoAllowed", BlockedBy = "Blocked", AutoBlocked = "AutoBlocked", NotApplicable = "-";
        internal const string MadeItQuarantineItem = "Could not store the item.";
    }

    // ProcessItem.FileType values as the callers use them: 0/1 file, 2 command line,
    // 3 a command line whose parent is the item to allow (SimpleMiniPrompt's Allow).
    internal static class VS_FileType
    {
        internal const int DualCommandLine = 3;
    }
}
