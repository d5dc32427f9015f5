/*
 * Describes a monitored Service Bus subscription for data contract serialization. It adds status,
 * threshold conditions, polling interval, issues and last run time to ServiceBusSubscription, plus
 * list types for its threshold conditions. Status and interval notify listeners only when the
 * value changes. Issue and lastRunTime notify on every assignment, and thresholdConditions never
 * notifies.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Azure.ServiceBus.Topics.Common.EntityObjects
{
    /// <summary>
    /// The contract name is plural while the class is singular, so a single serialized subscription
    /// uses the element name MonitoringSubscriptions.
    /// </summary>
    [DataContract(Name = "MonitoringSubscriptions",
        Namespace = "http://schemas.example/plugin/Topics/ServiceBusSubscription/1.0")]
    public class MonitoringSubscription : ServiceBusSubscription
    {
        private MonitorStatus monitorStatusField;
        [DataMember]
        public MonitorStatus monitorStatus
        {
            get { return monitorStatusField; }
            set
            {
                // An unchanged value skips both the store and RaisePropertyChanged, so setting the
                // current status again is silent.
                if ((monitorStatusField != value))
                {
                    monitorStatusField = value;
                    RaisePropertyChanged("monitorStatus");
                }
            }
        }

        private SubscriptionThresholdConditions thresholdConditionsField;        
        [DataMember]
        public SubscriptionThresholdConditions thresholdConditions
        {
            get { return thresholdConditionsField; }
            set
            {
                // The reference is stored as given, with no equality check and no change
                // notification.
                thresholdConditionsField = value;
            }
        }

        private int monitoringIntervalField;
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

        private List<Issue> issueField;
        /// <summary>
        /// With EmitDefaultValue false, a null list is left out of the output, and a missing
        /// element deserializes back as null rather than an empty list.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<Issue> issue
        {
            get { return issueField; }
            set
            {
                issueField = value;
                // This fires on every assignment, even when the same list reference is assigned
                // again.
                RaisePropertyChanged("issue");
            }
        }

        private DateTime lastRunTimeField;
        /// <summary>
        /// The default DateTime.MinValue is omitted on serialization, so an unset run time is
        /// absent from the output.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public DateTime lastRunTime
        {
            get { return lastRunTimeField; }
            set
            {
                lastRunTimeField = value;
                RaisePropertyChanged("lastRunTime");
            }
        }
    }

    /// <summary>
    /// As with the topic lists, the item name matches the collection name, so each condition
    /// element is named SubscriptionThresholdConditions.
    /// </summary>
    [CollectionDataContract(Name = "SubscriptionThresholdConditions",
        Namespace = "http://schemas.example/plugin/Topics/ServiceBusSubscription/1.0",
        ItemName = "SubscriptionThresholdConditions")]
    public class SubscriptionThresholdConditions : List<SubscriptionThresholdCondition>
    {
        public SubscriptionThresholdConditions() { }
    }

    [CollectionDataContract(Name = "SubscriptionAdditionalThresholdConditions",
        Namespace = "http://schemas.example/plugin/Topics/ServiceBusSubscription/1.0",
        ItemName = "SubscriptionAdditionalThresholdConditions")]
    public class SubscriptionAdditionalThresholdConditions : List<SubscriptionAdditionalThresholdCondition>
    {
        public SubscriptionAdditionalThresholdConditions() { }
    }
}
