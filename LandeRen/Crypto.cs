/*
 * Computes a lowercase hex SHA-256 digest of a file's contents from a path, first cleaning the
 * path of a marker substring and invalid characters. It returns an empty string when the path has
 * no extension, the file does not exist, or reading fails.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace CyberLock
{
    internal static class Crypto
    {
        internal static string GetSHA256(string processPath)
        {
            try
            {
                // The marker is removed and trailing spaces trimmed before any validity or
                // existence check sees the path.
                if (processPath.Contains(df.cfj("filePathRegex", 3)))
                    processPath = processPath.Replace(df.cfj("filePathRegex", 3), "").TrimEnd(' ');

                if (CurrentData.FilePathHasInvalidChars(processPath))
                    processPath = CurrentData.RemoveInvalidPathCharacters(processPath);

                // Matching extensions return a fixed value early, so the file is never opened or
                // checked for existence.
                if (CurrentData.IsDynamicHashTypeExtension(processPath))
                    // return hash without checking for file for known dynamic extensions
                    return df.cfj("dynamicHash", 8);

                if (Path.HasExtension(processPath) && File.Exists(processPath))
                {
                    using (var fs = File.OpenRead(processPath))
                    {
                        using (SHA256 sha = SHA256.Create())
                        {
                            // BitConverter gives dash-separated uppercase byte pairs, so removing
                            // the dashes and lowercasing yields 64 lowercase hex characters.
                            var sha256FileHash = BitConverter.ToString(sha.ComputeHash(new BufferedStream(fs))).Replace("-", "").ToLower();

                            if (sha256FileHash == null)
                                sha256FileHash = string.Empty;

                            if (string.IsNullOrEmpty(sha256FileHash))
                                DeveloperLog.LogError(df.cfj("ftpHashNull", 0) + processPath);

                            return sha256FileHash;
                        }
                    }
                }
                else
                    return string.Empty;
            }
            catch (Exception ex)
            {
                // Exceptions whose message contains the returned text are not logged, but every
                // failure still returns an empty string.
                if (!ex.Message.Contains(df.cfj("Access to the path", 5)))
                    DeveloperLog.LogError(df.cfj("errorCode0x5", 0) + ex.Message + df.cfj("repairHexString", 4) + ex.StackTrace + Environment.NewLine + df.cfj("ftpHashNull", 0) + processPath);

                return string.Empty;
            }
        }
    }
}
