using System;
using System.Diagnostics;

namespace DriverTransport
{
    internal static class HelperMethods
    {
        // HRESULT_FROM_WIN32
        public static int GetHRFromWin32(int win32Error)
        {
            return win32Error <= 0 ? win32Error : unchecked((int)(((uint)win32Error & 0x0000FFFF) | (7 << 16) | 0x80000000));
        }

        public static void GetProcessName(uint processId, ref string processName)
        {
            try
            {
                processName = Process.GetProcessById((int)processId).ProcessName;
            }
            catch (Exception ex)
            {
                AppLog.LogDebug("Process name of {0} not found: {1}", processId, ex.Message);
            }
        }

        public static void GetProcessPath(uint processId, ref string processPath)
        {
            try
            {
                processPath = Process.GetProcessById((int)processId).MainModule.FileName;
            }
            catch (Exception ex)
            {
                AppLog.LogDebug("Process path of {0} not found: {1}", processId, ex.Message);
            }
        }
    }
}
