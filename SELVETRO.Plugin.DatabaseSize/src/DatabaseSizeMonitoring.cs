/*
 * Exposes the database size checks as a monitoring plugin, exported through MEF under the name
 * given in its metadata. Configuration is stored as Xml. ManageSerializedMonitorConfig converts
 * incoming configuration to Xml, and both GetSerializedMonitorConfig and GetMonitorStatus read it
 * back as Xml, run DatabaseSizeHelper.ThresholdChecks on each database and stamp its lastRunTime.
 * GetSerializedMonitorConfig returns the refreshed configuration in the requested format,
 * GetMonitorStatus returns the issues, and both take the overall status from
 * GetOverAllMonitoringStatus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using SELVETRO.Plugin.Common;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.DatabaseSize.Common.EntityObjects;

namespace SELVETRO.Plugin.DatabaseSize
{
    [Export(typeof(IB360MonitorPlugin))]
    [ExportMetadata("PluginName", "Database Size")]

    public class DatabaseSizeMonitoring : IB360MonitorPlugin
    {

        /// <summary>
        /// Re-runs the checks on the stored configuration so the returned config carries fresh
        /// sizes, statuses and run times. An empty configuration yields NotConfigured.
        /// </summary>
        public string GetSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, out MonitorStatus status, PluginDataFormat format, GatewayProxy proxySettings)
        {
            var databaseSizes = new MonitoringDatabaseSizes();
            DatabaseSizeHelper databaseSizeHelper = new DatabaseSizeHelper(environment);

            if (!String.IsNullOrEmpty(existingSerializedConfig))
            {
                // Stored configuration is always read in the Xml format. Only the output uses
                // the requested format.
                databaseSizes = MonitorConfigSerializer.Deserialize<MonitoringDatabaseSizes>(existingSerializedConfig, PluginDataFormat.Xml);
                foreach (var monitoringDatabaseSize in databaseSizes)
                {
                    // An exception from ThresholdChecks, raised when a reachable database has no
                    // threshold conditions, leaves this method without returning a configuration
                    // or setting a status.
                    databaseSizeHelper.ThresholdChecks(monitoringDatabaseSize);
                    monitoringDatabaseSize.lastRunTime = DateTime.UtcNow;
                }
            }
            status = GetOverAllMonitoringStatus(databaseSizes);
            return MonitorConfigSerializer.Serialize(databaseSizes, format);
        }

        public string ManageSerializedMonitorConfig(BizTalkEnvironmentSetting environment, string existingSerializedConfig, string newSerializedConfig, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, PluginDataFormat format, out bool removeMyConfig, List<string> allExistingSerializedConfigs)
        {
            removeMyConfig = false;
            // Empty text or the literal "[]" asks for removal. The input is returned unchanged,
            // and removeMyConfig tells the caller to drop this monitor's configuration.
            if (string.IsNullOrEmpty(newSerializedConfig) || newSerializedConfig.Equals("[]"))
            {
                removeMyConfig = true;
                return newSerializedConfig;
            }
            // Normalises incoming configuration from the caller's format into the Xml storage
            // format.
            var databaseSizes = MonitorConfigSerializer.Deserialize<MonitoringDatabaseSizes>(newSerializedConfig, format);
            return MonitorConfigSerializer.Serialize(databaseSizes, PluginDataFormat.Xml);
        }

        public MonitorStatus GetMonitorStatus(Guid alarmId, BizTalkEnvironmentSetting environment, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, string serializedConfig, out List<Issue> issues, out bool isAutoCorrected, GatewayProxy proxySettings)
        {
            isAutoCorrected = false;
            var databaseSizes = new MonitoringDatabaseSizes();
            // A new helper for each call means its issues list holds only this run's results.
            DatabaseSizeHelper databaseSizeHelper = new DatabaseSizeHelper(environment);
            if (!string.IsNullOrEmpty(serializedConfig))
            {
                databaseSizes = MonitorConfigSerializer.Deserialize<MonitoringDatabaseSizes>(serializedConfig, PluginDataFormat.Xml);
                foreach (var monitoringDatabaseSize in databaseSizes)
                {
                    databaseSizeHelper.ThresholdChecks(monitoringDatabaseSize);
                    monitoringDatabaseSize.lastRunTime = DateTime.UtcNow;
                }
            }
            // The helper's list is null when no threshold reached FillIssues, for example when
            // every database was unreachable or no configuration was given.
            issues = databaseSizeHelper.issues ?? new List<Issue>();
            // Unreachable databases never pass through FillIssues, so this loop is the only place
            // they produce an Issue. It runs after the threshold issues were gathered, so these
            // issues come at the end of the list.
            var orphanedDatabases = databaseSizes.Where(database => database.isOrphaned);
            if (orphanedDatabases != null)
            {
                foreach (var orphanedDatabase in orphanedDatabases)
                {
                    issues.Add(new Issue()
                    {
                        ArtifactName = orphanedDatabase.databaseName,
                        IssueType = IssueType.Error,
                        IssueDescription = $"Database:({orphanedDatabase.databaseName}): Database is not able to reach."
                    });
                }
            }
            // Reads each database's monitorStatus as ThresholdChecks has just set it. An
            // unreachable database is Critical, so any unreachable database makes the result
            // Critical.
            return GetOverAllMonitoringStatus(databaseSizes);
            
        }

        /// <summary>
        /// NotConfigured when there are no databases. Otherwise it uses the same fold as
        /// ThresholdChecks: a Critical is kept once set, and otherwise the last non-Healthy status
        /// seen wins.
        /// </summary>
        public MonitorStatus GetOverAllMonitoringStatus(MonitoringDatabaseSizes databaseSizes)
        {
            MonitorStatus state = MonitorStatus.NotConfigured;
            if (databaseSizes != null && databaseSizes.Count > 0)
            {
                state = MonitorStatus.Healthy;
                // Example: Healthy, Warning, Unknown gives Unknown, while Warning, Critical,
                // Warning gives Critical.
                for (int i = 0; i < databaseSizes.Count; i++)
                {
                    if (databaseSizes[i].monitorStatus != MonitorStatus.Healthy
                        && state != MonitorStatus.Critical)
                        state = databaseSizes[i].monitorStatus;
                }
            }
            return state;
        }
    }
}
