/*
 * Publishes BizTalk performance counter readings to an AppDynamics machine agent by writing them
 * into custom Windows performance counter categories. When the AppDynamics analytics service is
 * not paused and the agent's Windows service is found, Initialize loads the licensed, enabled
 * counter list from the database and builds one zero-valued plugin for each non-empty environment,
 * server and category group. It then recreates a multi-instance category for each distinct
 * extension name, opens writable counters, records them in the agent's XML config and restarts the
 * agent service. Each poll, Execute groups the owning activity's lastCollection by server and
 * category for every licensed environment and writes each group's values through ExtensionData.
 * Dispose sets every registered counter back to zero.
 */
#region Using Directives

using AppDynamics.Extension.SDK.Model;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.AppDynamicsActivity.Handlers;
using Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc;
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using MD = Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Management;
using System.Security.Principal;
using System.Text.RegularExpressions;

#endregion

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.AppDynamicsActivity
{
    /// <summary>
    /// Holds the owning PerfDataActivityImplV2 so Execute can read the counter values it last
    /// collected, and keeps the registration list built by Initialize so Dispose can later zero the
    /// same counters.
    /// </summary>
    class AppDynamicsActivityImpl : IActivityImpl
    {
        #region Private Variables
        private const string className = "AppDynamicsActivityImpl";
        /// <summary>
        /// Static, so every instance shares it; Execute refreshes it at the start of each poll, and
        /// IsLicenseActive reads it, so IsLicenseActive only gives current answers after Execute
        /// has filled it.
        /// </summary>
        private static BizTalkEnvironmentSettings _environments;
        /// <summary>
        /// The plugin most recently built by ExtensionData; ExecuteWorkerThread reads and locks it,
        /// so ExtensionData must assign it before calling that method.
        /// </summary>
        private AppDynamics.Extension.SDK.IExtension extension;
        private PerformanceCounterHandler _pcHandler;
        private readonly PerfDataActivityImplV2 activity;
        private AppDynamicsPlugin appD;
        private ExtensionMetric extensionMetric;
        private ExtensionInstance extensionInstance;
        private const string appDyanmicsAgentServiceName = "AppDynamics.Agent.Coordinator_service";
        private IDictionary<string, PerformanceCounter> _counters;
        /// <summary>
        /// The plugins left after Initialize collapses plugins that share an extension name;
        /// Dispose walks this list, and it stays null if Initialize never reached
        /// AppDynamicsPerfLoad.
        /// </summary>
        private List<AppDynamicsPlugin> customMetrics;
        private NTServiceState serviceStatus;
        private AnalyticsServices _analyticsServices;
        #endregion

        #region Public Variables
        /// <summary>
        /// Reassigned for each server and category pair during Execute, holding only the counters
        /// of the group currently being sent.
        /// </summary>
        private List<in_PerfCounterData> counters = new List<in_PerfCounterData>();
        private readonly List<ExtensionMetric> extensionMetrics = new List<ExtensionMetric>();
        private readonly List<ExtensionInstance> extensionInstances = new List<ExtensionInstance>();
        /// <summary>
        /// Replaced with a new list at the start of LoadPerfCounterData, and that same list object
        /// is returned to the caller.
        /// </summary>
        internal List<in_PerfCounterData> perfCounters = new List<in_PerfCounterData>();
        /// <summary>
        /// Every plugin built by AppDynamicsPerfFormat is appended here, and nothing in this class
        /// clears it, so repeated loads keep the earlier entries.
        /// </summary>
        private List<AppDynamicsPlugin> appDynamicsMetricList = new List<AppDynamicsPlugin>();
        #endregion

        #region Variables

        /// <summary>
        /// Overwritten with each plugin's extension name inside InitializePerfCounters, so after
        /// that call it holds the last name processed.
        /// </summary>
        private string _categoryName = "AppDynamics Extension Object";
        private readonly string _categoryHelp = "Performance counter category to store custom performance counters" +
                                               " for appdynamics extensionsnn.";
        private string configFilelocation = string.Empty;
        #endregion

        /// <summary>
        /// Only stores the activity and the agent config path; nothing is read from the database or
        /// the OS until Initialize runs.
        /// </summary>
        internal AppDynamicsActivityImpl(PerfDataActivityImplV2 activity)
        {
            this.activity = activity;
            configFilelocation = AppDynamicsConfiguration.AgentConfigFullPath;
        }


        /// <summary>
        /// The order matters: counters must exist as categories in the OS before the agent
        /// restarts, so the restart comes last.
        /// </summary>
        public void Initialize()
        {
            _analyticsServices = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetAnalyticsServices();
            // Picks the analytics service entry whose serviceName is exactly "AppDynamics"; the
            // pause flag on that entry gates all setup below.
            var appDynamicsdata = _analyticsServices.Find(analytics => analytics.serviceName == "AppDynamics");
            // Only an explicit NO runs the setup; YES or an unknown value leaves the categories
            // untouched and skips the agent restart.
            if (appDynamicsdata.isPaused == ChoiceYesNoUnknown.NO)
            {
                serviceStatus = CheckAppDynamicsAgentExistence();
                // A NotFound status, which CheckAppDynamicsAgentExistence also returns when the
                // status query throws, skips category creation and the restart.
                if (serviceStatus != NTServiceState.NotFound)
                {
                    List<in_PerfCounterData> perfData = LoadPerfCounterData();
                    AppDynamicsPerfLoad(perfData);
                    RestartAppDynamicsAgent();
                }
            }
        }

        /// <summary>
        /// Runs once per poll; it needs both the agent service and the agent config file to be
        /// present, and otherwise does nothing.
        /// </summary>
        public void Execute()
        {
            try
            {
                serviceStatus = CheckAppDynamicsAgentExistence();
                // Refreshes the shared environment settings first, because IsLicenseActive looks
                // environments up in this list inside the loop below.
                _environments = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetConfiguredEnvironments(true);
                if (serviceStatus != NTServiceState.NotFound && File.Exists(ConfigXMLHandler.ConfigFilelocation))
                {
                    LogInfo("Execute", "AppDynamics Execute Begin");
                    using (AnalyticsDatabaseDataContext db = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
                    {

                        foreach (var environment in db.selvetro_admin_BizTalkEnvironments)
                        {
                            // If an environment id in the database is missing from _environments,
                            // IsLicenseActive throws, and the catch below logs and rethrows,
                            // ending this poll for the remaining environments as well.
                            if (IsLicenseActive(environment.EnvironmentId))
                            {
                                var environmentId = environment.EnvironmentId;
                                // The server names come from the environment's BizTalk group
                                // settings and, together with the category list, decide how the
                                // collected counters are grouped.
                                var serverNames = new BizTalkGroupSettings(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId.ToString()))
                                    .GetBizTalkServerNames();
                                LogInfo("Execute", string.Format("Collecting metrics for environment {0}", environment.Name));
                                // An empty lastCollection means the activity gathered nothing this
                                // cycle, so only the "no metrics" message is logged.
                                if (activity.lastCollection.Count != 0)
                                {
                                    var perfCountersMaster = Zalvofen.RenreTro.Analytics.Utility.Database.B360Database.PerfDataDB.GetPerfCountersCategoryList();
                                    // Distinct category names from the master list; a collected
                                    // counter whose category is not in this list is never sent.
                                    var categories = perfCountersMaster.Select(x => x.CategoryName).Distinct();
                                    foreach (var server in serverNames)
                                    {
                                        foreach (var category in categories)
                                        {
                                            // For example, with servers A and B and categories X
                                            // and Y there are four groups (A/X, A/Y, B/X, B/Y),
                                            // and each non-empty group becomes its own plugin
                                            // send.
                                            counters = activity.lastCollection.Where(c =>
                                                     c.CategoryName == category
                                                     && c.ServerName == server).ToList();
                                            if (counters.Count != 0)
                                            {
                                                ExtensionData(environment, counters);
                                            }
                                        }
                                    }
                                    // Skips the "no metrics" log below for environments that did
                                    // have data.
                                    continue;
                                }
                                LogInfo("Execute", string.Format("No metrics reported for this poll cycle, continuing..."));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown after logging, so the caller sees every failure raised
                // in this method.
                LogWarning("AppDynamicsActivityImpl:Execute", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Builds one ExtensionInstance per counter, each holding a single metric, so the same
        /// metric name can appear under several instance names within one plugin.
        /// </summary>
        private void ExtensionData(selvetro_admin_BizTalkEnvironment environment, List<in_PerfCounterData> counters)
        {
            lock (counters)
            {
                appD = new AppDynamicsPlugin(environment.Name, environment.EnvironmentId, counters);
                foreach (var counter in counters)
                {
                    // An empty InstanceName falls back to the first counter's category name; in
                    // both cases colons become hyphens, so "Host:Queue" is written as
                    // "Host-Queue".
                    extensionInstance = new ExtensionInstance
                    {
                        Enabled = true,
                        InstanceData = string.IsNullOrEmpty(counter.InstanceName) ? RemoveSpecialCharacters(counters[0].CategoryName)
                                       : RemoveSpecialCharacters(counter.InstanceName),
                        InstanceName = string.IsNullOrEmpty(counter.InstanceName) ? RemoveSpecialCharacters(counters[0].CategoryName)
                                        : RemoveSpecialCharacters(counter.InstanceName),
                        ListExtensionMetrics = new List<ExtensionMetric>()
                    };

                    // decimal.Round uses banker's rounding, so 2.5 becomes 2, 3.5 becomes 4 and
                    // 7.4 becomes 7; the conversion sits outside the try below, so a failure here
                    // reaches Execute.
                    extensionMetric = new ExtensionMetric
                    {
                        MetricName = counter.CounterName,
                        Enabled = true,
                        Description = "",
                        Value = Convert.ToInt64(decimal.Round((decimal)counter.Value))
                    };

                    extensionInstance.ListExtensionMetrics.Add(extensionMetric);
                    appD.ListExtensionInstance.Add(extensionInstance);
                }
                // ExecuteWorkerThread reads this field rather than a parameter, so it must be set
                // before the call.
                extension = appD;
                // A write failure is only logged, so the remaining groups in Execute are still
                // sent.
                try
                {
                    LogInfo("Execute", "Sending metrics");
                    ExecuteWorkerThread();
                }
                catch (Exception ex)
                {
                    LogWarning("Execute", ex.Message);
                }

            }
        }


        /// <summary>
        /// Replaces each colon with a hyphen and leaves other characters as they are, e.g. "a:b:c"
        /// becomes "a-b-c"; the argument must not be null.
        /// </summary>
        private string RemoveSpecialCharacters(string categoryName)
        {
            string pattern = @"(:)";
            Regex rg = new Regex(pattern);
            string replace = @"-";
            return rg.Replace(categoryName, replace);
        }

        /// <summary>
        /// Writes values only for multi-instance plugins whose instance list is not null; any other
        /// plugin is silently skipped.
        /// </summary>
        private void ExecuteWorkerThread()
        {
            lock (extension)
            {
                if (extension.ListExtensionInstance != null && extension.Type == AppDynamics.Extension.SDK.Model.Enumeration.ExtensionType.MultipeInstance)
                {
                    _pcHandler = new PerformanceCounterHandler(extension.ExtensionName);
                    try
                    {
                        _counters = new Dictionary<string, PerformanceCounter>();
                        // The handler is built for the plugin's extension name, which is the
                        // category InitializePerfCounters registered, and it receives the
                        // instances that carry the rounded values.
                        _pcHandler.SetCounterValues(extension.ListExtensionInstance);
                    }
                    catch (Exception ex)
                    {
                        LogWarning("ExecuteWorkerThread", ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Restarting lets the agent pick up the categories and config entries created during
        /// Initialize; a failed restart is logged and not rethrown.
        /// </summary>
        public void RestartAppDynamicsAgent()
        {
            try
            {
                NTServicesHandler.RestartNTService(appDyanmicsAgentServiceName);
            }
            catch (Exception ex)
            {
                LogWarning("AppDynamicsActivityImpl:Execute", ex.Message);
            }
        }

        /// <summary>
        /// Any failure while querying the service is treated as if the agent were absent.
        /// </summary>
        public NTServiceState CheckAppDynamicsAgentExistence()
        {
            try
            {
                return NTServicesHandler.GetNTServiceStatus(appDyanmicsAgentServiceName);
            }
            catch (Exception ex)
            {
                LogWarning("AppDynamicsActivityImpl:Execute", ex.Message);
                return NTServiceState.NotFound;
            }
        }

        #region AppDynamics Reseting Counters for each poll

        /// <summary>
        /// Builds zero-valued plugins for every environment in the database; licensing has already
        /// been applied by LoadPerfCounterData, which produced the counters list.
        /// </summary>
        private void AppDynamicsPerfLoad(List<in_PerfCounterData> counters)
        {
            var target = new List<in_PerfCounterData>();
            using (AnalyticsDatabaseDataContext db = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
            {
                foreach (var environment in db.selvetro_admin_BizTalkEnvironments)
                {
                    var environmentId = environment.EnvironmentId;
                    var serverNames = new BizTalkGroupSettings(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId.ToString()))
                        .GetBizTalkServerNames();
                    // The category list is read again for each environment, so every environment
                    // is grouped against the current master list.
                    var perfCountersMaster = Zalvofen.RenreTro.Analytics.Utility.Database.B360Database.PerfDataDB.GetPerfCountersCategoryList();
                    var categories = perfCountersMaster.Select(x => x.CategoryName).Distinct();
                    foreach (var server in serverNames)
                    {

                        foreach (var category in categories)
                        {
                            // Same grouping as in Execute, so the instance and metric names
                            // registered here match the ones written later.
                            target = counters.Where(c =>
                                     c.CategoryName == category
                                     && c.ServerName == server).ToList();
                            AppDynamicsPerfFormat(environment, target);
                        }
                    }

                }
                // Keeps only the first plugin for each ExtensionName; later plugins with the same
                // name are dropped, along with their instances and metrics.
                customMetrics = appDynamicsMetricList.GroupBy(p => p.ExtensionName).Select(x => x.First()).ToList();
                // Categories have to exist before InitializePerfCounters can open writable
                // counters in them.
                CreatePerformanceCounterCategory(customMetrics);
                InitializePerfCounters(customMetrics);
            }
        }
        /*Call to initialize preformance counters based on Applications*/
        private void AppDynamicsPerfFormat(selvetro_admin_BizTalkEnvironment environment, List<in_PerfCounterData> counters)
        {
            // Empty groups are ignored, so a server with no counters in a category adds no plugin.
            if (counters.Count != 0)
            {
                lock (counters)
                {
                    appD = new AppDynamicsPlugin(environment.Name, environment.EnvironmentId, counters);
                    foreach (var counter in counters)
                    {
                        extensionInstance = new ExtensionInstance
                        {
                            Enabled = true,
                            InstanceData = string.IsNullOrEmpty(counter.InstanceName) ? RemoveSpecialCharacters(counters[0].CategoryName)
                                              : RemoveSpecialCharacters(counter.InstanceName),
                            InstanceName = string.IsNullOrEmpty(counter.InstanceName) ? RemoveSpecialCharacters(counters[0].CategoryName)
                                            : RemoveSpecialCharacters(counter.InstanceName),
                            ListExtensionMetrics = new List<ExtensionMetric>()
                        };

                        // Value is 0 because this plugin is used only to register categories and
                        // counters; real values are sent from ExtensionData.
                        extensionMetric = new ExtensionMetric
                        {
                            MetricName = counter.CounterName,
                            Enabled = true,
                            Description = "",
                            Value = 0
                        };

                        extensionInstance.ListExtensionMetrics.Add(extensionMetric);
                        appD.ListExtensionInstance.Add(extensionInstance);
                    }
                    // Added to the shared list that AppDynamicsPerfLoad deduplicates afterwards.
                    appDynamicsMetricList.Add(appD);
                }
            }
        }

        /// <summary>
        /// Deleting and recreating each category removes its existing counters and values in the
        /// OS.
        /// </summary>
        private void CreatePerformanceCounterCategory(List<AppDynamicsPlugin> customMetrics)
        {
            // The collection and the name list are created once, outside the loop, so every later
            // category is also created with the counters gathered for earlier ones.
            var counterDataCollection = new CounterCreationDataCollection();

            List<string> listOfMetrics = new List<string>();
            foreach (AppDynamicsPlugin agent in customMetrics)
            {
                // Check and Delete Category if it exist in OS
                if (PerformanceCounterCategory.Exists(agent.ExtensionName))
                    PerformanceCounterCategory.Delete(agent.ExtensionName);

                foreach (var extensionInstance in agent.ListExtensionInstance)
                {
                    foreach (var metric in extensionInstance.ListExtensionMetrics)
                    {
                        // Each metric name is added only once across all plugins, which also keeps
                        // duplicate counter names out of a single category.
                        if (!listOfMetrics.Contains(metric.MetricName))
                        {
                            var counterData = new CounterCreationData
                            {
                                CounterName = metric.MetricName,
                                CounterType = PerformanceCounterType.NumberOfItems64,
                                CounterHelp = metric.Description,
                            };
                            counterDataCollection.Add(counterData);
                            listOfMetrics.Add(metric.MetricName);
                        }

                    }
                }
                // Every counter is NumberOfItems64, a raw 64-bit value, matching the Int64 values
                // produced in ExtensionData.
                PerformanceCounterCategory.Create(agent.ExtensionName, _categoryHelp,
                PerformanceCounterCategoryType.MultiInstance, counterDataCollection);

            }
        }

        /* Resetting performance counters for every poll cycle*/
        public void InitializePerfCounters(List<AppDynamicsPlugin> appDynamicsMetricList)
        {
            // Opens a writable counter for each metric and instance and appends it to the counter
            // list already stored in the agent's XML config.
            lock (appDynamicsMetricList)
            {
                // An empty list returns before the config file is read or written.
                if (appDynamicsMetricList == null || appDynamicsMetricList.Count <= 0)
                    return;
                _counters = new Dictionary<string, PerformanceCounter>();

                // Entries already in the config file are kept and combined with the new ones
                // before the file is written back.
                List<PerformanceCounterDetail> perfList = ConfigXMLHandler.ReadAppDynamicsConfigFile();

                foreach (AppDynamicsPlugin agent in appDynamicsMetricList)
                {
                    _categoryName = agent.ExtensionName;

                    foreach (var extensionInstance in agent.ListExtensionInstance)
                    {
                        foreach (var metric in extensionInstance.ListExtensionMetrics)
                        {
                            try
                            {
                                // For example, metric "Msg Count" on instance "Host1" is stored
                                // under the key "Msg Count-Host1".
                                PerformanceCounter pc = new PerformanceCounter(_categoryName, metric.MetricName,
                                 extensionInstance.InstanceName, false);//readonly false
                                // A key that already exists throws here; the catch only logs it,
                                // so that counter is not added to the config list.
                                _counters.Add(metric.MetricName + "-" + extensionInstance.InstanceName, pc);
                                perfList.Add(new PerformanceCounterDetail(pc));
                            }
                            catch (Exception ex)
                            {
                                LogInfo("InitializePerfCounters", ex.Message);
                            }
                        }
                    }
                }
                // The combined list is deduplicated before it is saved, so reloading does not
                // repeat entries already present.
                ConfigXMLHandler.AddPerformanceCounterstoConfig(ConfigXMLHandler.RemoveDuplicate(perfList));
            }
        }
        #endregion

        /// <summary>
        /// Reopens every counter registered during Initialize and sets its raw value to 0, so the
        /// agent reads zeros rather than the last values written; if Initialize never ran, nothing
        /// happens.
        /// </summary>
        public void Dispose()
        {
            string cname = string.Empty;
            if (customMetrics != null)
            {
                lock (customMetrics)
                {
                    _counters = new Dictionary<string, PerformanceCounter>();
                    foreach (AppDynamicsPlugin agent in customMetrics)
                    {
                        cname = agent.ExtensionName;
                        foreach (var extensionInstance in agent.ListExtensionInstance)
                        {
                            foreach (var metric in extensionInstance.ListExtensionMetrics)
                            {
                                try
                                {
                                    // Each counter is opened with the same category, metric and
                                    // instance names that InitializePerfCounters used.
                                    PerformanceCounter pc = new PerformanceCounter(cname, metric.MetricName,
                                     extensionInstance.InstanceName, false);//readonly false
                                    _counters.Add(metric.MetricName + "-" + extensionInstance.InstanceName, pc);
                                    var myCounter = _counters[metric.MetricName + "-" + extensionInstance.InstanceName];
                                    myCounter.ReadOnly = false;
                                    // A failure on one counter is logged and the loop moves on, so
                                    // the remaining counters are still reset.
                                    myCounter.RawValue = 0;
                                }
                                catch (Exception ex)
                                {
                                    LogInfo("Dispose", ex.Message);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the enabled, unlocked counters of every environment whose license is active and
        /// whose policy allows analytics.
        /// </summary>
        private List<in_PerfCounterData> LoadPerfCounterData()
        {
            var environments = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetConfiguredEnvironments(true);
            lock (perfCounters)
            {
                // The list is replaced, not cleared, so a list returned by an earlier call keeps
                // its contents.
                perfCounters = new List<in_PerfCounterData>();
            }
            foreach (var env in environments)
            {
                // The three checks below run in order, license, then policy, then analytics
                // access; each failure logs a warning and skips the environment.
                if (!env.isLicenseActive)
                {
                    LogWarning("LoadPerfCounterData", string.Format("Environment({0}) do not have a valid license. Hence no analytics collection performed", env.name));
                    continue;
                }
                var policy = LicenseChecks.GetFeaturesAccessForEnvironment(env);
                if (policy == null)
                {
                    LogWarning("LoadPerfCounterData", string.Format("Environment({0}) do not have a valid license policy. Hence no analytics collection performed", env.name));
                    continue;
                }
                if (!policy.canAccessAnalyticSection)
                {
                    LogWarning("LoadPerfCounterData", string.Format("Environment({0}) do not have a valid license policy to collect analytics data. Hence no analytics collection performed", env.name));
                    continue;
                }
                var perfCounterExpandedList = Zalvofen.RenreTro.Analytics.Utility.Database.B360Database.PerfDataDB.GetPerfCounterExpandedList(env.id);
                foreach (var counter in perfCounterExpandedList)
                {
                    // Disabled or locked counters are never loaded; a counter locked below stays
                    // out of later loads.
                    if (!counter.IsEnabled || counter.IsLocked)
                        continue;
                    in_PerfCounterData p;
                    try
                    {
                        p = new in_PerfCounterData()
                            {
                                ServerName = counter.ServerName,
                                CategoryName = counter.CategoryName,
                                InstanceName = counter.InstanceName,
                                CounterName = counter.CounterName,
                                Unit = counter.Unit
                            };
                    }
                    catch (Exception ex)
                    {
                        // A counter that fails here is marked locked in the database with the
                        // error message, so later loads skip it through the check above.
                        Zalvofen.RenreTro.Analytics.Utility.Database.B360Database.PerfDataDB.MarkCounterLockStatus(counter.PerfCounterExpandedId, ex.Message, true);
                        LogInfo("LoadPerfCounterDataAppDynamics", "Counter: " + counter.ServerName + " : " +
                        counter.CategoryName + " : " + counter.CounterName + " : " + counter.InstanceName + "exception : " + ex);
                        p = null;
                    }

                    if (p != null)
                    {
                        lock (perfCounters)
                        {
                            perfCounters.Add(p);
                        }
                    }
                }
            }
            // Returns the field itself, not a copy.
            return perfCounters;
        }

        /// <summary>
        /// Returns true only when the environment has an active license, a policy can be retrieved
        /// and the policy's canAccessAnalyticNewRelic flag is set.
        /// </summary>
        private bool IsLicenseActive(Guid environmentId)
        {
            // Compares the ids as strings; _environments must already have been loaded by Execute.
            List<BizTalkEnvironmentSetting> list = _environments.Where(c => c.id == environmentId.ToString()).ToList();
            // An unknown id throws instead of returning false, and in Execute that ends the whole
            // poll.
            if (!list.Any())
                throw new Exception("Cannot get Environment details for environment id " + environmentId);
            BizTalkEnvironmentSetting setting = list.First();

            if (!setting.isLicenseActive)
            {
                LogWarning("IsLicenseActive", string.Format(string.Format("Environment({0}) do not have a valid license. Hence no AppDynamics Data pushed for the environment.", setting.name)));
                return false;
            }

            var policy = LicenseChecks.GetFeaturesAccessForEnvironment(setting);
            if (policy == null)
            {
                LogWarning("IsLicenseActive", string.Format(string.Format("Environment({0}) license policy cannot be retrieved.  Hence no AppDynamics Data pushed for the environment.", setting.name)));
                return false;
            }
            if (!policy.canAccessAnalyticNewRelic)
            {
                LogWarning("IsLicenseActive", string.Format(string.Format("Environment({0}) do not have a valid license to collect message flow.  Hence no AppDynamics Data pushed for the environment.", setting.name)));
                return false;
            }
            return true;
        }

        #region Logs

        /// <summary>
        /// Prefixes each message with the class and method name, e.g.
        /// "AppDynamicsActivityImpl:Execute. Sending metrics", and logs it under the AppDynamics
        /// service type.
        /// </summary>
        private void LogInfo(string methodName, string message)
        {
            Logger.Info(AnalyticsServiceType.AppDynamics, string.Format("{0}:{1}. {2}", className, methodName, message));
        }
        /// <summary>
        /// Uses the same message format as LogInfo, but at warning level.
        /// </summary>
        private void LogWarning(string methodName, string message)
        {
            Logger.Warn(AnalyticsServiceType.AppDynamics, string.Format("{0}:{1}. {2}", className, methodName, message));
        }
        #endregion
    }
}
