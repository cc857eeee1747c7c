using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace CyberLock
{
    /// <summary>
    /// Represents "storage" class
    /// </summary>
    internal class Storage
    {
        #region "Constructor"

        /// <summary>
        /// Represents storage constructor
        /// </summary>
        public Storage()
        {
        }

        #endregion "Constructor"

        #region "Page Level Declared Methods"

        /// <summary>
        /// This method holds functionality to initialize user log file schema into user-log file.
        /// </summary>
        internal static bool InitializeUserLogFileSchema(string userLogFileFullPath)
        {
            return CreateFileAndInitializeTableWithSchema(userLogFileFullPath, UserLogStorage.CreateTable);
        }

        /// <summary>
        /// This method holds functionality to initialize settings file schema into settings file.
        /// </summary>
        internal static bool InitializeSettingsFileSchema(string settingsFileFullPath)
        {
            return CreateFileAndInitializeTableWithSchema(settingsFileFullPath, SettingsStorage.CreateTable);
        }

        /// <summary>
        /// This method holds functionality to initialize whitelist file schema into whitelist file.
        /// </summary>
        internal static bool InitializeWhitelistFileSchema(string whitelistFileFullPath)
        {
            return CreateFileAndInitializeTableWithSchema(whitelistFileFullPath, WhitelistStorage.CreateTable);
        }

        internal static bool InitializeCommandLineFileSchema(string commandlineFileFullPath)
        {
            return CreateFileAndInitializeTableWithSchema(commandlineFileFullPath, CommandLineStorage.CreateTable);
        }

        internal static bool InitializeAttackChainFileSchema(string attackchainFileFullPath)
        {
            return CreateFileAndInitializeTableWithSchema(attackchainFileFullPath, AttackChainStorage.CreateTable);
        }

        internal static bool InitializeQuarantineFileSchema(string quarantineFileFullPath)
        {
            return CreateFileAndInitializeTableWithSchema(quarantineFileFullPath, QuarantineStorage.CreateTable);
        }

        internal static bool InitializeCustomFoldersFileSchema(string customFoldersFileFullPath)
        {
            return CreateFileAndInitializeTableWithSchema(customFoldersFileFullPath, CustomFolderStorage.CreateTable);
        }

        internal static bool InitializeRulesFileSchema(string rulesFileFullPath)
        {
            return CreateFileAndInitializeTableWithSchema(rulesFileFullPath, RulesStorage.CreateTable);
        }

        internal static bool InitializeSignersFileSchema(string signersFileFullPath)
        {
            return CreateFileAndInitializeTableWithSchema(signersFileFullPath, SignersStorage.CreateTable);
        }

        #endregion "Page Level Declared Methods"

        #region "Helper Methods"

        /// <summary>
        /// Create Table With Schema
        /// </summary>
        private static bool CreateFileAndInitializeTableWithSchema(string DBFilePath, string CreateTableQuery)
        {
            var executionResult = false;
            try
            {
                //Deleting the existing file
                if (File.Exists(DBFilePath))
                {
                    File.Delete(DBFilePath);
                }

                //Open newly created file to create new table
                using (var databaseConnection = new SQLiteConnection(BuildConnectionString(DBFilePath)))
                {
                    databaseConnection.Open();
                    //Creating new table

                    using (var DBCommand = databaseConnection.CreateCommand())
                    {
                        DBCommand.CommandText = CreateTableQuery;
                        DBCommand.ExecuteNonQuery();
                    }
                }
                //Returning successful
                executionResult = true;
            }
            catch (SQLiteException exception)
            {
                DeveloperLog.LogError("SQLite exception occured" + exception.Message + "............................." + exception.StackTrace);
                //Deleting the existing file
                if (File.Exists(DBFilePath))
                {
                    File.Delete(DBFilePath);
                }
                executionResult = false;
            }
            return executionResult;
        }

        /// <summary>
        /// Make Connection String
        /// </summary>
        internal static string BuildConnectionString(string fullFilePath)
        {
            // Enlist=False: the storages use their own transactions; under Mono a WCF call to the service leaves an
            // ambient System.Transactions transaction on the calling thread, which would hold every database locked.
            return "Data Source=" + fullFilePath + ";Enlist=False;";
        }

        /// <summary>
        /// Get SQLite Connection
        /// </summary>
        internal static SQLiteConnection GetConnection(string fullFilePath)
        {
            var conn = new SQLiteConnection(BuildConnectionString(fullFilePath));
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Set String Type Command Parameters
        /// </summary>
        internal static void SetStringTypeCommandParameters(SQLiteCommand command, string parameterName, string data)
        {
            command.Parameters.Add(parameterName, DbType.String).Value = (string.IsNullOrEmpty(data) ? string.Empty : data);
        }

        /// <summary>
        /// Set Int Type Command Parameters
        /// </summary>
        internal static void SetIntTypeCommandParameters(SQLiteCommand command, string parameterName, int data)
        {
            command.Parameters.Add(parameterName, DbType.Int32).Value = data;
        }

        /// <summary>
        /// Set Int64 Type Command Parameters
        /// </summary>
        internal static void SetInt64TypeCommandParameters(SQLiteCommand command, string parameterName, long data)
        {
            command.Parameters.Add(parameterName, DbType.Int64).Value = data;
        }

        /// <summary>
        /// Set DateTime Type Command Parameters
        /// </summary>
        internal static void SetDateTimeTypeCommandParameters(SQLiteCommand command, string parameterName, DateTime data)
        {
            command.Parameters.Add(parameterName, DbType.DateTime).Value = data;
        }

        /// <summary>
        /// Set Double Type Command Parameters
        /// </summary>
        internal static void SetDoubleTypeCommandParameters(SQLiteCommand command, string parameterName, double data)
        {
            command.Parameters.Add(parameterName, DbType.Double).Value = data;
        }
        #endregion "Helper Methods"
    }
}
