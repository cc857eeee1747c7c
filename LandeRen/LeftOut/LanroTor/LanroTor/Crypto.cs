/*
 * Computes the lowercase hex SHA-256 of a file named by a path that may be quoted or contain
 * invalid characters. The result is "-" for paths that CurrentData classifies as a dynamic hash
 * type. It is an empty string when the path lacks an extension, the file is missing, or any
 * exception occurs, and the 64-character digest otherwise.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Diagnostics;

namespace LanroTor
{
    internal static class Crypto
    {
        internal static string GetSHA256(string processPath)
        {
            string sha = null;

            try
            {
                if (processPath.Contains("\""))
                {
                    // This removes every double quote, then trailing spaces. For example,
                    // "\"C:\\a.exe\" " becomes C:\a.exe.
                    processPath = processPath.Replace("\"", "").TrimEnd(' ');
                }
                if (CurrentData.FilePathHasInvalidChars(processPath))
                {
                    processPath = CurrentData.RemoveInvalidPathCharacters(processPath);
                }
                // This check runs before the existence check, so "-" is returned even for files
                // that do not exist.
                if (CurrentData.IsDynamicHashTypeExtension(processPath))
                {
                    sha = "-";
                }
                else if (Path.HasExtension(processPath) && File.Exists(processPath))
                {
                    using (FileStream fs = File.OpenRead(processPath))
                    using (var sha256 = SHA256.Create())
                    {
                        // BitConverter produces pairs like "AB-0F". Removing the dashes and
                        // lowercasing turns the bytes {0xAB, 0x0F} into "ab0f".
                        string hash = BitConverter.ToString(sha256.ComputeHash(new BufferedStream(fs))).Replace("-", "").ToLower();
                        if (hash == null)
                            hash = string.Empty;
                        if (string.IsNullOrEmpty(hash))
                            DeveloperLog.LogError("String.Empty HASH for: " + processPath);
                        sha = hash;
                    }
                }
                else
                {
                    sha = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // An exception whose message contains a hyphen is not logged, but it still yields
                // an empty result.
                if (!ex.Message.Contains("-"))
                {
                    DeveloperLog.LogError(Logging.Crypto_GetSha256_Error + ex.Message + " | " + ex.StackTrace + Environment.NewLine + Logging.ProcessPath + processPath);
                }
                sha = string.Empty;
            }

            return sha;
        }
    }
}
