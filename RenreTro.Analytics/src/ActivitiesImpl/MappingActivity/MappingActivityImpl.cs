using System;
using System.Collections.Generic;
using System.Linq;
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Database.Databases;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;

using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.MappingActivity
{
    /// <summary>
    /// The message pattern job that MappingActivity runs. For each configured environment
    /// whose licence allows message flow, it reads the links between receive ports, orchestrations and send ports from
    /// the management database (BizTalkMgmtDB.GetPublishSubscribeMessageFlow and GetOrchestrationFlows) and adds the
    /// links not stored yet to selvetro_analytics_flows. Links that share a port or an orchestration are one flow and
    /// carry its flowUid, which selvetro_analytics_flows_list and the flow names in selvetro_analytics_flows_info key on;
    /// stored links keep theirs. Each environment's run is recorded in selvetro_analytics_tracking_progress.
    /// </summary>
    class MappingActivityImpl : IActivityImpl
    {
        private const string className = "MappingActivityImpl";

        public void Initialize()
        {
        }

        /// <summary>
        /// One run id for all environments of this run (the progress table's key is the run id and the environment).
        /// </summary>
        public void Execute()
        {
            var runId = Guid.NewGuid();
            foreach (var environment in B360Database.EnvironmentDb.GetConfiguredEnvironments(true))
            {
                if (ArtifactTrackerActivity.ArtifactTrackerActivityImpl.IsLicenseActive(environment, LogWarning))
                {
                    MapEnvironment(new Guid(environment.id), runId);
                }
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Maps one environment and records the run; returns the number of new links. A failure is recorded with the run
        /// and logged, and the other environments still run.
        /// </summary>
        internal int MapEnvironment(Guid environmentId, Guid runId)
        {
            var progress = new selvetro_analytics_tracking_progress { Id = runId, EnvironmentId = environmentId, timeStamp = Helper.GetTimeStamp() };
            try
            {
                using (var analyticsDb = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
                {
                    var mgmtDb = new BizTalkMgmtDB(analyticsDb.selvetro_admin_BizTalkEnvironments.First(e => e.EnvironmentId == environmentId));
                    var links = mgmtDb.GetPublishSubscribeMessageFlow().Concat(mgmtDb.GetOrchestrationFlows())
                        .Select(link => ToFlow(environmentId, link)).GroupBy(Key).Select(same => same.First()).ToList();
                    progress.linksFound = links.Count;

                    var flows = analyticsDb.selvetro_analytics_flows.Where(f => f.EnvironmentId == environmentId).ToList();
                    var stored = new HashSet<string>(flows.Select(Key));
                    foreach (var link in links.Where(l => !stored.Contains(Key(l))))
                    {
                        flows.Add(link);
                        analyticsDb.selvetro_analytics_flows.InsertOnSubmit(link);
                        progress.newLinksFound++;
                    }
                    AssignFlows(flows);
                    analyticsDb.SubmitChanges();
                }
                LogInfo("MapEnvironment", string.Format("Environment {0}: {1} links found, {2} new.", environmentId, progress.linksFound, progress.newLinksFound));
            }
            catch (Exception ex)
            {
                progress.Exception = ex.ToString();
                string message = string.Format("{0}:MapEnvironment. Environment {1}: {2}", className, environmentId, ex);
                Logger.Error(AnalyticsServiceType.MappingActivity, message);
                Logger.LogToEventViewer(EventId.MAPPING_EXCEPTION, message);
            }
            progress.lastEndTime = Helper.GetTimeStamp();
            using (var analyticsDb = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
            {
                analyticsDb.selvetro_analytics_tracking_progresses.InsertOnSubmit(progress);
                analyticsDb.SubmitChanges();
            }
            return progress.newLinksFound;
        }

        /// <summary>
        /// Gives each link without a flow the flowUid of the flow it is connected to (through shared service ids, over
        /// any number of links), or a new one shared by its connected links. Links that have a flowUid keep it.
        /// </summary>
        internal static void AssignFlows(List<selvetro_analytics_flow> flows)
        {
            var parent = new Dictionary<Guid, Guid>();
            Func<Guid, Guid> root = null;
            root = node =>
            {
                Guid up;
                if (!parent.TryGetValue(node, out up) || up == node)
                {
                    return parent[node] = node;
                }
                return parent[node] = root(up);
            };
            foreach (var flow in flows)
            {
                parent[root(flow.fromUidServiceId)] = root(flow.toUidServiceId);
            }

            var flowUids = new Dictionary<Guid, Guid>();
            foreach (var flow in flows.Where(f => f.flowUid.HasValue))
            {
                var group = root(flow.fromUidServiceId);
                if (!flowUids.ContainsKey(group))
                {
                    flowUids[group] = flow.flowUid.Value;
                }
            }
            foreach (var flow in flows.Where(f => !f.flowUid.HasValue))
            {
                var group = root(flow.fromUidServiceId);
                Guid flowUid;
                if (!flowUids.TryGetValue(group, out flowUid))
                {
                    flowUids[group] = flowUid = Guid.NewGuid();
                }
                flow.flowUid = flowUid;
            }
        }

        private static selvetro_analytics_flow ToFlow(Guid environmentId, AnalyticsData link)
        {
            return new selvetro_analytics_flow
            {
                Id = Guid.NewGuid(),
                EnvironmentId = environmentId,
                fromUidServiceId = new Guid(link.fromUidServiceId),
                fromAppName = link.fromAppName,
                fromServiceType = link.fromServiceType,
                fromServiceName = link.fromServiceName,
                fromPortName = link.fromPortName,
                toUidServiceId = new Guid(link.toUidServiceId),
                toAppName = link.toAppName,
                toServiceType = link.toServiceType,
                toServiceName = link.toServiceName,
                toPortName = link.toPortName
            };
        }

        /// <summary>
        /// A link is the same link when both of its ends are: service id, type, name and port.
        /// </summary>
        private static string Key(selvetro_analytics_flow flow)
        {
            return string.Join("|", flow.fromUidServiceId, flow.fromServiceType, flow.fromServiceName, flow.fromPortName,
                flow.toUidServiceId, flow.toServiceType, flow.toServiceName, flow.toPortName);
        }

        #region Logger

        private void LogInfo(string methodName, string message)
        {
            Logger.Info(AnalyticsServiceType.MappingActivity, $"{className}:{methodName}. {message}");
        }

        private void LogWarning(string methodName, string message)
        {
            Logger.Warn(AnalyticsServiceType.MappingActivity, $"{DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt")} - {className}:{methodName}. {message}");
        }

        #endregion
    }
}
