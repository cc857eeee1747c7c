/*
 * Collects one device's settings in a flat, mutable object, mostly nullable booleans, integers and
 * strings, so each setting can be present or absent on its own. Every property only reads or
 * writes its backing field. Nothing validates a value, fills in a default or links related
 * settings such as a toggle and its interval. DeviceSettingsEventArgs carries an instance of this
 * class to event handlers. A new instance reads null everywhere except LastSnapshotScanTime, which
 * starts at DateTime.MinValue, and LastSnapshotScanDuration, which starts at 0.
 */
using System;

namespace LandeRen.API.Entities
{
    public class DeviceSettings
    {
        /// <summary>
        /// Each bool? has three states. A reader that writes settings.OfflineMode == true gets
        /// false for both false and null, while settings.OfflineMode.Value throws
        /// InvalidOperationException when the value is null, so choose the check that matches how
        /// an absent setting should behave.
        /// </summary>
        private bool? offlineMode;
        /// <summary>
        /// savedMode, securityPosture, emailClientLinks, whitelistCloudAutoAllow and firewallStatus
        /// are stored as raw ints; this class gives their values no meaning and accepts any int,
        /// including negatives.
        /// </summary>
        private int? savedMode;
        private int? securityPosture;
        private bool? updateNotify;
        private bool? messages;
        private bool? denyByDefault;
        /// <summary>
        /// allowProgramFiles and allowSystem32 are independent of denyByDefault, and none of the
        /// three is derived from another.
        /// </summary>
        private bool? allowProgramFiles;
        private bool? allowSystem32;
        private bool? allowByDigitalSignatureUntilReactivation;
        private bool? usbSupport;
        private bool? browserFocus;
        private bool? autoReactivate;
        /// <summary>
        /// Paired by name with autoReactivate, but the two are stored independently. AutoReactivate
        /// false with ReactivateSeconds 30 is a valid state here, and so is AutoReactivate true
        /// with ReactivateSeconds null.
        /// </summary>
        private int? reactivateSeconds;
        private bool? autoDeactivate;
        /// <summary>
        /// Stored independently of autoDeactivate, like the reactivate pair. A caller that needs a
        /// usable interval must handle null and non-positive values itself, because a value such as
        /// DeactivateSeconds -1 is accepted.
        /// </summary>
        private int? deactivateSeconds;
        private bool? notifyIfVSisOff;
        /// <summary>
        /// The unit in the name is not enforced; the field is a plain nullable int like the
        /// interval fields above.
        /// </summary>
        private int? notifyIfVSisOFFMinutes;
        private bool? autoCleanTempFolders;
        /// <summary>
        /// Limited to the int range, so the largest size it can hold is 2147483647, in whatever
        /// unit the caller uses.
        /// </summary>
        private int? maxUploadFileSize;
        /// <summary>
        /// scanChildProcesses and allowByParentID are stored separately, so AllowByParentID can be
        /// true while ScanChildProcesses is null.
        /// </summary>
        private bool? scanChildProcesses;
        private bool? allowByParentID;
        private bool? enableAntiExploit;
        /// <summary>
        /// The display flags from darkMode to simpleMiniPrompt are independent bool? values; the
        /// class sets no defaults, so each one reads null on a new instance.
        /// </summary>
        private bool? darkMode;
        private bool? autoPositionShield;
        private bool? alwaysOnTop;
        private bool? hideShieldinFullScreen;
        private bool? simpleMiniPrompt;
        private bool? enableCountdownTimer;
        /// <summary>
        /// Another plain int?; nothing ties it to enableCountdownTimer above.
        /// </summary>
        private int? userPromptDisplayTime;
        private bool? flashLandeRenOnBlock;
        /// <summary>
        /// Any count is stored as given, including 0 or a negative number, whatever
        /// flashLandeRenOnBlock holds.
        /// </summary>
        private int? numberOfShieldFlashes;
        private bool? simpleRightClick;
        private bool? requireCaptcha;
        /// <summary>
        /// No clamping is done: setting Opacity to 150 or -5 stores exactly that, so a consumer
        /// that expects a bounded range must clamp the value itself.
        /// </summary>
        private int? opacity;
        private bool? enableSandboxButton;
        private int? emailClientLinks;
        /// <summary>
        /// Password and hint are separate strings; null and an empty string are distinct values,
        /// and both pass through unchanged.
        /// </summary>
        private string password;
        private string hint;
        private bool? enableRules;
        /// <summary>
        /// Holds the ruleset as a string; nothing checks that enableRules is true when a ruleset is
        /// set.
        /// </summary>
        private string currentRuleset;
        private bool? enableWhitelistCloud;
        /// <summary>
        /// Stored apart from enableWhitelistCloud, so EnableWhitelistCloudPrompt true alongside
        /// EnableWhitelistCloud false can be represented.
        /// </summary>
        private bool? enableWhitelistCloudPrompt;
        /// <summary>
        /// A nullable count, so an unset value reads null, which is distinct from 0 items.
        /// </summary>
        private int? unresolvedNotSafeItems;
        /// <summary>
        /// The only non-nullable DateTime field, so a settings object that never had it set reads
        /// DateTime.MinValue; test for that value, not for null, to detect a missing scan time.
        /// </summary>
        private DateTime lastSnapshotScanTime;
        /// <summary>
        /// A double that starts at 0.0, so an unset duration cannot be told apart from a recorded
        /// duration of zero.
        /// </summary>
        private double lastSnapshotScanDuration;
        private int? whitelistCloudAutoAllow;
        private bool? showWLCTrayIcon;
        private bool? snapshotScanTimer;
        /// <summary>
        /// Stored independently of snapshotScanTimer, like the other toggle and interval pairs.
        /// </summary>
        private int? snapshotScanTimerInterval;
        private bool? notifyNotSafeItems;
        /// <summary>
        /// createFirewallRules and firewallStatus are stored separately, so a status is kept even
        /// when CreateFirewallRules is false or null.
        /// </summary>
        private bool? createFirewallRules;
        private int? firewallStatus;
        private bool? disableLeftClick;
        private bool? autoAnalyzeWithCuckoo;
        /// <summary>
        /// A bool?, not a string. It is separate from the password field, and setting one leaves
        /// the other unchanged.
        /// </summary>
        private bool? managementConsolePassword;
        private bool? backupWhitelist;
        private bool? backupSettings;


        public bool? OfflineMode
        {
            get
            {
                return offlineMode;
            }

            set
            {
                offlineMode = value;
            }
        }

        public int? SavedMode
        {
            get
            {
                return savedMode;
            }

            set
            {
                savedMode = value;
            }
        }

        public int? SecurityPosture
        {
            get
            {
                return securityPosture;
            }

            set
            {
                securityPosture = value;
            }
        }

        public bool? UpdateNotify
        {
            get
            {
                return updateNotify;
            }

            set
            {
                updateNotify = value;
            }
        }

        public bool? Messages
        {
            get
            {
                return messages;
            }

            set
            {
                messages = value;
            }
        }

        public bool? DenyByDefault
        {
            get
            {
                return denyByDefault;
            }

            set
            {
                denyByDefault = value;
            }
        }

        public bool? AllowProgramFiles
        {
            get
            {
                return allowProgramFiles;
            }

            set
            {
                allowProgramFiles = value;
            }
        }

        public bool? AllowSystem32
        {
            get
            {
                return allowSystem32;
            }

            set
            {
                allowSystem32 = value;
            }
        }

        public bool? AllowByDigitalSignatureUntilReactivation
        {
            get
            {
                return allowByDigitalSignatureUntilReactivation;
            }

            set
            {
                allowByDigitalSignatureUntilReactivation = value;
            }
        }

        /// <summary>
        /// The property name differs in case from the field usbSupport, so code that works by
        /// member name sees USBSupport.
        /// </summary>
        public bool? USBSupport
        {
            get
            {
                return usbSupport;
            }

            set
            {
                usbSupport = value;
            }
        }

        public bool? BrowserFocus
        {
            get
            {
                return browserFocus;
            }

            set
            {
                browserFocus = value;
            }
        }

        public bool? AutoReactivate
        {
            get
            {
                return autoReactivate;
            }

            set
            {
                autoReactivate = value;
            }
        }

        public int? ReactivateSeconds
        {
            get
            {
                return reactivateSeconds;
            }

            set
            {
                reactivateSeconds = value;
            }
        }

        public bool? AutoDeactivate
        {
            get
            {
                return autoDeactivate;
            }

            set
            {
                autoDeactivate = value;
            }
        }

        public int? DeactivateSeconds
        {
            get
            {
                return deactivateSeconds;
            }

            set
            {
                deactivateSeconds = value;
            }
        }

        public bool? NotifyIfVSisOff
        {
            get
            {
                return notifyIfVSisOff;
            }

            set
            {
                notifyIfVSisOff = value;
            }
        }

        /// <summary>
        /// Spelled with OFF in capitals, unlike NotifyIfVSisOff above. The same applies to the
        /// lowercase "in" in HideShieldinFullScreen: code that binds settings by member name must
        /// match each spelling exactly.
        /// </summary>
        public int? NotifyIfVSisOFFMinutes
        {
            get
            {
                return notifyIfVSisOFFMinutes;
            }

            set
            {
                notifyIfVSisOFFMinutes = value;
            }
        }

        public bool? AutoCleanTempFolders
        {
            get
            {
                return autoCleanTempFolders;
            }

            set
            {
                autoCleanTempFolders = value;
            }
        }

        public int? MaxUploadFileSize
        {
            get
            {
                return maxUploadFileSize;
            }

            set
            {
                maxUploadFileSize = value;
            }
        }

        public bool? ScanChildProcesses
        {
            get
            {
                return scanChildProcesses;
            }

            set
            {
                scanChildProcesses = value;
            }
        }

        public bool? AllowByParentID
        {
            get
            {
                return allowByParentID;
            }

            set
            {
                allowByParentID = value;
            }
        }

        public bool? EnableAntiExploit
        {
            get
            {
                return enableAntiExploit;
            }

            set
            {
                enableAntiExploit = value;
            }
        }

        public bool? DarkMode
        {
            get
            {
                return darkMode;
            }

            set
            {
                darkMode = value;
            }
        }

        public bool? AutoPositionShield
        {
            get
            {
                return autoPositionShield;
            }

            set
            {
                autoPositionShield = value;
            }
        }

        public bool? AlwaysOnTop
        {
            get
            {
                return alwaysOnTop;
            }

            set
            {
                alwaysOnTop = value;
            }
        }

        public bool? HideShieldinFullScreen
        {
            get
            {
                return hideShieldinFullScreen;
            }

            set
            {
                hideShieldinFullScreen = value;
            }
        }

        public bool? SimpleMiniPrompt
        {
            get
            {
                return simpleMiniPrompt;
            }

            set
            {
                simpleMiniPrompt = value;
            }
        }

        public bool? EnableCountdownTimer
        {
            get
            {
                return enableCountdownTimer;
            }

            set
            {
                enableCountdownTimer = value;
            }
        }

        public int? UserPromptDisplayTime
        {
            get
            {
                return userPromptDisplayTime;
            }

            set
            {
                userPromptDisplayTime = value;
            }
        }

        public bool? FlashLandeRenOnBlock
        {
            get
            {
                return flashLandeRenOnBlock;
            }

            set
            {
                flashLandeRenOnBlock = value;
            }
        }

        public int? NumberOfShieldFlashes
        {
            get
            {
                return numberOfShieldFlashes;
            }

            set
            {
                numberOfShieldFlashes = value;
            }
        }

        public bool? SimpleRightClick
        {
            get
            {
                return simpleRightClick;
            }

            set
            {
                simpleRightClick = value;
            }
        }

        public bool? RequireCaptcha
        {
            get
            {
                return requireCaptcha;
            }

            set
            {
                requireCaptcha = value;
            }
        }

        public int? Opacity
        {
            get
            {
                return opacity;
            }

            set
            {
                opacity = value;
            }
        }

        public bool? EnableSandboxButton
        {
            get
            {
                return enableSandboxButton;
            }

            set
            {
                enableSandboxButton = value;
            }
        }

        public int? EmailClientLinks
        {
            get
            {
                return emailClientLinks;
            }

            set
            {
                emailClientLinks = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }

            set
            {
                password = value;
            }
        }

        public string Hint
        {
            get
            {
                return hint;
            }

            set
            {
                hint = value;
            }
        }

        public bool? EnableRules
        {
            get
            {
                return enableRules;
            }

            set
            {
                enableRules = value;
            }
        }

        public string CurrentRuleset
        {
            get
            {
                return currentRuleset;
            }

            set
            {
                currentRuleset = value;
            }
        }

        public bool? EnableWhitelistCloud
        {
            get
            {
                return enableWhitelistCloud;
            }

            set
            {
                enableWhitelistCloud = value;
            }
        }

        public bool? EnableWhitelistCloudPrompt
        {
            get
            {
                return enableWhitelistCloudPrompt;
            }

            set
            {
                enableWhitelistCloudPrompt = value;
            }
        }

        public int? UnresolvedNotSafeItems
        {
            get
            {
                return unresolvedNotSafeItems;
            }

            set
            {
                unresolvedNotSafeItems = value;
            }
        }

        /// <summary>
        /// Returns the stored struct as is, so the DateTimeKind the caller set (Utc, Local or
        /// Unspecified) is kept and never converted.
        /// </summary>
        public DateTime LastSnapshotScanTime
        {
            get
            {
                return lastSnapshotScanTime;
            }

            set
            {
                lastSnapshotScanTime = value;
            }
        }

        public double LastSnapshotScanDuration
        {
            get
            {
                return lastSnapshotScanDuration;
            }

            set
            {
                lastSnapshotScanDuration = value;
            }
        }

        public int? WhitelistCloudAutoAllow
        {
            get
            {
                return whitelistCloudAutoAllow;
            }

            set
            {
                whitelistCloudAutoAllow = value;
            }
        }

        public bool? ShowWLCTrayIcon
        {
            get
            {
                return showWLCTrayIcon;
            }

            set
            {
                showWLCTrayIcon = value;
            }
        }

        public bool? SnapshotScanTimer
        {
            get
            {
                return snapshotScanTimer;
            }

            set
            {
                snapshotScanTimer = value;
            }
        }

        public int? SnapshotScanTimerInterval
        {
            get
            {
                return snapshotScanTimerInterval;
            }

            set
            {
                snapshotScanTimerInterval = value;
            }
        }

        public bool? NotifyNotSafeItems
        {
            get
            {
                return notifyNotSafeItems;
            }

            set
            {
                notifyNotSafeItems = value;
            }
        }

        public bool? CreateFirewallRules
        {
            get
            {
                return createFirewallRules;
            }

            set
            {
                createFirewallRules = value;
            }
        }

        public int? FirewallStatus
        {
            get
            {
                return firewallStatus;
            }

            set
            {
                firewallStatus = value;
            }
        }

        public bool? DisableLeftClick
        {
            get
            {
                return disableLeftClick;
            }

            set
            {
                disableLeftClick = value;
            }
        }

        public bool? AutoAnalyzeWithCuckoo
        {
            get
            {
                return autoAnalyzeWithCuckoo;
            }

            set
            {
                autoAnalyzeWithCuckoo = value;
            }
        }

        public bool? ManagementConsolePassword
        {
            get
            {
                return managementConsolePassword;
            }

            set
            {
                managementConsolePassword = value;
            }
        }

        public bool? BackupWhitelist
        {
            get
            {
                return backupWhitelist;
            }

            set
            {
                backupWhitelist = value;
            }
        }

        public bool? BackupSettings
        {
            get
            {
                return backupSettings;
            }

            set
            {
                backupSettings = value;
            }
        }
        /// <summary>
        /// Declared beside its property rather than in the field block above, which has no effect
        /// on behaviour; the string is stored as given.
        /// </summary>
        private string onPremiseWMC;

        public string OnPremiseWMC
        {
            get
            {
                return onPremiseWMC;
            }

            set
            {
                onPremiseWMC = value;
            }
        }

        /// <summary>
        /// Stored as given, like onPremiseWMC, with no format check.
        /// </summary>
        private string onPremiseCuckoo;

        public string OnPremiseCuckoo
        {
            get
            {
                return onPremiseCuckoo;
            }

            set
            {
                onPremiseCuckoo = value;
            }
        }

        /// <summary>
        /// The four proxy settings are independent values; nothing clears or requires the address,
        /// port or type when useCustomProxy changes.
        /// </summary>
        private bool? useCustomProxy;
        private string proxyAddress;
        /// <summary>
        /// Kept as a string, so a value such as "8080" must be parsed where it is used. Non-numeric
        /// text, or a number outside the TCP port range 0 to 65535, is accepted here unchanged.
        /// </summary>
        private string proxyPort;
        private string proxyType;

        /// <summary>
        /// Exposes useCustomProxy under a different name, so code that reads or writes members by
        /// name, such as a serializer working on properties, sees CustomProxy.
        /// </summary>
        public bool? CustomProxy
        {
            get
            {
                return useCustomProxy;
            }

            set
            {
                useCustomProxy = value;
            }
        }
        /// <summary>
        /// Any string is stored, including null or an empty string, and no host or address parsing
        /// happens here.
        /// </summary>
        public string ProxyAddress
        {
            get
            {
                return proxyAddress;
            }

            set
            {
                proxyAddress = value;
            }
        }
        public string ProxyPort
        {
            get
            {
                return proxyPort;
            }

            set
            {
                proxyPort = value;
            }
        }
        /// <summary>
        /// The proxy type is free text; this class defines no expected values for it.
        /// </summary>
        public string ProxyType
        {
            get
            {
                return proxyType;
            }

            set
            {
                proxyType = value;
            }
        }
    }
}
