/*
 * Admin service operations for Azure subscription records: each public method first runs an
 * operation-specific authorization check, then hands work to AzureSubscriptionManagement or
 * BizTalkLicenseManagement and wraps the outcome in a response object. Four sensitive fields
 * (tenant, client, subscription ID and secret key) are encrypted for the server before an update
 * is stored, and re-encrypted for the client before reads return. Updates are stored only after
 * the incoming object passes validation through a client-side decryption step.
 */
using Zalvofen.RenreTro.BusinessService.Admin;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    public partial class AdminBusinessService
    {
        /// <summary>
        /// Update the azure subscription details
        /// </summary>
        public static AzureSubscriptionResponse UpdateAzureSubscription(AzureSubscription subscription)
        {
            // The authorization check runs before the incoming data is read or encrypted.
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.UpdateAzureSubscription);
            AzureSubscriptionResponse response = new AzureSubscriptionResponse();
            AzureSubscription objAzureSubscription = new AzureSubscription();
            AzureSubscription encryptedAzureSubscription = new AzureSubscription();
            // This aliases the caller's object, so the instance created just above is dropped and
            // validation sees the values exactly as received.
            objAzureSubscription = subscription;
            // The encrypted copy is built from the incoming values before validation runs. Strings
            // are read here, so later changes by the decryption step cannot alter these encrypted
            // fields.
            encryptedAzureSubscription.TentantId = RenreTroCryptoGraphyHandler.EncryptToServer(subscription.TentantId);

            encryptedAzureSubscription.ClientId = RenreTroCryptoGraphyHandler.EncryptToServer(subscription.ClientId);

            encryptedAzureSubscription.SubscriptionId = RenreTroCryptoGraphyHandler.EncryptToServer(subscription.SubscriptionId);

            encryptedAzureSubscription.SecertKey = RenreTroCryptoGraphyHandler.EncryptToServer(subscription.SecertKey);

            // Non-secret fields, including Id, are copied unchanged so the stored record can be
            // matched and updated.
            encryptedAzureSubscription.EnvironmentId = subscription.EnvironmentId;
            encryptedAzureSubscription.SubscriptionName = subscription.SubscriptionName;
            encryptedAzureSubscription.IsEnabledForMonitoring = subscription.IsEnabledForMonitoring;
            encryptedAzureSubscription.Id = subscription.Id;
            // Only the encrypted copy is persisted, and only when validation reports a true
            // Status. On failure, nothing is stored and the caller gets success = false with no
            // further detail.
            if (ValidateAzureSubscription(objAzureSubscription).Status)
            {
                AzureSubscriptionManagement.UpdateAzureSubscription(encryptedAzureSubscription);
                response = new AzureSubscriptionResponse() { success = true };
            }
            else
            {
                response = new AzureSubscriptionResponse() { success = false };
            }
            return response;
        }

        /// <summary>
        /// Delete the given azure subscriptions
        /// </summary>
        public static AzureSubscriptionResponse DeleteAzureSubscriptions(AzureSubscriptionList subscriptions)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.DeleteAzureSubscriptions);
            AzureSubscriptionResponse response = new AzureSubscriptionResponse();
            // The response's success flag mirrors the boolean returned by the management layer for
            // the whole list.
            if (AzureSubscriptionManagement.DeleteAzureSubscriptions(subscriptions))
            {
                response = new AzureSubscriptionResponse() { success = true };
            }
            else
            {
                response = new AzureSubscriptionResponse() { success = false };
            }
            return response;
        }

        /// <summary>
        /// Get the list of azure subscriptions
        /// </summary>
        public static GetAzureSubscriptionResponse GetAzureSubscriptionList(string environmentId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetAzureSubscriptionList);
            // Subscriptions are fetched for one environment. The loop below rewrites each item's
            // secret fields in place with client-side encryption before the list is returned.
            AzureSubscriptionList subscriptions = AzureSubscriptionManagement.GetAzureSubscriptionList(environmentId);
            foreach (AzureSubscription subscription in subscriptions)
            {
                subscription.TentantId =RenreTroCryptoGraphyHandler.EncryptToClient(subscription.TentantId);
                subscription.ClientId = RenreTroCryptoGraphyHandler.EncryptToClient(subscription.ClientId);
                subscription.SubscriptionId = RenreTroCryptoGraphyHandler.EncryptToClient(subscription.SubscriptionId);
                subscription.SecertKey = RenreTroCryptoGraphyHandler.EncryptToClient(subscription.SecertKey);
            }
            // success is always true once the list is reached; an empty list still returns true.
            return new GetAzureSubscriptionResponse() { success = true, subscriptions = subscriptions };
        }

        /// <summary>
        /// Get the azure subscriptions which are enabled for monitoring
        /// </summary>
        public static GetAzureSubscriptionResponse GetAzureSubscriptionsEnabledForMonitoring(string environmentId)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetAzureSubscriptionsEnabledForMonitoring);
            // Same client-encryption pass as GetAzureSubscriptionList, applied to the subset the
            // management layer returns as enabled for monitoring.
            AzureSubscriptionList subscriptions = AzureSubscriptionManagement.GetAzureSubscriptionsEnabledForMonitoring(environmentId);
            foreach (AzureSubscription subscription in subscriptions)
            {
                subscription.TentantId = RenreTroCryptoGraphyHandler.EncryptToClient(subscription.TentantId);
                subscription.ClientId = RenreTroCryptoGraphyHandler.EncryptToClient(subscription.ClientId);
                subscription.SubscriptionId = RenreTroCryptoGraphyHandler.EncryptToClient(subscription.SubscriptionId);
                subscription.SecertKey = RenreTroCryptoGraphyHandler.EncryptToClient(subscription.SecertKey);
            }
            return new GetAzureSubscriptionResponse() { success = true, subscriptions = subscriptions };
        }

        private static AzureSubscriptionValidationStatus ValidateAzureSubscription(AzureSubscription subscription)
        {
            // The object is decrypted from its client encoding, so validation checks the plain
            // values rather than their encrypted form.
            subscription = (AzureSubscription)RenreTroCryptoGraphyHandler.DecryptClientObject(subscription);
            return AzureSubscriptionManagement.ValidateAzureSubscription(subscription);
        }
        public static BizTalkLicenseCalculationResponse CalculateBizTalkLicense(string environmentId)
        {
            // Unlike the other operations, which pass null, this authorization check receives the
            // environment setting built from environmentId.
            ApiSecurityHelper.ValidateApiOperationAuthorization(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), AdminServiceOperation.CalculateBizTalkLicense);
            return new BizTalkLicenseCalculationResponse() { success = true, licenseCalculation = BizTalkLicenseManagement.CalculateBizTalkLicense(environmentId) };
        }
    }
}
