/*
 * Evaluates throttling threshold rules for the hosts of a configured environment and turns
 * breaches and configuration problems into status values and Issue records. The public
 * ThresholdCheck first runs CheckBizTalkHostErrors, which copies cluster type and status onto each
 * host instance and flags hosts or instances that cannot be measured. For each usable instance it
 * then reads publish and delivery throttling data through ThrottlingDBManager and evaluates every
 * configured condition. Plain conditions go through SingleCheck and combined ones through
 * MultiCheck, and both end in FillIssues, which appends to the shared issues list. The fields
 * hostName and hostInstanceEntity hold the host and instance under evaluation, so the private
 * checks only produce correct values and text after ThresholdCheck has set them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELVETRO.Plugin.Common;
using SELVETRO.Common.EntityObjects.Plugin;
using System.Xml.Serialization;
using SELVETRO.Plugin.HostThrottling.Common;
using System.Data;
using System.Text.RegularExpressions;

namespace SELVETRO.Plugin.HostThrottling
{
    public class HostThrottlingMonitorUtility
    {
        const char BACK_SLASH = '\\';
        const string CONCAT_CHAR = " ";
        const int DEFAULT_SIZE = 1024;
        const char FORMAT_END = ':';
        const char FORMAT_START = '=';
        const int INCREMENTAL_VALUE = 1;
        const int INITIAL_VALUE = 0;
        const char SPLIT_CHAR = ' ';
        const char VALUE_SPLIT_CHAR = '-';
        /// <summary>
        /// Turns a breached condition's IssueType into a MonitorStatus. A type missing from this
        /// map makes SingleCheck throw ArgumentOutOfRangeException and makes the indexer in
        /// MultiCheck throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<IssueType, MonitorStatus> IssueTypeMonitorStatusMap;
        /// <summary>
        /// Compared with a metric's Description() result. When they match, the description text
        /// uses the instance's current state instead of the metric's own name.
        /// </summary>
        private const string ANY = "Any";
        /// <summary>
        /// Read once in the constructor. GetAllHosts and CheckBizTalkHostErrors both look hosts up
        /// by name in this snapshot.
        /// </summary>
        List<BizTalkHost> bizTalkHostsInEnvironment { get; set; }
        private BizTalkEnvironmentSetting biztalkEnvironmentSetting { get; set; }
        /// <summary>
        /// Accumulates entries across every ThresholdCheck and CheckBizTalkHostErrors call on this
        /// object. FillIssues creates it lazily, and the only entries it ever removes are those
        /// whose description is exactly "Healthy".
        /// </summary>
        public List<Issue> issues { get; set; }

        /// <summary>
        /// Set at the start of ThresholdCheck and read whenever artifact names and optional details
        /// are built.
        /// </summary>
        private string hostName { get; set; }

        /// <summary>
        /// The instance currently being evaluated. It must be set before ConditionCheck,
        /// GetThresholdDesc or GetOptionalDetails runs, because they read its states, durations and
        /// server name directly.
        /// </summary>
        private HostInstancesEntity hostInstanceEntity { get; set; }
        public HostThrottlingMonitorUtility(BizTalkEnvironmentSetting biztalkEnvironmentSetting)
        {
            this.biztalkEnvironmentSetting = biztalkEnvironmentSetting;
            this.bizTalkHostsInEnvironment = ThrottlingDBManager.GetBizTalkHosts(biztalkEnvironmentSetting);
            IssueTypeMonitorStatusMap = new Dictionary<IssueType, MonitorStatus>
            {
                {IssueType.UnKnown , MonitorStatus.Healthy},
                {IssueType.Warning , MonitorStatus.Warning },
                {IssueType.Error , MonitorStatus.Critical },

            };
        }

        /// <summary>
        /// Builds one entity per host in the snapshot, listing the server name of each of its
        /// instances. A host counts as clustered when its first instance reports Clustered. A host
        /// with no instances counts as not clustered, because FirstOrDefault yields null and the
        /// comparison is false.
        /// </summary>
        public List<HostThrottlingEntity> GetAllHosts()
        {
            // Callers get a non-null result even when no host data was loaded.
            if (bizTalkHostsInEnvironment == null)
                return new HostThrottlings();

            List<HostThrottlingEntity> hostListInEnvironment = bizTalkHostsInEnvironment.Select(host => new HostThrottlingEntity
            {
                Name = host.hostName,
                isClusteredHost = host.biztalkHostInstances.FirstOrDefault()?.clusterType == Plugin.Env.HostInstances.Common.EntityObjects.ClusterType.Clustered,
                HostInstanceEntities = new List<HostInstancesEntity>()
            }).ToList();

            hostListInEnvironment.ForEach(host =>
            {
                // Instances are found by matching the name a second time. When two hosts share a
                // name, both entities receive the instances of the first one.
                host.HostInstanceEntities = bizTalkHostsInEnvironment.FirstOrDefault(biztalkHost => biztalkHost.hostName == host.Name).biztalkHostInstances.Select(biztalkHostInstance => new HostInstancesEntity
                {
                    ServerName = biztalkHostInstance.serverName
                }).ToList();
            });
            return hostListInEnvironment;
        }

        /// <summary>
        /// Evaluates one host for the given UTC window and stores per-instance and overall statuses
        /// on hostThrottlingMonitor. Any exception, including a missing threshold configuration, is
        /// logged and swallowed, and the overall roll-up is then skipped.
        /// </summary>
        public void ThresholdCheck(HostThrottlingMonitorProcess hostThrottlingMonitor, DateTime startUTCTime, DateTime endUTCTime)
        {
            try
            {

                // Must come first, because every description built below reads this field.
                hostName = hostThrottlingMonitor.Name;

                // Fills ClusterType, Status and error text on each instance and may set
                // MonitorErrorDetails on the host, which decides the early return below.
                CheckBizTalkHostErrors(hostThrottlingMonitor);

                hostThrottlingMonitor.LastRun = DateTime.Now;

                // A host-level error has already set MonitorStatus to NotConfigured. No throttling
                // data is read, and the overall status is not recomputed.
                if (hostThrottlingMonitor.MonitorErrorDetails != null) return;

                foreach (HostInstancesEntity hostInstance in hostThrottlingMonitor.HostInstanceEntities)
                {
                    // Instances with their own error were marked NotConfigured by
                    // CheckBizTalkHostErrors and keep that status for the roll-up.
                    if (string.IsNullOrWhiteSpace(hostInstance.MonitorErrorDetails))
                    {
                        // On a clustered host, instances that are not Started are skipped. No
                        // error or status is written for them here.
                        if (hostInstance.ClusterType == Plugin.Env.HostInstances.Common.EntityObjects.ClusterType.Clustered && hostInstance.Status != Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Started) continue;
                        // An error text here means the host has neither receive handlers nor
                        // orchestrations. The query is not run, and PublishState and
                        // PublishDuration keep whatever values they had.
                        if (string.IsNullOrEmpty(hostInstance.PublishThrottlingError))
                        {
                            // Item1 is cast to the publish metric enum, and Item2 is a duration
                            // passed through ConvertTime with Minutes. A null result leaves state
                            // and duration untouched.
                            Tuple<int, double> publishThrottlingData = ThrottlingDBManager.GetThrottlingData(biztalkEnvironmentSetting, hostInstance.ServerName, hostThrottlingMonitor.Name, ThrottlingType.Publishing, startUTCTime, endUTCTime);

                            if (!(publishThrottlingData is null))
                            {
                                // The state is stored as the enum's description text.
                                // GetPublishThrottlingActualValue later maps it back with
                                // GetValueFromDescription to compare it with a condition's metric.
                                hostInstance.PublishState = ((PublishThrottlingMonitorThresholdMetric)publishThrottlingData.Item1).Description();
                                hostInstance.PublishDuration = ThrottlingMonitorExtensions.ConvertTime(publishThrottlingData.Item2, ThrottlingTimeUnit.Minutes);
                            }
                        }
                        if (string.IsNullOrEmpty(hostInstance.DeliveryThrottlingError))
                        {
                            // Mirrors the publish branch, but for delivery throttling and the
                            // delivery error text.
                            Tuple<int, double> deliveryThrottlingData = ThrottlingDBManager.GetThrottlingData(biztalkEnvironmentSetting, hostInstance.ServerName, hostThrottlingMonitor.Name, ThrottlingType.Delivery, startUTCTime, endUTCTime);

                            if (!(deliveryThrottlingData is null))
                            {
                                hostInstance.DeliveryState = ((DeliveryThrottlingMonitorThresholdMetric)deliveryThrottlingData.Item1).Description();
                                hostInstance.DeliveryDuration = ThrottlingMonitorExtensions.ConvertTime(deliveryThrottlingData.Item2, ThrottlingTimeUnit.Minutes);
                            }
                        }

                        // Published to the field before the conditions run, since the condition
                        // checks and description builders read this instance through it.
                        hostInstanceEntity = hostInstance;

                        if (!(hostThrottlingMonitor.ThresholdConditions is null) && hostThrottlingMonitor.ThresholdConditions.Any())
                        {
                            // New condition objects are created per instance, ordered by
                            // ThrottlingType. The results written on them during evaluation
                            // therefore do not land on the configured conditions.
                            hostInstance.ThresholdConditions = new ThrottlingMonitorThresholdConditions();

                            hostThrottlingMonitor.ThresholdConditions.OrderBy(throttling => throttling.ThrottlingType).Select(threshold =>
                                new ThrottlingMonitorThresholdCondition()
                                {
                                    Id = threshold.Id,
                                    ExpectedValue = threshold.ExpectedValue,
                                    Operation = threshold.Operation,
                                    ThrottlingTimeUnit = threshold.ThrottlingTimeUnit,
                                    PublishMetric = threshold.PublishMetric,
                                    DeliveryMetric = threshold.DeliveryMetric,
                                    ThrottlingType = threshold.ThrottlingType,
                                    AdditionalCondition = threshold.AdditionalCondition,
                                    IssueType = threshold.IssueType
                                }).ToList().ForEach(item => hostInstance.ThresholdConditions.Add(item));

                            // Folds condition results. A non-healthy result replaces the current
                            // value unless Critical was already reached. For example, Warning,
                            // Critical, Warning gives Critical, and Healthy, Warning, Healthy
                            // gives Warning.
                            MonitorStatus currentMonitorStatus = MonitorStatus.Healthy;

                            foreach (ThrottlingMonitorThresholdCondition threshold in hostInstance.ThresholdConditions)
                            {
                                // Writes monitorStatus, ActualValue and descriptions on the
                                // condition and records any issue through FillIssues.
                                ThresholdCheck(threshold);

                                if (!(threshold.monitorStatus == MonitorStatus.Healthy || currentMonitorStatus == MonitorStatus.Critical))
                                    currentMonitorStatus = threshold.monitorStatus;
                            }

                            hostInstance.MonitorStatus = currentMonitorStatus;
                            hostInstance.LastRun = DateTime.Now;
                        }
                        else
                        {
                            // Thrown inside the instance loop and caught below. Later instances
                            // are not evaluated, and the overall status is not computed.
                            throw new Exception($"There is no Threshold condition configured for monitoring the {hostThrottlingMonitor.Name}");
                        }
                    }
                }

                // Reached only when every instance finished without an exception.
                hostThrottlingMonitor.MonitorStatus = GetOverAllMonitoringStatus(hostThrottlingMonitor.HostInstanceEntities, hostThrottlingMonitor.isClusteredHost);
            }
            catch (Exception ex)
            {
                // Logged at Info level and not rethrown, so callers of ThresholdCheck see no
                // failure.
                LoggingHelper.Info(PluginName.HostThrottling, ex.ToString());
            }
        }

        /// <summary>
        /// Compares the converted actual duration with ExpectedValue using a strict greater-than.
        /// For example, converted 12 against "10" is true, and 10 against "10" is false.
        /// double.Parse throws on non-numeric text, and ThresholdCheck's catch absorbs that.
        /// </summary>
        private bool ConditionCheck(ThrottlingMonitorThresholdCondition threshold)
        {
            double ExpectedValue = double.Parse(threshold.ExpectedValue);

            double ActualValue = threshold.ThrottlingType == ThrottlingType.Publishing ?
                    GetPublishThrottlingActualValue(threshold.PublishMetric) :
                        GetDeliveryThrottlingActualValue(threshold.DeliveryMetric);
            threshold.ActualValue = ActualValue.ToString();

            bool OverAllStatus = ThrottlingMonitorExtensions.ConvertTime(ActualValue, threshold.ThrottlingTimeUnit) > ExpectedValue;
            // Overwrites the raw figure stored just above. The converted value is what
            // GetThresholdDesc prints and what FillIssues compares with ExpectedValue.
            threshold.ActualValue = ThrottlingMonitorExtensions.ConvertTime(ActualValue, threshold.ThrottlingTimeUnit).ToString();
            return OverAllStatus;
        }

        /// <summary>
        /// For additional conditions, TryParse leaves ExpectedValue at 0 when the text does not
        /// parse, so any positive converted duration counts as breached.
        /// </summary>
        private bool ConditionCheck(ThrottlingMonitorAdditionalThresholdCondition threshold)
        {
            double ExpectedValue;
            double.TryParse(threshold.ExpectedValue, out ExpectedValue);

            double ActualValue = threshold.ThrottlingType == ThrottlingType.Publishing ?
                GetPublishThrottlingActualValue(threshold.PublishMetric) :
                    GetDeliveryThrottlingActualValue(threshold.DeliveryMetric);

            threshold.ActualValue = ThrottlingMonitorExtensions.ConvertTime(ActualValue, threshold.ThrottlingTimeUnit).ToString();
            return ThrottlingMonitorExtensions.ConvertTime(ActualValue, threshold.ThrottlingTimeUnit) > ExpectedValue;
        }

        /// <summary>
        /// Writes the main result and each additional result as True or False, joined by lowercased
        /// Operation names, and lets DataTable's expression evaluator compute the combined value.
        /// The main Operation links the main result to the first additional one, and each
        /// additional Operation links it to the next. For example, True, And, False, Or, True gives
        /// "True and False or True".
        /// </summary>
        private void MultiCheck(ThrottlingMonitorThresholdCondition threshold)
        {
            string query = string.Empty;
            query = ConditionCheck(threshold).ToString();
            query += $" { threshold.Operation.ToString().ToLower() }";
            // Each additional condition also gets its own marker. A false one gets UnKnown and
            // "Healthy"; a true one gets the main IssueType and a breach text. FillIssues later
            // treats UnKnown as not breached.
            for (int i = 0; i < threshold.AdditionalCondition.Count; i++)
            {
                bool conditionStatus = ConditionCheck(threshold.AdditionalCondition[i]);
                query += $" {conditionStatus }";
                // No operator follows the last entry, so the last additional Operation is never
                // used and the expression does not end in a keyword.
                if (threshold.AdditionalCondition.Count != (i + 1)) query += $" { threshold.AdditionalCondition[i].Operation.ToString().ToLower() }";

                if (!conditionStatus)
                {
                    threshold.AdditionalCondition[i].IssueType = IssueType.UnKnown;
                    threshold.AdditionalCondition[i].ArtifactName = hostName;
                    threshold.AdditionalCondition[i].IssueDescription = MonitorStatus.Healthy.ToString();
                    threshold.AdditionalCondition[i].OptionalDetails = GetOptionalDetails();
                    continue;
                }

                threshold.AdditionalCondition[i].IssueType = threshold.IssueType;
                threshold.AdditionalCondition[i].ArtifactName = hostName;
                threshold.AdditionalCondition[i].IssueDescription = GetThresholdDesc(threshold.AdditionalCondition[i]);
                threshold.AdditionalCondition[i].OptionalDetails = GetOptionalDetails();
            }
            // A single computed bool column holding the expression. Adding one empty row lets the
            // computed value be read. Operation names that the expression syntax does not accept
            // make evaluation throw.
            DataTable dataTable = new DataTable()
            {
                Columns = { { string.Empty, typeof(bool) } }
            };
            dataTable.Columns[0].Expression = query;
            DataRow dataRow = dataTable.NewRow();
            dataTable.Rows.Add(dataRow);
            // Only the combined result decides the status; the individual additional results
            // affect the issue text alone.
            if ((bool)dataRow[0])
            {
                threshold.monitorStatus = IssueTypeMonitorStatusMap[threshold.IssueType];
                threshold.ArtifactName = hostName;
                threshold.IssueDescription = GetThresholdDesc(threshold);
                threshold.OptionalDetails = GetOptionalDetails();
            }
            else
            {
                threshold.monitorStatus = MonitorStatus.Healthy;

                threshold.ArtifactName = hostName;
                threshold.IssueDescription = MonitorStatus.Healthy.ToString();
                threshold.OptionalDetails = GetOptionalDetails();
            }

            FillIssues(threshold);
        }

        /// <summary>
        /// Evaluates a condition without additional parts and records the result through
        /// FillIssues.
        /// </summary>
        private void SingleCheck(ThrottlingMonitorThresholdCondition threshold)
        {
            if (!IssueTypeMonitorStatusMap.ContainsKey(threshold.IssueType))
            {
                throw new ArgumentOutOfRangeException(nameof(threshold));
            }
            bool conditionStatus = ConditionCheck(threshold);

            threshold.ArtifactName = hostName;
            // For host H1 on server S1 with publishing throttling, the prefix reads "H1 (S1)
            // -Publishing State:".
            string thresholdCondition = $"{threshold.ArtifactName} ({hostInstanceEntity?.ServerName}) -{threshold.ThrottlingType} State:";
            threshold.monitorStatus = conditionStatus ? IssueTypeMonitorStatusMap[threshold.IssueType] : MonitorStatus.Healthy;

            threshold.IssueDescription = conditionStatus ? $"{thresholdCondition} {GetThresholdDesc(threshold)}" : MonitorStatus.Healthy.ToString();
            threshold.OptionalDetails = GetOptionalDetails();

            FillIssues(threshold);

        }

        /// <summary>
        /// Picks the combined path whenever at least one additional condition is configured.
        /// </summary>
        private void ThresholdCheck(ThrottlingMonitorThresholdCondition threshold)
        {
            if (threshold.AdditionalCondition.Count > 0)
            {
                MultiCheck(threshold);
            }
            else
            {
                SingleCheck(threshold);
            }
        }

        /// <summary>
        /// Healthy conditions add nothing. A combined condition becomes one new Issue whose text
        /// lists only its breached parts.
        /// </summary>
        private void FillIssues(ThrottlingMonitorThresholdCondition threshold)
        {
            if (issues is null)
            {
                issues = new List<Issue>();
            }

            if (threshold.monitorStatus == MonitorStatus.Healthy) return;

            if (threshold.AdditionalCondition.Count > 0)
            {
                bool hasAdditionalIssue = threshold.AdditionalCondition.Any(cond => cond.IssueType != IssueType.UnKnown);
                string thresholdCondition = $"{threshold.ArtifactName} ({hostInstanceEntity?.ServerName}) -{threshold.ThrottlingType} State:";
                // Re-derives the main condition's own result from the stored strings, because
                // monitorStatus reflects only the combined expression.
                bool isProblem = Convert.ToDouble(threshold.ActualValue) > Convert.ToDouble(threshold.ExpectedValue);

                Issue issue = new Issue()
                {
                    ArtifactName = threshold.ArtifactName,
                    OptionalDetails = threshold.OptionalDetails,
                    IssueType = threshold.IssueType,
                    IssueDescription = isProblem ? threshold.IssueDescription : string.Empty,
                };

                // The main operator is written only when both the main part and the first
                // additional part are breached.
                if (isProblem && hasAdditionalIssue && threshold.AdditionalCondition[0].IssueType != IssueType.UnKnown)
                {
                    issue.IssueDescription += $" {threshold.Operation.ToString()}";
                }

                // An operator is appended only before a breached additional part, so at most one
                // operator can be left at the start. For example, main and first additional
                // unbreached, second breached and first Operation Or gives " Or desc2".
                for (int i = 0; i < threshold.AdditionalCondition.Count; i++)
                {
                    if (threshold.AdditionalCondition[i].IssueType != IssueType.UnKnown)
                    {
                        issue.IssueDescription += $" {threshold.AdditionalCondition[i].IssueDescription}";
                    }
                    if (threshold.AdditionalCondition.Count != (i + 1) && threshold.AdditionalCondition[i + 1].IssueType != IssueType.UnKnown)
                    {
                        issue.IssueDescription += $" {threshold.AdditionalCondition[i].Operation.ToString()}";
                    }
                }
                // Strips a leading or trailing operator, turning "Or desc2" into "desc2".
                issue.IssueDescription = RemoveUnusedThresholdOperators(issue.IssueDescription);
                // Joined without a separator, so the text follows "State:" directly.
                issue.IssueDescription = thresholdCondition + issue.IssueDescription;
                issues.Add(issue);

            }
            else
            {
                // A plain condition is itself added as the issue, with the description built in
                // SingleCheck.
                issues.Add(threshold);
            }
            if (issues != null)
            {
                // Removes every entry in the list described as exactly "Healthy", not only the one
                // just handled.
                issues.RemoveAll(issue => issue.IssueDescription == "Healthy");
            }
        }

        /// <summary>
        /// Turns configuration errors into Warning issues. A host-level error gives one issue for
        /// the host. Otherwise a non-clustered host gives one issue per instance that has error
        /// details.
        /// </summary>
        private void FillIssues(HostThrottlingMonitorProcess throttlingMonitorProcess)
        {
            if (issues is null)
            {
                issues = new List<Issue>();
            }

            if (throttlingMonitorProcess.MonitorErrorDetails == null)
            {
                if (!throttlingMonitorProcess.isClusteredHost)
                {
                    foreach (var hostInstance in throttlingMonitorProcess.HostInstanceEntities)
                    {
                        if (hostInstance.MonitorErrorDetails != null)
                        {
                            Issue issue = new Issue()
                            {
                                ArtifactName = "Host :" + throttlingMonitorProcess.Name + " - Server :" + hostInstance.ServerName,
                                IssueType = IssueType.Warning,
                                IssueDescription = hostInstance.MonitorErrorDetails,
                            };
                            issues.Add(issue);
                        }
                    }
                }
            }
            else
            {
                Issue issue = new Issue()
                {
                    ArtifactName = "Host :" + throttlingMonitorProcess.Name,
                    IssueType = IssueType.Warning,
                    IssueDescription = throttlingMonitorProcess.MonitorErrorDetails,
                };
                issues.Add(issue);
            }
        }
        /// <summary>
        /// With ActualValue 12, ExpectedValue 10 and unit Minutes, the text reads "&lt;metric&gt;
        /// with the duration of 12 Minutes is Greater Than expected value 10 Minutes". For the Any
        /// metric, &lt;metric&gt; is the instance's current state.
        /// </summary>
        private string GetThresholdDesc(ThrottlingMonitorThresholdCondition threshold)
        {
            string metric = threshold.ThrottlingType == ThrottlingType.Delivery ? (threshold.DeliveryMetric.Description() == ANY
                ? $"{hostInstanceEntity.DeliveryState}" : threshold.DeliveryMetric.Description())
                : (threshold.PublishMetric.Description() == ANY ? $"{hostInstanceEntity.PublishState}" : threshold.PublishMetric.Description());
            return $"{metric} with the duration of {threshold.ActualValue} {threshold.ThrottlingTimeUnit} is " +
                $"Greater Than expected value {threshold.ExpectedValue} {threshold.ThrottlingTimeUnit}";
        }

        /// <summary>
        /// Builds the same text for additional conditions, whose type is separate from the main
        /// condition type.
        /// </summary>
        private string GetThresholdDesc(ThrottlingMonitorAdditionalThresholdCondition threshold)
        {
            string metric = threshold.ThrottlingType == ThrottlingType.Delivery ? (threshold.DeliveryMetric.Description() == ANY
                ? $"{hostInstanceEntity.DeliveryState}" : threshold.DeliveryMetric.Description())
                : (threshold.PublishMetric.Description() == ANY ? $"{hostInstanceEntity.PublishState}" : threshold.PublishMetric.Description());
            return $"{metric} with the duration of {threshold.ActualValue} {threshold.ThrottlingTimeUnit} is " +
                $"Greater Than expected value {threshold.ExpectedValue} {threshold.ThrottlingTimeUnit}";
        }

        /// <summary>
        /// Depends on both hostName and hostInstanceEntity being set by ThresholdCheck.
        /// </summary>
        private string GetOptionalDetails()
        {
            return $"HOST: Monitoring - {hostName} Server- {hostInstanceEntity.ServerName} ";
        }

        /// <summary>
        /// Any takes the instance's duration as is. A specific metric takes it only when the
        /// instance's current state maps back to that same metric; otherwise the result is 0.
        /// </summary>
        private double GetPublishThrottlingActualValue(PublishThrottlingMonitorThresholdMetric value)
        {
            double ActualValue = 0.0;
            if (value == PublishThrottlingMonitorThresholdMetric.Any)
            {
                ActualValue = hostInstanceEntity.PublishDuration;
            }
            else if (hostInstanceEntity.PublishState != null && value == hostInstanceEntity.PublishState.GetValueFromDescription<PublishThrottlingMonitorThresholdMetric>())
            {
                ActualValue = hostInstanceEntity.PublishDuration;
            }
            return ActualValue;
        }

        /// <summary>
        /// Follows the same rule as the publish lookup, using the delivery state and duration.
        /// </summary>
        private double GetDeliveryThrottlingActualValue(DeliveryThrottlingMonitorThresholdMetric value)
        {
            double ActualValue = 0.0;
            if (value == DeliveryThrottlingMonitorThresholdMetric.Any)
            {
                ActualValue = hostInstanceEntity.DeliveryDuration;
            }
            else if (hostInstanceEntity.DeliveryState != null && value == hostInstanceEntity.DeliveryState.GetValueFromDescription<DeliveryThrottlingMonitorThresholdMetric>())
            {
                ActualValue = hostInstanceEntity.DeliveryDuration;
            }
            return ActualValue;
        }

        /// <summary>
        /// Checks run in a fixed order: per-instance checks first, then the all-instances-down
        /// check, then the no-handlers check. When both host-level checks apply, the last one's
        /// message replaces the earlier one.
        /// </summary>
        public void CheckBizTalkHostErrors(HostThrottlingMonitorProcess hostThrottlingMonitor)
        {
            string hostName = hostThrottlingMonitor.Name;
            // This local shadows the field of the same name, which this method does not set.
            BizTalkHost bizTalkHost = bizTalkHostsInEnvironment.FirstOrDefault(configuredHost => configuredHost.hostName == hostName);
 
            if (hostThrottlingMonitor.HostInstanceEntities == null) return;
            foreach (HostInstancesEntity hostInstance in hostThrottlingMonitor.HostInstanceEntities)
            {
                // The instance is matched to the snapshot by server name.
                hostInstance.ClusterType = bizTalkHost.biztalkHostInstances.Find(host => host.serverName == hostInstance.ServerName).clusterType;
                hostInstance.Status = bizTalkHost.biztalkHostInstances.Find(host => host.serverName == hostInstance.ServerName).status;
                // The error text makes ThresholdCheck skip the publishing query for this instance.
                if (!bizTalkHost.isReceiveHandlersPresent && !bizTalkHost.isOrchestrationsPresent)
                {
                    hostInstance.PublishThrottlingError = $"Host { bizTalkHost.hostName} do not contain any receive handlers or orchestrations, so publish throttling data won't be present.";
                }
                // Likewise, the error text here makes ThresholdCheck skip the delivery query.
                if (!bizTalkHost.isSendHandlersPresent && !bizTalkHost.isOrchestrationsPresent)
                {
                    hostInstance.DeliveryThrottlingError = $"Host { bizTalkHost.hostName} do not contain any send handlers or orchestrations, so delivery throttling data won't be present.";
                }

                BizTalkHostInstance hostInstanceFromEnvironment = bizTalkHost.biztalkHostInstances.FirstOrDefault(instance => instance.serverName == hostInstance.ServerName);

                // Only non-clustered hosts get an instance error here. Clustered instances that
                // are not Started are skipped later in ThresholdCheck.
                if (hostInstanceFromEnvironment.status != Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Started || hostInstanceFromEnvironment.isDisabled)
                {
                    if (!hostThrottlingMonitor.isClusteredHost)
                    {
                        hostInstance.MonitorErrorDetails = $"Host Instance {hostThrottlingMonitor.Name} on Server: {hostInstance.ServerName} is not started. Status:{hostInstanceFromEnvironment.status}. So performance data won't be available, please start the host instance.";
                        hostInstance.MonitorStatus = MonitorStatus.NotConfigured;
                    }
                }
            }
            // Looks at every instance of the host in the snapshot, not only the ones configured
            // for monitoring. The message chosen depends on the instance count.
            if (bizTalkHost.biztalkHostInstances.All(hostInstance => hostInstance.isDisabled || hostInstance.status != Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Started))
            {
                BizTalkHostInstance firstHostInstance = bizTalkHost.biztalkHostInstances.First();
                if (bizTalkHost.biztalkHostInstances.Count > 1)
                {
                    hostThrottlingMonitor.MonitorErrorDetails = $" None of the Host Instances of the Host {hostThrottlingMonitor.Name} " +
                        $"are  not started. So performance data won't be available, please start the host instance.";
                    hostThrottlingMonitor.MonitorStatus = MonitorStatus.NotConfigured;
                }
                else
                {
                    hostThrottlingMonitor.MonitorErrorDetails = $"Host Instance {hostThrottlingMonitor.Name} on Server: {firstHostInstance.serverName} is not started. Status:{firstHostInstance.status}. So performance data won't be available, please start the host instance.";
                    hostThrottlingMonitor.MonitorStatus = MonitorStatus.NotConfigured;

                }

            }

            // Runs last, so its message overrides the not-started message when both apply.
            if (!bizTalkHost.isReceiveHandlersPresent && !bizTalkHost.isSendHandlersPresent && !bizTalkHost.isOrchestrationsPresent)
            {
                hostThrottlingMonitor.MonitorErrorDetails = $"Host {bizTalkHost.hostName} do not contain any send handlers or orchestrations or receive handlers," +
                    $" so throttling monitor cannot be performed.";
                hostThrottlingMonitor.MonitorStatus = MonitorStatus.NotConfigured;
            }
            // Configuration issues are recorded only when the monitor asks for them.
            if (hostThrottlingMonitor.IsMonitoringRequired)
            {
                FillIssues(hostThrottlingMonitor);
            }
        }

        /// <summary>
        /// The result is NotConfigured when there are no instances. Otherwise it starts as Healthy.
        /// On a non-clustered host, a NotConfigured instance raises the result to Warning unless it is
        /// already Critical. On a clustered host, NotConfigured instances are ignored. Any other
        /// non-healthy status is taken as long as Critical has not been reached.
        /// </summary>
        private MonitorStatus GetOverAllMonitoringStatus(List<HostInstancesEntity> hostInstances, bool isClusteredHost)
        {
            MonitorStatus monitorStatus = MonitorStatus.NotConfigured;

            if (hostInstances != null && hostInstances.Count > 0)
            {
                monitorStatus = MonitorStatus.Healthy;
                // For a non-clustered host, Warning, NotConfigured, Critical steps through
                // Warning, Warning, Critical. For a clustered host, NotConfigured, Healthy stays
                // Healthy.
                for (int i = 0; i < hostInstances.Count; i++)
                {
                    if (hostInstances[i].MonitorStatus == MonitorStatus.NotConfigured && !isClusteredHost)
                    {
                        if (monitorStatus != MonitorStatus.Critical) monitorStatus = MonitorStatus.Warning;
                    }
                    else if (hostInstances[i].MonitorStatus != MonitorStatus.Healthy && hostInstances[i].MonitorStatus != MonitorStatus.NotConfigured &&
                            monitorStatus != MonitorStatus.Critical)
                    {
                        monitorStatus = hostInstances[i].MonitorStatus;
                    }
                }
            }

            return monitorStatus;
        }

        /// <summary>
        /// For each operator name, in enum order, trims the text and then removes that name from
        /// the start (followed by a space) or from the end (preceded by a space), ignoring case.
        /// Words in the middle stay, and whitespace-only input gives an empty string.
        /// </summary>
        private string RemoveUnusedThresholdOperators(string issueDescription)
        {
            if (string.IsNullOrWhiteSpace(issueDescription)) return string.Empty;
            foreach (var operation in Enum.GetNames(typeof(ThrottlingMonitorThresholdOperation)))
            {
                issueDescription = issueDescription.Trim();
                // Enum member names are inserted into the pattern without escaping.
                Regex pattern = new Regex("^" + operation + " | " + operation + "$", RegexOptions.IgnoreCase);
                issueDescription = pattern.Replace(issueDescription, string.Empty);
            }
            return issueDescription;
        }

    }
}
