/*
 * Reports whether the foreground window covers the full bounds of at least one monitor, ignoring
 * the desktop shell windows Progman and WorkerW. It returns false when there is no foreground
 * window or its rectangle cannot be read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyberLock
{
    internal static class FullScreenDetector
    {
        internal static bool IsAnotherAppFullScreen()
        {
            var fgWindow = NativeMethods.GetForegroundWindow();
            if (fgWindow == IntPtr.Zero) return false;

            NativeMethods.RECT rect;
            if (!NativeMethods.GetWindowRect(fgWindow, out rect)) return false;

            // Check if it covers any physical screen (handles multi-monitor)
            var screens = Screen.AllScreens;
            for (int i = 0; i < screens.Length; i++)
            {
                Rectangle b = screens[i].Bounds;
                // Covering means reaching or passing every edge; for example, a window rect of
                // 0,0,1920,1080 against screen bounds of 0,0,1920,1080 counts.
                if (rect.Left <= b.Left && rect.Top <= b.Top && rect.Right >= b.Right && rect.Bottom >= b.Bottom)
                {
                    var cn = new char[256];
                    NativeMethods.GetClassName(fgWindow, cn, 256);
                    string className = new string(cn).TrimEnd('\0');

                    // Skip desktop and shell classes - not real foreground apps
                    if (className == "Progman" || className == "WorkerW")
                        continue;

                    return true;
                }
            }
            return false;
        }
    }
}
