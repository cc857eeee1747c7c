using System;
using System.IO;
using CyberLock;

namespace LandeRen.Tests
{
    // The app's static state is made once per process: CurrentData creates its storages from Paths when first touched,
    // VSSettings reads Paths.SettingsPath once. So every test class that touches them (itself or through the app's code)
    // calls TestEnvironment.Use() first: all of Paths in one temp folder, with the files Main_Load's start-up creates.
    static class TestEnvironment
    {
        static TestEnvironment()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lr-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Paths.ProgramDataPath = Paths.AppDataPath = Paths.UtilityPath = dir;
            Paths.SettingsPath = Path.Combine(dir, "Settings");
            Paths.UserLogPath = Path.Combine(dir, "UserLog.ini");
            Paths.WhitelistPath = Path.Combine(dir, "Whitelisted.ini");
            Paths.CommandLinePath = Path.Combine(dir, "CommandLog.ini");
            Paths.AttackChainPath = Path.Combine(dir, "CommandChains.db");
            Paths.QuarantinePath = Path.Combine(dir, "Quarantine");
            Paths.CustomFoldersPath = Path.Combine(dir, "Folders");
            Paths.RulesPath = Path.Combine(dir, "Rules");
            Paths.SignersPath = Path.Combine(dir, "Signers.ini");
            Storage.InitializeUserLogFileSchema(CurrentData._userLogFileName);
            Storage.InitializeWhitelistFileSchema(CurrentData._whitelistFileName);
            Storage.InitializeCommandLineFileSchema(CurrentData._commandlineFileName);
            Storage.InitializeAttackChainFileSchema(CurrentData._attackchainFileName);
            Storage.InitializeQuarantineFileSchema(CurrentData._quarantineFileName);
            Storage.InitializeCustomFoldersFileSchema(CurrentData._customFoldersFileName);
            Storage.InitializeRulesFileSchema(CurrentData._rulesFileName);
            Storage.InitializeSignersFileSchema(CurrentData._signersFileName);
        }

        internal static void Use() { }
    }
}
