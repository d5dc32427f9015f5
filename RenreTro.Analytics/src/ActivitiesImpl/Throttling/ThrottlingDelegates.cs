/*
 * Defines a void callback type receiving a BizTalk host, environment setting and host instance.
 */
namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.Throttling
{
    using Zalvofen.RenreTro.BusinessService.EntityObjects;

    internal delegate void CollectThrottlingPerfoCounterDelegate(BizTalkHost bizTalkHost, BizTalkEnvironmentSetting environment, BizTalkHostInstance hostInstance);
}
