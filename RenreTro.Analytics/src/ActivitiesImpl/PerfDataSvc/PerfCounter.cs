/*
 * Wraps a System.Diagnostics performance counter for one server, category, instance and counter,
 * and reports its reading through Value. The constructor opens and primes the counter. For
 * AverageTimer32 counters it also registers the object in a shared static list, which one static
 * timer samples every second, adding each reading to a per-counter sum and count. Reading Value on
 * such a counter returns the mean of the samples since the last read and clears the sums; other
 * counter types read the live counter directly. A failure in construction or sampling is stored
 * and thrown again by later reads, and counters whose sampling fails are dropped from the list and
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Timers;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc
{
    public class PerfCounter
    {
        /// <summary>
        /// Shared by all instances. The constructor, the timer callback, Dispose and
        /// ResetAverageCounters all lock this list before using it.
        /// </summary>
        private static List<PerfCounter> _averageCounters =  new List<PerfCounter>();
        private readonly PerformanceCounter _counter;
        private readonly PerfCounterType _counterType;
        /// <summary>
        /// Once set, every read of Value throws this exception instead of returning a number.
        /// </summary>
        private Exception _invalid;
        private static Timer _avgCollectorTimer;
        /// <summary>
        /// Running sum of timer samples since the last read of Value. The timer writes it and Value
        /// clears it, both under a lock on this instance.
        /// </summary>
        private float _value;
        /// <summary>
        /// Number of samples added to _value; it is the divisor for the average.
        /// </summary>
        private float _numItems;

        public PerfCounter(Guid environmentId, int perfCounterExpandedId, string serverName, string categoryName, string instanceName, string counterName, PerfCounterType counterType, string unit){
            EnvironmentId = environmentId;
            ServerName = serverName;
            CategoryName = categoryName;
            InstanceName = instanceName;
            CounterName = counterName;
            PerfCounterExpandedId = perfCounterExpandedId;
            Unit = unit;
            _counterType = counterType;
            try
            {
                _counter = new PerformanceCounter(categoryName, counterName, instanceName, serverName);


                // make an initial call to NextValue and discards the return value. 
                // Calling the method the first time initializes the counter, so that subsequent calls can perform a calculation and return a value.
                _counter.NextValue();

            }
            catch (Exception ex)
            {
                // The caller gets a new exception that keeps only the original message text.
                var exception = new Exception("functionName : PerfCounter, Exception: " + ex.Message);
                _invalid = exception;
                throw exception;
            }

            // Plain counters are not sampled. Each read calls NextValue on the counter
            // initialized above.
            if (counterType != PerfCounterType.AverageTimer32) return;

            lock (_averageCounters)
            {
                // Only the first counter with a given expanded id, environment, server, category,
                // instance and counter name is added for sampling.
                if (!_averageCounters.Any(counter =>
                    counter.PerfCounterExpandedId == perfCounterExpandedId
                    && counter.EnvironmentId == environmentId
                    && counter.ServerName == serverName
                    && counter.CategoryName == categoryName
                    && counter.InstanceName == instanceName
                    && counter.CounterName == counterName))
                {
                    _averageCounters.Add(this);
                }
            }

            // The timer is static, so only the first averaging counter creates it; later ones
            // reuse it. With AutoReset it fires every 1000 ms.
            if (_avgCollectorTimer != null) return;
            _avgCollectorTimer = new Timer(1000)
            {
                Enabled = true
            };
            _avgCollectorTimer.Elapsed += new ElapsedEventHandler(CollectAvgCountersValue);
            _avgCollectorTimer.AutoReset = true;
        }

        /// <summary>
        /// Replaces the list with an empty one, so counters registered before this call are no
        /// longer sampled.
        /// </summary>
        internal static void ResetAverageCounters()
        {
            lock (_averageCounters)
            {
                _averageCounters = new List<PerfCounter>();
            }
        }

        internal float Value
        {
            get
            {

                if (_invalid != null)
                {
                    throw _invalid;
                }

                switch (_counterType)
                {
                    case PerfCounterType.AverageTimer32:
                        lock (this)
                        {
                            try
                            {
                                // Example: samples 12, 8 and 10 give _value 30 and _numItems 3, so
                                // the result is 10. With no samples since the last read, 0/0 is
                                // NaN and 0 is returned.
                                var result = _value / _numItems;
                                _value = 0;
                                _numItems = 0;
                                return float.IsNaN(result) ? 0 : result;
                            }
                            catch (Exception)
                            {
                                // Fallback: opens a temporary counter and returns its first
                                // NextValue, then disposes it.
                                using (var performanceCounter = new PerformanceCounter(CategoryName, CounterName, InstanceName, ServerName))
                                {
                                    return performanceCounter.NextValue();
                                }
                            }

                        }
                    default:
                        lock (this)
                        {
                            // Other counter types return the live reading from the counter primed
                            // in the constructor.
                            return _counter.NextValue();
                        }
                }
            }
        }

        public override string ToString()
        {
            // Builds a path in the form \\server\category(instance)\counter.
            return string.Format(@"\\{0}\{1}({2})\{3}", ServerName, CategoryName, InstanceName, CounterName);
        }

        public int PerfCounterExpandedId { get; private set; }

        public Guid EnvironmentId { get; set; }

        public string ServerName { get; private set; }

        public string CategoryName { get; private set; }

        public string InstanceName { get; private set; }

        public string CounterName { get; private set; }

        public string Unit { get; private set; }

        #region IDisposable Members

        /// <summary>
        /// Removes the counter from sampling and disposes the underlying counter. This happens
        /// under the list lock, so the timer cannot sample it during removal.
        /// </summary>
        public void Dispose()
        {
            lock (_averageCounters)
            {
                _averageCounters.Remove(this);
                if (_counter != null) _counter.Dispose();
            }
        }

        private static void CollectAvgCountersValue(object source, ElapsedEventArgs e)
        {
            // The timer is stopped for the whole pass so that a slow pass does not overlap the
            // next tick. It is started again at the end.
            _avgCollectorTimer.Stop();

            lock (_averageCounters)
            {
                // Failed counters are collected here and removed after the loop, because removing
                // items from _averageCounters inside its own foreach would throw.
                List<PerfCounter> counterExceptionlist = new List<PerfCounter>();

                foreach (PerfCounter counter in _averageCounters)
                {
                    try
                    {
                        lock (counter)
                        {
                            if (counter != null && counter._counter != null)
                            {
                                var value = counter._counter.NextValue();
                                counter._value += value;
                                counter._numItems++;
                            }  
                        }
                    }
                    catch (Exception ex)
                    {
                        var exception = new Exception(" functionName : CollectAvgCountersValue, Exception: " + ex.Message);
                        // Storing the exception makes later reads of this counter's Value throw
                        // it.
                        counter._invalid = exception;
                        
                        if (counter._counterType == PerfCounterType.AverageTimer32)
                        {
                            //To remove exception occured Counter
                            lock (counterExceptionlist)
                            {
                                counterExceptionlist.Add(counter);
                            }
                        }
                    }

                }

                foreach (var counter in counterExceptionlist)
                {
                    _averageCounters.Remove(counter);
                    // Dispose locks _averageCounters again. This thread already holds that lock,
                    // and C# lock is reentrant, so the call does not block.
                    counter.Dispose();
                }
            }

            _avgCollectorTimer.Start();
        }

        #endregion
    }
}
