/*
 * Describes a monitored Service Bus topic for data contract serialization: desired state,
 * auto-correct counters, last-run results, topic and overall subscription status, threshold
 * conditions and polling interval. The status and interval properties use private backing fields.
 * They call the inherited RaisePropertyChanged only when the new value differs, so writing the
 * same value again raises nothing. The list types at the end give topics and threshold conditions
 * their own collection contracts in the same namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects
{
    [DataContract(Name = "MonitoringServiceBusTopic",
        Namespace = "http://schemas.example/plugin/Topics/ServiceBusTopic/1.0")]
    public class MonitoringServiceBusTopic : ServiceBusTopic
    {
        /// <summary>
        /// Backing field for monitorStatus; nothing touches it except that property's getter and
        /// setter.
        /// </summary>
        private MonitorStatus monitorStatusField;
        [DataMember]
        public ExpectedMonitoringState expectedState { get; set; }
        [DataMember(IsRequired = false)]
        public bool setToExpectedState { get; set; }
        [DataMember(IsRequired = false)]
        public int maxAutoCorrectRetry { get; set; }
        [DataMember(IsRequired = false)]
        public int currentAutoCorrectCount { get; set; }
        /// <summary>
        /// This is a plain int in minutes; nothing in this type reads it or checks its sign.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int resetAutoCorrectDurationInMinutes { get; set; }
        [DataMember(IsRequired = false)]
        public MonitorStatus lastRunState { get; set; }
        [DataMember(IsRequired = false)]
        public DateTime lastRunTime { get; set; }
        /// <summary>
        /// This is stored separately from lastRunTime, and neither property converts or updates the
        /// other, so callers must set both.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime lastRunTimeInUtc { get; set; }

        [DataMember(IsRequired = false)]
        public List<Issue> issues { get; set; }


        [DataMember]
        public MonitorStatus monitorStatus
        {
            get { return monitorStatusField; }
            set
            {
                // Because of this equality check, assigning the same status twice raises one
                // notification, not two.
                if ((monitorStatusField != value))
                {
                    monitorStatusField = value;
                    RaisePropertyChanged("monitorStatus");
                }
            }
        }
        
        private MonitorStatus overallSubscriptionsMonitorStatusField;
        [DataMember]
        public MonitorStatus overallSubscriptionsMonitorStatus
        {
            get { return overallSubscriptionsMonitorStatusField; }
            set
            {
                // This follows the same change-only rule as monitorStatus, so listeners hear of
                // overall subscription status only when it actually changes.
                if ((overallSubscriptionsMonitorStatusField != value))
                {
                    overallSubscriptionsMonitorStatusField = value;
                    RaisePropertyChanged("overallSubscriptionsMonitorStatus");
                }
            }
        }

        private TopicThresholdConditions thresholdConditionsField;
        [DataMember]
        public TopicThresholdConditions thresholdConditions
        {
            get { return thresholdConditionsField; }
            set
            {
                // The list reference is stored as given, with no equality check and no
                // notification, so replacing the list or editing its contents is not announced to
                // listeners.
                thresholdConditionsField = value;
            }
        }

        private int monitoringIntervalField;
        /// <summary>
        /// With EmitDefaultValue true, an interval of 0 is still written on serialization instead
        /// of being omitted.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true)]
        public int monitoringInterval
        {
            get { return monitoringIntervalField; }
            set
            {
                if ((monitoringIntervalField != value))
                {
                    monitoringIntervalField = value;
                    RaisePropertyChanged("monitoringInterval");
                }
            }
        }
    }

    /// <summary>
    /// The ItemName equals the collection name, so each topic is written as a
    /// MonitoringServiceBusTopics element inside a MonitoringServiceBusTopics element.
    /// </summary>
    [CollectionDataContract(Name = "MonitoringServiceBusTopics",
        Namespace = "http://schemas.example/plugin/Topics/ServiceBusTopic/1.0",
        ItemName = "MonitoringServiceBusTopics")]
    public class MonitoringServiceBusTopics : List<MonitoringServiceBusTopic>
    {
        public MonitoringServiceBusTopics() { }
    }



    [CollectionDataContract(Name = "TopicThresholdConditions",
        Namespace = "http://schemas.example/plugin/Topics/ServiceBusTopic/1.0",
        ItemName = "TopicThresholdConditions")]
    public class TopicThresholdConditions : List<TopicThresholdCondition>
    {
        public TopicThresholdConditions() { }
    }

    /// <summary>
    /// This is a separate contract for additional conditions; the topic class above holds only a
    /// TopicThresholdConditions list.
    /// </summary>
    [CollectionDataContract(Name = "TopicAdditionalThresholdConditions",
        Namespace = "http://schemas.example/plugin/Topics/ServiceBusTopic/1.0",
        ItemName = "TopicAdditionalThresholdConditions")]
    public class TopicAdditionalThresholdConditions : List<TopicAdditionalThresholdCondition>
    {
        public TopicAdditionalThresholdConditions() { }
    }
}
