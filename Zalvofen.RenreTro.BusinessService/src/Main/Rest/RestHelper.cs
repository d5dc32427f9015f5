/*
 * Looks up a stored BizTalk environment setting by id in the environment database for the static
 * REST facade.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    public class RestHelper
    {
        /// <summary>
        /// The result is returned exactly as GetConfiguredEnvironment gives it.
        /// </summary>
        public static BizTalkEnvironmentSetting EnrichBizTalkEnvironmentSetting(string environmentId)
        {
            var bizTalkEnvironmentSetting = B360Database.EnvironmentDb.GetConfiguredEnvironment(environmentId);
            return bizTalkEnvironmentSetting;
        }

        /// <summary>
        /// Despite the name, nothing from setting is merged: only setting.id is used, and a null
        /// setting throws NullReferenceException.
        /// </summary>
        public static BizTalkEnvironmentSetting EnrichBizTalkEnvironmentSetting(BizTalkEnvironmentSetting setting)
        {
            var environmentSetting = B360Database.EnvironmentDb.GetConfiguredEnvironment(setting.id);
            return environmentSetting;
        }
    }
}
