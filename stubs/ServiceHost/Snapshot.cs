// STAND-IN, not the product's code: the snapshot that the LandeRen Windows service takes when the GUI calls
// ICyberLock.TakeSnapshot (first run, the shield's "Snapshot scan" menu item, Settings' whitelist reset, the
// SiriusGPT snapshot scan). The GUI reads the result from its whitelist database right after the call, so the
// service writes it there: each running process whose executable it can read becomes one row of the
// `Whitelist` table (the columns of the app's WhitelistStorage.CreateTable), unless that path and hash are
// already in it. The database is the app's Paths.WhitelistPath, `%ProgramData%\Whitelisted.ini` in the working
// folder under Mono, or the file given with --whitelist.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;

namespace ServiceHostStub
{
    internal static class Snapshot
    {
        internal static string WhitelistFile = @"%ProgramData%\Whitelisted.ini";

        internal static int Take(Func<string, string> applicationName)
        {
            if (!File.Exists(WhitelistFile)) throw new FileNotFoundException("no whitelist database (the app creates it when it starts)", WhitelistFile);
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            int added = 0;
            using (var conn = new SQLiteConnection("Data Source=" + WhitelistFile + ";Enlist=False;"))
            {
                conn.Open();
                foreach (Process p in Process.GetProcesses())
                {
                    string path, hash;
                    try
                    {
                        if (p.Id <= 1) continue; // the system's own process (Idle and System on Windows, init here)
                        path = p.MainModule.FileName;
                        if (!Path.IsPathRooted(path) || !File.Exists(path) || !seen.Add(path)) continue;
                        hash = StandInService.Sha256(path);
                    }
                    catch (Exception) { continue; } // gone, or not readable
                    using (var cmd = new SQLiteCommand("SELECT COUNT(*) FROM Whitelist WHERE ProcessPath = @path COLLATE NOCASE AND ProcessHash = @hash", conn))
                    {
                        cmd.Parameters.AddWithValue("@path", path);
                        cmd.Parameters.AddWithValue("@hash", hash);
                        if (Convert.ToInt32(cmd.ExecuteScalar()) > 0) continue;
                        cmd.CommandText = "INSERT INTO Whitelist (TimeStamp, User, Action, FileType, ProcessName, ProcessPath, ProcessHash, ProcessPublisher, CommandLine, FileSize, " +
                            "ParentProcessName, ParentProcessPath, UserManuallyAllowed, UserFalsePositive, ScanResult, ElneNorComposite, WhitelistCloudResult, SiriusLLMResult, " +
                            "FirewallStatus, ApplicationName, WebApp, UserWebApp, VulnerableApp, UserVulnerableApp) VALUES (@now, @user, 'SNAPSHOT', 0, @name, @path, @hash, '', @path, " +
                            "@size, '', '', 0, 0, -1, -1.0, -1, 0, 0, @app, 0, -1, 0, -1)";
                        cmd.Parameters.Add("@now", System.Data.DbType.DateTime).Value = DateTime.Now;
                        cmd.Parameters.AddWithValue("@user", Environment.UserName);
                        cmd.Parameters.AddWithValue("@name", Path.GetFileName(path).ToLowerInvariant());
                        cmd.Parameters.AddWithValue("@size", new FileInfo(path).Length);
                        cmd.Parameters.AddWithValue("@app", applicationName(path));
                        cmd.ExecuteNonQuery();
                    }
                    added++;
                    StandInService.Say("snapshot " + path + " " + hash);
                }
            }
            return added;
        }
    }
}
