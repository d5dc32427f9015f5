/*
 * Stores and reads Azure subscription rows in the admin subscription table. Each method builds a
 * parameterized SqlCommand and passes it, with the shared connection string, to a new
 * DatabaseManager, then turns the affected-row count or DataTable into its result.
 * CreateAzureSubscription first calls IsDuplicateSubscription and inserts only when no row in the
 * same environment has the same subscription id or name. The two list readers join each
 * subscription to its environment row to fill EnvironmentName, and one of them keeps only
 * subscriptions enabled for monitoring.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database
{
    public class AzureDb
    {
        /// <summary>
        /// Same configuration entry as AdminDb, read once when this class is first used.
        /// </summary>
        private static readonly string RenreTroConnectionString = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;

        #region Azure Subscription Methods
        /// <summary>
        /// Returns false without writing when IsDuplicateSubscription finds a clash; otherwise
        /// returns true only if the insert affects a row.
        /// </summary>
        internal static bool CreateAzureSubscription(AzureSubscription subscription)
        {
            if (IsDuplicateSubscription(subscription.SubscriptionName, subscription.SubscriptionId, subscription.EnvironmentId))
            {
                return false;
            }
            // Column and parameter names such as SecertKey are used as they are spelled in the
            // table, and the insert must keep them matching.
            string insertQuery = string.Format("INSERT INTO {0} ([Id],[EnvironmentId],[SubscriptionName],[TenantId],[ClientId],[SubscriptionId],[SecertKey],[ManagementCertificate],[IsEnabledForMonitoring]) VALUES (@id,@environmentId,@subscriptionName,@tenantId,@clientId,@subscriptionId,@secertKey,@managementCertificate,@isEnabledForMonitoring)", SqlTableNames.selvetro_admin_AzureSubscription);

            SqlCommand cmd = new SqlCommand(insertQuery);
            cmd.Parameters.Add("@id", SqlDbType.VarChar);
            // The row Id is a new GUID string made here; any Id already set on the subscription
            // object is not used on insert.
            cmd.Parameters["@id"].Value = System.Guid.NewGuid().ToString();
            cmd.Parameters.Add("@environmentId", SqlDbType.VarChar);
            cmd.Parameters["@environmentId"].Value = subscription.EnvironmentId;
            cmd.Parameters.Add("@subscriptionName", SqlDbType.VarChar);
            cmd.Parameters["@subscriptionName"].Value = subscription.SubscriptionName;
            cmd.Parameters.Add("@tenantId", SqlDbType.VarChar);
            // The TentantId property feeds the TenantId column, here and in the update and the
            // readers.
            cmd.Parameters["@tenantId"].Value = subscription.TentantId;
            cmd.Parameters.Add("@clientId", SqlDbType.VarChar);
            cmd.Parameters["@clientId"].Value = subscription.ClientId;
            cmd.Parameters.Add("@subscriptionId", SqlDbType.VarChar);
            cmd.Parameters["@subscriptionId"].Value = subscription.SubscriptionId;
            cmd.Parameters.Add("@secertKey", SqlDbType.VarChar);
            cmd.Parameters["@secertKey"].Value = subscription.SecertKey;
            cmd.Parameters.Add("@managementCertificate", SqlDbType.VarChar);
            cmd.Parameters["@managementCertificate"].Value = subscription.ManagementCertificate;
            // Stored as a bit; GetAzureSubscriptionsEnabledForMonitoring selects only rows where
            // it is 1.
            cmd.Parameters.Add("@isEnabledForMonitoring", SqlDbType.Bit);
            cmd.Parameters["@isEnabledForMonitoring"].Value = subscription.IsEnabledForMonitoring;
            
            DatabaseManager dbManager = new DatabaseManager();
            int resultVal = dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);
            if (resultVal > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rewrites every editable column of the row with the given Id and returns true only if a
        /// row matched. EnvironmentId is not in the SET list, so a subscription stays in its
        /// environment. Unlike create, this path makes no duplicate check.
        /// </summary>
        internal static bool UpdateAzureSubscription(AzureSubscription subscription)
        {
            String query = string.Format("UPDATE {0} SET [SubscriptionName] = @subscriptionName,[TenantId] = @tenantId,[ClientId] = @clientId,[SubscriptionId] = @subscriptionId,[SecertKey] = @secertKey,[ManagementCertificate] = @managementCertificate, [IsEnabledForMonitoring] = @isEnabledForMonitoring WHERE [Id] = @id", SqlTableNames.selvetro_admin_AzureSubscription);

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@id", SqlDbType.VarChar);
            cmd.Parameters["@id"].Value = subscription.Id;
            cmd.Parameters.Add("@subscriptionName", SqlDbType.VarChar);
            cmd.Parameters["@subscriptionName"].Value = subscription.SubscriptionName;
            cmd.Parameters.Add("@tenantId", SqlDbType.VarChar);
            cmd.Parameters["@tenantId"].Value = subscription.TentantId;
            cmd.Parameters.Add("@clientId", SqlDbType.VarChar);
            cmd.Parameters["@clientId"].Value = subscription.ClientId;
            cmd.Parameters.Add("@subscriptionId", SqlDbType.VarChar);
            cmd.Parameters["@subscriptionId"].Value = subscription.SubscriptionId;
            cmd.Parameters.Add("@secertKey", SqlDbType.VarChar);
            cmd.Parameters["@secertKey"].Value = subscription.SecertKey;
            cmd.Parameters.Add("@managementCertificate", SqlDbType.VarChar);
            cmd.Parameters["@managementCertificate"].Value = subscription.ManagementCertificate;
            cmd.Parameters.Add("@isEnabledForMonitoring", SqlDbType.Bit);
            cmd.Parameters["@isEnabledForMonitoring"].Value = subscription.IsEnabledForMonitoring;

            DatabaseManager dbManager = new DatabaseManager();
            int resultVal = dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);
            if (resultVal > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes by Id only and returns false when no row has that Id, so deleting the same
        /// subscription twice gives true and then false.
        /// </summary>
        internal static bool DeleteAzureSubscription(AzureSubscription subscription)
        {
            String query = string.Format("DELETE FROM {0} WHERE [Id] = @id", SqlTableNames.selvetro_admin_AzureSubscription);

            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@id", SqlDbType.VarChar);
            cmd.Parameters["@id"].Value = subscription.Id;

            DatabaseManager dbManager = new DatabaseManager();
            int resultVal = dbManager.ExecuteNonQuery(RenreTroConnectionString, cmd);
            if (resultVal > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns every subscription with its environment name. The inner join leaves out
        /// subscriptions whose EnvironmentId has no environment row, and an empty result gives an
        /// empty list, never null.
        /// </summary>
        internal static AzureSubscriptionList GetAzureSubscriptionList()
        {
            string query = string.Format("SELECT Az.[Id],En.[Name] as EnvironmentName,En.EnvironmentId,Az.[SubscriptionName],Az.[TenantId],Az.[ClientId],Az.[SubscriptionId],Az.[SecertKey],Az.[ManagementCertificate],Az.[IsEnabledForMonitoring] FROM {0} Az Inner Join {1} En on Az.EnvironmentId=En.EnvironmentId", SqlTableNames.selvetro_admin_AzureSubscription, SqlTableNames.selvetro_admin_BizTalkEnvironment);

            DatabaseManager dbManager = new DatabaseManager();
            SqlCommand cmd = new SqlCommand(query);
            DataTable results = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            AzureSubscriptionList lstAzureSubscriptions = new AzureSubscriptionList();

            if (results != null && results.Rows != null && results.Rows.Count > 0)
            {
                foreach (DataRow row in results.AsEnumerable())
                {
                    // Convert.ToString turns a null column into an empty string, but
                    // Convert.ToBoolean throws on a null IsEnabledForMonitoring, so that column
                    // must hold a value.
                    lstAzureSubscriptions.Add(new AzureSubscription
                    {
                        Id = System.Convert.ToString(row["Id"]),
                        EnvironmentName = System.Convert.ToString(row["EnvironmentName"]),
                        SubscriptionName = System.Convert.ToString(row["SubscriptionName"]),
                        TentantId = System.Convert.ToString(row["TenantId"]),
                        ClientId = System.Convert.ToString(row["ClientId"]),
                        SubscriptionId = System.Convert.ToString(row["SubscriptionId"]),
                        SecertKey = System.Convert.ToString(row["SecertKey"]),
                        ManagementCertificate = System.Convert.ToString(row["ManagementCertificate"]),
                        IsEnabledForMonitoring = System.Convert.ToBoolean(row["IsEnabledForMonitoring"]),
                        EnvironmentId = System.Convert.ToString(row["EnvironmentId"])
                    });
                }
            }
            return lstAzureSubscriptions;
        }

        /// <summary>
        /// Same projection and mapping as GetAzureSubscriptionList, but the join condition also
        /// requires IsEnabledForMonitoring = 1, so disabled subscriptions are left out. It also
        /// returns an empty list when nothing matches.
        /// </summary>
        internal static AzureSubscriptionList GetAzureSubscriptionsEnabledForMonitoring()
        {
            string query = string.Format("SELECT Az.[Id],En.[Name] as EnvironmentName,En.EnvironmentId, Az.[SubscriptionName],Az.[TenantId],Az.[ClientId],Az.[SubscriptionId],Az.[SecertKey],Az.[ManagementCertificate],Az.[IsEnabledForMonitoring] FROM {0} Az Inner Join {1} En on Az.EnvironmentId=En.EnvironmentId and IsEnabledForMonitoring = 1 ", SqlTableNames.selvetro_admin_AzureSubscription, SqlTableNames.selvetro_admin_BizTalkEnvironment);

            DatabaseManager dbManager = new DatabaseManager();
            SqlCommand cmd = new SqlCommand(query);
            DataTable results = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            AzureSubscriptionList lstAzureSubscriptions = new AzureSubscriptionList();

            if (results != null && results.Rows != null && results.Rows.Count > 0)
            {
                foreach (DataRow row in results.AsEnumerable())
                {
                    lstAzureSubscriptions.Add(new AzureSubscription
                    {
                        Id = System.Convert.ToString(row["Id"]),
                        EnvironmentName = System.Convert.ToString(row["EnvironmentName"]),
                        SubscriptionName = System.Convert.ToString(row["SubscriptionName"]),
                        TentantId = System.Convert.ToString(row["TenantId"]),
                        ClientId = System.Convert.ToString(row["ClientId"]),
                        SubscriptionId = System.Convert.ToString(row["SubscriptionId"]),
                        SecertKey = System.Convert.ToString(row["SecertKey"]),
                        ManagementCertificate = System.Convert.ToString(row["ManagementCertificate"]),
                        IsEnabledForMonitoring = System.Convert.ToBoolean(row["IsEnabledForMonitoring"]),
                        EnvironmentId = System.Convert.ToString(row["EnvironmentId"])
                    });
                }
            }
            return lstAzureSubscriptions;
        }

        /// <summary>
        /// Reports a clash when the environment already has a row with the same subscription id or
        /// the same subscription name; both queries run before either result is checked. Example:
        /// with a row (E1, Prod, A), adding (E1, Prod2, A) clashes on id and (E1, Prod, B) clashes
        /// on name. Adding (E2, Prod, A) does not clash, because both checks are limited to one
        /// environment.
        /// </summary>
        internal static bool IsDuplicateSubscription(string subscriptionName, string subscriptionId, string environmentId)
        {
            bool returnValue = false;

            string query = string.Format("SELECT [Id] FROM {0} WHERE [SubscriptionId] = @ID AND [EnvironmentId] = @EnvironmentId", SqlTableNames.selvetro_admin_AzureSubscription);
            SqlCommand cmd = new SqlCommand(query);
            cmd.Parameters.Add("@ID", SqlDbType.VarChar);
            cmd.Parameters["@ID"].Value = subscriptionId;
            cmd.Parameters.Add("@EnvironmentId", SqlDbType.VarChar);
            cmd.Parameters["@EnvironmentId"].Value = environmentId;
            DatabaseManager dbManager = new DatabaseManager();
            DataTable dtResult = dbManager.ExecuteSQLQuery(RenreTroConnectionString, cmd);
            string query2 = string.Format("SELECT [Id] FROM {0} WHERE [SubscriptionName] = @Name AND [EnvironmentId] = @EnvironmentId", SqlTableNames.selvetro_admin_AzureSubscription);
            SqlCommand cmd2 = new SqlCommand(query2);
            cmd2.Parameters.Add("@Name", SqlDbType.VarChar);
            cmd2.Parameters["@Name"].Value = subscriptionName;
            cmd2.Parameters.Add("@EnvironmentId", SqlDbType.VarChar);
            cmd2.Parameters["@EnvironmentId"].Value = environmentId;
            DatabaseManager dbManager2 = new DatabaseManager();
            DataTable dtResult2 = dbManager2.ExecuteSQLQuery(RenreTroConnectionString, cmd2);

            // A null or empty DataTable from either query counts as no match, so a failed lookup
            // that yields no table lets the insert go ahead.
            if (dtResult != null && dtResult.Rows != null && dtResult.Rows.Count > 0){
                return true;
            }
            if (dtResult2 != null && dtResult2.Rows != null && dtResult2.Rows.Count > 0)
            {
                return true;
            }
            return returnValue;
        }
        #endregion

    }

}
