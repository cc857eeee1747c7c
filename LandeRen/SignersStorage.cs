/*
 * Keeps signers and an integer verified level in a SQLite table named Signers, stored in the file
 * given to the constructor. Storage.InitializeSignersFileSchema must create that file from
 * CreateTable before the other methods are called. Each method opens its own connection through
 * Storage.GetConnection, binds values as parameters and closes everything before returning. A
 * SQLiteException is logged and turned into a failure value (-1 or false) rather than thrown.
 */
using System.Data.SQLite;
using System.Globalization;

namespace CyberLock
{
    internal class SignersStorage
    {
        private readonly string _filePath;
        private const string TableName = "Signers";
        private const string IDParameter = "ID";
        private const string SignerParameter = "Signer";
        private const string VerifiedParameter = "Verified";

        /// <summary>
        /// Filled by the static constructor. Storage.InitializeSignersFileSchema runs it after
        /// deleting any existing file at the path, so all stored signers are lost.
        /// </summary>
        internal static readonly string CreateTable;

        internal SignersStorage(string filePath)
        {
            _filePath = filePath;
        }

        /// <summary>
        /// Returns the verified value of the first row read that matches the signer with verified
        /// at least 1, or -1 if none does. For example, rows with verified 0 and 2 give 2, while a
        /// lone row with 0 gives -1. A null or empty signer is bound as an empty string.
        /// </summary>
        internal int IsSignerVoodooVerified(string SignerItem)
        {
            var VerifiedItemResult = -1;
            try
            {
                using (var database = Storage.GetConnection(_filePath))
                {
                    using (var command = new SQLiteCommand(database))
                    {
                        // Formats to "SELECT id, signer, verified FROM Signers WHERE Signer =
                        // @Signer AND Verified >= @Verified", so reader column 2 is the verified
                        // value.
                        command.CommandText = string.Format(CultureInfo.InvariantCulture, "SELECT id, signer, verified FROM {2} WHERE {0} = @{0} AND {1} >= @{1}", SignerParameter, VerifiedParameter, TableName);
                        Storage.SetStringTypeCommandParameters(command, SignerParameter, SignerItem);
                        Storage.SetIntTypeCommandParameters(command, VerifiedParameter, 1);

                        using (var dbReader = command.ExecuteReader())
                        {
                            while (dbReader.Read())
                            {
                                if (dbReader.IsDBNull(2))
                                {
                                    continue;
                                }

                                VerifiedItemResult = dbReader.GetInt32(2);

                                break;
                            }
                        }
                    }
                }
            }
            catch (SQLiteException exception)
            {
                // Errors yield -1, the same result as no match, so callers cannot tell them apart.
                DeveloperLog.LogError("SQLite exception occured" + exception.Message + "............................." + exception.StackTrace);
                VerifiedItemResult = -1;
            }
            return VerifiedItemResult;
        }

        /// <summary>
        /// Adds a new row whose ID comes from AUTOINCREMENT. The schema has no unique constraint on
        /// Signer, so repeated calls for one signer add duplicate rows.
        /// </summary>
        internal bool AddSigner(string SignerItem, int VerifiedItem)
        {
            var executionResult = false;
            try
            {
                using (var database = Storage.GetConnection(_filePath))
                {
                    using (var command = new SQLiteCommand(database))
                    {
                        command.CommandText =
                            string.Format(CultureInfo.InvariantCulture, "INSERT INTO {0} ({1}, {2}) VALUES (@{1}, @{2})",
                                TableName, SignerParameter, VerifiedParameter);
                        Storage.SetStringTypeCommandParameters(command, SignerParameter, SignerItem);
                        Storage.SetIntTypeCommandParameters(command, VerifiedParameter, VerifiedItem);

                        // True only when exactly one row was inserted.
                        executionResult = command.ExecuteNonQuery() == 1;
                    }
                }
            }
            catch (SQLiteException exception)
            {
                DeveloperLog.LogError("SQLite exception occured" + exception.Message + "............................." + exception.StackTrace);
                executionResult = false;
            }
            return executionResult;
        }

        /// <summary>
        /// Sets the verified value on every row with that signer. It returns true only if exactly
        /// one row changed, so it returns false both when the signer is absent and when duplicates
        /// were all updated.
        /// </summary>
        internal bool UpdateSigner(string SignerItem, int VerifiedItem)
        {
            var executionResult = false;
            try
            {
                using (var database = Storage.GetConnection(_filePath))
                {
                    using (var command = new SQLiteCommand(database))
                    {
                        command.CommandText =
                            string.Format(CultureInfo.InvariantCulture, "UPDATE {0} SET {1} = @{1} WHERE {2} = @{2}", TableName, VerifiedParameter, SignerParameter);
                        Storage.SetStringTypeCommandParameters(command, SignerParameter, SignerItem);
                        Storage.SetIntTypeCommandParameters(command, VerifiedParameter, VerifiedItem);
                        executionResult = command.ExecuteNonQuery() == 1;
                    }
                }
            }
            catch (SQLiteException exception)
            {
                DeveloperLog.LogError("SQLite exception occured" + exception.Message + "............................." + exception.StackTrace);
                executionResult = false;
            }
            return executionResult;
        }

        /// <summary>
        /// Builds "CREATE TABLE Signers (ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, Signer TEXT
        /// NULL, Verified INTEGER NOT NULL)" before the class is first used.
        /// </summary>
        static SignersStorage()
        {
            CreateTable = string.Format(CultureInfo.InvariantCulture,
            "CREATE TABLE {0} ({1} INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT, {2} TEXT NULL, {3} INTEGER NOT NULL)",
            TableName, IDParameter, SignerParameter, VerifiedParameter);
        }
    }
}
