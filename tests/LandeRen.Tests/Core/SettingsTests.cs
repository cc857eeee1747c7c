using System;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Core
{
    public class SettingsTests
    {
        static SettingsTests() => TestEnvironment.Use();   // VSSettings reads Paths.SettingsPath once and creates the missing file

        [Fact]
        public void LocalSettingsAreSavedAndLoadedAgain()
        {
            LocalSettings._AlwaysOnTop = true;
            LocalSettings._Opacity = 80;
            LocalSettings._Email = "ann@example.org";
            LocalSettings.SaveSettingsToFile();

            LocalSettings._AlwaysOnTop = false;
            LocalSettings._Opacity = 0;
            LocalSettings._Email = null;
            LocalSettings.LoadSettingsIntoVariables();

            Assert.True(LocalSettings._AlwaysOnTop);
            Assert.Equal(80, LocalSettings._Opacity);
            Assert.Equal("ann@example.org", LocalSettings._Email);
            Assert.Equal(0, VSSettings.GetIntegerItem("Connection.PingResult"));   // not stored: the declared default
            Assert.Throws<ArgumentException>(() => VSSettings.GetStringItem("NoSuchSetting"));
        }

        [Fact]
        public void SettingsMoveToAppDataOnceTheUpdatesFirstRunMarkerIsInProgramData()
        {
            string programData = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lr-pd-" + Guid.NewGuid().ToString("N")), appData = Paths.AppDataPath;
            System.IO.File.WriteAllText(programData + @"\CyberLock\FirstRunAfterUpdate.ini", "");   // under Mono a file of that name
            Environment.SetEnvironmentVariable("ProgramData", programData);   // Windows sets it; Mono has no such variable
            try
            {
                Paths.AppDataPath = programData + "-appdata";
                Assert.Equal(Paths.AppDataPath, Paths.GetSettingsPath());
            }
            finally
            {
                Environment.SetEnvironmentVariable("ProgramData", null);
                Paths.AppDataPath = appData;
            }
        }
    }
}
