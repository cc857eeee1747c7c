namespace CyberLock.Localizations {
    using System;
    
    
    internal partial class CyberLock {
        
        /// <summary>
        ///   Looks up a localized string similar to  CyberLock Ransomware Blocker will remain OFF and will allow all new items and automatically add them to the whitelist, so they will not be blocked once CyberLock turns back ON..
        /// </summary>
        internal static string CyberLock_will_remain_OFF_and_will_allow_all_new_items_and_automatically_add_them_to_the_whitelist__so_they_will_not_be_blocked_once_CyberLock_turns_back_ON_ {
            get {
                return ResourceManager.GetString("CyberLock_will_remain_OFF_and_will_allow_all_new_items_and_automatically_add_them_to" +
                        "_the_whitelist__so_they_will_not_be_blocked_once_CyberLock_turns_back_ON_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  CyberLock Ransomware Blocker will toggle from OFF to ON (depending on whether you are at risk for viruses or not)..
        /// </summary>
        internal static string CyberLock_will_toggle_from_OFF_to_ON__depending_on_whether_you_are_at_risk_for_viruses_or_not_ {
            get {
                return ResourceManager.GetString("CyberLock_will_toggle_from_OFF_to_ON__depending_on_whether_you_are_at_risk_for_viruse" +
                        "s_or_not_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CyberLock Windows Sandbox.
        /// </summary>
        internal static string CyberLock_Windows_Sandbox {
            get {
                return ResourceManager.GetString("CyberLock_Windows_Sandbox", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dark Mode.
        /// </summary>
        internal static string Dark_Mode {
            get {
                return ResourceManager.GetString("Dark_Mode", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to  day(s) remaining in your CyberLock Pro subscription.
        /// </summary>
        internal static string days_remaining_in_your_CyberLock_Pro_subscription_ {
            get {
                return ResourceManager.GetString("days_remaining_in_your_CyberLock_Pro_subscription_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default.
        /// </summary>
        internal static string Default_Ruleset {
            get {
                return ResourceManager.GetString("Default_Ruleset", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete All.
        /// </summary>
        internal static string Delete_All {
            get {
                return ResourceManager.GetString("Delete_All", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete CyberLock Rule.
        /// </summary>
        internal static string Delete_CyberLock_Rule {
            get {
                return ResourceManager.GetString("Delete_CyberLock_Rule", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Item.
        /// </summary>
        internal static string Delete_Item {
            get {
                return ResourceManager.GetString("Delete_Item", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deny by Default - Uncheck to show prompt instead of balloon.
        /// </summary>
        internal static string Deny_by_Default___Uncheck_to_show_prompt_instead_of_balloon {
            get {
                return ResourceManager.GetString("Deny_by_Default___Uncheck_to_show_prompt_instead_of_balloon", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DEP .
        /// </summary>
        internal static string DEP_ {
            get {
                return ResourceManager.GetString("DEP_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details  .
        /// </summary>
        internal static string Details {
            get {
                return ResourceManager.GetString("Details", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature.
        /// </summary>
        internal static string Digital_Signature {
            get {
                return ResourceManager.GetString("Digital_Signature", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature File Insight is not included in this rule.
        /// </summary>
        internal static string Digital_Signature_File_Insight_is_not_included_in_this_rule_ {
            get {
                return ResourceManager.GetString("Digital_Signature_File_Insight_is_not_included_in_this_rule_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature Signer.
        /// </summary>
        internal static string Digital_Signature_Signer {
            get {
                return ResourceManager.GetString("Digital_Signature_Signer", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature Signer: Not Valid - but Verified.
        /// </summary>
        internal static string Digital_Signature_Signer__Not_Valid__but_Verified_ {
            get {
                return ResourceManager.GetString("Digital_Signature_Signer__Not_Valid__but_Verified_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature Signer: Not Valid and Not Verified.
        /// </summary>
        internal static string Digital_Signature_Signer__Not_Valid_and_Not_Verified_ {
            get {
                return ResourceManager.GetString("Digital_Signature_Signer__Not_Valid_and_Not_Verified_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature Signer: Valid - but Not Verified.
        /// </summary>
        internal static string Digital_Signature_Signer__Valid__but_Not_Verified_ {
            get {
                return ResourceManager.GetString("Digital_Signature_Signer__Valid__but_Not_Verified_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature Signer: Valid and Verified.
        /// </summary>
        internal static string Digital_Signature_Signer__Valid_and_Verified_ {
            get {
                return ResourceManager.GetString("Digital_Signature_Signer__Valid_and_Verified_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature Thumbprint.
        /// </summary>
        internal static string Digital_Signature_Thumbprint {
            get {
                return ResourceManager.GetString("Digital_Signature_Thumbprint", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital signature valid?.
        /// </summary>
        internal static string Digital_signature_valid_ {
            get {
                return ResourceManager.GetString("Digital_signature_valid_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital signature verified? Yes.
        /// </summary>
        internal static string Digital_signature_verified__L {
            get {
                return ResourceManager.GetString("Digital_signature_verified__L", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital signature verified? Not signed.
        /// </summary>
        internal static string Digital_signature_verified__Not_signed_ {
            get {
                return ResourceManager.GetString("Digital_signature_verified__Not_signed_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature Verified?.
        /// </summary>
        internal static string Digital_Signature_Verified__U {
            get {
                return ResourceManager.GetString("Digital_Signature_Verified__U", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature with File Insight.
        /// </summary>
        internal static string Digital_Signature_with_File_Insight {
            get {
                return ResourceManager.GetString("Digital_Signature_with_File_Insight", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable + Install.
        /// </summary>
        internal static string Disable___Install_L {
            get {
                return ResourceManager.GetString("Disable___Install_L", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DISABLE + INSTALL.
        /// </summary>
        internal static string DISABLE___INSTALL_U {
            get {
                return ResourceManager.GetString("DISABLE___INSTALL_U", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Custom Folders.
        /// </summary>
        internal static string Disable_Custom_Folders {
            get {
                return ResourceManager.GetString("Disable_Custom_Folders", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable + Protection mode is similar to Training mode, except new items are not added to the whitelist, so it is typically used when you are installing new software, but do not want the installer items to be automatically added to the whitelist.
        /// </summary>
        internal static string Disable_Protection_mode_is_similar_to_Training_mode__except_new_items_are_not_added_to_the_whitelist__so_it_is_typically_used_when_you_are_installing_new_software__but_do_not_want_the_installer_items_to_be_automatically_added_to_the_whitelist_ {
            get {
                return ResourceManager.GetString("Disable_Protection_mode_is_similar_to_Training_mode__except_new_items_are_not_added" +
                        "_to_the_whitelist__so_it_is_typically_used_when_you_are_installing_new_software" +
                        "__but_do_not_want_the_installer_items_to_be_automatically_added_to_the_whitelis" +
                        "t_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Rules.
        /// </summary>
        internal static string Disable_Rules {
            get {
                return ResourceManager.GetString("Disable_Rules", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable SiriusGPT Real-time Scan.
        /// </summary>
        internal static string Disable_SiriusGPT_Real_time_Scan {
            get {
                return ResourceManager.GetString("Disable_SiriusGPT_Real_time_Scan", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable USB Drives.
        /// </summary>
        internal static string Disable_USB_Drives {
            get {
                return ResourceManager.GetString("Disable_USB_Drives", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable WhitelistCloud Real-time Scan.
        /// </summary>
        internal static string Disable_WhitelistCloud_Realtime_Scan {
            get {
                return ResourceManager.GetString("Disable_WhitelistCloud_Realtime_Scan", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Windows Sandbox.
        /// </summary>
        internal static string Disable_Windows_Sandbox {
            get {
                return ResourceManager.GetString("Disable_Windows_Sandbox", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disabled.
        /// </summary>
        internal static string Disabled_L {
            get {
                return ResourceManager.GetString("Disabled_L", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DISABLED.
        /// </summary>
        internal static string DISABLED_U {
            get {
                return ResourceManager.GetString("DISABLED_U", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display simple right click menu.
        /// </summary>
        internal static string Display_simple_right_click_menu {
            get {
                return ResourceManager.GetString("Display_simple_right_click_menu", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display simple user and mini prompts.
        /// </summary>
        internal static string Display_simple_user_and_mini_prompts {
            get {
                return ResourceManager.GetString("Display_simple_user_and_mini_prompts", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display SiriusGPT user and mini prompts.
        /// </summary>
        internal static string Display_SiriusGPT_user_and_mini_prompts {
            get {
                return ResourceManager.GetString("Display_SiriusGPT_user_and_mini_prompts", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not Automatically Allow Safe SiriusGPT items.
        /// </summary>
        internal static string Do_not_Automatically_Allow_Safe_SiriusGPT_items {
            get {
                return ResourceManager.GetString("Do_not_Automatically_Allow_Safe_SiriusGPT_items", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not Automatically Allow Safe WhitelistCloud items.
        /// </summary>
        internal static string Do_not_Automatically_Allow_Safe_WhitelistCloud_items {
            get {
                return ResourceManager.GetString("Do_not_Automatically_Allow_Safe_WhitelistCloud_items", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to allow.
        /// </summary>
        internal static string Do_you_want_to_allow_ {
            get {
                return ResourceManager.GetString("Do_you_want_to_allow_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to continue.
        /// </summary>
        internal static string Do_you_want_to_continue_ {
            get {
                return ResourceManager.GetString("Do_you_want_to_continue_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to continue enabling custom folders.
        /// </summary>
        internal static string Do_you_want_to_continue_enabling_custom_folders_ {
            get {
                return ResourceManager.GetString("Do_you_want_to_continue_enabling_custom_folders_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Double click to browse for file with Digital Signature.
        /// </summary>
        internal static string Double_click_to_browse_for_file_with_digital_signature {
            get {
                return ResourceManager.GetString("Double_click_to_browse_for_file_with_digital_signature", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drag and drop a file to automatically scan.
        /// </summary>
        internal static string Drag_and_drop_a_file_to_automatically_scan_ {
            get {
                return ResourceManager.GetString("Drag_and_drop_a_file_to_automatically_scan_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        internal static string Edit {
            get {
                return ResourceManager.GetString("Edit", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Rule.
        /// </summary>
        internal static string Edit_Rule {
            get {
                return ResourceManager.GetString("Edit_Rule", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email Address.
        /// </summary>
        internal static string Email_Address {
            get {
                return ResourceManager.GetString("Email_Address", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email Address OR Product Key.
        /// </summary>
        internal static string Email_Address_OR_Product_Key {
            get {
                return ResourceManager.GetString("Email_Address_OR_Product_Key", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable balloon notifications and user prompts.
        /// </summary>
        internal static string Enable_balloon_notifications_and_user_prompts {
            get {
                return ResourceManager.GetString("Enable_balloon_notifications_and_user_prompts", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable countdown timer for prompts and display the prompts for.
        /// </summary>
        internal static string Enable_countdown_timer_for_prompts_and_display_the_prompts_for {
            get {
                return ResourceManager.GetString("Enable_countdown_timer_for_prompts_and_display_the_prompts_for", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Custom Folders.
        /// </summary>
        internal static string Enable_Custom_Folders {
            get {
                return ResourceManager.GetString("Enable_Custom_Folders", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable CyberLock anti-exploit protection for all Web Apps, Vulnerable Apps and Windows files.
        /// </summary>
        internal static string Enable_CyberLock_anti_exploit_protection_for_all_Web_Apps__Vulnerable_Apps_and_Windows_files {
            get {
                return ResourceManager.GetString("Enable_CyberLock_anti_exploit_protection_for_all_Web_Apps__Vulnerable_Apps_and_Window" +
                        "s_files", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Rule.
        /// </summary>
        internal static string Enable_Rule {
            get {
                return ResourceManager.GetString("Enable_Rule", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Rules.
        /// </summary>
        internal static string Enable_Rules {
            get {
                return ResourceManager.GetString("Enable_Rules", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Sandbox button in user prompts.
        /// </summary>
        internal static string Enable_Sandbox_button_in_user_prompts {
            get {
                return ResourceManager.GetString("Enable_Sandbox_button_in_user_prompts", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable SiriusGPT.
        /// </summary>
        internal static string Enable_SiriusGPT {
            get {
                return ResourceManager.GetString("Enable_SiriusGPT", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable SiriusGPT Real-time Scan.
        /// </summary>
        internal static string Enable_SiriusGPT_Real_time_Scan {
            get {
                return ResourceManager.GetString("Enable_SiriusGPT_Real_time_Scan", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable USB Drives.
        /// </summary>
        internal static string Enable_USB_Drives {
            get {
                return ResourceManager.GetString("Enable_USB_Drives", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable WhitelistCloud.
        /// </summary>
        internal static string Enable_WhitelistCloud {
            get {
                return ResourceManager.GetString("Enable_WhitelistCloud", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable WhitelistCloud Real-time Scan.
        /// </summary>
        internal static string Enable_WhitelistCloud_Realtime_Scan {
            get {
                return ResourceManager.GetString("Enable_WhitelistCloud_Realtime_Scan", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Windows Sandbox.
        /// </summary>
        internal static string Enable_Windows_Sandbox {
            get {
                return ResourceManager.GetString("Enable_Windows_Sandbox", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to English.
        /// </summary>
        internal static string English {
            get {
                return ResourceManager.GetString("English", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error!.
        /// </summary>
        internal static string Error_ {
            get {
                return ResourceManager.GetString("Error_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error encountered while attempting to access the file.
        /// </summary>
        internal static string Error_encountered_while_attempting_to_access_the_file_ {
            get {
                return ResourceManager.GetString("Error_encountered_while_attempting_to_access_the_file_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execution Level:.
        /// </summary>
        internal static string Execution_Level_ {
            get {
                return ResourceManager.GetString("Execution_Level_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit CyberLock.
        /// </summary>
        internal static string Exit_CyberLock {
            get {
                return ResourceManager.GetString("Exit_CyberLock", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EXPIRED.
        /// </summary>
        internal static string EXPIRED_U {
            get {
                return ResourceManager.GetString("EXPIRED_U", bqm);
            }
        }
    }
}
