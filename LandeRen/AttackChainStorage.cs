/*
 * Keeps attack chain records (time stamp, action, PID, process path and command line) in one
 * SQLite table and reads them back as a list or a DataTable. Each method opens its own connection
 * through Storage.GetConnection on the file path given to the constructor, runs parameterized
 * commands, and disposes everything before returning. Rows are matched only by process path:
 * AddAttackChain first asks DoesAttackChainExist, and RemoveItem deletes by that path alone. Every
 * SQLiteException is caught and logged to DeveloperLog, and the method then returns false, an
 * empty collection, or nothing. Nothing in this class runs CreateTable, so the table has to exist
 * before any other method is used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;

namespace CyberLock
{
	internal class AttackChainStorage
	{
		private readonly string _filePath;

		private const string _tableName = "AttackChain";
		private const string colTimeStamp = "TimeStamp";
		private const string colAction = "Action";
		private const string colPID = "PID";
		private const string colProcessPath = "ProcessPath";
		private const string colCommandLine = "CommandLine";

		/// <summary>
		/// Schema text for the table; PID is kept as TEXT, so it is stored and compared as a string
		/// rather than a number.
		/// </summary>
		internal static readonly string CreateTable = string.Format(
			CultureInfo.InvariantCulture,
			@"CREATE TABLE IF NOT EXISTS {0}
			(
			{1} DATETIME,
			{2} TEXT,
			{3} TEXT,
			{4} TEXT,
			{5} TEXT
			)",
			_tableName, colTimeStamp, colAction, colPID, colProcessPath, colCommandLine);

		internal AttackChainStorage(string filePath)
		{
			_filePath = filePath;
		}

		/// <summary>
		/// Returns true when at least one row has the same process path as the item; the other
		/// fields are ignored, and reading a single row is enough to decide. A database error gives
		/// false, the same as "not found".
		/// </summary>
		internal bool DoesAttackChainExist(AttackChainItem item)
		{
			bool flag;
			try
			{
				using (SQLiteConnection connection = Storage.GetConnection(_filePath))
				{
					using (SQLiteCommand command = new SQLiteCommand(connection))
					{
						command.CommandText = string.Format(
							CultureInfo.InvariantCulture,
							@"SELECT {1} FROM {0} WHERE {1} = @{1}",
							_tableName, colProcessPath);

						Storage.SetStringTypeCommandParameters(command, colProcessPath, item.ProcessPath);

						using (SQLiteDataReader reader = command.ExecuteReader())
						{
							flag = reader.Read();
						}
					}
				}
			}
			catch (SQLiteException x)
			{
				DeveloperLog.LogError(
					"Error occured in AttackChainStorage.DoesAttackChainExist:\r\n" +
					x.Message + "\r\n" + x.StackTrace);
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// Returns true without writing anything when the process path is already stored. This
		/// keeps one row per path for rows added here, though ReplaceAll can still store
		/// duplicates. Otherwise it returns true only when exactly one row was inserted.
		/// </summary>
		internal bool AddAttackChain(AttackChainItem item)
		{
			bool result;
			try
			{
				if (DoesAttackChainExist(item))
				{
					result = true;
				}
				else
				{
					using (SQLiteConnection connection = Storage.GetConnection(_filePath))
					{
						using (SQLiteCommand command = new SQLiteCommand(connection))
						{
							// The columns are listed in a different order from CreateTable, but
							// the parameters are bound by name, so each value still goes to its
							// matching column.
							command.CommandText = string.Format(
								CultureInfo.InvariantCulture,
								@"INSERT INTO {0} ({1}, {2}, {3}, {4}, {5})
								VALUES (@{1}, @{2}, @{3}, @{4}, @{5})",
								_tableName, colTimeStamp, colPID, colProcessPath, colAction, colCommandLine);

							Storage.SetDateTimeTypeCommandParameters(command, colTimeStamp, item.TimeStamp);
							Storage.SetStringTypeCommandParameters(command, colAction, item.Action);
							Storage.SetStringTypeCommandParameters(command, colPID, item.PID);
							Storage.SetStringTypeCommandParameters(command, colProcessPath, item.ProcessPath);
							Storage.SetStringTypeCommandParameters(command, colCommandLine, item.CommandLine);

							result = command.ExecuteNonQuery() == 1;
						}
					}
				}
			}
			catch (SQLiteException x)
			{
				DeveloperLog.LogError(
					"Error occured in AttackChainStorage.AddAttackChain:\r\n" +
					x.Message + "\r\n" + x.StackTrace);
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Builds one AttackChainItem per row. Any NULL column is given a default instead of an
		/// exception, so a row with every column NULL still produces an item.
		/// </summary>
		internal List<AttackChainItem> GetAllAttackChains()
		{
			List<AttackChainItem> result;
			try
			{
				List<AttackChainItem> list = new List<AttackChainItem>();
				using (SQLiteConnection connection = Storage.GetConnection(_filePath))
				{
					using (SQLiteCommand command = new SQLiteCommand(connection))
					{
						command.CommandText = string.Format(
							CultureInfo.InvariantCulture,
							@"SELECT * FROM {0}",
							_tableName);

						using (SQLiteDataReader reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								// A NULL time stamp becomes the time of this read, so such rows
								// show a different time on every call.
								DateTime timeStamp = DateTime.Now;
								if (!reader.IsDBNull(reader.GetOrdinal(colTimeStamp)))
								{
									// Passing a DateTime to Convert.ToDateTime returns the same
									// value unchanged; the format provider has no effect here.
									timeStamp = Convert.ToDateTime(
										reader.GetDateTime(reader.GetOrdinal(colTimeStamp)),
										CultureInfo.InvariantCulture.DateTimeFormat);
								}
								string action = string.Empty;
								if (!reader.IsDBNull(reader.GetOrdinal(colAction)))
								{
									action = reader.GetString(reader.GetOrdinal(colAction));
								}
								string pid = string.Empty;
								if (!reader.IsDBNull(reader.GetOrdinal(colPID)))
								{
									pid = reader.GetString(reader.GetOrdinal(colPID));
								}
								string processPath = string.Empty;
								if (!reader.IsDBNull(reader.GetOrdinal(colProcessPath)))
								{
									processPath = reader.GetString(reader.GetOrdinal(colProcessPath));
								}
								string commandLine = string.Empty;
								if (!reader.IsDBNull(reader.GetOrdinal(colCommandLine)))
								{
									commandLine = reader.GetString(reader.GetOrdinal(colCommandLine));
								}
								list.Add(new AttackChainItem(timeStamp, action, pid, processPath, commandLine));
							}
						}
					}
					result = list;
				}
			}
			catch (SQLiteException x)
			{
				DeveloperLog.LogError(
					"Error occured in AttackChainStorage.GetAllAttackChains:\r\n" +
					x.Message + "\r\n" + x.StackTrace);
				result = new List<AttackChainItem>();
			}
			return result;
		}

		/// <summary>
		/// Returns the whole table as a DataTable. The column order and types are set up before
		/// Fill, so the time stamp column is typed as DateTime and the other four are strings.
		/// </summary>
		internal DataTable GetAttackChainsTable()
		{
			DataTable result;
			try
			{
				using (DataTable table = new DataTable())
				{
					table.Columns.Add(colTimeStamp, typeof(DateTime));
					table.Columns.Add(colAction);
					table.Columns.Add(colPID);
					table.Columns.Add(colProcessPath);
					table.Columns.Add(colCommandLine);
					using (SQLiteConnection connection = Storage.GetConnection(_filePath))
					{
						using (SQLiteCommand command = new SQLiteCommand(connection))
						{
							command.CommandText = string.Format(
								CultureInfo.InvariantCulture,
								@"SELECT * FROM {0}",
								_tableName);

							using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
							{
								adapter.Fill(table);
							}
						}
						result = table;
					}
				}
			}
			catch (SQLiteException x)
			{
				DeveloperLog.LogError(
					"Error occured in AttackChainStorage.GetAttackChainsTable:\r\n" +
					x.Message + "\r\n" + x.StackTrace);
				result = new DataTable();
			}
			return result;
		}

		/// <summary>
		/// Deletes every row whose process path equals the item's path, so duplicate rows for that
		/// path are all removed. A path that is not stored changes nothing.
		/// </summary>
		internal void RemoveItem(AttackChainItem item)
		{
			try
			{
				using (SQLiteConnection connection = Storage.GetConnection(_filePath))
				{
					using (SQLiteCommand command = new SQLiteCommand(connection))
					{
						command.CommandText = string.Format(
							CultureInfo.InvariantCulture,
							@"DELETE FROM {0} WHERE {1} = @{1}",
							_tableName, colProcessPath);

						Storage.SetStringTypeCommandParameters(command, colProcessPath, item.ProcessPath);

						command.ExecuteNonQuery();
					}
				}
			}
			catch (SQLiteException x)
			{
				DeveloperLog.LogError(
					"Error occured in AttackChainStorage.RemoveItem:\r\n" +
					x.Message + "\r\n" + x.StackTrace);
			}
		}

		/// <summary>
		/// Deletes all rows in one statement; the table itself is kept.
		/// </summary>
		internal void ClearAll()
		{
			try
			{
				using (SQLiteConnection connection = Storage.GetConnection(_filePath))
				{
					using (SQLiteCommand command = new SQLiteCommand(connection))
					{
						command.CommandText = string.Format(
							CultureInfo.InvariantCulture,
							@"DELETE FROM {0}",
							_tableName);

						command.ExecuteNonQuery();
					}
				}
			}
			catch (SQLiteException x)
			{
				DeveloperLog.LogError(
					"Error occured in AttackChainStorage.ClearAll:\r\n" +
					x.Message + "\r\n" + x.StackTrace);
			}
		}

		/// <summary>
		/// Empties the table and inserts the given items inside one transaction. If any command
		/// throws, the transaction is disposed without Commit, which rolls it back, so the previous
		/// rows remain. Unlike AddAttackChain, it does not check for duplicate process paths.
		/// </summary>
		internal void ReplaceAll(List<AttackChainItem> items)
		{
			try
			{
				using (SQLiteConnection connection = Storage.GetConnection(_filePath))
				{
					using (SQLiteTransaction transaction = connection.BeginTransaction())
					{
						using (SQLiteCommand command = new SQLiteCommand(connection))
						{
							command.Transaction = transaction;
							command.CommandText = string.Format(
								CultureInfo.InvariantCulture,
								@"DELETE FROM {0}",
								_tableName);
							command.ExecuteNonQuery();
							command.CommandText = string.Format(
								CultureInfo.InvariantCulture,
								@"INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}) VALUES (@{1}, @{2}, @{3}, @{4}, @{5})",
								_tableName, colTimeStamp, colAction, colPID, colProcessPath, colCommandLine);

							foreach (AttackChainItem item in items)
							{
								// The same command object is reused for every row, so its
								// parameters are cleared first and each row starts with an empty
								// set.
								command.Parameters.Clear();
								Storage.SetDateTimeTypeCommandParameters(command, colTimeStamp, item.TimeStamp);
								Storage.SetStringTypeCommandParameters(command, colAction, item.Action);
								Storage.SetStringTypeCommandParameters(command, colPID, item.PID);
								Storage.SetStringTypeCommandParameters(command, colProcessPath, item.ProcessPath);
								Storage.SetStringTypeCommandParameters(command, colCommandLine, item.CommandLine);
								command.ExecuteNonQuery();
							}
						}
						// Only reached after the DELETE and every INSERT have succeeded; an empty
						// list commits a cleared table.
						transaction.Commit();
					}
				}
			}
			catch (SQLiteException x)
			{
				DeveloperLog.LogError(
					"Error occured in AttackChainStorage.ReplaceAll:\r\n" +
					x.Message + "\r\n" + x.StackTrace);
			}
		}
	}
}
