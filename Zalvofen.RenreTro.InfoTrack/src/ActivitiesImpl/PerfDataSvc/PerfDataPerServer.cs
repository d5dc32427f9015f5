/*
 * Samples a configured set of Windows performance counters on one server and writes each reading
 * to the database. The constructor starts Initialize asynchronously. Initialize builds a
 * PerformanceCounter for each configured entry, takes one reading from it and adds it to a shared
 * list. CollectPerfDataAsync starts one asynchronous GetPerfData per counter in that list, and the
 * completion callback passes each reading to DatabaseHelper.LogToDb. Exceptions thrown on pool
 * threads reach this class only through EndInvoke in the two completion callbacks, where they are
 * logged.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.PerfDataSvc
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.Remoting.Messaging;
    using Zalvofen.RenreTro.InfoTrack.Utility.Common;
    using Zalvofen.RenreTro.InfoTrack.Utility.DataStructures;
    using Zalvofen.RenreTro.InfoTrack.Utility.Database;
    using Zalvofen.RenreTro.InfoTrack.Utility.Logging;

    /// <summary>
    /// Class used to capture the perf data for a given server
    /// </summary>
    internal class PerfDataPerServer
    {
        private const string className = "PerfDataPerServer";
        private readonly Server _server;
        private readonly List<PerfCounter> _passedInPerfCounters;
        private readonly List<PerformanceCounter> _initializedPerfCounters;

        internal PerfDataPerServer(Server server, List<PerfCounter> passedInPerfCounters)
        {
            _server = server;
            _passedInPerfCounters = passedInPerfCounters;
            _initializedPerfCounters = new List<PerformanceCounter>(passedInPerfCounters.Count);
            this.Id = server.ServerId;
            DelegatePerfDataPerServerInitialize asyncCall = Initialize;
            // Runs Initialize on a pool thread so the constructor returns at once; until it
            // finishes, only the counters added so far are sampled. If it throws, the completion
            // callback marks the collector failed, and the next refresh replaces it.
            asyncCall.BeginInvoke(InitializeAsyncCompleted, null);
        }

        /// <summary>
        /// Returns before any reading is taken. Each counter is sampled on its own pool thread, so
        /// one server's readings can reach the database in any order. Counters that Initialize has
        /// not yet added are left out of this round.
        /// </summary>
        internal void CollectPerfDataAsync()
        {
            foreach (var perfCounter in _initializedPerfCounters)
            {
                DelegatePerfDataPerServerGetPerfData asyncCall = GetPerfData;
                asyncCall.BeginInvoke(perfCounter, GetPerfDataAsyncCompleted, null);
            }
        }

        public Guid Id { get; set; }

        internal bool InitializeFailed { get; private set; }

        private void InitializeAsyncCompleted(IAsyncResult result)
        {
            // EndInvoke rethrows whatever Initialize threw; it is the only place that failure
            // becomes visible.
            try
            {
                ((DelegatePerfDataPerServerInitialize)((AsyncResult)result).AsyncDelegate).EndInvoke(result);
            }
            catch (Exception ex)
            {
                Logger.Fatal(InfotrackServiceType.PerfDataActivity, string.Format("{0} Server:{1} Failed to initialize perf counters: {2}", className, _server.ServerName, ex.Message));
                InitializeFailed = true;
            }
        }

        /// <summary>
        /// Static because the delegate is recovered from the AsyncResult. A failed reading is
        /// logged and dropped, so one bad counter does not stop the others.
        /// </summary>
        private static void GetPerfDataAsyncCompleted(IAsyncResult result)
        {
            var asyncResult = (AsyncResult)result;
            var @delegate = (DelegatePerfDataPerServerGetPerfData)asyncResult.AsyncDelegate;
            PerfData responce;
            try
            {
                responce = @delegate.EndInvoke(result);
            }
            catch (Exception ex)
            {
                Logger.Fatal(InfotrackServiceType.PerfDataActivity, string.Format("{0} Failed to collect perf data: {1}", className, ex.Message));
                return;
            }
            if (responce != null)
            {
                DatabaseHelper.LogToDb(responce);
            }
        }

        /// <summary>
        /// Stops at the first counter whose reading throws. Counters already added stay in the list
        /// and go on being sampled, while later ones are never created.
        /// </summary>
        private bool Initialize()
        {
            foreach (var perfCounter in _passedInPerfCounters)
            {
                var instance = new PerformanceCounter
                {
                    MachineName = _server.ServerName,
                    CategoryName = perfCounter.CategoryName,
                    CounterName = perfCounter.CounterName,
                    InstanceName = perfCounter.InstanceName
                };
                // Takes a first reading and discards it. For counters computed from two samples,
                // the first NextValue returns 0, so that value is kept out of the database. An
                // access error on the server is also raised here rather than during collection.
                GetPerfData(instance);
                lock (_initializedPerfCounters)
                {
                    _initializedPerfCounters.Add(instance);
                    // The count is read inside the lock, so with five configured counters the
                    // messages run 1/5 through 5/5 in order.
                    var message = string.Format("{0} Server:{1} Initialized {2}/{3} Counters Successfully", className, instance.MachineName, _initializedPerfCounters.Count.ToString(), _passedInPerfCounters.Count);
                    Logger.Info(InfotrackServiceType.PerfDataActivity, message);
                }
            }
            return true;
        }

        internal void Dispose()
        {
            // Holding the lock stops Initialize from adding a counter while the list is being
            // walked.
            lock (_initializedPerfCounters)
            {
                foreach (var counter in _initializedPerfCounters.Where(counter => counter != null))
                {
                    counter.Dispose();
                }
            }
        }

        /// <summary>
        /// The ids come from the configured entry that matches on category, counter and instance
        /// name, the same values Initialize copied into the counter. If two entries share those
        /// names, First gives both counters the first entry's ids.
        /// </summary>
        private PerfData GetPerfData(PerformanceCounter counter)
        {
            try
            {
                var nextValue = counter.NextValue();
                var counterId =
                    _passedInPerfCounters.Where(
                        c =>
                        c.CategoryName == counter.CategoryName && c.InstanceName == counter.InstanceName &&
                        c.CounterName == counter.CounterName).Select(c => c.CounterId).First();
                var instanceId =
                    _passedInPerfCounters.Where(
                        c =>
                        c.CategoryName == counter.CategoryName && c.InstanceName == counter.InstanceName &&
                        c.CounterName == counter.CounterName).Select(c => c.InstanceId).First();
                var perfData = new PerfData
                {
                    CounterId = counterId,
                    InstanceId = instanceId,
                    ServerId = _server.ServerId,
                    ServerName = counter.MachineName,
                    TimeStamp = DateTime.UtcNow,
                    NextValue = nextValue
                };
                return perfData;
            }
            catch (Win32Exception)
            {
                // Both access errors log this message with the server and the running account,
                // then rethrow to Initialize or EndInvoke. Any other exception propagates without
                // it.
                var message = string.Format("Access Denied. The service account should have administrator rights on all the servers configured for monitoring. Server name: {0}. Username: {1}", _server.ServerName, InfoTrackHelper.ExecutingUserName());
                Logger.Fatal(InfotrackServiceType.PerfDataActivity, message);
                throw;
            }
            catch (UnauthorizedAccessException)
            {
                var message = string.Format("Access Denied. The service account should have administrator rights on all the servers configured for monitoring. Server name: {0}. Username: {1}", _server.ServerName, InfoTrackHelper.ExecutingUserName());
                Logger.Fatal(InfotrackServiceType.PerfDataActivity, message);
                throw;
            }
        }

    }
}
