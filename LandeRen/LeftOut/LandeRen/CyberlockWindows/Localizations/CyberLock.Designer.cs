namespace CyberLock.Localizations {
    using System;
    
    
    internal partial class CyberLock {
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is unavailable for this file type, but WhitelistCloud believes this file to be Not Safe, so this file should be blocked..
        /// </summary>
        internal static string ElneNor_is_unavailable_for_this_file_type__but_WhitelistCloud_believes_this_file_to_be_Not_Safe__so_this_file_should_be_blocked_ {
            get {
                return ResourceManager.GetString("ElneNor_is_unavailable_for_this_file_type__but_WhitelistCloud_believes_this_file_" +
                        "to_be_Not_Safe__so_this_file_should_be_blocked_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is unavailable for this file type, but WhitelistCloud believes this file to be Safe, so this file can be allowed.
        /// </summary>
        internal static string ElneNor_is_unavailable_for_this_file_type__but_WhitelistCloud_believes_this_file_to_be_Safe__so_this_file_can_be_allowed_ {
            get {
                return ResourceManager.GetString("ElneNor_is_unavailable_for_this_file_type__but_WhitelistCloud_believes_this_file_" +
                        "to_be_Safe__so_this_file_can_be_allowed_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is unavailable for this file type, and this file is unknown to WhitelistCloud, so this file should be blocked..
        /// </summary>
        internal static string ElneNor_is_unavailable_for_this_file_type_and_this_file_is_unknown_to_WhitelistCloud__so_this_file_should_be_blocked_ {
            get {
                return ResourceManager.GetString("ElneNor_is_unavailable_for_this_file_type_and_this_file_is_unknown_to_WhitelistClo" +
                        "ud__so_this_file_should_be_blocked_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor Scan.
        /// </summary>
        internal static string ElneNor_Scan {
            get {
                return ResourceManager.GetString("ElneNor_Scan", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QuadaTec - Windows Defender Firewall Disabled.
        /// </summary>
        internal static string QuadaTec___Windows_Defender_Firewall_Disabled {
            get {
                return ResourceManager.GetString("QuadaTec___Windows_Defender_Firewall_Disabled", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning: This computer program is protected by copyright law. .
        /// </summary>
        internal static string Warning__This_computer_program_is_protected_by_copyright_law_ {
            get {
                return ResourceManager.GetString("Warning__This_computer_program_is_protected_by_copyright_law_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Watch Cuckoo Sandbox analysis in a Remote Desktop session in real-time.
        /// </summary>
        internal static string Watch_Cuckoo_Sandbox_analysis_in_a_Remote_Desktop_session_in_real_time {
            get {
                return ResourceManager.GetString("Watch_Cuckoo_Sandbox_analysis_in_a_Remote_Desktop_session_in_real_time", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We appreciate your support in the development of CyberLock!.
        /// </summary>
        internal static string We_appreciate_your_support_in_the_development_of_CyberLock_ {
            get {
                return ResourceManager.GetString("We_appreciate_your_support_in_the_development_of_CyberLock_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We highly recommend that you click the Get Second Opinion link above to investigate further..
        /// </summary>
        internal static string We_highly_recommend_that_you_click_the_Get_Second_Opinion_link_above_to_investigate_further_ {
            get {
                return ResourceManager.GetString("We_highly_recommend_that_you_click_the_Get_Second_Opinion_link_above_to_investigate" +
                        "_further_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We will be offering a CyberLock Pro discount for a limited time..
        /// </summary>
        internal static string We_will_be_offering_a_CyberLock_Pro_discount_for_a_limited_time_ {
            get {
                return ResourceManager.GetString("We_will_be_offering_a_CyberLock_Pro_discount_for_a_limited_time_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Apps.
        /// </summary>
        internal static string Web_Apps {
            get {
                return ResourceManager.GetString("Web_Apps", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web apps such as Internet Explorer, Outlook and Firefox all expose the computer to significant risk while they are running, so when a web app is launched, CyberLock automatically toggles to ON to lock the computer - and anything that was previously whitelisted is allowed, but all new non-whitelisted executable code is blocked..
        /// </summary>
        internal static string Web_apps_such_as_Internet_Explorer__Outlook_and_Firefox_all_expose_the_computer_to_significant_risk_while_they_are_running__so_when_a_web_app_is_launched__CyberLock_automatically_toggles_to_ON_to_lock_the_computer__and_anything_that_was_previously_whitelisted_is_allowed__but_all_new_non_whitelisted_executable_code_is_blocked_ {
            get {
                return ResourceManager.GetString("Web_apps_such_as_Internet_Explorer__Outlook_and_Firefox_all_expose_the_computer_t" +
                        "o_significant_risk_while_they_are_running__so_when_a_web_app_is_launched__CyberL" +
                        "ock_automatically_toggles_to_ON_to_lock_the_computer__and_anything_that_was_pre" +
                        "viously_whitelisted_is_allowed__but_all_new_non_whitelisted_executable_code_is_" +
                        "blocked_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Management.
        /// </summary>
        internal static string Web_Management {
            get {
                return ResourceManager.GetString("Web_Management", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Management Console.
        /// </summary>
        internal static string Web_Management_Console {
            get {
                return ResourceManager.GetString("Web_Management_Console", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Management Console Password.
        /// </summary>
        internal static string Web_Management_Console_Password {
            get {
                return ResourceManager.GetString("Web_Management_Console_Password", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Welcome!.
        /// </summary>
        internal static string Welcome {
            get {
                return ResourceManager.GetString("Welcome", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Welcome to CyberLock!.
        /// </summary>
        internal static string Welcome_to_CyberLock {
            get {
                return ResourceManager.GetString("Welcome_to_CyberLock", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to when CyberLock is AUTOPILOT.
        /// </summary>
        internal static string when_CyberLock_is_AUTOPILOT {
            get {
                return ResourceManager.GetString("when_CyberLock_is_AUTOPILOT", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to when CyberLock is OFF.
        /// </summary>
        internal static string when_CyberLock_is_OFF {
            get {
                return ResourceManager.GetString("when_CyberLock_is_OFF", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When CyberLock is OFF..
        /// </summary>
        internal static string When_CyberLock_is_OFF_CF {
            get {
                return ResourceManager.GetString("When_CyberLock_is_OFF_CF", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to when CyberLock is ON.
        /// </summary>
        internal static string when_CyberLock_is_ON {
            get {
                return ResourceManager.GetString("when_CyberLock_is_ON", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to when CyberLock is ON, OFF, AUTOPILOT.
        /// </summary>
        internal static string when_CyberLock_is_ON__OFF__AUTOPILOT {
            get {
                return ResourceManager.GetString("when_CyberLock_is_ON__OFF__AUTOPILOT", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to when CyberLock is ON and OFF.
        /// </summary>
        internal static string when_CyberLock_is_ON_and_OFF {
            get {
                return ResourceManager.GetString("when_CyberLock_is_ON_and_OFF", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When CyberLock is ON or AUTOPILOT..
        /// </summary>
        internal static string When_CyberLock_is_ON_or_AUTOPILOT_CF {
            get {
                return ResourceManager.GetString("When_CyberLock_is_ON_or_AUTOPILOT_CF", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When CyberLock switches to ON Mode, it takes a snapshot of the currently running software, and automatically allows everything in this snapshot..
        /// </summary>
        internal static string When_CyberLock_switches_to_ON_Mode__it_takes_a_snapshot_of_the_currently_running_software__and_automatically_allows_everything_in_this_snapshot_ {
            get {
                return ResourceManager.GetString("When_CyberLock_switches_to_ON_Mode__it_takes_a_snapshot_of_the_currently_running_so" +
                        "ftware__and_automatically_allows_everything_in_this_snapshot_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When CyberLock toggles to OFF in &apos;Smart Mode&apos; or is on AutoPilot, new non-whitelisted items can be automatically allowed, assuming certain conditions and checks pass..
        /// </summary>
        internal static string When_CyberLock_toggles_to_OFF_in_Smart_Mode_or_is_on_AutoPilot__new_non_whitelisted_items_can_be_automatically_allowed__assuming_certain_conditions_and_checks_pass_ {
            get {
                return ResourceManager.GetString("When_CyberLock_toggles_to_OFF_in_Smart_Mode_or_is_on_AutoPilot__new_non_whitelisted" +
                        "_items_can_be_automatically_allowed__assuming_certain_conditions_and_checks_pas" +
                        "s_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When unknown files are encountered, you can inspect the file to ensure it is a known, &apos;Safe&apos; file that is supposed to be running on your system..
        /// </summary>
        internal static string When_unknown_files_are_encountered__you_can_inspect_the_file_to_ensure_it_is_a_known__Safe_file_that_is_supposed_to_be_running_on_your_system_ {
            get {
                return ResourceManager.GetString("When_unknown_files_are_encountered__you_can_inspect_the_file_to_ensure_it_is_a_know" +
                        "n__Safe_file_that_is_supposed_to_be_running_on_your_system_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whitelist.
        /// </summary>
        internal static string Whitelist {
            get {
                return ResourceManager.GetString("Whitelist", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whitelist Editor.
        /// </summary>
        internal static string Whitelist_Editor {
            get {
                return ResourceManager.GetString("Whitelist_Editor", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whitelist Item.
        /// </summary>
        internal static string Whitelist_Item {
            get {
                return ResourceManager.GetString("Whitelist_Item", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Whitelist snapshot successfully restored!.
        /// </summary>
        internal static string Whitelist_snapshot_successfully_restored_ {
            get {
                return ResourceManager.GetString("Whitelist_snapshot_successfully_restored_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud.
        /// </summary>
        internal static string WhitelistCloud {
            get {
                return ResourceManager.GetString("WhitelistCloud", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - Analyzing....
        /// </summary>
        internal static string WhitelistCloud___Analyzing {
            get {
                return ResourceManager.GetString("WhitelistCloud___Analyzing", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - File too large.
        /// </summary>
        internal static string WhitelistCloud___File_too_large {
            get {
                return ResourceManager.GetString("WhitelistCloud___File_too_large", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - No Connection.
        /// </summary>
        internal static string WhitelistCloud___No_Connection {
            get {
                return ResourceManager.GetString("WhitelistCloud___No_Connection", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - Not Safe.
        /// </summary>
        internal static string WhitelistCloud___Not_Safe {
            get {
                return ResourceManager.GetString("WhitelistCloud___Not_Safe", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - Offline Mode.
        /// </summary>
        internal static string WhitelistCloud___Offline_Mode {
            get {
                return ResourceManager.GetString("WhitelistCloud___Offline_Mode", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud - Safe.
        /// </summary>
        internal static string WhitelistCloud___Safe {
            get {
                return ResourceManager.GetString("WhitelistCloud___Safe", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud: All Safe.
        /// </summary>
        internal static string WhitelistCloud__All_Safe {
            get {
                return ResourceManager.GetString("WhitelistCloud__All_Safe", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud: Not Safe items detected!.
        /// </summary>
        internal static string WhitelistCloud__Not_Safe_items_detected_ {
            get {
                return ResourceManager.GetString("WhitelistCloud__Not_Safe_items_detected_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud: Scanning....
        /// </summary>
        internal static string WhitelistCloud__Scanning {
            get {
                return ResourceManager.GetString("WhitelistCloud__Scanning", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud also includes a unique firewall feature that automatically creates &apos;Window Defender Firewall&apos; rules for new items that are not known to be &apos;Safe&apos;..
        /// </summary>
        internal static string WhitelistCloud_also_includes_a_unique_firewall_feature_that_automatically_creates_Window_Defender_Firewall_rules_for_new_items_that_are_not_known_to_be_Safe_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_also_includes_a_unique_firewall_feature_that_automatically_creates_W" +
                        "indow_Defender_Firewall_rules_for_new_items_that_are_not_known_to_be_Safe_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud and ElneNor are both unavailable - Please block the file until a recommendation can be made..
        /// </summary>
        internal static string WhitelistCloud_and_ElneNor_are_both_unavailable___Please_block_the_file_until_a_recommendation_can_be_made_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_and_ElneNor_are_both_unavailable___Please_block_the_file_until_a_rec" +
                        "ommendation_can_be_made_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud and ElneNor are currently analyzing the file..
        /// </summary>
        internal static string WhitelistCloud_and_ElneNor_are_currently_analyzing_the_file_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_and_ElneNor_are_currently_analyzing_the_file_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud and ElneNor are not available for this type of file - Please click Get Second Opinion above for more information about this file..
        /// </summary>
        internal static string WhitelistCloud_and_ElneNor_are_not_available_for_this_type_of_file___Please_click_Get_Second_Opinion_above_for_more_information_about_this_file_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_and_ElneNor_are_not_available_for_this_type_of_file___Please_click_" +
                        "Get_Second_Opinion_above_for_more_information_about_this_file_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WhitelistCloud and ElneNor are not available for this type of script - Please click Get Second Opinion above for more information about this file..
        /// </summary>
        internal static string WhitelistCloud_and_ElneNor_are_not_available_for_this_type_of_script___Please_click_Get_Second_Opinion_above_for_more_information_about_this_file_ {
            get {
                return ResourceManager.GetString("WhitelistCloud_and_ElneNor_are_not_available_for_this_type_of_script___Please_click" +
                        "_Get_Second_Opinion_above_for_more_information_about_this_file_", bqm);
            }
        }
    }
}
