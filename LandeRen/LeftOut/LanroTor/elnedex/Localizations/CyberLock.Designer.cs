#pragma warning disable 1591

namespace CyberLock.Localizations {
    using System;
    
    
    internal partial class CyberLock {
        
        /// <summary>
        ///   Looks up a localized string similar to Please click Local to safely run the file on your computer in a local sandbox, or click Cuckoo to analyze the file in a remote (PUBLIC!) Cuckoo Sandbox. 
        ///
        ///If you are wanting to scan a file that contains confidential infomation, you need to click the Local button..
        /// </summary>
        internal static string Please_click_Local_to_safely_run_the_file_on_your_computer_in_a_local_sandbox__or_click_Cuckoo_to_analyze_the_file_in_a_remote_PUBLIC_Cuckoo_Sandbox_ {
            get {
                return ResourceManager.GetString("Please_click_Local_to_safely_run_the_file_on_your_computer_in_a_local_sandb" +
                        "ox__or_click_Cuckoo_to_analyze_the_file_in_a_remote_PUBLIC_Cuckoo_Sandbox_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please connect to the internet to scan {0}.
        /// </summary>
        internal static string Please_connect_to_the_internet_to_scan_ {
            get {
                return ResourceManager.GetString("Please_connect_to_the_internet_to_scan_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please connect to the internet to scan this file with the cloud based scan engines and ElneNor..
        /// </summary>
        internal static string Please_connect_to_the_internet_to_scan_this_file_with_the_cloud_based_scan_engines_and_ElneNor_ {
            get {
                return ResourceManager.GetString("Please_connect_to_the_internet_to_scan_this_file_with_the_cloud_based_scan_e" +
                        "ngines_and_ElneNor_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please connect to the internet to scan this file with with WhitelistCloud and ElneNor..
        /// </summary>
        internal static string Please_connect_to_the_internet_to_scan_this_file_with_with_WhitelistCloud_and_ElneNor_ {
            get {
                return ResourceManager.GetString("Please_connect_to_the_internet_to_scan_this_file_with_with_WhitelistCloud_an" +
                        "d_ElneNor_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please disable Offline Mode to scan this file with the cloud based scan engines and ElneNor..
        /// </summary>
        internal static string Please_disable_Offline_Mode_to_scan_this_file_with_the_cloud_based_scan_engines_and_ElneNor_ {
            get {
                return ResourceManager.GetString("Please_disable_Offline_Mode_to_scan_this_file_with_the_cloud_based_scan_engi" +
                        "nes_and_ElneNor_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please disable Offline Mode to scan this file with WhitelistCloud and ElneNor..
        /// </summary>
        internal static string Please_disable_Offline_Mode_to_scan_this_file_with_WhitelistCloud_and_ElneNor_ {
            get {
                return ResourceManager.GetString("Please_disable_Offline_Mode_to_scan_this_file_with_WhitelistCloud_and_Voodoo" +
                        "Ai_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PLEASE DO NOT UPLOAD CONFIDENTIAL OR PRIVATE FILES TO CUCKOO SANDBOX!!!.
        /// </summary>
        internal static string PLEASE_DO_NOT_UPLOAD_CONFIDENTIAL_OR_PRIVATE_FILES_TO_CUCKOO_SANDBOX_ {
            get {
                return ResourceManager.GetString("PLEASE_DO_NOT_UPLOAD_CONFIDENTIAL_OR_PRIVATE_FILES_TO_CUCKOO_SANDBOX_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please drop 3 or less files for blacklist and ElneNor analysis..
        /// </summary>
        internal static string Please_drop_3_or_less_files_for_blacklist_and_ElneNor_analysis_ {
            get {
                return ResourceManager.GetString("Please_drop_3_or_less_files_for_blacklist_and_ElneNor_analysis_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please drop 3 or less files to perform SiriusGPT analysis..
        /// </summary>
        internal static string Please_drop_3_or_less_files_to_perform_SiriusGPT_analysis_ {
            get {
                return ResourceManager.GetString("Please_drop_3_or_less_files_to_perform_SiriusGPT_analysis_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please either register as a CyberLock Pro account using the email and password boxes on the left or use a different email address..
        /// </summary>
        internal static string Please_either_register_as_a_CyberLock_Pro_account_using_the_email_and_password_boxes_on_the_left_or_use_a_different_email_address_ {
            get {
                return ResourceManager.GetString("Please_either_register_as_a_CyberLock_Pro_account_using_the_email_and_passwor" +
                        "d_boxes_on_the_left_or_use_a_different_email_address_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please ensure Offline Mode is disabled, then confirm your registration..
        /// </summary>
        internal static string Please_ensure_Offline_Mode_is_disabled__then_confirm_your_registration_ {
            get {
                return ResourceManager.GetString("Please_ensure_Offline_Mode_is_disabled__then_confirm_your_registration_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please ensure that you are connected to the internet to check for an update..
        /// </summary>
        internal static string Please_ensure_that_you_are_connected_to_the_internet_to_check_for_an_update_ {
            get {
                return ResourceManager.GetString("Please_ensure_that_you_are_connected_to_the_internet_to_check_for_an_update_" +
                        "", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please ensure that you have entered the correct email address and password OR Product Key..
        /// </summary>
        internal static string Please_ensure_that_you_have_entered_the_correct_email_address_and_password_OR_Product_Key_ {
            get {
                return ResourceManager.GetString("Please_ensure_that_you_have_entered_the_correct_email_address_and_password_O" +
                        "R_Product_Key_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please ensure that your device is connected to the internet and that a firewall is not blocking CyberLock&apos;s communication..
        /// </summary>
        internal static string Please_ensure_that_your_device_is_connected_to_the_internet_and_that_a_firewall_is_not_blocking_CyberLock_s_communication_ {
            get {
                return ResourceManager.GetString("Please_ensure_that_your_device_is_connected_to_the_internet_and_that_a_firewa" +
                        "ll_is_not_blocking_CyberLock_s_communication_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a hint.
        /// </summary>
        internal static string Please_enter_a_hint_ {
            get {
                return ResourceManager.GetString("Please_enter_a_hint_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a name for your new Ruleset and click the Save Ruleset button..
        /// </summary>
        internal static string Please_enter_a_name_for_your_new_Ruleset_and_click_the_Save_Ruleset_button_ {
            get {
                return ResourceManager.GetString("Please_enter_a_name_for_your_new_Ruleset_and_click_the_Save_Ruleset_button_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a valid email address..
        /// </summary>
        internal static string Please_enter_a_valid_email_address_ {
            get {
                return ResourceManager.GetString("Please_enter_a_valid_email_address_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a valid file extension for this rule..
        /// </summary>
        internal static string Please_enter_a_valid_file_extension_for_this_rule_ {
            get {
                return ResourceManager.GetString("Please_enter_a_valid_file_extension_for_this_rule_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please Enter CyberLock Password.
        /// </summary>
        internal static string Please_Enter_CyberLock_Password {
            get {
                return ResourceManager.GetString("Please_Enter_CyberLock_Password", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please Enter Text to Exit CyberLock.
        /// </summary>
        internal static string Please_Enter_Text_to_Exit_CyberLock {
            get {
                return ResourceManager.GetString("Please_Enter_Text_to_Exit_CyberLock", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter your email address..
        /// </summary>
        internal static string Please_enter_your_email_address_ {
            get {
                return ResourceManager.GetString("Please_enter_your_email_address_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter your password..
        /// </summary>
        internal static string Please_enter_your_password_ {
            get {
                return ResourceManager.GetString("Please_enter_your_password_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please name your new ruleset before saving..
        /// </summary>
        internal static string Please_name_your_new_ruleset_before_saving_ {
            get {
                return ResourceManager.GetString("Please_name_your_new_ruleset_before_saving_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please provide the digital signature thumbprint, or check All Signatures?.
        /// </summary>
        internal static string Please_provide_the_digital_signature_thumbprint__or_check_All_Signatures__ {
            get {
                return ResourceManager.GetString("Please_provide_the_digital_signature_thumbprint__or_check_All_Signatures__", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please purchase additional licenses to confirm your registration..
        /// </summary>
        internal static string Please_purchase_additional_licenses_to_confirm_your_registration_ {
            get {
                return ResourceManager.GetString("Please_purchase_additional_licenses_to_confirm_your_registration_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please remove inactive devices from the Web Management Console or purchase additional licenses to confirm your registration..
        /// </summary>
        internal static string Please_remove_inactive_devices_from_the_Web_Management_Console__www_cyberlock_global__or_purchase_additional_licenses_to_confirm_your_registration_ {
            get {
                return ResourceManager.GetString("Please_remove_inactive_devices_from_the_Web_Management_Console__www_cyberlock" +
                        "_global__or_purchase_additional_licenses_to_confirm_your_registration_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please renew your registration..
        /// </summary>
        internal static string Please_renew_your_registration_ {
            get {
                return ResourceManager.GetString("Please_renew_your_registration_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please review the rule above and click save to finish the wizard and apply this rule..
        /// </summary>
        internal static string Please_review_the_rule_above_and_click_save_to_finish_the_wizard_and_apply_this_rule_ {
            get {
                return ResourceManager.GetString("Please_review_the_rule_above_and_click_save_to_finish_the_wizard_and_apply_th" +
                        "is_rule_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please RIGHT CLICK and choose SMART or Immune Mode to change the mode..
        /// </summary>
        internal static string Please_RIGHT_CLICK_and_choose_SMART_or {
            get {
                return ResourceManager.GetString("Please_RIGHT_CLICK_and_choose_SMART_or", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a file that has been digitally signed.
        /// </summary>
        internal static string Please_select_a_file_that_has_been_digitally_signed {
            get {
                return ResourceManager.GetString("Please_select_a_file_that_has_been_digitally_signed", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a rule type.
        /// </summary>
        internal static string Please_select_a_rule_type {
            get {
                return ResourceManager.GetString("Please_select_a_rule_type", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a valid folder for this rule..
        /// </summary>
        internal static string Please_select_a_valid_folder_for_this_rule_ {
            get {
                return ResourceManager.GetString("Please_select_a_valid_folder_for_this_rule_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select the CyberLock Mode for this rule..
        /// </summary>
        internal static string Please_select_the_CyberLock_Mode_for_this_rule_ {
            get {
                return ResourceManager.GetString("Please_select_the_CyberLock_Mode_for_this_rule_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select the Rule Type.
        /// </summary>
        internal static string Please_select_the_Rule_Type_ {
            get {
                return ResourceManager.GetString("Please_select_the_Rule_Type_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select the Ruleset that you would like to share below and click the Share this Ruleset button..
        /// </summary>
        internal static string Please_select_the_Ruleset_that_you_would_like_to_share_below_and_click_the_Share_this_Ruleset_button_ {
            get {
                return ResourceManager.GetString("Please_select_the_Ruleset_that_you_would_like_to_share_below_and_click_the_Sh" +
                        "are_this_Ruleset_button_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select the web apps that will toggle CyberLock On and Off in Smart Mode..
        /// </summary>
        internal static string Please_select_the_web_apps_that_will_toggle_CyberLock_ON_and_OFF_in_Smart_Mode_ {
            get {
                return ResourceManager.GetString("Please_select_the_web_apps_that_will_toggle_CyberLock_ON_and_OFF_in_Smart_Mo" +
                        "de_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please start your web browser or email.
        /// </summary>
        internal static string Please_start_your_web_browser_or_email {
            get {
                return ResourceManager.GetString("Please_start_your_web_browser_or_email", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait for the analysis to complete so that a recommendation can be made..
        /// </summary>
        internal static string Please_wait_for_the_analysis_to_complete_so_that_a_recommendation_can_be_made_ {
            get {
                return ResourceManager.GetString("Please_wait_for_the_analysis_to_complete_so_that_a_recommendation_can_be_made" +
                        "_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please wait until the scan is finished, then try again..
        /// </summary>
        internal static string Please_wait_until_the_scan_is_finished_then_try_again_ {
            get {
                return ResourceManager.GetString("Please_wait_until_the_scan_is_finished_then_try_again_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Previous.
        /// </summary>
        internal static string Previous_L {
            get {
                return ResourceManager.GetString("Previous_L", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PREVIOUS.
        /// </summary>
        internal static string PREVIOUS_U {
            get {
                return ResourceManager.GetString("PREVIOUS_U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process.
        /// </summary>
        internal static string Process {
            get {
                return ResourceManager.GetString("Process", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process hash....
        /// </summary>
        internal static string Process_hash_ {
            get {
                return ResourceManager.GetString("Process_hash_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process Path.
        /// </summary>
        internal static string Process_Path {
            get {
                return ResourceManager.GetString("Process_Path", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Process path:.
        /// </summary>
        internal static string Process_path_ {
            get {
                return ResourceManager.GetString("Process_path_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ProcessPath.
        /// </summary>
        internal static string ProcessPath {
            get {
                return ResourceManager.GetString("ProcessPath", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protected Vulnerable Application - Anti-Exploit.
        /// </summary>
        internal static string Protected_Vulnerable_Application__Anti_Exploit_ {
            get {
                return ResourceManager.GetString("Protected_Vulnerable_Application__Anti_Exploit_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protected Web Application.
        /// </summary>
        internal static string Protected_Web_Application {
            get {
                return ResourceManager.GetString("Protected_Web_Application", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proxy Port.
        /// </summary>
        internal static string Proxy_Port {
            get {
                return ResourceManager.GetString("Proxy_Port", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proxy Server.
        /// </summary>
        internal static string Proxy_Server {
            get {
                return ResourceManager.GetString("Proxy_Server", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proxy Type.
        /// </summary>
        internal static string Proxy_Type {
            get {
                return ResourceManager.GetString("Proxy_Type", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Publisher: .
        /// </summary>
        internal static string Publisher_ {
            get {
                return ResourceManager.GetString("Publisher_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Publisher: Not signed!.
        /// </summary>
        internal static string Publisher__Not_signed_ {
            get {
                return ResourceManager.GetString("Publisher__Not_signed_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purchase a License Online.
        /// </summary>
        internal static string Purchase_a_License_Online {
            get {
                return ResourceManager.GetString("Purchase_a_License_Online", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Purchase Additional.
        /// </summary>
        internal static string Purchase_Additional {
            get {
                return ResourceManager.GetString("Purchase_Additional", bf);
            }
        }
    }
}
