// Stand-in for the integration server's SDK (Microsoft.BizTalk.Tracking): the reader of an orchestration's or a
// pipeline's basic tracking options in a management database: the tracking that the catalog (the ExplorerOM stand-in)
// keeps in that orchestration's or pipeline's row (nTracking); none for an id of neither.
using System;
using System.Data.SqlClient;

namespace Microsoft.BizTalk.Tracking.Compiler
{
    public class BasicTracking
    {
        private readonly string connectionString;

        public BasicTracking(string server, string database)
        {
            connectionString = new SqlConnectionStringBuilder { DataSource = server, InitialCatalog = database, IntegratedSecurity = true }.ConnectionString;
        }

        public int GetBasicOptions(Guid id)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand("SELECT ISNULL((SELECT nTracking FROM bts_orchestration WHERE uidGUID = @id), (SELECT nTracking FROM bts_pipeline WHERE PipelineID = @id))", connection))
            {
                command.Parameters.AddWithValue("@id", id);
                connection.Open();
                return command.ExecuteScalar() as int? ?? 0;
            }
        }
    }
}
