/*
 * Turns configured counter templates into concrete performance counter rows and then samples those
 * rows on each run. Initialize starts a 15-minute timer and runs the expansion once. The expansion
 * reads each monitored server's template rows, resolves wildcard instance and counter names
 * against the live categories on that server, inserts only rows not yet stored, and unlocks stored
 * rows that can be read again. Execute rebuilds the shared counters list from the enabled,
 * unlocked rows of licensed environments and samples every counter once. Rows whose counter fails
 * to build or read are locked so later loads skip them, and the samples are stored and kept in
 * lastCollection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Timers;
using Zalvofen.RenreTro.Analytics.ActivitiesMain;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Encryption;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using PostSharp.Patterns.Diagnostics;
using AnalyticsDatabase = Zalvofen.RenreTro.Analytics.Utility.Database.B360Database;
using ServiceDatabase = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc
{
    /// <summary>
    /// Collect performance data as per specified intervals and stores them in certain way
    /// </summary>
    class PerfDataActivityImplV2 : IActivityImpl
    {
        /// <summary>
        /// Prefix that LogInfo and LogWarning put in front of the method name in every log message.
        /// </summary>
        private const string className = "PerfDataActivityImplV2";

        /// <summary>
        /// Drives the periodic expansion; the handler stops it while it works and starts it again
        /// on both exit paths, so two expansion runs never overlap.
        /// </summary>
        private Timer generateAndStoreExpandedListTimer;

        /// <summary>
        /// Only its CanExecute result is used, as a gate that decides whether an expansion run does
        /// anything.
        /// </summary>
        private PerfDataActivityV2 perfDataActivity;

        /// <summary>
        /// Live counter objects built by LoadPerfCounterData and sampled by
        /// CollectAndStorePerfCounterData; the whole list is disposed and replaced on every
        /// Execute, and counters that fail a read are removed from it.
        /// </summary>
        internal List<PerfCounter> counters = new List<PerfCounter>();
        /// <summary>
        /// Samples from the latest collection pass; the list is replaced whole each time rather
        /// than appended to, so it never holds more than one pass.
        /// </summary>
        internal List<in_PerfCounterData> lastCollection = new List<in_PerfCounterData>();

        internal PerfDataActivityImplV2(PerfDataActivityV2 perfDataActivity)
        {
            this.perfDataActivity = perfDataActivity;
        }

        public void Initialize()
        {
            // 900000 ms is 15 minutes; Enabled starts it right away, so the first tick comes 15
            // minutes after Initialize, after the direct call below has already run once.
            generateAndStoreExpandedListTimer = new Timer(900000) { Enabled = true, AutoReset = true };
            generateAndStoreExpandedListTimer.Elapsed += GenerateAndStoredExtendedPerfCounterList;
            // Execute the method once during start
            GenerateAndStoredExtendedPerfCounterList(null, null);
        }

        /// <summary>
        /// Loading must come first, since collection only samples what the load put into counters;
        /// any counter removed as faulty in an earlier pass is rebuilt here unless its row is now
        /// locked.
        /// </summary>
        [Log]
        public void Execute()
        {
            // First load the performance counter
            // This is required especially when configuration changes are made
            LoadPerfCounterData();
            // Then store the collected performance data
            CollectAndStorePerfCounterData();
        }

        public void Dispose()
        {
            // Dispose relies on Initialize having created the timer; calling it first would
            // dereference a null field.
            generateAndStoreExpandedListTimer.Stop();
            generateAndStoreExpandedListTimer.Close();
        }

        /// <summary>
        /// Rebuilds the stored list of concrete counters from template rows for every monitored
        /// server and inserts the new ones in one batch at the end.
        /// </summary>
        [Log]
        private void GenerateAndStoredExtendedPerfCounterList(object source, ElapsedEventArgs e)
        {
            // An early return leaves the timer running, so the gate is checked again on the next
            // 15-minute tick.
            if (!perfDataActivity.CanExecute())
            {
                return;
            }

            // Stopped so that a slow pass over remote servers can't be overlapped by the next
            // Elapsed event.
            generateAndStoreExpandedListTimer.Stop();

            try
            {
                List<in_PerfCounterExpanded> newAvgCounters = new List<in_PerfCounterExpanded>();

                // Loaded once before the loop, so rows found in this pass are not in it; that is
                // why newAvgCounters is also searched before adding.
                List<in_PerfCounterExpanded> dbCounters = AnalyticsDatabase.PerfDataDB.GetPerfCounterExpandedList();

                // Flattens the configured environments into their monitored servers; each item
                // carries the environment id, server name and server type used below.
                foreach (var environment in ServiceDatabase.EnvironmentDb.GetConfiguredEnvironments(false).SelectMany(env => ServiceDatabase.EnvironmentDb.GetMoniteredServers(env.id, null)))
                {
                    int expandCounter = 0;
                    bool isServerTypeConfigured = false;
                    // Templates are chosen by server type; when the type is not enabled for this
                    // server, every new row gets IsEnabled true instead of the per-counter
                    // setting.
                    List<in_PerfCounterMaster> counterMasters = AnalyticsDatabase.PerfDataDB.GetPerfCounterMasterList(environment.type);
                    isServerTypeConfigured = AnalyticsDatabase.PerfDataDB.IsServerTypeEnabled(environment.environmentId, environment.serverName, EncryptionHelper.Encrypt(environment.type));

                    // Loop through each counters and get instance names and counter names for those counters which involves * in counter master or instance name
                    foreach (var counterMater in counterMasters)
                    {
                        // A "*" in either name sends the template down the expansion path, where
                        // both names are used as regular expressions.
                        if (counterMater.InstanceName.Contains("*") || counterMater.CounterName.Contains("*"))
                        {
                            try
                            {
                                // The category is opened on the remote machine named by the
                                // server, so every call on it below goes over the network and may
                                // throw.
                                PerformanceCounterCategory perfCat = new PerformanceCounterCategory(counterMater.CategoryName, environment.serverName);

                                foreach (string instanceName in perfCat.GetInstanceNames())
                                {
                                    // Regex.Match is unanchored, so a pattern matches when it is
                                    // found anywhere in the name; a pattern like "sql.*" also
                                    // matches an instance named "mysqlserver".
                                    if (Regex.Match(instanceName, counterMater.InstanceName).Success)
                                    {
                                        foreach (PerformanceCounter perfCounter in perfCat.GetCounters(instanceName))
                                        {
                                            if (Regex.Match(perfCounter.CounterName, counterMater.CounterName).Success)
                                            {
                                                // Reading RawValue probes access; if it throws,
                                                // control goes to the catch below and the rest of
                                                // this template is abandoned for this server, though
                                                // rows already added stay.
                                                double value = perfCounter.RawValue; // It will throw error if we don't have access to get raw data from counter
                                                in_PerfCounterExpanded pc = new in_PerfCounterExpanded
                                                {
                                                    EnvironmentId = environment.environmentId,
                                                    CounterType = counterMater.CounterType,
                                                    CategoryName = counterMater.CategoryName,
                                                    CollectAvg = counterMater.CollectAvg,
                                                    ServerName = environment.serverName,
                                                    InstanceName = instanceName,
                                                    CounterName = perfCounter.CounterName,
                                                    IsEnabled = isServerTypeConfigured ? AnalyticsDatabase.PerfDataDB.IsServerMetricCounterEnabled(environment.environmentId, environment.serverName, environment.type, counterMater.CategoryName, perfCounter.CounterName) : true
                                                };

                                                // Existence is decided on seven fields and not on
                                                // IsEnabled, so a stored row with a different
                                                // enabled flag counts as found and is left as it is.
                                                in_PerfCounterExpanded counter = dbCounters.Find(c => c.EnvironmentId == pc.EnvironmentId &&
                                                                                                 c.CounterType == pc.CounterType &&
                                                                                                 c.CategoryName == pc.CategoryName &&
                                                                                                 c.CollectAvg == pc.CollectAvg &&
                                                                                                 c.ServerName == pc.ServerName &&
                                                                                                 c.InstanceName == pc.InstanceName &&
                                                                                                 c.CounterName == pc.CounterName);

                                                if (counter == null)
                                                {
                                                    // Keeps a counter reached twice in one pass, for
                                                    // instance by two templates whose patterns overlap,
                                                    // from being queued twice.
                                                    if (!newAvgCounters.Exists(c => c.EnvironmentId == pc.EnvironmentId &&
                                                                                    c.CounterType == pc.CounterType &&
                                                                                    c.CategoryName == pc.CategoryName &&
                                                                                    c.CollectAvg == pc.CollectAvg &&
                                                                                    c.ServerName == pc.ServerName &&
                                                                                    c.InstanceName == pc.InstanceName &&
                                                                                    c.CounterName == pc.CounterName))
                                                    {
                                                        newAvgCounters.Add(pc);
                                                        expandCounter = expandCounter + 1;
                                                    }
                                                }
                                                else if (counter.IsLocked)
                                                {
                                                    // Unlock the counter if it is locked while not now
                                                    AnalyticsDatabase.PerfDataDB.MarkCounterLockStatus(counter.PerfCounterExpandedId, "Unlocked because counter is having value", false);
                                                }

                                                perfCounter.Dispose();
                                            }
                                        }
                                    }
                                }

                                // Expansion templates must not fall through to the single-counter
                                // path below, which would treat the pattern text as a literal
                                // name.
                                continue;
                                
                            }
                            catch (Exception)
                            {
                                // The path is logged in the \\server\category(instance)\counter
                                // form, using the template's pattern names, and the loop moves on
                                // to the next template.
                                LogInfo("GenerateAndStoredExtendedPerfCounterList", "Failed to create counter: " + @"\\" + environment.serverName + @"\" + counterMater.CategoryName + "(" + counterMater.InstanceName + @")\" + counterMater.CounterName);
                                continue;
                            }
                        }

                        // Templates without wildcards describe exactly one counter, so the
                        // template names are used as they are.
                        try
                        {
                            PerformanceCounter counter = new PerformanceCounter(counterMater.CategoryName, counterMater.CounterName, counterMater.InstanceName, environment.serverName);
                            // A failed read here is only logged; a stored row for this counter is
                            // neither locked nor unlocked by this pass.
                            double value = counter.RawValue; // It will throw error if we don't have access to get raw data from counter
                            in_PerfCounterExpanded pc = new in_PerfCounterExpanded
                            {
                                EnvironmentId = environment.environmentId,
                                CounterType = counterMater.CounterType,
                                CategoryName = counterMater.CategoryName,
                                CollectAvg = counterMater.CollectAvg,
                                ServerName = environment.serverName,
                                InstanceName = counterMater.InstanceName,
                                CounterName = counterMater.CounterName,
                                IsEnabled = isServerTypeConfigured ? AnalyticsDatabase.PerfDataDB.IsServerMetricCounterEnabled(environment.environmentId, environment.serverName, environment.type, counterMater.CategoryName, counterMater.CounterName) : true
                            };

                            in_PerfCounterExpanded existingCounter = dbCounters.Find(c => c.EnvironmentId == pc.EnvironmentId &&
                                                                                          c.CounterType == pc.CounterType &&
                                                                                          c.CategoryName == pc.CategoryName &&
                                                                                          c.CollectAvg == pc.CollectAvg &&
                                                                                          c.ServerName == pc.ServerName &&
                                                                                          c.InstanceName == pc.InstanceName &&
                                                                                          c.CounterName == pc.CounterName);
                            if (existingCounter == null)
                            {
                                if (!newAvgCounters.Exists(c => c.EnvironmentId == pc.EnvironmentId &&
                                                                c.CounterType == pc.CounterType &&
                                                                c.CategoryName == pc.CategoryName &&
                                                                c.CollectAvg == pc.CollectAvg &&
                                                                c.ServerName == pc.ServerName &&
                                                                c.InstanceName == pc.InstanceName &&
                                                                c.CounterName == pc.CounterName))
                                {
                                    newAvgCounters.Add(pc);
                                    expandCounter = expandCounter + 1;
                                }
                            }
                            else if (existingCounter.IsLocked)
                            {
                                // Unlock the counter if it is locked while not now
                                AnalyticsDatabase.PerfDataDB.MarkCounterLockStatus(existingCounter.PerfCounterExpandedId, "Unlocked because counter is having value", false);
                            }

                            counter.Dispose();
                        }
                        catch (Exception)
                        {
                            LogInfo("GenerateAndStoredExtendedPerfCounterList", "Failed to create counter: " + @"\\" + environment.serverName + @"\" + counterMater.CategoryName + "(" + counterMater.InstanceName + @")\" + counterMater.CounterName);
                        }
                    }

                    // Counts only rows queued for this server, so the message reports per-server
                    // additions rather than the running total.
                    if (expandCounter > 0)
                    {
                        LogInfo("GenerateAndStoredExtendedPerfCounterList", string.Format("Newly added expanded counters : {0} for Server {1} of type {2}", expandCounter, environment.serverName, environment.type));
                    }
                }

                // One batch insert after all servers, so a failure before this point inserts
                // nothing from the pass.
                if (newAvgCounters.Count > 0)
                {
                    AnalyticsDatabase.PerfDataDB.InsertExpandedCounters(newAvgCounters);
                }

                // On success the timer restarts here; the failure path restarts it too before
                // rethrowing, so later ticks still happen.
                generateAndStoreExpandedListTimer.Start();
            }
            catch (Exception)
            {
                generateAndStoreExpandedListTimer.Start();

                // When reached from Initialize the exception goes to Initialize's caller after the
                // timer has been restarted.
                throw;
            }
        }

        /// <summary>
        /// Rebuilds counters from stored rows, skipping environments that fail a license check and
        /// rows that are disabled or locked.
        /// </summary>
        private void LoadPerfCounterData()
        {
            List<BizTalkEnvironmentSetting> environments = ServiceDatabase.EnvironmentDb.GetConfiguredEnvironments(true);

            // Reset average counter
            PerfCounter.ResetAverageCounters();

            // Old counters are disposed before the list is replaced, so no counter object from an
            // earlier run stays open.
            lock (counters)
            {
                // Dispose all existing counters
                counters.ForEach(c => c.Dispose());
                // Clear the list
                counters = new List<PerfCounter>();
            }

            // Iterate through all the BizTalk Environment Settings
            foreach (BizTalkEnvironmentSetting environment in environments)
            {
                // This check and the two below each skip the whole environment with a warning, so
                // none of its counters are loaded or sampled in this run.
                if (!environment.isLicenseActive)
                {
                    LogWarning("LoadPerfCounterData", string.Format("Environment({0}) do not have a valid license. Hence no analytics collection performed", environment.name));
                    continue;
                }

                LicensePolicy licensePolicy = LicenseChecks.GetFeaturesAccessForEnvironment(environment);
                if (licensePolicy == null)
                {
                    LogWarning("LoadPerfCounterData", string.Format("Environment({0}) do not have a valid license policy. Hence no analytics collection performed", environment.name));
                    continue;
                }

                if (!licensePolicy.canAccessAnalyticSection)
                {
                    LogWarning("LoadPerfCounterData", string.Format("Environment({0}) do not have a valid license policy to collect analytics data. Hence no analytics collection performed", environment.name));
                    continue;
                }

                // Only this environment's rows are read, so a row belongs to the counters list
                // only if its environment passed all three checks.
                List<in_PerfCounterExpanded> pcs = AnalyticsDatabase.PerfDataDB.GetPerfCounterExpandedList(environment.id);

                // Collect performance counters with respect to each Environment
                foreach (in_PerfCounterExpanded counter in pcs)
                {
                    if (!counter.IsEnabled)
                    {
                        continue;
                    }

                    // Locked rows stay out until an expansion run reads the counter successfully
                    // and unlocks them.
                    if (counter.IsLocked)
                    {
                        continue;
                    }

                    PerfCounter pc;
                    try
                    {
                        // EnvironmentId is stored as text and parsed here; a malformed value
                        // throws like a failing counter and gets the row locked. CollectAvg picks
                        // Average, otherwise Snapshot.
                        pc = new PerfCounter(Guid.Parse(counter.EnvironmentId), counter.PerfCounterExpandedId, counter.ServerName, counter.CategoryName, counter.InstanceName, counter.CounterName, counter.CollectAvg ? PerfCounterType.Average : PerfCounterType.Snapshot, counter.Unit);
                    }
                    catch (Exception ex)
                    {
                        // Locking stores the exception message on the row, so later loads skip it
                        // instead of failing on it again.
                        AnalyticsDatabase.PerfDataDB.MarkCounterLockStatus(counter.PerfCounterExpandedId, ex.Message, true);
                        LogInfo("LoadPerfCounterData", "Counter: " + counter.ServerName + " : " + counter.CategoryName + " : " + counter.CounterName + " : " + counter.InstanceName + "exception : " + ex);
                        pc = null;
                    }

                    // Only counters that were built are added; a failed row leaves pc null and is
                    // dropped.
                    if (pc != null)
                    {
                        lock (counters)
                        {
                            counters.Add(pc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Samples every loaded counter once, stores the readings together, and drops counters
        /// whose read failed.
        /// </summary>
        private void CollectAndStorePerfCounterData()
        {
            // One UTC timestamp is shared by every sample in the pass, so readings from one run
            // line up on the same time.
            var collectedTime = DateTime.UtcNow;

            // Loop through each performance counter and collect data
            var dataes = new List<in_PerfCounterData>();

            // Third-party application have permission issues while accessing and removing these counters from this list. As 
            // we are unable to create performance counter for these instance names, we are removing them
            // Connector, PortName, SMPPconnectorAdapter etc.
            List<PerfCounter> remotePerfCounters = new List<PerfCounter>();

            // The list is iterated and not changed here; removals are deferred because changing a
            // list inside its foreach throws InvalidOperationException.
            lock (counters)
            {
                foreach (var counter in counters)
                {
                    try
                    {
                        // Reading Value or converting it to decimal may throw; either failure
                        // lands in the catch and the counter adds no sample.
                        dataes.Add(new in_PerfCounterData
                        {
                            CollectedDateTime = collectedTime,
                            PerfCounterExpandedId = counter.PerfCounterExpandedId,
                            EnvironmentId = counter.EnvironmentId,
                            ServerName = counter.ServerName,
                            CategoryName = counter.CategoryName,
                            CounterName = counter.CounterName,
                            InstanceName = counter.InstanceName,
                            Value = Convert.ToDecimal(counter.Value),
                            Unit = counter.Unit
                        });
                    }
                    catch (Exception ex)
                    {
                        // Because of this some got executed and some got removed
                        AnalyticsDatabase.PerfDataDB.MarkCounterLockStatus(counter.PerfCounterExpandedId, ex.Message, true);
                        // The message joins server, category, counter and instance with " : " and
                        // appends the full exception text.
                        LogInfo("CollectAndStorePerfCounterData", "Counter: " + counter.ServerName + " : " + counter.CategoryName + " : " + counter.CounterName + " : " + counter.InstanceName + "exception : " + ex);

                        lock (remotePerfCounters)
                        {
                            // Collected for removal after the loop; the counter's row is already
                            // locked, so it is not reloaded on the next Execute either.
                            remotePerfCounters.Add(counter);
                        }
                    }
                }
            }

            // Remove faulty counters from the collection
            lock (counters)
            {
                // Each faulty counter is removed from the live list and disposed, so later passes
                // in this run don't read it again.
                foreach (PerfCounter counter in remotePerfCounters)
                {
                    counters.Remove(counter);
                    counter.Dispose();

                    LogInfo("CollectAndStorePerfCounterData", "Performance Counter removed: " + counter);
                }
            }

            // Called even when the list is empty, for example when every read failed or no
            // counters were loaded.
            AnalyticsDatabase.PerfDataDB.InsertPerfCounterData(dataes);

            lock (lastCollection)
            {
                // A new list is assigned instead of clearing the old one, so code still holding
                // the previous list keeps an unchanged copy.
                lastCollection = new List<in_PerfCounterData>();
                lastCollection.AddRange(dataes);
            }
        }

        #region Utility methods

        private void LogInfo(string methodName, string message)
        {
            // Writes "className:methodName. message" at Info level under the PerfDataActivity
            // service type.
            Logger.Info(AnalyticsServiceType.PerfDataActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }

        private static void LogWarning(string methodName, string message)
        {
            // Warnings add their own UTC timestamp, formatted as a 12-hour clock with an AM/PM
            // marker and milliseconds, before the class and method names.
            Logger.Warn(AnalyticsServiceType.PerfDataActivity, string.Format("{0} - {1}:{2}. {3}", DateTime.UtcNow.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), className, methodName, message));
        }

        #endregion
    }
}
