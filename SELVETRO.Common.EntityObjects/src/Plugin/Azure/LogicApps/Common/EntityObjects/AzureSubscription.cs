namespace SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects
{
    /// <summary>
    /// An Azure subscription registered for an environment, with the service principal used to
    /// reach it.
    /// </summary>
    public class AzureSubscription
    {
        public string SubscriptionId { get; set; }
        public string SubscriptionName { get; set; }
        public string TentantId { get; set; }
        public string ClientId { get; set; }
        public string SecertKey { get; set; }
    }
}
