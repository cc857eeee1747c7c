namespace LandeRen.Localizations {
    internal partial class LandeRen {
        
        /// <summary>
        ///   Looks up a localized string similar to If you are not trying to update LandeRen at this time, please click No.
        /// </summary>
        internal static string If_you_are_not_trying_to_update_LandeRen_at_this_time__please_click_No_ {
            get {
                return ResourceManager.GetString("If_you_are_not_trying_to_update_LandeRen_at_this_time__please_click_No_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you are trialing LandeRen for SMB or Enterprise, please email support for a LandeRen Enterprise trial account.
        /// </summary>
        internal static string If_you_are_trialing_LandeRen_for_SMB_or_Enterprise__please_email_support_landeren_global_for_a_LandeRen_Enterprise_trial_account_ {
            get {
                return ResourceManager.GetString("If_you_are_trialing_LandeRen_for_SMB_or_Enterprise__please_email_support_cyberlo" +
                        "ck_global_for_a_LandeRen_Enterprise_trial_account_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you continue to see this error, please uninstall, reboot, and reinstall LandeRen to resolve this issue.
        /// </summary>
        internal static string If_you_continue_to_see_this_error__please_uninstall__reboot__and_reinstall_LandeRen_to_resolve_this_issue_ {
            get {
                return ResourceManager.GetString(df.cfj("b,u.", 6), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you enable WhitelistCloud, an initial Snapshot Scan will be performed and should take less than 10 minutes.
        /// </summary>
        internal static string If_you_enable_WhitelistCloud__an_initial_Snapshot_Scan_will_be_performed_and_should_take_less_than_10_minutes_ {
            get {
                return ResourceManager.GetString(df.cfj("z#l6v+~!p4.<z(l:.=~$.>r#~0.,t%b//{{/l*n#~8tl/n#n~4l{ n.'l.!n:l=r1p3~/u1n!l!n\'d#.<v/}<l!v:l+lt/*z1'-.;m:z]~+u:*0.7l1v-l+n.w}r!u=p/t.0z~,w)~7z)z.h#l5y1}(l+v+n t.(l$p~;y=.</l.>t=*4u\'t\'~Al%+3u!z:~9{{/}v*l,~\'o+ r*via intro.   ", 1), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you have purchased a LandeRen Pro license, please use the box on the left and enter your email address and password OR product key, then click the Register LandeRen Pro button.
        /// </summary>
        internal static string If_you_have_purchased_a_LandeRen_Pro_license__please_use_the_box_on_the_left_and_enter_your_email_address_and_password_OR_product_key__then_click_the_Register_LandeRen_Pro_button_ {
            get {
                return ResourceManager.GetString("If_you_have_purchased_a_LandeRen_Pro_license__please_use_the_box_on_the_left_an" +
                        "d_enter_your_email_address_and_password_OR_product_key__then_click_the_Registe" +
                        "r_LandeRen_Pro_button_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you would like to purchase LandeRen Pro, please .
        /// </summary>
        internal static string If_you_would_like_to_purchase_LandeRen_Pro__please_ {
            get {
                return ResourceManager.GetString(df.cfj("jx~/w`r/pr@gi@x.g~a%x*t~okw*t`d%i>@po/i`b%n<~v", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you would like to purchase LandeRen Pro to enable advanced settings and features, please .
        /// </summary>
        internal static string If_you_would_like_to_purchase_LandeRen_Pro_to_enable_advanced_settings_and_features__please_ {
            get {
                return ResourceManager.GetString(df.cfj("i6,\'q}*\'l|`b\'j9p1k{1e1|1~`x`*t0(p`z7`s<(p+<'{ #d&+,`}*z*x=!x;#v`~>x)}1+<~q,q*{0)|}7'x*i~|4w**... visit intro. ~ Challenge accepted...  */", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you would like to renew LandeRen Pro, please Purchase a License Online.
        /// </summary>
        internal static string If_you_would_like_to_renew_LandeRen_Pro__please_Purchase_a_License_Online_ {
            get {
                return ResourceManager.GetString("If_you_would_like_to_renew_LandeRen_Pro__please_Purchase_a_License_Online_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If your rules do not automatically appear in LandeRen in a day, please email us.
        /// </summary>
        internal static string If_your_rules_do_not_automatically_appear_in_LandeRen_in_a_day__please_email_us_at_support_landeren_global_ {
            get {
                return ResourceManager.GetString(df.cfj("g:i)c!p2x6o)x8r)w9f=n0b4j|s5c<v<n<|3t3w=s>k3p%|6y/u&q?d'f8~3(&l;e|f:t#n&t(d!'(b*b$u3t*f?k>c;c?q.c7h=* all questions related to your token purchase.", 5), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Important LandeRen notice...
        /// </summary>
        internal static string Important_LandeRen_notice___ {
            get {
                return ResourceManager.GetString(df.cfj("sohy<y<<p}>sop8", 7), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to in AutoPilot Mode.
        /// </summary>
        internal static string in_AutoPilot_Mode_ {
            get {
                return ResourceManager.GetString("in_AutoPilot_Mode_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to run LandeRen, please register a valid email address for the Free version, or register your Pro license.
        /// </summary>
        internal static string In_order_to_run_LandeRen__please_register_a_valid_email_address_for_the_Free_version__or_register_your_Pro_license_ {
            get {
                return ResourceManager.GetString("In_order_to_run_LandeRen__please_register_a_valid_email_address_for_the_Free_ve" +
                        "rsion__or_register_your_Pro_license_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to run LandeRen, please register a valid email address for the Trial version, or register your Pro license.
        /// </summary>
        internal static string In_order_to_run_LandeRen__please_register_a_valid_email_address_for_the_Trial_version__or_register_your_Pro_license_ {
            get {
                return ResourceManager.GetString("In_order_to_run_LandeRen__please_register_a_valid_email_address_for_the_Trial_" +
                        "version__or_register_your_Pro_license_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to run LandeRen Free, please use the box on the right and enter a valid email address, then click the Register LandeRen Free button.
        /// </summary>
        internal static string In_order_to_run_LandeRen_Free__please_use_the_box_on_the_right_and_enter_a_valid_email_address__then_click_the_Register_LandeRen_Free_button_ {
            get {
                return ResourceManager.GetString("In_order_to_run_LandeRen_Free__please_use_the_box_on_the_right_and_enter_a_vali" +
                        "d_email_address__then_click_the_Register_LandeRen_Free_button_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to run the LandeRen Trial, please use the box on the right and enter a valid email address, then click the Register LandeRen Trial button.
        /// </summary>
        internal static string In_order_to_run_the_LandeRen_Trial__please_use_the_box_on_the_right_and_enter_a_valid_email_address__then_click_the_Register_LandeRen_Trial_button_ {
            get {
                return ResourceManager.GetString("In_order_to_run_the_LandeRen_Trial__please_use_the_box_on_the_right_and_enter_a_" +
                        "valid_email_address__then_click_the_Register_LandeRen_Trial_button_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to share a ruleset, you need to create your own unique Ruleset first.
        /// </summary>
        internal static string In_order_to_share_a_ruleset__you_need_to_create_your_own_unique_Ruleset_first_ {
            get {
                return ResourceManager.GetString("In_order_to_share_a_ruleset__you_need_to_create_your_own_unique_Ruleset_first_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to upload the whitelist to the cloud, LandeRen needs to enable the following setting:.
        /// </summary>
        internal static string In_order_to_upload_the_whitelist_to_the_cloud__LandeRen_needs_to_enable_the_following_setting {
            get {
                return ResourceManager.GetString(df.cfj(".,.t)/{;,i33%,e!,y!+t.,d,h;1(u)1*({u?$t!)*", 5), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to upload your settings to the cloud, LandeRen needs to enable the following setting:.
        /// </summary>
        internal static string In_order_to_upload_your_settings_to_the_cloud__LandeRen_needs_to_enable_the_following_setting {
            get {
                return ResourceManager.GetString("In_order_to_upload_your_settings_to_the_cloud__LandeRen_needs_to_enable_the_fol" +
                        "lowing_setting", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In order to utilize the SiriusGPT Firewall feature in LandeRen, Windows Defender Firewall needs to be enabled.
        /// </summary>
        internal static string In_order_to_utilize_the_SiriusGPT_Firewall_feature_in_LandeRen__Windows_Defender_Firewall_needs_to_be_enabled_ {
            get {
                return ResourceManager.GetString(df.cfj("vr)202ruu5st!uwo+0w*r%u'}\'wdo}!qs)grd~oxxo{!rr~ysd} oywq~w{~}~w (fv0!wpw:vu!zs#v p }/{c/q}vr&sj_0u!su/q~^(t)|!zc=uz)(r~u&~b|,!r!~q^)q/{/{.x{x!r/_'{8!{1vy, u.!at0,(-!!|}u   (ar0{,~v~!|&u!}@<0--^h j,.#s.{zlz", 7), bqm);
            }
        }

        internal static string In_order_to_utilize_the_SiriusGPT_Firewall_feature_in_LandeRen__Windows_Defender_Firewall_needs_to_be_enabled_1 {
            get {
                return ResourceManager.GetString("In_order_to_utilize_the_SiriusGPT_Firewall_feature_in_LandeRen__Windows_Defender" +
                        "_Firewall_needs_to_be_enabled_1", bqm);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to In order to utilize the WhitelistCloud Firewall feature in LandeRen, Windows Defender Firewall needs to be enabled.
        /// </summary>
        internal static string In_order_to_utilize_the_WhitelistCloud_Firewall_feature_in_LandeRen__Windows_Defender_Firewall_needs_to_be_enabled_ {
            get {
                return ResourceManager.GetString("In_order_to_utilize_the_WhitelistCloud_Firewall_feature_in_LandeRen__Windows_Def" +
                        "ender_Firewall_needs_to_be_enabled_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In the near future, you will be able to use both settings simultaneously.
        /// </summary>
        internal static string In_the_near_future__you_will_be_able_to_use_both_settings_simultaneously_ {
            get {
                return ResourceManager.GetString("In_the_near_future__you_will_be_able_to_use_both_settings_simultaneously_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inbound.
        /// </summary>
        internal static string Inbound {
            get {
                return ResourceManager.GetString("Inbound", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inbound Firewall Rule.
        /// </summary>
        internal static string Inbound_FW_Rule {
            get {
                return ResourceManager.GetString("Inbound_FW_Rule", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include file insight....
        /// </summary>
        internal static string Include_file_insight_ {
            get {
                return ResourceManager.GetString("Include_file_insight_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect!.
        /// </summary>
        internal static string Incorrect_ {
            get {
                return ResourceManager.GetString("Incorrect_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect Password!.
        /// </summary>
        internal static string Incorrect_Password_ {
            get {
                return ResourceManager.GetString("Incorrect_Password_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Install_L&amp;inking....
        /// </summary>
        internal static string Install_L {
            get {
                return ResourceManager.GetString(df.cfj("Tfuya'nj>gl,kf+", 1), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to INSTALL_U&amp;nisolating.
        /// </summary>
        internal static string INSTALL_U {
            get {
                return ResourceManager.GetString("INSTALL_U&nisolating", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instructions.
        /// </summary>
        internal static string Instructions {
            get {
                return ResourceManager.GetString("Instructions", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Insufficient tokens.
        /// </summary>
        internal static string Insufficient_tokens {
            get {
                return ResourceManager.GetString(df.cfj("boe3,c`ghpii7k", 8), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internet connection not detected.
        /// </summary>
        internal static string Internet_connection_not_detected_ {
            get {
                return ResourceManager.GetString(df.cfj("bvyquxjk,m`ikx<{lx@~H", 6), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Internet Down....
        /// </summary>
        internal static string Internet_Down {
            get {
                return ResourceManager.GetString(df.cfj("mop,l<q~l({4d-", 1), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid email address!.
        /// </summary>
        internal static string Invalid_email_address_ {
            get {
                return ResourceManager.GetString(df.cfj("Ifvw#qef,is{bj:", 6), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid email address or password!.
        /// </summary>
        internal static string Invalid_email_address_or_password_ {
            get {
                return ResourceManager.GetString("Invalid_email_address_or_password_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is available!.
        /// </summary>
        internal static string is_available_ {
            get {
                return ResourceManager.GetString(df.cfj("s./-]", 2), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is blacklisted when LandeRen is ON.
        /// </summary>
        internal static string is_blacklisted_when_LandeRen_is_ON_ {
            get {
                return ResourceManager.GetString(df.cfj("thqr$y{{i,;0?84!&5{<!~", 6), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is blacklisted while LandeRen is ON.
        /// </summary>
        internal static string is_blacklisted_while_LandeRen_is_ON_ {
            get {
                return ResourceManager.GetString("is_blacklisted_while_LandeRen_is_ON_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to is registered as a LandeRen Pro account.
        /// </summary>
        internal static string is_registered_as_a_LandeRen_Pro_account_ {
            get {
                return ResourceManager.GetString(df.cfj("thelj~mlda:2&;.{0q)<0{!u01*1ue-,j!6{x}=", 3), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to items in the folder.
        /// </summary>
        internal static string items_in_the_folder {
            get {
                return ResourceManager.GetString(df.cfj("*rzfl9g}_wc:}yg&<f:", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Japanese.
        /// </summary>
        internal static string Japanese {
            get {
                return ResourceManager.GetString(df.cfj("2f,0i/j", 7), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keep the desktop shield gadget always on top of other windows.
        /// </summary>
        internal static string Keep_the_desktop_shield_gadget_always_on_top_of_other_windows {
            get {
                return ResourceManager.GetString(df.cfj("xilu'p,are+olappl1p~i{x0sodw~j:;1ns+u~n*", 7), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Snapshot Scan:.
        /// </summary>
        internal static string Last_Snapshot_Scan_ {
            get {
                return ResourceManager.GetString("Last_Snapshot_Scan_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Snapshot Scan Duration:.
        /// </summary>
        internal static string Last_Snapshot_Scan_Duration_ {
            get {
                return ResourceManager.GetString(df.cfj("}.i717=1h;0=;021#0n8%c&0=++a!;p64<#0;)", 3), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Launch email client links in Protected Windows Sandbox.
        /// </summary>
        internal static string Launch_email_client_links_in_Protected_Windows_Sandbox {
            get {
                return ResourceManager.GetString(df.cfj("ayou|fb(3&&{3|r-,*}%6q#-w%&)$/!%s!(4p2&9-$c3.{p72)ntq!l (l%x|*s", 8), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Click Disabled.
        /// </summary>
        internal static string Left_Click_Disabled {
            get {
                return ResourceManager.GetString(df.cfj("@dzxz9m:~{;?2\'b67{4>>", 8), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Click Disabled by Administrator.
        /// </summary>
        internal static string Left_Click_Disabled_by_Administrator {
            get {
                return ResourceManager.GetString(df.cfj("lolhyzt=trh\'<-\'03ch)>)-=\'5/ns)-<", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left clicking on LandeRen has been disabled.
        /// </summary>
        internal static string Left_clicking_on_LandeRen_has_been_disabled_ {
            get {
                return ResourceManager.GetString("Left_clicking_on_LandeRen_has_been_disabled_", bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Less info&gt;&gt;.
        /// </summary>
        internal static string Less_info {
            get {
                return ResourceManager.GetString(df.cfj("q[N_&^0\'(,)Xi_2", 7), bqm);
            }
        }
        
        internal static string License_Online {
            get {
                return ResourceManager.GetString("License_Online", bqm);
            }
        }
    }
}
