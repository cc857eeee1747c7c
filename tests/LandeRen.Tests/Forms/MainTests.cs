using CyberLock;
using Xunit;

namespace LandeRen.Tests.Forms
{
    // The shield window (Main) under Xvfb: built, not shown (Main_Load's start-up work runs only on Show).
    public class MainTests
    {
        static MainTests() => TestEnvironment.Use();

        [Fact]
        public void TrainingModeMenuItemSwitchesTheModeAndTheShield()
        {
            LocalSettings._Password = null;
            using (var main = new Main())
            {
                main.SetMode(VSMode.AlwaysON);
                var shield = main.pbShield.Image;
                var tray = main.TrayIcon.Icon;

                main.TRAININGModeToolStripMenuItem.PerformClick();   // the designer wires it to TrainingMode_Click

                Assert.Equal(VSMode.Training, CurrentData.GetMode());
                Assert.NotSame(shield, main.pbShield.Image);          // gadgetblue -> gadgetred
                Assert.NotSame(tray, main.TrayIcon.Icon);              // ontrayicon -> offtrayicon
            }
        }
    }
}
