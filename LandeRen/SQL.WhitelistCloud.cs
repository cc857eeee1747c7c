using System;
using System.Data.SqlClient;

namespace CyberLock
{
    // Written from its caller (WhitelistCloudUtilities.cs): the Whitelist Cloud lookup and the scrubbed texts
    // it uses. SQL Server is not here: the connection fails and the lookup answers "no result" (-1, -1), as
    // the other readers of this class do on a SqlException.
    internal static partial class SQL
    {
        internal const string string_677 = @"c:\windows\"; // path prefix trusted without a lookup (paths are lower case)
        internal const string string_592 = "GetWhitelistCloudResult: ";
        internal const string string_694 = "UploadProcessPathToProcessInfoTable: ";
        internal const string string_681 = " - ";

        internal static (int WhitelistCloudResult, double ElneNorComposite) GetWhitelistCloudResultFromSQLDatabase(string fileHash, long fileSize)
        {
            try
            {
                using (var connection = new SqlConnection(CurrentData.SQLConnectionString))
                {
                    connection.Open();

                    string query = "SELECT TOP 1 WhitelistCloudResult, ElneNorComposite FROM ProcessInfo WITH (NOLOCK) WHERE FileHash = @FileHash AND FileSize = @FileSize ORDER BY Id DESC";
                    using (SqlCommand command = new SqlCommand(query, connection))
                    {
                        command.CommandTimeout = CurrentData.CommandTimeout;
                        command.Parameters.AddWithValue(Strings.AtFileHash, fileHash);
                        command.Parameters.AddWithValue(Strings.AtFileSize, fileSize);

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                return (!reader.IsDBNull(0) ? Convert.ToInt32(reader.GetValue(0)) : -1, !reader.IsDBNull(1) ? Convert.ToDouble(reader.GetValue(1)) : -1.0);
                            }
                            return (-1, -1.0);
                        }
                    }
                }
            }
            catch (SqlException)
            {
                return (-1, -1.0);
            }
        }
    }
}
