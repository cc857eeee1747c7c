/*
 * Keeps a SQLite log of process events in the UserLog table of the database file given at
 * construction, with one row per ProcessItem. UpdateDatabaseFiles creates that table from
 * CreateTable when the schema lacks it, so it has to run before any other call touches the table.
 * AddUserLog first asks DoesEventExists whether a matching event was logged in the last five
 * minutes, and it inserts only when none was. UpdateActionForUserRequest rewrites existing rows,
 * GetAllProcess and GetUserLogTable read rows back, and ClearAll empties the table. Each method
 * opens its own connection through Storage.GetConnection, so the file path is the only shared
 * state, and each one turns a SQLiteException into a log entry plus a false, empty or no-op
 * result.
 */
namespace LanroTor
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    /// <summary>
    /// Implemented DB methods for User Logs Table
    /// </summary>
    internal class UserLogStorage
    {
        /// <summary>
        /// DDL run by UpdateDatabaseFiles. It defines 24 columns, 16 of them NOT NULL. The nullable
        /// ones are TimeStamp, ProcessHash, ProcessPublisher, CommandLine, WebApp, UserWebApp,
        /// VulnerableApp and UserVulnerableApp. Interpolation fills in every name before
        /// string.Format runs, so the format call has no placeholders left to replace. A column
        /// added here also has to be added to the INSERT in AddUserLog and to the reader in
        /// GetAllProcess. It only appears in database files whose table is created afterwards,
        /// because an existing table is never recreated.
        /// </summary>
        internal static readonly string CreateTable = string.Format(CultureInfo.InvariantCulture, $@"CREATE TABLE {UserLogStorage.TableName} (   {UserLogStorage.TimeStamp} DATETIME,   {UserLogStorage.User} TEXT NOT NULL,   {UserLogStorage.Action} TEXT NOT NULL,   {UserLogStorage.FileType} INTEGER NOT NULL,   {UserLogStorage.ProcessName} TEXT NOT NULL,   {UserLogStorage.ProcessPath} STRING NOT NULL,   {UserLogStorage.ProcessHash} STRING,   {UserLogStorage.ProcessPublisher} TEXT,   {UserLogStorage.CommandLine} STRING,   {UserLogStorage.FileSize} INT64 NOT NULL,   {UserLogStorage.ParentProcessName} TEXT NOT NULL,   {UserLogStorage.ParentProcessPath} STRING NOT NULL,   {UserLogStorage.UserManuallyAllowed} INTEGER NOT NULL,   {UserLogStorage.UserFalsePositive} INTEGER NOT NULL,   {UserLogStorage.ScanResult} INTEGER NOT NULL,   {UserLogStorage.ElneNorComposite} DOUBLE NOT NULL,   {UserLogStorage.WhitelistCloudResult} INTEGER NOT NULL,   {UserLogStorage.SiriusLLMResult} INTEGER NOT NULL,   {UserLogStorage.FirewallStatus} INTEGER NOT NULL,   {UserLogStorage.ApplicationName} TEXT NOT NULL,   {UserLogStorage.WebApp} INTEGER,   {UserLogStorage.UserWebApp} INTEGER,   {UserLogStorage.VulnerableApp} INTEGER,   {UserLogStorage.UserVulnerableApp} INTEGER)");
        /// <summary>
        /// Path of the SQLite file that every method hands to Storage.GetConnection; it is set once
        /// in the constructor and never reassigned.
        /// </summary>
        private readonly string dbPath;

        /// <summary>
        /// Table name used by CreateTable, by most queries and by the existence check in
        /// UpdateDatabaseFiles. The ElneNor query in GetAllProcess spells UserLog and TimeStamp out
        /// literally, so renaming either constant does not reach that query.
        /// </summary>
        private const string TableName = "UserLog";

        /// <summary>
        /// Each column constant plays three roles: the column name in SQL, the parameter name once
        /// an @ prefix is added, and the key that GetAllProcess passes to GetOrdinal. Editing one
        /// constant therefore renames all three together.
        /// </summary>
        private const string TimeStamp = "TimeStamp";

        private const string User = "User";

        private const string Action = "Action";

        private const string FileType = "FileType";

        private const string ProcessName = "ProcessName";

        private const string ProcessPath = "ProcessPath";

        private const string ProcessHash = "ProcessHash";

        private const string ProcessPublisher = "ProcessPublisher";

        private const string CommandLine = "CommandLine";

        private const string FileSize = "FileSize";

        private const string ParentProcessName = "ParentProcessName";

        private const string ParentProcessPath = "ParentProcessPath";

        private const string UserManuallyAllowed = "UserManuallyAllowed";

        private const string UserFalsePositive = "UserFalsePositive";

        private const string ScanResult = "ScanResult";

        private const string ElneNorComposite = "ElneNorComposite";

        private const string WhitelistCloudResult = "WhitelistCloudResult";

        private const string SiriusLLMResult = "SiriusLLMResult";

        private const string FirewallStatus = "FirewallStatus";

        private const string ApplicationName = "ApplicationName";

        private const string WebApp = "WebApp";

        private const string UserWebApp = "UserWebApp";

        private const string VulnerableApp = "VulnerableApp";

        private const string UserVulnerableApp = "UserVulnerableApp";

        /// <summary>
        /// Only stores the path. No connection is opened and the table is not checked until one of
        /// the methods runs.
        /// </summary>
        internal UserLogStorage(string filePath)
        {
            this.dbPath = filePath;
        }

        /// <summary>
        /// Checks event addition within 5 minutes
        /// </summary>
        /// <param name="item">Process details</param>
        /// <returns>true - Duplicate event, false - Non duplicate event</returns>
        internal bool DoesEventExists(ProcessItem item)
        {
            // Stays false unless the reader finds a row. A SQL error also reports no duplicate,
            // which lets AddUserLog go on and attempt the insert.
            var result = false;
            try
            {
                using (var connection = Storage.GetConnection(this.dbPath))
                {
                    using (var command = new SQLiteCommand(connection))
                    {
                        // Matches on process path, command line and parent path, and only on rows
                        // newer than the cut-off whose ScanResult is 113. Under SQL equality a
                        // stored NULL CommandLine never equals the parameter, so such rows are
                        // never found here.
                        command.CommandText = string.Format(
                                                CultureInfo.InvariantCulture,
                                                $"SELECT {UserLogStorage.TimeStamp} FROM {UserLogStorage.TableName} WHERE {UserLogStorage.ProcessPath} = @{UserLogStorage.ProcessPath} and {UserLogStorage.CommandLine}=@{UserLogStorage.CommandLine} and {UserLogStorage.ParentProcessPath}=@{UserLogStorage.ParentProcessPath} and {UserLogStorage.TimeStamp} > @{UserLogStorage.TimeStamp} and {UserLogStorage.ScanResult} = 113");
                        // The cut-off is five minutes before local now. At 10:07 it is 10:02, so a
                        // matching row stamped 10:03 counts as a duplicate and one stamped 10:01
                        // does not.
                        var dateTimeNow = DateTime.Now;
                        var timespan = dateTimeNow.AddMinutes(-5);

                        // Parameters are bound through the Storage helpers by type. The time
                        // cut-off goes in as a DateTime parameter rather than as text inside the
                        // SQL.
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.ProcessPath, item.ProcessPath);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.CommandLine, item.CommandLine);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.ParentProcessPath, item.ParentProcessPath);
                        Storage.SetDateTimeTypeCommandParameters(command, UserLogStorage.TimeStamp, timespan);

                        using (SQLiteDataReader sqlReader = command.ExecuteReader())
                        {
                            // Read returns true as soon as one row exists. The selected TimeStamp
                            // value is never examined, so one match or many give the same answer.
                            result = sqlReader.Read();
                        }
                    }
                }
            }
            catch (SQLiteException sqlEx)
            {
                // This method and every other one catch only SQLiteException; any other exception
                // type reaches the caller.
                DeveloperLog.LogError("SQL EXCEPTION :- " + sqlEx.Message + "Stack Trace :- " + sqlEx.StackTrace);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// This method is used to update user selected action for malware processes in the local database
        /// </summary>
        /// <param name="item">Process item</param>
        /// <returns>Update success status, True if success, False if failed</returns>
        internal bool UpdateActionForUserRequest(ProcessItem item)
        {
            var result = false;
            try
            {
                using (var connection = Storage.GetConnection(this.dbPath))
                {
                    using (var command = new SQLiteCommand(connection))
                    {
                        // When SiriusLLMResult is 0, no filter on that column is added, so rows
                        // with any SiriusLLMResult value can match. Otherwise only rows with the
                        // same value match. The later check that binds this parameter tests the
                        // same condition and has to stay in step with this one.
                        var malwareCondition = item.SiriusLLMResult != 0 ? $"and {UserLogStorage.SiriusLLMResult} = @{UserLogStorage.SiriusLLMResult}" : string.Empty;
                        // Rows are selected by ProcessPath, ProcessHash and Action. Every logged
                        // event of the same binary that meets these conditions is touched, not
                        // only the newest one.
                        command.CommandText = string.Format(CultureInfo.InvariantCulture, $"update {UserLogStorage.TableName} SET {UserLogStorage.TimeStamp} = @{UserLogStorage.TimeStamp}, {UserLogStorage.User} = @{UserLogStorage.User}, {UserLogStorage.Action} = @{UserLogStorage.Action}, {UserLogStorage.FileType} = @{UserLogStorage.FileType} WHERE {UserLogStorage.ProcessPath}= @{UserLogStorage.ProcessPath} and {UserLogStorage.ProcessHash}=@{UserLogStorage.ProcessHash} and {UserLogStorage.Action} = @{UserLogStorage.Action} {malwareCondition}");
                        // The new stamp is UTC time taken when the update runs, not the item's own
                        // TimeStamp.
                        Storage.SetDateTimeTypeCommandParameters(command, UserLogStorage.TimeStamp, DateTime.UtcNow);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.User, item.User);
                        // Action and FileType are taken from CurrentData.RM.GetString under the
                        // keys shown, not from the item.
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.Action, CurrentData.RM.GetString("HasNoChecksum"));
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.ProcessPath, item.ProcessPath);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.ProcessHash, item.ProcessHash);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.FileType, CurrentData.RM.GetString("BlockType"));
                        if (item.SiriusLLMResult != 0)
                        {
                            Storage.SetIntTypeCommandParameters(command, UserLogStorage.SiriusLLMResult, item.SiriusLLMResult);
                        }

                        // ExecuteNonQuery returns the number of changed rows. Zero means nothing
                        // matched. A count above one also yields false even though those rows were
                        // changed: two logged events with the same path and hash give 2 and a
                        // false result.
                        var count = command.ExecuteNonQuery();
                        if (count != 1)
                        {
                            // A miss is logged at info level rather than as an error, and the
                            // method then returns false.
                            DeveloperLog.LogInfo($"Malicious process does not exists in user log to update for User Require. Process {item.ProcessPath}  Hash {item.ProcessHash}");
                        }

                        result = count == 1;
                    }
                }
            }
            catch (SQLiteException sqlEx)
            {
                DeveloperLog.LogError("SQL EXCEPTION :- " + sqlEx.Message + "Stack Trace :- " + sqlEx.StackTrace);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// This method is used to add user log record in the local DB
        /// </summary>
        /// <param name="item">Process item</param>
        /// <returns>Add success status, True if success, False if failed</returns>
        internal bool AddUserLog(ProcessItem item)
        {
            // A skipped duplicate returns true just like a fresh insert, so callers see success in
            // both cases.
            var result = false;

            try
            {
                // Check if event exists within 5 Minutes
                if (this.DoesEventExists(item))
                {
                    // Returning inside the try skips the insert entirely. The duplicate check
                    // opens and closes its own connection before the insert opens a second one.
                    return true;
                }

                using (var connection = Storage.GetConnection(this.dbPath))
                {
                    using (var command = new SQLiteCommand(connection))
                    {
                        // The column list and the value list follow the same 24-column order as
                        // CreateTable, and each placeholder has a matching Set call below. A new
                        // column has to go into both lists and be bound.
                        command.CommandText = string.Format(
                            CultureInfo.InvariantCulture,
                            $"INSERT INTO {UserLogStorage.TableName} ({UserLogStorage.TimeStamp},{UserLogStorage.User},{UserLogStorage.Action},{UserLogStorage.FileType},{UserLogStorage.ProcessName},{UserLogStorage.ProcessPath},{UserLogStorage.ProcessHash},{UserLogStorage.ProcessPublisher},{UserLogStorage.CommandLine},{UserLogStorage.FileSize},{UserLogStorage.ParentProcessName},{UserLogStorage.ParentProcessPath},{UserLogStorage.UserManuallyAllowed},{UserLogStorage.UserFalsePositive},{UserLogStorage.ScanResult},{UserLogStorage.ElneNorComposite},{UserLogStorage.WhitelistCloudResult},{UserLogStorage.SiriusLLMResult},{UserLogStorage.FirewallStatus},{UserLogStorage.ApplicationName},{UserLogStorage.WebApp},{UserLogStorage.UserWebApp},{UserLogStorage.VulnerableApp},{UserLogStorage.UserVulnerableApp})values (@{UserLogStorage.TimeStamp},@{UserLogStorage.User},@{UserLogStorage.Action},@{UserLogStorage.FileType},@{UserLogStorage.ProcessName},@{UserLogStorage.ProcessPath},@{UserLogStorage.ProcessHash},@{UserLogStorage.ProcessPublisher},@{UserLogStorage.CommandLine},@{UserLogStorage.FileSize},@{UserLogStorage.ParentProcessName},@{UserLogStorage.ParentProcessPath},@{UserLogStorage.UserManuallyAllowed},@{UserLogStorage.UserFalsePositive},@{UserLogStorage.ScanResult},@{UserLogStorage.ElneNorComposite},@{UserLogStorage.WhitelistCloudResult},@{UserLogStorage.SiriusLLMResult},@{UserLogStorage.FirewallStatus},@{UserLogStorage.ApplicationName},@{UserLogStorage.WebApp},@{UserLogStorage.UserWebApp},@{UserLogStorage.VulnerableApp},@{UserLogStorage.UserVulnerableApp})");

                        // Here the item's own TimeStamp is stored, whereas
                        // UpdateActionForUserRequest stamps the current UTC time.
                        Storage.SetDateTimeTypeCommandParameters(command, UserLogStorage.TimeStamp, item.TimeStamp);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.User, item.User);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.Action, item.Action);
                        Storage.SetIntTypeCommandParameters(command, UserLogStorage.FileType, item.FileType);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.ProcessName, item.ProcessName);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.ProcessPath, item.ProcessPath);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.ProcessHash, item.ProcessHash);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.ProcessPublisher, item.ProcessPublisher);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.CommandLine, item.CommandLine);
                        // FileSize is bound as a 64-bit integer to match the INT64 column and the
                        // GetInt64 read in GetAllProcess.
                        Storage.SetInt64TypeCommandParameters(command, UserLogStorage.FileSize, item.FileSize);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.ParentProcessName, item.ParentProcessName);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.ParentProcessPath, item.ParentProcessPath);
                        Storage.SetIntTypeCommandParameters(command, UserLogStorage.UserManuallyAllowed, item.UserManuallyAllowed);
                        Storage.SetIntTypeCommandParameters(command, UserLogStorage.UserFalsePositive, item.UserFalsePositive);
                        Storage.SetIntTypeCommandParameters(command, UserLogStorage.ScanResult, item.ScanResult);
                        // ElneNorComposite is the only floating-point column. GetAllProcess reads
                        // it back with GetDouble.
                        Storage.SetDoubleTypeCommandParameters(command, UserLogStorage.ElneNorComposite, item.ElneNorComposite);
                        Storage.SetIntTypeCommandParameters(command, UserLogStorage.WhitelistCloudResult, item.WhitelistCloudResult);
                        Storage.SetIntTypeCommandParameters(command, UserLogStorage.SiriusLLMResult, item.SiriusLLMResult);
                        Storage.SetIntTypeCommandParameters(command, UserLogStorage.FirewallStatus, item.FirewallStatus);
                        Storage.SetStringTypeCommandParameters(command, UserLogStorage.ApplicationName, item.ApplicationName);
                        Storage.SetIntTypeCommandParameters(command, UserLogStorage.WebApp, item.WebApp);
                        Storage.SetIntTypeCommandParameters(command, UserLogStorage.UserWebApp, item.UserWebApp);
                        Storage.SetIntTypeCommandParameters(command, UserLogStorage.VulnerableApp, item.VulnerableApp);
                        Storage.SetIntTypeCommandParameters(command, UserLogStorage.UserVulnerableApp, item.UserVulnerableApp);
                        // A single-row INSERT is expected to report exactly one affected row; any
                        // other count is returned as failure.
                        result = command.ExecuteNonQuery() == 1;
                    }
                }
            }
            catch (SQLiteException sqlEx)
            {
                DeveloperLog.LogError("SQL EXCEPTION :- " + sqlEx.Message + "Stack Trace :- " + sqlEx.StackTrace);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// This method is used to get all the process from user log table in the local DB
        /// </summary>
        /// <param name="ElneNorScan">Indicates whether the query for ElneNor scan</param>
        /// <returns>Process items</returns>
        internal IList<ProcessItem> GetAllProcess(bool ElneNorScan = false)
        {
            try
            {
                // Rows are appended in the order the reader yields them, which is the ORDER BY of
                // whichever query was chosen.
                var itemList = new List<ProcessItem>();
                using (var connection = Storage.GetConnection(this.dbPath))
                {
                    using (var command = new SQLiteCommand(connection))
                    {
                        // With ElneNorScan, the query keeps only rows from the last 24 hours and
                        // groups them by ProcessHash. In SQLite, the bare columns selected next to
                        // MAX(TimeStamp) come from the row holding that maximum, so each hash
                        // yields its newest row. Rows with a NULL ProcessHash form one group
                        // together.
                        if (ElneNorScan)
                        {
                            // The extra MAX(TimeStamp) result column is ignored, because the
                            // reader below looks every field up by its own column name.
                            command.CommandText = string.Format(CultureInfo.InvariantCulture, $"select *, MAX(TimeStamp) from UserLog where TimeStamp  >= @{UserLogStorage.TimeStamp} group by ProcessHash ORDER BY TimeStamp DESC");
                            // The cut-off is UTC now minus one day and is added directly with
                            // AddWithValue. A row stamped 23 hours ago is kept and one stamped 30
                            // hours ago is dropped.
                            command.Parameters.AddWithValue($"@{UserLogStorage.TimeStamp}", DateTime.UtcNow.AddDays(-1));
                        }
                        else
                        {
                            // Without the flag, every row that has a TimeStamp is returned newest
                            // first, including repeated events of the same process.
                            command.CommandText = string.Format(CultureInfo.InvariantCulture, $"SELECT * FROM {UserLogStorage.TableName} where TimeStamp is not null ORDER BY {UserLogStorage.TimeStamp} DESC");
                        }

                        using (var sqlReader = command.ExecuteReader())
                        {
                            while (sqlReader.Read())
                            {
                                // Local now is used when TimeStamp is NULL. Both queries already
                                // filter out NULL stamps before rows reach this point.
                                var timezone = DateTime.Now;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.TimeStamp)))
                                {
                                    timezone = Convert.ToDateTime(sqlReader.GetDateTime(sqlReader.GetOrdinal(UserLogStorage.TimeStamp)), CultureInfo.InvariantCulture.DateTimeFormat);
                                }

                                // Every field below follows the same pattern: a NULL column keeps
                                // the default, which is an empty string for text and 0 for
                                // numbers, so the ProcessItem never receives null.
                                var user = string.Empty;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.User)))
                                {
                                    user = sqlReader.GetString(sqlReader.GetOrdinal(UserLogStorage.User));
                                }

                                var action = string.Empty;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.Action)))
                                {
                                    action = sqlReader.GetString(sqlReader.GetOrdinal(UserLogStorage.Action));
                                }

                                var fileType = 0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.FileType)))
                                {
                                    fileType = sqlReader.GetInt32(sqlReader.GetOrdinal(UserLogStorage.FileType));
                                }

                                var processName = string.Empty;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.ProcessName)))
                                {
                                    processName = sqlReader.GetString(sqlReader.GetOrdinal(UserLogStorage.ProcessName));
                                }

                                var processPath = string.Empty;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.ProcessPath)))
                                {
                                    processPath = sqlReader.GetString(sqlReader.GetOrdinal(UserLogStorage.ProcessPath));
                                }

                                var processHash = string.Empty;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.ProcessHash)))
                                {
                                    processHash = sqlReader.GetString(sqlReader.GetOrdinal(UserLogStorage.ProcessHash));
                                }

                                var processPublisher = string.Empty;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.ProcessPublisher)))
                                {
                                    processPublisher = sqlReader.GetString(sqlReader.GetOrdinal(UserLogStorage.ProcessPublisher));
                                }

                                var commandLine = string.Empty;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.CommandLine)))
                                {
                                    commandLine = sqlReader.GetString(sqlReader.GetOrdinal(UserLogStorage.CommandLine));
                                }

                                // Declared as long so the full INT64 range of the column fits.
                                long fileSize = 0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.FileSize)))
                                {
                                    fileSize = sqlReader.GetInt64(sqlReader.GetOrdinal(UserLogStorage.FileSize));
                                }

                                var parentProcessName = string.Empty;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.ParentProcessName)))
                                {
                                    parentProcessName = sqlReader.GetString(sqlReader.GetOrdinal(UserLogStorage.ParentProcessName));
                                }

                                var parentProcessPath = string.Empty;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.ParentProcessPath)))
                                {
                                    parentProcessPath = sqlReader.GetString(sqlReader.GetOrdinal(UserLogStorage.ParentProcessPath));
                                }

                                var userManuallyAllowed = 0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.UserManuallyAllowed)))
                                {
                                    userManuallyAllowed = sqlReader.GetInt32(sqlReader.GetOrdinal(UserLogStorage.UserManuallyAllowed));
                                }

                                var userFalsePositive = 0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.UserFalsePositive)))
                                {
                                    userFalsePositive = sqlReader.GetInt32(sqlReader.GetOrdinal(UserLogStorage.UserFalsePositive));
                                }

                                var scanResult = 0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.ScanResult)))
                                {
                                    scanResult = sqlReader.GetInt32(sqlReader.GetOrdinal(UserLogStorage.ScanResult));
                                }

                                var elneNorComposite = 0.0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.ElneNorComposite)))
                                {
                                    elneNorComposite = Convert.ToDouble(sqlReader.GetDouble(sqlReader.GetOrdinal(UserLogStorage.ElneNorComposite)), CultureInfo.InvariantCulture.NumberFormat);
                                }

                                var whitelistCloudResult = 0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.WhitelistCloudResult)))
                                {
                                    whitelistCloudResult = sqlReader.GetInt32(sqlReader.GetOrdinal(UserLogStorage.WhitelistCloudResult));
                                }

                                var siriusLLMResult = 0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.SiriusLLMResult)))
                                {
                                    siriusLLMResult = sqlReader.GetInt32(sqlReader.GetOrdinal(UserLogStorage.SiriusLLMResult));
                                }

                                var firewallStatus = 0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.FirewallStatus)))
                                {
                                    firewallStatus = sqlReader.GetInt32(sqlReader.GetOrdinal(UserLogStorage.FirewallStatus));
                                }

                                var applicationName = string.Empty;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.ApplicationName)))
                                {
                                    applicationName = sqlReader.GetString(sqlReader.GetOrdinal(UserLogStorage.ApplicationName));
                                }

                                var webApp = 0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.WebApp)))
                                {
                                    webApp = sqlReader.GetInt32(sqlReader.GetOrdinal(UserLogStorage.WebApp));
                                }

                                var userWebApp = 0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.UserWebApp)))
                                {
                                    userWebApp = sqlReader.GetInt32(sqlReader.GetOrdinal(UserLogStorage.UserWebApp));
                                }

                                var vulnerableApp = 0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.VulnerableApp)))
                                {
                                    vulnerableApp = sqlReader.GetInt32(sqlReader.GetOrdinal(UserLogStorage.VulnerableApp));
                                }

                                var userVulnerableApp = 0;
                                if (!sqlReader.IsDBNull(sqlReader.GetOrdinal(UserLogStorage.UserVulnerableApp)))
                                {
                                    userVulnerableApp = sqlReader.GetInt32(sqlReader.GetOrdinal(UserLogStorage.UserVulnerableApp));
                                }

                                // Get list of data from SQLite using sqlReader and adding into item list
                                itemList.Add(new ProcessItem(timezone, user, action, fileType, processName: processName, processPath: processPath, processHash: processHash, processPublisher: processPublisher, commandLine: commandLine, fileSize: fileSize, parentProcessName: parentProcessName, parentProcessPath: parentProcessPath, userManuallyAllowed: userManuallyAllowed, userFalsePositive: userFalsePositive, scanResult: scanResult, elneNorComposite: elneNorComposite, whitelistCloudResult: whitelistCloudResult, siriusLLMResult: siriusLLMResult, firewallStatus: firewallStatus, applicationName: applicationName, webApp: webApp, userWebApp: userWebApp, vulnerableApp: vulnerableApp, userVulnerableApp: userVulnerableApp));
                            }
                        }

                        // An empty table gives an empty list, which is the same result a SQL error
                        // gives, so callers cannot tell the two apart.
                        return itemList;
                    }
                }
            }
            catch (SQLiteException sqlEx)
            {
                DeveloperLog.LogError("SQL EXCEPTION :- " + sqlEx.Message + "Stack Trace :- " + sqlEx.StackTrace);
                // On a SQL error the caller receives a new empty list rather than null.
                return new List<ProcessItem>();
            }
        }

        /// <summary>
        /// Method to Get User Log Format In Data Table
        /// </summary>
        /// <returns>Datatable</returns>
        internal DataTable GetUserLogTable()
        {
            try
            {
                using (DataTable userLogTable = new DataTable())
                {
                    // Twelve columns are declared before Fill. TimeStamp is typed DateTime, while
                    // the other eleven take DataTable's default string type, so values such as
                    // FileType and FileSize arrive as text.
                    userLogTable.Columns.Add("TimeStamp", typeof(DateTime));
                    userLogTable.Columns.Add("User");
                    userLogTable.Columns.Add("Action");
                    userLogTable.Columns.Add("FileType");
                    userLogTable.Columns.Add("ProcessName");
                    userLogTable.Columns.Add("ProcessPath");
                    userLogTable.Columns.Add("ProcessHash");
                    userLogTable.Columns.Add("ProcessPublisher");
                    userLogTable.Columns.Add("CommandLine");
                    userLogTable.Columns.Add("FileSize");
                    userLogTable.Columns.Add("ParentProcessName");
                    userLogTable.Columns.Add("ParentProcessPath");

                    using (var connection = Storage.GetConnection(this.dbPath))
                    {
                        using (var command = new SQLiteCommand(connection))
                        {
                            // SELECT * brings all 24 columns. Fill matches the twelve predeclared
                            // ones by name and, under the adapter's default
                            // MissingSchemaAction.Add, appends the remaining columns with types
                            // taken from the reader.
                            command.CommandText = string.Format(CultureInfo.InvariantCulture, $"SELECT * FROM {UserLogStorage.TableName}");
                            using (SQLiteDataAdapter da = new SQLiteDataAdapter(command))
                            {
                                da.Fill(userLogTable);
                            }
                        }

                        return userLogTable;
                    }
                }
            }
            catch (SQLiteException sqlEx)
            {
                DeveloperLog.LogError("SQL EXCEPTION :- " + sqlEx.Message + "Stack Trace :- " + sqlEx.StackTrace);
                // A SQL error yields an empty DataTable with no columns at all, not one with the
                // twelve predeclared columns.
                return new DataTable();
            }
        }

        /// <summary>
        /// This method is used to delete all data from the user log table in the local DB
        /// </summary>
        internal void ClearAll()
        {
            try
            {
                using (var connection = Storage.GetConnection(this.dbPath))
                {
                    using (var command = new SQLiteCommand(connection))
                    {
                        // Deletes every row but keeps the table, so UpdateDatabaseFiles need not
                        // run again before new inserts.
                        command.CommandText = string.Format(CultureInfo.InvariantCulture, $"Delete from {UserLogStorage.TableName}");
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException sqlEx)
            {
                // Failures are only logged. The method returns nothing, so callers cannot learn
                // whether the table was emptied.
                DeveloperLog.LogError("SQL EXCEPTION :- " + sqlEx.Message + "Stack Trace :- " + sqlEx.StackTrace);
            }
        }

        /// <summary>
        /// Creates the UserLog table only when the schema does not list it, so repeating the call
        /// leaves an existing table and its rows untouched. An existing table is never altered, so
        /// columns added to CreateTable later do not appear in older files.
        /// </summary>
        internal void UpdateDatabaseFiles()
        {
            try
            {
                using (var connection = Storage.GetConnection(this.dbPath))
                {
                    using (var command = new SQLiteCommand(connection))
                    {

                        // GetSchema("Tables") returns a DataTable with one row per table. Select
                        // filters those rows by the table name, and zero matches means the table
                        // has to be created.
                        if (!(connection.GetSchema("Tables").Select($"name = '{UserLogStorage.TableName}'").Length > 0))
                        {
                            command.CommandText = string.Format(CultureInfo.InvariantCulture, $"{UserLogStorage.CreateTable}");
                            command.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (SQLiteException sqlEx)
            {
                DeveloperLog.LogError("SQL EXCEPTION :- " + sqlEx.Message + "Stack Trace :- " + sqlEx.StackTrace);
            }
        }
    }
}
