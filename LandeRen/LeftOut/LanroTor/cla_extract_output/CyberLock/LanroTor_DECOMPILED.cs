/*
 * Exposes read-only static string properties that fetch text from a resource store each time they
 * are read. Every getter works the same way: it builds the resource key by calling
 * StringDecryptor.Decrypt with a string literal and a small integer, then passes that key and bf
 * to ResourceManager.GetString and returns the result unchanged. No getter keeps its result, so
 * the decryption and the lookup run again on every read. The getters only read ResourceManager and
 * bf and never set them, and the class is partial, so it can hold more members than these
 * properties.
 */
namespace CyberLock.Localizations
{
	internal partial class CyberLock
	{
		/// <summary>
		/// There is no setter, so callers cannot replace this text; to change what it returns,
		/// change the resource entry that its key resolves to.
		/// </summary>
		internal static string Auto_Script
		{
			// Each read runs Decrypt and then GetString again, and nothing is stored between
			// reads, so a caller that reads the property often in a loop pays for both calls each
			// time and may want to keep the value in a local.
			get
			{
				// The resource key is never written out in this getter; it is only whatever
				// StringDecryptor.Decrypt returns for these two arguments, so to find which entry
				// a property reads, evaluate Decrypt with its arguments rather than going by the
				// property name.
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 5), bf);
			}
		}

		internal static string Automatically_allow_all_software_from_the_Program_Files_folders
		{
			get
			{
				// The integer argument changes from one property to the next and goes straight
				// into Decrypt; the getter does nothing else with it and applies no range check of
				// its own.
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 4), bf);
			}
		}

		internal static string Automatically_allow_by_parent_process__disable_if_you_are_using_a_web_or_vulnerable_app_that_is_not_listed_below__
		{
			get
			{
				// No fallback text and no exception handling are added here: whatever Decrypt or
				// GetString returns or throws reaches the caller as it is.
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 0), bf);
			}
		}

		internal static string Automatically_allow_items_that_match_a_digital_signature_in_the_whitelist_snapshot
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 2), bf);
			}
		}

		internal static string Automatically_allow_Safe_SiriusGPT_items_Full_Time
		{
			get
			{
				// Every getter has this same call shape, and only the Decrypt integer and the
				// property name tell the accessors apart, so a new string is added by copying this
				// pattern with its own key arguments.
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 5), bf);
			}
		}

		internal static string Automatically_allow_Safe_WhitelistCloud_items_Full_Time
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Automatically_allow_specific_critical_Windows_processes
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 7), bf);
			}
		}

		internal static string Automatically_clean_temporary_folders
		{
			get
			{
				// bf is read again on every call rather than captured once, so GetString always
				// receives whatever bf holds at the moment of the read, and a change to bf applies
				// from the next read on.
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 7), bf);
			}
		}

		internal static string Automatically_deactivate_after
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 7), bf);
			}
		}

		internal static string Automatically_position_the_desktop_shield_gadget
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 2), bf);
			}
		}

		internal static string Automatically_reactivate_after
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 3), bf);
			}
		}

		internal static string Automatically_reactivate_when_returning_to_a_web_app
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 1), bf);
			}
		}

		internal static string Automatically_scan_child_processes_of_allowed_parent_processes_with_SiriusGPT_before_allowing
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 3), bf);
			}
		}

		internal static string Automatically_scan_child_processes_of_allowed_parent_processes_with_ElneNor_and_WhitelistCloud_before_allowing
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 7), bf);
			}
		}

		internal static string AutoPilot_L
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 7), bf);
			}
		}

		internal static string AutoPilot_Mode
		{
			get
			{
				// These members are static and hold no instance state, so reads from any part of
				// the program go through the same ResourceManager and bf.
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 7), bf);
			}
		}

		internal static string AutoPilot_mode_is_a_great_choice_for_users_who_want_the_power_and_performance_of_application_whitelisting__without_the_hassle_of_constantly_being_bombarded_by_affirmative_user_prompts_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 4), bf);
			}
		}

		internal static string AutoPilot_mode_will_remain_in_AUTO_Mode_and_automatically_allow_and_whitelist_any_file_that_is_determined_to_be_Safe_by_SiriusGPT_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 2), bf);
			}
		}

		internal static string AutoPilot_mode_will_remain_in_AUTO_Mode_and_automatically_allow_and_whitelist_any_file_that_is_determined_to_be_Safe_by_the_WhitelistCloud_scan_and_ElneNor_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 0), bf);
			}
		}

		internal static string AUTOPILOT_U
		{
			get
			{
				// Short and odd names such as this one are used as they stand; the name has no
				// effect on which text is returned, because only the Decrypt arguments decide the
				// key.
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 8), bf);
			}
		}

		internal static string Backup_Settings_to_Desktop
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 3), bf);
			}
		}

		internal static string Backup_Whitelist_to_Desktop
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 1), bf);
			}
		}

		internal static string Basic
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 4), bf);
			}
		}

		internal static string Basic_Settings
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 3), bf);
			}
		}

		internal static string Blacklist_Item
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Block__Safe_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 1), bf);
			}
		}

		internal static string Block_L
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Block_Rules
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 1), bf);
			}
		}

		internal static string Block_Silently_L
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 4), bf);
			}
		}

		internal static string BLOCK_U
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 1), bf);
			}
		}

		internal static string Blocked
		{
			get
			{
				// The getter returns the looked-up string directly, without trimming, formatting
				// or checking it, so any placeholders or line breaks in the resource reach the
				// caller unchanged.
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 0), bf);
			}
		}

		internal static string Blocking_in
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 7), bf);
			}
		}

		internal static string Blue
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 2), bf);
			}
		}

		internal static string Blue_Pill
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Both
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 0), bf);
			}
		}

		internal static string C__Users
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 1), bf);
			}
		}

		internal static string C__Windows
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 4), bf);
			}
		}

		internal static string Cancel_L
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 8), bf);
			}
		}

		internal static string CANCEL_U
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 2), bf);
			}
		}

		internal static string Caution
		{
			get
			{
				// As with every property here, reading this one has no side effects beyond the two
				// calls, so it can be read in any order and as many times as needed.
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 8), bf);
			}
		}

		internal static string Checked_folders_will_be_blocked_if_not_already_whitelisted
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 7), bf);
			}
		}

		internal static string Choose_this_mode_if_you_would_like_CyberLock_to_make_most_of_the_decisions_on_what_items_to_allow_and_block_automatically_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 3), bf);
			}
		}

		internal static string Choose_this_mode_if_you_would_like_to_make_most_of_the_decisions_on_what_items_to_allow_and_block_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Clear_all_SiriusGPT_Firewall_Rules_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 3), bf);
			}
		}

		internal static string Clear_all_WhitelistCloud_Firewall_Rules_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Clear_Command_Lines
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 0), bf);
			}
		}

		internal static string Clear_Firewall_Rules
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 4), bf);
			}
		}

		internal static string Clear_Password
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Clear_Quarantine
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 1), bf);
			}
		}

		internal static string Clear_Threats_Blocked_Count
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 4), bf);
			}
		}

		internal static string Clear_User_Log
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Click_here_only_if_CyberLock_is_blocking
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 3), bf);
			}
		}

		internal static string Click_here_to_temporarily_allow_this_item_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 0), bf);
			}
		}

		internal static string Click_this_balloon_if_you_intended_to_allow_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Click_this_balloon_if_you_intended_to_install_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Click_to_stop_auto_block
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 4), bf);
			}
		}

		internal static string Cloud_based_scanning_with_our_SiriusGPT_ML_Ai_models
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 8), bf);
			}
		}

		internal static string Cloud_based_scanning_with_WhitelistCloud_and_ElneNor_ML_Ai_engines
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Command_Line
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 4), bf);
			}
		}

		internal static string Command_line_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 3), bf);
			}
		}

		internal static string Command_line_cannot_be_empty
		{
			get
			{
				// A caller showing this text gets exactly the result of GetString; any check for
				// an empty or absent value has to be done by that caller, since the getter adds
				// none.
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 0), bf);
			}
		}

		internal static string Command_Lines
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Common_malware_location_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 3), bf);
			}
		}

		internal static string Community_Rulesets
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 5), bf);
			}
		}

		internal static string Confirm_Registration
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 2), bf);
			}
		}

		internal static string Conflicting_rules
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 5), bf);
			}
		}

		internal static string Continue__Y_N
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 8), bf);
			}
		}

		internal static string Copy_analysis_results_to_Windows_clipboard
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 5), bf);
			}
		}

		internal static string Could_not_open_link_
		{
			get
			{
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 6), bf);
			}
		}

		internal static string Create
		{
			get
			{
				// Renaming this property leaves its key unchanged, because the key comes only from
				// the Decrypt arguments; changing those arguments instead makes the property read
				// a different resource entry.
				return ResourceManager.GetString(StringDecryptor.Decrypt("", 5), bf);
			}
		}
	}
}
