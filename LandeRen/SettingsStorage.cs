/*
 * Persists typed settings as rows of a SQLite table keyed by string, storing each value as text
 * alongside an integer type tag. Writes go through the overloaded SetValue methods or the indexer
 * setter. These convert the value to an invariant text form and pass it to the private SetValue,
 * which inserts or updates depending on whether the key already exists. Reads go through
 * GetEntireTable, which fetches one row into a SettingsData; the indexer getter converts back by
 * the stored tag, while each typed getter also insists the tag matches. Every operation obtains
 * and disposes its own connection from Storage for the given file, so none is held between calls.
 */
using System;
using System.Data.SQLite;
using System.Globalization;
using System.Text;

namespace CyberLock
{
    internal class SettingsStorage
    {
        /// <summary>
        /// Path of the database file passed to Storage.GetConnection on every call; fixed at
        /// construction.
        /// </summary>
        private readonly string filePath;

        private const string tableName = "Settings";
        private const string keyColumn = "Key";
        private const string dataTypeColumn = "Type";
        private const string valueColumn = "Value";
        /// <summary>
        /// Expands to CREATE TABLE IF NOT EXISTS Settings(Key TEXT PRIMARY KEY, Type INT NOT NULL,
        /// Value TEXT NOT NULL); the primary key means a key appears at most once, which the
        /// one-row checks below rely on.
        /// </summary>
        internal static readonly string CreateTable = string.Format(CultureInfo.InvariantCulture, "CREATE TABLE IF NOT EXISTS {0}({1} TEXT PRIMARY KEY, {2} INT NOT NULL, {3} TEXT NOT NULL)",
                                                                    tableName, keyColumn, dataTypeColumn, valueColumn);

        internal SettingsStorage(string filePath)
        {
            this.filePath = filePath;
        }
        
        /// <summary>
        /// Also returns false when the lookup fails with a SQLite error, because GetEntireTable
        /// logs that and returns null.
        /// </summary>
        internal bool IsKeyAvailable(string key)
        {
            return GetEntireTable(key) != null;
        }

        /// <summary>
        /// Returns null both when no row matches and when a SQLiteException occurs, so callers
        /// cannot tell a missing key from a database error.
        /// </summary>
        SettingsData GetEntireTable(string key)
        {
            try
            {
                SettingsData settingsData = null;
                using (SQLiteConnection conn = Storage.GetConnection(filePath))
                {
                    using (SQLiteCommand sql_cmd = new SQLiteCommand(conn))
                    {
                        sql_cmd.CommandText = string.Format(CultureInfo.InvariantCulture, @"SELECT * FROM Settings WHERE {0} = @key", keyColumn);
                        Storage.SetStringTypeCommandParameters(sql_cmd, "@key", key);
                        using (SQLiteDataReader reader = sql_cmd.ExecuteReader())
                        {
                            // At most one row can match because Key is the primary key, so a
                            // single Read suffices.
                            if (reader.Read())
                            {
                                 settingsData = new SettingsData();
                                 // The Type column holds the enum's integer value, written by
                                 // SetValue as (int)dataType.
                                 settingsData.DataType = (DataType)reader.GetInt32(reader.GetOrdinal(dataTypeColumn));
                                 settingsData.Value = reader.GetString(reader.GetOrdinal(valueColumn));
                             }
                            
                        }
                    }
                }
                return settingsData;
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("SQL Exception:" + ex.Message + "\n" + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Untyped access: the getter converts by the stored tag and boxes the result, and the
        /// setter picks the tag from the runtime type of the value.
        /// </summary>
        internal object this[string key]
        {
            get
            {
                SettingsData settingsData = GetEntireTable(key);
                // A missing key, or a database error, surfaces here as ArgumentException.
                if (settingsData == null)
                    throw new ArgumentException(key + " is unavailable.");

                DataType type = settingsData.DataType;
                switch (type)
                {
                    case DataType.String:
                        return settingsData.Value;
                    case DataType.Boolean:
                        // Exact, case-sensitive comparison with the text written by the setter;
                        // any other stored text reads as false.
                        return settingsData.Value.Equals("true");
                    case DataType.DateTime:
                        // The text is a tick count; for example "0" reads as DateTime.MinValue,
                        // and because the Kind is not stored the result is Unspecified.
                        return new DateTime(long.Parse(settingsData.Value));
                    case DataType.Integer:
                        return int.Parse(settingsData.Value);
                    case DataType.Double:
                        // The invariant format matches how doubles are written, so "1.5" reads as
                        // 1.5 regardless of the machine's culture.
                        return double.Parse(settingsData.Value, CultureInfo.InvariantCulture.NumberFormat);
                    // Reached when the stored integer matches no handled DataType member.
                    default:
                        throw new ArgumentException(key + ": Invalid data type");
                }
            }

            set
            {
                // A null value matches none of the type tests and ends in the Unsupported type
                // exception; a boxed long, float or decimal does too, since only the exact types
                // listed are accepted. The boolean result of SetValue is discarded, so a failed
                // write is silent here.
                if (value is string)
                    SetValue(key, DataType.String, (string)value);
                else if (value is bool)
                    SetValue(key, DataType.Boolean, Convert.ToBoolean(value) ? "true" : "false");
                else if (value is DateTime)
                    SetValue(key, DataType.DateTime, Convert.ToDateTime(value).Ticks.ToString(CultureInfo.InvariantCulture));
                else if (value is int)
                    SetValue(key, DataType.Integer, Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture));
                else if (value is double)
                    SetValue(key, DataType.Double, Convert.ToDouble(value).ToString(CultureInfo.InvariantCulture));
                else
                    throw new ArgumentException(key + ": Unsupported type");
            }
        }

        /// <summary>
        /// Each typed getter follows the same pattern: it throws ArgumentException for a missing
        /// key or for a tag that differs from the requested type, with no conversion between types.
        /// </summary>
        internal string GetStringValue(string key)
        {
            try
            {
                SettingsData settingsData = GetEntireTable(key);
                if(settingsData == null)
                    throw new ArgumentException(key + " is unavailable.");

                if (settingsData.DataType != DataType.String)
                    throw new ArgumentException(key + ": Wrong data type");
                
                return settingsData.Value;

            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("SQL Exception:" + ex.Message + "\n" + ex.StackTrace);
                return null;
            }
        }

        internal int GetIntegerValue(string key)
        {
            try
            {
                SettingsData settingsData = GetEntireTable(key);
                if (settingsData == null)
                    throw new ArgumentException(key + " is unavailable.");

                if (settingsData.DataType != DataType.Integer)
                    throw new ArgumentException(key + ": Wrong data type");
                
                return int.Parse(settingsData.Value);
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("SQL Exception:" + ex.Message + "\n" + ex.StackTrace);
                return 0;
            }
        }

        internal DateTime GetDateValue(string key)
        {
            try
            {
                SettingsData settingsData = GetEntireTable(key);
                if (settingsData == null)
                    throw new ArgumentException(key + " is unavailable.");

                if (settingsData.DataType != DataType.DateTime)
                    throw new ArgumentException(key + ": Wrong data type");
                
                // Rebuilds the value from the stored tick count, as in the indexer getter.
                return new DateTime(long.Parse(settingsData.Value));
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("SQL Exception:" + ex.Message + "\n" + ex.StackTrace);
                return default(DateTime);
            }
        }

        internal bool GetBooleanValue(string key)
        {
            try
            {
                SettingsData settingsData = GetEntireTable(key);
                if (settingsData == null)
                    throw new ArgumentException(key + " is unavailable.");

                if (settingsData.DataType != DataType.Boolean)
                    throw new ArgumentException(key + ": Wrong data type");
                
                // Only the exact text "true" yields true.
                return settingsData.Value.Equals("true");
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("SQL Exception:" + ex.Message + "\n" + ex.StackTrace);
                return false;
            }
        }

        internal double GetDoubleValue(string key)
        {
            try
            {
                SettingsData settingsData = GetEntireTable(key);
                if (settingsData == null)
                    throw new ArgumentException(key + " is unavailable.");

                if (settingsData.DataType != DataType.Double)
                    throw new ArgumentException(key + ": Wrong data type");


                return double.Parse(settingsData.Value, CultureInfo.InvariantCulture.NumberFormat);
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("SQL Exception:" + ex.Message + "\n" + ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// Returns true only when exactly one row was deleted; an absent key returns false without
        /// issuing a DELETE, and a SQLite error is logged and returns false.
        /// </summary>
        internal bool DeleteValue(string key)
        {
            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(filePath))
                {
                    using (SQLiteCommand sql_cmd = new SQLiteCommand(conn))
                    {
                        // IsKeyAvailable runs its SELECT on a separate connection from Storage
                        // while this one is held.
                        if (IsKeyAvailable(key))
                        {
                            sql_cmd.CommandText = string.Format(CultureInfo.InvariantCulture,
                                                                "DELETE FROM {0} WHERE {1} = @key", tableName,
                                                                keyColumn);
                            Storage.SetStringTypeCommandParameters(sql_cmd, "@key", key);
                            return sql_cmd.ExecuteNonQuery() == 1;
                        }
                        return false;
                    }
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("SQL Exception:" + ex.Message + "\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Upsert in two steps: a SELECT via IsKeyAvailable decides between INSERT and UPDATE, and
        /// both bind the same three parameters. Returns true when exactly one row changed, and
        /// false otherwise or on a logged SQLite error.
        /// </summary>
        bool SetValue(string key, DataType dataType, string value)
        {
            try
            {
                using (SQLiteConnection conn = Storage.GetConnection(filePath))
                {
                    using (SQLiteCommand sql_cmd = new SQLiteCommand(conn))
                    {
                        if (!IsKeyAvailable(key))
                        {
                            sql_cmd.CommandText = string.Format(CultureInfo.InvariantCulture,
                                                                "INSERT INTO {0}({1}, {2}, {3}) VALUES(@key, @type, @value)", tableName
                                           , keyColumn, dataTypeColumn, valueColumn);
                            Storage.SetStringTypeCommandParameters(sql_cmd, "@key", key);
                            Storage.SetIntTypeCommandParameters(sql_cmd, "@type", (int)dataType);
                            Storage.SetStringTypeCommandParameters(sql_cmd, "@value", value);
                        }
                        else
                        {
                            // The type is rewritten along with the value, so a key can change
                            // type, for example from Integer to String, and later typed reads must
                            // match the new tag.
                            sql_cmd.CommandText = string.Format(CultureInfo.InvariantCulture,
                                                                "UPDATE {0} SET {1} = @type, {2} = @value WHERE {3} = @key", tableName
                                                                , dataTypeColumn, valueColumn
                                                                , keyColumn);
                            Storage.SetStringTypeCommandParameters(sql_cmd, "@key", key);
                            Storage.SetIntTypeCommandParameters(sql_cmd, "@type", (int)dataType);
                            Storage.SetStringTypeCommandParameters(sql_cmd, "@value", value);
                        }

                        return sql_cmd.ExecuteNonQuery() == 1;
                    }
                }
            }
            catch (SQLiteException ex)
            {
                DeveloperLog.LogError("SQL Exception:" + ex.Message + "\n" + ex.StackTrace);
                return false;
            }
        }


        /// <summary>
        /// The public overloads encode the value as text the getters can parse back, log any
        /// exception instead of throwing, and drop the success flag, so callers get no signal that
        /// a write failed.
        /// </summary>
        internal void SetValue(string key, string value)
        {
            try
            {
                SetValue(key, DataType.String, value);
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception:" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        internal void SetValue(string key, int value)
        {
            try
            {
                SetValue(key, DataType.Integer, value.ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception:" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        internal void SetValue(string key, bool value)
        {
            try
            {
                // Stored as lowercase "true" or "false", the exact forms the readers compare
                // against.
                SetValue(key, DataType.Boolean, value == true ? "true" : "false");
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception:" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        internal void SetValue(string key, DateTime value)
        {
            try
            {
                // Only Ticks is stored; the Kind is dropped, so a Utc value reads back as
                // Unspecified.
                SetValue(key, DataType.DateTime, value.Ticks.ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception:" + ex.Message + "\n" + ex.StackTrace);
            }
        }

        internal void SetValue(string key, double value)
        {
            try
            {
                // The invariant culture writes a period as the decimal separator, so 1.5 becomes
                // "1.5", which the invariant parse in the readers expects.
                SetValue(key, DataType.Double, value.ToString(CultureInfo.InvariantCulture));
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError("Exception:" + ex.Message + "\n" + ex.StackTrace);
            }
        }

    }
}
