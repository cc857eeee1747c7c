using System;
using System.IO;
using System.Text;

namespace CyberLock
{
    // Written from its callers (Main.cs: Main_DragDrop, LoadFile): reads the target path and the command-line
    // arguments of a Windows shortcut (.lnk, MS-SHLLINK: header, LinkTargetIDList, LinkInfo, StringData).
    internal sealed class LnkInfo
    {
        internal string TargetPath;
        internal string FullCommandLineRaw;
        internal string Error;
    }

    internal static class LnkParser
    {
        internal static LnkInfo ParseLnkFile(string path)
        {
            var info = new LnkInfo();
            try
            {
                byte[] b = File.ReadAllBytes(path);
                if (b.Length < 0x4C || BitConverter.ToInt32(b, 0) != 0x4C)
                    throw new InvalidDataException("not a shell link");
                int flags = BitConverter.ToInt32(b, 0x14);
                bool unicode = (flags & 0x80) != 0;
                int pos = 0x4C;
                if ((flags & 0x01) != 0)
                    pos += 2 + BitConverter.ToUInt16(b, pos);
                if ((flags & 0x02) != 0)
                {
                    int size = BitConverter.ToInt32(b, pos);
                    int headerSize = BitConverter.ToInt32(b, pos + 4);
                    int basePath = BitConverter.ToInt32(b, pos + 16);
                    int suffix = BitConverter.ToInt32(b, pos + 24);
                    int linkInfoFlags = BitConverter.ToInt32(b, pos + 8);
                    int network = pos + BitConverter.ToInt32(b, pos + 20);   // CommonNetworkRelativeLink: its NetName at the offset it holds at 8
                    string target = (linkInfoFlags & 1) != 0 ? ReadZ(b, pos + basePath, false)
                        : (linkInfoFlags & 2) != 0 ? ReadZ(b, network + BitConverter.ToInt32(b, network + 8), false) + "\\" : null;
                    if ((linkInfoFlags & 1) != 0 && headerSize >= 0x24)
                    {
                        int basePathU = BitConverter.ToInt32(b, pos + 28);
                        if (basePathU != 0) target = ReadZ(b, pos + basePathU, true);
                    }
                    if (target != null) info.TargetPath = target + ReadZ(b, pos + suffix, false);
                    pos += size;
                }
                string arguments = null;
                foreach (int bit in new[] { 0x04, 0x08, 0x10, 0x20, 0x40 })
                {
                    if ((flags & bit) == 0) continue;
                    int count = BitConverter.ToUInt16(b, pos);
                    int bytes = unicode ? count * 2 : count;
                    string value = (unicode ? Encoding.Unicode : Encoding.Default).GetString(b, pos + 2, bytes);
                    if (bit == 0x08 && string.IsNullOrEmpty(info.TargetPath)) info.TargetPath = value;
                    if (bit == 0x20) arguments = value;
                    pos += 2 + bytes;
                }
                string quoted = (info.TargetPath ?? string.Empty).Contains(" ") ? "\"" + info.TargetPath + "\"" : info.TargetPath;
                info.FullCommandLineRaw = string.IsNullOrEmpty(arguments) ? quoted : quoted + " " + arguments;
            }
            catch (Exception ex)
            {
                info.Error = ex.Message;
            }
            return info;
        }

        private static string ReadZ(byte[] b, int start, bool unicode)
        {
            int end = start;
            if (unicode)
            {
                while (end + 1 < b.Length && (b[end] != 0 || b[end + 1] != 0)) end += 2;
                return Encoding.Unicode.GetString(b, start, end - start);
            }
            while (end < b.Length && b[end] != 0) end++;
            return Encoding.Default.GetString(b, start, end - start);
        }
    }
}
