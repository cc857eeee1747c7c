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
        public void WindowsVersionAndHomeEditionAreReadFromTheRegistry()
        {
            const string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";   // Mono keeps it under /etc/mono/registry
            string stored = VSSettings.GetStringItem("OSVersion");
            Microsoft.Win32.Registry.SetValue(key, "BuildLabEx", "22621.1.amd64fre.ni_release.220506-1250");
            Microsoft.Win32.Registry.SetValue(key, "ProductName", "Windows 10 Home");   // what Windows 11 Home still writes there
            try
            {
                Assert.Equal("11", Utilities.GetOSVersion());
                Assert.Equal("11", VSSettings.GetStringItem("OSVersion"));
                LocalSettings.LoadSettingsIntoVariables();
                Assert.True(LocalSettings._IsWindowsHomeEdition);
            }
            finally
            {
                using (var version = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", true))
                    foreach (string name in new[] { "BuildLabEx", "ProductName" }) version.DeleteValue(name);
                VSSettings.SetStringItem("OSVersion", stored);
                LocalSettings.LoadSettingsIntoVariables();
            }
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
