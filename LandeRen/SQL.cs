/*
 * Reads and writes a SQL Server database through CurrentData.SQLConnectionString: analysis rows
 * for files and command lines, machine token balances, signer flags, product hash checks, ruleset
 * names and trial rows. Every method opens and disposes its own connection, so nothing is held
 * open between calls. Model results live in the SiriusModelResults column as a JSON array of
 * one-entry-per-model objects: the Get...ModelResults readers turn that array into (model, result)
 * tuples, and the AddOrUpdate... writers read it, merge new tuples in and write it back. The only
 * shared in-memory state is the signer cache that IsDigitalSignatureVoodooVerified fills. Each
 * method catches database errors and reports them through an empty list, nulls, false, -1, a
 * sentinel date or an error message.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Newtonsoft.Json;

namespace CyberLock
{
    internal static partial class SQL
    {
        /// <summary>
        /// Process-wide cache from signer text to the value IsDigitalSignatureVoodooVerified
        /// returned for it. It is only read with TryGetValue and written with TryAdd, so an entry,
        /// once added, is never replaced or removed. ConcurrentDictionary lets parallel callers use
        /// it without a lock.
        /// </summary>
        private static readonly ConcurrentDictionary<string, int> voodooVerifiedSigners = new ConcurrentDictionary<string, int>();
        /// <summary>
        /// Returns the (model, result) pairs stored on the newest row for this hash and size pair.
        /// Item1 is the value under the Strings.ModelColumn key and Item2 the value under the
        /// Strings.ResultInt key, in stored order. It returns an empty list when no row matches,
        /// when the column is NULL, or when an SqlException occurs.
        /// </summary>
        internal static List<Tuple<int, int>> GetAllModelResults(string tableName, string fileHash, long fileSize)
        {
            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();
                    // When several rows share the hash and size, TOP 1 with ORDER BY Id DESC keeps
                    // only the one with the highest Id.
                    string query = $"SELECT Top 1 SiriusModelResults FROM {tableName} WITH (NOLOCK) WHERE FileHash = @FileHash AND FileSize = @FileSize ORDER BY Id DESC";
                    using (var command = new SqlCommand(query, connection))
                    {
                        // Every query in the class except the two token methods uses the
                        // configured timeout. Those two keep SqlCommand's default.
                        command.CommandTimeout = CurrentData.CommandTimeout;
                        command.Parameters.AddWithValue(Strings.AtFileHash, fileHash);
                        command.Parameters.AddWithValue(Strings.AtFileSize, fileSize);
                        using (var reader = command.ExecuteReader())
                        {
                            // A matched row whose SiriusModelResults is NULL is answered the same
                            // way as no row at all.
                            if (reader.Read() && !reader.IsDBNull(0))
                            {
                                var modelScoresJson = reader.GetString(0);
                                // Each array element becomes one dictionary. For example, an
                                // element whose model key holds 2 and whose result key holds 1
                                // becomes Tuple(2, 1).
                                var modelScores = JsonConvert.DeserializeObject<List<Dictionary<string, int>>>(modelScoresJson)
                                        .Select(x => Tuple.Create(x[Strings.ModelColumn], x[Strings.ResultInt])).ToList()
                                        ?? new List<Tuple<int, int>>();
                                return modelScores;
                            }
                            else
                            {
                                return new List<Tuple<int, int>>();
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                return new List<Tuple<int, int>>();
            }
        }

        /// <summary>
        /// Same lookup as GetAllModelResults, but keyed on an exact match of the CommandLine text.
        /// Here malformed stored JSON (a JsonException) also yields an empty list instead of
        /// propagating.
        /// </summary>
        internal static List<Tuple<int, int>> GetAllCommandLineModelResults(string tableName, string commandLine)
        {
            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();
                    // The newest row for the command line wins, by highest Id.
                    string query = $"SELECT Top 1 SiriusModelResults FROM {tableName} WITH (NOLOCK) WHERE CommandLine = @CommandLine ORDER BY Id DESC";
                    using (var command = new SqlCommand(query, connection))
                    {
                        command.CommandTimeout = CurrentData.CommandTimeout;
                        command.Parameters.AddWithValue(Strings.AtCommandLine, commandLine);
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read() && !reader.IsDBNull(0))
                            {
                                var modelScoresJson = reader.GetString(0);
                                var modelScores = JsonConvert.DeserializeObject<List<Dictionary<string, int>>>(modelScoresJson)
                                        .Select(x => Tuple.Create(x[Strings.ModelColumn], x[Strings.ResultInt])).ToList()
                                        ?? new List<Tuple<int, int>>();
                                return modelScores;
                            }
                            else
                            {
                                return new List<Tuple<int, int>>();
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                return new List<Tuple<int, int>>();
            }
            catch (JsonException)
            {
                return new List<Tuple<int, int>>();
            }
        }

        /// <summary>
        /// Returns MalwareType, MalwareName and MalwareAnalysis from the newest row for the hash
        /// and size. Each value is null on its own when its column is NULL. All three are null when
        /// no row matches or SQL fails, so a caller cannot tell a missing row from a row of NULLs.
        /// </summary>
        internal static (string malwareType, string malwareName, string malwareAnalysis) GetMalwareDetails(string tableName, string fileHash, long fileSize)
        {
            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();

                    string query = $@"SELECT TOP 1 MalwareType, MalwareName, MalwareAnalysis FROM {tableName} WITH (NOLOCK) WHERE FileHash = @FileHash AND FileSize = @FileSize ORDER BY Id DESC";
                    using (SqlCommand command = new SqlCommand(query, connection))
                    {
                        command.CommandTimeout = CurrentData.CommandTimeout;
                        command.Parameters.AddWithValue(Strings.AtFileHash, fileHash);
                        command.Parameters.AddWithValue(Strings.AtFileSize, fileSize);

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            // Only the first row is read. With TOP 1 there is at most one.
                            if (reader.Read())
                            {
                                var type = !reader.IsDBNull(0) ? reader.GetString(0) : null;
                                var name = !reader.IsDBNull(1) ? reader.GetString(1) : null;
                                var analysis = !reader.IsDBNull(2) ? reader.GetString(2) : null;
                                return (type, name, analysis);
                            }
                            else
                            {
                                return (null, null, null);
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                return (null, null, null);
            }
        }

        /// <summary>
        /// Command-line counterpart of GetMalwareDetails. It matches CommandLine exactly and has
        /// the same null rules and the same newest-by-Id choice.
        /// </summary>
        internal static (string malwareType, string malwareName, string malwareAnalysis) GetCommandLineMalwareDetails(string tableName, string commandLine)
        {
            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();

                    string query = $@"SELECT TOP 1 MalwareType, MalwareName, MalwareAnalysis FROM {tableName} WITH (NOLOCK) WHERE CommandLine = @CommandLine ORDER BY Id DESC";
                    using (SqlCommand command = new SqlCommand(query, connection))
                    {
                        command.CommandTimeout = CurrentData.CommandTimeout;
                        command.Parameters.AddWithValue(Strings.AtCommandLine, commandLine);

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                var type = !reader.IsDBNull(0) ? reader.GetString(0) : null;
                                var name = !reader.IsDBNull(1) ? reader.GetString(1) : null;
                                var analysis = !reader.IsDBNull(2) ? reader.GetString(2) : null;
                                return (type, name, analysis);
                            }
                            else
                            {
                                return (null, null, null);
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                return (null, null, null);
            }
        }

        /// <summary>
        /// Records new model results for a file, keyed by hash and size. It reads the newest row's
        /// stored results, then inserts a full new row when none exists, or rewrites the results
        /// and malware columns when one does. It returns false without writing when every incoming
        /// model id is already stored, and false on SQL or JSON errors. Otherwise it returns true
        /// when at least one row was affected. siriusLLMResult must not be null, since it is
        /// enumerated before any check.
        /// </summary>
        internal static bool AddOrUpdateSiriusAnalysis(int trustedFile, int? safeFile, int instructionType, string fileName, string filePath, string fileHash, string filePublisher, long fileSize, int? smartScreenResult, string user, int userManuallyAllowed, int userFalsePositive, int? manualVerdict, DateTime? manualVerdictDate, string malwareAnalyst, List<Tuple<int, int>> siriusLLMResult, int? thumbsUp, int? thumbsDown, object malwareType, object malwareName, string analysisReport)
        {
            var tableName = CurrentData.SiriusAnalysisTableName;
            var selectquery = $"SELECT TOP 1 SiriusModelResults FROM {tableName} WITH (NOLOCK) WHERE FileHash = @FileHash AND FileSize = @FileSize ORDER BY Id DESC";
            string existingModelScores = null;
            // recordFound separates "no row" (insert) from "row whose results are NULL". In the
            // second case the update runs with only the new results.
            bool recordFound = false;
            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();

                    using (SqlCommand command = new SqlCommand(selectquery, connection))
                    {
                        command.CommandTimeout = CurrentData.CommandTimeout;
                        command.Parameters.AddWithValue(Strings.AtFileHash, fileHash);
                        command.Parameters.AddWithValue(Strings.AtFileSize, fileSize);
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            // The select and the later write share one connection. The reader is
                            // disposed before the write command runs on that connection.
                            if (reader.Read())
                            {
                                recordFound = true;
                                if (!reader.IsDBNull(0))
                                {
                                    existingModelScores = reader.GetString(0);
                                }
                            }
                        }
                    }

                    // Anonymous objects with members m and r serialize as {"m":…,"r":…}. The
                    // readers look entries up by Strings.ModelColumn and Strings.ResultInt, so
                    // those keys must equal these member names for stored results to read back.
                    var results = siriusLLMResult.Select(x => new { m = x.Item1, r = x.Item2 }).ToList();
                    if (recordFound && existingModelScores != null)
                    {
                        var existingScores = JsonConvert.DeserializeObject<List<Dictionary<string, int>>>(existingModelScores);
                        var existingModels = existingScores.Select(x => x[Strings.ModelColumn]).ToList();
                        // Skip rule, applied only when stored results exist. Example: stored
                        // models {1, 2} and incoming {2} returns false; incoming {2, 3} goes on to
                        // write. An empty siriusLLMResult makes All true, so it also returns false
                        // here.
                        if (siriusLLMResult.Select(x => x.Item1).ToList().All(m => existingModels.Contains(m)))
                        {
                            return false;
                        }

                        // Incoming entries come first, then every stored entry unchanged. Example:
                        // stored [(1,5)] and incoming [(1,7),(3,2)] become [(1,7),(3,2),(1,5)].
                        // GetAllModelResults returns all three.
                        results.AddRange(existingScores.Select(x => new { m = x[Strings.ModelColumn], r = x[Strings.ResultInt] }));
                    }

                    var updatedModelScores = JsonConvert.SerializeObject(results);

                    if (!recordFound)
                    {
                        // Only the insert path writes the metadata, verdict and feedback columns.
                        // Nullable numbers and the date become DBNull when unset. Null or empty
                        // fileName, filePath, filePublisher and user are stored as empty strings,
                        // while malwareAnalyst and the malware values stay NULL.
                        var insertQuery = $"INSERT INTO {tableName} (TrustedFile, SafeFile, InstructionType, FileName, FilePath, FileHash, FilePublisher, FileSize, SmartScreenResult, [User], UserManuallyAllowed, UserFalsePositive, ManualVerdict, ManualVerdictDate, MalwareAnalyst, SiriusModelResults, ThumbsUp, ThumbsDown, MalwareType, MalwareName, MalwareAnalysis) " +
                        "VALUES (@TrustedFile, @SafeFile, @InstructionType, @FileName, @FilePath, @FileHash, @FilePublisher, @FileSize, @SmartScreenResult, @User, @UserManuallyAllowed, @UserFalsePositive, @ManualVerdict, @ManualVerdictDate, @MalwareAnalyst, @SiriusModelResults, @ThumbsUp, @ThumbsDown, @MalwareType, @MalwareName, @MalwareAnalysis)";

                        using (SqlCommand command = new SqlCommand(insertQuery, connection))
                        {
                            command.CommandTimeout = CurrentData.CommandTimeout;
                            command.Parameters.AddWithValue(Strings.AtTrustedFile, trustedFile);
                            command.Parameters.AddWithValue(Strings.AtSafeFile, safeFile.HasValue ? (object)safeFile.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtInstructionType, instructionType);
                            command.Parameters.AddWithValue(Strings.AtFileName, string.IsNullOrEmpty(fileName) ? string.Empty : fileName);
                            command.Parameters.AddWithValue(Strings.AtFilePath, string.IsNullOrEmpty(filePath) ? string.Empty : filePath);
                            command.Parameters.AddWithValue(Strings.AtFileHash, fileHash);
                            command.Parameters.AddWithValue(Strings.AtFilePublisher, string.IsNullOrEmpty(filePublisher) ? string.Empty : filePublisher);
                            command.Parameters.AddWithValue(Strings.AtFileSize, fileSize);
                            command.Parameters.AddWithValue(Strings.AtSmartScreenResult, smartScreenResult.HasValue ? (object)smartScreenResult.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtUser, string.IsNullOrEmpty(user) ? string.Empty : user);
                            command.Parameters.AddWithValue(Strings.AtUserManuallyAllowed, userManuallyAllowed);
                            command.Parameters.AddWithValue(Strings.AtUserFalsePositive, userFalsePositive);
                            command.Parameters.AddWithValue(Strings.AtManualVerdict, manualVerdict.HasValue ? (object)manualVerdict.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtManualVerdictDate, manualVerdictDate.HasValue ? (object)manualVerdictDate.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareAnalyst, (object)malwareAnalyst ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtSiriusModelResults, (object)updatedModelScores ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtThumbsUp, thumbsUp.HasValue ? (object)thumbsUp.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtThumbsDown, thumbsDown.HasValue ? (object)thumbsDown.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareType, (object)malwareType ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareName, (object)malwareName ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareAnalysis, (object)analysisReport ?? DBNull.Value);
                            return command.ExecuteNonQuery() > 0;
                        }
                    }
                    else
                    {
                        // The update changes only the results and the three malware columns; the
                        // other arguments are not used on this path. Its WHERE has no TOP, so
                        // every row with this hash and size receives the merged list built from
                        // the newest one.
                        var updateQuery = $"UPDATE {tableName} SET SiriusModelResults = @SiriusModelResults, MalwareType = @MalwareType, MalwareName = @MalwareName, MalwareAnalysis = @MalwareAnalysis WHERE FileHash = @FileHash AND FileSize = @FileSize";
                        using (SqlCommand command = new SqlCommand(updateQuery, connection))
                        {
                            command.CommandTimeout = CurrentData.CommandTimeout;
                            command.Parameters.AddWithValue(Strings.AtFileHash, fileHash);
                            command.Parameters.AddWithValue(Strings.AtFileSize, fileSize);
                            command.Parameters.AddWithValue(Strings.AtSiriusModelResults, (object)updatedModelScores ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareType, (object)malwareType ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareName, (object)malwareName ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareAnalysis, (object)analysisReport ?? DBNull.Value);
                            return command.ExecuteNonQuery() > 0;
                        }
                    }
                }
            }
            catch (SqlException)
            {
                return false;
            }
            catch (JsonException)
            {
                return false;
            }
        }

        /// <summary>
        /// Command-line counterpart of AddOrUpdateSiriusAnalysis, keyed on an exact CommandLine
        /// match. It follows the same steps: read the newest stored results, return false when
        /// every incoming model is already present, merge new entries ahead of stored ones, then
        /// insert or update. It returns false on SQL or JSON errors, and true when a row was
        /// affected.
        /// </summary>
        internal static bool AddOrUpdateSiriusCommandLine(bool action, bool approved, string commandLine, string arguments, string processPath, string parentProcessPath, int? userManuallyAllowed, int? userFalsePositive, int? totalBlocks, int? manualVerdict, DateTime? manualVerdictDate, string malwareAnalyst, List<Tuple<int, int>> siriusLLMResult, int? thumbsUp, int? thumbsDown, object malwareType, object malwareName, string analysisReport)
        {
            var tableName = CurrentData.SiriusCommandLinesTableName;
            var selectQuery = $"SELECT TOP 1 SiriusModelResults FROM {tableName} WITH (NOLOCK) WHERE CommandLine = @CommandLine ORDER BY Id DESC";
            string existingModelScores = null;
            bool recordFound = false;

            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();
                    using (SqlCommand command = new SqlCommand(selectQuery, connection))
                    {
                        command.CommandTimeout = CurrentData.CommandTimeout;
                        command.Parameters.AddWithValue(Strings.AtCommandLine, commandLine);
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                recordFound = true;
                                if (!reader.IsDBNull(0))
                                {
                                    existingModelScores = reader.GetString(0);
                                }
                            }
                        }
                    }

                    // The same m/r member names as in the file path, so both tables hold the same
                    // JSON shape.
                    var results = siriusLLMResult.Select(x => new { m = x.Item1, r = x.Item2 }).ToList();
                    if (recordFound && existingModelScores != null)
                    {
                        var existingScores = JsonConvert.DeserializeObject<List<Dictionary<string, int>>>(existingModelScores);
                        var existingModels = existingScores.Select(x => x[Strings.ModelColumn]).ToList();
                        // Example: stored models {4} and incoming {4} returns false with no write.
                        // Incoming {4, 6} writes [(4,…),(6,…),(4,…)].
                        if (siriusLLMResult.Select(x => x.Item1).ToList().All(m => existingModels.Contains(m)))
                        {
                            return false;
                        }
                        results.AddRange(existingScores.Select(x => new { m = x[Strings.ModelColumn], r = x[Strings.ResultInt] }));
                    }

                    var updatedModelScores = JsonConvert.SerializeObject(results);

                    if (!recordFound)
                    {
                        // Unlike the file insert, processPath and parentProcessPath stay NULL when
                        // null rather than becoming empty strings. The counters
                        // userManuallyAllowed, userFalsePositive and totalBlocks may also be NULL.
                        // A null or empty commandLine is stored as an empty string.
                        var insertQuery = $"INSERT INTO {tableName} (Action, Approved, CommandLine, Arguments, ProcessPath, ParentProcessPath, UserManuallyAllowed, UserFalsePositive, TotalBlocks, ManualVerdict, ManualVerdictDate, MalwareAnalyst, SiriusModelResults, ThumbsUp, ThumbsDown, MalwareType, MalwareName, MalwareAnalysis) " +
                                          "VALUES (@Action, @Approved, @CommandLine, @Arguments, @ProcessPath, @ParentProcessPath, @UserManuallyAllowed, @UserFalsePositive, @TotalBlocks, @ManualVerdict, @ManualVerdictDate, @MalwareAnalyst, @SiriusModelResults, @ThumbsUp, @ThumbsDown, @MalwareType, @MalwareName, @MalwareAnalysis)";
                        using (SqlCommand command = new SqlCommand(insertQuery, connection))
                        {
                            command.CommandTimeout = CurrentData.CommandTimeout;
                            command.Parameters.AddWithValue(Strings.AtAction, action);
                            command.Parameters.AddWithValue(Strings.AtApproved, approved);
                            command.Parameters.AddWithValue(Strings.AtCommandLine, string.IsNullOrEmpty(commandLine) ? string.Empty : commandLine);
                            command.Parameters.AddWithValue(Strings.AtArguments, string.IsNullOrEmpty(arguments) ? string.Empty : arguments);
                            command.Parameters.AddWithValue(Strings.AtProcessPath, (object)processPath ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtParentProcessPath, (object)parentProcessPath ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtUserManuallyAllowed, userManuallyAllowed.HasValue ? (object)userManuallyAllowed.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtUserFalsePositive, userFalsePositive.HasValue ? (object)userFalsePositive.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtTotalBlocks, totalBlocks.HasValue ? (object)totalBlocks.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtManualVerdict, manualVerdict.HasValue ? (object)manualVerdict.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtManualVerdictDate, manualVerdictDate.HasValue ? (object)manualVerdictDate.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareAnalyst, (object)malwareAnalyst ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtSiriusModelResults, (object)updatedModelScores ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtThumbsUp, thumbsUp.HasValue ? (object)thumbsUp.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtThumbsDown, thumbsDown.HasValue ? (object)thumbsDown.Value : DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareType, malwareType ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareName, malwareName ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareAnalysis, (object)analysisReport ?? DBNull.Value);
                            return command.ExecuteNonQuery() > 0;
                        }
                    }
                    else
                    {
                        // Rewrites the results and malware columns of every row whose CommandLine
                        // matches, not only the newest one.
                        var updateQuery = $"UPDATE {tableName} SET SiriusModelResults = @SiriusModelResults, MalwareType = @MalwareType, MalwareName = @MalwareName, MalwareAnalysis = @MalwareAnalysis WHERE CommandLine = @CommandLine";
                        using (SqlCommand command = new SqlCommand(updateQuery, connection))
                        {
                            command.CommandTimeout = CurrentData.CommandTimeout;
                            command.Parameters.AddWithValue(Strings.AtCommandLine, commandLine);
                            command.Parameters.AddWithValue(Strings.AtSiriusModelResults, (object)updatedModelScores ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareType, malwareType ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareName, malwareName ?? DBNull.Value);
                            command.Parameters.AddWithValue(Strings.AtMalwareAnalysis, (object)analysisReport ?? DBNull.Value);
                            return command.ExecuteNonQuery() > 0;
                        }
                    }
                }
            }
            catch (SqlException)
            {
                return false;
            }
            catch (JsonException)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the ThumbsUp and ThumbsDown counters from the first row returned for this hash and
        /// size; this query has no TOP or ORDER BY. A NULL counter comes back as null. No row or an
        /// SqlException gives (null, null).
        /// </summary>
        internal static Tuple<int?, int?> GetThumbs(string tableName, string fileHash, long fileSize)
        {
            string selectQuery = $@"SELECT ThumbsUp, ThumbsDown FROM {tableName} WITH (NOLOCK) WHERE FileHash = @FileHash AND FileSize = @FileSize";
            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();
                    using (var command = new SqlCommand(selectQuery, connection))
                    {
                        command.CommandTimeout = CurrentData.CommandTimeout;
                        command.Parameters.AddWithValue(Strings.AtFileHash, fileHash);
                        command.Parameters.AddWithValue(Strings.AtFileSize, fileSize);
                        using (var reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // Each counter is read on its own, so a row with ThumbsUp 3 and
                                // ThumbsDown NULL gives (3, null).
                                int? thumbsUp = null;
                                int? thumbsDown = null;
                                if (!reader.IsDBNull(0))
                                {
                                    thumbsUp = reader.GetInt32(0);
                                }
                                if (!reader.IsDBNull(1))
                                {
                                    thumbsDown = reader.GetInt32(1);
                                }

                                return Tuple.Create(thumbsUp, thumbsDown);
                            }
                            else
                            {
                                return Tuple.Create<int?, int?>(null, null);
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                return Tuple.Create<int?, int?>(null, null);
            }
        }

        /// <summary>
        /// Adds one to either the up or the down counter on every row matching the hash and size.
        /// It then reads both counters back on the same connection, so the result reflects the
        /// increment. It returns (null, null) when no row matched, when the read finds nothing, or
        /// on SQL failure.
        /// </summary>
        internal static Tuple<int?, int?> UpdateThumbs(string tableName, string fileHash, long fileSize, bool isThumbsUp)
        {
            // isThumbsUp picks the column name, which goes into the text through string.Format
            // because a column name cannot be a parameter. {1} appears twice, so the same column
            // is read and written. ISNULL makes a NULL counter count as 0. Example: ThumbsUp NULL
            // and ThumbsDown 4, with isThumbsUp true, stores ThumbsUp 1 and returns (1, 4).
            string updateQuery = string.Format(@"UPDATE {0} SET {1} = ISNULL({1}, 0) + 1 WHERE FileHash = @FileHash AND FileSize = @FileSize;", tableName, isThumbsUp ? "ThumbsUp" : "ThumbsDown");

            string selectQuery = $@"SELECT ThumbsUp, ThumbsDown FROM {tableName} WITH (NOLOCK) WHERE FileHash = @FileHash AND FileSize = @FileSize";

            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();
                    using (var updateCommand = new SqlCommand(updateQuery, connection))
                    {
                        updateCommand.CommandTimeout = CurrentData.CommandTimeout;
                        updateCommand.Parameters.AddWithValue(Strings.AtFileHash, fileHash);
                        updateCommand.Parameters.AddWithValue(Strings.AtFileSize, fileSize);
                        // Zero affected rows means there is no record for this file, so the
                        // read-back is skipped.
                        if (updateCommand.ExecuteNonQuery() == 0)
                        {
                            return Tuple.Create<int?, int?>(null, null);
                        }
                    }

                    using (var selectCommand = new SqlCommand(selectQuery, connection))
                    {
                        selectCommand.CommandTimeout = CurrentData.CommandTimeout;
                        selectCommand.Parameters.AddWithValue(Strings.AtFileHash, fileHash);
                        selectCommand.Parameters.AddWithValue(Strings.AtFileSize, fileSize);
                        using (var reader = selectCommand.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                int? thumbsUp = null;
                                int? thumbsDown = null;
                                if (!reader.IsDBNull(0))
                                {
                                    thumbsUp = reader.GetInt32(0);
                                }
                                if (!reader.IsDBNull(1))
                                {
                                    thumbsDown = reader.GetInt32(1);
                                }

                                return Tuple.Create(thumbsUp, thumbsDown);
                            }
                            else
                            {
                                return Tuple.Create<int?, int?>(null, null);
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                return Tuple.Create<int?, int?>(null, null);
            }
        }

        /// <summary>
        /// Looks up a machine's token balance in the Machines table. It returns true with
        /// currentTokens set only when the row exists and its Active flag is true. Otherwise it
        /// returns false with errorMessage set and currentTokens left at 0. Any exception, not only
        /// SqlException, becomes a message instead of propagating.
        /// </summary>
        internal static bool GetCurrentTokens(Guid machineId, out int currentTokens, out string errorMessage)
        {
            currentTokens = 0;
            errorMessage = string.Empty;

            // An empty Guid is rejected before a connection is opened.
            if (machineId == Guid.Empty)
            {
                errorMessage = Strings.SQLTokenEmptyMachine;
                return false;
            }

            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();
                    string selectQuery = "SELECT Tokens, Active FROM Machines WITH (NOLOCK) WHERE id = @MachineId";
                    using (var selectCommand = new SqlCommand(selectQuery, connection))
                    {
                        selectCommand.Parameters.AddWithValue(Strings.AtMachineId, machineId);
                        using (SqlDataReader reader = selectCommand.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                // Active is checked before Tokens is read, so a deactivated
                                // machine reports the deactivation message and never a balance.
                                // Columns are located by name through GetOrdinal, not by position.
                                bool IsActive = reader.GetBoolean(reader.GetOrdinal(Strings.Active));
                                if (!IsActive)
                                {
                                    errorMessage = string.Format(Strings.SQLMachineDeactivated, machineId);
                                    return false;
                                }
                                currentTokens = reader.GetInt32(reader.GetOrdinal(Strings.Tokens));
                                return true;
                            }

                            // Reached only when no Machines row has this id.
                            errorMessage = string.Format(Strings.SQLInvalidMachine, machineId);
                            return false;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                // The message is built from the server's text and its error number.
                errorMessage = string.Format(Strings.SQLTokenRetrievalError, ex.Message, ex.Number);
                return false;
            }
            catch (Exception ex)
            {
                errorMessage = Strings.SQLTokenUnexpectedError + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Subtracts tokensToDeduct from both Tokens and TotalTokens of one machine, and returns
        /// the new Tokens value in currentTokens. It first checks the balance with a select, then
        /// updates on the same connection. Any failure returns false with errorMessage set and
        /// currentTokens at 0; this method does not look at the Active flag.
        /// </summary>
        internal static bool DeductTokens(Guid machineId, int tokensToDeduct, out int currentTokens, out string errorMessage)
        {
            currentTokens = 0;
            errorMessage = string.Empty;

            if (machineId == Guid.Empty)
            {
                errorMessage = Strings.SqlEmptyMachineID;
                return false;
            }

            // Zero or negative amounts are refused up front, so the update can only lower the
            // balance.
            if (tokensToDeduct <= 0)
            {
                errorMessage = Strings.SqlTokenPositive;
                return false;
            }

            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();
                    string selectQuery = "SELECT Tokens FROM Machines WITH (NOLOCK) WHERE id = @MachineId";
                    using (var selectCommand = new SqlCommand(selectQuery, connection))
                    {
                        selectCommand.Parameters.AddWithValue(Strings.AtMachineId, machineId);
                        // ExecuteScalar returns null when no row matches, which is answered as an
                        // unknown machine.
                        object currentTokensObj = selectCommand.ExecuteScalar();
                        if (currentTokensObj == null)
                        {
                            errorMessage = Strings.SqlMachineNotFound;
                            return false;
                        }
                        else
                        {
                            int existingTokens = Convert.ToInt32(currentTokensObj);
                            // Example: with 10 tokens, deducting 4 passes; deducting 11 fails with
                            // a message formatted from 10 and 11.
                            if (existingTokens < tokensToDeduct)
                            {
                                errorMessage = string.Format(Strings.SqlInsufficientTokens, existingTokens, tokensToDeduct);
                                return false;
                            }
                        }
                    }

                    // OUTPUT INSERTED.Tokens makes the update itself return the new balance as its
                    // scalar result, so no second read is needed. Example: Tokens 10 and
                    // TotalTokens 50, deducting 4, stores 6 and 46, and currentTokens becomes 6.
                    string updateQuery = "UPDATE Machines SET Tokens = Tokens - @Tokens,TotalTokens = TotalTokens - @Tokens OUTPUT INSERTED.Tokens WHERE id = @MachineId";
                    using (var updateCommand = new SqlCommand(updateQuery, connection))
                    {
                        updateCommand.Parameters.AddWithValue(Strings.AtMachineId, machineId);
                        updateCommand.Parameters.AddWithValue(Strings.AtTokens, tokensToDeduct);
                        currentTokens = (int)updateCommand.ExecuteScalar();
                        return true;
                    }
                }
            }
            catch (SqlException ex)
            {
                // Error number 547 selects Strings.SqlConstraintTokenError. Any other SQL error
                // gets Strings.SqlPositiveConstraintError followed by the server message.
                if (ex.Number == 547)
                {
                    errorMessage = Strings.SqlConstraintTokenError;
                }
                else
                {
                    errorMessage = Strings.SqlPositiveConstraintError + ex.Message;
                }
                return false;
            }
            catch (Exception ex)
            {
                errorMessage = Strings.SqlUnexpectedTokenError + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the integer stored for a signer in the verified-signers table, checking the
        /// cache before the database. A signer with no row yields 0, and that 0 is cached too. Any
        /// exception is logged and returns -1, which is not cached, so the next call queries again.
        /// A null signer makes TryGetValue throw, which lands in the catch and gives -1.
        /// </summary>
        internal static int IsDigitalSignatureVoodooVerified(string signer)
        {
            int isvoodoo = 0;
            try
            {
                if (voodooVerifiedSigners.TryGetValue(signer, out int cachedStatus))
                {
                    isvoodoo = cachedStatus;
                }
                else
                {
                    // The query text is joined from Strings.SQLSelectStar, the table name and
                    // Strings.SQLWhereSignerEquals. The signer itself goes in as a parameter.
                    using (SqlConnection anConnection = new SqlConnection(CurrentData.SQLConnectionString))
                    using (SqlCommand aCommand = new SqlCommand(Strings.SQLSelectStar + CurrentData.SignersVerifiedTableName + Strings.SQLWhereSignerEquals, anConnection))
                    {
                        aCommand.Parameters.AddWithValue(Strings.AtSigner, signer);
                        aCommand.CommandTimeout = CurrentData.CommandTimeout;
                        anConnection.Open();
                        using (SqlDataReader aReader = aCommand.ExecuteReader())
                        {
                            if (aReader.HasRows)
                            {
                                while (aReader.Read())
                                {
                                    // The value is read from column index 1, so the table's second
                                    // column must hold an int. When several rows match, the last
                                    // one read wins.
                                    isvoodoo = aReader.GetInt32(1);
                                }
                            }
                        }
                    }
                    // If another thread cached this signer first, TryAdd keeps that value, but
                    // this call still returns the value it just read.
                    voodooVerifiedSigners.TryAdd(signer, isvoodoo);
                }
            }
            catch (Exception ex)
            {
                DeveloperLog.LogError(Strings.LogIsVoodooverifiedError + ex.Message + Strings.LogIsVoodooVerifiedErrorDetails + ex.StackTrace);
                return -1;
            }
            return isvoodoo;
        }

        /// <summary>
        /// True when at least one row in the products table matches the product type, version,
        /// installer type and file hash all exactly. False when none matches or on SQL failure.
        /// </summary>
        internal static bool IsValidQuadaTecFile(string productType, string productVersion, string installerType, string fileHash)
        {
            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();
                    string query = $"SELECT COUNT(1) FROM {CurrentData.QuadaTecProductsTableName} WITH (NOLOCK) WHERE ProductType = @ProductType AND ProductVersion = @ProductVersion AND InstallerType = @InstallerType AND FileHash = @FileHash";
                    using (var command = new SqlCommand(query, connection))
                    {
                        command.CommandTimeout = CurrentData.CommandTimeout;
                        command.Parameters.AddWithValue(Strings.AtProductType, productType);
                        command.Parameters.AddWithValue(Strings.AtProductVersion, productVersion);
                        command.Parameters.AddWithValue(Strings.AtInstallerType, installerType);
                        command.Parameters.AddWithValue(Strings.AtFileHash, fileHash);
                        // COUNT(1) always yields one row, so the scalar is a number and any count
                        // above zero means valid.
                        return Convert.ToInt32(command.ExecuteScalar()) > 0;
                    }
                }
            }
            catch (SqlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Lists each distinct non-NULL Ruleset value in the rules table, in whatever order the
        /// server returns them. There is no ORDER BY.
        /// </summary>
        internal static List<string> GetCommunityRulesetsFromElneNorSQLDatabase()
        {
            var rulesets = new List<string>();
            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();
                    string query = $"SELECT DISTINCT Ruleset FROM {CurrentData.RulesTableName} WITH (NOLOCK)";
                    using (var command = new SqlCommand(query, connection))
                    {
                        command.CommandTimeout = CurrentData.CommandTimeout;
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // DISTINCT can return NULL as one of its values; that value is
                                // skipped here.
                                if (!reader.IsDBNull(0))
                                {
                                    rulesets.Add(reader.GetString(0));
                                }
                            }
                        }
                    }
                }
            }
            catch (SqlException)
            {
                // On SQL failure a fresh empty list is returned, discarding any names already
                // read.
                return new List<string>();
            }
            return rulesets;
        }

        // Trial of this machine: its expiry date; 1900-01-01 when the server holds none, 1900-01-03 when it is inactive.
        // Any error (no server) answers DateTime.MinValue, which the callers treat as an expired trial.
        internal static DateTime CheckTrial(string machineName, string guid)
        {
            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();
                    // Both MachineName and GUID must match, and the row with the highest Id
                    // decides. A null argument is sent as DBNull.
                    string query = $"SELECT TOP 1 ExpirationDate, Active FROM {CurrentData.TrialTableName} WITH (NOLOCK) WHERE MachineName = @MachineName AND GUID = @GUID ORDER BY Id DESC";
                    using (var command = new SqlCommand(query, connection))
                    {
                        command.CommandTimeout = CurrentData.CommandTimeout;
                        command.Parameters.AddWithValue(Strings.AtMachineName, (object)machineName ?? DBNull.Value);
                        command.Parameters.AddWithValue(Strings.AtGUID, (object)guid ?? DBNull.Value);
                        using (var reader = command.ExecuteReader())
                        {
                            if (!reader.Read())
                            {
                                return new DateTime(1900, 1, 1);
                            }
                            // Active is checked before the date is read, so an inactive row gives
                            // its sentinel even when its ExpirationDate is NULL. A NULL Active, or
                            // a NULL date on an active row, makes the typed getter throw, and the
                            // catch turns that into DateTime.MinValue.
                            if (!reader.GetBoolean(reader.GetOrdinal(Strings.Active)))
                            {
                                return new DateTime(1900, 1, 3);
                            }
                            return reader.GetDateTime(0);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Inserts a row that names only MachineName and GUID, so ExpirationDate and Active get
        /// whatever the table supplies for omitted columns. CheckTrial then reads those values. It
        /// returns true when a row was inserted and false on any exception.
        /// </summary>
        internal static bool CreateTrial(string machineName, string guid)
        {
            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();
                    string query = $"INSERT INTO {CurrentData.TrialTableName} (MachineName, GUID) VALUES (@MachineName, @GUID)";
                    using (var command = new SqlCommand(query, connection))
                    {
                        command.CommandTimeout = CurrentData.CommandTimeout;
                        command.Parameters.AddWithValue(Strings.AtMachineName, (object)machineName ?? DBNull.Value);
                        command.Parameters.AddWithValue(Strings.AtGUID, (object)guid ?? DBNull.Value);
                        return command.ExecuteNonQuery() > 0;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
