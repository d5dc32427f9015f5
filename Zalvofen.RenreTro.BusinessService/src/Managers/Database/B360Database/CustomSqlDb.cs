/*
 * Stores, lists, edits and runs user-defined SQL queries kept in the RenreTro database against
 * BizTalk databases. GetCustomSQLQueryList first seeds the default queries from an embedded
 * script, then reads the environment's own queries plus all global ones and rewrites global
 * queries' database and instance names to the environment's real management, message box and
 * tracking databases. ExecuteCustomSQLQuery checks a query, connects with Windows or SQL
 * authentication, and returns the rows as XML. Insert also adds the new query's id to a non-super
 * user's access policy in the same transaction scope, and delete removes the id from every policy
 * of the environment before deleting the row. Every entry point that writes or runs a query passes
 * it through CustomSQLQueryValidation first.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Transactions;
using AuthenticationMode = SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects.AuthenticationMode;
using System.Xml;
using System.Xml.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using SELVETRO.Plugin.Common;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using SqlTableNames = Zalvofen.RenreTro.BusinessService.Utility.SqlTableNames;


namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    /// <summary>
    /// Static helper with no instance state; the only shared value is the RenreTro connection
    /// string, used for every read and write of stored queries and access policies.
    /// </summary>
    public class CustomSqlDb
    {
        #region Fields
        /// <summary>
        /// Read once, when the type is first used; if the "RenreTroConnectionString" entry is
        /// absent from configuration, the lookup yields null and the type cannot be initialised, so
        /// every method of this class fails.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        #endregion
        
        #region Methods

        /// <summary>
        /// Returns the environment's queries and all global queries, sorted by name, with passwords
        /// re-encrypted for the client and global queries pointed at this environment's BizTalk
        /// databases.
        /// </summary>
        internal static CustomSQLQueryLists GetCustomSQLQueryList(BizTalkEnvironmentSetting environment)
        {

            // Seeding runs on every list request, before the SELECT, so defaults written by the
            // script are visible in the same call; any seeding failure is swallowed inside that
            // method and the listing still proceeds.
            StoreDefaultCustomSQLQueries(environment);

            // The OR brings in global rows from any environment, so one global query appears for
            // every environment that lists queries.
            SqlCommand cmd = new SqlCommand(string.Format("SELECT [Id],[QueryName],[SqlInstanceName],[DatabaseName],[SqlQuery],[IsGlobalQuery],[AuthenticationMode],[UserName],[Password] FROM {0} WHERE EnvironmentId = @environmentId or [IsGlobalQuery]='true' ORDER BY [QueryName] ", SqlTableNames.selvetro_data_CustomSQLQuery));
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);

            DatabaseManager dbManager = new DatabaseManager();
            DataTable resultSet = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            CustomSQLQueryLists CustomSQLQueryList = new CustomSQLQueryLists();

            CustomSQLQueryList.AddRange(
               (from DataRow dr in resultSet.Rows
                select new CustomSQLQuery()
                           {
                               id = Convert.ToString(dr["Id"]),
                               name = Convert.ToString(dr["QueryName"]),
                               sqlInstance = Convert.ToString(dr["SqlInstanceName"]),
                               database = Convert.ToString(dr["DatabaseName"]),
                               sqlQuery = Convert.ToString(dr["SqlQuery"]),
                               isGlobal = Convert.ToBoolean(dr["IsGlobalQuery"])
                               ,
                               authenticationMode = Convert.ToString(dr["AuthenticationMode"]),
                               userName = Convert.ToString(dr["UserName"]),
                               password = EncryptSQLQueryCredentialsToClient(Convert.ToString(dr["Password"]))
                           }).ToList());

            // Global rows still carry placeholder database names such as "BizTalkMsgBoxDb" at this
            // point; the call swaps them for real names.
            return SetGlobalSQLQueryInstanceandDBName(CustomSQLQueryList, environment);
        }


        /// <summary>
        /// Looks up a query by name within one environment only, so global queries stored under
        /// another environment are not found here; authentication columns are not read, leaving
        /// those fields at their defaults.
        /// </summary>
        public static CustomSQLQuery GetCustomSQLQuery(BizTalkEnvironmentSetting environment, string queryName)
        {
            SqlCommand cmd = new SqlCommand(string.Format("SELECT [Id],[QueryName],[SqlInstanceName],[DatabaseName],[SqlQuery],[IsGlobalQuery] FROM {0} WHERE EnvironmentId = @environmentId AND QueryName = @queryName  ", SqlTableNames.selvetro_data_CustomSQLQuery));
            cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            cmd.Parameters.Add("@queryName", SqlDbType.NVarChar);
            cmd.Parameters["@queryName"].Value = queryName;

            DatabaseManager dbManager = new DatabaseManager();
            DataTable resultSet = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            // A missing or empty result is reported as null rather than an exception, so callers
            // must check for null.
            if (resultSet == null || resultSet.Rows == null || resultSet.Rows.Count == 0)
            {
                return null;
            }

            // If several rows share the name, only the first row returned is used.
            DataRow dr = resultSet.Rows[0];

            return new CustomSQLQuery()
            {
                id = Convert.ToString(dr["Id"]),
                name = Convert.ToString(dr["QueryName"]),
                sqlInstance = Convert.ToString(dr["SqlInstanceName"]),
                database = Convert.ToString(dr["DatabaseName"]),
                sqlQuery = Convert.ToString(dr["SqlQuery"]),
                isGlobal = Convert.ToBoolean(dr["IsGlobalQuery"])
            };
        }
        /// <summary>
        /// Looks up by query id alone; unlike the list method, the password is returned exactly as
        /// stored, without client encryption.
        /// </summary>
        public static CustomSQLQuery GetCustomSQLQueryDetails(BizTalkEnvironmentSetting environment, string queryId)
        {
            SqlCommand cmd = new SqlCommand(string.Format("SELECT [Id],[QueryName],[SqlInstanceName],[DatabaseName],[SqlQuery],[IsGlobalQuery],[AuthenticationMode],[UserName],[Password] FROM {0} WHERE Id = @queryId  ", SqlTableNames.selvetro_data_CustomSQLQuery));            
            cmd.Parameters.Add("@queryId", SqlDbType.NVarChar);
            cmd.Parameters["@queryId"].Value = queryId;

            DatabaseManager dbManager = new DatabaseManager();
            DataTable resultSet = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

            if (resultSet == null || resultSet.Rows == null || resultSet.Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = resultSet.Rows[0];

            return new CustomSQLQuery()
            {
                id = Convert.ToString(dr["Id"]),
                name = Convert.ToString(dr["QueryName"]),
                sqlInstance = Convert.ToString(dr["SqlInstanceName"]),
                database = Convert.ToString(dr["DatabaseName"]),
                sqlQuery = Convert.ToString(dr["SqlQuery"]),
                isGlobal = Convert.ToBoolean(dr["IsGlobalQuery"])
                 ,
                authenticationMode = Convert.ToString(dr["AuthenticationMode"]),
                userName = Convert.ToString(dr["UserName"]),
                password = Convert.ToString(dr["Password"])
            };
        }


        /// <summary>
        /// Mutates the global queries in the passed list in place and returns the same list object.
        /// </summary>
        internal static CustomSQLQueryLists SetGlobalSQLQueryInstanceandDBName(CustomSQLQueryLists customSQLQueryLists, BizTalkEnvironmentSetting environment)
        {
            try
            {
                // All four group properties are fetched before any query is touched, so a failure
                // in any lookup leaves every global query with its original placeholder names.
                string trackingDBName = BizTalkMgmtDb.GetAdmGroupProperty("TrackingDBName",
                                                                          environment.mgmtDbSqlInstanceName,
                                                                          environment.mgmtDbName);
                string trackingDBServerName =
                    BizTalkMgmtDb.GetAdmGroupProperty("TrackingDBServerName", environment.mgmtDbSqlInstanceName,
                                                      environment.mgmtDbName);
                string subscriptionDBName = BizTalkMgmtDb.GetAdmGroupProperty("SubscriptionDBName",
                                                                              environment.mgmtDbSqlInstanceName,
                                                                              environment.mgmtDbName);
                string subscriptionDBServerName = BizTalkMgmtDb.GetAdmGroupProperty("SubscriptionDBServerName",
                                                                                    environment.mgmtDbSqlInstanceName,
                                                                                    environment.mgmtDbName);


                // Only global queries are rewritten; environment-specific queries keep the
                // instance and database they were saved with.
                var globalSqlQueries = customSQLQueryLists.Where(objSqlQuery => (objSqlQuery.isGlobal)).ToList();
                foreach (CustomSQLQuery query in globalSqlQueries)
                {
                    // The stored database name acts as a key; for example a global query saved
                    // with database "BizTalkDTADb" ends up with the tracking database name and
                    // server read from the management database.
                    switch (query.database)
                    {
                        case "BizTalkMgmtDb":
                            query.database = environment.mgmtDbName;
                            query.sqlInstance = environment.mgmtDbSqlInstanceName;
                            break;

                        case "BizTalkMsgBoxDb":
                            query.database = subscriptionDBName;
                            query.sqlInstance = subscriptionDBServerName;
                            break;

                        case "BizTalkDTADb":
                            query.database = trackingDBName;
                            query.sqlInstance = trackingDBServerName;
                            break;

                        // Any other database name is left as stored, so a global query on a custom
                        // database keeps its own instance and database.
                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {
                //this feature is not supported with current environment as not able to get subscriptionDatabase/TrackingDatabase
            }
            return customSQLQueryLists;
        }

        internal static XElement ExecuteCustomSQLQuery(CustomSQLQuery query)
        {
            CustomSQLQueryValidation(query);

            string connectionString = string.Empty;
            string decodedPassword = string.Empty;
            // Timeout and row limit both come from admin settings; the timeout is read once per
            // call.
            int _sqlQueryTimeOut = AdminDb.GetQueryTimeOut();

            DatabaseManager dbManager = new DatabaseManager();
            // A null authentication mode is treated the same as Windows authentication, giving a
            // connection string without user name or password.
            if (query.authenticationMode == null || (query.authenticationMode != null && query.authenticationMode.Equals(AuthenticationMode.WindowsAuthentication.ToString())))
            {
                connectionString = dbManager.ConstructConnectionString(query.sqlInstance, query.database);
            }
            else
            {
                // The stored password is decrypted only when present; an empty password is passed
                // on as an empty string.
                if(!string.IsNullOrEmpty(query.password))
                {                    
                        decodedPassword = RenreTroAESClient.Decrypt(query.password);                    
                }
                connectionString = dbManager.ConstructConnectionString(query.sqlInstance, query.database, query.userName, decodedPassword);
            }

            XElement xColumns = new XElement("columns");
            XElement xRecords = new XElement("records");

            XElement result = new XElement("root",
                                                new object[] 
                                                                { 
                                                                xColumns,
                                                                xRecords
                                                                }
                                          );
            // The query text runs as given; validation above is the only gate on what it may
            // contain.
            DataTable resultTable = dbManager.ExecuteSQLQuery(connectionString, query.sqlQuery, _sqlQueryTimeOut);

            List<string> columnNames = new List<string>();

            foreach (DataColumn column in resultTable.Columns)
            {
                string colName = column.ColumnName;
                columnNames.Add(colName);
                // Spaces are removed from column names because XML attribute names cannot contain
                // them, e.g. "Host Name" becomes "HostName"; the original name is kept in
                // columnNames for reading the DataRow.
                xColumns.Add(new XElement("column", new XAttribute("name", colName.Replace(" ", ""))));
            }

            /*
             * Checks the max Row Count to return the required rows alone.
             */
            int rowCount = 0;

            foreach (DataRow dr in resultTable.Rows)
            {
                // The limit is re-read for each row; rows stop being added once rowCount reaches
                // it, e.g. with a limit of 3 and ten rows, three record elements are written, and
                // with a limit of 0 only the column list is returned.
                int maxCustomSqlRecords = AdminDb.GetCustomSqlMaxRowCount();

                if (rowCount >= maxCustomSqlRecords)
                {
                    break;
                }
                else
                {
                    rowCount++;
                    XElement record = new XElement("record");
                    foreach (var columnName in columnNames)
                    {
                        // Must match the attribute name used in the column list, so the same space
                        // stripping is applied; two columns differing only by spaces map to one
                        // attribute name, and adding the second to a record throws.
                        var columnName1 = columnName.Replace(" ", "");
                        string value = string.Empty;

                        // SQL NULL becomes an empty attribute value, so NULL and an empty string
                        // cannot be told apart in the XML.
                        if (dr[columnName] is System.DBNull)
                        {
                            value = string.Empty;
                        }
                        else
                        {
                            value = dr[columnName].ToString();

                            try
                            {
                                // Throws when the value holds a character not allowed in XML; the
                                // catch then rebuilds the value.
                                XmlConvert.VerifyXmlChars(value);
                            }
                            catch
                            {
                                var sb = new StringBuilder();
                                foreach (char cValue in value)
                                {
                                    if (XmlConvert.IsXmlChar(cValue))
                                        sb.Append(cValue);
                                    else
                                        sb.Append(string.Format("[0x{0:X2}]", (short)cValue));
                                }
                                value = sb.ToString();
                            }
                        }
                        record.Add(new XAttribute(columnName1, value));
                    }
                    xRecords.Add(record);
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts a query and, for non-super users, grants the creator access to it; both steps
        /// sit in one transaction scope so either both persist or neither does.
        /// </summary>
        public static void InsertCustomSQLQuery(BizTalkEnvironmentSetting environment, CustomSQLQuery query,
                                                string domainName, string userName, bool isSuperUser)
        {
            // Validation runs before any database work, so a rejected query leaves nothing behind.
            CustomSQLQueryValidation(query);

            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append("INSERT INTO {0} ([Id],[EnvironmentId],[QueryName],[SqlInstanceName],[DatabaseName],[IsGlobalQuery],[AuthenticationMode],[UserName],[Password],[SqlQuery],[CreatedBy],[CreatedDate])");
            sbQuery.Append("VALUES ");
            sbQuery.Append("(@id,@environmentId,@queryName,@sqlInstanceName,@databaseName, @isGlobalQuery,@authenticationMode, @userName,@password,@sqlQuery,@createdBy, @createdDate)");

            string query1 = string.Format(sbQuery.ToString(), SqlTableNames.selvetro_data_CustomSQLQuery);
            // A caller-supplied id is kept; otherwise a new GUID is generated, and that same id is
            // later added to the user's access policy.
            string id = string.IsNullOrWhiteSpace(query.id) ? Guid.NewGuid().ToString() : query.id;


            // If anything below throws, Complete is never reached and disposing the scope rolls
            // back the work enlisted in it.
            using (var dbTransaction = DatabaseManager.CreateTransactionScope())
            {
                using (SqlConnection cn = new SqlConnection(RenreTroConnectionString))
                {                    
                    
                    cn.Open();

                    using (SqlCommand cmd = new SqlCommand(query1))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Connection = cn;
                        cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                        // SqlGuid.Parse throws for an id that is not a GUID, which aborts the
                        // insert before the command runs.
                        cmd.Parameters["@id"].Value = SqlGuid.Parse(id);
                        cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                        cmd.Parameters["@environmentId"].Value = SqlGuid.Parse(environment.id);
                        cmd.Parameters.Add("@queryName", SqlDbType.NVarChar);
                        cmd.Parameters["@queryName"].Value = query.name;
                        cmd.Parameters.Add("@sqlInstanceName", SqlDbType.VarChar);
                        cmd.Parameters["@sqlInstanceName"].Value = query.sqlInstance;
                        cmd.Parameters.Add("@databaseName", SqlDbType.VarChar);
                        cmd.Parameters["@databaseName"].Value = query.database;
                        cmd.Parameters.Add("@isGlobalQuery", SqlDbType.Bit);
                        cmd.Parameters["@isGlobalQuery"].Value = query.isGlobal;
                        cmd.Parameters.Add("@authenticationMode", SqlDbType.NVarChar);
                        cmd.Parameters["@authenticationMode"].Value = query.authenticationMode;
                        cmd.Parameters.Add("@userName", SqlDbType.NVarChar);
                        cmd.Parameters["@userName"].Value = query.userName;
                        cmd.Parameters.Add("@password", SqlDbType.NVarChar);
                        cmd.Parameters["@password"].Value = query.password;
                        cmd.Parameters.Add("@sqlQuery", SqlDbType.NText);
                        cmd.Parameters["@sqlQuery"].Value = query.sqlQuery;
                        cmd.Parameters.Add("@createdBy", SqlDbType.VarChar);
                        cmd.Parameters["@createdBy"].Value = domainName + "\\" + userName;
                        cmd.Parameters.Add("@createdDate", SqlDbType.DateTime);
                        cmd.Parameters["@createdDate"].Value = Helper.GetTimeStamp();

                        cmd.ExecuteNonQuery();

                    }
                }

                // Super users are not given per-query grants here.
                if (!isSuperUser)
                {
                    UserAccessPolicy userAccessPolicy = IdentityHelper.GetUserAccessPolicy(environment);

                    if (userAccessPolicy != null)
                    {
                        // When the user already has a policy but no custom SQL section, the policy
                        // is left unchanged and no grant is recorded.
                        if (userAccessPolicy.customSQLAdvancedUserAccessPolicy != null)
                        {
                            if (userAccessPolicy.customSQLAdvancedUserAccessPolicy.queryList != null)
                            {
                                userAccessPolicy.customSQLAdvancedUserAccessPolicy.queryList.Add(id);
                            }
                            else
                            {
                                // The first granted query creates the list holding just this id.
                                userAccessPolicy.customSQLAdvancedUserAccessPolicy.queryList = new uapSQLQueryList() { id };
                            }


                            UserAccessPolicyDb.UpdateUserAccessPolicy(environment, domainName, userName,
                                                                      userAccessPolicy,
                                                                      userName);
                        }
                    }
                    else
                    {
                        // A user without any policy gets a new one whose only content is access to
                        // this query.
                        UserAccessPolicy newUserAccessPolicy = new UserAccessPolicy()
                        {
                            customSQLAdvancedUserAccessPolicy = new CustomSQLAdvancedUserAccessPolicy()
                                                                    {
                                                                        queryList = new uapSQLQueryList() {id}

                                                                    }
                        };
                        UserAccessPolicyDb.AddUserAccessPolicy(environment, domainName, userName, string.Empty, false,
                                                               newUserAccessPolicy, userName, 0);
                    }
                }

                // Marks the scope as successful; only after this does disposal commit the insert
                // and policy change together.
                dbTransaction.Complete();
            }
        }


        /// <summary>
        /// Overwrites every column of the row with the given id, including CreatedBy and
        /// CreatedDate, which are set to the current user and time; it runs without a transaction
        /// scope.
        /// </summary>
        public static void UpdateCustomSQLQuery(BizTalkEnvironmentSetting environment, CustomSQLQuery query, string domainName, string userName)
        {
            CustomSQLQueryValidation(query);

            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append("UPDATE {0} SET [EnvironmentId]=@environmentId, [QueryName]=@queryName, [SqlInstanceName]=@sqlInstanceName, [DatabaseName]=@databaseName, [IsGlobalQuery]=@isGlobalQuery,[AuthenticationMode]=@authenticationMode,[UserName]= @userName,[Password]=@password, [SqlQuery]=@sqlQuery, [CreatedBy]=@createdBy, [CreatedDate]=@createdDate ");
            sbQuery.Append("WHERE Id=@id");

            string query1 = string.Format(sbQuery.ToString(), SqlTableNames.selvetro_data_CustomSQLQuery);           

            using (SqlConnection cn = new SqlConnection(RenreTroConnectionString))
            {
                
                cn.Open();
                using (SqlCommand cmd = new SqlCommand(query1))
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.Connection = cn;
                    cmd.Parameters.Add("@id", SqlDbType.UniqueIdentifier);
                    // The query's id must be a GUID string; an id matching no row makes the UPDATE
                    // affect zero rows without any error.
                    cmd.Parameters["@id"].Value = SqlGuid.Parse(query.id);
                    cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                    cmd.Parameters["@environmentId"].Value = SqlGuid.Parse(environment.id);
                    cmd.Parameters.Add("@queryName", SqlDbType.VarChar);
                    cmd.Parameters["@queryName"].Value = query.name;
                    cmd.Parameters.Add("@sqlInstanceName", SqlDbType.VarChar);
                    cmd.Parameters["@sqlInstanceName"].Value = query.sqlInstance;
                    cmd.Parameters.Add("@databaseName", SqlDbType.VarChar);
                    cmd.Parameters["@databaseName"].Value = query.database;
                    cmd.Parameters.Add("@isGlobalQuery", SqlDbType.Bit);
                    cmd.Parameters["@isGlobalQuery"].Value = query.isGlobal;
                    cmd.Parameters.Add("@authenticationMode", SqlDbType.NVarChar);
                    cmd.Parameters["@authenticationMode"].Value = query.authenticationMode;
                    cmd.Parameters.Add("@userName", SqlDbType.NVarChar);
                    cmd.Parameters["@userName"].Value = query.userName;
                    cmd.Parameters.Add("@password", SqlDbType.NVarChar);
                    cmd.Parameters["@password"].Value = query.password;
                    cmd.Parameters.Add("@sqlQuery", SqlDbType.NText);
                    cmd.Parameters["@sqlQuery"].Value = query.sqlQuery;
                    cmd.Parameters.Add("@createdBy", SqlDbType.VarChar);
                    cmd.Parameters["@createdBy"].Value = domainName + "\\" + userName;
                    cmd.Parameters.Add("@createdDate", SqlDbType.DateTime);
                    cmd.Parameters["@createdDate"].Value = Helper.GetTimeStamp();

                    cmd.ExecuteNonQuery();

                }
            }           
        }

        /// <summary>
        /// Removes the query id from every access policy of the environment, then deletes the query
        /// row, all inside one transaction scope.
        /// </summary>
        internal static void DeleteCustomSQLQuery(BizTalkEnvironmentSetting environment, string queryId)
        {
            DatabaseManager dbManager = new DatabaseManager();

            using (var dbTransaction = DatabaseManager.CreateTransactionScope())
            {
                string query = string.Format(@"SELECT Id, SerializedUserAccessPolicy FROM {0} WHERE EnvironmentId = @environmentId", SqlTableNames.selvetro_admin_UserAccessPolicy);
                SqlCommand cmd = new SqlCommand(query);
                cmd.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
                cmd.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
                // Reads every policy of the environment, since any user may have been granted the
                // query.
                DataTable userAccessPolicies = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);

                if (userAccessPolicies.Rows != null && userAccessPolicies.Rows.Count > 0)
                {
                    foreach (DataRow userAccessPolicyId in userAccessPolicies.Rows)
                    {
                        string id = Convert.ToString(userAccessPolicyId["Id"]);
                        string userAccessPolicy = Convert.ToString(userAccessPolicyId["SerializedUserAccessPolicy"]);
                        UserAccessPolicy userAccessPolicyObject = XmlSerializerHelper.Deserialize<UserAccessPolicy>(userAccessPolicy);
                        // Policies without a custom SQL query list are skipped and not rewritten.
                        if (userAccessPolicyObject != null && userAccessPolicyObject.customSQLAdvancedUserAccessPolicy != null && userAccessPolicyObject.customSQLAdvancedUserAccessPolicy.queryList != null)
                        {
                            // Remove only drops the first matching entry, so a duplicated id would
                            // leave a copy in the list.
                            if (userAccessPolicyObject.customSQLAdvancedUserAccessPolicy.queryList.Contains(queryId))
                            {
                                userAccessPolicyObject.customSQLAdvancedUserAccessPolicy.queryList.Remove(queryId);
                            }

                            // Every policy that has a query list is reserialised and written back,
                            // whether or not it contained the id.
                            userAccessPolicy = XmlSerializerHelper.Serialize<UserAccessPolicy>(userAccessPolicyObject).OuterXml;
                            string updateUserAccessPolicyQuery = string.Format(@"UPDATE {0} SET SerializedUserAccessPolicy=@serializedUserAccessPolicy WHERE Id = @id", SqlTableNames.selvetro_admin_UserAccessPolicy);
                            using (SqlConnection cn = new SqlConnection(RenreTroConnectionString))
                            using (SqlCommand updateCmd = new SqlCommand(updateUserAccessPolicyQuery, cn))
                            {
                                updateCmd.Parameters.AddWithValue("@serializedUserAccessPolicy", (object)userAccessPolicy ?? DBNull.Value);
                                updateCmd.Parameters.AddWithValue("@id", (object)id ?? DBNull.Value);
                                cn.Open();
                                updateCmd.ExecuteNonQuery();
                            }
                        }
                    }
                }

                // The query row is deleted after the policies are updated, and both commit only
                // when Complete runs.
                string deleteQuery = string.Format(@"DELETE FROM {0} WHERE Id=@queryId", SqlTableNames.selvetro_data_CustomSQLQuery);
                using (SqlConnection cn = new SqlConnection(RenreTroConnectionString))
                using (SqlCommand deleteCmd = new SqlCommand(deleteQuery, cn))
                {
                    deleteCmd.Parameters.Add("@queryId", SqlDbType.NVarChar);
                    deleteCmd.Parameters["@queryId"].Value = (object)queryId ?? DBNull.Value;
                    cn.Open();
                    deleteCmd.ExecuteNonQuery();
                }

                dbTransaction.Complete();
            }
        }

        /// <summary>
        /// Seeds default queries by running an embedded SQL script after filling its placeholders
        /// with this environment's BizTalk database and instance names.
        /// </summary>
        internal static void StoreDefaultCustomSQLQueries(BizTalkEnvironmentSetting environment)
        {
            try
            {
                // Failures anywhere in this method, including a missing resource, a failed group
                // property lookup or a failing script, are caught below and ignored.
                string resource;
                using (
                    StreamReader sr =
                        new StreamReader(
                            Assembly.GetExecutingAssembly().GetManifestResourceStream(
                                "Zalvofen.RenreTro.BusinessService.Resources.DefaultCustomSQLQueries.sql")))
                {
                    resource = sr.ReadToEnd();

                    string trackingDBName = BizTalkMgmtDb.GetAdmGroupProperty("TrackingDBName",
                                                                              environment.mgmtDbSqlInstanceName,
                                                                              environment.mgmtDbName);
                    string trackingDBServerName =
                        BizTalkMgmtDb.GetAdmGroupProperty("TrackingDBServerName", environment.mgmtDbSqlInstanceName,
                                                          environment.mgmtDbName);
                    string subscriptionDBName = BizTalkMgmtDb.GetAdmGroupProperty("SubscriptionDBName",
                                                                                  environment.mgmtDbSqlInstanceName,
                                                                                  environment.mgmtDbName);
                    string subscriptionDBServerName = BizTalkMgmtDb.GetAdmGroupProperty("SubscriptionDBServerName",
                                                                                        environment.mgmtDbSqlInstanceName,
                                                                                        environment.mgmtDbName);


                    // Placeholders are plain string replacements, so every occurrence in the
                    // script is replaced, e.g. each "##BizTalkDTADb##" becomes the tracking
                    // database name.
                    resource = resource.Replace("##BizTalkDTADb##", trackingDBName);
                    resource = resource.Replace("##BizTalkDTASQLInstance##", trackingDBServerName);
                    resource = resource.Replace("##BizTalkMsgBoxDb##", subscriptionDBName);
                    resource = resource.Replace("##BizTalkMsgBoxSQLInstance##", subscriptionDBServerName);
                    //To store mgmtDb name and SQL instance for fetching management db sql queries
                    resource = resource.Replace("##BizTalkMgmtDb##", environment.mgmtDbName);
                    resource = resource.Replace("##BizTalkMgmtSQLInstance##", environment.mgmtDbSqlInstanceName);
                }
                using (SqlConnection cn = new SqlConnection(RenreTroConnectionString))
                {
                    // The whole script is sent as one batch on a single connection.
                    SqlCommand cmd = new SqlCommand(resource, cn);
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {

            }            
        }

        /// <summary>
        /// Null or empty passwords are returned unchanged; others are encrypted for the client.
        /// </summary>
        private static string EncryptSQLQueryCredentialsToClient(string password)
        {
            if (!string.IsNullOrEmpty(password))
            {
                password = RenreTroCryptoGraphyHandler.EncryptToClient(password);
            }
            return password;
        }
        #endregion

        #region SQL Injection Pattern Check

        /// <summary>
        /// Throws for a null query, for empty instance, database or query text, for text lacking
        /// SELECT or EXEC, and for text containing any listed data-changing keyword.
        /// </summary>
        private static void CustomSQLQueryValidation(CustomSQLQuery query)
        {
            if (query == null)
                throw new Exception("Query object passed is null.");
            // Only the empty string is rejected here; a null instance or database name passes
            // these checks.
            if(query.sqlInstance == string.Empty)
                throw new Exception("SQL Instance name not present in the supplied query");

            if (query.database == string.Empty)
                throw new Exception("Database name not present in the supplied query");

            if (query.sqlQuery == string.Empty)
                throw new Exception("SQL Query supplied is empty");

            // Uppercasing before the checks makes the keyword tests case-insensitive, and comments
            // are stripped so keywords inside comments are ignored; a null query text throws at
            // this call.
            var sqlQuery = UtilityHelper.StripComments(query.sqlQuery.ToUpperInvariant());

            // Word boundaries mean keywords match only as whole words, e.g. "SELECT LASTUPDATED
            // FROM T" passes while "SELECT NAME INTO #T FROM X" is rejected for INTO.
            var pattern = @"\b(ALTER|CREATE|DELETE|DROP|INSERT( +INTO){0,1}|INTO|MERGE|TRUNCATE|UPDATE|SET|DBCC)\b";

            // Contains checks substrings, so the query only needs SELECT or EXEC somewhere in its
            // text.
            if (!sqlQuery.Contains("SELECT") && !sqlQuery.Contains("EXEC") && !sqlQuery.Contains("EXECUTE"))
                throw new Exception("Invalid SQL query, missing either 'SELECT' or 'EXEC(UTE)' in sql statement");

            Match match = Regex.Match(sqlQuery, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);

            // The first forbidden keyword found is named in the message.
            if (match.Success)
                throw new Exception(string.Format("Found the match of database reserved keyword: {0} which concerns the SQL injection in the query {1}", match.Value, query));
        }
        #endregion
    }
}
