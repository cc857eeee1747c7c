/*
 * Shared SQLite helpers for the storage classes: building connection strings, opening connections,
 * binding typed command parameters and creating new database files that hold one table each. The
 * Initialize...Schema methods delete any file already at the path and run the owning class's
 * CreateTable text, so they discard stored data and belong in setup, before the storage classes
 * read or write.
 */
using System;
using System.Linq;
using System.IO;
using System.Data;
using System.Data.SQLite;

namespace LanroTor
{
    class Storage
    {
        internal static bool InitializeUserLogFileSchema(string userLogFileFullPath)
        {
            return InitializeDatabaseFile(userLogFileFullPath, UserLogStorage.CreateTable);
        }
        internal static bool InitializeSettingsFileSchema(string settingsFileFullPath)
        {
            return InitializeDatabaseFile(settingsFileFullPath, SettingsStorage.CreateTable);
        }
        internal static bool InitializeSignersFileSchema(string signersFileFullPath)
        {
            return InitializeDatabaseFile(signersFileFullPath, SignersStorage.CreateTable);
        }

        private static bool InitializeDatabaseFile(string fileFullPath, string createTableCommand)
        {
            bool IsInitialized;

            // Only SQLiteException is caught, so an IO error from File.Delete reaches the caller.
            try
            {
                // Deleting first means initialisation starts from an empty file every time, and
                // rows already stored are lost.
                if (File.Exists(fileFullPath))
                {
                    File.Delete(fileFullPath);
                }

                using (SQLiteConnection connection = new SQLiteConnection(BuildConnectionString(fileFullPath)))
                {
                    // The password is set before Open so that the new file is created with it.
                    connection.SetPassword(Workers.Dummy("Ã¿"));
                    connection.Open();
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = createTableCommand;
                        // Runs only the single statement passed in, such as
                        // SignersStorage.CreateTable for the signers file.
                        command.ExecuteNonQuery();
                    }
                }

                IsInitialized = true;
            }
            catch (SQLiteException error)
            {
                DeveloperLog.LogError(Workers.Dummy("$") + error.Message + Workers.Dummy("{") + error.StackTrace);
                //if schema creation failed then delete corrupted database file immediately to prevent setup from failing later.
                if (File.Exists(fileFullPath))
                {
                    File.Delete(fileFullPath);
                }
                IsInitialized = false;
            }

            return IsInitialized;
        }

        /// <summary>
        /// The path is placed between two fixed pieces from Workers.Dummy; file creation and later
        /// opens both use this string.
        /// </summary>
        internal static string BuildConnectionString(string fullFilePath)
        {
            return Workers.Dummy("^") + fullFilePath + Workers.Dummy("[");
        }

        internal static SQLiteConnection GetConnection(string fullFilePath)
        {
            // Returned already open; the caller owns it and must dispose it, as the using blocks
            // in SignersStorage do.
            SQLiteConnection connection = new SQLiteConnection(BuildConnectionString(fullFilePath));

            connection.Open();
            return connection;
        }

        internal static void SetStringTypeCommandParameters(SQLiteCommand command, string parameterName, string data)
        {
            // Null and empty both become string.Empty, matching the Signer column's NOT NULL
            // DEFAULT '', so a null signer is looked up, inserted and updated as "".
            command.Parameters.Add(parameterName, DbType.String).Value = string.IsNullOrEmpty(data) ? string.Empty : data;
        }

        internal static void SetIntTypeCommandParameters(SQLiteCommand command, string parameterName, Int32 data)
        {
            command.Parameters.Add(parameterName, DbType.Int32).Value = data;
        }

        internal static void SetInt64TypeCommandParameters(SQLiteCommand command, string parameterName, Int64 data)
        {
            command.Parameters.Add(parameterName, DbType.Int64).Value = data;
        }

        internal static void SetDateTimeTypeCommandParameters(SQLiteCommand command, string parameterName, DateTime data)
        {
            command.Parameters.Add(parameterName, DbType.DateTime).Value = data;
        }

        internal static void SetDoubleTypeCommandParameters(SQLiteCommand command, string parameterName, double data)
        {
            command.Parameters.Add(parameterName, DbType.Double).Value = data;
        }
    }
}
