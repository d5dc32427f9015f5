using System;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using Zalvofen.RenreTro.Common.Database;

namespace SELVETRO.Plugin.Common
{
    /// <summary>
    /// Azure subscription details stored in the product database, and the web proxy for calls
    /// to Azure.
    /// </summary>
    public static class AzureADManager
    {
        private const string AzureSubscriptionTable = "selvetro_admin_AzureSubscription";

        /// <summary>
        /// The subscription registered under the name; its fields are null when none is stored.
        /// </summary>
        public static AzureSubscription GetAzureSubscription(string subscriptionName)
        {
            var cmd = new SqlCommand(string.Format("SELECT TOP(1) [SubscriptionName],[TenantId],[ClientId],[SubscriptionId],[SecertKey] FROM {0} WHERE [SubscriptionName] = @subscriptionName", AzureSubscriptionTable));
            cmd.Parameters.AddWithValue("@subscriptionName", subscriptionName);
            var table = new DatabaseAccessManager().ExecuteSQLQuery(DatabaseAccessManager.RenreTroConnectionString, cmd);

            var subscription = new AzureSubscription();
            if (table != null && table.Rows.Count > 0)
            {
                DataRow row = table.Rows[0];
                subscription.SubscriptionName = Convert.ToString(row["SubscriptionName"]);
                subscription.TentantId = Convert.ToString(row["TenantId"]);
                subscription.ClientId = Convert.ToString(row["ClientId"]);
                subscription.SubscriptionId = Convert.ToString(row["SubscriptionId"]);
                subscription.SecertKey = Convert.ToString(row["SecertKey"]);
            }
            return subscription;
        }

        /// <summary>
        /// A proxy at server:port with the process identity or the given user; an empty server
        /// name throws.
        /// </summary>
        public static WebProxy GetWebProxy(GatewayProxy proxy)
        {
            if (string.IsNullOrEmpty(proxy.server))
            {
                throw new ArgumentNullException("proxy");
            }

            var webProxy = new WebProxy(proxy.server, proxy.port);
            if (proxy.useDefaultCredential)
            {
                webProxy.UseDefaultCredentials = true;
            }
            else
            {
                webProxy.Credentials = new NetworkCredential(proxy.userName, proxy.password, proxy.domain);
            }
            return webProxy;
        }
    }
}
