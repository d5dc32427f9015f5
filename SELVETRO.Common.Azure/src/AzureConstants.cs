/*
 * Holds the token endpoint template, whose placeholder takes a tenant id, and a resource address.
 */
using System;

namespace SELVETRO.Common.Azure
{
    public class AzureConstants
    {
        public const String SubscriptionUri = "https://login.windows.net/{0}/oauth2/token?api-version=1.0";
        public const String AzureResourceManager = "https://management.core.windows.net/";
    }
}
