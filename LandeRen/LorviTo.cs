/*
 * Connects the local client to a remote cloud API through one shared, lazily created API client.
 * First access to Instance chooses the server URL, subscribes to two push events and fills in the
 * machine key from a chain of local sources. Settings move both ways: SaveSettingsToTheCloud
 * copies LocalSettings into a DeviceSettings object and sends it, while LoadSettingFromCloud and
 * the settings-changed push write a received object back into LocalSettings and save it to file.
 * Process lists are converted between the local and API ProcessItem types to upload snapshots, add
 * single items and download allowed processes. Most cloud calls are gated by IsProUser, and
 * failures are logged and turned into false, null, an empty list or an error message.
 */
using LandeRen.API;
using LandeRen.API.Entities;
using LandeRen.API.EventArgs;
using log4net;
using System;
using System.Collections.Generic;

namespace CyberLock
{
    internal class LorviTo
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(LorviTo));

        internal delegate void SettingsHasBeenChangedEventHandler();
        /// <summary>
        /// Raised only by the push handler, after pushed settings have been applied and saved to
        /// file. LoadSettingFromCloud applies settings the same way but does not raise it.
        /// </summary>
        internal static event SettingsHasBeenChangedEventHandler SettingsHasBeenChanged;

        /// <summary>
        /// Stays null until the first read of Instance. Nothing in this class sets it back to null,
        /// so the URL and event subscriptions chosen at creation last for the process.
        /// </summary>
        private static LandeRenApi _instance;
        /// <summary>
        /// Every cloud method in this class goes through this getter. A first access may therefore
        /// build the client and subscribe handlers, and every access re-checks the machine key.
        /// </summary>
        internal static LandeRenApi Instance
        {
            get
            {
                if (_instance == null)
                {
                    // A stored URL replaces CurrentData.CyberLockURL only when a machine GUID is
                    // also stored. Otherwise the client is built with whatever URL CurrentData
                    // already holds.
                    if (VSSettings.GetStringItem(Constants.MachineGUID).Length > 0)
                    {
                        CurrentData.CyberLockURL = VSSettings.GetStringItem(Constants.CyberLockURL);
                    }
                    _instance = new LandeRenApi(CurrentData.CyberLockURL);
                    // These subscriptions sit inside the creation branch, so each handler is
                    // attached exactly once, no matter how often Instance is read.
                    _instance.InstantConnection.DeviceSettingsChanged += LorviTo_SettingsChanged;
                    _instance.InstantConnection.ProcessAllowed += LorviTo_ProcessAllowed;
                    DeveloperLog.InitWebLogging();
                    _instance.UserAgent = $"Voodoo Shield API .NET Client - OS: {Utilities.GetOSVersion()}";
                }

                // This fallback chain runs on every access, not just at creation. It tries
                // LocalSettings._GUID first, then the stored MachineGUID, then CSM's machine GUID.
                // Each step runs only if the key is still null or empty, so a key that was empty
                // at creation gets filled on a later read once a source has one.
                if (string.IsNullOrEmpty(_instance.MachineKey))
                {
                    _instance.MachineKey = LocalSettings._GUID;
                }

                if (string.IsNullOrEmpty(_instance.MachineKey))
                {
                    _instance.MachineKey = VSSettings.GetStringItem(Constants.MachineGUID);
                }

                if (string.IsNullOrEmpty(_instance.MachineKey))
                {
                    _instance.MachineKey = CSM.Get().GetMachineGUID();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Does nothing for non-Pro users. Any failure while sending is only logged, so the caller
        /// gets no signal of success or failure.
        /// </summary>
        internal static void SaveSettingsToTheCloud()
        {
            if (IsProUser())
            {
                try
                {
                    // Some names differ between the two sides: EnableWhitelistCloud comes from
                    // _EnableSiriusGPT, WhitelistCloudAutoAllow from _SiriusGPTAutoAllow,
                    // ShowWLCTrayIcon from _ShowSiriusGPTTrayIcon and FlashLandeRenOnBlock from
                    // _FlashCyberLockOnBlock. A new setting must be added here and in the
                    // DeviceSettings overload of LorviTo_SettingsChanged to make the round trip.
                    // UnresolvedNotSafeItems is sent here but is not read back there.
                    var settings = new DeviceSettings
                    {
                        OfflineMode = LocalSettings._OfflineMode,
                        SavedMode = LocalSettings._SavedMode,
                        SecurityPosture = LocalSettings._SecurityPosture,
                        UpdateNotify = LocalSettings._UpdateNotify,
                        Messages = LocalSettings._Messages,

                        DenyByDefault = LocalSettings._DenyByDefault,
                        AllowByDigitalSignatureUntilReactivation = LocalSettings._AllowByDigitalSignatureUntilReactivation,
                        USBSupport = LocalSettings._USBSupport,
                        BrowserFocus = LocalSettings._BrowserFocus,
                        AutoReactivate = LocalSettings._AutoReactivate,
                        ReactivateSeconds = LocalSettings._ReactivateSeconds,
                        AutoDeactivate = LocalSettings._AutoDeactivate,
                        DeactivateSeconds = LocalSettings._DeactivateSeconds,
                        NotifyIfVSisOff = LocalSettings._NotifyIfVSisOFF,
                        NotifyIfVSisOFFMinutes = LocalSettings._NotifyIfVSisOFFMinutes,
                        AutoCleanTempFolders = LocalSettings._AutoCleanTempFolders,
                        ScanChildProcesses = LocalSettings._ScanChildProcesses,
                        AllowByParentID = LocalSettings._AllowByParentID,
                        EnableAntiExploit = LocalSettings._EnableAntiExploit,

                        DarkMode = LocalSettings._DarkMode,
                        AutoPositionShield = LocalSettings._AutoPositionShield,
                        AlwaysOnTop = LocalSettings._AlwaysOnTop,
                        HideShieldinFullScreen = LocalSettings._HideShieldinFullScreen,
                        EnableCountdownTimer = LocalSettings._EnableCountdownTimer,
                        UserPromptDisplayTime = LocalSettings._UserPromptDisplayTime,
                        FlashLandeRenOnBlock = LocalSettings._FlashCyberLockOnBlock,
                        NumberOfShieldFlashes = LocalSettings._NumberOfShieldFlashes,
                        SimpleRightClick = LocalSettings._SimpleRightClick,
                        RequireCaptcha = LocalSettings._RequireCaptcha,
                        Opacity = LocalSettings._Opacity,
                        EnableSandboxButton = LocalSettings._EnableSandboxButton,
                        EmailClientLinks = LocalSettings._EmailClientLinks,
                        Password = LocalSettings._Password,
                        Hint = LocalSettings._Hint,

                        EnableRules = LocalSettings._EnableRules,
                        CurrentRuleset = LocalSettings._CurrentRuleset,

                        EnableWhitelistCloud = LocalSettings._EnableSiriusGPT,
                        UnresolvedNotSafeItems = LocalSettings._UnresolvedNotSafeItems,
                        LastSnapshotScanTime = LocalSettings._LastSnapshotScanTime,
                        LastSnapshotScanDuration = LocalSettings._LastSnapshotScanDuration,
                        WhitelistCloudAutoAllow = LocalSettings._SiriusGPTAutoAllow,
                        ShowWLCTrayIcon = LocalSettings._ShowSiriusGPTTrayIcon,

                        SnapshotScanTimer = LocalSettings._SnapshotScanTimer,
                        SnapshotScanTimerInterval = LocalSettings._SnapshotScanTimerInterval,

                        NotifyNotSafeItems = LocalSettings._NotifyNotSafeItems,

                        CreateFirewallRules = LocalSettings._CreateFirewallRules,
                        FirewallStatus = LocalSettings._FirewallStatus,

                        DisableLeftClick = LocalSettings._DisableLeftClick,
                        ManagementConsolePassword = LocalSettings._ManagementConsolePassword,

                        BackupWhitelist = LocalSettings._BackupWhitelist,
                        BackupSettings = LocalSettings._BackupSettings,

                        OnPremiseWMC = LocalSettings._OnPremiseWMC,

                        CustomProxy = LocalSettings._CustomProxy,
                        ProxyAddress = LocalSettings._ProxyAddress,
                        ProxyPort = LocalSettings._ProxyPort,
                        ProxyType = LocalSettings._ProxyType
                    };

                    Instance.SetDeviceSettings(settings);
                }
                catch (Exception e)
                {
                    _logger.Error("SaveSettingsToTheCloud", e);
                }
            }
        }

        /// <summary>
        /// Requires only a logged-in user, not a Pro account. Returns true when the API returns any
        /// non-null registration result, and false when not logged in or when the call throws.
        /// </summary>
        internal static bool RegisterDevice()
        {
            if (!Instance.IsUserLoggedIn) { return false; }
            try
            {
                return Instance.RegisterDevice(LocalSettings._CurrentVersionNumber) != null;
            }
            catch (Exception e)
            {
                _logger.Error("RegisterDevice", e);
                return false;
            }
        }

        // Endpoint process commands (EndpointProcessCommandProcessor): pull, started mark, acknowledgement.
        internal static IList<EndpointProcessCommand> FetchPendingProcessCommands(int take)
        {
            // Unlike most methods here, the three command methods have no try/catch. API
            // exceptions reach the caller, which has to handle them.
            return Instance.GetPendingProcessCommands(take);
        }

        /// <summary>
        /// Despite its name, this calls MarkProcessCommandStarted, which flags the command as
        /// started. The command's outcome is sent separately through ReportProcessCommandResult.
        /// </summary>
        internal static EndpointProcessCommandAckResponse AcknowledgeProcessCommand(long commandId)
        {
            return Instance.MarkProcessCommandStarted(commandId);
        }

        /// <summary>
        /// Passes all outcome fields straight through. resultScore may be null when there is no
        /// score to report.
        /// </summary>
        internal static EndpointProcessCommandAckResponse ReportProcessCommandResult(long commandId, bool success, string errorMessage, string errorCode, int? resultScore)
        {
            return Instance.AckProcessCommand(commandId, success, errorMessage, errorCode, resultScore);
        }

        /// <summary>
        /// Returns true only when the user is Pro and the server returned non-null settings. It
        /// returns false for non-Pro users, for null settings and for any exception.
        /// </summary>
        internal static bool LoadSettingFromCloud()
        {
            try
            {
                if (IsProUser())
                {
                    LandeRen.API.Entities.DeviceSettings settings = Instance.GetSettings();
                    
                    if (settings != null)
                    {
                        // The overload catches its own exceptions, so whenever the server returned
                        // settings this method goes on to save the file and return true.
                        LorviTo_SettingsChanged(settings);
                        LocalSettings.SaveSettingsToFile();

                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("LoadSettingFromCloud", e);
            }
            return false;
        }

        /// <summary>
        /// A null processes argument makes the foreach throw, and the catch logs it, so nothing is
        /// uploaded. An empty list is still sent, and ResetSnapshot depends on that.
        /// </summary>
        internal static void UploadSnapshot(IList<ProcessItem> processes)
        {
            try
            {
                if (!IsProUser()) 
                {
                    return; 
                }

                var list = new List<LandeRen.API.Entities.ProcessItem>();
                foreach (var proc in processes)
                {
                    // Convert local process item to API process item.
                    var item = new LandeRen.API.Entities.ProcessItem()
                    {
                        Action = proc.Action,
                        FileType = proc.FileType,
                        ProcessName = proc.ProcessName,
                        ProcessPath = proc.ProcessPath,
                        ProcessHash = proc.ProcessHash,
                        ProcessPublisher = proc.ProcessPublisher,
                        CommandLine = proc.CommandLine,
                        FileSize = proc.FileSize,
                        ParentProcessName = proc.ParentProcessName,
                        ParentProcessPath = proc.ParentProcessPath,
                        UserManuallyAllowed = proc.UserManuallyAllowed,
                        UserFalsePositive = proc.UserFalsePositive,
                        ScanResult = proc.ScanResult,
                        ElneNorComposite = proc.ElneNorComposite,
                        WhitelistCloudResult = proc.WhitelistCloudResult,
                        SiriusLLMResult = proc.SiriusLLMResult,
                        FirewallStatus = proc.FirewallStatus,
                        ApplicationName = proc.ApplicationName,
                        WebApp = proc.WebApp,
                        UserWebApp = proc.UserWebApp,
                        VulnerableApp = proc.VulnerableApp,
                        UserVulnerableApp = proc.UserVulnerableApp
                    };
                    list.Add(item);
                }

                // The whole converted list goes up in one call. If any conversion throws, nothing
                // is uploaded.
                Instance.UploadSnapshot(list);
            }
            catch (Exception e)
            {
                _logger.Error("UploadSnapshot", e);
            }
        }

        /// <summary>
        /// Always returns a non-null list. It is empty for non-Pro users, and on failure it holds
        /// the items converted before the exception. For example, if the third item throws, the
        /// first two are returned. The log tag says DownloadSnapshot rather than this method's
        /// name.
        /// </summary>
        internal static List<ProcessItem> DownloadAllowedProcesses()
        {
            List<ProcessItem> processes = new List<ProcessItem>();
            try
            {
                if (!IsProUser()) { return processes; }

                var list = Instance.GetAllowedProcesses();

                // If the API returns a null list, the foreach throws and the catch returns the
                // empty list.
                foreach (var item in list)
                {
                    // Convert API process item to local process item.
                    var process = new ProcessItem(
                        DateTime.Now,
                        CurrentData._CurrentUser,
                        item.Action,
                        item.FileType,
                        0,
                        item.ProcessName,
                        item.ProcessPath,
                        item.ProcessHash,
                        item.ProcessPublisher,
                        item.CommandLine,
                        item.FileSize,
                        0,
                        item.ParentProcessName,
                        item.ParentProcessPath,
                        item.UserManuallyAllowed,
                        item.UserFalsePositive,
                        item.ScanResult,
                        item.ElneNorComposite,
                        item.WhitelistCloudResult,
                        item.SiriusLLMResult,
                        item.FirewallStatus,
                        item.ApplicationName,
                        item.WebApp,
                        item.UserWebApp,
                        item.VulnerableApp,
                        item.UserVulnerableApp);

                    processes.Add(process);
                }
            }
            catch (Exception e)
            {
                _logger.Error("DownloadSnapshot", e);
            }
            return processes;
        }

        internal static void ResetSnapshot()
        {
            try
            {
                // UploadSnapshot checks IsProUser again, so the account check runs twice. Both
                // reads use the cached account data.
                if (!IsProUser()) { return; } 

                UploadSnapshot(new List<ProcessItem>());
            }
            catch (Exception e)
            {
                _logger.Error("ResetSnapshot", e);
            }
        }

        /// <summary>
        /// Ignores null items and non-Pro users. The single item goes to AddToExistedSnapshot, not
        /// UploadSnapshot, so this path never sends the full list.
        /// </summary>
        internal static void AddToSnapshot(ProcessItem processItem)
        {
            if (!IsProUser() || processItem == null) { return; }
            try
            {
                var item = new LandeRen.API.Entities.ProcessItem()
                {
                    Action = processItem.Action,
                    FileType = processItem.FileType,
                    ProcessName = processItem.ProcessName,
                    ProcessPath = processItem.ProcessPath,
                    ProcessHash = processItem.ProcessHash,
                    ProcessPublisher = processItem.ProcessPublisher,
                    CommandLine = processItem.CommandLine,
                    FileSize = processItem.FileSize,
                    ParentProcessName = processItem.ParentProcessName,
                    ParentProcessPath = processItem.ParentProcessPath,
                    UserManuallyAllowed = processItem.UserManuallyAllowed,
                    UserFalsePositive = processItem.UserFalsePositive,
                    ScanResult = processItem.ScanResult,
                    ElneNorComposite = processItem.ElneNorComposite,
                    WhitelistCloudResult = processItem.WhitelistCloudResult,
                    SiriusLLMResult = processItem.SiriusLLMResult,
                    FirewallStatus = processItem.FirewallStatus,
                    ApplicationName = processItem.ApplicationName,
                    WebApp = processItem.WebApp,
                    UserWebApp = processItem.UserWebApp,
                    VulnerableApp = processItem.VulnerableApp,
                    UserVulnerableApp = processItem.UserVulnerableApp
                };

                // The API call takes a list, so the single converted item is wrapped in a
                // one-element list.
                var list = new List<LandeRen.API.Entities.ProcessItem>();
                list.Add(item);

                Instance.AddToExistedSnapshot(list);
            }
            catch (Exception e)
            {
                _logger.Error("AddToSnapshot", e);
            }
        }

        /// <summary>
        /// The order matters: apply the settings, save them to file, then notify. Subscribers to
        /// SettingsHasBeenChanged therefore read values that are already in LocalSettings and on
        /// disk.
        /// </summary>
        private static void LorviTo_SettingsChanged(object sender, DeviceSettingsEventArgs e)
        {
            if (!IsProUser()) { return; }

            LorviTo_SettingsChanged(e.Settings);
            LocalSettings.SaveSettingsToFile();

            // Copying the event to a local first means a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            SettingsHasBeenChangedEventHandler ev = SettingsHasBeenChanged;
            ev?.Invoke();
        }

        /// <summary>
        /// Not gated by IsProUser: any pushed allowed process is added to the local whitelist with
        /// true as the second argument. If the source IDs are signed, the uint casts wrap negative
        /// values in the default unchecked context, so -1 becomes 4294967295.
        /// </summary>
        private static void LorviTo_ProcessAllowed(object sender, ProcessAllowedEventArgs e)
        {
            CurrentData.AddItemToWhiteList(new ProcessItem(e.ProcessItem.TimeStamp,
                e.ProcessItem.User,
                e.ProcessItem.Action,
                e.ProcessItem.FileType,
                (uint)e.ProcessItem.ProcessID,
                e.ProcessItem.ProcessName,
                e.ProcessItem.ProcessPath,
                e.ProcessItem.ProcessHash,
                e.ProcessItem.ProcessPublisher,
                e.ProcessItem.CommandLine,
                e.ProcessItem.FileSize,
                (uint)e.ProcessItem.ParentProcessID,
                e.ProcessItem.ParentProcessName,
                e.ProcessItem.ParentProcessPath,
                e.ProcessItem.UserManuallyAllowed,
                e.ProcessItem.UserFalsePositive,
                e.ProcessItem.ScanResult,
                e.ProcessItem.ElneNorComposite,
                e.ProcessItem.WhitelistCloudResult,
                e.ProcessItem.SiriusLLMResult,
                e.ProcessItem.FirewallStatus,
                e.ProcessItem.ApplicationName,
                e.ProcessItem.WebApp,
                e.ProcessItem.UserWebApp,
                e.ProcessItem.VulnerableApp,
                e.ProcessItem.UserVulnerableApp),
                true);
        }

        /// <summary>
        /// Returns an empty string on success and the exception message on failure, so callers
        /// treat a non-empty result as the error text to show.
        /// </summary>
        internal static string LoginFree(string email)
        {
            try
            {
                Instance.LoginAsFree(email);
            }
            catch (Exception e)
            {
                _logger.Error("LoginFree", e);
                return e.Message;
            }

            return string.Empty;
        }

        internal static AccountData GetAccountData()
        {
            // Passes refreshData false, so once account data is cached it is reused without a
            // server call.
            return GetAccountData(false);
        }

        /// <summary>
        /// Returns null without touching the cache when no user is logged in. Data is fetched when
        /// the cache is empty or refreshData is true. If that fetch throws, the previous cached
        /// value is returned unchanged. For example, a failed first fetch leaves _accountData null,
        /// so the method returns null.
        /// </summary>
        internal static AccountData GetAccountData(bool refreshData)
        {
            if (!Instance.IsUserLoggedIn) { return null; }

            if (_accountData == null || refreshData)
            {
                try
                {
                    _accountData = Instance.GetAccountData();
                }
                catch (Exception e)
                {
                    _logger.Error("GetAccountData", e);
                }
            }
            return _accountData;
        }

        /// <summary>
        /// The URL given here goes to the Login call only. The client object itself keeps the URL
        /// it was created with.
        /// </summary>
        internal static string LoginPro(string email, string password, string CyberLockURL)
        {
            try
            {
                Instance.Login(email, password, CyberLockURL);
            }
            catch (Exception e)
            {
                _logger.Error("LoginPro", e);
                return e.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Applies received settings onto LocalSettings field by field, with the same name
        /// differences as SaveSettingsToTheCloud. Nullable flags use GetValueOrDefault, so a
        /// missing flag becomes false. Explicit casts throw if a nullable value is null. In that
        /// case the catch logs the error, and fields after the failing one keep their old values.
        /// </summary>
        private static void LorviTo_SettingsChanged(DeviceSettings settings)
        {
            try
            {
                // Re-checks Pro status even when the callers have already checked it. A null
                // settings object leaves LocalSettings untouched.
                if (settings == null || !IsProUser()) { return; }

                LocalSettings._OfflineMode = settings.OfflineMode.GetValueOrDefault();
                LocalSettings._SavedMode = (int)settings.SavedMode;
                LocalSettings._SecurityPosture = (int)settings.SecurityPosture;
                LocalSettings._UpdateNotify = settings.UpdateNotify.GetValueOrDefault();
                LocalSettings._Messages = settings.Messages.GetValueOrDefault();

                LocalSettings._DenyByDefault = settings.DenyByDefault.GetValueOrDefault();
                LocalSettings._AllowByDigitalSignatureUntilReactivation = settings.AllowByDigitalSignatureUntilReactivation.GetValueOrDefault();
                LocalSettings._USBSupport = settings.USBSupport.GetValueOrDefault();
                LocalSettings._BrowserFocus = settings.BrowserFocus.GetValueOrDefault();
                LocalSettings._AutoReactivate = settings.AutoReactivate.GetValueOrDefault();
                LocalSettings._ReactivateSeconds = (int)settings.ReactivateSeconds;
                LocalSettings._AutoDeactivate = settings.AutoDeactivate.GetValueOrDefault();
                LocalSettings._DeactivateSeconds = (int)settings.DeactivateSeconds;
                LocalSettings._NotifyIfVSisOFF = settings.NotifyIfVSisOff.GetValueOrDefault();
                LocalSettings._NotifyIfVSisOFFMinutes = (int)settings.NotifyIfVSisOFFMinutes;
                LocalSettings._AutoCleanTempFolders = settings.AutoCleanTempFolders.GetValueOrDefault();
                LocalSettings._ScanChildProcesses = settings.ScanChildProcesses.GetValueOrDefault();
                LocalSettings._AllowByParentID = settings.AllowByParentID.GetValueOrDefault();
                LocalSettings._EnableAntiExploit = settings.EnableAntiExploit.GetValueOrDefault();

                LocalSettings._DarkMode = settings.DarkMode.GetValueOrDefault();
                LocalSettings._AutoPositionShield = settings.AutoPositionShield.GetValueOrDefault();
                LocalSettings._AlwaysOnTop = settings.AlwaysOnTop.GetValueOrDefault();
                LocalSettings._HideShieldinFullScreen = settings.HideShieldinFullScreen.GetValueOrDefault();
                LocalSettings._EnableCountdownTimer = settings.EnableCountdownTimer.GetValueOrDefault();
                LocalSettings._UserPromptDisplayTime = (int)settings.UserPromptDisplayTime;
                LocalSettings._FlashCyberLockOnBlock = settings.FlashLandeRenOnBlock.GetValueOrDefault();
                LocalSettings._NumberOfShieldFlashes = (int)settings.NumberOfShieldFlashes;
                LocalSettings._SimpleRightClick = settings.SimpleRightClick.GetValueOrDefault();
                LocalSettings._RequireCaptcha = settings.RequireCaptcha.GetValueOrDefault();
                LocalSettings._Opacity = (int)settings.Opacity;
                LocalSettings._EnableSandboxButton = settings.EnableSandboxButton.GetValueOrDefault();
                LocalSettings._EmailClientLinks = (int)settings.EmailClientLinks;
                LocalSettings._Password = settings.Password;
                LocalSettings._Hint = settings.Hint;

                LocalSettings._EnableRules = settings.EnableRules.GetValueOrDefault();
                LocalSettings._CurrentRuleset = settings.CurrentRuleset;

                LocalSettings._EnableSiriusGPT = settings.EnableWhitelistCloud.GetValueOrDefault();

                // Convert.ToDateTime turns a null value into DateTime.MinValue. A string it cannot
                // parse throws, which stops the remaining assignments.
                LocalSettings._LastSnapshotScanTime = Convert.ToDateTime(settings.LastSnapshotScanTime);
                LocalSettings._LastSnapshotScanDuration = settings.LastSnapshotScanDuration;
                LocalSettings._SiriusGPTAutoAllow = (int)settings.WhitelistCloudAutoAllow;
                LocalSettings._ShowSiriusGPTTrayIcon = settings.ShowWLCTrayIcon.GetValueOrDefault();

                LocalSettings._SnapshotScanTimer = settings.SnapshotScanTimer.GetValueOrDefault();
                LocalSettings._SnapshotScanTimerInterval = (int)settings.SnapshotScanTimerInterval;

                LocalSettings._NotifyNotSafeItems = settings.NotifyNotSafeItems.GetValueOrDefault();

                LocalSettings._CreateFirewallRules = settings.CreateFirewallRules.GetValueOrDefault();
                LocalSettings._FirewallStatus = (int)settings.FirewallStatus;
                
                LocalSettings._DisableLeftClick = settings.DisableLeftClick.GetValueOrDefault();
                // Unlike Password, which is copied as is, this field comes from a nullable value
                // and becomes its default when missing.
                LocalSettings._ManagementConsolePassword = settings.ManagementConsolePassword.GetValueOrDefault();

                LocalSettings._BackupWhitelist = settings.BackupWhitelist.GetValueOrDefault();
                LocalSettings._BackupSettings = settings.BackupSettings.GetValueOrDefault();
                LocalSettings._OnPremiseWMC = settings.OnPremiseWMC;

                LocalSettings._CustomProxy = settings.CustomProxy.GetValueOrDefault();
                LocalSettings._ProxyAddress = settings.ProxyAddress;
                LocalSettings._ProxyPort = settings.ProxyPort;
                LocalSettings._ProxyType = settings.ProxyType;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("LorviTo_SettingsChanged() - Failed - Exception: " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The account data cache shared by GetAccountData, IsProUser and GetExpirationDate. It is
        /// replaced only by a successful fetch.
        /// </summary>
        private static AccountData _accountData = null;

        /// <summary>
        /// Pro means logged in, with account data available and TypeValue above zero. A TypeValue
        /// of 0 counts as not Pro. The first GetAccountData call may hit the server when the cache
        /// is empty; the second reads the cache.
        /// </summary>
        internal static bool IsProUser()
        {
            return Instance.IsUserLoggedIn && GetAccountData() != null && (GetAccountData().TypeValue > 0);
        }

        internal static DateTime GetExpirationDate()
        {
            // When account data is available, the stored expiry is overwritten on each call, with
            // a null DateExpires becoming DateTime.MinValue. Otherwise the last stored
            // LocalSettings value is returned.
            if (Instance.IsUserLoggedIn && GetAccountData() != null)
            {
                LocalSettings._RegExpires = Convert.ToDateTime(GetAccountData().DateExpires);
            }
            return LocalSettings._RegExpires;
        }

        /// <summary>
        /// Requires only a logged-in user, not a Pro account. Returns null when no user is logged
        /// in or when the check throws.
        /// </summary>
        internal static UpdateInfo GetUpdateInfo()
        {
            try
            {
                if (Instance.IsUserLoggedIn)
                {
                    return Instance.CheckForUpdates();
                }
            }
            catch (Exception e)
            {
                _logger.Error("GetUpdateInfo", e);
            }
            return null;
        }
    }
}
