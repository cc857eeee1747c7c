/*
 * Stores per-process whitelist records in a SQLite table named Whitelist and answers lookups,
 * counts and updates over it. Every method opens its own connection through Storage.GetConnection
 * on the file path given to the constructor, builds SQL from the column-name constants, and binds
 * values through the Storage parameter helpers, so no connection or transaction is shared between
 * calls. Rows come back as ProcessItem objects through SafeCreateProcessItem or the matching
 * inline code in GetAllProcess, which look up every column by name, so older files need
 * UpdateDatabaseFiles to add the newer columns first. AddProcess consults DoesProcessExists before
 * inserting. Most methods log SQLite errors and return a neutral value, while GetProcessesByHash,
 * UpdateProcessesByHashManualAllow and DeleteProcessesByHash log and rethrow, and
 * GetAllProcessesOrThrow catches nothing.
 */
namespace CyberLock
{
	using System;
	using System.Data;
	using System.Data.SQLite;
	using System.Collections.Generic;
	using System.Linq;
    using Features;

	#region Whitelist
	/// <summary>
	/// Holds no connection, only the database file path, so each call opens and closes its own
	/// connection to that file.
	/// </summary>
	internal class WhitelistStorage
	{

		/// <summary>
		/// Database file path passed to Storage.GetConnection by every method; set once in the
		/// constructor and never changed.
		/// </summary>
		readonly string path;

        /* Constants Variables */

        //Table Data Variables
        const string TABLE = "Whitelist";
        /// <summary>
        /// Column names shared by CreateTable, every query and the row readers; renaming one
        /// changes all generated SQL, but an existing file keeps the old column name and the
        /// name-based GetOrdinal lookups would no longer find it.
        /// </summary>
        const string TIMESTAMP = "TimeStamp";
        const string USER = "User";
        const string ACTION = "Action";
        const string FILETYPE = "FileType";
        const string PROCESSNAME = "ProcessName";
        const string PROCESSPATH = "ProcessPath";
        const string PROCESSHASH = "ProcessHash";
        const string PROCESSPUBLISHER = "ProcessPublisher";
        const string COMMANDLINE = "CommandLine";
        /// <summary>
        /// FileSize is the second key, beside ProcessHash, for the firewall, LLM, application-name
        /// and false-positive updates, so a size stored differently from the one passed later will
        /// not match.
        /// </summary>
        const string FILESIZE = "FileSize";
        const string PROCESSPARENTNAME = "ParentProcessName";
        const string PROCESSPARENTPATH = "ParentProcessPath";
        /// <summary>
        /// UserManuallyAllowed drives the three-way code of IsParentProcessInCurrentWhiteList and
        /// the filter in GetNotSafeItemsCount.
        /// </summary>
        const string USERMANUALLYALLOWED = "UserManuallyAllowed";
        const string USERFALSEPOSITIVE = "UserFalsePositive";
        const string SCANRESULT = "ScanResult";
        const string ELNENORCOMPOSITE = "ElneNorComposite";
        const string WHITELISTCLOUDRESULT = "WhitelistCloudResult";
        const string SIRIUSLLMRESULT = "SiriusLLMResult";
        /// <summary>
        /// FIREWALLRESULT maps to the FirewallStatus column; GetNotSafeItemsCount also writes
        /// FirewallStatus literally in its SQL, so both must change together.
        /// </summary>
        const string FIREWALLRESULT = "FirewallStatus";
        const string APPLICATIONNAME = "ApplicationName";
        const string WEBAPP = "WebApp";
        const string USERWEBAPP = "UserWebApp";
        const string VULNERABLEAPP = "VulnerableApp";
        const string USERVULNERABLEAPP = "UserVulnerableApp";

        /// <summary>
        /// Format fills {0} with the table name and {1} to {24} with the columns in the same order
        /// as the INSERT in AddProcess; each placeholder index fixes that column's type, so adding
        /// a column means shifting every later index and argument together. TimeStamp, User,
        /// Action, FileType, ProcessName, ProcessPath, ProcessHash, FirewallStatus and
        /// ApplicationName are NOT NULL, so an insert that reaches them with NULL fails with a
        /// constraint error. IF NOT EXISTS leaves an existing table as it is; later columns reach
        /// old files only through UpdateDatabaseFiles.
        /// </summary>
        internal static readonly string CreateTable =
            //Cuidado a la hora de insertar nuevos parámetros, no debe haber duplicados.
            string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                @"CREATE TABLE IF NOT EXISTS {0} (
					Id INTEGER PRIMARY KEY AUTOINCREMENT,
                    {1} DATETIME NOT NULL,
                    {2} TEXT NOT NULL,
					{3} TEXT NOT NULL,
                    {4} INTEGER NOT NULL,
					{5} TEXT NOT NULL,
					{6} TEXT NOT NULL,
                    {7} TEXT NOT NULL,
					{8} TEXT NULL,
					{9} TEXT NULL,
					{10} NUMERIC,
					{11} TEXT NULL,
					{12} TEXT NULL,
                    {13} NUMERIC,
                    {14} NUMERIC,
                    {15} NUMERIC,
                    {16} FLOAT,
					{17} NUMERIC,
					{18} NUMERIC,
					{19} INTEGER NOT NULL,
                    {20} TEXT NOT NULL,
                    {21} INTEGER,
                    {22} INTEGER,
                    {23} INTEGER,
                    {24} INTEGER
				);",
				TABLE,
				TIMESTAMP,
				USER,
				ACTION,
				FILETYPE,
				PROCESSNAME,
				PROCESSPATH,
				PROCESSHASH,
				PROCESSPUBLISHER,
				COMMANDLINE,
				FILESIZE,
				PROCESSPARENTNAME,
				PROCESSPARENTPATH,
                USERMANUALLYALLOWED,
                USERFALSEPOSITIVE,
                SCANRESULT,
                ELNENORCOMPOSITE,
                WHITELISTCLOUDRESULT,
                SIRIUSLLMRESULT,
                FIREWALLRESULT,
                APPLICATIONNAME,
                WEBAPP,
                USERWEBAPP,
                VULNERABLEAPP,
                USERVULNERABLEAPP
			);


		static string SIRIUSEXTENSIONS => string.Join(" OR ", CurrentData.SiriusExtensions.Select((string e, int i) => // read when a query runs: CurrentData sets SiriusExtensions in its static constructor, after it creates this storage
        {
             return string.Format(System.Globalization.CultureInfo.InvariantCulture, @"{0} LIKE @extension{1}", PROCESSPATH, i);
        }));

        /// <summary>
        /// Nothing is opened or checked here; a wrong path first shows up when a method calls
        /// Storage.GetConnection.
        /// </summary>
        internal WhitelistStorage(string filePath)
		{
			this.path = filePath;
		}

		/// <summary>
		/// Finds candidate rows by path and hash in SQL, then confirms a match in memory by
		/// comparing command lines in parsed form rather than as raw text. Returns false when
		/// nothing matches or on a SQLiteException; other exceptions reach the caller.
		/// </summary>
		internal bool DoesProcessExists(ProcessItem item)
		{
			bool result = false;

			try
			{
				using (SQLiteConnection conn = Storage.GetConnection(path))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(conn))
					{
						// The first branch matches ProcessPath and ProcessHash ignoring case; the
						// second applies only to rows whose ProcessPath is NULL and tests the
						// parent path against that column. The NOT LIKE clauses drop rows whose
						// path contains windows\ or a program files folder followed by \windows,
						// and since SQLite LIKE ignores ASCII case an item at
						// C:\Windows\notepad.exe finds no candidate, so the method returns false
						// for it and AddProcess inserts it again on every call.
						cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"SELECT {0}, {1}, {2}, {3} FROM {4} WHERE (({1} = @path COLLATE NOCASE AND {2} = @hash COLLATE NOCASE) OR ({1} IS NULL AND (@path2 LIKE {1} COLLATE NOCASE) AND {2} = @hash COLLATE NOCASE)) AND {1} NOT LIKE '%program files%\windows%' AND {1} NOT LIKE '%program files(x86)%\windows%' AND {1} NOT LIKE '%windows\%'", COMMANDLINE, PROCESSPATH, PROCESSHASH, PROCESSPARENTPATH, TABLE);
						Storage.SetStringTypeCommandParameters(cmd, "@path", item.ProcessPath);
						Storage.SetStringTypeCommandParameters(cmd, "@hash", item.ProcessHash);
						// @path2 carries the parent path and is used only by the NULL-path branch.
						Storage.SetStringTypeCommandParameters(cmd, "@path2", item.ParentProcessPath);

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
						{
                            // The item's command line is reduced once to its Process part so every
                            // candidate is compared against the same string; a null command line
                            // becomes empty.
                            var processCommandLine = SafeCommandLineToString(item?.CommandLine);
							while (reader.Read())
							{
                                // Each stored command line is parsed the same way and compared
                                // ordinally ignoring case; a NULL column becomes empty, so it
                                // matches an item whose command line also reduces to empty. The
                                // first equal row ends the loop.
                                if (string.Equals(SafeCommandLineToString(reader.IsDBNull(reader.GetOrdinal(COMMANDLINE)) ? string.Empty : reader.GetString(reader.GetOrdinal(COMMANDLINE))), processCommandLine, StringComparison.OrdinalIgnoreCase)) {
                                    result = true;
                                    break;
                                }
							}
						}
					}
				}
			}
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: " + ex.StackTrace);
				result = false;
			}

			return result;
		}

        /// <summary>
        /// Returns the Process part of a parsed command line as text, or empty when the command
        /// line or its Process part is null.
        /// </summary>
        private static string SafeCommandLineToString(WinCmd c)
        {
            if (c == null || c.Process == null) return string.Empty;
            return c.Process.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Parses stored text through WinCmd's explicit conversion so both sides of the comparison
        /// in DoesProcessExists have the same form; blank or whitespace-only text returns empty
        /// without parsing.
        /// </summary>
        private static string SafeCommandLineToString(string c)
        {
            if (string.IsNullOrWhiteSpace(c)) return string.Empty;

            try
            {
                return SafeCommandLineToString((WinCmd)c);
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                // When the conversion throws, the error is logged and the whole trimmed text is
                // used, so such a row matches only when the item's Process part equals that entire
                // text.
                return c.Trim(); // fallback si explota el parse
            }
        }

        /// <summary>
        /// Asks SQLite whether any row has exactly this publisher; EXISTS yields 0 or 1, which
        /// Convert.ToBoolean turns into false or true. The publisher comparison has no NOCASE
        /// collation, so it is case-sensitive, unlike the path and hash matches. SQLite errors are
        /// logged and reported as false.
        /// </summary>
        internal bool DoesSignerExist(string signer)
		{
			bool result = false;

			try
			{
				using (SQLiteConnection conn = Storage.GetConnection(path))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(conn))
					{
						cmd.CommandText = string.Format(
							System.Globalization.CultureInfo.InvariantCulture,
							@"SELECT EXISTS(SELECT 1 FROM {0} WHERE {1} = @signer LIMIT 1)",
							TABLE,
							PROCESSPUBLISHER
						);

						Storage.SetStringTypeCommandParameters(cmd, "@signer", signer);
						result = Convert.ToBoolean(cmd.ExecuteScalar());
					}
				}
			}
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: "+ex.StackTrace);
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Returns a three-way code rather than a bool: 0 when the path is null or empty, when no
		/// row matches the path ignoring case and the exact file size, when the first match has
		/// NULL UserManuallyAllowed, or on a SQLite error; 2 when the first match has
		/// UserManuallyAllowed 1; and 1 for any other value, so a row holding 0 gives 1.
		/// </summary>
		internal int IsParentProcessInCurrentWhiteList(string processPath, long fileSize)
		{
			int result;

			// An empty path returns 0 before any connection is opened.
			if (string.IsNullOrEmpty(processPath))
			{
				return 0; 
			}

			try
			{
				using (SQLiteConnection conn = Storage.GetConnection(path))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(conn))
					{
						cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture,
							@"SELECT {0} FROM {1} WHERE {2} = @processPath COLLATE NOCASE AND FileSize = @fileSize",
							USERMANUALLYALLOWED, TABLE, PROCESSPATH);

						Storage.SetStringTypeCommandParameters(cmd, "@processPath", processPath);
						Storage.SetInt64TypeCommandParameters(cmd, "@fileSize", fileSize);

						// ExecuteScalar reads only the first column of the first row, and the
						// query has no ORDER BY, so with several rows for the same path and size
						// the code depends on which row SQLite returns first.
						object resultObj = cmd.ExecuteScalar();
						if (resultObj == null || resultObj == DBNull.Value)
						{
							result = 0;
						}
						else
						{
							result = Convert.ToInt32(resultObj) == 1 ? 2 : 1;
						}
					}
				}
			}
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: "+ ex.StackTrace);
				result = 0;
			}

			return result;
		}

		/// <summary>
		/// Returns true both when a matching row already exists and when exactly one new row is
		/// inserted; false means the insert changed no row or a SQLite error occurred.
		/// DoesProcessExists reports false on its own database error, so a failed lookup still
		/// leads to an insert attempt.
		/// </summary>
		internal bool AddProcess(ProcessItem item)
		{
			bool result = false;
		
			try
			{
				if (DoesProcessExists(item))
				{
					result = true;
				}
				else
				{
					using (SQLiteConnection conn = Storage.GetConnection(path))
					{
						using (SQLiteCommand cmd = new SQLiteCommand(conn))
						{
							// The column list and the VALUES list must follow CreateTable's column
							// order; Id is left out so AUTOINCREMENT assigns it.
							cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture,
								@"INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13}, {14}, {15}, {16}, {17}, {18}, {19}, {20}, {21}, {22}, {23}, {24})
					            VALUES (@now, @user, @action, @filetype, @process_name, @process_path, @process_hash, @process_publisher, @command_line, @file_size, @parent_process_name, @parent_process_path, @user_manually_allowed, @user_false_positive, @scan_result, @elnenor_composite, @whitelist_cloud_result, @siriusllm_result, @firewall_status, @applicationname, @webapp, @userwebapp, @vulnerableapp, @uservulnerableapp)",
							TABLE, TIMESTAMP, USER, ACTION, FILETYPE, PROCESSNAME, PROCESSPATH, PROCESSHASH, PROCESSPUBLISHER, COMMANDLINE, FILESIZE,
							PROCESSPARENTNAME, PROCESSPARENTPATH, USERMANUALLYALLOWED, USERFALSEPOSITIVE, SCANRESULT, ELNENORCOMPOSITE, WHITELISTCLOUDRESULT, SIRIUSLLMRESULT, FIREWALLRESULT, APPLICATIONNAME, WEBAPP, USERWEBAPP, VULNERABLEAPP, USERVULNERABLEAPP);

							// Asignamos los valores correspondientes
							Storage.SetDateTimeTypeCommandParameters(cmd, "@now", DateTime.Now);
							// The timestamp bound just above is the local clock at insertion, not
							// a time carried by the item.
							Storage.SetStringTypeCommandParameters(cmd, "@user", item.User);
							Storage.SetStringTypeCommandParameters(cmd, "@action", item.Action);
							Storage.SetIntTypeCommandParameters(cmd, "@filetype", item.FileType);
							Storage.SetStringTypeCommandParameters(cmd, "@process_name", item.ProcessName);
							Storage.SetStringTypeCommandParameters(cmd, "@process_path", item.ProcessPath);
							Storage.SetStringTypeCommandParameters(cmd, "@process_hash", item.ProcessHash);
							Storage.SetStringTypeCommandParameters(cmd, "@process_publisher", item.ProcessPublisher);
							// The command line goes through the string helper and is stored as
							// text; DoesProcessExists parses it again whenever it compares.
							Storage.SetStringTypeCommandParameters(cmd, "@command_line", item.CommandLine);
							// The stored size is what the hash-and-size updates later match
							// against, so callers must pass the same size value they use here.
							Storage.SetInt64TypeCommandParameters(cmd, "@file_size", Convert.ToInt64(item.FileSize));
							Storage.SetStringTypeCommandParameters(cmd, "@parent_process_name", item.ParentProcessName);
							Storage.SetStringTypeCommandParameters(cmd, "@parent_process_path", item.ParentProcessPath);
							Storage.SetIntTypeCommandParameters(cmd, "@user_manually_allowed", item.UserManuallyAllowed);
							Storage.SetIntTypeCommandParameters(cmd, "@user_false_positive", item.UserFalsePositive);
							Storage.SetIntTypeCommandParameters(cmd, "@scan_result", item.ScanResult);
							// ElneNorComposite is cast to double for the FLOAT column; the readers
							// bring it back with GetDouble.
							Storage.SetDoubleTypeCommandParameters(cmd, "@elnenor_composite", (double)item.ElneNorComposite);
							Storage.SetIntTypeCommandParameters(cmd, "@whitelist_cloud_result", item.WhitelistCloudResult);
							Storage.SetIntTypeCommandParameters(cmd, "@siriusllm_result", item.SiriusLLMResult);
							Storage.SetIntTypeCommandParameters(cmd, "@firewall_status", item.FirewallStatus);
							Storage.SetStringTypeCommandParameters(cmd, "@applicationname", item.ApplicationName);
							Storage.SetIntTypeCommandParameters(cmd, "@webapp", item.WebApp);
							Storage.SetIntTypeCommandParameters(cmd, "@userwebapp", item.UserWebApp);
                            Storage.SetIntTypeCommandParameters(cmd, "@vulnerableapp", item.VulnerableApp);
                            Storage.SetIntTypeCommandParameters(cmd, "@uservulnerableapp", item.UserVulnerableApp);

							// Ejecutamos el comando y verificamos el resultado
							result = cmd.ExecuteNonQuery() == 1;
						}
					}
				}
			}
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: " + ex.StackTrace);
				result = false;
			}

			return result;
		}

        /// <summary>
        /// Returns every row whose hash equals the argument ignoring case; placing COLLATE on the
        /// column has the same effect as placing it on the parameter. Errors are logged and
        /// rethrown, so an empty list always means no match rather than a failed read.
        /// </summary>
        internal List<ProcessItem> GetProcessesByHash(string normalizedHash)
        {
            try
            {
                var result = new List<ProcessItem>();

                using (SQLiteConnection conn = Storage.GetConnection(path))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        cmd.CommandText = string.Format(
                            System.Globalization.CultureInfo.InvariantCulture,
                            "SELECT * FROM {0} WHERE {1} COLLATE NOCASE = @hash", TABLE, PROCESSHASH);

                        Storage.SetStringTypeCommandParameters(cmd, "@hash", normalizedHash);

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                result.Add(SafeCreateProcessItem(reader));
                            }
                        }
                    }
                }

                return result;
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Same read as GetAllProcess without the filter and with no catch: any exception,
        /// including a missing column in SafeCreateProcessItem, reaches the caller, which can then
        /// tell an empty table from a failed read.
        /// </summary>
        internal List<ProcessItem> GetAllProcessesOrThrow()
        {
            var result = new List<ProcessItem>();
            using (SQLiteConnection conn = Storage.GetConnection(path))
            using (SQLiteCommand cmd = new SQLiteCommand(conn))
            {
                cmd.CommandText = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "SELECT * FROM {0}", TABLE);

                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(SafeCreateProcessItem(reader));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sets UserManuallyAllowed and Action on every row with this hash, ignoring case, whose
        /// flag differs, and returns how many rows changed. The != guard makes a repeated call with
        /// the same value return 0 and leaves Action untouched on rows that already hold the value;
        /// rows whose flag is NULL are never updated, because NULL != value is not true in SQL.
        /// Errors are logged and rethrown.
        /// </summary>
        internal int UpdateProcessesByHashManualAllow(string normalizedHash, int userManuallyAllowed, string action)
        {
            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(path))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        cmd.CommandText = string.Format(
                            System.Globalization.CultureInfo.InvariantCulture,
                            // Idempotente: solo actualiza si UserManuallyAllowed cambia
                            "UPDATE {0} SET {1} = @user_manually_allowed, {2} = @action WHERE {3} COLLATE NOCASE = @hash AND {1} != @user_manually_allowed",
                            TABLE, USERMANUALLYALLOWED, ACTION, PROCESSHASH);

                        Storage.SetStringTypeCommandParameters(cmd, "@hash", normalizedHash);
                        Storage.SetIntTypeCommandParameters(cmd, "@user_manually_allowed", userManuallyAllowed);
                        Storage.SetStringTypeCommandParameters(cmd, "@action", action);

                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Deletes every row with this hash, whatever its path, parent or user, and returns the
        /// count; 0 means nothing matched. Errors are logged and rethrown.
        /// </summary>
        internal int DeleteProcessesByHash(string normalizedHash)
        {
            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(path))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        cmd.CommandText = string.Format(
                            System.Globalization.CultureInfo.InvariantCulture,
                            "DELETE FROM {0} WHERE {1} = @hash COLLATE NOCASE", TABLE, PROCESSHASH);

                        Storage.SetStringTypeCommandParameters(cmd, "@hash", normalizedHash);

                        return cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: " + ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Writes the item's FirewallStatus to every row with the same hash, ignoring case, and
        /// exact file size, across all paths and users. The affected count is discarded and SQLite
        /// errors are only logged, so the caller cannot tell whether any row changed.
        /// </summary>
        internal void UpdateSiriusGPTFirewallStatus(ProcessItem item)
		{
			try
			{
				using (SQLiteConnection conn = Storage.GetConnection(path))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(conn))
					{
						cmd.CommandText = string.Format(
                            System.Globalization.CultureInfo.InvariantCulture,
							@"UPDATE {0} SET {1} = @firewall_status WHERE {2} = @process_hash COLLATE NOCASE AND {3} = @file_size", TABLE, FIREWALLRESULT, PROCESSHASH, FILESIZE);

						Storage.SetStringTypeCommandParameters(cmd, "@process_hash", item.ProcessHash);
						Storage.SetInt64TypeCommandParameters(cmd, "@file_size", item.FileSize);
						Storage.SetIntTypeCommandParameters(cmd, "@firewall_status", item.FirewallStatus);

						cmd.ExecuteNonQuery();
					}
				}
			}
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: " + ex.StackTrace);
			}
        }

        internal void UpdateSiriusLLMResult(ProcessItem item)
        {
            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(path))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                            @"UPDATE {0} SET {1} = @firewall_status WHERE {2} = @process_hash COLLATE NOCASE AND {3} = @file_size", TABLE, SIRIUSLLMRESULT, PROCESSHASH, FILESIZE);

                        Storage.SetStringTypeCommandParameters(cmd, "@process_hash", item.ProcessHash);
                        Storage.SetInt64TypeCommandParameters(cmd, "@file_size", item.FileSize);
                        Storage.SetIntTypeCommandParameters(cmd, "@firewall_status", item.SiriusLLMResult);

                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reads rows into ProcessItem objects with inline code that matches SafeCreateProcessItem
        /// field for field, so a change to one must be repeated in the other. With ElneNorScan true
        /// only rows whose ScanResult is NULL are returned, otherwise all rows. A SQLite error is
        /// logged and gives an empty list, which callers cannot tell apart from an empty table.
        /// </summary>
        internal List<ProcessItem> GetAllProcess(bool ElneNorScan=false)
        {
            try
            {
                var result = new List<ProcessItem>();

                using (SQLiteConnection conn = Storage.GetConnection(path))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        if (ElneNorScan)
                        {
                            cmd.CommandText = string.Format(
                                System.Globalization.CultureInfo.InvariantCulture,
                                "SELECT * FROM {0} WHERE {1} IS NULL", TABLE, SCANRESULT);
                        }
                        else
                        {
                            cmd.CommandText = string.Format(
                                System.Globalization.CultureInfo.InvariantCulture,
                                "SELECT * FROM {0}", TABLE);
                        }

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // A NULL timestamp becomes the local time of this read, so such a
                                // row shows a different time on each read.
                                var timestamp = DateTime.Now;
                                if (!reader.IsDBNull(reader.GetOrdinal(TIMESTAMP)))
                                {
                                    timestamp = Convert.ToDateTime(reader.GetDateTime(reader.GetOrdinal(TIMESTAMP)), System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat);
                                }

                                var user = String.Empty;
                                if (!reader.IsDBNull(reader.GetOrdinal(USER)))
                                {
                                    user = reader.GetString(reader.GetOrdinal(USER));
                                }

                                var action = String.Empty;
                                if (!reader.IsDBNull(reader.GetOrdinal(ACTION)))
                                {
                                    action = reader.GetString(reader.GetOrdinal(ACTION));
                                }

                                int fileType = 0;
                                if (!reader.IsDBNull(reader.GetOrdinal(FILETYPE)))
                                {
                                    fileType = reader.GetInt32(reader.GetOrdinal(FILETYPE));
                                }

                                var processName = string.Empty;
                                if (!reader.IsDBNull(reader.GetOrdinal(PROCESSNAME)))
                                {
                                    processName = reader.GetString(reader.GetOrdinal(PROCESSNAME));
                                }

                                // This local path hides the class field path; inside the loop it
                                // holds the row's ProcessPath, not the database file.
                                var path = string.Empty;
                                if (!reader.IsDBNull(reader.GetOrdinal(PROCESSPATH)))
                                {
                                    path = reader.GetString(reader.GetOrdinal(PROCESSPATH));
                                }

                                var hash = string.Empty;
                                if (!reader.IsDBNull(reader.GetOrdinal(PROCESSHASH)))
                                {
                                    hash = reader.GetString(reader.GetOrdinal(PROCESSHASH));
                                }

                                var publisher = string.Empty;
                                if (!reader.IsDBNull(reader.GetOrdinal(PROCESSPUBLISHER)))
                                {
                                    publisher = reader.GetString(reader.GetOrdinal(PROCESSPUBLISHER));
                                }

                                var parentName = string.Empty;
                                if (!reader.IsDBNull(reader.GetOrdinal(PROCESSPARENTNAME)))
                                {
                                    parentName = reader.GetString(reader.GetOrdinal(PROCESSPARENTNAME));
                                }

                                var parentPath = string.Empty;
                                if (!reader.IsDBNull(reader.GetOrdinal(PROCESSPARENTPATH)))
                                {
                                    parentPath = reader.GetString(reader.GetOrdinal(PROCESSPARENTPATH));
                                }

                                var fileSize = 0L;
                                if (!reader.IsDBNull(reader.GetOrdinal(FILESIZE)))
                                {
                                    fileSize = reader.GetInt64(reader.GetOrdinal(FILESIZE));
                                }

                                var commandLine = string.Empty;
                                if (!reader.IsDBNull(reader.GetOrdinal(COMMANDLINE)))
                                {
                                    commandLine = reader.GetString(reader.GetOrdinal(COMMANDLINE));
                                }

                                var userManuallyAllowed = 0;
                                if (!reader.IsDBNull(reader.GetOrdinal(USERMANUALLYALLOWED)))
                                {
                                    userManuallyAllowed = reader.GetInt32(reader.GetOrdinal(USERMANUALLYALLOWED));
                                }

                                var userFalsePositive = 0;
                                if (!reader.IsDBNull(reader.GetOrdinal(USERFALSEPOSITIVE)))
                                {
                                    userFalsePositive = reader.GetInt32(reader.GetOrdinal(USERFALSEPOSITIVE));
                                }

                                var scanResult = 0;
                                if (!reader.IsDBNull(reader.GetOrdinal(SCANRESULT)))
                                {
                                    scanResult = reader.GetInt32(reader.GetOrdinal(SCANRESULT));
                                }

                                // NULL gives 0; the Convert call returns the same value because
                                // its input is already a double.
                                var elneNorComposite = 0d;
                                if (!reader.IsDBNull(reader.GetOrdinal(ELNENORCOMPOSITE)))
                                {
                                    elneNorComposite = Convert.ToDouble(reader.GetDouble(reader.GetOrdinal(ELNENORCOMPOSITE)), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                                }

                                var whitelistCloudResult = 0;
                                if (!reader.IsDBNull(reader.GetOrdinal(WHITELISTCLOUDRESULT)))
                                {
                                    whitelistCloudResult = reader.GetInt32(reader.GetOrdinal(WHITELISTCLOUDRESULT));
                                }

                                var siriusLLMResult = 0;
                                if (!reader.IsDBNull(reader.GetOrdinal(SIRIUSLLMRESULT)))
                                {
                                    siriusLLMResult = reader.GetInt32(reader.GetOrdinal(SIRIUSLLMRESULT));
                                }

                                var firewallStatus = 0;
                                if (!reader.IsDBNull(reader.GetOrdinal(FIREWALLRESULT)))
                                {
                                    firewallStatus = reader.GetInt32(reader.GetOrdinal(FIREWALLRESULT));
                                }

                                var applicationName = string.Empty;
                                if (!reader.IsDBNull(reader.GetOrdinal(APPLICATIONNAME)))
                                {
                                    applicationName = reader.GetString(reader.GetOrdinal(APPLICATIONNAME));
                                }

                                var webApp = 0;
                                if (!reader.IsDBNull(reader.GetOrdinal(WEBAPP)))
                                {
                                    webApp = reader.GetInt32(reader.GetOrdinal(WEBAPP));
                                }

                                var userWebApp = 0;
                                if (!reader.IsDBNull(reader.GetOrdinal(USERWEBAPP)))
                                {
                                    userWebApp = reader.GetInt32(reader.GetOrdinal(USERWEBAPP));
                                }

                                var vulnerableApp = 0;
                                if (!reader.IsDBNull(reader.GetOrdinal(VULNERABLEAPP)))
                                {
                                    vulnerableApp = reader.GetInt32(reader.GetOrdinal(VULNERABLEAPP));
                                }

                                var userVulnerableApp = 0;
                                if (!reader.IsDBNull(reader.GetOrdinal(USERVULNERABLEAPP)))
                                {
                                    userVulnerableApp = reader.GetInt32(reader.GetOrdinal(USERVULNERABLEAPP));
                                }

                                // The two literal 0 arguments are passed by position exactly as in
                                // SafeCreateProcessItem; a change to the ProcessItem constructor
                                // has to be made in both places.
                                result.Add(new ProcessItem(
									timestamp,
									user,
									action,
									fileType,
									0,
									processName,
									path,
                                    hash,
									publisher,
									commandLine,
									fileSize,
									0,
									parentName,
									parentPath,
									userManuallyAllowed,
                                    userFalsePositive,
									scanResult,
									elneNorComposite,
									whitelistCloudResult,
                                    siriusLLMResult,
                                    firewallStatus,
                                    applicationName,
                                    webApp,
                                    userWebApp,
                                    vulnerableApp,
                                    userVulnerableApp
													));
                            }
                        }
                    }
                }
                return result;
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: "+ex.StackTrace);
                return new List<ProcessItem>();
            }
        }

		/// <summary>
		/// Builds a DataTable whose first twelve columns are declared here, fixing their order and
		/// typing TimeStamp as DateTime while the rest default to string. Fill with SELECT * maps
		/// columns by name and appends any table column not declared, such as ScanResult or WebApp,
		/// after them. A SQLite error is logged and yields an empty table.
		/// </summary>
		internal DataTable GetAllProcessesTable()
		{
			try
			{
				using (DataTable dt = new DataTable())
				{
					dt.Columns.Add(TIMESTAMP, typeof(DateTime));
					dt.Columns.Add(PROCESSNAME);
					dt.Columns.Add(PROCESSPATH);
					dt.Columns.Add(PROCESSPARENTNAME);
					dt.Columns.Add(PROCESSPARENTPATH);
					dt.Columns.Add(PROCESSPUBLISHER);
					dt.Columns.Add(COMMANDLINE);
					dt.Columns.Add(FILESIZE);
					dt.Columns.Add(PROCESSHASH);
					dt.Columns.Add(ACTION);
					dt.Columns.Add(USER);
                    dt.Columns.Add(USERMANUALLYALLOWED);

                    using (SQLiteConnection conn = Storage.GetConnection(path))
					{
						using (SQLiteCommand cmd = new SQLiteCommand(conn))
						{
							cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"SELECT * FROM {0}", TABLE);

							using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
							{
								// Values for columns declared without a type, such as FileSize and
								// UserManuallyAllowed, arrive as text rather than numbers.
								adapter.Fill(dt);
							}
						}
					}

					return dt;
				}
			}
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: " + ex.StackTrace);
				return new DataTable();
			}
		}

		/// <summary>
		/// Turns the current reader row into a ProcessItem, replacing NULL with empty text, 0, or
		/// the local time for TimeStamp. Columns are found by name, so their order in the table
		/// does not matter, but every named column must exist; a file missing the columns added by
		/// UpdateDatabaseFiles fails here.
		/// </summary>
		static ProcessItem SafeCreateProcessItem(SQLiteDataReader reader)
		{
			DateTime timestamp = DateTime.Now;
			if (!reader.IsDBNull(reader.GetOrdinal(TIMESTAMP)))
			{
				timestamp = Convert.ToDateTime(reader.GetDateTime(reader.GetOrdinal(TIMESTAMP)), System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat);
			}

			var user = String.Empty;
			if (!reader.IsDBNull(reader.GetOrdinal(USER)))
			{
				user = reader.GetString(reader.GetOrdinal(USER));
			}

			var action = String.Empty;
			if (!reader.IsDBNull(reader.GetOrdinal(ACTION)))
			{
				action = reader.GetString(reader.GetOrdinal(ACTION));
			}

			int fileType = 0;
			if (!reader.IsDBNull(reader.GetOrdinal(FILETYPE)))
			{
				fileType = reader.GetInt32(reader.GetOrdinal(FILETYPE));
			}

			var processName = string.Empty;
			if (!reader.IsDBNull(reader.GetOrdinal(PROCESSNAME)))
			{
				processName = reader.GetString(reader.GetOrdinal(PROCESSNAME));
			}

			var path = string.Empty;
			if (!reader.IsDBNull(reader.GetOrdinal(PROCESSPATH)))
			{
				path = reader.GetString(reader.GetOrdinal(PROCESSPATH));
			}

			var hash = string.Empty;
			if (!reader.IsDBNull(reader.GetOrdinal(PROCESSHASH)))
			{
				hash = reader.GetString(reader.GetOrdinal(PROCESSHASH));
			}

			var publisher = string.Empty;
			if (!reader.IsDBNull(reader.GetOrdinal(PROCESSPUBLISHER)))
			{
				publisher = reader.GetString(reader.GetOrdinal(PROCESSPUBLISHER));
			}

			var parentName = string.Empty;
			if (!reader.IsDBNull(reader.GetOrdinal(PROCESSPARENTNAME)))
			{
				parentName = reader.GetString(reader.GetOrdinal(PROCESSPARENTNAME));
			}

			var parentPath = string.Empty;
			if (!reader.IsDBNull(reader.GetOrdinal(PROCESSPARENTPATH)))
			{
				parentPath = reader.GetString(reader.GetOrdinal(PROCESSPARENTPATH));
			}

			var fileSize = 0L;
			if (!reader.IsDBNull(reader.GetOrdinal(FILESIZE)))
			{
				fileSize = reader.GetInt64(reader.GetOrdinal(FILESIZE));
			}

			var commandLine = string.Empty;
			if (!reader.IsDBNull(reader.GetOrdinal(COMMANDLINE)))
			{
				commandLine = reader.GetString(reader.GetOrdinal(COMMANDLINE));
			}

			// NULL reads as 0 here, yet the != guard in UpdateProcessesByHashManualAllow skips
			// NULL rows, so an item showing 0 may still not be updated by a request for 1.
			var userManuallyAllowed = 0;
			if (!reader.IsDBNull(reader.GetOrdinal(USERMANUALLYALLOWED)))
			{
				userManuallyAllowed = reader.GetInt32(reader.GetOrdinal(USERMANUALLYALLOWED));
			}

			var userFalsePositive = 0;
			if (!reader.IsDBNull(reader.GetOrdinal(USERFALSEPOSITIVE)))
			{
				userFalsePositive = reader.GetInt32(reader.GetOrdinal(USERFALSEPOSITIVE));
			}

			var scanResult = 0;
			if (!reader.IsDBNull(reader.GetOrdinal(SCANRESULT)))
			{
				scanResult = reader.GetInt32(reader.GetOrdinal(SCANRESULT));
			}

			var elneNorComposite = 0d;
			if (!reader.IsDBNull(reader.GetOrdinal(ELNENORCOMPOSITE)))
			{
				elneNorComposite = Convert.ToDouble(reader.GetDouble(reader.GetOrdinal(ELNENORCOMPOSITE)), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}

			var whitelistCloudResult = 0;
			if (!reader.IsDBNull(reader.GetOrdinal(WHITELISTCLOUDRESULT)))
			{
				whitelistCloudResult = reader.GetInt32(reader.GetOrdinal(WHITELISTCLOUDRESULT));
			}

			var siriusLLMResult = 0;
			if (!reader.IsDBNull(reader.GetOrdinal(SIRIUSLLMRESULT)))
			{
				siriusLLMResult = reader.GetInt32(reader.GetOrdinal(SIRIUSLLMRESULT));
			}

			var firewallStatus = 0;
			if (!reader.IsDBNull(reader.GetOrdinal(FIREWALLRESULT)))
			{
				firewallStatus = reader.GetInt32(reader.GetOrdinal(FIREWALLRESULT));
			}

            // ApplicationName and the four flags after it are the columns UpdateDatabaseFiles adds
            // to older files; for rows stored before that they are NULL and read back as empty
            // text or 0.
            var applicationName = string.Empty;
            if (!reader.IsDBNull(reader.GetOrdinal(APPLICATIONNAME)))
            {
                applicationName = reader.GetString(reader.GetOrdinal(APPLICATIONNAME));
            }

            var webApp = 0;
            if (!reader.IsDBNull(reader.GetOrdinal(WEBAPP)))
            {
                webApp = reader.GetInt32(reader.GetOrdinal(WEBAPP));
            }

            var userWebApp = 0;
            if (!reader.IsDBNull(reader.GetOrdinal(USERWEBAPP)))
            {
                userWebApp = reader.GetInt32(reader.GetOrdinal(USERWEBAPP));
            }

            var vulnerableApp = 0;
            if (!reader.IsDBNull(reader.GetOrdinal(VULNERABLEAPP)))
            {
                vulnerableApp = reader.GetInt32(reader.GetOrdinal(VULNERABLEAPP));
            }

            var userVulnerableApp = 0;
            if (!reader.IsDBNull(reader.GetOrdinal(USERVULNERABLEAPP)))
            {
                userVulnerableApp = reader.GetInt32(reader.GetOrdinal(USERVULNERABLEAPP));
            }

            // Argument order matches the constructor call in GetAllProcess, including the two
            // literal 0 values.
            return new ProcessItem(timestamp, user, action, fileType, 0, processName, path, hash, publisher, commandLine, fileSize,
					0, parentName, parentPath, userManuallyAllowed, userFalsePositive, scanResult, elneNorComposite,
					whitelistCloudResult, siriusLLMResult, firewallStatus, applicationName, webApp, userWebApp, vulnerableApp, userVulnerableApp);
		}

		/// <summary>
		/// Deletes every row for this path and hash, ignoring case, whatever its parent, command
		/// line or user; RemoveProcessByParent narrows this by parent path. Errors are logged and
		/// the affected count is not reported.
		/// </summary>
		internal void RemoveProcess(ProcessItem item)
		{
			try
			{
				using (SQLiteConnection conn = Storage.GetConnection(path))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(conn))
					{
						cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"DELETE FROM {0} WHERE {1} = @process_path COLLATE NOCASE AND {2} = @process_hash COLLATE NOCASE", TABLE, PROCESSPATH, PROCESSHASH);
						Storage.SetStringTypeCommandParameters(cmd, "@process_path", item.ProcessPath);
						Storage.SetStringTypeCommandParameters(cmd, "@process_hash", item.ProcessHash);

						cmd.ExecuteNonQuery();
					}
				}
			}
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: "+ex.StackTrace);
			}
		}
		
		/// <summary>
		/// Also requires the parent path to match ignoring case; a row with a NULL parent path is
		/// never removed here, because a comparison with NULL is not true in SQL.
		/// </summary>
		internal void RemoveProcessByParent(ProcessItem item)
		{
			try
			{
				using (SQLiteConnection conn = Storage.GetConnection(path))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(conn))
					{
						cmd.CommandText = string.Format(
                            System.Globalization.CultureInfo.InvariantCulture,
							@"DELETE FROM {0} WHERE {1} = @process_path COLLATE NOCASE AND {2} = @process_hash COLLATE NOCASE AND {3} = @parent_process_path COLLATE NOCASE",
							TABLE,
							PROCESSPATH,
							PROCESSHASH,
							PROCESSPARENTPATH);

						Storage.SetStringTypeCommandParameters(cmd, "@process_path", item.ProcessPath);
						Storage.SetStringTypeCommandParameters(cmd, "@process_hash", item.ProcessHash);
						Storage.SetStringTypeCommandParameters(cmd, "@parent_process_path", item.ParentProcessPath);

						cmd.ExecuteNonQuery();
					}
				}
			}
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: "+ex.StackTrace);
			}
		}

		/// <summary>
		/// Deletes all rows but keeps the table; with AUTOINCREMENT SQLite does not reuse Id
		/// values, so later rows continue after the highest Id ever assigned.
		/// </summary>
		internal void ClearAll()
		{
			try
			{
				using (SQLiteConnection conn = Storage.GetConnection(path))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(conn))
					{
						cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"DELETE FROM {0}", TABLE);
						cmd.ExecuteNonQuery();
					}
				}
			}
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: "+ex.StackTrace);
			}
		}

		/// <summary>
		/// Brings an older file up to the current column set. Only VulnerableApp is probed: when it
		/// is missing, all five newer columns are added in one batch, and when present the others
		/// are taken as present too. Any failure is only logged.
		/// </summary>
		internal void UpdateDatabaseFiles()
		{
			try
            {
                using (SQLiteConnection conn = Storage.GetConnection(path))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        // Verificar la existencia de las columnas. Si no existen se añaden.
                        if (conn.GetSchema("COLUMNS").Select("TABLE_NAME = 'Whitelist' AND COLUMN_NAME = 'VulnerableApp'").Length == 0)
                        {
                            // The added columns are declared as nullable, so migrated files accept
                            // NULL in ApplicationName, which CreateTable declares NOT NULL for new
                            // files.
                            cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"ALTER TABLE Whitelist ADD COLUMN ApplicationName TEXT NULL;ALTER TABLE Whitelist ADD COLUMN WebApp DECIMAL NULL;ALTER TABLE Whitelist ADD COLUMN UserWebApp DECIMAL NULL;ALTER TABLE Whitelist ADD COLUMN VulnerableApp DECIMAL NULL;ALTER TABLE Whitelist ADD COLUMN UserVulnerableApp DECIMAL NULL");
                            cmd.ExecuteNonQuery();
                        }                   
                    }
                }
            }
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: "+ex.StackTrace);
			}
		}

		/// <summary>
		/// Fills ApplicationName, WebApp and VulnerableApp for every stored row, leaving the
		/// user-set UserWebApp and UserVulnerableApp alone. Rows are read through the instance held
		/// in CurrentData._whitelistStorage while updates go to this instance's path, one
		/// connection and UPDATE per row keyed on hash and file size, so rows sharing both values
		/// end up with the values computed for the last of them. Any exception stops the loop and
		/// is logged, leaving later rows unchanged.
		/// </summary>
		internal void UpdateWhitelistWebAppsAndVulnerableApps()
		{
			try
            {
                // Obtener el valor de `WebApp` y `VulnerableApp`
                foreach (ProcessItem processItem in CurrentData._whitelistStorage.GetAllProcess().ToList())
                {
                    var pFinal = processItem.ProcessPath;
                    string appname = processItem.ApplicationName.Trim();

                    // Seleccionar el path correcto dependiendo del tipo de proceso
                    if (processItem.FileType == 1 || pFinal.EndsWith("\\script.exe") || pFinal.EndsWith("\\rund32.exe"))
                    {
                        // A null command line or Process part throws here, and the outer catch
                        // then ends the run for all remaining rows.
                        if (!string.IsNullOrEmpty(processItem.CommandLine.Process.ToString()) && CurrentData.IsExecutablePath(processItem.CommandLine.Process.ToString()))
                            pFinal = processItem.CommandLine.Process.ToString();
                        else
                            pFinal = processItem.ParentProcessPath;
                    }

                    // Obtener applicationName si está vacío
                    try
                    {
                        // Only a blank stored name triggers the lookup on CSM.Get() with the
                        // chosen path; a failure there is swallowed and the name stays empty.
                        if (string.IsNullOrWhiteSpace(appname))
                        {
                            appname = CSM.Get().GetApplicationName(pFinal);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Intentar actualizar el registro existente con applicationName
                    using (SQLiteConnection conn = Storage.GetConnection(path))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(conn))
                        {
                            // Keyed by hash and file size rather than Id, so rows for other paths
                            // with the same file are rewritten too.
                            cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"UPDATE {0} SET {1} = @applicationname,{2} = @isWebApp,{3} = @isVulnerableApp WHERE {4} = @process_hash COLLATE NOCASE AND {5} = @file_size",
                                TABLE, APPLICATIONNAME, WEBAPP, VULNERABLEAPP, PROCESSHASH, FILESIZE);

                            Storage.SetStringTypeCommandParameters(cmd, "@process_hash", processItem.ProcessHash);
                            Storage.SetInt64TypeCommandParameters(cmd, "@file_size", processItem.FileSize);
                            Storage.SetStringTypeCommandParameters(cmd, "@applicationname", appname);
                            // WebApp and VulnerableApp are judged from the row's own ProcessPath,
                            // not the command-line or parent path chosen above, which feeds only
                            // the name lookup.
                            Storage.SetIntTypeCommandParameters(cmd, "@isWebApp", CurrentData.IsWebApp(processItem.ProcessPath));
                            Storage.SetIntTypeCommandParameters(cmd, "@isVulnerableApp", CurrentData.IsVulnerableApp(processItem.ProcessPath));

                            cmd.ExecuteNonQuery();
                        }
                    }
                    
                }
            }
			catch (Exception ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Counts rows whose ScanResult is NULL and whose ProcessPath ends with one of
		/// CurrentData.SiriusExtensions. An empty list returns 0 without a query, because
		/// SIRIUSEXTENSIONS would be empty and leave an invalid AND () in the SQL. Only
		/// SQLiteException is caught and turned into 0.
		/// </summary>
		internal int GetAnalyzingItemsCount()
		{
            int result;
            
            try
			{
                // Si no hay extensiones, devolvemos 0 sin consultar
                if (CurrentData.SiriusExtensions.Length == 0)
                {
                    result = 0;
                }
                else
                {
                    using (SQLiteConnection conn = Storage.GetConnection(path))
                    {
                        using (SQLiteCommand cmd = new SQLiteCommand(conn))
                        {
                            // Usamos extensiones definidas en CurrentData.SiriusExtensions para construir dinámicamente la consulta
                            cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"SELECT COUNT(*) FROM {0} WHERE {1} IS NULL AND {2} IS NOT NULL AND ({3})", TABLE, SCANRESULT, PROCESSPATH, SIRIUSEXTENSIONS);

                            // Añadimos parámetros dinámicos para cada extensión
                            for (int i = 0; i < CurrentData.SiriusExtensions.Length; i++)
                            {
                                // Each pattern is % followed by the extension, so LIKE matches the
                                // end of the path; SQLite LIKE ignores ASCII case, so .exe binds
                                // %.exe and also counts C:\A\B.EXE, and a % or _ inside an
                                // extension acts as a wildcard. Values are bound with AddWithValue
                                // directly rather than through the Storage helpers.
                                cmd.Parameters.AddWithValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "@extension{0}", i), $"%{CurrentData.SiriusExtensions[i]}");
                            }

                            // COUNT(*) always returns one row, so the scalar is a number even when
                            // nothing matches.
                            result = Convert.ToInt32(cmd.ExecuteScalar());
                        }
                    }
                }
                
			}
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: "+ex.StackTrace);
				result = 0;
			}

			return result;
		}

		/// <summary>
		/// Counts distinct hashes among rows with UserManuallyAllowed 0, FirewallStatus 0,
		/// ScanResult NULL or 0 and a non-empty path, counting a hash only when one of its paths is
		/// a local file that exists now. SQL DISTINCT removes repeated hash and path pairs, and the
		/// case-insensitive HashSet merges the same hash seen with other paths or letter case. Rows
		/// with NULL UserManuallyAllowed or FirewallStatus are left out, because = 0 is not true
		/// for NULL.
		/// </summary>
		internal int GetNotSafeItemsCount()
		{
			int result;

            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(path))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"SELECT DISTINCT {0}, {1} FROM {2} WHERE {3} = 0 AND FirewallStatus = 0 AND (ScanResult IS NULL OR ScanResult = 0) AND {1} IS NOT NULL AND {1} != ''", PROCESSHASH, PROCESSPATH, TABLE, 
                            USERMANUALLYALLOWED);

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            var exe = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                            int Count = 0;

                            while (reader.Read())
                            {
                                // Column 0 is the hash, listed first in the SELECT; the path is
                                // read by name.
                                object o1 = reader[0];
                                string hash = (o1 == null ? null : o1.ToString());

                                object o2 = reader[PROCESSPATH];
                                string path = (o2 == null ? null : o2.ToString());

                                if (string.IsNullOrEmpty(hash) || string.IsNullOrEmpty(path))
                                    continue;

                                // Because of the && order a hash is recorded only after its path
                                // passes the file check, so a hash whose first path is missing can
                                // still be counted through a later existing one. Example: hash AB
                                // with a deleted path and then an existing path counts 1, and AB
                                // with two existing paths also counts 1.
                                if (Utilities.IsLocalFileAndExists(path) && exe.Add(hash))
                                    Count++;
                            }
                            result = Count;
                        }
                    }
                }
            }
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: "+ex.StackTrace);
				result = 0;
            }
			return result;
		}
		
		/// <summary>
		/// Sets UserWebApp on every row whose path matches ignoring case and returns true only when
		/// exactly one row changed; a path stored in several rows updates them all yet returns
		/// false, and an unknown path also returns false.
		/// </summary>
		internal bool UpdateUserWebApp(ProcessItem item)
		{
			bool result;

            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(path))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"UPDATE {0} SET {1} = @userWebApp WHERE {2} = @process_path COLLATE NOCASE", TABLE, USERWEBAPP, PROCESSPATH);
                        Storage.SetStringTypeCommandParameters(cmd, "@process_path", item.ProcessPath);
                        Storage.SetIntTypeCommandParameters(cmd, "@userWebApp", item.UserWebApp);

                        result = cmd.ExecuteNonQuery() == 1;
                    }
                }
            }
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: "+ex.StackTrace);
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Same matching and return rule as UpdateUserWebApp, writing UserVulnerableApp instead.
		/// </summary>
		internal bool UpdateUserVulnerableApp(ProcessItem item)
		{
			bool result;

            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(path))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(conn))
                    {
                        cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"UPDATE {0} SET {1} = @userVulnerableApp WHERE {2} = @process_path COLLATE NOCASE", TABLE, USERVULNERABLEAPP, PROCESSPATH);
                        Storage.SetStringTypeCommandParameters(cmd, "@process_path", item.ProcessPath);
                        Storage.SetIntTypeCommandParameters(cmd, "@userVulnerableApp", item.UserVulnerableApp);

                        result = cmd.ExecuteNonQuery() == 1;
                    }
                }
            }
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: "+ex.StackTrace);
				result = false;
			}

			return result;
		}
				
		/// <summary>
		/// Matches on hash ignoring case, exact file size and user; the user comparison has no
		/// NOCASE collation, so it is case-sensitive. Returns true only when exactly one row
		/// changed, so several rows for the same hash, size and user are all updated but report
		/// false.
		/// </summary>
		internal bool UpdateUserFalsePositive(ProcessItem item)
		{
			bool result;

			try
			{
				using (SQLiteConnection conn = Storage.GetConnection(path))
				{
					using (SQLiteCommand cmd = new SQLiteCommand(conn))
					{
						cmd.CommandText = string.Format(System.Globalization.CultureInfo.InvariantCulture, @"UPDATE {0} SET {1} = @userFalsePositive WHERE {2} = @process_hash COLLATE NOCASE AND {3} = @file_size AND {4} = @user", TABLE, USERFALSEPOSITIVE, PROCESSHASH, FILESIZE, USER);
						Storage.SetStringTypeCommandParameters(cmd, "@process_hash", item.ProcessHash);
						Storage.SetInt64TypeCommandParameters(cmd, "@file_size", item.FileSize);
            Storage.SetStringTypeCommandParameters(cmd, "@user", item.User);
						Storage.SetIntTypeCommandParameters(cmd, "@userFalsePositive", item.UserFalsePositive);

						result = cmd.ExecuteNonQuery() == 1;
					}
				}
			}
			catch (SQLiteException ex)
			{
				DeveloperLog.LogError("Error: " + ex.Message + " Stack Trace: " + ex.StackTrace);
				result = false;
			}

			return result;
		}
	}
	#endregion
}
