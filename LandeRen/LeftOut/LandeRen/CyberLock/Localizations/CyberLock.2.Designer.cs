namespace CyberLock.Localizations {
    internal partial class CyberLock {

        internal static string This_file_should_be_Blocked___WhitelistCloud_determined_this_file_to_be_Not_Safe__and_the_Digital_Signature_could_not_be_verified_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___WhitelistCloud_determined_this_file_to_be_Not_Safe__and_the_ElneNor_results_are_unavailable_at_this_time_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___WhitelistCloud_determined_this_file_to_be_Not_Safe__and_ElneNor_believes_this_file_to_be_Suspicious_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___WhitelistCloud_determined_this_file_to_be_Not_Safe__and_ElneNor_believes_this_file_to_be_Unsafe_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___WhitelistCloud_determined_this_file_to_be_Safe__but_it_is_not_digitally_signed_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___WhitelistCloud_determined_this_file_to_be_Safe__but_the_Digital_Signature_could_not_be_verified_ {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___WhitelistCloud_determined_this_file_to_be_Safe__but_the_ElneNor_results_are_unavailable_at_this_time_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___WhitelistCloud_determined_this_file_to_be_Safe__but_ElneNor_believes_this_file_to_be_Suspicious_ {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___WhitelistCloud_determined_this_file_to_be_Safe__but_ElneNor_believes_this_file_to_be_Unsafe_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___WhitelistCloud_is_unavailable__but_ElneNor_believes_this_file_to_be_Suspicious__so_this_file_should_be_blocked_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }
        
        internal static string This_file_should_be_blocked_and_investigated_immediately_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked_or_Quarantined___The_scanned_file_is_too_large_to_upload_to_WhitelistCloud__but_ElneNor_believes_this_file_to_be_Unsafe_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked_or_Quarantined___WhitelistCloud_is_unavailable__but_ElneNor_believes_this_file_to_be_Unsafe__so_this_file_should_be_blocked_or_quarantined_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        internal static string This_is_a_middle_ground_between_Aggressive_and_Relaxed_postures_ {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }
        
        internal static string This_is_a_rather_large_file__and_might_take_some_time_to_upload_to_the_Cuckoo_Sandbox___Once_the_file_is_uploaded_to_Cuckoo__the_pending_results_will_be_displayed_in_your_default_web_browser_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }
        
        internal static string This_is_a_rather_large_file__and_might_take_some_time_to_upload_to_the_Cuckoo_Sandbox___Once_the_file_is_uploaded_to_Cuckoo__the_pending_results_will_be_displayed_in_your_default_web_browser__and_the_RDP_session_will_start_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        internal static string This_is_the_default_setting_that_everyone_is_accustomed_to_ {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }
        
        internal static string This_is_the_first_time_you_are_running_CyberLock_on_this_computer__so_it_probably_took_a_few_seconds_to_take_a_whitelist_snapshot_of_your_system_and_save_the_settings_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }
        
        internal static string This_is_the_most_relaxed_and_user_friendly_security_posture_and_typically_should_be_selected_in_the_first_couple_of_weeks_while_CyberLock_is_building_its_tiny__customized_whitelist__to_limit_the_frequency_of_unnecessary_blocks_as_much_as_possible_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        internal static string This_might_be_useful_if_you_have_a_need_to_block_internet_access_to_a_specific_app_for_whatever_reason_ {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }
        
        internal static string This_mode_is_not_quite_as_secure_as_the_Application_Whitelisting_Mode__but_there_will_be_less_user_prompts__and_it_is_more_user_friendly_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }
        
        internal static string This_mode_is_slightly_more_secure_than_AutoPilot_mode__but_there_will_be_more_user_prompts__and_therefore_is_not_quite_as_user_friendly_as_AutoPilot_Mode_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        internal static string This_will_also_set_CyberLock_s_settings_to_their_default_values_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }
        
        internal static string Threat_not_detected_in {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }
        
        internal static string Threats_Blocked_ {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }
        
        internal static string Thumbs_down__incorrect_verdict_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        internal static string Thumbs_up__correct_verdict_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        internal static string Time_Stamp {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }
        
        internal static string times_when_blocking_an_item {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }
    }
}
