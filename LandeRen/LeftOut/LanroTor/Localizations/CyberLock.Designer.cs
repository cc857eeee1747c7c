namespace CyberLock.Localizations
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class CyberLock
    {
        internal static string Create_a_new_Ruleset
        {
            get
            {
                return ResourceManager.GetString("#_2", bf);
            }
        }

        internal static string Create_a_rule_from_a_recently_blocked_item
        {
            get
            {
                return ResourceManager.GetString("#_4", bf);
            }
        }

        internal static string Create_Allow_Rule
        {
            get
            {
                return ResourceManager.GetString("#_0", bf);
            }
        }

        internal static string Create_Block_Rule
        {
            get
            {
                return ResourceManager.GetString("#_1", bf);
            }
        }

        internal static string Create_Hint_
        {
            get
            {
                return ResourceManager.GetString("#_0", bf);
            }
        }

        internal static string Create_Rule
        {
            get
            {
                return ResourceManager.GetString("#_8", bf);
            }
        }

        internal static string Create_Rule__Optional_
        {
            get
            {
                return ResourceManager.GetString("#_4", bf);
            }
        }

        internal static string Credits_
        {
            get
            {
                return ResourceManager.GetString("#_0", bf);
            }
        }

        internal static string Cuckoo_Analysis_
        {
            get
            {
                return ResourceManager.GetString("#_5", bf);
            }
        }

        internal static string Cuckoo_L
        {
            get
            {
                return ResourceManager.GetString("#_6", bf);
            }
        }

        internal static string CUCKOO_U
        {
            get
            {
                return ResourceManager.GetString("#_5", bf);
            }
        }

        internal static string Custom_Folders
        {
            get
            {
                return ResourceManager.GetString("#_0", bf);
            }
        }

        internal static string Custom_Folders_allow_you_to_specify_which_folders_are_allowed_and_blocked_as_CyberLock_toggles_from_ON_to_OFF_
        {
            get
            {
                return ResourceManager.GetString("#_8", bf);
            }
        }

        internal static string CyberLock___Cuckoo_Sandbox
        {
            get
            {
                return ResourceManager.GetString("#_8", bf);
            }
        }

        internal static string CyberLock___Cuckoo_Sandbox_Large_File_
        {
            get
            {
                return ResourceManager.GetString("#_4", bf);
            }
        }

        internal static string CyberLock___Local_Sandbox
        {
            get
            {
                return ResourceManager.GetString("#_6", bf);
            }
        }

        internal static string CyberLock___WhitelistCloud
        {
            get
            {
                return ResourceManager.GetString("#_7", bf);
            }
        }

        internal static string CyberLock_Activate
        {
            get
            {
                return ResourceManager.GetString("#_4", bf);
            }
        }

        internal static string CyberLock_Add_Whitelist_Item
        {
            get
            {
                return ResourceManager.GetString("#_8", bf);
            }
        }

        internal static string CyberLock_also_automatically_allows_currently_installed_software_and_Windows_system_files_
        {
            get
            {
                return ResourceManager.GetString("#_5", bf);
            }
        }

        internal static string CyberLock_and_ElneNor_Scan_Complete
        {
            get
            {
                return ResourceManager.GetString("#_1", bf);
            }
        }

        internal static string CyberLock_Auto_Allow
        {
            get
            {
                return ResourceManager.GetString("#_7", bf);
            }
        }

        internal static string CyberLock_automatically_analyzes_blocked_files_with_our_SiriusGPT_ML_Ai_models_
        {
            get
            {
                return ResourceManager.GetString("#_3", bf);
            }
        }

        internal static string CyberLock_automatically_analyzes_blocked_files_with_WhitelistCloud_and_ElneNor_ML_Ai_scan_engines_
        {
            get
            {
                return ResourceManager.GetString("#_7", bf);
            }
        }

        internal static string CyberLock_Backup_Settings
        {
            get
            {
                return ResourceManager.GetString("#_8", bf);
            }
        }

        internal static string CyberLock_Blocked
        {
            get
            {
                return ResourceManager.GetString("#_1", bf);
            }
        }

        internal static string CyberLock_Blocked_a_Blacklisted_Item
        {
            get
            {
                return ResourceManager.GetString("#_8", bf);
            }
        }

        internal static string CyberLock_Blocked_a_Blacklisted_Item_
        {
            get
            {
                return ResourceManager.GetString("#_0", bf);
            }
        }

        internal static string CyberLock_Blocked_a_Command_Line
        {
            get
            {
                return ResourceManager.GetString("#_1", bf);
            }
        }

        internal static string CyberLock_Blocked_a_Command_Line_
        {
            get
            {
                return ResourceManager.GetString("#_0", bf);
            }
        }

        internal static string CyberLock_Blocked_a_File_
        {
            get
            {
                return ResourceManager.GetString("#_1", bf);
            }
        }

        internal static string CyberLock_Blocked_a_Not_Safe_File_
        {
            get
            {
                return ResourceManager.GetString("#_7", bf);
            }
        }

        internal static string CyberLock_Blocked_a_Possible_Exploit_
        {
            get
            {
                return ResourceManager.GetString("#_8", bf);
            }
        }

        internal static string CyberLock_Blocked_a_Script_
        {
            get
            {
                return ResourceManager.GetString("#_5", bf);
            }
        }

        internal static string CyberLock_Blocked_a_Suspicious_File_
        {
            get
            {
                return ResourceManager.GetString("#_2", bf);
            }
        }

        internal static string CyberLock_Blocked_an_Installer_
        {
            get
            {
                return ResourceManager.GetString("#_1", bf);
            }
        }

        internal static string CyberLock_Blocked_an_Unknown_File_
        {
            get
            {
                return ResourceManager.GetString("#_2", bf);
            }
        }

        internal static string CyberLock_Blocked_an_Unsafe_File_
        {
            get
            {
                return ResourceManager.GetString("#_7", bf);
            }
        }

        internal static string CyberLock_blocked_this_item_
        {
            get
            {
                return ResourceManager.GetString("#_6", bf);
            }
        }

        internal static string CyberLock_Captcha
        {
            get
            {
                return ResourceManager.GetString("#_6", bf);
            }
        }

        internal static string CyberLock_Clear_Threats_Blocked_Count
        {
            get
            {
                return ResourceManager.GetString("#_8", bf);
            }
        }

        internal static string CyberLock_CommandLine
        {
            get
            {
                return ResourceManager.GetString("#_8", bf);
            }
        }

        internal static string CyberLock_Create_Ruleset
        {
            get
            {
                return ResourceManager.GetString("#_0", bf);
            }
        }

        internal static string CyberLock_Delete_All
        {
            get
            {
                return ResourceManager.GetString("#_7", bf);
            }
        }

        internal static string CyberLock_Delete_Attack_Chains
        {
            get
            {
                return ResourceManager.GetString("#_6", bf);
            }
        }

        internal static string CyberLock_Delete_Item
        {
            get
            {
                return ResourceManager.GetString("#_8", bf);
            }
        }

        internal static string CyberLock_Delete_User_Log
        {
            get
            {
                return ResourceManager.GetString("#_6", bf);
            }
        }

        internal static string CyberLock_does_not_yet_scan_this_file_type__but_probably_will_in_a_future_release_
        {
            get
            {
                return ResourceManager.GetString("#_4", bf);
            }
        }

        internal static string CyberLock_Exit
        {
            get
            {
                return ResourceManager.GetString("#_1", bf);
            }
        }

        internal static string CyberLock_failed_to_initialize_one_of_the_required_components___Please_restart_your_computer_to_attempt_repair_of_the_required_components_
        {
            get
            {
                return ResourceManager.GetString("#_4", bf);
            }
        }

        internal static string CyberLock_False_Positive
        {
            get
            {
                return ResourceManager.GetString("#_7", bf);
            }
        }

        internal static string CyberLock_Free_Edition
        {
            get
            {
                return ResourceManager.GetString("#_3", bf);
            }
        }

        internal static string CyberLock_Free_has_been_discontinued_as_of_5_5_2022_and_your_account_has_been_automatically_converted_to_a_15_day_CyberLock_Pro_trial_
        {
            get
            {
                return ResourceManager.GetString("#_6", bf);
            }
        }

        internal static string CyberLock_Free_Registration
        {
            get
            {
                return ResourceManager.GetString("#_1", bf);
            }
        }

        internal static string CyberLock_How_it_Works
        {
            get
            {
                return ResourceManager.GetString("#_3", bf);
            }
        }

        internal static string CyberLock_is_analyzing_
        {
            get
            {
                return ResourceManager.GetString("#_4", bf);
            }
        }

        internal static string CyberLock_is_in_Prompt_Lockdown_mode_
        {
            get
            {
                return ResourceManager.GetString("#_0", bf);
            }
        }

        internal static string CyberLock_is_not_able_to_connect_to_the_CyberLock_driver__please_reboot_your_computer_to_start_CyberLock_
        {
            get
            {
                return ResourceManager.GetString("#_1", bf);
            }
        }

        internal static string CyberLock_is_not_able_to_connect_to_the_CyberLockService__please_reboot_your_computer_to_start_CyberLock_
        {
            get
            {
                return ResourceManager.GetString("#_1", bf);
            }
        }

        internal static string CyberLock_is_not_able_to_sandbox_
        {
            get
            {
                return ResourceManager.GetString("#_8", bf);
            }
        }

        internal static string CyberLock_is_OFF_and_you_are_NOT_PROTECTED_
        {
            get
            {
                return ResourceManager.GetString("#_0", bf);
            }
        }

        internal static string CyberLock_is_patented_by_US_Patent_No__9_197_656_
        {
            get
            {
                return ResourceManager.GetString("#_4", bf);
            }
        }

        internal static string CyberLock_is_scanning_the_following_file_
        {
            get
            {
                return ResourceManager.GetString("#_8", bf);
            }
        }

        internal static string CyberLock_is_set_to_automatically_sync_the_whitelist_with_the_cloud_
        {
            get
            {
                return ResourceManager.GetString("#_5", bf);
            }
        }

        internal static string CyberLock_is_set_to_automatically_sync_your_settings_with_the_cloud_
        {
            get
            {
                return ResourceManager.GetString("#_5", bf);
            }
        }
    }
}
