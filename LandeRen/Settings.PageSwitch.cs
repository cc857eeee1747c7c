using System.Windows.Forms;

// Members of the Settings form that its files call but that no Settings file defines
// (written from their callers: ShowFullScreen in Settings.LoadSettings.cs, ApplyLanguage in Settings.Language.cs).
namespace CyberLock
{
    internal partial class Settings : Form
    {
        //Pages: each brings its page to the front
        private void ShowPane(Panel pane)
        {
            pane.Visible = true;
            pane.BringToFront();
        }

        private void ShowAdvancedOptions() { ShowPane(pnAdvanced); }
        private void ShowWebProtection() { ShowPane(pnWebApps); }
        private void ShowVulLinks() { ShowPane(pnAttackChains); }

        private void ShowImprovisedOptions(bool focus)
        {
            ShowPane(pnTweaks);
            if (focus) pnTweaks.Focus();
        }

        private void ShowCustomPolicy() { ShowPane(pnCustom); }
        private void ShowUtilityHelpers() { ShowPane(pnUtility); }
        // the search box (txtSearch_KeyUp) filters the whitelist by path, as the left-out LandeRen.UI version's whitelist view registers its list
        private void ShowWhitelist() { ShowPane(pnWhitelist); ApplySearchFilter(_WhitelistBindingSource, "ProcessPath LIKE '%{0}%'"); }
        private void ShowUserLog() { ShowPane(pnUserLog); }
        private void ShowCommandLines() { ShowPane(pnCommandLines); }
        // no page of its own: banned (blocked) command lines stand on the command-lines page
        private void ShowBannedItems() { ShowPane(pnCommandLines); }
        private void ShowQuarantinedItems() { ShowPane(pnQuarantine); }
        private void ShowRules() { ShowPane(pnRules); }
        private void ShowRulesAlt() { ShowPane(pnRulesAlt); }
        private void ShowRegister() { ShowPane(pnRegister); }
        private void ShowSiriusGPTOptions() { ShowPane(pnSiriusGPT); }
        private void ShowManagementConsole() { ShowPane(pnManagementConsole); }

        //The enabled states that follow the settings (as LoadSettings sets them)
        private void UpdateControlStates()
        {
            cbbEmailClientLinks.Enabled = LocalSettings._EmailClientLinks != 0 && CurrentData.WindowsSandboxIsInstalled;
            txtProxyAddress.Enabled = LocalSettings._CustomProxy;
            txtProxyPort.Enabled = LocalSettings._CustomProxy;
        }
    }
}
