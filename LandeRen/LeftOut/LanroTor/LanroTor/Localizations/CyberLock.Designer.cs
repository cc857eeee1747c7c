namespace CyberLock.Localizations {
    internal partial class CyberLock {
        
        internal static string Quarantine {
            get => ResourceManager.GetString("Quarantine", bf);
        }

        internal static string QUARANTINE_U {
            get => ResourceManager.GetString("QUARANTINE_U", bf);
        }
        
        internal static string Quarantined {
            get => ResourceManager.GetString("Quarantined", bf);
        }
        
        internal static string Quarantined_items_cannot_be_whitelisted_ {
            get => ResourceManager.GetString("Quarantined_items_cannot_be_whitelisted", bf);
        }
        
        internal static string Rather__the_item_is_not_known_to_be_Safe_ {
            get => ResourceManager.GetString("Rather,_the_item_is_not_known_to_be_Safe", bf);
        }
        
        internal static string Reactivate_CyberLock_ {
            get => ResourceManager.GetString("Reactivate_CyberLock", bf);
        }

        internal static string Recommended {
            get => ResourceManager.GetString("Recommended", bf);
        }
        
        internal static string Red {
            get => ResourceManager.GetString("Red", bf);
        }
        
        internal static string Red_Equals_Blocked___Quarantined {
            get => ResourceManager.GetString("Red_Equals_Blocked_/_Quarantined", bf);
        }
        
        internal static string Red_Equals_System_File {
            get => ResourceManager.GetString("Red_Equals_System_File", bf);
        }
        
        internal static string Red_pill {
            get => ResourceManager.GetString("Red_pill", bf);
        }
        
        internal static string Register {
            get => ResourceManager.GetString("Register", bf);
        }
        
        internal static string Register_CyberLock_Free {
            get => ResourceManager.GetString("Register_CyberLock_Free", bf);
        }
        
        internal static string Register_CyberLock_Pro {
            get => ResourceManager.GetString("Register_CyberLock_Pro", bf);
        }
        
        internal static string Register_CyberLock_Trial {
            get => ResourceManager.GetString("Register_CyberLock_Trial", bf);
        }
        
        internal static string Registration {
            get => ResourceManager.GetString("Registration", bf);
        }
        
        internal static string Registration_Confirmed {
            get => ResourceManager.GetString("Registration_Confirmed", bf);
        }
        
        internal static string Registration_Confirmed_ {
            get => ResourceManager.GetString("Registration_Confirmed_{0}", bf);
        }
        
        internal static string Registration_Error_ {
            get => ResourceManager.GetString("Registration_Error_", bf);
        }
        
        internal static string Relaxed__Allow_by_Default_ {
            get => ResourceManager.GetString("Relaxed_-_Allow_by_Default", bf);
        }
        
        internal static string Relaxed_L {
            get => ResourceManager.GetString("Relaxed_L", bf);
        }
        
        internal static string RELAXED_U {
            get => ResourceManager.GetString("RELAXED_U", bf);
        }
        
        internal static string Remember__a_Not_Safe_Scan_Result_does_not_necessarily_indicate_an_item_is_malicious_ {
            get => ResourceManager.GetString("Remember_-_a_Not_Safe_Scan_Result_does_not_necessarily_indicate_an_item_is_malicious" +
                    "", bf);
        }
        
        internal static string Report_False_Positive {
            get => ResourceManager.GetString("Report_False_Positive", bf);
        }
        
        internal static string Request_Error {
            get => ResourceManager.GetString("Request_Error", bf);
        }
        
        internal static string Request_Submitted {
            get => ResourceManager.GetString("Request_Submitted", bf);
        }
        
        internal static string Require_admin_approval_before_letting_the_user_allow_new__non_whitelisted_files__disables_left_click_of_CyberLock_ {
            get => ResourceManager.GetString("Require_admin_approval_before_letting_the_user_allow_new,_non-whitelisted_files_(d" +
                    "isables_left_click_of_CyberLock)", bf);
        }
        
        internal static string Require_captcha_on_exit_if_a_CyberLock_password_is_not_set {
            get => ResourceManager.GetString("Require_captcha_on_exit_if_a_CyberLock_password_is_not_set", bf);
        }
        
        internal static string Require_password_to_login_to_the_Web_Management_Console {
            get => ResourceManager.GetString("Require_password_to_login_to_the_Web_Management_Console", bf);
        }
        
        internal static string Reseller {
            get => ResourceManager.GetString("Reseller", bf);
        }
        
        internal static string Reset_Custom_Folders {
            get => ResourceManager.GetString("Reset_Custom_Folders", bf);
        }
        
        internal static string Reset_CyberLock_Settings_to_Default {
            get => ResourceManager.GetString("Reset_CyberLock_Settings_to_Default", bf);
        }
        
        internal static string Reset_Registration {
            get => ResourceManager.GetString("Reset_Registration", bf);
        }
        
        internal static string Reset_Whitelist {
            get => ResourceManager.GetString("Reset_Whitelist", bf);
        }
        
        internal static string Resetting_Whitelist {
            get => ResourceManager.GetString("Resetting_Whitelist", bf);
        }
        
        internal static string Restore {
            get => ResourceManager.GetString("Restore", bf);
        }
        
        internal static string Restore_Default_Settings {
            get => ResourceManager.GetString("Restore_Default_Settings", bf);
        }
        
        internal static string Restore_Settings_from_File {
            get => ResourceManager.GetString("Restore_Settings_from_File", bf);
        }
        
        internal static string Restore_Whitelist_from_File {
            get => ResourceManager.GetString("Restore_Whitelist_from_File", bf);
        }
        
        internal static string Rule {
            get => ResourceManager.GetString("Rule", bf);
        }
        
        internal static string Rule_1 {
            get => ResourceManager.GetString("Rule_1", bf);
        }
        
        internal static string Rule_1_Enabled {
            get => ResourceManager.GetString("Rule_1_Enabled", bf);
        }
        
        internal static string Rule_Allowed {
            get => ResourceManager.GetString("Rule_Allowed", bf);
        }
        
        internal static string Rule_Blocked {
            get => ResourceManager.GetString("Rule_Blocked", bf);
        }
        
        internal static string Rule_Disabled {
            get => ResourceManager.GetString("Rule_Disabled", bf);
        }
        
        internal static string Rule_Enabled {
            get => ResourceManager.GetString("Rule_Enabled", bf);
        }
        
        internal static string Rules {
            get => ResourceManager.GetString("Rules", bf);
        }

        internal static string Rules_in_Ruleset {
            get => ResourceManager.GetString("Rules_in_Ruleset", bf);
        }
        
        internal static string Rules_Wizard {
            get => ResourceManager.GetString("Rules_Wizard", bf);
        }
        
        internal static string Ruleset {
            get => ResourceManager.GetString("Ruleset", bf);
        }
        
        internal static string Ruleset_Uploaded {
            get => ResourceManager.GetString("Ruleset_Uploaded", bf);
        }
        
        internal static string Ruleset_with_the_community_ {
            get => ResourceManager.GetString("Ruleset_with_the_Community", bf);
        }
        
        internal static string Rulesets_are_uploaded_and_approved_by_your_CyberLock_Pro_account_email_address_or_product_key__but_this_information_is_not_available_to_other_users_ {
            get => ResourceManager.GetString("Rulesets_are_uploaded_and_approved_by_your_CyberLock_Pro_account_email_address_or" +
                    "_product_key__but_this_information_is_not_available_to_other_users_!", bf);
        }
        
        internal static string Run_file_in_Windows_Sandbox {
            get => ResourceManager.GetString("Run_file_in_Windows_Sandbox", bf);
        }
        
        internal static string Running_web_apps_are_highlighted__which_indicates_what_web_apps_are_keeping_CyberLock_ON_in_Smart_mode_ {
            get => ResourceManager.GetString("Running_web_apps_are_highlighted,_which_indicates_what_web_apps_are_keeping_CyberLoc" +
                    "k_ON_in_Smart_mode!", bf);
        }
        
        internal static string Safe {
            get => ResourceManager.GetString("Safe", bf);
        }
        
        internal static string SAFE_U {
            get => ResourceManager.GetString("SAFE_U", bf);
        }
        
        internal static string Sandbox_L {
            get => ResourceManager.GetString("Sandbox_L", bf);
        }
        
        internal static string SANDBOX_U {
            get => ResourceManager.GetString("SANDBOX_U", bf);
        }
        
        internal static string Sandboxed {
            get => ResourceManager.GetString("Sandboxed", bf);
        }
        
        internal static string Save_L {
            get => ResourceManager.GetString("Save_L", bf);
        }
        
        internal static string Save_Password {
            get => ResourceManager.GetString("Save_Password", bf);
        }
        
        internal static string Save_Ruleset {
            get => ResourceManager.GetString("Save_Ruleset", bf);
        }
        
        internal static string SAVE_U {
            get => ResourceManager.GetString("SAVE_U", bf);
        }
        
        internal static string Saving_Settings {
            get => ResourceManager.GetString("Saving_Settings", bf);
        }
        
        internal static string Saving_Whitelist {
            get => ResourceManager.GetString("Saving_Whitelist", bf);
        }
        
        internal static string scan_engines_or_ElneNor_ {
            get => ResourceManager.GetString("scan_engines_or_ElneNor_", bf);
        }
        
        internal static string Scan_Result {
            get => ResourceManager.GetString("Scan_Result", bf);
        }
        
        internal static string Scanning {
            get => ResourceManager.GetString("Scanning", bf);
        }
        
        internal static string Script {
            get => ResourceManager.GetString("Script", bf);
        }
        
        internal static string Search___ {
            get => ResourceManager.GetString("Search...", bf);
        }
        
        internal static string seconds {
            get => ResourceManager.GetString("seconds", bf);
        }
        
        internal static string Security_Posture_L {
            get => ResourceManager.GetString("Security_Posture_L", bf);
        }
        
        internal static string SECURITY_POSTURE_U {
            get => ResourceManager.GetString("SECURITY_POSTURE_U", bf);
        }
        
        internal static string Select_CyberLock_s_Mode {
            get => ResourceManager.GetString("Select_CyberLock\'s_Mode", bf);
        }
        
        internal static string Select_Language {
            get => ResourceManager.GetString("Select_Language", bf);
        }
        
        internal static string Select_Rule_Type {
            get => ResourceManager.GetString("Select_Rule_Type", bf);
        }
        
        internal static string selected_attack_chains_ {
            get => ResourceManager.GetString("selected_attack_chains", bf);
        }
        
        internal static string selected_command_lines_ {
            get => ResourceManager.GetString("selected_command_lines", bf);
        }
        
        internal static string selected_items_from_the_whitelist_ {
            get => ResourceManager.GetString("selected_items_from_the_whitelist", bf);
        }
        
        internal static string Set_Custom_Folders_to_Default {
            get => ResourceManager.GetString("Set_Custom_Folders_to_Default", bf);
        }
        
        internal static string Set_CyberLock_password {
            get => ResourceManager.GetString("Set_CyberLock_password", bf);
        }
        
        internal static string Set_Password {
            get => ResourceManager.GetString("Set_Password", bf);
        }
        
        internal static string Setting_Defaults {
            get => ResourceManager.GetString("Setting_Defaults", bf);
        }
        
        internal static string SHA_256_hash_ {
            get => ResourceManager.GetString("SHA-256_hash", bf);
        }
        
        internal static string Share_my_Ruleset_with_the_Community {
            get => ResourceManager.GetString("Share_my_Ruleset_with_the_Community", bf);
        }
        
        internal static string Share_Ruleset {
            get => ResourceManager.GetString("Share_Ruleset", bf);
        }
        
        internal static string Share_this_Ruleset {
            get => ResourceManager.GetString("Share_this_Ruleset", bf);
        }
        
        internal static string Share_your_Ruleset_with_the_Community_ {
            get => ResourceManager.GetString("Share_your_Ruleset_with_the_Community!", bf);
        }
        
        internal static string Show_all_Apps_that_connect_to_the_internet {
            get => ResourceManager.GetString("Show_all_Apps_that_connect_to_the_internet", bf);
        }
        
        internal static string Show_all_Whitelisted_Apps {
            get => ResourceManager.GetString("Show_all_Whitelisted_Apps", bf);
        }
    }
}
