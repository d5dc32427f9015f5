/*
 * Extends AzureLogicApps with data-contract members for an expected monitoring state,
 * auto-correction retry counters, and the last run's result and issues. These are serialized
 * alongside the base members.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects
{
    [DataContract(Name = "MonitoringLogicApps", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/AzureServices/LogicApps/1.0")]
    public class MonitoringLogicApps : AzureLogicApps
    {
        [DataMember]
        public ExpectedMonitoringState expectedState { get; set; }

        /// <summary>
        /// Members marked IsRequired = false may be missing from input, in which case they keep
        /// their defaults: the counters read 0, setToExpectedState is false and issues is null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool setToExpectedState { get; set; }

        [DataMember(IsRequired = false)]
        public int maxAutoCorrectRetry { get; set; }

        [DataMember(IsRequired = false)]
        public int currentAutoCorrectCount { get; set; }

        [DataMember(IsRequired = false)]
        public int resetAutoCorrectDurationInMinutes { get; set; }

        [DataMember(IsRequired = false)]
        public MonitorStatus lastRunState { get; set; }

        [DataMember(IsRequired = false)]
        public DateTime lastRunTime { get; set; }

        [DataMember(IsRequired = false)]
        public List<Issue> issues { get; set; }
    }
}
