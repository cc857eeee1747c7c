using System;

namespace CyberLock
{
    // Written from its caller (WindowsSandbox.cs): the scrubbed literals of the Windows Sandbox
    // job. The paths, download address, resource keys and stream name are those of the other copy of the class
    // (LeftOut/LanroTor/Client/WindowsSandbox.cs); the .wsb lines are written in the order the caller writes them
    // and together make one Windows Sandbox configuration (mapped folder or logon command for a URL). A mapped folder
    // without a SandboxFolder lands on the desktop of the sandbox's user, WDAGUtilityAccount: the logon command starts the file there.
    internal static class DataObfuscation
    {
        private static readonly string WindowsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);

        internal static string WindowsSandboxExeLocation => Environment.Is64BitOperatingSystem ? @"C:\Windows\System32\WindowsSandbox.exe" : @"C:\Windows\SysWOW64\WindowsSandbox.exe";
        internal static string WindowsSandboxFolderLocation => WindowsFolder + @"\sandbox\";
        internal static string WindowsSandboxWSBXLocation => WindowsFolder + @"\sandbox\sandbox.wsb";
        internal const string WindowsSandboxDownloadURL = "https://docs.microsoft.com/en-us/windows/security/threat-protection/windows-sandbox/windows-sandbox-install";
        internal const string WindowsSandboxRequired = "StringSandboxNotInstalled";
        internal const string WindowsSandboxRequiredMessage1 = "StringSandboxNotInstalled";
        internal const string WindowsSandboxRequiredMessage2 = "StringHowToInstallIt";

        internal const string WSBScript = "<Configuration>";
        internal const string WSBQuote = "<!-- CyberLock: run in Windows Sandbox -->";
        internal const string WSBVGPU = "<VGpu>Disable</VGpu>";
        internal const string WSBDisable = "<!-- Disable -->";
        internal const string WSBEnabled = "<ProtectedClient>Enable</ProtectedClient>";
        internal const string WSBNetworking = "<Networking>Default</Networking>";
        internal const string WSBMapGPU = "<ClipboardRedirection>Disable</ClipboardRedirection>";
        internal const string WSBRead = ""; // a line of its own, and the join between the command and the URL
        internal static string WSBMappedFolderStart => "<MappedFolders><MappedFolder><HostFolder>" + WindowsFolder + @"\sandbox</HostFolder><ReadOnly>false</ReadOnly></MappedFolder></MappedFolders><LogonCommand><Command>start C:\Users\WDAGUtilityAccount\Desktop\sandbox\";
        internal const string WSBMappedFolderEnd = "</Command>";
        internal const string WSBHostFolder = "<LogonCommand><Command>start \"\" \"";
        internal const string WSBClose = "\"</Command>";
        internal const string WSBMappedFoldersClose = "</LogonCommand>";
        internal const string WSBStart = "</Configuration>";

        internal const string LaunchUrlHttpMarker = "http";
        internal const string UnblockUnnamedStream = "::$DATA";

        internal const string ErrorStackTrace = " : ";
        internal const string SandboxFolderClean = "RunInWindowsSandbox: ";
        internal const string SandboxLaunch = "WindowsSandbox_RunInWindowsSandbox_2: ";
        internal const string SandboxCreateWSBX = "BuildWSB_2: ";
        internal const string SandboxUnblock = "DeleteEverythingFromStream: ";
        internal const string LaunchUrlDedup = "IsRecentDuplicate: ";
        internal const string LaunchUrlExtract = "ExtractUrl: ";
    }
}
