/*
 * Lists the distinct values of one column of a governance table, or of the audit history, for a
 * single BizTalk environment. Most methods build a SELECT DISTINCT over the column named by
 * propertyName, filter on the environment id passed as a parameter, and run the query through
 * DatabaseManager against the configured connection string. Each row is then read back under that
 * same name. A propertyName of username, in any case and ignoring surrounding spaces, instead
 * yields DomainName and UserName joined by a backslash, aliased to propertyName so the read-back
 * still finds it. The ESB action lookup hands off to EsbExceptionDb instead of building SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.V2.Managers.Database
{
    internal class GovernanceDb
    {
        /// <summary>
        /// Read once from the application configuration when the class is first used. Every method
        /// here that builds its own SQL shares it.
        /// </summary>
        private static readonly string RenreTroConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        internal static List<string> GetDistinctServiceInstanceColumnValues(BizTalkEnvironmentSetting environment, string propertyName)
        {
            string sqlQuery = string.Empty;

            // The comparison trims and lowercases first, so "UserName" and " username " both take
            // the combined-name branch.
            if (!propertyName.ToLower().Trim().Equals("username"))
            {
                // Doubling ] keeps the whole name inside the square brackets, so Host]Id becomes
                // [Host]]Id]. ORDER BY 1 sorts on the single selected column.
                sqlQuery = string.Format("SELECT DISTINCT [{0}] FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1",
                    propertyName.Replace("]", "]]"),
                       SqlTableNames.selvetro_governance_ServiceInstance);
            }
            else
            {
                sqlQuery = string.Format("SELECT DISTINCT DomainName +'\\' + UserName as '{0}' FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1",
                    propertyName.Replace("'", "''"),
                    SqlTableNames.selvetro_governance_ServiceInstance);

            }
            List<string> distinctColumnValues = new List<string>();

            System.Data.SqlClient.SqlCommand saveSqlCommand = new System.Data.SqlClient.SqlCommand(sqlQuery);
            // The environment id travels as an NVarChar parameter rather than being written into
            // the query text.
            saveSqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            saveSqlCommand.Parameters["@environmentId"].Value = environment.id;

            Managers.Database.DatabaseManager dbManager = new Managers.Database.DatabaseManager();
            System.Data.DataTable dtRule = dbManager.ExecuteSQLQuery(RenreTroConnectionString, saveSqlCommand);

            // A null table leaves the list empty instead of throwing. A NULL value in a row
            // becomes an empty string through Convert.ToString.
            if (dtRule != null)
            {

                // Rows are read by propertyName, which matches either the bracketed column name or
                // the alias set in the username branch.
                distinctColumnValues.AddRange(
                    dtRule.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));
                return distinctColumnValues;
            }

            return distinctColumnValues;
        }
        /// <summary>
        /// Same query shape as the service instance lookup, run over the host instance table.
        /// </summary>
        internal static List<string> GetDistinctHostInstanceColumnValues(BizTalkEnvironmentSetting environment, string propertyName)
        {
            string sqlQuery = string.Empty;

            if (!propertyName.ToLower().Trim().Equals("username"))
            {
                sqlQuery = string.Format("SELECT DISTINCT [{0}] FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1",
                    propertyName.Replace("]", "]]"),
                       SqlTableNames.selvetro_governance_HostInstance);
            }
            else
            {
                sqlQuery = string.Format("SELECT DISTINCT DomainName +'\\' + UserName as '{0}' FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1",
                    propertyName.Replace("'", "''"), SqlTableNames.selvetro_governance_HostInstance);

            }
            List<string> distinctColumnValues = new List<string>();

            System.Data.SqlClient.SqlCommand saveSqlCommand = new System.Data.SqlClient.SqlCommand(sqlQuery);
            saveSqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            saveSqlCommand.Parameters["@environmentId"].Value = environment.id;

            Managers.Database.DatabaseManager dbManager = new Managers.Database.DatabaseManager();
            System.Data.DataTable dtRule = dbManager.ExecuteSQLQuery(RenreTroConnectionString, saveSqlCommand);

            if (dtRule != null)
            {

                distinctColumnValues.AddRange(
                    dtRule.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));
                return distinctColumnValues;
            }

            return distinctColumnValues;
        }

        /// <summary>
        /// Same query shape as the service instance lookup, run over the server table.
        /// </summary>
        internal static List<string> GetDistinctServerColumnValues(BizTalkEnvironmentSetting environment, string propertyName)
        {
            string sqlQuery = string.Empty;

            if (!propertyName.ToLower().Trim().Equals("username"))
            {
                sqlQuery = string.Format("SELECT DISTINCT [{0}] FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1",
                    propertyName.Replace("]", "]]"),
                       SqlTableNames.selvetro_governance_Server);
            }
            else
            {
                sqlQuery = string.Format("SELECT DISTINCT DomainName +'\\' + UserName as '{0}' FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1",
                    propertyName.Replace("'", "''"), SqlTableNames.selvetro_governance_Server);

            }

            List<string> distinctColumnValues = new List<string>();

            System.Data.SqlClient.SqlCommand saveSqlCommand = new System.Data.SqlClient.SqlCommand(sqlQuery);
            saveSqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            saveSqlCommand.Parameters["@environmentId"].Value = environment.id;

            Managers.Database.DatabaseManager dbManager = new Managers.Database.DatabaseManager();
            System.Data.DataTable dtRule = dbManager.ExecuteSQLQuery(RenreTroConnectionString, saveSqlCommand);

            if (dtRule != null)
            {

                distinctColumnValues.AddRange(
                    dtRule.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));
                return distinctColumnValues;
            }

            return distinctColumnValues;
        } 

        /// <summary>
        /// Same query shape, run over the application table, with one requested name remapped
        /// first.
        /// </summary>
        internal static List<string> GetDistinctApplicationArtifactColumnValues(BizTalkEnvironmentSetting environment, string propertyName)
        {
            // A request for ApplicationName becomes ApplictionName. The rewritten name is used
            // both in the SELECT and when reading rows back, so the two stay in step.
            propertyName = ((propertyName == "ApplicationName")
                ? "ApplictionName"
                : propertyName);

            string sqlQuery = string.Empty;

            if (!propertyName.ToLower().Trim().Equals("username"))
            {
                sqlQuery = string.Format("SELECT DISTINCT [{0}] FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1",
                    propertyName.Replace("]", "]]"),
                       SqlTableNames.selvetro_governance_Application);
            }
            else
            {
                sqlQuery = string.Format("SELECT DISTINCT DomainName +'\\' + UserName as '{0}'  FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1",
                    propertyName.Replace("'", "''"), SqlTableNames.selvetro_governance_Application);

            }

            List<string> distinctColumnValues = new List<string>();

            System.Data.SqlClient.SqlCommand saveSqlCommand = new System.Data.SqlClient.SqlCommand(sqlQuery);
            saveSqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            saveSqlCommand.Parameters["@environmentId"].Value = environment.id;

            Managers.Database.DatabaseManager dbManager = new Managers.Database.DatabaseManager();
            System.Data.DataTable dtRule = dbManager.ExecuteSQLQuery(RenreTroConnectionString, saveSqlCommand);

            if (dtRule != null)
            {

                distinctColumnValues.AddRange(
                    dtRule.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));
                return distinctColumnValues;
            }

            return distinctColumnValues;
        }

        /// <summary>
        /// No SQL is built here. The environment id goes both to the EsbExceptionDb constructor and
        /// to the lookup, and the list that comes back is returned as is.
        /// </summary>
        internal static List<string> GetDistinctESBActionColumnValues(BizTalkEnvironmentSetting environment, string propertyName)
        {
            EsbExceptionDb esbExceptionDb = new EsbExceptionDb(environment.id);

            List<string> distinctColumnValues = esbExceptionDb.GetDistinctESBAuditDataColumn(environment.id, propertyName);

            return distinctColumnValues;
        }

        /// <summary>
        /// Same query shape as the service instance lookup, run over the rules table.
        /// </summary>
        internal static List<string> GetDistinctRulesColumnValues(BizTalkEnvironmentSetting environment, string propertyName)
        {
            string sqlQuery = string.Empty;

            if (!propertyName.ToLower().Trim().Equals("username"))
            {
                sqlQuery = string.Format("SELECT DISTINCT [{0}] FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1",
                    propertyName.Replace("]", "]]"),
                        SqlTableNames.selvetro_governance_rules);
            }
            else
            {
                sqlQuery = string.Format("SELECT DISTINCT  DomainName +'\\' + UserName as '{0}' FROM {1} WHERE EnvironmentId = @environmentId ORDER BY 1",
                    propertyName.Replace("'", "''"), SqlTableNames.selvetro_governance_rules);

            }

            List<string> distinctColumnValues = new List<string>();

            System.Data.SqlClient.SqlCommand saveSqlCommand = new System.Data.SqlClient.SqlCommand(sqlQuery);
            saveSqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            saveSqlCommand.Parameters["@environmentId"].Value = environment.id;

            Managers.Database.DatabaseManager dbManager = new Managers.Database.DatabaseManager();
            System.Data.DataTable dtRule = dbManager.ExecuteSQLQuery(RenreTroConnectionString, saveSqlCommand);

            if (dtRule != null)
            {

                distinctColumnValues.AddRange(
                    dtRule.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));
                return distinctColumnValues;
            }

            return distinctColumnValues;
        }
        /// <summary>
        /// Same pattern over the audit history, with two extra filters. Rows must have the given
        /// auditType, and their EnvironmentId must be either the requested one or Guid.Empty, so
        /// rows stored under Guid.Empty are returned for every environment.
        /// </summary>
        internal static List<string> GetDistinctRenreTroAuditColumnValues(BizTalkEnvironmentSetting environment, string propertyName, GovernanceAuditType auditType)
        {
            string sqlQuery = string.Empty;
            Guid emptyGuid = Guid.Empty;
            if (!propertyName.ToLower().Trim().Equals("username"))
            {
                sqlQuery = string.Format("SELECT DISTINCT [{0}] FROM {1} WHERE (EnvironmentId = @environmentId OR EnvironmentId=@emptyGuid) AND AuditType=@auditType ORDER BY 1",
                    propertyName.Replace("]", "]]"),
                       SqlTableNames.selvetro_audit_History);
            }
            else
            {
                sqlQuery = string.Format("SELECT DISTINCT DomainName +'\\' + UserName as '{0}'  FROM {1} WHERE (EnvironmentId = @environmentId OR EnvironmentId=@emptyGuid) AND AuditType=@auditType ORDER BY 1",
                    propertyName.Replace("'", "''"), SqlTableNames.selvetro_audit_History);
            }

            List<string> distinctColumnValues = new List<string>();

            System.Data.SqlClient.SqlCommand saveSqlCommand = new System.Data.SqlClient.SqlCommand(sqlQuery);
            saveSqlCommand.Parameters.Add("@environmentId", SqlDbType.NVarChar);
            saveSqlCommand.Parameters["@environmentId"].Value = environment.id;

            // This parameter is typed UniqueIdentifier, unlike @environmentId, because its value
            // is a Guid.
            saveSqlCommand.Parameters.Add("@emptyGuid", SqlDbType.UniqueIdentifier);
            saveSqlCommand.Parameters["@emptyGuid"].Value = emptyGuid;

            saveSqlCommand.Parameters.Add("@auditType", SqlDbType.NVarChar);
            // The enum value itself is assigned here, while the parameter is declared as NVarChar.
            saveSqlCommand.Parameters["@auditType"].Value = auditType;

            Managers.Database.DatabaseManager dbManager = new Managers.Database.DatabaseManager();
            System.Data.DataTable dtRule = dbManager.ExecuteSQLQuery(RenreTroConnectionString, saveSqlCommand);

            if (dtRule != null)
            {

                // The read-back works as in the other methods: rows are looked up by propertyName,
                // and a null table falls through to the empty list below.
                distinctColumnValues.AddRange(
                    dtRule.Rows.Cast<DataRow>().Select(dr => Convert.ToString(dr[propertyName.ToString()])));
                return distinctColumnValues;
            }

            return distinctColumnValues;
        }  
    }
}
