// Written from its callers (ElneNor, PeFile): the PE header constants and structures the file-insight scorer reads.
// Each structure is read little-endian from the file bytes at its offset (layouts as in winnt.h).
using System;

namespace CyberLock.Features
{
    internal static class Constants
    {
        internal enum DataDirectoryIndex
        {
            Export, Import, Resource, Exception, Security, BaseReloc, Debug, Copyright,
            Globalptr, TLS, LoadConfig, BoundImport, IAT, DelayImport, COM_Descriptor, Reserved
        }

        internal enum FileHeaderMachine : ushort
        {
            I386 = 0x014C, IA64 = 0x0200, ARM = 0x01C0, ARMNT = 0x01C4, AMD64 = 0x8664, ARM64 = 0xAA64
        }
    }

    internal static class Structures
    {
        static ushort U16(byte[] b, long o) => BitConverter.ToUInt16(b, (int)o);
        static uint U32(byte[] b, long o) => BitConverter.ToUInt32(b, (int)o);
        static ulong U64(byte[] b, long o) => BitConverter.ToUInt64(b, (int)o);
        // A pointer-sized field: 4 bytes in PE32, 8 bytes in PE32+.
        static ulong Ptr(byte[] b, long o, bool x64) => x64 ? U64(b, o) : U32(b, o);

        internal class IMAGE_DOS_HEADER
        {
            internal ushort e_cblp, e_cp, e_crlc, e_cparhdr, e_minalloc, e_maxalloc, e_ss, e_sp,
                e_csum, e_ip, e_cs, e_lfarlc, e_ovno, e_oemid, e_oeminfo;
            internal uint e_lfanew;

            internal IMAGE_DOS_HEADER(byte[] b)
            {
                e_cblp = U16(b, 2); e_cp = U16(b, 4); e_crlc = U16(b, 6);
                e_cparhdr = U16(b, 8); e_minalloc = U16(b, 10); e_maxalloc = U16(b, 12); e_ss = U16(b, 14);
                e_sp = U16(b, 16); e_csum = U16(b, 18); e_ip = U16(b, 20); e_cs = U16(b, 22);
                e_lfarlc = U16(b, 24); e_ovno = U16(b, 26); e_oemid = U16(b, 36); e_oeminfo = U16(b, 38);
                e_lfanew = U32(b, 60);
            }
        }

        internal class IMAGE_FILE_HEADER
        {
            internal ushort Machine, NumberOfSections, SizeOfOptionalHeader, Characteristics;
            internal uint TimeDateStamp, PointerToSymbolTable, NumberOfSymbols;

            internal IMAGE_FILE_HEADER(byte[] b, long o)
            {
                Machine = U16(b, o); NumberOfSections = U16(b, o + 2); TimeDateStamp = U32(b, o + 4);
                PointerToSymbolTable = U32(b, o + 8); NumberOfSymbols = U32(b, o + 12);
                SizeOfOptionalHeader = U16(b, o + 16); Characteristics = U16(b, o + 18);
            }
        }

        internal class IMAGE_DATA_DIRECTORY
        {
            internal uint VirtualAddress, Size;
        }

        internal class IMAGE_OPTIONAL_HEADER
        {
            internal ushort Magic, MajorOperatingSystemVersion, MinorOperatingSystemVersion, MajorImageVersion,
                MinorImageVersion, Subsystem, DllCharacteristics;
            internal byte MajorLinkerVersion, MinorLinkerVersion;
            internal uint SizeOfInitializedData, SizeOfUninitializedData, AddressOfEntryPoint, BaseOfData,
                SizeOfImage, SizeOfHeaders, CheckSum, NumberOfRvaAndSizes;
            internal ulong ImageBase, SizeOfStackReserve, SizeOfStackCommit;
            internal IMAGE_DATA_DIRECTORY[] DataDirectory = new IMAGE_DATA_DIRECTORY[16];

            internal IMAGE_OPTIONAL_HEADER(byte[] b, long o)
            {
                Magic = U16(b, o);
                bool x64 = Magic == 0x20B;
                MajorLinkerVersion = b[o + 2]; MinorLinkerVersion = b[o + 3];
                SizeOfInitializedData = U32(b, o + 8); SizeOfUninitializedData = U32(b, o + 12);
                AddressOfEntryPoint = U32(b, o + 16);
                BaseOfData = x64 ? 0 : U32(b, o + 24);
                ImageBase = x64 ? U64(b, o + 24) : U32(b, o + 28);
                MajorOperatingSystemVersion = U16(b, o + 40); MinorOperatingSystemVersion = U16(b, o + 42);
                MajorImageVersion = U16(b, o + 44); MinorImageVersion = U16(b, o + 46);
                SizeOfImage = U32(b, o + 56); SizeOfHeaders = U32(b, o + 60); CheckSum = U32(b, o + 64);
                Subsystem = U16(b, o + 68); DllCharacteristics = U16(b, o + 70);
                SizeOfStackReserve = Ptr(b, o + 72, x64); SizeOfStackCommit = Ptr(b, o + (x64 ? 80 : 76), x64);
                NumberOfRvaAndSizes = U32(b, o + (x64 ? 108 : 92));
                long dd = o + (x64 ? 112 : 96);
                for (int i = 0; i < 16; i++)
                    DataDirectory[i] = i < NumberOfRvaAndSizes
                        ? new IMAGE_DATA_DIRECTORY { VirtualAddress = U32(b, dd + i * 8), Size = U32(b, dd + i * 8 + 4) }
                        : new IMAGE_DATA_DIRECTORY();
            }

            IMAGE_DATA_DIRECTORY D(Constants.DataDirectoryIndex i) => DataDirectory[(int)i];
            internal IMAGE_DATA_DIRECTORY ExportTable => D(Constants.DataDirectoryIndex.Export);
            internal IMAGE_DATA_DIRECTORY ImportTable => D(Constants.DataDirectoryIndex.Import);
            internal IMAGE_DATA_DIRECTORY ResourceTable => D(Constants.DataDirectoryIndex.Resource);
            internal IMAGE_DATA_DIRECTORY ExceptionTable => D(Constants.DataDirectoryIndex.Exception);
            internal IMAGE_DATA_DIRECTORY CertificateTable => D(Constants.DataDirectoryIndex.Security);
            internal IMAGE_DATA_DIRECTORY BaseRelocationTable => D(Constants.DataDirectoryIndex.BaseReloc);
            internal IMAGE_DATA_DIRECTORY Debug => D(Constants.DataDirectoryIndex.Debug);
            internal IMAGE_DATA_DIRECTORY TLSTable => D(Constants.DataDirectoryIndex.TLS);
            internal IMAGE_DATA_DIRECTORY LoadConfigTable => D(Constants.DataDirectoryIndex.LoadConfig);
            internal IMAGE_DATA_DIRECTORY BoundImport => D(Constants.DataDirectoryIndex.BoundImport);
            internal IMAGE_DATA_DIRECTORY IAT => D(Constants.DataDirectoryIndex.IAT);
            internal IMAGE_DATA_DIRECTORY DelayImportDescriptor => D(Constants.DataDirectoryIndex.DelayImport);
            internal IMAGE_DATA_DIRECTORY CLRRuntimeHeader => D(Constants.DataDirectoryIndex.COM_Descriptor);
            internal IMAGE_DATA_DIRECTORY Reserved => D(Constants.DataDirectoryIndex.Reserved);
        }

        internal class IMAGE_NT_HEADERS
        {
            internal IMAGE_FILE_HEADER FileHeader;
            internal IMAGE_OPTIONAL_HEADER OptionalHeader;
        }

        internal class IMAGE_SECTION_HEADER
        {
            internal uint VirtualSize, VirtualAddress, SizeOfRawData, PointerToRawData, Characteristics;
            internal uint PhysicalAddress => VirtualSize; // union Misc { PhysicalAddress; VirtualSize; }

            internal IMAGE_SECTION_HEADER(byte[] b, long o)
            {
                VirtualSize = U32(b, o + 8); VirtualAddress = U32(b, o + 12); SizeOfRawData = U32(b, o + 16);
                PointerToRawData = U32(b, o + 20); Characteristics = U32(b, o + 36);
            }
        }

        internal class IMAGE_DEBUG_DIRECTORY
        {
            internal uint TimeDateStamp, Type, SizeOfData, AddressOfRawData, PointerToRawData;

            internal IMAGE_DEBUG_DIRECTORY(byte[] b, long o)
            {
                TimeDateStamp = U32(b, o + 4); Type = U32(b, o + 12); SizeOfData = U32(b, o + 16);
                AddressOfRawData = U32(b, o + 20); PointerToRawData = U32(b, o + 24);
            }
        }

        internal class IMAGE_DELAY_IMPORT_DESCRIPTOR
        {
            internal uint grAttr, szName, phmod, pIAT, pINT, pBoundIAT;

            internal IMAGE_DELAY_IMPORT_DESCRIPTOR(byte[] b, long o)
            {
                grAttr = U32(b, o); szName = U32(b, o + 4); phmod = U32(b, o + 8);
                pIAT = U32(b, o + 12); pINT = U32(b, o + 16); pBoundIAT = U32(b, o + 20);
            }
        }

        internal class IMAGE_TLS_DIRECTORY
        {
            internal ulong StartAddressOfRawData, EndAddressOfRawData, AddressOfIndex, AddressOfCallBacks;

            internal IMAGE_TLS_DIRECTORY(byte[] b, long o, bool x64)
            {
                int p = x64 ? 8 : 4;
                StartAddressOfRawData = Ptr(b, o, x64); EndAddressOfRawData = Ptr(b, o + p, x64);
                AddressOfIndex = Ptr(b, o + 2 * p, x64); AddressOfCallBacks = Ptr(b, o + 3 * p, x64);
            }
        }

        internal class IMAGE_LOAD_CONFIG_DIRECTORY
        {
            internal uint Size, GuardFlags;
            internal ulong SecurityCookie, SEHandlerTable, SEHandlerCount, GuardCFCheckFunctionPointer,
                Reserved2, GuardCFFunctionTable, GuardCFFunctionCount;

            internal IMAGE_LOAD_CONFIG_DIRECTORY(byte[] b, long o, bool x64)
            {
                Size = U32(b, o);
                int p = x64 ? 8 : 4;
                // A field lies in the directory only when the directory's own Size reaches past it.
                ulong F(int off) => off + p <= Size ? Ptr(b, o + off, x64) : 0;
                int c = x64 ? 88 : 60; // SecurityCookie, then the pointer-sized fields that follow it
                SecurityCookie = F(c); SEHandlerTable = F(c + p); SEHandlerCount = F(c + 2 * p);
                GuardCFCheckFunctionPointer = F(c + 3 * p); Reserved2 = F(c + 4 * p);
                GuardCFFunctionTable = F(c + 5 * p); GuardCFFunctionCount = F(c + 6 * p);
                GuardFlags = c + 7 * p + 4 <= Size ? U32(b, o + c + 7 * p) : 0;
            }
        }

        internal class IMAGE_RESOURCE_DATA_ENTRY
        {
            internal uint OffsetToData, Size1;
        }

        internal class IMAGE_RESOURCE_DIRECTORY_ENTRY
        {
            internal uint ID;
            internal bool IsIdEntry;
            internal IMAGE_RESOURCE_DIRECTORY ResourceDirectory;
            internal IMAGE_RESOURCE_DATA_ENTRY ResourceDataEntry;
        }

        internal class IMAGE_RESOURCE_DIRECTORY
        {
            internal IMAGE_RESOURCE_DIRECTORY_ENTRY[] DirectoryEntries;

            // o: file offset of this directory; root: file offset of the resource section's root; depth limits a
            // malformed tree that points back at itself (a resource tree has three levels: type, name, language).
            internal IMAGE_RESOURCE_DIRECTORY(byte[] b, long o, long root, int depth = 0)
            {
                int n = U16(b, o + 12) + U16(b, o + 14);
                DirectoryEntries = new IMAGE_RESOURCE_DIRECTORY_ENTRY[n];
                for (int i = 0; i < n; i++)
                {
                    uint name = U32(b, o + 16 + i * 8), data = U32(b, o + 20 + i * 8);
                    var e = new IMAGE_RESOURCE_DIRECTORY_ENTRY { ID = name, IsIdEntry = (name & 0x80000000) == 0 };
                    long target = root + (data & 0x7FFFFFFF);
                    if ((data & 0x80000000) != 0)
                        e.ResourceDirectory = depth < 3 ? new IMAGE_RESOURCE_DIRECTORY(b, target, root, depth + 1) : null;
                    else
                        e.ResourceDataEntry = new IMAGE_RESOURCE_DATA_ENTRY { OffsetToData = U32(b, target), Size1 = U32(b, target + 4) };
                    DirectoryEntries[i] = e;
                }
            }
        }
    }
}
