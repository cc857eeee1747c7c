// Written from its callers (ElneNor, AnalysisService): a PE file parser reading the headers, sections, imports,
// exports, resources, debug, delay-import, TLS and load-config directories from the file bytes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using static CyberLock.Features.Structures;

namespace CyberLock.Features
{
    internal class ImportFunction
    {
        internal string Name;
        internal string DLL;
        internal ushort Ordinal; // for an import by ordinal (Name is null)
    }

    internal class ExportFunction
    {
        internal string Name;
    }

    internal static class Utility
    {
        static readonly string[] ResourceTypes = { null, "RT_CURSOR", "RT_BITMAP", "RT_ICON", "RT_MENU", "RT_DIALOG",
            "RT_STRING", "RT_FONTDIR", "RT_FONT", "RT_ACCELERATOR", "RT_RCDATA", "RT_MESSAGETABLE", "RT_GROUP_CURSOR",
            null, "RT_GROUP_ICON", null, "RT_VERSION", "RT_DLGINCLUDE", null, "RT_PLUGPLAY", "RT_VXD", "RT_ANICURSOR",
            "RT_ANIICON", "RT_HTML", "RT_MANIFEST" };

        internal static string ResolveTargetMachine(ushort machine) =>
            Enum.IsDefined(typeof(Constants.FileHeaderMachine), machine) ? ((Constants.FileHeaderMachine)machine).ToString() : "unknown";

        /// <summary>The 16 flag bits of IMAGE_FILE_HEADER.Characteristics, lowest bit first, as "True,False,...".</summary>
        internal static string ResolveFileCharacteristics(ushort characteristics) =>
            string.Join(",", Enumerable.Range(0, 16).Select(i => ((characteristics >> i) & 1) == 1));

        internal static string ResolveResourceId(uint id) =>
            id < ResourceTypes.Length && ResourceTypes[id] != null ? ResourceTypes[id] : "unknown";

        /// <summary>File offset of an RVA, or null when no section holds it.</summary>
        internal static uint? SafeRVAtoFileMapping(uint rva, IMAGE_SECTION_HEADER[] sections)
        {
            foreach (var s in sections ?? new IMAGE_SECTION_HEADER[0])
                if (rva >= s.VirtualAddress && rva < (ulong)s.VirtualAddress + Math.Max(s.VirtualSize, s.SizeOfRawData))
                    return rva - s.VirtualAddress + s.PointerToRawData;
            return null;
        }
    }

    internal class PeFile : IDisposable
    {
        internal byte[] Buff { get; private set; }
        internal IMAGE_DOS_HEADER ImageDosHeader { get; }
        internal IMAGE_NT_HEADERS ImageNtHeaders { get; }
        internal IMAGE_SECTION_HEADER[] ImageSectionHeaders { get; }
        internal ImportFunction[] ImportedFunctions { get; }
        internal ExportFunction[] ExportedFunctions { get; }
        internal IMAGE_RESOURCE_DIRECTORY ImageResourceDirectory { get; }
        internal IMAGE_DEBUG_DIRECTORY ImageDebugDirectory { get; }
        internal IMAGE_DELAY_IMPORT_DESCRIPTOR ImageDelayImportDescriptor { get; }
        internal IMAGE_TLS_DIRECTORY ImageTlsDirectory { get; }
        internal IMAGE_LOAD_CONFIG_DIRECTORY ImageLoadConfigDirectory { get; }

        internal bool Is64Bit => ImageNtHeaders.OptionalHeader.Magic == 0x20B;
        internal bool Is32Bit => ImageNtHeaders.OptionalHeader.Magic == 0x10B;
        internal bool HasValidImportDir => ImportedFunctions != null;
        internal bool HasValidExportDir => ExportedFunctions != null;
        internal bool HasValidResourceDir => ImageResourceDirectory != null;
        // The certificate table's address is a file offset, not an RVA.
        internal bool HasValidSecurityDir
        {
            get
            {
                var d = ImageNtHeaders.OptionalHeader.CertificateTable;
                return d.VirtualAddress != 0 && d.Size != 0 && (ulong)d.VirtualAddress + d.Size <= (ulong)Buff.LongLength;
            }
        }

        /// <summary>MD5 of the lower-cased "module.function" list of the imports (module without its extension).</summary>
        internal string ImpHash
        {
            get
            {
                if (ImportedFunctions == null || ImportedFunctions.Length == 0)
                    return null;
                var list = ImportedFunctions.Select(f =>
                {
                    string dll = f.DLL.ToLowerInvariant();
                    foreach (var ext in new[] { ".dll", ".ocx", ".sys" })
                        if (dll.EndsWith(ext)) dll = dll.Substring(0, dll.Length - ext.Length);
                    return dll + "." + (f.Name ?? "ord" + f.Ordinal).ToLowerInvariant();
                });
                using (var md5 = MD5.Create())
                    return string.Concat(md5.ComputeHash(Encoding.ASCII.GetBytes(string.Join(",", list))).Select(x => x.ToString("x2")));
            }
        }

        internal static bool IsPEFile(string file)
        {
            try
            {
                var b = new byte[4096];
                int n;
                using (var fs = File.OpenRead(file))
                    n = fs.Read(b, 0, b.Length);
                if (n < 64 || BitConverter.ToUInt16(b, 0) != 0x5A4D)
                    return false;
                uint lfanew = BitConverter.ToUInt32(b, 60);
                return lfanew + 4 <= n && BitConverter.ToUInt32(b, (int)lfanew) == 0x00004550;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal PeFile(string file) : this(File.ReadAllBytes(file)) { }

        internal PeFile(byte[] buff)
        {
            Buff = buff;
            if (buff.Length < 64 || BitConverter.ToUInt16(buff, 0) != 0x5A4D)
                throw new BadImageFormatException("No MZ header.");
            ImageDosHeader = new IMAGE_DOS_HEADER(buff);
            long nt = ImageDosHeader.e_lfanew;
            if (nt + 24 > buff.Length || BitConverter.ToUInt32(buff, (int)nt) != 0x00004550)
                throw new BadImageFormatException("No PE signature.");
            var fh = new IMAGE_FILE_HEADER(buff, nt + 4);
            ImageNtHeaders = new IMAGE_NT_HEADERS { FileHeader = fh, OptionalHeader = new IMAGE_OPTIONAL_HEADER(buff, nt + 24) };
            long sh = nt + 24 + fh.SizeOfOptionalHeader;
            ImageSectionHeaders = Enumerable.Range(0, fh.NumberOfSections).Select(i => new IMAGE_SECTION_HEADER(buff, sh + i * 40)).ToArray();

            var oh = ImageNtHeaders.OptionalHeader;
            bool x64 = Is64Bit;
            ImportedFunctions = Read(oh.ImportTable, o => ReadImports(o, x64));
            ExportedFunctions = Read(oh.ExportTable, ReadExports);
            ImageResourceDirectory = Read(oh.ResourceTable, o => new IMAGE_RESOURCE_DIRECTORY(buff, o, o));
            ImageDebugDirectory = Read(oh.Debug, o => new IMAGE_DEBUG_DIRECTORY(buff, o));
            ImageDelayImportDescriptor = Read(oh.DelayImportDescriptor, o => new IMAGE_DELAY_IMPORT_DESCRIPTOR(buff, o));
            ImageTlsDirectory = Read(oh.TLSTable, o => new IMAGE_TLS_DIRECTORY(buff, o, x64));
            ImageLoadConfigDirectory = Read(oh.LoadConfigTable, o => new IMAGE_LOAD_CONFIG_DIRECTORY(buff, o, x64));
        }

        uint? Offset(uint rva) => Utility.SafeRVAtoFileMapping(rva, ImageSectionHeaders);

        // A data directory that is absent, or that cannot be read, is null.
        T Read<T>(IMAGE_DATA_DIRECTORY dir, Func<long, T> read) where T : class
        {
            try
            {
                uint? o = dir.VirtualAddress == 0 ? null : Offset(dir.VirtualAddress);
                return o.HasValue ? read(o.Value) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        string CString(uint rva)
        {
            long o = Offset(rva) ?? throw new BadImageFormatException("Name outside the sections.");
            long end = o;
            while (end < Buff.Length && Buff[end] != 0) end++;
            return Encoding.ASCII.GetString(Buff, (int)o, (int)(end - o));
        }

        ImportFunction[] ReadImports(long o, bool x64)
        {
            var list = new List<ImportFunction>();
            // IMAGE_IMPORT_DESCRIPTOR (20 bytes): OriginalFirstThunk, TimeDateStamp, ForwarderChain, Name, FirstThunk
            for (; BitConverter.ToUInt32(Buff, (int)o + 12) != 0; o += 20)
            {
                string dll = CString(BitConverter.ToUInt32(Buff, (int)o + 12));
                uint thunks = BitConverter.ToUInt32(Buff, (int)o);
                if (thunks == 0) thunks = BitConverter.ToUInt32(Buff, (int)o + 16);
                long t = Offset(thunks) ?? throw new BadImageFormatException("Thunks outside the sections.");
                for (int size = x64 ? 8 : 4; ; t += size)
                {
                    ulong thunk = x64 ? BitConverter.ToUInt64(Buff, (int)t) : BitConverter.ToUInt32(Buff, (int)t);
                    if (thunk == 0) break;
                    bool byOrdinal = x64 ? (thunk & 0x8000000000000000) != 0 : (thunk & 0x80000000) != 0;
                    // else an RVA of IMAGE_IMPORT_BY_NAME: a 2-byte hint, then the name
                    list.Add(byOrdinal ? new ImportFunction { DLL = dll, Ordinal = (ushort)thunk }
                                       : new ImportFunction { DLL = dll, Name = CString((uint)thunk + 2) });
                }
            }
            return list.ToArray();
        }

        ExportFunction[] ReadExports(long o)
        {
            // IMAGE_EXPORT_DIRECTORY: NumberOfNames at 24, AddressOfNames at 32
            uint count = BitConverter.ToUInt32(Buff, (int)o + 24);
            long names = count == 0 ? 0 : Offset(BitConverter.ToUInt32(Buff, (int)o + 32)) ?? throw new BadImageFormatException("Export names outside the sections.");
            var list = new List<ExportFunction>();
            for (long i = 0; i < count; i++)
                list.Add(new ExportFunction { Name = CString(BitConverter.ToUInt32(Buff, (int)(names + i * 4))) });
            return list.ToArray();
        }

        public void Dispose()
        {
            Buff = null;
        }
    }
}
