using System;
using System.IO;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Core
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsAreSavedAndLoadedAgain()
        {
            // Paths.SettingsPath is settable; VSSettings reads it once, when first used.
            Paths.SettingsPath = Path.Combine(Path.GetTempPath(), "lr-settings-" + Guid.NewGuid().ToString("N"));
            VSSettings.SetStringItem("Setup.Language", "en-US");
            VSSettings.SetIntegerItem("DX.NumTimesConnected", 7);

            Assert.Equal("en-US", VSSettings.GetStringItem("Setup.Language"));
            Assert.Equal(7, VSSettings.GetIntegerItem("DX.NumTimesConnected"));
            Assert.Equal(0, VSSettings.GetIntegerItem("Connection.PingResult"));   // not stored: the declared default
        }
    }
}
