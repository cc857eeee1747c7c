/*
 * Gathers helpers that code elsewhere calls from many places. They cover registry and system
 * queries (machine GUID, OS version, architecture, edition, DPI, idle time), browser and
 * foreground-process detection, and internet reachability checks. They also build Authenticode
 * signature data into a pipe-delimited string that GetDigitalSignatureResults unpacks, and handle
 * file and path tests, printable-string extraction from binary data, icon loading and screen-pixel
 * sampling. Shared state is the lock-guarded Random, the 1×1 bitmap reused by every pixel read,
 * and lists in LocalSettings that browser and TCP detection read or grow. Most methods catch their
 * own exceptions and return an empty or neutral value, often after logging.
 */
using CyberLock.Properties;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using File = System.IO.File;

namespace CyberLock
{
    internal partial class Utilities
    {
        /// <summary>
        /// Single generator shared by all callers; GetRandom locks on it because Random is not safe
        /// for concurrent use.
        /// </summary>
        private static readonly Random RandomSeed;

        /// <summary>
        /// 1×1 ARGB scratch bitmap that GetPixel copies each screen sample into; every call
        /// overwrites the previous sample, so its content is only meaningful right after a copy.
        /// </summary>
        private static Bitmap pixelBitmap;

        static Utilities()
        {
            Utilities.RandomSeed = new Random();
            // Created once for the process, so GetPixel does not allocate a bitmap per sample.
            Utilities.pixelBitmap = new Bitmap(1, 1, PixelFormat.Format32bppArgb);
        }

        /// <summary>
        /// Reads the executing assembly's AssemblyInformationalVersionAttribute, which can carry
        /// text beyond the numeric version; returns an empty string when the attribute is absent.
        /// </summary>
        internal static string GetProductVersion()
        {
            object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
            string result;
            if (customAttributes == null || customAttributes.Length == 0)
            {
                result = "";
            }
            else
            {
                result = Convert.ToString(((AssemblyInformationalVersionAttribute)customAttributes[0]).InformationalVersion);
            }
            return result;
        }

        /// <summary>
        /// Returns the MachineGuid value under HKLM Cryptography as a Guid. It returns Guid.Empty
        /// when the key or value is missing, when the value is not a parsable GUID, or when the
        /// registry read throws, so callers must treat Guid.Empty as unknown.
        /// </summary>
        internal static Guid GetMachineGUID()
        {
            string value;
            try
            {
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\MICROSOFT\\Cryptography", false))
                {
                    if (registryKey == null)
                    {
                        return Guid.Empty;
                    }
                    value = (registryKey.GetValue("MachineGuid") as string);
                }
            }
            catch
            {
                return Guid.Empty;
            }
            Guid result;
            if (string.IsNullOrEmpty(value) || !Guid.TryParse(value, out result))
            {
                return Guid.Empty;
            }
            return result;
        }

        /// <summary>
        /// ProductType WinNT marks a workstation; any other non-null value counts as a server,
        /// while a missing key or value yields false. Registry exceptions are not caught here.
        /// </summary>
        internal static bool IsWindowsServer()
        {
            string text;
            bool result;
            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\ProductOptions"))
            {
                text = (registryKey?.GetValue("ProductType") as string);
                result = (text != null && !text.Equals("WinNT", StringComparison.OrdinalIgnoreCase));
            }
            return result;
        }

        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        internal static string GetSystemDefaultWebBrowser()
        {
            try
            {
                // Checked in this order, and the first association whose ProgId resolves to an
                // existing executable wins, so an https choice takes precedence over http and the
                // file-extension choices.
                string[] array = new string[]
                {
                    "Software\\Microsoft\\Windows\\Shell\\Associations\\URLAssociations\\https\\UserChoice",
                    "Software\\Microsoft\\Windows\\Shell\\Associations\\URLAssociations\\http\\UserChoice",
                    "Software\\Microsoft\\Windows\\Shell\\Associations\\URLAssociations\\.htm\\UserChoice",
                    "Software\\Microsoft\\Windows\\Shell\\Associations\\URLAssociations\\.html\\UserChoice"
                };
                for (int i = 0; i < array.Length; i++)
                {
                    string subkey = array[i];
                    string text = Utilities.ReadRegistryString(Registry.CurrentUser, subkey, "ProgId");
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        // Passing null reads the key's default value, which holds the open command
                        // line, typically a quoted path followed by arguments such as %1.
                        string text2 = Utilities.ExtractExecutablePath(Utilities.ReadRegistryString(Registry.ClassesRoot, text + "\\shell\\open\\command", null));
                        if (!string.IsNullOrWhiteSpace(text2))
                        {
                            // Commands may contain variables such as %ProgramFiles%; expanding
                            // them before File.Exists is needed, or the existence test would run
                            // on the literal text.
                            text2 = Environment.ExpandEnvironmentVariables(text2);
                            if (File.Exists(text2))
                            {
                                return text2;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError(string.Concat(new string[]
                {
                    "----------||||| - ",
                    ex.Message,
                    " - ",
                    ex.StackTrace
                }));
            }
            // Empty string means no association resolved to an existing file, or an error was
            // logged.
            return string.Empty;
        }

        /// <summary>
        /// Returns the value's ToString(), or an empty string for a null root, a blank subkey, a
        /// missing key or a missing value; it never returns null.
        /// </summary>
        private static string ReadRegistryString(RegistryKey root, string subkey, string valueName)
        {
            if (root == null || string.IsNullOrWhiteSpace(subkey))
            {
                return string.Empty;
            }
            string result;
            using (RegistryKey registryKey = root.OpenSubKey(subkey, false))
            {
                if (registryKey == null)
                {
                    result = string.Empty;
                }
                else
                {
                    object value = registryKey.GetValue(valueName);
                    result = ((value == null) ? string.Empty : value.ToString());
                }
            }
            return result;
        }

        /// <summary>
        /// Pulls the program path out of a shell command line. The quoted form "C:\Program
        /// Files\App\app.exe" --flag %1 gives C:\Program Files\App\app.exe. The unquoted form
        /// C:\Apps\app.exe -url %1 is cut after the first .exe, giving C:\Apps\app.exe. Anything
        /// without quotes or .exe yields an empty string.
        /// </summary>
        private static string ExtractExecutablePath(string command)
        {
            if (string.IsNullOrWhiteSpace(command))
            {
                return string.Empty;
            }
            command = command.Trim();
            if (command.StartsWith("\""))
            {
                int num = command.IndexOf('"', 1);
                // num > 1 rejects an empty pair of quotes; that case falls through to the .exe
                // search.
                if (num > 1)
                {
                    return command.Substring(1, num - 1);
                }
            }
            int num2 = command.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            if (num2 >= 0)
            {
                // num2 + 4 keeps the four characters of .exe; stray quotes around the remainder
                // are trimmed.
                return command.Substring(0, num2 + 4).Trim().Trim(new char[]
                {
                    '"'
                });
            }
            return string.Empty;
        }

        /// <summary>
        /// True when any running process, matched by lowercase name, is in the built-in web app
        /// list or in the user list, and that name has at least one thread that is not suspended. A
        /// user-list name is skipped when the same list also holds "-name". Any exception, for
        /// example from a process exiting during enumeration, is logged and gives false.
        /// </summary>
        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        internal static bool BrowserProcessIsRunning()
        {
            bool result;
            try
            {
                // Snapshot of the processes at this moment; processes started later are not seen
                // in this pass.
                foreach (Process process in Process.GetProcesses().ToList<Process>())
                {
                    string processName = process.ProcessName.ToLowerInvariant();
                    // The '-' prefix in the user list works as an opt-out: with both app and -app
                    // listed, app is not counted.
                    if ((LocalSettings._WebAppsList.Contains(processName) || (LocalSettings._UserWebAppsList.Contains(processName) && !LocalSettings._UserWebAppsList.Contains("-" + processName))) && Utilities.IsAnActiveProcessRunning(process))
                    {
                        result = true;
                        return result;
                    }
                }
                result = false;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("BrowserProcessIsRunning - " + ex.Message + " - " + ex.StackTrace);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Looks at every process sharing p's name, not just p, and returns true at the first
        /// thread that is not in a suspended wait. The foreach returns on its first non-suspended
        /// thread, so later threads are not examined. Names whose processes have only suspended
        /// threads, or no threads, give false.
        /// </summary>
        internal static bool IsAnActiveProcessRunning(Process p)
        {
            Process[] processesByName = Process.GetProcessesByName(p.ProcessName);
            for (int i = 0; i < processesByName.Length; i++)
            {
                Process process = processesByName[i];
                if (process.Threads.Count != 0)
                {
                    foreach (object obj in process.Threads)
                    {
                        ProcessThread processThread = (ProcessThread)obj;
                        // Only threads waiting with reason Suspended are skipped; any other state
                        // or wait reason counts as active.
                        if (processThread.ThreadState == System.Diagnostics.ThreadState.Wait && processThread.WaitReason == ThreadWaitReason.Suspended)
                        {
                            continue;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Records the names of processes that own TCP connections. Each PID of 1000 or more is
        /// handled once: it is added to LocalSettings._TCPPIDList before its name is resolved, so a
        /// PID whose lookup fails is not retried later. New names not in the exclusion list are
        /// appended to LocalSettings._TCPAppsList, which persists across calls.
        /// </summary>
        internal void DetectTCPApps()
        {
            try
            {
                bool flag = false;
                using (TCPConnections tcpconnections = new TCPConnections())
                {
                    foreach (TCPConnections.MIB_TCPROW_OWNER_PID mib_TCPROW_OWNER_PID in tcpconnections.GetAllConnections())
                    {
                        // Per-row failures, such as a process exiting between the TCP table read
                        // and GetProcessById, are swallowed so that one row cannot stop the scan.
                        try
                        {
                            if (mib_TCPROW_OWNER_PID.PID >= 1000 && !LocalSettings._TCPPIDList.Contains(mib_TCPROW_OWNER_PID.PID))
                            {
                                LocalSettings._TCPPIDList.Add(mib_TCPROW_OWNER_PID.PID);
                                string text = Process.GetProcessById(mib_TCPROW_OWNER_PID.PID).ProcessName.ToLower();
                                if (!LocalSettings._ExcludedTCPAppsList.Contains(text) && !LocalSettings._TCPAppsList.Contains(text))
                                {
                                    LocalSettings._TCPAppsList.Add(text);
                                    flag = true;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // Persists only when a new name was added, as a comma-joined list; for example,
                // two names give name1,name2.
                if (flag)
                {
                    VSSettings.SetStringItem("TCP", string.Join(",", LocalSettings._TCPAppsList));
                }
            }
            catch (Exception ex2)
            {
                DeveloperLog.LogError(string.Concat(new string[]
                {
                    "DetectTCPApps - ",
                    ex2.Message,
                    " - ",
                    ex2.StackTrace
                }));
            }
        }

        /// <summary>
        /// Returns the name of the process that owns the foreground window, or an empty string
        /// after logging any failure, for example when the PID lookup throws.
        /// </summary>
        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        internal static string GetForegroundProcessName()
        {
            string result;
            try
            {
                IntPtr foregroundWindow = NativeMethods.GetForegroundWindow();
                int id = 0;
                NativeMethods.GetWindowThreadProcessId(foregroundWindow, ref id);
                Process processById = Process.GetProcessById(id);
                // Store-style apps are drawn inside an ApplicationFrameHost frame while the real
                // app owns the child CoreWindow. The PID is therefore read from that child when
                // one exists; otherwise the host's name is returned.
                if (processById.ProcessName.Equals("ApplicationFrameHost", StringComparison.InvariantCultureIgnoreCase))
                {
                    IntPtr intPtr = NativeMethods.FindWindowEx(foregroundWindow, IntPtr.Zero, "Windows.UI.Core.CoreWindow", null);
                    if (intPtr != IntPtr.Zero)
                    {
                        foregroundWindow = intPtr;
                        NativeMethods.GetWindowThreadProcessId(foregroundWindow, ref id);
                        processById = Process.GetProcessById(id);
                    }
                }
                result = processById.ProcessName;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("GetForegroundProcessName - " + ex.Message + " - " + ex.StackTrace);
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Asks WinINet whether a connection is configured; the returned flags are discarded, and a
        /// true result does not prove the internet is reachable.
        /// </summary>
        internal static bool IsNetworkConnected()
        {
            int num = 0;
            return NativeMethods.InternetGetConnectedState(ref num, 0);
        }

        /// <summary>
        /// Returns false at once in offline mode or with no network, which avoids waiting on
        /// request timeouts. Otherwise it tries two connectivity-check endpoints in order and
        /// returns true on the first that answers. Timeout is in milliseconds per request, so the
        /// worst case is roughly twice Timeout.
        /// </summary>
        internal static bool CheckForInternetConnection(int Timeout)
        {
            if (LocalSettings._OfflineMode || !Utilities.IsNetworkConnected())
            {
                return false;
            }
            string[] array = new string[]
            {
                "http://google.com/generate_204",
                "http://gstatic.com/generate_204"
            };
            for (int i = 0; i < array.Length; i++)
            {
                if (Utilities.UrlRespondsOk(array[i], Timeout))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends a HEAD request so that no body is downloaded, and only 200 or 204 counts as
        /// success. Error statuses make GetResponse throw, and those, like timeouts and DNS
        /// failures, end in false.
        /// </summary>
        private static bool UrlRespondsOk(string url, int timeout)
        {
            bool result;
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                httpWebRequest.Method = "HEAD";
                httpWebRequest.Timeout = timeout;
                httpWebRequest.AllowAutoRedirect = true;
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    result = (httpWebResponse.StatusCode == HttpStatusCode.OK || httpWebResponse.StatusCode == HttpStatusCode.NoContent);
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Checks that the server URL held in CurrentData can be opened for reading; the stream is
        /// opened and closed without reading. Offline mode or no network gives false without a
        /// request. Request failures give false without logging; only errors outside the request
        /// are logged.
        /// </summary>
        internal static bool CheckForConnectionToVoodooURL(int Timeout)
        {
            bool result;
            try
            {
                if (LocalSettings._OfflineMode || !Utilities.IsNetworkConnected())
                {
                    return false;
                }
                try
                {
                    using (MyWebClient myWebClient = new MyWebClient(Timeout))
                    {
                        using (myWebClient.OpenRead(CurrentData.CyberLockURL))
                        {
                            result = true;
                        }
                    }
                }
                catch (Exception)
                {
                    result = false;
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("CheckForConnectionToVoodooURL - " + ex.Message + " - " + ex.StackTrace);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Resolves the name into an absolute path through FileInfo.FullName, relative to the
        /// current directory when the name is not rooted; the file need not exist.
        /// </summary>
        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        internal static string GetLongFilename(string sShortName)
        {
            return new FileInfo(sShortName).FullName;
        }

        /// <summary>
        /// Builds a pipe-delimited signature record for a signable file, in the order
        /// GetDigitalSignatureResults splits it: thumbprint, organization, Verify() result,
        /// ValidateDigitalSignature.IsTrusted result, SQL.IsDigitalSignatureVoodooVerified result
        /// and issuer common name. Returns MicrosoftSigned for catalog-signed files when
        /// checkCatSig is true. Unsupported types, unsigned files and any failure give an empty
        /// string.
        /// </summary>
        internal static string GetDigitalSignature(string processPath, bool checkCatSig = true)
        {
            X509Certificate secondX509Certificate = null;
            string text = string.Empty;
            X509Certificate2 x509Certificate = null;
            string result;
            try
            {
                if (!CurrentData.IsSignableFileType(processPath))
                {
                    result = string.Empty;
                }
                else
                {
                    // A valid catalog signature, or a path that literally begins with Microsoft
                    // Corporation, returns before the embedded certificate is read; pass
                    // checkCatSig false to always inspect the embedded signature.
                    if (checkCatSig && (CatalogSignatureVerifier.HasValidCatalogSignature(processPath, false) || processPath.StartsWith("Microsoft Corporation")))
                    {
                        return "MicrosoftSigned";
                    }
                    // Reads the embedded Authenticode certificate; for an unsigned file this
                    // throws CryptographicException, which is handled below by returning the
                    // still-empty record.
                    secondX509Certificate = X509Certificate.CreateFromSignedFile(processPath);
                    if (secondX509Certificate == null || secondX509Certificate.Handle == IntPtr.Zero)
                    {
                        result = string.Empty;
                    }
                    else
                    {
                        x509Certificate = new X509Certificate2(secondX509Certificate);
                        if (string.IsNullOrEmpty(x509Certificate.Thumbprint))
                        {
                            result = string.Empty;
                        }
                        else
                        {
                            string text2 = string.Empty;
                            string text3 = string.Empty;
                            string text4 = string.Empty;
                            bool flag = false;
                            if (x509Certificate.Thumbprint.Length > 0)
                            {
                                text2 = x509Certificate.Thumbprint;
                            }
                            if (x509Certificate.SubjectName.Name.Length > 0)
                            {
                                if (x509Certificate.SubjectName.Name.Contains("O="))
                                {
                                    // Takes the O= attribute up to the next attribute. For CN=App,
                                    // O=Acme Ltd, L=Town, C=US, cutting at O= and removing it
                                    // leaves Acme Ltd, L=Town, C=US. The first = is then at index
                                    // 11, and subtracting 3 drops ", L", leaving Acme Ltd.
                                    // Remaining commas are stripped.
                                    text3 = x509Certificate.SubjectName.Name.Substring(x509Certificate.SubjectName.Name.IndexOf("O=")).Replace("O=", "");
                                    text3 = text3.Substring(0, text3.Contains("=") ? text3.IndexOf("=") - 3 : text3.Length).TrimEnd(new char[]
                                    {
                                        ','
                                    }).Replace(",", "").Replace(",", "").Trim();
                                }
                                else
                                {
                                    // Without an O= attribute the whole subject is used, minus CN=
                                    // prefixes and quotes, so other attributes stay in the name.
                                    text3 = x509Certificate.SubjectName.Name.Replace("CN=", "").Replace("\"", "");
                                }
                            }
                            // The chain is built from the leaf upward. The first element whose
                            // thumbprint differs from the leaf, normally the issuer, supplies the
                            // last record field: its CN value up to the first comma.
                            X509Chain x509Chain = new X509Chain();
                            x509Chain.Build(x509Certificate);
                            foreach (X509ChainElement x509ChainElement in x509Chain.ChainElements)
                            {
                                if (x509ChainElement.Certificate.Thumbprint != x509Certificate.Thumbprint)
                                {
                                    text4 = x509ChainElement.Certificate.SubjectName.Name;
                                    if (text4.Contains("CN="))
                                    {
                                        text4 = text4.Substring(text4.IndexOf("CN=") + 3);
                                        if (text4.Contains(","))
                                        {
                                            text4 = text4.Substring(0, text4.IndexOf(","));
                                        }
                                        text4 = text4.Replace(",", "").Trim();
                                    }
                                    break;
                                }
                            }
                            // Verify runs chain validation under the default policy, and its
                            // result becomes the third field.
                            if (x509Certificate.Verify())
                            {
                                flag = true;
                            }
                            if (!string.IsNullOrEmpty(text2))
                            {
                                // Bool values such as flag concatenate as True or False, which
                                // GetDigitalSignatureResults compares against the text True.
                                text = string.Concat(new object[]
                                {
                                    text2,
                                    "|",
                                    text3,
                                    "|",
                                    flag,
                                    "|",
                                    ValidateDigitalSignature.IsTrusted(processPath),
                                    "|",
                                    SQL.IsDigitalSignatureVoodooVerified(text3),
                                    "|",
                                    text4
                                });
                            }
                            result = text;
                        }
                    }
                }
            }
            catch (CryptographicException)
            {
                result = text;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("GetDigitalSignature((CodeSign) - " + ex.Message + " - " + ex.StackTrace);
                result = text;
            }
            finally
            {
                // Releases certificate resources on every path, including the early returns.
                if (secondX509Certificate != null)
                {
                    secondX509Certificate.Reset();
                }
                if (x509Certificate != null)
                {
                    x509Certificate.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Splits the record produced by GetDigitalSignature and fills the container's signer
        /// fields in order, setting only the fields present; a 3-part record, for example, sets
        /// thumbprint, name and validity. A fourth field other than True, or a fifth below 1, marks
        /// the process as possible signed malware. A conversion failure is logged and leaves the
        /// fields already set in place.
        /// </summary>
        internal static void GetDigitalSignatureResults(ProcessContainer VC)
        {
            try
            {
                if (VC != null && VC.newProcess != null && !string.IsNullOrEmpty(VC.newProcess.ProcessPublisher))
                {
                    string[] array = VC.newProcess.ProcessPublisher.Split(new char[]
                    {
                        '|'
                    });
                    if (array.Length >= 1)
                    {
                        VC.SignerThumbprint = array[0];
                    }
                    if (array.Length >= 2)
                    {
                        VC.SignerName = array[1];
                    }
                    if (array.Length >= 3)
                    {
                        // Convert.ToBoolean accepts True or False regardless of case; any other
                        // text throws and ends the parse.
                        VC.DigitalSignatureValid = Convert.ToBoolean(array[2]);
                    }
                    if (array.Length >= 4)
                    {
                        VC.DigitalSignatureVerified = array[3];
                    }
                    if (array.Length >= 5)
                    {
                        VC.DigitalSignatureVoodooVerified = Convert.ToInt32(array[4]);
                    }
                    if (array.Length >= 6)
                    {
                        VC.CounterSignerName = array[5];
                    }
                    if (!VC.DigitalSignatureVerified.Equals("True") || VC.DigitalSignatureVoodooVerified < 1)
                    {
                        VC.PossibleSignedMalware = true;
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("GetDigitalSignatureResults - " + ex.Message + " - " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the signer organization only when the embedded certificate has a thumbprint and
        /// passes Verify. A valid catalog signature first sets Microsoft Corporation. That value
        /// stays when reading the embedded certificate throws, but is replaced when an embedded
        /// certificate verifies. Failures are logged only after a certificate was created, so
        /// unsigned files return without a log entry.
        /// </summary>
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        internal static string GetDigitalSignatureSignerName(string processPath)
        {
            X509Certificate secondX509Certificate = null;
            string result = string.Empty;
            X509Certificate2 x509Certificate = null;
            try
            {
                if (CurrentData.FilePathHasInvalidChars(processPath))
                {
                    result = string.Empty;
                }
                else if (processPath.Length < 1)
                {
                    result = string.Empty;
                }
                else
                {
                    // Only a leading %SystemRoot% or %SystemDrive% is expanded, so
                    // %SystemRoot%\System32\x.exe becomes the Windows folder path; other variables
                    // are left as literal text.
                    if (processPath.StartsWith("%SystemRoot%"))
                    {
                        processPath = processPath.Replace("%SystemRoot%", Environment.GetEnvironmentVariable("SystemRoot"));
                    }
                    if (processPath.StartsWith("%SystemDrive%"))
                    {
                        processPath = processPath.Replace("%SystemDrive%", Environment.GetEnvironmentVariable("SystemDrive"));
                    }
                    if (!CurrentData.IsSignableFileType(processPath))
                    {
                        result = string.Empty;
                    }
                    else
                    {
                        if (CatalogSignatureVerifier.HasValidCatalogSignature(processPath, false) || processPath.StartsWith("Microsoft Corporation"))
                        {
                            result = "Microsoft Corporation";
                        }
                        secondX509Certificate = X509Certificate.CreateFromSignedFile(processPath);
                        x509Certificate = new X509Certificate2(secondX509Certificate);
                        string text = string.Empty;
                        string text2 = string.Empty;
                        bool flag = false;
                        if (x509Certificate.Thumbprint.Length > 0)
                        {
                            text = x509Certificate.Thumbprint;
                        }
                        if (x509Certificate.SubjectName.Name.Length > 0)
                        {
                            if (x509Certificate.SubjectName.Name.Contains("O="))
                            {
                                text2 = x509Certificate.SubjectName.Name.Substring(x509Certificate.SubjectName.Name.IndexOf("O=")).Replace("O=", "");
                                // Same O= extraction as in GetDigitalSignature, with quotes also
                                // removed.
                                text2 = text2.Substring(0, text2.Contains("=") ? text2.IndexOf("=") - 3 : text2.Length).TrimEnd(new char[]
                                {
                                    ','
                                }).Replace("O=", "").Replace("\"", "").Trim();
                            }
                            else
                            {
                                text2 = x509Certificate.SubjectName.Name.Replace("CN=", "").Replace("\"", "");
                            }
                        }
                        if (x509Certificate.Verify())
                        {
                            flag = true;
                        }
                        if (!string.IsNullOrEmpty(text) && flag)
                        {
                            result = text2;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (secondX509Certificate != null)
                {
                    DeveloperLog.LogError("GetDigitalSignatureSignerName - " + ex.Message + " - " + ex.StackTrace);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns 0 for a null or empty path. When FileInfo throws, for example for a missing file
        /// or denied access, the size is taken from CSM's GetGUIFileSize instead.
        /// </summary>
        internal static long GetFileSize(string processPath)
        {
            long result;
            try
            {
                if (string.IsNullOrEmpty(processPath))
                {
                    result = 0L;
                }
                else
                {
                    result = new FileInfo(processPath).Length;
                }
            }
            catch
            {
                result = CSM.Get().GetGUIFileSize(processPath);
            }
            return result;
        }

        /// <summary>
        /// Returns true when opening with FileShare.None fails with IOException, meaning another
        /// handle holds the file. FileMode.OpenOrCreate creates an empty file when the path does
        /// not exist. Exceptions other than IOException, such as access denied, reach the caller.
        /// </summary>
        internal static bool IsFileLocked(string filePath)
        {
            bool result;
            try
            {
                using (File.Open(filePath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.None))
                {
                }
            }
            catch (IOException)
            {
                result = true;
                return result;
            }
            result = false;
            return result;
        }

        /// <summary>
        /// Any failure to open for reading returns false, including a missing file or a sharing
        /// conflict, so false does not by itself prove a permission problem.
        /// </summary>
        internal static bool DoesUserHaveReadPermissions(string filePath)
        {
            bool result;
            try
            {
                File.Open(filePath, FileMode.Open, FileAccess.Read).Dispose();
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// True only for an existing file reached through a drive letter that is ready and not a
        /// network drive, or through a rooted path without a drive letter. UNC paths, relative
        /// paths (empty root) and any exception return false.
        /// </summary>
        internal static bool IsLocalFileAndExists(string path)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(path))
                {
                    return false;
                }
                if (path.StartsWith("\\\\"))
                {
                    return false;
                }
                string pathRoot = Path.GetPathRoot(path);
                if (string.IsNullOrEmpty(pathRoot))
                {
                    return false;
                }
                if (Path.IsPathRooted(path) && pathRoot.Length >= 2 && pathRoot[1] == ':')
                {
                    char c = char.ToUpperInvariant(pathRoot[0]);
                    if (c >= 'A' && c <= 'Z')
                    {
                        // Requires the normalized full path to begin with the same root text;
                        // otherwise the path is treated as not local.
                        if (!Path.GetFullPath(path).StartsWith(pathRoot))
                        {
                            return false;
                        }
                        DriveInfo driveInfo = new DriveInfo(pathRoot);
                        if (!driveInfo.IsReady)
                        {
                            return false;
                        }
                        if (driveInfo.DriveType == DriveType.Network)
                        {
                            return false;
                        }
                    }
                }
                return File.Exists(path);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True for UNC paths and for drive-letter paths on ready network drives, such as mapped
        /// drives. Relative paths, other roots, drives that are not ready and any exception give
        /// false. The file itself is not checked.
        /// </summary>
        internal static bool IsNetworkFile(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }
            bool result;
            try
            {
                if (path.StartsWith("\\\\"))
                {
                    result = true;
                    return result;
                }
                if (!Path.IsPathRooted(path))
                {
                    result = false;
                    return result;
                }
                string pathRoot = Path.GetPathRoot(path);
                if (string.IsNullOrEmpty(pathRoot) || pathRoot.Length < 2 || pathRoot[1] != ':')
                {
                    result = false;
                    return result;
                }
                char c = char.ToUpperInvariant(pathRoot[0]);
                if (c < 'A' || c > 'Z')
                {
                    result = false;
                    return result;
                }
                try
                {
                    DriveInfo driveInfo = new DriveInfo(pathRoot);
                    if (!driveInfo.IsReady)
                    {
                        result = false;
                        return result;
                    }
                    return driveInfo.DriveType == DriveType.Network;
                }
                catch
                {
                    result = false;
                    return result;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the value's ToString(), or an empty string when the key or value is missing or
        /// the read throws; a throw is also logged.
        /// </summary>
        internal static string ReadHKLMRegistryValue(string subkey, string value)
        {
            string result;
            try
            {
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(subkey))
                {
                    if (registryKey != null && registryKey.GetValue(value) != null)
                    {
                        result = registryKey.GetValue(value).ToString();
                    }
                    else
                    {
                        result = "";
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("ReadHKLMRegistryValue - " + ex.Message + " - " + ex.StackTrace);
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Returns a scale factor relative to 96 DPI: AppliedDPI 144 gives 1.5 and 120 gives 1.25.
        /// A missing value reads as the default 96, giving 1.0. A missing key makes GetValue return
        /// null, the cast throws, and 1.0 is returned.
        /// </summary>
        internal static double GetScreenDPI()
        {
            double num;
            try
            {
                num = (float)((int)Registry.GetValue("HKEY_CURRENT_USER\\Control Panel\\Desktop\\WindowMetrics", "AppliedDPI", 96)) / 96f;
            }
            catch
            {
                num = 1.0;
            }
            return num;
        }

        /// <summary>
        /// Maps BuildLabEx to "10" or "11" by searching for build numbers. Builds 19041 and 19045
        /// give 10, and 22621, 22631 and 26100 give 11. Other text containing 10.0 or Windows 10
        /// gives 10, and anything else gives an empty string. Every call also stores the result in
        /// LocalSettings._OSVersion and persists it under OSVersion.
        /// </summary>
        internal static string GetOSVersion()
        {
            string text = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "BuildLabEx", "").ToString();
            string text2 = "";
            if (text.Contains("19041") || text.Contains("19045"))
            {
                text2 = "10";
            }
            else if (text.Contains("22621") || text.Contains("22631") || text.Contains("26100"))
            {
                text2 = "11";
            }
            else if (text.Contains("10.0") || text.Contains("Windows 10"))
            {
                text2 = "10";
            }
            LocalSettings._OSVersion = text2;
            VSSettings.SetStringItem("OSVersion", text2);
            return text2;
        }

        /// <summary>
        /// Returns 2 when CPU 0's identifier contains x86, 1 for any other identifier or a missing
        /// key or value, and 0 after a logged exception.
        /// </summary>
        internal static int GetSystemArchitecture()
        {
            int result;
            try
            {
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0"))
                {
                    string text = ((registryKey != null) ? registryKey.GetValue("Identifier") : null)?.ToString();
                    if (text != null && text.Contains("x86"))
                    {
                        result = 2;
                    }
                    else
                    {
                        result = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("GetSystemArchitecture - " + ex.Message + " - " + ex.StackTrace);
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Matches only the literal substring Windows 10 Home in ProductName; other editions and
        /// versions give false.
        /// </summary>
        internal static bool IsWindowsHomeEdition()
        {
            return Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName", "").ToString().Contains("Windows 10 Home");
        }

        /// <summary>
        /// A 64-bit process implies a 64-bit OS. A 32-bit process calls IsWow64Process after
        /// confirming kernel32 exports it, and the result is true only when the call succeeds and
        /// reports the process as running under WOW64.
        /// </summary>
        internal static bool Is64BitOperatingSystem()
        {
            return IntPtr.Size == 8 || (Utilities.DoesWin32MethodExist("kernel32.dll", "IsWow64Process") && NativeMethods.IsWow64Process(NativeMethods.GetCurrentProcess(), out bool flag) && flag);
        }

        /// <summary>
        /// GetModuleHandle finds only modules already loaded in this process, so an unloaded DLL
        /// gives false even if it exists on disk.
        /// </summary>
        internal static bool DoesWin32MethodExist(string moduleName, string methodName)
        {
            IntPtr moduleHandle = NativeMethods.GetModuleHandle(moduleName);
            return !(moduleHandle == IntPtr.Zero) && !(NativeMethods.GetProcAddress(moduleHandle, methodName) == UIntPtr.Zero);
        }

        /// <summary>
        /// Seconds since the last keyboard or mouse input in this session. The input tick is
        /// subtracted from the current tick in milliseconds and divided by 1000, so 125000 - 5000 =
        /// 120000 ms gives 120. Unsigned subtraction keeps the difference correct when the 32-bit
        /// tick counter wraps. Returns 0 when GetLastInputInfo fails and -1 on an exception.
        /// </summary>
        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        internal static int GetIdleSeconds()
        {
            NativeMethods.LASTINPUTINFO lastinputinfo = default(NativeMethods.LASTINPUTINFO);
            int result;
            try
            {
                // cbSize must hold the struct size before the call, or the API rejects the
                // request.
                lastinputinfo.cbSize = (uint)Marshal.SizeOf<NativeMethods.LASTINPUTINFO>(lastinputinfo);
                lastinputinfo.dwTime = 0U;
                if (NativeMethods.GetLastInputInfo(ref lastinputinfo))
                {
                    result = Convert.ToInt32(string.Format(Convert.ToString((NativeMethods.GetTickCount() - lastinputinfo.dwTime) / 1000U), 0));
                }
                else
                {
                    result = 0;
                }
            }
            catch (Exception)
            {
                result = -1;
            }
            finally
            {
                lastinputinfo = default(NativeMethods.LASTINPUTINFO);
            }
            return result;
        }

        /// <summary>
        /// Averages only the arguments within [0, 1]; out-of-range values and NaN are ignored. For
        /// example, 0.2, 0.6 and -1 give (0.2 + 0.6) / 2 = 0.4. If no argument qualifies, the
        /// result is -1.
        /// </summary>
        internal static double CalculateProbability(double p1, double p2, double p3)
        {
            int num = 0;
            double[] array = new double[]
            {
                p1,
                p2,
                p3
            };
            double num2 = 0.0;
            for (int i = 0; i < array.Length; i++)
            {
                double num3 = array[i];
                if (num3 >= 0.0 && num3 <= 1.0)
                {
                    num2 += num3;
                    num++;
                }
            }
            double result;
            if (num == 0)
            {
                result = -1.0;
            }
            else
            {
                result = num2 / (double)num;
            }
            return result;
        }

        /// <summary>
        /// Reads the Date header of a response from the NIST time service with a 1000 ms timeout
        /// and parses it as an RFC 1123 style GMT timestamp. Any failure, including a header in
        /// another format, falls back to the local clock's DateTime.UtcNow.
        /// </summary>
        internal static DateTime GetNistTime()
        {
            DateTime result;
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create("http://nist.time.gov/actualtime.cgi");
                httpWebRequest.Timeout = 1000;
                result = DateTime.ParseExact(httpWebRequest.GetResponse().Headers["Date"], "ddd, dd MMM yyyy HH:mm:ss 'GMT'", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.AssumeUniversal);
            }
            catch (Exception)
            {
                result = DateTime.UtcNow;
            }
            return result;
        }

        /// <summary>
        /// min is inclusive and max exclusive, so GetRandom(1, 4) yields 1, 2 or 3; Next throws if
        /// min exceeds max.
        /// </summary>
        internal static int GetRandom(int min, int max)
        {
            int result;
            lock (Utilities.RandomSeed)
            {
                result = Utilities.RandomSeed.Next(min, max);
            }
            return result;
        }

        /// <summary>
        /// Queries the MpsSvc service; when the service is missing or cannot be queried, an info
        /// entry is logged and false is returned.
        /// </summary>
        internal static bool IsWindowsDefenderFirewallServiceIsRunning()
        {
            bool result;
            try
            {
                using (ServiceController serviceController = new ServiceController("MpsSvc"))
                {
                    result = (serviceController.Status == ServiceControllerStatus.Running);
                }
            }
            catch (Exception)
            {
                DeveloperLog.LogInfo("Windows Defender Firewall");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Downloads the published version page and takes the first number-like match, then
        /// compares it with the same pattern applied to LocalSettings._CurrentVersionNumber as
        /// decimals; for example, 5.3 against 5.1 means an update. Returns the whole page text when
        /// the server is newer and NoUpdate when it is equal or older. Any failure, including a
        /// page with no match, returns Cannot Locate Server.
        /// </summary>
        [EnvironmentPermission(SecurityAction.Demand, Unrestricted = true)]
        internal static string CheckForUpdate()
        {
            string result;
            try
            {
                Regex regex = new Regex("([0-9]+.[0-9]+)");
                string text = new StreamReader(WebRequest.Create("http://quadatec.com/current-version-desktop.html").GetResponse().GetResponseStream()).ReadToEnd();
                if (decimal.Parse(regex.Match(text).Value, CultureInfo.InvariantCulture.NumberFormat) > decimal.Parse(regex.Match(LocalSettings._CurrentVersionNumber).Value, CultureInfo.InvariantCulture.NumberFormat))
                {
                    result = text;
                }
                else
                {
                    result = "NoUpdate";
                }
            }
            catch (Exception)
            {
                result = "Cannot Locate Server";
            }
            return result;
        }

        /// <summary>
        /// Accepts a file as a known installer only when its version info has the expected company
        /// name and one of two product names, and the file contains the Inno Setup marker. After
        /// that, either a verified signature whose thumbprint matches CurrentData.NewSigThumbprint
        /// or OldSigThumbprint, or a database match on product version and file hash, is enough.
        /// </summary>
        internal static bool IsValidQuadaTecInstaller(ProcessContainer VC)
        {
            bool result;
            try
            {
                if (FileVersionInfo.GetVersionInfo(VC.newProcess.ProcessPath).CompanyName?.Trim() != "QuadaTec")
                {
                    result = false;
                }
                else if (FileVersionInfo.GetVersionInfo(VC.newProcess.ProcessPath).ProductName?.Trim().Equals("QuadaTec Installer") == true || FileVersionInfo.GetVersionInfo(VC.newProcess.ProcessPath).ProductName?.Trim().Equals("QuadaTec Tweak Installer") == true)
                {
                    if (Utilities.IsInnoSetupExecutable(VC.newProcess.ProcessPath))
                    {
                        if (VC.DigitalSignatureVerified.Equals("True"))
                        {
                            // Thumbprints are upper-cased before comparison, so the stored
                            // constants must be upper case to match.
                            if (VC.SignerThumbprint.ToUpper().Equals(CurrentData.NewSigThumbprint) || VC.SignerThumbprint.ToUpper().Equals(CurrentData.OldSigThumbprint))
                            {
                                return true;
                            }
                        }
                        // Also reached when the signature check fails, so a matching version and
                        // hash can still accept an unsigned or differently signed build. A missing
                        // ProductVersion is passed as an empty string.
                        if (SQL.IsValidQuadaTecFile("InnoSetup", FileVersionInfo.GetVersionInfo(VC.newProcess.ProcessPath).ProductVersion?.Trim() ?? "", "InnoSetup", VC.newProcess.ProcessHash))
                        {
                            return true;
                        }
                    }
                    result = false;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception)
            {
                // Any exception, for example from a null path or thumbprint, yields false.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Loads the entire file, decodes it as ASCII (bytes above 127 become '?'), and looks for
        /// the plain text Inno Setup. A read failure gives false, and memory use grows with file
        /// size.
        /// </summary>
        internal static bool IsInnoSetupExecutable(string FilePath)
        {
            bool result;
            try
            {
                byte[] bytes = File.ReadAllBytes(FilePath);
                result = Encoding.ASCII.GetString(bytes).Contains("Inno Setup");
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Scans for runs of printable ASCII bytes (32 to 126). Each run ends at a non-printable
        /// byte and is kept only if IsLikelyHumanReadable accepts it and it is new to
        /// uniqueStrings. Callers can share that set across passes so that ASCII and UTF-16 results
        /// are not duplicated. The last run at the end of data is flushed after the loop.
        /// </summary>
        internal static void ExtractAsciiStrings(byte[] data, List<string> result, HashSet<string> uniqueStrings)
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] >= 32 && data[i] <= 126)
                {
                    stringBuilder.Append((char)data[i]);
                }
                else if (stringBuilder.Length > 0)
                {
                    string text = stringBuilder.ToString();
                    if (Utilities.IsLikelyHumanReadable(text) && uniqueStrings.Add(text))
                    {
                        result.Add(text);
                    }
                    stringBuilder.Clear();
                }
            }
            if (stringBuilder.Length > 0)
            {
                string text = stringBuilder.ToString();
                if (Utilities.IsLikelyHumanReadable(text) && uniqueStrings.Add(text))
                {
                    result.Add(text);
                }
            }
        }

        /// <summary>
        /// Reads 2-byte characters at even offsets only, in machine byte order, which on
        /// little-endian Windows is UTF-16LE; bytes 41 00 42 00 give AB. A string starting at an
        /// odd offset is not aligned with this stepping, and an odd trailing byte is ignored.
        /// Filtering and de-duplication match ExtractAsciiStrings.
        /// </summary>
        internal static void ExtractUnicodeStrings(byte[] data, List<string> result, HashSet<string> uniqueStrings)
        {
            if (data.Length < 2)
            {
                return;
            }
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < data.Length - 1; i += 2)
            {
                char c = BitConverter.ToChar(data, i);
                if (c >= ' ' && c <= '~')
                {
                    stringBuilder.Append(c);
                }
                else if (stringBuilder.Length > 0)
                {
                    string text = stringBuilder.ToString();
                    if (Utilities.IsLikelyHumanReadable(text) && uniqueStrings.Add(text))
                    {
                        result.Add(text);
                    }
                    stringBuilder.Clear();
                }
            }
            if (stringBuilder.Length > 0)
            {
                string text = stringBuilder.ToString();
                if (Utilities.IsLikelyHumanReadable(text) && uniqueStrings.Add(text))
                {
                    result.Add(text);
                }
            }
        }

        /// <summary>
        /// Heuristic filter requiring 6 to 50 characters, only letters, digits, _ / : . and space,
        /// at least 70% letters, and at least one of a e i o u. C:/Windows has 8 letters in 10
        /// characters (0.8) and vowels, so it passes; abc123456 has a ratio of 3/9 and fails.
        /// </summary>
        internal static bool IsLikelyHumanReadable(string s)
        {
            return s.Length >= 6 && s.Length <= 50 && Utilities.HasOnlyAllowedCharacters(s) && Utilities.GetLetterRatio(s) >= 0.7 && Utilities.ContainsVowel(s);
        }

        private static bool HasOnlyAllowedCharacters(string text)
        {
            foreach (char c2 in text)
            {
                if (!char.IsLetterOrDigit(c2) && c2 != '_' && c2 != '/' && c2 != ':' && c2 != '.' && c2 != ' ')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fraction of characters that are letters; the string is never empty here because
        /// IsLikelyHumanReadable checks the length first.
        /// </summary>
        private static double GetLetterRatio(string text)
        {
            return text.Count(new Func<char, bool>(char.IsLetter)) / (double)text.Length;
        }

        /// <summary>
        /// Counts only a, e, i, o and u, so a string whose only vowel-like letter is y fails.
        /// </summary>
        private static bool ContainsVowel(string text)
        {
            foreach (char c2 in text.ToLower())
            {
                if (c2 == 'a' || c2 == 'e' || c2 == 'i' || c2 == 'o' || c2 == 'u')
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For an existing local file the icon is extracted directly. Other paths, such as network
        /// files, are copied into an IconCache folder under Paths.UtilityPath, the icon is read
        /// from the copy, and the copy is deleted in finally. Any failure there returns the bundled
        /// program icon, rescaled when its size differs from iconSize.
        /// </summary>
        internal static Bitmap GetAppIcon(string processPath, int iconSize)
        {
            Bitmap result;
            if (Utilities.IsLocalFileAndExists(processPath))
            {
                result = Utilities.GetIcon(processPath, iconSize);
            }
            else
            {
                string text = Path.Combine(Paths.UtilityPath, "IconCache");
                string text2 = Path.Combine(text, Path.GetFileName(processPath));
                try
                {
                    if (!Directory.Exists(text))
                    {
                        Directory.CreateDirectory(text);
                    }
                    // Files from different folders with the same name share one cache path, so any
                    // leftover copy is removed before copying.
                    if (File.Exists(text2))
                    {
                        File.Delete(text2);
                    }
                    File.Copy(processPath, text2);
                    // Resets the attributes, such as read-only, so that the copy can be deleted
                    // afterwards.
                    File.SetAttributes(text2, FileAttributes.Normal);
                    result = Utilities.GetIcon(text2, iconSize);
                }
                catch (Exception)
                {
                    Bitmap programicon = CyberLock.Properties.Resources.programicon;
                    if (programicon.Width != iconSize || programicon.Height != iconSize)
                    {
                        result = new Bitmap(programicon, new Size(iconSize, iconSize));
                    }
                    else
                    {
                        // The resource bitmap is returned as it is when it already has the
                        // requested size.
                        result = programicon;
                    }
                }
                finally
                {
                    if (File.Exists(text2))
                    {
                        File.Delete(text2);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null when the file does not exist; otherwise it returns the associated icon
        /// scaled to a square iconSize bitmap with bicubic interpolation. The caller owns the
        /// returned bitmap.
        /// </summary>
        internal static Bitmap GetIcon(string processPath, int iconSize)
        {
            Bitmap result;
            if (!File.Exists(processPath))
            {
                result = null;
            }
            else
            {
                using (Icon icon = Icon.ExtractAssociatedIcon(processPath))
                {
                    Bitmap bitmap = icon.ToBitmap();
                    Bitmap bitmap2 = new Bitmap(iconSize, iconSize);
                    using (Graphics graphics = Graphics.FromImage(bitmap2))
                    {
                        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graphics.DrawImage(bitmap, new Rectangle(0, 0, iconSize, iconSize), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
                    }
                    result = bitmap2;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the logical processor count but never less than 20, so 8 gives 20 and 32 gives
        /// 32; 20 is also returned on an exception.
        /// </summary>
        internal static int GetCoreCount()
        {
            int result;
            try
            {
                int processorCount = Environment.ProcessorCount;
                if (processorCount > 20)
                {
                    result = processorCount;
                }
                else
                {
                    result = 20;
                }
            }
            catch
            {
                result = 20;
            }
            return result;
        }

        /// <summary>
        /// Opens Explorer on a path and returns an outcome code. For .exe paths the containing
        /// folder opens and 1 is returned without an existence check. For other existing files the
        /// file is selected and 0 is returned; otherwise the result is 1, with an optional message.
        /// Exceptions, including a null path, return 2 with an optional message.
        /// </summary>
        internal static int OpenPathInWindowsExplorer(string ProcessPath, bool ShowPrompt)
        {
            int result;
            try
            {
                if (Path.GetExtension(ProcessPath).Equals(".exe", StringComparison.OrdinalIgnoreCase))
                {
                    string directoryName = Path.GetDirectoryName(ProcessPath);
                    // The quotes keep a folder path with spaces as one argument.
                    Process.Start("explorer.exe", "\"" + directoryName + "\"");
                    result = 1;
                }
                else if (!string.IsNullOrEmpty(ProcessPath) && File.Exists(ProcessPath))
                {
                    string fullPath = Path.GetFullPath(ProcessPath);
                    // The /select, switch opens the folder with the file highlighted.
                    Process.Start("explorer.exe", "/select,\"" + fullPath + "\"");
                    result = 0;
                }
                else
                {
                    if (ShowPrompt)
                    {
                        MessageBox.Show(CurrentData.RM.GetString("oppath0") + Environment.NewLine + Environment.NewLine + ProcessPath, "BrasaVik - CyberLock", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    result = 1;
                }
            }
            catch
            {
                if (ShowPrompt)
                {
                    MessageBox.Show(CurrentData.RM.GetString("oppath2") + Environment.NewLine + Environment.NewLine + ProcessPath, "BrasaVik - CyberLock", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                result = 2;
            }
            return result;
        }

        /// <summary>
        /// Samples screen pixels along a row starting at location and matches their green and blue
        /// components against three pairs of colour values; red is ignored. The first match returns
        /// a localized message built from resource strings, and no match returns an empty string.
        /// The first pass tests the start pixel and then steps right; the second pass steps left
        /// and uses different messages for the same colours.
        /// </summary>
        internal static string PollPixel(Point location, Color color)
        {
            string result = string.Empty;
            Color pixel = Utilities.GetPixel(location);
            int i;
            for (i = 1; i <= 8; i++)
            {
                if ((pixel.G == 85 && pixel.B == 105) || (pixel.G == 70 && pixel.B == 68))
                {
                    return CurrentData.RM.GetString("invadvis1") + " " + CurrentData.RM.GetString("trustblock1");
                }
                if ((pixel.G == 255 && pixel.B == 222) || (pixel.G == 126 && pixel.B == 173))
                {
                    return CurrentData.RM.GetString("invadvis2") + " " + CurrentData.RM.GetString("trustblock2");
                }
                if ((pixel.G == 145 && pixel.B == 255) || (pixel.G == 78 && pixel.B == 197))
                {
                    return CurrentData.RM.GetString("invadvis1") + " " + CurrentData.RM.GetString("trustblock3");
                }
                location = new Point(location.X + 1, location.Y);
                pixel = Utilities.GetPixel(location);
            }
            // After the rightward loop i is 9 while X has moved 8 columns right, so subtracting i
            // places X one column left of the start. pixel keeps the last rightward sample until
            // the next read.
            location = new Point(location.X - i, location.Y);
            for (int j = 1; j <= 8; j++)
            {
                if ((pixel.G == 85 && pixel.B == 105) || (pixel.G == 70 && pixel.B == 68))
                {
                    return CurrentData.RM.GetString("invadvis1") + " " + CurrentData.RM.GetString("trustblock2");
                }
                if ((pixel.G == 255 && pixel.B == 222) || (pixel.G == 126 && pixel.B == 173))
                {
                    return CurrentData.RM.GetString("invadvis2") + " " + CurrentData.RM.GetString("trustblock3");
                }
                if ((pixel.G == 145 && pixel.B == 255) || (pixel.G == 78 && pixel.B == 197))
                {
                    return CurrentData.RM.GetString("invadvis3") + " " + CurrentData.RM.GetString("trustblock1");
                }
                location = new Point(location.X - 1, location.Y);
                pixel = Utilities.GetPixel(location);
            }
            return result;
        }

        /// <summary>
        /// Copies one screen pixel from the desktop device context into the shared 1×1 bitmap with
        /// BitBlt, then reads it back. Both device contexts are released before the bitmap is read.
        /// Concurrent callers share the same bitmap.
        /// </summary>
        private static Color GetPixel(Point c)
        {
            using (Graphics graphics = Graphics.FromImage(Utilities.pixelBitmap))
            {
                using (Graphics graphics2 = Graphics.FromHwnd(IntPtr.Zero))
                {
                    IntPtr hdc = graphics2.GetHdc();
                    NativeMethods.BitBlt(graphics.GetHdc(), 0, 0, 1, 1, hdc, c.X, c.Y, 13369376);
                    graphics.ReleaseHdc();
                    graphics2.ReleaseHdc();
                }
            }
            return Utilities.pixelBitmap.GetPixel(0, 0);
        }

        /// <summary>
        /// Walks the whole control tree under control recursively. It keeps only controls whose
        /// Parent is panel, whose runtime type equals type exactly (subclasses excluded) and that
        /// are Visible, which in WinForms reads false when any ancestor is hidden. The query is
        /// lazy, so it walks the tree again each time it is enumerated.
        /// </summary>
        internal IEnumerable<Control> GetAllPanelControls(Control control, Type type, Panel panel)
        {
            IEnumerable<Control> controls = control.Controls.Cast<Control>();
            return controls.SelectMany((Control ctrl) => this.GetAllPanelControls(ctrl, type, panel)).Concat(controls)
                .Where((Control p) => p.Parent == panel)
                .Where((Control c) => c.GetType() == type)
                .Where((Control c) => c.Visible);
        }
    }
}
