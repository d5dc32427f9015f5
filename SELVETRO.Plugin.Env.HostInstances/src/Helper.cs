/*
 * Reads BizTalk host instances through WMI, turns their numeric WMI codes into the plugin's enums,
 * and brings configured instances to their expected state. ExecuteBizTalkHostInstanceOperation
 * first takes a fresh snapshot from GetBizTalkHostInstances. It then matches each configured entry
 * against that snapshot and, where the state differs, raises the auto-correct count, calls the WMI
 * wrapper, records a warning and audits the action, in that order. Problems come back as Issue
 * objects rather than exceptions, and isAutoCorrected tells the caller whether any correction was
 * attempted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVETRO.Common.EntityObjects.Plugin;
using SELVETRO.Plugin.Common;
using SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects;
using Microsoft.BizTalk.SnapIn.Framework;

namespace SELVETRO.Plugin.Env.HostInstances
{
    class Helper
    {
        /// <summary>
        /// Returns the host instances whose cluster instance type is 0, 1 or 2. A single instance
        /// with an unrecognised host type or a short Name makes the whole call throw.
        /// </summary>
        internal static BizTalkHostInstances GetBizTalkHostInstances(BizTalkEnvironmentSetting settings)
        {
            WmiProvider wmiProvider = new WmiProvider(settings.MgmtDbSqlInstanceName, settings.MgmtDbName);
            // Formats to ClusterInstanceType='0' or ClusterInstanceType='1' or ... '3'. Rows of
            // type 3 are still fetched and mapped, but the check before Add drops them.
            string queryString = string.Format("ClusterInstanceType='{0}' or ClusterInstanceType='{1}' or ClusterInstanceType='{2}' or ClusterInstanceType='{3}'",0,1,2,3);
            var hostInstances = wmiProvider.SelectRemote("MSBTS_HostInstance", queryString);

            BizTalkHostInstances bizTalkHostInstances = new BizTalkHostInstances();

            foreach (System.Management.ManagementObject hostInstance in hostInstances)
            {
                var hostType = GetHostType(Convert.ToInt32(hostInstance["HostType"]));
                // Takes the fourth space-separated word of the WMI Name; a Name with fewer than
                // four words throws IndexOutOfRangeException.
                var name = Convert.ToString(hostInstance["Name"]).Split(' ')[3];
                var clsType = Convert.ToInt32(hostInstance["ClusterInstanceType"]);
                var obj = new BizTalkHostInstance
                {
                    hostName = Convert.ToString(hostInstance["HostName"]),
                    hostType = hostType,
                    isDisabled = Convert.ToBoolean(hostInstance["IsDisabled"]),
                    logOn = Convert.ToString(hostInstance["Logon"]),
                    name = name,
                    serverName = Convert.ToString(hostInstance["RunningServer"]),
                    status = GetHostInstanceStatus(Convert.ToInt32(hostInstance["ServiceState"]), hostType),
                    clusterType = GetHostInstanceClusterType(clsType, hostType),
                };
                if (clsType == 0 || clsType == 1 || clsType == 2)
                    bizTalkHostInstances.Add(obj);
            }
            return bizTalkHostInstances;
        }

        /// <summary>
        /// Corrects configured entries only when setToExpectedState is set. Any exception ends the
        /// loop and adds one Error issue, but correction warnings gathered before it are still
        /// returned, placed after the other issues.
        /// </summary>
        internal static List<Issue> ExecuteBizTalkHostInstanceOperation(Guid alarmId, MonitorGroupType monitorGroupType, string monitorGroupName, string monitorName, BizTalkEnvironmentSetting settings, MonitoringBizTalkHostInstanceCollection hostInstances, out bool isAutoCorrected)
        {
            List<Issue> issues = new List<Issue>();
            List<string> warnings = new List<string>();
            isAutoCorrected = false;
            try
            {
                BizTalkHostInstances bizTalkHostInstances = GetBizTalkHostInstances(settings);

                foreach (MonitoringBizTalkHostInstance hostInstance in hostInstances)
                {
                    // Matches on name and server ignoring case, and only against in-process
                    // instances, so a configured isolated instance always lands in the not-found
                    // branch. With duplicates, the first match wins.
                    var actualHostInstance = bizTalkHostInstances.Where(c => string.Equals(c.name, hostInstance.name, StringComparison.CurrentCultureIgnoreCase) && string.Equals(c.serverName, hostInstance.serverName, StringComparison.CurrentCultureIgnoreCase) && c.hostType == BizTalkHostType.InProcess).FirstOrDefault(hi => hi != null);

                    if (actualHostInstance == null)
                    {
                        issues.Add(new Issue
                        {
                            IssueType = IssueType.Warning,
                            IssueDescription = string.Format("Configured Host Instance {0}. No longer exist in the Environment. So cannot change state.", hostInstance.name),
                        });
                        continue;
                    }
                    // Unknown means the WMI service state fell outside 1 to 7. The count is still
                    // raised, but no action is taken, and the message shows the configured entry's
                    // status rather than the snapshot's.
                    if (actualHostInstance.status == BizTalkHostInstanceStatus.Unknown)
                    {
                        DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(settings.Id), monitorGroupType, monitorGroupName, monitorName, hostInstance.hostName, hostInstance.serverName);
                        issues.Add(new Issue
                        {
                            IssueType = IssueType.Warning,
                            IssueDescription = string.Format("Server Name: {0} is not reachable | Host Instance: {1} is currently in the {2} State. So it cannot be changed to the expected state .", hostInstance.serverName, hostInstance.name, hostInstance.status),
                        });
                        continue;
                    }

                    var hostInstanceWmi = new BizTalkHostInstanceWmi(settings, hostInstance.serverName, hostInstance.hostName);
                    if (hostInstance.setToExpectedState)
                    {
                        // Captured before any action so the warning reports the state as read, not
                        // as changed.
                        var prev = actualHostInstance.status;

                        // expectedState is not modified inside these blocks, so at most one of the
                        // four branches can run for an entry.
                        if (hostInstance.expectedState == ExpectedMonitoringState.Started && actualHostInstance.status != BizTalkHostInstanceStatus.Started)
                        {
                            // The count is raised before the WMI call, so it grows even if Start
                            // throws and the rest of the branch is skipped.
                            DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(settings.Id), monitorGroupType, monitorGroupName, monitorName, hostInstance.hostName, hostInstance.serverName);

                            hostInstanceWmi.Start();
                            warnings.Add(string.Format("{0} (on server : {1}). State changed from '{2}' to '{3}' by monitoring service", hostInstance.name, hostInstance.serverName, prev, hostInstance.expectedState));
                            isAutoCorrected = true;
                            GovernanceHelper.AuditHostInstanceOperation(settings, hostInstance.hostName, hostInstance.serverName, BizTalkHostInstanceOperation.Start);
                        }

                        // Any status other than Stopped triggers the stop, including Paused.
                        if (hostInstance.expectedState == ExpectedMonitoringState.Stopped && actualHostInstance.status != BizTalkHostInstanceStatus.Stopped)
                        {
                            DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(settings.Id), monitorGroupType, monitorGroupName, monitorName, hostInstance.hostName, hostInstance.serverName);

                            hostInstanceWmi.Stop();
                            warnings.Add(string.Format("{0} (on server : {1}). State changed from '{2}' to '{3}' by monitoring service", hostInstance.name, hostInstance.serverName, prev, hostInstance.expectedState));
                            isAutoCorrected = true;
                            GovernanceHelper.AuditHostInstanceOperation(settings, hostInstance.hostName, hostInstance.serverName, BizTalkHostInstanceOperation.Stop);
                        }

                        // Checks the disabled flag, not the run status, and only sets Disable; a
                        // running instance is not stopped here.
                        if (hostInstance.expectedState == ExpectedMonitoringState.Disabled && actualHostInstance.isDisabled != true)
                        {
                            DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(settings.Id), monitorGroupType, monitorGroupName, monitorName, hostInstance.hostName, hostInstance.serverName);
                            hostInstanceWmi.Disable = true;
                            warnings.Add(string.Format("{0} (on server : {1}). State changed from '{2}' to '{3}' by monitoring service", hostInstance.name, hostInstance.serverName, prev, hostInstance.expectedState));
                            isAutoCorrected = true;
                            GovernanceHelper.AuditHostInstanceOperation(settings, hostInstance.hostName, hostInstance.serverName, BizTalkHostInstanceOperation.Disable);
                        }


                        // Handled per entry: every matched instance that is not Started is
                        // started, not just one of the group.
                        if (hostInstance.expectedState == ExpectedMonitoringState.AtleastOneActive && actualHostInstance.status != BizTalkHostInstanceStatus.Started)
                        {
                            DatabaseManager.IncreaseAutoCorrectCount(alarmId, new Guid(settings.Id), monitorGroupType, monitorGroupName, monitorName, hostInstance.hostName, hostInstance.serverName);

                            hostInstanceWmi.Start();
                            warnings.Add(string.Format("{0} (on server : {1}). State changed from '{2}' to 'Started' by monitoring service", hostInstance.name, hostInstance.serverName, prev));
                            isAutoCorrected = true;

                            // This is the only branch that writes back to the caller's collection,
                            // marking the configured entry as Started.
                            hostInstance.status = BizTalkHostInstanceStatus.Started;

                            GovernanceHelper.AuditHostInstanceOperation(settings, hostInstance.hostName, hostInstance.serverName, BizTalkHostInstanceOperation.Start);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Concatenating the exception uses its ToString, so the description includes the
                // type and stack trace.
                issues.Add(new Issue() { IssueType = IssueType.Error, IssueDescription = "Exception raised while trying to set Host Instance to expected state. Ex:" + ex });
            }

            // Done outside the try so warnings survive an exception.
            issues.AddRange(warnings.Select(warningString => new Issue { IssueType = IssueType.Warning, IssueDescription = warningString }));

            return issues;
        }

        /// <summary>
        /// Maps 1 to InProcess and 2 to Isolated; any other value throws and aborts
        /// GetBizTalkHostInstances.
        /// </summary>
        private static BizTalkHostType GetHostType(int hostType)
        {
            if (hostType == 1) return BizTalkHostType.InProcess;
            if (hostType == 2) return BizTalkHostType.Isolated;
            throw new Exception("Unknown host type");
        }

        /// <summary>
        /// Logs every code it receives. Isolated hosts always map to NotApplicable whatever their
        /// service state.
        /// </summary>
        private static BizTalkHostInstanceStatus GetHostInstanceStatus(int serviceState, BizTalkHostType hostType)
        {
            LoggingHelper.Info(PluginName.HostInstances,"GetHostInstanceStatus:"+serviceState.ToString());
            if (hostType == BizTalkHostType.Isolated)
                return BizTalkHostInstanceStatus.NotApplicable;

            // 1 maps to Stopped, 2 through 6 to Started, 7 to Paused, and anything else falls
            // through to Unknown. For example, 4 gives Started.
            if (serviceState == 1) return BizTalkHostInstanceStatus.Stopped;
            if (serviceState == 2) return BizTalkHostInstanceStatus.Started;
            if (serviceState == 3) return BizTalkHostInstanceStatus.Started;
            if (serviceState == 4) return BizTalkHostInstanceStatus.Started;
            if (serviceState == 5) return BizTalkHostInstanceStatus.Started;
            if (serviceState == 6) return BizTalkHostInstanceStatus.Started;
            if (serviceState == 7) return BizTalkHostInstanceStatus.Paused;

            return BizTalkHostInstanceStatus.Unknown;
        }

        /// <summary>
        /// Isolated hosts are always UnClustered. Otherwise 0 is UnClustered, 1 to 3 are Clustered,
        /// and any other value is Unknown.
        /// </summary>
        private static ClusterType GetHostInstanceClusterType(int clusterType, BizTalkHostType hostType)
        {
            if (hostType == BizTalkHostType.Isolated) return ClusterType.UnClustered;
            if (clusterType == 0) return ClusterType.UnClustered;
            if (clusterType == 1 || clusterType == 2 || clusterType == 3) return ClusterType.Clustered;
            return ClusterType.Unknown;
        }
    }
}
