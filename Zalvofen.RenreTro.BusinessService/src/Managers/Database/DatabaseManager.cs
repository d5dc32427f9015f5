/*
 * Wraps ADO.NET calls so that each query, scalar or non-query opens its own SqlConnection, runs,
 * and closes it before returning a DataTable, DataSet, string list, object or row count. Overloads
 * that take a server and database name first build a connection string with
 * ConstructConnectionString from this instance's optional user name, password and connect timeout,
 * then delegate to the overload taking a ready connection string. Overloads taking a SqlCommand
 * attach it to the new connection and leave its parameters and disposal to the caller. Static
 * helpers create a transaction scope and check a duplicate count, and two methods test whether a
 * connection can be opened.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Security;
using System.Transactions;
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.Utility;
using Constants = Zalvofen.RenreTro.BusinessService.Utility.Constants;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    public class DatabaseManager
    {
        /// <summary>
        /// When both _userName and _password are empty, ConstructConnectionString uses integrated
        /// security; otherwise both go into the string as SQL login credentials.
        /// </summary>
        private string _userName;
        private string _password;
        /// <summary>
        /// Connect timeout in seconds written into each connection string built here; it does not
        /// limit how long a command runs.
        /// </summary>
        private int _timeout;

        /// <summary>
        /// Leaves the credentials null, so connection strings from this instance use integrated
        /// security, with the timeout from Constants.TIMEOUT_IN_SECONDS.
        /// </summary>
        public DatabaseManager()
        {
            _timeout = Constants.TIMEOUT_IN_SECONDS;
        }

        internal DatabaseManager(int timeout)
        {
            _timeout = timeout;
        }

        /// <summary>
        /// The credentials are placed into connection strings exactly as given;
        /// ConstructConnectionString does not decrypt them.
        /// </summary>
        public DatabaseManager(string userName, string password, int timeout)
        {
            _userName = userName;
            _password = password;
            _timeout = timeout;
        }

        /// <summary>
        /// Loads the query's rows into a new DataTable on a connection opened for this call;
        /// connection, command and reader are all disposed before returning, so the table stands on
        /// its own.
        /// </summary>
        public DataTable ExecuteSQLQuery(string connString, string queryString)
        {
            DataTable dt = new DataTable();
            using (SqlConnection con = new SqlConnection(connString))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand(queryString, con))
                {
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        dt.Load(dr);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Sets CommandTimeout, which bounds how long the query may run, separately from the
        /// connect timeout inside the connection string.
        /// </summary>
        public DataTable ExecuteSQLQuery(string connString, string queryString, int queryTimeOut)
        {
            DataTable dt = new DataTable();
            using (SqlConnection con = new SqlConnection(connString))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand(queryString, con))
                {
                    cmd.CommandTimeout = queryTimeOut;
                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        dt.Load(dr);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Told apart from the overload above only by the third argument's type: three strings mean
        /// server, database and query, while two strings and an int mean connection string, query
        /// and command timeout.
        /// </summary>
        public DataTable ExecuteSQLQuery(string dbServer, string db, string queryString)
        {
            string connString = ConstructConnectionString(dbServer, db);
            return ExecuteSQLQuery(connString, queryString);
        }

        /// <summary>
        /// Reassigns cmd.Connection to a connection opened here and disposed on return, so the
        /// command keeps its parameters but points at a closed connection afterwards; the caller
        /// still owns and disposes cmd. CloseConnection closes the connection when the reader is
        /// disposed.
        /// </summary>
        public DataTable ExecuteSQLQuery(string dbServer, string db, SqlCommand cmd)
        {
            string connectionString = ConstructConnectionString(dbServer, db);
            DataTable dt = new DataTable();

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                cmd.Connection = connection;

                using (SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    dt.Load(dr);
                }
            }

            return dt;
        }

        public DataTable ExecuteSQLQuery(string connString, SqlCommand cmd)
        {
            DataTable dt = new DataTable();

            using (SqlConnection connection = new SqlConnection(connString))
            {
                connection.Open();
                cmd.Connection = connection;

                using (SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection))
                {
                    dt.Load(dr);
                }
            }

            return dt;
        }

        public List<string> ExecuteSQLQueryToList(string dbServer, string db, string queryString, string columnNameForList)
        {
            string connString = ConstructConnectionString(dbServer, db);
            return ExecuteSQLQueryToList(connString, queryString, columnNameForList);
        }

        /// <summary>
        /// Reads one named column from each row into a list in row order. A DBNull value becomes an
        /// empty string through Convert.ToString, and a column name absent from the result makes
        /// the DataRow indexer throw ArgumentException.
        /// </summary>
        public List<string> ExecuteSQLQueryToList(string connectionString, string queryString, string columnNameForList)
        {

            DataTable dt = ExecuteSQLQuery(connectionString, queryString);
            List<string> list = new List<string>();

            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(Convert.ToString(row[columnNameForList]));
                }
            }
            return list;
        }

        /// <summary>
        /// Same as the string overload but runs a caller-built SqlCommand, so its bound parameters
        /// are used.
        /// </summary>
        public List<string> ExecuteSQLQueryToList(string connectionString, SqlCommand cmd, string columnNameForList)
        {

            DataTable dt = ExecuteSQLQuery(connectionString, cmd);
            List<string> list = new List<string>();

            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    list.Add(Convert.ToString(row[columnNameForList]));
                }
            }
            return list;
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
        /// Returns the first column of the first row: null when the query yields no rows,
        /// DBNull.Value when that cell is NULL.
        /// </summary>
        public object ExecuteScalar(string connString, string queryString)
        {
            object obj = null;

            using (SqlConnection con = new SqlConnection(connString))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand(queryString, con))
                {
                    obj = cmd.ExecuteScalar();
                }
                con.Close();
            }

            return obj;
        }

        /// <summary>
        /// Attaches cmd to a fresh connection as the reader overloads do; the connection is
        /// disposed on return and the command is left to the caller.
        /// </summary>
        public object ExecuteScalar(string connString, SqlCommand cmd)
        {
            object obj = null;

            using (SqlConnection con = new SqlConnection(connString))
            {
                con.Open();
                cmd.Connection = con;
                obj = cmd.ExecuteScalar();
            }

            return obj;
        }

        public int ExecuteNonQuery(string dbServer, string db, string queryString)
        {
            string connString = ConstructConnectionString(dbServer, db);
            return ExecuteNonQuery(connString, queryString);
        }

        /// <summary>
        /// Returns what ExecuteNonQuery reports: rows affected for INSERT, UPDATE and DELETE, and
        /// -1 for other statements.
        /// </summary>
        public int ExecuteNonQuery(string connString, string queryString)
        {
            int ret;
            using (SqlConnection con = new SqlConnection(connString))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand(queryString, con))
                {
                    ret = cmd.ExecuteNonQuery();
                }
                con.Close();
            }
            return ret;
        }

        public int ExecuteNonQuery(string connString, SqlCommand cmd)
        {
            int ret;

            using (SqlConnection con = new SqlConnection(connString))
            {
                con.Open();
                cmd.Connection = con;
                ret = cmd.ExecuteNonQuery();
            }
            return ret;
        }

        /// <summary>
        /// Fills the DataSet with one DataTable per result set of the batch; since the connection
        /// is already open, Fill leaves it open and the using block closes it.
        /// </summary>
        public DataSet ExecuteSQLQueryMultResultSet(string connString, string queryString)
        {
            DataSet ds = new DataSet();
            using (SqlConnection con = new SqlConnection(connString))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand(queryString, con))
                {
                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        sda.Fill(ds);
                    }
                }
            }
            return ds;
        }

        public DataSet ExecuteSQLQueryMultResultSet(string connString, SqlCommand cmd)
        {
            DataSet ds = new DataSet();

            using (SqlConnection con = new SqlConnection(connString))
            {
                con.Open();
                cmd.Connection = con;
                using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                {
                    sda.Fill(ds);
                }
            }

            return ds;
        }

        /// <summary>
        /// For example, server S1, database D, timeout 30 and no credentials give "Data
        /// Source=S1;Database=D;Connection Timeout=30;INTEGRATED SECURITY=sspi".
        /// </summary>
        public String ConstructConnectionString(string dbServer, string db)
        {
            string connString =
                string.Format("Data Source={0};Database={1};Connection Timeout={2}", dbServer, db, _timeout.ToString());

            // Integrated security is chosen only when both values are empty; if just one is set,
            // SQL authentication is still used with the other left blank.
            if ((String.IsNullOrEmpty(_userName)) && (String.IsNullOrEmpty(_password)))
            {
                connString += ";INTEGRATED SECURITY=sspi";
            }
            else
            {
                connString += String.Format(";INTEGRATED SECURITY=false;User ID={0};Password={1}", _userName, _password);
            }

            return connString;
        }
        /// <summary>
        /// Overloading the ConstuctConnectionString function, so that we can construct the connection string by providing username and password.
        /// </summary>
        /// <param name="dbServer"></param>
        /// <param name="db"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public String ConstructConnectionString(string dbServer, string db, string userName, string password)
        {
            // Uses the instance timeout but takes credentials from the arguments instead of the
            // fields, with the same rule that both empty means integrated security.
            string connString =
                string.Format("Data Source={0};Database={1};Connection Timeout={2}", dbServer, db, _timeout.ToString());

            if ((String.IsNullOrEmpty(userName)) && (String.IsNullOrEmpty(password)))
            {
                connString += ";INTEGRATED SECURITY=sspi";
            }
            else
            {
                connString += String.Format(";INTEGRATED SECURITY=false;User ID={0};Password={1}", userName, password);
            }

            return connString;
        }

        /// <summary>
        /// Renders column FieldIdx of the reader's current row as text and returns an empty string
        /// for NULL; the reader must already be positioned on a row.
        /// </summary>
        public string GetFieldFromRecordSet(SqlDataReader reader, int FieldIdx)
        {
            string strValue = "";

            if (reader.GetValue(FieldIdx) != DBNull.Value)
            {
                // The checks below are separate ifs, but a field has one runtime type, so at most
                // one branch runs; a type not listed yields an empty string.
                Type t = reader.GetFieldType(FieldIdx);

                if (t == Type.GetType("System.Guid"))
                {
                    strValue = reader.GetGuid(FieldIdx).ToString();
                }

                if (t == Type.GetType("System.DateTime"))
                {
                    strValue = reader.GetSqlDateTime(FieldIdx).ToString();
                }

                if (t == Type.GetType("System.Boolean"))
                {
                    strValue = reader.GetBoolean(FieldIdx).ToString();
                }

                if (t == Type.GetType("System.Int16"))
                {
                    strValue = reader.GetInt16(FieldIdx).ToString();
                }

                if (t == Type.GetType("System.Int32"))
                {
                    strValue = reader.GetInt32(FieldIdx).ToString();
                }

                if (t == Type.GetType("System.Int64"))
                {
                    strValue = reader.GetInt64(FieldIdx).ToString();
                }

                if (t == Type.GetType("System.Double"))
                {
                    strValue = reader.GetSqlDouble(FieldIdx).ToString();
                }

                if (t == Type.GetType("System.Decimal"))
                {
                    strValue = reader.GetDecimal(FieldIdx).ToString();
                }

                if (t == Type.GetType("System.Single"))
                {
                    strValue = reader.GetFloat(FieldIdx).ToString();
                }

                if (t == Type.GetType("System.String"))
                {
                    strValue = reader.GetString(FieldIdx);
                    strValue = strValue.Replace("\r\n", "");
                }

                if (t == Type.GetType("System.Object"))
                {
                    strValue = reader.GetSqlValue(FieldIdx).ToString();
                    strValue = strValue.Substring(0, Math.Min(strValue.Length, 300));					//just enough to see in the report
                    strValue = strValue.Replace("\r\n", "");
                }

                if (t == Type.GetType("System.Byte"))
                {
                    strValue = reader.GetByte(FieldIdx).ToString();
                }

                // GetBytes with a null buffer returns the field's full length, capped here at 300,
                // and only that many bytes are copied. Each byte is written in decimal followed by
                // a comma, and Trim removes only whitespace, so bytes {1, 2} give "1,2,".
                if (t == Type.GetType("System.Byte[]"))
                {
                    long readBytes = Math.Min(reader.GetBytes(FieldIdx, 0, null, 0, 0), 300);
                    byte[] data = new byte[readBytes];
                    reader.GetBytes(FieldIdx, 0, data, 0, (int)readBytes);

                    for (int i = 0; i < data.Length; i++)
                    {
                        strValue = strValue + data[i].ToString() + ",";
                    }
                }
                // Trim applies to every non-NULL result, so leading and trailing spaces of string
                // columns are dropped as well.
                return strValue.Trim();
            }
            return strValue;
        }

        /// <summary>
        /// Required joins an ambient transaction if one exists and otherwise starts one, at
        /// ReadCommitted with a 60-second timeout; the caller must call Complete before disposing
        /// the scope, or the work rolls back.
        /// </summary>
        public static TransactionScope CreateTransactionScope()
        {
            TransactionOptions opts = new TransactionOptions
            {
                IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted,
                Timeout = new TimeSpan(0, 0, 0, 60)
            };

            return new TransactionScope(TransactionScopeOption.Required, opts);
        }

        /// <summary>
        /// Static, so only the given connection string is used, not an instance's credentials or
        /// timeout. The sql must return one int: the (Int32) cast throws if the scalar is null,
        /// DBNull or another type such as bigint.
        /// </summary>
        public static void CheckUniqueness(string connString, string sql, string errorMessage)
        {
            Int32 cnt;

            // Execute SQL to get dupe cnt
            using (SqlConnection con = new SqlConnection(connString))
            {
                con.Open();
                using (SqlCommand cmd = new SqlCommand(sql, con))
                {
                    cnt = (Int32)cmd.ExecuteScalar();
                }
                con.Close();
            }

            // Throw exception if dupe found
            if (cnt > 0)
            {
                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// True only if a connection can be opened with this instance's credentials; every
        /// exception, whether from an unknown server, a failed login or a missing database, turns
        /// into false, so the result cannot tell these apart.
        /// </summary>
        public bool CheckDatabaseExists(string dbInstanceName, string databaseName)
        {
            bool boolCheck = true;
            string connString = ConstructConnectionString(dbInstanceName, databaseName);
            try
            {
                using (SqlConnection conn = new SqlConnection(connString))
                {
                    conn.Open();
                    if (conn.State != ConnectionState.Open)
                        boolCheck = false;
                    else
                        conn.Close();
                }
            }
            catch (Exception)
            {
                boolCheck = false;
            }

            return boolCheck;
        }
        /// <summary>
        /// A non-empty password must arrive encrypted: it is decrypted with
        /// RenreTroAESClient.Decrypt and used with userName. An empty password falls back to the
        /// instance credentials and ignores userName.
        /// </summary>
        public bool CheckDatabaseExists(string dbInstanceName, string databaseName, string userName, string password)
        {
            bool boolCheck = true;

            string decryptedPassword = string.Empty;
            string connString = string.Empty;
            if (!string.IsNullOrEmpty(password))
            {

                // Decryption runs before the try block, so an exception it throws reaches the
                // caller instead of producing false.
                decryptedPassword = RenreTroAESClient.Decrypt(password);

                connString = ConstructConnectionString(dbInstanceName, databaseName, userName, decryptedPassword);
            }
            else
                connString = ConstructConnectionString(dbInstanceName, databaseName);

            try
            {
                using (SqlConnection conn = new SqlConnection(connString))
                {
                    conn.Open();
                    if (conn.State != ConnectionState.Open)
                        boolCheck = false;
                    else
                        conn.Close();
                }
            }
            catch (Exception)
            {
                boolCheck = false;
            }

            return boolCheck;
        }
    }
}
