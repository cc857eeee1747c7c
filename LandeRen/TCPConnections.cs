using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CyberLock
{
    // The IPv4 TCP connections of the machine with their owning process (iphlpapi GetExtendedTcpTable).
    internal class TCPConnections : IDisposable
    {
        private const int AF_INET = 2;
        private const int TCP_TABLE_OWNER_PID_ALL = 5;

        [StructLayout(LayoutKind.Sequential)]
        internal struct MIB_TCPROW_OWNER_PID
        {
            public uint State;
            public uint LocalAddr;
            public uint LocalPort;
            public uint RemoteAddr;
            public uint RemotePort;
            public int PID;
        }

        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern uint GetExtendedTcpTable(IntPtr pTcpTable, ref int dwOutBufLen, bool sort, int ipVersion, int tblClass, uint reserved);

        private IntPtr table = IntPtr.Zero;

        internal IEnumerable<MIB_TCPROW_OWNER_PID> GetAllConnections()
        {
            int size = 0;
            GetExtendedTcpTable(IntPtr.Zero, ref size, true, AF_INET, TCP_TABLE_OWNER_PID_ALL, 0);
            Dispose();
            table = Marshal.AllocHGlobal(size);
            List<MIB_TCPROW_OWNER_PID> rows = new List<MIB_TCPROW_OWNER_PID>();
            if (GetExtendedTcpTable(table, ref size, true, AF_INET, TCP_TABLE_OWNER_PID_ALL, 0) == 0)
            {
                int count = Marshal.ReadInt32(table);
                int rowSize = Marshal.SizeOf(typeof(MIB_TCPROW_OWNER_PID));
                for (int i = 0; i < count; i++)
                {
                    rows.Add(Marshal.PtrToStructure<MIB_TCPROW_OWNER_PID>(table + 4 + i * rowSize));
                }
            }
            return rows;
        }

        public void Dispose()
        {
            if (table != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(table);
                table = IntPtr.Zero;
            }
        }
    }
}
