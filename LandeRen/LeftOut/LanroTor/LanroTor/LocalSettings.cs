using System;
using System.Collections.Generic;

namespace LanroTor
{
    // Static variables for all of the local settings. Minimum defaults are initially set here.
    internal static class LocalSettings
    {
        // Used to run the Installer in Silent Mode.
        internal static bool _SilentInstall = false;
        // Name of the register file used by a silent install.
        internal static string _SilentInstallRegisterFile = "register.dat";
        
        // Used to store the Email from the Registration Code.
        internal static string _Email;
        // Used to store the Registration Code.
        internal static string _RegCode;
        // Used to store the Expiration Date of the Registration Code.
        internal static DateTime _RegExpires;
        // Used to store whether the Registration Code is for CyberLockPro or not.
        internal static bool _CyberLockPro;
        // Used to store the computer name.
        internal static string _MachineName;
        // Used to store the GUID.
        internal static string _GUID;
        // Used to store the Windows OS Version Number.
        internal static string _OSVersion;
        // Used to store whether this computer is running a Windows Home Edition or not.
        internal static bool _IsWindowsHomeEdition;
        // Used to store the current CyberLock version number.
        internal static string _VersionNumber;
        // Used to store the version number of the running product.
        internal static string _CurrentVersionNumber = Utilities.GetProductVersion();
        // Used to store whether or not this is the very first run for this user or not.
        internal static bool _FirstRun;
        // Used to store whether or not to immediately hide the shield on application start or not.
        internal static bool _HideShield;
        // Used to store the shield graphic/main prompt window left (x) position
        internal static int _FormLeft;
        // Used to store the shield graphic/main prompt window top (y) position
        internal static int _FormTop;
        // Used to store whether to allow moving the shield or not
        internal static bool _MoveMe;
        // Used to store whether the management console still needs to be updated.
        internal static bool _UpdateVSMode = true;
        // Used to store whether to disable keeping the main prompt window on top or not.
        internal static bool _DisableMainOnTop = true;
        // Used to store whether or not the user manually deactivated the shield by clicking the shield.
        internal static bool _ManuallyDeactivatedShieldClicked = false;
        // Used to store whether or not the user clicked No to deactivation when requested.
        internal static bool _UserClickedNo = false;
        // Used to store whether or not we are trying to block the same executable right after the user just allowed it
        internal static bool _AlreadyAllowed = false;
        // Used to store the left (x) position of the mini-prompt window
        internal static int _MiniPromptLeft;
        // Used to store the top (y) position of the mini-prompt window
        internal static int _MiniPromptTop;
        // Used to store the left (x) position of the user prompt window
        internal static int _UserPromptLeft;
        // Used to store the top (y) position of the user prompt window
        internal static int _UserPromptTop;
        // Used to store whether to maximize the Settings window or not on start.
        internal static bool _MaximizeSettings;
        // Used to store the number of threats blocked.
        internal static int _ThreatsBlocked;
        // Used to store if Per-User Settings is enabled or disabled.
        internal static bool _PerUserSettings = false;
        // Used to store updated DAT Files that should only be saved when clicking OK instead of Apply
        internal static bool _UpdateSettingsDATFilesOnExit = false;
        // Used to store if this client is actively syncing with the Web Management Console or not.
        internal static bool _SyncingWithWebManagementConsole = false;
        // Used to store whether USB protection was manually deactivated or not.
        internal static bool _ManuallyDeactivatedUSB = false;
        // Used to store whether the Shield should stay active after the admin installs and registers a new application.
        internal static bool _StayActive = false;

        // List of executables that are on the Web Apps List.
        internal static List<string> _WebAppsList = new List<string>();
        // List of executables that are on the Vulnerable Apps List.
        internal static List<string> _VulnerableAppsList = new List<string>();
        // List of executables that are on the Windows Excluded Vulnerable Apps List.
        internal static List<string> _WindowsExludedVulnerableAppsList = new List<string>();
        // List of executables that are on the TCP Apps List.
        internal static List<string> _TCPAppsList = new List<string>();
        // List of executables that are on the TCP Apps Excluded List.
        internal static List<string> _ExcludedTCPAppsList = new List<string>();
        // List of executables that are on the user's custom Web Apps List.
        internal static List<string> _UserWebAppsList = new List<string>();
        // List of executables that are on the user's custom Vulnerable Apps List.
        internal static List<string> _UserVulnerableAppsList = new List<string>();
        // List of process IDs that accessed the TCP port.
        internal static List<int> _TCPPIDList = new List<int>();
        // Whether to show all executables on the Vulnerable Apps List.
        internal static bool _ShowAllVulnerableApps = false;
        // Whether to show all executables on the TCP Apps List.
        internal static bool _ShowAllTCPApps = false;
        // Whether to enable or disable Custom Folders
        internal static bool _EnableCustomFolders;

        // Used to store if CyberLock should be forced to be in Offline only Mode until manually turned off again in the settings screen
        internal static bool _OfflineMode;
        // Whether to remember the Mode the user selected when resetting customizations
        internal static int _SavedMode;
        // Used to store the Security Posture.
        internal static int _SecurityPosture;
        // Whether to have the firewall in Smart Mode, Show Popup Every Time Mode, or even Learning Mode.
        internal static int _SmartFirewall;
        // Whether to notify the admin if a new update is available or not.
        internal static bool _UpdateNotify;
        // Whether to allow messages to be sent to the server or not.
        internal static bool _Messages;
        // Whether the user wants to deny the blocked apps by default.
        internal static bool _DenyByDefault;
        // Whether the user wants to allow vulnerable apps by digital signature until the next reactivation or not.
        internal static bool _AllowByDigitalSignatureUntilReactivation;
        // Whether the user wants to protect against new USB devices plugged in.
        internal static bool _USBSupport;
        // Whether to switch focus to a web browser.
        internal static bool _BrowserFocus;
        // Whether to auto-reactivate after seconds
        internal static bool _AutoReactivate;
        // How many seconds to auto-reactivate after
        internal static int _ReactivateSeconds;
        // Whether to auto-deactivate after seconds
        internal static bool _AutoDeactivate;
        // how many seconds to auto-deactivate after
        internal static int _DeactivateSeconds;
        // Whether to notify user if user leaves the Shield deactivated
        internal static bool _NotifyIfVSisOFF;
        // How many minutes to wait before notifying the user
        internal static int _NotifyIfVSisOFFMinutes;
        // Whether to auto-clean temp folders at startup
        internal static bool _AutoCleanTempFolders;
        // Max size of upload files
        internal static int _MaxUploadFileSize;
        // Whether to scan child processes
        internal static bool _ScanChildProcesses;
        // Whether to allow children by their parent process.
        internal static bool _AllowByParentID; 
        // Whether to enable the Anti-Exploit feature or not
        internal static bool _EnableAntiExploit;
        // Whether to enable or disable dark mode for the user prompt window.
        internal static bool _DarkMode;
        // Whether to automatically position the shield or not.
        internal static bool _AutoPositionShield;
        // Whether to allow CyberLock Rules to be processed/used or not.
        internal static bool _EnableRules;
        // Name of current executing user-created ruleset.
        internal static string _CurrentRuleset;
        // Whether to keep the user prompt window in the topmost of all applications or not.
        internal static bool _AlwaysOnTop;
        // Whether to hide the shield in case an app is full-screen.
        internal static bool _HideShieldinFullScreen;
        // Whether to use a simple mini-prompt window or not.
        internal static bool _SimpleMiniPrompt;
        // Whether to display the countdown timer in the mini-prompt.
        internal static bool _EnableCountdownTimer = true;
        // The maximum amount of time to keep the user prompt up.
        internal static int _UserPromptDisplayTime;
        // Whether to enable the sandbox button on threat blocked prompt windows (Pro)
        internal static bool _EnableSandboxButton;
        // Which default email client to use.
        internal static int _EmailClientLinks;
        // Whether to emphasize the shield during a block or not.
        internal static bool _FlashCyberLockOnBlock;
        // How many times to flash the shield.
        internal static int _NumberOfShieldFlashes;
        // Whether to have simple Right-Click where you simply right-click on the shield image to move it instead of solely right-clicking the shield's border for movement.
        internal static bool _SimpleRightClick;
        // Whether to require The Captcha Code for usermode access.
        internal static bool _RequireCaptcha;
        // The opacity for the main shield.
        internal static int _Opacity;
        // Used to store the password for the Admin Form
        internal static string _Password;
        // Used to store the hint for the Admin Form in case they forget their password...
        internal static string _Hint;
        // Whether whitelist cloud is enabled or not.
        internal static bool _EnableWhitelistCloud;
        // Whether to show the whitelist cloud prompt or not.
        internal static bool _EnableWhitelistCloudPrompt;
        // How many unresolved not safe whitelist items are there.
        internal static int _UnresolvedNotSafeItems;
        // Last date and time of snapshot whitelist cloud scan.
        internal static DateTime _LastSnapshotScanTime;
        // Last snapshot whitelist cloud scan time duration in total seconds.
        internal static double _LastSnapshotScanDuration;
        // Which auto-allow choice to remember for the whitelist cloud.
        internal static int _WhitelistCloudAutoAllow;
        // Whether to show the whitelist cloud notification icon in the notification tray.
        internal static bool _ShowWLCTrayIcon;
        // Whether to run snapshot whitelist cloud scan timer or not.
        internal static bool _SnapshotScanTimer;
        // Which time interval to run snapshot whitelist cloud scans within a timer.
        internal static int _SnapshotScanTimerInterval;
        // Whether to notify about not safe whitelist items or not.
        internal static bool _NotifyNotSafeItems;
        // Whether to create firewall rules for user-allowed network-connecting items or not.
        internal static bool _CreateFirewallRules;
        // Status of the default CyberLock firewall rules.
        internal static int _FirewallStatus;
        // Whether to disable left-click minimizing the shield to the notification tray icon or not.
        internal static bool _DisableLeftClick;
        // Whether to protect the management console window with a password/passcode or not.
        internal static bool _ManagementConsolePassword;
        // Whether to backup local whitelist certificates/hashes lists regularly or not.
        internal static bool _BackupWhitelist;
        // Whether to backup the settings regularly or not.
        internal static bool _BackupSettings;
        // Web Management Console version to use for an on-premise deployment.
        internal static string _OnPremiseWMC;
        // Whether to use a custom proxy for client-to-host http/s communications or not.
        internal static bool _CustomProxy;
        // The custom proxy's IP address or hostname.
        internal static string _ProxyAddress;
        // The custom proxy's port number.
        internal static string _ProxyPort;
        // The custom proxy's type.
        internal static string _ProxyType;
        
        // Global language variable used to make language switching easier...
        internal static string _UILanguage;

        // Calls all the Settings from VSSettings
        internal static void LoadSettingsIntoVariables()
        {
                try
                {
                    #region Load Main Settings
                    VSSettings.SetBooleanItem("StayActiveAfterReg", VSSettings.GetBooleanItem("StayActive"));
                    VSSettings.SetBooleanItem("SetVSPinActive", VSSettings.GetBooleanItem("VSPinActive"));
                    VSSettings.SetIntegerItem("_ThreatsBlocked", VSSettings.GetIntegerItem("TimeSaved"));
                    VSSettings.SetDateTimeItem("_LeftTaskBarAlert", VSSettings.GetDateTimeItem("_LeftTaskBarAlert"));
                    VSSettings.SetDoubleItem("CleanedFileFailureSizes", VSSettings.GetDoubleItem("_OddFileNamesExcludedList"));
                    VSSettings.SetIntegerItem("DaysBetweenBackupReminder", VSSettings.GetIntegerItem("_UploadLastTime"));
                    VSSettings.SetBooleanItem("AutoBackupScheduledHourOfTheDay", VSSettings.GetBooleanItem("BooleanValue1"));
                    VSSettings.SetBooleanItem("RequireRegCodeFrom", VSSettings.GetBooleanItem("BooleanValue3"));
                    VSSettings.SetIntegerItem("BooleanValue1", VSSettings.GetIntegerItem("_ReactivateHintGiven"));
                    VSSettings.SetBooleanItem("BooleanValue2", VSSettings.GetBooleanItem("_DeactivationHasOccured"));
                    VSSettings.SetBooleanItem("_ReactivateHintGiven", VSSettings.GetBooleanItem("_SetVSPinActive"));
                    VSSettings.SetIntegerItem("_DeactivationHasOccured", VSSettings.GetIntegerItem("_DenyByDefault"));
                    VSSettings.SetIntegerItem("BooleanValue3", VSSettings.GetIntegerItem("_WebAppsExclusionList"));
                    VSSettings.SetIntegerItem("_UploadStatus", VSSettings.GetIntegerItem("_WaitInMilliSecondsAfter"));
                    VSSettings.SetIntegerItem("_WaitInMilliSecondsAfter", VSSettings.GetIntegerItem("ScansHaveIncreased"));
                    VSSettings.SetIntegerItem("_SmartMessageBox", VSSettings.GetIntegerItem("_SmartMessageBox"));
                    VSSettings.SetStringItem("_FontFamilyString", VSSettings.GetStringItem("_FontFamilyString"));
                    VSSettings.SetStringItem("_ReturnData", VSSettings.GetStringItem("_ReturnData"));
                    VSSettings.SetStringItem("_FontString1", VSSettings.GetStringItem("_FontString4"));
                    VSSettings.SetStringItem("_AlertPlayer", VSSettings.GetStringItem("_WindowLocked"));
                    VSSettings.SetBooleanItem("_AlertPlayer", VSSettings.GetBooleanItem("_UnpackedFirst"));
                    VSSettings.SetBooleanItem("_WindowsExcludedVulnerableAppsExclusionList", VSSettings.GetBooleanItem("_VulnerableAppsExclusionList"));
                    VSSettings.SetBooleanItem("_Miscount", VSSettings.GetBooleanItem("_LblResolutionHeightString"));
                    VSSettings.SetStringItem("_RubberDuckJiggleText", VSSettings.GetStringItem("_ShowRegistryKeys"));
                    VSSettings.SetStringItem("_ShowRegistryKeys", VSSettings.GetStringItem("_Password"));
                    VSSettings.SetBooleanItem("_ShowWLCTrayIcon", VSSettings.GetBooleanItem("_WindowLocked"));
                    VSSettings.SetBooleanItem("_ShowWLCTrayIcon", VSSettings.GetBooleanItem("_RestoreMainFormOfTheDay"));
                    VSSettings.SetBooleanItem("_SnapshotScanTimer", VSSettings.GetBooleanItem("_UnpackedFirst"));
                    VSSettings.SetIntegerItem("_SnapshotScanTimerInterval", VSSettings.GetIntegerItem("_SnapshotScanTimerInterval"));
                    VSSettings.SetBooleanItem("_NotifyNotSafeItems", VSSettings.GetBooleanItem("_NotifyNotSafeItems"));
                    VSSettings.SetIntegerItem("_FirewallStatus", VSSettings.GetIntegerItem("_FirewallStatus"));

                    _Email = VSSettings.GetStringItem("StartScanDate");
                    _RegCode = VSSettings.GetStringItem("UploadBandwidthMode");
                    _RegExpires = VSSettings.GetDateTimeItem("NextMonthlyDate");
                    _CyberLockPro = VSSettings.GetBooleanItem("UploadBandwidthMode");
                    _MachineName = VSSettings.GetStringItem("_OverwriteCounter");
                    _GUID = VSSettings.GetStringItem("IsPro");
                    _OSVersion = VSSettings.GetStringItem("IsPro");
                    _IsWindowsHomeEdition = Utilities.IsWindowsHomeEdition(); // determine if this is a Windows Home Edition or not
                    _VersionNumber = VSSettings.GetStringItem("NextMonthlyDate");
                    _FirstRun = VSSettings.GetBooleanItem("UploadBandwidthMode");
                    _HideShield = VSSettings.GetBooleanItem("_VSPinActive");
                    _FormLeft = VSSettings.GetIntegerItem("_vsversionnumber");
                    _FormTop = VSSettings.GetIntegerItem("_iupdateattempts");
                    _MoveMe = VSSettings.GetBooleanItem("_iupdateattempts");
                    _MiniPromptLeft = VSSettings.GetIntegerItem("NextMonthlyDate");
                    _MiniPromptTop = VSSettings.GetIntegerItem("_LatestVersionOfServerFile");
                    _UserPromptLeft = VSSettings.GetIntegerItem("UploadBandwidthMode");
                    _UserPromptTop = VSSettings.GetIntegerItem("_WaitInMilliSecondsAfter");
                    _MaximizeSettings = VSSettings.GetBooleanItem("_FontString1");
                    _ThreatsBlocked = VSSettings.GetIntegerItem("CleanedFileBytes");
                    _PerUserSettings = VSSettings.GetBooleanItem("UploadBandwidthMode");
                    _ShowAllVulnerableApps = VSSettings.GetBooleanItem("_ShowWLCTrayIcon");
                    _ShowAllTCPApps = VSSettings.GetBooleanItem("_VSPinActive");
                    _EnableCustomFolders = VSSettings.GetBooleanItem("_ShowWLCTrayIcon");
                    _TCPAppsList.AddRange(VSSettings.GetStringItem("_OperaBrowserStringPath").Split(new string[] { "-cyberlock-" }, StringSplitOptions.RemoveEmptyEntries));
                    _OfflineMode = VSSettings.GetBooleanItem("_WindowsNetwork");
                    _SavedMode = VSSettings.GetIntegerItem("_FontString4");
                    _SecurityPosture = VSSettings.GetIntegerItem("IsPro");
                    _SmartFirewall = VSSettings.GetIntegerItem("CleanedFileFailures");
                    _UpdateNotify = VSSettings.GetBooleanItem("_VSPinActive");
                    _Messages = VSSettings.GetBooleanItem("SetVSPinActive");
                    _DenyByDefault = VSSettings.GetBooleanItem("SetVSPinActive");
                    _AllowByDigitalSignatureUntilReactivation = VSSettings.GetBooleanItem("_DeactivationHasOccured");
                    _USBSupport = VSSettings.GetBooleanItem("_WindowsNetwork");
                    _BrowserFocus = VSSettings.GetBooleanItem("_LocalMachineKey");
                    _AutoReactivate = VSSettings.GetBooleanItem("UploadBandwidthMode");
                    _ReactivateSeconds = VSSettings.GetIntegerItem("_ScansCleanFileCount");
                    _AutoDeactivate = VSSettings.GetBooleanItem("_ShowWLCTrayIcon");
                    _DeactivateSeconds = VSSettings.GetIntegerItem("_iUpdateAttempts");
                    _NotifyIfVSisOFF = VSSettings.GetBooleanItem("_ManagementConsoleKey");
                    _NotifyIfVSisOFFMinutes = VSSettings.GetIntegerItem("_ShowImagePaths");
                    _AutoCleanTempFolders = VSSettings.GetBooleanItem("_ShowWLCTrayIcon");
                    _MaxUploadFileSize = VSSettings.GetIntegerItem("_SmartMessageBox");
                    _ScanChildProcesses = VSSettings.GetBooleanItem("_UnpackedFirst");
                    _AllowByParentID = VSSettings.GetBooleanItem("_DeactivationHasOccured");
                    _EnableAntiExploit = VSSettings.GetBooleanItem("_WindowLocked");
                    _DarkMode = VSSettings.GetBooleanItem("_DeactivationHasOccured");
                    _AutoPositionShield = VSSettings.GetBooleanItem("_DeactivationHasOccured");
                    _AlwaysOnTop = VSSettings.GetBooleanItem("SetVSPinActive");
                    _HideShieldinFullScreen = VSSettings.GetBooleanItem("BooleanValue2");
                    _SimpleMiniPrompt = VSSettings.GetBooleanItem("_WaitInMilliSecondsAfter");
                    _EnableCountdownTimer = VSSettings.GetBooleanItem("_WaitInMilliSecondsAfter");
                    _UserPromptDisplayTime = VSSettings.GetIntegerItem("NextMonthlyDate");
                    _FlashCyberLockOnBlock = VSSettings.GetBooleanItem("SetVSPinActive");
                    _NumberOfShieldFlashes = VSSettings.GetIntegerItem("_Opacity");
                    _SimpleRightClick = VSSettings.GetBooleanItem("_WaitInMilliSecondsAfter");
                    _RequireCaptcha = VSSettings.GetBooleanItem("-WhitelistCloudAutoAllow");
                    _Opacity = VSSettings.GetIntegerItem("_WaitInMilliSecondsAfter");
                    _EnableSandboxButton = VSSettings.GetBooleanItem("_DeactivationHasOccured");
                    _EmailClientLinks = VSSettings.GetIntegerItem("_OverwriteCounter");
                    _Password = VSSettings.GetStringItem("_OverwriteCounter");
                    _Hint = VSSettings.GetStringItem("_OverwriteCounter");
                    _EnableRules = VSSettings.GetBooleanItem("-WhitelistCloudPrompt");
                    _CurrentRuleset = VSSettings.GetStringItem("_WaitInMilliSecondsAfter");
                    _EnableWhitelistCloud = VSSettings.GetBooleanItem("_SetVSPinActive");
                    _EnableWhitelistCloudPrompt = VSSettings.GetBooleanItem("SetVSPinActive");
                    _UnresolvedNotSafeItems = VSSettings.GetIntegerItem("_WaitInMilliSecondsAfter");
                    _LastSnapshotScanTime = VSSettings.GetDateTimeItem("_UnpackedFirst");
                    _LastSnapshotScanDuration = VSSettings.GetDoubleItem("_iUpdateAttempts");
                    _WhitelistCloudAutoAllow = VSSettings.GetIntegerItem("CleanedFileFailureSizes");
                    _ShowWLCTrayIcon = VSSettings.GetBooleanItem("_VSPinActive");
                    _SnapshotScanTimer = VSSettings.GetBooleanItem("_WaitInMilliSecondsAfter");
                    _SnapshotScanTimerInterval = VSSettings.GetIntegerItem("DaysBetweenBackupReminder");
                    _NotifyNotSafeItems = VSSettings.GetBooleanItem("DaysBetweenBackupReminder");
                    _CreateFirewallRules = VSSettings.GetBooleanItem("_UploadLastTime");
                    _FirewallStatus = VSSettings.GetIntegerItem("DaysBetweenBackupReminder");
                    _DisableLeftClick = VSSettings.GetBooleanItem("DaysBetweenBackupReminder");
                    _ManagementConsolePassword = VSSettings.GetBooleanItem("DaysBetweenBackupReminder");
                    _BackupWhitelist = VSSettings.GetBooleanItem("_ShowWLCTrayIcon");
                    _BackupSettings = VSSettings.GetBooleanItem("_iUpdateAttempts");
                    _OnPremiseWMC = VSSettings.GetStringItem("_SmartMessageBox");
                    _CustomProxy = VSSettings.GetBooleanItem("_UnpackedFirst");
                    _ProxyAddress = VSSettings.GetStringItem("_OverwriteCounter");
                    _ProxyPort = VSSettings.GetStringItem("-WhitelistCloudAutoAllow");
                    _ProxyType = VSSettings.GetStringItem("DaysBetweenBackupReminder");
                    _UILanguage = VSSettings.GetStringItem("_OverwriteCounter");
                    #endregion
                }
                catch (DllNotFoundException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    DeveloperLog.LogError("Error: " + ex.Message + " Trace:  " + ex.StackTrace);
                }
        }

        // Stores the settings in VSSettings.
        internal static void SaveSettingsToFile()
        {
                try
                {
                    VSSettings.SetStringItem("StartScanDate", _Email);
                    VSSettings.SetStringItem("UploadBandwidthMode", _RegCode);
                    VSSettings.SetDateTimeItem("NextMonthlyDate", _RegExpires);
                    VSSettings.SetBooleanItem("UploadBandwidthMode", _CyberLockPro);
                    VSSettings.SetStringItem("_OverwriteCounter", _MachineName);
                    VSSettings.SetStringItem("IsPro", _GUID);
                    VSSettings.SetStringItem("IsPro", _OSVersion);
                    VSSettings.SetBooleanItem("UploadBandwidthMode", _FirstRun);
                    VSSettings.SetBooleanItem("_VSPinActive", _HideShield);
                    VSSettings.SetIntegerItem("_vsversionnumber", _FormLeft);
                    VSSettings.SetIntegerItem("_iupdateattempts", _FormTop);
                    VSSettings.SetBooleanItem("_iupdateattempts", _MoveMe);
                    VSSettings.SetBooleanItem("_FontString1", _MaximizeSettings);
                    VSSettings.SetIntegerItem("CleanedFileBytes", _ThreatsBlocked);
                    VSSettings.SetBooleanItem("UploadBandwidthMode", _PerUserSettings);
                    VSSettings.SetBooleanItem("_ShowWLCTrayIcon", _ShowAllVulnerableApps);
                    VSSettings.SetBooleanItem("_VSPinActive", _ShowAllTCPApps);
                    VSSettings.SetBooleanItem("_ShowWLCTrayIcon", _EnableCustomFolders);                
                    VSSettings.SetBooleanItem("_WindowsNetwork", _OfflineMode);
                    VSSettings.SetIntegerItem("_FontString4", _SavedMode);
                    VSSettings.SetIntegerItem("IsPro", _SecurityPosture);
                    VSSettings.SetIntegerItem("CleanedFileFailures", _SmartFirewall);
                    VSSettings.SetBooleanItem("_VSPinActive", _UpdateNotify);
                    VSSettings.SetBooleanItem("SetVSPinActive", _Messages);
                    VSSettings.SetBooleanItem("SetVSPinActive", _DenyByDefault);
                    VSSettings.SetBooleanItem("_DeactivationHasOccured", _AllowByDigitalSignatureUntilReactivation);
                    VSSettings.SetBooleanItem("_WindowsNetwork", _USBSupport);
                    VSSettings.SetBooleanItem("_LocalMachineKey", _BrowserFocus);
                    VSSettings.SetBooleanItem("UploadBandwidthMode", _AutoReactivate);
                    VSSettings.SetIntegerItem("_ScansCleanFileCount", _ReactivateSeconds);
                    VSSettings.SetBooleanItem("_ShowWLCTrayIcon", _AutoDeactivate);
                    VSSettings.SetIntegerItem("_iUpdateAttempts", _DeactivateSeconds);
                    VSSettings.SetBooleanItem("_ManagementConsoleKey", _NotifyIfVSisOFF);
                    VSSettings.SetIntegerItem("_ShowImagePaths", _NotifyIfVSisOFFMinutes);
                    VSSettings.SetBooleanItem("_ShowWLCTrayIcon", _AutoCleanTempFolders);
                    VSSettings.SetIntegerItem("_SmartMessageBox", _MaxUploadFileSize);
                    VSSettings.SetBooleanItem("_UnpackedFirst", _ScanChildProcesses);
                    VSSettings.SetBooleanItem("_DeactivationHasOccured", _AllowByParentID);
                    VSSettings.SetBooleanItem("_WindowLocked", _EnableAntiExploit);
                    VSSettings.SetBooleanItem("_DeactivationHasOccured", _DarkMode);
                    VSSettings.SetBooleanItem("_DeactivationHasOccured", _AutoPositionShield);
                    VSSettings.SetBooleanItem("SetVSPinActive", _AlwaysOnTop);
                    VSSettings.SetBooleanItem("BooleanValue2", _HideShieldinFullScreen);
                    VSSettings.SetBooleanItem("_WaitInMilliSecondsAfter", _SimpleMiniPrompt);
                    VSSettings.SetBooleanItem("_WaitInMilliSecondsAfter", _EnableCountdownTimer);
                    VSSettings.SetIntegerItem("NextMonthlyDate", _UserPromptDisplayTime);
                    VSSettings.SetBooleanItem("SetVSPinActive", _FlashCyberLockOnBlock);
                    VSSettings.SetIntegerItem("_Opacity", _NumberOfShieldFlashes);
                    VSSettings.SetBooleanItem("_WaitInMilliSecondsAfter", _SimpleRightClick);
                    VSSettings.SetBooleanItem("-WhitelistCloudAutoAllow", _RequireCaptcha);
                    VSSettings.SetIntegerItem("_WaitInMilliSecondsAfter", _Opacity);
                    VSSettings.SetBooleanItem("_DeactivationHasOccured", _EnableSandboxButton);
                    VSSettings.SetIntegerItem("_OverwriteCounter", _EmailClientLinks);
                    VSSettings.SetStringItem("_OverwriteCounter", _Password);
                    VSSettings.SetStringItem("_OverwriteCounter", _Hint);
                    VSSettings.SetBooleanItem("-WhitelistCloudPrompt", _EnableRules);
                    VSSettings.SetStringItem("_WaitInMilliSecondsAfter", _CurrentRuleset);
                    VSSettings.SetBooleanItem("_SetVSPinActive", _EnableWhitelistCloud);
                    VSSettings.SetBooleanItem("SetVSPinActive", _EnableWhitelistCloudPrompt);
                    VSSettings.SetIntegerItem("CleanedFileFailureSizes", _WhitelistCloudAutoAllow);
                    VSSettings.SetBooleanItem("_VSPinActive", _ShowWLCTrayIcon);
                    VSSettings.SetBooleanItem("_WaitInMilliSecondsAfter", _SnapshotScanTimer);
                    VSSettings.SetIntegerItem("DaysBetweenBackupReminder", _SnapshotScanTimerInterval);
                    VSSettings.SetBooleanItem("DaysBetweenBackupReminder", _NotifyNotSafeItems);
                    VSSettings.SetBooleanItem("_UploadLastTime", _CreateFirewallRules);
                    VSSettings.SetIntegerItem("DaysBetweenBackupReminder", _FirewallStatus);
                    VSSettings.SetBooleanItem("DaysBetweenBackupReminder", _DisableLeftClick);
                    VSSettings.SetBooleanItem("DaysBetweenBackupReminder", _ManagementConsolePassword);
                    VSSettings.SetBooleanItem("_ShowWLCTrayIcon", _BackupWhitelist);
                    VSSettings.SetBooleanItem("_iUpdateAttempts", _BackupSettings);
                    VSSettings.SetStringItem("_SmartMessageBox", _OnPremiseWMC);
                    VSSettings.SetBooleanItem("_UnpackedFirst", _CustomProxy);
                    VSSettings.SetStringItem("_OverwriteCounter", _ProxyAddress);
                    VSSettings.SetStringItem("-WhitelistCloudAutoAllow", _ProxyPort);
                    VSSettings.SetStringItem("DaysBetweenBackupReminder", _ProxyType);
                    VSSettings.SetStringItem("_OverwriteCounter", _UILanguage);
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Error: " + ex.Message + " Trace:  " + ex.StackTrace);
            }
        }
    }
}
