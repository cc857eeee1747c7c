using System;
using System.Data;
using System.Diagnostics;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using static CyberLock.CurrentData;
using static CyberLock.LocalSettings;
using CyberLock.Properties;

namespace CyberLock
{
	internal partial class Settings : Form
	{
		private void btnCredits_Click(object sender, EventArgs e)
		{
			string message =
				RM.GetString("") + "" + RM.GetString("")
				+ Environment.NewLine + Environment.NewLine
				+ RM.GetString("") + Environment.NewLine
				+ RM.GetString("") + "" + RM.GetString("") + "" + RM.GetString("")
				+ Environment.NewLine + Environment.NewLine
				+ RM.GetString("") + Environment.NewLine
				+ RM.GetString("") + "" + RM.GetString("")
				+ Environment.NewLine + Environment.NewLine
				+ "" + RM.GetString("") + Environment.NewLine
				+ "" + RM.GetString("") + ""
				+ Environment.NewLine + Environment.NewLine
				+ RM.GetString("") + Environment.NewLine
				+ RM.GetString("") + "" + RM.GetString("") + "" + RM.GetString("")
				+ Environment.NewLine + Environment.NewLine
				+ "" + RM.GetString("") + Environment.NewLine
				+ "" + RM.GetString("") + ""
				+ Environment.NewLine + Environment.NewLine
				+ RM.GetString("") + Environment.NewLine
				+ RM.GetString("");
			MessageBox.Show(message, RM.GetString(""), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void cbbSmartFirewall_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (!this.fLoaded || this.cbbSmartFirewall.SelectedIndex == -1)
				{
					return;
				}
				this.cbbSmartFirewall.Text = RM.GetString("Updating");
				this.cbbSmartFirewall.Enabled = false;
				if (this.cbbSmartFirewall.SelectedIndex == 0)
				{
					CSM.Get().ClearFirewallRules("Computer");
				}
				else
				{
					if (_SmartFirewall > 0)
					{
						CSM.Get().ClearFirewallRules("Applications");
					}
					CSM.Get().CreateSmartFirewallRules(this.cbbSmartFirewall.SelectedIndex);
				}
				_SmartFirewall = this.cbbSmartFirewall.SelectedIndex;
				VSSettings.SetIntegerItem("SmartFirewall", _SmartFirewall);
				this.cbbSmartFirewall.Enabled = true;
			}
			catch (Exception ex)
			{
				DeveloperLog.LogError("Exception in cbbSmartFirewall_SelectedIndexChanged: " + ex.Message + " " + ex.StackTrace);
			}
		}

		private void cbbUILanguage_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.fLoaded || this.cbbUILanguage.SelectedIndex == -1)
			{
				return;
			}
			int selectedIndex = this.cbbUILanguage.SelectedIndex;
			switch (selectedIndex)
			{
			case 0:
				_UILanguage = "bg-BG";
				break;
			case 1:
				_UILanguage = "zh-CN";
				break;
			case 2:
				_UILanguage = "cs-CZ";
				break;
			case 3:
				_UILanguage = "da-DK";
				break;
			case 4:
				_UILanguage = "nl-NL";
				break;
			case 5:
				_UILanguage = "en-US";
				break;
			case 6:
				_UILanguage = "et-EE";
				break;
			case 7:
				_UILanguage = "fi-FI";
				break;
			case 8:
				_UILanguage = "fr-FR";
				break;
			case 9:
				_UILanguage = "de-DE";
				break;
			case 10:
				_UILanguage = "el-GR";
				break;
			case 11:
				_UILanguage = "hu-HU";
				break;
			case 12:
				_UILanguage = "it-IT";
				break;
			case 13:
				_UILanguage = "ja-JP";
				break;
			case 14:
				_UILanguage = "lv-LV";
				break;
			case 15:
				_UILanguage = "lt-LT";
				break;
			case 16:
				_UILanguage = "pl-PL";
				break;
			case 17:
				_UILanguage = "pt-PT";
				break;
			case 18:
				_UILanguage = "pt-BR";
				break;
			case 19:
				_UILanguage = "ro-RO";
				break;
			case 20:
				_UILanguage = "ru-RU";
				break;
			case 21:
				_UILanguage = "sk-SK";
				break;
			case 22:
				_UILanguage = "sl-SI";
				break;
			case 23:
				_UILanguage = "es-ES";
				break;
			case 24:
				_UILanguage = "sv-SE";
				break;
			case 25:
				_UILanguage = "tr-TR";
				break;
			case 26:
				_UILanguage = "uk-UA";
				break;
			}
			switch (selectedIndex)
			{
			case 0:
				this.pbFlag.BackgroundImage = Resources.flag_bg_BG;
				break;
			case 1:
				this.pbFlag.BackgroundImage = Resources.flag_zh_CN;
				break;
			case 2:
				this.pbFlag.BackgroundImage = Resources.flag_cs_CZ;
				break;
			case 3:
				this.pbFlag.BackgroundImage = Resources.flag_da_DK;
				break;
			case 4:
				this.pbFlag.BackgroundImage = Resources.flag_nl_NL;
				break;
			case 5:
				this.pbFlag.BackgroundImage = Resources.flag_en_US;
				break;
			case 6:
				this.pbFlag.BackgroundImage = Resources.flag_et_EE;
				break;
			case 7:
				this.pbFlag.BackgroundImage = Resources.flag_fi_FI;
				break;
			case 8:
				this.pbFlag.BackgroundImage = Resources.flag_fr_FR;
				break;
			case 9:
				this.pbFlag.BackgroundImage = Resources.flag_de_DE;
				break;
			case 10:
				this.pbFlag.BackgroundImage = Resources.flag_el_GR;
				break;
			case 11:
				this.pbFlag.BackgroundImage = Resources.flag_hu_HU;
				break;
			case 12:
				this.pbFlag.BackgroundImage = Resources.flag_it_IT;
				break;
			case 13:
				this.pbFlag.BackgroundImage = Resources.flag_ja_JP;
				break;
			case 14:
				this.pbFlag.BackgroundImage = Resources.flag_lv_LV;
				break;
			case 15:
				this.pbFlag.BackgroundImage = Resources.flag_lt_LT;
				break;
			case 16:
				this.pbFlag.BackgroundImage = Resources.flag_pl_PL;
				break;
			case 17:
				this.pbFlag.BackgroundImage = Resources.flag_pt_PT;
				break;
			case 18:
				this.pbFlag.BackgroundImage = Resources.flag_pt_BR;
				break;
			case 19:
				this.pbFlag.BackgroundImage = Resources.flag_ro_RO;
				break;
			case 20:
				this.pbFlag.BackgroundImage = Resources.flag_ru_RU;
				break;
			case 21:
				this.pbFlag.BackgroundImage = Resources.flag_sk_SK;
				break;
			case 22:
				this.pbFlag.BackgroundImage = Resources.flag_sl_SI;
				break;
			case 23:
				this.pbFlag.BackgroundImage = Resources.flag_es_ES;
				break;
			case 24:
				this.pbFlag.BackgroundImage = Resources.flag_sv_SE;
				break;
			case 25:
				this.pbFlag.BackgroundImage = Resources.flag_tr_TR;
				break;
			case 26:
				this.pbFlag.BackgroundImage = Resources.flag_uk_UA;
				break;
			}
			VSSettings.SetStringItem("UILanguage", _UILanguage);
			this.LoadTextsAndColors();
			this.pnBasic.Refresh();
		}

		private void linkLblGPL_LinkClicked(object sender, EventArgs e)
		{
			Process.Start("http://www.gnu.org/licenses/gpl-2.0.html");
		}
	}
}
