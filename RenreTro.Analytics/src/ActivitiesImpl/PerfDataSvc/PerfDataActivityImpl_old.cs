/*
 * Samples performance counters listed in the database and writes their values back as timestamped
 * rows. Initialize loads the counter list at once and then every minute through LoadCounters, and
 * also runs a stored procedure at once and then every ten minutes through LoadAllCollectedCounter.
 * Execute is driven by the owning activity's timer and reads each live counter once per run.
 * Execute, and the list reset and append steps in LoadCounters, lock on the shared counters list.
 * Both reload callbacks return early when the owning activity's CanExecute is false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Timers;
using System.Text.RegularExpressions;
using Zalvofen.RenreTro.Analytics.ActivitiesMain;
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Aspects;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Constants = Zalvofen.RenreTro.Analytics.Utility.Common.Constants;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc
{
    class PerfDataActivityImpl_old : IActivityImpl
    {
        private Timer loadCountersTimer;
        private Timer loadAllCollectedCounterTimer;
        /// <summary>
        /// Live counters that Execute samples. LoadCounters disposes the old entries and replaces
        /// the whole list, and Execute removes entries whose read throws.
        /// </summary>
        List<PerfCounter> counters = new List<PerfCounter>();
        /// <summary>
        /// Owning activity, consulted through CanExecute before each reload.
        /// </summary>
        private readonly PerfDataActivity_old perfDataActivity;

        internal PerfDataActivityImpl_old(PerfDataActivity_old perfDataActivity)
        {
            this.perfDataActivity = perfDataActivity;
        }

        public void Initialize()
        {
            // Reloads the counter list every 60000 ms, which is one minute. The direct call below
            // fills the list at once, so the first Execute has counters before the timer first
            // fires.
            loadCountersTimer = new Timer(60000) { Enabled = true, AutoReset = true };
            loadCountersTimer.Elapsed += LoadCounters;
            LoadCounters(null, null);

            // Runs the counter refresh procedure every 600000 ms, which is ten minutes, and also
            // once right away.
            loadAllCollectedCounterTimer = new Timer(600000) { Enabled = true, AutoReset = true };
            loadAllCollectedCounterTimer.Elapsed += LoadAllCollectedCounter;
            LoadAllCollectedCounter(null, null);
        }

        [ExceptionHandler]
        public void Execute()
        {
            // The timestamp is taken once, so every row written in this run shares the same
            // CollectedTime.
            DateTime timeStamp = DateTime.UtcNow;
            using (var dataContext = new selvetro_perfDataContext(Constants.DB_CONNECTION_STRING))
            {
                lock (counters)
                {
                    // Counters that fail are gathered here and removed after the loop, because the
                    // list cannot be changed while foreach is enumerating it.
                    List<PerfCounter> removeCounters = new List<PerfCounter>();
                    foreach (var counter in counters)
                    {
                        try
                        {
                            // Reading counter.Value samples the counter, and a read that throws
                            // sends that counter to removal. The value passes through float before
                            // decimal, so it keeps only float precision.
                            var d = new selvetro_perf_PerfData
                            {
                                EnvironmentId = counter.EnvironmentId,
                                ServerName = counter.ServerName,
                                CategoryName = counter.CategoryName,
                                InstanceName = counter.InstanceName,
                                CounterName = counter.CounterName,
                                CollectedTime = timeStamp,
                                Value = (decimal)(float)counter.Value
                            };
                            dataContext.selvetro_perf_PerfDatas.InsertOnSubmit(d);
                        }
                        catch (Exception ex)
                        {
                            LogInfo("Execute", $"Exception details: Message: {ex.Message} Stack Trace: {ex.StackTrace}");
                            lock (removeCounters)
                            {
                                removeCounters.Add(counter);
                            }
                        }
                    }

                    // A removed counter is disposed and is sampled again only if a later
                    // LoadCounters recreates it.
                    foreach (var counter in removeCounters)
                    {
                        counters.Remove(counter);
                        counter.Dispose();
                        LogInfo("Execute", $"Performance Counter removed: {counter}");
                    }
                }

                // The count is taken from the pending inserts before they are written, so the log
                // reports the rows queued whichever insert path succeeds.
                int count = dataContext.GetChangeSet().Inserts.Count();
                try
                {
                    // If the bulk insert throws, SubmitChanges is tried on the same data context's
                    // pending inserts.
                    dataContext.BulkInsertAll<selvetro_perf_PerfData>();
                }
                catch (Exception)
                {
                    LogInfo("Execute", "BulkInsert Failed, Reverting to SubmitChanges");
                    dataContext.SubmitChanges();
                }

                LogInfo("Execute", $"PerfData inserted: {count}; Total Time Elapsed: {DateTime.UtcNow.Subtract(timeStamp).TotalMilliseconds} Milliseconds");
            }
        }

        public void Dispose()
        {
            // Stops and releases both reload timers, so neither reload is scheduled again.
            loadCountersTimer.Stop();
            loadCountersTimer.Close();

            loadAllCollectedCounterTimer.Stop();
            loadAllCollectedCounterTimer.Close();
        }

        [ExceptionHandler]
        private void LoadCounters(object source, ElapsedEventArgs e)
        {
            // Skips the reload when the owning activity may not run. This returns before the timer
            // is stopped, so the check repeats on the next one-minute tick.
            if (!perfDataActivity.CanExecute())
                return;

            LogInfo("LoadCounters", "LoadCounters Begin");

            // The timer is stopped while the reload runs so a slow reload does not overlap the
            // next tick. Both the success path and the failure path start it again.
            loadCountersTimer.Stop();
            try
            {
                lock (counters)
                {
                    // Old counters are disposed and the list is emptied before the database is
                    // read. Execute therefore finds an empty list until the new counters are
                    // appended at the end.
                    counters.ForEach(c => c.Dispose());
                    counters = new List<PerfCounter>();
                }

                PerfCounter.ResetAverageCounters();

                using (var dataContext = new selvetro_perfDataContext(Constants.DB_CONNECTION_STRING))
                {
                    List<PerfCounter> countersToAdd = new List<PerfCounter>();
                    int totalCount = 0;
                    // Frees the counter library's shared state before a fresh set of
                    // PerformanceCounter objects is built.
                    PerformanceCounter.CloseSharedResources();
                    foreach (var counter in dataContext.selvetro_perf_AllCounters)
                    {
                        // A '*' in either name marks a pattern. The category's live instances and
                        // counters on that server are listed, and each name is tested with the
                        // stored name as a regular expression. For example, InstanceName "sql.*"
                        // matches "sqlservr", and because the match is unanchored it matches any
                        // name containing "sql".
                        if (counter.InstanceName.Contains("*") || counter.CounterName.Contains("*"))
                        {
                            try
                            {
                                PerformanceCounterCategory category = new PerformanceCounterCategory(counter.CategoryName, counter.ServerName);
                                var instanceNames = category.GetInstanceNames();

                                foreach (var instanceName in instanceNames)
                                {
                                    if (Regex.Match(instanceName, counter.InstanceName).Success)
                                    {
                                        foreach (var cnt in category.GetCounters(instanceName))
                                        {
                                            if (Regex.Match(cnt.CounterName, counter.CounterName).Success)
                                            {
                                                // Every matched counter that is attempted is
                                                // counted, including ones whose creation fails, so
                                                // totalCount can exceed the number loaded.
                                                totalCount++;
                                                PerfCounter pc;
                                                try
                                                {
                                                    // Each concrete match becomes its own counter,
                                                    // stored under the real instance and counter names
                                                    // rather than the pattern.
                                                    pc = new PerfCounter(counter.EnvironmentId, 1, counter.ServerName, counter.CategoryName, instanceName, cnt.CounterName,
                                                        counter.CollectAvg ? PerfCounterType.Avg : PerfCounterType.Normal);
                                                }
                                                catch (Exception)
                                                {
                                                    LogInfo("LoadCounters", @"Failed to create counter: \\" + counter.ServerName + @"\" + counter.CategoryName + @"(" + instanceName + @")\" + cnt.CounterName);
                                                    pc = null;
                                                }
                                                if (pc != null)
                                                {
                                                    // A new counter whose five identifying fields match
                                                    // one already in counters is disposed rather than
                                                    // added.
                                                    if (!counters.Exists(delegate(PerfCounter c)
                                                    {
                                                        return c.EnvironmentId == pc.EnvironmentId && c.ServerName == pc.ServerName && c.CategoryName == pc.CategoryName &&
                                                               c.InstanceName == pc.InstanceName && c.CounterName == pc.CounterName;
                                                    }))
                                                        countersToAdd.Add(pc);
                                                    else
                                                        pc.Dispose();
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // A failure while reading the category skips the whole pattern
                                // row, and the log entry shows the pattern names.
                                LogInfo("LoadCounters", "Failed to create counter: \\\\" + counter.ServerName + @"\" + counter.CategoryName + "(" + counter.InstanceName + ")\\" + counter.CounterName);
                            }
                        }
                        else
                        {
                            // A row without '*' names exactly one counter, so that counter is
                            // created directly.
                            totalCount++;
                            PerfCounter pc;
                            try
                            {
                                pc = new PerfCounter(counter.EnvironmentId, 1, counter.ServerName, counter.CategoryName, counter.InstanceName, counter.CounterName,
                                    counter.CollectAvg ? PerfCounterType.Avg : PerfCounterType.Normal);
                            }
                            catch (Exception)
                            {
                                LogInfo("LoadCounters", @"Failed to create counter: \\" + counter.ServerName + @"\" + counter.CategoryName + @"(" + counter.InstanceName + @")\" + counter.CounterName);
                                pc = null;
                            }
                            if (pc != null)
                            {
                                if (!counters.Exists(delegate(PerfCounter c)
                                {
                                    return c.EnvironmentId == pc.EnvironmentId && c.ServerName == pc.ServerName && c.CategoryName == pc.CategoryName &&
                                           c.InstanceName == pc.InstanceName && c.CounterName == pc.CounterName;
                                }))
                                    countersToAdd.Add(pc);
                                else
                                    pc.Dispose();
                            }
                        }
                    }
                    LogInfo("LoadCounters", $"Total count of counters: {totalCount}");

                    // New counters are appended under the lock only after the whole table has been
                    // read, so Execute sees either no counters or the full new set.
                    lock (counters)
                    {
                        counters.AddRange(countersToAdd);
                    }

                    // Restarted here, so the next tick is measured from the end of this reload.
                    loadCountersTimer.Start();
                    LogInfo("LoadCounters", $"Loaded {countersToAdd.Count()} counters");
                }
            }
            catch (Exception)
            {
                // The timer restarts on failure as well, and the exception is rethrown to the
                // caller.
                loadCountersTimer.Start();
                throw;
            }
        }

        [ExceptionHandler]
        private void LoadAllCollectedCounter(object sender, ElapsedEventArgs e)
        {
            if (!perfDataActivity.CanExecute())
                return;

            LogInfo("loadAllCollectedCounter", "loadAllCollectedCounter Begin");

            // Stopped while the stored procedure runs, so a long run does not overlap the next
            // ten-minute tick.
            loadAllCollectedCounterTimer.Stop();
            try
            {
                using (var dataContext = new selvetro_perfDataContext(Constants.DB_CONNECTION_STRING))
                {
                    // Sets a long command timeout for the stored procedure call.
                    dataContext.CommandTimeout = 180000;
                    dataContext.sp_selvetro_perf_UpdateAllAvailableCounters();
                }
                loadAllCollectedCounterTimer.Start();
            }
            catch (Exception)
            {
                // The restart keeps future refreshes scheduled, and the rethrow means the End log
                // line below is skipped on failure.
                loadAllCollectedCounterTimer.Start();
                throw;
            }
            LogInfo("loadAllCollectedCounter", "loadAllCollectedCounter End");
        }

        /// <summary>
        /// Prefixes every message with the class and method name and logs it under the
        /// PerfDataActivity service type.
        /// </summary>
        private void LogInfo(string methodName, string message)
        {
            Logger.Info(AnalyticsServiceType.PerfDataActivity, $"PerfDataActivityImpl:{methodName}. {message}");
        }
    }
}
