using CyberLock.Localizations;
using System.Linq;
using System.Text;

namespace CyberLock.Localizations
{
    internal partial class CyberLock
    {

        /// <summary>
        ///   Looks up a localized string similar to Ask.
        /// </summary>
        internal static string Ask
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        internal static string ASLR_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Attack Chains.
        /// </summary>
        internal static string Attack_Chains
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Auto-Allowed ({0}).
        /// </summary>
        internal static string Auto_Allowed
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        internal static string Auto_block_paused
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Auto-Blocked ({0}).
        /// </summary>
        internal static string Auto_Blocked
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Auto-Forward.
        /// </summary>
        internal static string Auto_Forward
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Auto-Script.
        /// </summary>
        internal static string Auto_Script
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatically allow all software from the Program Files folders.
        /// </summary>
        internal static string Automatically_allow_all_software_from_the_Program_Files_folders
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatically allow by parent process (disable if you are using a web or vulnerable app that is not listed below).
        /// </summary>
        internal static string Automatically_allow_by_parent_process__disable_if_you_are_using_a_web_or_vulnerable_app_that_is_not_listed_below__
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatically allow items that match a digital signature in the whitelist's snapshot.
        /// </summary>
        internal static string Automatically_allow_items_that_match_a_digital_signature_in_the_whitelist_snapshot
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        internal static string Automatically_allow_Safe_SiriusGPT_items_Full_Time
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        internal static string Automatically_allow_Safe_WhitelistCloud_items_Full_Time
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatically allow specific critical Windows processes.
        /// </summary>
        internal static string Automatically_allow_specific_critical_Windows_processes
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatically clean temporary folders.
        /// </summary>
        internal static string Automatically_clean_temporary_folders
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatically deactivate after.
        /// </summary>
        internal static string Automatically_deactivate_after
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatically position the desktop shield gadget.
        /// </summary>
        internal static string Automatically_position_the_desktop_shield_gadget
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatically reactivate after.
        /// </summary>
        internal static string Automatically_reactivate_after
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatically reactivate when returning to a web app.
        /// </summary>
        internal static string Automatically_reactivate_when_returning_to_a_web_app
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatically scan child processes of allowed parent processes with SiriusGPT before allowing.
        /// </summary>
        internal static string Automatically_scan_child_processes_of_allowed_parent_processes_with_SiriusGPT_before_allowing
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Automatically scan child processes of allowed parent processes with ElneNor and WhitelistCloud before allowing.
        /// </summary>
        internal static string Automatically_scan_child_processes_of_allowed_parent_processes_with_ElneNor_and_WhitelistCloud_before_allowing
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to AutoPilot-L.
        /// </summary>
        internal static string AutoPilot_L
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to AutoPilot-Mode.
        /// </summary>
        internal static string AutoPilot_Mode
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to AutoPilot mode is a great choice for users who want the power and performance of application whitelisting -- without the hassle of constantly being bombarded by affirmative user prompts! .
        /// </summary>
        internal static string AutoPilot_mode_is_a_great_choice_for_users_who_want_the_power_and_performance_of_application_whitelisting__without_the_hassle_of_constantly_being_bombarded_by_affirmative_user_prompts_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to AutoPilot mode will remain in AUTO Mode and automatically allow and whitelist any file that is determined to be &quot;Safe&quot; by SiriusGPT.
        /// </summary>
        internal static string AutoPilot_mode_will_remain_in_AUTO_Mode_and_automatically_allow_and_whitelist_any_file_that_is_determined_to_be_Safe_by_SiriusGPT_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to AutoPilot mode will remain in AUTO Mode and automatically allow and whitelist any file that is determined to be &quot;Safe&quot; by the WhitelistCloud scan and ElneNor.
        /// </summary>
        internal static string AutoPilot_mode_will_remain_in_AUTO_Mode_and_automatically_allow_and_whitelist_any_file_that_is_determined_to_be_Safe_by_the_WhitelistCloud_scan_and_ElneNor_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        internal static string AUTOPILOT_U
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Backup Settings to Desktop.
        /// </summary>
        internal static string Backup_Settings_to_Desktop
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Backup Whitelist to Desktop.
        /// </summary>
        internal static string Backup_Whitelist_to_Desktop
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Basic.
        /// </summary>
        internal static string Basic
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Basic Settings.
        /// </summary>
        internal static string Basic_Settings
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Blacklist Item.
        /// </summary>
        internal static string Blacklist_Item
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Block* (Safe).
        /// </summary>
        internal static string Block__Safe_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Block-L.
        /// </summary>
        internal static string Block_L
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Block Rules.
        /// </summary>
        internal static string Block_Rules
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Block Silently-L.
        /// </summary>
        internal static string Block_Silently_L
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Block-U.
        /// </summary>
        internal static string BLOCK_U
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Blocked.
        /// </summary>
        internal static string Blocked
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Blocking in.
        /// </summary>
        internal static string Blocking_in
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Blue.
        /// </summary>
        internal static string Blue
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Blue Pill.
        /// </summary>
        internal static string Blue_Pill
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Both.
        /// </summary>
        internal static string Both
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to C:\Users.
        /// </summary>
        internal static string C__Users
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to C:\Windows.
        /// </summary>
        internal static string C__Windows
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel-L.
        /// </summary>
        internal static string Cancel_L
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CANCEL-U.
        /// </summary>
        internal static string CANCEL_U
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to 
        ///
        ///Caution.
        /// </summary>
        internal static string Caution
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Checked folders will be blocked if not already whitelisted or allowed..
        /// </summary>
        internal static string Checked_folders_will_be_blocked_if_not_already_whitelisted
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose this mode if you would like CyberLock to make most of the decisions on what items to allow and block automatically..
        /// </summary>
        internal static string Choose_this_mode_if_you_would_like_CyberLock_to_make_most_of_the_decisions_on_what_items_to_allow_and_block_automatically_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Choose this mode if you would like to make most of the decisions on what items to allow and block. .
        /// </summary>
        internal static string Choose_this_mode_if_you_would_like_to_make_most_of_the_decisions_on_what_items_to_allow_and_block_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear all SiriusGPT Firewall Rules.
        /// </summary>
        internal static string Clear_all_SiriusGPT_Firewall_Rules_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear all WhitelistCloud Firewall Rules.
        /// </summary>
        internal static string Clear_all_WhitelistCloud_Firewall_Rules_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear Command Lines.
        /// </summary>
        internal static string Clear_Command_Lines
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear Firewall Rules.
        /// </summary>
        internal static string Clear_Firewall_Rules
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear Password.
        /// </summary>
        internal static string Clear_Password
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear Quarantine.
        /// </summary>
        internal static string Clear_Quarantine
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear Threats Blocked Count.
        /// </summary>
        internal static string Clear_Threats_Blocked_Count
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Clear User Log.
        /// </summary>
        internal static string Clear_User_Log
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Click here only if CyberLock is blocking the installer.
        /// </summary>
        internal static string Click_here_only_if_CyberLock_is_blocking
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Click here to temporarily allow this item..
        /// </summary>
        internal static string Click_here_to_temporarily_allow_this_item_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Click this balloon if you intended to allow the .
        /// </summary>
        internal static string Click_this_balloon_if_you_intended_to_allow_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Click this balloon if you intended to install the .
        /// </summary>
        internal static string Click_this_balloon_if_you_intended_to_install_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Click to stop auto block.
        /// </summary>
        internal static string Click_to_stop_auto_block
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cloud-based scanning with our SiriusGPT ML Ai models.
        /// </summary>
        internal static string Cloud_based_scanning_with_our_SiriusGPT_ML_Ai_models
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cloud-based scanning with WhitelistCloud and ElneNor ML-Ai engines.
        /// </summary>
        internal static string Cloud_based_scanning_with_WhitelistCloud_and_ElneNor_ML_Ai_engines
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Command Line.
        /// </summary>
        internal static string Command_Line
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Command line: .
        /// </summary>
        internal static string Command_line_
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }

        internal static string Command_line_cannot_be_empty
        {
            get
            {
                return ResourceManager.GetString("", bqm);
            }
        }
    }
}
