/*
 * Wraps SQL Server access for the analytics code: each query method opens its own SqlConnection,
 * runs one command and disposes the connection before returning, so no connection survives between
 * calls. Overloads taking a server and database name build the connection string through
 * ConstructConnectionString, which reads the credentials and timeout held by the instance. They
 * then hand off to the overloads taking a full connection string. Results come back as a
 * DataTable, DataSet, string list, scalar or affected-row count. Static helpers write and update
 * email history rows and check a maintenance window against a fixed connection string, and
 * GetFieldFromRecordSet renders one reader column as text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using System.Linq;
using System.Text;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.Analytics.Utility.Database
{
    /// <summary>
    /// Instances carry only connection settings, and each call is independent, so one instance can
    /// serve many queries in sequence.
    /// </summary>
    internal class DatabaseManager
    {
        /// <summary>
        /// SQL login name; when both this and _password are null or empty,
        /// ConstructConnectionString uses Windows integrated security instead.
        /// </summary>
        private string _userName;
        private string _password;
        /// <summary>
        /// Connection timeout in seconds, written into every connection string built by
        /// ConstructConnectionString; overloads given a ready connection string do not apply it.
        /// </summary>
        private int _timeout;

        /// <summary>
        /// Leaves both credentials null, so connection strings built by this instance use
        /// integrated security with the timeout from Constants.
        /// </summary>
        internal DatabaseManager()
        {
            _timeout = Constants.DB_CONN_TIMEOUT_IN_SECONDS;
        }

        /// <summary>
        /// A non-empty user name or password switches ConstructConnectionString to SQL
        /// authentication.
        /// </summary>
        internal DatabaseManager(string userName, string password, int timeout)
        {
            _userName = userName;
            _password = password;
            _timeout = timeout;
        }

        /// <summary>
        /// Loads the whole result into memory; DataTable.Load reads the first result set, so
        /// batches returning several sets belong in ExecuteSQLQueryMultResultSet.
        /// </summary>
        internal DataTable ExecuteSQLQuery(string connString, string queryString)
        {
            DataTable returnTable = new DataTable();
            using (SqlConnection sqlConnection = new SqlConnection(connString))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(queryString, sqlConnection))
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        returnTable.Load(reader);
                    }
                }
            }
            return returnTable;
        }

        internal DataTable ExecuteSQLQuery(string dbServer, string db, string queryString)
        {
            string connString = ConstructConnectionString(dbServer, db);
            return ExecuteSQLQuery(connString, queryString);
        }

        /// <summary>
        /// Takes a caller-built command so parameters can be bound; the command's Connection is
        /// replaced with a fresh connection, and after return it still refers to that closed
        /// connection until reassigned.
        /// </summary>
        internal DataTable ExecuteSQLQuery(string dbServer, string db, SqlCommand cmd)
        {
            string connString = ConstructConnectionString(dbServer, db);
            DataTable returnTable = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                cmd.Connection = conn;
                // CloseConnection closes the connection when the reader is disposed; the enclosing
                // using then disposes a connection that is already closed.
                using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    returnTable.Load(reader);
                }
            }
            return returnTable;
        }

        /// <summary>
        /// Same as the server/database overload but with a ready connection string, so _timeout and
        /// the stored credentials play no part.
        /// </summary>
        internal DataTable ExecuteSQLQuery(string connString, SqlCommand cmd)
        {
            DataTable returnTable = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                cmd.Connection = conn;
                using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    returnTable.Load(reader);
                }
            }
            return returnTable;
        }

        internal List<string> ExecuteSQLQueryToList(string dbServer, string db, string queryString, string columnNameForList)
        {
            string connString = ConstructConnectionString(dbServer, db);
            return ExecuteSQLQueryToList(connString, queryString, columnNameForList);
        }

        /// <summary>
        /// Projects one column of each row to a string; Convert.ToString turns DBNull into an empty
        /// string, so NULL cells appear as "" entries rather than being skipped, and an unknown
        /// column name throws ArgumentException from the DataRow indexer.
        /// </summary>
        internal List<string> ExecuteSQLQueryToList(string connectionString, string queryString, string columnNameForList)
        {
            var table = ExecuteSQLQuery(connectionString, queryString);
            var returnList = new List<string>();
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    returnList.Add(Convert.ToString(row[columnNameForList]));
                }
            }
            return returnList;
        }

        /// <summary>
        /// Parameterised variant; ExecuteSQLQuery attaches the command to a new connection,
        /// replacing any Connection already set on it.
        /// </summary>
        internal List<string> ExecuteSQLQueryToList(string connectionString, SqlCommand cmd, string columnNameForList)
        {
            var table = ExecuteSQLQuery(connectionString, cmd);
            var returnList = new List<string>();
            if (table != null)
            {
                foreach (DataRow row in table.Rows)
                {
                    returnList.Add(Convert.ToString(row[columnNameForList]));
                }
            }
            return returnList;
        }

        internal object ExecuteScalar(string dbServer, string db, string queryString)
        {
            string connString = ConstructConnectionString(dbServer, db);
            return ExecuteScalar(connString, queryString);
        }

        /// <summary>
        /// ExecuteScalar returns the first column of the first row; with no rows the result is
        /// null, while a database NULL comes back as DBNull.Value, so callers must test for both.
        /// </summary>
        internal object ExecuteScalar(string connString, string queryString)
        {
            object returnObject = null;
            using (SqlConnection sqlConnection = new SqlConnection(connString))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(queryString, sqlConnection))
                {
                    returnObject = command.ExecuteScalar();
                }
                sqlConnection.Close();
            }
            return returnObject;
        }

        /// <summary>
        /// The caller's parameters are kept and only the command's Connection is replaced.
        /// </summary>
        internal object ExecuteScalar(string connString, SqlCommand cmd)
        {
            object returnObject = null;
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                cmd.Connection = conn;
                returnObject = cmd.ExecuteScalar();
            }

            return returnObject;
        }

        /// <summary>
        /// Fills one DataTable per result set in the batch, named Table, Table1, Table2 and so on
        /// by SqlDataAdapter; a batch that returns no row sets gives a DataSet with no tables.
        /// </summary>
        internal DataSet ExecuteSQLQueryMultResultSet(string connString, string queryString)
        {
            var ds = new DataSet();
            var returnTable = new DataTable();
            using (var sqlConnection = new SqlConnection(connString))
            {
                sqlConnection.Open();
                using (var command = new SqlCommand(queryString, sqlConnection))
                {
                    using (var da = new SqlDataAdapter(command))
                    {
                        // The connection is already open, so Fill leaves it open and the using
                        // block closes it.
                        da.Fill(ds);
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// The adapter runs the caller's command, with its parameters, on the new connection.
        /// </summary>
        internal DataSet ExecuteSQLQueryMultResultSet(string connString, SqlCommand cmd)
        {
            var ds = new DataSet();
            var returnTable = new DataTable(); using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                cmd.Connection = conn;
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    da.Fill(ds);
                }
            }
            return ds;
        }

        internal int ExecuteNonQuery(string dbServer, string db, string queryString)
        {
            string connString = ConstructConnectionString(dbServer, db);
            return ExecuteNonQuery(connString, queryString);
        }

        /// <summary>
        /// Returns the row count reported by SQL Server; statements that affect no rows in the
        /// counted sense, such as DDL, or a batch with SET NOCOUNT ON, give -1.
        /// </summary>
        internal int ExecuteNonQuery(string connString, string queryString)
        {
            int recordsAffected;
            using (SqlConnection sqlConnection = new SqlConnection(connString))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(queryString, sqlConnection))
                {
                    recordsAffected = command.ExecuteNonQuery();
                }
                sqlConnection.Close();
            }
            return recordsAffected;
        }

        internal int ExecuteNonQuery(string connString, SqlCommand cmd)
        {
            int recordsAffected;
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                cmd.Connection = conn;
                recordsAffected = cmd.ExecuteNonQuery();
            }

            return recordsAffected;
        }

        /// <summary>
        /// Example: dbServer "srv01", db "Reports", timeout 30 and no credentials give "Data
        /// Source=srv01;Database=Reports;Connection Timeout=30;INTEGRATED SECURITY=sspi"; with user
        /// "u" and password "p" the tail becomes ";INTEGRATED SECURITY=false;User ID=u;Password=p".
        /// </summary>
        internal string ConstructConnectionString(string dbServer, string db)
        {
            var connString = string.Format("Data Source={0};Database={1};Connection Timeout={2}", dbServer, db, _timeout.ToString());
            // Integrated security is chosen only when both credentials are null or empty; if just
            // one is set, SQL authentication is used with the other left blank.
            if (string.IsNullOrEmpty(_userName) && string.IsNullOrEmpty(_password))
            {
                connString = connString + ";INTEGRATED SECURITY=sspi";
            }
            else
            {
                connString = connString + string.Format(";INTEGRATED SECURITY=false;User ID={0};Password={1}", _userName, _password);
            }
            return connString;
        }

        /// <summary>
        /// Renders column FieldIdx of the reader's current row as text, so Read must already have
        /// positioned a row. DBNull gives an empty string, and so does a field type not matched by
        /// any branch below.
        /// </summary>
        internal string GetFieldFromRecordSet(SqlDataReader reader, int FieldIdx)
        {
            string returnvalue = "";
            if (reader.GetValue(FieldIdx) != DBNull.Value)
            {
                // The checks are separate ifs rather than else-ifs; a field has one type, so at
                // most one branch assigns the value.
                Type s = reader.GetFieldType(FieldIdx);
                if (s == Type.GetType("System.Guid"))
                {
                    returnvalue = reader.GetGuid(FieldIdx).ToString();
                }
                // Numbers and dates are formatted by their own ToString, so the text follows the
                // thread's current culture.
                if (s == Type.GetType("System.DateTime"))
                {
                    returnvalue = reader.GetSqlDateTime(FieldIdx).ToString();
                }
                if (s == Type.GetType("System.Boolean"))
                {
                    returnvalue = reader.GetBoolean(FieldIdx).ToString();
                }
                if (s == Type.GetType("System.Int16"))
                {
                    returnvalue = reader.GetInt16(FieldIdx).ToString();
                }
                if (s == Type.GetType("System.Int32"))
                {
                    returnvalue = reader.GetInt32(FieldIdx).ToString();
                }
                if (s == Type.GetType("System.Int64"))
                {
                    returnvalue = reader.GetInt64(FieldIdx).ToString();
                }
                if (s == Type.GetType("System.Double"))
                {
                    returnvalue = reader.GetSqlDouble(FieldIdx).ToString();
                }
                if (s == Type.GetType("System.Decimal"))
                {
                    returnvalue = reader.GetDecimal(FieldIdx).ToString();
                }
                if (s == Type.GetType("System.Single"))
                {
                    returnvalue = reader.GetFloat(FieldIdx).ToString();
                }
                if (s == Type.GetType("System.String"))
                {
                    returnvalue = reader.GetString(FieldIdx);
                    // Carriage-return/line-feed pairs are removed so the value stays on one line;
                    // a lone \r or \n is kept.
                    returnvalue=returnvalue.Replace("\r\n", "");
                }
                if (s == Type.GetType("System.Object"))
                {
                    // Columns whose field type is Object, such as sql_variant, are stringified
                    // through their Sql type and cut to at most 300 characters before CRLF pairs
                    // are removed, so the result can end up shorter than 300.
                    returnvalue = reader.GetSqlValue(FieldIdx).ToString();
                    returnvalue= returnvalue.Substring(0,  Math.Min(returnvalue.Length, 300));
                    returnvalue=returnvalue.Replace("\r\n", "");
                }
                if (s == Type.GetType("System.Byte"))
                {
                    returnvalue = reader.GetByte(FieldIdx).ToString();
                }
                if (s == Type.GetType("System.Byte[]"))
                {
                    // With a null buffer, GetBytes returns the field's total length without
                    // copying anything.
                    long retval = reader.GetBytes(FieldIdx, 0, null, 0, 0);
                    long maxLength = retval;
                    // Caps the copy at 300 bytes: a 1000-byte value yields a 300-element buffer, a
                    // 5-byte value a 5-element one.
                    maxLength = Math.Min(retval, 300);
                    byte[] bigdata = new byte[maxLength];

                    reader.GetBytes(FieldIdx, 0, bigdata, 0, (int)maxLength);

                    for (int i = 0; i < bigdata.Length; i++)
                    {
                        // Each byte is written in decimal followed by a comma, so bytes 0x0A and
                        // 0xFF become "10,255,"; the trailing comma survives the final Trim, which
                        // removes only whitespace.
                        returnvalue =  returnvalue + bigdata[i] + ",";
                    }
                }
                return returnvalue.Trim();
            }
            else
            {
                return returnvalue;
            }
        }

        /// <summary>
        /// Copies every row of dt into destinationTable in one SqlBulkCopy operation that holds a
        /// table lock while it runs. With columnMappings given, only the listed
        /// source-to-destination pairs are copied; without them, each DataTable column maps to a
        /// destination column of the same name, so each one must exist in the target.
        /// </summary>
        internal void BulkInsert(DataTable dt, string destinationTable, string connectionString, Dictionary<string, string> columnMappings = null)
        {
            using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connectionString, SqlBulkCopyOptions.TableLock))
            {
                bulkCopy.DestinationTableName = destinationTable;
                if (columnMappings != null)
                {
                    foreach (var col in columnMappings)
                    {
                        bulkCopy.ColumnMappings.Add(col.Key, col.Value);
                    }
                }
                else
                {
                    foreach (DataColumn col in dt.Columns)
                    {
                        bulkCopy.ColumnMappings.Add(col.ColumnName, col.ColumnName);
                    }
                }
                bulkCopy.WriteToServer(dt);
            }
        }
        /// <summary>
        /// Records one outgoing email with IsTransmitted false; UpdateEmailHistory later finds the
        /// row by the same attachmentName. environmentId must parse as a GUID, or SqlGuid.Parse
        /// throws before the insert runs.
        /// </summary>
        internal static void InsertEmailHistory(string environmentId, string schedulerName, string dashboardName, string attachmentName, string emailAddress, string emailSubject, string schedulerType)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Analytics.Utility.Common.Constants.RENRETROCONNECTIONSTRING))
            {
                sqlConnection.Open();
                var query = new StringBuilder();
                string header = "INSERT INTO {0}";
                query.Append(header);
                string schema = "([SchedulerName],[EnvironmentId],[DashboardName],[AttachmentName],[EmailAddress],[EmailSubject],[SchedulerType],[IsTransmitted])";
                query.Append(schema);
                string valuesHeader = "VALUES ";
                query.Append(valuesHeader);
                string values = "(@SchedulerName,@EnvironmentId,@DashboardName,@AttachmentName,@EmailAddress,@EmailSubject,@SchedulerType,@IsTransmitted)";
                query.Append(values);

                // Only the table name is placed into the {0} slot by string.Format; every value
                // goes in as a typed parameter.
                using (SqlCommand command = new SqlCommand(string.Format(query.ToString(), SqlTableNames.selvetro_Report_History_Email), sqlConnection))
                {
                    command.Parameters.Add("@SchedulerName", SqlDbType.NVarChar, 256);
                    command.Parameters.Add("@EnvironmentId", SqlDbType.UniqueIdentifier);
                    command.Parameters.Add("@DashboardName", SqlDbType.NVarChar, 150);
                    command.Parameters.Add("@AttachmentName", SqlDbType.NVarChar, 500);
                    command.Parameters.Add("@EmailAddress", SqlDbType.NVarChar, 256);
                    command.Parameters.Add("@EmailSubject", SqlDbType.NVarChar, 256);
                    command.Parameters.Add("@SchedulerType", SqlDbType.VarChar, 50);

                    command.Parameters.Add("@IsTransmitted", SqlDbType.Bit);

                    command.Parameters["@SchedulerName"].Value = schedulerName;
                    command.Parameters["@EnvironmentId"].Value = System.Data.SqlTypes.SqlGuid.Parse(environmentId);
                    command.Parameters["@DashboardName"].Value = dashboardName;
                    command.Parameters["@AttachmentName"].Value = attachmentName;
                    command.Parameters["@EmailAddress"].Value = emailAddress;
                    command.Parameters["@EmailSubject"].Value = emailSubject;
                    command.Parameters["@SchedulerType"].Value = schedulerType;

                    command.Parameters["@IsTransmitted"].Value = false;


                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Sets SentDateTime to the current UTC time and IsTransmitted to the given flag on every
        /// row whose AttachmentName matches; a null name is sent as an empty string, and a name
        /// with no match changes nothing and raises no error.
        /// </summary>
        internal static void UpdateEmailHistory(string attachmentName, bool isTransmitted)
        {
            using (SqlConnection sqlConnection = new SqlConnection(Analytics.Utility.Common.Constants.RENRETROCONNECTIONSTRING))
            {
                sqlConnection.Open();
                using (SqlCommand command = new SqlCommand(string.Format("UPDATE {0} SET SentDateTime = @SentDateTime, IsTransmitted = @IsTransmitted WHERE AttachmentName = @AttachmentName ", SqlTableNames.selvetro_Report_History_Email), sqlConnection))
                {
                    command.Parameters.Add("@SentDateTime", SqlDbType.DateTime);
                    command.Parameters.Add("@IsTransmitted", SqlDbType.Bit);
                    command.Parameters.Add("@AttachmentName", SqlDbType.NVarChar, 500);

                    command.Parameters["@SentDateTime"].Value = DateTime.UtcNow;
                    command.Parameters["@IsTransmitted"].Value = isTransmitted;
                    command.Parameters["@AttachmentName"].Value = attachmentName ?? string.Empty;

                    command.ExecuteNonQuery();
                }
            }

        }

        /// <summary>
        /// Reads the active maintenance window for the environment and reports whether the
        /// timestamp from Helper.GetTimeStamp falls inside it, both ends inclusive. When several
        /// windows are active only the first returned row is used, and no row means false.
        /// </summary>
        internal static bool IsEnvironmentUnderMaintenance(string environmentId)
        {
            var dbManager = new DatabaseManager();
            string query = string.Format("SELECT [StartDateTime],[ExpiryDateTime] FROM {0} WHERE EnvironmentId = @EnvironmentId AND IsActive='True'", SqlTableNames.selvetro_alert_maintenance);
            DataTable result;
            using (var command = new SqlCommand(query))
            {
                // A null id is sent as an empty string so the parameter always has a value.
                command.Parameters.AddWithValue("@EnvironmentId", (object)environmentId ?? string.Empty);
                result = dbManager.ExecuteSQLQuery(Analytics.Utility.Common.Constants.RENRETROCONNECTIONSTRING, command);
            }
            if (result == null || result.Rows == null || result.Rows.Count == 0)
            {
                return false;
            }

            var row = result.Rows[0];
            var startDate = Convert.ToDateTime(row["StartDateTime"]);
            var expiryDate = Convert.ToDateTime(row["ExpiryDateTime"]);
            var now = BusinessService.Utility.Helper.GetTimeStamp();
            // Example: for a window from 10:00 to 12:00, now 09:59 returns false here, now 12:00
            // returns true, and now 12:01 falls through to false. These are plain DateTime
            // comparisons, so GetTimeStamp and the stored columns must use the same time basis.
            if (now < startDate)
            {
                return false;
            }
            else if (now >= startDate && now <= expiryDate)
            {
                return true;
            }

            return false;
        }
    }
}
