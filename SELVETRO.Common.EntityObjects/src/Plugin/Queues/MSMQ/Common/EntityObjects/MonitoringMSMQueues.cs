/*
 * Defines serializable MSMQ monitoring types: a list of monitored queues, and a queue type that
 * adds status, run times, an orphan flag, threshold conditions and issues to MSMQueue. Setters of
 * monitorStatus, lastRun and isOrphaned call RaisePropertyChanged only when the value changes. The
 * issue and lastRunTime setters call it on every assignment, and the thresholdConditions setter
 * never does.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects
{
    /// <summary>
    /// ItemName equals the collection name, so each queue is serialized under a MonitoringMSMQueues
    /// element.
    /// </summary>
    [CollectionDataContract(Name = "MonitoringMSMQueues",
       Namespace = "http://www.vendor.example/renretro/schemas/plugin/Queues/MSMQ/1.0",
       ItemName = "MonitoringMSMQueues")]
    public class MonitoringMSMQueues : List<MonitoringMSMQueue>
    {
    }

    [DataContract(Name = "MonitoringMSMQueue",
     Namespace = "http://www.vendor.example/renretro/schemas/plugin/Queues/MSMQ/1.0")]
    public class MonitoringMSMQueue : MSMQueue
    {
        MonitorStatus monitorStatusField;
        [DataMember]
        public MonitorStatus monitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                // Assigning an equal status returns early, so RaisePropertyChanged runs only on a
                // real change. The lastRun and isOrphaned setters use the same guard.
                if ((this.monitorStatusField.Equals(value) != true))
                {
                    this.monitorStatusField = value;
                    this.RaisePropertyChanged("monitorStatus");
                }
            }
        }
        System.DateTime lastRunField;
        [DataMember]
        public System.DateTime lastRun
        {
            get
            {
                return this.lastRunField;
            }
            set
            {
                if ((this.lastRunField.Equals(value) != true))
                {
                    this.lastRunField = value;
                    this.RaisePropertyChanged("lastRun");
                }
            }
        }

        MSMQueueThresholdConditions thresholdConditionsField;
        [DataMember]
        public MSMQueueThresholdConditions thresholdConditions
        {
            get
            {
                return this.thresholdConditionsField;
            }
            // This setter never calls RaisePropertyChanged, so replacing the threshold list sends
            // no change notification.
            set
            {
                this.thresholdConditionsField = value;
            }
        }

        bool isOrphanedField;
        [DataMember]
        public bool isOrphaned
        {
            get
            {
                return this.isOrphanedField;
            }
            set
            {
                if ((this.isOrphanedField.Equals(value) != true))
                {
                    this.isOrphanedField = value;
                    this.RaisePropertyChanged("isOrphaned");
                }
            }
        }

        List<Issue> issueField;
        /// <summary>
        /// With EmitDefaultValue = false, the issue element is left out of serialized output while
        /// the list is null.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<Issue> issue
        {
            get
            {
                return this.issueField;
            }
            // There is no equality check here, so every assignment calls RaisePropertyChanged,
            // even one that passes the same list.
            set
            {
                this.issueField = value;
                this.RaisePropertyChanged("issue");
            }
        }

        System.DateTime lastRunTimeField;
        /// <summary>
        /// A lastRunTime still at default(DateTime), which is DateTime.MinValue, is omitted on
        /// serialization, whereas lastRun is always written.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public System.DateTime lastRunTime
        {
            get
            {
                return this.lastRunTimeField;
            }
            set
            {
                this.lastRunTimeField = value;
                this.RaisePropertyChanged("lastRunTime");
            }
        }
    }

    /// <summary>
    /// Each condition in the list is serialized under the item name MSMQueueThresholdConditions,
    /// the same as the collection name.
    /// </summary>
    [CollectionDataContract(Name = "MSMQueueThresholdConditions",
       Namespace = "http://www.vendor.example/renretro/schemas/plugin/Queues/MSMQ/1.0",
       ItemName = "MSMQueueThresholdConditions")]
    public class MSMQueueThresholdConditions : List<MSMQueueThresholdCondition>
    {
    }

    [CollectionDataContract(Name = "MSMQueueAdditionalThresholdConditions",
       Namespace = "http://www.vendor.example/renretro/schemas/plugin/Queues/MSMQ/1.0",
       ItemName = "MSMQueueAdditionalThresholdConditions")]
    public class MSMQueueAdditionalThresholdConditions : List<MSMQueueAdditionalThresholdCondition>
    {
    }

}
