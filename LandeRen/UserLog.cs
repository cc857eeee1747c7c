/*
 * Stores process events in a SQLite table named UserLog and reads them back, either as ProcessItem
 * objects or as a DataTable. Every method opens its own connection from the stored file path
 * through Storage.GetConnection and disposes it before returning, so no connection is shared
 * between calls. UpdateDatabaseFiles creates the table when it is missing and so has to run before
 * the other methods can find it. AddUserLog first asks DoesEventExists whether the same process
 * ran recently and skips the insert if so. Each method catches SQLiteException, logs it with
 * DeveloperLog and returns a neutral result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;

namespace CyberLock
{
    internal class UserLogStorage
    {
        /// <summary>
        /// Path of the database file, handed to Storage.GetConnection on every call; it is fixed at
        /// construction.
        /// </summary>
        readonly string _filePath;

        #region  Table schema                             
        const string _userLog = "UserLog";
        const string _timeStamp = "TimeStamp";
        const string _user = "User";
        const string _action = "Action";
        const string _fileType = "FileType";
        const string _processName = "ProcessName";
        const string _processPath = "ProcessPath";
        const string _processHash = "ProcessHash";
        const string _processPublisher = "ProcessPublisher";
        const string _commandLine = "CommandLine";
        const string _fileSize = "FileSize";
        const string _parentProcessName = "ParentProcessName";
        const string _parentProcessPath = "ParentProcessPath";
        const string _userManuallyAllowed = "UserManuallyAllowed";
        const string _userFalsePositive = "UserFalsePositive";
        const string _scanResult = "ScanResult";
        const string _elneNorComposite = "ElneNorComposite";
        const string _whitelistCloudResult = "WhitelistCloudResult";
        const string _siriusLLMResult = "SiriusLLMResult";
        const string _firewallStatus = "FirewallStatus";
        const string _applicationName = "ApplicationName";
        const string _webApp = "WebApp";
        const string _userWebApp = "UserWebApp";
        const string _vulnerableApp = "VulnerableApp";
        const string _userVulnerableApp = "UserVulnerableApp";
        #endregion

        /// <summary>
        /// Placeholder {0} is the table name and {1} to {24} are the 24 columns in constant order,
        /// each with its SQL type; the column list and types match the literal statement in
        /// UpdateDatabaseFiles.
        /// </summary>
        internal static readonly string CreateTable = string.Format(CultureInfo.InvariantCulture,
             @"create table {0}({1} datetime, {2} varchar(255), {3} varchar(255), {4} int, {5} varchar(255), {6} varchar(255), {7} varchar(255), {8} varchar(255), {9} text, {10} bigint, {11} varchar(255), {12} varchar(255), {13} int, {14} int,
{15} int, {16} double, {17} int, {18} int, {19} int, {20} varchar(255), {21} int, {22} int, {23} int, {24} int)",
             _userLog, _timeStamp, _user, _action, _fileType, _processName, _processPath, _processHash, _processPublisher, _commandLine, _fileSize, _parentProcessName, _parentProcessPath,
             _userManuallyAllowed, _userFalsePositive, _scanResult, _elneNorComposite, _whitelistCloudResult, _siriusLLMResult, _firewallStatus, _applicationName, _webApp, _userWebApp, _vulnerableApp, _userVulnerableApp);

        internal UserLogStorage(string filePath)
        {

            _filePath = filePath;
        }

        /// <summary>
        /// Returns true when a row with the same process path, command line and parent path was
        /// logged within the last five minutes of local time. For example, with an event logged at
        /// 10:00, a repeat at 10:03 returns true and a repeat at 10:06 returns false.
        /// </summary>
        internal bool DoesEventExists(ProcessItem item)
        {
            bool exists;

            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(_filePath))
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    // CommandLine is compared with IS, which in SQLite treats two NULLs as equal,
                    // while ProcessPath and ParentProcessPath use =, which never matches when
                    // either side is NULL. The timestamp test is strict, so a row logged exactly
                    // at the cutoff does not count.
                    cmd.CommandText = string.Format(CultureInfo.InvariantCulture, @"select * from {0} where {1} = @{1} and {2} is @{2} and {3} = @{3} and {4} > @{4}", _userLog, _processPath, _commandLine, _parentProcessPath, _timeStamp);

                    // The cutoff comes from local time, so it is only comparable with rows whose
                    // TimeStamp was also stored in local time.
                    var timeStamp = DateTime.Now;
                    var lastFiveMinutes = timeStamp.AddMinutes(-5);

                    Storage.SetStringTypeCommandParameters(cmd, "@" + _processPath, item.ProcessPath);
                    Storage.SetStringTypeCommandParameters(cmd, "@" + _commandLine, item.CommandLine);
                    Storage.SetStringTypeCommandParameters(cmd, "@" + _parentProcessPath, item.ParentProcessPath);
                    Storage.SetDateTimeTypeCommandParameters(cmd, "@" + _timeStamp, lastFiveMinutes);

                    // Only whether a first row exists matters, so one Read decides the result and
                    // the row content is never examined.
                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                        exists = rdr.Read();
                }
            }
            catch (SQLiteException e)
            {
                DeveloperLog.LogError("UserLogStorage" + e.Message + "UserLogStorage" + e.StackTrace);

                // A database error is reported as "not found", so AddUserLog goes on to attempt
                // the insert.
                exists = false;
            }

            return exists;
        }

        /// <summary>
        /// Returns true both when a recent matching event already exists and nothing is written,
        /// and when exactly one row is inserted. It returns false on a database error.
        /// </summary>
        internal bool AddUserLog(ProcessItem item)
        {
            bool isSuccessful;

            try
            {
                // The duplicate check and the insert use separate connections, opened one after
                // the other.
                if (DoesEventExists(item))
                    isSuccessful = true;
                else
                {
                    using (SQLiteConnection conn = Storage.GetConnection(_filePath))
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        // The column list and the value placeholders both run from {1} to {24}, so
                        // every parameter name equals its column name with an @ prefix.
                        cmd.CommandText = string.Format(CultureInfo.InvariantCulture, @"insert into {0} ({1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12},
{13}, {14}, {15}, {16}, {17}, {18}, {19}, {20}, {21}, {22}, {23}, {24}) values (@{1}, @{2}, @{3}, @{4}, @{5}, @{6}, @{7}, @{8}, @{9}, @{10}, @{11}, @{12}, @{13}, @{14}, @{15}, @{16}, @{17}, @{18},
@{19}, @{20}, @{21}, @{22}, @{23}, @{24})", _userLog, _timeStamp, _user, _action, _fileType, _processName, _processPath, _processHash, _processPublisher, _commandLine, _fileSize,
                        _parentProcessName, _parentProcessPath, _userManuallyAllowed, _userFalsePositive, _scanResult, _elneNorComposite, _whitelistCloudResult, _siriusLLMResult, _firewallStatus, _applicationName, _webApp, _userWebApp, _vulnerableApp, _userVulnerableApp);

                        // Parameters are bound in the same order as the columns, each through the
                        // Storage helper for its SQL type: string, int, Int64 for FileSize and
                        // double for ElneNorComposite.
                        Storage.SetDateTimeTypeCommandParameters(cmd, "@" + _timeStamp, item.TimeStamp);
                        Storage.SetStringTypeCommandParameters(cmd, "@" + _user, item.User);
                        Storage.SetStringTypeCommandParameters(cmd, "@" + _action, item.Action);
                        Storage.SetIntTypeCommandParameters(cmd, "@" + _fileType, item.FileType);
                        Storage.SetStringTypeCommandParameters(cmd, "@" + _processName, item.ProcessName);
                        Storage.SetStringTypeCommandParameters(cmd, "@" + _processPath, item.ProcessPath);
                        Storage.SetStringTypeCommandParameters(cmd, "@" + _processHash, item.ProcessHash);
                        Storage.SetStringTypeCommandParameters(cmd, "@" + _processPublisher, item.ProcessPublisher);
                        Storage.SetStringTypeCommandParameters(cmd, "@" + _commandLine, item.CommandLine);
                        Storage.SetInt64TypeCommandParameters(cmd, "@" + _fileSize, item.FileSize);
                        Storage.SetStringTypeCommandParameters(cmd, "@" + _parentProcessName, item.ParentProcessName);
                        Storage.SetStringTypeCommandParameters(cmd, "@" + _parentProcessPath, item.ParentProcessPath);
                        Storage.SetIntTypeCommandParameters(cmd, "@" + _userManuallyAllowed, item.UserManuallyAllowed);
                        Storage.SetIntTypeCommandParameters(cmd, "@" + _userFalsePositive, item.UserFalsePositive);
                        Storage.SetIntTypeCommandParameters(cmd, "@" + _scanResult, item.ScanResult);
                        Storage.SetDoubleTypeCommandParameters(cmd, "@" + _elneNorComposite, item.ElneNorComposite);
                        Storage.SetIntTypeCommandParameters(cmd, "@" + _whitelistCloudResult, item.WhitelistCloudResult);
                        Storage.SetIntTypeCommandParameters(cmd, "@" + _siriusLLMResult, item.SiriusLLMResult);
                        Storage.SetIntTypeCommandParameters(cmd, "@" + _firewallStatus, item.FirewallStatus);
                        Storage.SetStringTypeCommandParameters(cmd, "@" + _applicationName, item.ApplicationName);
                        Storage.SetIntTypeCommandParameters(cmd, "@" + _webApp, item.WebApp);
                        Storage.SetIntTypeCommandParameters(cmd, "@" + _userWebApp, item.UserWebApp);
                        Storage.SetIntTypeCommandParameters(cmd, "@" + _vulnerableApp, item.VulnerableApp);
                        Storage.SetIntTypeCommandParameters(cmd, "@" + _userVulnerableApp, item.UserVulnerableApp);
                        // ExecuteNonQuery returns the number of affected rows, and a single-row
                        // insert counts as success only when that number is 1.
                        isSuccessful = cmd.ExecuteNonQuery() == 1;
                    }
                }
            }
            catch (SQLiteException e)
            {
                DeveloperLog.LogError("UserLogStorage" + e.Message + "UserLogStorage" + e.StackTrace);

                isSuccessful = false;
            }

            return isSuccessful;
        }

        /// <summary>
        /// With ElneNorScan false, every row is returned. With it true, the filter is applied
        /// described below. Only SQLiteException is caught; any other exception from reading or
        /// converting a value reaches the caller.
        /// </summary>
        internal IList<ProcessItem> GetAllProcess(bool ElneNorScan = false)
        {
            try
            {
                IList<ProcessItem> processItemIList = new List<ProcessItem>();

                using (SQLiteConnection conn = Storage.GetConnection(_filePath))
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    if (ElneNorScan)
                    {
                        // AND binds tighter than OR in SQL, so this matches rows whose FileSize
                        // equals the empty string, or rows whose FileSize is NULL and whose
                        // TimeStamp is later than the cutoff.
                        cmd.CommandText = string.Format(CultureInfo.InvariantCulture, @"select * from {0} where {1} = '' or {1} is null and {2} > @{2}", _userLog, _fileSize, _timeStamp);

                        // The cutoff is one day before the current UTC time, which differs from
                        // the local-time cutoff used in DoesEventExists.
                        cmd.Parameters.AddWithValue("@" + _timeStamp, DateTime.UtcNow.AddDays(-1));
                    }
                    else
                        cmd.CommandText = string.Format(CultureInfo.InvariantCulture, @"select * from {0}", _userLog);

                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        // Each column is looked up by name through GetOrdinal, so the column order
                        // returned by select * does not matter, and each NULL is replaced by a
                        // default.
                        while (rdr.Read())
                        {
                            // A row with a NULL TimeStamp is given the time at which it is read,
                            // not a fixed value.
                            DateTime TimeStamp = System.DateTime.Now;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_timeStamp)))
                                TimeStamp = Convert.ToDateTime(rdr.GetDateTime(rdr.GetOrdinal("TimeStamp")), CultureInfo.InvariantCulture.DateTimeFormat);

                            string User = string.Empty;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_user)))
                                User = rdr.GetString(rdr.GetOrdinal(_user));

                            string Action = string.Empty;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_action)))
                                Action = rdr.GetString(rdr.GetOrdinal(_action));

                            int FileType = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_fileType)))
                                FileType = rdr.GetInt32(rdr.GetOrdinal(_fileType));

                            string ProcessName = string.Empty;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_processName)))
                                ProcessName = rdr.GetString(rdr.GetOrdinal(_processName));

                            string ProcessPath = string.Empty;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_processPath)))
                                ProcessPath = rdr.GetString(rdr.GetOrdinal(_processPath));

                            string ProcessHash = string.Empty;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_processHash)))
                                ProcessHash = rdr.GetString(rdr.GetOrdinal(_processHash));

                            string ProcessPublisher = string.Empty;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_processPublisher)))
                                ProcessPublisher = rdr.GetString(rdr.GetOrdinal(_processPublisher));

                            long FileSize = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_fileSize)))
                                FileSize = rdr.GetInt64(rdr.GetOrdinal(_fileSize));

                            string CommandLine = String.Empty;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_commandLine)))
                                CommandLine = rdr.GetString(rdr.GetOrdinal(_commandLine));

                            string ParentProcessName = string.Empty;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_parentProcessName)))
                                ParentProcessName = rdr.GetString(rdr.GetOrdinal(_parentProcessName));

                            string ParentProcessPath = string.Empty;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_parentProcessPath)))
                                ParentProcessPath = rdr.GetString(rdr.GetOrdinal(_parentProcessPath));

                            int UserManuallyAllowed = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_userManuallyAllowed)))
                                UserManuallyAllowed = rdr.GetInt32(rdr.GetOrdinal(_userManuallyAllowed));

                            int UserFalsePositive = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_userFalsePositive)))
                                UserFalsePositive = rdr.GetInt32(rdr.GetOrdinal(_userFalsePositive));

                            int ScanResult = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_scanResult)))
                                ScanResult = rdr.GetInt32(rdr.GetOrdinal(_scanResult));

                            // ElneNorComposite is read as a double, matching the double type used
                            // at insert.
                            double ElneNorComposite = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_elneNorComposite)))
                                ElneNorComposite = Convert.ToDouble(rdr.GetDouble(rdr.GetOrdinal(_elneNorComposite)), CultureInfo.InvariantCulture.NumberFormat);

                            int WhitelistCloudResult = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_whitelistCloudResult)))
                                WhitelistCloudResult = rdr.GetInt32(rdr.GetOrdinal(_whitelistCloudResult));

                            int SiriusLLMResult = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_siriusLLMResult)))
                                SiriusLLMResult = rdr.GetInt32(rdr.GetOrdinal(_siriusLLMResult));

                            int FirewallStatus = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_firewallStatus)))
                                FirewallStatus = rdr.GetInt32(rdr.GetOrdinal(_firewallStatus));

                            string ApplicationName = string.Empty;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_applicationName)))
                                ApplicationName = rdr.GetString(rdr.GetOrdinal(_applicationName));

                            int WebApp = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_webApp)))
                                WebApp = rdr.GetInt32(rdr.GetOrdinal(_webApp));

                            int UserWebApp = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_userWebApp)))
                                UserWebApp = rdr.GetInt32(rdr.GetOrdinal(_userWebApp));

                            int VulnerableApp = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_vulnerableApp)))
                                VulnerableApp = rdr.GetInt32(rdr.GetOrdinal(_vulnerableApp));

                            int UserVulnerableApp = 0;
                            if (!rdr.IsDBNull(rdr.GetOrdinal(_userVulnerableApp)))
                                UserVulnerableApp = rdr.GetInt32(rdr.GetOrdinal(_userVulnerableApp));

                            // The two literal zeros fill constructor positions that have no column
                            // in this table, so those ProcessItem values are always 0 when they
                            // come from here.
                            processItemIList.Add(new ProcessItem(TimeStamp, User, Action, FileType, 0, ProcessName, ProcessPath, ProcessHash, ProcessPublisher, CommandLine, FileSize,
                               0, ParentProcessName, ParentProcessPath, UserManuallyAllowed, UserFalsePositive, ScanResult, ElneNorComposite,
                              WhitelistCloudResult, SiriusLLMResult, FirewallStatus, ApplicationName, WebApp, UserWebApp, VulnerableApp, UserVulnerableApp));
                        }
                    }

                    // The list is returned from inside the using blocks, so the reader, command
                    // and connection are disposed before the caller receives it.
                    return processItemIList;
                }
            }
            catch (SQLiteException e)
            {
                DeveloperLog.LogError("Hash" + e.Message + "StackTrace" + e.StackTrace);
                // On failure the caller gets an empty list, which looks the same as an empty
                // table.
                return new List<ProcessItem>();
            }
        }

        /// <summary>
        /// Builds a DataTable for display. Twelve columns are declared first, so they come first in
        /// the table, and Fill then adds the other columns of the select * result.
        /// </summary>
        internal DataTable GetUserLogTable()
        {
            try
            {
                using (DataTable dt = new DataTable())
                {
                    // Only TimeStamp gets an explicit type; the other declared columns are created
                    // by Add(string) as string columns.
                    dt.Columns.Add(_timeStamp, typeof(DateTime));
                    dt.Columns.Add(_processName);
                    dt.Columns.Add(_processHash);
                    dt.Columns.Add(_fileType);
                    dt.Columns.Add(_applicationName);
                    dt.Columns.Add(_user);
                    dt.Columns.Add(_processPath);
                    dt.Columns.Add(_processPublisher);
                    dt.Columns.Add(_parentProcessName);
                    dt.Columns.Add(_parentProcessPath);
                    dt.Columns.Add(_fileSize);
                    dt.Columns.Add(_action);

                    using (SQLiteConnection conn = Storage.GetConnection(_filePath))
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        cmd.CommandText = string.Format(CultureInfo.InvariantCulture, @"select * from {0}", _userLog);
                        // Fill opens no connection of its own here because the command already
                        // carries the one from Storage.GetConnection. It matches result columns to
                        // the declared columns by name.
                        using (SQLiteDataAdapter sda = new SQLiteDataAdapter(cmd))
                            sda.Fill(dt);
                    }

                    return dt;
                }
            }
            catch (SQLiteException e)
            {
                DeveloperLog.LogError("DBLog" + e.Message + "DBLog_StackTrace" + e.StackTrace);
                // On error a fresh DataTable with no columns is returned, not the partly built
                // one.
                return new DataTable();
            }
        }

        /// <summary>
        /// Deletes every row but keeps the table, so later inserts still work. A failure is logged
        /// and swallowed, so the caller cannot tell whether the rows were removed.
        /// </summary>
        internal void ClearAll()
        {
            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(_filePath))
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    cmd.CommandText = string.Format(CultureInfo.InvariantCulture, @"Delete from {0}", _userLog);
                    cmd.ExecuteNonQuery(); //-V3008
                }
            }
            catch (SQLiteException e)
            {
                DeveloperLog.LogError("SQLiteException" + e.Message + "StackTrace" + e.StackTrace);
            }
        }

        /// <summary>
        /// Creates the UserLog table only when the schema lookup does not list it. An existing
        /// table is left as it is, even if its columns differ from this definition.
        /// </summary>
        internal void UpdateDatabaseFiles()
        {
            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(_filePath))
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    // GetSchema("Tables") returns one row per table, and the DataTable Select
                    // filter keeps only the row named UserLog; zero matches means the table must
                    // be created.
                    if (conn.GetSchema("Tables").Select("TABLE_NAME = 'UserLog'").Length == 0)
                    {
                        // This literal matches the CreateTable field in column order and types, so
                        // a change to the schema has to be made in both places.
                        cmd.CommandText = string.Format(CultureInfo.InvariantCulture,
                            @"create table UserLog(TimeStamp datetime, User varchar(255), Action varchar(255), FileType int,
ProcessName varchar(255), ProcessPath varchar(255), ProcessHash varchar(255), ProcessPublisher varchar(255), CommandLine text,
FileSize bigint, ParentProcessName varchar(255), ParentProcessPath varchar(255), UserManuallyAllowed int,
UserFalsePositive int, ScanResult int, ElneNorComposite double, WhitelistCloudResult int, SiriusLLMResult int, FirewallStatus int, ApplicationName varchar(255), WebApp int, UserWebApp int, VulnerableApp int, UserVulnerableApp int)");

                        cmd.ExecuteNonQuery(); //-V3008
                    }
                }
            }
            catch (SQLiteException e)
            {
                DeveloperLog.LogError("SQLiteException" + e.Message + "StackTrace" + e.StackTrace);
            }
        }
    }
}
