using System;

namespace DriverTransport
{
    internal static class AclMessageBuilder
    {
        // 20 bytes: source pid (8), target pid (8), access mask | command bits (4)
        public static byte[] GenerateMessage(uint sourcePid, uint targetPid, uint flags)
        {
            var message = new byte[20];
            Buffer.BlockCopy(BitConverter.GetBytes((ulong)sourcePid), 0, message, 0, 8);
            Buffer.BlockCopy(BitConverter.GetBytes((ulong)targetPid), 0, message, 8, 8);
            Buffer.BlockCopy(BitConverter.GetBytes(flags), 0, message, 16, 4);
            return message;
        }
    }
}
