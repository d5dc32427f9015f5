using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.InfoTrack.Utility.Database
{
    /// <summary>
    /// Wraps ADO.NET calls so each call opens its own connection, runs one command and disposes the
    /// connection before returning. No connection is held between calls.
    /// </summary>
    internal class DatabaseManager
    {
        /// <summary>
        /// When user name and password are both empty, ConstructConnectionString uses Windows
        /// integrated security. Otherwise it uses these SQL credentials.
        /// </summary>
        private string _userName;
        private string _password;
        /// <summary>
        /// Connection timeout in seconds. It is written into the connection string, not used as a
        /// command timeout.
        /// </summary>
        private int _timeout;

        /// <summary>
        /// Uses the default connection timeout and no credentials, so connections built from server
        /// and database names use integrated security.
        /// </summary>
        internal DatabaseManager()
        {
            _timeout = Common.Constants.DB_CONN_TIMEOUT_IN_SECONDS;
        }

        internal DatabaseManager(int timeout)
        {
            _timeout = timeout;
        }

        /// <summary>
        /// Both credentials must be non-empty for SQL authentication to be meaningful. An empty
        /// user name with a set password still goes down the SQL login branch.
        /// </summary>
        internal DatabaseManager(string userName, string password, int timeout)
        {
            this._userName = userName;
            this._password = password;
            this._timeout = timeout;
        }



        #region Query Execution - Data Table

        /// <summary>
        /// Execute a SQL query that will return a set of data in a data table.
        /// </summary>
        /// <param name="connString">Connection string for database connection</param>
        /// <param name="queryString">SQL query string to execute</param>
        /// <returns>Returns a result set as DataTable</returns>
        internal DataTable ExecuteSQLQuery(string connString, string queryString)
        {
            // Load reads only the first result set. Use ExecuteSQLQueryMultResultSet when the
            // query returns several.
            DataTable t = new DataTable();
            using (SqlConnection oSQLConn = new SqlConnection(connString))
            {
                oSQLConn.Open();
                using (SqlCommand cmd = new SqlCommand(queryString, oSQLConn))
                {
                    using (SqlDataReader rd = cmd.ExecuteReader())
                    {
                        t.Load(rd);
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// Execute a SQL query that will return a set of data in a data table.
        /// </summary>
        /// <param name="dbServer">Database Server Name</param>
        /// <param name="db">Database Name</param>
        /// <param name="queryString">SQL query string to execute</param>
        /// <returns>Returns a result set as DataTable</returns>
        internal DataTable ExecuteSQLQuery(string dbServer, string db, string queryString)
        {
            string connString = this.ConstructConnectionString(dbServer, db);

            return this.ExecuteSQLQuery(connString, queryString);
        }

        /// <summary>
        /// Execute a SQL query using Sql command that will return a set of data in a data table.
        /// </summary>
        /// <param name="dbServer">Database Server Name</param>
        /// <param name="db">Database Name</param>
        /// <param name="cmd">cmd type of SqlCommand</param>
        /// <returns>Returns a result set as DataTable</returns>
        internal DataTable ExecuteSQLQuery(string dbServer, string db, SqlCommand cmd)
        {
            string connString = this.ConstructConnectionString(dbServer, db);
            DataTable t = new DataTable();
            using (SqlConnection oSQLConn = new SqlConnection(connString))
            {
                oSQLConn.Open();
                // The caller's command is rebound to this connection. Once the method returns it
                // still points at a disposed connection, so it must be rebound before reuse.
                cmd.Connection = oSQLConn;
                // CloseConnection closes the connection when the reader is disposed. The outer
                // using then disposes it again, which is harmless.
                using (SqlDataReader rd = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    t.Load(rd);
                }
            }
            return t;
        }

        /// <summary>
        /// Execute a SQL query using Sql command that will return a set of data in a data table.
        /// </summary>
        /// <param name="connString">Connection string for database connection</param>
        /// <param name="cmd">SQL Command to execute with parameter</param>
        /// <returns>Returns a result set as DataTable</returns>
        internal DataTable ExecuteSQLQuery(string connString, SqlCommand cmd)
        {
            DataTable t = new DataTable();
            using (SqlConnection oSQLConn = new SqlConnection(connString))
            {
                oSQLConn.Open();
                cmd.Connection = oSQLConn;
                using (SqlDataReader rd = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    t.Load(rd);
                }
            }
            return t;
        }

        #endregion Query Execution - Data Table

        #region Query Execution - Column into List

        /// <summary>
        /// Execute the spcecified sql query and return the specified column result into a list
        /// </summary>
        /// <param name="dbServer">Database server name</param>
        /// <param name="db">Database Name</param>
        /// <param name="queryString">SQL query string.</param>
        /// <param name="columnNameForList">Specify the column name from the result set that you would want to convert into List.</param>
        internal List<string> ExecuteSQLQueryToList(string dbServer, string db, string queryString, string columnNameForList)
        {
            string connString = this.ConstructConnectionString(dbServer, db);

            return this.ExecuteSQLQueryToList(connString, queryString, columnNameForList);
        }

        /// <summary>
        /// Execute the spcecified sql query and return the specified column result into a list
        /// </summary>
        /// <param name="connectionString">Database connection string</param>
        /// <param name="queryString">SQL query string.</param>
        /// <param name="columnNameForList">Specify the column name from the result set that you would want to convert into List.</param>
        internal List<string> ExecuteSQLQueryToList(string connectionString, string queryString, string columnNameForList)
        {
            // The column must exist in the result. Otherwise the indexer throws ArgumentException,
            // even when there are no rows to read.
            DataTable dt = this.ExecuteSQLQuery(connectionString, queryString);
            List<string> list = new List<string>();
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Convert.ToString turns DBNull into an empty string, so null cells become ""
                    // entries rather than being skipped.
                    list.Add(Convert.ToString(dr[columnNameForList]));
                }
            }

            return list;
        }

        /// <summary>
        /// Execute the spcecified sql query and return the specified column result into a list
        /// </summary>
        /// <param name="connectionString">Database connection string</param>
        /// <param name="cmd">SQL Command with parameters</param>
        /// <param name="columnNameForList">Specify the column name from the result set that you would want to convert into List.</param>
        internal List<string> ExecuteSQLQueryToList(string connectionString, SqlCommand cmd, string columnNameForList)
        {
            DataTable dt = this.ExecuteSQLQuery(connectionString, cmd);
            List<string> list = new List<string>();
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(Convert.ToString(dr[columnNameForList]));
                }
            }

            return list;
        }

        #endregion Query Execution - Column into List

        #region Query Execution - Returning Scalar Value

        /// <summary>
        /// Execute a SQL query that will return a scalar value.
        /// </summary>
        /// <param name="dbServer">Database Server name</param>
        /// <param name="db">Database name</param>
        /// <param name="queryString">SQL query string to execute</param>
        /// <returns>Represents the first column of the first row in the result set as a scalar value</returns>
        internal object ExecuteScalar(string dbServer, string db, string queryString)
        {
            string connString = this.ConstructConnectionString(dbServer, db);

            return this.ExecuteScalar(connString, queryString);
        }

        /// <summary>
        /// Execute a SQL query that will return a scalar value.
        /// </summary>
        /// <param name="connString">Connection string for database connection</param>
        /// <param name="queryString">SQL query string to execute</param>
        /// <returns>Represents the first column of the first row in the result set as a scalar value</returns>
        internal object ExecuteScalar(string connString, string queryString)
        {
            // ExecuteScalar returns null when there are no rows and DBNull.Value when the first
            // cell is NULL. Callers must handle both.
            object o = null;
            using (SqlConnection oSQLConn = new SqlConnection(connString))
            {
                oSQLConn.Open();
                using (SqlCommand cmd = new SqlCommand(queryString, oSQLConn))
                {
                    o = cmd.ExecuteScalar();
                }
                // The explicit Close is redundant with the using block's dispose. It only returns
                // the connection to the pool earlier.
                oSQLConn.Close();
            }
            return o;
        }

        /// <summary>
        /// Execute a SQL query that will return a scalar value.
        /// </summary>
        /// <param name="connString">Connection string for database connection</param>
        /// <param name="cmd">SQL Command with paramters</param>
        /// <returns>Represents the first column of the first row in the result set as a scalar value</returns>
        internal object ExecuteScalar(string connString, SqlCommand cmd)
        {
            object o = null;
            using (SqlConnection oSQLConn = new SqlConnection(connString))
            {
                oSQLConn.Open();
                cmd.Connection = oSQLConn;
                o = cmd.ExecuteScalar();
            }

            return o;
        }

        #endregion Query Execution - Returning Scalar Value

        #region Query Execution - Multiple Result Sets

        /// <summary>
        /// Execute a SQL query that will return multiple set of data in a dataset.
        /// </summary>
        /// <param name="connString">Connection string for database connection</param>
        /// <param name="queryString">SQL query string to execute</param>
        /// <returns>Represents the result sets as DataSet</returns>
        internal DataSet ExecuteSQLQueryMultResultSet(string connString, string queryString)
        {
            DataSet ds = new DataSet();
            DataTable t = new DataTable();
            using (SqlConnection oSQLConn = new SqlConnection(connString))
            {
                oSQLConn.Open();
                using (SqlCommand cmd = new SqlCommand(queryString, oSQLConn))
                {
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        // Fill opens no connection of its own here because the connection is
                        // already open. Each result set becomes Table, Table1 and so on.
                        da.Fill(ds);
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// Execute a SQL query that will return multiple set of data in a dataset.
        /// </summary>
        /// <param name="connString">Connection string for database connection</param>
        /// <param name="cmd">SQL Command to execute with parameter</param>
        /// <returns>Represents the result sets as DataSet</returns>
        internal DataSet ExecuteSQLQueryMultResultSet(string connString, SqlCommand cmd)
        {
            DataSet ds = new DataSet();
            DataTable t = new DataTable();
            using (SqlConnection oSQLConn = new SqlConnection(connString))
            {
                oSQLConn.Open();
                cmd.Connection = oSQLConn;
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    da.Fill(ds);
                }
            }
            return ds;
        }

        #endregion Query Execution - Multiple Result Sets

        #region Execute Non Query

        /// <summary>
        /// Execute a SQL query that doesnt require any results.
        /// </summary>
        /// <param name="dbServer">Database Server Name</param>
        /// <param name="db">Database Name</param>
        /// <param name="queryString">SQL query string to execute</param>
        /// <returns>Returns the number of rows affected</returns>
        internal int ExecuteNonQuery(string dbServer, string db, string queryString)
        {
            string connString = this.ConstructConnectionString(dbServer, db);

            return this.ExecuteNonQuery(connString, queryString);
        }

        /// <summary>
        /// Execute a SQL query that doesnt require any results.
        /// </summary>
        /// <param name="connString">Connection string for database connection</param>
        /// <param name="queryString">SQL query string to execute</param>
        /// <returns>Returns the number of rows affected</returns>
        internal int ExecuteNonQuery(string connString, string queryString)
        {
            int retValue;
            using (SqlConnection oSQLConn = new SqlConnection(connString))
            {
                oSQLConn.Open();
                using (SqlCommand cmd = new SqlCommand(queryString, oSQLConn))
                {
                    // Returns rows affected. This is -1 for statements such as DDL, or when SET
                    // NOCOUNT ON is active.
                    retValue = cmd.ExecuteNonQuery();
                }
                oSQLConn.Close();
            }
            return retValue;
        }

        /// <summary>
        /// Execute a SQL query that doesnt require results.
        /// </summary>
        /// <param name="connString">Connection string for database connection</param>
        /// <param name="cmd">SQL Command with parameter</param>
        /// <returns>Returns the number of rows affected</returns>
        internal int ExecuteNonQuery(string connString, SqlCommand cmd)
        {
            int retValue;
            using (SqlConnection oSQLConn = new SqlConnection(connString))
            {
                oSQLConn.Open();
                cmd.Connection = oSQLConn;
                retValue = cmd.ExecuteNonQuery();
            }
            return retValue;
        }

        #endregion Execute Non Query

        #region Various Utility Methods

        internal string ConstructConnectionString(string dbServer, string db)
        {
            // Values are inserted without escaping, so a server or database name containing ';'
            // changes the connection string. Example: server "SQL01", db "RenreTro", timeout 30
            // gives "Data Source=SQL01;Database=RenreTro;Connection Timeout=30".
            string connString = $"Data Source={dbServer};Database={db};Connection Timeout={this._timeout.ToString()}";

            //To allow Integrated security there should be no user name and password configured at service level.
            if (string.IsNullOrEmpty(_userName) && string.IsNullOrEmpty(_password))
            {
                connString += ";INTEGRATED SECURITY=sspi";
            }
            else
            {
                // The SQL login branch is taken whenever either credential is non-empty.
                connString = connString + string.Format(";INTEGRATED SECURITY=false;User ID={0};Password={1}", _userName, _password);
            }
            return connString;
        }

        /// <summary>
        /// Turns one reader column into display text. Returns "" for DBNull and for any field type
        /// not listed below. The type checks are independent ifs, and each matches at most one
        /// type.
        /// </summary>
        internal string GetFieldFromRecordSet(SqlDataReader reader, int FieldIdx)
        {
            string fieldValue = "";

            if (reader.GetValue(FieldIdx) != System.DBNull.Value)
            {
                Type myfldType;
                myfldType = reader.GetFieldType(FieldIdx);

                if (myfldType == System.Type.GetType("System.Guid"))
                {
                    fieldValue = reader.GetGuid(FieldIdx).ToString();
                }

                // GetSqlDateTime formats with the current culture, so the text depends on the
                // machine's regional settings.
                if (myfldType == System.Type.GetType("System.DateTime"))
                {
                    fieldValue = reader.GetSqlDateTime(FieldIdx).ToString();
                }

                if (myfldType == System.Type.GetType("System.Boolean"))
                {
                    fieldValue = reader.GetBoolean(FieldIdx).ToString();
                }

                if (myfldType == System.Type.GetType("System.Int16"))
                {
                    fieldValue = reader.GetInt16(FieldIdx).ToString();
                }

                if (myfldType == System.Type.GetType("System.Int32"))
                {
                    fieldValue = reader.GetInt32(FieldIdx).ToString();
                }

                if (myfldType == System.Type.GetType("System.Int64"))
                {
                    fieldValue = reader.GetInt64(FieldIdx).ToString();
                }

                if (myfldType == System.Type.GetType("System.Double"))
                {
                    fieldValue = reader.GetSqlDouble(FieldIdx).ToString();
                }

                if (myfldType == System.Type.GetType("System.Decimal"))
                {
                    fieldValue = reader.GetDecimal(FieldIdx).ToString();
                }

                if (myfldType == System.Type.GetType("System.Single"))
                {
                    fieldValue = reader.GetFloat(FieldIdx).ToString();
                }

                if (myfldType == System.Type.GetType("System.String"))
                {
                    fieldValue = reader.GetString(FieldIdx);
                    // Only CRLF pairs are removed. A lone CR or LF stays in the value.
                    fieldValue = fieldValue.Replace("\r\n", "");
                }

                if (myfldType == System.Type.GetType("System.Object"))
                {
                    fieldValue = reader.GetSqlValue(FieldIdx).ToString();
                    // Values of variant type are cut to at most 300 characters before CRLF
                    // removal, so the result can be shorter than 300.
                    fieldValue = fieldValue.Substring(0, Math.Min(fieldValue.Length, 300));
                    fieldValue = fieldValue.Replace("\r\n", "");
                }

                if (myfldType == System.Type.GetType("System.Byte"))
                {
                    fieldValue = reader.GetByte(FieldIdx).ToString();
                }

                if (myfldType == System.Type.GetType("System.Byte[]"))
                {
                    // Calling GetBytes with a null buffer returns the field's total length. The
                    // copy is capped at 300 bytes.
                    long maxLength = Math.Min(reader.GetBytes(FieldIdx, 0, null, 0, 0), 300);
                    Byte[] JustTheNetInfo = new Byte[maxLength];
                    reader.GetBytes(FieldIdx, 0, JustTheNetInfo, 0, (int)maxLength);
                    for (int index = 0; index < JustTheNetInfo.Length; index++)
                    {
                        // Bytes are written as decimal numbers, each followed by a comma. For
                        // example {1,2} becomes "1,2,", and the trailing comma is not removed by
                        // Trim.
                        fieldValue = fieldValue + JustTheNetInfo[index] + ",";
                    }
                }
                return fieldValue.Trim();
            }
            else
            {
                return fieldValue;
            }
        }

        #endregion Various Utility Methods
    }
}
