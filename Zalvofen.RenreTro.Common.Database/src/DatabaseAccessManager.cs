/*
 * Runs SQL Server queries so that each query method opens its own connection, runs, and closes the
 * connection before returning. Overloads that take a server and a database build a connection
 * string through ConstructConnectionString, which applies this instance's timeout and login
 * fields, then forward to the overloads that take a full connection string. Overloads that take a
 * SqlCommand bind the caller's command to a fresh connection; those that take text create and
 * dispose their own command. Results come back as a DataTable, a DataSet, a list of strings, a
 * scalar or an affected-row count; the only state shared between calls is the credentials and the
 * timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;
using System.Configuration;

namespace Zalvofen.RenreTro.Common.Database
{
    public class DatabaseAccessManager
    {

        /// <summary>
        /// Default connection timeout in seconds. The parameterless constructor copies it when an
        /// instance is made, so changing it later affects only instances created afterwards.
        /// </summary>
        internal static int TIMEOUT_IN_SECONDS = 7;
        /// <summary>
        /// _userName and _password stay null under the parameterless constructor, which makes
        /// ConstructConnectionString choose integrated security.
        /// </summary>
        private string _userName;
        private string _password;
        private int _timeout;

        /// <summary>
        /// Read once, when the type is first used. If the config file lacks this entry, the indexer
        /// returns null and type initialisation fails, which stops every use of the class.
        /// </summary>
        public static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        public DatabaseAccessManager()
        {
            _timeout = TIMEOUT_IN_SECONDS;
        }

        /// <summary>
        /// A non-empty userName or password switches built connection strings to SQL
        /// authentication. timeout becomes the Connection Timeout in seconds, and it is used only
        /// when a connection string is built from a server and a database.
        /// </summary>
        public DatabaseAccessManager(string userName, string password, int timeout)
        {
            _userName = userName;
            _password = password;
            _timeout = timeout;
        }

        /// <summary>
        /// Loads the rows of the first result set into a DataTable. A query that returns no rows
        /// yields an empty table, not null.
        /// </summary>
        public DataTable ExecuteSQLQuery(string connString, string queryString)
        {
            DataTable returnTable = new DataTable();

            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                using (SqlCommand dbCmd = new SqlCommand(queryString, conn))
                {
                    using (SqlDataReader reader = dbCmd.ExecuteReader())
                    {
                        returnTable.Load(reader);
                    }
                }
            }

            return returnTable;
        }

        /// <summary>
        /// Builds the connection string from the server and database using this instance's
        /// credentials and timeout, then delegates to the connection-string overload.
        /// </summary>
        public DataTable ExecuteSQLQuery(string dbServer, string db, string queryString)
        {
            string connString = ConstructConnectionString(dbServer, db);
            return ExecuteSQLQuery(connString, queryString);
        }

        public DataTable ExecuteSQLQuery(string dbServer, string db, SqlCommand cmd)
        {
            string connString = ConstructConnectionString(dbServer, db);
            DataTable returnTable = new DataTable();

            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                // The command's own Connection is overwritten, so any connection it already had is
                // ignored; the caller still owns and disposes the command.
                cmd.Connection = conn;
                // CloseConnection makes disposing the reader close the connection as well. The
                // outer using then disposes a connection that is already closed, which has no
                // further effect.
                using (SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    returnTable.Load(reader);
                }
            }
            return returnTable;
        }

        /// <summary>
        /// Works like the server/database overload but takes a ready connection string, so
        /// _userName, _password and _timeout play no part.
        /// </summary>
        public DataTable ExecuteSQLQuery(string connString, SqlCommand cmd)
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

        /// <summary>
        /// Builds the connection string as ConstructConnectionString does, then the
        /// connection-string overload does the work.
        /// </summary>
        public List<string> ExecuteSQLQueryToList(string dbServer, string db, string queryString, string columnNameForList)
        {
            string connString = ConstructConnectionString(dbServer, db);
            return ExecuteSQLQueryToList(connString, queryString, columnNameForList);
        }

        /// <summary>
        /// Turns one column of each row into a string, in row order, keeping duplicates. DBNull
        /// becomes an empty string through Convert.ToString, and a column name that is absent from
        /// the result throws ArgumentException.
        /// </summary>
        public List<string> ExecuteSQLQueryToList(string connectionString, string queryString, string columnNameForList)
        {
            DataTable dt = ExecuteSQLQuery(connectionString, queryString);
            List<string> resultList = new List<string>();
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    resultList.Add(Convert.ToString(row[columnNameForList]));
                }
            }
            return resultList;
        }

        /// <summary>
        /// Command-based counterpart of the text overload above; ExecuteSQLQuery binds the command
        /// to a fresh connection.
        /// </summary>
        public List<string> ExecuteSQLQueryToList(string connectionString, SqlCommand cmd, string columnNameForList)
        {
            DataTable dt = ExecuteSQLQuery(connectionString, cmd);
            List<string> resultList = new List<string>();
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    resultList.Add(Convert.ToString(row[columnNameForList]));
                }
            }
            return resultList;
        }

        public object ExecuteScalar(string dbServer, string db, string queryString)
        {
            string connString = ConstructConnectionString(dbServer, db);
            return ExecuteScalar(connString, queryString);
        }

        public object ExecuteScalar(string dbServer, string db, SqlCommand cmd)
        {
            string connString = ConstructConnectionString(dbServer, db);
            return ExecuteScalar(connString, cmd);
        }

        /// <summary>
        /// Returns the first column of the first row. The result is null when the query yields no
        /// rows and DBNull.Value when that cell is SQL NULL, so callers must tell these two cases
        /// apart.
        /// </summary>
        public object ExecuteScalar(string connString, string queryString)
        {
            object result = null;
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                using (SqlCommand dbCmd = new SqlCommand(queryString, conn))
                {
                    result = dbCmd.ExecuteScalar();
                }
                conn.Close();
            }
            return result;
        }

        /// <summary>
        /// BizTalkManagementDb uses this overload to run a stored procedure. The CommandType and
        /// parameters the caller set on the command are kept; only Connection is replaced.
        /// </summary>
        public object ExecuteScalar(string connString, SqlCommand cmd)
        {
            object result = null;
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                cmd.Connection = conn;
                result = cmd.ExecuteScalar();
            }
            return result;
        }

        public int ExecuteNonQuery(string dbServer, string db, string queryString)
        {
            string connString = ConstructConnectionString(dbServer, db);
            return ExecuteNonQuery(connString, queryString);
        }

        /// <summary>
        /// Returns the count that SqlCommand.ExecuteNonQuery reports, which is -1 for statements
        /// other than INSERT, UPDATE and DELETE.
        /// </summary>
        public int ExecuteNonQuery(string connString, string queryString)
        {
            int result = 0;
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                using (SqlCommand dbCmd = new SqlCommand(queryString, conn))
                {
                    result = dbCmd.ExecuteNonQuery();
                }
                conn.Close();
            }
            return result;
        }

        public int ExecuteNonQuery(string connString, SqlCommand cmd)
        {
            int result = 0;
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                cmd.Connection = conn;
                result = cmd.ExecuteNonQuery();
            }
            return result;
        }

        /// <summary>
        /// SqlDataAdapter.Fill adds one DataTable per result set, named Table, Table1 and so on. A
        /// batch of two SELECTs therefore gives a dataSet.Tables.Count of 2.
        /// </summary>
        public DataSet ExecuteSQLQueryMultResultSet(string connString, string queryString)
        {
            DataSet dataSet = new DataSet();
            DataTable retTable = new DataTable();

            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                using (SqlCommand dbCmd = new SqlCommand(queryString, conn))
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(dbCmd))
                    {
                        adapter.Fill(dataSet);
                    }
                }
            }

            return dataSet;
        }

        /// <summary>
        /// Command-based form: the adapter runs the caller's command on the connection opened here,
        /// and the command keeps that connection reference afterwards.
        /// </summary>
        public DataSet ExecuteSQLQueryMultResultSet(string connString, SqlCommand cmd)
        {
            DataSet dataSet = new DataSet();
            DataTable retTable = new DataTable();

            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                cmd.Connection = conn;
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                {
                    adapter.Fill(dataSet);
                }
            }

            return dataSet;
        }

        /// <summary>
        /// Integrated security is chosen only when both the user name and the password are null or
        /// empty; if either is set, both are written in as a SQL login. For example, with the
        /// parameterless constructor, server "srv" and database "db" give Data
        /// Source=srv;Database=db;Connection Timeout=7;INTEGRATED SECURITY=sspi.
        /// </summary>
        public string ConstructConnectionString(string dbServer, string db)
        {
            string connect;
            connect = string.Format("Data Source={0};Database={1};Connection Timeout={2}", dbServer, db, _timeout.ToString());
            if (string.IsNullOrEmpty(_userName) && string.IsNullOrEmpty(_password))
            {
                connect = connect + ";INTEGRATED SECURITY=sspi";
            }
            else
            {
                connect = connect + string.Format(";INTEGRATED SECURITY=false;User ID={0};Password={1}", _userName, _password);
            }
            return connect;
        }

        /// <summary>
        /// Converts one column of the reader's current row to text, so the reader must already be
        /// positioned on a row. SQL NULL gives an empty string, and so does a field type not listed
        /// below. The checks are separate if statements, but a field has only one type, so at most
        /// one branch runs.
        /// </summary>
        public string GetFieldFromRecordSet(SqlDataReader reader, int FieldIdx)
        {
            string returnValue = "";
            if (reader.GetValue(FieldIdx) != DBNull.Value)
            {
                Type typeFromReader = reader.GetFieldType(FieldIdx);

                if (typeFromReader == Type.GetType("System.Guid"))
                {
                    returnValue = reader.GetGuid(FieldIdx).ToString();
                }
                if (typeFromReader == Type.GetType("System.DateTime"))
                {
                    returnValue = reader.GetSqlDateTime(FieldIdx).ToString();
                }
                if (typeFromReader == Type.GetType("System.Boolean"))
                {
                    returnValue = reader.GetBoolean(FieldIdx).ToString();
                }
                if (typeFromReader == Type.GetType("System.Int16"))
                {
                    returnValue = reader.GetInt16(FieldIdx).ToString();
                }
                if (typeFromReader == Type.GetType("System.Int32"))
                {
                    returnValue = reader.GetInt32(FieldIdx).ToString();
                }
                if (typeFromReader == Type.GetType("System.Int64"))
                {
                    returnValue = reader.GetInt64(FieldIdx).ToString();
                }
                if (typeFromReader == Type.GetType("System.Double"))
                {
                    returnValue = reader.GetSqlDouble(FieldIdx).ToString();
                }
                if (typeFromReader == Type.GetType("System.Decimal"))
                {
                    returnValue = reader.GetDecimal(FieldIdx).ToString();
                }
                if (typeFromReader == Type.GetType("System.Single"))
                {
                    returnValue = reader.GetFloat(FieldIdx).ToString();
                }
                if (typeFromReader == Type.GetType("System.String"))
                {
                    returnValue = reader.GetString(FieldIdx);
                    // Only CRLF pairs are removed. A lone \n or \r stays, unless it is trailing,
                    // in which case the final Trim removes it.
                    returnValue = returnValue.Replace("\r\n", "");
                }
                if (typeFromReader == Type.GetType("System.Object"))
                {
                    returnValue = reader.GetSqlValue(FieldIdx).ToString();
                    // Object-typed columns, such as sql_variant, are cut to 300 characters before
                    // CRLF pairs are removed, so the final text can be shorter than 300
                    // characters.
                    returnValue = returnValue.Substring(0, Math.Min(returnValue.Length, 300));
                    returnValue = returnValue.Replace("\r\n", "");
                }
                if (typeFromReader == Type.GetType("System.Byte"))
                {
                    returnValue = reader.GetByte(FieldIdx).ToString();
                }

                if (typeFromReader == Type.GetType("System.Byte[]"))
                {
                    // GetBytes called with a null buffer returns the field's total length. Capping
                    // that length at 300 means only the first 300 bytes are read.
                    long fieldSize = reader.GetBytes(FieldIdx, 0, null, 0, 0);
                    fieldSize = Math.Min(fieldSize, 300);
                    byte[] buff = new Byte[fieldSize];
                    reader.GetBytes(FieldIdx, 0, buff, 0, (int)fieldSize);
                    for (int i = 0; i < buff.Length; ++i)
                    {
                        // Each byte is written as a decimal number followed by a comma. For
                        // example, bytes 0x0A and 0xFF give "10,255,", and the trailing comma
                        // survives Trim.
                        returnValue = returnValue + buff[i].ToString() + ",";
                    }

                }
                return returnValue.Trim();
            }
            else
            {
                return returnValue;
            }
        }

        /// <summary>
        /// Required joins an ambient transaction if one exists; otherwise it starts a new one with
        /// ReadCommitted isolation and a 60-second timeout. Joining an ambient transaction that has
        /// a different isolation level throws ArgumentException. The caller must call Complete
        /// before disposing the scope, or the work rolls back.
        /// </summary>
        public static TransactionScope CreateTransactionScope()
        {
            TransactionOptions options = new TransactionOptions();
            options.IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted;
            options.Timeout = new TimeSpan(0, 0, 0, 60);
            TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, options);
            return scope;
        }

        /// <summary>
        /// Runs a scalar query, typically a COUNT, and throws a plain Exception carrying
        /// errorMessage when the value is above 0. The unboxing cast requires the scalar to be an
        /// Int32: a null result throws NullReferenceException, and a DBNull or bigint result throws
        /// InvalidCastException.
        /// </summary>
        public static void CheckUniqueness(string connString, string sql, string errorMessage)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                object obj;
                using (SqlCommand cmd = new SqlCommand(sql, conn))
                {
                    obj = cmd.ExecuteScalar();
                }

                conn.Close();

                if ((int)obj > 0)
                {
                    throw new Exception(errorMessage);
                }
            }
        }

        /// <summary>
        /// Reports whether a connection to the database opens with this instance's credentials and
        /// timeout. Any failure, such as an unknown server, a missing database or a refused login,
        /// returns false instead of throwing.
        /// </summary>
        public bool CheckDatabaseExists(string dbInstanceName, string databaseName)
        {
            bool isSuccess = true;
            string connString = ConstructConnectionString(dbInstanceName, databaseName);
            try
            {
                using (SqlConnection conn = new SqlConnection(connString))
                {
                    conn.Open();
                    if (conn.State != ConnectionState.Open)
                    {
                        isSuccess = false;
                    }
                    else
                    {
                        conn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                isSuccess = false;
            }
            return isSuccess;
        }
    }
}
