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
    }
}
