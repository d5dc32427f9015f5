using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using BE = Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
    /// <summary>
    /// Loads the monitor plug-ins by MEF from the service's "plugins" folder and forwards the status
    /// check to the plug-in whose "PluginName" metadata equals the monitor name (the same lookup as
    /// 032's MonitorPlugin/PluginHandler).
    /// </summary>
    internal class PluginHandler
    {
        [ImportMany]
        public IEnumerable<Lazy<IB360MonitorPlugin, Dictionary<string, object>>> MonitorPlugins { get; set; }

        public PluginHandler()
        {
            AttributedModelServices.ComposeParts(new CompositionContainer(new DirectoryCatalog(Path.Combine(InfoTrackHelper.GetExecutingDirectory(), "plugins"))), this);
        }

        internal MonitorStatus GetMonitorStatus(Guid alarmId, BE.BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName,
            string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            foreach (var monitorPlugin in MonitorPlugins)
            {
                if (monitorPlugin.Metadata.ContainsKey("PluginName") && (string)monitorPlugin.Metadata["PluginName"] == monitorName)
                {
                    return monitorPlugin.Value.GetMonitorStatus(alarmId, ConvertBizTalkEnvironmentSetting(environment), monitorGroupType, monitorGroupName, monitorName,
                        serializedConfig, out issues, out isAutoCorrected, proxySettings);
                }
            }

            throw new Exception(string.Format("GetMonitorStatus cannot be executed on the plugin {0}, cannot find the equivalent in the imported plugins", monitorName));
        }

        /// <summary>
        /// The plug-ins get the proxy password in clear (as 032's LogicAppsService maps it); the stored one is
        /// server-encrypted and is decrypted into the copy, the stored setting is left as it is.
        /// </summary>
        internal static GatewayProxy ConvertGatewayProxy(BE.GatewayProxy proxy)
        {
            if (proxy == null)
                return null;

            return new GatewayProxy
            {
                useDefaultCredential = proxy.useDefaultCredential,
                server = proxy.server,
                port = proxy.port,
                domain = proxy.domain,
                userName = proxy.userName,
                password = string.IsNullOrEmpty(proxy.password) ? proxy.password : new BusinessService.Utility.RenreTroAES().DecryptString(proxy.password)
            };
        }

        private static BizTalkEnvironmentSetting ConvertBizTalkEnvironmentSetting(BE.BizTalkEnvironmentSetting setting)
        {
            return new BizTalkEnvironmentSetting
            {
                Id = setting.id,
                Name = setting.name,
                MgmtDbName = setting.mgmtDbName,
                MgmtDbSqlInstanceName = setting.mgmtDbSqlInstanceName
            };
        }
    }
}
