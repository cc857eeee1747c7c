namespace CyberLock.Localizations {
    internal partial class CyberLock {
        
        internal static string scan_engines_or_ElneNor_ {
            get {
                return ResourceManager.GetString("scan_engines_or_ElneNor_", bqm);
            }
        }
        
        internal static string Scan_Result {
            get {
                return ResourceManager.GetString("Scan_Result", bqm);
            }
        }
        
        internal static string Scanning {
            get {
                return ResourceManager.GetString("Scanning", bqm);
            }
        }
        
        internal static string Script {
            get {
                return ResourceManager.GetString("Script", bqm);
            }
        }
        
        internal static string Search___ {
            get {
                return ResourceManager.GetString("Search___", bqm);
            }
        }
        
        internal static string seconds {
            get {
                return ResourceManager.GetString("seconds", bqm);
            }
        }
        
        internal static string Security_Posture_L {
            get {
                return ResourceManager.GetString("Security_Posture_L", bqm);
            }
        }
        
        internal static string SECURITY_POSTURE_U {
            get {
                return ResourceManager.GetString("SECURITY_POSTURE_U", bqm);
            }
        }
        
        internal static string Select_CyberLock_s_Mode {
            get {
                return ResourceManager.GetString("Select_CyberLock_s_Mode", bqm);
            }
        }
        
        internal static string Select_Language {
            get {
                return ResourceManager.GetString("Select_Language", bqm);
            }
        }
        
        internal static string Select_Rule_Type {
            get {
                return ResourceManager.GetString("Select_Rule_Type", bqm);
            }
        }
        
        internal static string selected_attack_chains_ {
            get {
                return ResourceManager.GetString("selected_attack_chains_", bqm);
            }
        }
        
        internal static string selected_command_lines_ {
            get {
                return ResourceManager.GetString("selected_command_lines_", bqm);
            }
        }
        
        internal static string selected_items_from_the_whitelist_ {
            get {
                return ResourceManager.GetString("selected_items_from_the_whitelist_", bqm);
            }
        }
        
        internal static string Set_Custom_Folders_to_Default {
            get {
                return ResourceManager.GetString("Set_Custom_Folders_to_Default", bqm);
            }
        }
        
        internal static string Set_CyberLock_password {
            get {
                return ResourceManager.GetString("Set_CyberLock_password", bqm);
            }
        }
        
        internal static string Set_Password {
            get {
                return ResourceManager.GetString("Set_Password", bqm);
            }
        }
        
        internal static string Setting_Defaults {
            get {
                return ResourceManager.GetString("Setting_Defaults", bqm);
            }
        }
        
        internal static string SHA_256_hash_ {
            get {
                return ResourceManager.GetString("SHA_256_hash_", bqm);
            }
        }
        
        internal static string Share_my_Ruleset_with_the_Community {
            get {
                return ResourceManager.GetString("Share_my_Ruleset_with_the_Community", bqm);
            }
        }
        
        internal static string Share_Ruleset {
            get {
                return ResourceManager.GetString("Share_Ruleset", bqm);
            }
        }
        
        internal static string Share_this_Ruleset {
            get {
                return ResourceManager.GetString("Share_this_Ruleset", bqm);
            }
        }
        
        internal static string Share_your_Ruleset_with_the_Community_ {
            get {
                return ResourceManager.GetString("Share_your_Ruleset_with_the_Community_", bqm);
            }
        }
        
        internal static string Show_all_Apps_that_connect_to_the_internet {
            get {
                return ResourceManager.GetString("Show_all_Apps_that_connect_to_the_internet", bqm);
            }
        }
        
        internal static string Show_all_Whitelisted_Apps {
            get {
                return ResourceManager.GetString("Show_all_Whitelisted_Apps", bqm);
            }
        }
        
        internal static string Show_Desktop_Shield {
            get {
                return ResourceManager.GetString("Show_Desktop_Shield", bqm);
            }
        }
        
        internal static string Show_only_common_Web_Apps {
            get {
                return ResourceManager.GetString("Show_only_common_Web_Apps", bqm);
            }
        }
        
        internal static string Show_only_Vulnerable_Apps {
            get {
                return ResourceManager.GetString("Show_only_Vulnerable_Apps", bqm);
            }
        }
        
        internal static string Show_Rule {
            get {
                return ResourceManager.GetString("Show_Rule", bqm);
            }
        }
        
        internal static string Show_SiriusGPT_tray_icon {
            get {
                return ResourceManager.GetString("Show_SiriusGPT_tray_icon", bqm);
            }
        }
        
        internal static string Show_WhitelistCloud_tray_icon {
            get {
                return ResourceManager.GetString("Show_WhitelistCloud_tray_icon", bqm);
            }
        }
        
        internal static string ShowAllTCPApps {
            get {
                return ResourceManager.GetString("ShowAllTCPApps", bqm);
            }
        }
        
        internal static string Signature_Valid {
            get {
                return ResourceManager.GetString("Signature_Valid", bqm);
            }
        }
        
        internal static string Signature_Verified {
            get {
                return ResourceManager.GetString("Signature_Verified", bqm);
            }
        }
        
        internal static string Silent__Allow_by_Default_ {
            get {
                return ResourceManager.GetString("Silent__Allow_by_Default_", bqm);
            }
        }
        
        internal static string Silent_L {
            get {
                return ResourceManager.GetString("Silent_L", bqm);
            }
        }
        
        internal static string SILENT_U {
            get {
                return ResourceManager.GetString("SILENT_U", bqm);
            }
        }
        
        internal static string Silently_Blocked {
            get {
                return ResourceManager.GetString("Silently_Blocked", bqm);
            }
        }
        
        internal static string Simple_Digital_Signature {
            get {
                return ResourceManager.GetString("Simple_Digital_Signature", bqm);
            }
        }
        
        internal static string Simple_Digital_Signatures {
            get {
                return ResourceManager.GetString("Simple_Digital_Signatures", bqm);
            }
        }
        
        internal static string SiriusGPT {
            get {
                return ResourceManager.GetString("SiriusGPT", bqm);
            }
        }
        
        internal static string SiriusGPT___Windows_Defender_Firewall_Disabled {
            get {
                return ResourceManager.GetString("SiriusGPT___Windows_Defender_Firewall_Disabled", bqm);
            }
        }
        
        internal static string SiriusGPT__All_Safe {
            get {
                return ResourceManager.GetString("SiriusGPT__All_Safe", bqm);
            }
        }
        
        internal static string SiriusGPT__Error_during_scan {
            get {
                return ResourceManager.GetString("SiriusGPT__Error_during_scan", bqm);
            }
        }
        
        internal static string SiriusGPT__Not_Safe_items_detected_ {
            get {
                return ResourceManager.GetString("SiriusGPT__Not_Safe_items_detected_", bqm);
            }
        }
        
        internal static string SiriusGPT__Scanning {
            get {
                return ResourceManager.GetString("SiriusGPT__Scanning", bqm);
            }
        }
        
        internal static string SiriusGPT_is_our_GPT___LLM_AI_based_real_time_malware_detection_engine_ {
            get {
                return ResourceManager.GetString("SiriusGPT_is_our_GPT___LLM_AI_based_real_time_malware_detection_engine_", bqm);
            }
        }
        
        internal static string SiriusGPT_Snapshot_Scan {
            get {
                return ResourceManager.GetString("SiriusGPT_Snapshot_Scan", bqm);
            }
        }
        
        internal static string Smart__Default__L {
            get {
                return ResourceManager.GetString("Smart__Default__L", bqm);
            }
        }
        
        internal static string Smart__Default__mode_will_toggle_CyberLock_between_ON_and_OFF__depending_on_if_the_computer_is_at_risk_of_infection_or_not__which_is_mainly_determined_by_whether_a_web_app_is_running_or_not_ {
            get {
                return ResourceManager.GetString("Smart__Default__mode_will_toggle_CyberLock_between_ON_and_OFF__depending_on_if_the_computer_is_at_risk_of_infection_or_not__which_is_mainly_determined_by_whether_a_web_app_is_running_or_not_", bqm);
            }
        }
        
        internal static string SMART__Default__U {
            get {
                return ResourceManager.GetString("SMART__Default__U", bqm);
            }
        }
        
        internal static string Smart_Firewall {
            get {
                return ResourceManager.GetString("Smart_Firewall", bqm);
            }
        }
        
        internal static string Smart_L {
            get {
                return ResourceManager.GetString("Smart_L", bqm);
            }
        }
        
        internal static string Snapshot_Scan {
            get {
                return ResourceManager.GetString("Snapshot_Scan", bqm);
            }
        }
        
        internal static string Snapshot_Scan__Offline_ {
            get {
                return ResourceManager.GetString("Snapshot_Scan__Offline_", bqm);
            }
        }
        
        internal static string Snapshot_Sync {
            get {
                return ResourceManager.GetString("Snapshot_Sync", bqm);
            }
        }
        
        internal static string Snapshot_taken {
            get {
                return ResourceManager.GetString("Snapshot_taken", bqm);
            }
        }
        
        internal static string So_once_the_scan_is_complete__you_can_manually_verify_the_files_classified_as_Not_Safe_are_safe_or_not_ {
            get {
                return ResourceManager.GetString("So_once_the_scan_is_complete__you_can_manually_verify_the_files_classified_as_Not_Safe_are_safe_or_not_", bqm);
            }
        }
        
        internal static string So_unlike_traditional_antivirus_software_that_tries_to_block_all_of_the_Bad_Stuff__we_do_the_opposite_and_simply_allow_only_the_Good_Stuff_ {
            get {
                return ResourceManager.GetString("So_unlike_traditional_antivirus_software_that_tries_to_block_all_of_the_Bad_Stuff__we_do_the_opposite_and_simply_allow_only_the_Good_Stuff_", bqm);
            }
        }
        
        internal static string SOCKS_v4 {
            get {
                return ResourceManager.GetString("SOCKS_v4", bqm);
            }
        }
        
        internal static string SOCKS_v5 {
            get {
                return ResourceManager.GetString("SOCKS_v5", bqm);
            }
        }
        
        internal static string something_you_are_trying_to_run_on_your_computer_ {
            get {
                return ResourceManager.GetString("something_you_are_trying_to_run_on_your_computer_", bqm);
            }
        }
        
        internal static string Sorry__CyberLock_Free_is_limited_to_three_rules_ {
            get {
                return ResourceManager.GetString("Sorry__CyberLock_Free_is_limited_to_three_rules_", bqm);
            }
        }
        
        internal static string Sorry__this_exact_rule_already_exists_ {
            get {
                return ResourceManager.GetString("Sorry__this_exact_rule_already_exists_", bqm);
            }
        }
        
        internal static string Sorry__we_could_not_confirm_your_registration_ {
            get {
                return ResourceManager.GetString("Sorry__we_could_not_confirm_your_registration_", bqm);
            }
        }
        
        internal static string Sorry__you_cannot_select_the_root_folder___This_would_allow_all_folders_and_files_on_your_computer_when_CyberLock_is_ON_ {
            get {
                return ResourceManager.GetString("Sorry__you_cannot_select_the_root_folder___This_would_allow_all_folders_and_files_on" +
                    "_your_computer_when_CyberLock_is_ON_", bqm);
            }
        }
        
        internal static string Sorry__you_cannot_select_the_root_folder___This_would_block_all_folders_and_files_on_your_computer_when_CyberLock_is_OFF_ {
            get {
                return ResourceManager.GetString("Sorry__you_cannot_select_the_root_folder___This_would_block_all_folders_and_files_on" +
                    "_your_computer_when_CyberLock_is_OFF_", bqm);
            }
        }
        
        internal static string Special_thank_you_to_all_of_the_CyberLock_supporters__we_appreciate_all_you_do_for_CyberLock_ {
            get {
                return ResourceManager.GetString("Special_thank_you_to_all_of_the_CyberLock_supporters__we_appreciate_all_you_do_for_Cy" +
                    "berLock_", bqm);
            }
        }
        
        internal static string SSL {
            get {
                return ResourceManager.GetString("SSL", bqm);
            }
        }
        
        internal static string Step_1_ {
            get {
                return ResourceManager.GetString("Step_1_", bqm);
            }
        }
        
        internal static string Step_2_ {
            get {
                return ResourceManager.GetString("Step_2_", bqm);
            }
        }
        
        internal static string Support {
            get {
                return ResourceManager.GetString("Support", bqm);
            }
        }
        
        internal static string Support_CyberLock_ {
            get {
                return ResourceManager.GetString("Support_CyberLock_", bqm);
            }
        }
        
        internal static string Support_is_not_included_in_the_free__non_commercial_home_edition_of_CyberLock_ {
            get {
                return ResourceManager.GetString("Support_is_not_included_in_the_free__non_commercial_home_edition_of_CyberLock_", bqm);
            }
        }
        
        internal static string Suspicious_File_Detected_by_ElneNor_ {
            get {
                return ResourceManager.GetString("Suspicious_File_Detected_by_ElneNor_", bqm);
            }
        }
    }
}
