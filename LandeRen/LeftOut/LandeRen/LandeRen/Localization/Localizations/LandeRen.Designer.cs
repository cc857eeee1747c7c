namespace LandeRen.Localizations {
    internal partial class LandeRen {
        
        internal static string This_file_can_be_Allowed___WhitelistCloud_determined_this_file_to_be_Safe__but_ElneNor_believes_this_file_to_be_Suspicious___If_you_know_this_file_to_be_safe_and_it_is_from_a_safe_source__then_it_should_be_ok_to_Allow__otherwise_please_choose_Block_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        internal static string This_file_can_be_Allowed___WhitelistCloud_is_unavailable__but_ElneNor_believes_this_file_to_be_Safe__so_this_file_can_be_allowed_ {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }
        
        internal static string This_file_can_be_Installed___The_scanned_file_is_too_large_to_upload_to_WhitelistCloud__but_ElneNor_believes_this_file_to_be_Safe_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }
        
        internal static string This_file_can_be_Installed___WhitelistCloud_and_ElneNor_both_believe_this_file_to_be_Safe_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        internal static string This_file_can_be_Installed___WhitelistCloud_determined_this_file_to_be_Safe__but_ElneNor_believes_this_file_to_be_Suspicious___If_you_know_this_file_to_be_safe_and_it_is_from_a_safe_source__then_it_should_be_ok_to_Allow__otherwise_please_choose_Block_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }
        
        internal static string This_file_can_be_Installed___WhitelistCloud_is_unavailable__but_ElneNor_believes_this_file_to_be_Safe__so_this_file_can_be_installed_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        internal static string This_file_can_probably_be_Allowed___The_scanned_file_is_too_large_to_upload_to_WhitelistCloud__but_ElneNor_believes_this_file_to_be_Safe___If_you_know_this_file_to_be_safe_and_it_is_from_a_safe_source__then_it_should_be_ok_to_Allow_ {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }
        
        internal static string This_file_can_probably_be_Allowed___WhitelistCloud_is_unavailable__but_ElneNor_believes_this_file_to_be_Safe__so_this_file_can_be_allowed___If_you_know_this_file_to_be_safe_and_it_is_from_a_safe_source__then_it_should_be_ok_to_Allow_ {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }
        
        internal static string This_file_can_probably_be_Installed___The_scanned_file_is_too_large_to_upload_to_WhitelistCloud__but_ElneNor_believes_this_file_to_be_Safe___If_you_know_this_file_to_be_safe_and_it_is_from_a_safe_source__then_it_should_be_ok_to_Install_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }
        
        internal static string This_file_can_probably_be_Installed___WhitelistCloud_is_unavailable__but_ElneNor_believes_this_file_to_be_Safe__so_this_file_can_be_installed___If_you_know_this_file_to_be_safe_and_it_is_from_a_safe_source__then_it_should_be_ok_to_Install_ {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }
        
        internal static string This_file_has_been_submitted_to_the_IT_Administrator_for_approval_ {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }
        
        internal static string This_file_is_being_uploaded_to_Cuckoo_Sandbox_for_further_analysis_and_your_IT_Administrator_will_be_notified_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }
        
        internal static string This_file_is_not_digitally_signed_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        internal static string This_file_is_signed_with_a_valid_catalog_signature_and_distributed_by_Microsoft_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }
        
        internal static string This_file_is_too_large_to_be_uploaded_for_analysis_ {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }
        
        internal static string This_file_is_unknown_to_WhitelistCloud__but_ElneNor_believes_this_file_to_be_Safe_and_it_is_digitally_signed___If_you_know_this_file_to_be_safe_and_it_is_from_a_safe_source__then_it_should_be_ok_to_Allow__otherwise_please_choose_Block_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___The_scanned_file_is_too_large_to_upload_to_WhitelistCloud__but_ElneNor_believes_this_file_to_be_Suspicious_ {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___This_file_is_unknown_to_WhitelistCloud_and_it_is_not_digitally_signed_ {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___This_file_is_unknown_to_WhitelistCloud_and_the_Digital_Signature_could_not_be_verified_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___This_file_is_unknown_to_WhitelistCloud_and_the_ElneNor_results_are_unavailable_at_this_time_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___This_file_is_unknown_to_WhitelistCloud_and_ElneNor_believes_this_file_to_be_Suspicious_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___This_file_is_unknown_to_WhitelistCloud_and_ElneNor_believes_this_file_to_be_Unsafe_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }
        
        internal static string This_file_should_be_Blocked___WhitelistCloud_determined_this_file_to_be_Not_Safe__and_it_is_not_digitally_signed_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }
    }
}
