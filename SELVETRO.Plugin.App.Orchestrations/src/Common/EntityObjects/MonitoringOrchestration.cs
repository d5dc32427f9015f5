/*
 * A monitored orchestration is an orchestration entity plus the state monitoring expects, whether
 * to enforce it, and auto-correct counters. It is serialized under the contract name
 * MonitoringSendPort, and its list writes each item as a "service" element.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects
{
    /// <summary>
    /// Numbering starts at 1, so 0 is an unset value; ChangeOrchestrationStatus reads 0 as a
    /// request to unenlist.
    /// </summary>
    public enum ExpectedMonitoringState
    {
        Started = 1,
        Stopped, 
        Bound
    }

    [DataContract(Name = "MonitoringSendPort", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/Orchestrations/1.0")]
    public class MonitoringOrchestration : BizTalkOrchestration
    {
        [DataMember]
        public ExpectedMonitoringState expectedState
        {
            get;
            set;
        }

        /// <summary>
        /// ChangeOrchestrationStatus changes the orchestration's state only when this is true.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool setToExpectedState
        {
            get;
            set;
        }

        [DataMember(IsRequired = false)]
        public int maxAutoCorrectRetry
        {
            get;
            set;
        }

        [DataMember(IsRequired = false)]
        public int currentAutoCorrectCount
        {
            get;
            set;
        }
    }

    [CollectionDataContract(Name = "MonitoringSendPortCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/Orchestrations/1.0", ItemName = "service")]
    public class MonitoringOrchestrationCollection : List<MonitoringOrchestration>
    {
    }
}
