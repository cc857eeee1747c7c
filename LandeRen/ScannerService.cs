/*
 * Scores the items in the whitelist store, from either a scheduled or a manual entry point. Each
 * entry point first checks for a running scan, offline mode and a 3000 internet probe, then calls
 * RunSnapshotScan. RunSnapshotScan marks the scan as running, switches the tray icon and awaits
 * ProcessAllWhitelistItems on a thread-pool task. That worker gives each unscored item a score,
 * either from signature checks or from AnalyzeItem. When the scan ends, the not-safe count sets
 * the tray state and decides whether a mini prompt opens. CurrentData.SnapshotScanRunning and the
 * shared token source link the entry points to StopSnapshotScan.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.IO.Pipes;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.ServiceModel;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static CyberLock.AnalysisService;

namespace CyberLock
{
    internal static class ScannerService
    {
        /// <summary>
        /// Replaced with a fresh started instance at each scan start; the finally block of
        /// RunSnapshotScan reads its Elapsed time to store the duration.
        /// </summary>
        private static Stopwatch SnapshotScanduration = new Stopwatch();
        /// <summary>
        /// Shared by both run methods and StopSnapshotScan, so a stop request reaches whichever
        /// scan holds its token.
        /// </summary>
        private static CancellationTokenSource scanCancellationTokenSource;
        private static Main MainWin
        {
            // Looks up the open form named "Main" on every access and throws
            // InvalidOperationException if it is absent, so every tray or prompt update below
            // fails while that form is closed.
            get { return (Main)(Application.OpenForms["Main"] ?? throw new InvalidOperationException()); }
        }

        private static void InitializeScanTokenSource()
        {

            // A cancelled source is disposed and replaced so the next scan does not start with a
            // token that is already cancelled; an uncancelled source is reused.
            if (scanCancellationTokenSource == null || scanCancellationTokenSource.IsCancellationRequested)
            {
                scanCancellationTokenSource?.Dispose();
                scanCancellationTokenSource = new CancellationTokenSource();
            }
        }

        /// <summary>
        /// Returns without scanning when a scan is running, offline mode is on or the internet
        /// probe fails; exceptions from the scan are swallowed here.
        /// </summary>
        internal static async Task RunScheduledSnapshotScan()
        {
            if (!CurrentData.SnapshotScanRunning && !LocalSettings._OfflineMode)
            {
                // The probe result is also kept in CurrentData for other readers.
                CurrentData.InternetIsActive = Utilities.CheckForInternetConnection(3000);
                if (CurrentData.InternetIsActive)
                {
                    InitializeScanTokenSource();
                    try
                    {
                        await RunSnapshotScan(scanCancellationTokenSource.Token, false);
                    }
                    catch (Exception) { }
                    finally { CurrentData.SnapshotScanRunning = false; }
                }
            }
        }

        /// <summary>
        /// Same gate as the scheduled scan, but passes true so the finish always opens a prompt
        /// with the overall result.
        /// </summary>
        internal static async Task RunManualSnapshotScan()
        {
            if (!CurrentData.SnapshotScanRunning && !LocalSettings._OfflineMode)
            {
                CurrentData.InternetIsActive = Utilities.CheckForInternetConnection(3000);
                if (CurrentData.InternetIsActive)
                {
                    InitializeScanTokenSource();
                    try
                    {
                        await RunSnapshotScan(scanCancellationTokenSource.Token, true);
                    }
                    catch (Exception) { }
                    finally { CurrentData.SnapshotScanRunning = false; }
                }
            }
        }

        /// <summary>
        /// Only ObjectDisposedException is ignored, which can arise because
        /// InitializeScanTokenSource disposes a cancelled source; the worker sees the cancel at its
        /// next per-item check.
        /// </summary>
        internal static void StopSnapshotScan()
        {
            try { scanCancellationTokenSource?.Cancel(); } catch (ObjectDisposedException){}            
        }

        private static async Task RunSnapshotScan(CancellationToken cancellationToken = default, bool isManualScan = false)
        {
            try
            {
                CurrentData.SnapshotScanRunning = true;
                // The start time is kept in LocalSettings and persisted through VSSettings.
                SnapshotScanduration = System.Diagnostics.Stopwatch.StartNew();
                LocalSettings._LastSnapshotScanTime = System.DateTime.Now;
                VSSettings.SetDateTimeItem("LastSnapshotScanTime", LocalSettings._LastSnapshotScanTime);
                // Tray icon and text belong to the UI thread, so they are changed through Invoke.
                MainWin.Invoke(new MethodInvoker(() =>
                {
                    MainWin.SiriusGPTTrayIcon.Icon = CyberLock.Properties.Resources.siriusicongreen;
                    MainWin.SiriusGPTTrayIcon.Text = CurrentData.RM.GetString("snapshotscanning");
                }));
                // If the token is already cancelled, Task.Run never starts the worker and the
                // await throws; a cancel during the loop is caught and logged by the worker, so
                // the await completes normally.
                var scanTask = Task.Run(() => ProcessAllWhitelistItems(cancellationToken, isManualScan), cancellationToken);
                await scanTask.ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Rethrown to the caller; the finally block still records duration and updates the
                // tray first.
                throw;
            }
            finally
            {
                // Runs on success, failure and cancellation alike, so the running flag is always
                // cleared.
                CurrentData.SnapshotScanRunning = false;
                if (SnapshotScanduration != null && SnapshotScanduration.IsRunning)
                    SnapshotScanduration.Stop();
                var totalDuration = SnapshotScanduration.Elapsed;
                // Stored in seconds rounded to two places, for example 12.3456 s becomes 12.35.
                LocalSettings._LastSnapshotScanDuration = Math.Round(totalDuration.TotalSeconds, 2);
                VSSettings.SetDoubleItem("LastSnapshotScanDuration", LocalSettings._LastSnapshotScanDuration);

                // The not-safe count read from the store, not from this scan alone, chooses the
                // blue or red tray state.
                var NS = CurrentData._whitelistStorage.GetNotSafeItemsCount();

                if (NS == 0)
                {
                    MainWin.Invoke(new MethodInvoker(() =>
                    {
                        MainWin.SiriusGPTTrayIcon.Icon = CyberLock.Properties.Resources.siriusiconblue;
                        MainWin.SiriusGPTTrayIcon.Text = CurrentData.RM.GetString("appname");
                    }));
                }
                else
                {
                    MainWin.Invoke(new MethodInvoker(() =>
                    {
                        MainWin.SiriusGPTTrayIcon.Icon = CyberLock.Properties.Resources.siriusiconred;
                        MainWin.SiriusGPTTrayIcon.Text = CurrentData.RM.GetString("notsafeitems");
                    }));
                }

                // Used only by a manual scan; scheduled scans show a different message.
                string message = NS == 0 ? CurrentData.RM.GetString("allok") : CurrentData.RM.GetString("notokfound");

                if (isManualScan)
                {
                    // The flag is set before the prompt opens.
                    LocalSettings._DisableMainOnTop = true;
                    MainWin.Invoke(new MethodInvoker(() =>
                    {
                        MainWin.OpenMiniPrompt(message);
                    }));
                }
                else
                {
                    // A scheduled scan prompts only when notification is enabled, at least one
                    // item is not safe, the settings window is not open and no other application
                    // is full screen.
                    if (LocalSettings._NotifyNotSafeItems && NS > 0 && !Utilities.IsCyberLockSettingsOpen() && !FullScreenDetector.IsAnotherAppFullScreen())
                    {
                        LocalSettings._DisableMainOnTop = true;
                        MainWin.Invoke(new MethodInvoker(() =>
                        {
                            MainWin.OpenMiniPrompt(miniPromptMessage: CurrentData.RM.GetString("notsafe"));
                        }));
                    }
                }
            }
        }
   
        /// <summary>
        /// Runs off the UI thread. Any exception that escapes an item, including cancellation, ends
        /// the whole pass and is logged, not rethrown.
        /// </summary>
        private static async Task ProcessAllWhitelistItems(CancellationToken cancellationToken = default, bool isManualScan = false)
        {
            try
            {
                if (LocalSettings._AutoCleanTempFolders)
                {
                    // Cleans temporary folders under the LOCALAPPDATA path.
                    CSM.Get().CleanTemporaryFolders(Environment.GetEnvironmentVariable("LOCALAPPDATA"));                   
                }

                // Cleanup and snapshot each have their own try, so a failure is logged and the
                // scan still continues.
                try { CSM.Get().CleanupWhitelist(); } catch (Exception ex) { DeveloperLog.LogError($"Cleaning Whitelist DB >> Error: {ex.Message}\n{ex.StackTrace}"); }
                try { CSM.Get().TakeSnapshot(LocalSettings._OfflineMode); } catch (Exception ex) { DeveloperLog.LogError($"Taking snapshot before starting scan >> Error: {ex.Message}\n{ex.StackTrace}"); }

                int processedItems = 0;

                // Materialized once; the same ProcessItem objects fill hashLookup and drive the
                // loop, which lets ReferenceEquals below skip the item itself.
                List<ProcessItem> whitelistItems = CurrentData._whitelistStorage.GetAllProcess(false).ToList();
                Dictionary<string, List<ProcessItem>> hashLookup = new Dictionary<string, List<ProcessItem>>();

                // Groups items by hash and skips null or empty hashes; for example, three items
                // sharing hash H give one key holding a list of three.
                foreach (var item in whitelistItems)
                {
                    if (!string.IsNullOrEmpty(item.ProcessHash))
                    {
                        if (!hashLookup.ContainsKey(item.ProcessHash))
                        {
                            hashLookup[item.ProcessHash] = new List<ProcessItem>();
                        }
                        hashLookup[item.ProcessHash].Add(item);
                    }
                }             
               
                foreach (var itm in whitelistItems)
                {
                    // Cancellation is checked once per item, before any work on it.
                    cancellationToken.ThrowIfCancellationRequested();
                    processedItems++;

                    // A score of 0 marks an unscored item; https paths get 100 without analysis.
                    if (itm.SiriusLLMResult == 0 && itm.ProcessPath.StartsWith("https://"))
                    {
                        itm.SiriusLLMResult = 100;
                        CurrentData._whitelistStorage.UpdateSiriusLLMResult(itm);
                        continue;
                    }

                    // Only unscored Sirius file types not starting with "http" are analyzed; all
                    // other items are left unchanged.
                    if (itm.SiriusLLMResult == 0 && CurrentData.IsSiriusFileType(itm.ProcessPath) && !itm.ProcessPath.StartsWith("http"))
                    {
                        try
                        {
                            var safeCheck = false;

                            // Signature shortcuts apply only to system or Program Files paths; any
                            // other path goes to AnalyzeItem.
                            if (CurrentData.IsSystemProcess(itm.ProcessPath) || CurrentData.IsProgramFilesProcess(itm.ProcessPath))
                            {
                                // Catalog signing is checked only for catalog-signature file
                                // types.
                                safeCheck = (CurrentData.IsCatSigFileType(itm.ProcessPath) && CSM.Get().HasValidCatalogSignature(itm.ProcessPath, false));

                                //Check Sigcheck signature
                                var sigcheckResult = CSM.Get().GetGUIDigitalSignature(itm.ProcessPath);

                                // A null or empty result gives an empty array, so every length
                                // test below fails and safeCheck keeps its catalog result.
                                var signatureParts = string.IsNullOrEmpty(sigcheckResult) ? Array.Empty<string>() : sigcheckResult.Split('|');

                                if (CurrentData.IsSystemProcess(itm.ProcessPath))
                                {
                                    // System paths pass with more than five fields, field 3 equal
                                    // to "Microsoft", field 1 one of the three listed names and
                                    // field 5 equal to "RC".
                                    if (signatureParts.Length > 5 && signatureParts[3].Equals("Microsoft") && 
                                        (signatureParts[1].Equals("Microsoft Windows") || signatureParts[1].Equals("Microsoft Corporation") || signatureParts[1].Equals("Microsoft Windows Publisher")) &&
                                        (signatureParts[5].Equals("RC")))
                                    {
                                        safeCheck = true;
                                    }
                                }
                                //Check Program Files signature
                                else if (CurrentData.IsProgramFilesProcess(itm.ProcessPath))
                                {
                                    // Program Files paths pass with field 3 "Valid", field 4
                                    // "Signed" and non-empty fields 1 and 5.
                                    if (signatureParts.Length > 5 && signatureParts[3].Equals("Valid") && signatureParts[4].Equals("Signed") &&
                                        !string.IsNullOrEmpty(signatureParts[1]) && !string.IsNullOrEmpty(signatureParts[5]))
                                    {
                                        safeCheck = true;
                                    }
                                }
                            }
                            
                            AnalysisService.AnalysisResult result;

                            if(safeCheck)
                            {
                                // A local verdict with FinalScore 100, and the publisher is read
                                // again from the signature call.
                                result = new AnalysisResult
                                {
                                    Verdict = "safe",
                                    Confidence = 100,
                                    AnalysisReport = $"{Path.GetFileName(itm.ProcessPath)} is a digitally signed file in a " +
                                    $"{Environment.NewLine}{(CurrentData.IsCatSigFileType(itm.ProcessPath) ? "catalog-signed directory." : "default-signed directory.")}",
                                    FilePublisher = CSM.Get().GetGUIDigitalSignature(itm.ProcessPath),
                                    AnalysisSuccessful = true,
                                    FinalScore = 100,
                                    Lines = new List<string>(),
                                    MalwareType = DBNull.Value,
                                    MalwareName = DBNull.Value
                                };
                            }  
                            else
                            {
                                // Proceed to LLM if no auto-verification is applied
                                var itemHash = CSM.Get().GetGUIProcessHash(itm.ProcessPath); 
                                // Gets a hash for the path and passes it to AnalyzeItem together
                                // with the signature and file size.
                                result = await AnalyzeItem(
                                    itm.FileType,
                                    itm.ProcessPath,
                                    itemHash,
                                    Utilities.GetDigitalSignature(itm.ProcessPath, true),
                                    Utilities.GetFileSize(itm.ProcessPath));
                            }

                            // FinalScore is persisted as the item's score; a negative score means
                            // a malicious verdict, as AnalyzeItem shows.
                            itm.SiriusLLMResult = result.FinalScore;
                            CurrentData._whitelistStorage.UpdateSiriusLLMResult(itm);

                            // A firewall rule is added only for a negative score with both
                            // SiriusGPT and rule creation enabled, and the firewall status is
                            // saved with the item.
                            if(itm.SiriusLLMResult<0 && LocalSettings._EnableSiriusGPT && LocalSettings._CreateFirewallRules)
                            {
                                itm.FirewallStatus = LocalSettings._FirewallStatus;
                                CSM.Get().CheckAddFirewallRule("AS", itm.ProcessPath, LocalSettings._FirewallStatus);
                                CurrentData._whitelistStorage.UpdateSiriusGPTFirewallStatus(itm);
                            }

                            // When the user flagged this item as a false positive, every other
                            // item with the same hash and size that is not manually allowed gets a
                            // false-positive record built from its own hash and size.
                            if (itm.UserFalsePositive == 1 && !string.IsNullOrEmpty(itm.ProcessHash) && hashLookup.TryGetValue(itm.ProcessHash, out var similarItems))
                            {
                                foreach (var similarItem in similarItems)
                                {
                                    if (similarItem.UserManuallyAllowed < 1 && itm.FileSize == similarItem.FileSize && !ReferenceEquals(similarItem, itm))
                                    {
                                        var tempFalsePositiveItem = new ProcessItem(DateTime.Now, CurrentData._CurrentUser, "SiriusGPT", 0, (uint)0, null, null, similarItem.ProcessHash, null, null, similarItem.FileSize, (uint)0, null, null, 1, 1, -1, -1, -1, 0, 0, null, -1, -1, -1, -1);
                                        CurrentData._whitelistStorage.UpdateUserFalsePositive(tempFalsePositiveItem);
                                    }
                                }
                            }
                        }
                        catch (Exception) { }
                    }
                }
            }
            catch (Exception ex) { DeveloperLog.LogError($"ProcessAllWhitelistItems >> Error: {ex.Message}\n{ex.StackTrace}"); }
        }

        /// <summary>
        /// Checks the stored results first and calls the model only when no stored score reaches
        /// the threshold; the first result object starts unsuccessful and is returned only through
        /// the stored-result path.
        /// </summary>
        private static async Task<AnalysisResult> AnalyzeItem(int fileType, string filePath, string fileHash, string filePublisher, long fileSize)
        {
            var analysis = new AnalysisResult
            {
                Lines = new List<string>(),
                MalwareType = DBNull.Value,
                MalwareName = DBNull.Value,
                AnalysisSuccessful = false
            };
            // Best stored score for this hash and size; its sign gives the verdict and its
            // magnitude the confidence.
            int bestJaccardHash = CurrentData.GetBestSiriusLLMResult(CurrentData.SiriusAnalysisTableName, fileHash, fileSize);

            // With a threshold of 80, a stored -90 gives a malicious verdict with confidence 90
            // and FinalScore -90, while a stored 50 falls through to the model.
            if (Math.Abs(bestJaccardHash) >= CurrentData.LLMResultThreshold)
            {
                var fetchResult = SQL.GetMalwareDetails(CurrentData.SiriusAnalysisTableName, fileHash, fileSize);
                analysis.Verdict = bestJaccardHash > 0 ? "safe" : "malicious";
                analysis.Confidence = Math.Abs(bestJaccardHash);
                // A null stored report becomes "No threat detected".
                analysis.AnalysisReport = fetchResult.Item3 ?? "No threat detected";
                analysis.FilePublisher = filePublisher;
                analysis.AnalysisSuccessful = true;
                analysis.FinalScore = bestJaccardHash;
                return analysis;
            }

            // Only the analysis result of the returned tuple is used; the second element is
            // discarded.
            var (analysisResult, _) = await AnalyzeWithModelSelectionAsync(fileType, filePath, fileHash, string.Empty, filePublisher, fileSize, string.Empty, CurrentData.LLMResultThreshold, null, true);
            return analysisResult;
        }
    }
}
