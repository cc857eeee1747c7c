namespace CyberLock.Localizations {
    internal partial class CyberLock {
        
        /// <summary>
        ///   Looks up a localized string similar to Web apps, such as Internet Explorer, Outlook, and Firefox, all expose the computer to significant risk while they are running.  So, when a web app is launched, CyberLock automatically toggles to ON mode (to lock the computer) and anything that was previously whitelisted is allowed, but all new, non-whitelisted executable code is blocked..
        /// </summary>
        internal static string Web_apps_such_as_Internet_Explorer__Outlook_and_Firefox_all_expose_the_computer_to_significant_risk_while_they_are_running__so_when_a_web_app_is_launched__CyberLock_automatically_toggles_to_ON_to_lock_the_computer__and_anything_that_was_previously_whitelisted_is_allowed__but_all_new_non_whitelisted_executable_code_is_blocked_ {
            get {
                return ResourceManager.GetString("Web_apps_such_as_Internet_Explorer__Outlook_and_Firefox_all_expose_the_computer" +
                        "_to_significant_risk_while_they_are_running__so_when_a_web_app_is_launched__Cyb" +
                        "erLock_automatically_toggles_to_ON_to_lock_the_computer__and_anything_that_was_" +
                        "previously_whitelisted_is_allowed__but_all_new_non_whitelisted_executable_code_" +
                        "is_blocked", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Management.
        /// </summary>
        internal static string Web_Management {
            get {
                return ResourceManager.GetString("Web_Management", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Management Console.
        /// </summary>
        internal static string Web_Management_Console {
            get {
                return ResourceManager.GetString("Web_Management_Console", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Management Console Password.
        /// </summary>
        internal static string Web_Management_Console_Password {
            get {
                return ResourceManager.GetString("Web_Management_Console_Password", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Welcome.
        /// </summary>
        internal static string Welcome {
            get {
                return ResourceManager.GetString("Welcome", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Welcome to CyberLock.
        /// </summary>
        internal static string Welcome_to_CyberLock {
            get {
                return ResourceManager.GetString("Welcome_to_CyberLock", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to when CyberLock is AUTOPILOT.
        /// </summary>
        internal static string when_CyberLock_is_AUTOPILOT {
            get {
                return ResourceManager.GetString("when_CyberLock_is_AUTOPILOT", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to when CyberLock is OFF.
        /// </summary>
        internal static string when_CyberLock_is_OFF {
            get {
                return ResourceManager.GetString("when_CyberLock_is_OFF", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When CyberLock is OFF in Cloud Mode.
        /// </summary>
        internal static string When_CyberLock_is_OFF_CF {
            get {
                return ResourceManager.GetString("When_CyberLock_is_OFF_CF", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to when CyberLock is ON.
        /// </summary>
        internal static string when_CyberLock_is_ON {
            get {
                return ResourceManager.GetString("when_CyberLock_is_ON", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to when CyberLock is ON, OFF or AUTOPILOT.
        /// </summary>
        internal static string when_CyberLock_is_ON__OFF__AUTOPILOT {
            get {
                return ResourceManager.GetString("when_CyberLock_is_ON__OFF__AUTOPILOT", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to when CyberLock is ON and OFF.
        /// </summary>
        internal static string when_CyberLock_is_ON_and_OFF {
            get {
                return ResourceManager.GetString("when_CyberLock_is_ON_and_OFF", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When CyberLock is ON or AUTOPILOT in Cloud Mode.
        /// </summary>
        internal static string When_CyberLock_is_ON_or_AUTOPILOT_CF {
            get {
                return ResourceManager.GetString("When_CyberLock_is_ON_or_AUTOPILOT_CF", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When CyberLock switches to ON Mode, it takes a snapshot of the currently running software, and automatically allows everything in this snapshot.
        /// </summary>
        internal static string When_CyberLock_switches_to_ON_Mode__it_takes_a_snapshot_of_the_currently_running_software__and_automatically_allows_everything_in_this_snapshot_ {
            get {
                return ResourceManager.GetString("When_CyberLock_switches_to_ON_Mode__it_takes_a_snapshot_of_the_currently_running" +
                        "_software__and_automatically_allows_everything_in_this_snapshot_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When CyberLock toggles to OFF in Smart Mode, or is on AutoPilot, new non-whitelisted items can be automatically allowed.  (assuming certain conditions and checks pass).
        /// </summary>
        internal static string When_CyberLock_toggles_to_OFF_in_Smart_Mode_or_is_on_AutoPilot__new_non_whitelisted_items_can_be_automatically_allowed__assuming_certain_conditions_and_checks_pass_ {
            get {
                return ResourceManager.GetString("When_CyberLock_toggles_to_OFF_in_Smart_Mode_or_is_on_AutoPilot__new_non_whitelist" +
                        "ed_items_can_be_automatically_allowed__assuming_certain_conditions_and_checks_p" +
                        "ass_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When unknown files are encountered, you can inspect the file to ensure it is a known, Safe file that is supposed to be running on your system..
        /// </summary>
        internal static string When_unknown_files_are_encountered__you_can_inspect_the_file_to_ensure_it_is_a_known__Safe_file_that_is_supposed_to_be_running_on_your_system_ {
            get {
                return ResourceManager.GetString("When_unknown_files_are_encountered__you_can_inspect_the_file_to_ensure_it_is_a_kn" +
                        "own__Safe_file_that_is_supposed_to_be_running_on_your_system_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whitelist.
        /// </summary>
        internal static string Whitelist {
            get {
                return ResourceManager.GetString("Whitelist", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whitelist Editor.
        /// </summary>
        internal static string Whitelist_Editor {
            get {
                return ResourceManager.GetString("Whitelist_Editor", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whitelist Item.
        /// </summary>
        internal static string Whitelist_Item {
            get {
                return ResourceManager.GetString("Whitelist_Item", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whitelist snapshot successfully restored..
        /// </summary>
        internal static string Whitelist_snapshot_successfully_restored_ {
            get {
                return ResourceManager.GetString("Whitelist_snapshot_successfully_restored_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud.
        /// </summary>
        internal static string WhitelistCloud {
            get {
                return ResourceManager.GetString("WhitelistCloud", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - Analyzing.
        /// </summary>
        internal static string WhitelistCloud___Analyzing {
            get {
                return ResourceManager.GetString("WhitelistCloud___Analyzing", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - File too large.
        /// </summary>
        internal static string WhitelistCloud___File_too_large {
            get {
                return ResourceManager.GetString("WhitelistCloud___File_too_large", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - No Connection.
        /// </summary>
        internal static string WhitelistCloud___No_Connection {
            get {
                return ResourceManager.GetString("WhitelistCloud___No_Connection", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - Not Safe.
        /// </summary>
        internal static string WhitelistCloud___Not_Safe {
            get {
                return ResourceManager.GetString("WhitelistCloud___Not_Safe", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - Offline Mode.
        /// </summary>
        internal static string WhitelistCloud___Offline_Mode {
            get {
                return ResourceManager.GetString("WhitelistCloud___Offline_Mode", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - Safe.
        /// </summary>
        internal static string WhitelistCloud___Safe {
            get {
                return ResourceManager.GetString("WhitelistCloud___Safe", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - All Safe.
        /// </summary>
        internal static string WhitelistCloud__All_Safe {
            get {
                return ResourceManager.GetString("WhitelistCloud__All_Safe", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - Not Safe items detected!.
        /// </summary>
        internal static string WhitelistCloud__Not_Safe_items_detected_ {
            get {
                return ResourceManager.GetString("WhitelistCloud__Not_Safe_items_detected_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - Scanning.
        /// </summary>
        internal static string WhitelistCloud__Scanning {
            get {
                return ResourceManager.GetString("WhitelistCloud__Scanning", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud also includes a unique firewall feature that automatically creates Window Defender Firewall rules for new items that are not known to be &apos;Safe&apos;.
        /// </summary>
        internal static string WhitelistCloud_also_includes_a_unique_firewall_feature_that_automatically_creates_Window_Defender_Firewall_rules_for_new_items_that_are_not_known_to_be_Safe_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_also_includes_a_unique_firewall_feature_that_automatically_creates" +
                        "_Window_Defender_Firewall_rules_for_new_items_that_are_not_known_to_be_Safe_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud and ElneNor are both unavailable.  - Please block the file until a recommendation can be made..
        /// </summary>
        internal static string WhitelistCloud_and_ElneNor_are_both_unavailable___Please_block_the_file_until_a_recommendation_can_be_made_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_and_ElneNor_are_both_unavailable___Please_block_the_file_until_a_" +
                        "recommendation_can_be_made_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud and ElneNor are currently analyzing the file..
        /// </summary>
        internal static string WhitelistCloud_and_ElneNor_are_currently_analyzing_the_file_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_and_ElneNor_are_currently_analyzing_the_file_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud and ElneNor are not available for this type of file.  - Please click Get Second Opinion above for more information about this file..
        /// </summary>
        internal static string WhitelistCloud_and_ElneNor_are_not_available_for_this_type_of_file___Please_click_Get_Second_Opinion_above_for_more_information_about_this_file_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_and_ElneNor_are_not_available_for_this_type_of_file___Please_clic" +
                        "k_Get_Second_Opinion_above_for_more_information_about_this_file_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud and ElneNor are not available for this type of script.  - Please click Get Second Opinion above for more information about this file..
        /// </summary>
        internal static string WhitelistCloud_and_ElneNor_are_not_available_for_this_type_of_script___Please_click_Get_Second_Opinion_above_for_more_information_about_this_file_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_and_ElneNor_are_not_available_for_this_type_of_script___Please_cl" +
                        "ick_Get_Second_Opinion_above_for_more_information_about_this_file_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud determined this file to be &apos;Not Safe&apos;.  - But, ElneNor believes this file to be &apos;Safe&apos; and it is digitally signed.  - If you know this file to be safe and it is from a safe source, then it should be ok to Allow, otherwise please choose Block..
        /// </summary>
        internal static string WhitelistCloud_determined_this_file_to_be_Not_Safe__but_ElneNor_believes_this_file_to_be_Safe_and_it_is_digitally_signed___If_you_know_this_file_to_be_safe_and_it_is_from_a_safe_source__then_it_should_be_ok_to_Allow__otherwise_please_choose_Block_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_determined_this_file_to_be_Not_Safe__but_ElneNor_believes_this_fi" +
                        "le_to_be_Safe_and_it_is_digitally_signed___If_you_know_this_file_to_be_safe_and_" +
                        "it_is_from_a_safe_source__then_it_should_be_ok_to_Allow__otherwise_please_choos" +
                        "e_Block_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud is a new feature that scans files in real-time and automatically allows &apos;Safe&apos; well known files by reputation..
        /// </summary>
        internal static string WhitelistCloud_is_a_new_feature_that_scans_files_in_realtime_and_automatically_allows_safe__well_known_files_by_reputation_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_is_a_new_feature_that_scans_files_in_realtime_and_automatically_al" +
                        "lows_safe__well_known_files_by_reputation_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud is a new patent pending feature of CyberLock that continuously monitors all running processes and ensures only &apos;Safe&apos; items are running at any given time..
        /// </summary>
        internal static string WhitelistCloud_is_a_new_patent_pending_feature_of_CyberLock_that_continuously_monitors_all_running_processes_and_ensures_only_Safe_items_are_running_at_any_given_time_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_is_a_new_patent_pending_feature_of_CyberLock_that_continuously_moni" +
                        "tors_all_running_processes_and_ensures_only_Safe_items_are_running_at_any_given" +
                        "_time_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud is analyzing the file, and the preliminary ElneNor results indicate this is a Safe file.  - If you know this file to be safe and it is from a safe source, then it should be ok to Allow, otherwise please wait for the analysis to complete..
        /// </summary>
        internal static string WhitelistCloud_is_analyzing_the_file__and_the_preliminary_ElneNor_results_indicate_this_is_a_Safe_file___If_you_know_this_file_to_be_safe_and_it_is_from_a_safe_source__then_it_should_be_ok_to_Allow__otherwise_please_wait_for_the_analysis_to_complete_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_is_analyzing_the_file__and_the_preliminary_ElneNor_results_indica" +
                        "te_this_is_a_Safe_file___If_you_know_this_file_to_be_safe_and_it_is_from_a_safe" +
                        "_source__then_it_should_be_ok_to_Allow__otherwise_please_wait_for_the_analysis_" +
                        "to_complete_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud is analyzing the file, and the preliminary ElneNor results indicate this is an &apos;Unsafe&apos; file.  - Please wait for the analysis to complete, so that a recommendation can be made..
        /// </summary>
        internal static string WhitelistCloud_is_analyzing_the_file__and_the_preliminary_ElneNor_results_indicate_this_is_an_Unsafe_file___Please_wait_for_the_analysis_to_complete_so_that_a_recommendation_can_be_made_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_is_analyzing_the_file__and_the_preliminary_ElneNor_results_indica" +
                        "te_this_is_an_Unsafe_file___Please_wait_for_the_analysis_to_complete_so_that_a" +
                        "_recommendation_can_be_made_", bf);
            }
        }
    }
}
