/*
 * Runs a static analysis of one Windows PE file and turns the result into Markdown report lines.
 * The constructor calls ExtractInformation. That method reads the DOS, file, optional, section,
 * debug, delay-import, TLS and load-config headers through PeFile and copies them into private
 * fields. Along the way it computes byte entropy for sections and for appended data, a weighted
 * score of suspicious imports, a resource label, version-info fields and extracted strings. Only
 * after every field is filled does AlignContent format them into _DumpedFileStats, which callers
 * copy out through ReturnLines. Dispose then closes the event, the PeFile and the lists.
 */
#pragma warning disable 168, 219
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Linq;
using System.Threading;
using System.IO;
using Features;
namespace LanroTor
{
    /// <summary>
    /// One instance analyses one file, and all of the work happens inside the constructor. The
    /// expected call order is: construct, check ExtractionSuccessful, call ReturnLines, then
    /// Dispose. Every result lives in the private fields below. Once they are filled, the instance
    /// is not re-run.
    /// </summary>
    class ElneNor : IDisposable
    {
        #region Definitions

        private string _FilePath;
        private string _FileHash;
        private long _FileSize;
        int _UserSkillLevel = 1;
        /// <summary>
        /// Controls string handling. At 0 or below no strings are extracted and the report has no
        /// Strings section. At 1 up to 100 near-distinct strings are listed, and at 2 up to 500.
        /// Any other positive value prints the Strings heading with no strings under it.
        /// </summary>
        int _AnalysisType = 1;
        int _VerdictType = 1;
        private bool _Is32Bit = false;
        private bool _Is64Bit = false;
        private bool _DllDynamicBase = false;
        private bool _DllForceIntegrity = false;
        private bool _DllNxCompat = false;
        private bool _DllNoIsolation = false;
        private bool _DllNoSeh = false;
        private bool _DllNoBind = false;
        private bool _DllWdmDriver = false;
        private bool _DllTerminalServerAware = false;
        private bool _HasImportDir = false;
        private bool _HasExportDir = false;
        private bool _HasResourceDir = false;
        private bool _HasSecurityDir = false;
        /// <summary>
        /// Raised by one each time a block cannot be read or an input is unusable. Examples are a
        /// debug, delay-import, TLS or load-config read that throws, an entropy request with an
        /// empty buffer, an out-of-range offset or zero length, or a failed hash.
        /// </summary>
        private int _InvalidCount = 0;
        private ushort _e_cblp = 0;
        private ushort _e_cp = 0;
        private ushort _e_crlc = 0;
        private ushort _e_cparhdr = 0;
        private ushort _e_minalloc = 0;
        private ushort _e_maxalloc = 0;
        private ushort _e_ss = 0;
        private ushort _e_sp = 0;
        private ushort _e_csum = 0;
        private ushort _e_ip = 0;
        private ushort _e_cs = 0;
        private ushort _e_lfarlc = 0;
        private ushort _e_ovno = 0;
        private ushort _e_oemid = 0;
        private ushort _e_oeminfo = 0;
        private uint _e_lfanew = 0;
        /// <summary>
        /// Starts with the I386 label and is overwritten by Utility.ResolveTargetMachine during
        /// extraction. The report line uses ResolveMachineType on _Machine_raw instead.
        /// </summary>
        private string _Machine = "IMAGE_FILE_MACHINE_I386";
        private ushort _Machine_raw;
        private ushort _NumberOfSections = 0;
        private uint _TimeDateStamp = 0;
        private uint _PointerToSymbolTable = 0;
        private uint _NumberOfSymbols = 0;
        private ushort _SizeOfOptionalHeader = 0;
        private ushort _Characteristics = 0;
        private bool _IMAGE_FILE_RELOCS_STRIPPED = false;
        private bool _IMAGE_FILE_EXECUTABLE_IMAGE = false;
        private bool _IMAGE_FILE_LINE_NUMS_STRIPPED = false;
        private bool _IMAGE_FILE_LOCAL_SYMS_STRIPPED = false;
        private bool _IMAGE_FILE_AGGRESIVE_WS_TRIM = false;
        private bool _IMAGE_FILE_LARGE_ADDRESS_AWARE = false;
        private bool _IMAGE_FILE_BYTES_REVERSED_LO = false;
        private bool _IMAGE_FILE_32BIT_MACHINE = false;
        private bool _IMAGE_FILE_DEBUG_STRIPPED = false;
        private bool _IMAGE_FILE_REMOVABLE_RUN_FROM_SWAP = false;
        private bool _IMAGE_FILE_NET_RUN_FROM_SWAP = false;
        private bool _IMAGE_FILE_SYSTEM = false;
        private bool _IMAGE_FILE_BYTES_REVERSED_HI = false;
        private uint _Dbg_TimeDateStamp = 0;
        private uint _Dbg_Type = 0;
        private uint _Dbg_SizeOfData = 0;
        private uint _Dbg_AddressOfRawData = 0;
        private uint _Dbg_PointerToRawData = 0;
        /// <summary>
        /// Section slots 1 to 11 are filled in header order for the first eleven section headers
        /// only. Slots for sections the file lacks stay 0, so the report shows 0.00 entropy and 0x0
        /// characteristics for them.
        /// </summary>
        private uint _Sect_VirtualSize_1 = 0;
        private uint _Sect_VirtualAddress_1 = 0;
        private uint _Sect_SizeOfRawData_1 = 0;
        private uint _Sect_PhysicalAddress_1 = 0;
        private uint _Sect_Characteristics_1 = 0;
        private float _Sect_Entropy_1 = 0;
        private uint _Sect_VirtualSize_2 = 0;
        private uint _Sect_VirtualAddress_2 = 0;
        private uint _Sect_SizeOfRawData_2 = 0;
        private uint _Sect_PhysicalAddress_2 = 0;
        private uint _Sect_Characteristics_2 = 0;
        private float _Sect_Entropy_2 = 0;
        private uint _Sect_VirtualSize_3 = 0;
        private uint _Sect_VirtualAddress_3 = 0;
        private uint _Sect_SizeOfRawData_3 = 0;
        private uint _Sect_PhysicalAddress_3 = 0;
        private uint _Sect_Characteristics_3 = 0;
        private float _Sect_Entropy_3 = 0;
        private uint _Sect_VirtualSize_4 = 0;
        private uint _Sect_VirtualAddress_4 = 0;
        private uint _Sect_SizeOfRawData_4 = 0;
        private uint _Sect_PhysicalAddress_4 = 0;
        private uint _Sect_Characteristics_4 = 0;
        private float _Sect_Entropy_4 = 0;
        private uint _Sect_VirtualSize_5 = 0;
        private uint _Sect_VirtualAddress_5 = 0;
        private uint _Sect_SizeOfRawData_5 = 0;
        private uint _Sect_PhysicalAddress_5 = 0;
        private uint _Sect_Characteristics_5 = 0;
        private float _Sect_Entropy_5 = 0;
        private uint _Sect_VirtualSize_6 = 0;
        private uint _Sect_VirtualAddress_6 = 0;
        private uint _Sect_SizeOfRawData_6 = 0;
        private uint _Sect_PhysicalAddress_6 = 0;
        private uint _Sect_Characteristics_6 = 0;
        private float _Sect_Entropy_6 = 0;
        private uint _Sect_VirtualSize_7 = 0;
        private uint _Sect_VirtualAddress_7 = 0;
        private uint _Sect_SizeOfRawData_7 = 0;
        private uint _Sect_PhysicalAddress_7 = 0;
        private uint _Sect_Characteristics_7 = 0;
        private float _Sect_Entropy_7 = 0;
        private uint _Sect_VirtualSize_8 = 0;
        private uint _Sect_VirtualAddress_8 = 0;
        private uint _Sect_SizeOfRawData_8 = 0;
        private uint _Sect_PhysicalAddress_8 = 0;
        private uint _Sect_Characteristics_8 = 0;
        private float _Sect_Entropy_8 = 0;
        private uint _Sect_VirtualSize_9 = 0;
        private uint _Sect_VirtualAddress_9 = 0;
        private uint _Sect_SizeOfRawData_9 = 0;
        private uint _Sect_PhysicalAddress_9 = 0;
        private uint _Sect_Characteristics_9 = 0;
        private float _Sect_Entropy_9 = 0;
        private uint _Sect_VirtualSize_10 = 0;
        private uint _Sect_VirtualAddress_10 = 0;
        private uint _Sect_SizeOfRawData_10 = 0;
        private uint _Sect_PhysicalAddress_10 = 0;
        private uint _Sect_Characteristics_10 = 0;
        private float _Sect_Entropy_10 = 0;
        private uint _Sect_VirtualSize_11 = 0;
        private uint _Sect_VirtualAddress_11 = 0;
        private uint _Sect_SizeOfRawData_11 = 0;
        private uint _Sect_PhysicalAddress_11 = 0;
        private uint _Sect_Characteristics_11 = 0;
        private float _Sect_Entropy_11 = 0;
        /// <summary>
        /// Holds a file offset, not a virtual address: the end of the last section header's raw
        /// data. Bytes from here to the end of the buffer count as appended data. It is set to
        /// uint.MaxValue if the sum throws.
        /// </summary>
        private uint _AppendedDataOffsetRVA = 0;
        /// <summary>
        /// Buffer length minus _AppendedDataOffsetRVA. It is set to ulong.MaxValue when the
        /// subtraction throws.
        /// </summary>
        private ulong _AppendedDataSize;
        /// <summary>
        /// Rounded entropy of the appended bytes. It stays 0 when there are none, and becomes 10.0
        /// when computing it throws. Real byte entropy never exceeds 8, so 10.0 cannot be mistaken
        /// for a measured value.
        /// </summary>
        private float _AppendedDataEntropy = 0;
        /// <summary>
        /// Filled by ReadData only when _AnalysisType is positive. Evaluate later thins it to
        /// near-distinct strings for the report.
        /// </summary>
        private List<string> _ExtractedStrings = new List<string>();
        private uint _DataDirectoryRVA_0 = 0;
        private uint _DataDirectorySize_0 = 0;
        private uint _DataDirectoryRVA_1 = 0;
        private uint _DataDirectorySize_1 = 0;
        private uint _DataDirectoryRVA_2 = 0;
        private uint _DataDirectorySize_2 = 0;
        private uint _DataDirectoryRVA_3 = 0;
        private uint _DataDirectorySize_3 = 0;
        private uint _DataDirectoryRVA_4 = 0;
        private uint _DataDirectorySize_4 = 0;
        private uint _DataDirectoryRVA_5 = 0;
        private uint _DataDirectorySize_5 = 0;
        private uint _DataDirectoryRVA_6 = 0;
        private uint _DataDirectorySize_6 = 0;
        private uint _DataDirectoryRVA_7 = 0;
        private uint _DataDirectorySize_7 = 0;
        private uint _DataDirectoryRVA_8 = 0;
        private uint _DataDirectorySize_8 = 0;
        private uint _DataDirectoryRVA_9 = 0;
        private uint _DataDirectorySize_9 = 0;
        private uint _DataDirectoryRVA_10 = 0;
        private uint _DataDirectorySize_10 = 0;
        private uint _DataDirectoryRVA_11 = 0;
        private uint _DataDirectorySize_11 = 0;
        private uint _DataDirectoryRVA_12 = 0;
        private uint _DataDirectorySize_12 = 0;
        private uint _DataDirectoryRVA_13 = 0;
        private uint _DataDirectorySize_13 = 0;
        private uint _DataDirectoryRVA_14 = 0;
        private uint _DataDirectorySize_14 = 0;
        private uint _DataDirectoryRVA_15 = 0;
        private uint _DataDirectorySize_15 = 0;
        private ushort _Optional_Magic;
        private byte _Optional_MajorLinkerVersion = 0;
        private byte _Optional_MinorLinkerVersion = 0;
        private uint _Optional_SizeOfInitializedData = 0;
        private uint _Optional_SizeOfUninitializedData = 0;
        private uint _Optional_AddressOfEntryPoint = 0;
        private uint _Optional_BaseOfData = 0;
        private ulong _Optional_ImageBase = 0;
        private ushort _Optional_MajorOperatingSystemVersion = 0;
        private ushort _Optional_MinorOperatingSystemVersion = 0;
        private ushort _Optional_MajorImageVersion = 0;
        private ushort _Optional_MinorImageVersion = 0;
        private uint _Optional_SizeOfImage = 0;
        private uint _Optional_SizeOfHeaders = 0;
        private uint _Optional_CheckSum = 0;
        private ushort _Optional_Subsystem = 0;
        private ushort _Optional_DllCharacteristics = 0;
        private ulong _Optional_SizeOfStackReserve = 0;
        private ulong _Optional_SizeOfStackCommit = 0;
        private uint _Optional_NumberOfRvaAndSizes = 0;
        private uint _Optional_ExportTableSize = 0;
        private uint _Optional_ExportTableRVA = 0;
        private uint _Optional_ImportTableSize = 0;
        private uint _Optional_ImportTableRVA = 0;
        private uint _Optional_ResourceTableSize = 0;
        private uint _Optional_ResourceTableRVA = 0;
        private uint _Optional_ExceptionTableSize = 0;
        private uint _Optional_ExceptionTableRVA = 0;
        private uint _Optional_CertificateTableSize = 0;
        private uint _Optional_CertificateTableRVA = 0;
        private uint _Optional_BaseRelocationTableSize = 0;
        private uint _Optional_BaseRelocationTableRVA = 0;
        private uint _Optional_DebugSize = 0;
        private uint _Optional_DebugRVA = 0;
        private uint _Optional_TLSTableSize = 0;
        private uint _Optional_TLSTableRVA = 0;
        private uint _Optional_LoadConfigTableSize = 0;
        private uint _Optional_LoadConfigTableRVA = 0;
        private uint _Optional_BoundImportSize = 0;
        private uint _Optional_BoundImportRVA = 0;
        private uint _Optional_IATSize = 0;
        private uint _Optional_IATRVA = 0;
        private uint _Optional_DelayImportDescriptorSize = 0;
        private uint _Optional_DelayImportDescriptorRVA = 0;
        private uint _Optional_CLRRuntimeHeaderSize = 0;
        private uint _Optional_CLRRuntimeHeaderRVA = 0;
        private uint _Optional_ReservedSize = 0;
        private uint _Optional_ReservedRVA = 0;
        /// <summary>
        /// Counts every import that has a non-null name, including names that IsLikelyHumanReadable
        /// keeps out of _ImportedFuncs. The "Import Cnt" line can therefore exceed the number of
        /// names listed under Imports.
        /// </summary>
        private int _ImportedWindowsCount = 0;
        private List<string> _ImportedFuncs = new List<string>();
        private string _ImpHash = string.Empty;
        /// <summary>
        /// Sum of the weights of matched imports as a percentage of the sum of all weights in the
        /// keyword table.
        /// </summary>
        private double _ImportedKeywordPercentage = 0;
        private long _FileType = 0;
        /// <summary>
        /// Counts every export with a non-null name, while _ExportedFuncs keeps only the readable
        /// ones. The header's "Export Funcs Cnt" and the "Exported Functions" count in the Exports
        /// section can therefore differ.
        /// </summary>
        private int _ExportedFuncsCount = 0;
        private List<string> _ExportedFuncs = new List<string>();
        /// <summary>
        /// Ends up as one of RT_NONE, RT_DLL, RT_MARKER_A, RT_MARKER_C or null. The value comes
        /// from GetResourceDirectoryEntries and can then be overridden by the checks for a missing
        /// resource directory or a .dll extension.
        /// </summary>
        private string _UID_ResourceDirectoryID = string.Empty;
        private uint _Delay_grAttr = 0;
        private uint _Delay_szName = 0;
        private uint _Delay_phmod = 0;
        private uint _Delay_pIAT = 0;
        private uint _Delay_pINT = 0;
        private uint _Delay_pBoundIAT = 0;
        private ulong _Tls_StartAddressOfRawData = 0;
        private ulong _Tls_EndAddressOfRawData = 0;
        private ulong _Tls_AddressOfIndex = 0;
        private ulong _Tls_AddressOfCallBacks = 0;
        private uint _LoadConfig_Size = 0;
        private ulong _LoadConfig_SecurityCookie = 0;
        private ulong _LoadConfig_SEHandlerTable = 0;
        private ulong _LoadConfig_SEHandlerCount = 0;
        private ulong _LoadConfig_GuardCFCheckFunctionPointer = 0;
        private ulong _LoadConfig_Reserved2 = 0;
        private ulong _LoadConfig_GuardCFFunctionTable = 0;
        private ulong _LoadConfig_GuardCFFunctionCount = 0;
        private uint _LoadConfig_GuardFlags = 0;
        private string _FileDescription = "N/A";
        private string _FileVersion = "N/A";
        private string _ProductName = "N/A";
        private string _ProductVersion = "N/A";
        private string _LegalCopyright = "N/A";
        private string _Language = "N/A";
        private string _OriginalFilename = "N/A";
        /// <summary>
        /// One is added for each version-info field that is not null, so the value ranges from 0 to
        /// 7.
        /// </summary>
        private int _VersionInfoCount = 0;
        #endregion

        #region Instantiation
        /// <summary>
        /// Set on every exit path of ExtractInformation, whether it succeeds, returns early or
        /// throws, so the event always ends up signalled. Dispose closes it.
        /// </summary>
        private ManualResetEvent _MinimumRunningTime = new ManualResetEvent(false);
        private PeFile _PeFile;
        /// <summary>
        /// The report lines. AlignContent replaces the list as a whole, and the constructor clears
        /// it when extraction is judged to have failed.
        /// </summary>
        private List<string> _DumpedFileStats = new List<string>();
        private bool _isDisposed;
        /// <summary>
        /// True only when ExtractInformation returned true and produced at least one report line.
        /// Any exception during construction leaves it false.
        /// </summary>
        internal bool ExtractionSuccessful { get; private set; } = false;
        /// <summary>
        /// Hands back a new list each time, so callers cannot change the stored report. It still
        /// works after Dispose, because Dispose does not clear _DumpedFileStats.
        /// </summary>
        internal List<string> ReturnLines()
        {
            if (!ExtractionSuccessful)
            {
                return new List<string>(); // Return an empty list if the extraction was not successful.
            }
            return new List<string>(_DumpedFileStats); // Return a copy of the list of collected strings.
        }
        /// <summary>
        /// Maps the raw machine field to a label. A value outside the five listed cases also gets
        /// the I386 label, but the report line prints the raw value in hex right after it, so the
        /// real code stays visible.
        /// </summary>
        private static string ResolveMachineType(ushort machineTypeRaw)
        {
            switch ((Constants.FileHeaderMachine)machineTypeRaw)
            {
                case Constants.FileHeaderMachine.I386:
                    return "IMAGE_FILE_MACHINE_I386";

                case Constants.FileHeaderMachine.AMD64:
                    return "IMAGE_FILE_MACHINE_AMD64";

                case Constants.FileHeaderMachine.ARM:
                    return "IMAGE_FILE_MACHINE_ARM";

                case Constants.FileHeaderMachine.ARMNT:
                    return "IMAGE_FILE_MACHINE_ARMNT";

                case Constants.FileHeaderMachine.ARM64:
                    return "IMAGE_FILE_MACHINE_ARM64";

                default:
                    return "IMAGE_FILE_MACHINE_I386";
            }
        }

        /// <summary>
        /// Parameter names shadow the fields, which is why every assignment needs the explicit
        /// this. Because extraction runs here, building the object does all of the file reading
        /// synchronously.
        /// </summary>
        internal ElneNor(   string _FilePath, string _FileHash, long _FileSize, int _UserSkillLevel, 
            int _AnalysisType, int _VerdictType)
        {
            try
            {
                // Assign the parameters to the class's private fields.
                this._FilePath = _FilePath;
                this._FileHash = _FileHash;
                this._FileSize = _FileSize;
                this._UserSkillLevel = _UserSkillLevel;
                this._AnalysisType = _AnalysisType;
                this._VerdictType = _VerdictType;
                // Both conditions must hold. A run that returns true but yields no lines is still
                // treated as a failure, so ReturnLines gives back an empty list.
                ExtractionSuccessful = ExtractInformation() && _DumpedFileStats.Count > 0;

                if (!ExtractionSuccessful)
                    _DumpedFileStats.Clear();
            }

            catch (Exception ex)
            {
                // Covers failures outside ExtractInformation's own catch, such as an exception
                // thrown from AlignContent's callers, so the constructor itself never throws.
                ExtractionSuccessful = false;
                _DumpedFileStats.Clear();
            }
        }

        #endregion
        /// <summary>
        /// Drives the whole parse. It returns false when the file is missing, the size is zero or
        /// negative, or any step throws out to the outer catch. Small header blocks have their own
        /// try blocks, which record sentinels and keep going. AlignContent runs last, once every
        /// field it reads has been assigned.
        /// </summary>
        [System.Security.Permissions.EnvironmentPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
        private bool ExtractInformation()
        {
            bool returnStatus;
            try
            {
                // The file must exist and be non-empty
                if (!File.Exists(_FilePath) || _FileSize <= 0)
                {
                    // Signalled on this early return too, matching the other exit paths.
                    _MinimumRunningTime.Set();
                    return false;
                }

                // The using block disposes _PeFile when it ends. All access to headers and to Buff
                // must therefore happen inside it, and AlignContent is called before the block
                // closes.
                _PeFile = new PeFile(_FilePath);
                using (_PeFile)
                {
                    _Is32Bit = _PeFile.Is32Bit;
                    _Is64Bit = _PeFile.Is64Bit;
                    // Splits the DLL characteristics bit field into the boolean fields before the
                    // rest of the headers are read. The report uses two of them.
                    ReturnBooleanValues((int)_PeFile.ImageNtHeaders.OptionalHeader.DllCharacteristics);
                    _HasImportDir = _PeFile.HasValidImportDir;
                    _HasExportDir = _PeFile.HasValidExportDir;
                    _HasResourceDir = _PeFile.HasValidResourceDir;
                    _HasSecurityDir = _PeFile.HasValidSecurityDir;

                    #region Collect Headers

                    #region DOS Header
                    var dos_header = _PeFile.ImageDosHeader;
                    #region Translation Variables

                    // Copies DOS header fields one to one through the Convert overload that
                    // matches each field's type.
                    _e_cblp = Convert(dos_header.e_cblp);
                    _e_cp = Convert(dos_header.e_cp);
                    _e_crlc = Convert(dos_header.e_crlc);
                    _e_cparhdr = Convert(dos_header.e_cparhdr);
                    _e_minalloc = Convert(dos_header.e_minalloc);
                    _e_maxalloc = Convert(dos_header.e_maxalloc);
                    _e_ss = Convert(dos_header.e_ss);
                    _e_sp = Convert(dos_header.e_sp);
                    _e_csum = Convert(dos_header.e_csum);
                    _e_ip = Convert(dos_header.e_ip);
                    _e_cs = Convert(dos_header.e_cs);
                    _e_lfarlc = Convert(dos_header.e_lfarlc);
                    _e_ovno = Convert(dos_header.e_ovno);
                    _e_oemid = Convert(dos_header.e_oemid);
                    _e_oeminfo = Convert(dos_header.e_oeminfo);
                    _e_lfanew = Convert(dos_header.e_lfanew);

                    #endregion
                    #endregion

                    var file_header = _PeFile.ImageNtHeaders.FileHeader;
                    // Keeps both a text label and the raw number. The report is built from the raw
                    // number through ResolveMachineType.
                    _Machine = Utility.ResolveTargetMachine(file_header.Machine);
                    _Machine_raw = file_header.Machine;

                    #region Translation Variables

                    _NumberOfSections = Convert(file_header.NumberOfSections);
                    _TimeDateStamp = Convert(file_header.TimeDateStamp);
                    _PointerToSymbolTable = Convert(file_header.PointerToSymbolTable);
                    _NumberOfSymbols = Convert(file_header.NumberOfSymbols);
                    _SizeOfOptionalHeader = Convert(file_header.SizeOfOptionalHeader);
                    _Characteristics = Convert(file_header.Characteristics);
                    // The characteristics resolver's output is turned into text and split on
                    // commas. Each position maps to one flag field below, in the fixed order used
                    // by these checks.
                    var _File_signature_string = Utility.ResolveFileCharacteristics(file_header.Characteristics).ToString();
                    #endregion
                    if (_File_signature_string != null)
                    {
                        var chars = _File_signature_string.Split(',');
                        if (chars.Length > 0)
                        {
                            // Convert.ToBoolean accepts "True" or "False" in any case. Any other
                            // text throws a FormatException that is not caught here, so it aborts
                            // the whole extraction through the outer catch.
                            _IMAGE_FILE_RELOCS_STRIPPED = System.Convert.ToBoolean(chars[0]);
                        }
                        if (chars.Length > 1)
                        {
                            _IMAGE_FILE_EXECUTABLE_IMAGE = System.Convert.ToBoolean((chars[1]));
                        }
                        if (chars.Length > 2)
                        {
                            _IMAGE_FILE_LINE_NUMS_STRIPPED = System.Convert.ToBoolean((chars[2]));
                        }
                        if (chars.Length > 3)
                        {
                            _IMAGE_FILE_LOCAL_SYMS_STRIPPED = System.Convert.ToBoolean((chars[3]));
                        }
                        if (chars.Length > 4)
                        {
                            _IMAGE_FILE_AGGRESIVE_WS_TRIM = System.Convert.ToBoolean((chars[4]));
                        }
                        if (chars.Length > 5)
                        {
                            _IMAGE_FILE_LARGE_ADDRESS_AWARE = System.Convert.ToBoolean((chars[5]));
                        }
                        if (chars.Length > 6)
                        {
                            _IMAGE_FILE_BYTES_REVERSED_LO = System.Convert.ToBoolean((chars[6]));
                        }
                        if (chars.Length > 7)
                        {
                            _IMAGE_FILE_32BIT_MACHINE = System.Convert.ToBoolean((chars[7]));
                        }
                        if (chars.Length > 8)
                        {
                            _IMAGE_FILE_DEBUG_STRIPPED = System.Convert.ToBoolean((chars[8]));
                        }
                        if (chars.Length > 9)
                        {
                            _IMAGE_FILE_REMOVABLE_RUN_FROM_SWAP = System.Convert.ToBoolean((chars[9]));
                        }
                        if (chars.Length > 10)
                        {
                            _IMAGE_FILE_NET_RUN_FROM_SWAP = System.Convert.ToBoolean((chars[10]));
                        }
                        // Positions 11 and 13 are not read. Position 12 feeds the system-file flag
                        // and position 14 the reversed-high flag, and each check only runs when
                        // the split produced enough pieces.
                        if (chars.Length > 12)
                        {
                            _IMAGE_FILE_SYSTEM = System.Convert.ToBoolean((chars[12]));
                        }
                        if (chars.Length > 14)
                        {
                            _IMAGE_FILE_BYTES_REVERSED_HI = System.Convert.ToBoolean(chars[14]);

                        }
                    }

                    #region Debug
                    // Only read when the parser found a debug directory. If it is absent, the five
                    // fields stay 0.
                    var debug = _PeFile.ImageDebugDirectory;
                    if (debug != null)
                    {
                        try
                        {
                            _Dbg_TimeDateStamp = Convert(debug.TimeDateStamp);
                            _Dbg_Type = Convert(debug.Type);
                            _Dbg_SizeOfData = Convert(debug.SizeOfData);
                            _Dbg_AddressOfRawData = Convert(debug.AddressOfRawData);
                            _Dbg_PointerToRawData = Convert(debug.PointerToRawData);
                        }
                        catch (Exception ex)
                        {
                            // uint.MaxValue in all five fields marks a debug directory that exists
                            // but could not be read, as distinct from 0 for no directory.
                            _Dbg_TimeDateStamp = uint.MaxValue;
                            _Dbg_Type = uint.MaxValue;
                            _Dbg_SizeOfData = uint.MaxValue;
                            _Dbg_AddressOfRawData = uint.MaxValue;
                            _Dbg_PointerToRawData = uint.MaxValue;
                            _InvalidCount++;
                        }
                    }
                    #endregion
                    #endregion

                    #region Collect Sections Header
                    // Guarded by the header's section count. The loop, however, walks the parsed
                    // header array, so the array's own length decides how many slots get filled.
                    if (file_header.NumberOfSections > 0)
                    {
                        int count = 1;
                        var section_headers_image = _PeFile.ImageSectionHeaders;
                        foreach (var section in section_headers_image)
                        {
                            #region Sections
                            if (count == 1)
                            {
                                _Sect_VirtualSize_1 = Convert(section.VirtualSize);
                                _Sect_VirtualAddress_1 = Convert(section.VirtualAddress);
                                _Sect_SizeOfRawData_1 = Convert(section.SizeOfRawData);
                                _Sect_PhysicalAddress_1 = Convert(section.PhysicalAddress);
                                _Sect_Characteristics_1 = Convert(section.Characteristics);
                                // Entropy is computed over the section's raw bytes in the file,
                                // starting at PointerToRawData and running for SizeOfRawData
                                // bytes, clipped to the buffer, then rounded to two decimals. For
                                // example, 3.14159 is stored as 3.14. A section with no raw data
                                // gets 0 and raises _InvalidCount.
                                _Sect_Entropy_1 = (float)(Math.Round(GetEntropy(_PeFile.Buff, section.PointerToRawData, section.SizeOfRawData),2));
                            }
                            else if (count == 2)
                            {
                                _Sect_VirtualSize_2 = Convert(section.VirtualSize);
                                _Sect_VirtualAddress_2 = Convert(section.VirtualAddress);
                                _Sect_SizeOfRawData_2 = Convert(section.SizeOfRawData);
                                _Sect_PhysicalAddress_2 = Convert(section.PhysicalAddress);
                                _Sect_Characteristics_2 = Convert(section.Characteristics);
                                _Sect_Entropy_2 = (float)(Math.Round(GetEntropy(_PeFile.Buff, section.PointerToRawData, section.SizeOfRawData),2));
                            }
                            else if (count == 3)
                            {
                                _Sect_VirtualSize_3 = Convert(section.VirtualSize);
                                _Sect_VirtualAddress_3 = Convert(section.VirtualAddress);
                                _Sect_SizeOfRawData_3 = Convert(section.SizeOfRawData);
                                _Sect_PhysicalAddress_3 = Convert(section.PhysicalAddress);
                                _Sect_Characteristics_3 = Convert(section.Characteristics);
                                _Sect_Entropy_3 = (float)(Math.Round(GetEntropy(_PeFile.Buff, section.PointerToRawData, section.SizeOfRawData),2));
                            }
                            else if (count == 4)
                            {
                                _Sect_VirtualSize_4 = Convert(section.VirtualSize);
                                _Sect_VirtualAddress_4 = Convert(section.VirtualAddress);
                                _Sect_SizeOfRawData_4 = Convert(section.SizeOfRawData);
                                _Sect_PhysicalAddress_4 = Convert(section.PhysicalAddress);
                                _Sect_Characteristics_4 = Convert(section.Characteristics);
                                _Sect_Entropy_4 = (float)(Math.Round(GetEntropy(_PeFile.Buff, section.PointerToRawData, section.SizeOfRawData),2));
                            }
                            else if (count == 5)
                            {
                                _Sect_VirtualSize_5 = Convert(section.VirtualSize);
                                _Sect_VirtualAddress_5 = Convert(section.VirtualAddress);
                                _Sect_SizeOfRawData_5 = Convert(section.SizeOfRawData);
                                _Sect_PhysicalAddress_5 = Convert(section.PhysicalAddress);
                                _Sect_Characteristics_5 = Convert(section.Characteristics);
                                _Sect_Entropy_5 = (float)(Math.Round(GetEntropy(_PeFile.Buff, section.PointerToRawData, section.SizeOfRawData),2));
                            }
                            else if (count == 6)
                            {
                                _Sect_VirtualSize_6 = Convert(section.VirtualSize);
                                _Sect_VirtualAddress_6 = Convert(section.VirtualAddress);
                                _Sect_SizeOfRawData_6 = Convert(section.SizeOfRawData);
                                _Sect_PhysicalAddress_6 = Convert(section.PhysicalAddress);
                                _Sect_Characteristics_6 = Convert(section.Characteristics);
                                _Sect_Entropy_6 = (float)(Math.Round(GetEntropy(_PeFile.Buff, section.PointerToRawData, section.SizeOfRawData),2));
                            }
                            else if (count == 7)
                            {
                                _Sect_VirtualSize_7 = Convert(section.VirtualSize);
                                _Sect_VirtualAddress_7 = Convert(section.VirtualAddress);
                                _Sect_SizeOfRawData_7 = Convert(section.SizeOfRawData);
                                _Sect_PhysicalAddress_7 = Convert(section.PhysicalAddress);
                                _Sect_Characteristics_7 = Convert(section.Characteristics);
                                _Sect_Entropy_7 = (float)(Math.Round(GetEntropy(_PeFile.Buff, section.PointerToRawData, section.SizeOfRawData),2));
                            }
                            else if (count == 8)
                            {
                                _Sect_VirtualSize_8 = Convert(section.VirtualSize);
                                _Sect_VirtualAddress_8 = Convert(section.VirtualAddress);
                                _Sect_SizeOfRawData_8 = Convert(section.SizeOfRawData);
                                _Sect_PhysicalAddress_8 = Convert(section.PhysicalAddress);
                                _Sect_Characteristics_8 = Convert(section.Characteristics);
                                _Sect_Entropy_8 = (float)(Math.Round(GetEntropy(_PeFile.Buff, section.PointerToRawData, section.SizeOfRawData),2));
                            }
                            else if (count == 9)
                            {
                                _Sect_VirtualSize_9 = Convert(section.VirtualSize);
                                _Sect_VirtualAddress_9 = Convert(section.VirtualAddress);
                                _Sect_SizeOfRawData_9 = Convert(section.SizeOfRawData);
                                _Sect_PhysicalAddress_9 = Convert(section.PhysicalAddress);
                                _Sect_Characteristics_9 = Convert(section.Characteristics);
                                _Sect_Entropy_9 = (float)(Math.Round(GetEntropy(_PeFile.Buff, section.PointerToRawData, section.SizeOfRawData),2));
                            }
                            else if (count == 10)
                            {
                                _Sect_VirtualSize_10 = Convert(section.VirtualSize);
                                _Sect_VirtualAddress_10 = Convert(section.VirtualAddress);
                                _Sect_SizeOfRawData_10 = Convert(section.SizeOfRawData);
                                _Sect_PhysicalAddress_10 = Convert(section.PhysicalAddress);
                                _Sect_Characteristics_10 = Convert(section.Characteristics);
                                _Sect_Entropy_10 = (float)(Math.Round(GetEntropy(_PeFile.Buff, section.PointerToRawData, section.SizeOfRawData),2));
                            }
                            else if (count == 11)
                            {
                                _Sect_VirtualSize_11 = Convert(section.VirtualSize);
                                _Sect_VirtualAddress_11 = Convert(section.VirtualAddress);
                                _Sect_SizeOfRawData_11 = Convert(section.SizeOfRawData);
                                _Sect_PhysicalAddress_11 = Convert(section.PhysicalAddress);
                                _Sect_Characteristics_11 = Convert(section.Characteristics);
                                _Sect_Entropy_11 = (float)(Math.Round(GetEntropy(_PeFile.Buff, section.PointerToRawData, section.SizeOfRawData),2));
                            }
                            #endregion
                            // Stops after the eleventh slot, since there are no fields for further
                            // sections. Later sections still count toward the appended-data offset
                            // below.
                            if (count == 11)
                            {
                                break;
                            }
                            count++;
                        }
                        // Last throws when the header array is empty. Nothing here catches that,
                        // so the outer catch would end the extraction.
                        var final_raw_section = _PeFile.ImageSectionHeaders.Last();
                        try
                        {
                            // For example, a last section with PointerToRawData 0x400 and
                            // SizeOfRawData 0x1E00 gives offset 0x2200, which is 8704. A
                            // 10000-byte buffer then has 1296 appended bytes.
                            _AppendedDataOffsetRVA = final_raw_section.PointerToRawData + final_raw_section.SizeOfRawData;
                        }
                        catch (Exception ex)
                        {
                            _AppendedDataOffsetRVA = uint.MaxValue;
                            _InvalidCount++;
                        }
                        try
                        {
                            _AppendedDataSize = (ulong)_PeFile.Buff.Length - _AppendedDataOffsetRVA;
                        }
                        catch (Exception ex)
                        {
                            _AppendedDataSize = ulong.MaxValue;
                            _InvalidCount++;
                        }

                        // Passing uint.MaxValue as the size tells GetEntropy to measure from the
                        // offset to the end of the buffer. An offset at or past the end returns 0
                        // and raises _InvalidCount.
                        if (_AppendedDataSize > 0)
                        {
                            try
                            {
                                _AppendedDataEntropy = (float)(Math.Round(GetEntropy(_PeFile.Buff, _AppendedDataOffsetRVA, uint.MaxValue), 2));
                            }
                            catch (Exception ex)
                            {
                                _AppendedDataEntropy = 10.0f;
                                _InvalidCount++;
                            }
                        }
                    }

                    #endregion

                    #region Strings
                    // String extraction only runs when it will be printed, because AlignContent
                    // uses the same positive _AnalysisType test.
                    if (_AnalysisType > 0)
                    {
                        _ExtractedStrings = ReadData(_PeFile);
                    }
                    #endregion
                    #region OPTIONAL HEADERS
                    var optional_header = _PeFile.ImageNtHeaders.OptionalHeader;

                    #region Data Directories
                    // Caps the directory count at 16. A header that declares fewer leaves the
                    // higher-numbered fields at 0. A count of 0 skips the loop entirely.
                    var check_value16 = Math.Min(16u, _PeFile.ImageNtHeaders.OptionalHeader.NumberOfRvaAndSizes);
                    for (long i = 0; i < check_value16; i++)
                    {
                        // The loop index only selects which field pair to fill, and the default
                        // branch cannot be reached because i stays below 16. These pairs duplicate
                        // the named directory properties read further down.
                        switch (i)
                        {
                            case 0:
                                //EXPORT_TABLE
                                _DataDirectoryRVA_0 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_0 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 1:
                                // IMPORT_TABLE
                                _DataDirectoryRVA_1 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_1 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 2:
                                //RESOURCE_TABLE
                                _DataDirectoryRVA_2 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_2 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 3:
                                //EXCEPTION_TABLE
                                _DataDirectoryRVA_3 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_3 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 4:
                                //CERTIFICATE_TABLE
                                _DataDirectoryRVA_4 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_4 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 5:
                                //BASE_RELOCATION_TABLE
                                _DataDirectoryRVA_5 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_5 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 6:
                                // DEBUG
                                _DataDirectoryRVA_6 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_6 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 7:
                                //COPYRIGHT
                                _DataDirectoryRVA_7 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_7 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 8:
                                //GLOBAL_PTR
                                _DataDirectoryRVA_8 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_8 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 9:
                                //TLS_TABLE
                                _DataDirectoryRVA_9 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_9 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 10:
                                // LOAD_CONFIG_TABLE
                                _DataDirectoryRVA_10 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_10 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 11:
                                //BOUND_IMPORT
                                _DataDirectoryRVA_11 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_11 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 12:
                                // IAT
                                _DataDirectoryRVA_12 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_12 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 13:
                                // DELAY_IMPORT_DESCRIPTOR
                                _DataDirectoryRVA_13 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_13 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 14:
                                // CLR_RUNTIME_HEADER
                                _DataDirectoryRVA_14 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_14 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            case 15:
                                // RESERVED
                                _DataDirectoryRVA_15 = Convert(optional_header.DataDirectory[(int)i].VirtualAddress);
                                _DataDirectorySize_15 = Convert(optional_header.DataDirectory[(int)i].Size);
                                break;
                            default:
                                break;
                        }
                    }
                    #endregion
                    #region Collect Optional Headers General info
                    // Magic tells the two header layouts apart. AlignContent prints 0x10B as
                    // 32-bit and 0x20B as 64-bit.
                    _Optional_Magic = Convert(optional_header.Magic);
                    _Optional_MajorLinkerVersion = optional_header.MajorLinkerVersion;
                    _Optional_MinorLinkerVersion = optional_header.MinorLinkerVersion;
                    _Optional_SizeOfInitializedData = Convert(optional_header.SizeOfInitializedData);
                    _Optional_SizeOfUninitializedData = Convert(optional_header.SizeOfUninitializedData);
                    _Optional_AddressOfEntryPoint = Convert(optional_header.AddressOfEntryPoint);
                    _Optional_BaseOfData = Convert(optional_header.BaseOfData);
                    // Stored as ulong so a 64-bit image base fits. The same holds for the stack
                    // reserve and commit sizes.
                    _Optional_ImageBase = Convert(optional_header.ImageBase);
                    _Optional_MajorOperatingSystemVersion = Convert(optional_header.MajorOperatingSystemVersion);
                    _Optional_MinorOperatingSystemVersion = Convert(optional_header.MinorOperatingSystemVersion);
                    _Optional_MajorImageVersion = Convert(optional_header.MajorImageVersion);
                    _Optional_MinorImageVersion = Convert(optional_header.MinorImageVersion);
                    _Optional_SizeOfImage = Convert(optional_header.SizeOfImage);
                    _Optional_SizeOfHeaders = Convert(optional_header.SizeOfHeaders);
                    _Optional_CheckSum = Convert(optional_header.CheckSum);
                    _Optional_Subsystem = Convert(optional_header.Subsystem);
                    _Optional_DllCharacteristics = Convert(optional_header.DllCharacteristics);
                    _Optional_SizeOfStackReserve = Convert(optional_header.SizeOfStackReserve);
                    _Optional_SizeOfStackCommit = Convert(optional_header.SizeOfStackCommit);
                    _Optional_NumberOfRvaAndSizes = Convert(optional_header.NumberOfRvaAndSizes);

                    // Reads the same directories through named properties. The report uses these
                    // fields, not the indexed pairs above.
                    _Optional_ExportTableSize = Convert(optional_header.ExportTable.Size);
                    _Optional_ExportTableRVA = Convert(optional_header.ExportTable.VirtualAddress);
                    _Optional_ImportTableSize = Convert(optional_header.ImportTable.Size);
                    _Optional_ImportTableRVA = Convert(optional_header.ImportTable.VirtualAddress);
                    _Optional_ResourceTableSize = Convert(optional_header.ResourceTable.Size);
                    _Optional_ResourceTableRVA = Convert(optional_header.ResourceTable.VirtualAddress);
                    _Optional_ExceptionTableSize = Convert(optional_header.ExceptionTable.Size);
                    _Optional_ExceptionTableRVA = Convert(optional_header.ExceptionTable.VirtualAddress);
                    _Optional_CertificateTableSize = Convert(optional_header.CertificateTable.Size);
                    _Optional_CertificateTableRVA = Convert(optional_header.CertificateTable.VirtualAddress);
                    _Optional_BaseRelocationTableSize = Convert(optional_header.BaseRelocationTable.Size);
                    _Optional_BaseRelocationTableRVA = Convert(optional_header.BaseRelocationTable.VirtualAddress);
                    _Optional_DebugSize = Convert(optional_header.Debug.Size);
                    _Optional_DebugRVA = Convert(optional_header.Debug.VirtualAddress);
                    _Optional_TLSTableSize = Convert(optional_header.TLSTable.Size);
                    _Optional_TLSTableRVA = Convert(optional_header.TLSTable.VirtualAddress);
                    _Optional_LoadConfigTableSize = Convert(optional_header.LoadConfigTable.Size);
                    _Optional_LoadConfigTableRVA = Convert(optional_header.LoadConfigTable.VirtualAddress);
                    _Optional_BoundImportSize = Convert(optional_header.BoundImport.Size);
                    _Optional_BoundImportRVA = Convert(optional_header.BoundImport.VirtualAddress);
                    _Optional_IATSize = Convert(optional_header.IAT.Size);
                    _Optional_IATRVA = Convert(optional_header.IAT.VirtualAddress);
                    _Optional_DelayImportDescriptorSize = Convert(optional_header.DelayImportDescriptor.Size);
                    _Optional_DelayImportDescriptorRVA = Convert(optional_header.DelayImportDescriptor.VirtualAddress);
                    _Optional_CLRRuntimeHeaderSize = Convert(optional_header.CLRRuntimeHeader.Size);
                    _Optional_CLRRuntimeHeaderRVA = Convert(optional_header.CLRRuntimeHeader.VirtualAddress);
                    _Optional_ReservedSize = Convert(optional_header.Reserved.Size);
                    _Optional_ReservedRVA = Convert(optional_header.Reserved.VirtualAddress);

                    #endregion

                    #region Importing
                    // Everything in this block depends on the parser having produced an import
                    // list. Without one, the import hash stays empty and becomes "N/A" in
                    // AlignContent, and the score stays 0.
                    if (_PeFile.ImportedFunctions != null)
                    {
                        _ImpHash = _PeFile.ImpHash;

                        // Keys are compared ignoring case, so "getprocaddress" matches
                        // "GetProcAddress". The lookup uses whole names, so a name with an extra
                        // suffix is a different key. Keys must stay distinct ignoring case,
                        // because the initializer calls Add, which throws on a duplicate and would
                        // fail the whole extraction.
                        var dictionary = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase)
                {
                    { "GetProcAddress", 90 },
                    { "LoadLibrary", 95 },
                    { "WriteProcessMemory", 98 },
                    { "ReadProcessMemory", 85 },
                    { "VirtualAllocEx", 100 },
                    { "CreateRemoteThread", 80 },
                    { "RegQueryValueEx", 90 },
                    { "RegOpenKeyEx", 90 },
                    { "CreateToolhelp32Snapshot", 98 },
                    { "Process32First", 88 },
                    { "OpenProcess", 80 },
                    { "VirtualQueryEx", 80 },
                    { "DeviceIoControl", 96 },
                    { "WinExec", 40 },
                    { "ShellExecute", 70 },
                    { "FindFirstFile", 70 },
                    { "FindNextFile", 60 },
                    { "RegSetValueEx", 60 },
                    { "RegCreateKeyEx", 90 },
                    { "Process32Next", 75 },
                    { "Module32Next", 60 },
                    { "Module32First", 60 },
                    { "RegEnumKeyEx", 95 },
                    { "RegEnumValue", 95 },
                    { "InternetOpenUrl", 85 },
                    { "InternetConnect", 85 },
                    { "HttpQueryInfo", 85 },
                    { "RegDeleteKeyEx", 95 },
                    { "RegDeleteValue", 95 },
                    { "RegEnumKey", 90 },
                    { "RegQueryInfoKey", 90 },
                    { "RegNotifyChangeKeyValue", 60 },
                    { "RegQueryMultipleValues", 60 },
                    { "OpenSCManager", 80 },
                    { "OpenService", 50 },
                    { "ControlService", 65 },
                    { "DeleteService", 65 },
                    { "StartService", 75 },
                    { "SetErrorMode", 75 },
                    { "WNetAddConnection", 70 },
                    { "CryptAcquireContext", 70 },
                    { "CryptReleaseContext", 70 },
                    { "CryptCreateHash", 70 },
                    { "CryptDeriveKey", 70 },
                    { "CryptEncrypt", 80 },
                    { "CryptDecrypt", 85 },
                    { "CryptDestroyKey", 70 },
                    { "CreateEncryptedCryptFile", 70 },
                    { "CryptHashData", 60 },
                    { "CryptGetProvParam", 60 },
                    { "CryptSetProvParam", 65 },
                    { "CryptGenRandom", 65 },
                    { "CryptGetKeyParam", 65 },
                    { "CryptSetKeyParam", 65 },
                    { "CryptExportKey", 65 },
                    { "CryptImportKey", 65 },
                    { "CertOpenSystemStore", 65 },
                    { "CertCloseStore", 65 },
                    { "CertCreateCertificateChainEngine", 79 },
                    { "CryptUnprotectData", 88 },
                    { "CryptProtectData", 88 },
                    { "CertGetCertificateContextProperty", 70 },
                    { "CertGetEnhancedKeyUsage", 70 },
                    { "CertGetCertificateChain", 60 },
                    { "CertFreeCertificateChainEngine", 60 },
                    { "WinVerifyTrust", 90 },
                    { "CryptCATAdminAcquireContext", 90 },
                    { "CryptCATAdminReleaseContext", 60 },
                    { "CreateProcessWithLogonW", 60 },
                    { "CertFreeCertificateContext", 60 },
                    { "AdjustTokenPrivileges", 60 },
                    { "WinMain", 85 }
                };

                        // The denominator is the sum of all weights. The percentage therefore
                        // reaches 100 only if every listed name is imported once.
                        long totalScore = dictionary.Values.Sum();

                        long totalFound = 0;

                        foreach (var import_func in _PeFile.ImportedFunctions)
                        {
                            // Entries that are null, or that have a null name, such as imports by
                            // ordinal if the parser leaves them unnamed, are skipped entirely and
                            // do not count.
                            string import_func_name = import_func?.Name;
                            if (import_func_name != null)
                            {
                                _ImportedWindowsCount++;
                                if (Utilities.IsLikelyHumanReadable(import_func_name))
                                {
                                    _ImportedFuncs.Add(import_func_name);
                                }
                                // Each matching import adds its weight, so a name imported twice
                                // adds its weight twice.
                                if (dictionary.TryGetValue(import_func_name, out long score))
                                {
                                    totalFound += score;
                                }
                            }
                        }

                        if (totalScore > 0)
                        {
                            // For example, importing only GetProcAddress (90) and VirtualAllocEx
                            // (100) gives totalFound 190. The stored value is 190 divided by the
                            // summed weights, times 100.
                            _ImportedKeywordPercentage = (((double)totalFound / totalScore) * 100);
                        }
                    }
                    #endregion

                    #region Exporting
                    // Mirrors the import loop, without scoring.
                    if (_PeFile.ExportedFunctions != null)
                    {
                        foreach (var export_func in _PeFile.ExportedFunctions)
                        {
                            string export_func_name = export_func?.Name;
                            if (export_func_name != null)
                            {
                                _ExportedFuncsCount++;
                                if (Utilities.IsLikelyHumanReadable(export_func_name))
                                {
                                    _ExportedFuncs.Add(export_func_name);
                                }
                            }
                        }

                    }
                    #endregion
                    #region Resource Directory
                    var rsrc = _PeFile.ImageResourceDirectory;

                    // The file's label is chosen in three steps, and each step can overwrite the
                    // one before. First the resource tree is inspected, then a missing resource
                    // directory forces RT_NONE, and finally a .dll extension forces RT_DLL.
                    _UID_ResourceDirectoryID = GetResourceDirectoryEntries(_PeFile);

                    if (rsrc == null)
                    {
                        _UID_ResourceDirectoryID = "RT_NONE";
                    }
                    #endregion
                    // ToLower makes the extension test case-insensitive, so ".DLL" also matches.
                    // Because this check runs last, it wins over any resource result.
                    if (_FilePath.ToLower().EndsWith(".dll"))
                    {
                        _UID_ResourceDirectoryID = "RT_DLL";
                    }

                    #region Delayed
                    var delayed = _PeFile.ImageDelayImportDescriptor;
                    // Same pattern as the debug block: values stay 0 when the descriptor is absent
                    // and become uint.MaxValue when reading it throws.
                    if (delayed != null)
                    {
                        try
                        {
                            _Delay_grAttr = Convert(delayed.grAttr);
                            _Delay_szName = Convert(delayed.szName);
                            _Delay_phmod = Convert(delayed.phmod);
                            _Delay_pIAT = Convert(delayed.pIAT);
                            _Delay_pINT = Convert(delayed.pINT);
                            _Delay_pBoundIAT = Convert(delayed.pBoundIAT);
                        }
                        catch (Exception ex)
                        {
                            _Delay_grAttr = uint.MaxValue;
                            _Delay_szName = uint.MaxValue;
                            _Delay_phmod = uint.MaxValue;
                            _Delay_pIAT = uint.MaxValue;
                            _Delay_pINT = uint.MaxValue;
                            _Delay_pBoundIAT = uint.MaxValue;
                            _InvalidCount++;
                        }
                    }
                    #endregion
                    #region TLS
                    var tls = _PeFile.ImageTlsDirectory;
                    // TLS fields are ulong so that 64-bit virtual addresses fit. ulong.MaxValue
                    // marks a directory that could not be read.
                    if (tls != null)
                    {
                        try
                        {
                            _Tls_StartAddressOfRawData = Convert(tls.StartAddressOfRawData);
                            _Tls_EndAddressOfRawData = Convert(tls.EndAddressOfRawData);
                            _Tls_AddressOfIndex = Convert(tls.AddressOfIndex);
                            _Tls_AddressOfCallBacks = Convert(tls.AddressOfCallBacks);
                        }
                        catch (Exception ex)
                        {
                            _Tls_StartAddressOfRawData = ulong.MaxValue;
                            _Tls_EndAddressOfRawData = ulong.MaxValue;
                            _Tls_AddressOfIndex = ulong.MaxValue;
                            _Tls_AddressOfCallBacks = ulong.MaxValue;
                            _InvalidCount++;
                        }
                    }
                    #endregion
                    #region Load Config
                    var lc = _PeFile.ImageLoadConfigDirectory;
                    // Sentinels follow each field's width: uint.MaxValue for Size and GuardFlags,
                    // and ulong.MaxValue for the pointer-sized fields.
                    if (lc != null)
                    {
                        try
                        {
                            _LoadConfig_Size = Convert(lc.Size);
                            _LoadConfig_SecurityCookie = Convert(lc.SecurityCookie);
                            _LoadConfig_SEHandlerTable = Convert(lc.SEHandlerTable);
                            _LoadConfig_SEHandlerCount = Convert(lc.SEHandlerCount);
                            _LoadConfig_GuardCFCheckFunctionPointer = Convert(lc.GuardCFCheckFunctionPointer);
                            _LoadConfig_Reserved2 = Convert(lc.Reserved2);
                            _LoadConfig_GuardCFFunctionTable = Convert(lc.GuardCFFunctionTable);
                            _LoadConfig_GuardCFFunctionCount = Convert(lc.GuardCFFunctionCount);
                            _LoadConfig_GuardFlags = Convert(lc.GuardFlags);
                        }
                        catch (Exception ex)
                        {
                            _LoadConfig_Size = uint.MaxValue;
                            _LoadConfig_SecurityCookie = ulong.MaxValue;
                            _LoadConfig_SEHandlerTable = ulong.MaxValue;
                            _LoadConfig_SEHandlerCount = ulong.MaxValue;
                            _LoadConfig_GuardCFCheckFunctionPointer = ulong.MaxValue;
                            _LoadConfig_Reserved2 = ulong.MaxValue;
                            _LoadConfig_GuardCFFunctionTable = ulong.MaxValue;
                            _LoadConfig_GuardCFFunctionCount = ulong.MaxValue;
                            _LoadConfig_GuardFlags = uint.MaxValue;
                            _InvalidCount++;
                        }
                    }
                    #endregion
                    #endregion

                    #region Original Information
                    // Reads the version resource through FileVersionInfo, using the path rather
                    // than the parsed buffer. Each field that is present replaces its "N/A"
                    // default and adds one to the count. For example, a file with only a
                    // description and a product name gives a count of 2.
                    var file_version = FileVersionInfo.GetVersionInfo(_FilePath);
                    if (file_version.FileDescription != null)
                    {
                        _FileDescription = file_version.FileDescription;
                        _VersionInfoCount++;
                    }
                    if (file_version.FileVersion != null)
                    {
                        _FileVersion = file_version.FileVersion;
                        _VersionInfoCount++;
                    }
                    if (file_version.ProductName != null)
                    {
                        _ProductName = file_version.ProductName;
                        _VersionInfoCount++;
                    }
                    if (file_version.ProductVersion != null)
                    {
                        _ProductVersion = file_version.ProductVersion;
                        _VersionInfoCount++;
                    }
                    if (file_version.LegalCopyright != null)
                    {
                        _LegalCopyright = file_version.LegalCopyright;
                        _VersionInfoCount++;
                    }
                    if (file_version.Language != null)
                    {
                        _Language = file_version.Language;
                        _VersionInfoCount++;
                    }
                    if (file_version.OriginalFilename != null)
                    {
                        _OriginalFilename = file_version.OriginalFilename;
                        _VersionInfoCount++;
                    }
                    #endregion

                    // Must run after every field above is set, because it only reads fields. It
                    // also runs the .NET import reader on the path.
                    AlignContent();
                    _MinimumRunningTime.Set();
                }
                // Reached only if nothing above threw out of the using block.
                returnStatus = true;
            }

            catch (Exception ex)
            {
                // Any uncaught failure in any step lands here. The event is still set and the
                // method reports false.
                _MinimumRunningTime.Set();
                returnStatus = false;
            }
            return returnStatus;
        }

        #region Document Structure
        /// <summary>
        /// Builds the Markdown report in a fixed order: a title and file facts, then a
        /// header-analysis list, then imports, exports and optionally strings. Callers may rely on
        /// the order and wording of these lines.
        /// </summary>
        private void AlignContent()
        {
            string userProfileFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

            // Replace is ordinal and case-sensitive, and it swaps every occurrence of the profile
            // folder path for "~", not just a leading one.
            string relativeFilePath = _FilePath.Replace(userProfileFolder, "~");

            // An empty hash is printed as "N/A" rather than as a blank value.
            if (string.IsNullOrEmpty(_ImpHash))
            {
                _ImpHash = "N/A";
            }

            #region Alignment

            _DumpedFileStats = new List<string>();
            // Entropies are printed with two decimals. RVAs, flags and characteristics are printed
            // as uppercase hex with a 0x prefix, and sizes and counts as plain decimal. The PE32
            // line reads _Optional_Magic: 0x10B prints 32-bit, 0x20B prints 64-bit, and any other
            // value prints the fallback text. The timestamp is formatted by FormatDate and the
            // subsystem by GetSubsystemName.
            _DumpedFileStats.AddRange(new List<string>
            {
                "# ElneNor Analysis Results",
                "",
                "- File Path: " + relativeFilePath,
                "- File Type: " + Path.GetExtension(_FilePath).ToLower(),
                "- SHA256 Hash: " + _FileHash,
                "- File Size: " + _FileSize.ToString() + " Bytes",
                "",
                "### Header Analysis",
                "",
                "- Machine Target: " + ResolveMachineType(_Machine_raw) + string.Format(" [0x{0:X}]", _Machine_raw),
                "- PE32 Mode: " + ((_Optional_Magic == 0x10B) ? "32-bit" : ((_Optional_Magic == 0x20B) ? "64-bit" : "OS Runtime [I don't know]")),
                "- Import Keyword Score: " + _ImportedKeywordPercentage.ToString("0.00") + "%",
                "- Appended Data Entropy: " + _AppendedDataEntropy.ToString("0.00"),
                "- IAT RVA: " + string.Format("0x{0:X}", _Optional_IATRVA),
                "- ImportHash: " + _ImpHash,
                "- Import Cnt: " + _ImportedWindowsCount.ToString(),
                "- Section 1 Entropy: " + _Sect_Entropy_1.ToString("0.00"),
                "- Section 2 Entropy: " + _Sect_Entropy_2.ToString("0.00"),
                "- Section 3 Entropy: " + _Sect_Entropy_3.ToString("0.00"),
                "- Section 4 Entropy: " + _Sect_Entropy_4.ToString("0.00"),
                "- Section 5 Entropy: " + _Sect_Entropy_5.ToString("0.00"),
                "- Section 6 Entropy: " + _Sect_Entropy_6.ToString("0.00"),
                "- Section 7 Entropy: " + _Sect_Entropy_7.ToString("0.00"),
                "- Section 8 Entropy: " + _Sect_Entropy_8.ToString("0.00"),
                "- Section 9 Entropy: " + _Sect_Entropy_9.ToString("0.00"),
                "- Section 10 Entropy: " + _Sect_Entropy_10.ToString("0.00"),
                "- Section 11 Entropy: " + _Sect_Entropy_11.ToString("0.00"),
                "- Appended Data Size: " + _AppendedDataSize.ToString(),
                "- File Type Flags: " + _FileType.ToString(),
                "- Debug Directory Size: " + _Dbg_SizeOfData.ToString(),
                "- Dynamic Base: " + _DllDynamicBase.ToString(),
                "- NX Compatible: " + _DllNxCompat.ToString(),
                "- Section 1 Characteristics: " + string.Format("0x{0:X}", _Sect_Characteristics_1),
                "- Section 2 Characteristics: " + string.Format("0x{0:X}", _Sect_Characteristics_2),
                "- Section 3 Characteristics: " + string.Format("0x{0:X}", _Sect_Characteristics_3),
                "- Section 4 Characteristics: " + string.Format("0x{0:X}", _Sect_Characteristics_4),
                "- Section 5 Characteristics: " + string.Format("0x{0:X}", _Sect_Characteristics_5),
                "- Section 6 Characteristics: " + string.Format("0x{0:X}", _Sect_Characteristics_6),
                "- Section 7 Characteristics: " + string.Format("0x{0:X}", _Sect_Characteristics_7),
                "- Section 8 Characteristics: " + string.Format("0x{0:X}", _Sect_Characteristics_8),
                "- Section 9 Characteristics: " + string.Format("0x{0:X}", _Sect_Characteristics_9),
                "- Section 10 Characteristics: " + string.Format("0x{0:X}", _Sect_Characteristics_10),
                "- Section 11 Characteristics: " + string.Format("0x{0:X}", _Sect_Characteristics_11),
                "- Debug Size: " + _Optional_DebugSize.ToString(),
                "- Debug Directory Type: " + string.Format("0x{0:X}", _Dbg_Type),
                "- File Entry Point: " + string.Format("0x{0:X}", _Optional_AddressOfEntryPoint),
                "- DLL Characteristics: " + string.Format("0x{0:X}", _Optional_DllCharacteristics),
                "- Import Table Size: " + _Optional_ImportTableSize.ToString(),
                "- Resource Type: " + _UID_ResourceDirectoryID,
                "- Debug RVA: " + string.Format("0x{0:X}", _Optional_DebugRVA),
                "- Certificate Table Size: " + _Optional_CertificateTableSize.ToString(),
                "- Section 1 Virtual Size: " + _Sect_VirtualSize_1.ToString(),
                "- Section 1 Raw Data Size: " + _Sect_SizeOfRawData_1.ToString(),
                "- Section 2 Virtual Size: " + _Sect_VirtualSize_2.ToString(),
                "- Section 2 Raw Data Size: " + _Sect_SizeOfRawData_2.ToString(),
                "- Section 3 Virtual Size: " + _Sect_VirtualSize_3.ToString(),
                "- Section 3 Raw Data Size: " + _Sect_SizeOfRawData_3.ToString(),
                "- Section 4 Virtual Size: " + _Sect_VirtualSize_4.ToString(),
                "- Section 4 Raw Data Size: " + _Sect_SizeOfRawData_4.ToString(),
                "- Import Table RVA: " + string.Format("0x{0:X}", _Optional_ImportTableRVA),
                "- Section 5 Virtual Size: " + _Sect_VirtualSize_5.ToString(),
                "- Section 5 Raw Data Size: " + _Sect_SizeOfRawData_5.ToString(),
                "- Section 6 Virtual Size: " + _Sect_VirtualSize_6.ToString(),
                "- Section 6 Raw Data Size: " + _Sect_SizeOfRawData_6.ToString(),
                "- Has Security Directory: " + _HasSecurityDir.ToString(),
                "- Section 7 Virtual Size: " + _Sect_VirtualSize_7.ToString(),
                "- Section 7 Raw Data Size: " + _Sect_SizeOfRawData_7.ToString(),
                "- Section 8 Virtual Size: " + _Sect_VirtualSize_8.ToString(),
                "- Section 8 Raw Data Size: " + _Sect_SizeOfRawData_8.ToString(),
                "- Section 9 Virtual Size: " + _Sect_VirtualSize_9.ToString(),
                "- Section 9 Raw Data Size: " + _Sect_SizeOfRawData_9.ToString(),
                "- Section 10 Virtual Size: " + _Sect_VirtualSize_10.ToString(),
                "- Section 10 Raw Data Size: " + _Sect_SizeOfRawData_10.ToString(),
                "- Section 11 Virtual Size: " + _Sect_VirtualSize_11.ToString(),
                "- Section 11 Raw Data Size: " + _Sect_SizeOfRawData_11.ToString(),
                "- Resource Table Size: " + _Optional_ResourceTableSize.ToString(),
                "- Compiled UTC Timestamp: " + FormatDate(_TimeDateStamp),
                "- File Size: " + _FileSize.ToString(),
                "- TLS Table Size: " + _Optional_TLSTableSize.ToString(),
                "- Load Config Size: " + _LoadConfig_Size.ToString(),
                "- Number of Sections: " + _NumberOfSections.ToString(),
                "- Exception Table Size: " + _Optional_ExceptionTableSize.ToString(),
                "- Base Relocation Table Size: " + _Optional_BaseRelocationTableSize.ToString(),
                "- Export Table Size: " + _Optional_ExportTableSize.ToString(),
                "- Export Funcs Cnt: " + _ExportedFuncsCount.ToString(),
                "- Resource Table RVA: " + string.Format("0x{0:X}", _Optional_ResourceTableRVA),
                "- Export Table RVA: " + string.Format("0x{0:X}", _Optional_ExportTableRVA),
                "- TLS Table RVA: " + string.Format("0x{0:X}", _Optional_TLSTableRVA),
                "- File Characteristics: " + string.Format("0x{0:X}", _Characteristics),
                "- System File: " + _IMAGE_FILE_SYSTEM.ToString(),
                "- Size Of Image: " + _Optional_SizeOfImage.ToString(),
                "- Guard Flags: " + string.Format("0x{0:X}", _LoadConfig_GuardFlags),
                "- Size Of Headers: " + _Optional_SizeOfHeaders.ToString(),
                "- Version Info Fields: " + _VersionInfoCount.ToString(),
                "- File Description: " + _FileDescription,
                "- Original Filename: " + _OriginalFilename,
                "- File Product Name: " + _ProductName,
                "- Legal Copyright: " + _LegalCopyright,
                "- Language: " + _Language,
                "- CLR Runtime Header Size: " + _Optional_CLRRuntimeHeaderSize.ToString(),
                "- Checksum: " + string.Format("0x{0:X}", _Optional_CheckSum),
                "- Subsystem: " + GetSubsystemName(_Optional_Subsystem),
                "- Image Base: " + string.Format("0x{0:X}", _Optional_ImageBase),
                "- Major Image Version: " + _Optional_MajorImageVersion.ToString(),
                "- Minor Image Version: " + _Optional_MinorImageVersion.ToString(),
                "- Major Linker Version: " + _Optional_MajorLinkerVersion.ToString(),
                "- Minor Linker Version: " + _Optional_MinorLinkerVersion.ToString(),
                "",
                "### Imports",
                ""
            });

            // Marks where the Imports section body starts, so the code can tell afterwards whether
            // any import lines were added.
            int headerCount = _DumpedFileStats.Count;

            if (_ImportedFuncs.Count > 0)
            {
                foreach (var import_func_name in _ImportedFuncs)
                {
                    _DumpedFileStats.Add(import_func_name);
                }
            }
            // A CLR runtime header directory of exactly 72 bytes is taken as a .NET assembly. Its
            // references from GetDotNetImports are then appended after the native import names.
            if (_Optional_CLRRuntimeHeaderSize == 72)
            {
                foreach (var dotnet_import in GetDotNetImports.GetImports(_FilePath))
                {
                    _DumpedFileStats.Add(dotnet_import);
                }
            }
            // If neither native nor .NET imports added a line, a single placeholder line is
            // written instead.
            if (_DumpedFileStats.Count == headerCount)
            {
                _DumpedFileStats.Add("- No imported functions found");
            }
            _DumpedFileStats.Add("");
            _DumpedFileStats.Add("### Exports");
            _DumpedFileStats.Add("");

            // Case-insensitive substrings used only to pick notable names from exports beyond the
            // first 500. "dll" and "exe" are among them, so any export containing those letters
            // matches.
            var InterestingExportKeywords = new[] { "dll", "exe", "printf", "malware", "virus", "infect",
                "payload", "exploit", "attack", "process", "inject", "hook", "hack",
                "shell", "cmd", "powershell", "reverse", "shellcode", "keylogger",
                "decrypt", "encrypt", "steal", "extract", "backdoor", "rootkit", "trojan",
                "worm", "botnet" };

            if (_ExportedFuncs.Count > 0)
            {
                // The count printed here is the number of readable exports kept in _ExportedFuncs,
                // not _ExportedFuncsCount.
                _DumpedFileStats.Add(string.Format("- Exported Functions: {0}", _ExportedFuncs.Count));
                _DumpedFileStats.Add("");
                // At most 500 exports are listed, each passed through TruncateExportName. Names
                // that come back blank are dropped, so fewer than 500 lines can appear.
                foreach (var exportName in _ExportedFuncs.Take(500))
                {
                    string cleaned = TruncateExportName(exportName);
                    if (!string.IsNullOrWhiteSpace(cleaned))
                    {
                        _DumpedFileStats.Add(cleaned);
                    }
                }
                // For example, with 620 exports the report lists the first 500, says 120 are not
                // shown, and then scans those 120 for keywords.
                if (_ExportedFuncs.Count > 500)
                {
                    _DumpedFileStats.Add("");
                    _DumpedFileStats.Add(string.Format("- Showing the first {0} exports", 500));
                    _DumpedFileStats.Add(string.Format("- {0} more exports not shown", _ExportedFuncs.Count - 500));
                    _DumpedFileStats.Add("- Remaining exports were filtered by keyword");

                    // Of the exports past the first 500, it keeps names containing any keyword,
                    // truncates them, removes repeats ignoring case, and caps the result at 100.
                    // Distinct runs after truncation, so two long names sharing their first 180
                    // characters collapse into one.
                    var interestingExports = _ExportedFuncs
                        .Skip(500)
                        .Where(e => !string.IsNullOrWhiteSpace(e))
                        .Where(e => InterestingExportKeywords.Any(k => e.IndexOf(k, StringComparison.OrdinalIgnoreCase) >= 0))
                        .Select(e => TruncateExportName(e))
                        .Where(e => !string.IsNullOrWhiteSpace(e))
                        .Distinct(StringComparer.OrdinalIgnoreCase)
                        .Take(100)
                        .ToList();

                    if (interestingExports.Count > 0)
                    {
                        _DumpedFileStats.Add("");
                        _DumpedFileStats.Add("#### Notable Exports");
                        _DumpedFileStats.Add(string.Format("- Up to {0} keyword matches", 100));
                        foreach (var interesting in interestingExports)
                        {
                            _DumpedFileStats.Add(interesting);
                        }
                    }
                }
            }
            else
            {
                _DumpedFileStats.Add("- No exported functions found");
            }
            _DumpedFileStats.Add("");

            #region Strings
            // Shares the condition used during extraction, so this section only appears when
            // ReadData actually ran.
            if (_AnalysisType > 0)
            {
                _DumpedFileStats.Add("### Strings");
                _DumpedFileStats.Add("");
                if (_AnalysisType == 1)
                {
                    _DumpedFileStats.AddRange(Evaluate(_ExtractedStrings, 100, 5));
                }
                if (_AnalysisType == 2)
                {
                    _DumpedFileStats.AddRange(Evaluate(_ExtractedStrings, 500, 5));
                }
                _DumpedFileStats.Add("");
            }
            #endregion
            #endregion
        }

        #endregion
        #region General Functions

        private int Convert(int value)
        {

            if (value > int.MaxValue)
            {
                _InvalidCount++;
                return int.MaxValue;
            }
            return value;
        }
        private ushort Convert(ushort value)
        {

            if (value > ushort.MaxValue)
            {
                _InvalidCount++;
                return ushort.MaxValue;
            }
            return value;
        }
        private uint Convert(uint value)
        {

            if (value > uint.MaxValue)
            {
                _InvalidCount++;
                return uint.MaxValue;
            }
            return value;
        }
        private long Convert(long value)
        {

            if (value > long.MaxValue)
            {
                _InvalidCount++;
                return long.MaxValue;
            }
            return value;
        }
        private ulong Convert(ulong value)
        {

            if (value > ulong.MaxValue)
            {
                _InvalidCount++;
                return ulong.MaxValue;
            }
            return value;
        }
        /// <summary>
        /// Values not in the list, such as 4, 6, 8, 15 or anything above 16, fall to the unknown
        /// label, the same text as for 0.
        /// </summary>
        private string GetSubsystemName(ushort subsystem)
        {

            switch (subsystem)
            {
                case 0:
                    return "IMAGE_SUBSYSTEM_UNKNOWN";
                case 1:
                    return "IMAGE_SUBSYSTEM_NATIVE";
                case 2:
                    return "IMAGE_SUBSYSTEM_WINDOWS_GUI";
                case 3:
                    return "IMAGE_SUBSYSTEM_WINDOWS_CUI";
                case 5:
                    return "IMAGE_SUBSYSTEM_OS2_CUI";
                case 7:
                    return "IMAGE_SUBSYSTEM_POSIX_CUI";
                case 9:
                    return "IMAGE_SUBSYSTEM_WINDOWS_CE_GUI";
                case 10:
                    return "IMAGE_SUBSYSTEM_EFI_APPLICATION";
                case 11:
                    return "IMAGE_SUBSYSTEM_EFI_BOOT_SERVICE_DRIVER";
                case 12:
                    return "IMAGE_SUBSYSTEM_EFI_RUNTIME_DRIVER";
                case 13:
                    return "IMAGE_SUBSYSTEM_EFI_ROM";
                case 14:
                    return "IMAGE_SUBSYSTEM_XBOX";
                case 16:
                    return "IMAGE_SUBSYSTEM_WINDOWS_BOOT_APPLICATION";
                default:
                    return "IMAGE_SUBSYSTEM_UNKNOWN";
            }
        }

        #endregion
        #region Additional Analysis

        #region Strings

        /// <summary>
        /// The pattern allows only ASCII letters, digits, whitespace and commas. Because of the *
        /// quantifier, an empty string matches. A null argument makes IsMatch throw, and the catch
        /// turns that into false.
        /// </summary>
        internal static bool isAlphaNumeric(string strToCheck)
        {
            try
            {
                Regex rg = new Regex(@"^[a-zA-Z0-9\s,]*$");
                return rg.IsMatch(strToCheck);
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion
        #region Entropy
        /// <summary>
        /// The default size of 4294967295 means "to the end of the buffer." Any other size is
        /// clipped to what remains after the offset. An empty buffer, an offset at or past the end,
        /// or an effective length of 0 each return 0 and raise _InvalidCount.
        /// </summary>
        private float GetEntropy(byte[] buff, uint offset = 0x00000000, uint size = 4294967295)
        {

            if (buff == null || buff.Length == 0)
            {
                _InvalidCount++;
                return 0;
            }

            if (offset >= buff.Length)
            {
                _InvalidCount++;
                return 0;
            }

            // Safe to subtract here because the check above guarantees the offset is below the
            // buffer length.
            var maxSize = (uint)(buff.Length - offset);


            // For example, with a 1000-byte buffer and offset 900: the default size gives 100, a
            // size of 50 gives 50, and a size of 500 is clipped to 100.
            var realSize = size == 4294967295 ? maxSize : Math.Min(size, maxSize);
            if (realSize == 0)
            {
                _InvalidCount++;
                return 0;
            }
            return CalculateEntropy(buff, offset, realSize);
        }

        /// <summary>
        /// Computes Shannon entropy in bits per byte. The result runs from 0 for a single repeated
        /// byte value to 8 when all 256 values occur equally often.
        /// </summary>
        private float CalculateEntropy(byte[] buff, uint offset, uint size)
        {
            //
            // Initialize byte counts to 0
            //
            var byte_counts = new long[256];

            // First pass builds a 256-entry histogram of byte values over the requested range.
            for (var i = 0; i < (int)size; i++)
            {
                //
                // This byte (literally 1 byte value of 0 to 255)
                //
                var buff_byte = buff[(long)offset + i];

                //
                // Add this byte to the byte counts list
                //
                byte_counts[(int)buff_byte]++;
            }

            //
            // Calculated Entropy (1 byte) for this input
            //
            double byte_entropy = 0;

            // Each observed value adds -p times log2(p), and values that never occur are skipped
            // to avoid log of 0. For example, bytes {0,0,1,1} give p = 0.5 twice, so the entropy
            // is 0.5 + 0.5 = 1.0.
            for (var counter = 0; counter < 256; counter++)
            {
                if (byte_counts[counter] == 0)
                {
                    continue;
                }

                //
                // Probability for the currently counted byte value
                //
                var probability = ((double)byte_counts[counter] / (double)(int)size);

                //
                // Calculate entropy
                //
                byte_entropy -= (probability * Math.Log(probability, 2));
            }

            return ((float)byte_entropy);
        }
        #endregion

        #region Keyword
        /// <summary>
        /// A greedy near-duplicate filter. Strings are taken in input order and kept only if their
        /// edit distance to every string already kept is at least minDistance. It stops once
        /// maxCount strings are kept. For example, after "kernel32.dll" is kept, "kernel33.dll" is
        /// at distance 1 and is dropped. The cost grows with the number kept times the product of
        /// string lengths.
        /// </summary>
        List<string> Evaluate(List<string> input, int maxCount, int minDistance = 5)
        {
            var result = new List<string>();

            foreach (var exportName in input)
            {
                if (result.Count >= maxCount)
                {
                    break;
                }

                // Against an empty result, Any is false, so the first input string is always kept.
                if (!result.Any(existing => LevenshteinDistance(existing, exportName) < minDistance))
                {
                    result.Add(exportName);
                }
            }

            return result;
        }

        /// <summary>
        /// Counts the insertions, deletions and substitutions needed to turn s into t. For example,
        /// "cat" to "cut" is 1 and "" to "abc" is 3. Two nulls compare equal and give 0, and a null
        /// or empty side returns the other side's length.
        /// </summary>
        private int LevenshteinDistance(string s, string t)
        {
            if (s == t)
            {
                return 0;
            }

            if (string.IsNullOrEmpty(s))
            {
                return t?.Length ?? 0;
            }

            if (string.IsNullOrEmpty(t))
            {
                return s.Length;
            }

            // Cell [i, j] holds the distance between the first i characters of s and the first j
            // of t. Row 0 and column 0 are the cost of building a prefix from nothing.
            var matrix = new int[s.Length + 1, t.Length + 1];

            for (var i = 0; i <= s.Length; i++)
            {
                matrix[i, 0] = i;
            }
            for (var j = 0; j <= t.Length; j++)
            {
                matrix[0, j] = j;
            }

            for (var i = 1; i <= s.Length; i++)
            {
                for (var j = 1; j <= t.Length; j++)
                {
                    var cost = (s[i - 1] == t[j - 1]) ? 0 : 1;
                    // Each cell takes the cheapest of a deletion from above, an insertion from the
                    // left, or a diagonal step that costs 1 only when the two characters differ.
                    matrix[i, j] = Math.Min(Math.Min(matrix[i - 1, j] + 1, matrix[i, j - 1] + 1), matrix[i - 1, j - 1] + cost);
                }
            }

            return matrix[s.Length, t.Length];
        }

        #endregion
        #region DLL Characteristics
        /// <summary>
        /// Tests single bits of the optional header's DLL characteristics. For example, 0x8160 sets
        /// dynamic base (0x40), NX compatible (0x100) and terminal-server aware (0x8000). The
        /// remaining 0x20 bit is not examined by any of these masks.
        /// </summary>
        private void ReturnBooleanValues(int characteristics)
        {
            try
            {
                _DllDynamicBase = (characteristics & 0x0040) != 0;
                _DllForceIntegrity = (characteristics & 0x0080) != 0;
                _DllNxCompat = (characteristics & 0x0100) != 0;
                _DllNoIsolation = (characteristics & 0x0200) != 0;
                _DllNoSeh = (characteristics & 0x0400) != 0;
                _DllNoBind = (characteristics & 0x0800) != 0;
                _DllWdmDriver = (characteristics & 0x2000) != 0;
                _DllTerminalServerAware = (characteristics & 0x8000) != 0;
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        /// <summary>
        /// Looks at the root resource directory for the first entry with a numeric ID that resolves
        /// to "RT_GROUP_ICON", then inspects that entry's subtree. If there is no resource
        /// directory the result is RT_NONE. If no such entry exists the result is RT_DLL.
        /// </summary>
        private string GetResourceDirectoryEntries(PeFile image)
        {
            bool rsrc = false;
            var root = image.ImageResourceDirectory;
            if (root != null)
            {
                Features.Structures.IMAGE_RESOURCE_DIRECTORY_ENTRY iconEntry = null;

                var rsrc_entries = root.DirectoryEntries;

                for (var i = 0; i < rsrc_entries.Length; i++)
                {
                    var entry = rsrc_entries[i];
                    // Uses the non-short-circuit &, so ResolveResourceId runs on the ID of named
                    // entries as well, not only on ID entries.
                    if (entry.IsIdEntry & Utility.ResolveResourceId(entry.ID).Equals("RT_GROUP_ICON"))
                    {
                        rsrc = true;
                        iconEntry = entry;
                        break;
                    }
                }
                if (rsrc == false)
                {
                    return "RT_DLL";
                }
                // Expects the icon entry to lead to a subdirectory. A null there throws out to
                // ExtractInformation's outer catch, because this call has no try of its own.
                return GetResourceDirectoryEntries(iconEntry, image);
            }
            return "RT_NONE";
        }
        /// <summary>
        /// Walks down the tree depth-first. The first data entry met at any level decides the
        /// result and returns at once. Subdirectories before it only set a provisional result. With
        /// several subdirectories and no data entry at this level, the last subdirectory's answer
        /// is kept.
        /// </summary>
        private string GetResourceDirectoryEntries(Features.Structures.IMAGE_RESOURCE_DIRECTORY_ENTRY entry, PeFile image)
        {

            string result = null;

            if (entry.ResourceDirectory.DirectoryEntries != null)
            {
                var rsrc_entries = entry.ResourceDirectory.DirectoryEntries;

                for (var i = 0; i < rsrc_entries.Length; i++)
                {
                    var _entry = rsrc_entries[i];

                    if (_entry.ResourceDirectory != null)
                    {
                        result = GetResourceDirectoryEntries(_entry, image);
                        continue;
                    }
                    if (_entry.ResourceDataEntry != null)
                    {
                        string data;
                        try
                        {
                            // Converts the data entry's RVA into a file offset using the section
                            // headers. If no mapping is found, the label is RT_NONE.
                            var dataRVA = Utility.SafeRVAtoFileMapping(_entry.ResourceDataEntry.OffsetToData, image.ImageSectionHeaders);

                            if (dataRVA == null)
                            {
                                return "RT_NONE";
                            }

                            // (Size1 - 1) + 1 equals Size1, so a 44-byte entry gets a 44-byte
                            // buffer. A copy that would run past the end of Buff throws and is
                            // turned into RT_NONE by the catch below.
                            var dataBuff = new byte[(int)(_entry.ResourceDataEntry.Size1 - 1UL) + 1];

                            Array.Copy(image.Buff, (int)dataRVA.Value, dataBuff, 0, dataBuff.Length);

                            data = System.Text.Encoding.UTF8.GetString(dataBuff);
                        }
                        catch (Exception ex)
                        {
                            return "RT_NONE";
                        }
                        // The resource bytes are decoded as UTF-8 and searched as text. Without
                        // the group-icon text the label is RT_DLL. With it, the label defaults to
                        // RT_DLL unless one of the marker counts below changes it.
                        if (data.Contains("RT_GROUP_ICON"))
                        {
                            result = "RT_DLL";

                            string firstMarker = "RT_MARKER_A";
                            // Counts occurrences by how much the text shrinks when the marker is
                            // removed, divided by the marker's length. For example, two copies of
                            // the 11-character "RT_MARKER_A" shrink the text by 22, giving 2.
                            int firstCount = (int)((double)(data.Length - data.Replace(firstMarker, string.Empty).Length) / (double)firstMarker.Length);
                            string secondMarker = "RT_MARKER_B";
                            int secondCount = (int)((double)(data.Length - data.Replace(secondMarker, string.Empty).Length) / (double)secondMarker.Length);
                            string thirdMarker = "RT_MARKER_C";
                            if ((int)((double)(data.Length - data.Replace(thirdMarker, string.Empty).Length) / (double)thirdMarker.Length) > secondCount)
                            {
                                result = "RT_MARKER_C";
                            }
                            // The A check runs after the C check, so when both the A and C counts
                            // exceed the B count, RT_MARKER_A wins. Ties with the B count leave
                            // RT_DLL.
                            if (firstCount > secondCount)
                            {
                                result = "RT_MARKER_A";
                            }
                        }
                        else
                        {
                            result = "RT_DLL";
                        }
                        return result;
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Collects strings from each section's raw bytes in header order, ASCII first and then
        /// Unicode within each section. The list and the hash set are shared across every section
        /// and both extractors.
        /// </summary>
        private static List<string> ReadData(PeFile pefile)
        {
            if (pefile?.Buff == null || pefile.ImageSectionHeaders == null)
            {
                return new List<string>();  // Return an empty list if the input parameters are insufficient.
            }

            List<string> list = new List<string>();

            var hashSet = new HashSet<string>(); // To track unique strings

            var section_headers = pefile.ImageSectionHeaders;

            foreach (var sectionHeader in section_headers)
            {
                // Skip empty sections
                if (sectionHeader.SizeOfRawData == 0 || sectionHeader.PointerToRawData == 0)
                    continue;

                // Sections whose raw data starts at or past the end of the buffer are skipped
                // rather than read.
                if ((long)sectionHeader.PointerToRawData >= pefile.Buff.LongLength)
                    continue;

                // The copy is clipped to the bytes actually in the file. For example, a section
                // claiming 0x1000 bytes that starts 0x200 bytes before the end yields a 0x200-byte
                // buffer.
                var buffer = new byte[Math.Min((long)sectionHeader.SizeOfRawData, pefile.Buff.LongLength - (long)sectionHeader.PointerToRawData)];
                Array.Copy(pefile.Buff, (long)sectionHeader.PointerToRawData, buffer, 0, buffer.LongLength);

                // Extract ASCII strings
                Utilities.ExtractAsciiStrings(buffer, list, hashSet);

                // Extract Unicode strings
                Utilities.ExtractUnicodeStrings(buffer, list, hashSet);
            }

            return list;
        }

        /// <summary>
        /// The PE timestamp is read as seconds since the Unix epoch and printed as a UTC time in
        /// 24-hour format. For example, 86400 prints exactly one day after the epoch.
        /// </summary>
        private string FormatDate(uint timestamp)
        {
            DateTimeOffset offset;
            try
            {
                offset = DateTimeOffset.FromUnixTimeSeconds(timestamp);
                return offset.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch
            {
                return "N/A";
            }
        }

        private short Convert(short value)
        {
            if (value > short.MaxValue)
            {
                _InvalidCount++;
                return short.MaxValue;
            }
            return value;
        }

        #endregion
        #region Destructor
        /// <summary>
        /// Disposes managed resources only, and can safely be called more than once thanks to
        /// _isDisposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The event is closed first, then the PeFile is disposed and dropped, and the work lists
        /// are cleared. The report list is left untouched, so ReturnLines still works afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                var minimumRunningTime = _MinimumRunningTime;
                if (minimumRunningTime != null)
                {
                    minimumRunningTime.Close();
                }


                if (_PeFile != null)
                {
                    _PeFile.Dispose();
                    _PeFile = null;
                }

                _ExtractedStrings?.Clear();
                _ImportedFuncs?.Clear();
                _ExportedFuncs?.Clear();


            }

            _isDisposed = true;

        }
        #endregion
        /// <summary>
        /// Turns null into DBNull.Value, the marker database APIs use for a missing value, and
        /// passes any other object through unchanged.
        /// </summary>
        internal static object ToDBNull(object value)
        {
            if (value != null)
            {
                return value;
            }
            return DBNull.Value;
        }
        /// <summary>
        /// Hashes size bytes starting at offset with MD5 and prints two lowercase hex digits per
        /// byte, a 32-character string. Offsets or sizes too large for int, or a range outside the
        /// buffer, make it return "0" and raise _InvalidCount.
        /// </summary>
        private string GetContentMD5Hash(byte[] buff, uint offset, uint size)
        {
            try
            {
                StringBuilder strBuilder = new StringBuilder();
                var md5 = new MD5Cng();
                byte[] result = md5.ComputeHash(buff, (int)offset, (int)size);
                for (int i = 0; i < result.Length; i++)
                {
                    byte b = result[i];
                    strBuilder.Append(b.ToString("x2"));
                }

                return strBuilder.ToString();
            }
            catch (Exception ex)
            {
                _InvalidCount++;
                return "0";
            }
        }

        /// <summary>
        /// Same hash as the uint overload, but each byte is formatted with "X4". That gives four
        /// uppercase hex digits, so byte 0xAB becomes "00AB" and the string is 64 characters long.
        /// </summary>
        private string GetContentMD5Hash(byte[] buff, uint offset, ulong size)
        {
            try
            {
                StringBuilder strBuilder = new StringBuilder();
                var md5 = new MD5Cng();
                byte[] result = md5.ComputeHash(buff, (int)offset, (int)size);
                for (int i = 0; i < result.Length; i++)
                {
                    byte b = result[i];
                    strBuilder.Append(b.ToString("X4"));
                }

                return strBuilder.ToString();
            }
            catch (Exception ex)
            {
                _InvalidCount++;
                return "0";
            }
        }

        /// <summary>
        /// Gives the enum member name for a data directory index. An index with no matching member
        /// comes back as its number in text, as Enum.ToString does.
        /// </summary>
        private string GetDataDirectoryName(int _DataDirectoryIndex)
        {

            return ((Constants.DataDirectoryIndex)_DataDirectoryIndex).ToString();

        }

        /// <summary>
        /// Blank input becomes an empty string, which callers use to drop the name. Names longer
        /// than 180 characters are cut to 180 and get "..." appended, so a 200-character name
        /// becomes 183 characters.
        /// </summary>
        internal static string TruncateExportName(string exportName)
        {
            if (string.IsNullOrWhiteSpace(exportName))
            {
                return string.Empty;
            }

            // Limit the length to 180 characters
            if (exportName.Length > 180)
            {
                return exportName.Substring(0, 180) + "...";
            }

            return exportName;
        }

    }

}
