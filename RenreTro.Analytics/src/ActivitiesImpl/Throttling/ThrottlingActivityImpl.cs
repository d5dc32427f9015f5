/*
 * Samples BizTalk throttling performance counters for host instances in every configured
 * environment and writes the readings to the throttling database through stored procedures.
 * Execute walks environments, then every host whose type is not Isolated, then that host's
 * instances, and hands each instance to CollectThrottlingPerfoCounters through a delegate invoked
 * asynchronously, so Execute returns without waiting for any collection. The collector checks that
 * an in-process instance is started and that the host has the handlers each direction needs, then
 * calls LogPublishingThrottling and LogDeliveryThrottling. Each of those reads the throttling
 * state counter, stores a base row under a new id, and for certain states calls a detail logger
 * that stores further counters under that same id. Every counter read goes through
 * GetCounterValue, which records its own failures and returns -1.
 */
using Zalvofen.RenreTro.Analytics.Database;
using System;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using System.Diagnostics;
using log4net;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using System.Configuration;
using PostSharp.Aspects;

using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.Throttling
{
    /// <summary>
    /// Holds no instance state: every member it calls is static, and each collection works only
    /// from the host, environment and instance passed to it plus the configured connection string.
    /// </summary>
    internal class ThrottlingActivityImpl : IActivityImpl
    {
        /// <summary>
        /// Prefix for every log line, giving the form "ThrottlingActivityImpl:Method. message".
        /// </summary>
        private const string className = "ThrottlingActivityImpl";
                
        /// <summary>
        /// Only writes a log line; Execute relies on nothing set up here.
        /// </summary>
        public void Initialize()
        {
            LogInfo("Initialize", string.Format("Initialized"));
        }

        [TraceAspect]
        public void Execute()
        {
            LogInfo("Execute", "Retrieving Configured Environments");

            // The environment list is fetched again on each Execute, so environments added to the
            // configuration are picked up on the next run.
            var environments = B360Database.EnvironmentDb.GetConfiguredEnvironments(addChildsInResult: true);

            foreach (var env in environments)
            {
                LogInfo("Execute", string.Format("Retrieving BizTalk Hosts in the Environment : {0}", env.name));

                var hosts = InfoTrackBusinessService.GetBizTalkHosts(env);

                foreach (var host in hosts)
                {
                    // Isolated hosts are never passed to the collector; all other host types go on
                    // to the instance loop.
                    if (host.hostType != BizTalkHostType.Isolated)
                    {
                        foreach (var hostInstance in host.hostInstances)
                        {
                            // A new delegate per instance lets each instance be sampled on a
                            // thread-pool thread in parallel with the others.
                            CollectThrottlingPerfoCounterDelegate cpc = CollectThrottlingPerfoCounters;
                            // No EndInvoke is called and the result is not awaited, so Execute
                            // never sees whether a collection finished or threw.
                            cpc.BeginInvoke(host, env, hostInstance, null, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Nothing to release: each database context is created and disposed inside the method that
        /// uses it.
        /// </summary>
        public void Dispose()
        {

        }

        /// <summary>
        /// Collects throttling performance counters for a BizTalkHostInstance 
        /// </summary>
        [TraceAspect]
        private static void CollectThrottlingPerfoCounters(BizTalkHost bizTalkHost, BizTalkEnvironmentSetting environment, BizTalkHostInstance hostInstance)
        {
            // This context receives the warning rows written below and is also handed to
            // LogDeliveryThrottling; LogPublishingThrottling opens a context of its own.
            using (var db = new Analytics.Database.selvetro_throttlingDataContext(Constants.RENRETROCONNECTIONSTRING))
            {
                try
                {
                    // The null checks sit inside the try, and the catch below rethrows them
                    // unchanged, so a null argument leaves the method with a plain Exception
                    // before any row is written.
                    if (bizTalkHost == null)
                    {
                        throw new Exception("BizTalk Host value cannot be null");
                    }

                    if (hostInstance == null)
                    {
                        throw new Exception("BizTalk Host Instance value cannot be null");
                    }

                    if (environment == null)
                    {
                        throw new Exception("BizTalk Environment value cannot be null");
                    }

                    // The environment id becomes the Guid key of every row written for this
                    // instance; a value Guid cannot parse throws here, before any row is stored.
                    Guid _environmentID = new Guid(environment.id);
                    Guid _uniqueId = System.Guid.NewGuid();

                    var hostInstanceServerName = hostInstance.serverName;
                    var hostInstanceHostName = bizTalkHost.name;
                    var logMessage = string.Empty;

                    // Only in-process instances are checked for status; one that is not Started
                    // gets a single OX2000 warning row and neither direction is sampled. Instances
                    // of other host types continue whatever their status.
                    if (hostInstance.hostType == BizTalkHostType.InProcess && hostInstance.status != BizTalkHostInstanceStatus.Started)
                    {
                        logMessage = string.Format("Host Instance {0} on Server: {1} is not started. Status:{2}. So performance data won't be available, please start the host instance.", hostInstance.hostName, hostInstance.serverName, hostInstance.status);
                        LogWarning("CollectThrottlingPerfoCounters", logMessage);
                        db.sp_selvetro_td_ThrottlingDataCollectionError_Insert(string.Empty, _environmentID, hostInstanceServerName, hostInstanceHostName, "Warning", ThrottlingErrorCodes.OX2000.ToString(), string.Empty, string.Empty, string.Empty, DateTime.UtcNow);
                        return;
                    }

                    // Publishing is sampled when the host has receive handlers or orchestrations;
                    // otherwise an OX2001 warning row is stored instead.
                    if (bizTalkHost.isReceiveHandlersPresent || bizTalkHost.isOrchestrationsPresent)
                    {
                        logMessage = string.Format("Collecting (Publish Throttling).Environment:{0}, Host:{1}, Server:{2}", environment.name, hostInstanceHostName, hostInstanceServerName);
                        LogInfo("CollectThrottlingPerfoCounters", logMessage);

                        // -1 is kept as the override when the throttling settings chain cannot be
                        // read; the empty catch swallows any failure along that chain, such as a
                        // null part.
                        var publishingThrottlingRateSettingOverride = -1;

                        try
                        {
                            publishingThrottlingRateSettingOverride = bizTalkHost.throttling.publishingThrottling.rateSettings.rateOverrideFactorInPercentage;
                        }
                        catch { }

                        // Example: a host with only orchestrations passes both this test and the
                        // delivery test below, so both directions are sampled for each of its
                        // instances.
                        LogPublishingThrottling(_environmentID, hostInstanceServerName, hostInstanceHostName, publishingThrottlingRateSettingOverride);
                    }
                    else
                    {
                        logMessage = string.Format("Host {0} do not contain any receive handlers or orchestrations, so publish throttling data won't be present.", bizTalkHost.name);
                        LogWarning("CollectThrottlingPerfoCounters", logMessage);
                        db.sp_selvetro_td_ThrottlingDataCollectionError_Insert(string.Empty, _environmentID, hostInstanceServerName, hostInstanceHostName, "Warning", ThrottlingErrorCodes.OX2001.ToString(), string.Empty, string.Empty, string.Empty, DateTime.UtcNow);
                    }

                    // Delivery is sampled when the host has send handlers or orchestrations;
                    // otherwise an OX2002 warning row is stored.
                    if (bizTalkHost.isSendHandlersPresent || bizTalkHost.isOrchestrationsPresent)
                    {
                        logMessage = string.Format("Collecting (Delivery Throttling).Environment:{0}, Host:{1}, Server:{2}", environment.name, hostInstanceHostName, hostInstanceServerName);
                        LogInfo("CollectThrottlingPerfoCounters", logMessage);

                        var processingThrottlingRateSettingOverride = -1;

                        try
                        {
                            processingThrottlingRateSettingOverride = bizTalkHost.throttling.processingThrottling.rateSettings.rateOverrideFactorInPercentage;
                        }
                        catch { }

                        // Unlike the publishing call, this passes the current context, so delivery
                        // rows go through the same connection as the warnings above.
                        LogDeliveryThrottling(_environmentID, hostInstanceServerName, hostInstanceHostName, processingThrottlingRateSettingOverride, db);
                    }
                    else
                    {
                        logMessage = string.Format("Host {0} do not contain any send handlers or orchestrations, so delivery throttling data won't be present.", bizTalkHost.name);
                        LogWarning("CollectThrottlingPerfoCounters", logMessage);
                        db.sp_selvetro_td_ThrottlingDataCollectionError_Insert(string.Empty, _environmentID, hostInstanceServerName, hostInstanceHostName, "Warning", ThrottlingErrorCodes.OX2002.ToString(), string.Empty, string.Empty, string.Empty, DateTime.UtcNow);
                    }

                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        #region Publish and Delivery Throttling helpers

        /// <summary>
        /// Reads the publishing throttling state, stores one base row for it, then stores the
        /// detail counters that match the state; overdrive is only stored when the state is the
        /// high-publishing-rate one.
        /// </summary>
        private static void LogPublishingThrottling(Guid environmentId, string serverName, string hostName, int overdrive)
        {
            using (var db = new Analytics.Database.selvetro_throttlingDataContext(Constants.RENRETROCONNECTIONSTRING))
            {
                // This id ties the base throttling row to the detail row written by the switch
                // below.
                var _uniqueId = UniqueIdGenerator.Base62Random();

                #region Base throttling

                // The state is read with an empty throttlingId because no base row exists yet, so
                // a failure row for this read carries an empty id.
                var throttlingState = (int)GetCounterValue(string.Empty, environmentId, ThrottlingType.Publish, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.MessagePublishingThrottlingState, hostName, serverName, db);

                // -1 means the read failed and GetCounterValue has already stored the error row,
                // so nothing else is recorded.
                if (throttlingState == -1)
                    return;

                // Off states are dropped only when the setting is exactly "false"; a missing
                // setting (null) or any other value stores Off rows as well.
                var storeZeroThrottlingState = ConfigurationManager.AppSettings["store_zero_throttling_state"];

                if (throttlingState == (int)ThrottlingState.Off && storeZeroThrottlingState == "false")
                    return;

                // If this read fails, -1 is stored as the duration; only the state read is checked
                // for failure.
                var throttlingStateDuration = (int)GetCounterValue(string.Empty, environmentId, ThrottlingType.Publish, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.MessagePublishingThrottlingStateDuration, hostName, serverName, db);

                try
                {
                    db.sp_selvetro_td_Throttling_Insert(_uniqueId, environmentId, serverName, hostName, ThrottlingType.Publish.ToString(), throttlingState, throttlingStateDuration, DateTime.UtcNow);
                }
                catch (Exception)
                {
                    _uniqueId = UniqueIdGenerator.Base62Random();
                    db.sp_selvetro_td_Throttling_Insert(_uniqueId, environmentId, serverName, hostName, ThrottlingType.Publish.ToString(), throttlingState, throttlingStateDuration, DateTime.UtcNow);
                }

                #endregion

                // The detail loggers receive _uniqueId after any retry, so they link to the base
                // row that was actually stored. States not listed here, Off included, keep only
                // the base row.
                switch (throttlingState)
                {
                    case (int)ThrottlingState.Throttling_Due_To_High_Message_Publishing_Rate:
                        LogRateThrottling(_uniqueId, environmentId, ThrottlingType.Publish, serverName, hostName, overdrive, db);
                        break;

                    case (int)ThrottlingState.Throttling_Due_To_Process_Memory_Pressure:

                        LogProcessMemoryThrottling(_uniqueId, environmentId, ThrottlingType.Publish, serverName, hostName, db);

                        break;

                    case (int)ThrottlingState.Throttling_Due_To_Hypervisor_Level_Memory_Pressure:

                        LogSystemMemoryThrottling(_uniqueId, environmentId, ThrottlingType.Publish, serverName, hostName, db);

                        break;

                    case (int)ThrottlingState.Throttling_Due_To_Excessive_Average_Database_Size:

                        LogDatabaseSizeThrottling(_uniqueId, environmentId, ThrottlingType.Publish, serverName, hostName, db);

                        break;

                    case (int)ThrottlingState.Throttling_Due_To_High_Database_Session:

                        LogDatabaseSessionThrottling(_uniqueId, environmentId, ThrottlingType.Publish, serverName, hostName, db);
                        break;

                    case (int)ThrottlingState.Throttling_Due_To_Excessive_Thread_Count:
                        LogThreadCountThrottling(_uniqueId, environmentId, ThrottlingType.Publish, serverName, hostName, db);

                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Deliver selects the delivery rate counters and any other type selects the publishing
        /// ones. Incoming and outgoing rates are read per host instance, and a failed read reaches
        /// the database as -1.
        /// </summary>
        private static void LogRateThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName, int overdrive, selvetro_throttlingDataContext db)
        {
            var incomingRateCounter = throttlingType == ThrottlingType.Deliver ? ThrottlingPerfCounter.MessageDeliveryIncomingRate : ThrottlingPerfCounter.MessagePublishingIncomingRate;
            var outgoingRateCounter = throttlingType == ThrottlingType.Deliver ? ThrottlingPerfCounter.MessageDeliveryOutgoingRate : ThrottlingPerfCounter.MessagePublishingOutgoingRate;

            var messageIncomingRate = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, incomingRateCounter, hostName, serverName, db);

            var messageOutgoingRate = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, outgoingRateCounter, hostName, serverName, db);

            var messagePublishingThrottlingState_Rate_Override = overdrive;

            // The override is stored exactly as received, so -1 here means the host settings could
            // not be read.
            db.sp_selvetro_td_RateThrottling(throttlingId, messageIncomingRate, messageOutgoingRate, messagePublishingThrottlingState_Rate_Override, DateTime.UtcNow);
        }

        /// <summary>
        /// Stores current process memory against its threshold, both read in MB per host instance.
        /// </summary>
        private static void LogProcessMemoryThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName, selvetro_throttlingDataContext db)
        {
            var processMemoryUsage = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.ProcessMemoryUsage, hostName, serverName, db);

            var processMemoryUsageThreshold = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.ProcessMemoryUsageThreshold, hostName, serverName, db);

            db.sp_selvetro_td_ProcessMemoryThrottling(throttlingId, processMemoryUsage, processMemoryUsageThreshold, DateTime.UtcNow);
        }

        /// <summary>
        /// Stores physical memory usage against its threshold, both read in MB per host instance.
        /// </summary>
        private static void LogSystemMemoryThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName, selvetro_throttlingDataContext db)
        {
            var physicalMemoryUsage = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.PhysicalMemoryUsage, hostName, serverName, db);

            var physicalMemoryUsageThreshold = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.PhysicalMemoryUsageThreshold, hostName, serverName, db);

            db.sp_selvetro_td_SystemMemoryThrottling(throttlingId, physicalMemoryUsage, physicalMemoryUsageThreshold, DateTime.UtcNow);
        }

        /// <summary>
        /// Database size is read from the Message Agent category for the host instance; the other
        /// four come from Message Box categories with an empty instance name.
        /// </summary>
        private static void LogDatabaseSizeThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName, selvetro_throttlingDataContext db)
        {
            var databaseSize = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.DatabaseSize, hostName, serverName, db);

            var spoolSize = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.BizTalkMessageBoxGeneralCounters, ThrottlingPerfCounter.SpoolSize, string.Empty, serverName, db);

            var trackingDataSize = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.BizTalkMessageBoxGeneralCounters, ThrottlingPerfCounter.TrackingDataSize, string.Empty, serverName, db);

            var hostQueueLength = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.BizTalkMessageBoxHostCounters, ThrottlingPerfCounter.HostQueueLength, string.Empty, serverName, db);

            var hostQueueNSuspendedLength = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.BizTalkMessageBoxHostCounters, ThrottlingPerfCounter.HostQueueSuspendedMsgsLength, string.Empty, serverName, db);

            // The stored procedure takes the values in a different order from the reads above,
            // with databaseSize last.
            db.sp_selvetro_td_DatabaseSizeThrottling(throttlingId, spoolSize, trackingDataSize, hostQueueLength, hostQueueNSuspendedLength, databaseSize, DateTime.UtcNow);
        }

        /// <summary>
        /// Stores a single database session reading for the host instance, with no threshold.
        /// </summary>
        private static void LogDatabaseSessionThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName, selvetro_throttlingDataContext db)
        {
            var databaseSession = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.DatabaseSession, hostName, serverName, db);

            db.sp_selvetro_td_DatabaseSessionThrottling(throttlingId, databaseSession, DateTime.UtcNow);
        }

        /// <summary>
        /// Stores thread count against its threshold for the host instance.
        /// </summary>
        private static void LogThreadCountThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName, selvetro_throttlingDataContext db)
        {
            var threadCount = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.ThreadCount, hostName, serverName, db);

            var threadCountThreshold = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.ThreadCountThreshold, hostName, serverName, db);

            db.sp_selvetro_td_ThreadCountThrottling(throttlingId, threadCount, threadCountThreshold, DateTime.UtcNow);
        }

        /// <summary>
        /// Follows the same steps as LogPublishingThrottling, but uses the caller's context and the
        /// delivery counters, and handles the in-process message count state instead of the
        /// database size and session states.
        /// </summary>
        private static void LogDeliveryThrottling(Guid environmentId, string serverName, string hostName, int rateOverdrive, selvetro_throttlingDataContext db)
        {
            // Links the base delivery row to its detail row.
            var _uniqueId = UniqueIdGenerator.Base62Random();

            var throttlingState = (int)GetCounterValue(string.Empty, environmentId, ThrottlingType.Deliver, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.MessageDeliveryThrottlingState, hostName, serverName, db);

            // A failed state read has already been recorded by GetCounterValue.
            if (throttlingState == -1)
                return;

            var storeZeroThrottlingState = ConfigurationManager.AppSettings["store_zero_throttling_state"];

            // Same rule as publishing: Off rows are skipped only when the setting is exactly
            // "false".
            if (throttlingState == (int)ThrottlingState.Off && storeZeroThrottlingState == "false")
                return;

            var throttlingStateDuration = (int)GetCounterValue(string.Empty, environmentId, ThrottlingType.Deliver, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.MessageDeliveryThrottlingStateDuration, hostName, serverName, db);

            try
            {
                db.sp_selvetro_td_Throttling_Insert(_uniqueId, environmentId, serverName, hostName, ThrottlingType.Deliver.ToString(), throttlingState, throttlingStateDuration, DateTime.UtcNow);
            }
            catch (Exception)
            {
                _uniqueId = UniqueIdGenerator.Base62Random();
                db.sp_selvetro_td_Throttling_Insert(_uniqueId, environmentId, serverName, hostName, ThrottlingType.Deliver.ToString(), throttlingState, throttlingStateDuration, DateTime.UtcNow);
            }

            // Only these five states get detail rows; any other value keeps only the base row.
            switch (throttlingState)
            {
                case (int)ThrottlingState.Throttling_Due_To_High_Message_Delivery_Rate:
                    LogRateThrottling(_uniqueId, environmentId, ThrottlingType.Deliver, serverName, hostName, rateOverdrive, db);
                    break;

                case (int)ThrottlingState.Throttling_Due_To_High_In_Process_Message_Count:
                    LogUnprocessedMessageThrottling(_uniqueId, environmentId, ThrottlingType.Deliver, serverName, hostName, db);
                    break;

                case (int)ThrottlingState.Throttling_Due_To_Process_Memory_Pressure:
                    LogProcessMemoryThrottling(_uniqueId, environmentId, ThrottlingType.Deliver, serverName, hostName, db);
                    break;

                case (int)ThrottlingState.Throttling_Due_To_Hypervisor_Level_Memory_Pressure:
                    LogSystemMemoryThrottling(_uniqueId, environmentId, ThrottlingType.Deliver, serverName, hostName, db);
                    break;

                case (int)ThrottlingState.Throttling_Due_To_Excessive_Thread_Count:
                    LogThreadCountThrottling(_uniqueId, environmentId, ThrottlingType.Deliver, serverName, hostName, db);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the in-process message count against its threshold, both read per host instance.
        /// </summary>
        private static void LogUnprocessedMessageThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName, selvetro_throttlingDataContext db)
        {
            var unprocessedMessageCount = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.InProcessMessageCount, hostName, serverName, db);

            var unprocessedMessageCountThreshold = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.InProcessMessageCountThreshold, hostName, serverName, db);

            db.sp_selvetro_td_UnprocessedMessage(throttlingId, unprocessedMessageCount, unprocessedMessageCountThreshold, DateTime.UtcNow);
        }

        /// <summary>
        /// Returns the counter value read on the given server, or -1 after recording the failure.
        /// throttlingId only labels error rows, and callers cast the float to int, dropping any
        /// fraction.
        /// </summary>
        private static float GetCounterValue(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string categoryName, string counterName, string instanceName, string serverName, selvetro_throttlingDataContext db)
        {
            try
            {
                var performanceCounter = string.IsNullOrEmpty(instanceName) ? new PerformanceCounter(categoryName, counterName, string.Empty, serverName) : new PerformanceCounter(categoryName, counterName, instanceName, serverName);

                // For rate-based counters a first NextValue sample returns 0, so a zero reading
                // is taken again after the one-second interval the counter needs between samples.
                float _value = performanceCounter.NextValue();

                // A counter that is genuinely 0 still costs the one-second wait and returns 0
                // again; for example, each state read in the Off state takes at least a second.
                if (_value == 0)
                {
                    System.Threading.Thread.Sleep(1000);
                    _value = performanceCounter.NextValue();
                }

                return _value;
            }
            catch (Exception ex)
            {
                // Releases the performance counter library's shared state before the failure is
                // recorded.
                PerformanceCounter.CloseSharedResources();

                var errorMessage = string.Format("Unable to collect performance data for Category:{0}, Counter:{1}, Host Instance:{2}, Server:{3}, Throttling Type :{4}. Error:{5}", categoryName, counterName, instanceName, serverName, throttlingType, ex.Message);

                Logger.Error(AnalyticsServiceType.ThrottlingActivity, string.Format("{0}:{1}. {2}", className, "GetCounterValue", errorMessage));

                // The error row uses code OX2003 and holds the exception message plus the
                // throttling type, category and counter that failed.
                db.sp_selvetro_td_ThrottlingDataCollectionError_Insert(throttlingId, environmentId, serverName, instanceName, ThrottlingErrorCodes.OX2003.ToString(), ex.Message, throttlingType.ToString(), categoryName, counterName, DateTime.UtcNow);

                // Callers turn this into int -1; only the state reads test for it, and every other
                // reading stores -1 as its value.
                return -1;
            }
        }

        #endregion

        /// <summary>
        /// Example: LogInfo("Execute", "x") logs "ThrottlingActivityImpl:Execute. x" under the
        /// throttling activity.
        /// </summary>
        private static void LogInfo(string methodName, string message)
        {
            Logger.Info(AnalyticsServiceType.ThrottlingActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }

        /// <summary>
        /// Same format as LogInfo, logged at warning level.
        /// </summary>
        private static void LogWarning(string methodName, string message)
        {
            Logger.Warn(AnalyticsServiceType.ThrottlingActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }
    }
}
