/*
 * Supplies the distinct values of one caller-chosen column from a governance table, scoped to one
 * environment. Each method formats a SELECT DISTINCT ... ORDER BY 1 over its own table and binds
 * the environment id as a parameter. It then runs the query through a new DatabaseManager with the
 * shared connection string and reads the named column back from each row. A property name equal to
 * username, ignoring case, is replaced by DomainName and UserName joined with a backslash and
 * aliased to that name, so the same column lookup works in both branches. ESB action values are
 * delegated to EsbExceptionDb instead.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    /// <summary>
    /// Every member is static, so callers use the type without creating an instance.
    /// </summary>
    internal class GovernanceDb
    {
        /// <summary>
        /// Resolved in the static initializer and used by every query in the class. Without a
        /// RenreTroConnectionString entry, the first access to the class fails with a type
        /// initialization error.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        /// <summary>
        /// propertyName becomes a bracketed column identifier, and doubling any ] keeps it a single
        /// identifier, so a]b becomes [a]]b]. The lookup on each row uses propertyName unchanged,
        /// so the result column must carry that exact name; the bracketed select or the alias
        /// provides it. An empty table yields an empty list, and NULL values come back as empty
        /// strings.
        /// </summary>
        internal static List<string> GetDistinctServiceInstanceColumnValues(BizTalkEnvironmentSetting environment, string propertyName)
        {
            string sqlQuery = string.Empty;
            // ToLower and Trim mean that " UserName " with surrounding spaces also takes the
            // joined-name branch, and its alias keeps those spaces.
            if (!propertyName.ToLower().Trim().Equals("username"))
            {
                sqlQuery = string.Format(@"SELECT DISTINCT [{0}] FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1", propertyName.Replace("]", "]]"), SqlTableNames.selvetro_governance_ServiceInstance);
            }
            else
            {
                // The alias is the caller's text, so dr[propertyName] below finds the joined
                // DomainName\UserName column.
                sqlQuery = string.Format(@"SELECT DISTINCT DomainName +'\' + UserName as '{0}' FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1", propertyName, SqlTableNames.selvetro_governance_ServiceInstance);
            }
            SqlCommand cmd = new SqlCommand(sqlQuery);
            // The environment id is bound as nvarchar rather than written into the text, and the
            // table name comes from SqlTableNames, so only the column part of the query text
            // depends on input.
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            cmd.Parameters["@environmentId"].Value = environment.id;
            DatabaseManager dbManager = new DatabaseManager();
            // Nothing in this method catches exceptions, so any failure raised by ExecuteSQLQuery
            // reaches the caller.
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            List<string> objReturnValue = new List<string>();
            // A null table from ExecuteSQLQuery is treated as no rows.
            if (dt != null)
                objReturnValue.AddRange(dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));

            return objReturnValue;
        }
        /// <summary>
        /// Same pattern as the service instance query, run against the host instance table.
        /// </summary>
        internal static List<string> GetDistinctHostInstanceColumnValues(BizTalkEnvironmentSetting environment, string propertyName)
        {
            string sqlQuery = string.Empty;
            if (!propertyName.ToLower().Trim().Equals("username"))
            {
                sqlQuery = string.Format(@"SELECT DISTINCT [{0}] FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1", propertyName.Replace("]", "]]"), SqlTableNames.selvetro_governance_HostInstance);
            }
            else
            {
                sqlQuery = string.Format(@"SELECT DISTINCT DomainName +'\' + UserName as '{0}' FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1", propertyName, SqlTableNames.selvetro_governance_HostInstance);
            }
            SqlCommand cmd = new SqlCommand(sqlQuery);
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            cmd.Parameters["@environmentId"].Value = environment.id;
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            List<string> objReturnValue = new List<string>();
            if (dt != null)
                objReturnValue.AddRange(dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));

            return objReturnValue;
        }
        /// <summary>
        /// Same pattern, run against the server table.
        /// </summary>
        internal static List<string> GetDistinctServerColumnValues(BizTalkEnvironmentSetting environment, string propertyName)
        {
            string sqlQuery = string.Empty;
            if (!propertyName.ToLower().Trim().Equals("username"))
            {
                sqlQuery = string.Format(@"SELECT DISTINCT [{0}] FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1", propertyName.Replace("]", "]]"), SqlTableNames.selvetro_governance_Server);
            }
            else
            {
                sqlQuery = string.Format(@"SELECT DISTINCT DomainName +'\' + UserName as '{0}' FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1", propertyName, SqlTableNames.selvetro_governance_Server);
            }
            SqlCommand cmd = new SqlCommand(sqlQuery);
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            cmd.Parameters["@environmentId"].Value = environment.id;
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            List<string> objReturnValue = new List<string>();
            if (dt != null)
                objReturnValue.AddRange(dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));

            return objReturnValue;
        }
        internal static List<string> GetDistinctApplicationArtifactColumnValues(BizTalkEnvironmentSetting environment, string propertyName)
        {

            // A request for ApplicationName is rewritten to ApplictionName before the query is
            // built. Both the selected column and the row lookup then use that spelling, so the
            // caller receives the values of the ApplictionName column.
            propertyName = (propertyName == "ApplicationName") ? "ApplictionName" : propertyName;

            string sqlQuery = string.Empty;
            if (!propertyName.ToLower().Trim().Equals("username"))
            {
               sqlQuery = string.Format(@"SELECT DISTINCT [{0}] FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1", propertyName.Replace("]", "]]"), SqlTableNames.selvetro_governance_Application);
            }
            else
            {
                sqlQuery = string.Format(@"SELECT DISTINCT DomainName +'\' + UserName as '{0}'  FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1", propertyName, SqlTableNames.selvetro_governance_Application);
            }
            SqlCommand cmd = new SqlCommand(sqlQuery);
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            cmd.Parameters["@environmentId"].Value = environment.id;
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            List<string> objReturnValue = new List<string>();
            if (dt != null)
                objReturnValue.AddRange(dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));

            return objReturnValue;
        }
        /// <summary>
        /// Delegates entirely to EsbExceptionDb, constructed for this environment and queried with
        /// the same id; none of the SQL in this class applies.
        /// </summary>
        internal static List<string> GetDistinctESBActionColumnValues(BizTalkEnvironmentSetting environment, string propertyName)
        {
            var esbDB = new EsbExceptionDb(environment.id); 
            return esbDB.GetDistinctESBAuditDataColumn(environment.id, propertyName);
        }
        /// <summary>
        /// Same pattern, run against the rules table.
        /// </summary>
        internal static List<string> GetDistinctRulesColumnValues(BizTalkEnvironmentSetting environment, string propertyName)
        {
            string sqlQuery = string.Empty;
            if (!propertyName.ToLower().Trim().Equals("username"))
            {
                sqlQuery = string.Format(@"SELECT DISTINCT [{0}] FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1", propertyName.Replace("]", "]]"), SqlTableNames.selvetro_governance_rules);
            }
            else
            {
                sqlQuery = string.Format(@"SELECT DISTINCT  DomainName +'\' + UserName as '{0}' FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1",propertyName, SqlTableNames.selvetro_governance_rules);
            }
            SqlCommand cmd = new SqlCommand(sqlQuery);
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            cmd.Parameters["@environmentId"].Value = environment.id;
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            List<string> objReturnValue = new List<string>();
            if (dt != null)
                objReturnValue.AddRange(dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));

            return objReturnValue;
        }
        /// <summary>
        /// Reads the audit history table, narrowed to one auditType. Rows whose EnvironmentId
        /// equals Guid.Empty are returned alongside the environment's own rows, and DISTINCT merges
        /// any value that appears in both.
        /// </summary>
        internal static List<string> GetDistinctRenreTroAuditColumnValues(BizTalkEnvironmentSetting environment, string propertyName, GovernanceAuditType auditType)
        {
            string sqlQuery = string.Empty;
            Guid emptyGuid = Guid.Empty;
            if (!propertyName.ToLower().Trim().Equals("username"))
            {
                sqlQuery = string.Format(@"SELECT DISTINCT [{0}] FROM {1} WHERE (EnvironmentId = @environmentId OR EnvironmentId=@emptyGuid) AND AuditType=@auditType ORDER BY 1", propertyName.Replace("]", "]]"), SqlTableNames.selvetro_audit_History);
            }
            else
            {
                // The joined-name branch keeps the same environment and audit-type filters, so
                // user names are also limited to that audit type.
                sqlQuery = string.Format(@"SELECT DISTINCT DomainName +'\' + UserName as '{0}'  FROM {1} WHERE (EnvironmentId = @environmentId OR EnvironmentId=@emptyGuid) AND AuditType=@auditType ORDER BY 1", propertyName, SqlTableNames.selvetro_audit_History);
            }
            SqlCommand cmd = new SqlCommand(sqlQuery);
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            cmd.Parameters["@environmentId"].Value = environment.id;
            cmd.Parameters.Add("@emptyGuid", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@emptyGuid"].Value = emptyGuid;
            cmd.Parameters.Add("@auditType", SqlDbType.NVarChar);
            cmd.Parameters["@auditType"].Value = auditType;
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            List<string> objReturnValue = new List<string>();
            if (dt != null)
                objReturnValue.AddRange(dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));

            return objReturnValue;
        }
        internal static List<string> GetDistinctTrackingManagerValues(BizTalkEnvironmentSetting environment, string propertyName)
        {
            string sqlQuery = string.Empty;
            // Unlike most methods here, this comparison does not trim. " UserName" with a leading
            // space therefore takes the bracketed branch and selects a column whose name includes
            // that space.
            if (!propertyName.Equals("UserName", StringComparison.OrdinalIgnoreCase))
            {
                sqlQuery = string.Format(@"SELECT DISTINCT [" + propertyName.Replace("]", "]]") + "] FROM " + SqlTableNames.selvetro_governance_TrackingManager + " WHERE EnvironmentId = @environmentId ORDER BY 1");
            }
            else
            {
                sqlQuery = string.Format(@"SELECT DISTINCT DomainName +'\' + UserName as '" + propertyName + "'  FROM " + SqlTableNames.selvetro_governance_TrackingManager + " WHERE EnvironmentId = @environmentId ORDER BY 1");
            }
            SqlCommand cmd = new SqlCommand(sqlQuery);
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            cmd.Parameters["@environmentId"].Value = environment.id;
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            List<string> objReturnValue = new List<string>();
            if (dt != null)
                objReturnValue.AddRange(dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));

            return objReturnValue;
        }
        internal static List<string> GetDistinctLogicAppsColumnValues(BizTalkEnvironmentSetting environment, string propertyName, GovernanceAuditType auditType)
        {
            string sqlQuery = string.Empty;
            Guid emptyGuid = Guid.Empty;
            // Compares case-insensitively without trimming, like the tracking manager query. The
            // SQL filters on environment only, so auditType does not narrow the results.
            if (!propertyName.Equals("username", StringComparison.OrdinalIgnoreCase))
            {
                sqlQuery = string.Format(@"SELECT DISTINCT [{0}] FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1", propertyName.Replace("]", "]]"), SqlTableNames.selvetro_governance_LogicApps);
            }
            else
            {
                sqlQuery = string.Format(@"SELECT DISTINCT  DomainName +'\' + UserName as '{0}' FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1", propertyName, SqlTableNames.selvetro_governance_LogicApps);
            }
            SqlCommand cmd = new SqlCommand(sqlQuery);
            cmd.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            cmd.Parameters["@environmentId"].Value = environment.id;
            cmd.Parameters.Add("@emptyGuid", SqlDbType.UniqueIdentifier);
            cmd.Parameters["@emptyGuid"].Value = emptyGuid;
            cmd.Parameters.Add("@auditType", SqlDbType.NVarChar);
            cmd.Parameters["@auditType"].Value = auditType;
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dt = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            List<string> objReturnValue = new List<string>();
            if (dt != null)
                objReturnValue.AddRange(dt.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));

            return objReturnValue;
        }
    }
}
