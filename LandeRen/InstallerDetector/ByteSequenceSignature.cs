/*
 * Checks whether a fixed byte pattern occurs anywhere in a buffer by trying it at every start
 * offset and comparing byte by byte. A string pattern is first turned into its ASCII bytes.
 */
using System;
using System.Text;

namespace CyberLock.InstallerDetector;

internal class ByteSequenceSignature : Signature
{
	private readonly byte[] m_signature;

	internal ByteSequenceSignature(byte[] signature)
	{
		if (signature == null)
		{
			throw new ArgumentNullException("signature");
		}
		m_signature = signature;
	}

	internal ByteSequenceSignature(string signature)
		: this(AsciiBytes(signature))
	{
	}

	internal override bool IsMatch(byte[] bytes)
	{
		if (bytes == null)
		{
			throw new ArgumentNullException("bytes");
		}
		// A buffer shorter than the pattern cannot contain it.
		if (bytes.Length < m_signature.Length)
		{
			return false;
		}
		// With a 3-byte pattern and a 10-byte buffer, the start offsets tried are 0 through 7.
		for (int i = 0; i <= bytes.Length - m_signature.Length; i++)
		{
			if (IsMatchAt(i, bytes, m_signature))
			{
				return true;
			}
		}
		return false;
	}

	private static byte[] AsciiBytes(string s)
	{
		return Encoding.ASCII.GetBytes(s);
	}

	private static bool IsMatchAt(int index, byte[] bytes, byte[] sig)
	{
		for (int i = 0; i <= sig.Length - 1; i++)
		{
			if (bytes[index + i] != sig[i])
			{
				return false;
			}
		}
		return true;
	}
}
