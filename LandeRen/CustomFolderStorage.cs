/*
 * Stores custom folder entries as rows of five text columns in one SQLite table, with each entry
 * looked up by its Mode and Path pair. Every method opens its own connection with
 * Storage.GetConnection on the stored file name and binds values as named parameters through
 * Storage.SetStringTypeCommandParameters. UpdateCustomFolders calls DoesCustomFolderExists first
 * and then either updates the matching row or inserts a new one. SQLite errors are logged and
 * become false, an empty list or no effect, rather than being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;

namespace CyberLock {
  class CustomFolderStorage {
    /// <summary>
    /// Passed to Storage.GetConnection on every call, so no connection is kept open between calls.
    /// </summary>
    readonly string fileName;
    const string tableName = "CustomFolders";
    const string modeColumn = "Mode";
    const string actionColumn = "Action";
    const string pathColumn = "Path";
    const string extensionsColumn = "Extensions";
    const string scanColumn = "Scan";

    /// <summary>
    /// The table has no key or unique constraint. The existence check in UpdateCustomFolders is
    /// what stops a second row being added for the same Mode and Path.
    /// </summary>
    internal static readonly string CreateTable = string.Format(CultureInfo.InvariantCulture,
                                      "CREATE TABLE {0} ({1} TEXT, {2} TEXT, {3} TEXT, {4} TEXT, {5} TEXT)",
                                      tableName, modeColumn, actionColumn, pathColumn, extensionsColumn, scanColumn);
    internal CustomFolderStorage(string filePath) {
      fileName = filePath;
    }

    /// <summary>
    /// True when at least one row matches both Mode and Path, since only the first Read is tested.
    /// A SQLite error also yields false, so the caller cannot tell a failed lookup from a missing
    /// row.
    /// </summary>
    internal bool DoesCustomFolderExists(CustomFoldersItem item) {
      var ret = false;

      try {
        using (SQLiteConnection con = Storage.GetConnection(fileName)) {
          using (SQLiteCommand command = new SQLiteCommand(con)) {
            command.CommandText = string.Format(CultureInfo.InvariantCulture,
                                  "SELECT * FROM {0} WHERE {1}=@{1} and {2}=@{2}",
                                  tableName, modeColumn, pathColumn);
            Storage.SetStringTypeCommandParameters(command, modeColumn, item.Mode);
            Storage.SetStringTypeCommandParameters(command, pathColumn, item.Path);
            using (var reader = command.ExecuteReader()) {
              ret = reader.Read();
            }
          }
        }
      }
      catch (SQLiteException ex) {
        DeveloperLog.LogError("DoesCustomFolderExists(): Exception reading from table: " + ex.Message + "\n" + ex.StackTrace);
        ret = false;
      }

      return ret;
    }

    internal bool UpdateCustomFolders(CustomFoldersItem item) {
      var ret = false;

      try {
        using (SQLiteConnection con = Storage.GetConnection(fileName)) {
          using (SQLiteCommand command = new SQLiteCommand(con)) {
            // The lookup runs on its own connection before this command executes. If it returns
            // false because of an error, the insert branch is taken.
            if (DoesCustomFolderExists(item)) {
              // Mode and Path appear in the WHERE clause. Path is also set to its own parameter,
              // so it stays the same, and only Action, Extensions and Scan change. The result is
              // true only when exactly one row is affected: if two rows shared the pair, both
              // would update, the count would be 2, and false would be returned.
              command.CommandText = string.Format(CultureInfo.InvariantCulture,
                                                    "UPDATE {0} " + "SET {1}=@{1},{2}=@{2},{3}=@{3}," + "{4}=@{4} WHERE {5}=@{5} and {2}=@{2}",
                                                    tableName, actionColumn, pathColumn, extensionsColumn, scanColumn, modeColumn);
              Storage.SetStringTypeCommandParameters(command, modeColumn, item.Mode);
              Storage.SetStringTypeCommandParameters(command, actionColumn, item.Action);
              Storage.SetStringTypeCommandParameters(command, pathColumn, item.Path);
              Storage.SetStringTypeCommandParameters(command, extensionsColumn, item.Extensions);
              Storage.SetStringTypeCommandParameters(command, scanColumn, item.Scan);
              ret = command.ExecuteNonQuery() == 1;
            }
            else {
              // Adds all five values as a new row. The result is true when exactly one row is
              // inserted.
              command.CommandText = string.Format(CultureInfo.InvariantCulture,
                                                      "INSERT INTO {0} ({1},{2},{3},{4},{5})" + "VALUES(@{1},@{2},@{3},@{4},@{5})",
                                                      tableName, modeColumn, actionColumn, pathColumn, extensionsColumn, scanColumn);
              Storage.SetStringTypeCommandParameters(command, modeColumn, item.Mode);
              Storage.SetStringTypeCommandParameters(command, actionColumn, item.Action);
              Storage.SetStringTypeCommandParameters(command, pathColumn, item.Path);
              Storage.SetStringTypeCommandParameters(command, extensionsColumn, item.Extensions);
              Storage.SetStringTypeCommandParameters(command, scanColumn, item.Scan);
              ret = command.ExecuteNonQuery() == 1;
            }
          }
        }
      }
      catch (SQLiteException ex) {
        DeveloperLog.LogError("UpdateCustomFolders(): Exception writing into table: " + ex.Message + "\n" + ex.StackTrace);
        ret = false;
      }

      return ret;
    }


    /// <summary>
    /// Columns are read by name through GetOrdinal, so the physical column order does not matter.
    /// </summary>
    internal List<CustomFoldersItem> GetAllCustomFolders() {
      List<CustomFoldersItem> result;
      try {
        var ret = new List<CustomFoldersItem>();
        using (SQLiteConnection con = Storage.GetConnection(fileName)) {
          using (SQLiteCommand command = new SQLiteCommand(con)) {
            command.CommandText = string.Format(CultureInfo.InvariantCulture,
                                                       "SELECT * FROM {0}", tableName);
            using (var reader = command.ExecuteReader()) {
              while (reader.Read()) {
                ret.Add(new CustomFoldersItem(
                  reader.GetString(reader.GetOrdinal(modeColumn)),
                  reader.GetString(reader.GetOrdinal(actionColumn)),
                  reader.GetString(reader.GetOrdinal(pathColumn)),
                  reader.GetString(reader.GetOrdinal(extensionsColumn)),
                  reader.GetString(reader.GetOrdinal(scanColumn))));
              }
            }
          }
        }
        // Assigned only after every row has been read. If an error occurs partway through, the
        // rows collected so far are dropped.
        result = ret;
      }
      catch (SQLiteException ex) {
        DeveloperLog.LogError("GetAllCustomFolders(): Exception reading from table: " + ex.Message + "\n" + ex.StackTrace);
        // On failure the caller gets an empty list rather than null.
        result = new List<CustomFoldersItem>();
      }

      return result;
    }

    /// <summary>
    /// Deletes every row matching both Mode and Path. When nothing matches, nothing happens and no
    /// result is reported.
    /// </summary>
    internal void RemoveItem(CustomFoldersItem item) {
      try {
        using (SQLiteConnection con = Storage.GetConnection(fileName)) {
          using (SQLiteCommand command = new SQLiteCommand(con)) {
            command.CommandText = string.Format(CultureInfo.InvariantCulture,
                                                    "DELETE FROM {0} WHERE {1}=@{1} and {2}=@{2}",
                                                    tableName, modeColumn, pathColumn);
            Storage.SetStringTypeCommandParameters(command, modeColumn, item.Mode);
            Storage.SetStringTypeCommandParameters(command, pathColumn, item.Path);
            command.ExecuteNonQuery();
          }
        }
      }
      catch (SQLiteException ex) {
        // Errors are only logged, so the caller cannot tell whether the delete happened.
        DeveloperLog.LogError("Exception writing into table: " + ex.Message + "\n" + ex.StackTrace);
      }
    }

    /// <summary>
    /// Removes all rows but leaves the table itself in place for later inserts.
    /// </summary>
    internal void ClearAll() {
      try {
        using (SQLiteConnection con = Storage.GetConnection(fileName)) {
          using (SQLiteCommand command = new SQLiteCommand(con)) {
            command.CommandText = string.Format(CultureInfo.InvariantCulture,
                                                    "DELETE FROM {0}", tableName);
            command.ExecuteNonQuery();
          }
        }
      }
      catch (SQLiteException ex) {
        DeveloperLog.LogError("ClearAll(): Exception writing into table: " + ex.Message + "\n" + ex.StackTrace);
      }
    }

    internal void UpdateDatabaseFiles() {
    }
  }
}
