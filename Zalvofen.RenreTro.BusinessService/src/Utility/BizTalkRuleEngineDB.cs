/*
 * Reads BizTalk Business Rule Engine deployment history from a rule database whose instance and
 * name are fixed at construction. GetDeploymentHistory runs a stored procedure through
 * DatabaseManager. It then maps each returned row to a history entry, translating the deployed
 * indicator with ConvertToPolicyStatus.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// This class is responsible for operations specific to the BRE Rule Engine Database
    /// </summary>
    internal class BizTalkRuleEngineDb
    {
        // BizTalk Rule Engine database name and the associated SQL instance name
        private readonly string _ruleDbSQLInstanceName = string.Empty;
        /// <summary>
        /// Both names are set once in the constructor and passed on every query, so one instance
        /// always targets the same rule database.
        /// </summary>
        private readonly string _ruleDbName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="BizTalkRuleEngineDb" /> class.
        /// </summary>
        /// <param name="ruleDbSQLInstanceName">Name of the rule database SQL instance.</param>
        /// <param name="ruleDbName">Name of the rule database.</param>
        internal BizTalkRuleEngineDb(string ruleDbSQLInstanceName, string ruleDbName)
        {
            _ruleDbSQLInstanceName = ruleDbSQLInstanceName;
            _ruleDbName = ruleDbName;
        }

        /// <summary>
        /// Retrieves the rule engine deployment history items starting the supplied record id
        /// </summary>
        /// <param name="startingHistoryId">The starting history id.</param>
        /// <returns></returns>
        internal BREDeploymentHistoryCollection GetDeploymentHistory(long startingHistoryId)
        {
            DatabaseManager manager = new DatabaseManager();

            // The command is built without a connection. The instance and database names are
            // handed to ExecuteSQLQuery separately.
            SqlCommand command = new SqlCommand("re_getdeploymenthistory");
            command.CommandType = CommandType.StoredProcedure;
            // The procedure's @since_id receives the caller's starting id, which sets where the
            // returned history begins.
            command.Parameters.AddWithValue("@since_id", startingHistoryId);
            DataTable result = manager.ExecuteSQLQuery(_ruleDbSQLInstanceName, _ruleDbName, command);

            BREDeploymentHistoryCollection historyCollection = new BREDeploymentHistoryCollection();

            // Rows are added in the order the procedure returns them. An empty result gives an
            // empty collection, not null.
            foreach (DataRow row in result.Rows)
            {
                // Columns are read by name. bDeployedInd becomes a status, for example 1 gives
                // Deployed, 0 gives Published and 2 gives Unknown.
                historyCollection.Add(new BREDeploymentHistory
                {
                    policyName = Convert.ToString(row["strName"]),
                    majorRevision = Convert.ToInt32(row["nMajor"]),
                    minorRevision = Convert.ToInt32(row["nMinor"]),
                    status = ConvertToPolicyStatus(Convert.ToInt32(row["bDeployedInd"])),
                    timestamp = Helper.ConvertToUTCDateTimeString(row["dtTimeStamp"])
                });
            }

            return historyCollection;
        }

        internal BREPolicyAuditHistoryCollection GetPolicyAuditHistory()
        {
            return null;
        }

        // Converts the deployment status code to the policy status enumeration value
        private BREPolicyStatus ConvertToPolicyStatus(int status)
        {
            // Only the codes 1 and 0 have a meaning. Any other value, such as 5, falls through to
            // Unknown rather than throwing.
            if (status == 1) return BREPolicyStatus.Deployed;
            if (status == 0) return BREPolicyStatus.Published;
            else return BREPolicyStatus.Unknown;
        }
    }
}
