/*
 * Stores command-line rules in a SQLite table. Each row holds the raw command line, its Action,
 * ProcessPath, ParentProcessPath and an integer SiriusLLMResult, plus three columns derived by
 * CommandLineDeduper.Normalize: canonical text, bucket key and canonical hash. Every instance
 * method opens and disposes its own connection through Storage.GetConnection on the stored path,
 * so calls share nothing but the database file. Write methods find a row by CanonicalHash when
 * normalization yields one, otherwise by the raw line, combined with the process path columns. The
 * static CreateTable string defines the table with hash and bucket indexes and a unique index over
 * CanonicalHash, Action and both process paths. UpdateDatabaseFiles adds missing columns,
 * CleanupCommandLines then deletes empty lines, backfills derived values and removes duplicates,
 * and SQLiteExceptions are logged and turned into false, empty results or zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;
// using static LandeRen.CommandLineWindow;  (a form; nothing in this file needs it)

namespace CyberLock
{
    /// <summary>
    /// Data-access class over the CommandLine table that holds only the database path, so it keeps
    /// no connection between calls.
    /// </summary>
    class CommandLineStorage
    {
        /// <summary>
        /// Database file that every instance method hands to Storage.GetConnection; the static
        /// ResetCommandLineDatabaseIfTooLarge takes its own path argument instead.
        /// </summary>
        private readonly string file_path;
        //目標commandLineStorageDatabaseのテーブル
        private const string table_name = "CommandLine";
        /// <summary>
        /// Raw command line as supplied by the caller; it becomes the lookup key whenever
        /// normalization produces no canonical hash.
        /// </summary>
        private const string commandLine_column = "CommandLine";
        /// <summary>
        /// Action and both process path columns are compared with exact equality, and callers'
        /// nulls are turned into empty strings first, so a stored NULL in them matches only in
        /// BackfillCommandLineDerivedFields, which wraps the columns in IFNULL.
        /// </summary>
        private const string action_column = "Action";
        private const string process_column = "ProcessPath";
        private const string parentProcess_column = "ParentProcessPath";

        /// <summary>
        /// Integer column; every reader in this class turns a NULL here into 0.
        /// </summary>
        private const string siriusLLMResult_column = "SiriusLLMResult";
        /// <summary>
        /// Canonical text from the normalizer. NULL marks a row that
        /// BackfillCommandLineDerivedFields has not processed yet, and GetAllowCommandLinesOnly and
        /// the grid table read this column instead of the raw one.
        /// </summary>
        private const string NormalizedCommandLine_column = "NormalizedCommandLine";
        /// <summary>
        /// Bucket key from the normalizer, indexed by idx_cmd_bucket; this class writes it and
        /// returns it only through GetAllCommandLines.
        /// </summary>
        private const string BucketKey_column = "BucketKey";

        /// <summary>
        /// 正規化済みコマンドライン文字列のハッシュ。
        /// <c>WHERE CanonicalHash = @p</c> は同値比較のため、idx_cmd_hash で効く。
        /// </summary>
        private const string CanonicalHash_column = "CanonicalHash";

        /// <summary>
        /// Only records the path; no connection is opened and no schema is checked, so problems
        /// with the path show up when a method first connects.
        /// </summary>
        internal CommandLineStorage(string filePath)
        {
            file_path = filePath;
        }

        /// <summary>
        /// Replaces oldCmd's row with newCmd by sending a DELETE and an INSERT in one command text,
        /// so the old hash or raw line, Action and both process paths must match the stored row
        /// exactly. The result is true only when the combined affected count reaches 2. If the
        /// DELETE matches nothing, the new row is still inserted but false is returned.
        /// </summary>
        internal bool ReplaceCommandLine(CommandLineItem oldCmd, CommandLineItem newCmd)
        {
            if (oldCmd == null || newCmd == null)
                return false;
            // The old command line and old Action are both part of the delete key and must be
            // non-blank; newCmd's fields are not checked and may be empty.
            if (string.IsNullOrWhiteSpace(oldCmd.CommandLine) || string.IsNullOrWhiteSpace(oldCmd.Action))
                return false;

			// Null fields become empty strings so no parameter carries NULL, which also means
			// these values cannot match a column stored as NULL.
			string normalizedRow = oldCmd?.CommandLine ?? "";
			string oldActionCol = oldCmd?.Action ?? "";
			string oldProcessPath = oldCmd?.ProcessPath ?? "";
			string oldParentProcessPath = oldCmd?.ParentProcessPath ?? "";


			string normalizedNew = newCmd?.CommandLine ?? "";
			string newActionCol = newCmd?.Action ?? "";
			string newProcessPath = newCmd?.ProcessPath ?? "";
			string newParentProcessPath = newCmd?.ParentProcessPath ?? "";

			// Both sides are normalized: the old hash selects the row to delete, and the new
			// result fills the derived columns of the inserted row.
			CommandLineDeduper.Normalized nOld = CommandLineDeduper.Normalize(normalizedRow);
			CommandLineDeduper.Normalized nNew = CommandLineDeduper.Normalize(normalizedNew);

			//updateとあるが、正確にはDeleteとInsert
			bool result = false;
			try
			{
				using (SQLiteConnection cn = Storage.GetConnection(file_path))
				{
					using (var sql = new SQLiteCommand(cn))
					{
						sql.Parameters.Clear();
						string whereKey;
						// The hash key is preferred because it matches any command line that
						// normalizes to the same canonical form and is served by idx_cmd_hash.
						if (!string.IsNullOrEmpty(nOld.CanonicalHash))
						{
                            //基本的に実行されるDELETE
                            whereKey = CanonicalHash_column + " = @och";
							Storage.SetStringTypeCommandParameters(sql, "@och", nOld.CanonicalHash);
						}
						else
						{
							// The fallback compares the raw old command line, so it deletes only a
							// row stored with exactly that text.
							whereKey = commandLine_column + " = @nsh";
							Storage.SetStringTypeCommandParameters(sql, "@nsh", normalizedRow);
						}

						//旧レコード削除とレコード追加
						sql.CommandText =
							"DELETE FROM " + table_name +
							" WHERE " + whereKey +
							" AND " + action_column + " = @oa AND " + process_column + " = @opr AND " + parentProcess_column + " = @opa; " +
							"INSERT INTO " + table_name +
							" (" +
								commandLine_column + "," +
								siriusLLMResult_column + "," +
								NormalizedCommandLine_column + "," +
								BucketKey_column + "," +
								CanonicalHash_column + "," +
								action_column + "," +
								process_column + "," +
								parentProcess_column + ") " +
							"VALUES (@cl, @sr, @nc, @bk, @ch, @ac, @pr, @pa)";
						// The inserted row keeps newCmd's raw text in CommandLine and its
						// normalized forms in the derived columns, with nulls from the normalizer
						// stored as empty strings.
						Storage.SetStringTypeCommandParameters(sql, "@cl", normalizedNew);
						Storage.SetIntTypeCommandParameters(sql, "@sr", newCmd.SiriusLLMResult);
						Storage.SetStringTypeCommandParameters(sql, "@nc", nNew.Canonical ?? "");
						Storage.SetStringTypeCommandParameters(sql, "@bk", nNew.BucketKey ?? "");
						Storage.SetStringTypeCommandParameters(sql, "@ch", nNew.CanonicalHash ?? "");
						Storage.SetStringTypeCommandParameters(sql, "@ac", newActionCol);
						Storage.SetStringTypeCommandParameters(sql, "@pr", newProcessPath);
						Storage.SetStringTypeCommandParameters(sql, "@pa", newParentProcessPath);
						Storage.SetStringTypeCommandParameters(sql, "@oa", oldActionCol);
						Storage.SetStringTypeCommandParameters(sql, "@opr", oldProcessPath);
						Storage.SetStringTypeCommandParameters(sql, "@opa", oldParentProcessPath);

						// Example: one row deleted plus one row inserted gives 2 and so true.
						// Where the table carries the unique index idx_cmd_hash_proc, an INSERT
						// that duplicates its key throws and ends in the catch below.
						result = (sql.ExecuteNonQuery() >= 2 ? true : false);
					}
				}
			}
			catch (SQLiteException ex)
			{
				// Only SQLiteException is caught here; other exception types reach the caller.
				DeveloperLog.LogError("[ReplaceCommandLine] " + ex.Message + "[StackTrace] " + ex.StackTrace);
				result = false;
			}
			return result;
        }

        /// <summary>
        /// 編集後の行を1行UPDATE。該当行がなければ Action の変更、または行の追加を行う。
        /// </summary>
        internal bool UpdateCommandLine(CommandLineItem item)
        {
            // Tries four steps in order: an UPDATE keyed by hash and process paths, an UPDATE
            // keyed by raw line, Action and paths, an Action change through UpdateAction, and an
            // INSERT. A step returns true when it touches exactly one row and false when it
            // touches more; zero falls through to the next step. Only the command line is
            // required, and a null Action or path is handled as an empty string.
            if (item == null || string.IsNullOrWhiteSpace(item.CommandLine))
                return false;

            string rawCommandLine = item.CommandLine ?? "";
            string actionCol = item.Action ?? "";
            string processPath = item.ProcessPath ?? "";
            string parentProcessPath = item.ParentProcessPath ?? "";
            // Normalization runs once, and its canonical text, bucket key and hash are written by
            // whichever statement below ends up changing the row.
            CommandLineDeduper.Normalized n = CommandLineDeduper.Normalize(rawCommandLine);
            string canon = n.Canonical ?? "";
            string bucket = n.BucketKey ?? "";
            string chash = n.CanonicalHash;
            if (chash == null)
                chash = string.Empty;

            try
            {
                using (SQLiteConnection cn = Storage.GetConnection(file_path))
                {
                    // Step 1, only when a hash exists: rewrites the row with the same canonical
                    // hash and process paths, including its raw CommandLine and its Action, so an
                    // equivalent but differently spelled line replaces the stored text.
                    if (!string.IsNullOrEmpty(chash))
                    {
                        int n2;
                        using (var cmd = new SQLiteCommand(cn))
                        {
                            cmd.CommandText =
                                "UPDATE " + table_name + " SET " +
                                commandLine_column + "=@cl, " +
                                siriusLLMResult_column + "=@sr, " +
                                NormalizedCommandLine_column + "=@nc, " +
                                BucketKey_column + "=@bk, " +
                                CanonicalHash_column + "=@ch, " +
                                action_column + "=@ac " +
                                "WHERE " + CanonicalHash_column + "=@ch2 AND " + process_column + "=@pr AND " + parentProcess_column + "=@pa";
                            Storage.SetStringTypeCommandParameters(cmd, "@cl", rawCommandLine);
                            Storage.SetIntTypeCommandParameters(cmd, "@sr", item.SiriusLLMResult);
                            Storage.SetStringTypeCommandParameters(cmd, "@nc", canon);
                            Storage.SetStringTypeCommandParameters(cmd, "@bk", bucket);
                            Storage.SetStringTypeCommandParameters(cmd, "@ch", chash);
                            Storage.SetStringTypeCommandParameters(cmd, "@ac", actionCol);
                            Storage.SetStringTypeCommandParameters(cmd, "@pr", processPath);
                            Storage.SetStringTypeCommandParameters(cmd, "@pa", parentProcessPath);
                            Storage.SetStringTypeCommandParameters(cmd, "@ch2", chash);
                            n2 = cmd.ExecuteNonQuery();
                        }

                        // More than one row changed returns false, but those rows have already
                        // been rewritten by the UPDATE; zero rows goes on to step 2.
                        if (n2 == 1) return true;
                        if (n2 > 1) return false;
                    }

                    // Step 2 runs when there is no hash or step 1 matched nothing. It matches the
                    // exact raw line, Action and paths and refreshes only SiriusLLMResult and the
                    // derived columns, since CommandLine and Action are part of the key.
                    using (var cmd = new SQLiteCommand(cn))
                    {
                        cmd.CommandText =
                            "UPDATE " + table_name + " SET " +
                            siriusLLMResult_column + "=@sr, " +
                            NormalizedCommandLine_column + "=@nc, " +
                            BucketKey_column + "=@bk, " +
                            CanonicalHash_column + "=@ch " +
                            "WHERE " + commandLine_column + "=@cl AND " + action_column + "=@ac AND " +
                            process_column + "=@pr AND " + parentProcess_column + "=@pa";
                        Storage.SetIntTypeCommandParameters(cmd, "@sr", item.SiriusLLMResult);
                        Storage.SetStringTypeCommandParameters(cmd, "@nc", canon);
                        Storage.SetStringTypeCommandParameters(cmd, "@bk", bucket);
                        Storage.SetStringTypeCommandParameters(cmd, "@ch", chash);
                        Storage.SetStringTypeCommandParameters(cmd, "@cl", rawCommandLine);
                        Storage.SetStringTypeCommandParameters(cmd, "@ac", actionCol);
                        Storage.SetStringTypeCommandParameters(cmd, "@pr", processPath);
                        Storage.SetStringTypeCommandParameters(cmd, "@pa", parentProcessPath);
                        int updatedRows = cmd.ExecuteNonQuery();
                        if (updatedRows == 1) return true;
                        if (updatedRows > 1) return false;
                    }

                    // 同じコマンドライン・プロセスで Action だけが異なる行があれば Action を変更する
                    string currentAction = null;
                    // Step 3 looks up the stored Action for the same command line and processes,
                    // by hash when one exists and by raw line otherwise.
                    if (!string.IsNullOrEmpty(chash))
                    {
                        using (var cmd = new SQLiteCommand(cn))
                        {
                            cmd.CommandText =
                                "SELECT " + action_column + " FROM " + table_name +
                                " WHERE " + CanonicalHash_column + "=@ch AND " + process_column + "=@pr AND " + parentProcess_column + "=@pa LIMIT 1";
                            Storage.SetStringTypeCommandParameters(cmd, "@ch", chash);
                            Storage.SetStringTypeCommandParameters(cmd, "@pr", processPath);
                            Storage.SetStringTypeCommandParameters(cmd, "@pa", parentProcessPath);
                            // Because of LIMIT 1, only the first matching row's Action is
                            // considered when several rows match.
                            object scalar = cmd.ExecuteScalar();
                            if (scalar != null && scalar != DBNull.Value)
                                currentAction = Convert.ToString(scalar);
                        }
                    }
                    else
                    {
                        using (var cmd = new SQLiteCommand(cn))
                        {
                            cmd.CommandText =
                                "SELECT " + action_column + " FROM " + table_name +
                                " WHERE " + commandLine_column + "=@cl AND " + process_column + "=@pr AND " + parentProcess_column + "=@pa LIMIT 1";
                            Storage.SetStringTypeCommandParameters(cmd, "@cl", rawCommandLine);
                            Storage.SetStringTypeCommandParameters(cmd, "@pr", processPath);
                            Storage.SetStringTypeCommandParameters(cmd, "@pa", parentProcessPath);
                            object scalar = cmd.ExecuteScalar();
                            if (scalar != null && scalar != DBNull.Value)
                                currentAction = Convert.ToString(scalar);
                        }
                    }

                    // The comparison is ordinal, so an Action that differs only in case counts as
                    // a change. No row found leaves currentAction null and goes on to the insert.
                    if (currentAction != null && !string.Equals(currentAction, actionCol, StringComparison.Ordinal))
                    {
                        // The item passed in carries the stored Action as the old value so
                        // UpdateAction's WHERE finds the row, and actionCol as the new value. Its
                        // derived fields are empty because UpdateAction computes the hash again
                        // from the command line. The call opens a second connection while cn is
                        // still open.
                        return UpdateAction(new CommandLineItem(
                            rawCommandLine,
                            currentAction,
                            processPath,
                            parentProcessPath,
                            item.SiriusLLMResult,
                            string.Empty,
                            string.Empty,
                            string.Empty), actionCol);
                    }

                    // 該当行がないので追加
                    using (var cmd = new SQLiteCommand(cn))
                    {
                        // Step 4: no key matched, so a new row is written with all derived
                        // columns, and the result is true only when exactly one row was inserted.
                        cmd.CommandText =
                            "INSERT INTO " + table_name + " (" +
                                commandLine_column + "," +
                                action_column + "," +
                                process_column + "," +
                                parentProcess_column + "," +
                                siriusLLMResult_column + "," +
                                NormalizedCommandLine_column + "," +
                                BucketKey_column + "," +
                                CanonicalHash_column + ") " +
                            "VALUES (@cl, @ac, @pr, @pa, @sr, @nc, @bk, @ch)";
                        Storage.SetStringTypeCommandParameters(cmd, "@cl", rawCommandLine);
                        Storage.SetStringTypeCommandParameters(cmd, "@ac", actionCol);
                        Storage.SetStringTypeCommandParameters(cmd, "@pr", processPath);
                        Storage.SetStringTypeCommandParameters(cmd, "@pa", parentProcessPath);
                        Storage.SetIntTypeCommandParameters(cmd, "@sr", item.SiriusLLMResult);
                        Storage.SetStringTypeCommandParameters(cmd, "@nc", canon);
                        Storage.SetStringTypeCommandParameters(cmd, "@bk", bucket);
                        Storage.SetStringTypeCommandParameters(cmd, "@ch", chash);
                        return cmd.ExecuteNonQuery() == 1;
                    }
                }
            }
            catch (SQLiteException ex)
            {
                // An SQLiteException from any step ends here, and changes already made by earlier
                // steps stay in place.
                DeveloperLog.LogError("[UpdateCommandLine] " + ex.Message + "[StackTrace] " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 該当行の Action だけを newAction に変更する。
        /// </summary>
        internal bool UpdateAction(CommandLineItem item, string newAction)
        {
            // Sets Action to newAction on rows that match the command-line key, the old Action
            // from item.Action and both process paths. It returns true when at least one row
            // changed, so several matching rows are all updated. A null newAction is stored as an
            // empty string.
            if (item == null || string.IsNullOrWhiteSpace(item.CommandLine))
                return false;

            string rawCommandLine = item.CommandLine ?? "";
            string actionCol = item.Action ?? "";
            string processPath = item.ProcessPath ?? "";
            string parentProcessPath = item.ParentProcessPath ?? "";
            if (newAction == null)
                newAction = string.Empty;
            // Only the hash is taken from normalization; the canonical text and bucket key stay as
            // they are because the command line itself does not change.
            string chash = CommandLineDeduper.Normalize(rawCommandLine).CanonicalHash;
            if (chash == null)
                chash = string.Empty;

            try
            {
                using (SQLiteConnection cn = Storage.GetConnection(file_path))
                {
                    using (var cmd = new SQLiteCommand(cn))
                    {
                        cmd.Parameters.Clear();

                        // Uses the hash key when it is available and the raw CommandLine
                        // otherwise, as the other write methods do.
                        if (!string.IsNullOrEmpty(chash))
                        {
                            cmd.CommandText =
                                "UPDATE " + table_name + " SET " + action_column + "=@ac WHERE " + CanonicalHash_column + "=@hash AND " + action_column +
                                " =@oa AND " + process_column + "=@pr AND " + parentProcess_column + "=@pa";
                            Storage.SetStringTypeCommandParameters(cmd, "@hash", chash);
                        }
                        else
                        {
                            cmd.CommandText =
                                "UPDATE " + table_name + " SET " + action_column + "=@ac WHERE " + commandLine_column + "=@cl AND " + action_column +
                                " =@oa AND " + process_column + "=@pr AND " + parentProcess_column + "=@pa";
                            Storage.SetStringTypeCommandParameters(cmd, "@cl", rawCommandLine);
                        }

                        Storage.SetStringTypeCommandParameters(cmd, "@ac", newAction);
                        Storage.SetStringTypeCommandParameters(cmd, "@oa", actionCol);
                        Storage.SetStringTypeCommandParameters(cmd, "@pr", processPath);
                        Storage.SetStringTypeCommandParameters(cmd, "@pa", parentProcessPath);
                        // If newAction equals the old Action, the matching row still counts as
                        // changed and true is returned.
                        return cmd.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("[UpdateAction] " + ex.Message + "[StackTrace] " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 全コマンドラインを BindingList に入れて返す。
        /// 全件一括 SELECT で返す（表示ページングはしない）。
        /// </summary>
        internal BindingList<CommandLineItem> GetAllCommandLines()
        {
            // Reads every row in one query without ORDER BY, so items come in the order SQLite
            // returns them. NULL text columns become empty strings and a NULL result becomes 0, so
            // no item carries a null from the database.
            var list = new BindingList<CommandLineItem>();

            try
            {
                using (var cn = Storage.GetConnection(file_path))
                using (var cmd = new SQLiteCommand(cn))
                {
                    cmd.CommandText =
                        "SELECT " + commandLine_column + "," + action_column + "," + process_column +
                        "," + parentProcess_column + "," + siriusLLMResult_column + "," +
                        NormalizedCommandLine_column + "," + BucketKey_column + "," + CanonicalHash_column +
                        " FROM " + table_name;
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Column ordinals are resolved once before the loop instead of on every
                        // row.
                        int colCommand = reader.GetOrdinal(commandLine_column);
                        int colAction = reader.GetOrdinal(action_column);
                        int colProcessPath = reader.GetOrdinal(process_column);
                        int colParentProcessPath = reader.GetOrdinal(parentProcess_column);
                        int colSiriusLLMResult = reader.GetOrdinal(siriusLLMResult_column);
                        int colNormalizedCommandLine = reader.GetOrdinal(NormalizedCommandLine_column);
                        int colBucketKey = reader.GetOrdinal(BucketKey_column);
                        int colCanonicalHash = reader.GetOrdinal(CanonicalHash_column);
                        while (reader.Read())
                        {
                            string commandLine = reader.IsDBNull(colCommand) ? "" : reader.GetString(colCommand);
                            string action = reader.IsDBNull(colAction) ? "" : reader.GetString(colAction);
                            string processPath = reader.IsDBNull(colProcessPath) ? "" : reader.GetString(colProcessPath);
                            string parentProcessPath = reader.IsDBNull(colParentProcessPath)
                                ? ""
                                : reader.GetString(colParentProcessPath);
                            int siriusLLMResult = reader.IsDBNull(colSiriusLLMResult) ? 0 : reader.GetInt32(colSiriusLLMResult);
                            string normalizedCommandLine = reader.IsDBNull(colNormalizedCommandLine) ? "" : reader.GetString(colNormalizedCommandLine);
                            string bucketKey = reader.IsDBNull(colBucketKey) ? "" : reader.GetString(colBucketKey);
                            string canonicalHash = reader.IsDBNull(colCanonicalHash) ? "" : reader.GetString(colCanonicalHash);
                            var cItem = new CommandLineItem(
                                commandLine,
                                action,
                                processPath,
                                parentProcessPath,
                                siriusLLMResult,
                                normalizedCommandLine,
                                bucketKey,
                                canonicalHash);
                            list.Add(cItem);
                        }
                    }
                }
                return list;
            }
            catch (SQLiteException ex)
            {
                // Rows already read are discarded and an empty list is returned, so a caller
                // cannot tell a failed read from an empty table.
                DeveloperLog.LogError("[GetAllCommandLines] " + ex.Message + "[StackTrace] " + ex.StackTrace);
                return new BindingList<CommandLineItem>();
            }
        }

        /// <summary>
        /// Returns only NormalizedCommandLine values and skips rows where that column is NULL (not
        /// yet backfilled) or blank. Action and process columns are ignored, so the same canonical
        /// line appears once for each row that holds it. The list starts with room for 4096 entries
        /// and grows beyond that as needed.
        /// </summary>
        internal List<string> GetAllowCommandLinesOnly()
        {
            try
            {
                var list = new List<string>(4096);
                using (var cn = Storage.GetConnection(file_path))
                using (var cmd = new SQLiteCommand(cn))
                {
                    cmd.CommandText =
                        "SELECT " + NormalizedCommandLine_column + " FROM " + table_name;
                    using (var reader = cmd.ExecuteReader())
                    {
                        int cl = reader.GetOrdinal(NormalizedCommandLine_column);
                        string s;
                        while (reader.Read())
                        {
                            if (reader.IsDBNull(cl))
                                continue;
                            s = reader.GetString(cl);
                            if (!string.IsNullOrWhiteSpace(s))
                                list.Add(s);
                        }
                    }
                }
                return list;
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("[GetAllowCommandLinesOnly] " + ex.Message + "[StackTrace] " + ex.StackTrace);
                return new List<string>();
            }
        }

        /// <summary>
        /// DataGridView 用. 表に入れる CommandLine は正規化済み。
        /// </summary>
        internal DataTable GetAllCommandLinesTable()
        {
            // Builds a detached DataTable for display. Its five columns are added by name only and
            // so are string-typed, which stores SiriusLLMResult as text. The command line shown is
            // the normalized one, not the raw input.
            try
            {
                using (var dt = new DataTable())
                {
                    dt.Columns.Add(NormalizedCommandLine_column);
                    dt.Columns.Add(action_column);
                    dt.Columns.Add(process_column);
                    dt.Columns.Add(parentProcess_column);
                    dt.Columns.Add(siriusLLMResult_column);

                    using (var cn = Storage.GetConnection(file_path))
                    using (var cmd = new SQLiteCommand(cn))
                    {
                        cmd.CommandText = string.Format(
                            System.Globalization.CultureInfo.InvariantCulture,
                            "SELECT " + NormalizedCommandLine_column + ", " + action_column + ", " + process_column + ", " +
                            parentProcess_column + ", " + siriusLLMResult_column + " FROM {0}",
                            table_name);
                        using (var r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                DataRow row = dt.NewRow();
                                row[NormalizedCommandLine_column] = r.GetString(r.GetOrdinal(NormalizedCommandLine_column));
                                row[action_column] = r.GetString(r.GetOrdinal(action_column));

                                // A NULL process path, parent path or result is shown as an empty
                                // string or 0.
                                if (!r.IsDBNull(r.GetOrdinal(process_column)))
                                    row[process_column] = r.GetString(r.GetOrdinal(process_column));
                                else
                                    row[process_column] = "";

                                if (!r.IsDBNull(r.GetOrdinal(parentProcess_column)))
                                    row[parentProcess_column] = r.GetString(r.GetOrdinal(parentProcess_column));
                                else
                                    row[parentProcess_column] = "";

                                if (!r.IsDBNull(r.GetOrdinal(siriusLLMResult_column)))
                                    row[siriusLLMResult_column] = r.GetInt32(r.GetOrdinal(siriusLLMResult_column));
                                else
                                    row[siriusLLMResult_column] = 0;

                                dt.Rows.Add(row);
                            }
                        }
                    }
                    return dt;
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("[GetAllCommandLinesTable] " + ex.Message + "[StackTrace] " + ex.StackTrace);
                // On failure an empty table without any columns is returned.
                return new DataTable();
            }
        }

        /// <summary>
        /// 該当コマンドラインの行を削除
        /// </summary>
        internal void RemoveItem(CommandLineItem item)
        {
            // Deletes rows that match the hash or raw line, the Action and both process paths. The
            // number deleted is not reported, and no error is raised when nothing matches. A null
            // item or blank command line returns before any connection is opened.
            try
            {
                if (item == null)
                    return;
                if (string.IsNullOrWhiteSpace(item.CommandLine))
                    return;

                CommandLineDeduper.Normalized n = CommandLineDeduper.Normalize(item.CommandLine);
                // A null Action or path becomes an empty string, which is how the write methods in
                // this class store them.
                string actionCol;
                {
                    string t = item.Action;
                    actionCol = t != null ? t : string.Empty;
                }

                string processPath;
                {
                    string t = item.ProcessPath;
                    processPath = t != null ? t : string.Empty;
                }

                string parentProcessPath;
                {
                    string t = item.ParentProcessPath;
                    parentProcessPath = t != null ? t : string.Empty;
                }

                using (SQLiteConnection cn = Storage.GetConnection(file_path))
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(cn))
                    {
                        cmd.Parameters.Clear();
                        // The hash key removes every stored spelling of the same canonical command
                        // line for this Action and these processes, while the raw-line fallback
                        // removes only an exact text match.
                        if (!string.IsNullOrEmpty(n.CanonicalHash))
                        {
                            cmd.CommandText =
                                "DELETE FROM " + table_name + " WHERE " + CanonicalHash_column + " = @ch AND " + action_column +
                                " =@ac AND " + process_column + "=@pr AND " + parentProcess_column + "=@pa";
                            Storage.SetStringTypeCommandParameters(cmd, "@ch", n.CanonicalHash);
                        }
                        else
                        {
                            cmd.CommandText =
                                "DELETE FROM " + table_name + " WHERE " + commandLine_column +
                                "=@cl AND " + action_column + " =@ac AND " + process_column + "=@pr AND " + parentProcess_column + "=@pa";
                            Storage.SetStringTypeCommandParameters(
                                cmd,
                                "@cl",
                                item.CommandLine ?? string.Empty);
                        }

                        Storage.SetStringTypeCommandParameters(cmd, "@ac", actionCol);
                        Storage.SetStringTypeCommandParameters(cmd, "@pr", processPath);
                        Storage.SetStringTypeCommandParameters(cmd, "@pa", parentProcessPath);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("[RemoveItem] " + ex.Message + "[StackTrace] " + ex.StackTrace);
                return;
            }
        }



        /// <summary>
        /// commmandline を全削除
        /// </summary>
        internal void ClearAll()
        {
            // Removes every row but keeps the table and its indexes; an SQLiteException is logged
            // and not passed on.
            try
            {
                using (SQLiteConnection cn = Storage.GetConnection(file_path))
                {

                    using (SQLiteCommand cmd = new SQLiteCommand(cn))
                    {
                        cmd.CommandText = string.Format(
                            System.Globalization.CultureInfo.InvariantCulture,
                            "DELETE FROM {0}",
                            table_name);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("[ClearAll] " + ex.Message + "[StackTrace] " + ex.StackTrace);
                return;
            }
        }

        /// <summary>
        /// CommandLine テーブルとインデックスの作成式。
        /// ・<c>idx_cmd_hash(CanonicalHash)</c> が <c>WHERE CanonicalHash = @ch</c> の検索に効く。
        /// </summary>
        internal static readonly string CreateTable = string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            "CREATE TABLE IF NOT EXISTS {0} ({1} TEXT,{5} INTEGER, {2} TEXT,{7} TEXT,{8} TEXT, {3} TEXT, {4} TEXT, {6} TEXT); " +
            "CREATE INDEX IF NOT EXISTS idx_cmd_hash ON {0} ({8}); " +
            "CREATE INDEX IF NOT EXISTS idx_cmd_bucket ON {0} ({7}); " +
            "CREATE UNIQUE INDEX IF NOT EXISTS idx_cmd_hash_proc ON {0} ({8}, {2}, {3}, {4});",
            table_name,
            commandLine_column,
            action_column,
            process_column,
            parentProcess_column,
            siriusLLMResult_column,
            NormalizedCommandLine_column,
            BucketKey_column,
            CanonicalHash_column);

        /// <summary>
        /// コマンドラインDBの行数が maxRows を超えていれば、DBを削除して作り直す。
        /// </summary>
        internal static bool ResetCommandLineDatabaseIfTooLarge(string filePath, int maxRows)
        {
            // Static, so it runs on a path before any instance exists. It returns false for a
            // blank path or any exception. It returns true when the file is absent, when the count
            // is within maxRows, or after the file is deleted and rebuilt by
            // Storage.InitializeCommandLineFileSchema. Example: with maxRows 50000, a count of
            // 50001 resets the file and 50000 leaves it alone. A reset discards every stored rule.
            try
            {
                if (string.IsNullOrWhiteSpace(filePath))
                    return false;

                // A missing file counts as success and is not created here.
                if (!File.Exists(filePath))
                    return true;

                int rowCount = 0;
                using (var cn = Storage.GetConnection(filePath))
                using (var cmd = new SQLiteCommand("SELECT COUNT(1) FROM " + table_name, cn))
                {
                    // If the table does not exist, the COUNT query throws and the catch below
                    // returns false.
                    object scalar = cmd.ExecuteScalar();
                    if (scalar != null && scalar != DBNull.Value)
                        rowCount = Convert.ToInt32(scalar);
                }

                if (rowCount <= maxRows)
                    return true;

                DeveloperLog.LogInfo(
                    "[Init] CommandLine DB row count=" + rowCount +
                    " exceeds threshold=" + maxRows +
                    ". Resetting DB.");

                // Collecting twice around WaitForPendingFinalizers lets finalizers of SQLite
                // objects that were never disposed release their handles, since File.Delete fails
                // while the file is still open.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();

                // An IOException from the delete is caught by the general handler below and
                // returns false.
                File.Delete(filePath);
                // If the schema rebuild fails, the file stays deleted and false is returned.
                if (!Storage.InitializeCommandLineFileSchema(filePath))
                {
                    DeveloperLog.LogInfo("[Init] Failed to rebuild CommandLine DB schema.");
                    return false;
                }

                DeveloperLog.LogInfo("[Init] CommandLine DB reset completed.");
                return true;
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("[ResetCommandLineDatabaseIfTooLarge] " + ex.Message + "[StackTrace] " + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// <see cref="NormalizedCommandLine_column"/> が未設定の行について、正規化列・派生列を batchSize 件ずつ埋める。
        /// </summary>
        internal int BackfillCommandLineDerivedFields(int batchSize = 200)
        {
            // Fills NormalizedCommandLine, BucketKey and CanonicalHash for rows whose
            // NormalizedCommandLine is NULL, such as rows that existed before UpdateDatabaseFiles
            // added those columns. Each pass reads up to batchSize keys and updates them in one
            // transaction. An updated row gets a non-NULL value (an empty string at worst), so it
            // is not selected again. Example: 450 pending rows with the default 200 run batches of
            // 200, 200 and 50, and a fourth read finds none.
            int updated = 0;
            try
            {
                using (var cn = Storage.GetConnection(file_path))
                {
                    while (true)
                    {
                        // Keys are buffered so that the reader is closed before the UPDATE
                        // statements run on the same connection.
                        var rows = new List<Tuple<string, string, string, string>>();
                        using (var cmd = new SQLiteCommand(cn))
                        {
                            cmd.CommandText =
                                "SELECT " + commandLine_column + "," + action_column + "," + process_column + "," + parentProcess_column + " FROM " + table_name + " WHERE " + NormalizedCommandLine_column + " IS NULL LIMIT " +
                                batchSize.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";";
                            using (var r = cmd.ExecuteReader())
                            {
                                int ordCm = r.GetOrdinal(commandLine_column);
                                int ordAct = r.GetOrdinal(action_column);
                                int ordProc = r.GetOrdinal(process_column);
                                int ordPpath = r.GetOrdinal(parentProcess_column);
                                string cmdName;
                                string action;
                                string pr;
                                string ppath;
                                while (r.Read())
                                {
                                    cmdName = r.IsDBNull(ordCm) ? "" : r.GetString(ordCm);
                                    action = r.IsDBNull(ordAct) ? "" : r.GetString(ordAct);
                                    pr = r.IsDBNull(ordProc) ? "" : r.GetString(ordProc);
                                    ppath = r.IsDBNull(ordPpath) ? "" : r.GetString(ordPpath);
                                    // Rows with a blank command line are not updated and keep
                                    // NULL, and the loop stops at the first batch with no
                                    // non-blank row; CleanupCommandLines deletes NULL and empty
                                    // lines before calling this.
                                    if (!string.IsNullOrWhiteSpace(cmdName))
                                        rows.Add(new Tuple<string, string, string, string>(cmdName, action, pr, ppath));
                                }
                            }
                        }

                        if (rows.Count == 0)
                            break;

                        // One transaction per batch: its updates commit together, and an exception
                        // before Commit leaves that batch uncommitted.
                        using (var tran = cn.BeginTransaction())
                        {
                            foreach (var row in rows)
                            {
                                CommandLineDeduper.Normalized n = CommandLineDeduper.Normalize(row.Item1);
                                using (var cmd = new SQLiteCommand(cn))
                                {
                                    cmd.Transaction = tran;
                                    // IFNULL maps stored NULLs to '' so they equal the empty
                                    // strings the reader substituted. Every row that shares these
                                    // four values receives the same derived values from one
                                    // statement, and the returned count adds up all matched rows.
                                    cmd.CommandText =
                                        "UPDATE " + table_name + " SET " +
                                        NormalizedCommandLine_column + " = @cl, " +
                                        BucketKey_column + " = @bk, " +
                                        CanonicalHash_column + " = @ch " +
                                        "WHERE " + commandLine_column + " = @cname AND IFNULL(" + action_column + ", '') = @act AND IFNULL(" + process_column + ", '') = @pr AND IFNULL(" + parentProcess_column + ", '') = @ppr";
                                    Storage.SetStringTypeCommandParameters(cmd, "@cl", n.Canonical ?? "");
                                    Storage.SetStringTypeCommandParameters(cmd, "@bk", n.BucketKey ?? "");
                                    Storage.SetStringTypeCommandParameters(cmd, "@ch", n.CanonicalHash ?? "");
                                    Storage.SetStringTypeCommandParameters(cmd, "@cname", row.Item1);
                                    Storage.SetStringTypeCommandParameters(cmd, "@act", row.Item2 ?? "");
                                    Storage.SetStringTypeCommandParameters(cmd, "@pr", row.Item3 ?? "");
                                    Storage.SetStringTypeCommandParameters(cmd, "@ppr", row.Item4 ?? "");
                                    updated += cmd.ExecuteNonQuery();
                                }
                            }

                            tran.Commit();
                        }
                    }
                }
            }
            catch (SQLiteException ex)
            {
                // The error is logged and the count accumulated so far is returned.
                DeveloperLog.LogError("[BackfillCommandLineDerivedFields] " + ex.Message + "[StackTrace] " + ex.StackTrace);
            }
            return updated;
        }

        /// <summary>
        /// 同じルール（CanonicalHash・プロセス・親プロセス・Action）が重複する行を掃除する。
        /// </summary>
        internal int RemoveDuplicateRules()
        {
            // Keeps the row with the lowest rowid in each group sharing CanonicalHash,
            // ProcessPath, ParentProcessPath and Action, deletes the rest, and returns the number
            // deleted, or 0 on error. Example: rows 4, 9 and 12 in one group lose 9 and 12, giving
            // 2. Rows with an empty or NULL hash are never grouped, because NULL <> '' is not
            // true. PARTITION BY puts NULL process columns into the same group.
            int deleted = 0;
            try
            {
                using (SQLiteConnection cn = Storage.GetConnection(file_path))
                {
                    using (var cmd = new SQLiteCommand(cn))
                    {
                        // 重複グループのうち rowid が最小のものだけ残す
                        cmd.CommandText =
                            "DELETE FROM " + table_name + " WHERE rowid IN ( " +
                                "SELECT rowid FROM( " +
                                    "SELECT rowid, ROW_NUMBER() OVER(PARTITION BY " + CanonicalHash_column + ", " + process_column + ", " + parentProcess_column + ", " + action_column +
                                    " ORDER BY rowid ASC) AS row_num FROM " + table_name + " WHERE " + CanonicalHash_column + " <> '' " +
                                ") t WHERE t.row_num > 1 " +
                            ")";
                        deleted = cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("[RemoveDuplicateRules] " + ex.Message + "[StackTrace] " + ex.StackTrace);
                deleted = 0;
            }
            return deleted;
        }

        /// <summary>
        /// コマンドラインテーブルを整理し、派生列を埋めて
        /// 同じルールの重複を削除する。
        /// </summary>
        internal void CleanupCommandLines()
        {
            // Order matters here. Blank command lines are deleted first so they cannot fill the
            // backfill batches. The backfill then gives older rows a CanonicalHash, and only after
            // that can RemoveDuplicateRules group those rows, because it skips rows without a
            // hash.
            try
            {
                using (SQLiteConnection cn = Storage.GetConnection(file_path))
                using (var cmd = new SQLiteCommand(cn))
                {
                    // コマンドラインが空文字 / NULL の行は削除
                    cmd.CommandText =
                        "DELETE FROM " + table_name + " WHERE " + commandLine_column +
                        " IS NULL OR " + commandLine_column + " = ''";
                    // Command lines made only of whitespace do not match this DELETE and stay in
                    // the table.
                    cmd.ExecuteNonQuery();
                }

                // The connection above is already closed; each of these calls opens its own, logs
                // its own SQLiteExceptions, and returns a count that is ignored here.
                BackfillCommandLineDerivedFields();
                RemoveDuplicateRules();
            }
            catch (Exception ex)
            {
                // Catches every exception type, unlike the methods it calls, so cleanup failures
                // never reach the caller.
                DeveloperLog.LogError("[CleanupCommandLines] " + ex.Message + "[StackTrace] " + ex.StackTrace);
            }
        }

        /// <summary>
        /// コマンドラインテーブルに不足している列とインデックスを追加する。
        /// </summary>
        internal void UpdateDatabaseFiles()
        {
            // Brings an older table up to the current layout by adding each missing derived or
            // result column, then creating the bucket and hash indexes if they are absent. Rows
            // that already exist get NULL in the new columns, which is the marker
            // BackfillCommandLineDerivedFields looks for. The unique index idx_cmd_hash_proc is
            // not created here.
            try
            {
                using (SQLiteConnection cn = Storage.GetConnection(file_path))
                using (var cmd = new SQLiteCommand(cn))
                {
                    // The column list is read once before any ALTER runs, and each column is then
                    // checked by name with DataTable.Select.
                    DataTable schema = cn.GetSchema("Columns");
                    if (schema.Select("COLUMN_NAME = 'NormalizedCommandLine'").Length == 0)
                    {
                        cmd.CommandText = "ALTER TABLE " + table_name + " ADD COLUMN " + NormalizedCommandLine_column + " TEXT";
                        cmd.ExecuteNonQuery();
                    }

                    if (schema.Select("COLUMN_NAME = '" + BucketKey_column + "'").Length == 0)
                    {
                        cmd.CommandText = "ALTER TABLE " + table_name + " ADD COLUMN " + BucketKey_column + " TEXT";
                        cmd.ExecuteNonQuery();
                    }

                    if (schema.Select("COLUMN_NAME = '" + CanonicalHash_column + "'").Length == 0)
                    {
                        cmd.CommandText = "ALTER TABLE " + table_name + " ADD COLUMN " + CanonicalHash_column + " TEXT";
                        cmd.ExecuteNonQuery();
                    }

                    if (schema.Select("COLUMN_NAME = '" + siriusLLMResult_column + "'").Length == 0)
                    {
                        cmd.CommandText = "ALTER TABLE " + table_name + " ADD COLUMN " + siriusLLMResult_column + " INTEGER";
                        cmd.ExecuteNonQuery();
                    }

                    // IF NOT EXISTS keeps these index statements harmless when the method runs
                    // again on an up-to-date table.
                    cmd.CommandText = "CREATE INDEX IF NOT EXISTS idx_cmd_bucket ON " + table_name + " (" + BucketKey_column + ")";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "CREATE INDEX IF NOT EXISTS idx_cmd_hash ON " + table_name + " (" + CanonicalHash_column + ")";
                    cmd.ExecuteNonQuery();
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("[UpdateDatabaseFiles] " + ex.Message + "[StackTrace] " + ex.StackTrace);
            }
        }
    }
}
