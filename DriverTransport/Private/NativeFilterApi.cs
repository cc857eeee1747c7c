using System;
using System.Runtime.InteropServices;

namespace DriverTransport
{
    internal static class NativeFilterApi
    {
        [DllImport("fltlib.dll", CharSet = CharSet.Unicode)]
        public static extern int FilterConnectCommunicationPort(string lpPortName, uint dwOptions, IntPtr lpContext, ushort wSizeOfContext, IntPtr lpSecurityAttributes, out IntPtr hPort);

        [DllImport("fltlib.dll")]
        public static extern int FilterSendMessage(IntPtr hPort, IntPtr lpInBuffer, uint dwInBufferSize, IntPtr lpOutBuffer, uint dwOutBufferSize, IntPtr lpBytesReturned);

        [DllImport("fltlib.dll")]
        public static extern int FilterGetMessage(IntPtr hPort, IntPtr lpMessageBuffer, uint dwMessageBufferSize, IntPtr lpOverlapped);

        [DllImport("fltlib.dll")]
        public static extern int FilterReplyMessage(IntPtr hPort, IntPtr lpReplyBuffer, uint dwReplyBufferSize);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr CreateIoCompletionPort(IntPtr fileHandle, IntPtr existingCompletionPort, UIntPtr completionKey, uint numberOfConcurrentThreads);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool GetQueuedCompletionStatus(IntPtr completionPort, out uint lpNumberOfBytes, out UIntPtr lpCompletionKey, out IntPtr lpOverlapped, int dwMilliseconds);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CancelIoEx(IntPtr hFile, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr hObject);
    }
}
