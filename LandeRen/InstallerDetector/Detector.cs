/*
 * Decides whether a stream looks like an installer by reading up to MaximumSearchRange bytes from
 * its start and asking a shared signature collection whether any signature matches them. The
 * static constructor builds that collection once, sets the range to 32 MiB and loads the fixed
 * signature list. The class has no usable instance.
 */
using System;
using System.IO;

namespace CyberLock.InstallerDetector;

internal sealed class Detector
{
	private static readonly SignatureCollection mSignatures;

	private static int mMaximumSearchRange;

	private Detector()
	{
	}

	static Detector()
	{
		mSignatures = new SignatureCollection();
		MaximumSearchRange = 33554432;
		LoadSignatures();
	}

	internal static int MaximumSearchRange
	{
		get
		{
			return mMaximumSearchRange;
		}
		set
		{
			// Zero or negative ranges are rejected, so the read buffer always has a positive size
			// limit.
			if (value <= 0)
			{
				throw new ArgumentOutOfRangeException("value");
			}
			mMaximumSearchRange = value;
		}
	}

	internal static SignatureCollection Signatures
	{
		get
		{
			return mSignatures;
		}
	}

	internal static bool IsInstaller(Stream dataStream)
	{
		byte[] array = null;
		if (dataStream == null)
		{
			throw new ArgumentNullException("dataStream");
		}
		if (!dataStream.CanRead)
		{
			throw new ArgumentException("Stream must be readable.", "dataStream");
		}
		if (!dataStream.CanSeek)
		{
			throw new ArgumentException("Stream must be seekable.", "dataStream");
		}
		// Reading always starts at offset 0, whatever the caller's position. A 10 MB stream gives
		// a 10 MB buffer, while a 100 MB stream is cut to the range.
		dataStream.Seek(0L, SeekOrigin.Begin);
		array = new byte[(int)Math.Min(MaximumSearchRange, dataStream.Length)];
		dataStream.Read(array, 0, array.Length);
		return mSignatures.IsAnyMatch(array);
	}

	/// <summary>
	/// Called only from the static constructor. The list mixes one magic-number check with byte
	/// sequences given either as ASCII text or as raw bytes.
	/// </summary>
	private static void LoadSignatures()
	{
		mSignatures.Add(new MagicNumberSignature(48, 1869508169));
		mSignatures.Add(new ByteSequenceSignature("StartingStorage"));
		mSignatures.Add(new ByteSequenceSignature(new byte[16]
		{
			239, 190, 173, 222, 78, 117, 108, 108, 115, 111,
			102, 116, 73, 110, 115, 116
		}));
		mSignatures.Add(new ByteSequenceSignature("InstallShield"));
		mSignatures.Add(new ByteSequenceSignature("Corporation"));
		mSignatures.Add(new ByteSequenceSignature(new byte[4] { 73, 83, 99, 40 }));
		mSignatures.Add(new ByteSequenceSignature(new byte[8] { 208, 207, 17, 224, 161, 177, 26, 225 }));
	}
}
