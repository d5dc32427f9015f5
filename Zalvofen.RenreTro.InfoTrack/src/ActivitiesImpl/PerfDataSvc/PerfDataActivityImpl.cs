using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.PerfDataSvc
{

    /// <summary>
    /// This keeps one PerfDataPerServer per monitored server across runs. The collection is
    /// reconciled with the database at the start of every Execute.
    /// </summary>
    internal class PerfDataActivityImpl : IActivityImpl
    {
        #region fields
        /// <summary>
        /// The class name
        /// </summary>
        private const string className = "PerfDataActivityImpl";
        /// <summary>
        /// The perf data per server collection
        /// </summary>
        private readonly List<PerfDataPerServer> _perfDataPerServerCollection;
        #endregion

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public PerfDataActivityImpl()
        {
            _perfDataPerServerCollection = new List<PerfDataPerServer>();
        }

        /// <summary>
        /// Method which gets called only once during AppDomain Bootup. Any activity initialization which should happen only once should go in this method.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Actual Activity Implementation. This method will be called based on the frequency at which the activity is registered
        /// Eg., If Execute and Dispose has same frequency, Execute will always be called followed by Dispose
        /// </summary>
        public void Execute()
        {
            
            LogInfo("Execute", "Refreshing performance data per server collection.");
            // The refresh must finish before collection starts, so newly reachable servers are
            // included and removed servers are skipped.
            RefreshPerfDataPerServerCollection();

            foreach (PerfDataPerServer perfDataPerServer in _perfDataPerServerCollection)
            {
                LogInfo("Execute", "Collecting Performance Data per server");
                // Each collection is only started here. Execute returns without waiting for any
                // server to finish.
                perfDataPerServer.CollectPerfDataAsync();
            }
        }

        /// <summary>
        /// Method which will be called just before the Dispose of the implementation.
        /// Cleanup all open resources here
        /// </summary>
        public void Dispose()
        {
            // Every collector still in the collection is disposed. Entries that were removed
            // during a refresh are no longer reached here.
            foreach (PerfDataPerServer perfDataPerServer in _perfDataPerServerCollection)
            {
                perfDataPerServer.Dispose();
            }
        }
       
        /// <summary>
        /// Check if the server is reachable 
        /// </summary>
        /// <param name="serverName">Name of the server.</param>
        /// <returns> True if server is reachable, otherwise false</returns>
        private static bool CanPingServer(string serverName)
        {          
            using (var ping = new Ping())
            {
                // The timeout is 50 ms, so a server that responds slowly counts as unreachable for
                // this run. A name that cannot be resolved also counts as unreachable.
                try
                {
                    PingReply pingReply = ping.Send(serverName, 50);
                    return pingReply != null && pingReply.Status == IPStatus.Success;
                }
                catch (PingException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Refreshes the performance data per server collection.
        /// </summary>
        private bool RefreshPerfDataPerServerCollection()
        {
            // A server is added only if it has counter configuration and answers a ping. It is
            // removed when it no longer appears in the database list, or when its collector failed
            // to initialize, so that a later run creates a new one.
            List<Utility.DataStructures.Server> monitoredServerCollection = DatabaseHelper.GetPerfDataMonitoredServers();

            foreach (Utility.DataStructures.Server monitoredServer in monitoredServerCollection)
            {
                List<Utility.DataStructures.PerfCounter> perfCounters = DatabaseHelper.GetPerfCounters(monitoredServer.ServerName);

                // A null counter list is logged with an error code, and the server is skipped for
                // this run.
                if (null == perfCounters)
                {
                    Logger.Error(
                            InfotrackServiceType.PerfDataActivity,
                            string.Format(
                                        "No performance counters configured to monitor. EventId {0}",
                                        ErrorCodes.PERFORMANCE_COUNTERS_NOT_CONFIGURED
                                    )
                        );
                }
                else
                {
                    if (CanPingServer(monitoredServer.ServerName))
                    {
                        //Create new instance to the  server in the collection
                        Utility.DataStructures.Server tempMonitoredServer = monitoredServer;
                        // Servers are matched by ServerId, so a server that already has a
                        // collector is not added again, even if its counters have changed.
                        if (!(_perfDataPerServerCollection.Where(c => c.Id == tempMonitoredServer.ServerId)).Any())
                        {
                            var perfDataPerServer =
                                new PerfDataPerServer(
                                    monitoredServer,
                                    perfCounters
                                    );

                            _perfDataPerServerCollection.Add(perfDataPerServer);
                        }
                    }
                    else
                    {
                        // An unreachable server is recorded as suspended in the database. Any
                        // collector already created for it remains in the collection.
                        DatabaseHelper.LogSuspendedServerDetails(monitoredServer.ServerId,
                            ErrorCodes.SERVER_NOT_REACHABLE,
                            string.Format("Unable to ping the server. Server: {0}", monitoredServer.ServerName));
                    }
                }
            }

            // ToList takes a snapshot, so entries can be removed from the collection while it is
            // being iterated.
            foreach (PerfDataPerServer tempPerfDataPerServer in _perfDataPerServerCollection.ToList())
            {
                if (tempPerfDataPerServer.InitializeFailed || !(monitoredServerCollection.Where(c => c.ServerId == tempPerfDataPerServer.Id)).Any())
                {
                    _perfDataPerServerCollection.Remove(tempPerfDataPerServer);
                }
            }

            // This method always returns true, and Execute ignores the value.
            return true;
        }
        
        #region logging

        /// <summary>
        /// Log information in log file with method name.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="message">The message.</param>
        private static void LogInfo(string methodName, string message)
        {
            Logger.Info(InfotrackServiceType.PerfDataActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }
        #endregion
    }
}
