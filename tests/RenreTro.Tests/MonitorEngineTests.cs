using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.BizTalk.ExplorerOM;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using Xunit;
using BE = Zalvofen.RenreTro.BusinessService.EntityObjects;
using Orch = SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects;

namespace RenreTro.Tests
{
    // The monitor engine (037) finds the plug-ins in the "plugins" folder beside it by MEF and hands each monitor of an
    // alarm to the plug-in whose PluginName is the monitor's name, as MonitorGroupReportGenerator does.
    public class MonitorEngineTests
    {
        [Fact]
        public void MonitorStatusComesFromThePluginNamedByTheMonitor()
        {
            Assembly engine = Assembly.Load("Zalvofen.RenreTro.InfoTrack");
            string plugins = Path.Combine(Path.GetDirectoryName(engine.Location), "plugins");
            Directory.CreateDirectory(plugins);
            string plugin = typeof(SELVETRO.Plugin.App.Orchestrations.OrchestrationsMonitor).Assembly.Location;
            File.Copy(plugin, Path.Combine(plugins, Path.GetFileName(plugin)), true);

            var environment = new BE.BizTalkEnvironmentSetting { id = Guid.NewGuid().ToString(), name = "Group", mgmtDbName = "Mgmt" + Guid.NewGuid().ToString("N"), mgmtDbSqlInstanceName = "SQL01" };
            var assembly = new BtsAssembly { Name = "Orders.Processes", Version = "1.0.0.0", Culture = "neutral", PublicKeyToken = "0123456789abcdef" };
            var orchestration = new BtsOrchestration { FullName = "Orders.Processes.Fulfil", Status = OrchestrationStatus.Enlisted };
            assembly.Orchestrations.Add(orchestration);
            var application = new Application { Name = "Orders" };
            new BtsCatalogExplorer
            {
                ConnectionString = string.Format("Data Source={0};Database={1};Connection Timeout=7;INTEGRATED SECURITY=sspi", environment.mgmtDbSqlInstanceName, environment.mgmtDbName)
            }.Applications.Add(application);
            application.Assemblies.Add(assembly);
            string config = MonitorConfigSerializer.Serialize(new Orch.MonitoringOrchestrationCollection
            {
                new Orch.MonitoringOrchestration { name = orchestration.FullName, applicationName = "Orders", assemblyQualifiedName = orchestration.AssemblyQualifiedName,
                    status = Orch.OrchestrationStatus.Stopped, expectedState = Orch.ExpectedMonitoringState.Started, maxAutoCorrectRetry = 5 }
            }, PluginDataFormat.Xml);

            Type handlerType = engine.GetType("Zalvofen.RenreTro.InfoTrack.Utility.Common.PluginHandler");
            object handler = Activator.CreateInstance(handlerType, true);
            var arguments = new object[] { Guid.NewGuid(), environment, MonitorGroupType.Application, "Orders", "Orchestrations", config, null, null, null };
            var status = (MonitorStatus)handlerType.GetMethod("GetMonitorStatus", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(handler, arguments);

            Assert.Equal(MonitorStatus.Critical, status);
            Assert.Equal(IssueType.Error, Assert.Single((List<Issue>)arguments[6]).IssueType);

            arguments[4] = "NoSuchMonitor";
            Assert.IsType<Exception>(Assert.Throws<TargetInvocationException>(() => handlerType.GetMethod("GetMonitorStatus", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(handler, arguments)).InnerException);
        }
    }
}
