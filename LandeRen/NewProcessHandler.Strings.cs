// Written from its caller (NewProcessHandler.cs): the scrubbed literals of the new-process decision, one
// member per name the handler uses. The product's own values are not in the tree; each value is read from the
// member's name and from how the handler compares it (paths as the driver reports them, command lines in
// lower case, user-log actions as keys of CurrentData.RM, rule actions/types as RulesStorage stores them).
namespace CyberLock
{
    internal partial class NewProcessHandler
    {
        // User-log actions (keys of CurrentData.RM; SrvRequestDispatcher writes "0" allowed and "2" denied).
        private const string ActionAllowKey = "0";
        private const string ActionAddKey = "1";
        private const string ActionDeleteKey = "2";
        private const string ActionExceptionKey = "3";
        private const string ActionDebugKey = "4";
        private const string PendingParentAction = "5";
        private const string AttackChainAllowedLabel = CurrentData.ChainArrows; // the arrows the chain is stored with: the attack-chain page splits the chain at them

        // Rule actions and types as RulesItem holds them (SrvRequestDispatcher: action "2" block, type "3" path).
        internal static class CyberLockRuleAction
        {
            internal const string Allow = "1";
            internal const string Allow_ = "1";
            internal const string Block_Silently = "2";
        }

        internal static class CyberLockRuleType
        {
            internal const string RuleName = "1";
            internal const string Folder = "2";
            internal const string Path = "3";
            internal const string Signer = "4";
            internal const string BlockSigner = "5";
        }

        // Rule IDs (32 characters like ProcessContainer's default; the log shows the first two).
        private const string RULEID_VOODOO_SIGNED = "01000000000000000000000000000000";
        private const string RULEID_VOODOO_UNSIGNED = "02000000000000000000000000000000";
        private const string RULEID_VOODOO_PORTABLE = "03000000000000000000000000000000";
        private const string RULEID_VOODOO_PARENT = "04000000000000000000000000000000";
        private const string RULEID_ROOTKIT = "05000000000000000000000000000000";
        private const string RULEID_BITTORRENT = "06000000000000000000000000000000";
        private const string RULEID_AUTHORIZED_PYTHON_RUNTIME = "07000000000000000000000000000000";

        // The fourth field of a publisher string (Utilities.GetDigitalSignatureResults: "True" when verified).
        private const string DigitalSignatureVerified_VALID = "True";
        private const string DigitalSignatureVerified_TIME = "True";
        private const string DigitalSignatureVerified_UNSIGNED = "False";
        private const string DigitalSignatureVerified_INVALID = "False";
        private const string tran_DSV = "True";
        private const string TUV_ID = "True";

        // Signer names.
        private const string MICROSOFT_CORPORATION = "Microsoft Corporation";
        private const string signername_microsoft = "Microsoft";
        private const string YOTTA_INC = "Yotta Inc";
        private const string AMDSignerName = "Advanced Micro Devices";
        private const string AbletonSignerName = "Ableton AG";
        private const string MagixSignerName = "MAGIX";
        private const string NodeParentSignerName = "OpenJS Foundation";
        private const string pfSignerName = "Microsoft Corporation";
        private const string orphanSignerName = "Microsoft Windows";
        private const string orphanSignerName2 = "Microsoft Corporation";
        private const string localProgramsSignature = "Microsoft Corporation";

        // Folders and path prefixes.
        private const string programFiles = @"c:\program files";
        private const string appData = @"c:\programdata";
        private const string commonAppdataPath = @"c:\programdata\";
        private const string commonAppdatapath = @"\programs\";
        private const string localProgramsFolder = "programs";
        private const string System32ExePath = @"c:\windows\system32\";
        private const string system32path = @"c:\windows\system32";
        private const string systemPathVar = @"c:\windows\";
        private const string systemPathVar5 = @"c:\windows\temp\";
        private const string cmdPromptPathx86 = @"c:\windows\syswow64\";
        private const string portableAppsPath = @"c:\portableapps\";
        private const string pePortablePrefix = @"x:\";
        private const string PortablePython = @"//w/";
        private const string UserTemp = @"c:\users\public\temp\";
        private const string appdatalocalMStore = @"c:\program files\windowsapps\";
        private const string drive = @"c:\";
        private const string devPath = @"c:\program files\inkscape\bin\inkscape.exe";
        private const string nugetPath = @"c:\program files\dotnet\";
        private const string mspenginepath = @"c:\programdata\microsoft\windows defender\platform\";
        private const string xPlatInstallerIndicator = @"c:\windows\installer\";
        private const string xPlatvscidebugger = @"c:\users\public\.vscode\extensions\";
        private const string vscodepath = @"c:\program files\microsoft vs code\";
        private const string XYZIT_Path = @"\programs\xyzit\";
        private const string XYZIT_Path2 = @"c:\program files\xyzit\";
        private const string ACPrivateProcPath = @"\magix\";
        private const string orphanChildPrefix1 = @"c:\windows\syswow64\";
        private const string orphanChildPrefix2 = @"c:\program files\microsoft office\";
        private const string orphanChildPrefix3 = @"c:\program files (x86)\microsoft office\";
        private const string orphanChildPrefix4 = @"c:\program files\windowsapps\";
        private const string orphanChildPrefix5 = @"c:\program files\microsoft\edgeupdate\";
        private const string orphanChildPrefix6 = @"c:\program files (x86)\microsoft\edgeupdate\";
        private const string pfChildPrefix1 = @"c:\program files\common files\";
        private const string pfChildPrefix2 = @"c:\program files\microsoft office\";

        // Process images.
        private const string explorerPath = @"c:\windows\explorer.exe";
        private const string ExplorerExe = "explorer.exe";
        private const string dllhostpath = @"c:\windows\system32\dllhost.exe";
        private const string msiinstallpath = @"c:\windows\system32\msiexec.exe";
        private const string groovepath = @"c:\program files\microsoft office\root\office16\groove.exe";
        private const string signedUpdaterParentPath = @"c:\program files\cyberlock\updater.exe";
        private const string signedUpdaterParentPath2 = @"c:\program files (x86)\cyberlock\updater.exe";
        private const string hookspath = @"c:\windows\system32\rundll32.exe";
        private const string skypeProcPath = @"c:\program files\microsoft\skype for desktop\skype.exe";
        private const string edgeProcPath = @"c:\program files (x86)\microsoft\edge\application\msedge.exe";
        private const string chromeProcPath = @"c:\program files\google\chrome\application\chrome.exe";
        private const string MemzPath = @"c:\windows\system32\memz.exe";
        private const string ExploitProcessPath = @"c:\program files\git\bin\bash.exe";
        private const string ExploitProcessPath2 = @"c:\program files\git\usr\bin\bash.exe";
        private const string sysintParentName = @"c:\program files\sysinternals\procexp64.exe";
        private const string BITTORRENT_PATH = @"c:\program files\bittorrent\bittorrent.exe";
        private const string BITTORRENT2_PATH = @"c:\program files (x86)\bittorrent\bittorrent.exe";
        private const string xPlatParentPath = @"c:\program files\dotnet\dotnet.exe";
        private const string xPlatDotNetProcPath = @"c:\program files (x86)\dotnet\dotnet.exe";
        private const string eppPatchingBin = @"c:\program files\microsoft visual studio\installer\setup.exe";
        private const string HxdProcPath = @"c:\program files\hxd\hxd.exe";
        private const string microsoftUpdateProc = @"c:\windows\system32\wuauclt.exe";
        private const string MayaExeProc = @"c:\program files\autodesk\maya\bin\maya.exe";
        private const string LiveExeProc = @"c:\programdata\ableton\live\program\ableton live.exe";
        private const string AbletondevToolPath = @"c:\programdata\ableton\live\program\ableton index.exe";
        private const string AbletonLiveSuite = @"c:\programdata\ableton\live suite\program\ableton live suite.exe";
        private const string NodeExeProc = @"c:\program files\nodejs\node.exe";
        private const string NodeExeProc2 = @"c:\program files (x86)\nodejs\node.exe";
        private const string pfParentPath1 = @"c:\program files\microsoft office\root\office16\winword.exe";
        private const string pfParentPath2 = @"c:\program files\microsoft office\root\office16\excel.exe";
        private const string pfParentPath3 = @"c:\program files\microsoft office\root\office16\outlook.exe";
        private const string pfParentPath4 = @"c:\program files\microsoft office\root\office16\powerpnt.exe";
        private const string pfParentPath5 = @"c:\program files\microsoft office\root\integration\integrator.exe";
        private const string pfParentPath6 = @"c:\program files\microsoft office\root\office16\msaccess.exe";
        private const string pfChildPath1 = @"c:\program files\microsoft office\root\office16\ai.exe";
        private const string pfChildPath2 = @"c:\program files\microsoft office\root\office16\ai.exe";
        private const string pfChildPath3 = @"c:\program files\microsoft office\root\office16\ai.exe";
        private const string pfChildPath4 = @"c:\program files\microsoft office\root\office16\ai.exe";
        private const string pfChildPath5 = @"c:\program files\microsoft office\root\office16\msosync.exe";
        private const string orphanChildPath1 = @"c:\windows\system32\wermgr.exe";
        private const string orphanChildPath2 = @"c:\windows\system32\werfault.exe";
        private const string orphanChildPath3 = @"c:\windows\system32\conhost.exe";
        private const string orphanChildPath4 = @"c:\windows\system32\mobsync.exe";
        private const string orphanChildPath5 = @"c:\windows\system32\taskhostw.exe";
        private const string orphanChildPath6 = @"c:\windows\system32\sihost.exe";
        private const string orphanChildPath7 = @"c:\windows\system32\ctfmon.exe";
        private const string orphanChildPath8 = @"c:\windows\system32\backgroundtaskhost.exe";
        private const string orphanChildPath9 = @"c:\windows\system32\runtimebroker.exe";
        private const string orphanChildPath10 = @"c:\windows\system32\smartscreen.exe";
        private const string orphanChildPath11 = @"c:\windows\system32\consent.exe";
        private const string orphanChildPath12 = @"c:\windows\system32\dwm.exe";
        private const string orphanChildPath13 = @"c:\windows\system32\musnotification.exe";
        private const string criticalPathExe = "criticalpath.exe";
        private const string SefflerdevPath = @"\seffler\dev\";
        private const string orphanHashSource = @"c:\windows\system32\onedrivesetup.exe";

        // Process and module names.
        private const string comspec_filename = "cmd.exe";
        private const string powershellname = "powershell.exe";
        private const string powershellProcessName = "powershell.exe";
        private const string nodejsExecName = "node.exe";
        private const string NodeExeProcName = "node.exe";
        private const string xPlatDotNetProcessName = "dotnet.exe";
        private const string xPlatProcessName = "cmd.exe";
        private const string nugetProcessName = "nuget.exe";
        private const string sevenzipprocessname = "7z.exe";
        private const string maxprocessname = "3dsmax.exe";
        private const string SchedAgentProcName = "amdrsserv.exe";
        private const string AMDupdatename = "amdinstallmanager.exe";
        private const string MagixExeCPName = "magixcontrolpanel.exe";
        private const string vsdbgName = "vsdbg.exe";
        private const string codename = "code.exe";
        private const string pfParentName = "officeclicktorun.exe";
        private const string DesktopModifyExploitExemptName = "explorer.exe";
        private const string externalChildProcessExceptionName = "conhost.exe";
        private const string externalChildProcessExceptionTyporaName = "typora.exe";
        private const string externalChildProcessPathExceptionTyporaPath = @"c:\program files\typora\typora.exe";
        private const string orphanParentName1 = "services.exe";
        private const string orphanParentName2 = "svchost.exe";
        private const string orphanParentName3 = "explorer.exe";
        private const string orphanParentName4 = "svchost.exe";
        private const string orphanParentName5 = "winlogon.exe";
        private const string orphanParentName6 = "svchost.exe";
        private const string orphanParentName7 = "userinit.exe";
        private const string orphanProcessName1 = "windowsterminal.exe";
        private const string orphanProcessName2 = "microsoftedgeupdate.exe";
        private const string orphanProcessName3 = "microsoftedgeupdate.exe";
        private const string orphanProcessName4 = "onedrivesetup.exe";
        private const string WindowsPlayerModule_module = "wmplayer.exe";
        private const string filemgmt_module = "mmc.exe";
        private const string devenum_module = "devmgmt.msc";
        private const string CommonDialogsModule_module = "control.exe";
        private const string CommonDialogsModule_module1 = "rundll32.exe";
        private const string devices_module = "devicepairingwizard.exe";
        private const string ActiveAccessModule_module = "systempropertiesadvanced.exe";
        private const string DirectShowModule_module = "dxdiag.exe";
        private const string AdoMajorModule_module = "odbcad32.exe";
        private const string filetransportui_module = "fsquirt.exe";
        private const string tquery_module = "searchprotocolhost.exe";
        private const string CLRModule_module = "regedit.exe";
        private const string oleauto_module = "regsvr32.exe";
        private const string hooks_module = "inetcpl.cpl";
        private const string ie_module = "iexplore.exe";

        // Command-line fragments (command lines are compared in lower case).
        private const string P2PFileSharingArg1 = "magnet:?xt=";
        private const string P2PFileSharingArg2 = ".torrent";
        private const string P2PFileSharingArg3 = "\"";
        private const string DesktopModifyExploitArg = "reg add \"hkcu\\control panel\\desktop\"";
        private const string VScodeExploitCmdLineArg = "--inspect";
        private const string GitExploitCmdLineArg = "-c core.sshcommand";
        private const string cmdPromptArgs = "--export-type";
        private const string inkscapargflag = ".png";
        private const string pfCommandPrefix = "\"c:\\program files\\microsoft office";
        private const string orphanCommandMarker = "musnotification";
        private const string orphanArg1 = "/ua";
        private const string orphanArg2 = "/c";
        private const string orphanArg3 = "/svc";
        private const string ps1Arg = ".ps1";
        private const string SearchProtocol = "search-ms:";
        private const string MicrosoftEdgex64 = "\"c:\\program files (x86)\\microsoft\\edge\\application\\msedge.exe\"";
        private const string sqlcmd = "sqlcmd";
        private const string PathSeparator = @"\";
        private const char Quote = '"';
        private const string QuoteString = "\"";

        // Windows Sandbox trigger hashes: SHA-256 of a file whose launch means "run this in the sandbox".
        private const string SandboxTriggerHashX86 = "0000000000000000000000000000000000000000000000000000000000000086";
        private const string SandboxTriggerHashX64 = "0000000000000000000000000000000000000000000000000000000000000064";

        internal const string SiriusGPTFirewallRuleName = "SiriusGPT Block";

        // The launch of notepad with a file argument (lower case, compared with the command line's process).
        internal static class Notepad
        {
            internal const string Path = @"c:\windows\system32\notepad.exe";
            internal const string Argument = "/cyberlock ";
        }

        internal static class OpenSSL
        {
            internal const string Path = @"c:\program files\git\usr\bin\openssl.exe";
            internal const string Arg1 = "\"c:\\program files\\git\\usr\\bin\\openssl.exe\" version";
            internal const string Arg2 = "openssl.exe version";
            internal const string ParentPath = @"c:\program files\git\cmd\git.exe";
        }

        internal static class WebClient
        {
            internal const string Path = @"c:\program files\cyberlock\webclient.exe";
        }

        internal static class CPLPath
        {
            internal const string Parent = "rundll32.exe";
        }

        internal static class langstrings
        {
            internal static string TrustedProcesses => CurrentData.RM.GetString("TrustedProcesses");
        }
    }
}
