/*
 * Defines the data contracts that a host throttling monitor exchanges. HostInstancesEntity is a
 * per-server snapshot of publish and delivery throttling state. HostThrottlingMonitorProcess adds
 * monitor status, last run time, an orphan flag and error text to a host. Both carry a
 * ThrottlingMonitorThresholdConditions list, and each entry in it may hold a further list of
 * additional conditions. The types only hold data: none validates, computes or raises change
 * events, and each guarded setter either stores the new value or keeps an equal one already there.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.HostThrottling.Common
{
    /// <summary>Contains the data to inform about the host instance.</summary>
    [DataContract(Name = "HostThrottlingMonitorProcess", Namespace = "http://www.vendor.example/renretro/schemas/plugin/ThrottlingMonitor/1.0")]
    public class HostInstancesEntity
    {
        /// <summary>
        /// Backing fields for the four guarded properties below; the other members are
        /// auto-properties with compiler-generated storage, so all members behave as plain stored
        /// values.
        /// </summary>
        private global::SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatusField;
        private global::System.DateTime lastRunField;
        private global::SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ClusterType clusterTypeField;
        private global::SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus statusField;

        /// <summary>data to inform about the server/machine.</summary>
        [DataMember(Name = "serverName")]
        public string ServerName { get; set; }

        /// <summary>Last error string which got passed by throttling state for biztalk server at publish process</summary>
        [DataMember(Name = "publishThrottlingError")]
        public string PublishThrottlingError { get; set; }

        /// <summary>Last error string which got passed by throttling state for biztalk server at delivery process</summary>
        [DataMember(Name = "deliveryThrottlingError")]
        public string DeliveryThrottlingError { get; set; }

        /// <summary>Publish throttling state at the time of capturing</summary>
        [DataMember(Name = "publishState")]
        public string PublishState { get; set; }

        /// <summary>Publish throttling duration at the time of capturing</summary>
        [DataMember(Name = "publishDuration")]
        public double PublishDuration { get; set; }

        /// <summary>Delivery throttling state at the time of capturing</summary>
        [DataMember(Name = "deliveryState")]
        public string DeliveryState { get; set; }

        /// <summary>Delivery throttling duration at the time of capturing</summary>
        [DataMember(Name = "deliveryDuration")]
        public double DeliveryDuration { get; set; }

        /// <summary>List of throttling conditions configured in an monitor</summary>
        [DataMember(Name = "thresholdConditions")]
        public global::SELVETRO.Plugin.HostThrottling.Common.ThrottlingMonitorThresholdConditions ThresholdConditions
        {
            // Auto-property with no initializer, so it is null on a new instance. It also stays
            // null after deserialization when the thresholdConditions element is absent, because
            // DataContractSerializer does not run constructors; check for null before iterating.
            get; set;
        }

        /// <summary>This state will indicate the monitor status for the monitored host</summary>
        [DataMember(Name = "monitorStatus")]
        public global::SELVETRO.Common.EntityObjects.Plugin.MonitorStatus MonitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                // The static Equals reached through the type name compares the stored and incoming
                // status. A match only skips the assignment, which leaves the same result, because
                // this setter does nothing else: no notification is raised, unlike the report
                // types that call RaisePropertyChanged.
                if ((global::SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Equals(this.monitorStatusField, value) != true))
                {
                    this.monitorStatusField = value;
                }
            }
        }

        /// <summary>Error details which made monitor state as error</summary>
        [DataMember(Name = "monitorErrorDetails")]
        public string MonitorErrorDetails
        {
            // Plain auto-property, unlike the reference-compared MonitorErrorDetails on
            // HostThrottlingMonitorProcess; both simply end up holding whatever was last assigned.
            get; set;
        }

        /// <summary>Last run timestamp</summary>
        [DataMember(Name = "lastRun")]
        public global::System.DateTime LastRun
        {
            get
            {
                return this.lastRunField;
            }
            set
            {
                // DateTime.Equals compares ticks only and ignores Kind. A value with the same
                // ticks but a different DateTimeKind therefore counts as equal and is not stored.
                // For example, a Local value that replaces an equal-tick Utc value leaves the
                // field marked Utc.
                if ((global::System.DateTime.Equals(this.lastRunField, value) != true))
                {
                    this.lastRunField = value;
                }
            }
        }

        /// <summary>Type of cluster which this instance is bound to</summary>
        [DataMember(Name = "clusterType")]
        public global::SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ClusterType ClusterType
        {
            get
            {
                return this.clusterTypeField;
            }
            set
            {
                // Cluster type is guarded the same way as MonitorStatus; a value equal to the
                // stored one is skipped.
                if ((global::SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.ClusterType.Equals(this.clusterTypeField, value) != true))
                {
                    this.clusterTypeField = value;
                }
            }
        }

        /// <summary>Host Instance Status at the time of capturing</summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Name = "status")]
        public global::SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                // Captured host instance status, guarded the same way; it is a snapshot value and
                // nothing in this class refreshes it.
                if ((global::SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects.BizTalkHostInstanceStatus.Equals(this.statusField, value) != true))
                {
                    this.statusField = value;
                }
            }
        }
    }

    /// <summary>
    /// Items of this collection are HostThrottlingMonitorProcess objects, not HostInstancesEntity.
    /// ItemName repeats the collection name, so each item element inside MonitoringHostThrottlings
    /// is also named MonitoringHostThrottlings. Changing Name or ItemName changes the XML that
    /// peers must read.
    /// </summary>
    [global::System.Runtime.Serialization.CollectionDataContractAttribute(Name = "MonitoringHostThrottlings", Namespace = "http://www.vendor.example/renretro/schemas/plugin/ThrottlingMonitor/1.0", ItemName = "MonitoringHostThrottlings")]
    public class MonitoringHostThrottlings : global::System.Collections.Generic.List<global::SELVETRO.Plugin.HostThrottling.Common.HostThrottlingMonitorProcess>
    {
        
        /// <summary>
        /// The collection serializer creates the list through this parameterless constructor and
        /// then adds each deserialized item, so keep it public and argument-free.
        /// </summary>
        public MonitoringHostThrottlings()
        {
        }
    }
    /// <summary>A Microsoft BizTalk Server host in a BizTalk Server group. Contains host instances.</summary>

    [global::System.Runtime.Serialization.DataContractAttribute(Name="HostThrottlingMonitorProcess", Namespace="http://www.vendor.example/renretro/schemas/plugin/ThrottlingMonitor/1.0")]
    public class HostThrottlingMonitorProcess : global::SELVETRO.Plugin.HostThrottling.Common.HostThrottlingEntity
    {
        /// <summary>
        /// Fields for the members this class adds on top of HostThrottlingEntity. When serialized,
        /// the base contract's members are written before these.
        /// </summary>
        private global::SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatusField;
        private global::System.DateTime lastRunField;
        private bool isOrphanedField;
        private string monitorErrorDetailsField;

        /// <summary>This state will indicate the monitor status for the monitored host</summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Name="monitorStatus")]
        public global::SELVETRO.Common.EntityObjects.Plugin.MonitorStatus MonitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                if ((global::SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Equals(this.monitorStatusField, value) != true))
                {
                    this.monitorStatusField = value;
                }
            }
        }

        /// <summary>Last run timestamp</summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Name="lastRun")]
        public global::System.DateTime LastRun
        {
            get
            {
                return this.lastRunField;
            }
            set
            {
                // Instance DateTime.Equals behaves like the static form used in
                // HostInstancesEntity.LastRun: it compares ticks and ignores Kind, so an
                // equal-tick value of another Kind is not stored.
                if ((this.lastRunField.Equals(value) != true))
                {
                    this.lastRunField = value;
                }
            }
        }

        /// <summary>List of throttling conditions configured in an monitor</summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Name = "thresholdConditions")]
        public ThrottlingMonitorThresholdConditions ThresholdConditions
        {
            // Same rule as HostInstancesEntity.ThresholdConditions: null until assigned, and still
            // null after deserializing XML that lacks the element.
            get; set;
        }

        /// <summary>Orphaned host will indiacte the monitor status for deleted host instance</summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Name="isOrphaned")]
        public bool IsOrphaned
        {
            get
            {
                return this.isOrphanedField;
            }
            set
            {
                // A plain bool comparison; the flag is stored only when it actually flips.
                if ((this.isOrphanedField.Equals(value) != true))
                {
                    this.isOrphanedField = value;
                }
            }
        }

        /// <summary>Error details which made monitor state as error</summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Name="monitorErrorDetails")]
        public string MonitorErrorDetails
        {
            get
            {
                return this.monitorErrorDetailsField;
            }
            set
            {
                // This is a reference comparison, not a comparison of string content. A different
                // string instance with the same text is still assigned. Null replacing null, or
                // the same instance assigned again, is skipped. In every case the field ends up
                // equal to the value.
                if ((object.ReferenceEquals(this.monitorErrorDetailsField, value) != true))
                {
                    this.monitorErrorDetailsField = value;
                }
            }
        }
    }
    /// <summary>
    /// One configured threshold rule, derived from Issue. Its members have no Order, so they are
    /// written after the base members in alphabetical order of data member name: actualValue,
    /// additionalCondition, deliveryMetric, expectedValue, id, monitorStatus, operation,
    /// publishMetric, throttlingType, timeUnit. Renaming a Name value can therefore move that
    /// element in the XML.
    /// </summary>
    [DataContract(Name = "ThrottlingMonitorThresholdCondition", Namespace = "http://www.vendor.example/renretro/schemas/plugin/ThrottlingMonitor/1.0")]
    public class ThrottlingMonitorThresholdCondition : global::SELVETRO.Common.EntityObjects.Plugin.Issue
    {
        private Guid idField;
        private SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatusField;
        private PublishThrottlingMonitorThresholdMetric publishMetricField;
        private DeliveryThrottlingMonitorThresholdMetric deliveryMetricField;
        private string expectedValueField;
        private string actualValueField;
        private ThrottlingMonitorThresholdOperation operationField;
        private ThrottlingType throttlingTypeField;
        private ThrottlingTimeUnit throttlingTimeUnitField;

        /// <summary>Unique identifier of the threshold condition</summary>
        [DataMember(IsRequired = true, Name = "id", EmitDefaultValue = false)]
        public Guid Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                // Guids compare by value. The id member is IsRequired with EmitDefaultValue false,
                // so DataContractSerializer will not write an instance whose Id still holds the
                // default Guid. Assign the Id before serializing, and expect deserialization to
                // fail when the id element is missing.
                if ((this.idField.Equals(value) != true))
                {
                    this.idField = value;
                }
            }
        }

        /// <summary>Monitor status when throttling threshold condition is met</summary>
        [DataMember(Name = "monitorStatus")]
        public SELVETRO.Common.EntityObjects.Plugin.MonitorStatus monitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                // The property name is lowercase, unlike its neighbours, but the data member name
                // is set explicitly, so the XML element is monitorStatus whatever the property is
                // called.
                if ((SELVETRO.Common.EntityObjects.Plugin.MonitorStatus.Equals(this.monitorStatusField, value) != true))
                {
                    this.monitorStatusField = value;
                }
            }
        }

        /// <summary>Publish throttling metric eg; SpoolSize, MessageCount etc.,</summary>
        [DataMember(Name = "publishMetric")]
        public PublishThrottlingMonitorThresholdMetric PublishMetric
        {
            get
            {
                return this.publishMetricField;
            }
            set
            {
                // Both PublishMetric and DeliveryMetric are stored and serialized whatever
                // ThrottlingType holds; nothing in this class ties the type to either metric.
                if ((PublishThrottlingMonitorThresholdMetric.Equals(this.publishMetricField, value) != true))
                {
                    this.publishMetricField = value;
                }
            }
        }

        /// <summary>Delivery throttling metric eg; SpoolSize, MessageCount etc.,</summary>
        [DataMember(Name = "deliveryMetric")]
        public DeliveryThrottlingMonitorThresholdMetric DeliveryMetric
        {
            get
            {
               return this.deliveryMetricField;
            }
            set
            {
                // Guarded by the static Equals like the publish metric; an unset delivery metric
                // keeps the enum type's default value.
                if ((DeliveryThrottlingMonitorThresholdMetric.Equals(this.deliveryMetricField, value) != true))
                {
                    this.deliveryMetricField = value;
                }
            }
        }

        /// <summary>Throttling threshold Expected value</summary>
        [DataMember(Name = "expectedValue")]
        public string ExpectedValue
        {
            get
            {
                return this.expectedValueField;
            }
            set
            {
                // Expected and actual values are held as strings, and this class does no parsing
                // or checking. Any comparison under Operation has to convert them first.
                if ((object.ReferenceEquals(this.expectedValueField, value) != true))
                {
                    this.expectedValueField = value;
                }
            }
        }

        /// <summary>Throttling threshold actual value</summary>
        [DataMember(Name = "actualValue")]
        public string ActualValue
        {
            get
            {
                return this.actualValueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.actualValueField, value) != true))
                {
                    this.actualValueField = value;
                }
            }
        }

        /// <summary>Throttling Type (Publish, Delivery)</summary>
        [DataMember(Name = "throttlingType")]
        public ThrottlingType ThrottlingType
        {
            get
            {
                return this.throttlingTypeField;
            }
            set
            {
                // Compared with != instead of Equals; the effect matches the other guards: an
                // equal value is skipped and a different one is stored.
                if ((this.throttlingTypeField != value))
                {
                    this.throttlingTypeField = value;
                }
            }
        }

        /// <summary>Threshold operation eg;GreaterThan, EqualsTo, LessThan</summary>
        [DataMember(Name = "operation")]
        public ThrottlingMonitorThresholdOperation Operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                // The operation is stored as given; the class never applies it to ExpectedValue or
                // ActualValue.
                if ((ThrottlingMonitorThresholdOperation.Equals(this.operationField, value) != true))
                {
                    this.operationField = value;
                }
            }
        }

        /// <summary>Throttling metric threshold time unit</summary>
        [DataMember(Name = "timeUnit")]
        public ThrottlingTimeUnit ThrottlingTimeUnit
        {
            get
            {
                return this.throttlingTimeUnitField;
            }
            set
            {
                // The time unit is stored as given, and nothing here converts the durations or
                // values into it.
                if ((ThrottlingTimeUnit.Equals(this.throttlingTimeUnitField, value) != true))
                {
                    this.throttlingTimeUnitField = value;
                }
            }
        }
        
        /// <summary>Additional conditions associated with Primary condition</summary>
        [DataMember(Name = "additionalCondition")]
        public ThrotlingMonitorAdditionalThresholdConditions AdditionalCondition
        {
            // Null unless assigned. Additional conditions carry no monitorStatus and no list of
            // their own, so the nesting stops at one level below a primary condition.
            get; set;
        }
        
    }
    
    /// <summary>
    /// ItemName repeats the collection name, so each item element inside
    /// ThrottlingMonitorThresholdConditions is named ThrottlingMonitorThresholdConditions.
    /// </summary>
    [global::System.Runtime.Serialization.CollectionDataContractAttribute(Name="ThrottlingMonitorThresholdConditions", Namespace="http://www.vendor.example/renretro/schemas/plugin/ThrottlingMonitor/1.0", ItemName="ThrottlingMonitorThresholdConditions")]
    public class ThrottlingMonitorThresholdConditions : global::System.Collections.Generic.List<global::SELVETRO.Plugin.HostThrottling.Common.ThrottlingMonitorThresholdCondition>
    {
        /// <summary>Default Constructor</summary>
        public ThrottlingMonitorThresholdConditions()
        {
        }
    }

    /// <summary>
    /// Mirrors ThrottlingMonitorThresholdCondition but without monitorStatus and
    /// AdditionalCondition. Each additional entry brings its own metric, operation, expected and
    /// actual values, type and time unit, but no status of its own.
    /// </summary>
    [DataContract(Name = "ThrottlingMonitorAdditionalThresholdCondition", Namespace = "http://www.vendor.example/renretro/schemas/plugin/ThrottlingMonitor/1.0")]
    public class ThrottlingMonitorAdditionalThresholdCondition : global::SELVETRO.Common.EntityObjects.Plugin.Issue
    {
        private Guid idField;
        private PublishThrottlingMonitorThresholdMetric publishMetricField;
        private DeliveryThrottlingMonitorThresholdMetric deliveryMetricField;
        private string expectedValueField;
        private string actualValueField;
        private ThrottlingMonitorThresholdOperation operationField;
        private ThrottlingType throttlingTypeField;
        private ThrottlingTimeUnit throttlingTimeUnitField;

        /// <summary>Unique identifier of the additional threshold condition</summary>
        [DataMember(IsRequired = true, Name = "id", EmitDefaultValue = false)]
        public Guid Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                // The same id rule applies as on the primary condition: it is required and omitted
                // at its default, so it must be assigned before serializing.
                if ((this.idField.Equals(value) != true))
                {
                    this.idField = value;
                }
            }
        }

        /// <summary>Publish throttling metric eg; SpoolSize, MessageCount etc.,</summary>
        [DataMember(Name = "publishMetric")]
        public PublishThrottlingMonitorThresholdMetric PublishMetric
        {
            get
            {
                return this.publishMetricField;
            }
            set
            {
                if ((PublishThrottlingMonitorThresholdMetric.Equals(this.publishMetricField, value) != true))
                {
                    this.publishMetricField = value;
                }
            }
        }

        /// <summary>Delivery throttling metric eg; SpoolSize, MessageCount etc.,</summary>
        [DataMember(Name = "deliveryMetric")]
        public DeliveryThrottlingMonitorThresholdMetric DeliveryMetric
        {
            get
            {
                return this.deliveryMetricField;
            }
            set
            {
                if ((DeliveryThrottlingMonitorThresholdMetric.Equals(this.deliveryMetricField, value) != true))
                {
                    this.deliveryMetricField = value;
                }
            }
        }

        /// <summary>Throttling threshold Expected value</summary>
        [DataMember(Name = "expectedValue")]
        public string ExpectedValue
        {
            get
            {
                return this.expectedValueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.expectedValueField, value) != true))
                {
                    this.expectedValueField = value;
                }
            }
        }

        /// <summary>Throttling threshold actual value</summary>
        [DataMember(Name = "actualValue")]
        public string ActualValue
        {
            get
            {
                return this.actualValueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.actualValueField, value) != true))
                {
                    this.actualValueField = value;
                }
            }
        }

        /// <summary>Throttling Type (Publish, Delivery)</summary>
        [DataMember(Name = "throttlingType")]
        public ThrottlingType ThrottlingType
        {
            get
            {
                return this.throttlingTypeField;
            }
            set
            {
                if ((this.throttlingTypeField != value))
                {
                    this.throttlingTypeField = value;
                }
            }
        }

        /// <summary>Threshold operation eg;GreaterThan, EqualsTo, LessThan</summary>
        [DataMember(Name = "operation")]
        public ThrottlingMonitorThresholdOperation Operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                if ((ThrottlingMonitorThresholdOperation.Equals(this.operationField, value) != true))
                {
                    this.operationField = value;
                }
            }
        }

        /// <summary>Throttling metric threshold time unit</summary>
        [DataMember(Name = "timeUnit")]
        public ThrottlingTimeUnit ThrottlingTimeUnit
        {
            get
            {
                return this.throttlingTimeUnitField;
            }
            set
            {
                if ((ThrottlingTimeUnit.Equals(this.throttlingTimeUnitField, value) != true))
                {
                    this.throttlingTimeUnitField = value;
                }
            }
        }        
    }
    /// <summary>
    /// The contract Name and ItemName keep the single-t spelling of the class name. Renaming the
    /// class alone leaves the XML unchanged, but editing either attribute value changes the element
    /// names that peers expect.
    /// </summary>
    [global::System.Runtime.Serialization.CollectionDataContractAttribute(Name="ThrotlingMonitorAdditionalThresholdConditions", Namespace="http://www.vendor.example/renretro/schemas/plugin/ThrottlingMonitor/1.0", ItemName="ThrotlingMonitorAdditionalThresholdConditions")]
    public class ThrotlingMonitorAdditionalThresholdConditions : List<ThrottlingMonitorAdditionalThresholdCondition>
    {
        
        /// <summary>
        /// Parameterless constructor used by the collection serializer when it rebuilds the list of
        /// additional conditions.
        /// </summary>
        public ThrotlingMonitorAdditionalThresholdConditions()
        {
        }
    }
    
}
