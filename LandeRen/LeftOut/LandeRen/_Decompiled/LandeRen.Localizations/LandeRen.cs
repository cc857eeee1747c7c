/*
 * Exposes localized user-interface strings as read-only static properties, covering messages about
 * parent processes, passwords, scanning, registration and rule setup. Each getter calls df.cfj
 * with a short string and an integer, and passes the result to ResourceManager.GetString as the
 * resource name, with bqm as the second argument. Nothing is cached here, so each read performs a
 * fresh lookup using whatever bqm holds at that moment. Several properties pass identical
 * arguments to df.cfj, so they share one lookup whenever df.cfj gives equal output for equal
 * input.
 */
namespace LandeRen.Localizations
{
	internal partial class LandeRen
	{
		/// <summary>
		/// Parent_Process and Parent_process__L both pass ("aaj", 2). Giving one of them its own
		/// text needs a new argument pair, because editing the shared pair changes both.
		/// </summary>
		internal static string Parent_Process
		{
			get
			{
				// bqm is read on every call rather than captured once, so a change to it elsewhere
				// can change what later reads of this property return.
				return ResourceManager.GetString(df.cfj("aaj", 2), bqm);
			}
		}

		internal static string Parent_Process_
		{
			get
			{
				// Parent_Process_ is the only property calling df.cfj with ("aak", 5).
				return ResourceManager.GetString(df.cfj("aak", 5), bqm);
			}
		}

		internal static string Parent_process__L
		{
			get
			{
				return ResourceManager.GetString(df.cfj("aaj", 2), bqm);
			}
		}

		/// <summary>
		/// Parent_Process_Path and ParentPath share ("aai", 1), while Parent_process_path_ uses its
		/// own pair, ("aal", 6).
		/// </summary>
		internal static string Parent_Process_Path
		{
			get
			{
				return ResourceManager.GetString(df.cfj("aai", 1), bqm);
			}
		}

		internal static string Parent_process_path_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("aal", 6), bqm);
			}
		}

		internal static string ParentPath
		{
			get
			{
				return ResourceManager.GetString(df.cfj("aai", 1), bqm);
			}
		}

		/// <summary>
		/// Password_, Patent_Pending and the Cuckoo-only click prompt all call df.cfj with ("ghh",
		/// 0), so they are tied to one lookup.
		/// </summary>
		internal static string Password_
		{
			get
			{
				// If the standard resource manager finds no resource for the name, GetString
				// returns null rather than throwing, so callers of these properties must tolerate
				// a null result.
				return ResourceManager.GetString(df.cfj("ghh", 0), bqm);
			}
		}

		/// <summary>
		/// The two "not required if using product key" properties use different pairs, ("ghi", 7)
		/// and ("ghj", 2), so their texts are looked up independently.
		/// </summary>
		internal static string Password__not_required_if_using_product_key_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghi", 7), bqm);
			}
		}

		/// <summary>
		/// Password_is_blank_ shares ("ghk", 5) with both cloud-based scan engine messages and the
		/// Cuckoo upload warning, while Password_is_clear_ uses ("ghl", 8).
		/// </summary>
		internal static string Password_is_blank_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghk", 5), bqm);
			}
		}

		/// <summary>
		/// ("ghl", 8) and ("ghj", 2) are the most reused pairs, five properties each. ("ghl", 8)
		/// serves this property, Perform_Snapshot_Scan_every, the combined Local-or-Cuckoo prompt,
		/// the SiriusGPT drop limit and the rule-wizard review prompt.
		/// </summary>
		internal static string Password_is_clear_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghl", 8), bqm);
			}
		}

		internal static string Password_not_required_if_using_a_Product_Key_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghj", 2), bqm);
			}
		}

		/// <summary>
		/// Password_not_stored, Passwords_do_not_match_ and Please_choose_LandeRen_s_initial_mode
		/// all pass ("ghg", 3).
		/// </summary>
		internal static string Password_not_stored
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghg", 3), bqm);
			}
		}

		internal static string Passwords_do_not_match_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghg", 3), bqm);
			}
		}

		internal static string Patent_Pending
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghh", 0), bqm);
			}
		}

		internal static string Perform_Snapshot_Scan_every
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghl", 8), bqm);
			}
		}

		internal static string Please_choose_LandeRen_s_initial_mode
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghg", 3), bqm);
			}
		}

		internal static string Please_click_Cuckoo_to_analyze_the_file_in_a_remote_PUBLIC_Cuckoo_Sandbox_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghh", 0), bqm);
			}
		}

		/// <summary>
		/// ("ghi", 1) is shared by the local sandbox prompt, the update connectivity notice and the
		/// inactive-devices licensing message.
		/// </summary>
		internal static string Please_click_Local_to_safely_run_the_file_on_your_computer_in_a_local_sandbox_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghi", 1), bqm);
			}
		}

		internal static string Please_click_Local_to_safely_run_the_file_on_your_computer_in_a_local_sandbox__or_click_Cuckoo_to_analyze_the_file_in_a_remote_PUBLIC_Cuckoo_Sandbox_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghl", 8), bqm);
			}
		}

		/// <summary>
		/// This property and the Offline Mode WhitelistCloud message share ("ghj", 4). Both
		/// cloud-based scan engine messages share ("ghk", 5), and the WhitelistCloud connect
		/// message uses ("ghk", 7).
		/// </summary>
		internal static string Please_connect_to_the_internet_to_scan_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghj", 4), bqm);
			}
		}

		internal static string Please_connect_to_the_internet_to_scan_this_file_with_the_cloud_based_scan_engines_and_ElneNor_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghk", 5), bqm);
			}
		}

		internal static string Please_connect_to_the_internet_to_scan_this_file_with_with_WhitelistCloud_and_ElneNor_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghk", 7), bqm);
			}
		}

		internal static string Please_disable_Offline_Mode_to_scan_this_file_with_the_cloud_based_scan_engines_and_ElneNor_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghk", 5), bqm);
			}
		}

		internal static string Please_disable_Offline_Mode_to_scan_this_file_with_WhitelistCloud_and_ElneNor_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghj", 4), bqm);
			}
		}

		internal static string PLEASE_DO_NOT_UPLOAD_CONFIDENTIAL_OR_PRIVATE_FILES_TO_CUCKOO_SANDBOX_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghk", 5), bqm);
			}
		}

		/// <summary>
		/// The two "drop 3 or less files" limits use separate pairs, ("ghg", 6) and ("ghl", 8). The
		/// number 3 appears only in the property names and text; nothing here enforces it.
		/// </summary>
		internal static string Please_drop_3_or_less_files_for_blacklist_and_ElneNor_analysis_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghg", 6), bqm);
			}
		}

		internal static string Please_drop_3_or_less_files_to_perform_SiriusGPT_analysis_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghl", 8), bqm);
			}
		}

		/// <summary>
		/// From this property through Please_enter_a_hint_, every message except the update notice
		/// uses a pair that no other property passes.
		/// </summary>
		internal static string Please_either_register_as_a_LandeRen_Pro_account_using_the_email_and_password_boxes_on_the_left_or_use_a_different_email_address_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghc", 7), bqm);
			}
		}

		internal static string Please_ensure_Offline_Mode_is_disabled__then_confirm_your_registration_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghm", 1), bqm);
			}
		}

		internal static string Please_ensure_that_you_are_connected_to_the_internet_to_check_for_an_update_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghi", 1), bqm);
			}
		}

		internal static string Please_ensure_that_you_have_entered_the_correct_email_address_and_password_OR_Product_Key_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghi", 4), bqm);
			}
		}

		internal static string Please_ensure_that_your_device_is_connected_to_the_internet_and_that_a_firewall_is_not_blocking_LandeRen_s_communication_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghm", 2), bqm);
			}
		}

		internal static string Please_enter_a_hint_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghm", 8), bqm);
			}
		}

		/// <summary>
		/// This property and Please_Enter_LandeRen_Password both pass ("ghi", 6).
		/// </summary>
		internal static string Please_enter_a_name_for_your_new_Ruleset_and_click_the_Save_Ruleset_button_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghi", 6), bqm);
			}
		}

		/// <summary>
		/// ("ghh", 3) serves four properties: the valid email prompt, the thumbprint request, the
		/// right-click hint and the valid folder prompt.
		/// </summary>
		internal static string Please_enter_a_valid_email_address_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghh", 3), bqm);
			}
		}

		/// <summary>
		/// ("ghg", 0) also serves four properties: this file-extension prompt, the ruleset naming
		/// reminder, the license purchase message and the renewal message.
		/// </summary>
		internal static string Please_enter_a_valid_file_extension_for_this_rule_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghg", 0), bqm);
			}
		}

		internal static string Please_Enter_LandeRen_Password
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghi", 6), bqm);
			}
		}

		internal static string Please_Enter_Text_to_Exit_LandeRen
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghj", 2), bqm);
			}
		}

		/// <summary>
		/// Only this property uses ("ghl", 7), whereas Please_enter_your_password_ is on the shared
		/// ("ghj", 2).
		/// </summary>
		internal static string Please_enter_your_email_address_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghl", 7), bqm);
			}
		}

		internal static string Please_enter_your_password_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghj", 2), bqm);
			}
		}

		internal static string Please_name_your_new_ruleset_before_saving_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghg", 0), bqm);
			}
		}

		internal static string Please_provide_the_digital_signature_thumbprint__or_check_All_Signatures__
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghh", 3), bqm);
			}
		}

		internal static string Please_purchase_additional_licenses_to_confirm_your_registration_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghg", 0), bqm);
			}
		}

		internal static string Please_remove_inactive_devices_from_the_Web_Management_Console__www_landeren_global__or_purchase_additional_licenses_to_confirm_your_registration_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghi", 1), bqm);
			}
		}

		internal static string Please_renew_your_registration_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghg", 0), bqm);
			}
		}

		internal static string Please_review_the_rule_above_and_click_save_to_finish_the_wizard_and_apply_this_rule_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghl", 8), bqm);
			}
		}

		internal static string Please_RIGHT_CLICK_and_choose_SMART_or
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghh", 3), bqm);
			}
		}

		internal static string Please_select_a_file_that_has_been_digitally_signed
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghj", 2), bqm);
			}
		}

		/// <summary>
		/// This property and Please_select_the_LandeRen_Mode_for_this_rule_ share ("ghk", 7) with
		/// the WhitelistCloud connect message. Please_select_the_Rule_Type_ uses ("ghj", 2), so the
		/// two rule-type prompts are looked up with different pairs.
		/// </summary>
		internal static string Please_select_a_rule_type
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghk", 7), bqm);
			}
		}

		internal static string Please_select_a_valid_folder_for_this_rule_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghh", 3), bqm);
			}
		}

		internal static string Please_select_the_LandeRen_Mode_for_this_rule_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghk", 7), bqm);
			}
		}

		internal static string Please_select_the_Rule_Type_
		{
			get
			{
				return ResourceManager.GetString(df.cfj("ghj", 2), bqm);
			}
		}
	}
}
