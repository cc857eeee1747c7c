using System.IO;
using CyberLock;
using Xunit;

namespace LandeRen.Tests.Core
{
    public class ElneNorTests
    {
        // The app's call (AnalysisService): new ElneNor(path, hash, size, skill, analysis, verdict), then ExtractionSuccessful and ReturnLines().
        static ElneNor Scan(string path) => new ElneNor(path, "hash", new FileInfo(path).Length, 1, 1, 1);

        [Fact]
        public void DotNetExecutableIsReadAsPE32WithItsImports()
        {
            // mcs.exe: a PE32 .NET executable that Mono ships beside mscorlib.dll
            string exe = Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "mcs.exe");
            using (var scan = Scan(exe))
            {
                Assert.True(scan.ExtractionSuccessful);
                var lines = scan.ReturnLines();
                Assert.Contains("PE Type: PE32", lines);
                Assert.Contains("CLRRuntimeHeaderSize: 72", lines);
                // the import hash of mscoree._CorExeMain, the one import of every .NET executable
                Assert.Contains("ImpHash: f34d5f2d4577ed6d9ceec516c1f5a744", lines);
            }
        }

        [Fact]
        public void TruncatedFileReportsItsOverlayAsUnreadable()
        {
            // mcs.exe less its last 512 bytes: the last section's raw data ends beyond the file
            string exe = Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "mcs.exe"), file = Path.GetTempFileName();
            byte[] bytes = File.ReadAllBytes(exe);
            File.WriteAllBytes(file, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(bytes, bytes.Length - 512)));
            try
            {
                using (var scan = Scan(file))
                {
                    Assert.True(scan.ExtractionSuccessful);
                    Assert.Contains("OverlaySize: " + ulong.MaxValue, scan.ReturnLines());
                }
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void NativeDllCountsAllItsNamedExportsAndTheReadableOnes()
        {
            // e_sqlite3.dll (win-x64, 2.1.11): 301 named exports (sqlite3_...), 296 of them readable
            using (var scan = Scan(Path.Combine(Path.GetDirectoryName(typeof(ElneNorTests).Assembly.Location), "e_sqlite3.dll")))
            {
                Assert.True(scan.ExtractionSuccessful);
                var lines = scan.ReturnLines();
                Assert.Contains("ExportNameTotal: 301", lines);
                Assert.Contains("ExportNameInteresting: 296", lines);
            }
        }

        [Fact]
        public void NativeDllCountsEachKnownImportedDllOnce()
        {
            // covrun32.dll (Microsoft.CodeCoverage 18.0.1, which the test SDK restores): imports from version.dll (95) and
            // crypt32.dll (85) among others, several functions each; the table's weights add up to 5415
            string dll = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile),
                ".nuget", "packages", "microsoft.codecoverage", "18.0.1", "build", "netstandard2.0", "CodeCoverage", "covrun32.dll");
            using (var scan = Scan(dll))
            {
                Assert.True(scan.ExtractionSuccessful);
                Assert.Contains("ImportInterestingPercent: 3.32%", scan.ReturnLines());
            }
        }

        [Fact]
        public void TextFileIsNotExtracted()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "MZ is not enough: this is text, not a PE file.");
            try
            {
                using (var scan = Scan(file))
                {
                    Assert.False(scan.ExtractionSuccessful);
                    Assert.Empty(scan.ReturnLines());
                }
            }
            finally { File.Delete(file); }
        }
    }
}
