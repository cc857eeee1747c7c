using System;
using System.Configuration;
using System.IO;

namespace CyberLock
{
    // Written from their callers (AnalysisService.cs, LLMClient.cs): the scrubbed
    // literals of the Sirius analysis. Messages, labels and the verdict pattern are read from the member names and
    // from how AnalysisService uses them; the verdict pattern reads the answer format of the LLM stand-in
    // (stubs/LLMServer): "Verdict: <Malware|Clean>", "Confidence: <n>", "Malware Type: ..", "Malware Name: ..".
    internal static class AZ
    {
        // Progress messages (notify callback).
        internal const string DS = "Sirius: ";
        internal const string V4 = "Model 1: {0} ({1}%).";
        internal const string I = "Model 2: {0} ({1}%).";
        internal const string BelowThreshold = "Confidence {0}% for {1} is below the threshold {2}%; asking the next model.";
        internal const string BestOfThree = "Model 3: {1} ({0}%); chosen: {2} ({3}%) from model {4}.";
        internal const string Fallback = "Using {0} ({1}%) from model {2}.";
        internal const string SaveSkipped = "An earlier model failed: the verdict is not saved.";
        internal const string NoSuccessfulAnalysis = "No model returned a verdict.";
        internal const string R = "Saved the verdict of model {0}.";
        internal const string AnalysisErrorReason = "a model failed";
        internal const string UnsuccessfulReason = "no verdict";
        internal const string IncompleteReason = "not every model reported";
        internal const string NotSavedPrefix = "Not saved: ";
        internal const string NotSavedSuffix = ".";
        internal const string QB = ".";
        internal const string MsgDot = ".";
        internal const string P = ".";

        // Result texts.
        internal const string Error = "Error";
        internal const string AnalysisReport = "Not enough tokens left for an analysis.";
        internal const string NA = "N/A";
        internal const string Q = "Token balance below 2500.";
        internal const string NoReport = "No report.";
        internal const string FileNotFound = "File not found.";
        internal const string NoInternet = "No internet connection.";
        internal const string EmptyFile = "The file is empty.";
        internal const string NotExecutable = "Not an executable file.";
        internal const string ExtractionFailed = "The file could not be read.";
        internal const string NoExtractedLines = "Nothing was extracted from the file.";
        internal const string ExtractionError = "Extraction error: ";
        internal const string UnsupportedInstructionType = "Unsupported instruction type.";
        internal const string AnalysisError = "Analysis error: ";
        internal const string U = "LLM error: ";
        internal const string Api = "API error"; // sentinel answer of a failed request: no verdict in it

        internal const string UserProfileToken = "%USERPROFILE%";
        internal const string AnalysisOrigin = "Sirius";
        internal const string AllowedExtension = ".dll";

        // Request lines.
        internal const string CommandLineHeader = "Command line to analyze:";
        internal const string ScriptHeader = "Script to analyze:";
        internal const string PathLabel = "Path: ";
        internal const string ParentProcessLabel = "Parent process: ";
        internal const string CommandLineLabel = "Command line: ";
        internal const string ExtensionLabel = "Extension: ";
        internal const string HashLabel = "SHA-256: ";
        internal const string SizeFormat = "Size: {0} bytes";
        internal const string ContentHeader = "----- BEGIN CONTENT -----";
        internal const string ContentFooter = "----- END CONTENT -----";
        internal const string HiddenHeader = "Hidden attributes:";
        internal const string HiddenFile = "The file is hidden.";
        internal const string HiddenExtension = "The file has a hidden extension.";
        internal const string MsgNL = "\n";
        internal const string File = "user"; // the role of the request message

        // Digital signature lines (publisher string: thumbprint|signer|valid|verified|voodoo|countersigner).
        internal const string SignatureError = "Error";
        internal const string SignatureErrorHeader = "Digital Signature:";
        internal const string SignatureErrorText = "The digital signature could not be read.";
        internal const string SignatureErrorPublisher = "Error";
        internal const string AView = "Digital Signature: not signed";
        internal const string BT = "The file type cannot be signed.";
        internal const string BR = "True";
        internal const string BH = "Digital Signature (verified):";
        internal const string SignatureDetails = "Details:";
        internal const string Prefix = "Signer: ";
        internal const string BM = "Name: ";
        internal const string Q3 = "Thumbprint: ";
        internal const string SignatureHeader = "Digital Signature (not verified):";
        internal const string Q4 = "Verified: ";
        internal const string GE = "Countersigner: ";
        internal const string SignerLabel = "Thumbprint: ";

        // Verdict pattern and its groups.
        internal const string BK = @"^\**verdict\**:\s*(?<verdict>[^\n]+?)\s*$(?:\n.*)*?\n\**(?:confidence|score)\**:\s*(?<score>\d+)%?\s*$(?:(?:\n.*)*?\n\**malware type\**:\s*(?<type>[^\n]*?)\s*$)?(?:(?:\n.*)*?\n\**malware name\**:\s*(?<name>[^\n]*?)\s*$)?";
        internal const string BX = "verdict";
        internal const string BY = "score";
        internal const string BZ = "type";
        internal const string B0 = "name";
        internal const string B1 = "name";
        internal const string Key = "*";
        internal const string Q1 = "*";
        internal const string Q2 = "*";
    }

    // Verdicts of an analysis.
    internal static class V
    {
        internal const string Malware = "Malware";
        internal const string Clean = "Clean";
        internal const string InconclusiveCapital = "Inconclusive";
    }

    // What an analysis request holds (AnalysisService: 2 is a command line).
    internal static class InstructionType
    {
        internal const int file = 0;
        internal const int script = 1;
        internal const int commandLine = 2;
    }

    // The LLM endpoint (LLMClient): the appSettings key "LLMUrl" points it at a server; the LLM service
    // can't be had here, so the default is the stand-in of stubs/LLMServer on this machine.
    internal static class HttpRequests
    {
        internal static string CreateravElneNor => ConfigurationManager.AppSettings["LLMUrl"] ?? "http://127.0.0.1:5095/v1/chat/completions";
    }

    // Written from its callers (AnalysisService, Main.LoadFile): true for a PE image that is an executable
    // program (IMAGE_FILE_EXECUTABLE_IMAGE set, IMAGE_FILE_DLL not set).
    internal static class ValidateFile
    {
        internal static bool IsValidExe(string path)
        {
            try
            {
                using (var reader = new BinaryReader(System.IO.File.OpenRead(path)))
                {
                    if (reader.BaseStream.Length < 64 || reader.ReadUInt16() != 0x5A4D) return false;
                    reader.BaseStream.Position = 0x3C;
                    int peOffset = reader.ReadInt32();
                    if (peOffset <= 0 || peOffset + 24 > reader.BaseStream.Length) return false;
                    reader.BaseStream.Position = peOffset;
                    if (reader.ReadUInt32() != 0x00004550) return false;
                    reader.BaseStream.Position = peOffset + 22;
                    ushort characteristics = reader.ReadUInt16();
                    return (characteristics & 0x0002) != 0 && (characteristics & 0x2000) == 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
