using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects
{
    /// <summary>
    /// These auto-properties raise no PropertyChanged, unlike the base setters. Having no Order,
    /// they follow all base members, alphabetically.
    /// </summary>
    [DataContract(Name = "MonitoringSendPort",
    Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/Orchestrations/1.0")]
    public class MonitoringOrchestration : BizTalkOrchestration
    {
        [DataMember]
        public ExpectedMonitoringState expectedState { get; set; }

        /// <summary>
        /// Used to make a port to expected state automatically
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool setToExpectedState { get; set; }

        /// <summary>
        /// Represents the max number of retries to make the port to expected state.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int maxAutoCorrectRetry { get; set; }

        /// <summary>
        /// Optional: when absent on read this stays 0, as do the other optional integers, and
        /// setToExpectedState stays false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int currentAutoCorrectCount { get; set; }

        /// <summary>
        /// Represents after how much amount of time the currentAutocorrectCount should get reset (in minutes)
        /// </summary>
        [DataMember(IsRequired = false)]
        public int resetAutoCorrectDurationInMinutes { get; set; }
    }

    [CollectionDataContract(Name = "MonitoringSendPortCollection",
    Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/Orchestrations/1.0",
    ItemName = "service")]
    public class MonitoringOrchestrationCollection : List<MonitoringOrchestration> { }
}
