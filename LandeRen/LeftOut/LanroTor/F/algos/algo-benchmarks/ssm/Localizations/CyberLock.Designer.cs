namespace CyberLock.Localizations {
    using System;
    
    
    internal partial class CyberLock {
        
        /// <summary>
        ///   Looks up a localized string similar to Manual toggling is not available to non-Administrator or Power User current user accounts. Please log off and back on with one of those.
        /// </summary>
        internal static string Manual_toggling_is_not_available {
            get {
                return ResourceManager.GetString("Manual_toggling_is_not_available", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum file upload size is 150MB. If larger than that, please copy it to CD and upload on another computer..
        /// </summary>
        internal static string Maximum_file_upload_size {
            get {
                return ResourceManager.GetString("Maximum_file_upload_size", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum number of seats reached..
        /// </summary>
        internal static string Maximum_number_of_seats_reached_ {
            get {
                return ResourceManager.GetString("Maximum_number_of_seats_reached_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MB.
        /// </summary>
        internal static string MB {
            get {
                return ResourceManager.GetString("MB", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Message.
        /// </summary>
        internal static string Message {
            get {
                return ResourceManager.GetString("Message", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to minutes (if CyberLock is Off).
        /// </summary>
        internal static string minutes_if_CyberLock_is_off {
            get {
                return ResourceManager.GetString("minutes_if_CyberLock_is_off", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to minutes of system Idle.
        /// </summary>
        internal static string minutes_of_system_Idle {
            get {
                return ResourceManager.GetString("minutes_of_system_Idle", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mode.
        /// </summary>
        internal static string Mode {
            get {
                return ResourceManager.GetString("Mode", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Moderate? (Deny Critical Rules/Allow Non-Critical).
        /// </summary>
        internal static string Moderate__Deny_Critical___Allow_Non_Critical_ {
            get {
                return ResourceManager.GetString("Moderate__Deny_Critical___Allow_Non_Critical_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to moderate.
        /// </summary>
        internal static string Moderate_L {
            get {
                return ResourceManager.GetString("Moderate_L", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MODERATE.
        /// </summary>
        internal static string MODERATE_U {
            get {
                return ResourceManager.GetString("MODERATE_U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More Details....
        /// </summary>
        internal static string More_Details {
            get {
                return ResourceManager.GetString("More_Details", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More info....
        /// </summary>
        internal static string More_info {
            get {
                return ResourceManager.GetString("More_info", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move CyberLock Desktop Gadget.
        /// </summary>
        internal static string Move_CyberLock_Desktop_Gadget {
            get {
                return ResourceManager.GetString("Move_CyberLock_Desktop_Gadget", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move Desktop Shield.
        /// </summary>
        internal static string Move_Desktop_Shield {
            get {
                return ResourceManager.GetString("Move_Desktop_Shield", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to My Computer.
        /// </summary>
        internal static string My_Computer {
            get {
                return ResourceManager.GetString("My_Computer", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to My Rulesets.
        /// </summary>
        internal static string My_Rulesets {
            get {
                return ResourceManager.GetString("My_Rulesets", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New password set..
        /// </summary>
        internal static string New_password_set_ {
            get {
                return ResourceManager.GetString("New_password_set_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Next.
        /// </summary>
        internal static string Next_L {
            get {
                return ResourceManager.GetString("Next_L", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NEXT.
        /// </summary>
        internal static string NEXT_U {
            get {
                return ResourceManager.GetString("NEXT_U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        internal static string No {
            get {
                return ResourceManager.GetString("No", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No analysis report available..
        /// </summary>
        internal static string No_analysis_report_available_ {
            get {
                return ResourceManager.GetString("No_analysis_report_available_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No Connection.
        /// </summary>
        internal static string No_Connection {
            get {
                return ResourceManager.GetString("No_Connection", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Available.
        /// </summary>
        internal static string Not_Available {
            get {
                return ResourceManager.GetString("Not_Available", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Safe.
        /// </summary>
        internal static string Not_Safe {
            get {
                return ResourceManager.GetString("Not_Safe", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Safe items detected..
        /// </summary>
        internal static string Not_Safe_items_detected_ {
            get {
                return ResourceManager.GetString("Not_Safe_items_detected_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Safe or Unknown.
        /// </summary>
        internal static string Not_Safe_or_Unknown {
            get {
                return ResourceManager.GetString("Not_Safe_or_Unknown", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NOT SAFE.
        /// </summary>
        internal static string NOT_SAFE_U {
            get {
                return ResourceManager.GetString("NOT_SAFE_U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Signed.
        /// </summary>
        internal static string Not_Signed {
            get {
                return ResourceManager.GetString("Not_Signed", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not signed..
        /// </summary>
        internal static string Not_signed_ {
            get {
                return ResourceManager.GetString("Not_signed_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notify me after:.
        /// </summary>
        internal static string Notify_me_after {
            get {
                return ResourceManager.GetString("Notify_me_after", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notify me when a new version of CyberLock is released.
        /// </summary>
        internal static string Notify_me_when_a_new_version_of_CyberLock_is_released {
            get {
                return ResourceManager.GetString("Notify_me_when_a_new_version_of_CyberLock_is_released", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notify me when new Not Safe items are detected on scans.
        /// </summary>
        internal static string Notify_me_when_new_Not_Safe_items_are_detected_on_scans {
            get {
                return ResourceManager.GetString("Notify_me_when_new_Not_Safe_items_are_detected_on_scans", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Now why on earth would you want to upload that many rules?.
        /// </summary>
        internal static string Now_why_on_earth_would_you_want_to_upload_that_many_rules_ {
            get {
                return ResourceManager.GetString("Now_why_on_earth_would_you_want_to_upload_that_many_rules_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Off.
        /// </summary>
        internal static string Off {
            get {
                return ResourceManager.GetString("Off", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;b&gt;Off Mode (Unlocked)&lt;/b&gt;: Your computer is unlocked, and CyberLock is learning which programs to allow, so it will not block them once CyberLock locks your computer.
        /// </summary>
        internal static string OFF_Mode__Unlocked____Your_computer_is_unlocked__and_CyberLock_is_learning_which_programs_to_allow_so_it_will_not_block_them_once_CyberLock_locks_your_computer_ {
            get {
                return ResourceManager.GetString("OFF_Mode__Unlocked____Your_computer_is_unlocked__and_CyberLock_is_learning_which_programs_" +
                        "to_allow_so_it_will_not_block_them_once_CyberLock_locks_your_computer_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline Mode.
        /// </summary>
        internal static string Offline_Mode {
            get {
                return ResourceManager.GetString("Offline_Mode", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to On.
        /// </summary>
        internal static string On {
            get {
                return ResourceManager.GetString("On", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;b&gt;On Mode (Locked)&lt;/b&gt;: Your computer is locked, and you are protected..
        /// </summary>
        internal static string ON_Mode__Locked____Your_computer_is_locked_and_you_are_protected_ {
            get {
                return ResourceManager.GetString("ON_Mode__Locked____Your_computer_is_locked_and_you_are_protected_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;https:&gt;.
        /// </summary>
        internal static string On_Premise_Cuckoo_Sandbox_Server {
            get {
                return ResourceManager.GetString("On_Premise_Cuckoo_Sandbox_Server", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to URL for On Premise Web Management Console.
        /// </summary>
        internal static string On_Premise_Web_Management_Console {
            get {
                return ResourceManager.GetString("On_Premise_Web_Management_Console", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Provide the URL to your On Premise Web Management Console and click OK to your browser&apos;s security prompt to allow CyberLock and anti-virus support services.
        /// </summary>
        internal static string On_Premise_Web_Management_Console_Registration {
            get {
                return ResourceManager.GetString("On_Premise_Web_Management_Console_Registration", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Once activated, CyberLock will only allow software that is in your whitelist snapshot, unless you choose to &quot;Allow&quot; additional software..
        /// </summary>
        internal static string Once_activated__CyberLock_will_only_allow_software_that_is_in_your_whitelist_snapshot__unless_you_choose_to_allow_additional_software_ {
            get {
                return ResourceManager.GetString("Once_activated__CyberLock_will_only_allow_software_that_is_in_your_whitelist_snapshot__u" +
                        "nless_you_choose_to_allow_additional_software_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Once all of the files are known to be Safe (and the image will show a green icon with the words &quot;SAFE] next to it), you will then be constantly aware that only Safe files are running on your system at any given time..
        /// </summary>
        internal static string Once_all_of_the_files_are_known_to_be_Safe__you_will_then_be_constantly_aware_that_only_Safe_files_are_running_on_your_system_at_any_given_time_ {
            get {
                return ResourceManager.GetString("Once_all_of_the_files_are_known_to_be_Safe__you_will_then_be_constantly_aware_that_only_" +
                        "Safe_files_are_running_on_your_system_at_any_given_time_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Once an item that is not well known but verified as Safe, the firewall rules are automatically removed..
        /// </summary>
        internal static string Once_an_item_that_is_not_well_known_but_verified_as_Safe__the_firewall_rules_are_automatically_removed_ {
            get {
                return ResourceManager.GetString("Once_an_item_that_is_not_well_known_but_verified_as_Safe__the_firewall_rules_are_automat" +
                        "ically_removed_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only executable files can be uploaded, 150MB maximum..
        /// </summary>
        internal static string Only_executable_files_can_be_uploaded {
            get {
                return ResourceManager.GetString("Only_executable_files_can_be_uploaded", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only executable files can be uploaded for blacklist scanning or sandboxing..
        /// </summary>
        internal static string Only_executable_files_can_be_uploaded_for_blacklist_scanning_or_sandboxing_ {
            get {
                return ResourceManager.GetString("Only_executable_files_can_be_uploaded_for_blacklist_scanning_or_sandboxing_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open with.
        /// </summary>
        internal static string Open_with {
            get {
                return ResourceManager.GetString("Open_with", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to or uncheck the Digital Signature file insight box on the previous screen.
        /// </summary>
        internal static string or_uncheck_the_Digital_Signature_file_insight_box_on_the_previous_screen_ {
            get {
                return ResourceManager.GetString("or_uncheck_the_Digital_Signature_file_insight_box_on_the_previous_screen_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Otherwise, if CyberLock blocks something out of the blue, then just ignore it and assume it was a virus.
        /// </summary>
        internal static string Otherwise__if_CyberLock_blocks_something_out_of_the_blue__then_just_ignore_it_and_assume_it_was_a_virus_ {
            get {
                return ResourceManager.GetString("Otherwise__if_CyberLock_blocks_something_out_of_the_blue__then_just_ignore_it_and_assume" +
                        "_it_was_a_virus_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outbound.
        /// </summary>
        internal static string Outbound {
            get {
                return ResourceManager.GetString("Outbound", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outbound FW Rule:.
        /// </summary>
        internal static string Outbound_FW_Rule {
            get {
                return ResourceManager.GetString("Outbound_FW_Rule", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Override CyberLock&apos;s Custom Folders Settings.
        /// </summary>
        internal static string Override_CyberLock_s_Custom_Folders_Settings {
            get {
                return ResourceManager.GetString("Override_CyberLock_s_Custom_Folders_Settings", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Override ElneNor if the WhitelistCloud Scan is Safe.
        /// </summary>
        internal static string Override_ElneNor_if_the_WhitelistCloud_Scan_is_Safe {
            get {
                return ResourceManager.GetString("Override_ElneNor_if_the_WhitelistCloud_Scan_is_Safe", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Override ElneNor with the WhitelistCloud Scan?.
        /// </summary>
        internal static string Override_ElneNor_with_the_WhitelistCloud_Scan_ {
            get {
                return ResourceManager.GetString("Override_ElneNor_with_the_WhitelistCloud_Scan_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent Process.
        /// </summary>
        internal static string Parent_Process {
            get {
                return ResourceManager.GetString("Parent_Process", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent Process:.
        /// </summary>
        internal static string Parent_Process_ {
            get {
                return ResourceManager.GetString("Parent_Process_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent process:.
        /// </summary>
        internal static string Parent_process__L {
            get {
                return ResourceManager.GetString("Parent_process__L", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent Process Path.
        /// </summary>
        internal static string Parent_Process_Path {
            get {
                return ResourceManager.GetString("Parent_Process_Path", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parent process path:.
        /// </summary>
        internal static string Parent_process_path_ {
            get {
                return ResourceManager.GetString("Parent_process_path_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ParentPath.
        /// </summary>
        internal static string ParentPath {
            get {
                return ResourceManager.GetString("ParentPath", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password:.
        /// </summary>
        internal static string Password_ {
            get {
                return ResourceManager.GetString("Password_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password (&lt;i&gt;not required if using product key&lt;/i&gt;).
        /// </summary>
        internal static string Password__not_required_if_using_product_key_ {
            get {
                return ResourceManager.GetString("Password__not_required_if_using_product_key_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password is blank..
        /// </summary>
        internal static string Password_is_blank_ {
            get {
                return ResourceManager.GetString("Password_is_blank_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password is clear..
        /// </summary>
        internal static string Password_is_clear_ {
            get {
                return ResourceManager.GetString("Password_is_clear_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password (&lt;i&gt;not required if using a Product Key&lt;/i&gt;).
        /// </summary>
        internal static string Password_not_required_if_using_a_Product_Key_ {
            get {
                return ResourceManager.GetString("Password_not_required_if_using_a_Product_Key_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password not stored.
        /// </summary>
        internal static string Password_not_stored {
            get {
                return ResourceManager.GetString("Password_not_stored", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passwords do not match!.
        /// </summary>
        internal static string Passwords_do_not_match_ {
            get {
                return ResourceManager.GetString("Passwords_do_not_match_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This product is protected by US Patent No. US8813227 B2 and additional patents pending and patents filed..
        /// </summary>
        internal static string Patent_Pending {
            get {
                return ResourceManager.GetString("Patent_Pending", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Perform Snapshot Scan every:.
        /// </summary>
        internal static string Perform_Snapshot_Scan_every {
            get {
                return ResourceManager.GetString("Perform_Snapshot_Scan_every", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please choose CyberLock&apos;s initial mode..
        /// </summary>
        internal static string Please_choose_CyberLock_s_initial_mode {
            get {
                return ResourceManager.GetString("Please_choose_CyberLock_s_initial_mode", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please click &lt;b&gt;Cuckoo&lt;/b&gt; to analyze the file in a remote PUBLIC Cuckoo Sandbox;.
        /// </summary>
        internal static string Please_click_Cuckoo_to_analyze_the_file_in_a_remote_PUBLIC_Cuckoo_Sandbox_ {
            get {
                return ResourceManager.GetString("Please_click_Cuckoo_to_analyze_the_file_in_a_remote_PUBLIC_Cuckoo_Sandbox_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please click &lt;b&gt;Local&lt;/b&gt; to safely run the file on your computer in a Local Sandbox;.
        /// </summary>
        internal static string Please_click_Local_to_safely_run_the_file_on_your_computer_in_a_local_sandbox_ {
            get {
                return ResourceManager.GetString("Please_click_Local_to_safely_run_the_file_on_your_computer_in_a_Local_Sandbox_", bf);
            }
        }
    }
}
