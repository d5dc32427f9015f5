/*
 * Records business-rule policy operations and reads them back one page at a time.
 * ManageAuditRulesOperation writes one row to the governance rules table on its own connection. It
 * then builds a JSON broadcast message and passes it, with a parameter list, to
 * InsertBroadcastMessage of the same-named class in the Database namespace. GetRulesAuditData
 * returns the governance rows of one environment, newest first, joined to user profiles for an
 * avatar image.
 */
using System;
using System.Collections.Generic;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Data.SqlTypes;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Text;
using System.Linq;
using System.Web.Script.Serialization;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
namespace Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database
{
    public class GovernanceAuditDb
    {
        /// <summary>
        /// Read once when the type is initialised. A missing RenreTroConnectionString entry makes
        /// that initialisation fail, so every member of the class then throws.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        
        internal static void ManageAuditRulesOperation(BizTalkEnvironmentSetting environment, string domainName, string userName, string policyName, string policyVersion, RuleAuditOperation operation)
        {
            // One timestamp is taken first and used for both inserts, so the rules row and the
            // broadcast message carry the same time.
            DateTime currentDate = Helper.GetTimeStamp();
            StringBuilder builder = new StringBuilder();
            string ID = Guid.NewGuid().ToString();
            // The rules row is written and its connection closed before the broadcast message is
            // built. If this insert throws, no broadcast message is written.
            using (SqlConnection connection = new SqlConnection(RenreTroConnectionString))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.CommandText = @"INSERT into [selvetro_governance_rules] ([Id],[EnvironmentId],[DomainName],[UserName],[PolicyName],[PolicyVersion],[Operation],[ActivityDateTime]) 
                                            VALUES (@id, @enviromentid, @domainName, @userName, @policyName, @policyVersion, @operation, @activityDateTime )";

                    cmd.Parameters.AddWithValue("@id", Guid.NewGuid());
                    cmd.Parameters.AddWithValue("@enviromentid", environment.id);
                    cmd.Parameters.AddWithValue("@domainName", domainName);
                    cmd.Parameters.AddWithValue("@userName", userName);
                    cmd.Parameters.AddWithValue("@policyName", policyName);
                    cmd.Parameters.AddWithValue("@policyVersion", policyVersion);
                    // The operation is stored by its enum name, which GetRulesAuditData parses
                    // back with Enum.Parse. Renaming an enum member therefore breaks reading rows
                    // stored under the old name.
                    cmd.Parameters.AddWithValue("@operation", operation.ToString());
                    cmd.Parameters.AddWithValue("@activityDateTime", currentDate);
                    cmd.ExecuteNonQuery();
                }
            }
            // string.Format fills {0} with the broadcast table name, while the values travel in
            // the parameter list.
            builder.Append("INSERT INTO {0} ");
            builder.Append("([User],[EnvironmentId],[Message],[TimeStamp],[AuditGroup]) ");
            builder.Append("VALUES (@user, @environmentId,  @message, @timestamp,@auditGroup)");
            string query = string.Format(builder.ToString(), SqlTableNames.selvetro_broadcast_Message);
            var actionMsg = new BroadcastMessageRulesAction
            {
                Type = BroadcastTypes.selvetro_broadcast_BusinessRules
                ,
                Environment = environment.name
                ,
                Operation = Convert.ToString(operation)
                ,
                Text = string.Empty,
                policyName = policyName,
                policyVersion = policyVersion
            };
            // The JSON holds the BroadcastMessage fields plus policyName and policyVersion from
            // the nested class below.
            JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
            string messageToSave = javaScriptSerializer.Serialize(actionMsg);
            AuditGroup auditGroup = AuditGroup.Monitoring;
            var commandParameter = new List<CommandParameter>();
            commandParameter.Add(new CommandParameter() { Name = "@id", Value = ID, Type = SqlDbType.UniqueIdentifier });
            commandParameter.Add(new CommandParameter() { Name = "@user", Value = domainName + "\\" + userName, Type = SqlDbType.VarChar });
            commandParameter.Add(new CommandParameter() { Name = "@environmentId", Value = environment.id, Type = SqlDbType.UniqueIdentifier });
            commandParameter.Add(new CommandParameter() { Name = "@message", Value = messageToSave, Type = SqlDbType.VarChar });
            commandParameter.Add(new CommandParameter() { Name = "@timestamp", Value = currentDate, Type = SqlDbType.DateTime });
            commandParameter.Add(new CommandParameter() { Name = "@auditGroup", Value = auditGroup, Type = SqlDbType.NVarChar });
            Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.GovernanceAuditDb.InsertBroadcastMessage(ID, query, commandParameter);
        }

        /// <summary>
        /// Adds the policy name and version to the serialized broadcast payload. The camel-case
        /// property names are the keys that appear in the JSON.
        /// </summary>
        internal class BroadcastMessageRulesAction : BroadcastMessage
        {
            public string policyName { get; set; }
            public string policyVersion { get; set; }
        }

        internal static RulesAuditCollection GetRulesAuditData(BizTalkEnvironmentSetting environment, CompositeFilter filter, int rowPerPage, int pageNumber)
        {
            string Query;
            // A null filter, or one that yields an empty clause, takes the unfiltered branch.
            string whereClause = filter != null ? CompositeFilter.GetWhereClauseString(filter) : string.Empty;
            if (string.IsNullOrEmpty(whereClause))
            {
                // Pages start at 1. With rowPerPage 20 and pageNumber 3, ROW_NUMBER values 41 to
                // 60 are returned. A pageNumber of 0 or less gives a range that no row falls in.
                Query = string.Format(@"DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};SELECT [DomainName],[UserName],[ImageUrl],[PolicyName],[PolicyVersion],[Operation],[ActivityDateTime] FROM    
                    (SELECT GAA.[DomainName],GAA.[UserName],GAA.[PolicyName],GAA.[PolicyVersion],GAA.[Operation],GAA.[ActivityDateTime]
,UP.[ImageUrl],ROW_NUMBER() OVER (ORDER BY GAA.ActivityDateTime DESC) AS RowNum FROM {2} GAA LEFT JOIN {3} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId) AS GA WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber)", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_rules, SqlTableNames.selvetro_admin_UserProfile);
            }
            else
            {
                whereClause = whereClause.Replace("[UserName]", "GAA.DomainName+ '\\'+ GAA.UserName");
                Query = string.Format(@"DECLARE @RowsPerPage INT = {0}, @PageNumber INT = {1};SELECT [DomainName],[UserName],[ImageUrl],[PolicyName],[PolicyVersion],[Operation],[ActivityDateTime]FROM    
                        (SELECT GAA.[DomainName],GAA.[UserName],GAA.[PolicyName],GAA.[PolicyVersion],GAA.[Operation],GAA.[ActivityDateTime],UP.[ImageUrl]
                        ,ROW_NUMBER() OVER (ORDER BY GAA.ActivityDateTime DESC) AS RowNum FROM {2} GAA LEFT JOIN {3} UP on GAA.UserName = UP.UserOrRoleName WHERE GAA.[EnvironmentId] = @environmentId AND ({4})) AS GA WHERE GA.RowNum BETWEEN ((@PageNumber-1) * @RowsPerPage)+1 AND @RowsPerPage*(@PageNumber)", rowPerPage, pageNumber, SqlTableNames.selvetro_governance_rules, SqlTableNames.selvetro_admin_UserProfile, whereClause);
            }
            SqlCommand Query1 = new SqlCommand(Query);
            Query1.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            // Only the environment id is a command parameter. Page size and number are formatted
            // into the DECLARE as integers.
            Query1.Parameters["@environmentId"].Value = new SqlGuid(environment.id);
            DatabaseManager dbManager = new DatabaseManager();
            // ExecuteSQLQuery receives the connection string, so the command is created without a
            // connection of its own.
            DataTable resultDataTable = dbManager.ExecuteSQLQuery(RenreTroConnectionString, Query1);
            RulesAuditCollection ruleAuditCollection = new RulesAuditCollection();
            // Rows come back already ordered newest first and are converted in that order.
            ruleAuditCollection.AddRange((from dr in resultDataTable.Rows.Cast<DataRow>()
                                          select new RulesAudit
                                            {
                                                // If a stored Operation text names no
                                                // RuleAuditOperation member, Enum.Parse throws and
                                                // the whole read fails.
                                                policyName = Convert.ToString(dr["PolicyName"]),
                                                policyVersion = Convert.ToString(dr["PolicyVersion"]),
                                                auditTime = Helper.ConvertToUTCDateTimeString(dr["ActivityDateTime"]),
                                                domainName = Convert.ToString(dr["DomainName"]),
                                                operation = (RuleAuditOperation)Enum.Parse(typeof(RuleAuditOperation), Convert.ToString(dr["Operation"])),
                                                userName = Convert.ToString(dr["UserName"]),
                                                userProfileImageUrl = string.IsNullOrEmpty(Convert.ToString(dr["ImageUrl"])) ? Constants.DefaultUserProfileAvatar : Convert.ToString(dr["ImageUrl"])
                                            }));
            return ruleAuditCollection;
        }

    }
}
