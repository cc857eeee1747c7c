namespace LandeRen.Localizations {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class LandeRen {
        
        /// <summary>
        ///   Looks up a localized string similar to Allowing new items is disabled!.
        /// </summary>
        internal static string Allowing_new_items_is_disabled_ {
            get {
                return ResourceManager.GetString(df.cfj("jcalOh\u001eql_r`agkoA`ab^qoeobc", 6), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Already Whitelisted.
        /// </summary>
        internal static string Already_Whitelisted {
            get {
                return ResourceManager.GetString(df.cfj("xssp_q}Stpmpq\u007fh", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Although a lot of users prefer to run LandeRen in AutoPilot or Smart mode full time, ALWAYS ON Mode continues to be one of the most popular options..
        /// </summary>
        internal static string Although_a_lot_of_users_prefer_to_run_LandeRen_in_AutoPilot_or_Smart_mode_full_time_ {
            get {
                return ResourceManager.GetString(df.cfj("XWXQLABEAX\\Ui\\Cij[YbdkXZ`_j`RY^_h`XbqATdXTiTu]^STRDUiA`ab^qobdcob^L_R`Oc`Z`eircj]BY\u0004&\u0014U\\b0]u^JuXPk\rBdgobf\u00107b+u^JuXPk\rBdgobf\u00107b+4\f9", 1), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Always ON.
        /// </summary>
        internal static string Always_ON_L {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Always ON mode is typically used after a few days or weeks, once the whitelist is sufficiently built so that LandeRen knows what to block and what to allow..
        /// </summary>
        internal static string Always_ON_mode_is_typically_used_after_a_few_days_or_weeks__once_the_whitelist_is_sufficiently_built_so_that_LandeRen_knows_what_to_block_and_what_to_allow_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ALWAYS ON Mode to activate LandeRen..
        /// </summary>
        internal static string ALWAYS_ON_Mode_to_activate_LandeRen_ {
            get {
                return ResourceManager.GetString(df.cfj("SUSKNBAIXLgQwtoK,W,Ib2", 2), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ALWAYS ON.
        /// </summary>
        internal static string ALWAYS_ON_U {
            get {
                return ResourceManager.GetString(df.cfj("= X", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An automatic sync is in progress, please try again later..
        /// </summary>
        internal static string An_automatic_sync_is_in_progress__please_try_again_later_ {
            get {
                return ResourceManager.GetString(df.cfj("\u0007\u0002>N3VqKBVw|9V}{{w|V0-0Siu]ucf]\"Tn^ysxw=TfttܰܲزծӮ֮ҸӪ֮Ը٪ٺ֪Ӯܲ٪Ѷۮ\u00ad)&$\u00160âܬаϮӮӸִ۰ի;", 8), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error was detected in the LandeRen driver. Please download and install the latest version of LandeRen..
        /// </summary>
        internal static string An_error_was_detected_in_the_LandeRen_driver___Please_download_and_install_the_latest_version_of_LandeRen_ {
            get {
                return ResourceManager.GetString(df.cfj("$c~\"NW|P\u007f~C\u007f|<~<DL$Rn_E[i_YZ[o]YXX^%_aY^^_]e^YZD`\\[`hedYhY[lY^cjc]V\"V^_O_UhO&B(4[jL,J*XL)-I\" ^\\_[ZX]Y2I", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An internet connection was not detected..
        /// </summary>
        internal static string An_internet_connection_was_not_detected_ {
            get {
                return ResourceManager.GetString(df.cfj("XRXR?tBQ:\u0014<RuY{}UB<̲9۱޹ͳȹϻ˥\u0090ϭޱùΥű˱\u00832(44", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyze items the user wants to allow with Cuckoo Sandbox and post an alert in the Management Console.
        /// </summary>
        internal static string Analyze_items_the_user_wants_to_allow_with_Cuckoo_Sandbox_and_post_an_alert_in_the_Management_Console {
            get {
                return ResourceManager.GetString(df.cfj("01.-,+/z-(,ݬڸقر\u0096Ա\u0086۴\u0080ܲݸܲ+0ڭײطޮǰذӴԸܰմհ", 1), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyzing.
        /// </summary>
        internal static string Analyzing {
            get {
                return ResourceManager.GetString(df.cfj("3zxu3\\Oלך/\\߾", 3), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ANALYZING.
        /// </summary>
        internal static string ANALYZING_U {
            get {
                return ResourceManager.GetString(df.cfj("Z\u000e_", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string thanking the Cuckoo Sandbox team.
        /// </summary>
        internal static string Another_special_thank_you_to_Nex__Jekil__Skier_and_Rep_at_cuckoosandbox_org_and_Brad_at_Optiv {
            get {
                return ResourceManager.GetString(df.cfj(")sql)MGL\u007fjkoh=[BG>Ӿ÷ƻƯͱ< >дǮӺ/+ɣ˽÷˱ѹؽ-=н549:;", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to any developer.
        /// </summary>
        internal static string any_developer {
            get {
                return ResourceManager.GetString(df.cfj("OH\u001eeg`_lgb l`Ocbgigo", 3), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Any software that was not allowed when LandeRen was OFF is blocked..
        /// </summary>
        internal static string Any_software_that_was_not_allowed_when_LandeRen_was_OFF_is_blocked_ {
            get {
                return ResourceManager.GetString(df.cfj("6x+#8*%6y0ySejۏֵٕь٪ښڭ؇Ԏ֒ݎ\u0091҄ע!%[2Ibnua6@noyrd6l$", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Application Whitelisting Mode.
        /// </summary>
        internal static string Application_Whitelisting_Mode {
            get {
                return ResourceManager.GetString(df.cfj("<{.& +(.^}l|}mpqmeܦפԿݡԫӵָfcۿװԥڸ]8-9\u0019\u001agy\u007fu#! ", 6), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure that you want to delete this rule?.
        /// </summary>
        internal static string Are_you_sure_that_you_want_to_delete_this_rule_ {
            get {
                return ResourceManager.GetString(df.cfj("#cOqsj1:bWfiof4{b~|nybb]~~[~~yb~", 6), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure that you want to hide the LandeRen desktop gadget?.
        /// </summary>
        internal static string Are_you_sure_that_you_want_to_hide_the_LandeRen_desktop_gadget_ {
            get {
                return ResourceManager.GetString(df.cfj("P7}Hn}dwreFbs\u0002|qE}|v}u5Mrl'8ɴ۶ִ֨ժ\u00018۹׵;տ:֧۶ת޸׼", 2), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure that you want to set LandeRen&apos;s settings to their default values?.
        /// </summary>
        internal static string Are_you_sure_that_you_want_to_set_LandeRen_s_settings_to_their_default_values_ {
            get {
                return ResourceManager.GetString(df.cfj("\u0015s\u0003\u0001?{}h\"><#6<<ٳ̹õմŲعٲܸ2909'0i`ka1?%omy$.-0νϷ\u0085/9Ҽ/-/9+^ܰԼ۰/\u001e76719:;", 2), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you have the correct file?.
        /// </summary>
        internal static string Are_you_sure_you_have_the_correct_file_ {
            get {
                return ResourceManager.GetString(df.cfj("vothdwg|o'Kc~{;8yvy~z-Kp#}ݽ׻ؿڽᝅ߽ޑݷڴӪֺּ\u00ad/9", 5), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to add the following item to the whitelist?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_add_the_following_item_to_the_whitelist_ {
            get {
                return ResourceManager.GetString(df.cfj("Ns\u0002~~:48putlmmlaҡڨܲɰշ۰Ҳ۵آ\"׼ӱ\u008d͹-%$", 8), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to close without registering?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_close_without_registering_ {
            get {
                return ResourceManager.GetString(df.cfj("2~{o`1h|\u007frrssгǳʳϷ϶756974#Ժ󾄾ҺӾҲ&7", 7), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to close without registering?   LandeRen will NOT protect your computer unless it is registered..
        /// </summary>
        internal static string Are_you_sure_you_want_to_close_without_registering___LandeRen_will_not_protect_your_computer_unless_it_is_registered_ {
            get {
                return ResourceManager.GetString(df.cfj("nn~ܾڕڽ۽RM s~{eMx$n\u007f}\u007f|}ι㻇ĻͻͿϻ?\u007fγ8;ϳ̢Ǯǰ!6?*0>6&5&9>ǻ'/)-8\" ª", 2), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the.
        /// </summary>
        internal static string Are_you_sure_you_want_to_delete_the {
            get {
                return ResourceManager.GetString(df.cfj("?lFݲѮ\"̼\u00ad4׹ҿԷ-ƹԻж?д۳7O#ʴ6%", 1), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the Attack Chains?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_delete_the_Attack_Chains_ {
            get {
                return ResourceManager.GetString(df.cfj("\\op~ִ\u009c׫\u038d8ӝӛҝԟҞ՜ӽ̺ҺԾ<ǾǾɶԯԺۯ\u0091֓ה-))", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the following attack chain?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_delete_the_following_attack_chain_ {
            get {
                return ResourceManager.GetString(df.cfj("Dr[ȰϿݷ۰ǭ׻UϿɾϨʧҿ÷4٭ڰԵ˭̷=\"$❖̸⺆׾Ҹ|ܾྚ", 2), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the following command lines?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_delete_the_following_command_lines_ {
            get {
                return ResourceManager.GetString(df.cfj(":|ٳٸǵ޽<}мļѧִ\"ؾʲ־ܰƾɰ̻׺ۺߨʺȂУ:6&㔜Ƕص\"ߺ But not Header", 8), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the following items from the whitelist?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_delete_the_following_items_from_the_whitelist_ {
            get {
                return ResourceManager.GetString(df.cfj("x䐞ۼѾ\u00a0鏍ʼƱԺԾԹѽ㧳-ܶ+ǾءھٰϷǼ\"ٶ2@!", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the User Log?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_delete_the_User_Log_ {
            get {
                return ResourceManager.GetString(df.cfj("'kmtwl4ksb]zU<+?W߹ȷ6˲ѩͳڱ;2;1:271!𐙋*Ⱪ\u009f/);", 7), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to disable the Windows Sandbox feature? - Your computer will automatically restart after Windows Sandbox has been disabled..
        /// </summary>
        internal static string Are_you_sure_you_want_to_disable_the_Windows_Sandbox_feature___Your_computer_will_automatically_restart_after_Windows_Sandbox_has_been_disabled_ {
            get {
                return ResourceManager.GetString(df.cfj("Nns\u0006C{r!ucp{n{sbnjr\"ݸؼ׺ӸŸڶܲݱh<@05+Ͻ幘ɷϽǷ®ο\\ݹԩܻ}ټ̼<07%9179<77!=Ƽ߼#<ʼ˾Ժμɸ˺͹ռӽǸǺ͸~ǿļվϼм", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to enable the Windows Sandbox feature? - Your computer will automatically restart after Windows Sandbox has been enabled..
        /// </summary>
        internal static string Are_you_sure_you_want_to_enable_the_Windows_Sandbox_feature___Your_computer_will_automatically_restart_after_Windows_Sandbox_has_been_enabled_ {
            get {
                return ResourceManager.GetString(df.cfj("!ŷ|vAƸyǹ!~{nzs~tuwstypm$¼ø\u009a޾x=3ōŴļڼ1>9:7o", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to exit LandeRen?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_exit_LandeRen_ {
            get {
                return ResourceManager.GetString(df.cfj("청հĽ̾ͼط\"˺ֹ3Ǹʼ-'ڻ׺ǿκ̽Ϸ˼ֻ1<%", 8), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to permanently delete all of the command line items?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_permanently_delete_all_of_the_command_line_items_ {
            get {
                return ResourceManager.GetString(df.cfj("_{\u008d丙弔̾͵Ϥɪ̯ʫ&̺껎Аʪò!)ςʸ̾ཏ。ʼɼ˼ʻؿ:3>!*", 7), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to permanently delete all of the quarantine items?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_permanently_delete_all_of_the_quarantine_items_ {
            get {
                return ResourceManager.GetString(df.cfj("cm}гϻضܤ帇ϭͫȭ˯6?→ϱǱľ&!&8&)Ϲؿͼ\u206f˼*2*ȼ༄лο@./$%\"/", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to permanently delete the following item?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_permanently_delete_the_following_item_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to reset your LandeRen Registration?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_reset_your_LandeRen_Registration_ {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to restore the following item?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_restore_the_following_item_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to upload this file to the Cuckoo Sandbox?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_upload_this_file_to_the_Cuckoo_Sandbox_ {
            get {
                return ResourceManager.GetString(df.cfj("", 0), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to use individual settings for each user?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_use_individual_settings_for_each_user_ {
            get {
                return ResourceManager.GetString(df.cfj("", 6), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to use the same settings for all users?.
        /// </summary>
        internal static string Are_you_sure_you_want_to_use_the_same_settings_for_all_users_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you would like to clear the threats blocked count?.
        /// </summary>
        internal static string Are_you_sure_you_would_like_to_clear_the_threats_blocked_count_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you would like to remove all Custom Folders settings and load the default folders?.
        /// </summary>
        internal static string Are_you_sure_you_would_like_to_remove_all_Custom_Folders_settings_and_load_the_default_folders_ {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you would like to restore your settings from file?.
        /// </summary>
        internal static string Are_you_sure_you_would_like_to_restore_your_settings_from_file_ {
            get {
                return ResourceManager.GetString(df.cfj("", 7), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you would like to restore your whitelist snapshot from file?.
        /// </summary>
        internal static string Are_you_sure_you_would_like_to_restore_your_whitelist_snapshot_from_file_ {
            get {
                return ResourceManager.GetString(df.cfj("", 4), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you would like to share your.
        /// </summary>
        internal static string Are_you_sure_you_would_like_to_share_your {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you trying to upgrade LandeRen at this time?.
        /// </summary>
        internal static string Are_you_trying_to_upgrade_LandeRen_at_this_time_ {
            get {
                return ResourceManager.GetString(df.cfj("", 1), bqm);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you using a third party firewall other than Windows Defender Firewall?.
        /// </summary>
        internal static string Are_you_using_a_third_party_firewall_other_than_Windows_Defender_Firewall_ {
            get {
                return ResourceManager.GetString(df.cfj("", 8), bqm);
            }
        }
    }
}
