/*
 * Samples BizTalk throttling performance counters for every configured environment and stores the
 * results in the database. Execute walks environments, hosts and host instances, skips
 * isolated-adapter hosts, and queues CollectThrottlingPerfoCounters asynchronously for each host
 * instance without waiting for those calls. Each call checks the instance and host, then runs a
 * publishing path and a delivery path. Each path reads a throttling state counter, stores a main
 * row under a random id and, for some states, a detail row under the same id. Every counter read
 * goes through GetCounterValue, which turns any failure into -1 plus a stored error record.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Constants;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using PostSharp.Patterns.Contracts;
using System;
using System.Diagnostics;
using System.Linq;
using Configuration = System.Configuration;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Throttling
{
    class ThrottlingActivityImpl : IActivityImpl
    {
        /// <summary>
        /// Initialization Routine
        /// </summary>
        public void Initialize()
        {
            // The class has no fields, so Initialize prepares nothing that Execute depends on; it
            // only writes a log line.
            LogInfo("Initialize", string.Format("Initialized"));
        }

        /// <summary>
        /// Throttling Activity Execution Routine
        /// </summary>
        [LogMethodEntryAndExit, LogException]
        public void Execute()
        {
            LogInfo("Execute", string.Format("Retrieving Configured Environments"));

            // Environments are read from the database on every Execute, so environment changes
            // take effect on the next run.
            BizTalkEnvironmentSettings configuredEnvironments = DatabaseHelper.GetConfiguredEnvironments();

            foreach (BizTalkEnvironmentSetting env in configuredEnvironments)
            {
                LogInfo("Execute", string.Format("Retrieving BizTalk Hosts in the Environment : {0}", env.name));
                BizTalkHosts hosts = InfoTrackBusinessService.GetBizTalkHosts(env);

                foreach (BizTalkHost host in hosts)
                {
                    // Isolated-adapter hosts are skipped entirely. None of their instances reaches
                    // CollectThrottlingPerfoCounters, and no error row is written for them.
                    if (host.hostType != BizTalkHostType.IsolatedAdapter)
                    {
                        foreach (BizTalkHostInstance instance in host.hostInstances)
                        {
                            // BeginInvoke queues each call on a worker thread with no callback or
                            // state. Execute returns once every call is queued, so collections for
                            // many instances run concurrently and may still be running after
                            // Execute ends.
                            CollectThrottlingPerfoCounterDelegate del = new CollectThrottlingPerfoCounterDelegate(CollectThrottlingPerfoCounters);
                            del.BeginInvoke(host, env, instance, null, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposal Routine
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Delegate to collect throttling management data using threads
        /// </summary>
        /// <param name="bizTalkHost">Instance of the BizTalk host</param>
        /// <param name="environment">Instance of the BizTalk environment</param>
        /// <param name="hostInstance">Instance of the host instance</param>
        [LogMethodEntryAndExit, LogException]
        private static void CollectThrottlingPerfoCounters(BizTalkHost bizTalkHost, BizTalkEnvironmentSetting environment, BizTalkHostInstance hostInstance)
        {
            // These checks run before anything is logged or stored, so a missing argument throws
            // before any row is written. The exception is raised inside the queued call, not in
            // Execute.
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

            // new Guid throws a FormatException when the id is not a valid GUID string, which
            // stops the collection for this instance before any counter is read.
            Guid environmentId = new Guid(environment.id);
            string serverName = hostInstance.serverName;
            string hostName = bizTalkHost.name;

            // Status is checked only for in-process instances. A stopped one gets error OX2000 and
            // neither path runs, so no counter is read for it.
            if (hostInstance.hostType == BizTalkHostType.InProcess && hostInstance.status != BizTalkHostInstanceStatus.Started)
            {
                string warningMessage = string.Format("Host Instance {0} on Server: {1} is not started. Status:{2}. So performance data won't be available, please start the host instance.", hostInstance.hostName, hostInstance.serverName, hostInstance.status);
                LogWarning("CollectThrottlingPerfoCounters", warningMessage);
                DatabaseHelper.InsertThrottlingDataCollectionError(environmentId, serverName, hostName, ThrottlingErrorCodes.OX2000);
                return;
            }

            // Publishing data needs receive handlers or orchestrations. A host that has only
            // orchestrations satisfies both this test and the delivery test, so it runs both
            // paths.
            if (bizTalkHost.isReceiveHandlersPresent || bizTalkHost.isOrchestrationsPresent)
            {
                string publishingLogMessage = string.Format("Collecting (Publish Throttling).Environment:{0}, Host:{1}, Server:{2}", environment.name, hostName, serverName);
                LogInfo("CollectThrottlingPerfoCounters", publishingLogMessage);

                // If any link in the settings chain is null or the read fails, the empty catch
                // swallows the exception and -1 stays. That value is stored only when the
                // publishing state leads to rate detail.
                int publishingRateOverdrive = -1;

                try
                {
                    publishingRateOverdrive = bizTalkHost.throttling.publishingThrottling.rateSettings.rateOverrideFactorInPercentage;
                }
                catch { }

                LogPublishingThrottling(environmentId, serverName, hostName, publishingRateOverdrive);
            }
            else
            {
                string publishingMessage = string.Format("Host {0} do not contain any receive handlers or orchestrations, so publish throttling data won't be present.", bizTalkHost.name);
                LogWarning("CollectThrottlingPerfoCounters", publishingMessage);
                // This error row uses the four-argument overload, which carries no throttling id
                // because no throttling row exists for this path.
                DatabaseHelper.InsertThrottlingDataCollectionError(environmentId, serverName, hostName, ThrottlingErrorCodes.OX2001);
            }

            // This runs after the publishing path, so an exception thrown there skips the delivery
            // path for this instance.
            if (bizTalkHost.isSendHandlersPresent || bizTalkHost.isOrchestrationsPresent)
            {
                string deliveryLogMessage = string.Format("Collecting (Delivery Throttling).Environment:{0}, Host:{1}, Server:{2}", environment.name, hostName, serverName);
                LogInfo("CollectThrottlingPerfoCounters", deliveryLogMessage);

                int deliveryRateOverdrive = -1;

                try
                {
                    // Delivery reads its override from the processingThrottling settings; -1 again
                    // marks a value that could not be read.
                    deliveryRateOverdrive = bizTalkHost.throttling.processingThrottling.rateSettings.rateOverrideFactorInPercentage;
                }
                catch { }

                LogDeliveryThrottling(environmentId, serverName, hostName, deliveryRateOverdrive);
            }
            else
            {
                string deliveryMessage = string.Format("Host {0} do not contain any send handlers or orchestrations, so delivery throttling data won't be present.", bizTalkHost.name);
                LogWarning("CollectThrottlingPerfoCounters", deliveryMessage);
                // OX2002 mirrors OX2001 for the delivery side. The two paths are decided
                // separately, so one host can get an error row for one path and throttling rows
                // for the other in the same run.
                DatabaseHelper.InsertThrottlingDataCollectionError(environmentId, serverName, hostName, ThrottlingErrorCodes.OX2002);
            }
        }

        /// <summary>
        /// Routine to log the throttling data related to Publish throttling state
        /// </summary>
        /// <param name="environmentId">Guid environment Id</param>
        /// <param name="serverName">Server Name</param>
        /// <param name="hostName">Host Name</param>
        private static void LogPublishingThrottling(Guid environmentId, string serverName, string hostName, int overdrive)
        {
            // The id is made before any counter read so the detail row can point at it. It is
            // replaced if the first insert fails.
            string throttlingId = UniqueIdGenerator.Base62Random();

            // The state is read with an empty throttling id because no throttling row exists yet.
            // The float is truncated to int, so 2.9 would become 2.
            int currentState = (int)GetCounterValue(string.Empty, environmentId, ThrottlingType.Publishing, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.MessagePublishingThrottlingState, hostName, serverName);

            // -1 is the failure marker from GetCounterValue, which has already stored the error,
            // so nothing else is recorded here.
            if (currentState == -1)
            {
                return;
            }

            // Only the exact text "false" suppresses zero states. A missing key (null), "False" or
            // any other value lets a state of 0 be stored.
            string storeStateAsZero = Configuration.ConfigurationManager.AppSettings["store_zero_throttling_state"];

            if (currentState == 0 && storeStateAsZero == "false")
            {
                return;
            }

            // If this read fails, -1 is stored as the duration rather than stopping the insert.
            int currentStateDuration = (int)GetCounterValue(string.Empty, environmentId, ThrottlingType.Publishing, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.MessagePublishingThrottlingStateDuration, hostName, serverName);

            // Any insert exception leads to one retry with a fresh random id. A second failure
            // propagates out of CollectThrottlingPerfoCounters and skips the delivery path for
            // this instance.
            try
            {
                DatabaseHelper.InsertThrottling(throttlingId, environmentId, serverName, hostName, ThrottlingType.Publishing, currentState, currentStateDuration);
            }
            catch (Exception)
            {
                throttlingId = UniqueIdGenerator.Base62Random();
                DatabaseHelper.InsertThrottling(throttlingId, environmentId, serverName, hostName, ThrottlingType.Publishing, currentState, currentStateDuration);
            }

            // Only states 2, 4, 5, 6, 8 and 9 add a detail row; any other state, including 0,
            // leaves only the main row. The detail row uses the final throttlingId, so it matches
            // the stored main row even after a retry.
            switch (currentState)
            {
                case 2:
                    LogRateThrottling(throttlingId, environmentId, ThrottlingType.Publishing, serverName, hostName, overdrive);
                    break;

                case 4:
                    LogProcessMemoryThrottling(throttlingId, environmentId, ThrottlingType.Publishing, serverName, hostName);
                    break;

                case 5:
                    LogSystemMemoryThrottling(throttlingId, environmentId, ThrottlingType.Publishing, serverName, hostName);
                    break;

                case 6:
                    LogDatabaseSizeThrottling(throttlingId, environmentId, ThrottlingType.Publishing, serverName, hostName);
                    break;

                case 8:
                    LogDatabaseSessionThrottling(throttlingId, environmentId, ThrottlingType.Publishing, serverName, hostName);
                    break;

                case 9:
                    LogThreadCountThrottling(throttlingId, environmentId, ThrottlingType.Publishing, serverName, hostName);
                    break;
            }
        }

        /// <summary>
        /// Routine to log the throttling data when the throttling state is "rate"
        /// </summary>
        /// <param name="throttlingId">Unique throttling id</param>
        /// <param name="environmentId">Unique environment id</param>
        /// <param name="throttlingType">Type/Direction of the throttling. Delivery or Publishing</param>
        /// <param name="serverName">Server Name</param>
        /// <param name="hostName">Host Name</param>
        private static void LogRateThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName, int overdrive)
        {

            // The throttling type chooses between the delivery and publishing rate counters, so
            // both paths share this method. Each float is truncated to int, so 12.8 is stored as
            // 12.
            int incomingRate = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, throttlingType == ThrottlingType.Delivery ? ThrottlingPerfCounter.MessageDeliveryIncomingRate : ThrottlingPerfCounter.MessagePublishingIncomingRate, hostName, serverName);

            int outgoingRate = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, throttlingType == ThrottlingType.Delivery ? ThrottlingPerfCounter.MessageDeliveryOutgoingRate : ThrottlingPerfCounter.MessagePublishingOutgoingRate, hostName, serverName);

            // The override is not read from a counter here; it is the percentage taken from host
            // settings in CollectThrottlingPerfoCounters, and -1 when it could not be read.
            int rateOverDrive = overdrive;

            DatabaseHelper.InsertRateThrottling(throttlingId, incomingRate, outgoingRate, rateOverDrive);
        }

        /// <summary>
        /// Routine to log the throttling data when the throttling state is "process memory"
        /// </summary>
        /// <param name="throttlingId">Unique throttling id</param>
        /// <param name="environmentId">Unique environment id</param>
        /// <param name="throttlingType">Type/Direction of the throttling. Delivery or Publishing</param>
        /// <param name="serverName">Server Name</param>
        /// <param name="hostName">Host Name</param>
        private static void LogProcessMemoryThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName)
        {
            // Usage and threshold are read separately. Either can be -1 after a failed read, and
            // both are stored as they are.
            int processMemoryUsage = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.ProcessMemoryUsage, hostName, serverName);

            int processMemoryUsageThreshold = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.ProcessMemoryUsageThreshold, hostName, serverName);

            DatabaseHelper.InsertProcessMemoryThrottling(throttlingId, processMemoryUsage, processMemoryUsageThreshold);
        }

        /// <summary>
        /// Routine to log the throttling data when the throttling state is "system memory" or "physical memory" 
        /// </summary>
        /// <param name="throttlingId">Unique throttling id</param>
        /// <param name="environmentId">Unique environment id</param>
        /// <param name="throttlingType">Type/Direction of the throttling. Delivery or Publishing</param>
        /// <param name="serverName">Server Name</param>
        /// <param name="hostName">Host Name</param>
        private static void LogSystemMemoryThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName)
        {
            // Shared by both paths through state 5; the two values come from the message agent
            // category for this host instance.
            int physicalMemoryUsage = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.PhysicalMemoryUsage, hostName, serverName);

            int physicalMemoryUsageThreshold = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.PhysicalMemoryUsageThreshold, hostName, serverName);

            DatabaseHelper.InsertSystemMemoryThrottling(throttlingId, physicalMemoryUsage, physicalMemoryUsageThreshold);
        }

        /// <summary>
        /// Routine to log the throttling data when the throttling state is "database size"
        /// </summary>
        /// <param name="throttlingId">Unique throttling id</param>
        /// <param name="environmentId">Unique environment id</param>
        /// <param name="throttlingType">Type/Direction of the throttling. Delivery or Publishing</param>
        /// <param name="serverName">Server Name</param>
        /// <param name="hostName">Host Name</param>
        private static void LogDatabaseSizeThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName)
        {
            // Only database size is read per host instance. The spool, tracking and host queue
            // reads below use an empty instance name, so a failure record for them carries no host
            // name.
            int databaseSize = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.DatabaseSize, hostName, serverName);

            int spoolSize = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.BizTalkMessageBoxGeneralCounters, ThrottlingPerfCounter.SpoolSize, string.Empty, serverName);

            int trackingDatSize = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.BizTalkMessageBoxGeneralCounters, ThrottlingPerfCounter.TrackingDataSize, string.Empty, serverName);

            int hostQueueLength = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.BizTalkMessageBoxHostCounters, ThrottlingPerfCounter.HostQueueLength, string.Empty, serverName);

            int hostQueueSuspendedMessageLength = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.BizTalkMessageBoxHostCounters, ThrottlingPerfCounter.HostQueueSuspendedMsgsLength, string.Empty, serverName);

            // The argument order differs from the read order: databaseSize is passed last.
            DatabaseHelper.InsertDatabaseSizeThrottling(throttlingId, spoolSize, trackingDatSize, hostQueueLength, hostQueueSuspendedMessageLength, databaseSize);
        }

        /// <summary>
        /// Routine to log the throttling data related to Database session
        /// </summary>
        /// <param name="throttlingId">Unique throttling id</param>
        /// <param name="environmentId">Unique environment id</param>
        /// <param name="throttlingType">Type/Direction of the throttling. Delivery or Publishing</param>
        /// <param name="serverName">Server Name</param>
        /// <param name="hostName">Host Name</param>
        private static void LogDatabaseSessionThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName)
        {
            // Reached only from the publishing path through state 8, and stores one value.
            int databaseSession = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.DatabaseSession, hostName, serverName);

            DatabaseHelper.InsertDatabaseSessionThrottling(throttlingId, databaseSession);
        }

        /// <summary>
        /// Routine to log the throttling data when the throttling state is "thread count"
        /// </summary>
        /// <param name="throttlingId">Unique throttling id</param>
        /// <param name="environmentId">Unique environment id</param>
        /// <param name="throttlingType">Type/Direction of the throttling. Delivery or Publishing</param>
        /// <param name="serverName">Server Name</param>
        /// <param name="hostName">Host Name</param>
        private static void LogThreadCountThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName)
        {
            // Reached from both paths through state 9, and stores the count and the threshold side
            // by side.
            int threadCount = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.ThreadCount, hostName, serverName);

            int threadCountThreshold = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.ThreadCountThreshold, hostName, serverName);

            DatabaseHelper.InsertThreadCountThrottling(throttlingId, threadCount, threadCountThreshold);
        }

        /// <summary>
        /// Routine to log the throttling data related to Delivery throttling state
        /// </summary>
        /// <param name="environmentId">Guid environment Id</param>
        /// <param name="serverName">Server Name</param>
        /// <param name="hostName">Host Name</param>
        private static void LogDeliveryThrottling(Guid environmentId, string serverName, string hostName, int rateOverdrive)
        {
            string throttlingId = UniqueIdGenerator.Base62Random();

            // Mirrors the publishing path, but reads the delivery state counter and stores rows
            // with the Delivery type.
            int currentState = (int)GetCounterValue(string.Empty, environmentId, ThrottlingType.Delivery, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.MessageDeliveryThrottlingState, hostName, serverName);

            if (currentState == -1)
            {
                return;
            }

            string storeStateAsZero = Configuration.ConfigurationManager.AppSettings["store_zero_throttling_state"];

            // The same configuration rule applies as on the publishing side: only the exact value
            // "false" skips a zero state.
            if (currentState == 0 && storeStateAsZero == "false")
            {
                return;
            }

            int currentStateDuration = (int)GetCounterValue(string.Empty, environmentId, ThrottlingType.Delivery, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.MessageDeliveryThrottlingStateDuration, hostName, serverName);

            // As on the publishing side, any failure gets one retry with a new id, and a second
            // failure propagates to the caller.
            try
            {
                DatabaseHelper.InsertThrottling(throttlingId, environmentId, serverName, hostName, ThrottlingType.Delivery, currentState, currentStateDuration);
            }
            catch (Exception)
            {
                throttlingId = UniqueIdGenerator.Base62Random();
                DatabaseHelper.InsertThrottling(throttlingId, environmentId, serverName, hostName, ThrottlingType.Delivery, currentState, currentStateDuration);
            }

            // Delivery uses its own set of states: 1, 3, 4, 5 and 9. Here state 1 leads to rate
            // detail, while on the publishing path that is state 2.
            switch (currentState)
            {
                case 1:
                    LogRateThrottling(throttlingId, environmentId, ThrottlingType.Delivery, serverName, hostName, rateOverdrive);
                    break;

                case 3:
                    LogUnprocessedMessageThrottling(throttlingId, environmentId, ThrottlingType.Delivery, serverName, hostName);
                    break;

                case 4:
                    LogProcessMemoryThrottling(throttlingId, environmentId, ThrottlingType.Delivery, serverName, hostName);
                    break;

                case 5:
                    LogSystemMemoryThrottling(throttlingId, environmentId, ThrottlingType.Delivery, serverName, hostName);
                    break;

                case 9:
                    LogThreadCountThrottling(throttlingId, environmentId, ThrottlingType.Delivery, serverName, hostName);
                    break;
            }
        }

        /// <summary>
        /// Routine to log the throttling data when the throttling state is "unprocessed message" or "in-process message"
        /// </summary>
        /// <param name="throttlingId">Unique throttling id</param>
        /// <param name="environmentId">Unique environment id</param>
        /// <param name="throttlingType">Type/Direction of the throttling. Delivery or Publishing</param>
        /// <param name="serverName">Server Name</param>
        /// <param name="hostName">Host Name</param>
        private static void LogUnprocessedMessageThrottling(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string serverName, string hostName)
        {
            // Reached only from the delivery path through state 3.
            int inProcessMessageCount = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.InProcessMessageCount, hostName, serverName);

            int inProcessMessageCountThreshold = (int)GetCounterValue(throttlingId, environmentId, throttlingType, ThrottlingPerformanceCategory.MessagingAgentCounter, ThrottlingPerfCounter.InProcessMessageCountThreshold, hostName, serverName);

            DatabaseHelper.InsertUnprocessedMessageThrottling(throttlingId, inProcessMessageCount, inProcessMessageCountThreshold);
        }

        /// <summary>
        /// Routine to collect the performance counter value related to throttling from the underlying Windows PerformanceCounter class
        /// </summary>
        /// <param name="throttlingId">Unique throttling Id</param>
        /// <param name="environmentId">Unique environment Id</param>
        /// <param name="categoryName">Category Name</param>
        /// <param name="counterName">Counter Name</param>
        /// <param name="instanceName">Instance(Host) Name</param>
        /// <returns>Performance Counter Value</returns>
        private static float GetCounterValue(string throttlingId, Guid environmentId, ThrottlingType throttlingType, string categoryName, string counterName, string instanceName, string serverName)
        {
            // Creates a new PerformanceCounter on every call against the given machine and returns
            // NextValue as a float, which callers truncate to int.
            try
            {
                PerformanceCounter performanceCounter = null;

                // A null or empty instance name ends up as string.Empty; any other value is passed
                // through as the instance.
                if (!string.IsNullOrEmpty(instanceName))
                {
                    performanceCounter = new PerformanceCounter(categoryName, counterName, instanceName, serverName);
                }
                else
                {
                    performanceCounter = new PerformanceCounter(categoryName, counterName, string.Empty, serverName);
                }

                return performanceCounter.NextValue();
            }
            catch (Exception ex)
            {
                // On any failure, shared counter resources are released, the error is logged and
                // stored with code OX2003, and -1 is returned. Callers treat -1 from a state read
                // as "no data", but store -1 from any other read as a value.
                PerformanceCounter.CloseSharedResources();
                string message = string.Format("Unable to collect performance data for Category:{0}, Counter:{1}, Host Instance:{2}, Server:{3}, Throttling Type :{4}. Error:{5}", categoryName, counterName, instanceName, serverName, throttlingType, ex.Message);
                Logger.Error(InfotrackServiceType.ThrottlingActivity, string.Format("{0}:{1}. {2}", "ThrottlingActivityImpl", "GetCounterValue", message));
                // This overload also records the throttling id, throttling type, category and
                // counter, so the error can be tied to a specific read.
                DatabaseHelper.InsertThrottlingDataCollectionError(throttlingId, environmentId, serverName, instanceName, ThrottlingErrorCodes.OX2003, throttlingType, ex.Message, categoryName, counterName);
                return -1;
            }
        }

        /// <summary>
        /// Routine to log informational diagnostic message
        /// </summary>
        /// <param name="methodName">Name of the method</param>
        /// <param name="message">Message to log in diagnostic</param>
        private static void LogInfo(string methodName, string message)
        {
            // Prefixes the class and method names. For example, Initialize logs
            // "ThrottlingActivityImpl:Initialize. Initialized".
            Logger.Info(InfotrackServiceType.ThrottlingActivity, string.Format("{0}:{1}. {2}", "ThrottlingActivityImpl", methodName, message));
        }

        /// <summary>
        /// Routine to log warning diagnostic message
        /// </summary>
        /// <param name="methodName">Name of the method</param>
        /// <param name="message">Message to log in diagnostic</param>
        private static void LogWarning(string methodName, string message)
        {
            // Uses the same prefix format as LogInfo, written at warning level.
            Logger.Warn(InfotrackServiceType.ThrottlingActivity, string.Format("{0}:{1}. {2}", "ThrottlingActivityImpl", methodName, message));
        }
    }

}
