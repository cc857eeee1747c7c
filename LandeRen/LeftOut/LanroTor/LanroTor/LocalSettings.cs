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
                    VSSettings.SetBooleanItem("StayActiveAfterReg", VSSettings.GetBooleanItem("StayActiveAfterReg"));
                    VSSettings.SetBooleanItem("SetVSPinActive", VSSettings.GetBooleanItem("SetVSPinActive"));
                    VSSettings.SetIntegerItem("_ThreatsBlocked", VSSettings.GetIntegerItem("_ThreatsBlocked"));
                    VSSettings.SetDateTimeItem("_LeftTaskBarAlert", VSSettings.GetDateTimeItem("_LeftTaskBarAlert"));
                    VSSettings.SetDoubleItem("CleanedFileFailureSizes", VSSettings.GetDoubleItem("CleanedFileFailureSizes"));
                    VSSettings.SetIntegerItem("DaysBetweenBackupReminder", VSSettings.GetIntegerItem("DaysBetweenBackupReminder"));
                    VSSettings.SetBooleanItem("AutoBackupScheduledHourOfTheDay", VSSettings.GetBooleanItem("AutoBackupScheduledHourOfTheDay"));
                    VSSettings.SetBooleanItem("RequireRegCodeFrom", VSSettings.GetBooleanItem("RequireRegCodeFrom"));
                    VSSettings.SetIntegerItem("BooleanValue1", VSSettings.GetIntegerItem("BooleanValue1"));
                    VSSettings.SetBooleanItem("BooleanValue2", VSSettings.GetBooleanItem("BooleanValue2"));
                    VSSettings.SetBooleanItem("_ReactivateHintGiven", VSSettings.GetBooleanItem("_ReactivateHintGiven"));
                    VSSettings.SetIntegerItem("_DeactivationHasOccured", VSSettings.GetIntegerItem("_DeactivationHasOccured"));
                    VSSettings.SetIntegerItem("BooleanValue3", VSSettings.GetIntegerItem("BooleanValue3"));
                    VSSettings.SetIntegerItem("_UploadStatus", VSSettings.GetIntegerItem("_UploadStatus"));
                    VSSettings.SetIntegerItem("_WaitInMilliSecondsAfter", VSSettings.GetIntegerItem("_WaitInMilliSecondsAfter"));
                    VSSettings.SetIntegerItem("_SmartMessageBox", VSSettings.GetIntegerItem("_SmartMessageBox"));
                    VSSettings.SetStringItem("_FontFamilyString", VSSettings.GetStringItem("_FontFamilyString"));
                    VSSettings.SetStringItem("_ReturnData", VSSettings.GetStringItem("_ReturnData"));
                    VSSettings.SetStringItem("_FontString1", VSSettings.GetStringItem("_FontString1"));
                    VSSettings.SetStringItem("_AlertPlayer", VSSettings.GetStringItem("_AlertPlayer"));
                    VSSettings.SetBooleanItem("_AlertPlayer", VSSettings.GetBooleanItem("_AlertPlayer"));
                    VSSettings.SetBooleanItem("_WindowsExcludedVulnerableAppsExclusionList", VSSettings.GetBooleanItem("_WindowsExcludedVulnerableAppsExclusionList"));
                    VSSettings.SetBooleanItem("_Miscount", VSSettings.GetBooleanItem("_Miscount"));
                    VSSettings.SetStringItem("_RubberDuckJiggleText", VSSettings.GetStringItem("_RubberDuckJiggleText"));
                    VSSettings.SetStringItem("_ShowRegistryKeys", VSSettings.GetStringItem("_ShowRegistryKeys"));
                    VSSettings.SetBooleanItem("_ShowWLCTrayIcon", VSSettings.GetBooleanItem("_ShowWLCTrayIcon"));
                    VSSettings.SetBooleanItem("_ShowWLCTrayIcon", VSSettings.GetBooleanItem("_ShowWLCTrayIcon"));
                    VSSettings.SetBooleanItem("_SnapshotScanTimer", VSSettings.GetBooleanItem("_SnapshotScanTimer"));
                    VSSettings.SetIntegerItem("_SnapshotScanTimerInterval", VSSettings.GetIntegerItem("_SnapshotScanTimerInterval"));
                    VSSettings.SetBooleanItem("_NotifyNotSafeItems", VSSettings.GetBooleanItem("_NotifyNotSafeItems"));
                    VSSettings.SetIntegerItem("_FirewallStatus", VSSettings.GetIntegerItem("_FirewallStatus"));

                    _Email = VSSettings.GetStringItem("Email");
                    _RegCode = VSSettings.GetStringItem("RegCode");
                    _RegExpires = VSSettings.GetDateTimeItem("RegExpires");
                    _CyberLockPro = VSSettings.GetBooleanItem("CyberLockPro");
                    _MachineName = VSSettings.GetStringItem("MachineName");
                    _GUID = VSSettings.GetStringItem("GUID");
                    _OSVersion = VSSettings.GetStringItem("OSVersion");
                    _IsWindowsHomeEdition = Utilities.IsWindowsHomeEdition(); // determine if this is a Windows Home Edition or not
                    _VersionNumber = VSSettings.GetStringItem("VersionNumber");
                    _FirstRun = VSSettings.GetBooleanItem("FirstRun");
                    _HideShield = VSSettings.GetBooleanItem("HideShield");
                    _FormLeft = VSSettings.GetIntegerItem("FormLeft");
                    _FormTop = VSSettings.GetIntegerItem("FormTop");
                    _MoveMe = VSSettings.GetBooleanItem("MoveMe");
                    _MiniPromptLeft = VSSettings.GetIntegerItem("MiniPromptLeft");
                    _MiniPromptTop = VSSettings.GetIntegerItem("MiniPromptTop");
                    _UserPromptLeft = VSSettings.GetIntegerItem("UserPromptLeft");
                    _UserPromptTop = VSSettings.GetIntegerItem("UserPromptTop");
                    _MaximizeSettings = VSSettings.GetBooleanItem("MaximizeSettings");
                    _ThreatsBlocked = VSSettings.GetIntegerItem("ThreatsBlocked");
                    _PerUserSettings = VSSettings.GetBooleanItem("PerUserSettings");
                    _ShowAllVulnerableApps = VSSettings.GetBooleanItem("ShowAllVulnerableApps");
                    _ShowAllTCPApps = VSSettings.GetBooleanItem("ShowAllTCPApps");
                    _EnableCustomFolders = VSSettings.GetBooleanItem("EnableCustomFolders");
                    _TCPAppsList.AddRange(VSSettings.GetStringItem("_OperaBrowserStringPath").Split(new string[] { "-cyberlock-" }, StringSplitOptions.RemoveEmptyEntries));
                    _OfflineMode = VSSettings.GetBooleanItem("OfflineMode");
                    _SavedMode = VSSettings.GetIntegerItem("SavedMode");
                    _SecurityPosture = VSSettings.GetIntegerItem("SecurityPosture");
                    _SmartFirewall = VSSettings.GetIntegerItem("SmartFirewall");
                    _UpdateNotify = VSSettings.GetBooleanItem("UpdateNotify");
                    _Messages = VSSettings.GetBooleanItem("Messages");
                    _DenyByDefault = VSSettings.GetBooleanItem("DenyByDefault");
                    _AllowByDigitalSignatureUntilReactivation = VSSettings.GetBooleanItem("AllowByDigitalSignatureUntilReactivation");
                    _USBSupport = VSSettings.GetBooleanItem("USBSupport");
                    _BrowserFocus = VSSettings.GetBooleanItem("BrowserFocus");
                    _AutoReactivate = VSSettings.GetBooleanItem("AutoReactivate");
                    _ReactivateSeconds = VSSettings.GetIntegerItem("ReactivateSeconds");
                    _AutoDeactivate = VSSettings.GetBooleanItem("AutoDeactivate");
                    _DeactivateSeconds = VSSettings.GetIntegerItem("DeactivateSeconds");
                    _NotifyIfVSisOFF = VSSettings.GetBooleanItem("NotifyIfVSisOFF");
                    _NotifyIfVSisOFFMinutes = VSSettings.GetIntegerItem("NotifyIfVSisOFFMinutes");
                    _AutoCleanTempFolders = VSSettings.GetBooleanItem("AutoCleanTempFolders");
                    _MaxUploadFileSize = VSSettings.GetIntegerItem("MaxUploadFileSize");
                    _ScanChildProcesses = VSSettings.GetBooleanItem("ScanChildProcesses");
                    _AllowByParentID = VSSettings.GetBooleanItem("AllowByParentID");
                    _EnableAntiExploit = VSSettings.GetBooleanItem("EnableAntiExploit");
                    _DarkMode = VSSettings.GetBooleanItem("DarkMode");
                    _AutoPositionShield = VSSettings.GetBooleanItem("AutoPositionShield");
                    _AlwaysOnTop = VSSettings.GetBooleanItem("AlwaysOnTop");
                    _HideShieldinFullScreen = VSSettings.GetBooleanItem("HideShieldinFullScreen");
                    _SimpleMiniPrompt = VSSettings.GetBooleanItem("SimpleMiniPrompt");
                    _EnableCountdownTimer = VSSettings.GetBooleanItem("EnableCountdownTimer");
                    _UserPromptDisplayTime = VSSettings.GetIntegerItem("UserPromptDisplayTime");
                    _FlashCyberLockOnBlock = VSSettings.GetBooleanItem("FlashCyberLockOnBlock");
                    _NumberOfShieldFlashes = VSSettings.GetIntegerItem("NumberOfShieldFlashes");
                    _SimpleRightClick = VSSettings.GetBooleanItem("SimpleRightClick");
                    _RequireCaptcha = VSSettings.GetBooleanItem("RequireCaptcha");
                    _Opacity = VSSettings.GetIntegerItem("Opacity");
                    _EnableSandboxButton = VSSettings.GetBooleanItem("EnableSandboxButton");
                    _EmailClientLinks = VSSettings.GetIntegerItem("EmailClientLinks");
                    _Password = VSSettings.GetStringItem("Password");
                    _Hint = VSSettings.GetStringItem("Hint");
                    _EnableRules = VSSettings.GetBooleanItem("EnableRules");
                    _CurrentRuleset = VSSettings.GetStringItem("CurrentRuleset");
                    _EnableWhitelistCloud = VSSettings.GetBooleanItem("EnableWhitelistCloud");
                    _EnableWhitelistCloudPrompt = VSSettings.GetBooleanItem("EnableWhitelistCloudPrompt");
                    _UnresolvedNotSafeItems = VSSettings.GetIntegerItem("UnresolvedNotSafeItems");
                    _LastSnapshotScanTime = VSSettings.GetDateTimeItem("LastSnapshotScanTime");
                    _LastSnapshotScanDuration = VSSettings.GetDoubleItem("LastSnapshotScanDuration");
                    _WhitelistCloudAutoAllow = VSSettings.GetIntegerItem("WhitelistCloudAutoAllow");
                    _ShowWLCTrayIcon = VSSettings.GetBooleanItem("ShowWLCTrayIcon");
                    _SnapshotScanTimer = VSSettings.GetBooleanItem("SnapshotScanTimer");
                    _SnapshotScanTimerInterval = VSSettings.GetIntegerItem("SnapshotScanTimerInterval");
                    _NotifyNotSafeItems = VSSettings.GetBooleanItem("NotifyNotSafeItems");
                    _CreateFirewallRules = VSSettings.GetBooleanItem("CreateFirewallRules");
                    _FirewallStatus = VSSettings.GetIntegerItem("FirewallStatus");
                    _DisableLeftClick = VSSettings.GetBooleanItem("DisableLeftClick");
                    _ManagementConsolePassword = VSSettings.GetBooleanItem("ManagementConsolePassword");
                    _BackupWhitelist = VSSettings.GetBooleanItem("BackupWhitelist");
                    _BackupSettings = VSSettings.GetBooleanItem("BackupSettings");
                    _OnPremiseWMC = VSSettings.GetStringItem("OnPremiseWMC");
                    _CustomProxy = VSSettings.GetBooleanItem("CustomProxy");
                    _ProxyAddress = VSSettings.GetStringItem("ProxyAddress");
                    _ProxyPort = VSSettings.GetStringItem("ProxyPort");
                    _ProxyType = VSSettings.GetStringItem("ProxyType");
                    _UILanguage = VSSettings.GetStringItem("UILanguage");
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
                    VSSettings.SetStringItem("Email", _Email);
                    VSSettings.SetStringItem("RegCode", _RegCode);
                    VSSettings.SetDateTimeItem("RegExpires", _RegExpires);
                    VSSettings.SetBooleanItem("CyberLockPro", _CyberLockPro);
                    VSSettings.SetStringItem("MachineName", _MachineName);
                    VSSettings.SetStringItem("GUID", _GUID);
                    VSSettings.SetStringItem("OSVersion", _OSVersion);
                    VSSettings.SetBooleanItem("FirstRun", _FirstRun);
                    VSSettings.SetBooleanItem("HideShield", _HideShield);
                    VSSettings.SetIntegerItem("FormLeft", _FormLeft);
                    VSSettings.SetIntegerItem("FormTop", _FormTop);
                    VSSettings.SetBooleanItem("MoveMe", _MoveMe);
                    VSSettings.SetBooleanItem("MaximizeSettings", _MaximizeSettings);
                    VSSettings.SetIntegerItem("ThreatsBlocked", _ThreatsBlocked);
                    VSSettings.SetBooleanItem("PerUserSettings", _PerUserSettings);
                    VSSettings.SetBooleanItem("ShowAllVulnerableApps", _ShowAllVulnerableApps);
                    VSSettings.SetBooleanItem("ShowAllTCPApps", _ShowAllTCPApps);
                    VSSettings.SetBooleanItem("EnableCustomFolders", _EnableCustomFolders);                
                    VSSettings.SetBooleanItem("OfflineMode", _OfflineMode);
                    VSSettings.SetIntegerItem("SavedMode", _SavedMode);
                    VSSettings.SetIntegerItem("SecurityPosture", _SecurityPosture);
                    VSSettings.SetIntegerItem("SmartFirewall", _SmartFirewall);
                    VSSettings.SetBooleanItem("UpdateNotify", _UpdateNotify);
                    VSSettings.SetBooleanItem("Messages", _Messages);
                    VSSettings.SetBooleanItem("DenyByDefault", _DenyByDefault);
                    VSSettings.SetBooleanItem("AllowByDigitalSignatureUntilReactivation", _AllowByDigitalSignatureUntilReactivation);
                    VSSettings.SetBooleanItem("USBSupport", _USBSupport);
                    VSSettings.SetBooleanItem("BrowserFocus", _BrowserFocus);
                    VSSettings.SetBooleanItem("AutoReactivate", _AutoReactivate);
                    VSSettings.SetIntegerItem("ReactivateSeconds", _ReactivateSeconds);
                    VSSettings.SetBooleanItem("AutoDeactivate", _AutoDeactivate);
                    VSSettings.SetIntegerItem("DeactivateSeconds", _DeactivateSeconds);
                    VSSettings.SetBooleanItem("NotifyIfVSisOFF", _NotifyIfVSisOFF);
                    VSSettings.SetIntegerItem("NotifyIfVSisOFFMinutes", _NotifyIfVSisOFFMinutes);
                    VSSettings.SetBooleanItem("AutoCleanTempFolders", _AutoCleanTempFolders);
                    VSSettings.SetIntegerItem("MaxUploadFileSize", _MaxUploadFileSize);
                    VSSettings.SetBooleanItem("ScanChildProcesses", _ScanChildProcesses);
                    VSSettings.SetBooleanItem("AllowByParentID", _AllowByParentID);
                    VSSettings.SetBooleanItem("EnableAntiExploit", _EnableAntiExploit);
                    VSSettings.SetBooleanItem("DarkMode", _DarkMode);
                    VSSettings.SetBooleanItem("AutoPositionShield", _AutoPositionShield);
                    VSSettings.SetBooleanItem("AlwaysOnTop", _AlwaysOnTop);
                    VSSettings.SetBooleanItem("HideShieldinFullScreen", _HideShieldinFullScreen);
                    VSSettings.SetBooleanItem("SimpleMiniPrompt", _SimpleMiniPrompt);
                    VSSettings.SetBooleanItem("EnableCountdownTimer", _EnableCountdownTimer);
                    VSSettings.SetIntegerItem("UserPromptDisplayTime", _UserPromptDisplayTime);
                    VSSettings.SetBooleanItem("FlashCyberLockOnBlock", _FlashCyberLockOnBlock);
                    VSSettings.SetIntegerItem("NumberOfShieldFlashes", _NumberOfShieldFlashes);
                    VSSettings.SetBooleanItem("SimpleRightClick", _SimpleRightClick);
                    VSSettings.SetBooleanItem("RequireCaptcha", _RequireCaptcha);
                    VSSettings.SetIntegerItem("Opacity", _Opacity);
                    VSSettings.SetBooleanItem("EnableSandboxButton", _EnableSandboxButton);
                    VSSettings.SetIntegerItem("EmailClientLinks", _EmailClientLinks);
                    VSSettings.SetStringItem("Password", _Password);
                    VSSettings.SetStringItem("Hint", _Hint);
                    VSSettings.SetBooleanItem("EnableRules", _EnableRules);
                    VSSettings.SetStringItem("CurrentRuleset", _CurrentRuleset);
                    VSSettings.SetBooleanItem("EnableWhitelistCloud", _EnableWhitelistCloud);
                    VSSettings.SetBooleanItem("EnableWhitelistCloudPrompt", _EnableWhitelistCloudPrompt);
                    VSSettings.SetIntegerItem("WhitelistCloudAutoAllow", _WhitelistCloudAutoAllow);
                    VSSettings.SetBooleanItem("ShowWLCTrayIcon", _ShowWLCTrayIcon);
                    VSSettings.SetBooleanItem("SnapshotScanTimer", _SnapshotScanTimer);
                    VSSettings.SetIntegerItem("SnapshotScanTimerInterval", _SnapshotScanTimerInterval);
                    VSSettings.SetBooleanItem("NotifyNotSafeItems", _NotifyNotSafeItems);
                    VSSettings.SetBooleanItem("CreateFirewallRules", _CreateFirewallRules);
                    VSSettings.SetIntegerItem("FirewallStatus", _FirewallStatus);
                    VSSettings.SetBooleanItem("DisableLeftClick", _DisableLeftClick);
                    VSSettings.SetBooleanItem("ManagementConsolePassword", _ManagementConsolePassword);
                    VSSettings.SetBooleanItem("BackupWhitelist", _BackupWhitelist);
                    VSSettings.SetBooleanItem("BackupSettings", _BackupSettings);
                    VSSettings.SetStringItem("OnPremiseWMC", _OnPremiseWMC);
                    VSSettings.SetBooleanItem("CustomProxy", _CustomProxy);
                    VSSettings.SetStringItem("ProxyAddress", _ProxyAddress);
                    VSSettings.SetStringItem("ProxyPort", _ProxyPort);
                    VSSettings.SetStringItem("ProxyType", _ProxyType);
                    VSSettings.SetStringItem("UILanguage", _UILanguage);
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Error: " + ex.Message + " Trace:  " + ex.StackTrace);
            }
        }
    }
}
