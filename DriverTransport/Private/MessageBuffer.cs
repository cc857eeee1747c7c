using System.Runtime.InteropServices;

namespace DriverTransport
{
    // FILTER_MESSAGE_HEADER + the driver's process-creation message; 8224 bytes, filled in place by FilterGetMessage
    [StructLayout(LayoutKind.Sequential)]
    internal class MessageBuffer
    {
        public FilterMessageHeader m_MessageHdr;
        public ProcessMessage m_contents;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct FilterMessageHeader
    {
        public uint replyLength;
        public ulong messageId;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct ProcessMessage
    {
        public uint m_ProcessId;
        public uint m_ParentId;
        public DriverString m_imagePathname;
        public DriverString m_cmdLine;
    }

    // WCHAR[2050], NUL-terminated
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct DriverString
    {
        public const int Length = 2050;
        public fixed ushort chars[Length];

        public static implicit operator string(DriverString value)
        {
            var p = (char*)value.chars;
            int n = 0;
            while (n < Length && p[n] != '\0')
                n++;
            return new string(p, 0, n);
        }
    }

    // FILTER_REPLY_HEADER + verdict; 17 bytes go to FilterReplyMessage
    [StructLayout(LayoutKind.Sequential)]
    internal struct ReplyBuffer
    {
        public FilterReplyHeader m_Reply;
        public ReplyContents m_Contents;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct FilterReplyHeader
    {
        public int status;
        public ulong messageId;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct ReplyContents
    {
        [MarshalAs(UnmanagedType.U1)]
        public bool safeToOpen;
    }
}
