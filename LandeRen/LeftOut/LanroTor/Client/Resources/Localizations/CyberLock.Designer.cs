namespace CyberLock.Localizations {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class CyberLock {
        
        /// <summary>
        ///   Looks up a localized string similar to Traditional antivirus scans for malicious files. .
        /// </summary>
        internal static string Traditional_antivirus_scans_for_malicious_files_ {
            get {
                return ResourceManager.GetString("Traditional_antivirus_scans_for_malicious_files_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to L.
        /// </summary>
        internal static string Training_L {
            get {
                return ResourceManager.GetString("Training_L", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Training mode is typically used when you initially install CyberLock, or when you are installing or running new software..
        /// </summary>
        internal static string Training_mode_is_typically_used_when_you_initially_install_CyberLock__or_when_you_are_installing_or_running_new_software_ {
            get {
                return ResourceManager.GetString("Training_mode_is_typically_used_when_you_initially_install_CyberLock__or_when_you_are_installing_or_running_new_software_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TRAINING.
        /// </summary>
        internal static string TRAINING_U {
            get {
                return ResourceManager.GetString("TRAINING_U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trust Safe Files.
        /// </summary>
        internal static string Trust_Safe_Files {
            get {
                return ResourceManager.GetString("Trust_Safe_Files", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Turn CyberLock OFF.
        /// </summary>
        internal static string Turn_CyberLock_OFF_ {
            get {
                return ResourceManager.GetString("Turn_CyberLock_OFF_", bf);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to UI Tweaks.
        /// </summary>
        internal static string UI_Tweaks {
            get {
                return ResourceManager.GetString("UI_Tweaks", bf);
            }
        }
                
        /// <summary>
        ///   Looks up a localized string similar to Unable to connect to the Management Console to confirm your registration..
        /// </summary>
        internal static string Unable_to_connect_to_the_Management_Console_to_confirm_your_registration_ {
            get {
                return ResourceManager.GetString("Unable_to_connect_to_the_Management_Console_to_confirm_your_registration_" +
                        "", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to upload file for analysis.  Please check your internet connection and try again..
        /// </summary>
        internal static string Unable_to_upload_file_for_analysis__Please_check_your_internet_connection_and_try_again_ {
            get {
                return ResourceManager.GetString("Unable_to_upload_file_for_analysis__Please_check_your_internet_connection_an" +
                        "d_try_again_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        internal static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNKNOWN.
        /// </summary>
        internal static string UNKNOWN_U {
            get {
                return ResourceManager.GetString("UNKNOWN_U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNLOCKED.
        /// </summary>
        internal static string UNLOCKED_U {
            get {
                return ResourceManager.GetString("UNLOCKED_U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unresolved Not Safe Items.
        /// </summary>
        internal static string Unresolved_Not_Safe_Items_ {
            get {
                return ResourceManager.GetString("Unresolved_Not_Safe_Items_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsafe.
        /// </summary>
        internal static string Unsafe {
            get {
                return ResourceManager.GetString("Unsafe", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unsafe File Detected by ElneNor!.
        /// </summary>
        internal static string Unsafe_File_Detected_by_ElneNor_ {
            get {
                return ResourceManager.GetString("Unsafe_File_Detected_by_ElneNor_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNSAFE.
        /// </summary>
        internal static string UNSAFE_U {
            get {
                return ResourceManager.GetString("UNSAFE_U", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update Check.
        /// </summary>
        internal static string Update_Check {
            get {
                return ResourceManager.GetString("Update_Check", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload Settings to Cloud.
        /// </summary>
        internal static string Upload_Settings_to_Cloud {
            get {
                return ResourceManager.GetString("Upload_Settings_to_Cloud", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Upload Whitelist to Cloud.
        /// </summary>
        internal static string Upload_Whitelist_to_Cloud {
            get {
                return ResourceManager.GetString("Upload_Whitelist_to_Cloud", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USB.
        /// </summary>
        internal static string USB {
            get {
                return ResourceManager.GetString("USB", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use custom proxy settings.
        /// </summary>
        internal static string Use_custom_proxy_settings {
            get {
                return ResourceManager.GetString("Use_custom_proxy_settings", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use individual settings for each user.
        /// </summary>
        internal static string Use_individual_settings_for_each_user {
            get {
                return ResourceManager.GetString("Use_individual_settings_for_each_user", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use the same settings for all users.
        /// </summary>
        internal static string Use_the_same_settings_for_all_users {
            get {
                return ResourceManager.GetString("Use_the_same_settings_for_all_users", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        internal static string User {
            get {
                return ResourceManager.GetString("User", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Allowed.
        /// </summary>
        internal static string User_Allowed {
            get {
                return ResourceManager.GetString("User_Allowed", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Blacklisted.
        /// </summary>
        internal static string User_Blacklisted {
            get {
                return ResourceManager.GetString("User_Blacklisted", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Blocked.
        /// </summary>
        internal static string User_Blocked {
            get {
                return ResourceManager.GetString("User_Blocked", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Interface Tweaks.
        /// </summary>
        internal static string User_Interface_Tweaks {
            get {
                return ResourceManager.GetString("User_Interface_Tweaks", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Log.
        /// </summary>
        internal static string User_Log {
            get {
                return ResourceManager.GetString("User_Log", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Requested.
        /// </summary>
        internal static string User_Requested {
            get {
                return ResourceManager.GetString("User_Requested", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Scan.
        /// </summary>
        internal static string User_Scan {
            get {
                return ResourceManager.GetString("User_Scan", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Space.
        /// </summary>
        internal static string User_Space {
            get {
                return ResourceManager.GetString("User_Space", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to User Whitelisted.
        /// </summary>
        internal static string User_Whitelisted {
            get {
                return ResourceManager.GetString("User_Whitelisted", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Utility.
        /// </summary>
        internal static string Utility {
            get {
                return ResourceManager.GetString("Utility", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Utility Settings.
        /// </summary>
        internal static string Utility_Settings {
            get {
                return ResourceManager.GetString("Utility_Settings", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Valid catalog signature.
        /// </summary>
        internal static string Valid_catalog_signature {
            get {
                return ResourceManager.GetString("Valid_catalog_signature", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version info count.
        /// </summary>
        internal static string Version_info_count_ {
            get {
                return ResourceManager.GetString("Version_info_count_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Sirius Analysis Report.
        /// </summary>
        internal static string View_Sirius_Analysis_Report {
            get {
                return ResourceManager.GetString("View_Sirius_Analysis_Report", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor.
        /// </summary>
        internal static string ElneNor {
            get {
                return ResourceManager.GetString("ElneNor", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor.
        /// </summary>
        internal static string ElneNor_ {
            get {
                return ResourceManager.GetString("ElneNor_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor - Analyzing....
        /// </summary>
        internal static string ElneNor___Analyzing {
            get {
                return ResourceManager.GetString("ElneNor___Analyzing", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor - Not Available.
        /// </summary>
        internal static string ElneNor___Not_Available {
            get {
                return ResourceManager.GetString("ElneNor___Not_Available", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor - Safe.
        /// </summary>
        internal static string ElneNor___Safe {
            get {
                return ResourceManager.GetString("ElneNor___Safe", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor - Suspicious.
        /// </summary>
        internal static string ElneNor___Suspicious {
            get {
                return ResourceManager.GetString("ElneNor___Suspicious", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor - Unsafe.
        /// </summary>
        internal static string ElneNor___Unsafe {
            get {
                return ResourceManager.GetString("ElneNor___Unsafe", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - ElneNor File Insight is not included in this rule..
        /// </summary>
        internal static string ElneNor_File_Insight_is_not_included_in_this_rule_ {
            get {
                return ResourceManager.GetString("ElneNor_File_Insight_is_not_included_in_this_rule_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is greater than.
        /// </summary>
        internal static string ElneNor_is_greater_than {
            get {
                return ResourceManager.GetString("ElneNor_is_greater_than", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is greater than or equal to.
        /// </summary>
        internal static string ElneNor_is_greater_than_or_equal_to {
            get {
                return ResourceManager.GetString("ElneNor_is_greater_than_or_equal_to", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is less than.
        /// </summary>
        internal static string ElneNor_is_less_than {
            get {
                return ResourceManager.GetString("ElneNor_is_less_than", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is less than or equal to.
        /// </summary>
        internal static string ElneNor_is_less_than_or_equal_to {
            get {
                return ResourceManager.GetString("ElneNor_is_less_than_or_equal_to", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is unavailable, but WhitelistCloud believes this file to be &quot;Not Safe&quot;, so this file should be blocked..
        /// </summary>
        internal static string ElneNor_is_unavailable__but_WhitelistCloud_believes_this_file_to_be_Not_Safe__so_this_file_should_be_blocked_ {
            get {
                return ResourceManager.GetString("ElneNor_is_unavailable__but_WhitelistCloud_believes_this_file_to_be_Not_Safe" +
                        "__so_this_file_should_be_blocked_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is unavailable, but WhitelistCloud believes this file to be &quot;Safe&quot;, so this file can be allowed..
        /// </summary>
        internal static string ElneNor_is_unavailable__but_WhitelistCloud_believes_this_file_to_be_Safe__so_this_file_can_be_allowed_ {
            get {
                return ResourceManager.GetString("ElneNor_is_unavailable__but_WhitelistCloud_believes_this_file_to_be_Safe__s" +
                        "o_this_file_can_be_allowed_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is unavailable and this file is unknown to WhitelistCloud, so this file should be blocked..
        /// </summary>
        internal static string ElneNor_is_unavailable_and_this_file_is_unknown_to_WhitelistCloud__so_this_file_should_be_blocked_ {
            get {
                return ResourceManager.GetString("ElneNor_is_unavailable_and_this_file_is_unknown_to_WhitelistCloud__so_this_f" +
                        "ile_should_be_blocked_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is unavailable for this file type, and WhitelistCloud is currently analyzing the file..
        /// </summary>
        internal static string ElneNor_is_unavailable_for_this_file_type__and_WhitelistCloud_is_currently_analyzing_the_file_ {
            get {
                return ResourceManager.GetString("ElneNor_is_unavailable_for_this_file_type__and_WhitelistCloud_is_currently_a" +
                        "nalyzing_the_file_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is unavailable for this file type, but WhitelistCloud believes this file to be &quot;Not Safe&quot;, so this file should be blocked..
        /// </summary>
        internal static string ElneNor_is_unavailable_for_this_file_type__but_WhitelistCloud_believes_this_file_to_be_Not_Safe__so_this_file_should_be_blocked_ {
            get {
                return ResourceManager.GetString("ElneNor_is_unavailable_for_this_file_type__but_WhitelistCloud_believes_this" +
                        "_file_to_be_Not_Safe__so_this_file_should_be_blocked_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is unavailable for this file type, but WhitelistCloud believes this file to be &quot;Safe&quot;, so this file can be allowed..
        /// </summary>
        internal static string ElneNor_is_unavailable_for_this_file_type__but_WhitelistCloud_believes_this_file_to_be_Safe__so_this_file_can_be_allowed_ {
            get {
                return ResourceManager.GetString("ElneNor_is_unavailable_for_this_file_type__but_WhitelistCloud_believes_this" +
                        "_file_to_be_Safe__so_this_file_can_be_allowed_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor is unavailable for this file type and this file is unknown to WhitelistCloud, so this file should be blocked..
        /// </summary>
        internal static string ElneNor_is_unavailable_for_this_file_type_and_this_file_is_unknown_to_WhitelistCloud__so_this_file_should_be_blocked_ {
            get {
                return ResourceManager.GetString("ElneNor_is_unavailable_for_this_file_type_and_this_file_is_unknown_to_Whitel" +
                        "istCloud__so_this_file_should_be_blocked_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ElneNor Scan.
        /// </summary>
        internal static string ElneNor_Scan {
            get {
                return ResourceManager.GetString("ElneNor_Scan", bf);
            }
        }
                
        /// <summary>
        ///   Looks up a localized string similar to QuadaTec - Windows Defender Firewall (Disabled).
        /// </summary>
        internal static string QuadaTec___Windows_Defender_Firewall_Disabled {
            get {
                return ResourceManager.GetString("QuadaTec___Windows_Defender_Firewall_Disabled", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning!!  This computer program is protected by copyright law..
        /// </summary>
        internal static string Warning__This_computer_program_is_protected_by_copyright_law_ {
            get {
                return ResourceManager.GetString("Warning__This_computer_program_is_protected_by_copyright_law_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Watch Cuckoo Sandbox analysis in a Remote Desktop session in real-time.
        /// </summary>
        internal static string Watch_Cuckoo_Sandbox_analysis_in_a_Remote_Desktop_session_in_real_time {
            get {
                return ResourceManager.GetString("Watch_Cuckoo_Sandbox_analysis_in_a_Remote_Desktop_session_in_real_time", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We appreciate your support in the development of CyberLock. .
        /// </summary>
        internal static string We_appreciate_your_support_in_the_development_of_CyberLock_ {
            get {
                return ResourceManager.GetString("We_appreciate_your_support_in_the_development_of_CyberLock_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We highly recommend that you click the &quot;Get Second Opinion&quot; link above to investigate further..
        /// </summary>
        internal static string We_highly_recommend_that_you_click_the_Get_Second_Opinion_link_above_to_investigate_further_ {
            get {
                return ResourceManager.GetString("We_highly_recommend_that_you_click_the_Get_Second_Opinion_link_above_to_inve" +
                        "stigate_further_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to We will be offering a CyberLock Pro discount for a limited time. .
        /// </summary>
        internal static string We_will_be_offering_a_CyberLock_Pro_discount_for_a_limited_time_ {
            get {
                return ResourceManager.GetString("We_will_be_offering_a_CyberLock_Pro_discount_for_a_limited_time_", bf);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Apps.
        /// </summary>
        internal static string Web_Apps {
            get {
                return ResourceManager.GetString("Web_Apps", bf);
            }
        }
    }
}
