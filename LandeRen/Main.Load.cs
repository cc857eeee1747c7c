using System;
using System.Windows.Forms;
using System.Media;
using System.Net.NetworkInformation;
using System.IO;
using System.Security.Cryptography;
using System.Timers;
using System.Drawing.Drawing2D;
using System.Linq;
using LandeRen.API.EventArgs;
using Microsoft.Win32;
using System.Windows.Forms.VisualStyles;

namespace CyberLock
{
    internal partial class Main : Form
    {
        private void Main_Load(object sender, EventArgs e)
        {
            DeveloperLog.LogInfo("Application startup. Version number (" + LocalSettings._CurrentVersionNumber + ")");

            //this allows us to connect, that were are using Tls1.2 and it's 2016
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            //this is a hack for Firefox, it will ensure that Firefox uses the Windows proxy settings
            try
            {
                var defaultProxy = System.Net.WebRequest.DefaultWebProxy;

                if (defaultProxy != null)
                    defaultProxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("ignore any firefox errors:" + ex);
            }


            //check for internet connection, if there is connection then access NIST time server for time
            //if not, then flag variable and allow software to do it's thing with help of the system clock
            //this was added to help with offline mode
            CurrentData.InternetIsActive = Utilities.CheckForConnectionToVoodooURL(3000);

            //if there is an active internet connection, then lets access NIST
            if (CurrentData.InternetIsActive == true)
            {
                //grab NIST time if possible
                CurrentData.NISTTime = Utilities.GetNistTime();
            }
            else
            {
                //if we are here, we don't have internet access, so let's just use computer's time
                CurrentData.NISTTime = DateTime.UtcNow;
            }

            //this is for our expired demo version
            if (CurrentData.NISTTime > new DateTime(2027, 12, 31, 11, 11, 11) || DateTime.Now > new DateTime(2027, 12, 31, 11, 11, 11))
                _stateFlag11 = true;

            //this code is here to support silent install to allow for Voodoo Interface to show up over the auto accepted prompts
            if (File.Exists(LocalSettings._SilentInstallRegisterFile) == true)
                LocalSettings._SilentInstall = true;

            //if there is internet access and we are not loading silent install, then jump to register page for user check
            if ((CurrentData.InternetIsActive == true) && (LocalSettings._SilentInstall == false))
            {
                bool isLoggedIn = LorviTo.Instance.IsUserLoggedIn;

                if (!isLoggedIn)
                {
                    if (string.IsNullOrEmpty(VSSettings.GetStringItem("UserId")) || string.IsNullOrEmpty(VSSettings.GetStringItem("AuthToken")))
                    {
                        LorviTo.Instance.Logout();
                    }

                    LocalSettings._DisableMainOnTop = true;

                    using (LoginDialog login = new LoginDialog(string.Empty, string.Empty))
                    {
                        if (login.ShowDialog() != DialogResult.OK)
                        {
                            Application.Exit();
                            return;
                        }

                        LocalSettings.LoadSettingsIntoVariables();

                        LocalSettings._CyberLockPro = LorviTo.IsProUser();
                        LocalSettings._Email = login.Username();
                        LocalSettings._RegCode = login.Password();

                        //if we are in safe mode, mode is still 0, so set it to default value
                        if (LocalSettings._SavedMode == (int)VSMode.DisableProtection)
                            LocalSettings._SavedMode = (int)VSMode.SmartON;

                        //initialize the mode
                        SetMode((VSMode)LocalSettings._SavedMode);

                        //bug fix, if user registers, let's set backup settings to false
                        LocalSettings._HideShield = false;
                        LocalSettings._AutoPositionShield = true;

                        LocalSettings.SaveSettingsToFile();
                    }

                    LocalSettings._DisableMainOnTop = false;
                }

                //if user is not a current pro user, then disconnect the instant connection
                if (LocalSettings._CyberLockPro == false)
                    LorviTo.Instance.InstantConnection.Disconnect();
            }

            //lets test CL client service, and if stopped, while up the CL Client service
            //if it blows up, then let's close out main and not run the rest of this either.
            try
            {
                //this service call has to happen 
                using (System.ServiceProcess.ServiceController cl = new System.ServiceProcess.ServiceController("CLClient"))
                {
                    //let's check to see if service is stopped, if so, try to start it
                    if (cl.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
                    {
                        //let's attempt to start the service
                        cl.Start();
                        cl.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromMinutes(2));
                    }
                }
            }
            catch (NotImplementedException)
            {
                //Mono has no service control manager (ServiceController is not implemented there): the service stand-in (stubs/ServiceHost) is started by hand
            }
            catch (Exception ex)
            {
                //let's alert the user and ask them what to do about this
                MessageBox.Show(CurrentData.RM.GetString("CYBERLOCK_SERVICE_TXT") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("WHAT_TO_DO_TXT") + Environment.NewLine + Environment.NewLine + ex.Message + ". " + ex.StackTrace + ".");

                //let's write the error to the log file
                DeveloperLog.LogError("_LanroTorService Failed To Open. Error Message: " + ex.Message + " - Stack Trace: " + ex.StackTrace);

                //let's close out
                Environment.Exit(-1);
            }

            //this will make sure the CyberLockProtection.sys driver is installed, this should run every time
            if (CSM.Get().IsDriverInstalled() == false)
            {
                bool ExecutionResult = false;

                try
                {
                    //this will attempt to install and register the driver using PInvoke API calls
                    ExecutionResult = CSM.Get().InstallDriver();
                }
                catch (Exception)
                {
                    ExecutionResult = false;
                }

                if (ExecutionResult == true)
                {
                    //we installed the service, let's alert the user and suggest a restart
                    MessageBox.Show(CurrentData.RM.GetString("CYBERLOCK_REGISTERED_SERVICE_TXT") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("YOU_MUST_RESTART_COMPUTER_TXT"));

                    //the driver needs a restart before it can be used, so let's log it
                    DeveloperLog.LogError("Voodoo Shield Driver installed, a restart is required.");

                    //then it will close the application
                    Environment.Exit(-1);
                }
                else
                {
                    //if we are here, devices was not installed and started, that means that Cyberlock is going to shut down
                    MessageBox.Show(CurrentData.RM.GetString("DRIVER_INSTALL_FAIL_TXT"));

                    //let's write the error to the log file
                    DeveloperLog.LogError("Voodoo Shield Driver failed to install.");

                    //then it will close the application
                    Environment.Exit(-1);
                }
            }


            //if device service is not installed or running, lets start it
            if (CSM.Get().IsDriverStarted() == false)
            {
                bool ExecutionResult = false;

                try
                {
                    //this will attempt to start the service
                    ExecutionResult = CSM.Get().StartDriverService();
                }
                catch (Exception)
                {
                    ExecutionResult = false;
                }

                if (ExecutionResult == false)
                {
                    //if we are here, devices was not installed and started, that means that Cyberlock is going to shut down
                    MessageBox.Show(CurrentData.RM.GetString("DRIVER_START_FAIL_TXT") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("AFTER_YOU_RESTART_TXT"));

                    //let's write the error to the log file
                    DeveloperLog.LogError("Voodoo Shield Driver Service Failed to start.");

                    //then it will close the application
                    Environment.Exit(-1);
                }
            }

            //let's make sure lists are setup, if not then create them with a standard default whitelist, which allows everything
            //let's try this to see if everything is ready to go
            try
            {
                if (File.Exists(CurrentData._userLogFileName) == false)
                    if (Storage.InitializeUserLogFileSchema(CurrentData._userLogFileName) == false)
                        DeveloperLog.LogInfo("Failed to create user log file");

                if (File.Exists(CurrentData._whitelistFileName) == false)
                    if (Storage.InitializeWhitelistFileSchema(CurrentData._whitelistFileName) == false)
                        DeveloperLog.LogInfo("Failed to create white list file");

                if (File.Exists(CurrentData._commandlineFileName) == false)
                    if (Storage.InitializeCommandLineFileSchema(CurrentData._commandlineFileName) == false)
                        DeveloperLog.LogInfo("Failed to create command line file");

                if (File.Exists(CurrentData._attackchainFileName) == false)
                    if (Storage.InitializeAttackChainFileSchema(CurrentData._attackchainFileName) == false)
                        DeveloperLog.LogInfo("Failed to create attack chain file");

                if (File.Exists(CurrentData._quarantineFileName) == false)
                    if (Storage.InitializeQuarantineFileSchema(CurrentData._quarantineFileName) == false)
                        DeveloperLog.LogInfo("Failed to create quarantine file");

                if (File.Exists(CurrentData._customFoldersFileName) == false)
                    if (Storage.InitializeCustomFoldersFileSchema(CurrentData._customFoldersFileName) == false)
                        DeveloperLog.LogInfo("Failed to create custom folders");

                if (File.Exists(CurrentData._rulesFileName) == false)
                    if (Storage.InitializeRulesFileSchema(CurrentData._rulesFileName) == false)
                        DeveloperLog.LogInfo("Failed to create rules file");

                if (File.Exists(CurrentData._signersFileName) == false)
                    if (Storage.InitializeSignersFileSchema(CurrentData._signersFileName) == false)
                        DeveloperLog.LogInfo("Failed to create signers file");
            }
            catch (DllNotFoundException dns)
            {
                MessageBox.Show(CurrentData.RM.GetString("EXCEPTION_ERROR_TXT_06") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("IMPORTANT_TXT") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("EXCEPTION_6") + ": " + dns.Message);
                DeveloperLog.LogError("Error: " + dns.Message + " Stack: " + dns.StackTrace);
                Environment.Exit(-1);
            }

            //update color scheme, and load lists
            try
            {
                //we need to load the settings at launch
                LocalSettings.LoadSettingsIntoVariables();

                if(string.IsNullOrEmpty(LocalSettings._MachineName) || string.IsNullOrEmpty(LocalSettings._GUID))
                {
                    LorviTo.Instance.Logout();
                }

                //calculate Unique ID for local computer
                CurrentData.MachineId = Utilities.GetMachineGUID();

                //try to make sure local user is in the system or store current rank
                SQL.GetCurrentTokens(CurrentData.MachineId, out CurrentData.CurrentTokens, out var rank);

                //this will backup settings if set to do so
                if (LocalSettings._BackupSettings)
                    LorviTo.LoadSettingFromCloud();

                //if this is first time ever use, start Mini only to allow a shield for an investigation for ransomware drop
                if (LocalSettings._FirstRun == true)
                {
                    //this will open our mini only prompt, this is blocking until the button is clicked or the main information bar is clicked
                    OpenMiniPrompt(CurrentData.RM.GetString("MINI_FIRST_RUN_TXT"));

                    //this will take a snapshot of the system, this is our checkpoint to see what is created after a CL launch and check summary
                    CSM.Get().TakeSnapshot(LocalSettings._OfflineMode);
                    TakeAdvancedSnapshot();

                    //let's try to update our rules from the voodoo cloud servers
                    CurrentData.LoadCommunityRulesets();
                }
                else if (!LocalSettings._VersionNumber.Equals(LocalSettings._CurrentVersionNumber))
                {
                    if (!string.IsNullOrEmpty(LocalSettings._VersionNumber))
                    {
                        //Since _CommandlineStorage has not loaded yet, we need to use a static version to cleanup the command line storage database
                        CommandLineStorage.ResetCommandLineDatabaseIfTooLarge(CurrentData._commandlineFileName, 250);

                        //lets reset location of mini prompt as a precaution, and let's reset main shield drop data as well, in case things acts up
                        LocalSettings._MiniPromptLeft = -1;
                        LocalSettings._MiniPromptTop = -1;

                        VSSettings.SetIntegerItem("MiniPromptLeft", -1);
                        VSSettings.SetIntegerItem("MiniPromptTop", -1);

                        DeveloperLog.LogInfo("Startup complete, we are good to go!");

                        if (LorviTo.Instance.IsUserLoggedIn)
                        {
                            LorviTo.Instance.Logout();
                        }

                        if (CurrentData.UsingProductKey(LocalSettings._Email))
                        {
                            LorviTo.LoginPro(LocalSettings._Email, string.Empty, CurrentData.CyberLockURL);
                        }
                        else
                        {
                            LorviTo.LoginPro(LocalSettings._Email, LocalSettings._RegCode, CurrentData.CyberLockURL);
                        }

                        LocalSettings._CyberLockPro = LorviTo.IsProUser();

                        if (!LocalSettings._VersionNumber.StartsWith("20") &&
                            (MessageBox.Show("Would you like to save your current configuration?" + Environment.NewLine + Environment.NewLine + "The software has been updated since it was last run." + Environment.NewLine + Environment.NewLine + "The saved configuration can be restored later.", CurrentData.RM.GetString("SAVE_CONFIG_01"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes))
                        {
                            //let's save and zip the current configuration
                            DeveloperLog.LogInfo("SaveCurrentConfigAndZip is defined nowhere: configuration not saved"); // SaveCurrentConfigAndZip();
                        }
                    }

                    //Update the config file so that ITS NOT a first run for the next time Voodoo runs
                    VSSettings.SetStringItem("CachedVersionNumber", LocalSettings._CurrentVersionNumber);
                }

                //set static command lines to be used by all process
                CurrentData._commandlineStorage.UpdateDatabaseFiles();

                //this will make sure files are setup correctly
                CurrentData._quarantineStorage.UpdateDatabaseFiles();
                CurrentData._rulesStorage.UpdateDatabaseFiles();
                CurrentData._userLogStorage.UpdateDatabaseFiles();
                CurrentData._whitelistStorage.UpdateDatabaseFiles();

                //update command line records to make sure data model is compliant with latest updates
                CurrentData._commandlineStorage.CleanupCommandLines();

                // Mark the in-memory dedup engine dirty so the normalize and
                // memo pass runs against the cleaned file on the next event.
                CommandLineHandler.MarkDedupEngineDirty();

                //load up our lists
                CurrentData.LoadWhiteListItems();
                CurrentData.LoadCommandLineItems();
                CurrentData.LoadCustomFolderItems();
                CurrentData.LoadRulesItems();

                //allow drops on this control, and forward to parent form
                pbShield.AllowDrop = true;

                //set drag events data parent control
                _noCopyLabel.Parent = (Control)pbShield;
                lbUSB.Parent = (Control)pbShield;
                //set all the events here so they don't get fired before main windows is fully loaded

                LorviTo.Instance.InstantConnection.ConnectionStateChange += OnConnectionStateChanged;
                LorviTo.SettingsHasBeenChanged += RefreshModeDisplay;
                SystemEvents.PowerModeChanged += OnPowerModeChanged;
                SystemEvents.SessionEnding += SystemEvents_SessionEnding;
                SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
                _reactivateTimer.Elapsed += ReactivateTimerElapsed;
                _notifyOffTimer.Elapsed += NotifyTimerElapsed;
                _clickTimer.Elapsed += SingleMouseClickTimeTick;
                _clickTimer.Interval = 100;

                //This is a security fix, we does not want user to be in Safe Mode on start

                // VSMode now has DisableProtection (0) for Safe, SmartON for Active, and no Demo, Kiosk, Silent or Locked
                if (LocalSettings._SavedMode == (int)VSMode.DisableProtection)
                {
                    LocalSettings._SavedMode = (int)VSMode.SmartON;
                    VSSettings.SetIntegerItem("SavedMode", (int)VSMode.SmartON);
                }
                //This is a security fix, SILENT should never start, but Locked is cool if SILENT is enabled
                //else if (LocalSettings._SavedMode == (int)VSMode.Silent)
                //{
                //    LocalSettings._SavedMode = (int)VSMode.Locked;
                //    VSSettings.SetIntegerItem("SavedMode", (int)VSMode.Locked);
                //}

                SetMode((VSMode)LocalSettings._SavedMode);

                //this will calculate the DPI for things that are resizable like the VS Prompt
                LocalSettings._ScreenDPI = Utilities.GetScreenDPI();

                if (LocalSettings._DarkMode == true)
                    Colors.SetDarkModeColors();
                else
                    Colors.SetLightModeColors();

                //set the colors
                SetContextMenuColors();

                //if we are here, then everything has loaded and we have moved on, let's see if WindowsSandbox is installed
                CurrentData.WindowsSandboxIsInstalled = WindowsSandbox.isWindowsSandboxInstalled();
            }
            catch (Exception ex)
            {
                MessageBox.Show(CurrentData.RM.GetString("EXCEPTION_ERROR_TXT_05") + Environment.NewLine + Environment.NewLine + ex.Message + ".");

                DeveloperLog.LogError("Exception in initialization: " + ex.Message + "." + ex.StackTrace);

                Environment.Exit(-1);
            }

            try
            {
                //start filters/watchers
                StartRequestDispatcher(); // initialiseFilters: the request dispatcher connects to the service that owns the filter driver
            }
            catch(Exception ex)
            {
                MessageBox.Show(CurrentData.RM.GetString("EXCEPTION_ERROR_TXT_05") + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString("EXCEPTION_5") + Environment.NewLine + Environment.NewLine + ex.Message + ".");

                DeveloperLog.LogError("Exception 5 in initialization: " + ex.Message + ". Stack: " + ex.StackTrace);

                Environment.Exit(-1);
                return;
            }
        }
    }
}
