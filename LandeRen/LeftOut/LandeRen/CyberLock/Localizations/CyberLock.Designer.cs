namespace CyberLock.Localizations {
    using System;
    
    
    internal partial class CyberLock {
        
        internal static string Likewise__if_no_web_apps_are_running__there_is_no_reason_to_lock_the_computer__so_CyberLock_automatically_toggles_to_OFF_so_that_it_can_automatically_and_safely_build_the_whitelist_while_the_computer_is_not_at_risk_ {
            get {
                return ResourceManager.GetString("Likewise, if no web apps are running, there is no reason to lock the computer, so " +
                        "CyberLock automatically toggles to OFF so that it can automatically and safely bu" +
                        "ild the whitelist while the computer is not at risk.", bqm);
            }
        }
        
        internal static string Local_L {
            get {
                return ResourceManager.GetString("Local:", bqm);
            }
        }
        
        internal static string LOCAL_U {
            get {
                return ResourceManager.GetString("LOCAL:", bqm);
            }
        }
        
        internal static string LOCKED_U {
            get {
                return ResourceManager.GetString("LOCKED:", bqm);
            }
        }
        
        internal static string Login_to_the_Web_Management_Console {
            get {
                return ResourceManager.GetString("Login to the Web Management Console", bqm);
            }
        }
        
        internal static string Lowering_the_security_posture_from_the_default_Aggressive_security_posture_will_reduce_the_frequency_of_unnecessary_blocks_ {
            get {
                return ResourceManager.GetString("Lowering the security posture from the default Aggressive security posture will re" +
                        "duce the frequency of unnecessary blocks.", bqm);
            }
        }
        
        internal static string Machine_ID {
            get {
                return ResourceManager.GetString("Machine ID:", bqm);
            }
        }
        
        internal static string Machine_ID_ {
            get {
                return ResourceManager.GetString("Machine ID", bqm);
            }
        }
        
        internal static string Machine_Learning___SiriusGPT_and_Anti_Exploit_Settings {
            get {
                return ResourceManager.GetString("Machine Learning -> SiriusGPT and Anti-Exploit Settings", bqm);
            }
        }
        
        internal static string Machine_Learning___ElneNor_and_Anti_Exploit_Settings {
            get {
                return ResourceManager.GetString("Machine Learning -> ElneNor and Anti-Exploit Settings", bqm);
            }
        }
        
        internal static string Machine_Name {
            get {
                return ResourceManager.GetString("Machine Name:", bqm);
            }
        }
        
        internal static string Machine_Name_ {
            get {
                return ResourceManager.GetString("Machine Name:", bqm);
            }
        }
        
        internal static string Management_Console {
            get {
                return ResourceManager.GetString("Management Console", bqm);
            }
        }
        
        internal static string Manual_toggling_is_not_available {
            get {
                return ResourceManager.GetString("Manual toggling is not available", bqm);
            }
        }
        
        internal static string Maximum_file_upload_size {
            get {
                return ResourceManager.GetString("Maximum file upload size", bqm);
            }
        }
        
        internal static string Maximum_number_of_seats_reached_ {
            get {
                return ResourceManager.GetString("Maximum number of seats reached.", bqm);
            }
        }
        
        internal static string MB {
            get {
                return ResourceManager.GetString("MB", bqm);
            }
        }
        
        internal static string Message {
            get {
                return ResourceManager.GetString("Message:", bqm);
            }
        }
        
        internal static string minutes_if_CyberLock_is_off {
            get {
                return ResourceManager.GetString("minutes if CyberLock is off", bqm);
            }
        }
        
        internal static string minutes_of_system_Idle {
            get {
                return ResourceManager.GetString("minutes of system Idle", bqm);
            }
        }
        
        internal static string Mode {
            get {
                return ResourceManager.GetString("Mode", bqm);
            }
        }
        
        internal static string Moderate__Deny_Critical___Allow_Non_Critical_ {
            get {
                return ResourceManager.GetString("Moderate - Deny Critical & Allow Non-Critical", bqm);
            }
        }
        
        internal static string Moderate_L {
            get {
                return ResourceManager.GetString("Moderate:", bqm);
            }
        }
        
        internal static string MODERATE_U {
            get {
                return ResourceManager.GetString("MODERATE:", bqm);
            }
        }
        
        internal static string More_Details {
            get {
                return ResourceManager.GetString("More Details", bqm);
            }
        }
        
        internal static string More_info {
            get {
                return ResourceManager.GetString("More info", bqm);
            }
        }
        
        internal static string Move_CyberLock_Desktop_Gadget {
            get {
                return ResourceManager.GetString("Move CyberLock Desktop Gadget", bqm);
            }
        }
        
        internal static string Move_Desktop_Shield {
            get {
                return ResourceManager.GetString("Move Desktop Shield", bqm);
            }
        }
        
        internal static string My_Computer {
            get {
                return ResourceManager.GetString("My Computer", bqm);
            }
        }
        
        internal static string My_Rulesets {
            get {
                return ResourceManager.GetString("My Rulesets", bqm);
            }
        }
        
        internal static string New_password_set_ {
            get {
                return ResourceManager.GetString("New password set!", bqm);
            }
        }
        
        internal static string Next_L {
            get {
                return ResourceManager.GetString("Next:", bqm);
            }
        }
        
        internal static string NEXT_U {
            get {
                return ResourceManager.GetString("NEXT:", bqm);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", bqm);
            }
        }
        
        internal static string No_analysis_report_available_ {
            get {
                return ResourceManager.GetString("No analysis report available...", bqm);
            }
        }
        
        internal static string No_Connection {
            get {
                return ResourceManager.GetString("No Connection", bqm);
            }
        }
        
        internal static string Not_Available {
            get {
                return ResourceManager.GetString("Not Available", bqm);
            }
        }
        
        internal static string Not_Safe {
            get {
                return ResourceManager.GetString("Not Safe:", bqm);
            }
        }
        
        internal static string Not_Safe_items_detected_ {
            get {
                return ResourceManager.GetString("Not Safe items detected!", bqm);
            }
        }
        
        internal static string Not_Safe_or_Unknown {
            get {
                return ResourceManager.GetString("Not Safe or Unknown", bqm);
            }
        }
        
        internal static string NOT_SAFE_U {
            get {
                return ResourceManager.GetString("NOT SAFE:", bqm);
            }
        }
        
        internal static string Not_Signed {
            get {
                return ResourceManager.GetString("Not Signed", bqm);
            }
        }
        
        internal static string Not_signed_ {
            get {
                return ResourceManager.GetString("Not signed...", bqm);
            }
        }
        
        internal static string Notify_me_after {
            get {
                return ResourceManager.GetString("Notify me after", bqm);
            }
        }
        
        internal static string Notify_me_when_a_new_version_of_CyberLock_is_released {
            get {
                return ResourceManager.GetString("Notify me when a new version of CyberLock is released", bqm);
            }
        }
        
        internal static string Notify_me_when_new_Not_Safe_items_are_detected_on_scans {
            get {
                return ResourceManager.GetString("Notify me when new Not Safe items are detected on scans", bqm);
            }
        }
        
        internal static string Now_why_on_earth_would_you_want_to_upload_that_many_rules_ {
            get {
                return ResourceManager.GetString("Now why on earth would you want to upload that many rules?", bqm);
            }
        }
        
        internal static string Off {
            get {
                return ResourceManager.GetString("Off", bqm);
            }
        }
        
        internal static string OFF_Mode__Unlocked____Your_computer_is_unlocked__and_CyberLock_is_learning_which_programs_to_allow_so_it_will_not_block_them_once_CyberLock_locks_your_computer_ {
            get {
                return ResourceManager.GetString("OFF Mode (Unlocked) - Your computer is unlocked, and CyberLock is learning which p" +
                        "rograms to allow, so it will not block them once CyberLock locks your computer." +
                        "", bqm);
            }
        }
        
        internal static string Offline_Mode {
            get {
                return ResourceManager.GetString("Offline Mode", bqm);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", bqm);
            }
        }
        
        internal static string On {
            get {
                return ResourceManager.GetString("On", bqm);
            }
        }
        
        internal static string ON_Mode__Locked____Your_computer_is_locked_and_you_are_protected_ {
            get {
                return ResourceManager.GetString("ON Mode (Locked) - Your computer is locked, and you are protected!", bqm);
            }
        }
        
        internal static string On_Premise_Cuckoo_Sandbox_Server {
            get {
                return ResourceManager.GetString("On Premise Cuckoo Sandbox Server", bqm);
            }
        }
        
        internal static string On_Premise_Web_Management_Console {
            get {
                return ResourceManager.GetString("On Premise Web Management Console", bqm);
            }
        }
        
        internal static string On_Premise_Web_Management_Console_Registration {
            get {
                return ResourceManager.GetString("On-Premise Web Management Console Registration", bqm);
            }
        }
        
        internal static string Once_activated__CyberLock_will_only_allow_software_that_is_in_your_whitelist_snapshot__unless_you_choose_to_allow_additional_software_ {
            get {
                return ResourceManager.GetString("Once activated, CyberLock will only allow software that is in your whitelist snaps" +
                        "hot (unless you choose to allow additional software).", bqm);
            }
        }
        
        internal static string Once_all_of_the_files_are_known_to_be_Safe__you_will_then_be_constantly_aware_that_only_Safe_files_are_running_on_your_system_at_any_given_time_ {
            get {
                return ResourceManager.GetString("Once all of the files are known to be Safe, you will then be constantly aware th" +
                        "at only Safe files are running on your system at any given time.", bqm);
            }
        }
        
        internal static string Once_an_item_that_is_not_well_known_but_verified_as_Safe__the_firewall_rules_are_automatically_removed_ {
            get {
                return ResourceManager.GetString("Once an item that is not well known but verified as Safe, the firewall rules are" +
                        " automatically removed.", bqm);
            }
        }
        
        internal static string Only_executable_files_can_be_uploaded {
            get {
                return ResourceManager.GetString("Only executable files can be uploaded", bqm);
            }
        }
        
        internal static string Only_executable_files_can_be_uploaded_for_blacklist_scanning_or_sandboxing_ {
            get {
                return ResourceManager.GetString("Only executable files can be uploaded for blacklist scanning or sandboxing.", bqm);
            }
        }
        
        internal static string Open_with {
            get {
                return ResourceManager.GetString("Open with...", bqm);
            }
        }
        
        internal static string or_uncheck_the_Digital_Signature_file_insight_box_on_the_previous_screen_ {
            get {
                return ResourceManager.GetString("or uncheck the Digital Signature file insight box on the previous screen...", bqm);
            }
        }
        
        internal static string Otherwise__if_CyberLock_blocks_something_out_of_the_blue__then_just_ignore_it_and_assume_it_was_a_virus_ {
            get {
                return ResourceManager.GetString("Otherwise, if CyberLock blocks something out of the blue, then just ignore it and " +
                        "assume it was a virus...", bqm);
            }
        }
        
        internal static string Outbound {
            get {
                return ResourceManager.GetString("Outbound", bqm);
            }
        }
        
        internal static string Outbound_FW_Rule {
            get {
                return ResourceManager.GetString("Outbound FW Rule", bqm);
            }
        }
        
        internal static string Override_CyberLock_s_Custom_Folders_Settings {
            get {
                return ResourceManager.GetString("Override CyberLock\'s Custom Folders Settings", bqm);
            }
        }
        
        internal static string Override_ElneNor_if_the_WhitelistCloud_Scan_is_Safe {
            get {
                return ResourceManager.GetString("Override ElneNor if the WhitelistCloud Scan is Safe", bqm);
            }
        }
        
        internal static string Override_ElneNor_with_the_WhitelistCloud_Scan_ {
            get {
                return ResourceManager.GetString("Override ElneNor with the WhitelistCloud Scan", bqm);
            }
        }
    }
}
