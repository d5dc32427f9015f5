/*
 * Static entry points let callers skip ExplorerOMManager and DatabaseManager. One builds a manager
 * per call to list an application's orchestrations. The other reads stored auto-correct counts for
 * a monitor.
 */
using System.Collections.Generic;
using SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;
using SELVETRO.Plugin.Common;

namespace SELVETRO.Plugin.App.Orchestrations
{
    internal class Helper
    {
        internal static OrchestrationCollection GetOrchestrationCollection(BizTalkEnvironmentSetting setting, string applicationName)
        {
            var explorerOMManager = new ExplorerOMManager(setting);

            return explorerOMManager.GetOrchestrations(applicationName);
        }

        internal static Dictionary<string, int> GetOrchestrationsCurrentAutoCorrectionCount(BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName)
        {
            // environment.Id must parse as a Guid, or the constructor throws before the database
            // is queried.
            return DatabaseManager.GetAllCurrentAutoCorrectCount(new System.Guid(environment.Id), monitorGroupType, monitorGroupName, monitorName, string.Empty);
        }
    }
}
