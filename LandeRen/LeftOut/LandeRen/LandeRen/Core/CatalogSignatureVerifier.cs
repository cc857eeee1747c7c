/*
 * Decides whether a file on disk is vouched for by a signed Windows system catalog, and optionally
 * whether the signer's certificate names match a fixed text. The public entry point rejects
 * missing files and files with a readable embedded signer certificate. It then hashes the file
 * with the catalog admin API and consults a process-wide cache keyed by path, size and hash. On a
 * cache miss it walks catalog admin contexts, finds a catalog that lists the hash, runs
 * WinVerifyTrust against that catalog member, and for the signer check inspects the first signer's
 * certificate names. Results are stored in the cache, one slot for each mode.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace LandeRen
{
    /// <summary>
    /// Every native handle and unmanaged buffer it obtains is released in a finally block. The only
    /// state shared between calls is the thread-safe result cache and a per-thread name buffer.
    /// </summary>
    internal static class CatalogSignatureVerifier
    {
        /// <summary>
        /// Mirrors the native catalog-member record passed through WINTRUST_DATA.pInfo. The field
        /// order and types must match the native layout, because it is copied into unmanaged memory
        /// with Marshal.StructureToPtr.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_CATALOG_INFO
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
        /// Its cbStruct is set from Marshal.SizeOf so the native side can tell which layout it was
        /// given. hWVTStateData is written back by a verify call and must later be closed with a
        /// second call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_DATA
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
        /// The catalog path is marshaled as an inline fixed buffer of 260 UTF-16 characters. A
        /// longer path would be cut off at that size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct CATALOG_INFO
        {
            internal uint cbStruct;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            internal string wszCatalogFile;
        }

        /// <summary>
        /// Read-only view of the provider data returned for verify state. The bool fields marshal
        /// as 4-byte Win32 BOOLs by default, which keeps the later offsets, such as csSigners,
        /// aligned with the native layout.
        /// </summary>
        private struct CRYPT_PROVIDER_DATA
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

        private struct CRYPT_PROVIDER_SGNR
        {
            internal uint cbStruct;
            internal System.Runtime.InteropServices.ComTypes.FILETIME sftVerifyAsOf;
            internal uint csCertChain;
            internal IntPtr pasCertChain;
            internal uint dwSignerType;
            internal IntPtr pChainContext;
            internal uint dwError;
            internal uint csCounterSigners;
            internal IntPtr pasCounterSigners;
            internal IntPtr pTrustListContext;
            internal IntPtr psSigner;
        }

        /// <summary>
        /// Only pCert is read from this view. The preceding fields must keep their native sizes so
        /// that it lands at the right offset.
        /// </summary>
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
        /// Immutable cache key. Two files hit the same cache entry only when their lowercased path,
        /// their byte length and their hex hash text all match, so a file that is rewritten in
        /// place gets a new key.
        /// </summary>
        private sealed class CacheKey : IEquatable<CacheKey>
        {
            private readonly string _path;

            private readonly long _size;

            private readonly string _hash;

            public string Path
            {
                get
                {
                    return _path;
                }
            }

            public long Size
            {
                get
                {
                    return _size;
                }
            }

            public string Hash
            {
                get
                {
                    return _hash;
                }
            }

            public CacheKey(string path, long size, string hash)
            {
                this._path = path;
                this._size = size;
                this._hash = hash;
            }

            /// <summary>
            /// Equality is ordinal and case-sensitive on both strings. Case-insensitivity for the
            /// path comes from lowercasing it before the key is built.
            /// </summary>
            public bool Equals(CacheKey other)
            {
                if (other == null)
                {
                    return false;
                }

                return string.Equals(Path, other.Path) && Size.Equals(other.Size) && string.Equals(Hash, other.Hash);
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as CacheKey);
            }

            /// <summary>
            /// Standard 17/31 combination, with null strings counted as 0. For example, with a null
            /// path and hash and a size of 0, it yields (527 + 0) * 31 * 31 + 0, since the hash
            /// code of a long 0 is 0.
            /// </summary>
            public override int GetHashCode()
            {
                return ((unchecked(17 * 31) + (Path != null ? Path.GetHashCode() : 0)) * 31 + Size.GetHashCode()) * 31 + (Hash != null ? Hash.GetHashCode() : 0);
            }
        }

        /// <summary>
        /// Holds one nullable result for each check mode. A null slot means that mode has not been
        /// computed yet for this key.
        /// </summary>
        private sealed class CacheEntry
        {
            private readonly bool? _anyValid;

            private readonly bool? _microsoftValid;

            public bool? AnyValid
            {
                get
                {
                    return _anyValid;
                }
            }

            public bool? MicrosoftValid
            {
                get
                {
                    return _microsoftValid;
                }
            }

            public CacheEntry(bool? anyValid, bool? microsoftValid)
            {
                this._anyValid = anyValid;
                this._microsoftValid = microsoftValid;
            }

            /// <summary>
            /// Both With methods return a new entry and never mutate the existing one. This keeps
            /// entries safe to share across threads inside the ConcurrentDictionary.
            /// </summary>
            public CacheEntry WithAnyValid(bool value)
            {
                return new CacheEntry(value, MicrosoftValid);
            }

            public CacheEntry WithMicrosoftValid(bool value)
            {
                return new CacheEntry(AnyValid, value);
            }
        }

        /// <summary>
        /// These named values match the numeric literals used further down. For example, dwUIChoice
        /// 2 is WTD_UI_NONE, dwUnionChoice 2 is WTD_CHOICE_CATALOG, and state actions 1 and 2 are
        /// VERIFY and CLOSE.
        /// </summary>
        private const uint WTD_REVOKE_NONE = 0;

        private const uint WTD_CHOICE_CATALOG = 2;

        private const uint WTD_UI_NONE = 2;

        private const uint WTD_STATEACTION_VERIFY = 1;

        private const uint WTD_STATEACTION_CLOSE = 2;

        /// <summary>
        /// Both GUIDs are assigned in the static constructor from FA.JM2 results. s_policyGuid is
        /// the action ID passed to each WinVerifyTrust call, and s_driverActionGuid is the first
        /// subsystem tried when acquiring a catalog admin context.
        /// </summary>
        private static readonly Guid s_policyGuid;

        private static readonly Guid s_driverActionGuid;

        private const uint CERT_NAME_ISSUER_FLAG = 1;

        private const uint CERT_NAME_SIMPLE_DISPLAY_TYPE = 4;

        private const uint GENERIC_READ = 0x80000000;

        private const uint FILE_SHARE_READ = 1;

        private const uint OPEN_EXISTING = 3;

        private static readonly IntPtr INVALID_HANDLE_VALUE;

        /// <summary>
        /// Process-wide memo of verification results, shared by all threads, with no eviction.
        /// </summary>
        private static readonly ConcurrentDictionary<CacheKey, CacheEntry> _validationCache;

        /// <summary>
        /// Per-thread buffer for certificate names. It lets concurrent callers reuse a
        /// StringBuilder without sharing one between threads.
        /// </summary>
        private static readonly ThreadLocal<StringBuilder> t_certNameBuilder;

        /// <summary>
        /// Returns 0 when the subject is trusted under the given action. Any other value is treated
        /// as not verified.
        /// </summary>
        [DllImport("wintrust.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, ref WINTRUST_DATA pWTD);

        [DllImport("wintrust.dll", SetLastError = true)]
        private static extern IntPtr WTHelperProvDataFromStateData(IntPtr hStateData);

        [DllImport("wintrust.dll", SetLastError = true)]
        private static extern IntPtr WTHelperGetProvSignerFromChain(IntPtr pProvData, uint idxSigner, bool fCounterSigner, uint idxCounterSigner);

        [DllImport("wintrust.dll", SetLastError = true)]
        private static extern IntPtr WTHelperGetProvCertFromChain(IntPtr pProvSigner, uint idxCert);

        [DllImport("crypt32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool CertGetNameString(IntPtr pCertContext, uint dwType, uint dwFlags, IntPtr pvTypePara, StringBuilder pszNameString, uint cchNameString);

        [DllImport("wintrust.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool CryptCATAdminAcquireContext(out IntPtr phCatAdmin, IntPtr pgSubsystem, uint dwFlags);

        [DllImport("wintrust.dll", SetLastError = true)]
        private static extern bool CryptCATAdminReleaseContext(IntPtr hCatAdmin, uint dwFlags);

        /// <summary>
        /// phPrevCatInfo is the enumeration cursor. The code passes zero and therefore only ever
        /// looks at the first catalog that contains the hash.
        /// </summary>
        [DllImport("wintrust.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr CryptCATAdminEnumCatalogFromHash(IntPtr hCatAdmin, IntPtr pbHash, uint cbHash, uint dwFlags, ref IntPtr phPrevCatInfo);

        [DllImport("wintrust.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool CryptCATCatalogInfoFromContext(IntPtr hCatInfo, out CATALOG_INFO pCatInfo, uint dwFlags);

        [DllImport("wintrust.dll", SetLastError = true)]
        private static extern bool CryptCATAdminReleaseCatalogContext(IntPtr hCatAdmin, IntPtr hCatInfo, uint dwFlags);

        /// <summary>
        /// Follows the usual two-call pattern: a call with a null buffer reports the required size
        /// in pcbHash, and a second call fills the buffer.
        /// </summary>
        [DllImport("wintrust.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool CryptCATAdminCalcHashFromFileHandle(IntPtr hFile, ref uint pcbHash, IntPtr pbHash, uint dwFlags);

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        /// <summary>
        /// Returns false for a null, empty or missing path. requireMicrosoftSigner selects which of
        /// the two cached results is read and written. Any failure to hash the file yields false
        /// and is not cached.
        /// </summary>
        public static bool HasValidCatalogSignature(string filePath, bool requireMicrosoftSigner = false)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return false;
            }

            // CreateFromSignedFile throws when no embedded signer certificate can be read. Only
            // that exception path continues to the catalog lookup. A file whose certificate loads
            // returns false here.
            try
            {
                X509Certificate.CreateFromSignedFile(filePath);
                return false;
            }
            catch
            {
                // No embedded signature; fall back to the system catalogs.
            }

            FileInfo fileInfo = new FileInfo(filePath);
            long length = fileInfo.Length;
            // The path is lowercased so that differently cased spellings of the same path share
            // one cache entry.
            string text = filePath.ToLowerInvariant();
            // The file is hashed before the cache lookup because the hash is part of the key. A
            // cache hit therefore still costs one full read of the file, but it skips the trust
            // calls.
            byte[] array = HashFile(filePath);
            if (array == null)
            {
                return false;
            }

            // The hash bytes become hex text via BitConverter.ToString, with every occurrence of
            // the FA.JM2 result removed.
            string text2 = BitConverter.ToString(array).Replace(FA.JM2(-763565863), string.Empty);
            CacheKey key = new CacheKey(text, length, text2);
            // A hit only counts when the slot for the requested mode is set. For example, an entry
            // of (true, null) answers a plain call but not a signer-required call.
            if (_validationCache.TryGetValue(key, out CacheEntry value))
            {
                bool? flag2 = requireMicrosoftSigner ? value.MicrosoftValid : value.AnyValid;
                if (flag2.HasValue)
                {
                    return flag2.Value;
                }
            }

            // Goes to the private overload with the already computed hash, so the file is not read
            // a second time.
            bool flag = HasValidCatalogSignature(filePath, requireMicrosoftSigner, array);
            // Fills in only the slot for the current mode and keeps the other one. For example, an
            // existing (true, null) becomes (true, false) after a signer-required call computes
            // false. If two threads race, the last writer's value stays in the slot.
            _validationCache.AddOrUpdate(key, (CacheKey k) => requireMicrosoftSigner ? new CacheEntry(null, flag) : new CacheEntry(flag, null), (CacheKey k, CacheEntry existing) => requireMicrosoftSigner ? existing.WithMicrosoftValid(flag) : existing.WithAnyValid(flag));
            return flag;
        }

        /// <summary>
        /// Tries two catalog admin contexts in order: one for s_driverActionGuid, then one with a
        /// null subsystem pointer, which is used for Guid.Empty. It returns true on the first
        /// context whose catalog verifies, and false if neither does.
        /// </summary>
        private static bool HasValidCatalogSignature(string filePath, bool requireMicrosoftSigner, byte[] precomputedHash)
        {
            IntPtr hCatAdmin = IntPtr.Zero;
            IntPtr pgSubsystem = IntPtr.Zero;
            IntPtr intPtr = IntPtr.Zero;
            // Each continue inside the try still runs the finally block. This releases that
            // iteration's catalog context, admin context, GUID buffer and pin before the next GUID
            // is tried.
            foreach (Guid guid in new Guid[]
            {
            CatalogSignatureVerifier.s_driverActionGuid,
            Guid.Empty
            })
            {
                GCHandle gchandle = default(GCHandle);
                try
                {
                    // The GUID is copied into unmanaged memory because the native call takes a
                    // pointer. For Guid.Empty, pgSubsystem stays zero and the native call gets a
                    // null pointer.
                    if (guid != Guid.Empty)
                    {
                        pgSubsystem = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
                        Marshal.StructureToPtr(guid, pgSubsystem, false);
                    }

                    if (!CatalogSignatureVerifier.CryptCATAdminAcquireContext(out hCatAdmin, pgSubsystem, 0U))
                    {
                        continue;
                    }

                    // Pins a clone of the hash so the native API gets a stable address. The pin is
                    // freed in the finally block, and the clone also keeps the caller's array from
                    // being handed to native code.
                    byte[] array = (byte[])precomputedHash.Clone();
                    gchandle = GCHandle.Alloc(array, GCHandleType.Pinned);
                    IntPtr prevCatInfo = IntPtr.Zero;
                    // Starts enumeration with a zero cursor, which returns the first catalog in
                    // this context whose entries include this hash. Zero means no such catalog was
                    // found.
                    intPtr = CatalogSignatureVerifier.CryptCATAdminEnumCatalogFromHash(hCatAdmin, gchandle.AddrOfPinnedObject(), (uint)array.Length, 0U, ref prevCatInfo);
                    if (intPtr == IntPtr.Zero)
                    {
                        continue;
                    }

                    CatalogSignatureVerifier.CATALOG_INFO aa;
                    if (!CatalogSignatureVerifier.CryptCATCatalogInfoFromContext(intPtr, out aa, 0U))
                    {
                        continue;
                    }

                    // An empty catalog path cannot be verified, so the next context is tried
                    // instead.
                    if (string.IsNullOrEmpty(aa.wszCatalogFile))
                    {
                        continue;
                    }

                    // Verification happens while hCatAdmin is still open, because that handle is
                    // stored in the catalog info passed to WinVerifyTrust.
                    if (CatalogSignatureVerifier.HasValidCatalogSignature(aa.wszCatalogFile, filePath, array, hCatAdmin, requireMicrosoftSigner))
                    {
                        return true;
                    }
                }
                finally
                {
                    // Resources are released in roughly the reverse order of acquisition. The
                    // catalog context must be released through its admin context before that admin
                    // context is released. Each handle is also zeroed so the next iteration starts
                    // clean.
                    if (gchandle.IsAllocated)
                    {
                        gchandle.Free();
                    }

                    if (intPtr != IntPtr.Zero)
                    {
                        CatalogSignatureVerifier.CryptCATAdminReleaseCatalogContext(hCatAdmin, intPtr, 0U);
                        intPtr = IntPtr.Zero;
                    }

                    if (hCatAdmin != IntPtr.Zero)
                    {
                        CatalogSignatureVerifier.CryptCATAdminReleaseContext(hCatAdmin, 0U);
                        hCatAdmin = IntPtr.Zero;
                    }

                    if (pgSubsystem != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(pgSubsystem);
                        pgSubsystem = IntPtr.Zero;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a catalog-member trust request for this file and runs a verify call. It returns
        /// true on success, or defers to HasMicrosoftSigner when a signer match is required. It
        /// returns false for a null hash or a failed verify.
        /// </summary>
        private static bool HasValidCatalogSignature(string catalogPath, string filePath, byte[] hash, IntPtr hCatAdmin, bool requireMicrosoftSigner)
        {
            if (hash == null)
            {
                return false;
            }

            // Pins its own clone of the hash for the duration of this call.
            byte[] array = (byte[])hash.Clone();
            GCHandle gchandle = GCHandle.Alloc(array, GCHandleType.Pinned);
            IntPtr intPtr = IntPtr.Zero;
            IntPtr intPtr2 = IntPtr.Zero;
            IntPtr intPtr3 = IntPtr.Zero;
            IntPtr intPtr4 = IntPtr.Zero;
            WINTRUST_DATA pWTD = default(WINTRUST_DATA);
            try
            {
                intPtr = Marshal.StringToHGlobalUni(catalogPath);
                // The member tag is the hex text of the hash with the FA.JM2 result removed, built
                // the same way as the cache key's hash text.
                intPtr2 = Marshal.StringToHGlobalUni(BitConverter.ToString(array).Replace(FA.JM2(-763565858), string.Empty));
                intPtr3 = Marshal.StringToHGlobalUni(filePath);
                intPtr4 = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_CATALOG_INFO)));
                WINTRUST_CATALOG_INFO w = default(WINTRUST_CATALOG_INFO);
                // The struct is built on the stack, given its own size in cbStruct, and copied
                // into intPtr4. WINTRUST_DATA.pInfo must point at unmanaged memory, not at a
                // managed struct.
                w.cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_CATALOG_INFO));
                w.pcwszCatalogFilePath = intPtr;
                w.pcwszMemberTag = intPtr2;
                w.pcwszMemberFilePath = intPtr3;
                w.pbCalculatedFileHash = gchandle.AddrOfPinnedObject();
                w.cbCalculatedFileHash = (uint)array.Length;
                w.hCatAdmin = hCatAdmin;
                Marshal.StructureToPtr(w, intPtr4, false);
                WINTRUST_DATA z = default(WINTRUST_DATA);
                z.cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA));
                // Sets no UI, no revocation checking, catalog union choice and a VERIFY state
                // action. The VERIFY action makes WinVerifyTrust leave state data in
                // hWVTStateData, which is both read and closed below.
                z.dwUIChoice = 2U;
                z.fdwRevocationChecks = 0U;
                z.dwUnionChoice = 2U;
                z.pInfo = intPtr4;
                z.dwStateAction = 1U;
                pWTD = z;
                // pWTD is passed by ref, so hWVTStateData comes back in it. The finally block
                // closes that state using the same copy.
                if (CatalogSignatureVerifier.WinVerifyTrust(IntPtr.Zero, CatalogSignatureVerifier.s_policyGuid, ref pWTD) == 0)
                {
                    if (!requireMicrosoftSigner)
                    {
                        return true;
                    }

                    // Reads the signer from the state data before the finally block closes it.
                    // After the close, the provider data pointer would no longer be usable.
                    return CatalogSignatureVerifier.HasMicrosoftSigner(pWTD.hWVTStateData);
                }
            }
            finally
            {
                if (gchandle.IsAllocated)
                {
                    gchandle.Free();
                }

                if (intPtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(intPtr);
                }

                if (intPtr2 != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(intPtr2);
                }

                if (intPtr3 != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(intPtr3);
                }

                if (intPtr4 != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(intPtr4);
                }

                // A second WinVerifyTrust call with the CLOSE action and the same policy GUID
                // frees the state left by the verify call. This runs whether verification
                // succeeded, failed or threw.
                if (pWTD.hWVTStateData != IntPtr.Zero)
                {
                    WINTRUST_DATA pWTD2 = new WINTRUST_DATA
                    {
                        cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA)),
                        dwStateAction = 2U,
                        hWVTStateData = pWTD.hWVTStateData
                    };
                    CatalogSignatureVerifier.WinVerifyTrust(IntPtr.Zero, CatalogSignatureVerifier.s_policyGuid, ref pWTD2);
                }
            }

            return false;
        }

        /// <summary>
        /// Inspects only signer 0 and certificate 0 of its chain. It returns true when either the
        /// certificate's simple display name or its issuer's simple display name contains the
        /// corresponding FA.JM2 text, compared case-insensitively. Any missing pointer or exception
        /// yields false.
        /// </summary>
        private static bool HasMicrosoftSigner(IntPtr stateData)
        {
            if (stateData == IntPtr.Zero)
            {
                return false;
            }

            IntPtr pProvData = CatalogSignatureVerifier.WTHelperProvDataFromStateData(stateData);
            if (pProvData == IntPtr.Zero)
            {
                return false;
            }

            try
            {
                // The marshaled copy is used only to check csSigners, so a state with no signers
                // returns false before the helper lookups run.
                CatalogSignatureVerifier.CRYPT_PROVIDER_DATA ab = Marshal.PtrToStructure<CRYPT_PROVIDER_DATA>(pProvData);
                if (ab.csSigners == 0U)
                {
                    return false;
                }

                // Index 0 selects the first primary signer, not a counter-signer.
                IntPtr pProvSigner = CatalogSignatureVerifier.WTHelperGetProvSignerFromChain(pProvData, 0U, false, 0U);
                if (pProvSigner == IntPtr.Zero)
                {
                    return false;
                }

                // Certificate 0 in a signer's chain is the signing certificate itself, not its
                // issuer.
                IntPtr pChainContext = CatalogSignatureVerifier.WTHelperGetProvCertFromChain(pProvSigner, 0U);
                if (pChainContext == IntPtr.Zero)
                {
                    return false;
                }

                CatalogSignatureVerifier.CRYPT_PROVIDER_CERT ad = Marshal.PtrToStructure<CRYPT_PROVIDER_CERT>(pChainContext);
                if (ad.pCert == IntPtr.Zero)
                {
                    return false;
                }

                // The ThreadLocal factory already supplies a buffer, and the null check only
                // covers a cleared slot. Clear is needed because the buffer keeps text from
                // earlier calls on this thread.
                StringBuilder stringBuilder = CatalogSignatureVerifier.t_certNameBuilder.Value;
                if (stringBuilder == null)
                {
                    stringBuilder = new StringBuilder(256);
                    CatalogSignatureVerifier.t_certNameBuilder.Value = stringBuilder;
                }

                stringBuilder.Clear();
                // Type 4 is CERT_NAME_SIMPLE_DISPLAY_TYPE with flags 0, which gives the subject's
                // name. A failed call or no match falls through to the issuer check.
                if (CatalogSignatureVerifier.CertGetNameString(ad.pCert, 4U, 0U, IntPtr.Zero, stringBuilder, 256U) && stringBuilder.ToString().IndexOf(FA.JM2(-763565841), StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }

                stringBuilder.Clear();
                // Flag 1 is CERT_NAME_ISSUER_FLAG, so the same display-name lookup now returns the
                // issuer's name.
                if (!CatalogSignatureVerifier.CertGetNameString(ad.pCert, 4U, 1U, IntPtr.Zero, stringBuilder, 256U))
                {
                    return false;
                }

                return stringBuilder.ToString().IndexOf(FA.JM2(-763565843), StringComparison.OrdinalIgnoreCase) >= 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the catalog hash of the file, or null if the file cannot be opened or hashed. It
        /// never returns an empty array, because a reported size of 0 is turned into null.
        /// </summary>
        private static byte[] HashFile(string filePath)
        {
            // The arguments are GENERIC_READ (2147483648, that is 0x80000000), FILE_SHARE_READ (1)
            // and OPEN_EXISTING (3). Other readers may share the file, but writers are excluded
            // while it is hashed.
            IntPtr intPtr = CatalogSignatureVerifier.CreateFile(filePath, 2147483648U, 1U, IntPtr.Zero, 3U, 0U, IntPtr.Zero);
            bool flag = intPtr != IntPtr.Zero && intPtr != CatalogSignatureVerifier.INVALID_HANDLE_VALUE;
            if (!flag)
            {
                return null;
            }

            try
            {
                uint hashSize = 0U;
                // The size-only call fails or reports 0 when the file cannot be hashed, and then
                // null is returned.
                if (!CatalogSignatureVerifier.CryptCATAdminCalcHashFromFileHandle(intPtr, ref hashSize, IntPtr.Zero, 0U) || hashSize == 0U)
                {
                    return null;
                }

                byte[] hash = new byte[(int)hashSize];
                GCHandle gchandle = GCHandle.Alloc(hash, GCHandleType.Pinned);
                try
                {
                    // The second call writes into the pinned array and updates hashSize. The whole
                    // array is returned, sized from the first call.
                    return CatalogSignatureVerifier.CryptCATAdminCalcHashFromFileHandle(intPtr, ref hashSize, gchandle.AddrOfPinnedObject(), 0U) ? hash : null;
                }
                finally
                {
                    if (gchandle.IsAllocated)
                    {
                        gchandle.Free();
                    }
                }
            }
            finally
            {
                // The handle is closed only when it was valid, and this happens on every return
                // path after the open.
                if (flag)
                {
                    CatalogSignatureVerifier.CloseHandle(intPtr);
                }
            }
        }

        /// <summary>
        /// Runs once before first use. It builds both GUIDs from FA.JM2 text, so a malformed value
        /// would make Guid's constructor throw and fail the type initializer.
        /// </summary>
        static CatalogSignatureVerifier()
        {
            CatalogSignatureVerifier.s_policyGuid = new Guid(FA.JM2(-763565789));
            CatalogSignatureVerifier.s_driverActionGuid = new Guid(FA.JM2(-763565782));
            CatalogSignatureVerifier.INVALID_HANDLE_VALUE = new IntPtr(-1);
            CatalogSignatureVerifier._validationCache = new ConcurrentDictionary<CacheKey, CacheEntry>();
            // Each thread gets its own 256-character buffer, which matches the 256 passed as
            // cchNameString to CertGetNameString.
            CatalogSignatureVerifier.t_certNameBuilder = new ThreadLocal<StringBuilder>(() => new StringBuilder(256));
        }
    }
}
