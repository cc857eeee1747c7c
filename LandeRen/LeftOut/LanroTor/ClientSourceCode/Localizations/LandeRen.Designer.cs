namespace LandeRen.Localizations
{
    internal partial class LandeRen
    {
        
        /// <summary>
        ///    &quot;Following rules will be removed as matched the wildcard rule:&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Following_rules_will_be_removed_as_matched_the_wildcard_rule_
        {
            get
            {
                return ResourceManager.GetString("Following rules will be removed as matched the wildcard rule:", bf);
            }
        }
        
        /// <summary>
        ///    &quot;for blacklist scanning or sandboxing.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string for_blacklist_scanning_or_sandboxing_
        {
            get
            {
                return ResourceManager.GetString("for blacklist scanning or sandboxing.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;For security reasons, please do not modify this content.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string For_security_reasons_
        {
            get
            {
                return ResourceManager.GetString("For security reasons, please do not modify this content.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;for their phenomenal work on Cuckoo Sandbox&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string for_their_phenomenal_work_on_Cuckoo_Sandbox_
        {
            get
            {
                return ResourceManager.GetString("for their phenomenal work on Cuckoo Sandbox", bf);
            }
        }
        
        /// <summary>
        ///    &quot;Four&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Four
        {
            get
            {
                return ResourceManager.GetString("Four", bf);
            }
        }

        /// <summary>
        ///    &quot;FTP&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string FTP
        {
            get
            {
                return ResourceManager.GetString("FTP", bf);
            }
        }

        /// <summary>
        ///    &quot;Gamers and software testers typically use this mode.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Gamers_and_software_testers_typically_use_this_mode_
        {
            get
            {
                return ResourceManager.GetString("Gamers and software testers typically use this mode.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;German&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string German
        {
            get
            {
                return ResourceManager.GetString("German", bf);
            }
        }
        
        /// <summary>
        ///    &quot;Get Second Opinion&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Get_Second_Opinion
        {
            get
            {
                return ResourceManager.GetString("Get Second Opinion", bf);
            }
        }
        
        /// <summary>
        ///    &quot;Green&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Green
        {
            get
            {
                return ResourceManager.GetString("Green", bf);
            }
        }
        
        /// <summary>
        ///    &quot;Hash (SHA-256):&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Hash__SHA_256_
        {
            get
            {
                return ResourceManager.GetString("Hash (SHA-256):", bf);
            }
        }
        
        /// <summary>
        ///    &quot;Hidden extension?&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Hidden_extension_
        {
            get
            {
                return ResourceManager.GetString("Hidden extension?", bf);
            }
        }
        
        /// <summary>
        ///    &quot;Hidden file?&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Hidden_file_
        {
            get
            {
                return ResourceManager.GetString("Hidden file?", bf);
            }
        }
        
        /// <summary>
        ///    &quot;Hide LandeRen Desktop Gadget&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Hide_LandeRen_Desktop_Gadget
        {
            get
            {
                return ResourceManager.GetString("Hide LandeRen Desktop Gadget", bf);
            }
        }
        
        /// <summary>
        ///    &quot;Hide Desktop Gadget&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Hide_Desktop_Gadget
        {
            get
            {
                return ResourceManager.GetString("Hide Desktop Gadget", bf);
            }
        }
        
        /// <summary>
        ///    &quot;Hide Desktop Shield becomes the LandeRen Desktop Gadget, which can help you scan a file or URL, or run with LandeRen Protection. If LandeRen blocks an unknown or malware file, the gadget turns red.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Hide_Desktop_Shield
        {
            get
            {
                return ResourceManager.GetString("Hide Desktop Shield becomes the LandeRen Desktop Gadget, which can help you scan a fi" +
                        "le or URL, or run with LandeRen Protection. If LandeRen blocks an unknown or " +
                        "malware file, the gadget turns red.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;Hide Details&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Hide_Details
        {
            get
            {
                return ResourceManager.GetString("Hide Details", bf);
            }
        }
        
        /// <summary>
        ///    &quot;Hide the desktop shield gadget when another program is full screen&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Hide_the_desktop_shield_gadget_when_another_program_is_full_screen
        {
            get
            {
                return ResourceManager.GetString("Hide the desktop shield gadget when another program is full screen", bf);
            }
        }
        
        /// <summary>
        ///    &quot;Hint&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string Hint
        {
            get
            {
                return ResourceManager.GetString("Hint", bf);
            }
        }
        
        /// <summary>
        ///    &quot;How it Works&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string How_it_Works
        {
            get
            {
                return ResourceManager.GetString("How it Works", bf);
            }
        }
        
        /// <summary>
        ///    &quot;How SiriusGPT works&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string How_SiriusGPT_Works
        {
            get
            {
                return ResourceManager.GetString("How SiriusGPT works", bf);
            }
        }
        
        /// <summary>
        ///    &quot;How To Allow (Whitelist) A Program&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string How_To_Allow__Whitelist__A_Program
        {
            get
            {
                return ResourceManager.GetString("How To Allow (Whitelist) A Program", bf);
            }
        }
        
        /// <summary>
        ///    &quot;How WhitelistCloud works&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string How_WhitelistCloud_Works
        {
            get
            {
                return ResourceManager.GetString("How WhitelistCloud works", bf);
            }
        }

        /// <summary>
        ///    &quot;HTTP&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string HTTP
        {
            get
            {
                return ResourceManager.GetString("HTTP", bf);
            }
        }

        /// <summary>
        ///    &quot;I know what I am doing, and understand that allowing this file to run, may introduce malware.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string I_know_what_I_am_doing_and_understand_that_allowing_this_file_to_run_may_introduce_malware_
        {
            get
            {
                return ResourceManager.GetString("I know what I am doing, and understand that allowing this file to run, may introduce" +
                        " malware.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;ID&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string ID
        {
            get
            {
                return ResourceManager.GetString("ID", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If a non-whitelisted process is spawned that is determined to be Not Safe by SiriusGPT, LandeRen will block the item and prompt the user so they can decide whether to allow the item or not.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_a_non_whitelisted_process_is_spawned_that_is_determined_to_be_Not_Safe_by_SiriusGPT__LandeRen_will_block_the_item_and_prompt_the_user_so_they_can_decide_whether_to_allow_the_item_or_not_
        {
            get
            {
                return ResourceManager.GetString("If a non-whitelisted process is spawned that is determined to be Not Safe by SiriusG" +
                        "PT, LandeRen will block the item and prompt the user so they can decide whether" +
                        " to allow the item or not.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If a non-whitelisted process is spawned that is determined to be Not Safe by WhitelistCloud or ElneNor, LandeRen will block the item and prompt the user so they can decide whether to allow the item or not.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_a_non_whitelisted_process_is_spawned_that_is_determined_to_be_Not_Safe_by_WhitelistCloud_or_ElneNor__LandeRen_will_block_the_item_and_prompt_the_user_so_they_can_decide_whether_to_allow_the_item_or_not_
        {
            get
            {
                return ResourceManager.GetString("If a non-whitelisted process is spawned that is determined to be Not Safe by Whitelis" +
                        "tCloud or ElneNor, LandeRen will block the item and prompt the user so they c" +
                        "an decide whether to allow the item or not.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If LandeRen blocks a file, it will automatically analyze the file with our patent pending WhitelistCloud file reputation scanner and ElneNor ML/Ai engines.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_LandeRen_blocks_a_file__it_will_automatically_analyze_the_file_with_our_patent_pending_WhitelistCloud_file_reputation_scanner_and_ElneNor_ML_Ai_engines_
        {
            get
            {
                return ResourceManager.GetString("If LandeRen blocks a file, it will automatically analyze the file with our patent pend" +
                        "ing WhitelistCloud file reputation scanner and ElneNor ML/Ai engines.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If LandeRen blocks a file, it will automatically analyze the file with our SiriusGPT ML/Ai models.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_LandeRen_blocks_a_file__it_will_automatically_analyze_the_file_with_our_SiriusGPT_ML_Ai_models_
        {
            get
            {
                return ResourceManager.GetString("If LandeRen blocks a file, it will automatically analyze the file with our SiriusGPT " +
                        "ML/Ai models.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If LandeRen blocks software that you asked or intended to run, simply click on the balloon notification to run and allow the software.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_LandeRen_blocks_software_that_you_asked_or_intended_to_run__simply_click_on_the_balloon_notification_to_run_and_allow_the_software_
        {
            get
            {
                return ResourceManager.GetString("If LandeRen blocks software that you asked or intended to run, simply click on the balloon" +
                        " notification to run and allow the software.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If LandeRen blocks something that you asked or intended to run, then allow it&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_LandeRen_blocks_something_that_you_asked_or_intended_to_run__then_allow_it_
        {
            get
            {
                return ResourceManager.GetString("If LandeRen blocks something that you asked or intended to run, then allow it", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If LandeRen is blocking a function you are trying to use on your computer, then choose &quot;Allow&quot;. Otherwise, assume the item is a virus and choose &quot;Block&quot;.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_LandeRen_is_blocking_a_function_you_are_trying_to_use_on_your_computer__then_choose_Allow___Otherwise__assume_the_item_is_a_virus_and_choose_Block_
        {
            get
            {
                return ResourceManager.GetString("If LandeRen is blocking a function you are trying to use on your computer, then choo" +
                        "se \"Allow\". Otherwise, assume the item is a virus and choose \"Block\".", bf);
            }
        }
        
        /// <summary>
        ///    &quot;if signature is valid&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string if_signature_is_valid
        {
            get
            {
                return ResourceManager.GetString("if signature is valid", bf);
            }
        }
        
        /// <summary>
        ///    &quot;if signature is valid and verified&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string if_signature_is_valid_and_verified
        {
            get
            {
                return ResourceManager.GetString("if signature is valid and verified", bf);
            }
        }
        
        /// <summary>
        ///    &quot;if signature is verified&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string if_signature_is_verified
        {
            get
            {
                return ResourceManager.GetString("if signature is verified", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If signed by&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_signed_by
        {
            get
            {
                return ResourceManager.GetString("If signed by", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If so, please click Yes, so LandeRen can exit and perform the update.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_so__please_click_Yes_so_LandeRen_can_exit_and_perform_the_update_
        {
            get
            {
                return ResourceManager.GetString("If so, please click Yes, so LandeRen can exit and perform the update.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If the WhitelistCloud Scan is equal to&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_the_WhitelistCloud_Scan_is_equal_to
        {
            get
            {
                return ResourceManager.GetString("If the WhitelistCloud Scan is equal to", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If the WhitelistCloud Scan is equal to Not Safe.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_the_WhitelistCloud_Scan_is_equal_to_Not_Safe_
        {
            get
            {
                return ResourceManager.GetString("If the WhitelistCloud Scan is equal to Not Safe.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If the WhitelistCloud Scan is equal to Not Safe or Unknown.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_the_WhitelistCloud_Scan_is_equal_to_Not_Safe_or_Unknown_
        {
            get
            {
                return ResourceManager.GetString("If the WhitelistCloud Scan is equal to Not Safe or Unknown.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If the WhitelistCloud Scan is equal to Safe.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_the_WhitelistCloud_Scan_is_equal_to_Safe_
        {
            get
            {
                return ResourceManager.GetString("If the WhitelistCloud Scan is equal to Safe.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If the WhitelistCloud Scan is equal to Unknown.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_the_WhitelistCloud_Scan_is_equal_to_Unknown_
        {
            get
            {
                return ResourceManager.GetString("If the WhitelistCloud Scan is equal to Unknown.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;if thumprint matches&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string if_thumprint_matches
        {
            get
            {
                return ResourceManager.GetString("if thumprint matches", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If ElneNor is greater than or equal to&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_ElneNor_is_greater_than_or_equal_to
        {
            get
            {
                return ResourceManager.GetString("If ElneNor is greater than or equal to", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If ElneNor is less than or equal to&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_ElneNor_is_less_than_or_equal_to
        {
            get
            {
                return ResourceManager.GetString("If ElneNor is less than or equal to", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If you are not trying to update LandeRen at this time, please click No.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_you_are_not_trying_to_update_LandeRen_at_this_time__please_click_No_
        {
            get
            {
                return ResourceManager.GetString("If you are not trying to update LandeRen at this time, please click No.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If you are trialing LandeRen for SMB or Enterprise, please email support for a LandeRen Enterprise trial account.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_you_are_trialing_LandeRen_for_SMB_or_Enterprise__please_email_support_landeren_global_for_a_LandeRen_Enterprise_trial_account_
        {
            get
            {
                return ResourceManager.GetString("If you are trialing LandeRen for SMB or Enterprise, please email support@landeren.glo" +
                        "bal for a LandeRen Enterprise trial account.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If you continue to see this error, please uninstall, reboot, and reinstall LandeRen to resolve this issue.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_you_continue_to_see_this_error__please_uninstall__reboot__and_reinstall_LandeRen_to_resolve_this_issue_
        {
            get
            {
                return ResourceManager.GetString("If you continue to see this error, please uninstall, reboot, and reinstall LandeRen to" +
                        " resolve this issue.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If you enable WhitelistCloud, an initial Snapshot Scan will be performed and should take less than 10 minutes.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_you_enable_WhitelistCloud__an_initial_Snapshot_Scan_will_be_performed_and_should_take_less_than_10_minutes_
        {
            get
            {
                return ResourceManager.GetString("If you enable WhitelistCloud, an initial Snapshot Scan will be performed and should ta" +
                        "ke less than 10 minutes.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If you have purchased a LandeRen Pro license, please use the box on the left and enter your email address and password OR product key, then click the Register LandeRen Pro button.&quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_you_have_purchased_a_LandeRen_Pro_license__please_use_the_box_on_the_left_and_enter_your_email_address_and_password_OR_product_key__then_click_the_Register_LandeRen_Pro_button_
        {
            get
            {
                return ResourceManager.GetString("If you have purchased a LandeRen Pro license, please use the box on the left and ente" +
                        "r your email address and password OR product key, then click the Register Cybe" +
                        "rLock Pro button.", bf);
            }
        }
        
        /// <summary>
        ///    &quot;If you would like to purchase LandeRen Pro, please &quot; によって型指定されたローカライズされた文字列を検索します。
        /// </summary>
        internal static string If_you_would_like_to_purchase_LandeRen_Pro__please_
        {
            get
            {
                return ResourceManager.GetString("If you would like to purchase LandeRen Pro, please ", bf);
            }
        }
    }
}
