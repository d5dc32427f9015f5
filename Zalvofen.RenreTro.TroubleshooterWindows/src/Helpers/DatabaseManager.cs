using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Helpers
{
    class DatabaseManager
    {

        #region Private Members
        private string _userName;
        private string _password;
        private int _timeout;

        #endregion

        #region Constructors
        /// <summary>
        /// With no credentials, ConstructConnectionString uses Windows integrated security.
        /// </summary>
        public DatabaseManager()
        {
            _timeout = Constants.TIMEOUT_IN_SECONDS;
        }

        public DatabaseManager(int timeout)
        {
            _timeout = timeout;
        }

        public DatabaseManager(string userName, string password, int timeout)
        {
            _userName = userName;
            _password = password;
            _timeout = timeout;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Constructs the connection string.
        /// </summary>
        /// <returns>The connection string.</returns>
        public string ConstructConnectionString(string dbServer, string db)
        {
            string connStr = string.Format("Data Source={0};Database={1};Connection Timeout={2}", dbServer, db, _timeout.ToString());
            // SQL authentication is used if either the user name or the password is set; otherwise
            // the Windows logon is used.
            if (string.IsNullOrEmpty(_userName) && string.IsNullOrEmpty(_password))
            {
                connStr += ";INTEGRATED SECURITY=sspi";
            }
            else
            {
                // The values are inserted as-is, so a password containing ";" breaks the
                // connection string.
                connStr += string.Format(";INTEGRATED SECURITY=false;User ID={0};Password={1}", _userName, _password);
            }
            return connStr;
        }

        /// <summary>
        /// Executes the SQL query.
        /// </summary>
        /// <returns>The SQL query.</returns>
        /// <param name="connString">Conn string.</param>
        /// <param name="queryString">Query string.</param>
        public DataTable ExecuteSQLQuery(string connString, string queryString)
        {
            DataTable table = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(queryString, conn))
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        table.Load(reader);
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Executes the SQL query.
        /// </summary>
        /// <returns>The SQL query.</returns>
        /// <param name="dbServer">Db server.</param>
        /// <param name="db">Db.</param>
        /// <param name="queryString">Query string.</param>
        public DataTable ExecuteSQLQuery(string dbServer, string db, string queryString)
        {
            var connString = ConstructConnectionString(dbServer, db);
            return ExecuteSQLQuery(connString, queryString);
        }

        /// <summary>
        /// Executes the scalar.
        /// </summary>
        /// <returns>The scalar.</returns>
        /// <param name="dbServer">Db server.</param>
        /// <param name="db">Db.</param>
        /// <param name="queryString">Query string.</param>
        public object ExecuteScalar(string dbServer, string db, string queryString)
        {
            var connString = ConstructConnectionString(dbServer, db);
            return this.ExecuteScalar(connString, queryString);
        }

        /// <summary>
        /// Executes the scalar.
        /// </summary>
        /// <returns>The scalar.</returns>
        /// <param name="connString">Conn string.</param>
        /// <param name="queryString">Query string.</param>
        public object ExecuteScalar(string connString, string queryString)
        {
            // Returns null when the query gives no rows, and DBNull when the first column holds
            // NULL.
            Object result = null;
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                using (SqlCommand command = new SqlCommand(queryString, conn))
                {
                    result = command.ExecuteScalar();
                }
                conn.Close();
            }
            return result;
        }

        /// <summary>
        /// Executes the SQL query to list.
        /// </summary>
        /// <returns>The SQL query to list.</returns>
        /// <param name="dbServer">Db server.</param>
        /// <param name="db">Db.</param>
        /// <param name="queryString">Query string.</param>
        /// <param name="columnNameForList">Column name for list.</param>
        public List<string> ExecuteSQLQueryToList(string dbServer, string db, string queryString, string columnNameForList)
        {
            var connectionString = ConstructConnectionString(dbServer, db);
            return ExecuteSQLQueryToList(connectionString, queryString, columnNameForList);
        }

        /// <summary>
        /// Executes the SQL query to list.
        /// </summary>
        /// <returns>The SQL query to list.</returns>
        /// <param name="connectionString">Connection string.</param>
        /// <param name="queryString">Query string.</param>
        /// <param name="columnNameForList">Column name for list.</param>
        public List<string> ExecuteSQLQueryToList(string connectionString, string queryString, string columnNameForList)
        {
            // ExecuteSQLQuery always returns a table, so an empty result gives an empty list; a
            // missing column throws.
            DataTable dbScalarValueTable = ExecuteSQLQuery(connectionString, queryString);
            List<string> scalarValuesList = new List<string>();
            if (dbScalarValueTable != null)
            {
                foreach (DataRow entityRow in dbScalarValueTable.Rows)
                {
                    scalarValuesList.Add(Convert.ToString(entityRow[columnNameForList]));
                }
            }

            return scalarValuesList;
        }

        #endregion      
    }
}
