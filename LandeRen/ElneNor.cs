/*
 * Reads a Portable Executable file through PeFile and turns its headers, sections, imports,
 * exports, resources and embedded strings into a fixed list of text lines framed by markers such
 * as <FEX>, <!-- XHEADERS --> and <XLSTIMPORTS>. The constructor runs the whole pipeline at once.
 * ElneNor_Begin copies header values into fields, computes section and overlay entropy, scores
 * imported DLLs against a weight table and reads version info, then calls ElneNor_Builder to
 * format those fields into _ResultLines. Any exception that escapes marks the run unsuccessful and
 * empties the lines, so ReturnLines yields either the full list or an empty one.
 */
using CyberLock.Features;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Diagnostics;

using static CyberLock.Features.Constants;
using static CyberLock.Features.Structures;

namespace CyberLock
{
    /// <summary>
    /// Holds one extraction run. Every field is filled once during construction, and afterwards the
    /// instance only serves ReturnLines and Dispose. Fields whose structure is absent from the file
    /// keep their default zero, false or initializer text, and those defaults appear in the output
    /// unchanged.
    /// </summary>
    class ElneNor : IDisposable
    {
        /// <summary>
        /// Path, hash and size come from the caller. The hash is printed as given under the MD5
        /// label. The size both gates extraction, since zero or less aborts it, and feeds the
        /// FileSize and ImageSize lines.
        /// </summary>
        string _FilePath;
        string _FileHash;
        long _FileSize;

        int _UserSkillLevel = 1;
        /// <summary>
        /// _AnalysisType controls the string work. Any value above zero collects section strings, 1
        /// prints up to 100 of them and 2 up to 500. The default of 1 is always replaced by the
        /// constructor argument.
        /// </summary>
        int _AnalysisType = 1;
        int _VerdictType = 1;

        bool _Is32Bit;
        bool _Is64Bit;

        /// <summary>
        /// Each flag mirrors one DllCharacteristics bit and is set by
        /// ElneNor_DllCharacteristicsFlags. _DynamicBase and _DepCompliant become the DynamicBase
        /// and DepCompliant output lines.
        /// </summary>
        bool _DynamicBase;
        bool _ForceIntegrity;
        bool _DepCompliant;
        bool _NoIsolation;
        bool _NoSEH;
        bool _NoBind;
        bool _WdmDriver;
        bool _TerminalServerAware;

        /// <summary>
        /// Copied straight from PeFile's own validity checks. HasValidSecurityDir is written out as
        /// its own line.
        /// </summary>
        bool _HasValidImportDir;
        bool _HasValidExportDir;
        bool _HasValidResourceDir;
        bool _HasValidSecurityDir;

        /// <summary>
        /// _ExceptionCount tallies recoverable problems: guarded reads that fell back to MaxValue
        /// sentinels, entropy requests with no usable bytes, and hash failures. It grows by one per
        /// incident and nothing in this class resets it.
        /// </summary>
        int _ExceptionCount;

        // DOS_HEADER

        ushort _ImageDosHeader_e_cblp;
        /// <summary>
        /// The DOS header values are copied through the clamp helpers in ElneNor_Begin. e_lfanew is
        /// the only 32-bit member in this group.
        /// </summary>
        ushort _ImageDosHeader_e_cp;
        ushort _ImageDosHeader_e_crlc;
        ushort _ImageDosHeader_e_cparhdr;
        ushort _ImageDosHeader_e_minalloc;
        ushort _ImageDosHeader_e_maxalloc;
        ushort _ImageDosHeader_e_ss;
        ushort _ImageDosHeader_e_sp;
        ushort _ImageDosHeader_e_csum;
        ushort _ImageDosHeader_e_ip;
        ushort _ImageDosHeader_e_cs;
        ushort _ImageDosHeader_e_lfarlc;
        ushort _ImageDosHeader_e_ovno;
        ushort _ImageDosHeader_e_oemid;
        ushort _ImageDosHeader_e_oeminfo;
        uint _ImageDosHeader_e_lfanew;

        // FILE_HEADER

        string _ImageFileHeader_MachineFriendly = "Unknown";
        /// <summary>
        /// _ImageFileHeader_MachineFriendly comes from Utility.ResolveTargetMachine. The
        /// Architecture output line is built from this raw code through CPUArchitecture instead.
        /// </summary>
        ushort _ImageFileHeader_Machine;
        ushort _ImageFileHeader_NumberOfSections;
        uint _ImageFileHeader_TimeDateStamp;
        uint _ImageFileHeader_PointerToSymbolTable;
        uint _ImageFileHeader_NumberOfSymbols;
        ushort _ImageFileHeader_SizeOfOptionalHeader;
        ushort _ImageFileHeader_Characteristics;

        /// <summary>
        /// One boolean per position of the comma-separated characteristics text parsed in
        /// ElneNor_Begin. DEBUG_STRIPPED feeds the DebugStripped line.
        /// </summary>
        bool _ImageFileHeader_Characteristics_RELOCS_STRIPPED;
        bool _ImageFileHeader_Characteristics_EXECUTABLE_IMAGE;
        bool _ImageFileHeader_Characteristics_LINE_NUMS_STRIPPED;
        bool _ImageFileHeader_Characteristics_LOCAL_SYMS_STRIPPED;
        bool _ImageFileHeader_Characteristics_AGGRESIVE_WS_TRIM;
        bool _ImageFileHeader_Characteristics_LARGE_ADDRESS_AWARE;
        bool _ImageFileHeader_Characteristics_BYTES_REVERSED_LO;
        bool _ImageFileHeader_Characteristics_BYTES_REVERSED_HI;
        bool _ImageFileHeader_Characteristics_IMAGE_FILE_DLL;
        bool _ImageFileHeader_Characteristics_SYSTEM;
        bool _ImageFileHeader_Characteristics_UNIPROCESSOR_ONLY;
        bool _ImageFileHeader_Characteristics_DEBUG_STRIPPED;
        bool _ImageFileHeader_Characteristics_NET_RUN_FROM_SWAP;

        // DEBUG_DIRECTORY

        uint _ImageDebugDirectory_TimeDateStamp;
        /// <summary>
        /// These stay zero when there is no debug directory. A failed read sets all five to
        /// uint.MaxValue, so DebugSizeOfData prints 4294967295 and DebugType prints FFFFFFFF rather
        /// than zero.
        /// </summary>
        uint _ImageDebugDirectory_Type;
        uint _ImageDebugDirectory_SizeOfData;
        uint _ImageDebugDirectory_AddressOfRawData;
        uint _ImageDebugDirectory_PointerToRawData;

        // SectionHeader[0] (.text section)

        uint _SectionHeader_Text_VirtualSize;
        /// <summary>
        /// The eleven slot groups are filled by position in the section header table, not by
        /// section name. The Text slot takes whichever section comes first, Rdata the second, and
        /// so on up to Eleventh. A file with fewer sections leaves the later slots at zero, and
        /// sections after the eleventh are not recorded.
        /// </summary>
        uint _SectionHeader_Text_VirtualAddress;
        uint _SectionHeader_Text_SizeOfRawData;
        uint _SectionHeader_Text_PhysicalAddress;
        uint _SectionHeader_Text_Characteristics;
        /// <summary>
        /// Entropy fields hold Shannon bits per byte of the section's raw bytes, rounded to two
        /// decimals, so they lie between 0 and 8.
        /// </summary>
        float _SectionHeader_Text_Entropy;

        // SectionHeader[1] (.rdata section)

        uint _SectionHeader_Rdata_VirtualSize;
        uint _SectionHeader_Rdata_VirtualAddress;
        uint _SectionHeader_Rdata_SizeOfRawData;
        uint _SectionHeader_Rdata_PhysicalAddress;
        uint _SectionHeader_Rdata_Characteristics;
        float _SectionHeader_Rdata_Entropy;

        // SectionHeader[2] (.data section)

        uint _SectionHeader_Data_VirtualSize;
        uint _SectionHeader_Data_VirtualAddress;
        uint _SectionHeader_Data_SizeOfRawData;
        uint _SectionHeader_Data_PhysicalAddress;
        uint _SectionHeader_Data_Characteristics;
        float _SectionHeader_Data_Entropy;

        // SectionHeader[3] (.pdata section)

        uint _SectionHeader_Pdata_VirtualSize;
        uint _SectionHeader_Pdata_VirtualAddress;
        uint _SectionHeader_Pdata_SizeOfRawData;
        uint _SectionHeader_Pdata_PhysicalAddress;
        uint _SectionHeader_Pdata_Characteristics;
        float _SectionHeader_Pdata_Entropy;

        // SectionHeader[4] (.idata section)

        uint _SectionHeader_Idata_VirtualSize;
        uint _SectionHeader_Idata_VirtualAddress;
        uint _SectionHeader_Idata_SizeOfRawData;
        uint _SectionHeader_Idata_PhysicalAddress;
        uint _SectionHeader_Idata_Characteristics;
        float _SectionHeader_Idata_Entropy;

        // SectionHeader[5] (.rsrc section)

        uint _SectionHeader_Rsrc_VirtualSize;
        uint _SectionHeader_Rsrc_VirtualAddress;
        uint _SectionHeader_Rsrc_SizeOfRawData;
        uint _SectionHeader_Rsrc_PhysicalAddress;
        uint _SectionHeader_Rsrc_Characteristics;
        float _SectionHeader_Rsrc_Entropy;

        // SectionHeader[6] (.reloc section)

        uint _SectionHeader_Reloc_VirtualSize;
        uint _SectionHeader_Reloc_VirtualAddress;
        uint _SectionHeader_Reloc_SizeOfRawData;
        uint _SectionHeader_Reloc_PhysicalAddress;
        uint _SectionHeader_Reloc_Characteristics;
        float _SectionHeader_Reloc_Entropy;

        // SectionHeader[7]

        uint _SectionHeader_Eighth_VirtualSize;
        uint _SectionHeader_Eighth_VirtualAddress;
        uint _SectionHeader_Eighth_SizeOfRawData;
        uint _SectionHeader_Eighth_PhysicalAddress;
        uint _SectionHeader_Eighth_Characteristics;
        float _SectionHeader_Eighth_Entropy;

        // SectionHeader[8]

        uint _SectionHeader_Ninth_VirtualSize;
        uint _SectionHeader_Ninth_VirtualAddress;
        uint _SectionHeader_Ninth_SizeOfRawData;
        uint _SectionHeader_Ninth_PhysicalAddress;
        uint _SectionHeader_Ninth_Characteristics;
        float _SectionHeader_Ninth_Entropy;

        // SectionHeader[9]

        uint _SectionHeader_Tenth_VirtualSize;
        uint _SectionHeader_Tenth_VirtualAddress;
        uint _SectionHeader_Tenth_SizeOfRawData;
        uint _SectionHeader_Tenth_PhysicalAddress;
        uint _SectionHeader_Tenth_Characteristics;
        float _SectionHeader_Tenth_Entropy;

        // SectionHeader[10]

        uint _SectionHeader_Eleventh_VirtualSize;
        uint _SectionHeader_Eleventh_VirtualAddress;
        uint _SectionHeader_Eleventh_SizeOfRawData;
        uint _SectionHeader_Eleventh_PhysicalAddress;
        uint _SectionHeader_Eleventh_Characteristics;
        float _SectionHeader_Eleventh_Entropy;

        // Overlay

        uint _Overlay_Offset;
        /// <summary>
        /// The overlay is the bytes past the end of the last header's raw data: the offset is that
        /// end, the size is what remains of the buffer, and the entropy covers that remainder. A
        /// failed size computation leaves ulong.MaxValue. A failed entropy leaves 10, which is
        /// above the 8-bit maximum.
        /// </summary>
        ulong _Overlay_Size;
        float _Overlay_Entropy;

        // Module strings

        List<string> _API_Calls = new List<string>();

        // DataDirectory

        uint _DataDirectory_Export_VirtualAddress;
        /// <summary>
        /// Filled by index from the optional header's directory array, limited to
        /// NumberOfRvaAndSizes entries capped at 16. Directories beyond that count stay zero.
        /// </summary>
        uint _DataDirectory_Export_Size;
        uint _DataDirectory_Import_VirtualAddress;
        uint _DataDirectory_Import_Size;
        uint _DataDirectory_Resource_VirtualAddress;
        uint _DataDirectory_Resource_Size;
        uint _DataDirectory_Exception_VirtualAddress;
        uint _DataDirectory_Exception_Size;
        uint _DataDirectory_Security_VirtualAddress;
        uint _DataDirectory_Security_Size;
        uint _DataDirectory_BaseReloc_VirtualAddress;
        uint _DataDirectory_BaseReloc_Size;
        uint _DataDirectory_Debug_VirtualAddress;
        uint _DataDirectory_Debug_Size;
        uint _DataDirectory_Architecture_VirtualAddress;
        uint _DataDirectory_Architecture_Size;
        uint _DataDirectory_GlobalPtr_VirtualAddress;
        uint _DataDirectory_GlobalPtr_Size;
        uint _DataDirectory_TLS_VirtualAddress;
        uint _DataDirectory_TLS_Size;
        uint _DataDirectory_LoadConfig_VirtualAddress;
        uint _DataDirectory_LoadConfig_Size;
        uint _DataDirectory_BoundImport_VirtualAddress;
        uint _DataDirectory_BoundImport_Size;
        uint _DataDirectory_IAT_VirtualAddress;
        uint _DataDirectory_IAT_Size;
        uint _DataDirectory_DelayImport_VirtualAddress;
        uint _DataDirectory_DelayImport_Size;
        uint _DataDirectory_CLRRuntimeHeader_VirtualAddress;
        uint _DataDirectory_CLRRuntimeHeader_Size;
        uint _DataDirectory_Reserved_VirtualAddress;
        uint _DataDirectory_Reserved_Size;

        // OptionalHeader

        ushort _OptionalHeader_Magic;
        byte _OptionalHeader_MajorLinkerVersion;
        byte _OptionalHeader_MinorLinkerVersion;
        uint _OptionalHeader_SizeOfInitializedData;
        uint _OptionalHeader_SizeOfUninitializedData;
        uint _OptionalHeader_AddressOfEntryPoint;
        uint _OptionalHeader_BaseOfData;
        ulong _OptionalHeader_ImageBase;
        ushort _OptionalHeader_MajorOperatingSystemVersion;
        ushort _OptionalHeader_MinorOperatingSystemVersion;
        ushort _OptionalHeader_MajorImageVersion;
        ushort _OptionalHeader_MinorImageVersion;
        uint _OptionalHeader_SizeOfImage;
        uint _OptionalHeader_SizeOfHeaders;
        uint _OptionalHeader_CheckSum;
        ushort _OptionalHeader_Subsystem;
        ushort _OptionalHeader_DllCharacteristics;
        ulong _OptionalHeader_SizeOfStackReserve;
        ulong _OptionalHeader_SizeOfStackCommit;
        uint _OptionalHeader_NumberOfRvaAndSizes;
        uint _OptionalHeader_Export_Size;
        uint _OptionalHeader_Export_VA;
        uint _OptionalHeader_Import_Size;
        uint _OptionalHeader_Import_VA;
        uint _OptionalHeader_Resource_Size;
        uint _OptionalHeader_Resource_VA;
        uint _OptionalHeader_Exception_Size;
        uint _OptionalHeader_Exception_VA;
        uint _OptionalHeader_Certificate_Size;
        uint _OptionalHeader_Certificate_VA;
        uint _OptionalHeader_BaseRelocation_Size;
        uint _OptionalHeader_BaseRelocation_VA;
        uint _OptionalHeader_Debug_Size;
        uint _OptionalHeader_Debug_VA;
        uint _OptionalHeader_TLS_Size;
        uint _OptionalHeader_TLS_VA;
        uint _OptionalHeader_LoadConfig_Size;
        uint _OptionalHeader_LoadConfig_VA;
        uint _OptionalHeader_BoundImport_Size;
        uint _OptionalHeader_BoundImport_VA;
        uint _OptionalHeader_IAT_Size;
        uint _OptionalHeader_IAT_VA;
        uint _OptionalHeader_DelayImportDesc_Size;
        uint _OptionalHeader_DelayImportDesc_VA;
        uint _OptionalHeader_CLRRuntimeHeader_Size;
        uint _OptionalHeader_CLRRuntimeHeader_VA;
        uint _OptionalHeader_Reserved_Size;
        uint _OptionalHeader_Reserved_VA;

        // Imports

        int _ImportNameCount;
        /// <summary>
        /// Imported names that pass Utilities.IsLikelyHumanReadable, in import order.
        /// _ImportNameCount counts every non-null name whether or not it is kept here.
        /// </summary>
        List<string> _ImportedFunctionsList = new List<string>();
        /// <summary>
        /// Starts empty. It is set only when PeFile exposes an import list, and the builder writes
        /// 0.0000000 in its place if it is still empty or null.
        /// </summary>
        string _ImpHash = string.Empty;
        /// <summary>
        /// Holds the weighted share, 0 to 100, of the known_exes DLLs that the file imports. It is
        /// computed from DLL names, not from _ImpHash.
        /// </summary>
        double _ImpHash_InterestingPercent;

        // Exports

        long _ExportNameTotal;
        /// <summary>
        /// _ExportNameTotal counts every non-null export name. _ExportNameInteresting and
        /// _ExportedFunctionsList keep only names that pass IsLikelyHumanReadable, so the total can
        /// exceed the interesting count.
        /// </summary>
        int _ExportNameInteresting;
        List<string> _ExportedFunctionsList = new List<string>();

        // Resources

        string _DelayImportDesc_ModuleName = "None";

        // Delay Import Descriptor

        uint _BoundImport_Module_Name;
        /// <summary>
        /// These are copied from the delay-import descriptor under their existing names:
        /// _BoundImport_Module_Name holds grAttr, A holds szName, B phmod, C pIAT, D pINT and E
        /// pBoundIAT. A failed read sets all six to uint.MaxValue.
        /// </summary>
        uint _Thunk_Window_Procedure_A;
        uint _Thunk_Window_Procedure_B;
        uint _Thunk_Window_Procedure_C;
        uint _Thunk_Window_Procedure_D;
        uint _Thunk_Window_Procedure_E;

        // TLS Directory

        ulong _Tls_Callback_Base_Address;
        /// <summary>
        /// TLS directory addresses are held as ulong. A failed read puts ulong.MaxValue in all
        /// four.
        /// </summary>
        ulong _Tls_Callback_Ending_Address;
        ulong _TLS_AddressOfIndex;
        ulong _IMAGE_TLS_DIRECTORY_Callbacks;

        // Load Config Directory

        uint _IMAGE_LOAD_CONFIG_DIRECTORY_Size;
        /// <summary>
        /// Of this group, only the directory Size and _GuardFlags reach the output, as
        /// LoadConfigSize and GuardFlags. A failed read sets every member to its type's MaxValue.
        /// </summary>
        ulong _Load_Config_SecurityCookie;
        ulong _SEHandlerTable;
        ulong _SEHandlerCount;
        ulong _GuardCFCheckFunctionPointer;
        ulong _Reserved2;
        ulong _GuardCFFunctionTable;
        ulong _GuardCFFunctionCount;
        uint _GuardFlags;

        // Version Info

        string _FileVersionInfo_FileDescription = "N/A";
        /// <summary>
        /// The N/A defaults remain for any property that FileVersionInfo reports as null.
        /// </summary>
        string _FileVersionInfo_FileVersion = "N/A";
        string _FileVersionInfo_ProductName = "N/A";
        string _FileVersionInfo_ProductVersion = "N/A";
        string _FileVersionInfo_LegalCopyright = "N/A";
        string _FileVersionInfo_Language = "N/A";
        string _FileVersionInfo_OriginalFilename = "N/A";
        /// <summary>
        /// Counts how many of the seven version properties were non-null, so it ranges from 0 to 7.
        /// </summary>
        int _FileVersionInfoCount;

        /// <summary>
        /// Set on every exit path of ElneNor_Begin, whether it succeeds or fails. No method in this
        /// class waits on it, and Dispose closes it.
        /// </summary>
        ManualResetEvent _ManualResetEvent;

        /// <summary>
        /// Assigned inside the using block in ElneNor_Begin and disposed when that block ends.
        /// Anything that reads through it has to run inside that block.
        /// </summary>
        PeFile peFile;

        /// <summary>
        /// Replaced by a new list in ElneNor_Builder, emptied by the constructor when extraction
        /// fails, and copied out by ReturnLines.
        /// </summary>
        List<string> _ResultLines;

        /// <summary>
        /// True only if ElneNor_Begin returned true and at least one line was produced. It is set
        /// once, in the constructor.
        /// </summary>
        internal bool ExtractionSuccessful { get; private set; }

        /// <summary>
        /// Makes Dispose idempotent: a second call returns at once.
        /// </summary>
        private bool _Disposed;

        /// <summary>
        /// Return an empty list if FEX extraction was not successful.
        /// </summary>
        internal List<string> ReturnLines()
        {
            // Returns a fresh copy, so callers can change their list without touching
            // _ResultLines. After a failed run the internal list is also empty, so both branches
            // agree on content.
            return !ExtractionSuccessful 
                ? new List<string>() 
                : new List<string>(this._ResultLines);
        }

        /// <summary>
        /// Maps the raw file-header Machine code to a short label for the Architecture line. Any
        /// code not listed, including 0, falls back to the x86 label, so the hex value that the
        /// builder appends is what tells such cases apart.
        /// </summary>
        private static string CPUArchitecture(ushort c)
        {
            switch (c)
            {
                case 0x014C:
                    return ("x86");

                case 0x8664:
                    return ("x64");

                case 0x01C0:
                    return ("i386R");

                case 0x01C4:
                    return ("R3000");

                case 0xAA64:
                    return ("IA-64");

                default:
                    return ("x86");
            }
        }

        /// <summary>
        /// BXD extraction constructor.
        /// </summary>
        internal ElneNor
            (
                string _FilePath, string _FileHash, long _FileSize,
                int _UserSkillLevel, int _AnalysisType, int _VerdictType
            )
        {
            // The event and the list are created before the try, so the catch below can call Clear
            // on a list that is never null.
            this._ManualResetEvent = new ManualResetEvent(false);
            this._ResultLines = new List<string>();

            try
            {
                // These assignments store the arguments in the same-named fields. Inside
                // ElneNor_Begin, names such as _AnalysisType therefore refer to the fields.
                this._FilePath = _FilePath;
                this._FileHash = _FileHash;
                this._FileSize = _FileSize;

                this._UserSkillLevel = _UserSkillLevel;
                this._AnalysisType = _AnalysisType;
                this._VerdictType = _VerdictType;

                // Success needs both a true result from ElneNor_Begin and a non-empty
                // _ResultLines. Every path through ElneNor_Builder adds the fixed header block, so
                // a completed build satisfies the second test.
                ExtractionSuccessful = ElneNor_Begin() && this._ResultLines.Count > 0;
                if (!ExtractionSuccessful)
                    this._ResultLines.Clear(); // Don't keep garbage data in case the caller ignores the ExtractionSuccessful flag
            }
            catch (Exception)
            {
                // ElneNor_Begin already catches exceptions from its own body, so this handler only
                // covers whatever escapes it. The outcome matches a false return: the flag is off
                // and the list is emptied.
                ExtractionSuccessful = false;
                this._ResultLines.Clear();
            }
        }

        /// <summary>
        /// ElneNor_Begin drives the extraction. It checks the file and opens it as a PeFile. It
        /// then copies DLL flags, the DOS and file headers, the debug directory, sections and
        /// overlay, strings, data directories, imports, exports, the resource-based module name,
        /// the delay-import, TLS and load-config values, and version info, in that order. Finally
        /// it calls ElneNor_Builder while the PeFile is still open. It returns true only when that
        /// block completes. Any exception not absorbed by a local try makes it return false after
        /// signalling the event.
        /// </summary>
        [System.Security.Permissions.EnvironmentPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
        private bool ElneNor_Begin()
        {
            bool extracted;

            try
            {
                // A missing file or a caller-supplied size of zero or less ends the run before any
                // parsing. The event is still set, so this early return behaves like the other
                // exits.
                if (!File.Exists(this._FilePath) || this._FileSize <= 0)
                {
                    this._ManualResetEvent.Set();
                    return false; 
                }

                string _FILE_HEADER_Characteristics;
                string[] _FILE_HEADER_Array;
                int _Iterator;
                IMAGE_SECTION_HEADER[] objImageSectionHeaders;
                IMAGE_SECTION_HEADER objImageSectionHeader;
                uint numberOfDataDirectories;
                Dictionary<string, long> known_exes;
                long _KnownEXEsSum;
                long _KnowEXEsMatchSum;
                ImportFunction[] importedFunctions;
                ExportFunction[] exportedFunctions;
                IMAGE_DELAY_IMPORT_DESCRIPTOR objImageDelayImportDescriptor;
                IMAGE_TLS_DIRECTORY imageTlsDirectory;
                IMAGE_LOAD_CONFIG_DIRECTORY imageLoadConfigDirectory;
                FileVersionInfo fileVersionInfo;

                // The PeFile is disposed when this block ends, which is why the builder is called
                // inside it. By then, everything the builder prints has been copied into fields.
                using (this.peFile = new Features.PeFile(this._FilePath))
                {
                    // Both flags come from PeFile. Neither one changes which reads follow, because
                    // the wider optional-header fields are stored as ulong for either layout.
                    this._Is32Bit = this.peFile.Is32Bit;
                    this._Is64Bit = this.peFile.Is64Bit;

                    //
                    // DllCharacteristics flags.
                    //

                    ElneNor_DllCharacteristicsFlags((int)this.peFile.ImageNtHeaders.OptionalHeader.DllCharacteristics);

                    this._HasValidImportDir = this.peFile.HasValidImportDir;
                    this._HasValidExportDir = this.peFile.HasValidExportDir;
                    this._HasValidResourceDir = this.peFile.HasValidResourceDir;
                    this._HasValidSecurityDir = this.peFile.HasValidSecurityDir;

                    //
                    // IMAGE_DOS_HEADER
                    //

                    IMAGE_DOS_HEADER imageDosHeader = this.peFile.ImageDosHeader;

                    // Each DOS header word goes through ElneNor_safeU16Cast. For every value of
                    // these types the result equals the input.
                    this._ImageDosHeader_e_cblp = ElneNor_safeU16Cast(imageDosHeader.e_cblp);
                    this._ImageDosHeader_e_cp = ElneNor_safeU16Cast(imageDosHeader.e_cp);
                    this._ImageDosHeader_e_crlc = ElneNor_safeU16Cast(imageDosHeader.e_crlc);
                    this._ImageDosHeader_e_cparhdr = ElneNor_safeU16Cast(imageDosHeader.e_cparhdr);
                    this._ImageDosHeader_e_minalloc = ElneNor_safeU16Cast(imageDosHeader.e_minalloc);
                    this._ImageDosHeader_e_maxalloc = ElneNor_safeU16Cast(imageDosHeader.e_maxalloc);
                    this._ImageDosHeader_e_ss = ElneNor_safeU16Cast(imageDosHeader.e_ss);
                    this._ImageDosHeader_e_sp = ElneNor_safeU16Cast(imageDosHeader.e_sp);
                    this._ImageDosHeader_e_csum = ElneNor_safeU16Cast(imageDosHeader.e_csum);
                    this._ImageDosHeader_e_ip = ElneNor_safeU16Cast(imageDosHeader.e_ip);
                    this._ImageDosHeader_e_cs = ElneNor_safeU16Cast(imageDosHeader.e_cs);
                    this._ImageDosHeader_e_lfarlc = ElneNor_safeU16Cast(imageDosHeader.e_lfarlc);
                    this._ImageDosHeader_e_ovno = ElneNor_safeU16Cast(imageDosHeader.e_ovno);
                    this._ImageDosHeader_e_oemid = ElneNor_safeU16Cast(imageDosHeader.e_oemid);
                    this._ImageDosHeader_e_oeminfo = ElneNor_safeU16Cast(imageDosHeader.e_oeminfo);
                    this._ImageDosHeader_e_lfanew = ElneNor_safeU32Cast(imageDosHeader.e_lfanew);

                    //
                    // File Header Information.
                    //

                    IMAGE_FILE_HEADER imageFileHeader = this.peFile.ImageNtHeaders.FileHeader;

                    // Both the friendly name and the raw machine code are kept. The output formats
                    // the raw code itself.
                    this._ImageFileHeader_MachineFriendly = Utility.ResolveTargetMachine(imageFileHeader.Machine);
                    this._ImageFileHeader_Machine = imageFileHeader.Machine;
                    this._ImageFileHeader_NumberOfSections = ElneNor_safeU16Cast(imageFileHeader.NumberOfSections);
                    this._ImageFileHeader_TimeDateStamp = ElneNor_safeU32Cast(imageFileHeader.TimeDateStamp);
                    this._ImageFileHeader_PointerToSymbolTable = ElneNor_safeU32Cast(imageFileHeader.PointerToSymbolTable);
                    this._ImageFileHeader_NumberOfSymbols = ElneNor_safeU32Cast(imageFileHeader.NumberOfSymbols);
                    this._ImageFileHeader_SizeOfOptionalHeader = ElneNor_safeU16Cast(imageFileHeader.SizeOfOptionalHeader);
                    this._ImageFileHeader_Characteristics = ElneNor_safeU16Cast(imageFileHeader.Characteristics);
                    // Whatever Utility.ResolveFileCharacteristics returns is rendered with
                    // ToString. The parse below expects that text to be a comma-separated run of
                    // True/False words.
                    _FILE_HEADER_Characteristics = ((object)Utility.ResolveFileCharacteristics(imageFileHeader.Characteristics)).ToString();

                    //
                    // Yeah this is a hack-job, so sue me.
                    //

                    if (_FILE_HEADER_Characteristics != null)
                    {
                        // Each element position maps to one flag below. An element that
                        // Convert.ToBoolean cannot read as True or False throws FormatException.
                        // That exception is not caught here, so it ends the whole extraction
                        // through ElneNor_Begin's outer catch.
                        _FILE_HEADER_Array = _FILE_HEADER_Characteristics.Split(',');

                        // Each assignment is guarded by the array length, so a shorter text leaves
                        // the trailing flags false instead of failing.
                        if (_FILE_HEADER_Array.Length > 00) { this._ImageFileHeader_Characteristics_RELOCS_STRIPPED = Convert.ToBoolean(_FILE_HEADER_Array[00]); }
                        if (_FILE_HEADER_Array.Length > 01) { this._ImageFileHeader_Characteristics_EXECUTABLE_IMAGE = Convert.ToBoolean(_FILE_HEADER_Array[01]); }
                        if (_FILE_HEADER_Array.Length > 02) { this._ImageFileHeader_Characteristics_LINE_NUMS_STRIPPED = Convert.ToBoolean(_FILE_HEADER_Array[02]); }
                        if (_FILE_HEADER_Array.Length > 03) { this._ImageFileHeader_Characteristics_LOCAL_SYMS_STRIPPED = Convert.ToBoolean(_FILE_HEADER_Array[03]); }
                        if (_FILE_HEADER_Array.Length > 04) { this._ImageFileHeader_Characteristics_AGGRESIVE_WS_TRIM = Convert.ToBoolean(_FILE_HEADER_Array[04]); }
                        if (_FILE_HEADER_Array.Length > 05) { this._ImageFileHeader_Characteristics_LARGE_ADDRESS_AWARE = Convert.ToBoolean(_FILE_HEADER_Array[05]); }
                        if (_FILE_HEADER_Array.Length > 06) { this._ImageFileHeader_Characteristics_BYTES_REVERSED_LO = Convert.ToBoolean(_FILE_HEADER_Array[06]); }
                        if (_FILE_HEADER_Array.Length > 07) { this._ImageFileHeader_Characteristics_BYTES_REVERSED_HI = Convert.ToBoolean(_FILE_HEADER_Array[07]); }
                        if (_FILE_HEADER_Array.Length > 08) { this._ImageFileHeader_Characteristics_IMAGE_FILE_DLL = Convert.ToBoolean(_FILE_HEADER_Array[08]); }
                        if (_FILE_HEADER_Array.Length > 09) { this._ImageFileHeader_Characteristics_SYSTEM = Convert.ToBoolean(_FILE_HEADER_Array[09]); }
                        if (_FILE_HEADER_Array.Length > 10) { this._ImageFileHeader_Characteristics_UNIPROCESSOR_ONLY = Convert.ToBoolean(_FILE_HEADER_Array[10]); }
                        // DEBUG_STRIPPED is read from element 12 and NET_RUN_FROM_SWAP from
                        // element 14, while elements 11 and 13 are not read. These two flags are
                        // set only when the text has at least 13 and 15 elements respectively.
                        if (_FILE_HEADER_Array.Length > 12) { this._ImageFileHeader_Characteristics_DEBUG_STRIPPED = Convert.ToBoolean(_FILE_HEADER_Array[12]); }
                        if (_FILE_HEADER_Array.Length > 14) { this._ImageFileHeader_Characteristics_NET_RUN_FROM_SWAP = Convert.ToBoolean(_FILE_HEADER_Array[14]); }
                    }

                    //
                    // DEBUG_DIRECTORY
                    //

                    IMAGE_DEBUG_DIRECTORY debugDirectory = this.peFile.ImageDebugDirectory;

                    // A missing debug directory leaves all five fields at zero, while a read that
                    // throws sets them to uint.MaxValue. The output can therefore tell an absent
                    // directory from an unreadable one.
                    if (debugDirectory != null)
                    {
                        try
                        {
                            this._ImageDebugDirectory_TimeDateStamp = ElneNor_safeU32Cast(debugDirectory.TimeDateStamp);
                            this._ImageDebugDirectory_Type = ElneNor_safeU32Cast(debugDirectory.Type);
                            this._ImageDebugDirectory_SizeOfData = ElneNor_safeU32Cast(debugDirectory.SizeOfData);
                            this._ImageDebugDirectory_AddressOfRawData = ElneNor_safeU32Cast(debugDirectory.AddressOfRawData);
                            this._ImageDebugDirectory_PointerToRawData = ElneNor_safeU32Cast(debugDirectory.PointerToRawData);
                        }
                        catch (Exception)
                        {
                            // Every field gets the sentinel, including any already copied before
                            // the exception, so the five values never mix real and fallback data.
                            this._ImageDebugDirectory_TimeDateStamp = uint.MaxValue;
                            this._ImageDebugDirectory_Type = uint.MaxValue;
                            this._ImageDebugDirectory_SizeOfData = uint.MaxValue;
                            this._ImageDebugDirectory_AddressOfRawData = uint.MaxValue;
                            this._ImageDebugDirectory_PointerToRawData = uint.MaxValue;
                            this._ExceptionCount++;
                        }
                    }
                    //
                    // SECTION_HEADERS => NumberOfSections
                    //

                    if (imageFileHeader.NumberOfSections > 0)
                    {
                        // _Iterator is a 1-based slot number that runs beside the 0-based index
                        // and picks the field group. In a file with 5 sections, headers 0 to 4
                        // fill Text through Idata, and Rsrc through Eleventh stay zero.
                        _Iterator = 1;

                        // The array's Length drives the loop, not NumberOfSections, so the two can
                        // differ without affecting which slots are filled.
                        objImageSectionHeaders = this.peFile.ImageSectionHeaders;

                        for (int index = 0; index < objImageSectionHeaders.Length; index++)
                        {
                            objImageSectionHeader = objImageSectionHeaders[index];

                            // .text
                            if (_Iterator == 1)
                            {
                                this._SectionHeader_Text_VirtualSize = ElneNor_safeU32Cast(objImageSectionHeader.VirtualSize);
                                this._SectionHeader_Text_VirtualAddress = ElneNor_safeU32Cast(objImageSectionHeader.VirtualAddress);
                                this._SectionHeader_Text_SizeOfRawData = ElneNor_safeU32Cast(objImageSectionHeader.SizeOfRawData);
                                this._SectionHeader_Text_PhysicalAddress = ElneNor_safeU32Cast(objImageSectionHeader.PhysicalAddress);
                                this._SectionHeader_Text_Characteristics = ElneNor_safeU32Cast(objImageSectionHeader.Characteristics);

                                // GetEntropy clamps the requested range to the buffer. A
                                // SizeOfRawData running past the end gives the entropy of the
                                // bytes that exist. A PointerToRawData at or beyond the end gives
                                // 0 and adds one to _ExceptionCount.
                                this._SectionHeader_Text_Entropy = (float)Math.Round((double)ElneNor_GetEntropy(
                                        this.peFile.Buff,
                                        objImageSectionHeader.PointerToRawData,
                                        objImageSectionHeader.SizeOfRawData
                                    ), 2);
                            }

                            // .rdata
                            else if (_Iterator == 2)
                            {
                                // The second header fills the Rdata slot whatever its actual name,
                                // with the same copy and entropy steps as the first slot.
                                this._SectionHeader_Rdata_VirtualSize = ElneNor_safeU32Cast(objImageSectionHeader.VirtualSize);
                                this._SectionHeader_Rdata_VirtualAddress = ElneNor_safeU32Cast(objImageSectionHeader.VirtualAddress);
                                this._SectionHeader_Rdata_SizeOfRawData = ElneNor_safeU32Cast(objImageSectionHeader.SizeOfRawData);
                                this._SectionHeader_Rdata_PhysicalAddress = ElneNor_safeU32Cast(objImageSectionHeader.PhysicalAddress);
                                this._SectionHeader_Rdata_Characteristics = ElneNor_safeU32Cast(objImageSectionHeader.Characteristics);

                                this._SectionHeader_Rdata_Entropy = (float)Math.Round((double)ElneNor_GetEntropy(
                                        this.peFile.Buff,
                                        objImageSectionHeader.PointerToRawData,
                                        objImageSectionHeader.SizeOfRawData
                                    ), 2);
                            }

                            // .data
                            else if (_Iterator == 3)
                            {
                                // The third header's entropy prints with four decimals later, but
                                // it is rounded to two places here.
                                this._SectionHeader_Data_VirtualSize = ElneNor_safeU32Cast(objImageSectionHeader.VirtualSize);
                                this._SectionHeader_Data_VirtualAddress = ElneNor_safeU32Cast(objImageSectionHeader.VirtualAddress);
                                this._SectionHeader_Data_SizeOfRawData = ElneNor_safeU32Cast(objImageSectionHeader.SizeOfRawData);
                                this._SectionHeader_Data_PhysicalAddress = ElneNor_safeU32Cast(objImageSectionHeader.PhysicalAddress);
                                this._SectionHeader_Data_Characteristics = ElneNor_safeU32Cast(objImageSectionHeader.Characteristics);

                                this._SectionHeader_Data_Entropy = (float)Math.Round((double)ElneNor_GetEntropy(
                                        this.peFile.Buff,
                                        objImageSectionHeader.PointerToRawData,
                                        objImageSectionHeader.SizeOfRawData
                                    ), 2);
                            }

                            // .pdata
                            else if (_Iterator == 4)
                            {
                                // Fourth slot. Its entropy likewise prints with extra decimals
                                // that will always be zero.
                                this._SectionHeader_Pdata_VirtualSize = ElneNor_safeU32Cast(objImageSectionHeader.VirtualSize);
                                this._SectionHeader_Pdata_VirtualAddress = ElneNor_safeU32Cast(objImageSectionHeader.VirtualAddress);
                                this._SectionHeader_Pdata_SizeOfRawData = ElneNor_safeU32Cast(objImageSectionHeader.SizeOfRawData);
                                this._SectionHeader_Pdata_PhysicalAddress = ElneNor_safeU32Cast(objImageSectionHeader.PhysicalAddress);
                                this._SectionHeader_Pdata_Characteristics = ElneNor_safeU32Cast(objImageSectionHeader.Characteristics);

                                this._SectionHeader_Pdata_Entropy = (float)Math.Round((double)ElneNor_GetEntropy(
                                        this.peFile.Buff,
                                        objImageSectionHeader.PointerToRawData,
                                        objImageSectionHeader.SizeOfRawData
                                    ), 2);
                            }

                            // .idata
                            else if (_Iterator == 5)
                            {
                                // The fifth header fills the Idata slot. Import data itself is
                                // read separately through PeFile.ImportedFunctions.
                                this._SectionHeader_Idata_VirtualSize = ElneNor_safeU32Cast(objImageSectionHeader.VirtualSize);
                                this._SectionHeader_Idata_VirtualAddress = ElneNor_safeU32Cast(objImageSectionHeader.VirtualAddress);
                                this._SectionHeader_Idata_SizeOfRawData = ElneNor_safeU32Cast(objImageSectionHeader.SizeOfRawData);
                                this._SectionHeader_Idata_PhysicalAddress = ElneNor_safeU32Cast(objImageSectionHeader.PhysicalAddress);
                                this._SectionHeader_Idata_Characteristics = ElneNor_safeU32Cast(objImageSectionHeader.Characteristics);

                                this._SectionHeader_Idata_Entropy = (float)Math.Round((double)ElneNor_GetEntropy(
                                        this.peFile.Buff,
                                        objImageSectionHeader.PointerToRawData,
                                        objImageSectionHeader.SizeOfRawData
                                    ), 2);
                            }

                            // .rsrc
                            else if (_Iterator == 6)
                            {
                                // The sixth header fills the Rsrc slot. The resource directory
                                // used later is read through PeFile, not from this slot.
                                this._SectionHeader_Rsrc_VirtualSize = ElneNor_safeU32Cast(objImageSectionHeader.VirtualSize);
                                this._SectionHeader_Rsrc_VirtualAddress = ElneNor_safeU32Cast(objImageSectionHeader.VirtualAddress);
                                this._SectionHeader_Rsrc_SizeOfRawData = ElneNor_safeU32Cast(objImageSectionHeader.SizeOfRawData);
                                this._SectionHeader_Rsrc_PhysicalAddress = ElneNor_safeU32Cast(objImageSectionHeader.PhysicalAddress);
                                this._SectionHeader_Rsrc_Characteristics = ElneNor_safeU32Cast(objImageSectionHeader.Characteristics);

                                this._SectionHeader_Rsrc_Entropy = (float)Math.Round((double)ElneNor_GetEntropy(
                                        this.peFile.Buff,
                                        objImageSectionHeader.PointerToRawData,
                                        objImageSectionHeader.SizeOfRawData
                                    ), 2);
                            }

                            // .reloc
                            else if (_Iterator == 7)
                            {
                                // The seventh header fills the Reloc slot, whose entropy also
                                // prints with four decimals.
                                this._SectionHeader_Reloc_VirtualSize = ElneNor_safeU32Cast(objImageSectionHeader.VirtualSize);
                                this._SectionHeader_Reloc_VirtualAddress = ElneNor_safeU32Cast(objImageSectionHeader.VirtualAddress);
                                this._SectionHeader_Reloc_SizeOfRawData = ElneNor_safeU32Cast(objImageSectionHeader.SizeOfRawData);
                                this._SectionHeader_Reloc_PhysicalAddress = ElneNor_safeU32Cast(objImageSectionHeader.PhysicalAddress);
                                this._SectionHeader_Reloc_Characteristics = ElneNor_safeU32Cast(objImageSectionHeader.Characteristics);

                                this._SectionHeader_Reloc_Entropy = (float)Math.Round((double)ElneNor_GetEntropy(
                                        this.peFile.Buff,
                                        objImageSectionHeader.PointerToRawData,
                                        objImageSectionHeader.SizeOfRawData
                                    ), 2);
                            }

                            // 8th section
                            else if (_Iterator == 8)
                            {
                                // Slots 8 to 11 have no section-name label and are filled purely
                                // by position.
                                this._SectionHeader_Eighth_VirtualSize = ElneNor_safeU32Cast(objImageSectionHeader.VirtualSize);
                                this._SectionHeader_Eighth_VirtualAddress = ElneNor_safeU32Cast(objImageSectionHeader.VirtualAddress);
                                this._SectionHeader_Eighth_SizeOfRawData = ElneNor_safeU32Cast(objImageSectionHeader.SizeOfRawData);
                                this._SectionHeader_Eighth_PhysicalAddress = ElneNor_safeU32Cast(objImageSectionHeader.PhysicalAddress);
                                this._SectionHeader_Eighth_Characteristics = ElneNor_safeU32Cast(objImageSectionHeader.Characteristics);

                                this._SectionHeader_Eighth_Entropy = (float)Math.Round((double)ElneNor_GetEntropy(
                                        this.peFile.Buff,
                                        objImageSectionHeader.PointerToRawData,
                                        objImageSectionHeader.SizeOfRawData
                                    ), 2);
                            }

                            // 9th section
                            else if (_Iterator == 9)
                            {
                                this._SectionHeader_Ninth_VirtualSize = ElneNor_safeU32Cast(objImageSectionHeader.VirtualSize);
                                this._SectionHeader_Ninth_VirtualAddress = ElneNor_safeU32Cast(objImageSectionHeader.VirtualAddress);
                                this._SectionHeader_Ninth_SizeOfRawData = ElneNor_safeU32Cast(objImageSectionHeader.SizeOfRawData);
                                this._SectionHeader_Ninth_PhysicalAddress = ElneNor_safeU32Cast(objImageSectionHeader.PhysicalAddress);
                                this._SectionHeader_Ninth_Characteristics = ElneNor_safeU32Cast(objImageSectionHeader.Characteristics);

                                this._SectionHeader_Ninth_Entropy = (float)Math.Round((double)ElneNor_GetEntropy(
                                        this.peFile.Buff,
                                        objImageSectionHeader.PointerToRawData,
                                        objImageSectionHeader.SizeOfRawData
                                    ), 2);
                            }

                            // 10th section
                            else if (_Iterator == 10)
                            {
                                this._SectionHeader_Tenth_VirtualSize = ElneNor_safeU32Cast(objImageSectionHeader.VirtualSize);
                                this._SectionHeader_Tenth_VirtualAddress = ElneNor_safeU32Cast(objImageSectionHeader.VirtualAddress);
                                this._SectionHeader_Tenth_SizeOfRawData = ElneNor_safeU32Cast(objImageSectionHeader.SizeOfRawData);
                                this._SectionHeader_Tenth_PhysicalAddress = ElneNor_safeU32Cast(objImageSectionHeader.PhysicalAddress);
                                this._SectionHeader_Tenth_Characteristics = ElneNor_safeU32Cast(objImageSectionHeader.Characteristics);

                                this._SectionHeader_Tenth_Entropy = (float)Math.Round((double)ElneNor_GetEntropy(
                                        this.peFile.Buff,
                                        objImageSectionHeader.PointerToRawData,
                                        objImageSectionHeader.SizeOfRawData
                                    ), 2);
                            }

                            // 11th section
                            else if (_Iterator == 11)
                            {
                                this._SectionHeader_Eleventh_VirtualSize = ElneNor_safeU32Cast(objImageSectionHeader.VirtualSize);
                                this._SectionHeader_Eleventh_VirtualAddress = ElneNor_safeU32Cast(objImageSectionHeader.VirtualAddress);
                                this._SectionHeader_Eleventh_SizeOfRawData = ElneNor_safeU32Cast(objImageSectionHeader.SizeOfRawData);
                                this._SectionHeader_Eleventh_PhysicalAddress = ElneNor_safeU32Cast(objImageSectionHeader.PhysicalAddress);
                                this._SectionHeader_Eleventh_Characteristics = ElneNor_safeU32Cast(objImageSectionHeader.Characteristics);

                                this._SectionHeader_Eleventh_Entropy = (float)Math.Round((double)ElneNor_GetEntropy(
                                        this.peFile.Buff,
                                        objImageSectionHeader.PointerToRawData,
                                        objImageSectionHeader.SizeOfRawData
                                    ), 2);

                                // Only slot 11 breaks. For slots 1 to 10 the counter advances
                                // below. Without the break, a twelfth header would match no branch
                                // and be skipped, so the break only saves the remaining
                                // iterations.
                                break;
                            }

                            _Iterator++;
                        }

                        //
                        // Overlay
                        //

                        IMAGE_SECTION_HEADER objImageLastSectionHeader = this.peFile.ImageSectionHeaders.Last();

                        // The overlay starts where the raw data of the last header in the table
                        // ends, so table order decides which header that is, not the highest file
                        // offset. Example: PointerToRawData 0x2000 and SizeOfRawData 0x400 give an
                        // offset of 9216.
                        try
                        {
                            this._Overlay_Offset = objImageLastSectionHeader.PointerToRawData + objImageLastSectionHeader.SizeOfRawData;
                        }
                        catch (Exception)
                        {
                            this._Overlay_Offset = uint.MaxValue;
                            this._ExceptionCount++;
                        }

                        try
                        {
                            // checked turns a negative remainder into an OverflowException, so an
                            // offset past the buffer end yields ulong.MaxValue instead of a
                            // wrapped value. With a 10000-byte buffer and offset 9216, the size is
                            // 784. With the offset equal to the length, it is 0.
                            this._Overlay_Size = checked((ulong)this.peFile.Buff.Length - this._Overlay_Offset);
                        }
                        catch (Exception)
                        {
                            this._Overlay_Size = ulong.MaxValue; 
                            this._ExceptionCount++;
                        }

                        // Entropy is attempted whenever the size is non-zero, including the
                        // ulong.MaxValue fallback. In that case the offset lies beyond the buffer,
                        // so GetEntropy returns 0 and counts the problem instead of throwing. A
                        // zero size leaves the entropy at 0 without a count.
                        if (this._Overlay_Size > 0)
                        {
                            try
                            {
                                // Passing uint.MaxValue as the length asks for everything from the
                                // offset to the end of the buffer.
                                this._Overlay_Entropy = (float)Math.Round((double)ElneNor_GetEntropy(
                                        this.peFile.Buff,
                                        this._Overlay_Offset,
                                        uint.MaxValue
                                    ), 2);
                            }
                            catch (Exception)
                            {
                                // 10 is outside the 0 to 8 range that a byte entropy can take, so
                                // in the OverlayEntropy line it marks a failed computation.
                                this._Overlay_Entropy = 10;
                                this._ExceptionCount++;
                            }
                        }
                    }

                    // Zero or below skips string extraction and leaves _API_Calls as the empty
                    // list from its initializer.
                    if (_AnalysisType > 0)
                    {
                        // The strings collected here are printed near the end of the output only
                        // after SelectDistinctStrings thins them.
                        this._API_Calls = ElneNor_AllModules(this.peFile);
                    }

                    //
                    // OptionalHeader
                    //

                    IMAGE_OPTIONAL_HEADER imageOptionalHeader = this.peFile.ImageNtHeaders.OptionalHeader;

                    //
                    // DataDirectory
                    //

                    numberOfDataDirectories = Math.Min(16u, this.peFile.ImageNtHeaders.OptionalHeader.NumberOfRvaAndSizes);

                    // Capping at 16 keeps the index within the switch cases even when the header
                    // claims more directories. A header claiming 10 fills Export through TLS and
                    // leaves LoadConfig onward at zero.
                    for (int index = 0; index < numberOfDataDirectories; index++)
                    {
                        switch (index)
                        {
                            case 0:
                                this._DataDirectory_Export_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_Export_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 1:
                                this._DataDirectory_Import_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_Import_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 2:
                                this._DataDirectory_Resource_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_Resource_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 3:
                                this._DataDirectory_Exception_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_Exception_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 4:
                                this._DataDirectory_Security_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_Security_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 5:
                                this._DataDirectory_BaseReloc_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_BaseReloc_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 6:
                                this._DataDirectory_Debug_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_Debug_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 7:
                                this._DataDirectory_Architecture_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_Architecture_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 8:
                                this._DataDirectory_GlobalPtr_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_GlobalPtr_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 9:
                                this._DataDirectory_TLS_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_TLS_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 10:
                                this._DataDirectory_LoadConfig_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_LoadConfig_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 11:
                                this._DataDirectory_BoundImport_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_BoundImport_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 12:
                                this._DataDirectory_IAT_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_IAT_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 13:
                                this._DataDirectory_DelayImport_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_DelayImport_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 14:
                                this._DataDirectory_CLRRuntimeHeader_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_CLRRuntimeHeader_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                            case 15:
                                this._DataDirectory_Reserved_VirtualAddress = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].VirtualAddress);
                                this._DataDirectory_Reserved_Size = ElneNor_safeU32Cast(imageOptionalHeader.DataDirectory[index].Size);
                                break;
                        }
                    }

                    // OPTIONAL_HEADER - WinNT.h Offset 24

                    this._OptionalHeader_Magic = ElneNor_safeU16Cast(imageOptionalHeader.Magic);

                    // Offset 2-Byte Field
                    this._OptionalHeader_MajorLinkerVersion = imageOptionalHeader.MajorLinkerVersion;

                    // Offset 3-Byte Field
                    this._OptionalHeader_MinorLinkerVersion = imageOptionalHeader.MinorLinkerVersion;

                    // Offset 8-Byte Field
                    this._OptionalHeader_SizeOfInitializedData = ElneNor_safeU32Cast(imageOptionalHeader.SizeOfInitializedData);

                    // Offset 12-Byte Field
                    this._OptionalHeader_SizeOfUninitializedData = ElneNor_safeU32Cast(imageOptionalHeader.SizeOfUninitializedData);

                    // Offset 16-Byte Field
                    this._OptionalHeader_AddressOfEntryPoint = ElneNor_safeU32Cast(imageOptionalHeader.AddressOfEntryPoint);

                    // Offset 24-Byte Field
                    this._OptionalHeader_BaseOfData = ElneNor_safeU32Cast(imageOptionalHeader.BaseOfData);

                    // Offsets 28-Byte (x86) and 24-Byte (x64) Field
                    this._OptionalHeader_ImageBase = ElneNor_safeU64Cast(imageOptionalHeader.ImageBase);

                    // Offset 40-Byte Field
                    this._OptionalHeader_MajorOperatingSystemVersion = ElneNor_safeU16Cast(imageOptionalHeader.MajorOperatingSystemVersion);

                    // Offset 42-Byte Field
                    this._OptionalHeader_MinorOperatingSystemVersion = ElneNor_safeU16Cast(imageOptionalHeader.MinorOperatingSystemVersion);

                    // Offset 44-Byte Field
                    this._OptionalHeader_MajorImageVersion = ElneNor_safeU16Cast(imageOptionalHeader.MajorImageVersion);

                    // Offset 46-Byte Field
                    this._OptionalHeader_MinorImageVersion = ElneNor_safeU16Cast(imageOptionalHeader.MinorImageVersion);

                    // Offset 56-Byte Field
                    this._OptionalHeader_SizeOfImage = ElneNor_safeU32Cast(imageOptionalHeader.SizeOfImage);

                    // Offset 60-Byte Field
                    this._OptionalHeader_SizeOfHeaders = ElneNor_safeU32Cast(imageOptionalHeader.SizeOfHeaders);

                    // Offset 64-Byte Field
                    this._OptionalHeader_CheckSum = ElneNor_safeU32Cast(imageOptionalHeader.CheckSum);

                    // Offset 68-Byte Field
                    this._OptionalHeader_Subsystem = ElneNor_safeU16Cast(imageOptionalHeader.Subsystem);

                    // Offset 70-Byte Field
                    this._OptionalHeader_DllCharacteristics = ElneNor_safeU16Cast(imageOptionalHeader.DllCharacteristics);

                    // Offset 72-Byte (x86) and 72-Byte (x64) Field
                    this._OptionalHeader_SizeOfStackReserve = ElneNor_safeU64Cast(imageOptionalHeader.SizeOfStackReserve);

                    // Offset 76-Byte (x86) and 80-Byte (x64) Field
                    this._OptionalHeader_SizeOfStackCommit = ElneNor_safeU64Cast(imageOptionalHeader.SizeOfStackCommit);

                    // Offset 92-Byte (x86) and 108-Byte (x64) Field
                    this._OptionalHeader_NumberOfRvaAndSizes = ElneNor_safeU32Cast(imageOptionalHeader.NumberOfRvaAndSizes);

                    // Offset 96-Byte (x86) and 112-Byte (x64) Field
                    this._OptionalHeader_Export_Size = ElneNor_safeU32Cast(imageOptionalHeader.ExportTable.Size);

                    // Offset 96-Byte (x86) and 112-Byte (x64) Field
                    this._OptionalHeader_Export_VA = ElneNor_safeU32Cast(imageOptionalHeader.ExportTable.VirtualAddress);

                    // Offset 104-Byte (x86) and 120-Byte (x64) Field
                    this._OptionalHeader_Import_Size = ElneNor_safeU32Cast(imageOptionalHeader.ImportTable.Size);

                    // Offset 104-Byte (x86) and 120-Byte (x64) Field
                    this._OptionalHeader_Import_VA = ElneNor_safeU32Cast(imageOptionalHeader.ImportTable.VirtualAddress);

                    // Offset 112-Byte (x86) and 128-Byte (x64) Field
                    this._OptionalHeader_Resource_Size = ElneNor_safeU32Cast(imageOptionalHeader.ResourceTable.Size);

                    // Offset 112-Byte (x86) and 128-Byte (x64) Field
                    this._OptionalHeader_Resource_VA = ElneNor_safeU32Cast(imageOptionalHeader.ResourceTable.VirtualAddress);

                    // Offset 120-Byte (x86) and 136-Byte (x64) Field
                    this._OptionalHeader_Exception_Size = ElneNor_safeU32Cast(imageOptionalHeader.ExceptionTable.Size);

                    // Offset 120-Byte (x86) and 136-Byte (x64) Field
                    this._OptionalHeader_Exception_VA = ElneNor_safeU32Cast(imageOptionalHeader.ExceptionTable.VirtualAddress);

                    // Offset 128-Byte (x86) and 144-Byte (x64) Field
                    this._OptionalHeader_Certificate_Size = ElneNor_safeU32Cast(imageOptionalHeader.CertificateTable.Size);

                    // Offset 128-Byte (x86) and 144-Byte (x64) Field
                    this._OptionalHeader_Certificate_VA = ElneNor_safeU32Cast(imageOptionalHeader.CertificateTable.VirtualAddress);

                    // Offset 136-Byte (x86) and 152-Byte (x64) Field
                    this._OptionalHeader_BaseRelocation_Size = ElneNor_safeU32Cast(imageOptionalHeader.BaseRelocationTable.Size);

                    // Offset 136-Byte (x86) and 152-Byte (x64) Field
                    this._OptionalHeader_BaseRelocation_VA = ElneNor_safeU32Cast(imageOptionalHeader.BaseRelocationTable.VirtualAddress);

                    // Offset 144-Byte (x86) and 160-Byte (x64) Field
                    this._OptionalHeader_Debug_Size = ElneNor_safeU32Cast(imageOptionalHeader.Debug.Size);

                    // Offset 144-Byte (x86) and 160-Byte (x64) Field
                    this._OptionalHeader_Debug_VA = ElneNor_safeU32Cast(imageOptionalHeader.Debug.VirtualAddress);

                    // Offset 168-Byte (x86) and 184-Byte (x64) Field
                    this._OptionalHeader_TLS_Size = ElneNor_safeU32Cast(imageOptionalHeader.TLSTable.Size);

                    // Offset 168-Byte (x86) and 184-Byte (x64) Field
                    this._OptionalHeader_TLS_VA = ElneNor_safeU32Cast(imageOptionalHeader.TLSTable.VirtualAddress);

                    // Offset 176-Byte (x86) and 192-Byte (x64) Field
                    this._OptionalHeader_LoadConfig_Size = ElneNor_safeU32Cast(imageOptionalHeader.LoadConfigTable.Size);

                    // Offset 176-Byte (x86) and 192-Byte (x64) Field
                    this._OptionalHeader_LoadConfig_VA = ElneNor_safeU32Cast(imageOptionalHeader.LoadConfigTable.VirtualAddress);

                    // Offset 184-Byte (x86) and 200-Byte (x64) Field
                    this._OptionalHeader_BoundImport_Size = ElneNor_safeU32Cast(imageOptionalHeader.BoundImport.Size);

                    // Offset 184-Byte (x86) and 200-Byte (x64) Field
                    this._OptionalHeader_BoundImport_VA = ElneNor_safeU32Cast(imageOptionalHeader.BoundImport.VirtualAddress);

                    // Offset 192-Byte (x86) and 208-Byte (x64) Field
                    this._OptionalHeader_IAT_Size = ElneNor_safeU32Cast(imageOptionalHeader.IAT.Size);

                    // Offset 192-Byte (x86) and 208-Byte (x64) Field
                    this._OptionalHeader_IAT_VA = ElneNor_safeU32Cast(imageOptionalHeader.IAT.VirtualAddress);

                    // Offset 200-Byte (x86) and 216-Byte (x64) Field
                    this._OptionalHeader_DelayImportDesc_Size = ElneNor_safeU32Cast(imageOptionalHeader.DelayImportDescriptor.Size);

                    // Offset 200-Byte (x86) and 216-Byte (x64) Field
                    this._OptionalHeader_DelayImportDesc_VA = ElneNor_safeU32Cast(imageOptionalHeader.DelayImportDescriptor.VirtualAddress);

                    // Offset 208-Byte (x86) and 224-Byte (x64) Field
                    this._OptionalHeader_CLRRuntimeHeader_Size = ElneNor_safeU32Cast(imageOptionalHeader.CLRRuntimeHeader.Size);

                    // Offset 208-Byte (x86) and 224-Byte (x64) Field
                    this._OptionalHeader_CLRRuntimeHeader_VA = ElneNor_safeU32Cast(imageOptionalHeader.CLRRuntimeHeader.VirtualAddress);

                    // Offset 216-Byte (x86) and 232-Byte (x64) Field
                    this._OptionalHeader_Reserved_Size = ElneNor_safeU32Cast(imageOptionalHeader.Reserved.Size);

                    // Offset 216-Byte (x86) and 232-Byte (x64) Field
                    this._OptionalHeader_Reserved_VA = ElneNor_safeU32Cast(imageOptionalHeader.Reserved.VirtualAddress);

                    //
                    // Imports
                    //

                    if (this.peFile.ImportedFunctions != null)
                    {
                        // Import data is gathered only when PeFile exposes an import list.
                        // Otherwise the hash, the count and the percentage keep their defaults.
                        this._ImpHash = this.peFile.ImpHash;

                        // known_exes weights DLL names from 40 to 100, and its 72 weights add up
                        // to 5415. Keys compare case-insensitively. The dictionary is rebuilt on
                        // every run because matched keys are removed from it below.
                        known_exes = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase)
                        {
                            {"wininet.dll", 90},
                            {"version.dll", 95},
                            {"shlwapi.dll", 98},
                            {"crypt32.dll", 85},
                            {"msvcrt.dll", 100},
                            {"wsock32.dll", 80},
                            {"bcrypt.dll", 90},
                            {"mpr.dll", 90},
                            {"iphlpapi.dll", 98},
                            {"msvcp60.dll", 88},
                            {"msvfw32.dll", 80},
                            {"shfolder.dll", 80},
                            {"normaliz.dll", 96},
                            {"mswsock.dll", 40},
                            {"wsnmp32.dll", 70},
                            {"yap.dll", 70},
                            {"wshnetbs.dll", 60},
                            {"msimsg.dll", 60},
                            {"usp10.dll", 90},
                            {"tapi32.dll", 75},
                            {"dbgeng.dll", 60},
                            {"rtutils.dll", 60},
                            {"netbios.dll", 95},
                            {"dciman32.dll", 95},
                            {"cabinet.dll", 85},
                            {"syssetup.dll", 85},
                            {"apphelp.dll", 85},
                            {"oleacc.dll", 95},
                            {"oledlg.dll", 95},
                            {"msls31.dll", 90},
                            {"mmdevapi.dll", 90},
                            {"devobj.dll", 60},
                            {"dwmapi.dll", 60},
                            {"compstui.dll", 80},
                            {"vccorlib110.dll", 50},
                            {"tsappcmp.dll", 65},
                            {"schannel.dll", 65},
                            {"lz32.dll", 75},
                            {"difxapi.dll", 75},
                            {"profmap.dll", 70},
                            {"wdsclient.dll", 70},
                            {"uxtheme.dll", 70},
                            {"slc.dll", 70},
                            {"storagewmi_passthru.dll", 70},
                            {"atl.dll", 80},
                            {"opengl32.dll", 85},
                            {"ntdsapi.dll", 70},
                            {"davclnt.dll", 70},
                            {"t2embed.dll", 60},
                            {"qutil.dll", 60},
                            {"msprivs.dll", 65},
                            {"wmphoto.dll", 65},
                            {"dhcpcsvc.dll", 65},
                            {"d3d8thk.dll", 65},
                            {"dxtmsft.dll", 65},
                            {"linkinfo.dll", 65},
                            {"mgmtapi.dll", 65},
                            {"cfgmgr32.dll", 65},
                            {"clbcatq.dll", 79},
                            {"msdmo.dll", 88},
                            {"windowscodecs.dll", 88},
                            {"dhcpcsvc6.dll", 70},
                            {"kernelbase.dll", 70},
                            {"credui.dll", 60},
                            {"coremessaging.dll", 60},
                            {"coreuicomponents.dll", 90},
                            {"winhttp.dll", 90},
                            {"netapi32.dll", 60},
                            {"secur32.dll", 60},
                            {"wtsapi32.dll", 60},
                            {"psapi.dll", 60},
                            {"dbghelp.dll", 85},
                        };

                        // The sum is taken before any removal, so the denominator stays the full
                        // 5415.
                        _KnownEXEsSum = known_exes.Values.Sum();
                        _KnowEXEsMatchSum = 0;

                        importedFunctions = this.peFile.ImportedFunctions;
                        // The loop reuses _Iterator, which the section loop also used. Here it is
                        // a plain 0-based index over the import array.
                        for (_Iterator = 0; _Iterator < importedFunctions.Length; _Iterator++)
                        {
                            var s = importedFunctions[_Iterator];
                            // An entry may be null or carry a null Name. Both cases are skipped
                            // without being counted.
                            string mod_name = s?.Name;

                            if (mod_name != null)
                            {
                                this._ImportNameCount++;

                                // The count above includes every named import, while the output
                                // list keeps only names that Utilities.IsLikelyHumanReadable
                                // accepts. ImportNameCount can therefore exceed the number of
                                // native import lines printed.
                                if (Utilities.IsLikelyHumanReadable(mod_name))
                                {
                                    this._ImportedFunctionsList.Add(mod_name);
                                }

                                // The DLL test sits inside the name check, so an import without a
                                // name never scores its DLL. Example: named imports from
                                // msvcrt.dll and WININET.dll add 100 + 90 = 190 however many
                                // functions each contributes.
                                if (s.DLL != null && known_exes.TryGetValue(s.DLL, out long temp_value))
                                {
                                    _KnowEXEsMatchSum += temp_value;
                                    known_exes.Remove(s.DLL); // each imported DLL counts once, not once per function
                                }
                            }
                        }

                        if (_KnownEXEsSum > 0)
                        {
                            // The percentage is the weight found over the total weight: 190 / 5415
                            // × 100 ≈ 3.51, printed as 3.51%.
                            this._ImpHash_InterestingPercent = (double)_KnowEXEsMatchSum / _KnownEXEsSum * 100;
                        }
                    }

                    // Export handling mirrors imports but without DLL scoring. Null entries and
                    // null names are skipped, every named export counts toward the total, and
                    // readable ones are kept in order.
                    if (this.peFile.ExportedFunctions != null)
                    {
                        exportedFunctions = this.peFile.ExportedFunctions;
                        foreach (var s in exportedFunctions)
                        {
                            string expname = s?.Name;
                            if (expname != null)
                            {
                                this._ExportNameTotal++;

                                if (Utilities.IsLikelyHumanReadable(expname))
                                {
                                    this._ExportNameInteresting++;
                                    this._ExportedFunctionsList.Add(expname);
                                }
                            }
                        }
                    }

                    //
                    // Resource Directory
                    //

                    IMAGE_RESOURCE_DIRECTORY imageResourceDirectory = this.peFile.ImageResourceDirectory;

                    // The module-name value is decided in three steps that overwrite each other.
                    // The version-resource scan comes first, then None when there is no resource
                    // directory, then dllhost.exe for any path ending in .dll, which wins over
                    // both.
                    this._DelayImportDesc_ModuleName =
                        this.ElneNor_DelayImportDesc(this.peFile);
                    if (imageResourceDirectory == null)
                    {
                        this._DelayImportDesc_ModuleName = "None";
                    }

                    // ToLower makes the extension test case-insensitive, so A.DLL matches too.
                    if (this._FilePath.ToLower().EndsWith(".dll"))
                    {
                        this._DelayImportDesc_ModuleName = "dllhost.exe";
                    }

                    // The delay-import descriptor is read after the resource step and does not
                    // influence the module-name value above.
                    objImageDelayImportDescriptor = this.peFile.ImageDelayImportDescriptor;

                    //
                    // Delay Import Descriptor
                    //

                    if (objImageDelayImportDescriptor != null)
                    {
                        // The six fields are copied under one try, so a failure in any of them
                        // replaces all six with the sentinel.
                        try
                        {
                            // Attributes

                            this._BoundImport_Module_Name = ElneNor_safeU32Cast(objImageDelayImportDescriptor.grAttr);

                            // VA of the name of the dll being delay loaded

                            this._Thunk_Window_Procedure_A = ElneNor_safeU32Cast(objImageDelayImportDescriptor.szName);

                            // pointer to address where module handle will be saved

                            this._Thunk_Window_Procedure_B = ElneNor_safeU32Cast(objImageDelayImportDescriptor.phmod);

                            // VA of IAT

                            this._Thunk_Window_Procedure_C = ElneNor_safeU32Cast(objImageDelayImportDescriptor.pIAT);

                            // VA of INT

                            this._Thunk_Window_Procedure_D = ElneNor_safeU32Cast(objImageDelayImportDescriptor.pINT);

                            // VA of bound IAT

                            this._Thunk_Window_Procedure_E = ElneNor_safeU32Cast(objImageDelayImportDescriptor.pBoundIAT);
                        }
                        catch (Exception)
                        {
                            this._BoundImport_Module_Name = uint.MaxValue;
                            this._Thunk_Window_Procedure_A = uint.MaxValue;
                            this._Thunk_Window_Procedure_B = uint.MaxValue;
                            this._Thunk_Window_Procedure_C = uint.MaxValue;
                            this._Thunk_Window_Procedure_D = uint.MaxValue;
                            this._Thunk_Window_Procedure_E = uint.MaxValue;
                            this._ExceptionCount++;
                        }
                    }

                    // A present TLS directory has four addresses copied. An exception in any of
                    // them sets all four to ulong.MaxValue, including those already copied.
                    imageTlsDirectory = this.peFile.ImageTlsDirectory;

                    if (imageTlsDirectory != null)
                    {
                        try
                        {
                            this._Tls_Callback_Base_Address = ElneNor_safeU64Cast(imageTlsDirectory.StartAddressOfRawData);
                            this._Tls_Callback_Ending_Address = ElneNor_safeU64Cast(imageTlsDirectory.EndAddressOfRawData);
                            this._TLS_AddressOfIndex = ElneNor_safeU64Cast(imageTlsDirectory.AddressOfIndex);
                            this._IMAGE_TLS_DIRECTORY_Callbacks = ElneNor_safeU64Cast(imageTlsDirectory.AddressOfCallBacks);
                        }
                        catch (Exception)
                        {
                            this._Tls_Callback_Base_Address = ulong.MaxValue;
                            this._Tls_Callback_Ending_Address = ulong.MaxValue;
                            this._TLS_AddressOfIndex = ulong.MaxValue;
                            this._IMAGE_TLS_DIRECTORY_Callbacks = ulong.MaxValue;
                            this._ExceptionCount++;
                        }
                    }

                    // A present load-config directory is copied the same way, with all-or-nothing
                    // sentinels on failure.
                    imageLoadConfigDirectory = this.peFile.ImageLoadConfigDirectory;

                    if (imageLoadConfigDirectory != null)
                    {
                        try
                        {
                            this._IMAGE_LOAD_CONFIG_DIRECTORY_Size = ElneNor_safeU32Cast(imageLoadConfigDirectory.Size);
                            this._Load_Config_SecurityCookie = ElneNor_safeU64Cast(imageLoadConfigDirectory.SecurityCookie);
                            this._SEHandlerTable = ElneNor_safeU64Cast(imageLoadConfigDirectory.SEHandlerTable);
                            this._SEHandlerCount = ElneNor_safeU64Cast(imageLoadConfigDirectory.SEHandlerCount);
                            this._GuardCFCheckFunctionPointer = ElneNor_safeU64Cast(imageLoadConfigDirectory.GuardCFCheckFunctionPointer);
                            this._Reserved2 = ElneNor_safeU64Cast(imageLoadConfigDirectory.Reserved2);
                            this._GuardCFFunctionTable = ElneNor_safeU64Cast(imageLoadConfigDirectory.GuardCFFunctionTable);
                            this._GuardCFFunctionCount = ElneNor_safeU64Cast(imageLoadConfigDirectory.GuardCFFunctionCount);
                            this._GuardFlags = ElneNor_safeU32Cast(imageLoadConfigDirectory.GuardFlags);
                        }
                        catch (Exception)
                        {
                            this._IMAGE_LOAD_CONFIG_DIRECTORY_Size = uint.MaxValue;
                            this._Load_Config_SecurityCookie = ulong.MaxValue;
                            this._SEHandlerTable = ulong.MaxValue;
                            this._SEHandlerCount = ulong.MaxValue;
                            this._GuardCFCheckFunctionPointer = ulong.MaxValue;
                            this._Reserved2 = ulong.MaxValue;
                            this._GuardCFFunctionTable = ulong.MaxValue;
                            this._GuardCFFunctionCount = ulong.MaxValue;
                            this._GuardFlags = uint.MaxValue;
                            this._ExceptionCount++;
                        }
                    }
                    // FileVersionInfo reads the version resource again from the path,
                    // independently of PeFile. Each non-null property replaces its N/A default and
                    // adds one to the count.
                    fileVersionInfo = FileVersionInfo.GetVersionInfo(this._FilePath);

                    if (fileVersionInfo.FileDescription != null)
                    {
                        this._FileVersionInfo_FileDescription = fileVersionInfo.FileDescription;
                        this._FileVersionInfoCount++;
                    }

                    if (fileVersionInfo.FileVersion != null)
                    {
                        this._FileVersionInfo_FileVersion = fileVersionInfo.FileVersion;
                        this._FileVersionInfoCount++;
                    }

                    if (fileVersionInfo.ProductName != null)
                    {
                        this._FileVersionInfo_ProductName = fileVersionInfo.ProductName;
                        this._FileVersionInfoCount++;
                    }

                    if (fileVersionInfo.ProductVersion != null)
                    {
                        this._FileVersionInfo_ProductVersion = fileVersionInfo.ProductVersion;
                        this._FileVersionInfoCount++;
                    }

                    if (fileVersionInfo.LegalCopyright != null)
                    {
                        this._FileVersionInfo_LegalCopyright = fileVersionInfo.LegalCopyright;
                        this._FileVersionInfoCount++;
                    }

                    if (fileVersionInfo.Language != null)
                    {
                        this._FileVersionInfo_Language = fileVersionInfo.Language;
                        this._FileVersionInfoCount++;
                    }

                    if (fileVersionInfo.OriginalFilename != null)
                    {
                        this._FileVersionInfo_OriginalFilename = fileVersionInfo.OriginalFilename;
                        this._FileVersionInfoCount++;
                    }
                    //
                    // Generate elnenor file buffer.
                    //

                    ElneNor_Builder();

                    //
                    // Just a measure of safety. :P
                    //

                    this._ManualResetEvent.Set();
                }

                // Reached only when the using block finished, which includes building the lines.
                extracted = true;
            }
            catch (Exception)
            {
                //
                // Just a measure of safety. :P
                //

                this._ManualResetEvent.Set();

                // This catch receives any exception not absorbed by an inner try, such as one from
                // PeFile, the characteristics parse or FileVersionInfo. The constructor then
                // clears whatever lines exist.
                extracted = false;
            }

            return extracted;
        }

        /// <summary>
        /// Turns the stored fields into _ResultLines in a fixed order: the &lt;FEX&gt; identity
        /// block, the XHEADERS key: value lines, the XIMPORTS block of import names, the
        /// &lt;XLSTIMPORTS&gt; marker, an exports section, and, when _AnalysisType is above zero, a
        /// selection of extracted strings. It reads only fields and the file path, so it must run
        /// after ElneNor_Begin has copied everything. Changing a label or the line order changes
        /// the output every caller receives.
        /// </summary>
        private void ElneNor_Builder()
        {
            // The user profile folder is swapped for a placeholder in the printed FilePath.
            // Replace is ordinal and case-sensitive, so a path whose profile part differs in case
            // is printed unchanged.
            string UserProfileFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

            string XFilePath = _FilePath.Replace(UserProfileFolder, @"C:\Users\%UserProfile%");

            if (string.IsNullOrEmpty(_ImpHash))
            {
                // An empty hash prints as this fixed placeholder rather than as a blank value.
                _ImpHash = "0.0000000";
            }

            // A new list replaces the one created in the constructor, so the builder always starts
            // from an empty list.
            _ResultLines = new List<string>();

            // PE Type prints PE32 for magic 0x10B, PE64 for 0x20B and ROM for any other value.
            // Entropies for slots 3, 4, 6 and 7 use more decimals, but the values were already
            // rounded to two places, so 7.12 prints as 7.1200. ImageSize carries the caller's file
            // size, while SizeOfImage carries the header field. TimeDateStamp goes through
            // ConvertUnixDate and Subsystem through ElneNor_FUNCTION_SUBSYSTEM.
            _ResultLines.AddRange(new List<string>
            {
                @"<FEX>",
                @"",
                @"FilePath: " + XFilePath,
                @"FileExtension: " + Path.GetExtension(this._FilePath).ToLower(),
                @"MD5: " + this._FileHash,
                @"FileSize: " + this._FileSize.ToString() + " bytes",
                @"",
                @"<!-- XHEADERS -->",
                @"",
                @"Architecture: " + CPUArchitecture(_ImageFileHeader_Machine) + string.Format(" (0x{0:X4})", _ImageFileHeader_Machine),
                @"PE Type: " + (_OptionalHeader_Magic == 0x10B ? "PE32" : _OptionalHeader_Magic == 0x20B ? "PE64" : "ROM"),
                @"ImportInterestingPercent: " + _ImpHash_InterestingPercent.ToString("0.00") + "%",
                @"OverlayEntropy: " + _Overlay_Entropy.ToString("0.00"),
                @"AddressOfIAT: " + string.Format("{0:X}", _OptionalHeader_IAT_VA),
                @"ImpHash: " + _ImpHash,
                @"ImportNameCount: " + _ImportNameCount.ToString(),
                @"SectionHeader[1].Entropy: " + _SectionHeader_Text_Entropy.ToString("0.00"),
                @"SectionHeader[2].Entropy: " + _SectionHeader_Rdata_Entropy.ToString("0.00"),
                @"SectionHeader[3].Entropy: " + _SectionHeader_Data_Entropy.ToString("0.0000"),
                @"SectionHeader[4].Entropy: " + _SectionHeader_Pdata_Entropy.ToString("0.000"),
                @"SectionHeader[5].Entropy: " + _SectionHeader_Idata_Entropy.ToString("0.00"),
                @"SectionHeader[6].Entropy: " + _SectionHeader_Rsrc_Entropy.ToString("0.000"),
                @"SectionHeader[7].Entropy: " + _SectionHeader_Reloc_Entropy.ToString("0.0000"),
                @"SectionHeader[8].Entropy: " + _SectionHeader_Eighth_Entropy.ToString("0.00"),
                @"SectionHeader[9].Entropy: " + _SectionHeader_Ninth_Entropy.ToString("0.00"),
                @"SectionHeader[10].Entropy: " + _SectionHeader_Tenth_Entropy.ToString("0.00"),
                @"SectionHeader[11].Entropy: " + _SectionHeader_Eleventh_Entropy.ToString("0.00"),
                @"OverlaySize: " + _Overlay_Size.ToString(),
                @"ExportNameTotal: " + _ExportNameTotal.ToString(),
                @"DebugSizeOfData: " + _ImageDebugDirectory_SizeOfData.ToString(),
                @"DynamicBase: " + _DynamicBase.ToString(),
                @"DepCompliant: " + _DepCompliant.ToString(),
                @"SectionHeader[1].Characteristics: " + string.Format("{0:X8}", _SectionHeader_Text_Characteristics),
                @"SectionHeader[2].Characteristics: " + string.Format("{0:X8}", _SectionHeader_Rdata_Characteristics),
                @"SectionHeader[3].Characteristics: " + string.Format("{0:X8}", _SectionHeader_Data_Characteristics),
                @"SectionHeader[4].Characteristics: " + string.Format("{0:X8}", _SectionHeader_Pdata_Characteristics),
                @"SectionHeader[5].Characteristics: " + string.Format("{0:X8}", _SectionHeader_Idata_Characteristics),
                @"SectionHeader[6].Characteristics: " + string.Format("{0:X8}", _SectionHeader_Rsrc_Characteristics),
                @"SectionHeader[7].Characteristics: " + string.Format("{0:X8}", _SectionHeader_Reloc_Characteristics),
                @"SectionHeader[8].Characteristics: " + string.Format("{0:X8}", _SectionHeader_Eighth_Characteristics),
                @"SectionHeader[9].Characteristics: " + string.Format("{0:X8}", _SectionHeader_Ninth_Characteristics),
                @"SectionHeader[10].Characteristics: " + string.Format("{0:X8}", _SectionHeader_Tenth_Characteristics),
                @"SectionHeader[11].Characteristics: " + string.Format("{0:X8}", _SectionHeader_Eleventh_Characteristics),
                @"PdbSize: " + _OptionalHeader_Debug_Size.ToString(),
                @"DebugType: " + string.Format("{0:X}", _ImageDebugDirectory_Type),
                @"EntryPoint: " + string.Format("{0:X}", _OptionalHeader_AddressOfEntryPoint),
                @"DllCharacteristics: " + string.Format("{0:X4}", _OptionalHeader_DllCharacteristics),
                @"ImportSize: " + _OptionalHeader_Import_Size.ToString(),
                @"DelayImportDescModuleName: " + _DelayImportDesc_ModuleName,
                @"DebugVA: " + string.Format("{0:X}", _OptionalHeader_Debug_VA),
                @"CertificateSize: " + _OptionalHeader_Certificate_Size.ToString(),
                @"SectionHeader[1].VirtualSize: " + _SectionHeader_Text_VirtualSize.ToString(),
                @"SectionHeader[1].SizeOfRawData: " + _SectionHeader_Text_SizeOfRawData.ToString(),
                @"SectionHeader[2].VirtualSize: " + _SectionHeader_Rdata_VirtualSize.ToString(),
                @"SectionHeader[2].SizeOfRawData: " + _SectionHeader_Rdata_SizeOfRawData.ToString(),
                @"SectionHeader[3].VirtualSize: " + _SectionHeader_Data_VirtualSize.ToString(),
                @"SectionHeader[3].SizeOfRawData: " + _SectionHeader_Data_SizeOfRawData.ToString(),
                @"SectionHeader[4].VirtualSize: " + _SectionHeader_Pdata_VirtualSize.ToString(),
                @"SectionHeader[4].SizeOfRawData: " + _SectionHeader_Pdata_SizeOfRawData.ToString(),
                @"ImportVA: " + string.Format("{0:X}", _OptionalHeader_Import_VA),
                @"SectionHeader[5].VirtualSize: " + _SectionHeader_Idata_VirtualSize.ToString(),
                @"SectionHeader[5].SizeOfRawData: " + _SectionHeader_Idata_SizeOfRawData.ToString(),
                @"SectionHeader[6].VirtualSize: " + _SectionHeader_Rsrc_VirtualSize.ToString(),
                @"SectionHeader[6].SizeOfRawData: " + _SectionHeader_Rsrc_SizeOfRawData.ToString(),
                @"HasValidSecurityDir: " + _HasValidSecurityDir.ToString(),
                @"SectionHeader[7].VirtualSize: " + _SectionHeader_Reloc_VirtualSize.ToString(),
                @"SectionHeader[7].SizeOfRawData: " + _SectionHeader_Reloc_SizeOfRawData.ToString(),
                @"SectionHeader[8].VirtualSize: " + _SectionHeader_Eighth_VirtualSize.ToString(),
                @"SectionHeader[8].SizeOfRawData: " + _SectionHeader_Eighth_SizeOfRawData.ToString(),
                @"SectionHeader[9].VirtualSize: " + _SectionHeader_Ninth_VirtualSize.ToString(),
                @"SectionHeader[9].SizeOfRawData: " + _SectionHeader_Ninth_SizeOfRawData.ToString(),
                @"SectionHeader[10].VirtualSize: " + _SectionHeader_Tenth_VirtualSize.ToString(),
                @"SectionHeader[10].SizeOfRawData: " + _SectionHeader_Tenth_SizeOfRawData.ToString(),
                @"SectionHeader[11].VirtualSize: " + _SectionHeader_Eleventh_VirtualSize.ToString(),
                @"SectionHeader[11].SizeOfRawData: " + _SectionHeader_Eleventh_SizeOfRawData.ToString(),
                @"ResourceSize: " + _OptionalHeader_Resource_Size.ToString(),
                @"TimeDateStamp: " + ConvertUnixDate(_ImageFileHeader_TimeDateStamp),
                @"ImageSize: " + _FileSize.ToString(),
                @"TlsSize: " + _OptionalHeader_TLS_Size.ToString(),
                @"LoadConfigSize: " + _IMAGE_LOAD_CONFIG_DIRECTORY_Size.ToString(),
                @"NumberOfSections: " + _ImageFileHeader_NumberOfSections.ToString(),
                @"ExceptionSize: " + _OptionalHeader_Exception_Size.ToString(),
                @"BaseRelocationSize: " + _OptionalHeader_BaseRelocation_Size.ToString(),
                @"ExportSize: " + _OptionalHeader_Export_Size.ToString(),
                @"ExportNameInteresting: " + _ExportNameInteresting.ToString(),
                @"ResourceVA: " + string.Format("{0:X}", _OptionalHeader_Resource_VA),
                @"ExportVA: " + string.Format("{0:X}", _OptionalHeader_Export_VA),
                @"TlsVA: " + string.Format("{0:X8}", _OptionalHeader_TLS_VA),
                @"Characteristics: " + string.Format("{0:X4}", _ImageFileHeader_Characteristics),
                @"DebugStripped: " + _ImageFileHeader_Characteristics_DEBUG_STRIPPED.ToString(),
                @"SizeOfImage: " + _OptionalHeader_SizeOfImage.ToString(),
                @"GuardFlags: " + string.Format("{0:X8}", _GuardFlags),
                @"SizeOfHeaders: " + _OptionalHeader_SizeOfHeaders.ToString(),
                @"FileVersionInfoCount: " + _FileVersionInfoCount.ToString(),
                @"FileDescription: " + _FileVersionInfo_FileDescription,
                @"OriginalFilename: " + _FileVersionInfo_OriginalFilename,
                @"ProductName: " + _FileVersionInfo_ProductName,
                @"LegalCopyright: " + _FileVersionInfo_LegalCopyright,
                @"Language: " + _FileVersionInfo_Language,
                @"CLRRuntimeHeaderSize: " + _OptionalHeader_CLRRuntimeHeader_Size.ToString(),
                @"Checksum: " + string.Format("{0:X8}", _OptionalHeader_CheckSum),
                @"Subsystem: " + ElneNor_FUNCTION_SUBSYSTEM(_OptionalHeader_Subsystem),
                @"ImageBase: " + string.Format("{0:X}", _OptionalHeader_ImageBase),
                @"MajorImageVersion: " + _OptionalHeader_MajorImageVersion.ToString(),
                @"MinorImageVersion: " + _OptionalHeader_MinorImageVersion.ToString(),
                @"MajorLinkerVersion: " + _OptionalHeader_MajorLinkerVersion.ToString(),
                @"MinorLinkerVersion: " + _OptionalHeader_MinorLinkerVersion.ToString(),
                @"",
                @"<!-- XIMPORTS -->",
                @""
            });

            // packCount marks the end of the fixed block. Comparing against it below tells whether
            // any import text was added.
            int packCount = _ResultLines.Count;

            // Merge numerical and explicit features (i.e. an imports list).
            if (this._ImportedFunctionsList.Count > 0)
            {
                foreach (string str in this._ImportedFunctionsList)
                {
                    // Native import names go first, in the order ElneNor_Begin kept them.
                    this._ResultLines.Add(str);
                }
            }

            // Merge string data

            if (this._OptionalHeader_CLRRuntimeHeader_Size == 72)
            {
                // A CLR runtime header size of exactly 72 bytes, the size of that header
                // structure, selects the .NET path. GetDotNetImports reads the file by its path,
                // and its lines follow the native names.
                foreach (string s in GetDotNetImports.GetImports(this._FilePath))
                    this._ResultLines.Add(s);
            }

            // When neither source contributed anything, the word DATA keeps the imports block from
            // being empty.
            if (this._ResultLines.Count == packCount)
            {
                this._ResultLines.Add(@"DATA");
            }

            this._ResultLines.Add("");

            this._ResultLines.Add(@"<XLSTIMPORTS>");

            this._ResultLines.Add("");

            // Keywords match as case-insensitive substrings against export names past the first
            // 500, so short keywords reach far: run also matches names containing rundll or
            // running, and exe matches any name containing exec.
            string[] InterestingExportKeywords = {
                "kernel", "backdoor", "start", "temp", "drive", "rundll", "smtp", "dllregister", "dos", "dump", "exec", "reflect",
                "http", "inject", "install", "service", "setup", "ftp", "exe", "log", "run", "loader", "restart", "svch", "systm", "task",
                "upload", "vol"
                };

            #region Exports
            // The header line reports the full count of kept exports, not the number actually
            // printed.
            if (this._ExportedFunctionsList.Count > 0)
            {
                this._ResultLines.Add(
                    $"[->] Exports ({this._ExportedFunctionsList.Count}) ...");
                this._ResultLines.Add("");

                // Limit to first 500 for display
                foreach (string export in this._ExportedFunctionsList.Take(500))
                {
                    // Names longer than 180 characters are cut by ElneNor_SanitizeExportName.
                    // Blank results are skipped, so fewer than 500 lines can appear even when 500
                    // names were taken.
                    string SanitizedExport = ElneNor_SanitizeExportName(export);
                    if (!string.IsNullOrWhiteSpace(SanitizedExport))
                    {
                        this._ResultLines.Add(SanitizedExport);
                    }
                }

                // Exports beyond the display limit
                if (this._ExportedFunctionsList.Count > 500)
                {
                    // Example: 620 kept exports print 500 names, then Showing first 500 exports
                    // and 120 additional exports beyond display limit.
                    this._ResultLines.Add("");
                    this._ResultLines.Add(string.Format("[>] Showing first {0} exports", 500));
                    this._ResultLines.Add(string.Format("[>] {0} additional exports beyond display limit", this._ExportedFunctionsList.Count - 500));
                    this._ResultLines.Add("[->] Additional exports (beyond display limit) ...");
                    
                    // Add a few more interesting exports for context (limited to avoid info disclosure)
                    var interestingExports = this._ExportedFunctionsList.Skip(500)
                        .Where(e => !string.IsNullOrWhiteSpace(e))
                        .Where(e => InterestingExportKeywords.Any(keyword => 
                            e.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0))
                        .Select(e => ElneNor_SanitizeExportName(e))
                        .Where(e => !string.IsNullOrWhiteSpace(e))
                        .Distinct(StringComparer.OrdinalIgnoreCase)
                        .Take(100) // Limit additional exports checked
                        .ToList();
                        
                    // The filter runs on raw names before sanitizing, then drops case-insensitive
                    // duplicates after truncation and stops at 100. The extra list therefore holds
                    // at most 100 keyword names from the tail.
                    if (interestingExports.Count > 0)
                    {
                        this._ResultLines.Add("");
                        this._ResultLines.Add("[!] Interesting Additional Exports ...");
                        this._ResultLines.Add(string.Format("[>] Showing up to {0} interesting exports", 100));
                        
                        foreach (string export in interestingExports)
                        {
                            this._ResultLines.Add(export);
                        }
                    }
                }
            }
            else
            {
                // A file with no readable exports gets this single marker instead of a header and
                // a list.
                this._ResultLines.Add("(no exports)");
            }

            this._ResultLines.Add("");
            #endregion Exports

            // The strings section appears only for a positive _AnalysisType. Type 1 selects up to
            // 100 mutually dissimilar strings and type 2 up to 500. Any other positive value
            // prints the header and a blank line with no strings.
            if (this._AnalysisType > 0)
            {
                this._ResultLines.Add("[->] API Modules ...");
                this._ResultLines.Add("");

                if (this._AnalysisType == 1)
                {
                    // SelectDistinctStrings keeps strings in extraction order and drops any string
                    // within 5 edits of one already kept, so near-copies differing in a letter or
                    // two appear once.
                    this._ResultLines.AddRange(this.SelectDistinctStrings(this._API_Calls, 100, 5));
                }
                if (this._AnalysisType == 2)
                {
                    this._ResultLines.AddRange(this.SelectDistinctStrings(this._API_Calls, 500, 5));
                }
                this._ResultLines.Add("");
            }
        }


        /// <summary>
        /// Returns the value itself when it is not null and DBNull.Value when it is. An empty
        /// string counts as a value and passes through.
        /// </summary>
        internal static object ToDBNull(object value)
        {
            if ((value != null)) return value;
            return System.DBNull.Value;
        }

        /// <summary>
        /// Get MD5 hash of segment of byte array.
        /// </summary>
        /// <param name="c">Byte array.</param>
        /// <param name="e">Offset.</param>
        /// <param name="f">Size Of Raw Data.</param>
        private string ElneNor_GetHash(byte[] c, uint e, uint f)
        {
            // Hashes f bytes starting at e with MD5 and returns 32 lowercase hex digits, two per
            // byte via x2. The uint arguments are cast to int, so values above int.MaxValue become
            // negative and ComputeHash rejects them. That exception, like a range past the array
            // end, is caught, counted and replaced by the fixed zero string.
            string entropy;

            try
            {
                StringBuilder stringBuilder = new StringBuilder();

                MD5Cng hashClass = new MD5Cng();
                byte[] byteMD5Buffer = hashClass.ComputeHash(c, (int)e, (int)f);

                for (int index = 0; index < byteMD5Buffer.Length; index++)
                {
                    byte b = byteMD5Buffer[index];
                    stringBuilder.Append(b.ToString("x2"));
                }

                entropy = stringBuilder.ToString();
            }
            catch (Exception)
            {
                this._ExceptionCount++;
                entropy = "0000000000000000000000000000000000";
            }

            return entropy;
        }
        /// <summary>
        /// Get MD5 hash (upper case) of segment of byte array.
        /// </summary>
        /// <param name="c">Buffer.</param>
        /// <param name="e">Start Index.</param>
        /// <param name="f">Size Of Raw Data.</param>
        /// <returns>Hash</returns>
        private string ElneNor_GetHash(byte[] c, uint e, ulong f)
        {
            // Works like the uint overload but takes a ulong length and writes uppercase digits
            // via X2. The cast to int keeps only the low 32 bits, so a length of 4294967296
            // becomes 0 and hashes no bytes instead of failing. Failures return a different fixed
            // marker, which begins and ends with X.
            string entropy;

            try
            {
                StringBuilder stringBuilder = new StringBuilder();

                MD5Cng hashClass = new MD5Cng();
                byte[] byteMD5Buffer = hashClass.ComputeHash(c, (int)e, (int)f);

                for (int index = 0; index < byteMD5Buffer.Length; index++)
                {
                    byte b = byteMD5Buffer[index];
                    stringBuilder.Append(b.ToString("X2"));
                }

                entropy = stringBuilder.ToString();
            }
            catch (Exception)
            {
                this._ExceptionCount++;
                entropy = "X00000000000000000000000000000000X";
            }

            return entropy;
        }

        /// <summary>
        /// Resolve Data Directory Index Name.
        /// </summary>
        /// <param name="c">Data Directory Index.</param>
        private string ElneNor_ResolveDataDirectoryIndex(int c)
        {
            // Casts the index to the DataDirectoryIndex enum and returns its name. An index with
            // no named member prints as its number, so 99 gives "99".
            return ((DataDirectoryIndex)c).ToString();
        }

        /// <summary>
        /// Determines if string contains a non-alphanumerical character.
        /// </summary>
        /// <param name="strToCheck">String to be checked.</param>
        internal static bool isAlphaNumeric(string strToCheck)
        {
            // Returns true when the string contains at least one character outside ASCII letters
            // and digits: "abc_1" gives true and "abc1" gives false. An empty string gives false,
            // and null makes IsMatch throw, which the catch also turns into false.
            bool structure;

            try
            {
                Regex objAlphaNumericPattern =
                    new Regex("[^a-zA-Z0-9]");

                structure = objAlphaNumericPattern.IsMatch(strToCheck);
            }
            catch (Exception)
            {
                structure = false;
            }

            return structure;
        }

        /// <summary>
        /// Get Entropy of segment of byte array.
        /// </summary>
        /// <param name="c">Byte array.</param>
        /// <param name="e">(optional) start index.</param>
        /// <param name="f">(optional) SizeOfRawData.</param>
        private float ElneNor_GetEntropy(byte[] c, uint e = 0, uint f = uint.MaxValue)
        {
            // These guards run before ElneNor_CalculateEntropy, so it never sees an empty range or
            // a start index past the end. Each guard returns 0 and counts one problem.
            if (c is null || c.Length == 0)
            {
                this._ExceptionCount++;
                return 0;
            }

            // A start index equal to the length is rejected as well, since no byte lies there.
            if (e >= c.Length)
            {
                this._ExceptionCount++;
                return 0;
            }

            uint bufLength = (uint)(c.Length - e);
            // Example: with a 1000-byte buffer, e = 900 and f = 400 give bufLength 100 and
            // dataSize 100. uint.MaxValue, like any oversized request, means everything from e to
            // the end.
            uint dataSize = f == uint.MaxValue ? bufLength : Math.Min(f, bufLength);

            if (dataSize == 0)
            {
                this._ExceptionCount++;
                return 0;
            }

            return ElneNor_CalculateEntropy(c, e, dataSize);
        }

        /// <summary>
        /// Computes Shannon entropy in bits per byte over f bytes starting at e, where each byte
        /// value's share p contributes -p log2 p. Results run from 0, for one repeated byte, to 8,
        /// for all 256 values equally often. Example: AABB gives p = 0.5 twice, so the result is
        /// 0.5 + 0.5 = 1.0. Callers must ensure e + f fits in the array, as ElneNor_GetEntropy
        /// does.
        /// </summary>
        private float ElneNor_CalculateEntropy(byte[] c, uint e, uint f)
        {
            // long counters cannot overflow for any array length .NET allows.
            long[] freq = new long[256];
            int dataLen = (int)f;

            // Count byte frequencies
            for (int i = 0; i < dataLen; i++)
            {
                byte b = c[e + i];
                freq[b]++;
            }

            double entropy = 0.0;

            // Calculate Shannon entropy
            for (int i = 0; i < 256; i++)
            {
                // Zero counts are skipped because log2 of 0 is undefined, and their term
                // contributes nothing anyway.
                if (freq[i] == 0)
                    continue;
                double p = (double)freq[i] / dataLen;
                entropy -= p * Math.Log(p, 2);
            }

            return (float)entropy;
        }

        /// <summary>
        /// Returns up to max strings, skipping any string that is
        /// too similar to one already chosen.
        /// </summary>
        /// <param name="candidates">Strings to choose from.</param>
        /// <param name="max">Maximum number of strings.</param>
        /// <param name="minDistance">Minimum edit distance to the chosen strings.</param>
        private List<string> SelectDistinctStrings(List<string> candidates, int max, int minDistance = 5)
        {
            // Selection is greedy in input order: a candidate is kept if it is at least
            // minDistance edits from every string kept so far, so the first string of a similar
            // group wins. The comparison is case-sensitive: kernel32.dll and KERNEL32.dll differ
            // by 6 and both stay, while kernel32.dll and kernel32.DLL differ by 3, so the second
            // is dropped. Each candidate is compared with up to max kept strings.
            List<string> selected = new List<string>();

            foreach (string s in candidates)
            {
                // Once the quota is full the loop stops, so later candidates are never examined.
                if (selected.Count >= max)
                    break;
                if (!selected.Any(existing => ElneNor_CalculateDistance(existing, s) < minDistance))
                {
                    selected.Add(s);
                }
            }

            return selected;
        }

        /// <summary>
        /// Gets the distance between source and target strings.
        /// </summary>
        /// <param name="source">The string that is considered the source to be changed.</param>
        /// <param name="target">The string that is considered the target for source to get to.</param>
        private int ElneNor_CalculateDistance(string source, string target)
        {
            // Computes the Levenshtein distance: the fewest single-character insertions, deletions
            // or substitutions, each costing 1, that turn source into target. Null and empty are
            // treated alike, so the distance from null to abc is 3. Turning cat into cut costs one
            // substitution, and cat into cats costs one insertion.
            if (source == target) return 0;

            if (String.IsNullOrEmpty(source))
            {
                if (String.IsNullOrEmpty(target)) return 0;
                return target.Length;
            }

            if (String.IsNullOrEmpty(target)) return source.Length;

            // dist[i, j] holds the distance between the first i characters of source and the first
            // j characters of target.
            int[,] dist = new int[source.Length + 1, target.Length + 1];

            // The assignment sits in the loop header: dist[i, 0] = i++ stores i and then advances
            // it, so each row starts with the cost of deleting i characters.
            for (int i = 0; i <= source.Length; dist[i, 0] = i++) { }

            for (int j = 0; j <= target.Length; dist[0, j] = j++) { }

            for (int i = 1; i <= source.Length; i++)
            {
                for (int j = 1; j <= target.Length; j++)
                {
                    int cost = target[j - 1] == source[i - 1] ? 0 : 1;
                    // Each cell takes the cheapest of deleting from source (the cell above + 1),
                    // inserting into it (the cell to the left + 1), or matching or substituting
                    // (the diagonal cell + cost).
                    dist[i, j] = Math.Min(Math.Min(dist[i - 1, j] + 1, dist[i, j - 1] + 1), dist[i - 1, j - 1] + cost);
                }
            }
            // The bottom-right cell holds the distance between the full strings. Memory use is
            // (source length + 1) × (target length + 1) ints.
            return dist[source.Length, target.Length];
        }

        /// <summary>
        /// This function resolves DLL Characteristics.
        /// </summary>
        /// <param name="c">DLL Characteristics.</param>
        private void ElneNor_DllCharacteristicsFlags(int c)
        {
            // Each field tests one DllCharacteristics bit from the PE format: 0x40 dynamic base,
            // 0x80 forced integrity, 0x100 NX compatible, 0x200 no isolation, 0x400 no SEH, 0x800
            // no bind, 0x2000 WDM driver, 0x8000 terminal-server aware. Example: 0x8160 sets
            // DynamicBase, DepCompliant and TerminalServerAware, and its 0x20 bit has no field
            // here.
            try
            {
                this._DynamicBase = (c & 0x0040) != 0;

                this._ForceIntegrity = (c & 0x0080) != 0;
                this._DepCompliant = (c & 0x0100) != 0;

                this._NoIsolation = (c & 0x0200) != 0;
                this._NoSEH = (c & 0x0400) != 0;
                this._NoBind = (c & 0x0800) != 0;

                this._WdmDriver = (c & 0x2000) != 0;
                this._TerminalServerAware =
                    (c & 0x8000) != 0;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resolves a module name from the resource directory.
        /// </summary>
        /// <param name="c">The PE file structure.</param>
        private string ElneNor_DelayImportDesc(PeFile c)
        {
            // Reads the resource directory, not the delay-import table. It returns None when there
            // is no resource directory, the result of ElneNor_ScanResourceDataEntry for the first
            // top-level entry whose ID resolves to RT_VERSION, and Unknown when there is no such
            // entry.
            IMAGE_RESOURCE_DIRECTORY imageResourceDirectory = c.ImageResourceDirectory;

            if (imageResourceDirectory is null)
            {
                return "None";
            }

            foreach (IMAGE_RESOURCE_DIRECTORY_ENTRY entry in imageResourceDirectory.DirectoryEntries)
            {
                // The single & evaluates both sides, so ResolveResourceId runs even for entries
                // that are not ID entries.
                if (entry.IsIdEntry & Utility.ResolveResourceId(entry.ID).Equals("RT_VERSION"))
                {
                    return ElneNor_ScanResourceDataEntry(entry, c);
                }
            }

            return "Unknown";
        }

        /// <summary>
        /// Retrieve the module name from the Resource Data Entry.
        /// </summary>
        /// <param name="c">The Resource Directory Entry.</param>
        /// <param name="e">The PE file structure.</param>
        private string ElneNor_ScanResourceDataEntry(IMAGE_RESOURCE_DIRECTORY_ENTRY c, PeFile e)
        {
            // Walks the tree under c depth-first. A subdirectory's result is stored, but the loop
            // keeps going, so a later sibling can overwrite it. The first data entry met at a
            // level ends that level's walk, and its verdict is returned. With no data entry
            // anywhere below, the result is null, which prints as an empty
            // DelayImportDescModuleName value unless ElneNor_Begin replaces it.
            string modName = null;
            string dataText;
            string splitChar;

            if (c.ResourceDirectory.DirectoryEntries is null)
            {
                return modName;
            }

            foreach (IMAGE_RESOURCE_DIRECTORY_ENTRY entry in c.ResourceDirectory.DirectoryEntries)
            {
                if (!(entry.ResourceDirectory is null))
                {
                    modName = ElneNor_ScanResourceDataEntry(entry, e);
                }
                else if (!(entry.ResourceDataEntry is null))
                {
                    try
                    {
                        // OffsetToData is a relative address, so it is mapped to a file offset
                        // through the section headers. If no mapping exists, ERR is returned.
                        uint? dataTextOffset = Utility.SafeRVAtoFileMapping(entry.ResourceDataEntry.OffsetToData,
                            e.ImageSectionHeaders);

                        if (!dataTextOffset.HasValue)
                        {
                            return "ERR";
                        }

                        ulong dataTextSize = entry.ResourceDataEntry.Size1;

                        // The range is checked in ulong, so offset plus size cannot wrap before
                        // the comparison. A range past the end returns ERR instead of letting
                        // Array.Copy throw.
                        if (e.Buff is null || (ulong)dataTextOffset.Value + dataTextSize > (ulong)e.Buff.LongLength)
                        {
                            return "ERR";
                        }

                        byte[] dataTextBuffer = new byte[(int)dataTextSize];

                        System.Array.Copy(e.Buff, (int)dataTextOffset.Value, dataTextBuffer, 0,
                            dataTextBuffer.Length);

                        // The resource bytes are decoded as UTF-8, and every test below runs on
                        // that text.
                        dataText = System.Text.Encoding.UTF8.GetString(dataTextBuffer);
                    }
                    catch (Exception)
                    {
                        return "ERR";
                    }

                    // Contains is ordinal and case-sensitive, so only a lowercase .dll enters this
                    // branch.
                    if (dataText.Contains(".dll"))
                    {
                        modName = "dllhost.exe";

                        splitChar = @".";
                        // Each count is the length lost when that character is removed: for text
                        // with 3 dots, 1 Y and 0 N, charCountSplit is 3, charCountCheckY 1 and
                        // charCountCheckN 0.
                        int charCountSplit =
                            (int)((dataText.Length - dataText.Replace(splitChar, "").Length) /
                                  splitChar.Length);

                        string chekCharY = @"Y";
                        int charCountCheckY =
                            (int)((dataText.Length - dataText.Replace(chekCharY, "").Length) /
                                  chekCharY.Length);

                        string chekCharN = @"N";
                        int charCountCheckN =
                            (int)((dataText.Length - dataText.Replace(chekCharN, "").Length) /
                                  chekCharN.Length);

                        // Starting from dllhost.exe, either test switches the result to Dropper:
                        // more N than Y, or more dots than Y. With 3 dots and 1 Y the second test
                        // fires. With 1 dot, 2 Y and 1 N neither test fires.
                        if (charCountCheckN > charCountCheckY)
                        {
                            modName = "Dropper";
                        }

                        if (charCountSplit > charCountCheckY)
                        {
                            modName = "Dropper";
                        }

                        return modName;
                    }

                    // Text without .dll always yields dllhost.exe, and the walk stops here.
                    modName = "dllhost.exe";
                    return modName;
                }
            }

            return modName;
        }

        /// <summary>
        /// Extracts the ASCII and Unicode strings found in the
        /// raw data of all sections.
        /// </summary>
        /// <param name="c">The PE file structure.</param>
        private static List<string> ElneNor_AllModules(PeFile c)
        {
            // Collects printable strings from each section's raw bytes, in header order, into one
            // list. Sections with no raw size, a zero file pointer or a pointer past the buffer
            // are skipped, and a size running past the end is cut to what remains. Both extractors
            // receive the same list and set for every section, so results accumulate across
            // sections. A null PeFile, buffer or header table yields an empty list.
            List<string> _ModuleList;
            HashSet<string> _SeenModules;
            byte[] combinedSections;
            IMAGE_SECTION_HEADER[] imageSectionHeaders;
            IMAGE_SECTION_HEADER imageSectionHeader;

            if (c?.Buff is null || c.ImageSectionHeaders is null)
                return new List<string>();

            _ModuleList = new List<string>();
            _SeenModules = new HashSet<string>();

            imageSectionHeaders = c.ImageSectionHeaders;

            for (int index = 0; index < imageSectionHeaders.Length; index++)
            {
                imageSectionHeader = imageSectionHeaders[index];
                if (imageSectionHeader.SizeOfRawData == 0 || imageSectionHeader.PointerToRawData == 0)
                    continue;

                if ((long)imageSectionHeader.PointerToRawData >= c.Buff.LongLength)
                    continue;

                // Example: with a 5000-byte buffer, a section at 4096 claiming 2048 bytes copies
                // 904.
                long rawSize = Math.Min((long)imageSectionHeader.SizeOfRawData,
                    c.Buff.LongLength - (long)imageSectionHeader.PointerToRawData);

                // A fresh copy per section limits each extractor to that section's bytes.
                combinedSections = new byte[rawSize];
                Array.Copy(c.Buff, (long)imageSectionHeader.PointerToRawData, combinedSections, 0L,
                    rawSize);

                Utilities.ExtractAsciiStrings(combinedSections, _ModuleList, _SeenModules);
                Utilities.ExtractUnicodeStrings(combinedSections, _ModuleList, _SeenModules);
            }

            return _ModuleList;
        }

        /// <summary>
        /// This function converts unix time to date time.
        /// </summary>
        /// <param name="c">Unix time.</param>
        private string ConvertUnixDate(uint c)
        {
            // Treats the stamp as seconds since the Unix epoch and formats it as month/day/year in
            // UTC, so 0 gives the epoch's own date. The slash in the format is the current
            // culture's date separator, so some cultures print dots or dashes instead. Every uint
            // value lies within the range FromUnixTimeSeconds accepts.
            DateTimeOffset dtDateTimeLink;
            string unixDateTime;

            try
            {
                dtDateTimeLink = DateTimeOffset.FromUnixTimeSeconds(Convert.ToInt64(c));
                unixDateTime = dtDateTimeLink.ToString("MM/dd/yyyy");
            }
            catch
            {
                unixDateTime = "00/00/0000";
            }

            return unixDateTime;
        }

        /// <summary>
        /// Clamps the value to Int16.MaxValue.
        /// </summary>
        /// <param name="c">Value.</param>
        private short ElneNor_safeS16Cast(short c)
        {
            // A short can never exceed Int16.MaxValue, so this returns its input for every value
            // and leaves _ExceptionCount alone. The same holds for each clamp helper below, for
            // its own type.
            if ((short)c > (short)Int16.MaxValue)
            {
                this._ExceptionCount++;
                return Int16.MaxValue;
            }
            else
            {
                return (short)c;
            }
        }

        /// <summary>
        /// Clamps the value to UInt16.MaxValue.
        /// </summary>
        /// <param name="c">Value.</param>
        private ushort ElneNor_safeU16Cast(ushort c)
        {
            // Called for every 16-bit header field in ElneNor_Begin. As with the other clamps, the
            // output equals the input.
            if ((ushort)c > (ushort)UInt16.MaxValue)
            {
                this._ExceptionCount++;
                return UInt16.MaxValue;
            }
            else
            {
                return (ushort)c;
            }
        }

        /// <summary>
        /// Clamps the value to Int32.MaxValue.
        /// </summary>
        /// <param name="c">Value.</param>
        private int ElneNor_safeS32Cast(int c)
        {
            if ((int)c > (int)int.MaxValue)
            {
                this._ExceptionCount++;
                return int.MaxValue;
            }
            else
            {
                return (int)c;
            }
        }

        /// <summary>
        /// Clamps the value to UInt32.MaxValue.
        /// </summary>
        /// <param name="c">Value.</param>
        private uint ElneNor_safeU32Cast(uint c)
        {
            // Used for every 32-bit header, directory and section value. The comparison is never
            // true for a uint, so the value passes through.
            if ((uint)c > (uint)UInt32.MaxValue)
            {
                this._ExceptionCount++;
                return UInt32.MaxValue;
            }
            else
            {
                return (uint)c;
            }
        }

        /// <summary>
        /// Clamps the value to Int64.MaxValue.
        /// </summary>
        /// <param name="c">Value.</param>
        private long ElneNor_safeS64Cast(long c)
        {
            if (c > long.MaxValue)
            {
                this._ExceptionCount++;
                return long.MaxValue;
            }
            else
            {
                return c;
            }
        }

        /// <summary>
        /// Clamps the value to UInt64.MaxValue.
        /// </summary>
        /// <param name="c">Value.</param>
        private ulong ElneNor_safeU64Cast(ulong c)
        {
            // Used for the TLS, load-config and wide optional-header values. It returns its input
            // unchanged.
            if ((ulong)c > (ulong)UInt64.MaxValue)
            {
                this._ExceptionCount++;
                return UInt64.MaxValue;
            }
            else
            {
                return (ulong)c;
            }
        }

        /// <summary>
        /// This function resolves subsystem.
        /// </summary>
        /// <param name="c">Subsystem.</param>
        private string ElneNor_FUNCTION_SUBSYSTEM(ushort c)
        {
            // Maps the Subsystem code to the name shown on the Subsystem line. Unlisted codes such
            // as 4, 6, 8 or 15 print UNKNOWN, the same as 0.
            switch (c)
            {
                case 0: return ("UNKNOWN");
                case 1: return ("NATIVE");
                case 2: return ("WINDOWS_GUI");
                case 3: return ("WINDOWS_CUI");
                case 5: return ("OS2_CUI");
                case 7: return ("POSIX_CUI");
                case 9: return ("WINDOWS_CE_GUI");
                case 10: return ("EFI_APPLICATION");
                case 11: return ("EFI_BOOT_SERVICE_DRIVER");
                case 12: return ("EFI_RUNTIME_DRIVER");
                case 13: return ("EFI_ROM");
                case 14: return ("XBOX");
                case 16: return ("WINDOWS_BOOT_APPLICATION");
                default: return ("UNKNOWN");
            }
        }

        public void Dispose()
        {
            // No finalizer is declared, so cleanup happens only through this call or a using
            // statement.
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this._Disposed)
                return;

            // With disposing false only the flag is set. Managed members are released only on the
            // explicit path.
            if (disposing)
            {
                // Closing the event releases its wait handle.
                this._ManualResetEvent?.Close();

                if (this.peFile != null)
                {
                    this.peFile.Dispose();
                    this.peFile = null;
                }

                // The import, export and string lists are emptied, but _ResultLines is left as it
                // is, so ReturnLines still gives the same lines after Dispose.
                this._API_Calls?.Clear();
                this._ImportedFunctionsList?.Clear();
                this._ExportedFunctionsList?.Clear();
            }

            this._Disposed = true;
        }

        /// <summary>
        /// Blank or null names become empty strings, which the builder then skips. Names over 180
        /// characters keep their first 180 characters and gain ..., so the longest result is 183
        /// characters. Shorter names pass through unchanged.
        /// </summary>
        internal static string ElneNor_SanitizeExportName(string exportName)
        {
            if (string.IsNullOrWhiteSpace(exportName))
                return string.Empty;
            
            // Truncate overly long export names to prevent ML pollution
            if (exportName.Length > 180)
                return exportName.Substring(0, 180) + "...";
                
            return exportName;
        }
    }
}
