/*
 * Groups a CPU reading and a memory reading, each with its own warningLevel and errorLevel, under
 * one data contract. All values are whole numbers, so the code that fills them decides how
 * fractional percentages and megabytes are rounded; nothing here compares a reading to its levels.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.SystemResources.Common.EntityObjects
{
    [DataContract(Name = "SystemResourceUsage",
        Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/SystemResources/1.0")]
    public class SystemResourceUsage
    {
        [DataMember]
        public MonitoringCPUUsage MonitoringCpuUsage { get; set; }

        [DataMember]
        public MonitoringMemoryUsage MonitoringMemoryUsage { get; set; }
    }

    [DataContract(Name = "MonitoringCPUUsage",
        Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/SystemResources/1.0")]
    public class MonitoringCPUUsage
    {
        [DataMember]
        public int currentPercentage { get; set; }

        [DataMember]
        public int warningLevel { get; set; }

        [DataMember]
        public int errorLevel { get; set; }
    }

    [DataContract(Name = "MonitoringMemoryUsage",
        Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/SystemResources/1.0")]
    public class MonitoringMemoryUsage
    {
        /// <summary>
        /// Free memory is given both in MB and as a percentage of totalVisibleMemoryInMB; the class
        /// does not keep the two consistent.
        /// </summary>
        [DataMember]
        public int freeMemoryInMB { get; set; }

        [DataMember]
        public int freeMemoryInPercentage { get; set; }

        [DataMember]
        public int totalVisibleMemoryInMB { get; set; }

        [DataMember]
        public int warningLevel { get; set; }

        [DataMember]
        public int errorLevel { get; set; }
    }
}
