using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace CyberLock
{
#region WinVerifyTrust-Struktur

    [StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
    internal class WinTrustData
    {
		// http://msdn.microsoft.com/de-de/library/ms901671.aspx

        private uint cbStruct;
        private IntPtr pPolicyCallbackData;
        private IntPtr pSIPClientData;
        private WinTrustDataUIChoice dwUIChoice; 
        private WinTrustDataRevocationChecks fdwRevocationChecks;
        private WinTrustDataChoice dwUnionChoice;
        private IntPtr pFile;
        private WinTrustDataStateAction dwStateAction;
        private IntPtr hWVTStateData;
        private string pwszURLReference;
        private WinTrustDataProvFlags dwProvFlags;
        private WinTrustDataUIContext dwUIContext;

        internal WinTrustData( WinTrustFileInfo _fileInfo )
        {
            cbStruct = (uint)Marshal.SizeOf( typeof( WinTrustData ) );
            pPolicyCallbackData = IntPtr.Zero;
            pSIPClientData = IntPtr.Zero;
            dwUIChoice = WinTrustDataUIChoice.None;
            fdwRevocationChecks = WinTrustDataRevocationChecks.WholeChain;
            dwUnionChoice = WinTrustDataChoice.File;
            hWVTStateData = IntPtr.Zero;
            dwProvFlags = WinTrustDataProvFlags.RevocationCheckChainExcludeRoot;

            if (Environment.OSVersion.Version.Major > 6 ||
                (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor > 1) ||
                (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1 &&
                 !String.IsNullOrEmpty( Environment.OSVersion.ServicePack )))
            {
                dwProvFlags |= WinTrustDataProvFlags.DisableMD2andMD4;
            }

            WinTrustFileInfo wtfiData = _fileInfo;

            pFile = Marshal.AllocCoTaskMem( Marshal.SizeOf( typeof( WinTrustFileInfo ) ) );
            Marshal.StructureToPtr( wtfiData, pFile, false );
        }

        public void Dispose()
        {
			if (pFile != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem( pFile );
                pFile = IntPtr.Zero;
            }
        }
    }

#endregion

internal sealed class ValidateDigitalSignature
{
	private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
	private const string WINTRUST_ACTION_GENERIC_VERIFY_V2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

	[DllImport( "wintrust.dll", EntryPoint = "WinVerifyTrust", ExactSpelling = true, CharSet = CharSet.Unicode )]
	private static extern WinVerifyTrustResult WinVerifyTrust( [In] IntPtr hwnd, [In, MarshalAs( UnmanagedType.LPStruct )] Guid pgActionID, [In] WinTrustData pWVTData );

    private ValidateDigitalSignature()
    {
    }

    internal static string IsTrusted( string fileName )
	{
		WinVerifyTrustResult lStatus;
		string               rc = "";

		WinTrustFileInfo _WinTrustFileInfo = null;
		WinTrustData     _WinTrustData       = null;

		try
		{
			Guid actionGenericVerifyV2 = new Guid( bb.afg( "", 7 ) );

			_WinTrustFileInfo = new WinTrustFileInfo( fileName );
			_WinTrustData     = new WinTrustData( _WinTrustFileInfo );

			lStatus           = WinVerifyTrust( INVALID_HANDLE_VALUE, actionGenericVerifyV2, _WinTrustData );
		}
		finally
		{
			if (_WinTrustFileInfo != null)
			{
				_WinTrustFileInfo.Dispose();
			}

			if (_WinTrustData != null)
			{
				_WinTrustData.Dispose();
			}
		}

		switch (lStatus)
		{
			case WinVerifyTrustResult.Success                     : rc = bb.afg( "", 0 ); break;
			case WinVerifyTrustResult.ProviderUnknown             : rc = bb.afg( "", 2 ); break;
			case WinVerifyTrustResult.ActionUnknown               : rc = bb.afg( "", 1 ); break;
			case WinVerifyTrustResult.SubjectFormUnknown          : rc = bb.afg( "", 8 ); break;
			case WinVerifyTrustResult.SubjectNotTrusted           : rc = bb.afg( "", 0 ); break;
			case WinVerifyTrustResult.FileNotSigned               : rc = bb.afg( "", 6 ); break;
			case WinVerifyTrustResult.SubjectExplicitlyDistrusted : rc = bb.afg( "", 7 ); break;
			case WinVerifyTrustResult.SignatureOrFileCorrupt      : rc = bb.afg( "", 5 ); break;
			case WinVerifyTrustResult.SubjectCertExpired          : rc = bb.afg( "", 5 ); break;
			case WinVerifyTrustResult.SubjectCertificateRevoked   : rc = bb.afg( "", 8 ); break;
			case WinVerifyTrustResult.UntrustedRoot               : rc = bb.afg( "", 7 ); break;
			default                                               : rc = bb.afg( "", 8 ); break;
		}

		return rc;
	}
}
}
