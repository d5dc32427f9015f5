namespace SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects
{
    using System.Runtime.Serialization;
    using System;
    using System.Collections.Generic;


    /// <summary>
    /// The MonitoringBizTalkHostInstance represents the monitor-able biztalk host instnaces data capture and the
    /// monitor state.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "MonitoringBizTalkHostInstance", Namespace = "http://www.vendor.example/renretro/schemas/plugin/Environment/HostInstances/1.0")]
    public class MonitoringBizTalkHostInstance : global::SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstance
    {
        /// <summary>
        /// Expected host instance state as per configured in the monitor
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ExpectedMonitoringState expectedState { get; set; }

        /// <summary>
        /// To indicate whether the state should be set to the expected state
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public bool setToExpectedState { get; set; }

        /// <summary>
        /// Maximum number of retry count
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public int maxAutoCorrectRetry { get; set; }

        /// <summary>
        /// Current auto correct attempt count
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public int currentAutoCorrectCount { get; set; }

        /// <summary>
        /// Auto correct retry threshold in minutes
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public int resetAutoCorrectDurationInMinutes { get; set; }
    }
    
    /// <summary>Collection for Biztalk Host Instance.</summary>
    [global::System.Runtime.Serialization.CollectionDataContractAttribute(Name="MonitoringBizTalkHostInstanceCollection", Namespace="http://www.vendor.example/renretro/schemas/plugin/Environment/HostInstances/1.0", ItemName="monitoringBizTalkHostInstanceCollection")]
    public class MonitoringBizTalkHostInstanceCollection : global::System.Collections.Generic.List<global::SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.MonitoringBizTalkHostInstance>
    {
        /// <summary>Constructor for the collection.</summary>
        public MonitoringBizTalkHostInstanceCollection()
        {
        }
    }
}
