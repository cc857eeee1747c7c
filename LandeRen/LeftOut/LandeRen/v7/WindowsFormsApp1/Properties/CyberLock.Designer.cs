namespace CyberLock.Localizations {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class CyberLock {

        /// <summary>
        ///   Looks up a localized string similar to Command Lines.
        /// </summary>
        internal static string Command_Lines {
            get {
                return ResourceManager.GetString("Command_Lines", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common malware location:.
        /// </summary>
        internal static string Common_malware_location_ {
            get {
                return ResourceManager.GetString("Common_malware_location_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Community Rulesets.
        /// </summary>
        internal static string Community_Rulesets {
            get {
                return ResourceManager.GetString("Community_Rulesets", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm Registration.
        /// </summary>
        internal static string Confirm_Registration {
            get {
                return ResourceManager.GetString("Confirm_Registration", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conflicting rules.
        /// </summary>
        internal static string Conflicting_rules {
            get {
                return ResourceManager.GetString("Conflicting_rules", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continue? (Y/N).
        /// </summary>
        internal static string Continue__Y_N {
            get {
                return ResourceManager.GetString("Continue__Y_N", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy analysis results to Windows clipboard.
        /// </summary>
        internal static string Copy_analysis_results_to_Windows_clipboard {
            get {
                return ResourceManager.GetString("Copy_analysis_results_to_Windows_clipboard", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Could not open link.
        /// </summary>
        internal static string Could_not_open_link_ {
            get {
                return ResourceManager.GetString("Could_not_open_link_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create.
        /// </summary>
        internal static string Create {
            get {
                return ResourceManager.GetString("Create", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create a new Ruleset.
        /// </summary>
        internal static string Create_a_new_Ruleset {
            get {
                return ResourceManager.GetString("Create_a_new_Ruleset", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create a rule from a recently blocked item.
        /// </summary>
        internal static string Create_a_rule_from_a_recently_blocked_item {
            get {
                return ResourceManager.GetString("Create_a_rule_from_a_recently_blocked_item", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Allow Rule.
        /// </summary>
        internal static string Create_Allow_Rule {
            get {
                return ResourceManager.GetString("Create_Allow_Rule", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Block Rule.
        /// </summary>
        internal static string Create_Block_Rule {
            get {
                return ResourceManager.GetString("Create_Block_Rule", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Hint:.
        /// </summary>
        internal static string Create_Hint_ {
            get {
                return ResourceManager.GetString("Create_Hint_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Rule.
        /// </summary>
        internal static string Create_Rule {
            get {
                return ResourceManager.GetString("Create_Rule", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Rule (Optional).
        /// </summary>
        internal static string Create_Rule__Optional_ {
            get {
                return ResourceManager.GetString("Create_Rule__Optional_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Credits.
        /// </summary>
        internal static string Credits_ {
            get {
                return ResourceManager.GetString("Credits_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cuckoo Analysis:.
        /// </summary>
        internal static string Cuckoo_Analysis_ {
            get {
                return ResourceManager.GetString("Cuckoo_Analysis_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cuckoo.
        /// </summary>
        internal static string Cuckoo_L {
            get {
                return ResourceManager.GetString("Cuckoo_L", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CUCKOO.
        /// </summary>
        internal static string CUCKOO_U {
            get {
                return ResourceManager.GetString("CUCKOO_U", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Folders.
        /// </summary>
        internal static string Custom_Folders {
            get {
                return ResourceManager.GetString("Custom_Folders", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Folders allow you to specify which folders are allowed and blocked as CyberLock toggles from ON to OFF.
        /// </summary>
        internal static string Custom_Folders_allow_you_to_specify_which_folders_are_allowed_and_blocked_as_CyberLock_toggles_from_ON_to_OFF_ {
            get {
                return ResourceManager.GetString("Custom_Folders_allow_you_to_specify_which_folders_are_allowed_and_blocked_as" +
                        "_CyberLock_toggles_from_ON_to_OFF_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock - Cuckoo Sandbox.
        /// </summary>
        internal static string CyberLock___Cuckoo_Sandbox {
            get {
                return ResourceManager.GetString("CyberLock___Cuckoo_Sandbox", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock - Cuckoo Sandbox (Large File).
        /// </summary>
        internal static string CyberLock___Cuckoo_Sandbox_Large_File_ {
            get {
                return ResourceManager.GetString("CyberLock___Cuckoo_Sandbox_Large_File_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock - Local Sandbox.
        /// </summary>
        internal static string CyberLock___Local_Sandbox {
            get {
                return ResourceManager.GetString("CyberLock___Local_Sandbox", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock - WhitelistCloud.
        /// </summary>
        internal static string CyberLock___WhitelistCloud {
            get {
                return ResourceManager.GetString("CyberLock___WhitelistCloud", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock - Activate.
        /// </summary>
        internal static string CyberLock_Activate {
            get {
                return ResourceManager.GetString("CyberLock_Activate", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock - Add Whitelist Item.
        /// </summary>
        internal static string CyberLock_Add_Whitelist_Item {
            get {
                return ResourceManager.GetString("CyberLock_Add_Whitelist_Item", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock also automatically allows currently installed software and Windows system files.
        /// </summary>
        internal static string CyberLock_also_automatically_allows_currently_installed_software_and_Windows_system_files_ {
            get {
                return ResourceManager.GetString("CyberLock_also_automatically_allows_currently_installed_software_and_Windows" +
                        "_system_files_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock and ElneNor Scan Complete.
        /// </summary>
        internal static string CyberLock_and_ElneNor_Scan_Complete {
            get {
                return ResourceManager.GetString("CyberLock_and_ElneNor_Scan_Complete", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Auto Allow.
        /// </summary>
        internal static string CyberLock_Auto_Allow {
            get {
                return ResourceManager.GetString("CyberLock_Auto_Allow", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock automatically analyzes blocked files with our SiriusGPT ML Ai models.
        /// </summary>
        internal static string CyberLock_automatically_analyzes_blocked_files_with_our_SiriusGPT_ML_Ai_models_ {
            get {
                return ResourceManager.GetString("CyberLock_automatically_analyzes_blocked_files_with_our_SiriusGPT_ML_Ai_model" +
                        "s_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock automatically analyzes blocked files with WhitelistCloud and ElneNor ML Ai scan engines.
        /// </summary>
        internal static string CyberLock_automatically_analyzes_blocked_files_with_WhitelistCloud_and_ElneNor_ML_Ai_scan_engines_ {
            get {
                return ResourceManager.GetString("CyberLock_automatically_analyzes_blocked_files_with_WhitelistCloud_and_Voodoo" +
                        "Ai_ML_Ai_scan_engines_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Backup Settings.
        /// </summary>
        internal static string CyberLock_Backup_Settings {
            get {
                return ResourceManager.GetString("CyberLock_Backup_Settings", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked.
        /// </summary>
        internal static string CyberLock_Blocked {
            get {
                return ResourceManager.GetString("CyberLock_Blocked", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked a Blacklisted Item.
        /// </summary>
        internal static string CyberLock_Blocked_a_Blacklisted_Item {
            get {
                return ResourceManager.GetString("CyberLock_Blocked_a_Blacklisted_Item", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked a Blacklisted Item:.
        /// </summary>
        internal static string CyberLock_Blocked_a_Blacklisted_Item_ {
            get {
                return ResourceManager.GetString("CyberLock_Blocked_a_Blacklisted_Item_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked a Command Line.
        /// </summary>
        internal static string CyberLock_Blocked_a_Command_Line {
            get {
                return ResourceManager.GetString("CyberLock_Blocked_a_Command_Line", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked a Command Line:.
        /// </summary>
        internal static string CyberLock_Blocked_a_Command_Line_ {
            get {
                return ResourceManager.GetString("CyberLock_Blocked_a_Command_Line_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked a File.
        /// </summary>
        internal static string CyberLock_Blocked_a_File_ {
            get {
                return ResourceManager.GetString("CyberLock_Blocked_a_File_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked a Not Safe File!.
        /// </summary>
        internal static string CyberLock_Blocked_a_Not_Safe_File_ {
            get {
                return ResourceManager.GetString("CyberLock_Blocked_a_Not_Safe_File_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked a Possible Exploit!.
        /// </summary>
        internal static string CyberLock_Blocked_a_Possible_Exploit_ {
            get {
                return ResourceManager.GetString("CyberLock_Blocked_a_Possible_Exploit_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked a Script!.
        /// </summary>
        internal static string CyberLock_Blocked_a_Script_ {
            get {
                return ResourceManager.GetString("CyberLock_Blocked_a_Script_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked a Suspicious File.
        /// </summary>
        internal static string CyberLock_Blocked_a_Suspicious_File_ {
            get {
                return ResourceManager.GetString("CyberLock_Blocked_a_Suspicious_File_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked an Installer.
        /// </summary>
        internal static string CyberLock_Blocked_an_Installer_ {
            get {
                return ResourceManager.GetString("CyberLock_Blocked_an_Installer_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked an Unknown File.
        /// </summary>
        internal static string CyberLock_Blocked_an_Unknown_File_ {
            get {
                return ResourceManager.GetString("CyberLock_Blocked_an_Unknown_File_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Blocked an Unsafe File.
        /// </summary>
        internal static string CyberLock_Blocked_an_Unsafe_File_ {
            get {
                return ResourceManager.GetString("CyberLock_Blocked_an_Unsafe_File_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock blocked this item:.
        /// </summary>
        internal static string CyberLock_blocked_this_item_ {
            get {
                return ResourceManager.GetString("CyberLock_blocked_this_item_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Captcha.
        /// </summary>
        internal static string CyberLock_Captcha {
            get {
                return ResourceManager.GetString("CyberLock_Captcha", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Clear Threats Blocked Count.
        /// </summary>
        internal static string CyberLock_Clear_Threats_Blocked_Count {
            get {
                return ResourceManager.GetString("CyberLock_Clear_Threats_Blocked_Count", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock CommandLine.
        /// </summary>
        internal static string CyberLock_CommandLine {
            get {
                return ResourceManager.GetString("CyberLock_CommandLine", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Create Ruleset.
        /// </summary>
        internal static string CyberLock_Create_Ruleset {
            get {
                return ResourceManager.GetString("CyberLock_Create_Ruleset", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Delete All.
        /// </summary>
        internal static string CyberLock_Delete_All {
            get {
                return ResourceManager.GetString("CyberLock_Delete_All", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Delete Attack Chains.
        /// </summary>
        internal static string CyberLock_Delete_Attack_Chains {
            get {
                return ResourceManager.GetString("CyberLock_Delete_Attack_Chains", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Delete Item.
        /// </summary>
        internal static string CyberLock_Delete_Item {
            get {
                return ResourceManager.GetString("CyberLock_Delete_Item", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Delete User Log.
        /// </summary>
        internal static string CyberLock_Delete_User_Log {
            get {
                return ResourceManager.GetString("CyberLock_Delete_User_Log", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock doesn&apos;t yet scan this file type, but probably will in a future release!.
        /// </summary>
        internal static string CyberLock_does_not_yet_scan_this_file_type__but_probably_will_in_a_future_release_ {
            get {
                return ResourceManager.GetString("CyberLock_does_not_yet_scan_this_file_type__but_probably_will_in_a_future_re" +
                        "lease_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Exit.
        /// </summary>
        internal static string CyberLock_Exit {
            get {
                return ResourceManager.GetString("CyberLock_Exit", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock failed to initialize one of the required components!  Please restart your computer to attempt repair of the required components.
        /// </summary>
        internal static string CyberLock_failed_to_initialize_one_of_the_required_components___Please_restart_your_computer_to_attempt_repair_of_the_required_components_ {
            get {
                return ResourceManager.GetString("CyberLock_failed_to_initialize_one_of_the_required_components___Please_resta" +
                        "rt_your_computer_to_attempt_repair_of_the_required_components_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock False Positive.
        /// </summary>
        internal static string CyberLock_False_Positive {
            get {
                return ResourceManager.GetString("CyberLock_False_Positive", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Free Edition .
        /// </summary>
        internal static string CyberLock_Free_Edition {
            get {
                return ResourceManager.GetString("CyberLock_Free_Edition", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Free has been discontinued as of 5/5/2022 and your account has been automatically converted to a 15 day CyberLock Pro trial..
        /// </summary>
        internal static string CyberLock_Free_has_been_discontinued_as_of_5_5_2022_and_your_account_has_been_automatically_converted_to_a_15_day_CyberLock_Pro_trial_ {
            get {
                return ResourceManager.GetString("CyberLock_Free_has_been_discontinued_as_of_5_5_2022_and_your_account_has_been" +
                        "_automatically_converted_to_a_15_day_CyberLock_Pro_trial_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Free Registration.
        /// </summary>
        internal static string CyberLock_Free_Registration {
            get {
                return ResourceManager.GetString("CyberLock_Free_Registration", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to How it Works.
        /// </summary>
        internal static string CyberLock_How_it_Works {
            get {
                return ResourceManager.GetString("CyberLock_How_it_Works", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock is analyzing.
        /// </summary>
        internal static string CyberLock_is_analyzing_ {
            get {
                return ResourceManager.GetString("CyberLock_is_analyzing_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock is in Prompt Lockdown mode.
        /// </summary>
        internal static string CyberLock_is_in_Prompt_Lockdown_mode_ {
            get {
                return ResourceManager.GetString("CyberLock_is_in_Prompt_Lockdown_mode_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock is not able to connect to the CyberLock driver!  Please reboot your computer to start CyberLock.
        /// </summary>
        internal static string CyberLock_is_not_able_to_connect_to_the_CyberLock_driver__please_reboot_your_computer_to_start_CyberLock_ {
            get {
                return ResourceManager.GetString("CyberLock_is_not_able_to_connect_to_the_CyberLock_driver__please_reboot_your_" +
                        "computer_to_start_CyberLock_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock is not able to connect to the CyberLockService!  Please reboot your computer to start CyberLock.
        /// </summary>
        internal static string CyberLock_is_not_able_to_connect_to_the_CyberLockService__please_reboot_your_computer_to_start_CyberLock_ {
            get {
                return ResourceManager.GetString("CyberLock_is_not_able_to_connect_to_the_CyberLockService__please_reboot_your_" +
                        "computer_to_start_CyberLock_", bqm);
            }
        }
    }
}
