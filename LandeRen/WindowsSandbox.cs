/*
 * Launches either a program or a web address inside Windows Sandbox. It prepares a shared host
 * folder, writes a sandbox configuration file and starts that file. RunInWindowsSandbox checks the
 * cached install flag, empties or creates the mapped folder and calls CreateWSBXFile; when no URL
 * is given, it copies the program into that folder and WriteUnblockStreams strips the copy's
 * alternate data streams. ExtractUrl pulls an http or https address out of a command line, using
 * GetCleanUrlToken and IsHttpUrl. IsRecentDuplicate shares static last-URL state under a lock so
 * that repeated launches can be suppressed.
 */
using CyberLock.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Security.Policy;
using System.Windows.Forms;

namespace CyberLock
{
    /// <summary>
    /// Every member is static, so the duplicate-tracking fields are shared by all callers in the
    /// process.
    /// </summary>
    internal class WindowsSandbox
    {
        // Watch for duplicate export from the same External App type, closely timed
        private static string lastLaunchUrl = string.Empty;
        private static DateTime lastLaunchTime = DateTime.MinValue;
        /// <summary>
        /// Guards the read-compare-write of the two fields above, so two threads passing the same
        /// URL at once cannot both be treated as new.
        /// </summary>
        private static readonly object dedupLock = new object();
        /// <summary>
        /// FindFirstStreamW returns this handle value when it cannot enumerate a file's streams.
        /// </summary>
        private static readonly IntPtr invalidHandleValue = new IntPtr(-1);

        /// <summary>
        /// File.Exists gives false for a missing path and also when the path cannot be checked, so
        /// either case reads as not installed.
        /// </summary>
        internal static bool isWindowsSandboxInstalled()
        {
            //Ensure that Windows Sandbox is already installed:
            if (File.Exists(DataObfuscation.WindowsSandboxExeLocation))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal static void RunInWindowsSandbox(ProcessContainer VC, string URL)
        {
            // This uses the stored flag in CurrentData rather than checking the executable path
            // again.
            if (!(CurrentData.WindowsSandboxIsInstalled))  // Windows Sandbox is not installed. So we need to show an error and answer if user wants to download it.
            {
                if (MessageBox.Show(CurrentData.RM.GetString(DataObfuscation.WindowsSandboxRequiredMessage1) + Environment.NewLine + Environment.NewLine + CurrentData.RM.GetString(DataObfuscation.WindowsSandboxRequiredMessage2)
                    , CurrentData.RM.GetString(DataObfuscation.WindowsSandboxRequired), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    // Whether or not the user agrees, the method returns after the dialog without
                    // launching anything.
                    var DownloadProcess = Process.Start(DataObfuscation.WindowsSandboxDownloadURL);
                }
                return;
            }

            // Otherwise...
            var MappedFolders = DataObfuscation.WindowsSandboxFolderLocation;

            //Remove Old Mapped Folders
            if (Directory.Exists(MappedFolders))
            {
                // GetFiles returns only top-level files, so subfolders inside the mapped folder
                // are not removed.
                var OldMappedFiles = new DirectoryInfo(MappedFolders).GetFiles();

                for (int MappedFilesCounter = 0; MappedFilesCounter < OldMappedFiles.Length; MappedFilesCounter++)
                {
                    FileInfo DelFile = OldMappedFiles[MappedFilesCounter];
                    try
                    {
                        // A read-only file would make Delete throw, so the attribute is cleared
                        // first. A failure on one file is logged and the loop moves on to the
                        // next.
                        FileInfo DelFile2 = new FileInfo(DelFile.FullName);
                        {
                            if (DelFile2.IsReadOnly)
                            {
                                // Deal with the Read/Write issue
                                DelFile2.IsReadOnly = false;
                            }

                            // Delete all regular files
                            DelFile.Delete();
                        }
                    }

                    catch (Exception exp)
                    {
                        DeveloperLog.LogError(DataObfuscation.SandboxFolderClean + exp.Message + DataObfuscation.ErrorStackTrace + exp.StackTrace);
                    }
                }
            }
            else
            {
                // On first use the folder is created so that the later copy has a destination.
                Directory.CreateDirectory(MappedFolders);
            }

            CreateWSBXFile(VC, URL);

            // An empty URL means a program run, so the executable itself must be present in the
            // mapped folder.
            if (string.IsNullOrEmpty(URL))
            {
                // Copy the application to the Sandbox Folder as Read/write file:
                File.Copy(VC.newProcess.ProcessPath, MappedFolders + VC.newProcess.ProcessName, true);

                // Remove the alternate data streams from the copied file
                WriteUnblockStreams(MappedFolders + VC.newProcess.ProcessName);
            }

            // A launch failure is logged and not rethrown, so the caller gets no signal that the
            // sandbox did not start.
            try
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = DataObfuscation.WindowsSandboxWSBXLocation
                });
            }
            catch (Exception exp)
            {
                DeveloperLog.LogError(DataObfuscation.SandboxLaunch + exp.Message + DataObfuscation.ErrorStackTrace + exp.StackTrace);
            }
        }

        /// <summary>
        /// Example: "X" at 0s is new and recorded; "x" at 3s is a duplicate and leaves the
        /// timestamp at 0s; "X" at 6s is new again because 6 seconds have passed since that record.
        /// Null or empty input returns false and is never recorded.
        /// </summary>
        internal static bool IsRecentDuplicate(string url)
        {
            bool isDuplicate = false;

            try
            {
                if (string.IsNullOrEmpty(url))
                {
                    return false;
                }

                lock (dedupLock)
                {
                    if (url.Equals(lastLaunchUrl, StringComparison.OrdinalIgnoreCase))
                    {
                        var elapsed = DateTime.UtcNow - lastLaunchTime;
                        // The limit is strict, so a repeat exactly 5 seconds later counts as new.
                        if (elapsed.TotalSeconds < 5)
                        {
                            isDuplicate = true;
                        }
                    }

                    // Only a non-duplicate resets the window, so a burst of repeats cannot extend
                    // it indefinitely.
                    if (!isDuplicate)
                    {
                        // Track current URL so the next event within 5s is treated as duplicate
                        lastLaunchUrl = url;
                        lastLaunchTime = DateTime.UtcNow;
                    }
                }
            }
            catch (Exception exp)
            {
                DeveloperLog.LogError(DataObfuscation.LaunchUrlDedup + exp.Message + DataObfuscation.ErrorStackTrace + exp.StackTrace);
                return false;
            }

            return isDuplicate;
        }

        internal static string ExtractUrl(string arguments)
        {
            string resultUrl = string.Empty;

            try
            {
                if (string.IsNullOrWhiteSpace(arguments))
                {
                    return string.Empty;
                }

                string urlQueryKey = "url";
                int protocolIndex = arguments.IndexOf("vscode://", StringComparison.OrdinalIgnoreCase);

                // Try to extract embedded deep link url= (e.g., vscode://...?url=<http-url>)
                if (protocolIndex >= 0)
                {
                    // The token is cut at the first space, tab or quote, so trailing command-line
                    // arguments are not treated as part of the link.
                    string protocolUrl = GetCleanUrlToken(arguments.Substring(protocolIndex));

                    int queryIndex = protocolUrl.IndexOf('?');
                    if (queryIndex >= 0)
                    {
                        // For "?a=1&url=x", the pairs are "a=1" and "url=x"; only keys equal to
                        // "url", ignoring case, are examined.
                        var pairs = protocolUrl.Substring(queryIndex + 1).Split('&');
                        for (int pairIndex = 0; pairIndex < pairs.Length; pairIndex++)
                        {
                            string pair = pairs[pairIndex];
                            int eqIndex = pair.IndexOf('=');
                            // Skips pairs with no '=' and pairs with an empty key such as "=x".
                            if (eqIndex <= 0)
                            {
                                continue;
                            }

                            string key = pair.Substring(0, eqIndex);
                            if (!key.Equals(urlQueryKey, StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }

                            // The value is percent-decoded before it is checked, so an encoded
                            // https address is accepted. A non-http url= value does not stop the
                            // search; later pairs are still tried.
                            string value = Uri.UnescapeDataString(pair.Substring(eqIndex + 1));

                            // Favor an embedded HTTP/HTTPS url
                            if (IsHttpUrl(value))
                            {
                                return value;
                            }
                        }
                    }

                    // Fallback: treat non-url= query content as path/query payload
                    string fallback = protocolUrl.Substring("vscode://".Length).TrimStart('/');
                    if (IsHttpUrl(fallback))
                    {
                        resultUrl = fallback;
                    }
                    else
                    {
                        resultUrl = string.Empty;
                    }
                }
                else
                {
                    // Otherwise look for a plain web address in the command line
                    int httpIndex = arguments.IndexOf(DataObfuscation.LaunchUrlHttpMarker, StringComparison.OrdinalIgnoreCase);
                    if (httpIndex < 0)
                    {
                        resultUrl = string.Empty;
                    }
                    else
                    {
                        string httpUrl = GetCleanUrlToken(arguments.Substring(httpIndex));
                        if (IsHttpUrl(httpUrl))
                        {
                            resultUrl = httpUrl;
                        }
                        else
                        {
                            resultUrl = string.Empty;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                DeveloperLog.LogError(DataObfuscation.LaunchUrlExtract + exp.Message + DataObfuscation.ErrorStackTrace + exp.StackTrace);
                resultUrl = string.Empty;
            }

            return resultUrl;
        }

        /// <summary>
        /// Returns the text up to the first space, tab or double quote, trimmed. A string with none
        /// of these is returned whole.
        /// </summary>
        private static string GetCleanUrlToken(string arguments)
        {
            int tokenEnd = arguments.IndexOfAny(new char[] { ' ', '\t', '"' });
            if (tokenEnd >= 0)
            {
                arguments = arguments.Substring(0, tokenEnd);
            }

            return arguments.Trim();
        }

        private static bool IsHttpUrl(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Produces a fresh configuration file on each call: any old file is deleted, an empty one
        /// is created, and the lines are then appended in this fixed order. It returns false after
        /// logging if any step throws, and in that case the file may be left partly written.
        /// </summary>
        private static bool CreateWSBXFile(ProcessContainer pclass, string url)
        {
            try
            {
                string SandboxedFilePath = DataObfuscation.WindowsSandboxWSBXLocation;
                if (File.Exists(SandboxedFilePath))
                {
                    File.Delete(SandboxedFilePath);
                }

                if (!File.Exists(SandboxedFilePath))
                {
                    File.Create(SandboxedFilePath).Close();
                }


                using (StreamWriter sw = File.AppendText(SandboxedFilePath))
                {
                    sw.WriteLine(DataObfuscation.WSBScript);
                    sw.WriteLine(DataObfuscation.WSBQuote);
                    sw.WriteLine(DataObfuscation.WSBVGPU);
                    sw.WriteLine(DataObfuscation.WSBDisable);
                    sw.WriteLine(DataObfuscation.WSBEnabled);
                    sw.WriteLine(DataObfuscation.WSBNetworking);
                    sw.WriteLine(DataObfuscation.WSBDisable);
                    sw.WriteLine(DataObfuscation.WSBMapGPU);
                    sw.WriteLine(DataObfuscation.WSBRead);
                    sw.WriteLine(DataObfuscation.WSBDisable);
                    sw.WriteLine(DataObfuscation.WSBDisable);
                    if (string.IsNullOrEmpty(url))
                    {
                        // SecurityElement.Escape replaces XML special characters, so a process
                        // name or URL cannot break the surrounding markup.
                        sw.WriteLine(DataObfuscation.WSBMappedFolderStart + SecurityElement.Escape(pclass.newProcess.ProcessName) + DataObfuscation.WSBMappedFolderEnd);
                    }
                    else
                    {

                        // For a URL launch no program is copied, and the escaped URL is placed
                        // between the host-folder and read-setting text.
                        sw.WriteLine(DataObfuscation.WSBHostFolder + DataObfuscation.WSBRead + SecurityElement.Escape(url) + DataObfuscation.WSBClose);
                    }
                    sw.WriteLine(DataObfuscation.WSBMappedFoldersClose);
                    sw.WriteLine(DataObfuscation.WSBStart);
                }
            }
            catch (Exception exp)
            {
                DeveloperLog.LogError(DataObfuscation.SandboxCreateWSBX + exp.Message + DataObfuscation.ErrorStackTrace + exp.StackTrace);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Enumerates the NTFS streams of the copied file and deletes every stream whose name
        /// differs from the unnamed-stream constant. Each stream is addressed by appending its name
        /// to the file path.
        /// </summary>
        private static void WriteUnblockStreams(string copiedFilePath)
        {
            try
            {
                NativeMethods.WIN32_FIND_STREAM_DATA streamData;
                IntPtr findHandle = NativeMethods.FindFirstStreamW(copiedFilePath, IntPtr.Zero, out streamData, 0);
                if (findHandle == invalidHandleValue)
                {
                    // When stream enumeration fails, the method returns quietly and the copy keeps
                    // whatever streams it has.
                    return;
                }

                do
                {
                    if (streamData.StreamName != DataObfuscation.UnblockUnnamedStream)
                    {
                        NativeMethods.DeleteFile(copiedFilePath + streamData.StreamName);
                    }
                } while (NativeMethods.FindNextStreamW(findHandle, out streamData));
            }
            catch (Exception exp)
            {
                DeveloperLog.LogError(DataObfuscation.SandboxUnblock + exp.Message + DataObfuscation.ErrorStackTrace + exp.StackTrace);
            }
        }
    }
}
