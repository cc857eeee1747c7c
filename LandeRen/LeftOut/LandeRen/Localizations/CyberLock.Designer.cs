namespace CyberLock.Localizations {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class CyberLock {

        /// <summary>
        ///   Looks up a localized string similar to Suspicious.
        /// </summary>
        internal static string Suspicious_L {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SUSPICIOUS.
        /// </summary>
        internal static string SUSPICIOUS_U {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Synchronize and backup my settings to the cloud.
        /// </summary>
        internal static string Synchronize_and_backup_my_settings_to_the_cloud {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize and backup my whitelist and settings to the cloud.
        /// </summary>
        internal static string Synchronize_and_backup_my_whitelist_and_settings_to_the_cloud {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Synchronize and backup my whitelist to the cloud.
        /// </summary>
        internal static string Synchronize_and_backup_my_whitelist_to_the_cloud {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Syncing snapshot....
        /// </summary>
        internal static string Syncing_Snapshot {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to system.
        /// </summary>
        internal static string System {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to System Space.
        /// </summary>
        internal static string System_Space {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Take snapshot.
        /// </summary>
        internal static string Take_Snapshot {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Taking snapshot....
        /// </summary>
        internal static string Taking_Snapshot {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Taskeng.exe {0368103C-D183-4AC5-AF41-1DEC97670F81}(S-1-5-18) NT AUTHORITY\System.
        /// </summary>
        internal static string taskeng_exe__0368103C_D183_4AC5_AF41_1DEC97670F81__S_1_5_18_NT_AUTHORITY_System_Service {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temporary email address not allowed!.
        /// </summary>
        internal static string Temporary_email_address_not_allowed_ {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thank you!.
        /// </summary>
        internal static string Thank_you_ {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thank you for choosing CyberLock Pro!.
        /// </summary>
        internal static string Thank_you_for_choosing_CyberLock_Pro_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Thank you for choosing CyberLock Pro!  Your subscription expired on.
        /// </summary>
        internal static string Thank_you_for_choosing_CyberLock_Pro___Your_subscription_expired_on {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The &quot;Automatically allow all software from the Program Files folders&quot; option is currently disabled..
        /// </summary>
        internal static string The__Automatically_allow_all_software_from_the_Program_Files_folders__option_is_currently_disabled_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The &quot;Automatically allow specific critical Windows processes&quot; option is currently disabled..
        /// </summary>
        internal static string The__Automatically_allow_specific_critical_Windows_processes__option_is_currently_disabled_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The computer is not protected in Disable Protection mode..
        /// </summary>
        internal static string The_computer_is_not_protected_in_Disable_Protection_mode_ {
            get {
                return ResourceManager.GetString(df.cfj("", 3), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The computer is not protected in Training mode..
        /// </summary>
        internal static string The_computer_is_not_protected_in_Training_mode_ {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Cuckoo Sandbox Servers are temporarily down... Please try again a little later..
        /// </summary>
        internal static string The_Cuckoo_Sandbox_Servers_are_temporarily_down___Please_try_again_a_little_later_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The digital signature cannot be verified by certificate authorities..
        /// </summary>
        internal static string The_digital_signature_cannot_be_verified_by_certificate_authorities_ {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The digital signature cannot be verified by certificate authorities or CyberLock..
        /// </summary>
        internal static string The_digital_signature_cannot_be_verified_by_certificate_authorities_or_CyberLock_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The digital signature cannot be verified by CyberLock..
        /// </summary>
        internal static string The_digital_signature_cannot_be_verified_by_CyberLock_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The email address.
        /// </summary>
        internal static string The_email_address {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file no longer exists.
        /// </summary>
        internal static string The_file_no_longer_exists_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file submitted for analysis is not a valid file!.
        /// </summary>
        internal static string The_file_submitted_for_analysis_is_not_a_valid_file_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file will be submitted for analysis, but a Remote Desktop session is already running..
        /// </summary>
        internal static string The_file_will_be_submitted_for_analysis__but_a_Remote_Desktop_session_is_already_running_ {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file will be submitted for analysis, but all Remote Desktops are currently busy..
        /// </summary>
        internal static string The_file_will_be_submitted_for_analysis__but_all_Remote_Desktops_are_currently_busy_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file you have selected is not named the default &quot;settings.db&quot;..
        /// </summary>
        internal static string The_file_you_have_selected_is_not_named_the_default__settings_db__ {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The file you have selected is not named the default &quot;whitelist.db&quot;..
        /// </summary>
        internal static string The_file_you_have_selected_is_not_named_the_default__whitelist_db__ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The following item has been successfully restored:.
        /// </summary>
        internal static string The_following_item_has_been_successfully_restored_ {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The rule for the follwoing command line already exists:.
        /// </summary>
        internal static string The_rule_for_the_follwoing_command_line_already_exists_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selected file is not digitally signed..
        /// </summary>
        internal static string The_selected_file_is_not_digitally_signed_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The Silent security posture has the same checks as Relaxed, but it does not display a prompt when a potentially malicious item is blocked..
        /// </summary>
        internal static string The_Silent_security_posture_has_the_same_checks_as_Relaxed__but_it_does_not_display_a_prompt_when_a_potentially_malicious_item_is_blocked_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The User Friendly Computer Lock.
        /// </summary>
        internal static string The_User_Friendly_Computer_Lock {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The Web Management Console is not available in the trial version of CyberLock.
        /// </summary>
        internal static string The_Web_Management_Console_is_not_available_in_the_trial_version_of_CyberLock_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Web Management Console is not yet available for users with Product Keys, but it will be soon!.
        /// </summary>
        internal static string The_Web_Management_Console_is_not_yet_available_for_users_with_Product_Keys__but_it_will_be_soon_ {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The WhitelistCloud options are highly flexible, and you can configure WhitelistCloud and its firewall component to your liking..
        /// </summary>
        internal static string The_WhitelistCloud_options_are_highly_flexible_and_you_can_configure_WhitelistCloud_and_its_firewall_component_to_your_liking_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Then, enter your email address and password below..
        /// </summary>
        internal static string then_enter_your_email_address_and_password_below_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are.
        /// </summary>
        internal static string There_are {
            get {
                return ResourceManager.GetString(df.cfj("", 2), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There are many checks that are performed while in this security posture, including, but not limited to: .
        /// </summary>
        internal static string There_are_many_checks_that_are_performed_while_in_this_security_posture__including__but_not_limited_to__ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There are usually a handful of files that WhitelistCloud is unable to determine to be safe during the scan..
        /// </summary>
        internal static string There_are_usually_a_handful_of_files_that_WhitelistCloud_is_unable_to_determine_to_be_safe_during_the_scan_ {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There is an issue with the digital signature that is signed by.
        /// </summary>
        internal static string There_is_an_issue_with_the_digital_signature_that_is_signed_by {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to There is only one thing to keep in mind when using CyberLock... .
        /// </summary>
        internal static string There_is_only_one_thing_to_keep_in_mind_when_using_CyberLock___ {
            get {
                return ResourceManager.GetString(df.cfj("", 5), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This digital signature is not verified, but it is signed by.
        /// </summary>
        internal static string This_digital_signature_is_not_verified__but_it_is_signed_by {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This digital signature is valid, verified, and signed by Microsoft Corporation..
        /// </summary>
        internal static string This_digital_signature_is_valid__verified_and_signed_by_Microsoft_Corporation_ {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This digital signature is verified and signed by.
        /// </summary>
        internal static string This_digital_signature_is_verified_and_signed_by {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This feature is only available in CyberLock Pro!.
        /// </summary>
        internal static string This_feature_is_only_available_in_CyberLock_Pro_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This file can be Allowed...The scanned file is too large to upload to WhitelistCloud, but ElneNor believes this file to be Safe!.
        /// </summary>
        internal static string This_file_can_be_Allowed___The_scanned_file_is_too_large_to_upload_to_WhitelistCloud__but_ElneNor_believes_this_file_to_be_Safe_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This file can be Allowed...WhitelistCloud and ElneNor both believe this file to be Safe!.
        /// </summary>
        internal static string This_file_can_be_Allowed___WhitelistCloud_and_ElneNor_both_believe_this_file_to_be_Safe_ {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }
    }
}
