using System;
using System.Runtime.InteropServices;

// Written from its callers (Error.cs: WinTrustData, ValidateDigitalSignature): the WINTRUST_FILE_INFO
// structure that WinVerifyTrust reads, which stands nowhere in the tree.
namespace CyberLock
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal sealed class WinTrustFileInfo : IDisposable
    {
        private uint cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
        private IntPtr pszFilePath;
        private IntPtr hFile = IntPtr.Zero;
        private IntPtr pgKnownSubject = IntPtr.Zero;

        internal WinTrustFileInfo(string filePath) { pszFilePath = Marshal.StringToCoTaskMemAuto(filePath); }

        public void Dispose()
        {
            if (pszFilePath != IntPtr.Zero) { Marshal.FreeCoTaskMem(pszFilePath); pszFilePath = IntPtr.Zero; }
        }
    }
}
