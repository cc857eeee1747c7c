/*
 * Keeps a quarantine log in one SQLite table whose file path is fixed when the object is built.
 * Each method opens its own connection through Storage.GetConnection and builds its SQL text from
 * the shared table and column constants. AddQuarantineLog and RemoveItem pass item values through
 * Storage setter helpers rather than placing them in the SQL text. Every method catches only
 * SQLiteException, logs it to DeveloperLog and carries on; any other exception reaches the caller.
 * UpdateDatabaseFiles creates the table when it is absent, so it has to run before the other
 * methods or each of them will fail on a missing table.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;

namespace CyberLock
{
    /// <summary>Abstraction for all database operations needed for the quarantine log.</summary>
    internal class QuarantineStorage
    {
        /// <summary>Path for the the application's database file.</summary>
        private readonly string dbFilePath;

        /// <summary>
        /// Table name used by every statement here; the existence check in UpdateDatabaseFiles
        /// writes the same name as a literal, so renaming the table means changing both places.
        /// </summary>
        const string TABLE_NAME = "QuarantineLog";

        /// <summary>
        /// Column names, also passed as the parameter name to the Storage setters; the INSERT
        /// VALUES list spells the matching @ names as literals, so a renamed constant must be
        /// renamed there too.
        /// </summary>
        const string TIME_STAMP = "TimeStamp";
        const string USER_NAME = "User";
        const string ACTION = "Action";
        const string FILE_TYPE = "FileType";
        const string PROCESS_NAME = "ProcessName";
        const string PROCESS_PATH = "ProcessPath";
        const string PROCESS_HASH = "ProcessHash";
        const string PROCESS_PUBLISHER = "ProcessPublisher";
        const string COMMAND_LINE = "CommandLine";
        const string FILE_SIZE = "FileSize";
        const string PARENT_PROCESS_NAME = "ParentProcessName";
        const string PARENT_PROCESS_PATH = "ParentProcessPath";
        const string USER_ALLOWED_PROCESS = "UserManuallyAllowed";
        const string USER_MARKED_IT_FALSE_POSITIVE = "UserFalsePositive";
        const string SCAN_RESULT = "ScanResult";
        const string ELNENOR_RESULT = "ElneNorComposite";
        const string WHITELIST_CLOUD_RESULT = "WhitelistCloudResult";
        const string SIRIUSLLM_RESULT = "SiriusLLMResult";
        const string FIREWALL_STATUS = "FirewallStatus";
        const string APPLICATION_NAME = "ApplicationName";
        const string IS_WEB_APP = "WebApp";
        const string USER_MARKED_IT_WEB_APP = "UserWebApp";
        const string IS_VULNERABLE_APP = "VulnerableApp";
        const string USER_MARKED_IT_VULNERABLE_APP = "UserVulnerableApp";

        /// <summary>
        /// Placeholder {0} is the table and {1} to {24} are the 24 columns, in the same order as
        /// the argument list. CommandLine ({9}) and ParentProcessPath ({12}) are the only nullable
        /// columns, ElneNorComposite ({16}) is the only REAL, and the flag and result columns are
        /// INTEGER. A null written into any NOT NULL column makes SQLite reject the row.
        /// </summary>
        internal static readonly string CreateTable = string.Format(CultureInfo.InvariantCulture,
            @"CREATE TABLE [{0}] (
            [{1}] DATETIME NOT NULL,
            [{2}] TEXT NOT NULL,
            [{3}] TEXT NOT NULL,
            [{4}] INTEGER NOT NULL,
            [{5}] TEXT NOT NULL,
            [{6}] TEXT NOT NULL,
            [{7}] TEXT NOT NULL,
            [{8}] TEXT NOT NULL,
            [{9}] TEXT NULL,
            [{10}] INTEGER NOT NULL,
            [{11}] TEXT NOT NULL,
            [{12}] TEXT NULL,
            [{13}] INTEGER NOT NULL,
            [{14}] INTEGER NOT NULL,
            [{15}] INTEGER NOT NULL,
            [{16}] REAL NOT NULL,
            [{17}] INTEGER NOT NULL,
            [{18}] INTEGER NOT NULL,
            [{19}] INTEGER NOT NULL,
            [{20}] TEXT NOT NULL,
            [{21}] INTEGER NOT NULL,
            [{22}] INTEGER NOT NULL,
            [{23}] INTEGER NOT NULL,
            [{24}] INTEGER NOT NULL)",
            TABLE_NAME, TIME_STAMP, USER_NAME, ACTION, FILE_TYPE, PROCESS_NAME, PROCESS_PATH, PROCESS_HASH,
            PROCESS_PUBLISHER, COMMAND_LINE, FILE_SIZE, PARENT_PROCESS_NAME, PARENT_PROCESS_PATH,
            USER_ALLOWED_PROCESS, USER_MARKED_IT_FALSE_POSITIVE, SCAN_RESULT, ELNENOR_RESULT,
            WHITELIST_CLOUD_RESULT, SIRIUSLLM_RESULT, FIREWALL_STATUS, APPLICATION_NAME, IS_WEB_APP,
            USER_MARKED_IT_WEB_APP, IS_VULNERABLE_APP, USER_MARKED_IT_VULNERABLE_APP);

        /// <summary>
        /// Initializes a new instance of the QuarantineStorage class.
        /// </summary>
        /// <param name="filePath">File path of the database file to interact with.</param>
        internal QuarantineStorage(string filePath) => dbFilePath = filePath;

        /// <summary>Adds a new quarantine log record in the database.</summary>
        /// <param name="item">Process item to add.</param>
        /// <returns>True when quarantine logs added successfully.</returns>
        internal bool AddQuarantineLog(ProcessItem item)
        {
            // Set on every path, either from the affected-row count or from the catch block.
            bool returnValue;

            try
            {
                // Both the connection and the command are disposed when this block exits,
                // including when an exception is thrown.
                using (SQLiteConnection sqlQueryBuilder = Storage.GetConnection(dbFilePath))
                using (SQLiteCommand sqlQuery = new SQLiteCommand(sqlQueryBuilder))
                {
                    // The column list must keep the same order as the VALUES list below, because
                    // SQLite pairs them by position and not by name. Changing the order of the
                    // format arguments without changing the parameter list would write values into
                    // the wrong columns.
                    sqlQuery.CommandText = string.Format(CultureInfo.InvariantCulture,
                        @"INSERT INTO [{0}] (
                        [{1}],
                        [{2}],
                        [{3}],
                        [{4}],
                        [{5}],
                        [{6}],
                        [{7}],
                        [{8}],
                        [{9}],
                        [{10}],
                        [{11}],
                        [{12}],
                        [{13}],
                        [{14}],
                        [{15}],
                        [{16}],
                        [{17}],
                        [{18}],
                        [{19}],
                        [{20}],
                        [{21}],
                        [{22}],
                        [{23}],
                        [{24}]) VALUES (
                        @TimeStamp,
                        @User,
                        @Action,
                        @FileType,
                        @ProcessName,
                        @ProcessPath,
                        @ProcessHash,
                        @ProcessPublisher,
                        @CommandLine,
                        @FileSize,
                        @ParentProcessName,
                        @ParentProcessPath,
                        @UserManuallyAllowed,
                        @UserFalsePositive,
                        @ScanResult,
                        @ElneNorComposite,
                        @WhitelistCloudResult,
                        @SiriusLLMResult,
                        @FirewallStatus,
                        @ApplicationName,
                        @WebApp,
                        @UserWebApp,
                        @VulnerableApp,
                        @UserVulnerableApp)",
                        TABLE_NAME, TIME_STAMP, USER_NAME, ACTION, FILE_TYPE, PROCESS_NAME, PROCESS_PATH, PROCESS_HASH,
                        PROCESS_PUBLISHER, COMMAND_LINE, FILE_SIZE, PARENT_PROCESS_NAME, PARENT_PROCESS_PATH,
                        USER_ALLOWED_PROCESS, USER_MARKED_IT_FALSE_POSITIVE, SCAN_RESULT, ELNENOR_RESULT,
                        WHITELIST_CLOUD_RESULT, SIRIUSLLM_RESULT, FIREWALL_STATUS, APPLICATION_NAME, IS_WEB_APP,
                        USER_MARKED_IT_WEB_APP, IS_VULNERABLE_APP, USER_MARKED_IT_VULNERABLE_APP);

                    // Each call binds one value with the helper that matches its column type:
                    // DateTime for TimeStamp, Int64 for FileSize, double for ElneNorComposite, int
                    // for the flags and results, and string for the rest.
                    Storage.SetDateTimeTypeCommandParameters(sqlQuery, TIME_STAMP, item.TimeStamp);
                    Storage.SetStringTypeCommandParameters(sqlQuery, USER_NAME, item.User);
                    Storage.SetStringTypeCommandParameters(sqlQuery, ACTION, item.Action);
                    Storage.SetIntTypeCommandParameters(sqlQuery, FILE_TYPE, item.FileType);
                    Storage.SetStringTypeCommandParameters(sqlQuery, PROCESS_NAME, item.ProcessName);
                    Storage.SetStringTypeCommandParameters(sqlQuery, PROCESS_PATH, item.ProcessPath);
                    Storage.SetStringTypeCommandParameters(sqlQuery, PROCESS_HASH, item.ProcessHash);
                    Storage.SetStringTypeCommandParameters(sqlQuery, PROCESS_PUBLISHER, item.ProcessPublisher);
                    Storage.SetStringTypeCommandParameters(sqlQuery, COMMAND_LINE, item.CommandLine);
                    Storage.SetInt64TypeCommandParameters(sqlQuery, FILE_SIZE, item.FileSize);
                    Storage.SetStringTypeCommandParameters(sqlQuery, PARENT_PROCESS_NAME, item.ParentProcessName);
                    Storage.SetStringTypeCommandParameters(sqlQuery, PARENT_PROCESS_PATH, item.ParentProcessPath);
                    Storage.SetIntTypeCommandParameters(sqlQuery, USER_ALLOWED_PROCESS, item.UserManuallyAllowed);
                    Storage.SetIntTypeCommandParameters(sqlQuery, USER_MARKED_IT_FALSE_POSITIVE, item.UserFalsePositive);
                    Storage.SetIntTypeCommandParameters(sqlQuery, SCAN_RESULT, item.ScanResult);
                    Storage.SetDoubleTypeCommandParameters(sqlQuery, ELNENOR_RESULT, item.ElneNorComposite);
                    Storage.SetIntTypeCommandParameters(sqlQuery, WHITELIST_CLOUD_RESULT, item.WhitelistCloudResult);
                    Storage.SetIntTypeCommandParameters(sqlQuery, SIRIUSLLM_RESULT, item.SiriusLLMResult);
                    Storage.SetIntTypeCommandParameters(sqlQuery, FIREWALL_STATUS, item.FirewallStatus);
                    Storage.SetStringTypeCommandParameters(sqlQuery, APPLICATION_NAME, item.ApplicationName);
                    Storage.SetIntTypeCommandParameters(sqlQuery, IS_WEB_APP, item.WebApp);
                    Storage.SetIntTypeCommandParameters(sqlQuery, USER_MARKED_IT_WEB_APP, item.UserWebApp);
                    Storage.SetIntTypeCommandParameters(sqlQuery, IS_VULNERABLE_APP, item.VulnerableApp);
                    Storage.SetIntTypeCommandParameters(sqlQuery, USER_MARKED_IT_VULNERABLE_APP, item.UserVulnerableApp);

                    // A single-row INSERT reports one affected row, so success means exactly 1. A
                    // constraint failure, such as a null in a NOT NULL column, throws instead and
                    // is handled by the catch block below.
                    returnValue = (sqlQuery.ExecuteNonQuery() == 1) ? true : false;
                }
            }
            catch (SQLiteException ex)
            {
                // Logs the message and stack trace and reports failure through the return value
                // instead of rethrowing.
                DeveloperLog.LogError("Exception: " + ex.Message + "; @ " + ex.StackTrace);
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>Gets records from the quarantine log.</summary>
        /// <returns>Data table of quarantine log data.</returns>
        internal DataTable GetQuarantineLogTable()
        {
            DataTable datatable;

            try
            {
                // Twelve columns are declared before Fill. TimeStamp is typed DateTime, and the
                // other eleven take DataTable's default string type, so FileType and FileSize
                // arrive as strings. The remaining columns, from UserManuallyAllowed onward, are
                // added by Fill with types taken from the query result.
                using (DataTable qurarantineStorage = new DataTable())
                {
                    qurarantineStorage.Columns.Add(TIME_STAMP, typeof(DateTime));
                    qurarantineStorage.Columns.Add(USER_NAME);
                    qurarantineStorage.Columns.Add(ACTION);
                    qurarantineStorage.Columns.Add(FILE_TYPE);
                    qurarantineStorage.Columns.Add(PROCESS_NAME);
                    qurarantineStorage.Columns.Add(PROCESS_PATH);
                    qurarantineStorage.Columns.Add(PROCESS_HASH);
                    qurarantineStorage.Columns.Add(PROCESS_PUBLISHER);
                    qurarantineStorage.Columns.Add(COMMAND_LINE);
                    qurarantineStorage.Columns.Add(FILE_SIZE);
                    qurarantineStorage.Columns.Add(PARENT_PROCESS_NAME);
                    qurarantineStorage.Columns.Add(PARENT_PROCESS_PATH);

                    // The connection is opened only after the column schema is set up, and it is
                    // released before the filled table is handed back.
                    using (SQLiteConnection sqlQueryBuilder = Storage.GetConnection(dbFilePath))
                    using (SQLiteCommand sqlQuery = new SQLiteCommand(sqlQueryBuilder))
                    {
                        // No WHERE clause and no ORDER BY, so every row comes back in whatever
                        // order SQLite returns it.
                        sqlQuery.CommandText = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM [{0}]", TABLE_NAME);
                        using (SQLiteDataAdapter sqlQueryAdapter = new SQLiteDataAdapter(sqlQuery))
                        {
                            // Fill matches result columns to the declared columns by name, so the
                            // values must fit the declared DateTime and string types.
                            sqlQueryAdapter.Fill(qurarantineStorage);
                        }
                    }

                    // The filled table is copied to the variable that the method returns.
                    datatable = qurarantineStorage;
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Exception: " + ex.Message + "; @ " + ex.StackTrace);
                // On failure the caller gets a new table with no columns and no rows, not null, so
                // code that reads columns by name has to allow for them being absent.
                datatable = new DataTable();
            }

            return datatable;
        }

        /// <summary>Removes record from the quarantine log.</summary>
        /// <param name="item">Quarantine log to remove.</param>
        internal void RemoveItem(ProcessItem item)
        {
            try
            {
                using (SQLiteConnection sqlQueryBuilder = Storage.GetConnection(dbFilePath))
                using (SQLiteCommand sqlQuery = new SQLiteCommand(sqlQueryBuilder))
                {
                    // Matches on both path and hash, so a process logged several times with the
                    // same executable deletes all of those rows at once. If either value differs,
                    // nothing is deleted. The other columns play no part in the match.
                    sqlQuery.CommandText = string.Format(CultureInfo.InvariantCulture, "DELETE FROM [{0}] WHERE [{1}]=@ProcessPath AND [{2}]=@ProcessHash", TABLE_NAME, PROCESS_PATH, PROCESS_HASH);
                    Storage.SetStringTypeCommandParameters(sqlQuery, PROCESS_PATH, item.ProcessPath);
                    Storage.SetStringTypeCommandParameters(sqlQuery, PROCESS_HASH, item.ProcessHash);
                    // The affected-row count is discarded, so callers can't tell whether zero, one
                    // or many rows were removed.
                    sqlQuery.ExecuteNonQuery();
                }
            }
            catch (SQLiteException ex)
            {
                // Errors are only logged; the method returns normally whether or not the delete
                // ran.
                DeveloperLog.LogError("Exception: " + ex.Message + "; @ " + ex.StackTrace);
            }
        }

        /// <summary>Truncates the quarantine log data table.</summary>
        internal void ClearAll()
        {
            try
            {
                using (SQLiteConnection sqlQueryBuilder = Storage.GetConnection(dbFilePath))
                using (SQLiteCommand sqlQuery = new SQLiteCommand(sqlQueryBuilder))
                {
                    // A DELETE with no WHERE clause removes every row but keeps the table and its
                    // columns, so AddQuarantineLog keeps working afterwards.
                    sqlQuery.CommandText = string.Format(CultureInfo.InvariantCulture, "DELETE FROM [{0}]", TABLE_NAME);
                    sqlQuery.ExecuteNonQuery();
                }
            }
            catch (SQLiteException ex)
            {
                // As in RemoveItem, a failure is only logged and the caller isn't told.
                DeveloperLog.LogError("Exception: " + ex.Message + "; @ " + ex.StackTrace);
            }
        }

        // Creates the QuarantineLog table if it doesn't exist.
        internal void UpdateDatabaseFiles()
        {
            try
            {
                using (SQLiteConnection sqlQueryBuilder = Storage.GetConnection(dbFilePath))
                using (SQLiteCommand sqlQuery = new SQLiteCommand(sqlQueryBuilder))
                {
                    // Reads the connection's table list and filters it on the literal table name;
                    // no matching row means the table has to be created.
                    if (sqlQueryBuilder.GetSchema("Tables").Select("[Table_Name] = 'QuarantineLog'").Length == 0)
                    {
                        // CreateTable already has its names filled in and contains no braces, so
                        // this second format call returns the text unchanged.
                        sqlQuery.CommandText = string.Format(CultureInfo.InvariantCulture, CreateTable);
                        sqlQuery.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException ex)
            {
                // If creation fails, the error is logged and later reads and writes will hit the
                // missing table.
                DeveloperLog.LogError("Exception: " + ex.Message + "; @ " + ex.StackTrace);
            }
        }
    }
}
