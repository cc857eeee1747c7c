using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace CyberLock.InstallerDetector
{
    internal class MagicNumberSignature : Signature
    {
        private readonly int offset;
        private readonly int magicNumber;

        internal MagicNumberSignature(int offset, int magicNumber)
        {
            if (offset < 0)
            {
                throw new ArgumentOutOfRangeException("offset");
            }
            this.offset = offset;
            this.magicNumber = magicNumber;
        }

        internal override bool IsMatch(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }
            if (bytes.Length - 4 < offset)
            {
                return false;
            }
            return BitConverter.ToInt32(bytes, offset) == magicNumber;
        }
    }

    internal abstract class Signature
    {
        internal abstract bool IsMatch(byte[] bytes);

        protected Signature()
        {
        }
    }

    internal sealed class SignatureCollection
    {
        private readonly List<Signature> signatures;

        public SignatureCollection()
        {
            signatures = new List<Signature>();
        }

        internal void Add(Signature signature)
        {
            signatures.Add(signature);
        }

        internal bool IsAnyMatch(byte[] data)
        {
            return signatures.Any((Signature x) => x.IsMatch(data));
        }
    }
}

internal class EmbeddedResourceResolver
{
    private static Assembly resourceAssembly;
    private static string[] resourceNames;

    private static Assembly ResolveResource(object sender, ResolveEventArgs args)
    {
        if (resourceNames == null)
        {
            Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("l");
            if (manifestResourceStream != null)
            {
                Stream stream = new DeflateStream(new CryptoStream(manifestResourceStream, new DESCryptoServiceProvider().CreateDecryptor(BitConverter.GetBytes(10296652635769377120uL), BitConverter.GetBytes(13191786917345608354uL)), CryptoStreamMode.Read), CompressionMode.Decompress);
                MemoryStream memoryStream = new MemoryStream();
                stream.CopyTo(memoryStream);
                resourceAssembly = Assembly.Load(memoryStream.ToArray());
                resourceNames = resourceAssembly.GetManifestResourceNames();
            }
        }
        if (resourceNames != null && Assembly.GetExecutingAssembly() == args.RequestingAssembly)
        {
            for (int i = 0; i < resourceNames.Length; i++)
            {
                if (resourceNames[i] == args.Name)
                {
                    return resourceAssembly;
                }
            }
        }
        return null;
    }

    internal static void Register()
    {
        AppDomain.CurrentDomain.ResourceResolve += ResolveResource;
    }
}

namespace CyberLock
{
    internal enum WinTrustDataUIContext : uint
    {
        Execute = 0x00000000,
        Install = 0x00000001
    }

    internal enum WinVerifyTrustResult : uint
    {
        Success = 0x00000000,
        ProviderUnknown = 0x800B0001, //Trust provider is not recognized on this system
        ActionUnknown = 0x800B0002, //Trust provider does not support the specified action
        SubjectFormUnknown = 0x800B0003, //Trust provider does not support the form specified for the subject
        SubjectNotTrusted = 0x800B0004, //Subject failed the specified verification action
        FileNotSigned = 0x800B0100, //MSI API Package Digital Signature Not Found
        SubjectExplicitlyDistrusted = 0x800B0111, //Subject explicitly not trusted
        SignatureOrFileCorrupt = 0x80096010, //File is most likely corrupt //MSI API Signature verification failed
        SubjectCertExpired = 0x800B0101, //Certificate has expired or is not currently valid
        SubjectCertificateRevoked = 0x800B010C, //Certificate was explicitly revoked by its issuer. Under Vista and Server 2008, if you're not connected to the network, WinVerifyTrust can return this value instead of CERT_E_REVOCATION_FAILURE
        UntrustedRoot = 0x800B0109, //root is not trusted by the trust provider
    }

    internal enum WinTrustDataChoice : uint
    {
        File = 0x00000001,
        Catalog = 0x00000002,
        Blob = 0x00000003,
        Signer = 0x00000004,
        Certificate = 0x00000005
    }

    internal enum WinTrustDataStateAction : uint
    {
        Ignore = 0x00000000,
        Verify = 0x00000001,
        Close = 0x00000002,
        AutoCache = 0x00000003,
        AutoCacheFlush = 0x00000004
    }

    internal enum WinTrustDataUIChoice : uint
    {
        All = 0x00000001,
        None = 0x00000002,
        NoBad = 0x00000003,
        NoGood = 0x00000004
    }

    internal enum WinTrustDataRevocationChecks : uint
    {
        None = 0x00000000,
        WholeChain = 0x00000001
    }

    [Flags]
    internal enum WinTrustDataProvFlags : uint
    {
        UseIe4TrustFlag = 0x00000001,
        NoIe4ChainFlag = 0x00000002,
        NoPolicyUsageFlag = 0x00000004,
        RevocationCheckNone = 0x00000010,
        RevocationCheckEndCert = 0x00000020,
        RevocationCheckChain = 0x00000040,
        RevocationCheckChainExcludeRoot = 0x00000080,
        SaferFlag = 0x00000100,
        HashOnlyFlag = 0x00000200,
        UseDefaultOsverCheck = 0x00000400,
        LifetimeSigningFlag = 0x00000800,
        CacheOnlyUrlRetrieval = 0x00001000,
        DisableMD2andMD4 = 0x00002000
    }

    [System.Runtime.Serialization.DataContractAttribute]
    internal enum VSMode : int
    {
        [System.Runtime.Serialization.EnumMember]
        Expired = -1,
        [System.Runtime.Serialization.EnumMember]
        DisableProtection,
        [System.Runtime.Serialization.EnumMember]
        Training,
        [System.Runtime.Serialization.EnumMember]
        SmartOFF,
        [System.Runtime.Serialization.EnumMember]
        SmartON,
        [System.Runtime.Serialization.EnumMember]
        AlwaysOFF,
        [System.Runtime.Serialization.EnumMember]
        AlwaysON,
        [System.Runtime.Serialization.EnumMember]
        AutoPilot
    }

    internal enum AuthorizationState : byte
    {
        Unresolved = 0,
        ProvisionalAllow = 1,
        ProvisionalBlock = 2,
        PolicyBlock = 3,
        RequiresApproval = 4,
        FinalAllow = 5,
        FinalBlock = 6
    }

    internal enum DecisionReason : byte
    {
        LegacyEvaluation = 0,
        ModeBypass = 1,
        PolicyRestriction = 2,
        ApprovalPending = 3,
        ApprovalResult = 4,
        ExceptionFallback = 5
    }

    internal enum DataType
    {
        String,
        Integer,
        Boolean,
        DateTime,
        Double
    }

    namespace CyberLockService
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name = "ProcessIdentityKind", Namespace = "urn:cyberlock:execution-identity:v1")]
        public enum ProcessIdentityKind
        {
            [System.Runtime.Serialization.EnumMember]
            Unknown = 0,
            [System.Runtime.Serialization.EnumMember]
            InteractiveUser = 1,
            [System.Runtime.Serialization.EnumMember]
            SystemIdentity = 2,
            [System.Runtime.Serialization.EnumMember]
            OtherExecutionIdentity = 3
        }
    }
}
