namespace CyberLock.Localizations {
    
    
    internal partial class CyberLock {

        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud determined this file to be Not Safe, but ElneNor believes this file to be Safe and it is digitally signed.  If you know this file to be safe and it is from a safe source, then it should be ok to Allow, otherwise please choose Block.
        /// </summary>
        internal static string WhitelistCloud_determined_this_file_to_be_Not_Safe__but_ElneNor_believes_this_file_to_be_Safe_and_it_is_digitally_signed___If_you_know_this_file_to_be_safe_and_it_is_from_a_safe_source__then_it_should_be_ok_to_Allow__otherwise_please_choose_Block_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_determined_this_file_to_be_Not_Safe__but_ElneNor_believes" +
                        "_this_file_to_be_Safe_and_it_is_digitally_signed___If_you_know_this_file_to_be" +
                        "_safe_and_it_is_from_a_safe_source__then_it_should_be_ok_to_Allow__otherwise_pl" +
                        "ease_choose_Block_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud is a new feature that scans files in realtime and automatically allows safe, well-known files by reputation.
        /// </summary>
        internal static string WhitelistCloud_is_a_new_feature_that_scans_files_in_realtime_and_automatically_allows_safe__well_known_files_by_reputation_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_is_a_new_feature_that_scans_files_in_realtime_and_automatical" +
                        "ly_allows_safe__well_known_files_by_reputation_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud is a new patent pending feature of CyberLock that continuously monitors all running processes and ensures only Safe items are running at any given time.
        /// </summary>
        internal static string WhitelistCloud_is_a_new_patent_pending_feature_of_CyberLock_that_continuously_monitors_all_running_processes_and_ensures_only_Safe_items_are_running_at_any_given_time_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_is_a_new_patent_pending_feature_of_CyberLock_that_continuou" +
                        "sly_monitors_all_running_processes_and_ensures_only_Safe_items_are_running_at_a" +
                        "ny_given_time_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud is analyzing the file, and the preliminary ElneNor results indicate this is a Safe file.  If you know this file to be safe and it is from a safe source, then it should be ok to Allow, otherwise please wait for the analysis to complete.
        /// </summary>
        internal static string WhitelistCloud_is_analyzing_the_file__and_the_preliminary_ElneNor_results_indicate_this_is_a_Safe_file___If_you_know_this_file_to_be_safe_and_it_is_from_a_safe_source__then_it_should_be_ok_to_Allow__otherwise_please_wait_for_the_analysis_to_complete_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_is_analyzing_the_file__and_the_preliminary_ElneNor_result" +
                        "s_indicate_this_is_a_Safe_file___If_you_know_this_file_to_be_safe_and_it_is_fro" +
                        "m_a_safe_source__then_it_should_be_ok_to_Allow__otherwise_please_wait_for_the_a" +
                        "nalysis_to_complete_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud is analyzing the file, and the preliminary ElneNor results indicate this is an Unsafe file.  Please wait for the analysis to complete so that a recommendation can be made.
        /// </summary>
        internal static string WhitelistCloud_is_analyzing_the_file__and_the_preliminary_ElneNor_results_indicate_this_is_an_Unsafe_file___Please_wait_for_the_analysis_to_complete_so_that_a_recommendation_can_be_made_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_is_analyzing_the_file__and_the_preliminary_ElneNor_result" +
                        "s_indicate_this_is_an_Unsafe_file___Please_wait_for_the_analysis_to_complete_s" +
                        "o_that_a_recommendation_can_be_made_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud is essentially an advanced file reputation service that classifies files as either Safe or Not Safe, and will usually encounter a handful of files that it is unable to determine as being Safe.
        /// </summary>
        internal static string WhitelistCloud_is_essentially_an_advanced_file_reputation_service_that_classifies_files_as_either_Safe_or_Not_Safe_and_will_usually_encounter_a_handful_of_files_that_it_is_unable_to_determine_as_being_Safe_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_is_essentially_an_advanced_file_reputation_service_that_c" +
                        "lassifies_files_as_either_Safe_or_Not_Safe_and_will_usually_encounter_a_handfu" +
                        "l_of_files_that_it_is_unable_to_determine_as_being_Safe_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud Scan.
        /// </summary>
        internal static string WhitelistCloud_Scan {
            get {
                return ResourceManager.GetString("WhitelistCloud_Scan", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud Scan File Insight is not included in this rule.
        /// </summary>
        internal static string WhitelistCloud_Scan_File_Insight_is_not_included_in_this_rule_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_Scan_File_Insight_is_not_included_in_this_rule_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud Scan Result is equal to.
        /// </summary>
        internal static string WhitelistCloud_Scan_Result_is_equal_to {
            get {
                return ResourceManager.GetString("WhitelistCloud_Scan_Result_is_equal_to", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud scans for safe files.
        /// </summary>
        internal static string WhitelistCloud_scans_for_safe_files_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_scans_for_safe_files_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud Snapshot Scan.
        /// </summary>
        internal static string WhitelistCloud_Snapshot_Scan {
            get {
                return ResourceManager.GetString("WhitelistCloud_Snapshot_Scan", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows Defender Firewall is currently disabled.
        /// </summary>
        internal static string Windows_Defender_Firewall_is_currently_disabled_ {
            get {
                return ResourceManager.GetString("Windows_Defender_Firewall_is_currently_disabled_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows Firewall.
        /// </summary>
        internal static string Windows_Firewall_ {
            get {
                return ResourceManager.GetString("Windows_Firewall_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Windows Sandbox Settings.
        /// </summary>
        internal static string Windows_Sandbox_Settings {
            get {
                return ResourceManager.GetString("Windows_Sandbox_Settings", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Working.
        /// </summary>
        internal static string Working {
            get {
                return ResourceManager.GetString("Working", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Working....
        /// </summary>
        internal static string Working___ {
            get {
                return ResourceManager.GetString("Working___", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like CyberLock to relock your computer?.
        /// </summary>
        internal static string Would_you_like_CyberLock_to_relock_your_computer_ {
            get {
                return ResourceManager.GetString("Would_you_like_CyberLock_to_relock_your_computer_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like further instructions on how to enable the CyberLock Windows Sandbox feature?.
        /// </summary>
        internal static string Would_you_like_further_instructions_on_how_to_enable_the_CyberLock_Windows_Sandbox_feature_ {
            get {
                return ResourceManager.GetString("Would_you_like_further_instructions_on_how_to_enable_the_CyberLock_Windows" +
                        "_Sandbox_feature_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to Activate CyberLock?.
        /// </summary>
        internal static string Would_you_like_to_Activate_CyberLock_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_Activate_CyberLock_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to also clear the User Log?.
        /// </summary>
        internal static string Would_you_like_to_also_clear_the_User_Log_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_also_clear_the_User_Log_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to clear all SiriusGPT Firewall Rules?.
        /// </summary>
        internal static string Would_you_like_to_clear_all_SiriusGPT_Firewall_Rules_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_clear_all_SiriusGPT_Firewall_Rules_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to clear all WhitelistCloud Firewall Rules?.
        /// </summary>
        internal static string Would_you_like_to_clear_all_WhitelistCloud_Firewall_Rules_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_clear_all_WhitelistCloud_Firewall_Rules_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to clear the Smart Windows Firewall rules?.
        /// </summary>
        internal static string Would_you_like_to_clear_the_Smart_Windows_Firewall_rules_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_clear_the_Smart_Windows_Firewall_rules_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to confirm your registration now?.
        /// </summary>
        internal static string Would_you_like_to_confirm_your_registration_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_confirm_your_registration_now_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to create a new Ruleset now?.
        /// </summary>
        internal static string Would_you_like_to_create_a_new_Ruleset_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_create_a_new_Ruleset_now_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to download and install now?.
        /// </summary>
        internal static string Would_you_like_to_download_and_install_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_download_and_install_now_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to download and install the new version now?.
        /// </summary>
        internal static string Would_you_like_to_download_and_install_the_new_version_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_download_and_install_the_new_version_now_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to enable it now?.
        /// </summary>
        internal static string Would_you_like_to_enable_it_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_enable_it_now_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to enable this feature?.
        /// </summary>
        internal static string Would_you_like_to_enable_this_feature_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_enable_this_feature_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to enable this setting now.
        /// </summary>
        internal static string Would_you_like_to_enable_this_setting_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_enable_this_setting_now_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to enable WhitelistCloud?.
        /// </summary>
        internal static string Would_you_like_to_enable_WhitelistCloud_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_enable_WhitelistCloud_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to move the CyberLock desktop gadget?.
        /// </summary>
        internal static string Would_you_like_to_move_the_CyberLock_desktop_gadget_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_move_the_CyberLock_desktop_gadget_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to overwrite this previous Settings db file?.
        /// </summary>
        internal static string Would_you_like_to_overwrite_this_previous_Settings_db_file_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_overwrite_this_previous_Settings_db_file_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to overwrite this previous whitelist snapshot backup file?.
        /// </summary>
        internal static string Would_you_like_to_overwrite_this_previous_whitelist_snapshot_backup_file_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_overwrite_this_previous_whitelist_snapshot_backup_file_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to perform a one-time manual upload to the cloud?.
        /// </summary>
        internal static string Would_you_like_to_perform_a_one_time_manual_upload_to_the_cloud_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_perform_a_one_time_manual_upload_to_the_cloud_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to purchase CyberLock Pro?.
        /// </summary>
        internal static string Would_you_like_to_purchase_CyberLock_Pro_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_purchase_CyberLock_Pro_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to purchase CyberLock Pro now?.
        /// </summary>
        internal static string Would_you_like_to_purchase_CyberLock_Pro_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_purchase_CyberLock_Pro_now_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to purchase CyberLock Pro to enable the advanced settings and features?.
        /// </summary>
        internal static string Would_you_like_to_purchase_CyberLock_Pro_to_enable_the_advanced_settings_and_features_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_purchase_CyberLock_Pro_to_enable_the_advanced_settings_a" +
                        "nd_features_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to purchase CyberLock Pro to enable this feature?.
        /// </summary>
        internal static string Would_you_like_to_purchase_CyberLock_Pro_to_enable_this_feature_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_purchase_CyberLock_Pro_to_enable_this_feature_", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Would you like to register and activate CyberLock now?.
        /// </summary>
        internal static string Would_you_like_to_register_and_activate_CyberLock_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_register_and_activate_CyberLock_now_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to register with the CyberLock Web Management Console now?.
        /// </summary>
        internal static string Would_you_like_to_register_with_the_CyberLock_Web_Management_Console_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_register_with_the_CyberLock_Web_Management_Console_now_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to register with the On-Premise Web Management Console now?.
        /// </summary>
        internal static string Would_you_like_to_register_with_the_On_Premise_Web_Management_Console_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_register_with_the_On_Premise_Web_Management_Console_now" +
                        "_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to renew your CyberLock subscription now?.
        /// </summary>
        internal static string Would_you_like_to_renew_your_CyberLock_subscription_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_renew_your_CyberLock_subscription_now_", bqm);
            }
        }
    }
}
