/*
 * Stores and reads per-environment subscription records, mapping table rows to and from
 * AzureSubscription objects. CreateAzureSubscription first asks IsDuplicateSubscription whether
 * the environment already has the same SubscriptionId or SubscriptionName, and inserts nothing if
 * so. Update and delete work by the row's generated Id. Reads filter by an environment GUID, and
 * the monitoring variant joins the environment table to add its name. Most calls go through a
 * fresh DatabaseManager, while delete opens its own SqlConnection; all share the connection string
 * read at type initialisation.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.Common.Database;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using SqlTableNames = Zalvofen.RenreTro.BusinessService.Utility.SqlTableNames;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database
{
    public class AzureDb
    {
        /// <summary>
        /// Same configuration entry as AEVDb uses, read once when the type is initialised.
        /// </summary>
        static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        #region CREATE
        /// <summary>
        /// Returns false without writing when a duplicate exists; otherwise returns true when the
        /// insert affected at least one row.
        /// </summary>
        internal static bool CreateAzureSubscription(AzureSubscription subscription)
        {
            if (IsDuplicateSubscription(subscription.SubscriptionName, subscription.SubscriptionId, subscription.EnvironmentId))
            {
                return false;
            }
            SqlCommand insertCommand = new SqlCommand(string.Format("INSERT INTO {0} " +
                                "([Id],[EnvironmentId],[SubscriptionName],[TenantId],[ClientId],[SubscriptionId],[SecertKey],[IsEnabledForMonitoring]) VALUES " +
                                "(@id,@environmentId,@subscriptionName,@tenantId,@clientId,@subscriptionId,@secertKey,@isEnabledForMonitoring)", SqlTableNames.selvetro_admin_AzureSubscription)
                            );
            // The key is generated here as a new GUID string in a VarChar parameter. It is not
            // copied back into subscription, so a caller needing the new Id must read the list
            // again.
            insertCommand.Parameters.Add("@id", SqlDbType.VarChar);
            insertCommand.Parameters["@id"].Value = Guid.NewGuid().ToString();
            insertCommand.Parameters.Add("@environmentId", SqlDbType.VarChar);
            insertCommand.Parameters["@environmentId"].Value = subscription.EnvironmentId;
            insertCommand.Parameters.Add("@subscriptionName", SqlDbType.VarChar);
            insertCommand.Parameters["@subscriptionName"].Value = subscription.SubscriptionName;
            insertCommand.Parameters.Add("@tenantId", SqlDbType.VarChar);
            // The entity property is spelled TentantId while the column is TenantId, and every
            // read and write in this class uses that pairing.
            insertCommand.Parameters["@tenantId"].Value = subscription.TentantId;
            insertCommand.Parameters.Add("@clientId", SqlDbType.VarChar);
            insertCommand.Parameters["@clientId"].Value = subscription.ClientId;
            insertCommand.Parameters.Add("@subscriptionId", SqlDbType.VarChar);
            insertCommand.Parameters["@subscriptionId"].Value = subscription.SubscriptionId;
            insertCommand.Parameters.Add("@secertKey", SqlDbType.VarChar);
            insertCommand.Parameters["@secertKey"].Value = subscription.SecertKey;
            // Bound as Bit; the readers turn it back into a bool with Convert.ToBoolean.
            insertCommand.Parameters.Add("@isEnabledForMonitoring", SqlDbType.Bit);
            insertCommand.Parameters["@isEnabledForMonitoring"].Value = subscription.IsEnabledForMonitoring;
            DatabaseManager dbManquery = new DatabaseManager();

            if (dbManquery.ExecuteNonQuery(RenreTroConnectionString, insertCommand) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #region Update
        /// <summary>
        /// Matches on the generated Id. EnvironmentId is not in the SET list, so a subscription
        /// cannot move between environments here, and no duplicate check runs. An Id that matches
        /// nothing affects no rows and returns false.
        /// </summary>
        internal static bool UpdateAzureSubscription(AzureSubscription subscription)
        {
            SqlCommand updateCommand = new SqlCommand(string.Format("UPDATE {0} SET " +
                                 "[SubscriptionName] = @subscriptionName," +
                                 "[TenantId] = @tenantId," +
                                 "[ClientId] = @clientId," +
                                 "[SubscriptionId] = @subscriptionId," +
                                 "[SecertKey] = @secertKey, " +
                                 "[IsEnabledForMonitoring] = @isEnabledForMonitoring " +
                                 "WHERE [Id] = @id", SqlTableNames.selvetro_admin_AzureSubscription)
        );
            updateCommand.Parameters.Add("@id", SqlDbType.VarChar);
            updateCommand.Parameters["@id"].Value = subscription.Id;
            updateCommand.Parameters.Add("@subscriptionName", SqlDbType.VarChar);
            updateCommand.Parameters["@subscriptionName"].Value = subscription.SubscriptionName;
            updateCommand.Parameters.Add("@tenantId", SqlDbType.VarChar);
            updateCommand.Parameters["@tenantId"].Value = subscription.TentantId;
            updateCommand.Parameters.Add("@clientId", SqlDbType.VarChar);
            updateCommand.Parameters["@clientId"].Value = subscription.ClientId;
            updateCommand.Parameters.Add("@subscriptionId", SqlDbType.VarChar);
            updateCommand.Parameters["@subscriptionId"].Value = subscription.SubscriptionId;
            updateCommand.Parameters.Add("@secertKey", SqlDbType.VarChar);
            updateCommand.Parameters["@secertKey"].Value = subscription.SecertKey;
            updateCommand.Parameters.Add("@isEnabledForMonitoring", SqlDbType.Bit);
            updateCommand.Parameters["@isEnabledForMonitoring"].Value = subscription.IsEnabledForMonitoring;


            DatabaseManager dbManquery = new DatabaseManager();

            //-- 1 because one record should be affected. So, if 1 is returned it means updation was done successfully.
            if (dbManquery.ExecuteNonQuery(RenreTroConnectionString, updateCommand) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #region Delete
        /// <summary>
        /// The argument is compared with the row's generated [Id] column, not with
        /// [SubscriptionId]. A null argument throws at ToString after the connection is already
        /// open.
        /// </summary>
        internal static bool DeleteAzureSubscriptions(string subscriptionId)
        {

            int results = 0;

            // This method owns its connection, and the using blocks dispose the command and
            // connection even when the command throws.
            using (SqlConnection myConnection = new SqlConnection(RenreTroConnectionString))
            {
                myConnection.Open();
                // The interpolation inserts only the table-name constant; the id itself goes in as
                // a parameter.
                using (SqlCommand myCommand = new SqlCommand($"DELETE FROM {SqlTableNames.selvetro_admin_AzureSubscription} WHERE [Id] = @subscriptionId", myConnection))
                {
                    myCommand.Parameters.Add("@subscriptionId", SqlDbType.VarChar);
                    myCommand.Parameters["@subscriptionId"].Value = subscriptionId.ToString();
                    results = myCommand.ExecuteNonQuery();
                }
                myConnection.Close();
            }
            //-- 1 because one record should be affected. So, if 1 is returned it means updation was done successfully.
            if (results > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        /// <summary>
        /// environmentId is parsed into a SqlGuid, which throws for non-GUID text. A null or empty
        /// result gives an empty list. EnvironmentName stays unset here; only
        /// GetAzureSubscriptionsEnabledForMonitoring fills it.
        /// </summary>
        internal static AzureSubscriptionList GetAzureSubscriptionList(string environmentId)
        {
            string selectCommand = string.Format("SELECT [Id],[EnvironmentId],[SubscriptionName],[TenantId],[ClientId],[SubscriptionId],[SecertKey],[IsEnabledForMonitoring] FROM {0} WHERE [EnvironmentId]=@environmentId", SqlTableNames.selvetro_admin_AzureSubscription);
            DatabaseManager dbManquery = new DatabaseManager();
            SqlCommand command = new SqlCommand(selectCommand);
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

            DataTable dt = dbManquery.ExecuteSQLQuery(RenreTroConnectionString, command);
            AzureSubscriptionList azureSubscriptionions = new AzureSubscriptionList();
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dataRow in dt.AsEnumerable())
                {
                    azureSubscriptionions.Add(new AzureSubscription()
                    {
                        Id = Convert.ToString(dataRow["Id"]),
                        SubscriptionName = Convert.ToString(dataRow["SubscriptionName"]),
                        TentantId = Convert.ToString(dataRow["TenantId"]),
                        ClientId = Convert.ToString(dataRow["ClientId"]),
                        SubscriptionId = Convert.ToString(dataRow["SubscriptionId"]),
                        SecertKey = Convert.ToString(dataRow["SecertKey"]),
                        IsEnabledForMonitoring = Convert.ToBoolean(dataRow["IsEnabledForMonitoring"]),
                        EnvironmentId = Convert.ToString(dataRow["EnvironmentId"])
                    });
                }
            }
            return azureSubscriptionions;
        }
        internal static AzureSubscriptionList GetAzureSubscriptionsEnabledForMonitoring(string environmentId)
        {
            // The inner join supplies the environment's Name and drops any subscription whose
            // EnvironmentId has no row in the environment table. The IsEnabledForMonitoring = 1
            // test sits in the join condition, which for an inner join filters exactly as a WHERE
            // term would.
            string selectCommand = string.Format("SELECT Az.[Id],En.[Name] as EnvironmentName,En.EnvironmentId, Az.[SubscriptionName],Az.[TenantId],Az.[ClientId],Az.[SubscriptionId],Az.[SecertKey],Az.[IsEnabledForMonitoring] FROM {0} Az Inner Join {1} En on Az.EnvironmentId=En.EnvironmentId and IsEnabledForMonitoring = 1 where Az.EnvironmentId=@environmentId", SqlTableNames.selvetro_admin_AzureSubscription, SqlTableNames.selvetro_admin_BizTalkEnvironment);
            DatabaseManager dbManquery = new DatabaseManager();
            SqlCommand command = new SqlCommand(selectCommand);
            command.Parameters.Add("@environmentId", SqlDbType.UniqueIdentifier);
            command.Parameters["@environmentId"].Value = new SqlGuid(environmentId);

            DataTable dt = dbManquery.ExecuteSQLQuery(RenreTroConnectionString, command);
            AzureSubscriptionList azureSubscriptionions = new AzureSubscriptionList();
            if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dataRow in dt.AsEnumerable())
                {
                    azureSubscriptionions.Add(new AzureSubscription()
                    {
                        Id = Convert.ToString(dataRow["Id"]),
                        EnvironmentName = Convert.ToString(dataRow["EnvironmentName"]),
                        SubscriptionName = Convert.ToString(dataRow["SubscriptionName"]),
                        TentantId = Convert.ToString(dataRow["TenantId"]),
                        ClientId = Convert.ToString(dataRow["ClientId"]),
                        SubscriptionId = Convert.ToString(dataRow["SubscriptionId"]),
                        SecertKey = Convert.ToString(dataRow["SecertKey"]),
                        IsEnabledForMonitoring = Convert.ToBoolean(dataRow["IsEnabledForMonitoring"]),
                        EnvironmentId = Convert.ToString(dataRow["EnvironmentId"])
                    });
                }
            }
            return azureSubscriptionions;
        }
        /// <summary>
        /// Runs two lookups scoped to one environment, one by SubscriptionId and one by
        /// SubscriptionName, and both execute before either result is checked; a match in either
        /// makes it true. Example: given a row named 'Prod' with SubscriptionId 'abc' in
        /// environment E, ('Prod', 'xyz', E) and ('Dev', 'abc', E) count as duplicates, while
        /// ('Prod', 'abc', F) does not.
        /// </summary>
        internal static bool IsDuplicateSubscription(string subscriptionName, string subscriptionId, string environmentId)
        {
            SqlCommand subscriptionIdValidation = new SqlCommand(string.Format("SELECT [Id] FROM {0} WHERE [SubscriptionId] = @ID AND [EnvironmentId] = @EnvironmentId", SqlTableNames.selvetro_admin_AzureSubscription));
            subscriptionIdValidation.Parameters.Add("@ID", SqlDbType.VarChar);
            subscriptionIdValidation.Parameters["@ID"].Value = subscriptionId;
            subscriptionIdValidation.Parameters.Add("@EnvironmentId", SqlDbType.VarChar);
            subscriptionIdValidation.Parameters["@EnvironmentId"].Value = environmentId;

            DatabaseManager dbManqueryForUID = new DatabaseManager();
            var dtForUID = dbManqueryForUID.ExecuteSQLQuery(RenreTroConnectionString, subscriptionIdValidation);

            // subscriptionIDValidation differs from subscriptionIdValidation only by letter case,
            // and this one checks the name.
            SqlCommand subscriptionIDValidation = new SqlCommand(string.Format("SELECT [Id] FROM {0} WHERE [SubscriptionName] = @Name AND [EnvironmentId] = @EnvironmentId", SqlTableNames.selvetro_admin_AzureSubscription));
            subscriptionIDValidation.Parameters.Add("@Name", SqlDbType.VarChar);
            subscriptionIDValidation.Parameters["@Name"].Value = subscriptionName;
            subscriptionIDValidation.Parameters.Add("@EnvironmentId", SqlDbType.VarChar);
            subscriptionIDValidation.Parameters["@EnvironmentId"].Value = environmentId;

            DatabaseManager dbManqueryForName = new DatabaseManager();
            var dtForName = dbManqueryForName.ExecuteSQLQuery(RenreTroConnectionString, subscriptionIDValidation);

            if (dtForUID != null && dtForUID.Rows != null && dtForUID.Rows.Count > 0)
            {
                return true;
            }
            else if (dtForName != null && dtForName.Rows != null && dtForName.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
