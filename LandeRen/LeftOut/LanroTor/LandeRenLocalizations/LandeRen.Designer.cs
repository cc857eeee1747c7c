namespace LandeRen.Localizations {
    using System;
    
    
    internal partial class LandeRen {

        /// <summary>
        ///   Looks up a localized string similar to Deny by Default - Uncheck to show prompt instead of balloon.
        /// </summary>
        internal static string Deny_by_Default___Uncheck_to_show_prompt_instead_of_balloon {
            get {
                return ResourceManager.GetString("Deny_by_Default___Uncheck_to_show_prompt_instead_of_balloon", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DEP .
        /// </summary>
        internal static string DEP_ {
            get {
                return ResourceManager.GetString("DEP_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Details.
        /// </summary>
        internal static string Details {
            get {
                return ResourceManager.GetString("Details", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature.
        /// </summary>
        internal static string Digital_Signature {
            get {
                return ResourceManager.GetString("Digital_Signature", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *File Insight is not included in this rule*.
        /// </summary>
        internal static string Digital_Signature_File_Insight_is_not_included_in_this_rule_ {
            get {
                return ResourceManager.GetString("Digital_Signature_File_Insight_is_not_included_in_this_rule_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature Signer.
        /// </summary>
        internal static string Digital_Signature_Signer {
            get {
                return ResourceManager.GetString("Digital_Signature_Signer", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature &apos;Signer&apos;: *Not Valid* but Verified 
        ///.
        /// </summary>
        internal static string Digital_Signature_Signer__Not_Valid__but_Verified_ {
            get {
                return ResourceManager.GetString("Digital_Signature_Signer__Not_Valid__but_Verified_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature &apos;Signer&apos;: *Not Valid* *and Not Verified*.
        /// </summary>
        internal static string Digital_Signature_Signer__Not_Valid_and_Not_Verified_ {
            get {
                return ResourceManager.GetString("Digital_Signature_Signer__Not_Valid_and_Not_Verified_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature &apos;Signer&apos;: Valid *but not Verified*.
        /// </summary>
        internal static string Digital_Signature_Signer__Valid__but_Not_Verified_ {
            get {
                return ResourceManager.GetString("Digital_Signature_Signer__Valid__but_Not_Verified_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature &apos;Signer&apos;: *Valid and Verified*.
        /// </summary>
        internal static string Digital_Signature_Signer__Valid_and_Verified_ {
            get {
                return ResourceManager.GetString("Digital_Signature_Signer__Valid_and_Verified_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature Thumbprint.
        /// </summary>
        internal static string Digital_Signature_Thumbprint {
            get {
                return ResourceManager.GetString("Digital_Signature_Thumbprint", bf);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Digital signature *valid*.
        /// </summary>
        internal static string Digital_signature_valid_ {
            get {
                return ResourceManager.GetString("Digital_signature_valid_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *Digital signature verified (Legacy)*.
        /// </summary>
        internal static string Digital_signature_verified__L {
            get {
                return ResourceManager.GetString("Digital_signature_verified__L", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature: *Not signed*.
        /// </summary>
        internal static string Digital_signature_verified__Not_signed_ {
            get {
                return ResourceManager.GetString("Digital_signature_verified__Not_signed_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *Digital signature verified (UAC)*.
        /// </summary>
        internal static string Digital_Signature_Verified__U {
            get {
                return ResourceManager.GetString("Digital_Signature_Verified__U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Digital Signature with File Insight.
        /// </summary>
        internal static string Digital_Signature_with_File_Insight {
            get {
                return ResourceManager.GetString("Digital_Signature_with_File_Insight", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable && Install.
        /// </summary>
        internal static string Disable___Install_L {
            get {
                return ResourceManager.GetString("Disable___Install_L", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DISABLE &amp; INSTALL.
        /// </summary>
        internal static string DISABLE___INSTALL_U {
            get {
                return ResourceManager.GetString("DISABLE___INSTALL_U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Custom Folders.
        /// </summary>
        internal static string Disable_Custom_Folders {
            get {
                return ResourceManager.GetString("Disable_Custom_Folders", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *Disable Protection* mode is similar to *Training* mode, except new items are not added to the whitelist, so it is typically used when you are installing new software, but do not want the installer items to be automatically added to the whitelist..
        /// </summary>
        internal static string Disable_Protection_mode_is_similar_to_Training_mode__except_new_items_are_not_added_to_the_whitelist__so_it_is_typically_used_when_you_are_installing_new_software__but_do_not_want_the_installer_items_to_be_automatically_added_to_the_whitelist_ {
            get {
                return ResourceManager.GetString("Disable_Protection_mode_is_similar_to_Training_mode__except_new_items_are_not" +
                        "_added_to_the_whitelist__so_it_is_typically_used_when_you_are_installing_new_so" +
                        "ftware__but_do_not_want_the_installer_items_to_be_automatically_added_to_the_wh" +
                        "itelist_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Rules.
        /// </summary>
        internal static string Disable_Rules {
            get {
                return ResourceManager.GetString("Disable_Rules", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable SiriusGPT Real-time Scan.
        /// </summary>
        internal static string Disable_SiriusGPT_Real_time_Scan {
            get {
                return ResourceManager.GetString("Disable_SiriusGPT_Real_time_Scan", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable USB Drives.
        /// </summary>
        internal static string Disable_USB_Drives {
            get {
                return ResourceManager.GetString("Disable_USB_Drives", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable WhitelistCloud Realtime Scan.
        /// </summary>
        internal static string Disable_WhitelistCloud_Realtime_Scan {
            get {
                return ResourceManager.GetString("Disable_WhitelistCloud_Realtime_Scan", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable Windows Sandbox.
        /// </summary>
        internal static string Disable_Windows_Sandbox {
            get {
                return ResourceManager.GetString("Disable_Windows_Sandbox", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disabled.
        /// </summary>
        internal static string Disabled_L {
            get {
                return ResourceManager.GetString("Disabled_L", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DISABLED.
        /// </summary>
        internal static string DISABLED_U {
            get {
                return ResourceManager.GetString("DISABLED_U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display simple right-click menu.
        /// </summary>
        internal static string Display_simple_right_click_menu {
            get {
                return ResourceManager.GetString("Display_simple_right_click_menu", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display simple user and mini prompts.
        /// </summary>
        internal static string Display_simple_user_and_mini_prompts {
            get {
                return ResourceManager.GetString("Display_simple_user_and_mini_prompts", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display SiriusGPT user and mini prompts.
        /// </summary>
        internal static string Display_SiriusGPT_user_and_mini_prompts {
            get {
                return ResourceManager.GetString("Display_SiriusGPT_user_and_mini_prompts", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not Automatically Allow Safe SiriusGPT items.
        /// </summary>
        internal static string Do_not_Automatically_Allow_Safe_SiriusGPT_items {
            get {
                return ResourceManager.GetString("Do_not_Automatically_Allow_Safe_SiriusGPT_items", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not Automatically Allow Safe WhitelistCloud items.
        /// </summary>
        internal static string Do_not_Automatically_Allow_Safe_WhitelistCloud_items {
            get {
                return ResourceManager.GetString("Do_not_Automatically_Allow_Safe_WhitelistCloud_items", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to allow ?.
        /// </summary>
        internal static string Do_you_want_to_allow_ {
            get {
                return ResourceManager.GetString("Do_you_want_to_allow_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to continue?.
        /// </summary>
        internal static string Do_you_want_to_continue_ {
            get {
                return ResourceManager.GetString("Do_you_want_to_continue_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do you want to continue enabling Custom Folders?.
        /// </summary>
        internal static string Do_you_want_to_continue_enabling_custom_folders_ {
            get {
                return ResourceManager.GetString("Do_you_want_to_continue_enabling_custom_folders_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Double click to browse for file with digital signature.
        /// </summary>
        internal static string Double_click_to_browse_for_file_with_digital_signature {
            get {
                return ResourceManager.GetString("Double_click_to_browse_for_file_with_digital_signature", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drag and drop a file to automatically scan.
        /// </summary>
        internal static string Drag_and_drop_a_file_to_automatically_scan_ {
            get {
                return ResourceManager.GetString("Drag_and_drop_a_file_to_automatically_scan_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit.
        /// </summary>
        internal static string Edit {
            get {
                return ResourceManager.GetString("Edit", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Rule.
        /// </summary>
        internal static string Edit_Rule {
            get {
                return ResourceManager.GetString("Edit_Rule", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email Address.
        /// </summary>
        internal static string Email_Address {
            get {
                return ResourceManager.GetString("Email_Address", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email Address OR Product Key.
        /// </summary>
        internal static string Email_Address_OR_Product_Key {
            get {
                return ResourceManager.GetString("Email_Address_OR_Product_Key", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable balloon notifications and user prompts.
        /// </summary>
        internal static string Enable_balloon_notifications_and_user_prompts {
            get {
                return ResourceManager.GetString("Enable_balloon_notifications_and_user_prompts", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable countdown timer for prompts, and display the prompts for.
        /// </summary>
        internal static string Enable_countdown_timer_for_prompts_and_display_the_prompts_for {
            get {
                return ResourceManager.GetString("Enable_countdown_timer_for_prompts_and_display_the_prompts_for", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Custom Folders.
        /// </summary>
        internal static string Enable_Custom_Folders {
            get {
                return ResourceManager.GetString("Enable_Custom_Folders", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable LandeRen anti-exploit protection for all Web Apps, Vulnerable Apps, and Windows files.
        /// </summary>
        internal static string Enable_LandeRen_anti_exploit_protection_for_all_Web_Apps__Vulnerable_Apps_and_Windows_files {
            get {
                return ResourceManager.GetString("Enable_LandeRen_anti_exploit_protection_for_all_Web_Apps__Vulnerable_Apps_and" +
                        "_Windows_files", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Rule.
        /// </summary>
        internal static string Enable_Rule {
            get {
                return ResourceManager.GetString("Enable_Rule", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Rules.
        /// </summary>
        internal static string Enable_Rules {
            get {
                return ResourceManager.GetString("Enable_Rules", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Sandbox button in user prompts.
        /// </summary>
        internal static string Enable_Sandbox_button_in_user_prompts {
            get {
                return ResourceManager.GetString("Enable_Sandbox_button_in_user_prompts", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable SiriusGPT.
        /// </summary>
        internal static string Enable_SiriusGPT {
            get {
                return ResourceManager.GetString("Enable_SiriusGPT", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable SiriusGPT Real-time Scan.
        /// </summary>
        internal static string Enable_SiriusGPT_Real_time_Scan {
            get {
                return ResourceManager.GetString("Enable_SiriusGPT_Real_time_Scan", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable USB Drives.
        /// </summary>
        internal static string Enable_USB_Drives {
            get {
                return ResourceManager.GetString("Enable_USB_Drives", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable WhitelistCloud.
        /// </summary>
        internal static string Enable_WhitelistCloud {
            get {
                return ResourceManager.GetString("Enable_WhitelistCloud", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable WhitelistCloud Realtime Scan.
        /// </summary>
        internal static string Enable_WhitelistCloud_Realtime_Scan {
            get {
                return ResourceManager.GetString("Enable_WhitelistCloud_Realtime_Scan", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable Windows Sandbox.
        /// </summary>
        internal static string Enable_Windows_Sandbox {
            get {
                return ResourceManager.GetString("Enable_Windows_Sandbox", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to English.
        /// </summary>
        internal static string English {
            get {
                return ResourceManager.GetString("English", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error :.
        /// </summary>
        internal static string Error_ {
            get {
                return ResourceManager.GetString("Error_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error encountered while attempting to access the file: .
        /// </summary>
        internal static string Error_encountered_while_attempting_to_access_the_file_ {
            get {
                return ResourceManager.GetString("Error_encountered_while_attempting_to_access_the_file_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Execution Level:.
        /// </summary>
        internal static string Execution_Level_ {
            get {
                return ResourceManager.GetString("Execution_Level_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exit LandeRen.
        /// </summary>
        internal static string Exit_LandeRen {
            get {
                return ResourceManager.GetString("Exit_LandeRen", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EXPIRED.
        /// </summary>
        internal static string EXPIRED_U {
            get {
                return ResourceManager.GetString("EXPIRED_U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to update the wildcard rule .
        /// </summary>
        internal static string Failed_to_update_the_wildcard_rule_ {
            get {
                return ResourceManager.GetString("Failed_to_update_the_wildcard_rule_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Extension.
        /// </summary>
        internal static string File_Extension {
            get {
                return ResourceManager.GetString("File_Extension", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Hash.
        /// </summary>
        internal static string File_Hash {
            get {
                return ResourceManager.GetString("File_Hash", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Hash :.
        /// </summary>
        internal static string File_Hash_ {
            get {
                return ResourceManager.GetString("File_Hash_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Hash  copied to clipboard.
        /// </summary>
        internal static string File_Hash_copied_to_clipboard {
            get {
                return ResourceManager.GetString("File_Hash_copied_to_clipboard", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Name.
        /// </summary>
        internal static string File_Name {
            get {
                return ResourceManager.GetString("File_Name", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Name:.
        /// </summary>
        internal static string File_Name_ {
            get {
                return ResourceManager.GetString("File_Name_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Path.
        /// </summary>
        internal static string File_Path {
            get {
                return ResourceManager.GetString("File_Path", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Path :.
        /// </summary>
        internal static string File_Path_ {
            get {
                return ResourceManager.GetString("File_Path_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Publisher.
        /// </summary>
        internal static string File_Publisher {
            get {
                return ResourceManager.GetString("File_Publisher", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Publisher :.
        /// </summary>
        internal static string File_Publisher_ {
            get {
                return ResourceManager.GetString("File_Publisher_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Size.
        /// </summary>
        internal static string File_Size {
            get {
                return ResourceManager.GetString("File_Size", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to *File size*.
        /// </summary>
        internal static string File_size__L {
            get {
                return ResourceManager.GetString("File_size__L", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Size :.
        /// </summary>
        internal static string File_Size__U {
            get {
                return ResourceManager.GetString("File_Size__U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Size Hidden:.
        /// </summary>
        internal static string File_Size_Hidden {
            get {
                return ResourceManager.GetString("File_Size_Hidden", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File too large .
        /// </summary>
        internal static string File_too_large {
            get {
                return ResourceManager.GetString("File_too_large", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filename.
        /// </summary>
        internal static string Filename {
            get {
                return ResourceManager.GetString("Filename", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finish.
        /// </summary>
        internal static string Finish {
            get {
                return ResourceManager.GetString("Finish", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firewall Rules for Not Safe items.
        /// </summary>
        internal static string Firewall_Rules_for_Not_Safe_items {
            get {
                return ResourceManager.GetString("Firewall_Rules_for_Not_Safe_items", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flash LandeRen.
        /// </summary>
        internal static string Flash_LandeRen {
            get {
                return ResourceManager.GetString("Flash_LandeRen", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder.
        /// </summary>
        internal static string Folder {
            get {
                return ResourceManager.GetString("Folder", bf);
            }
        }
    }
}
