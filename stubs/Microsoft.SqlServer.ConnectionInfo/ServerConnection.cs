// Stand-in for SMO's Microsoft.SqlServer.Management.Common.ServerConnection (NuGet's SMO takes
// Microsoft.Data.SqlClient connections; the project hands it a System.Data.SqlClient one). Only
// what SetupController calls: the constructor over an open SqlConnection, and ExecuteNonQuery of
// a script whose batches are separated by GO lines, each batch sent as it stands.
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        private static readonly Regex BatchSeparator = new Regex(@"^[ \t]*GO[ \t]*(?:\r?\n|$)", RegexOptions.Multiline | RegexOptions.IgnoreCase);

        private readonly SqlConnection m_connection;

        public ServerConnection(SqlConnection sqlConnection)
        {
            m_connection = sqlConnection;
        }

        /// <summary>
        /// Runs every batch of the script in order and answers the rows they affected; the first
        /// failing batch throws its SqlException.
        /// </summary>
        public int ExecuteNonQuery(string sqlCommand)
        {
            int affected = 0;
            foreach (string batch in BatchSeparator.Split(sqlCommand))
            {
                if (batch.Trim().Length == 0)
                    continue;
                using (var command = new SqlCommand(batch, m_connection))
                {
                    affected += System.Math.Max(0, command.ExecuteNonQuery());
                }
            }
            return affected;
        }
    }
}
