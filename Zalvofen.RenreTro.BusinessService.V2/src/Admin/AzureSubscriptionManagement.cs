/*
 * Admin operations for Azure subscription records, mostly passed straight to AzureDb. Deletion
 * also clears the subscription's Azure Logic Apps monitor mapping, and validation builds an
 * optional proxy from stored gateway settings before checking the subscription through
 * AzureHelper.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database;
using System.Net;
using System.Threading.Tasks;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    class AzureSubscriptionManagement
    {
        internal static bool CreateAzureSubscription(AzureSubscription subscription)
        {
            return AzureDb.CreateAzureSubscription(subscription);
        }

        internal static bool UpdateAzureSubscription(AzureSubscription subscription)
        {
            return AzureDb.UpdateAzureSubscription(subscription);
        }

        internal static bool DeleteAzureSubscription(AzureSubscription subscription)
        {
            // The monitor mapping is removed only after the database delete succeeds; if that
            // removal fails, false is returned even though the record is already gone.
            if (AzureDb.DeleteAzureSubscription(subscription))
            {
                return MonitoringDb.RemoveMonitorMapping(SupportedMonitorGroup.AzureLogicApps, subscription.SubscriptionName);
            }
            return false;
        }

        internal static AzureSubscriptionList GetAzureSubscriptionList()
        {
            return AzureDb.GetAzureSubscriptionList();
        }

        internal static AzureSubscriptionList GetAzureSubscriptionsEnabledForMonitoring()
        {
            return AzureDb.GetAzureSubscriptionsEnabledForMonitoring();
        }

        internal static AzureSubscriptionValidationStatus ValidateAzureSubscription(AzureSubscription subscription)
        {
            var gatewaySetting = AdminDb.GetGatewaySetting();
            WebProxy webProxy = null;
            if (gatewaySetting.useProxy)
            {
                // The stored proxy is decrypted before use; when useProxy is false, the proxy
                // stays null.
                webProxy = GatewayHelper.GetWebProxy((GatewayProxy)RenreTroCryptoGraphyHandler.DecryptServerObject(gatewaySetting.proxy));
            }
            AzureHelper azureHelper = new AzureHelper(subscription);
            // Runs the async check on the thread pool and blocks on Result so callers stay
            // synchronous; failures surface wrapped in AggregateException.
            Task<AzureSubscriptionValidationStatus> validationTask = Task.Run(async () => await azureHelper.ValidateAzureSubscription(webProxy));
            return (validationTask.Result);
        }
    }
}
