/*
 * Keeps a fixed registry of named settings, each with a declared type and a default, and reads and
 * writes them through one SettingsStorage bound to the path from Paths.SettingsPath. The static
 * constructor builds the registry and the storage once, before any member is used, and tries to
 * create the settings file if it is absent. Every typed Get and Set goes through the same steps:
 * the name must be in the registry, and the requested type must match the declared one. Reads fall
 * back to the declared default when storage holds no value. Reset deletes stored values for most
 * keys so that their defaults show again.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CyberLock
{
    internal static class VSSettings
    {
        /// <summary>
        /// Runs once, on the first use of any VSSettings member. _path is read first because the
        /// storage and the file check both use it. The registry is filled before the file check, so
        /// a failed file creation is only logged after every definition already exists.
        /// </summary>
        static VSSettings()
        {
            // Read once; later changes to Paths.SettingsPath do not move this class to another
            // file.
            _path = Paths.SettingsPath;
            // The storage object is created before the file is known to exist. It is kept for the
            // whole process and shared by every get, set and Reset below.
            _storage = new SettingsStorage(_path);
            // Each key names one setting and carries its declared type and default. Keys are
            // compared exactly and case-sensitively, and dotted and plain names are separate
            // entries, so Options.BackupSettings and BackupSettings are two different settings. A
            // duplicate key makes the initializer throw, which fails the static constructor, and
            // every later use of VSSettings then throws TypeInitializationException. Defaults are
            // evaluated here once, so the DateTime.Now default of Options.DebugOverrideCategory is
            // the moment this class was first touched, not the time of each read.
            _definitions = new Dictionary<string, SettingsItemData>
            {
                { "Setup.Language", new StringSettingsData(string.Empty) },
                { "Setup.Country", new StringSettingsData(string.Empty) },
                { "Setup.DateLastSelfScanned", new DateSettingsData(DateTime.MinValue) },
                { "Block.RegistryKeyValue", new BooleanSettingsData(false) },
                { "Connection.LandeRenGUID", new StringSettingsData(null) },
                { "Connection.LandeRenURL", new StringSettingsData(null) },
                { "Connection.EncryptedLandeRenKeyLast", new StringSettingsData(null) },
                { "Connection.MachineIdentifier", new StringSettingsData(null) },
                { "Connection.SenderVersion", new StringSettingsData(string.Empty) },
                { "Connection.ServiceDebugEnabled", new BooleanSettingsData(true) },
                { "Connection.ClientDebugEnabled", new BooleanSettingsData(false) },
                { "Connection.PingResult", new IntegerSettingsData(0) },
                { "Connection.HttpStatusCode", new IntegerSettingsData(0) },
                { "Connection.MostRecentHandshake", new BooleanSettingsData(false) },
                { "Connection.ConnectionStatus", new BooleanSettingsData(true) },
                { "DX.CategoryBrand", new IntegerSettingsData(-1) },
                { "DX.CategoryStealth", new IntegerSettingsData(-1) },
                { "DX.CategoryEvolution", new IntegerSettingsData(-1) },
                { "DX.CategoryFreedom", new IntegerSettingsData(-1) },
                { "DX.DidSundayCountAble", new BooleanSettingsData(false) },
                { "DX.NumTimesConnected", new IntegerSettingsData(0) },
                { "DX.LastScanResults", new BooleanSettingsData(false) },
                { "DX.LastCleanResults", new BooleanSettingsData(false) },
                { "DX.UserReportingLogging", new BooleanSettingsData(false) },
                { "DX.UserReportingMessaging", new BooleanSettingsData(false) },
                { "DX.UserReportingEnabled", new BooleanSettingsData(true) },
                { "Options.LoggingLevel", new StringSettingsData(LoggingOptions.Default) },
                { "Options.UIToolTip", new StringSettingsData(string.Empty) },
                { "Options.UIMessaging", new StringSettingsData(string.Empty) },
                { "Options.UISpeak", new StringSettingsData(string.Empty) },
                { "Options.UIWindow", new StringSettingsData(string.Empty) },
                { "Options.UILanguage", new StringSettingsData(string.Empty) },
                { "Options.UISetup", new BooleanSettingsData(false) },
                { "Options.UIHelpTipShownCount", new IntegerSettingsData(3) },
                { "Options.UITipOfTheDayIndex", new IntegerSettingsData(0) },
                { "Options.UIHTML_BoxColor_Time", new BooleanSettingsData(true) },
                { "Options.UIHTML_BoxColor_Type", new BooleanSettingsData(true) },
                { "Options.UIHTML_BoxColor_Exe", new BooleanSettingsData(true) },
                { "Options.UIHTML_BoxColor_Group", new BooleanSettingsData(true) },
                { "Options.UIHTML_BoxColor_PID", new BooleanSettingsData(true) },
                { "Options.UIHTML_BoxColor_IP", new BooleanSettingsData(true) },
                { "Options.UIHTML_BoxColor_RawHash", new BooleanSettingsData(true) },
                { "Options.UIHTML_BoxColor_Sent", new BooleanSettingsData(true) },
                { "Options.UIHTML_BoxColor_Price", new BooleanSettingsData(true) },
                { "Options.DetectionUsageData", new IntegerSettingsData(300) },
                { "Options.DetectionLogging", new BooleanSettingsData(false) },
                { "Options.MisDetectionThreshold", new IntegerSettingsData(600) },
                { "Options.MisDetectionMessaging", new BooleanSettingsData(true) },
                { "Options.MisDetectionDelayTime", new IntegerSettingsData(5) },
                { "Options.AllowUploading", new BooleanSettingsData(true) },
                { "Options.RepairedFilesRequired", new IntegerSettingsData(0) },
                { "Options.RepairedFilesMaximum", new IntegerSettingsData(500) },
                { "Options.BackupSettings", new BooleanSettingsData(true) },
                { "Options.ScanHistoryEnabled", new BooleanSettingsData(true) },
                { "Options.TrendingPickupsNewInstalls", new BooleanSettingsData(true) },
                { "Options.TrendingPickupsMistakesRepaired", new BooleanSettingsData(true) },
                { "Options.TrendingPickupsNonLoadedInstalls", new BooleanSettingsData(true) },
                { "Options.DebugInfoProxyBypass", new BooleanSettingsData(false) },
                { "Options.DebugInfoSelectIP", new BooleanSettingsData(true) },
                { "Options.DebugInfoSaveIP", new BooleanSettingsData(false) },
                { "Options.DebugSetIPAddress", new IntegerSettingsData(1) },
                { "Options.DebugUseTEST", new BooleanSettingsData(true) },
                { "Options.DebugUseRAM", new IntegerSettingsData(20) },
                { "Options.DebugIgnoreLists", new BooleanSettingsData(true) },
                { "Options.DebugTerminalTimeout", new IntegerSettingsData(7) },
                { "Options.DebugSmartWindowInfo", new BooleanSettingsData(true) },
                { "Options.DebugSmartWindowForcePopOut", new BooleanSettingsData(false) },
                { "Options.DebugRing", new IntegerSettingsData(65) },
                { "Options.DebugOverrideUserAccount", new StringSettingsData(null) },
                { "Options.DebugOverrideUserGroup", new StringSettingsData(null) },
                { "Options.DebugAllTickers", new BooleanSettingsData(true) },
                { "Options.DebugUsageData", new IntegerSettingsData(1) },
                { "Options.DebugAllowTokens", new IntegerSettingsData(0) },
                { "Options.DebugOverrideCategory", new DateSettingsData(DateTime.Now) },
                { "Options.DebugEnforcementRate", new DoubleSettingsData(0d) },
                { "Options.DebugCleanFileSave", new BooleanSettingsData(true) },
                { "Options.DebugKillRetry", new BooleanSettingsData(true) },
                { "Options.DebugKillRetryDelay", new IntegerSettingsData(12) },
                { "Options.DebugRemoteManagement", new BooleanSettingsData(false) },
                { "Options.DebugDBLogging", new BooleanSettingsData(false) },
                { "Options.DebugDBEnabled", new IntegerSettingsData(0) },
                { "Options.DebugDisableMonAPI", new BooleanSettingsData(false) },
                { "Options.DebugDisableRegAPI", new BooleanSettingsData(true) },
                { "Options.DebugLocationPath", new BooleanSettingsData(false) },
                { "Options.DebugSkipToAction", new BooleanSettingsData(false) },
                { "Options.DebugCursor", new StringSettingsData(null) },
                { "Options.DebugMirror", new BooleanSettingsData(false) },
                { "Options.DebugVolumeSource", new StringSettingsData(null) },
                { "Options.DebugVolumeTarget", new StringSettingsData(null) },
                { "Options.AutoSettingsScan", new StringSettingsData("Q") },
                { "Options.AutoSettingsStartup", new StringSettingsData("Checkup") },
                // the settings that LocalSettings, Utilities and CurrentData keep
                { "HideShield", new BooleanSettingsData(false) },
                { "FormLeft", new IntegerSettingsData(0) },
                { "MoveMe", new BooleanSettingsData(false) },
                { "ShowAllTCPApps", new BooleanSettingsData(false) },
                { "MiniPromptTop", new IntegerSettingsData(0) },
                { "FormTop", new IntegerSettingsData(0) },
                { "Email", new StringSettingsData(string.Empty) },
                { "RegCode", new StringSettingsData(string.Empty) },
                { "RegExpires", new DateSettingsData(DateTime.MinValue) },
                { "CyberLockPro", new BooleanSettingsData(false) },
                { "MachineName", new StringSettingsData(string.Empty) },
                { "GUID", new StringSettingsData(string.Empty) },
                { "OSVersion", new StringSettingsData(string.Empty) },
                { "VersionNumber", new StringSettingsData(string.Empty) },
                { "FirstRun", new BooleanSettingsData(true) },
                { "MiniPromptLeft", new IntegerSettingsData(0) },
                { "UserPromptLeft", new IntegerSettingsData(0) },
                { "UserPromptTop", new IntegerSettingsData(0) },
                { "MaximizeSettings", new BooleanSettingsData(false) },
                { "ThreatsBlocked", new IntegerSettingsData(0) },
                { "PerUserSettings", new BooleanSettingsData(false) },
                { "ShowAllVulnerableApps", new BooleanSettingsData(false) },
                { "EnableCustomFolders", new BooleanSettingsData(false) },
                { "TCPAppsList", new StringSettingsData(string.Empty) },
                { "OfflineMode", new BooleanSettingsData(false) },
                { "SavedMode", new IntegerSettingsData(0) },
                { "SecurityPosture", new IntegerSettingsData(0) },
                { "SmartFirewall", new IntegerSettingsData(0) },
                { "UpdateNotify", new BooleanSettingsData(false) },
                { "Messages", new BooleanSettingsData(false) },
                { "DenyByDefault", new BooleanSettingsData(false) },
                { "AllowByDigitalSignatureUntilReactivation", new BooleanSettingsData(false) },
                { "USBSupport", new BooleanSettingsData(false) },
                { "BrowserFocus", new BooleanSettingsData(false) },
                { "AutoReactivate", new BooleanSettingsData(false) },
                { "ReactivateSeconds", new IntegerSettingsData(0) },
                { "AutoDeactivate", new BooleanSettingsData(false) },
                { "DeactivateSeconds", new IntegerSettingsData(0) },
                { "NotifyIfVSisOFF", new BooleanSettingsData(false) },
                { "NotifyIfVSisOFFMinutes", new IntegerSettingsData(0) },
                { "AutoCleanTempFolders", new BooleanSettingsData(false) },
                { "ScanChildProcesses", new BooleanSettingsData(false) },
                { "AllowByParentID", new BooleanSettingsData(false) },
                { "EnableAntiExploit", new BooleanSettingsData(false) },
                { "DarkMode", new BooleanSettingsData(false) },
                { "AutoPositionShield", new BooleanSettingsData(false) },
                { "AlwaysOnTop", new BooleanSettingsData(false) },
                { "HideShieldinFullScreen", new BooleanSettingsData(false) },
                { "EnableSandboxButton", new BooleanSettingsData(false) },
                { "EmailClientLinks", new IntegerSettingsData(0) },
                { "EnableCountdownTimer", new BooleanSettingsData(false) },
                { "UserPromptDisplayTime", new IntegerSettingsData(30) },
                { "FlashCyberLockOnBlock", new BooleanSettingsData(false) },
                { "NumberOfShieldFlashes", new IntegerSettingsData(0) },
                { "SimpleRightClick", new BooleanSettingsData(false) },
                { "RequireCaptcha", new BooleanSettingsData(false) },
                { "Opacity", new IntegerSettingsData(100) },
                { "Password", new StringSettingsData(string.Empty) },
                { "Hint", new StringSettingsData(string.Empty) },
                { "EnableRules", new BooleanSettingsData(false) },
                { "CurrentRuleset", new StringSettingsData(string.Empty) },
                { "EnableSiriusGPT", new BooleanSettingsData(false) },
                { "UnresolvedNotSafeItems", new IntegerSettingsData(0) },
                { "LastSnapshotScanTime", new DateSettingsData(DateTime.MinValue) },
                { "LastSnapshotScanDuration", new DoubleSettingsData(0d) },
                { "SiriusGPTAutoAllow", new IntegerSettingsData(0) },
                { "ShowSiriusGPTTrayIcon", new BooleanSettingsData(false) },
                { "SnapshotScanTimer", new BooleanSettingsData(false) },
                { "SnapshotScanTimerInterval", new IntegerSettingsData(12) }, // GetIntervalValue's default: MaintenanceLoop divides by it
                { "NotifyNotSafeItems", new BooleanSettingsData(false) },
                { "CreateFirewallRules", new BooleanSettingsData(false) },
                { "FirewallStatus", new IntegerSettingsData(0) },
                { "DisableLeftClick", new BooleanSettingsData(false) },
                { "ManagementConsolePassword", new BooleanSettingsData(false) },
                { "BackupWhitelist", new BooleanSettingsData(false) },
                { "BackupSettings", new BooleanSettingsData(false) },
                { "OnPremiseWMC", new StringSettingsData(string.Empty) },
                { "CustomProxy", new BooleanSettingsData(false) },
                { "ProxyAddress", new StringSettingsData(string.Empty) },
                { "ProxyPort", new StringSettingsData(string.Empty) },
                { "ProxyType", new StringSettingsData(string.Empty) },
                { "UILanguage", new StringSettingsData(string.Empty) },
                { "TCP", new StringSettingsData(string.Empty) },
                { "VS_Locale", new StringSettingsData(string.Empty) },
                { "WebAppsList", new StringSettingsData(string.Empty) },
                { "VulnerableAppsList", new StringSettingsData(string.Empty) },
                { "WindowsExludedVulnerableAppsList", new StringSettingsData(string.Empty) },
                { "ExcludedTCPAppsList", new StringSettingsData(string.Empty) },
                { "AuthToken", new StringSettingsData(string.Empty) },
                { "CachedVersionNumber", new StringSettingsData(string.Empty) },
                { "UserId", new StringSettingsData(string.Empty) },
                { "FirstRunError", new BooleanSettingsData(false) },
                { "FirstRunFirewallNotOn", new BooleanSettingsData(false) },
                { "FirstRunFirewallOn", new BooleanSettingsData(false) },
                { "ActivationKey", new StringSettingsData(string.Empty) },
                { "ExpiryDate", new DateSettingsData(DateTime.MinValue) },
                { "FullyActivated", new BooleanSettingsData(false) },
                { "_AppLeft", new IntegerSettingsData(0) },
                { "_AppTop", new IntegerSettingsData(0) },
                { "49547C434C5F454E47494E45", new StringSettingsData(string.Empty) },
                { "4954964B4F5277417A7A443F756B7946627A6370", new StringSettingsData(string.Empty) },
                { "4954964C434B5F4C4F474F", new StringSettingsData(string.Empty) },
            };
            // File.Exists is checked first, so Storage.InitializeSettingsFileSchema runs only when
            // the file is missing. When it returns false the constructor does not throw: the
            // failure is logged and the type still finishes initializing.
            if (!File.Exists(_path) && !Storage.InitializeSettingsFileSchema(_path))
            {
                DeveloperLog.LogError("[-] VSSettings: Could not create settings file.");
            }
        }

        /// <summary>
        /// Restores defaults by deleting stored values rather than writing the defaults back. Once
        /// a key is gone, InternalGetProperty falls back to the registry default. Only keys in the
        /// registry are visited, so values stored under names absent from it are left as they are.
        /// </summary>
        internal static void Reset()
        {
            foreach (KeyValuePair<string, SettingsItemData> keyValuePair in _definitions)
            {
                // The listed keys are exempt and keep their stored values across a reset. For
                // example, if Options.AllowUploading was stored as false it stays false, while
                // Opacity loses its stored value and reads back as 100. The comparison is ordinal
                // and case-sensitive, so a key added to this list must be spelled exactly as in
                // the registry, or it is reset like the rest.
                if (!keyValuePair.Key.Equals("Connection.MachineIdentifier") && !keyValuePair.Key.Equals("Connection.HttpStatusCode") && !keyValuePair.Key.Equals("Connection.ConnectionStatus") && !keyValuePair.Key.Equals("Options.DebugSmartWindowForcePopOut") && !keyValuePair.Key.Equals("Options.DebugOverrideUserAccount") && !keyValuePair.Key.Equals("Options.DebugOverrideUserGroup") && !keyValuePair.Key.Equals("Options.DebugMirror") && !keyValuePair.Key.Equals("Options.DebugVolumeSource") && !keyValuePair.Key.Equals("Options.DebugVolumeTarget") && !keyValuePair.Key.Equals("Options.DebugEnforcementRate") && !keyValuePair.Key.Equals("Options.MisDetectionDelayTime") && !keyValuePair.Key.Equals("Options.AllowUploading") && !keyValuePair.Key.Equals("Options.BackupSettings") && !keyValuePair.Key.Equals("Options.ScanHistoryEnabled") && !keyValuePair.Key.Equals("Options.TrendingPickupsMistakesRepaired") && !keyValuePair.Key.Equals("Options.TrendingPickupsNonLoadedInstalls") && !keyValuePair.Key.Equals("Options.DebugKillRetry") && !keyValuePair.Key.Equals("Options.DebugKillRetryDelay") && !keyValuePair.Key.Equals("Options.DebugUsageData") && !keyValuePair.Key.Equals("Options.AutoSettingsScan") && !keyValuePair.Key.Equals("Options.AutoSettingsStartup"))
                {
                    // Only keys that storage reports as present are passed to DeleteValue; a
                    // setting that was never written is skipped.
                    if (_storage.IsKeyAvailable(keyValuePair.Key))
                    {
                        _storage.DeleteValue(keyValuePair.Key);
                    }
                }
            }
            // Called only after the loop has finished, so LocalSettings.LoadSettingsIntoVariables
            // sees storage with every deletion already applied.
            LocalSettings.LoadSettingsIntoVariables();
            // The backup flag is read after the load call returns, and
            // LorviTo.SaveSettingsToTheCloud runs only when the flag is true.
            if (LocalSettings._BackupSettings)
            {
                LorviTo.SaveSettingsToTheCloud();
            }
        }

        /// <summary>
        /// Guards every get and set. A name not in the registry throws ArgumentException with the
        /// name in its message, so a misspelled name fails at the call and a set never reaches
        /// storage under an unregistered key.
        /// </summary>
        private static void CheckPropertyName(string propertyName)
        {
            if (!_definitions.ContainsKey(propertyName))
            {
                throw new ArgumentException(propertyName + " is not a valid property in our registry.");
            }
        }

        /// <summary>
        /// Returns the raw stored object, or the registry default when storage has none. The name
        /// check must run before the type check, because _definitions[propertyName] would otherwise
        /// throw KeyNotFoundException for an unknown name. Example: with nothing stored,
        /// GetIntegerItem("Opacity") passes both checks and returns the default 100; after
        /// SetIntegerItem("Opacity", 80) it returns the stored 80.
        /// </summary>
        private static object InternalGetProperty(string propertyName, Type type)
        {
            CheckPropertyName(propertyName);
            // The requested type must equal the declared one exactly. Asking for a setting under
            // any other type throws ArgumentException before storage is touched.
            _definitions[propertyName].ValidateType(type);
            // Storage is asked twice, once to test for the key and once to read it. A read never
            // writes the default into storage.
            if (_storage.IsKeyAvailable(propertyName))
            {
                return _storage[propertyName];
            }
            return _definitions[propertyName].DefaultValue;
        }

        /// <summary>
        /// Applies the same name and type checks as a read, then writes the value to storage. The
        /// registry default itself never changes, so Reset can bring it back.
        /// </summary>
        private static void InternalSetProperty(string propertyName, Type type, object value)
        {
            CheckPropertyName(propertyName);
            _definitions[propertyName].ValidateType(type);
            // Overwrites any earlier stored value for this name.
            _storage[propertyName] = value;
        }

        /// <summary>
        /// Never returns null. Convert.ToString turns a null object into an empty string, so
        /// settings declared with a null default, such as Connection.LandeRenGUID, read as "" until
        /// something is stored.
        /// </summary>
        internal static string GetStringItem(string propertyName)
        {
            string text = Convert.ToString(InternalGetProperty(propertyName, typeof(string)));
            if (text == null)
            {
                return "";
            }
            return text;
        }

        /// <summary>
        /// Null is replaced by "" before storing, so this method never writes null, and a later
        /// GetStringItem reads back "".
        /// </summary>
        internal static void SetStringItem(string propertyName, string value)
        {
            if (value == null)
            {
                value = "";
            }
            InternalSetProperty(propertyName, typeof(string), value);
        }

        /// <summary>
        /// Convert.ToInt32 accepts whatever object storage returns: null gives 0, a string such as
        /// "42" is parsed to 42 using the current culture, and a non-numeric string throws
        /// FormatException.
        /// </summary>
        internal static int GetIntegerItem(string propertyName)
        {
            return Convert.ToInt32(InternalGetProperty(propertyName, typeof(int)));
        }

        /// <summary>
        /// The int is boxed and passed on; the call throws ArgumentException if the name is not
        /// declared with type int.
        /// </summary>
        internal static void SetIntegerItem(string propertyName, int value)
        {
            InternalSetProperty(propertyName, typeof(int), value);
        }

        /// <summary>
        /// Convert.ToBoolean maps null to false and parses the strings "True" and "False"
        /// case-insensitively; any other string throws FormatException.
        /// </summary>
        internal static bool GetBooleanItem(string propertyName)
        {
            return Convert.ToBoolean(InternalGetProperty(propertyName, typeof(bool)));
        }

        /// <summary>
        /// Throws ArgumentException unless the name is declared with type bool.
        /// </summary>
        internal static void SetBooleanItem(string propertyName, bool value)
        {
            InternalSetProperty(propertyName, typeof(bool), value);
        }

        /// <summary>
        /// Convert.ToDateTime maps null to DateTime.MinValue and parses strings with the current
        /// culture.
        /// </summary>
        internal static DateTime GetDateTimeItem(string propertyName)
        {
            return Convert.ToDateTime(InternalGetProperty(propertyName, typeof(DateTime)));
        }

        /// <summary>
        /// Throws ArgumentException unless the name is declared with type DateTime.
        /// </summary>
        internal static void SetDateTimeItem(string propertyName, DateTime value)
        {
            InternalSetProperty(propertyName, typeof(DateTime), value);
        }

        internal static double GetDoubleItem(string propertyName)
        {
            return Convert.ToDouble(InternalGetProperty(propertyName, typeof(double)));
        }

        /// <summary>
        /// Throws ArgumentException unless the name is declared with type double.
        /// </summary>
        internal static void SetDoubleItem(string propertyName, double value)
        {
            InternalSetProperty(propertyName, typeof(double), value);
        }

        /// <summary>
        /// Assigned once in the static constructor and used both for the storage and for the
        /// file-existence check.
        /// </summary>
        private static string _path;

        /// <summary>
        /// Shared by every get, set and Reset; it is never replaced after the static constructor.
        /// </summary>
        private static SettingsStorage _storage;

        /// <summary>
        /// Fixed name-to-definition map; no method adds or removes entries after construction.
        /// </summary>
        private static Dictionary<string, SettingsItemData> _definitions;
    }
}
