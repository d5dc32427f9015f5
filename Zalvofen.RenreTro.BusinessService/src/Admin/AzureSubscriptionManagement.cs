/*
 * Manages Azure subscription records: create, update, delete and list calls go straight to the
 * AzureDb layer, and deletion also removes each subscription's AzureServices monitor mapping by
 * name. Validation builds an optional web proxy from the stored gateway setting, then hands the
 * subscription to AzureHelper for an asynchronous check. No state is kept between calls.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    internal class AzureSubscriptionManagement
    {
        internal static bool CreateAzureSubscription(AzureSubscription subscription)
        {
            return B360Database.AzureDb.CreateAzureSubscription(subscription);
        }

        internal static bool UpdateAzureSubscription(AzureSubscription subscription)
        {
            return B360Database.AzureDb.UpdateAzureSubscription(subscription);
        }

        internal static bool DeleteAzureSubscriptions(List<AzureSubscription> subscriptions)
        {
            var deleteResult = false;
            var monitorDrop = false;
            // Both flags are overwritten on every pass, so the result is the AND of the last
            // subscription's delete and unmap outcomes; an empty list returns false.
            foreach (var item in subscriptions)
            {
                deleteResult = B360Database.AzureDb.DeleteAzureSubscriptions(item.Id);
                monitorDrop = B360Database.MonitoringDb.RemoveMonitorMapping(SupportedMonitorGroup.AzureServices, item.SubscriptionName);
            }
            return deleteResult & monitorDrop;
        }

        internal static AzureSubscriptionList GetAzureSubscriptionList(string environmentId)
        {
            return B360Database.AzureDb.GetAzureSubscriptionList(environmentId);
        }

        internal static AzureSubscriptionList GetAzureSubscriptionsEnabledForMonitoring(string environmentId)
        {
            return B360Database.AzureDb.GetAzureSubscriptionsEnabledForMonitoring(environmentId);
        }

        internal static AzureSubscriptionValidationStatus ValidateAzureSubscription(AzureSubscription subscription)
        {
            var value = B360Database.AdminDb.GetGatewaySetting();
            WebProxy webProxy = null;
            if (value.useProxy)
            {
                // The proxy settings are decrypted with the server key before GatewayHelper builds
                // the WebProxy; when useProxy is false the proxy stays null and null is passed on.
                webProxy = GatewayHelper.GetWebProxy((GatewayProxy)RenreTroCryptoGraphyHandler.DecryptServerObject(value.proxy));
            }
            AzureHelper azureHelper = new AzureHelper(subscription);
            // Task.Run runs the async validation on a thread-pool thread and .Result blocks the
            // caller until it finishes; a failure surfaces wrapped in an AggregateException.
            return Task.Run(async () => await azureHelper.ValidateAzureSubscription(webProxy)).Result;
        }
    }
}
