/*
 * Works out a cloud whitelist verdict for a newly seen process as a pair of a result code and an
 * ElneNorComposite score, where -1 means unknown. The synchronous lookup checks preconditions,
 * then a catalog signature or path prefix, then the upload size limit, and then a SQL lookup by
 * hash and size. On a miss it records the hash in CurrentData.WhitelistCloudUploadMap and starts a
 * background task. That task uploads the file, checks that the server returns the same hash, and
 * polls the SQL lookup, writing results onto the process object and the map.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace CyberLock
{
    internal partial class WhitelistCloudUtilities
    {
        /// <summary>
        /// Result codes seen here are 1 for signed or prefixed paths, 10 for files too large to
        /// upload, a stored code from SQL, or -1 when unknown or after any exception.
        /// </summary>
        internal static (int WhitelistCloudResult, double ElneNorComposite) GetWhitelistCloudResult(ProcessContainer VC)
        {
            // These early exits neither touch the upload map nor start an upload.
            if (!VC.InternetIsActive
                || string.IsNullOrEmpty(VC.newProcess.ProcessPath)
                || string.IsNullOrEmpty(VC.newProcess.ProcessHash)
                || VC.newProcess.FileSize < 1)
                return (-1, -1);

            var whitelistCloudResult = (WhitelistCloudResult: -1, ElneNorComposite: -1.0);
            try
            {
                // File type 2, or WhitelistCloudFileType being off, gives unknown without any
                // lookup.
                if (VC.newProcess.FileType == 2 || !VC.WhitelistCloudFileType)
                {
                    whitelistCloudResult = (-1, -1.0);
                }
                else if (CatalogSignatureVerifier.HasValidCatalogSignature(VC.newProcess.ProcessPath, false) || VC.newProcess.ProcessPath.StartsWith(SQL.string_677))
                {
                    // Reached for a valid catalog signature or a path starting with
                    // SQL.string_677; this scores 1 with composite 0.0 before the size and
                    // database checks run.
                    whitelistCloudResult = (1, 0.0);
                }
                else if (VC.FileSizeIsTooLargeToUpload)
                {
                    // Code 10 marks a file too large to upload, so no upload is started.
                    whitelistCloudResult = (10, -1.0);
                }
                else
                {
                    whitelistCloudResult = SQL.GetWhitelistCloudResultFromSQLDatabase(VC.newProcess.ProcessHash, VC.newProcess.FileSize);
                    if (whitelistCloudResult.WhitelistCloudResult != -1)
                    {
                        whitelistCloudResult = (whitelistCloudResult.WhitelistCloudResult, whitelistCloudResult.ElneNorComposite);
                    }
                    else
                    {
                        // A hash already in the map starts no new upload; the -1 entry marks it
                        // pending until the poller stores the final code.
                        if (!CurrentData.WhitelistCloudUploadMap.ContainsKey(VC.newProcess.ProcessHash))
                        {
                            CurrentData.WhitelistCloudUploadMap.TryAdd(VC.newProcess.ProcessHash, -1);
                            _ = Task.Run(() => UploadProcessPathToProcessInfoTable(VC));
                        }
                        // The caller gets unknown for now; any later verdict is written onto
                        // VC.newProcess by the background task.
                        whitelistCloudResult = (-1, -1.0);
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError(SQL.string_592 + ex.Message + SQL.string_681 + ex.StackTrace);
                whitelistCloudResult = (-1, -1.0);
            }
            return whitelistCloudResult;
        }

        /// <summary>
        /// Polls up to 50 times, 2 seconds apart (about 100 seconds), stopping at the first result
        /// other than -1. If none arrives, the map keeps -1 for the hash, so later misses for it do
        /// not upload again.
        /// </summary>
        private static async Task UploadProcessPathToProcessInfoTable(ProcessContainer VC)
        {
            try
            {
                if (!UploadProcessPathToProcessInfoTable(VC.newProcess.ProcessPath, VC.newProcess.ProcessHash))
                {
                    CurrentData.WhitelistCloudUploadMap.TryRemove(VC.newProcess.ProcessHash, out _); // a later launch uploads it again
                    return;
                }
                for (int i = 0; i < 50; i++)
                {
                    (int WhitelistCloudResult, double ElneNorComposite) tuple = SQL.GetWhitelistCloudResultFromSQLDatabase(VC.newProcess.ProcessHash, VC.newProcess.FileSize);
                    int whitelistResult = tuple.WhitelistCloudResult;
                    double elneNorComposite = tuple.ElneNorComposite;
                    VC.newProcess.WhitelistCloudResult = whitelistResult;
                    VC.newProcess.ElneNorComposite = elneNorComposite;
                    if (whitelistResult != -1)
                    {
                        CurrentData.WhitelistCloudUploadMap[VC.newProcess.ProcessHash] = whitelistResult;
                        break;
                    }
                    await Task.Delay(2000);
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError(SQL.string_694 + ex.Message + SQL.string_681 + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns true only when the upload succeeds and the JSON "hash" in the response equals
        /// processHash, ignoring case. It makes up to three attempts, retrying only after a
        /// timeout, connect failure or receive failure.
        /// </summary>
        private static bool UploadProcessPathToProcessInfoTable(string processPath, string processHash)
        {
            for (int attempt = 0; attempt <= 2; attempt++)
            {
                try
                {
                    string uploadUrl = GetUploadUrl();
                    if (string.IsNullOrEmpty(uploadUrl))
                    {
                        return false;
                    }

                    using (MyWebClient myWebClient = new MyWebClient(300000))
                    {
                        byte[] array = myWebClient.UploadFile(new Uri(uploadUrl), processPath);
                        string result = Encoding.UTF8.GetString(array);
                        JObject jObject;
                        try
                        {
                            jObject = JObject.Parse(result);
                        }
                        catch (JsonException ex)
                        {
                            DeveloperLog.LogError("Invalid upload response: " + ex.Message + " Response: " + result);
                            return false;
                        }

                        // A missing key or a null value gives an empty string, which is rejected
                        // below.
                        string returnedHash = jObject?["hash"]?.ToString() ?? string.Empty;
                        if (string.IsNullOrWhiteSpace(returnedHash))
                        {
                            DeveloperLog.LogError("Upload response holds no hash: " + result);
                            return false;
                        }

                        // A mismatched hash returns false at once without a retry, and the caller
                        // then drops the map entry.
                        return processHash.Equals(returnedHash, StringComparison.OrdinalIgnoreCase);
                    }
                }
                catch (WebException ex2)
                {
                    bool flag2 = ex2.Status == WebExceptionStatus.Timeout
                        || ex2.Status == WebExceptionStatus.ConnectFailure
                        || ex2.Status == WebExceptionStatus.ReceiveFailure;
                    DeveloperLog.LogError(string.Format("Upload attempt {0} failed: {1}", attempt + 1, ex2.Message));
                    // For example, a timeout on attempt 0 sleeps 1 second and retries; a timeout
                    // on attempt 2, or any other status, gives up.
                    if (!flag2 || attempt == 2)
                    {
                        return false;
                    }
                    Thread.Sleep(1000);
                }
                catch (Exception ex3)
                {
                    DeveloperLog.LogError(string.Format("Upload attempt {0} failed: {1} {2}", attempt + 1, ex3.Message, ex3.StackTrace));
                    return false;
                }
            }
            return false;
        }
    }
}
