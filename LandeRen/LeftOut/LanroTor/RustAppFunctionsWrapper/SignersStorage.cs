/*
 * Keeps a SQLite table of signer strings, each with an integer verified flag, and lets callers
 * look up a signer's verified status, insert a signer or change its flag. Each method opens its
 * own connection through Storage.GetConnection, binds values with the Storage parameter helpers,
 * and disposes the command and connection before returning, so no connection is shared between
 * calls. SQLite errors are logged and turned into -1 or false instead of being thrown, so callers
 * see failure only through the return value. The table must already exist in the file, which
 * Storage.InitializeSignersFileSchema creates from CreateTable.
 */
using System;
using System.Globalization;
using System.Data;
using System.Data.SQLite;

namespace LanroTor
{
    internal class SignersStorage
    {
        /// <summary>
        /// Path handed to Storage.GetConnection on every call; it is neither checked nor opened
        /// here.
        /// </summary>
        private readonly string FileFullPath;

        private const string SignersTable = "Signers";
        private const string IDColumn = "ID", SignerColumn = "Signer", VerifiedColumn = "Verified";
        /// <summary>
        /// Column order here fixes the reader indexes used below: ID is 0, Signer is 1 and Verified
        /// is 2.
        /// </summary>
        internal static readonly string CreateTable = String.Format(CultureInfo.InvariantCulture, "CREATE TABLE {0}({1} INTEGER PRIMARY KEY AUTOINCREMENT,{2} TEXT NOT NULL DEFAULT '',{3} INTEGER NOT NULL);",
                                                    SignersTable, IDColumn, SignerColumn, VerifiedColumn);

        internal SignersStorage(string filePath)
        {
            this.FileFullPath = filePath;
        }

        // 1: verified, -1: not found as verified or failed.
        internal int IsSignerVoodooVerified(string SignerItem)
        {
            int VerifiedStatus;
            try
            {
                using (SQLiteConnection connection = Storage.GetConnection(this.FileFullPath))
                using (SQLiteCommand selectionCommand = new SQLiteCommand(connection))
                {
                    // Matches only rows where this signer has Verified equal to 1, so any row read
                    // can only give 1, while an unverified or absent signer falls through to -1.
                    selectionCommand.CommandText = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM {0} WHERE {1}=@{1} AND {2}=@{2}", SignersTable, SignerColumn, VerifiedColumn);

                    Storage.SetStringTypeCommandParameters(selectionCommand, SignerColumn, SignerItem);
                    Storage.SetIntTypeCommandParameters(selectionCommand, VerifiedColumn, 1);

                    using (SQLiteDataReader reader = selectionCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Index 2 is Verified; returning from inside the loop still runs the
                            // using blocks, which close the reader, command and connection.
                            if (!reader.IsDBNull(2)) //no need to check IDColumn 0 index, because it's a primary key.
                                return reader.GetInt32(2); // most emergent assumption: single row in selection.
                        }
                    }
                }

                // Reached when no row matched, for example when the signer is stored only with
                // Verified 0.
                VerifiedStatus = -1;
            }
            catch (SQLiteException error)
            {
                DeveloperLog.LogError("[SQLiteException::SignersStorage/IsSignerVoodooVerified]: " + error.Message + "Trace:\n" + error.StackTrace);
                VerifiedStatus = -1;
            }

            return VerifiedStatus;
        }

        internal bool AddSigner(string SignerItem, int VerifiedItem)
        {
            bool IsAdded;
            try
            {
                using (SQLiteConnection connection = Storage.GetConnection(this.FileFullPath))
                using (SQLiteCommand insertCommand = new SQLiteCommand(connection))
                {
                    // ID is filled by AUTOINCREMENT; a null or empty signer is stored as an empty
                    // string by the parameter helper.
                    insertCommand.CommandText = string.Format(CultureInfo.InvariantCulture, "INSERT INTO {0}({1},{2}) VALUES (@{1}, @{2})", SignersTable, SignerColumn, VerifiedColumn);

                    Storage.SetStringTypeCommandParameters(insertCommand, SignerColumn, SignerItem);
                    Storage.SetIntTypeCommandParameters(insertCommand, VerifiedColumn, VerifiedItem);

                    IsAdded = insertCommand.ExecuteNonQuery() == 1;
                }
            }
            catch (SQLiteException error)
            {
                DeveloperLog.LogError("[SQLiteException::SignersStorage/AddSigner]: " + error.Message + "Trace:\n" + error.StackTrace);
                IsAdded = false;
            }

            return IsAdded;
        }

        internal bool UpdateSigner(string SignerItem, int VerifiedItem)
        {
            bool IsUpdated;
            try
            {
                using (SQLiteConnection connection = Storage.GetConnection(this.FileFullPath))
                using (SQLiteCommand insertCommand = new SQLiteCommand(connection))
                {
                    // Sets the flag on every row holding this signer; Signer has no unique
                    // constraint, so repeated AddSigner calls for one signer leave several rows.
                    insertCommand.CommandText = string.Format(CultureInfo.InvariantCulture, "UPDATE {0} SET {1}=@{1} WHERE {2}=@{2}", SignersTable, VerifiedColumn, SignerColumn);

                    Storage.SetStringTypeCommandParameters(insertCommand, SignerColumn, SignerItem);
                    Storage.SetIntTypeCommandParameters(insertCommand, VerifiedColumn, VerifiedItem);

                    // True only when exactly one row changed: a signer with no row gives 0 and
                    // false, and one stored in two rows gives 2 and also false, so a new signer
                    // needs AddSigner first.
                    IsUpdated = insertCommand.ExecuteNonQuery() == 1;
                }
            }
            catch (SQLiteException error)
            {
                DeveloperLog.LogError("[SQLiteException::SignersStorage/UpdateSigner]: " + error.Message + "Trace:\n" + error.StackTrace);
                IsUpdated = false;
            }

            return IsUpdated;
        }
    }
}
