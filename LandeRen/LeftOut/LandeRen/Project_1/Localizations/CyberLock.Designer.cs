namespace CyberLock.Localizations
{
    using System;

    internal partial class CyberLock
    {
        internal static string Please_select_the_Ruleset_that_you_would_like_to_share_below_and_click_the_Share_this_Ruleset_button_ {
            get {
                return ResourceManager.GetString("Please select the Ruleset that you would like to share below and click the <<Share this" +
                        " Ruleset>> button.", bqm);
            }
        }
        
        internal static string Please_select_the_web_apps_that_will_toggle_CyberLock_ON_and_OFF_in_Smart_Mode_ {
            get {
                return ResourceManager.GetString("Please select the web apps that will toggle CyberLock ON and OFF in Smart Mode.", bqm);
            }
        }
        
        internal static string Please_start_your_web_browser_or_email {
            get {
                return ResourceManager.GetString("Please start your web browser or email,", bqm);
            }
        }
        
        internal static string Please_wait_for_the_analysis_to_complete_so_that_a_recommendation_can_be_made_ {
            get {
                return ResourceManager.GetString("Please wait for the analysis to complete so that a recommendation can be made.", bqm);
            }
        }
        
        internal static string Please_wait_until_the_scan_is_finished_then_try_again_ {
            get {
                return ResourceManager.GetString("Please wait until the scan is finished, then try again.", bqm);
            }
        }
        
        internal static string Previous_L {
            get {
                return ResourceManager.GetString("Previous", bqm);
            }
        }
        
        internal static string PREVIOUS_U {
            get {
                return ResourceManager.GetString("PREVIOUS", bqm);
            }
        }
        
        internal static string Process {
            get {
                return ResourceManager.GetString("Process", bqm);
            }
        }
        
        internal static string Process_hash_ {
            get {
                return ResourceManager.GetString("Process hash:", bqm);
            }
        }
        
        internal static string Process_Path {
            get {
                return ResourceManager.GetString("Process_Path", bqm);
            }
        }
        
        internal static string Process_path_ {
            get {
                return ResourceManager.GetString("Process path:", bqm);
            }
        }
        
        internal static string ProcessPath {
            get {
                return ResourceManager.GetString("ProcessPath", bqm);
            }
        }
        
        internal static string Protected_Vulnerable_Application__Anti_Exploit_ {
            get {
                return ResourceManager.GetString("Protected Vulnerable Application (Anti-Exploit)", bqm);
            }
        }
        
        internal static string Protected_Web_Application {
            get {
                return ResourceManager.GetString("Protected Web Application", bqm);
            }
        }
        
        internal static string Proxy_Port {
            get {
                return ResourceManager.GetString("Proxy Port:", bqm);
            }
        }
        
        internal static string Proxy_Server {
            get {
                return ResourceManager.GetString("Proxy Server:", bqm);
            }
        }
        
        internal static string Proxy_Type {
            get {
                return ResourceManager.GetString("Proxy Type:", bqm);
            }
        }
        
        internal static string Publisher_ {
            get {
                return ResourceManager.GetString("Publisher:", bqm);
            }
        }
        
        internal static string Publisher__Not_signed_ {
            get {
                return ResourceManager.GetString("Publisher: Not signed.", bqm);
            }
        }
        
        internal static string Purchase_a_License_Online {
            get {
                return ResourceManager.GetString("Purchase a License Online", bqm);
            }
        }
        
        internal static string Purchase_Additional {
            get {
                return ResourceManager.GetString("Purchase Additional", bqm);
            }
        }
        
        internal static string Quarantine {
            get {
                return ResourceManager.GetString("Quarantine", bqm);
            }
        }
        
        internal static string QUARANTINE_U {
            get {
                return ResourceManager.GetString("QUARANTINE", bqm);
            }
        }
        
        internal static string Quarantined {
            get {
                return ResourceManager.GetString("Quarantined", bqm);
            }
        }
        
        internal static string Quarantined_items_cannot_be_whitelisted_ {
            get {
                return ResourceManager.GetString("Quarantined items cannot be whitelisted.", bqm);
            }
        }
        
        internal static string Rather__the_item_is_not_known_to_be_Safe_ {
            get {
                return ResourceManager.GetString("Rather, the item is not known to be Safe.", bqm);
            }
        }
        
        internal static string Reactivate_CyberLock_ {
            get {
                return ResourceManager.GetString("Reactivate CyberLock.", bqm);
            }
        }
        
        internal static string Recommended {
            get {
                return ResourceManager.GetString("Recommended", bqm);
            }
        }
        
        internal static string Red {
            get {
                return ResourceManager.GetString("Red", bqm);
            }
        }
        
        internal static string Red_Equals_Blocked___Quarantined {
            get {
                return ResourceManager.GetString("Red Equals Blocked & Quarantined.", bqm);
            }
        }
        
        internal static string Red_Equals_System_File {
            get {
                return ResourceManager.GetString("Red Equals System File.", bqm);
            }
        }
        
        internal static string Red_pill {
            get {
                return ResourceManager.GetString("Red pill", bqm);
            }
        }
        
        internal static string Register {
            get {
                return ResourceManager.GetString("Register", bqm);
            }
        }
        
        internal static string Register_CyberLock_Free {
            get {
                return ResourceManager.GetString("Register CyberLock Free", bqm);
            }
        }
        
        internal static string Register_CyberLock_Pro {
            get {
                return ResourceManager.GetString("Register CyberLock Pro", bqm);
            }
        }
        
        internal static string Register_CyberLock_Trial {
            get {
                return ResourceManager.GetString("Register CyberLock Trial", bqm);
            }
        }
        
        internal static string Registration {
            get {
                return ResourceManager.GetString("Registration", bqm);
            }
        }
        
        internal static string Registration_Confirmed {
            get {
                return ResourceManager.GetString("Registration Confirmed", bqm);
            }
        }
        
        internal static string Registration_Confirmed_ {
            get {
                return ResourceManager.GetString("Registration Confirmed!", bqm);
            }
        }
        
        internal static string Registration_Error_ {
            get {
                return ResourceManager.GetString("Registration Error!", bqm);
            }
        }
        
        internal static string Relaxed__Allow_by_Default_ {
            get {
                return ResourceManager.GetString("Relaxed (Allow by Default)", bqm);
            }
        }
        
        internal static string Relaxed_L {
            get {
                return ResourceManager.GetString("Relaxed", bqm);
            }
        }
        
        internal static string RELAXED_U {
            get {
                return ResourceManager.GetString("RELAXED", bqm);
            }
        }
        
        internal static string Remember__a_Not_Safe_Scan_Result_does_not_necessarily_indicate_an_item_is_malicious_ {
            get {
                return ResourceManager.GetString("Remember: a \"Not Safe\" Scan Result does not necessarily indicate an item is malicious" +
                        ".", bqm);
            }
        }
        
        internal static string Report_False_Positive {
            get {
                return ResourceManager.GetString("Report False Positive", bqm);
            }
        }
        
        internal static string Request_Error {
            get {
                return ResourceManager.GetString("Request Error", bqm);
            }
        }
        
        internal static string Request_Submitted {
            get {
                return ResourceManager.GetString("Request Submitted", bqm);
            }
        }
        
        internal static string Require_admin_approval_before_letting_the_user_allow_new__non_whitelisted_files__disables_left_click_of_CyberLock_ {
            get {
                return ResourceManager.GetString("Require admin approval before letting the user allow new \"non-whitelisted files\" (disables left-click of C" +
                        "yberLock).", bqm);
            }
        }
        
        internal static string Require_captcha_on_exit_if_a_CyberLock_password_is_not_set {
            get {
                return ResourceManager.GetString("Require captcha on exit if a CyberLock password is not set", bqm);
            }
        }
        
        internal static string Require_password_to_login_to_the_Web_Management_Console {
            get {
                return ResourceManager.GetString("Require password to login to the Web Management Console", bqm);
            }
        }
        
        internal static string Reseller {
            get {
                return ResourceManager.GetString("Reseller", bqm);
            }
        }
        
        internal static string Reset_Custom_Folders {
            get {
                return ResourceManager.GetString("Reset Custom Folders", bqm);
            }
        }
        
        internal static string Reset_CyberLock_Settings_to_Default {
            get {
                return ResourceManager.GetString("Reset CyberLock Settings to Default", bqm);
            }
        }
        
        internal static string Reset_Registration {
            get {
                return ResourceManager.GetString("Reset Registration", bqm);
            }
        }
        
        internal static string Reset_Whitelist {
            get {
                return ResourceManager.GetString("Reset Whitelist", bqm);
            }
        }
        
        internal static string Resetting_Whitelist {
            get {
                return ResourceManager.GetString("Resetting Whitelist", bqm);
            }
        }
        
        internal static string Restore {
            get {
                return ResourceManager.GetString("Restore", bqm);
            }
        }
        
        internal static string Restore_Default_Settings {
            get {
                return ResourceManager.GetString("Restore Default Settings", bqm);
            }
        }
        
        internal static string Restore_Settings_from_File {
            get {
                return ResourceManager.GetString("Restore Settings from File...", bqm);
            }
        }
        
        internal static string Restore_Whitelist_from_File {
            get {
                return ResourceManager.GetString("Restore Whitelist from File", bqm);
            }
        }
        
        internal static string Rule {
            get {
                return ResourceManager.GetString("Rule", bqm);
            }
        }
        
        internal static string Rule_1 {
            get {
                return ResourceManager.GetString("Rule 1", bqm);
            }
        }
        
        internal static string Rule_1_Enabled {
            get {
                return ResourceManager.GetString("Rule 1 Enabled", bqm);
            }
        }
        
        internal static string Rule_Allowed {
            get {
                return ResourceManager.GetString("Rule Allowed", bqm);
            }
        }
        
        internal static string Rule_Blocked {
            get {
                return ResourceManager.GetString("Rule Blocked", bqm);
            }
        }
        
        internal static string Rule_Disabled {
            get {
                return ResourceManager.GetString("Rule Disabled", bqm);
            }
        }
        
        internal static string Rule_Enabled {
            get {
                return ResourceManager.GetString("Rule Enabled", bqm);
            }
        }
        
        internal static string Rules {
            get {
                return ResourceManager.GetString("Rules", bqm);
            }
        }
        
        internal static string Rules_in_Ruleset {
            get {
                return ResourceManager.GetString("Rules in Ruleset", bqm);
            }
        }
        
        internal static string Rules_Wizard {
            get {
                return ResourceManager.GetString("Rules Wizard", bqm);
            }
        }
        
        internal static string Ruleset {
            get {
                return ResourceManager.GetString("Ruleset", bqm);
            }
        }
        
        internal static string Ruleset_Uploaded {
            get {
                return ResourceManager.GetString("Ruleset Uploaded", bqm);
            }
        }
        
        internal static string Ruleset_with_the_community_ {
            get {
                return ResourceManager.GetString("Ruleset with the community.", bqm);
            }
        }
        
        internal static string Rulesets_are_uploaded_and_approved_by_your_CyberLock_Pro_account_email_address_or_product_key__but_this_information_is_not_available_to_other_users_ {
            get {
                return ResourceManager.GetString("Rulesets are uploaded and approved by your CyberLock Pro account email address or product key (" +
                        "but this information is not available to other users).", bqm);
            }
        }
        
        internal static string Run_file_in_Windows_Sandbox {
            get {
                return ResourceManager.GetString("Run file in Windows Sandbox", bqm);
            }
        }
        
        internal static string Running_web_apps_are_highlighted__which_indicates_what_web_apps_are_keeping_CyberLock_ON_in_Smart_mode_ {
            get {
                return ResourceManager.GetString("Running web apps are highlighted (which indicates what web apps are keeping CyberLock ON in Sma" +
                        "rt mode).", bqm);
            }
        }
        
        internal static string Safe {
            get {
                return ResourceManager.GetString("Safe", bqm);
            }
        }
        
        internal static string SAFE_U {
            get {
                return ResourceManager.GetString("SAFE", bqm);
            }
        }
        
        internal static string Sandbox_L {
            get {
                return ResourceManager.GetString("Sandbox", bqm);
            }
        }
        
        internal static string SANDBOX_U {
            get {
                return ResourceManager.GetString("SANDBOX", bqm);
            }
        }
        
        internal static string Sandboxed {
            get {
                return ResourceManager.GetString("Sandboxed", bqm);
            }
        }
        
        internal static string Save_L {
            get {
                return ResourceManager.GetString("Save", bqm);
            }
        }
        
        internal static string Save_Password {
            get {
                return ResourceManager.GetString("Save Password", bqm);
            }
        }
        
        internal static string Save_Ruleset {
            get {
                return ResourceManager.GetString("Save Ruleset", bqm);
            }
        }
        
        internal static string SAVE_U {
            get {
                return ResourceManager.GetString("SAVE", bqm);
            }
        }
        
        internal static string Saving_Settings {
            get {
                return ResourceManager.GetString("Saving Settings", bqm);
            }
        }
        
        internal static string Saving_Whitelist {
            get {
                return ResourceManager.GetString("Saving Whitelist", bqm);
            }
        }
    }
}
