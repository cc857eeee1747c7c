using System;
using System.Runtime.InteropServices;

namespace CyberLock
{
    // Win32 calls of FormSlideEffect and FullScreenDetector (v7/Legacy), written from their callers.
    internal static partial class NativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        internal struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool AnimateWindow(IntPtr hWnd, int dwTime, FormSlideEffect.AnimateWindowFlags dwFlags);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern int GetClassName(IntPtr hWnd, [Out] char[] lpClassName, int nMaxCount);
    }
}
