namespace CyberLock.Localizations;

using System;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal partial class CyberLock {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal CyberLock() {
    }
    
    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
        get {
            if ((resourceMan == null)) {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CyberLock.Localizations.CyberLock", typeof(CyberLock).Assembly);
                resourceMan = temp;
            }
            return resourceMan;
        }
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture {
        get {
            return resourceCulture;
        }
        set {
            resourceCulture = value;
        }
    }

    internal static string ____single_symbol______any_symbols {
        get {
            return ResourceManager.GetString("*, ? single symbol, * any symbols", resourceCulture);
        }
    }
    
    internal static string __A_Digital_Signature_is_not_required_ {
        get {
            return ResourceManager.GetString("+ A Digital Signature is not required.", resourceCulture);
        }
    }
    
    internal static string __is_available_ {
        get {
            return ResourceManager.GetString("\n is available.", resourceCulture);
        }
    }
    
    internal static string __The_Digital_Signature_must_be_present__Valid_and_Verified_ {
        get {
            return ResourceManager.GetString("+ The Digital Signature must be present, Valid, and Verified.", resourceCulture);
        }
    }
    
    internal static string __The_SiriusGPT_score_must_be_greater_than {
        get {
            return ResourceManager.GetString(" The SiriusGPT score must be greater than", resourceCulture);
        }
    }
    
    internal static string __The_ElneNor_score_must_be_less_than_75_ {
        get {
            return ResourceManager.GetString("+ The ElneNor score must be less than 75.", resourceCulture);
        }
    }
    
    internal static string __The_WhitelistCloud_scan_verdict_must_be_Safe_ {
        get {
            return ResourceManager.GetString("+ The WhitelistCloud scan verdict must be Safe.", resourceCulture);
        }
    }
    
    internal static string _1__Purchase_a_License_Online_by_clicking_the__Step_1__button {
        get {
            return ResourceManager.GetString("1. Purchase a License Online by clicking the Step 1 Button", resourceCulture);
        }
    }
    
    internal static string _1_Rule_in_Ruleset {
        get {
            return ResourceManager.GetString("(1 Rule in Ruleset)", resourceCulture);
        }
    }
    
    internal static string _11 {
        get {
            return ResourceManager.GetString("1|", resourceCulture);
        }
    }
    
    internal static string _12 {
        get {
            return ResourceManager.GetString("12", resourceCulture);
        }
    }
    
    internal static string _12_hours {
        get {
            return ResourceManager.GetString("12 hours", resourceCulture);
        }
    }
    
    internal static string _15_minutes {
        get {
            return ResourceManager.GetString("15 minutes", resourceCulture);
        }
    }
    
    internal static string _2__Confirm_Registration_by_entering_your_email_address_and_password_below_and_clicking_the__Step_2__button {
        get {
            return ResourceManager.GetString("2. Confirm Registration by entering your email address and password below and clicki" +
                    "ng the Step 2 Button", resourceCulture);
        }
    }
    
    internal static string _20 {
        get {
            return ResourceManager.GetString("20", resourceCulture);
        }
    }
    
    internal static string _24_hours {
        get {
            return ResourceManager.GetString("24 hours", resourceCulture);
        }
    }
    
    internal static string _30_minutes {
        get {
            return ResourceManager.GetString("30 minutes", resourceCulture);
        }
    }
    
    internal static string _33 {
        get {
            return ResourceManager.GetString("33|", resourceCulture);
        }
    }
    
    internal static string _4_hours {
        get {
            return ResourceManager.GetString("4 hours", resourceCulture);
        }
    }
    
    internal static string _5_minutes {
        get {
            return ResourceManager.GetString("5 minutes", resourceCulture);
        }
    }
    
    internal static string _60_minutes {
        get {
            return ResourceManager.GetString("60 minutes", resourceCulture);
        }
    }
    
    internal static string _Abort____Shutdown_CyberLock {
        get {
            return ResourceManager.GetString("Abort! - Shutdown CyberLock", resourceCulture);
        }
    }
    
    internal static string _Access_Denied_ {
        get {
            return ResourceManager.GetString("\"Access Denied\"", resourceCulture);
        }
    }
    
    internal static string _If_you_are_trying_to_Register__please_click_the_Step_2_Button_to_Confirm_Registration_first__ {
        get {
            return ResourceManager.GetString("If you are trying to Register, please click the Step 2 Button to Confirm Registratio" +
                    "n first.", resourceCulture);
        }
    }
    
    internal static string _Ignore____Continue_using_the_previous_version_of_CyberLock {
        get {
            return ResourceManager.GetString("Ignore! - Continue using the previous version of CyberLock", resourceCulture);
        }
    }
    
    internal static string _Report_challenging_correct_verdict_ {
        get {
            return ResourceManager.GetString("\"Report challenging correct verdict\"", resourceCulture);
        }
    }
    
    internal static string _Report_incorrect_verdict_ {
        get {
            return ResourceManager.GetString("\"Report incorrect verdict\"", resourceCulture);
        }
    }
    
    internal static string _Retry____Try_to_download_and_update_again {
        get {
            return ResourceManager.GetString("Retry! - Try to download and update again", resourceCulture);
        }
    }
    
    internal static string _Yes_is_recommended_ {
        get {
            return ResourceManager.GetString("Yes is recommended!", resourceCulture);
        }
    }
    
    internal static string A_backup_of_the_whitelist_snapshot_is_already_on_the_desktop_ {
        get {
            return ResourceManager.GetString("A backup of the whitelist snapshot is already on the desktop.", resourceCulture);
        }
    }
    
    internal static string A_backup_of_your_Settings_db_file_is_already_on_the_desktop_ {
        get {
            return ResourceManager.GetString("A backup of your Settings.db file is already on the desktop.", resourceCulture);
        }
    }
    
    internal static string A_free_CyberLock_software_upgrade_is_required_ {
        get {
            return ResourceManager.GetString("A free CyberLock software upgrade is required.", resourceCulture);
        }
    }
    
    internal static string A_new_version_of_CyberLock__ {
        get {
            return ResourceManager.GetString("A new version of CyberLock ", resourceCulture);
        }
    }
    
    internal static string A_Not_Safe_Scan_Result_does_not_necessarily_indicate_an_item_is_malicious___Rather__the_item_is_not_known_to_be_Safe_ {
        get {
            return ResourceManager.GetString("A \"Not Safe\" Scan Result does not necessarily indicate an item is malicious.\r" +
                    "\n   Rather, the item is not known to be \"Safe\".", resourceCulture);
        }
    }
    
    internal static string A_SiriusGPT_Snapshot_Scan_is_currently_running_ {
        get {
            return ResourceManager.GetString("A SiriusGPT Snapshot Scan is currently running. ", resourceCulture);
        }
    }
    
    internal static string A_ElneNor_Scan_is_currently_running_ {
        get {
            return ResourceManager.GetString("A ElneNor Scan is currently running. ", resourceCulture);
        }
    }
    
    internal static string A_WhitelistCloud_Snapshot_Scan_is_currently_running_ {
        get {
            return ResourceManager.GetString("A WhitelistCloud Snapshot Scan is currently running. ", resourceCulture);
        }
    }
    
    internal static string abcdefghijklmnopqrstuvwxyz1234567890 {
        get {
            return ResourceManager.GetString("abcdefghijklmnopqrstuvwxyz1234567890", resourceCulture);
        }
    }
    
    internal static string About_CyberLock {
        get {
            return ResourceManager.GetString("About CyberLock", resourceCulture);
        }
    }
    
    internal static string Acceptable {
        get {
            return ResourceManager.GetString("Acceptable", resourceCulture);
        }
    }
    
    internal static string Action {
        get {
            return ResourceManager.GetString("Action", resourceCulture);
        }
    }
    
    internal static string Action_ {
        get {
            return ResourceManager.GetString("Action:", resourceCulture);
        }
    }
    
    internal static string Activate_CyberLock_when_USB_drive_is_inserted_in_Smart_and_Always_ON_mode {
        get {
            return ResourceManager.GetString("Activate CyberLock when USB drive is inserted in Smart and Always ON mode", resourceCulture);
        }
    }
    
    internal static string Add {
        get {
            return ResourceManager.GetString("Add", resourceCulture);
        }
    }
    
    internal static string Add_Rule {
        get {
            return ResourceManager.GetString("Add Rule", resourceCulture);
        }
    }
    
    internal static string Add_Vulnerable_App {
        get {
            return ResourceManager.GetString("Add Vulnerable App", resourceCulture);
        }
    }
    
    internal static string Add_Web_App {
        get {
            return ResourceManager.GetString("Add Web App", resourceCulture);
        }
    }
    
    internal static string Administrator_Allowed {
        get {
            return ResourceManager.GetString("Administrator Allowed", resourceCulture);
        }
    }
    
    internal static string Advanced {
        get {
            return ResourceManager.GetString("Advanced", resourceCulture);
        }
    }
    
    internal static string Advanced_Settings {
        get {
            return ResourceManager.GetString("Advanced Settings", resourceCulture);
        }
    }
    
    internal static string After_a_couple_of_weeks__it_is_recommended_to_switch_to_the_Aggressive_or_Moderate_security_posture_ {
        get {
            return ResourceManager.GetString("\"After a couple of weeks, it is recommended to switch to the \"Aggressive\" or \"Mo" +
                    "derate\" security posture.\"", resourceCulture);
        }
    }
    
    internal static string After_enabling_the_custom_folders__the_following_settings_will_become_unavailable_and_will_be_controlled_by_the_custom_folder {
        get {
            return ResourceManager.GetString("After enabling the custom folders, the following settings will become unavailable an" +
                    "d will be controlled by the custom folder", resourceCulture);
        }
    }
    
    internal static string After_resetting__CyberLock_will_close_and_you_will_need_to_start_it_again_ {
        get {
            return ResourceManager.GetString("After resetting, CyberLock will close and you will need to start it again.", resourceCulture);
        }
    }
    
    internal static string Aggressive__Default__L {
        get {
            return ResourceManager.GetString("Aggressive (Default)", resourceCulture);
        }
    }
    
    internal static string AGGRESSIVE__Default__U {
        get {
            return ResourceManager.GetString("AGGRESSIVE (DEFAULT)", resourceCulture);
        }
    }
    
    internal static string Aggressive__Deny_by_Default___Zero_Trust_ {
        get {
            return ResourceManager.GetString("Aggressive (Deny by Default - Zero Trust) ", resourceCulture);
        }
    }
    
    internal static string Aggressive_L {
        get {
            return ResourceManager.GetString("Aggressive", resourceCulture);
        }
    }
    
    internal static string All_Digital_Signature_Signers {
        get {
            return ResourceManager.GetString("All Digital Signature Signers", resourceCulture);
        }
    }
    
    internal static string All_Digital_Signature_Thumbprints {
        get {
            return ResourceManager.GetString("All Digital Signature Thumbprints", resourceCulture);
        }
    }
    
    internal static string All_files_on {
        get {
            return ResourceManager.GetString("All files on", resourceCulture);
        }
    }
    
    internal static string All_files_on_My_Computer {
        get {
            return ResourceManager.GetString("\"All files on My Computer\"", resourceCulture);
        }
    }
    
    internal static string All_new__non_whitelisted_items_are_automatically_blocked_when_CyberLock_is_ON_ {
        get {
            return ResourceManager.GetString("\"All new, non-whitelisted items are automatically blocked when CyberLock is ON\".", resourceCulture);
        }
    }
    
    internal static string All_Rules {
        get {
            return ResourceManager.GetString("All Rules", resourceCulture);
        }
    }
    
    internal static string All_Safe {
        get {
            return ResourceManager.GetString("All Safe", resourceCulture);
        }
    }
    
    internal static string All_Signatures {
        get {
            return ResourceManager.GetString("All Signatures", resourceCulture);
        }
    }
    
    internal static string Allow__Not_Safe_ {
        get {
            return ResourceManager.GetString("Allow (Not Safe)", resourceCulture);
        }
    }
    
    internal static string ALLOW_FALSE_POSITIVE {
        get {
            return ResourceManager.GetString("ALLOW FALSE POSITIVE", resourceCulture);
        }
    }
    
    internal static string Allow_L {
        get {
            return ResourceManager.GetString("Allow", resourceCulture);
        }
    }
    
    internal static string Allow_Rules {
        get {
            return ResourceManager.GetString("Allow Rules", resourceCulture);
        }
    }
    
    internal static string Allow_Safe_SiriusGPT_items_when_OFF_or_AutoPilot {
        get {
            return ResourceManager.GetString("\"Allow Safe SiriusGPT items when OFF or AutoPilot\"", resourceCulture);
        }
    }
    
    internal static string Allow_Safe_WhitelistCloud_items_when_OFF_or_AutoPilot {
        get {
            return ResourceManager.GetString("\"Allow Safe WhitelistCloud items when OFF or AutoPilot\"", resourceCulture);
        }
    }
    
    internal static string ALLOW_U {
        get {
            return ResourceManager.GetString("ALLOW", resourceCulture);
        }
    }
    
    internal static string Allowed {
        get {
            return ResourceManager.GetString("Allowed", resourceCulture);
        }
    }
    
    internal static string Allowing_new_items_is_disabled_ {
        get {
            return ResourceManager.GetString("Allowing new items is disabled.", resourceCulture);
        }
    }
    
    internal static string Already_Whitelisted {
        get {
            return ResourceManager.GetString("Already Whitelisted", resourceCulture);
        }
    }
}
