using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.AppDynamicsActivity.Handlers
{
    /// <summary>
    /// Reads and writes the performance counters listed in the AppDynamics agent configuration
    /// file (machine-agent/perf-counters/perf-counter, attributes cat, name and instance).
    /// </summary>
    class ConfigXMLHandler
    {
        public static string ConfigFilelocation
        {
            get { return AppDynamicsConfiguration.AgentConfigFullPath; }
        }

        /// <summary>
        /// The counters already in the agent config file; empty when the file does not exist.
        /// </summary>
        public static List<PerformanceCounterDetail> ReadAppDynamicsConfigFile()
        {
            var perfList = new List<PerformanceCounterDetail>();
            if (!File.Exists(ConfigFilelocation))
                return perfList;
            XDocument config = XDocument.Load(ConfigFilelocation);
            foreach (XElement perfCounter in config.Descendants("perf-counter"))
            {
                perfList.Add(new PerformanceCounterDetail
                {
                    CategoryName = (string)perfCounter.Attribute("cat"),
                    CounterName = (string)perfCounter.Attribute("name"),
                    InstanceName = (string)perfCounter.Attribute("instance")
                });
            }
            return perfList;
        }

        /// <summary>
        /// Writes the given counters as the perf-counters list of the agent config file. The file
        /// belongs to the agent, so nothing is written when it does not exist.
        /// </summary>
        public static void AddPerformanceCounterstoConfig(List<PerformanceCounterDetail> perfList)
        {
            if (!File.Exists(ConfigFilelocation))
                return;
            XDocument config = XDocument.Load(ConfigFilelocation);
            XElement machineAgent = config.Root.Element("machine-agent");
            if (machineAgent == null)
            {
                machineAgent = new XElement("machine-agent");
                config.Root.Add(machineAgent);
            }
            XElement perfCounters = machineAgent.Element("perf-counters");
            if (perfCounters == null)
            {
                perfCounters = new XElement("perf-counters");
                machineAgent.Add(perfCounters);
            }
            perfCounters.RemoveNodes();
            foreach (PerformanceCounterDetail detail in perfList)
            {
                perfCounters.Add(new XElement("perf-counter",
                    new XAttribute("cat", detail.CategoryName ?? string.Empty),
                    new XAttribute("name", detail.CounterName ?? string.Empty),
                    new XAttribute("instance", detail.InstanceName ?? string.Empty)));
            }
            config.Save(ConfigFilelocation);
        }

        /// <summary>
        /// Keeps the first of each category/counter/instance triple.
        /// </summary>
        public static List<PerformanceCounterDetail> RemoveDuplicate(List<PerformanceCounterDetail> perfList)
        {
            return perfList.GroupBy(p => new { p.CategoryName, p.CounterName, p.InstanceName })
                           .Select(g => g.First()).ToList();
        }
    }

    /// <summary>
    /// One performance counter as listed in the agent config file.
    /// </summary>
    class PerformanceCounterDetail
    {
        public string CategoryName { get; set; }
        public string CounterName { get; set; }
        public string InstanceName { get; set; }

        public PerformanceCounterDetail()
        {
        }

        public PerformanceCounterDetail(PerformanceCounter pc)
        {
            CategoryName = pc.CategoryName;
            CounterName = pc.CounterName;
            InstanceName = pc.InstanceName;
        }
    }
}
