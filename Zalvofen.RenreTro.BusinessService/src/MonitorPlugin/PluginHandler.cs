/*
 * Loads monitor plugins with MEF from the application's "plugins" folder and forwards
 * configuration calls to the plugin whose "PluginName" metadata equals the requested monitor name.
 * The constructor composes the imports, so MonitorPlugins is usable once construction ends. Both
 * forwarding methods parse the group type string into the plugin library's enum and convert the
 * local environment and format values before the call. They throw when no plugin matches.
 * GetMonitoringPlugins only lists files under ClientBin\Plugins, a different folder from the one
 * used for composition.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using PluginDataFormat = SELVETRO.Plugin.Common.PluginDataFormat;

namespace Zalvofen.RenreTro.BusinessService.MonitorPlugin
{
    class PluginHandler
    {
        /// <summary>
        /// Each entry is a Lazy, so a plugin's metadata can be read without creating the plugin;
        /// the instance is built on the first access to Value.
        /// </summary>
        [ImportMany]
        public IEnumerable<Lazy<SELVETRO.Plugin.Common.IB360MonitorPlugin, Dictionary<string, object>>> MonitorPlugins { get; set; }

        public PluginHandler()
        {
            // The catalog path depends on HostingEnvironment.ApplicationPhysicalPath, so this
            // constructor relies on running inside an ASP.NET host.
            AttributedModelServices.ComposeParts(new CompositionContainer(new DirectoryCatalog(Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "plugins"))), this);
        }

        internal string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string monitorGroupType, string monitorGroupName, string monitorName,
            out MonitorStatus status, PluginDataFormat format, SELVETRO.Plugin.Common.GatewayProxy proxySetting)
        {
            foreach (var monitorPlugin in MonitorPlugins)
            {
                // Plugins without a PluginName entry are skipped. The first plugin whose name
                // equals monitorName exactly is used.
                if (monitorPlugin.Metadata.ContainsKey("PluginName"))
                {
                    if ((string)monitorPlugin.Metadata["PluginName"] == monitorName)
                    {
                        // Enum.Parse is called with ignoreCase true. A string that names no member
                        // throws ArgumentException.
                        var monitorGroupTypeParsed = (SELVETRO.Plugin.Common.MonitorGroupType)Enum.Parse(typeof(SELVETRO.Plugin.Common.MonitorGroupType), monitorGroupType, true);
                        SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatus;
                        var serializedConfig = monitorPlugin.Value.GetSerializedMonitorConfig(ConvertBizTalkEnvironmentSetting(environment), existingSerializedConfig, monitorGroupTypeParsed, monitorGroupName, monitorName,
                            out monitorStatus, ConvertPluginDataFormat(format), proxySetting);
                        // The plugin's status is mapped to the local MonitorStatus. Any value
                        // outside the five mapped ones throws ArgumentOutOfRangeException.
                        status = ConvertMonitorStatus(monitorStatus);
                        return serializedConfig;
                    }
                }
            }

            // Reached when no plugin carries the requested name, including when the plugins folder
            // held none.
            throw new Exception(string.Format("GetSerializedMonitorConfig cannot be executed on the plugin {0}, cannot find the equivalent in the imported plugins", monitorName));
        }

        internal string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, string monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            foreach (var monitorPlugin in MonitorPlugins)
            {
                if (monitorPlugin.Metadata.ContainsKey("PluginName"))
                {
                    if ((string)monitorPlugin.Metadata["PluginName"] == monitorName)
                    {
                        var monitorGroupTypeParsed = (SELVETRO.Plugin.Common.MonitorGroupType)Enum.Parse(typeof(SELVETRO.Plugin.Common.MonitorGroupType), monitorGroupType, true);
                        // The plugin sets removeMyConfig and returns the result, which this method
                        // passes back unchanged.
                        return monitorPlugin.Value.ManageSerializedMonitorConfig(ConvertBizTalkEnvironmentSetting(environment), existingSerializedConfig, newSerializedConfig, monitorGroupTypeParsed, monitorGroupName, monitorName, ConvertPluginDataFormat(format),
                            out removeMyConfig, allExistingSerializedConfigs);
                    }
                }
            }

            throw new Exception(string.Format("ManageSerializedMonitorConfig cannot be executed on the plugin {0}, cannot find the equivalent in the imported plugins", monitorName));
        }

        internal static StringList GetMonitoringPlugins()
        {
            var ret = new StringList();
            var pluginPath = Path.Combine(HostingEnvironment.ApplicationPhysicalPath, string.Format(@"ClientBin\Plugins"));
            // Each full file path becomes a relative web path. For example,
            // ...\ClientBin\Plugins\Foo.dll becomes "Plugins/Foo.dll". A missing folder makes
            // Directory.GetFiles throw.
            ret.AddRange(Directory.GetFiles(pluginPath).Select(r => @"Plugins/" + Path.GetFileName(r)));
            return ret;
        }

        /// <summary>
        /// Only id, name and the management database name and instance are copied.
        /// </summary>
        private static SELVETRO.Plugin.Common.BizTalkEnvironmentSetting ConvertBizTalkEnvironmentSetting(BizTalkEnvironmentSetting setting)
        {
            return new SELVETRO.Plugin.Common.BizTalkEnvironmentSetting
            {
                Id = setting.id,
                Name = setting.name,
                MgmtDbName = setting.mgmtDbName,
                MgmtDbSqlInstanceName = setting.mgmtDbSqlInstanceName
            };
        }

        /// <summary>
        /// PluginDataFormat is an alias for the plugin library's type, so this maps that enum onto
        /// itself. Values other than Xml and Json throw.
        /// </summary>
        private static SELVETRO.Plugin.Common.PluginDataFormat ConvertPluginDataFormat(PluginDataFormat format)
        {
            switch (format)
            {
                case PluginDataFormat.Xml:
                    return SELVETRO.Plugin.Common.PluginDataFormat.Xml;
                case PluginDataFormat.Json:
                    return SELVETRO.Plugin.Common.PluginDataFormat.Json;
                default:
                    throw new ArgumentOutOfRangeException("format");
            }
        }

        private static MonitorStatus ConvertMonitorStatus(SELVETRO.Common.EntityObjects.Plugin.MonitorStatus status)
        {
            switch (status)
            {
                case SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Healthy:
                    return MonitorStatus.Healthy;
                case SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Critical:
                    return MonitorStatus.Critical;
                case SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Warning:
                    return MonitorStatus.Warning;
                case SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Unknown:
                    return MonitorStatus.Unknown;
                case SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.NotConfigured:
                    return MonitorStatus.NotConfigured;
                default:
                    throw new ArgumentOutOfRangeException("status");
            }
        }
    }
}
