/*
 * Static entry points for one-off calls: list Logic Apps through a freshly built LogicAppHelper,
 * and read a monitor's stored auto-correction counts from DatabaseManager.
 */
using System;
using System.Collections.Generic;
using SELVETRO.Common.Azure.Managers;
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using SELVETRO.Plugin.Common;

namespace SELVETRO.Plugin.Azure.LogicApps
{
    class Helper
    {
        /// <summary>
        /// Each call builds a new helper, which looks up the subscription and builds a new manager;
        /// the result is capped at the helper's 20-record page.
        /// </summary>
        internal static LogicAppsCollection GetLogicAppsCollection(BizTalkEnvironmentSetting bizTalkEnvironmentSetting, string azureSubscription, GatewayProxy proxySettings)
        {
            var monitor = new LogicAppHelper(bizTalkEnvironmentSetting, azureSubscription, proxySettings);
            return  monitor.GetLogicApps();
        }

        /// <summary>
        /// environment.Id is parsed as a Guid, so a non-Guid Id throws FormatException; an empty
        /// string is passed as the final filter argument.
        /// </summary>
        internal static Dictionary<string, int> GetOrchestrationsCurrentAutoCorrectionCount(BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName)
        {
            return DatabaseManager.GetAllCurrentAutoCorrectCount(new Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, string.Empty);
        }
    }
}
