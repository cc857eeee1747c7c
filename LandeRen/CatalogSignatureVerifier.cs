/*
 * Decides whether a file is vouched for by a Windows security catalog rather than by a signature
 * embedded in the file, and can also require that the catalog signer chains to a Microsoft root.
 * HasValidCatalogSignature hashes the file with the catalog admin API and checks a process-wide
 * cache keyed by path, length and hash. On a miss it calls VerifyCachedCatalogSignature, which
 * finds a catalog holding the hash and passes its path to VerifyFileAgainstCatalog. That method
 * runs WinVerifyTrust in catalog mode and keeps the trust state open long enough for
 * VerifyMicrosoftSignerFromStateData and ChainsToMicrosoftRoot to inspect the first signer's
 * chain. Native handles and unmanaged buffers are released in finally blocks, so early returns and
 * continue statements still clean up.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace CyberLock
{
    internal static class CatalogSignatureVerifier
    {
        private const uint CtlVersion = 2;

        private const uint CckRsa = 0;
        private const uint CkAgent = 1;
        private const uint WinCertificateSign = 2;
        private const uint CdSubjectAlgorithmsha1 = 2;
        private const uint CedSha1Hash = 2;
        private const uint CNtAuthority = 1;
        private const uint CLargestSubject = 4;
        /// <summary>
        /// Access, sharing and creation values for CreateFile in ComputeSha1Hash: read-only access,
        /// other readers allowed meanwhile, and failure if the file does not exist.
        /// </summary>
        private const uint CgenericRead = 0x80000000;
        private const uint File_Share_Read = 1;
        private const uint Open_Existing = 3;

        private static readonly Guid XTrustVerifyGenericUsagePolicy = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");
        private static readonly Guid XSubjectTypeCtl = new Guid("6102D850-A692-11D0-8CC2-00C04FC295EE");
        /// <summary>
        /// CreateFile reports failure with this all-ones handle value rather than zero.
        /// </summary>
        private static readonly IntPtr InvalidHandleValue = new IntPtr(-1);

        /// <summary>
        /// Shared by all threads; each key holds up to two results, one for each value of
        /// requireMicrosoftSigner.
        /// </summary>
        private static readonly ConcurrentDictionary<CatalogSignatureCacheKey, CatalogSignatureCacheEntry> SignatureCache = new ConcurrentDictionary<CatalogSignatureCacheKey, CatalogSignatureCacheEntry>();
        private static readonly ThreadLocal<StringBuilder> CertificateNameBuilder = new ThreadLocal<StringBuilder>(() => new StringBuilder(256));

        /// <summary>
        /// The Guid is marshaled as a pointer to its bytes, and the data block is passed by
        /// reference so WinVerifyTrust can write hWVTStateData back into the caller's struct.
        /// </summary>
        [DllImport("wintrust.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, ref WinTrustCatalogInfo pWTD);

        [DllImport("wintrust.dll", SetLastError = true)]
        private static extern IntPtr WTHelperProvDataFromStateData(IntPtr hStateData);

        [DllImport("wintrust.dll", SetLastError = true)]
        private static extern IntPtr WTHelperGetProvSignerFromChain(IntPtr pProvData, uint idxSigner, bool fCounterSigner, uint idxCounterSigner);

        [DllImport("wintrust.dll", SetLastError = true)]
        private static extern IntPtr WTHelperGetProvCertFromChain(IntPtr pProvSigner, uint idxCert);

        [DllImport("crypt32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool CertGetNameString(IntPtr pCertContext, uint dwType, uint dwFlags, IntPtr pvTypePara, StringBuilder pszNameString, uint cchNameString);

        [DllImport("crypt32.dll", SetLastError = true)]
        private static extern bool CertVerifyCertificateChainPolicy(IntPtr pszPolicyOID, IntPtr pChainContext, IntPtr pPolicyPara, IntPtr pPolicyStatus);

        [DllImport("wintrust.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool CryptCATAdminAcquireContext(out IntPtr phCatAdmin, IntPtr pgSubsystem, uint dwFlags);

        [DllImport("wintrust.dll", SetLastError = true)]
        private static extern bool CryptCATAdminReleaseContext(IntPtr hCatAdmin, uint dwFlags);

        /// <summary>
        /// phPrevCatInfo carries the enumeration position; a zero value asks for the first catalog
        /// that contains the hash.
        /// </summary>
        [DllImport("wintrust.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr CryptCATAdminEnumCatalogFromHash(IntPtr hCatAdmin, IntPtr pbHash, uint cbHash, uint dwFlags, ref IntPtr phPrevCatInfo);

        [DllImport("wintrust.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool CryptCATCatalogInfoFromContext(IntPtr hCatInfo, ref WTD_FILE_INFO pCatInfo, uint dwFlags);

        [DllImport("wintrust.dll", SetLastError = true)]
        private static extern bool CryptCATAdminReleaseCatalogContext(IntPtr hCatAdmin, IntPtr hCatInfo, uint dwFlags);

        [DllImport("wintrust.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool CryptCATAdminCalcHashFromFileHandle(IntPtr hFile, ref uint pcbHash, IntPtr pbHash, uint dwFlags);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Returns true only when the file has no readable embedded signature, a catalog lists its
        /// hash, WinVerifyTrust accepts that catalog, and, if requested, the signer chains to a
        /// Microsoft root. Results are cached per mode, so a later call with the same file content
        /// can skip the native verification.
        /// </summary>
        public static bool HasValidCatalogSignature(string filePath, bool requireMicrosoftSigner = false)
        {
            // A null, empty or missing path returns false and leaves the cache unchanged.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return false;
            }

            try
            {
                // If an embedded signature can be read, the file is reported as not
                // catalog-signed; only files for which this call throws go on to the catalog
                // lookup.
                X509Certificate.CreateFromSignedFile(filePath);
                return false;
            }
            catch
            {
            }

            var fileInfo = new FileInfo(filePath);
            // Lowercasing lets paths that differ only in letter case share one cache entry.
            string normalizedPath = filePath.ToLowerInvariant();
            var fileHash = ComputeSha1Hash(filePath);
            // A hash failure returns false without caching, so the next call tries again.
            if (fileHash == null)
            {
                return false;
            }

            // BitConverter gives "0A-FF" for the bytes 0x0A 0xFF, and removing the dashes leaves
            // "0AFF".
            string hashHex = BitConverter.ToString(fileHash).Replace("-", "");
            // Length and hash are part of the key, so a file rewritten at the same path gets a new
            // key instead of reusing an old result.
            var cacheKey = new CatalogSignatureCacheKey(normalizedPath, fileInfo.Length, hashHex);
            if (SignatureCache.TryGetValue(cacheKey, out var cachedEntry))
            {
                // Each mode reads only its own field; a null field means that mode was never
                // verified for this key, so control falls through to a fresh check.
                if (requireMicrosoftSigner)
                {
                    if (cachedEntry.MicrosoftValid.HasValue)
                    {
                        return cachedEntry.MicrosoftValid.Value;
                    }
                }
                else if (cachedEntry.AnyValid.HasValue)
                {
                    return cachedEntry.AnyValid.Value;
                }
            }

            // Reached on a cache miss or when only the other mode has a stored result.
            bool result = VerifyCachedCatalogSignature(filePath, requireMicrosoftSigner, fileHash);

            // Entries are immutable, so an update builds a new entry that keeps the other mode's
            // value. For example, a stored (true, null) followed by a Microsoft-required result of
            // false becomes (true, false). If two threads race, both verify and the later write
            // wins for that field.
            SignatureCache.AddOrUpdate(
                cacheKey,
                _ => requireMicrosoftSigner
                    ? new CatalogSignatureCacheEntry(null, result)
                    : new CatalogSignatureCacheEntry(result, null),
                (_, existing) => requireMicrosoftSigner
                    ? existing.WithMicrosoftValid(result)
                    : existing.WithAnyValid(result));

            return result;
        }

        /// <summary>
        /// Tries a catalog admin context for the XSubjectTypeCtl subsystem first, then the default
        /// subsystem. Returns true at the first catalog that verifies and false when neither
        /// context yields one.
        /// </summary>
        private static bool VerifyCachedCatalogSignature(string filePath, bool requireMicrosoftSigner, byte[] fileHash)
        {
            // Guid.Empty marks the pass that gives AcquireContext a null subsystem pointer instead
            // of a GUID.
            Guid[] subsystems = new[] { XSubjectTypeCtl, Guid.Empty };

            foreach (var subsystem in subsystems)
            {
                IntPtr subsystemPtr = IntPtr.Zero;
                IntPtr catAdmin = IntPtr.Zero;
                IntPtr catInfoHandle = IntPtr.Zero;
                try
                {
                    if (subsystem != Guid.Empty)
                    {
                        // The API takes the subsystem as a pointer, so the GUID is copied to
                        // unmanaged memory; the outer finally frees it.
                        subsystemPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
                        Marshal.StructureToPtr(subsystem, subsystemPtr, false);
                        if (!CryptCATAdminAcquireContext(out catAdmin, subsystemPtr, 0))
                        {
                            // continue still runs both finally blocks, so anything acquired on
                            // this pass is released before the next subsystem is tried.
                            continue;
                        }
                    }
                    else
                    {
                        if (!CryptCATAdminAcquireContext(out catAdmin, IntPtr.Zero, 0))
                        {
                            continue;
                        }
                    }

                    // The lookup pins a private copy, so the caller's array is never pinned or
                    // exposed to native code.
                    var hashForLookup = (byte[])fileHash.Clone();
                    var hashHandle = default(GCHandle);
                    try
                    {
                        hashHandle = GCHandle.Alloc(hashForLookup, GCHandleType.Pinned);
                        IntPtr previousCatalog = IntPtr.Zero;
                        // The enumeration is called once per context, so only the first catalog
                        // returned for the hash is checked.
                        catInfoHandle = CryptCATAdminEnumCatalogFromHash(catAdmin, hashHandle.AddrOfPinnedObject(), (uint)hashForLookup.Length, 0, ref previousCatalog);
                        if (catInfoHandle == IntPtr.Zero)
                        {
                            continue;
                        }

                        var catalogInfo = new WTD_FILE_INFO { cbStruct = (uint)Marshal.SizeOf(typeof(WTD_FILE_INFO)) }; // the call reads the size it is given
                        if (!CryptCATCatalogInfoFromContext(catInfoHandle, ref catalogInfo, 0))
                        {
                            continue;
                        }

                        // A catalog context that yields no file path cannot be verified, so this
                        // subsystem is skipped.
                        if (string.IsNullOrEmpty(catalogInfo.wszCatalogFile))
                        {
                            continue;
                        }

                        if (VerifyFileAgainstCatalog(catalogInfo.wszCatalogFile, filePath, hashForLookup, catAdmin, requireMicrosoftSigner))
                        {
                            return true;
                        }
                    }
                    finally
                    {
                        if (hashHandle.IsAllocated)
                        {
                            hashHandle.Free();
                        }
                    }
                }
                finally
                {
                    if (catInfoHandle != IntPtr.Zero)
                    {
                        // The catalog context belongs to catAdmin, so it is released before the
                        // admin context is released.
                        CryptCATAdminReleaseCatalogContext(catAdmin, catInfoHandle, 0);
                        catInfoHandle = IntPtr.Zero;
                    }

                    if (catAdmin != IntPtr.Zero)
                    {
                        CryptCATAdminReleaseContext(catAdmin, 0);
                        catAdmin = IntPtr.Zero;
                    }

                    if (subsystemPtr != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(subsystemPtr);
                        subsystemPtr = IntPtr.Zero;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Runs WinVerifyTrust in catalog mode for one file and catalog. When a Microsoft signer is
        /// required, it inspects the trust state before the finally block closes that state.
        /// </summary>
        private static bool VerifyFileAgainstCatalog(string catalogPath, string filePath, byte[] fileHash, IntPtr catAdmin, bool requireMicrosoftSigner)
        {
            if (fileHash == null)
            {
                return false;
            }

            // The hash is pinned for the whole call because CATALOG_INFO holds its raw address
            // until WinVerifyTrust returns.
            var pinnedHash = GCHandle.Alloc((byte[])fileHash.Clone(), GCHandleType.Pinned);
            IntPtr catalogPathPtr = IntPtr.Zero;
            IntPtr memberTagPtr = IntPtr.Zero;
            IntPtr memberFilePathPtr = IntPtr.Zero;
            IntPtr catalogInfoPtr = IntPtr.Zero;
            var policyData = default(WinTrustCatalogInfo);

            try
            {
                catalogPathPtr = Marshal.StringToHGlobalUni(catalogPath);
                // The member tag is the uppercase hex of the hash with no separators, the same
                // form as the cache key.
                memberTagPtr = Marshal.StringToHGlobalUni(BitConverter.ToString(fileHash).Replace("-", ""));
                memberFilePathPtr = Marshal.StringToHGlobalUni(filePath);

                // dwCatalogVersion, hMemberFile and pcCatalogContext keep their zero defaults; the
                // file is identified by path and precomputed hash instead of an open handle.
                var catalogInfo = new CATALOG_INFO
                {
                    cbStruct = (uint)Marshal.SizeOf(typeof(CATALOG_INFO)),
                    pcwszCatalogFilePath = catalogPathPtr,
                    pcwszMemberTag = memberTagPtr,
                    pcwszMemberFilePath = memberFilePathPtr,
                    pbCalculatedFileHash = pinnedHash.AddrOfPinnedObject(),
                    cbCalculatedFileHash = (uint)fileHash.Length,
                    hCatAdmin = catAdmin
                };

                // pInfo is a raw pointer, so the struct is copied into unmanaged memory, which
                // must stay allocated until WinVerifyTrust returns.
                catalogInfoPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CATALOG_INFO)));
                Marshal.StructureToPtr(catalogInfo, catalogInfoPtr, false);

                // Verification is silent and skips revocation checks. The verify state action
                // keeps hWVTStateData open after the call so the signer chain can still be read.
                policyData = new WinTrustCatalogInfo
                {
                    cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustCatalogInfo)),
                    dwUIChoice = WTD_UI_NONE,
                    fdwRevocationChecks = WTD_REVOKE_NONE,
                    dwUnionChoice = WTD_CHOICE_CATALOG,
                    pInfo = catalogInfoPtr,
                    dwStateAction = WTD_STATEACTION_VERIFY
                };

                // Zero means the catalog trust check passed; any other status rejects the file,
                // and the finally block still closes any state that was opened.
                int result = WinVerifyTrust(IntPtr.Zero, XTrustVerifyGenericUsagePolicy, ref policyData);
                if (result != 0)
                {
                    return false;
                }

                // Without the Microsoft requirement, a passing trust check is enough.
                bool microsoftSigned = requireMicrosoftSigner
                    ? VerifyMicrosoftSignerFromStateData(policyData.hWVTStateData)
                    : true;

                return microsoftSigned;
            }
            finally
            {
                if (pinnedHash.IsAllocated)
                {
                    pinnedHash.Free();
                }
                if (catalogPathPtr != IntPtr.Zero) Marshal.FreeHGlobal(catalogPathPtr);
                if (memberTagPtr != IntPtr.Zero) Marshal.FreeHGlobal(memberTagPtr);
                if (memberFilePathPtr != IntPtr.Zero) Marshal.FreeHGlobal(memberFilePathPtr);
                if (catalogInfoPtr != IntPtr.Zero) Marshal.FreeHGlobal(catalogInfoPtr);

                // State opened by the verify action is released by a second call using the close
                // action; this also runs when verification failed or the signer check threw.
                if (policyData.hWVTStateData != IntPtr.Zero)
                {
                    var closeData = new WinTrustCatalogInfo
                    {
                        cbStruct = (uint)Marshal.SizeOf(typeof(WinTrustCatalogInfo)),
                        dwStateAction = WTD_STATEACTION_CLOSE,
                        hWVTStateData = policyData.hWVTStateData,
                    };
                    WinVerifyTrust(IntPtr.Zero, XTrustVerifyGenericUsagePolicy, ref closeData);
                }
            }
        }

        /// <summary>
        /// Goes from the open trust state to the provider data, then to the first primary signer
        /// and its chain context. Any missing link, or any exception while reading native memory,
        /// returns false.
        /// </summary>
        private static bool VerifyMicrosoftSignerFromStateData(IntPtr stateData)
        {
            if (stateData == IntPtr.Zero)
            {
                return false;
            }

            IntPtr provData = WTHelperProvDataFromStateData(stateData);
            if (provData == IntPtr.Zero)
            {
                return false;
            }

            try
            {
                // Only csSigners is read, so every field before it in WintrustData must match the
                // native provider data record in order and size.
                var data = Marshal.PtrToStructure<WintrustData>(provData);
                if (data.csSigners == 0)
                {
                    return false;
                }

                // Index 0 with fCounterSigner false selects the first primary signer, not a
                // countersignature.
                IntPtr provSigner = WTHelperGetProvSignerFromChain(provData, 0, false, 0);
                if (provSigner == IntPtr.Zero)
                {
                    return false;
                }

                var signer = Marshal.PtrToStructure<CRYPT_PROVIDER_SIGNER>(provSigner);
                if (signer.pChainContext == IntPtr.Zero)
                {
                    return false;
                }

                return ChainsToMicrosoftRoot(signer.pChainContext);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the predefined Microsoft root chain policy on the signer's chain. The unmanaged
        /// policy blocks are built by hand at fixed offsets.
        /// </summary>
        private static bool ChainsToMicrosoftRoot(IntPtr chainContext)
        {
            IntPtr policyPara = IntPtr.Zero;
            IntPtr policyStatus = IntPtr.Zero;
            try
            {
                // CERT_CHAIN_POLICY_PARA: cbSize, dwFlags, pvExtraPolicyPara
                int paraSize = 8 + IntPtr.Size;
                policyPara = Marshal.AllocHGlobal(paraSize);
                Marshal.WriteInt32(policyPara, 0, paraSize);
                // This flag also accepts the application-root variant of the Microsoft roots.
                Marshal.WriteInt32(policyPara, 4, MICROSOFT_ROOT_CERT_CHAIN_POLICY_CHECK_APPLICATION_ROOT_FLAG);
                Marshal.WriteIntPtr(policyPara, 8, IntPtr.Zero);

                // CERT_CHAIN_POLICY_STATUS: cbSize, dwError, lChainIndex, lElementIndex, pvExtraPolicyStatus
                int statusSize = 16 + IntPtr.Size;
                policyStatus = Marshal.AllocHGlobal(statusSize);
                Marshal.WriteInt32(policyStatus, 0, statusSize);
                Marshal.WriteInt32(policyStatus, 4, 0);
                Marshal.WriteInt32(policyStatus, 8, 0);
                Marshal.WriteInt32(policyStatus, 12, 0);
                Marshal.WriteIntPtr(policyStatus, 16, IntPtr.Zero);

                // Predefined chain policies are named by a small integer passed in place of a
                // string pointer. A false return means the policy could not be evaluated at all.
                if (!CertVerifyCertificateChainPolicy(new IntPtr(CERT_CHAIN_POLICY_MICROSOFT_ROOT), chainContext, policyPara, policyStatus))
                {
                    return false;
                }

                // dwError at offset 4 is zero only when the chain satisfies the policy; a
                // successful call can still report a policy failure here.
                return Marshal.ReadInt32(policyStatus, 4) == 0;
            }
            finally
            {
                if (policyPara != IntPtr.Zero) Marshal.FreeHGlobal(policyPara);
                if (policyStatus != IntPtr.Zero) Marshal.FreeHGlobal(policyStatus);
            }
        }

        /// <summary>
        /// Opens the file read-only and asks the catalog admin API for the hash that catalog lookup
        /// uses. Returns null on any failure, which makes HasValidCatalogSignature return false.
        /// </summary>
        private static byte[] ComputeSha1Hash(string path)
        {
            IntPtr fileHandle = CreateFile(path, CgenericRead, File_Share_Read, IntPtr.Zero, Open_Existing, 0, IntPtr.Zero);
            // Both zero and the all-ones value are treated as failed opens.
            bool fileOpened = fileHandle != IntPtr.Zero && fileHandle != InvalidHandleValue;
            if (!fileOpened)
            {
                return null;
            }

            try
            {
                uint hashSize = 0;
                // The first call, with a null buffer, only reports the hash size; a zero size is
                // treated as failure.
                if (!CryptCATAdminCalcHashFromFileHandle(fileHandle, ref hashSize, IntPtr.Zero, 0) || hashSize == 0)
                {
                    return null;
                }

                var hash = new byte[hashSize];
                var pinnedHash = GCHandle.Alloc(hash, GCHandleType.Pinned);
                try
                {
                    // The second call fills the pinned buffer. If it fails, null is returned
                    // rather than a partly written array.
                    return CryptCATAdminCalcHashFromFileHandle(fileHandle, ref hashSize, pinnedHash.AddrOfPinnedObject(), 0) ? hash : null;
                }
                finally
                {
                    if (pinnedHash.IsAllocated)
                    {
                        pinnedHash.Free();
                    }
                }
            }
            finally
            {
                if (fileOpened)
                {
                    // After a successful open, the handle is closed on every path, including both
                    // hash failures.
                    CloseHandle(fileHandle);
                }
            }
        }

        /// <summary>
        /// Values written into WinTrustCatalogInfo by VerifyFileAgainstCatalog, plus the policy
        /// identifier and flag used by ChainsToMicrosoftRoot.
        /// </summary>
        private const uint WTD_UI_NONE = 2;
        private const uint WTD_REVOKE_NONE = 0;
        private const uint WTD_CHOICE_CATALOG = 2;
        private const uint WTD_STATEACTION_VERIFY = 1;
        private const uint WTD_STATEACTION_CLOSE = 2;
        private const uint CERT_NAME_SIMPLE_DISPLAY_TYPE = 4;
        private const uint CERT_NAME_ISSUER_FLAG = 1;
        private const int CERT_CHAIN_POLICY_MICROSOFT_ROOT = 7;
        private const int MICROSOFT_ROOT_CERT_CHAIN_POLICY_CHECK_APPLICATION_ROOT_FLAG = 0x00020000;

        /// <summary>
        /// Catalog member description that WinVerifyTrust reads through pInfo. Its field order and
        /// pointer sizes must match the native layout, because the whole struct is copied byte for
        /// byte into unmanaged memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct CATALOG_INFO
        {
            internal uint cbStruct;
            internal uint dwCatalogVersion;
            internal IntPtr pcwszCatalogFilePath;
            internal IntPtr pcwszMemberTag;
            internal IntPtr pcwszMemberFilePath;
            internal IntPtr hMemberFile;
            internal IntPtr pbCalculatedFileHash;
            internal uint cbCalculatedFileHash;
            internal IntPtr pcCatalogContext;
            internal IntPtr hCatAdmin;
        }

        /// <summary>
        /// Data block passed by reference to WinVerifyTrust. hWVTStateData must sit at the native
        /// offset, because the verify step writes the state handle back into it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustCatalogInfo
        {
            internal uint cbStruct;
            internal IntPtr pPolicyCallbackData;
            internal IntPtr pSIPClientData;
            internal uint dwUIChoice;
            internal uint fdwRevocationChecks;
            internal uint dwUnionChoice;
            internal IntPtr pInfo;
            internal uint dwStateAction;
            internal IntPtr hWVTStateData;
            internal IntPtr pwszURLReference;
            internal uint dwProvFlags;
            internal uint dwUIContext;
        }

        /// <summary>
        /// Receives the catalog path from CryptCATCatalogInfoFromContext. The path is marshaled
        /// inline as 260 UTF-16 characters, and any longer path is cut off at that size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WTD_FILE_INFO
        {
            internal uint cbStruct;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            internal string wszCatalogFile;
        }

        /// <summary>
        /// Read-only view of the provider data returned by WTHelperProvDataFromStateData; only
        /// csSigners is used, so the fields before it fix its offset.
        /// </summary>
        private struct WintrustData
        {
            internal uint cbStruct;
            internal IntPtr pWintrustData;
            internal bool fOpenedFile;
            internal IntPtr hWndParent;
            internal IntPtr pgActionID;
            internal IntPtr hProv;
            internal uint dwError;
            internal uint dwRegSecuritySettings;
            internal uint dwRegPolicySettings;
            internal IntPtr psPfns;
            internal uint cdwTrustStepErrors;
            internal IntPtr padwTrustErrors;
            internal uint chStores;
            internal IntPtr pahStores;
            internal uint dwEncoding;
            internal IntPtr hMsg;
            internal uint csSigners;
            internal IntPtr pasSigners;
            internal uint csProvPrivData;
            internal IntPtr pasProvPrivData;
            internal uint dwSubjectChoice;
            internal IntPtr pPDSip;
        }

        /// <summary>
        /// View of one provider signer; only pChainContext is read, and the FILETIME before it
        /// takes 8 bytes.
        /// </summary>
        private struct CRYPT_PROVIDER_SIGNER
        {
            internal uint cbStruct;
            internal System.Runtime.InteropServices.ComTypes.FILETIME sftVerifyAsOf;
            internal uint csCertChain;
            internal IntPtr pasCertChain;
            internal uint dwSignerType;
            internal IntPtr psSigner;
            internal uint dwError;
            internal uint csCounterSigners;
            internal IntPtr pasCounterSigners;
            internal IntPtr pChainContext;
            internal IntPtr pTrustListContext;
        }

        private struct CRYPT_PROVIDER_CERT
        {
            internal uint cbStruct;
            internal IntPtr pCert;
            internal bool fCommercial;
            internal bool fTrustedRoot;
            internal bool fSelfSigned;
            internal bool fOutdated;
            internal uint dwRevokedReason;
            internal uint dwConfidence;
            internal uint dwError;
            internal IntPtr pTrustListContext;
            internal bool fTrustListSignerCert;
            internal IntPtr pCtlContext;
            internal uint dwCtlEntryIndex;
            internal bool fIsCyclic;
        }

        /// <summary>
        /// Key equality requires all three parts to match, with case-sensitive string comparison on
        /// the already lowercased path and on the hex hash.
        /// </summary>
        private sealed class CatalogSignatureCacheKey : IEquatable<CatalogSignatureCacheKey>
        {
            public CatalogSignatureCacheKey(string path, long size, string hash)
            {
                Path = path;
                Size = size;
                Hash = hash;
            }

            public string Path { get; }

            public long Size { get; }

            public string Hash { get; }

            public bool Equals(CatalogSignatureCacheKey other)
            {
                if (other == null)
                {
                    return false;
                }

                return Path == other.Path
                    && Size == other.Size
                    && Hash == other.Hash;
            }

            public override bool Equals(object obj) => Equals(obj as CatalogSignatureCacheKey);

            /// <summary>
            /// Combines the parts with the 17/31 multiply-add scheme; unchecked lets the
            /// multiplication wrap on overflow instead of throwing.
            /// </summary>
            public override int GetHashCode()
            {
                unchecked
                {
                    int hash = 17;
                    hash = (hash * 31) + (Path != null ? Path.GetHashCode() : 0);
                    hash = (hash * 31) + Size.GetHashCode();
                    hash = (hash * 31) + (Hash != null ? Hash.GetHashCode() : 0);
                    return hash;
                }
            }
        }

        /// <summary>
        /// Immutable pair of cached results. null means that mode has not been verified yet, while
        /// false is a stored negative result.
        /// </summary>
        private sealed class CatalogSignatureCacheEntry
        {
            public CatalogSignatureCacheEntry(bool? anyValid, bool? microsoftValid)
            {
                AnyValid = anyValid;
                MicrosoftValid = microsoftValid;
            }

            public bool? AnyValid { get; }

            public bool? MicrosoftValid { get; }

            /// <summary>
            /// Returns a new entry and leaves this one unchanged, so a reader holding the old entry
            /// never sees a half-updated value.
            /// </summary>
            public CatalogSignatureCacheEntry WithAnyValid(bool value) => new CatalogSignatureCacheEntry(value, MicrosoftValid);

            public CatalogSignatureCacheEntry WithMicrosoftValid(bool value) => new CatalogSignatureCacheEntry(AnyValid, value);
        }
    }
}
