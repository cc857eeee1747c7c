namespace CyberLock.Localizations {
    using System;
    
    
    internal partial class CyberLock {
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to support CyberLock and help us buy more servers?.
        /// </summary>
        internal static string Would_you_like_to_support_CyberLock_and_help_us_buy_more_servers_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_support_CyberLock_and_help_us_buy_more_servers_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like to turn CyberLock OFF?.
        /// </summary>
        internal static string Would_you_like_to_turn_CyberLock_OFF_ {
            get {
                return ResourceManager.GetString("Would_you_like_to_turn_CyberLock_OFF_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Would you like try to activate your trial now?.
        /// </summary>
        internal static string Would_you_like_try_to_activate_your_trial_now_ {
            get {
                return ResourceManager.GetString("Would_you_like_try_to_activate_your_trial_now_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yes.
        /// </summary>
        internal static string Yes {
            get {
                return ResourceManager.GetString("Yes", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are currently registered, with an expiration date of ....
        /// </summary>
        internal static string You_are_currently_registered__with_an_expiration_date_of {
            get {
                return ResourceManager.GetString("You_are_currently_registered__with_an_expiration_date_of", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are currently running CyberLock free, non commercial home edition..
        /// </summary>
        internal static string You_are_currently_running_CyberLock_free__non_commercial_home_edition_ {
            get {
                return ResourceManager.GetString("You_are_currently_running_CyberLock_free__non_commercial_home_edition_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are currently running CyberLock Pro Trial.
        /// </summary>
        internal static string You_are_currently_running_CyberLock_Pro_Trial_ {
            get {
                return ResourceManager.GetString("You_are_currently_running_CyberLock_Pro_Trial_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are currently running the free, non commercial home edition of CyberLock, so most of the settings are disabled..
        /// </summary>
        internal static string You_are_currently_running_the_free__non_commercial_home_edition_of_CyberLock__so_most_of_the_settings_are_disabled_ {
            get {
                return ResourceManager.GetString("You_are_currently_running_the_free__non_commercial_home_edition_of_CyberLock__so_most_of_t" +
                        "he_settings_are_disabled_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are now using an On-Premise Web Management Console.
        /// </summary>
        internal static string You_are_now_using_an_On_Premise_Web_Management_Console_ {
            get {
                return ResourceManager.GetString("You_are_now_using_an_On_Premise_Web_Management_Console_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are now using the CyberLock Web Management Console.
        /// </summary>
        internal static string You_are_now_using_the_CyberLock_Web_Management_Console_ {
            get {
                return ResourceManager.GetString("You_are_now_using_the_CyberLock_Web_Management_Console_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are running the latest CyberLock version!.
        /// </summary>
        internal static string You_are_running_the_latest_CyberLock_ {
            get {
                return ResourceManager.GetString("You_are_running_the_latest_CyberLock_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can also change to this mode if you need to install or allow additional software ..
        /// </summary>
        internal static string You_can_also_change_to_this_mode_if_you_need_to_install_or_allow_additional_software_ {
            get {
                return ResourceManager.GetString("You_can_also_change_to_this_mode_if_you_need_to_install_or_allow_additional_software_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can also create firewall rules for Safe items , simply by clicking the Inbound or Outbound checkboxes in the WhitelistCloud settings tab!.
        /// </summary>
        internal static string You_can_also_create_firewall_rules_for_Safe_items__simply_by_clicking_the_Inbound_or_Outbound_checkboxes_in_the_WhitelistCloud_settings_tab_ {
            get {
                return ResourceManager.GetString("You_can_also_create_firewall_rules_for_Safe_items__simply_by_clicking_the_Inbound_or_O" +
                        "utbound_checkboxes_in_the_WhitelistCloud_settings_tab_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can also left click on CyberLock to switch to OFF Mode to allow additional software ..
        /// </summary>
        internal static string You_can_also_left_click_on_CyberLock_to_switch_to_OFF_Mode_to_allow_additional_software_ {
            get {
                return ResourceManager.GetString("You_can_also_left_click_on_CyberLock_to_switch_to_OFF_Mode_to_allow_additional_software_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can also right click on CyberLock for more options ..
        /// </summary>
        internal static string You_can_also_right_click_on_CyberLock_for_more_options_ {
            get {
                return ResourceManager.GetString("You_can_also_right_click_on_CyberLock_for_more_options_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can also scan a file simply by dragging and dropping it to CyberLock.
        /// </summary>
        internal static string You_can_also_scan_a_file_simply_by_dragging_and_dropping_it_to_CyberLock_ {
            get {
                return ResourceManager.GetString("You_can_also_scan_a_file_simply_by_dragging_and_dropping_it_to_CyberLock_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can change this option in Settings -&gt; Web Management..
        /// </summary>
        internal static string You_can_change_this_option_in_Settings___Web_Management_ {
            get {
                return ResourceManager.GetString("You_can_change_this_option_in_Settings___Web_Management_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can right click on the CyberLock Desktop Shield Gadget at the bottom right of your screen to change to a different mode at anytime..
        /// </summary>
        internal static string You_can_right_click_on_the_CyberLock_desktop_shield_gadget_at_the_bottom_right_of_your_screen_to_change_to_a_different_mode_at_anytime_ {
            get {
                return ResourceManager.GetString("You_can_right_click_on_the_CyberLock_desktop_shield_gadget_at_the_bottom_right_of_your_s" +
                        "creen_to_change_to_a_different_mode_at_anytime_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You can temporarily allow this item by clicking Allow.
        /// </summary>
        internal static string You_can_temporarily_allow_this_item_by_clicking_Allow_ {
            get {
                return ResourceManager.GetString("You_can_temporarily_allow_this_item_by_clicking_Allow_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have completed the CyberLock Rules Wizard!.
        /// </summary>
        internal static string You_have_completed_the_CyberLock_Rules_Wizard_ {
            get {
                return ResourceManager.GetString("You_have_completed_the_CyberLock_Rules_Wizard_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have reached the maximum number of seats for your license..
        /// </summary>
        internal static string You_have_reached_the_maximum_number_of_seats_for_your_license_ {
            get {
                return ResourceManager.GetString("You_have_reached_the_maximum_number_of_seats_for_your_license_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You will then be continually aware that only Safe files are running on your system at any given time, as indicated by the white colored WC icon at the bottom right, by the clock!.
        /// </summary>
        internal static string You_will_then_be_continually_aware_that_only_Safe_files_are_running_on_your_system_at_any_given_time__as_indicated_by_the_white_colored_WC_icon_at_the_bottom_right__by_the_clock_ {
            get {
                return ResourceManager.GetString("You_will_then_be_continually_aware_that_only_Safe_files_are_running_on_your_system_at_a" +
                        "ny_given_time__as_indicated_by_the_white_colored_WC_icon_at_the_bottom_right__by" +
                        "_the_clock_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your computer is NOT protected in this mode!.
        /// </summary>
        internal static string Your_computer_is_NOT_protected_in_this_mode_ {
            get {
                return ResourceManager.GetString("Your_computer_is_NOT_protected_in_this_mode_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your computer is partially protected in this mode!.
        /// </summary>
        internal static string Your_computer_is_partially_protected_in_this_mode_ {
            get {
                return ResourceManager.GetString("Your_computer_is_partially_protected_in_this_mode_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your computer will not be protected with CyberLock unless you register the Free or Pro version!.
        /// </summary>
        internal static string Your_computer_will_not_be_protected_with_CyberLock_unless_you_register_the_Free_or_Pro_Version_ {
            get {
                return ResourceManager.GetString("Your_computer_will_not_be_protected_with_CyberLock_unless_you_register_the_Free_or_Pro_V" +
                        "ersion_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your computer will not be protected with CyberLock unless you register the Trial or Pro version!.
        /// </summary>
        internal static string Your_computer_will_not_be_protected_with_CyberLock_unless_you_register_the_Trial_or_Pro_Version_ {
            get {
                return ResourceManager.GetString("Your_computer_will_not_be_protected_with_CyberLock_unless_you_register_the_Trial_or_Pro_V" +
                        "ersion_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your current whitelist snapshot will be deleted and you will need to train CyberLock again. - Are you sure?.
        /// </summary>
        internal static string Your_current_whitelist_snapshot_will_be_deleted_and_you_will_need_to_train_CyberLock_again___Are_you_sure_ {
            get {
                return ResourceManager.GetString("Your_current_whitelist_snapshot_will_be_deleted_and_you_will_need_to_train_CyberLock_again" +
                        "___Are_you_sure_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your CyberLock subscription will expire on.
        /// </summary>
        internal static string Your_CyberLock_subscription_will_expire_on {
            get {
                return ResourceManager.GetString("Your_CyberLock_subscription_will_expire_on", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your CyberLock Trial has expired!.
        /// </summary>
        internal static string Your_CyberLock_Trial_has_expired_ {
            get {
                return ResourceManager.GetString("Your_CyberLock_Trial_has_expired_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your registration has expired!.
        /// </summary>
        internal static string Your_registration_has_expired_ {
            get {
                return ResourceManager.GetString("Your_registration_has_expired_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your registration password is not currently stored. Please confirm your registration to access this feature.
        /// </summary>
        internal static string Your_registration_password_is_not_currently_stored__Please_confirm_your_registration_to_access_this_feature_ {
            get {
                return ResourceManager.GetString("Your_registration_password_is_not_currently_stored__Please_confirm_your_registration_t" +
                        "o_access_this_feature_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your registration password is not currently stored. Please confirm your registration to start CyberLock..
        /// </summary>
        internal static string Your_registration_password_is_not_currently_stored__Please_confirm_your_registration_to_start_CyberLock_ {
            get {
                return ResourceManager.GetString("Your_registration_password_is_not_currently_stored__Please_confirm_your_registration_t" +
                        "o_start_CyberLock_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your rules will be uploaded for everyone to use, once they are approved.
        /// </summary>
        internal static string Your_rules_will_be_uploaded_for_everyone_to_use__once_they_are_approved_ {
            get {
                return ResourceManager.GetString("Your_rules_will_be_uploaded_for_everyone_to_use__once_they_are_approved_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your ruleset has been submitted for approval and should be available to the community soon!.
        /// </summary>
        internal static string Your_ruleset_has_been_submitted_for_approval_and_should_be_available_to_the_community_soon_ {
            get {
                return ResourceManager.GetString("Your_ruleset_has_been_submitted_for_approval_and_should_be_available_to_the_community_s" +
                        "oon_", bqm);
            }
        }
    }
}
