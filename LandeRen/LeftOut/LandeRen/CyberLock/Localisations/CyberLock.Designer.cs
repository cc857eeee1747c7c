namespace CyberLock.Localizations {
    internal partial class CyberLock {

        internal static string Failed_to_update_the_wildcard_rule_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string File_Extension {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }

        internal static string File_Hash {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }

        internal static string File_Hash_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }

        internal static string File_Hash_copied_to_clipboard {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }

        internal static string File_Name {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string File_Name_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }

        internal static string File_Path {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }

        internal static string File_Path_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }

        internal static string File_Publisher {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }

        internal static string File_Publisher_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }

        internal static string File_Size {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string File_size__L {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }

        internal static string File_Size__U {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string File_Size_Hidden {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }

        internal static string File_too_large {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string Filename {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }

        internal static string Finish {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }

        internal static string Firewall_Rules_for_Not_Safe_items {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }

        internal static string Flash_CyberLock {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string Folder {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }

        internal static string Following_rules_will_be_removed_as_matched_the_wildcard_rule_ {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }

        internal static string for_blacklist_scanning_or_sandboxing_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }

        internal static string For_security_reasons_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }

        internal static string for_their_phenomenal_work_on_Cuckoo_Sandbox_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }

        internal static string Four {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }

        internal static string FTP {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        internal static string Gamers_and_software_testers_typically_use_this_mode_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }

        internal static string German {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }

        internal static string Get_Second_Opinion {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }

        internal static string Green {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string Hash__SHA_256_ {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }

        internal static string Hidden_extension_ {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }

        internal static string Hidden_file_ {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }

        internal static string Hide_CyberLock_Desktop_Gadget {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }

        internal static string Hide_Desktop_Gadget {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string Hide_Desktop_Shield {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }

        internal static string Hide_Details {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }

        internal static string Hide_the_desktop_shield_gadget_when_another_program_is_full_screen {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }

        internal static string Hint {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }

        internal static string How_it_Works {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }

        internal static string How_SiriusGPT_Works {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }

        internal static string How_To_Allow__Whitelist__A_Program {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string How_WhitelistCloud_Works {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }

        internal static string HTTP {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string I_know_what_I_am_doing_and_understand_that_allowing_this_file_to_run_may_introduce_malware_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        internal static string ID {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        internal static string If_a_non_whitelisted_process_is_spawned_that_is_determined_to_be_Not_Safe_by_SiriusGPT__CyberLock_will_block_the_item_and_prompt_the_user_so_they_can_decide_whether_to_allow_the_item_or_not_ {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }

        internal static string If_a_non_whitelisted_process_is_spawned_that_is_determined_to_be_Not_Safe_by_WhitelistCloud_or_ElneNor__CyberLock_will_block_the_item_and_prompt_the_user_so_they_can_decide_whether_to_allow_the_item_or_not_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string If_CyberLock_blocks_a_file__it_will_automatically_analyze_the_file_with_our_patent_pending_WhitelistCloud_file_reputation_scanner_and_ElneNor_ML_Ai_engines_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }

        internal static string If_CyberLock_blocks_a_file__it_will_automatically_analyze_the_file_with_our_SiriusGPT_ML_Ai_models_ {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }

        internal static string If_CyberLock_blocks_software_that_you_asked_or_intended_to_run__simply_click_on_the_balloon_notification_to_run_and_allow_the_software_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }

        internal static string If_CyberLock_blocks_something_that_you_asked_or_intended_to_run__then_allow_it_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        internal static string If_CyberLock_is_blocking_a_function_you_are_trying_to_use_on_your_computer__then_choose_Allow___Otherwise__assume_the_item_is_a_virus_and_choose_Block_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        internal static string if_signature_is_valid {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        internal static string if_signature_is_valid_and_verified {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }

        internal static string if_signature_is_verified {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        internal static string If_signed_by {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }

        internal static string If_so__please_click_Yes_so_CyberLock_can_exit_and_perform_the_update_ {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }

        internal static string If_the_WhitelistCloud_Scan_is_equal_to {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }

        internal static string If_the_WhitelistCloud_Scan_is_equal_to_Not_Safe_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string If_the_WhitelistCloud_Scan_is_equal_to_Not_Safe_or_Unknown_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        internal static string If_the_WhitelistCloud_Scan_is_equal_to_Safe_ {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }

        internal static string If_the_WhitelistCloud_Scan_is_equal_to_Unknown_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        internal static string if_thumprint_matches {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        internal static string If_ElneNor_is_greater_than_or_equal_to {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }

        internal static string If_ElneNor_is_less_than_or_equal_to {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }
    }
}
