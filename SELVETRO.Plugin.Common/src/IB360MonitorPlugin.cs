using System;
using System.Collections.Generic;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Common
{
    /// <summary>
    /// The monitoring plug-in contract. Each plug-in exports it by MEF with "PluginName" metadata;
    /// the business service (configuration) and the monitor service (status) call it.
    /// </summary>
    public interface IB360MonitorPlugin
    {
        string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType,
            string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings);

        string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig,
            MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig,
            List<string> allExistingSerializedConfigs);

        MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName,
            string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings);
    }
}
