namespace CyberLock
{
    // Written from its callers (Main.Background.cs MaintenanceLoop, Main.TrayAndLanguage.cs SettingsAndDasFixes,
    // Settings.TitleBarAndBackup.cs): refreshes what the client holds from the cloud SQL database, the community rulesets.
    // SQL Server is not here: the reader answers an empty list.
    internal static partial class SQL
    {
        internal static void UpdateLandeRenVariablesFromSQLDatabase()
        {
            CurrentData.ResetCommunityRulesets(GetCommunityRulesetsFromElneNorSQLDatabase());
        }
    }
}
