/*
 * Extends the send-port contract with monitoring settings; unlike its base, the members it adds
 * are plain auto-properties that raise no change notification.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    [DataContract(Name = "MonitoringSendPort", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0")]
    public class MonitoringSendPort : SendPort
    {
        [DataMember]
        public ExpectedMonitoringState expectedState { get; set; }

        /// <summary>
        /// When this is absent from the payload it reads false, and ChangeSendportStatus then skips
        /// the port without touching its state.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool setToExpectedState { get; set; }

        [DataMember(IsRequired = false)]
        public int maxAutoCorrectRetry { get; set; }

        [DataMember(IsRequired = false)]
        public int currentAutoCorrectCount { get; set; }

        [DataMember(IsRequired = false)]
        public ProcessMonitorConfigCollection processMonitorConfigCollection { get; set; }
    }
}
