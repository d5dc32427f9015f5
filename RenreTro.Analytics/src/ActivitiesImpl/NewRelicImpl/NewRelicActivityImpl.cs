/*
 * Pushes performance counter data to New Relic for each BizTalk environment whose license allows
 * it. Execute reloads the configured environments into a static field and reads the New Relic
 * license key. It then checks each environment row in the analytics database through
 * IsLicenseActive and runs a NewRelicPlugin poll over the shared lastCollection of the
 * PerfDataActivityImplV2 it was given. All plugins report into one Context, and every queued
 * metric is sent in a single call after the loop.
 */
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc;
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using NewRelic.Platform.Sdk;
using NewRelic.Platform.Sdk.Binding;
using System;
using System.Linq;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.NewRelicImpl
{
    class NewRelicActivityImpl : IActivityImpl
    {
        #region Private Properties
        private const string className = "NewRelicActivityImpl";
        /// <summary>
        /// Static, so all instances share it; reloaded at the start of every Execute and read by
        /// IsLicenseActive, which depends on it being set first.
        /// </summary>
        private static BizTalkEnvironmentSettings _environments;
        private PerfDataActivityImplV2 activity;

        #endregion

        #region Activity

        internal NewRelicActivityImpl(PerfDataActivityImplV2 activity)
        {
            this.activity = activity;
        }

        public void Initialize()
        {
        }

        public void Execute()
        {
            _environments = EnvironmentDb.GetConfiguredEnvironments(true);
            LogInfo("Execute", "NewRelic Execute Begin");
            // Trimmed so that a key made only of whitespace counts as not configured in the check
            // below.
            string licenseKey = AdminDb.GetNewRelicLicense().Trim();

            if (!string.IsNullOrEmpty(licenseKey))
            {
                // A single context collects metrics from every environment plugin, so they all go
                // out together after the loop.
                var context = new Context(licenseKey, null);
                using (var db = new AnalyticsDatabaseDataContext(Utility.Common.Constants.RENRETROCONNECTIONSTRING))
                {
                    foreach (selvetro_admin_BizTalkEnvironment eachEnv in db.selvetro_admin_BizTalkEnvironments)
                    {
                        // An environment row with no matching configured environment makes
                        // IsLicenseActive throw; that exception is not caught here and ends
                        // Execute before anything is sent.
                        if (IsLicenseActive(eachEnv.EnvironmentId))
                        {
                            LogInfo("Execute", string.Format("Collecting metrics for environment {0}", eachEnv.Name));
                            // A new plugin is made for each environment on each run and is given
                            // the shared context before PollCycle reports into it.
                            var plugin = new NewRelicPlugin(eachEnv.Name, eachEnv.EnvironmentId, activity);
                            plugin.PrepareToRun(context);
                            plugin.PollCycle();
                        }
                    }
                }
                // Send failures are only logged as warnings, so a failed push does not throw out
                // of Execute.
                try
                {
                    LogInfo("Execute", "Sending metrics");
                    context.SendMetricsToService(); 
                }
                catch (Exception ex)
                {
                    LogWarning("Execute", ex.Message);
                }
            }
            else
            {
                LogWarning("Execute", "New Relic license access key is not configured");
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns true only when the environment is found, its license is active, a feature policy
        /// can be read, and that policy grants New Relic analytics access. Each false case logs a
        /// warning naming the environment.
        /// </summary>
        private bool IsLicenseActive(Guid environmentId)
        {
            // Compares the stored id with Guid.ToString(), which is the lowercase hyphenated form,
            // using ordinal string equality.
            var environment = _environments.Where(c => c.id == environmentId.ToString()).ToList();
            if(!environment.Any())
            {
                throw new Exception("Cannot get Environment details for environment id " + environmentId);
            }
            var environmentDetails = environment.First();
            if (!environmentDetails.isLicenseActive)
            {
                LogWarning("IsLicenseActive", string.Format("Environment({0}) do not have a valid license. Hence no NewRelic Data pushed for the environment.", environmentDetails.name));
                return false;
            }
            var policy = LicenseChecks.GetFeaturesAccessForEnvironment(environmentDetails);
            if (policy == null)
            {
                LogWarning("IsLicenseActive",
                           string.Format(
                               "Environment({0}) license policy cannot be retrieved.  Hence no NewRelic Data pushed for the environment.",
                               environmentDetails.name));

                return false;
            }
            if (!policy.canAccessAnalyticNewRelic)
            {
                LogWarning("IsLicenseActive",
                           string.Format(
                               "Environment({0}) do not have a valid license to collect message flow.  Hence no NewRelic Data pushed for the environment.",
                               environmentDetails.name));
                return false;
            }
            return true;
        }

        #endregion

        #region Private Methods

        private void LogInfo(string methodName, string message)
        {
            Logger.Info(AnalyticsServiceType.NewRelic, String.Format("{0}:{1}. {2}", className, methodName, message));
        }

        private void LogWarning(string methodName, string message)
        {
            Logger.Warn(AnalyticsServiceType.NewRelic, String.Format("{0}:{1}. {2}", className, methodName, message));
        }

        #endregion
    }

    /// <summary>
    /// Platform SDK agent for a single environment: it filters the shared counter collection down
    /// to that environment and reports each counter along with three messaging totals.
    /// </summary>
    class NewRelicPlugin : Agent
    {
        #region Properties

        private string _agentName;
        private Guid _environmentId;
        private PerfDataActivityImplV2 _activity;

        #endregion

        public NewRelicPlugin(string agentName, Guid environmentId, PerfDataActivityImplV2 activity)
        {
            this._agentName = agentName;
            this._environmentId = environmentId;
            this._activity = activity;
        }

        /// <summary>
        /// Same fixed value for every environment; only GetAgentName, the environment name, differs
        /// between plugins.
        /// </summary>
        public override string Guid
        {
            get { return "RenreTro"; }
        }

        public override string Version
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }


        public override string GetAgentName()
        {
            return this._agentName;
        }

        /// <summary>
        /// Reports every counter for this environment. It also sums documents received and
        /// processed per second and averages request-response latency. The lock excludes other code
        /// that locks the same collection for the whole pass.
        /// </summary>
        public override void PollCycle()
        {
            decimal docRecd = 0;
            decimal docProcd = 0;

            decimal rrl = 0;
            int rrlCounter = 0;
            lock (this._activity.lastCollection)
            {
                foreach (in_PerfCounterData metric in this._activity.lastCollection)
                {
                    if (metric.EnvironmentId != this._environmentId)
                        continue;

                    // Builds category/counter/instance/server. For example, category
                    // BizTalk:Messaging, counter Documents received/Sec, an empty instance and
                    // server SRV1 give BizTalk:Messaging/Documents receivedSec/_/SRV1. Category
                    // and server are not filtered.
                    string newRelicCounterName = string.Format("{0}/{1}/{2}/{3}",
                        metric.CategoryName, RemoveSpecialCharacters(metric.CounterName),
                        metric.InstanceName == string.Empty ? "_" : RemoveSpecialCharacters(metric.InstanceName),
                        metric.ServerName);

                    // A counter with no unit is sent with the unit UNIT, and its decimal value is
                    // narrowed to float.
                    ReportMetric(newRelicCounterName,
                                 string.IsNullOrEmpty(metric.Unit) ? "UNIT" : metric.Unit,
                                 (float)metric.Value);

                    // The totals match on the raw counter names, before any characters are
                    // removed.
                    if (metric.CategoryName == "BizTalk:Messaging" && metric.CounterName == "Documents received/Sec")
                    {
                        docRecd += metric.Value;
                    }
                    if (metric.CategoryName == "BizTalk:Messaging" && metric.CounterName == "Documents processed/Sec")
                    {
                        docProcd += metric.Value;
                    }

                    if (metric.CategoryName == "BizTalk:Messaging Latency" && metric.CounterName == "Request-Response Latency (sec)")
                    {
                        rrlCounter++;
                        rrl += metric.Value;
                    }
                }
                // The three totals are sent only if at least one latency counter was seen, which
                // also prevents a division by zero. With no latency counter, the document sums are
                // dropped even when they are nonzero.
                if (rrlCounter > 0)
                {
                    string counterName = string.Format("{0}/{1}/{2}", "BizTalk:Messaging",
                                                       "Total Documents receivedSec", "_total");

                    ReportMetric(counterName, "Messages", ((float)docRecd));

                    counterName = string.Format("{0}/{1}/{2}", "BizTalk:Messaging",
                                                       "Total Documents processedSec", "_total");
                    ReportMetric(counterName, "Messages", ((float)docProcd));

                    counterName = string.Format("{0}/{1}/{2}", "BizTalk:Messaging Latency",
                                                       "Total avg Request-Response Latency sec", "_total");
                    // For example, latency values 2 and 4 give (2+4)/2 = 3 seconds.
                    ReportMetric(counterName, "Sec", ((float)(rrl / rrlCounter)));
                }
            }
        }
        /// <summary>
        /// Keeps only ASCII letters, digits, dot, underscore and space; for example,
        /// Request-Response Latency (sec) becomes RequestResponse Latency sec.
        /// </summary>
        public static string RemoveSpecialCharacters(string str)
        {
            var sb = new System.Text.StringBuilder();
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || (c == '_') || (c == ' '))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
