/*
 * Declares a callback type that takes a BizTalk host, its environment setting and one host
 * instance.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Throttling
{
    internal delegate void CollectThrottlingPerfoCounterDelegate(BizTalkHost bizTalkHost,
        BizTalkEnvironmentSetting environment, BizTalkHostInstance hostInstance);
}
