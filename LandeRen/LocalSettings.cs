/*
 * Holds the program's settings as process-wide static fields and moves them to and from the
 * VSSettings store, one named key per field. LoadSettingsIntoVariables reads each key with the
 * getter for its type (string, bool, int, DateTime, double) and assigns the matching field.
 * SaveSettingsToFile writes the fields back under the same key names with the matching setters.
 * Between the two calls, other code reads and changes the fields directly, so a change reaches the
 * store only when the save method runs. Some fields are neither loaded nor saved here and exist
 * only for the running process.
 */
using System;
using System.Collections.Generic;
using CyberLock.Features;

namespace CyberLock
{
    internal static partial class LocalSettings
    {
        /// <summary>
        /// _SilentInstall and _SilentInstallRegisterFile are not touched by either method below, so
        /// they keep these initial values unless something else assigns them.
        /// </summary>
        internal static bool _SilentInstall = false;
        internal static string _SilentInstallRegisterFile = "";
        /// <summary>
        /// Until LoadSettingsIntoVariables runs, the string fields in this block are null and the
        /// rest hold their type defaults (false, 0, DateTime.MinValue).
        /// </summary>
        internal static string _Email;
        internal static string _RegCode;
        internal static DateTime _RegExpires;
        internal static bool _CyberLockPro;
        internal static string _MachineName;
        internal static string _GUID;
        internal static string _OSVersion;
        /// <summary>
        /// Computed by Utilities.IsWindowsHomeEdition during each load instead of being read from
        /// the store, and never written by the save method.
        /// </summary>
        internal static bool _IsWindowsHomeEdition;
        /// <summary>
        /// Read from the stored "VersionNumber" key on load but not written back by
        /// SaveSettingsToFile; _CurrentVersionNumber below comes from the running product instead.
        /// </summary>
        internal static string _VersionNumber;
        internal static bool _FirstRun;
        /// <summary>
        /// Starts true and is used by neither method below, like the other flags here with no store
        /// key, such as _DisableMainOnTop, _ManuallyDeactivatedShieldClicked, _UserClickedNo and
        /// _AlreadyAllowed.
        /// </summary>
        internal static bool _UpdateVSMode = true;
        internal static bool _HideShield;
        internal static int _FormLeft;
        internal static int _FormTop;
        internal static bool _MoveMe;
        /// <summary>
        /// Evaluated once by the static initializer when the class is first used; if
        /// Utilities.GetProductVersion throws there, the runtime raises a
        /// TypeInitializationException and every later access to this class fails for the rest of
        /// the process.
        /// </summary>
        internal static string _CurrentVersionNumber = Utilities.GetProductVersion();
        internal static double _ScreenDPI;
        internal static bool _DisableMainOnTop = true;
        internal static bool _ManuallyDeactivatedShieldClicked = false;
        internal static bool _UserClickedNo = false;
        internal static bool _AlreadyAllowed = false;
        /// <summary>
        /// These four prompt positions are read on load but SaveSettingsToFile does not write them,
        /// so changing them here does not persist through that method.
        /// </summary>
        internal static int _MiniPromptLeft;
        internal static int _MiniPromptTop;
        internal static int _UserPromptLeft;
        internal static int _UserPromptTop;
        internal static bool _ToggleVSMode;
        internal static bool _MaximizeSettings;
        internal static int _ThreatsBlocked;
        /// <summary>
        /// The false initializer holds only until the first load, which overwrites it with the
        /// stored "PerUserSettings" value.
        /// </summary>
        internal static bool _PerUserSettings = false;
        internal static bool _UpdateSettingsDATFilesOnExit = false;
        internal static bool _SyncingWithWebManagementConsole = false;
        internal static bool _ManuallyDeactivatedUSB = false;
        internal static bool _StayActive = false;
        internal static bool _ShowAllVulnerableApps;
        internal static bool _ShowAllTCPApps;
        internal static bool _EnableCustomFolders;
        /// <summary>
        /// Has no store key; the persisted ruleset setting is the string _CurrentRuleset.
        /// </summary>
        internal static int _CurrentRulesetCount;
        /// <summary>
        /// Each list starts empty and non-null; only _TCPAppsList is filled by the load method, and
        /// the save method writes none of the lists.
        /// </summary>
        internal static List<string> _WebAppsList = new List<string>();
        internal static List<string> _VulnerableAppsList = new List<string>();
        internal static List<string> _WindowsExludedVulnerableAppsList = new List<string>();
        internal static List<string> _TCPAppsList = new List<string>();
        internal static List<string> _ExcludedTCPAppsList = new List<string>();
        internal static List<string> _UserWebAppsList = new List<string>();
        internal static List<string> _UserVulnerableAppsList = new List<string>();
        /// <summary>
        /// Holds integers rather than names and is neither loaded nor saved here.
        /// </summary>
        internal static List<int> _TCPPIDList = new List<int>();
        internal static bool _OfflineMode;
        internal static int _SavedMode;
        internal static int _SecurityPosture;
        internal static int _SmartFirewall;
        internal static bool _UpdateNotify;
        internal static bool _Messages;
        internal static bool _DenyByDefault;
        internal static bool _AllowByDigitalSignatureUntilReactivation;
        internal static bool _USBSupport;
        internal static bool _BrowserFocus;
        internal static bool _AutoReactivate;
        internal static int _ReactivateSeconds;
        internal static bool _AutoDeactivate;
        internal static int _DeactivateSeconds;
        internal static bool _NotifyIfVSisOFF;
        internal static int _NotifyIfVSisOFFMinutes;
        internal static bool _AutoCleanTempFolders;
        internal static bool _ScanChildProcesses;
        internal static bool _AllowByParentID;
        internal static bool _EnableAntiExploit;
        internal static bool _DarkMode;
        internal static bool _AutoPositionShield;
        internal static bool _AlwaysOnTop;
        internal static bool _HideShieldinFullScreen;
        internal static bool _EnableSandboxButton;
        internal static int _EmailClientLinks;
        /// <summary>
        /// The true initializer applies only before the first load, which replaces it with the
        /// stored "EnableCountdownTimer" value.
        /// </summary>
        internal static bool _EnableCountdownTimer = true;
        internal static int _UserPromptDisplayTime;
        internal static bool _FlashCyberLockOnBlock;
        internal static int _NumberOfShieldFlashes;
        internal static bool _SimpleRightClick;
        internal static bool _RequireCaptcha;
        internal static int _Opacity;
        /// <summary>
        /// _Password and _Hint pass between the store and these fields unchanged; this class
        /// applies no transformation in either direction.
        /// </summary>
        internal static string _Password;
        internal static string _Hint;
        internal static bool _EnableRules;
        internal static string _CurrentRuleset;
        internal static bool _EnableSiriusGPT;
        /// <summary>
        /// _UnresolvedNotSafeItems, _LastSnapshotScanTime and _LastSnapshotScanDuration are loaded
        /// but, like the prompt positions, not written by SaveSettingsToFile.
        /// </summary>
        internal static int _UnresolvedNotSafeItems;
        internal static DateTime _LastSnapshotScanTime;
        internal static double _LastSnapshotScanDuration;
        internal static int _SiriusGPTAutoAllow;
        internal static bool _ShowSiriusGPTTrayIcon;
        internal static bool _SnapshotScanTimer;
        internal static int _SnapshotScanTimerInterval;
        internal static bool _NotifyNotSafeItems;
        internal static bool _CreateFirewallRules;
        internal static int _FirewallStatus;
        internal static bool _DisableLeftClick;
        internal static bool _ManagementConsolePassword;
        internal static bool _BackupWhitelist;
        internal static bool _BackupSettings;
        internal static string _OnPremiseWMC;
        internal static bool _CustomProxy;
        internal static string _ProxyAddress;
        internal static string _ProxyPort;
        internal static string _ProxyType;
        internal static string _UILanguage;

        /// <summary>
        /// Reads every persisted key into its field in the order listed and reports failure only
        /// through the developer log. An exception other than DllNotFoundException stops the
        /// sequence at the failing line. That field and all later ones keep their previous values,
        /// so the fields can end up a mix of stored and earlier values. A second call re-reads all
        /// scalar fields but appends to _TCPAppsList again.
        /// </summary>
        internal static void LoadSettingsIntoVariables()
        {
            try
            {
                // These six keys are each read and immediately written back with the same value
                // before any field is assigned. The same keys are read again further down into
                // _HideShield, _FormLeft, _MoveMe, _ShowAllTCPApps, _MiniPromptTop and _FormTop,
                // so those reads see whatever the write-back left in the store.
                VSSettings.SetBooleanItem("HideShield", VSSettings.GetBooleanItem("HideShield"));
                VSSettings.SetIntegerItem("FormLeft", VSSettings.GetIntegerItem("FormLeft"));
                VSSettings.SetBooleanItem("MoveMe", VSSettings.GetBooleanItem("MoveMe"));
                VSSettings.SetBooleanItem("ShowAllTCPApps", VSSettings.GetBooleanItem("ShowAllTCPApps"));
                VSSettings.SetIntegerItem("MiniPromptTop", VSSettings.GetIntegerItem("MiniPromptTop"));
                VSSettings.SetIntegerItem("FormTop", VSSettings.GetIntegerItem("FormTop"));
                _Email = VSSettings.GetStringItem("Email");
                _RegCode = VSSettings.GetStringItem("RegCode");
                _RegExpires = VSSettings.GetDateTimeItem("RegExpires");
                _CyberLockPro = VSSettings.GetBooleanItem("CyberLockPro");
                _MachineName = VSSettings.GetStringItem("MachineName");
                _GUID = VSSettings.GetStringItem("GUID");
                _OSVersion = VSSettings.GetStringItem("OSVersion");
                _IsWindowsHomeEdition = Utilities.IsWindowsHomeEdition();
                _VersionNumber = VSSettings.GetStringItem("VersionNumber");
                _FirstRun = VSSettings.GetBooleanItem("FirstRun");
                // This second read of HideShield, after the write-back above, is the one that sets
                // the field.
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
                // The stored value is one string with entries separated by "|". RemoveEmptyEntries
                // drops blanks, so "a.exe||b.exe|" adds just a.exe and b.exe, and an empty string
                // adds nothing. AddRange appends without clearing, so calling this method twice
                // doubles the entries. If the getter returned null, Split would throw and the
                // catch below would skip every field after this one.
                _TCPAppsList.AddRange(VSSettings.GetStringItem("TCPAppsList").Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries));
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
                _ScanChildProcesses = VSSettings.GetBooleanItem("ScanChildProcesses");
                _AllowByParentID = VSSettings.GetBooleanItem("AllowByParentID");
                _EnableAntiExploit = VSSettings.GetBooleanItem("EnableAntiExploit");
                _DarkMode = VSSettings.GetBooleanItem("DarkMode");
                _AutoPositionShield = VSSettings.GetBooleanItem("AutoPositionShield");
                _AlwaysOnTop = VSSettings.GetBooleanItem("AlwaysOnTop");
                _HideShieldinFullScreen = VSSettings.GetBooleanItem("HideShieldinFullScreen");
                _EnableSandboxButton = VSSettings.GetBooleanItem("EnableSandboxButton");
                _EmailClientLinks = VSSettings.GetIntegerItem("EmailClientLinks");
                _EnableCountdownTimer = VSSettings.GetBooleanItem("EnableCountdownTimer");
                _UserPromptDisplayTime = VSSettings.GetIntegerItem("UserPromptDisplayTime");
                _FlashCyberLockOnBlock = VSSettings.GetBooleanItem("FlashCyberLockOnBlock");
                _NumberOfShieldFlashes = VSSettings.GetIntegerItem("NumberOfShieldFlashes");
                _SimpleRightClick = VSSettings.GetBooleanItem("SimpleRightClick");
                _RequireCaptcha = VSSettings.GetBooleanItem("RequireCaptcha");
                _Opacity = VSSettings.GetIntegerItem("Opacity");
                _Password = VSSettings.GetStringItem("Password");
                _Hint = VSSettings.GetStringItem("Hint");
                _EnableRules = VSSettings.GetBooleanItem("EnableRules");
                _CurrentRuleset = VSSettings.GetStringItem("CurrentRuleset");
                _EnableSiriusGPT = VSSettings.GetBooleanItem("EnableSiriusGPT");
                _UnresolvedNotSafeItems = VSSettings.GetIntegerItem("UnresolvedNotSafeItems");
                _LastSnapshotScanTime = VSSettings.GetDateTimeItem("LastSnapshotScanTime");
                _LastSnapshotScanDuration = VSSettings.GetDoubleItem("LastSnapshotScanDuration");
                _SiriusGPTAutoAllow = VSSettings.GetIntegerItem("SiriusGPTAutoAllow");
                _ShowSiriusGPTTrayIcon = VSSettings.GetBooleanItem("ShowSiriusGPTTrayIcon");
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
                // Reaching this line means every key above loaded without an exception.
                _UILanguage = VSSettings.GetStringItem("UILanguage");
            }
            catch (DllNotFoundException)
            {
                // A DllNotFoundException from any call above is rethrown to the caller instead of
                // being logged, so it is the only failure that escapes this method.
                throw;
            }
            catch (Exception ex)
            {
                // Every other exception is logged with its message and stack trace and then
                // swallowed; the caller gets no signal that the load stopped early.
                DeveloperLog.LogError("Error in LoadSettingsIntoVariables" + ex.Message + (Environment.NewLine + ex.StackTrace));
            }
        }

        /// <summary>
        /// Writes the fields back under the same keys the load uses. The load reads VersionNumber,
        /// MiniPromptLeft/Top, UserPromptLeft/Top, TCPAppsList, UnresolvedNotSafeItems,
        /// LastSnapshotScanTime and LastSnapshotScanDuration, but this method does not write them.
        /// String fields that were never loaded are passed to the setters as null.
        /// </summary>
        internal static void SaveSettingsToFile()
        {
            try
            {
                // The writes run in this order with no rollback: if one setter throws, the keys
                // before it are already updated and the ones after it keep their old stored
                // values.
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
                VSSettings.SetBooleanItem("ScanChildProcesses", _ScanChildProcesses);
                VSSettings.SetBooleanItem("AllowByParentID", _AllowByParentID);
                VSSettings.SetBooleanItem("EnableAntiExploit", _EnableAntiExploit);
                VSSettings.SetBooleanItem("DarkMode", _DarkMode);
                VSSettings.SetBooleanItem("AutoPositionShield", _AutoPositionShield);
                VSSettings.SetBooleanItem("AlwaysOnTop", _AlwaysOnTop);
                VSSettings.SetBooleanItem("HideShieldinFullScreen", _HideShieldinFullScreen);
                VSSettings.SetBooleanItem("EnableSandboxButton", _EnableSandboxButton);
                VSSettings.SetIntegerItem("EmailClientLinks", _EmailClientLinks);
                VSSettings.SetBooleanItem("EnableCountdownTimer", _EnableCountdownTimer);
                VSSettings.SetIntegerItem("UserPromptDisplayTime", _UserPromptDisplayTime);
                VSSettings.SetBooleanItem("FlashCyberLockOnBlock", _FlashCyberLockOnBlock);
                VSSettings.SetIntegerItem("NumberOfShieldFlashes", _NumberOfShieldFlashes);
                VSSettings.SetBooleanItem("SimpleRightClick", _SimpleRightClick);
                VSSettings.SetBooleanItem("RequireCaptcha", _RequireCaptcha);
                VSSettings.SetIntegerItem("Opacity", _Opacity);
                VSSettings.SetStringItem("Password", _Password);
                VSSettings.SetStringItem("Hint", _Hint);
                VSSettings.SetBooleanItem("EnableRules", _EnableRules);
                VSSettings.SetStringItem("CurrentRuleset", _CurrentRuleset);
                VSSettings.SetBooleanItem("EnableSiriusGPT", _EnableSiriusGPT);
                VSSettings.SetIntegerItem("SiriusGPTAutoAllow", _SiriusGPTAutoAllow);
                VSSettings.SetBooleanItem("ShowSiriusGPTTrayIcon", _ShowSiriusGPTTrayIcon);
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
                // Unlike the load, this method rethrows no exception type, not even
                // DllNotFoundException; every failure is logged and swallowed, and the caller gets
                // no signal.
                DeveloperLog.LogError("Error in SaveSettingsToFile:" + ex.Message + (Environment.NewLine + ex.StackTrace));
            }
        }
    }
}
