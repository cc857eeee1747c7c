using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;

namespace LanroTor
{
    internal static class CurrentData
    {
        internal static string _CurrentUser = Environment.UserName;
        internal static string _CurrentVersionNumber = Utilities.GetProductVersion();
        internal static System.Guid MachineId;
        internal static String windrive = System.IO.Path.GetPathRoot(Environment.SystemDirectory).ToLower() + @"\";

        // Initialize WhitelistCloudURL with the default value
        internal static string WhitelistCloudURL = "https://whitelistcloud.example/whitelistcloudweb/votes";
        internal static string WhitelistCloudNetURL = "https://hub.example/whitelistcloudweb/votes";

        internal static bool InternetIsActive = false; // Global variable for internet status

        internal static string SQLConnectionString = @"Data Source=.\SQLEXPRESS;Initial Catalog=VoodooSec;User =username;Password=<password>;";
        internal static int CommandTimeout = 5;

        internal static string SiriusAnalysisTableName = "SiriusAnalysis"; // Name of the SQL table
        internal static string SiriusCommandLinesTableName = "SiriusCommandLines"; // Name of the SQL table
        internal static string SignersVerifiedTableName = "SignersVerified"; // Name of the SQL table

        internal static int LLMResultThreshold = 90; // Minimum abs(confidence) for a model result to be taken directly
        internal static int LLMResultNegativeThreshold = -70;

        internal static int CurrentTokens = 0;
        internal static int AggressivePostureThreshold = 90;
        internal static int ModeratePostureThreshold = 80;
        internal static int RelaxedPostureThreshold = 70;
        internal static int Assistant = 0;
        internal static int UserSkillLevel = 1; // 0 Beginner, 1 Intermediate, 2 Advanced
        internal static int AnalysisType = 1; // 0: allow everything, 1: allow unsigned and allow list
        internal static int VerdictType = 1; // 0: allow everything, 1: allow unsigned and allow list
        internal static int SystemArchitecture = Utilities.GetSystemArchitecture();
        internal static bool WindowsSandboxIsInstalled = false;

        // Map to track existing WhitelistCloudUpload records (ProcessPath -> Action)
        internal static System.Collections.Concurrent.ConcurrentDictionary<string, int> WhitelistCloudUploadMap = new System.Collections.Concurrent.ConcurrentDictionary<string, int>();


        internal static string _userLogFileName = Paths.UserLogPath;
        internal static UserLogStorage _userLogStorage = new(_userLogFileName);

        internal static string _signersFileName = Paths.SignersPath;
        internal static SignersStorage _signersStorage = new(_signersFileName);

        // ================================== Resource Manager ====================================

        internal static ResourceManager RM = new(@"LanroTor.ClientMessages",
                                                        System.Reflection.Assembly.GetExecutingAssembly());
        internal static bool VerboseLanguage = false;

        // ================================== Extension Sets (For Processing Only) ====================================

        private static readonly HashSet<string> WindowsExecExts = new(StringComparer.OrdinalIgnoreCase)
        {
            ".exe",  // Standard executable 
            ".dll",  // Dynamic Link Library
            ".sys",  // Windows driver file or system file
            ".ocx",  // ActiveX control
            ".com",  // Legacy executable
            ".x64",  // x64 build
            ".x86",  // Distinguishes from .x64 builds
            ".msi"   // Microsoft installer package
        };

        private static readonly HashSet<string> WindowsScriptExts = new(StringComparer.OrdinalIgnoreCase)
        {
            ".bat",  // Batch file
            ".cmd",  // Windows shell script
            ".ps1",  // PowerShell script
            ".psd1", // PowerShell data file
            ".psm1", // PowerShell module
            ".vbs",  // VBScript
            ".vbe",  // Encoded VBScript
            ".wsf",  // Windows Script File
            ".wsh",  // Windows Script Host
            ".wsc",  // Windows Script Component
            ".ws",   // Legacy script
            ".jse",  // Encoded JScript
            ".wsb",  // Windows Sandbox config
            ".vb",   // VisualBasic source
            ".ds",   // Linker script
        };

        private static readonly HashSet<string> WindowsMacroExts = new(StringComparer.OrdinalIgnoreCase)
        {
            ".docm", // Word macro-enabled
            ".dotm", // Word macro template
            ".xlsm", // Excel macro-enabled
            ".xltm", // Excel macro template
            ".xlam", // Excel add-in with VBA
            ".pptm", // PowerPoint macro-enabled
            ".ppam"  // PowerPoint add-in with VBA    
        };

        private static readonly HashSet<string> WindowsSignableFiles = new(StringComparer.OrdinalIgnoreCase)
        {
            // Windows Executables and Libraries
            ".exe", // Executable
            ".dll", // Dynamic Link Library
            ".sys", // Windows driver file or system file
            ".cpl", // Control Panel item
            ".scr", // Screen saver
            ".mui", // Multilingual User Interface

            // Microsoft Installer Files
            ".msi", // Software installer package

            // Microsoft Office and Document Files
            ".docx", // Word document
            ".docm", // Word document with macros
            ".dotm", // Word template with macros
            ".xlsx", // Excel worksheet
            ".xlsm", // Excel workbook with macros
            ".xltm", // Excel template with macros
            ".xlam", // Excel add-in with macros
            ".pptx", // PowerPoint presentation
            ".pptm", // PowerPoint presentation with macros
            ".ppam", // PowerPoint add-in with macros

            // Microsoft Script and Compiled Files
            ".ps1", // PowerShell script
            ".vbs", // VBScript file
            ".wsf", // Windows script file
            ".hta", // HTML application

            // Microsoft Help and Documentation Files
            ".chm", // Compiled help file

            // Microsoft Cabinet and Archive Files
            ".cab", // Cabinet archive

            // Windows Update and Security Files
            ".cat"  // Security Catalog File (Driver signing, Windows Update integrity checks)
        };

        private static readonly HashSet<string> WindowsCatSigFiles = new(StringComparer.OrdinalIgnoreCase)
        {
            // Security Catalog File (Driver signing, Windows Update integrity checks)
            ".cat", // Windows Security Catalog Update
            ".ps1", // PowerShell script
            ".vbs", // VBScript file
            ".wsf", // Windows script file
            ".hta", // HTML application
            ".chm", // Compiled help file
            ".cab", // Cabinet archive
            ".mui", // Multilingual User Interface File
            ".docx", // Word document
            ".docm", // Word document with macros
            ".dotm", // Word template with macros
            ".xlsx", // Excel worksheet
            ".xlsm", // Excel workbook with macros
            ".xltm", // Excel template with macros
            ".xlam", // Excel add-in with macros
            ".pptx", // PowerPoint presentation
            ".pptm", // PowerPoint presentation with macros
            ".ppam", // PowerPoint add-in with macros
            ".dot", // Old Microsoft Word
            ".doc", // Old Microsoft Word
            ".xls", // Old Microsoft Excel
            ".xlt", // Old Microsoft Excel
            ".ppt", // Old Microsoft PowerPoint
            ".pot", // Old Microsoft PowerPoint
            ".bat", // Batch file
            ".json", // JSON file
            ".cmd", // Windows shell script
            ".vb"   // VisualBasic source
        };

        private static readonly HashSet<string> WindowsParsableCommandLines = new(StringComparer.OrdinalIgnoreCase)
        {
            "msiexec.exe",             // Microsoft Installer
            "cscript.exe",             // Console Based Script Host
            "wscript.exe",             // Windows Based Script Host
            "regsvr32.exe",            // Can be used to launch script files
            "rundll32.exe",            // Can be used to launch DLLs
            "excel.exe",               // Office binary
            "winword.exe",             // Office binary
            "powerpnt.exe",            // Office binary
            "svchost.exe",             // Generic Windows service host
            "notepad.exe",
            "certutil.exe",            // Certificate utility
            "installutil.exe",         // Installs apps
            "cmd.exe",                 // Windows Command Window
            "powershell.exe",          // Windows PowerShell
            "curl.exe",
            "GithubDesktop.exe",
            "keepass.exe",
            "msbuild.exe",             // Can launch scripts or load DLLs
            "teams.exe",
            "npm.cmd",                 // Node Package Manager
            "node.exe",
            "cherrytree.exe",
            "sirius.exe",
            "rufus.exe",
            "amegaversion.exe"
        };

        private static readonly HashSet<string> WindowsElneNorFiles = new(StringComparer.OrdinalIgnoreCase)
        {
            ".exe", // Executable
            ".dll", // Dynamic Link Library
            ".msc", // Management console file
            ".bat"
        };

        internal static readonly HashSet<string> SiriusExtensionSet = new(
            WindowsElneNorFiles.Concat(WindowsScriptExts)
                .Select(ext => ext?.Trim())
                .Where(ext => !string.IsNullOrEmpty(ext)),
            StringComparer.OrdinalIgnoreCase);

        internal static readonly string[] SiriusExtensions = SiriusExtensionSet
            .OrderBy(ext => ext, StringComparer.OrdinalIgnoreCase)
            .ToArray();

        // PE Header constants
        private const ushort IMAGE_FILE_MACHINE_AMD64 = 0x8664;
        private const ushort IMAGE_FILE_MACHINE_I386 = 0x014c;
        private const ushort IMAGE_FILE_MACHINE_ARM = 0x01c0;
        private const ushort IMAGE_FILE_MACHINE_ARM64 = 0xaa64;  // ARM64 (AArch64)
        private const ushort IMAGE_FILE_MACHINE_ARMV7 = 0x01c4;  // ARM (Thumb-2), also used for ARMv7

        private static readonly HashSet<string> WindowsBinaryExts = new(StringComparer.OrdinalIgnoreCase)
        {
            ".exe", ".dll", ".ocx", ".sys"
        };

        private static readonly HashSet<string> WindowsSkipFileTypeForDynamicHash = new(StringComparer.OrdinalIgnoreCase)
        {
            ".pdb", ".dmp", ".log", ".db", ".bak", ".sentinelone_config", ".dbg", ".cat", ".pol", ".config", ".bmp", ".msm", ".exe.sig", ".dll.sig"
        };

        private static readonly HashSet<string> WindowsBlockableFileTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            ".dll", ".exe", ".scr", ".chm", ".dmp", ".so", ".sys", ".mui", ".mst", ".key", ".aes", ".crypt", ".lic", ".sln",
            ".tsp", ".iss", ".cfg", ".cs", ".json", ".ico", ".bmp", ".png", ".msi", ".hxk", ".png", ".js", ".boot"
        };

        private static readonly HashSet<string> HiddenFileExtensions = new(StringComparer.OrdinalIgnoreCase)
        {
            ".tmp", ".part", ".bak", ".old", ".log", ".cache", ".temp"
        };

        private static readonly HashSet<string> commonExecutablesInTempCache = new(StringComparer.OrdinalIgnoreCase)
        {
            ".tmp", ".temp", ".cache", ".downloading", ".partial", ".crdownload", ".part", ".msi", ".exe", ".dll"
        };

        //-------------------------------------------------- Helper --------------------------------------------------

        // ================================== Helper Methods ====================================

        internal static void SetCulture()
        {
            // Fetch language setting from user preferences
            string language = VSSettings.GetStringItem("Language");
            CultureInfo culture = CultureInfo.CreateSpecificCulture(VSSettings.GetStringItem("VS_Locale")); // the culture name; "Language" holds the display name compared below
            CultureInfo currentCulture = CultureInfo.CurrentCulture;

            // Keep the current formatting culture when the default language is selected on an en-US system
            if (language == "English/Inglés" && currentCulture.Name == "en-US")
            {
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = currentCulture;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = culture;
            }
            else
            {
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture;
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = culture;
            }

            // Set verbose language if "Verbose English" or "Inglés detallado" is selected
            VerboseLanguage = language == "Verbose English" || language == "Inglés detallado";
        }

        internal static bool IsExecutablePath(string? filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && WindowsExecExts.Contains(ext);
        }

        internal static bool IsScriptExtension(string? filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && WindowsScriptExts.Contains(ext);
        }

        internal static bool IsMacroExtension(string? filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && WindowsMacroExts.Contains(ext);
        }

        /// <summary>
        ///     Some Windows Apps Can Be Spawned and will launch processes because they are signed and in allowed Processes List
        ///     This allows the Sensor to test signature of the parent.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        internal static bool IsSignableFileType(string? filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && WindowsSignableFiles.Contains(ext);
        }

        internal static bool IsCatSigFileType(string? filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && WindowsCatSigFiles.Contains(ext);
        }

        internal static bool IsParsableCommandLine(string? name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return false;

            return WindowsParsableCommandLines.Contains(name);
        }


        internal static bool IsElneNorFileType(string? filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (string.IsNullOrEmpty(ext) || !WindowsElneNorFiles.Contains(ext))
                return false;

            return true;
        }

        internal static int GetMachineType(string? filePath)
        {
            // Check if the file exists before reading its PE header
            if (!File.Exists(filePath))
            {
                return 0;
            }

            // Open the file in a way that does not restrict other processes
            try
            {
                using var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete,
                    bufferSize: 4096, options: FileOptions.None);

                // Ensure there's enough data for a PE header
                if (stream.Length < 64) // Minimum header size check
                    return 0;

                // Read the DOS header to locate the PE header
                byte[] header = new byte[4096];
                int bytesRead = stream.Read(header, 0, header.Length);

                if (bytesRead < 64) // Ensure at least 64 bytes were read for the DOS header
                    return 0;

                // Read the PE header offset
                int peOffset = BitConverter.ToInt32(header, 60);
                if (peOffset < 0 || peOffset + 6 > bytesRead) // Ensure peOffset is within bounds
                    return 0;

                ushort machineType = BitConverter.ToUInt16(header, peOffset + 4);

                switch (machineType)
                {
                    case IMAGE_FILE_MACHINE_I386:
                        return 1; // 32-bit x86

                    case IMAGE_FILE_MACHINE_AMD64:
                        return 2; // 64-bit x64

                    case IMAGE_FILE_MACHINE_ARM:
                    case IMAGE_FILE_MACHINE_ARMV7:
                        return 3; // 32-bit ARM

                    case IMAGE_FILE_MACHINE_ARM64:
                        return 4; // AArch64 64-bit

                    default:
                        return 0; // Unknown machine type
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        ///     Checks the file extension against the Sirius extension set.
        /// </summary>
        /// <param name="filePath"> File Path the Checked </param>
        /// <returns> Returns a true if it should or false if not. </returns>
        internal static bool IsSiriusFileTypeExtensionOnly(string? filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            if (string.IsNullOrEmpty(ext))
                return false;

            return SiriusExtensionSet.Contains(ext);
        }

        internal static bool IsSiriusFileType(string filePath)
        {
            if (IsElneNorFileType(filePath) || IsScriptExtension(filePath))
                return true;

            return false;
        }

        internal static bool IsAllowedBySignatureOnlyFileType(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && WindowsBlockableFileTypes.Contains(ext);
        }

        internal static bool IsDynamicHashTypeExtension(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && WindowsSkipFileTypeForDynamicHash.Contains(ext);
        }

        internal static bool IsBlockedFileTypeExtension(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            string ext = System.IO.Path.GetExtension(filePath);
            return !string.IsNullOrEmpty(ext) && WindowsBinaryExts.Contains(ext);
        }

        internal static bool IsHiddenExtension(string? filePath)
        {
            // Return false if file path is null or empty
            if (string.IsNullOrWhiteSpace(filePath))
                return false;

            // Get the file name
            string fileName = System.IO.Path.GetFileName(filePath);

            if (string.IsNullOrEmpty(fileName))
                return false;

            // Remove quote characters
            while (fileName.Contains("\""))
                fileName = fileName.Replace("\"", "");


            // Split the filename by '.' and check the last two extensions
            string[] parts = fileName.Split('.');
            if (parts.Length < 3)
                return false;

            string lastExtension = "." + parts[parts.Length - 1];
            string secondlastExtension = "." + parts[parts.Length - 2];

            // Return true if the last extension is hidden and the one before it is a cached executable type
            return HiddenFileExtensions.Contains(lastExtension) && commonExecutablesInTempCache.Contains(secondlastExtension);
        }

        internal static bool FilePathHasInvalidChars(string? processPath)
        {
            return !string.IsNullOrEmpty(processPath) && processPath.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0;
        }

        internal static string RemoveInvalidPathCharacters(string processPath)
        {
            if (string.IsNullOrEmpty(processPath))
                return string.Empty;

            char[] invalidChars = System.IO.Path.GetInvalidPathChars();
            StringBuilder validChars = new StringBuilder();

            // Build the clean path by removing invalid characters
            foreach (char c in processPath)
            {
                if (!invalidChars.Contains(c))
                {
                    validChars.Append(c);
                }
            }

            string result = validChars.ToString();

            // Remove image path identifiers
            if (result.StartsWith("\\device\\harddiskvolume4\\"))
            {
                result = result.Substring("\\device\\harddiskvolume4\\".Length); // Remove the whole device prefix
            }
            else if (result.StartsWith("\\??\\"))
            {
                result = result.Substring(4); // Remove the first 4 characters
            }

            // Replace double backslashes with a single backslash
            if (result.Contains("\\\\"))
            {
                result = result.Replace("\\\\", "\\");
            }

            return result;
        }

        internal static void WriteToUserLog(ProcessItem? Item)
        {
            // Clean up publisher
            string[] parts = Item.ProcessPublisher.Split('|');
            if (parts.Length > 3)
            {
                parts[3] = parts[3] == "Unknown" || parts[3] == "Desconocido" ? "-" : "+";

                // Join back the modified parts
                Item.ProcessPublisher = string.Join(" ", parts);
            }

            // Go ahead and log the process to User Log
            if (!Item.ProcessPath.Equals(" ") & !Item.ProcessPath.Equals("NONE"))
            {
                if (!_userLogStorage.AddUserLog(Item))
                {
                    DeveloperLog.LogError("User Log entry failed.");
                }
            }
        }

        internal static void UpdateActionForUserRequest(ProcessItem? Item)
        {
            // Go ahead and log the process to User Log
            if (!Item.ProcessPath.Equals("") & !Item.ProcessPath.Equals("NONE"))
            {
                if (!_userLogStorage.UpdateActionForUserRequest(Item))
                {
                    DeveloperLog.LogError("User Log entry failed while user requested.");
                }
            }
        }

        //-------------------------------------------------- Sirius Help --------------------------------------------------

        internal static int GetSiriusLLMResult(String tableName, String fileHash, long fileSize, int model)
        {
            List<Tuple<int, int>> results = SQL.GetAllModelResults(tableName, fileHash, fileSize);

            foreach (var (m, confidence) in results)
            {
                if (m == model)
                {
                    return confidence;
                }
            }

            return 0;
        }

        internal static int GetBestSiriusLLMResult(String tableName, String fileHash, long fileSize)
        {
            int confidence = 0;

            try
            {
                List<Tuple<int, int>> results = SQL.GetAllModelResults(tableName, fileHash, fileSize);

                if (results == null || !results.Any())
                    return confidence;

                // Extract values, ensuring all results exist
                var model0Result = results.FirstOrDefault(r => r.Item1 == 0); // Model 0
                int m0Threshold = CurrentData.LLMResultThreshold; // Threshold value for Model 0 and Model 1
                if (model0Result != null && Math.Abs(model0Result.Item2) >= m0Threshold)
                {
                    confidence = model0Result.Item2;
                    return confidence;
                }

                var model1Result = results.FirstOrDefault(r => r.Item1 == 1); // Model 1
                if (model1Result != null && Math.Abs(model1Result.Item2) >= m0Threshold)
                {
                    confidence = model1Result.Item2;
                    return confidence;
                }

                var model2Result = results.FirstOrDefault(r => r.Item1 == 2); // Model 2
                if (model2Result == null)
                {
                    // Fall back to the below-threshold result of Model 1, then Model 0
                    if (model1Result != null)
                        confidence = model1Result.Item2;
                    else if (model0Result != null)
                        confidence = model0Result.Item2;

                    return confidence;
                }

                // Create a list of tuples with extracted confidence values for comparison
                var extractedValues = new List<(int MaxAbsConfidence, int Confidence, int ModelType)>();

                if (model0Result != null)
                    extractedValues.Add((Math.Abs(model0Result.Item2), model0Result.Item2, 0));
                if (model1Result != null)
                    extractedValues.Add((Math.Abs(model1Result.Item2), model1Result.Item2, 1));
                extractedValues.Add((Math.Abs(model2Result.Item2), model2Result.Item2, 2));

                // Determine the maximum absolute value among available models
                int maxAbsConfidence = extractedValues.Max(r => r.MaxAbsConfidence);

                // Select the Sirius model with the greatest confidence, prioritizing Model 1 > Model 0 > Model 2
                var selectedModel = extractedValues
                    .Where(r => r.MaxAbsConfidence == maxAbsConfidence)
                    .OrderBy(r => r.ModelType == 1 ? 0 : (r.ModelType == 0 ? 1 : (r.ModelType == 2 ? 2 : 3)))
                    .ToList();

                confidence = selectedModel.First().Confidence;
            }
            catch (Exception)
            {
                confidence = 0;
            }

            return confidence;
        }

        internal static int GetSiriusCommandLineLLMResult(String tableName, String commandLine, int model)
        {
            List<Tuple<int, int>> results = SQL.GetAllCommandLineModelResults(tableName, commandLine);

            foreach (var (m, confidence) in results)
            {
                if (m == model)
                {
                    return confidence;
                }
            }

            return 0;
        }

        internal static int GetBestSiriusCommandLineLLMResult(String tableName, String commandLine)
        {
            int confidence = 0;

            try
            {
                List<Tuple<int, int>> results = SQL.GetAllCommandLineModelResults(tableName, commandLine);

                if (results == null || !results.Any())
                    return confidence;

                // Extract values, ensuring all results exist
                var model0Result = results.FirstOrDefault(r => r.Item1 == 0); // Model 0
                int m0Threshold = CurrentData.LLMResultThreshold; // Threshold value for Model 0 and Model 1
                if (model0Result != null && Math.Abs(model0Result.Item2) >= m0Threshold)
                {
                    confidence = model0Result.Item2;
                    return confidence;
                }

                var model1Result = results.FirstOrDefault(r => r.Item1 == 1); // Model 1
                if (model1Result != null && Math.Abs(model1Result.Item2) >= m0Threshold)
                {
                    confidence = model1Result.Item2;
                    return confidence;
                }

                var model2Result = results.FirstOrDefault(r => r.Item1 == 2); // Model 2
                if (model2Result == null)
                {
                    // Fall back to the below-threshold result of Model 1, then Model 0
                    if (model1Result != null)
                        confidence = model1Result.Item2;
                    else if (model0Result != null)
                        confidence = model0Result.Item2;

                    return confidence;
                }

                // Create a list of tuples with extracted confidence values for comparison
                var extractedValues = new List<(int MaxAbsConfidence, int Confidence, int ModelType)>();

                if (model0Result != null)
                    extractedValues.Add((Math.Abs(model0Result.Item2), model0Result.Item2, 0));
                if (model1Result != null)
                    extractedValues.Add((Math.Abs(model1Result.Item2), model1Result.Item2, 1));
                extractedValues.Add((Math.Abs(model2Result.Item2), model2Result.Item2, 2));

                // Determine the maximum absolute value among available models
                int maxAbsConfidence = extractedValues.Max(r => r.MaxAbsConfidence);

                // Select the Sirius model with the greatest confidence, prioritizing Model 1 > Model 0 > Model 2
                var selectedModel = extractedValues
                    .Where(r => r.MaxAbsConfidence == maxAbsConfidence)
                    .OrderBy(r => r.ModelType == 1 ? 0 : (r.ModelType == 0 ? 1 : (r.ModelType == 2 ? 2 : 3)))
                    .ToList();

                confidence = selectedModel.First().Confidence;
            }
            catch (Exception)
            {
                confidence = 0;
            }

            return confidence;
        }
    }
}
