using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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

        [Fact]
        public void SmartModeStaysOnWhileACountedUSBDriveIsIn()
        {
            LocalSettings._Password = null;
            LocalSettings._ManuallyDeactivatedShieldClicked = LocalSettings._StayActive = LocalSettings._ManuallyDeactivatedUSB = false;
            bool usbSupport = LocalSettings._USBSupport;
            LocalSettings._USBSupport = true;
            using (var main = new Main())
            {
                main.SetMode(VSMode.SmartON);
                typeof(Main).GetField("_usbDriveCount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, 1);
                typeof(Main).GetMethod("AutoToggle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { VSMode.SmartON });   // the half-second check, no browser running
                Assert.Equal(VSMode.SmartON, CurrentData.GetMode());
            }
            LocalSettings._USBSupport = usbSupport;
        }

        [Fact]
        public void MenuEntriesOpenSettingsOnTheirPages()
        {
            LocalSettings._Password = null;
            using (var main = new Main())
            {
                foreach (var (entry, page) in new (ToolStripMenuItem, System.Func<Settings, Panel>)[] {
                    (main.SettingsToolStripMenuItem, s => s.pnBasic), (main.RulesToolStripMenuItem, s => s.pnRules), (main.RegisterToolStripMenuItem, s => s.pnRegister) })
                {
                    bool shown = false;
                    var timer = new Timer { Interval = 300 };   // the window is modal: look at it and close it from inside its loop
                    timer.Tick += (o, e) => { var open = Application.OpenForms.OfType<Settings>().FirstOrDefault(); if (open == null) return; shown = page(open).Visible; open.Close(); };
                    timer.Start();
                    entry.PerformClick();
                    timer.Dispose();
                    Assert.True(shown, entry.Name);
                }
            }
        }
    }
}
