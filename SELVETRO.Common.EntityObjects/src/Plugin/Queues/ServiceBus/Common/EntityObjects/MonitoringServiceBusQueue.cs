/*
 * Extends ServiceBusQueue with monitoring data (status, run times, threshold conditions, issues,
 * an orphan flag and a check interval), all serialized as data members. Most setters compare with
 * the backing field and call the inherited RaisePropertyChanged only on a real change. The issue
 * and lastRunTime setters notify on every assignment, and thresholdConditions never notifies. The
 * file also defines the list contracts for threshold conditions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects
{
    [DataContract(Name = "MonitoringServiceBusQueue",
    Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Queues/ServiceBusQueue/1.0")]
    public class MonitoringServiceBusQueue : ServiceBusQueue
    {
        private MonitorStatus monitorStatusField;
        [DataMember]
        public MonitorStatus monitorStatus
        {
            get { return monitorStatusField; }
            set
            {
                // Equals on the stored value means setting the same status twice raises the event
                // only once.
                if ((this.monitorStatusField.Equals(value) != true))
                {
                    this.monitorStatusField = value;
                    this.RaisePropertyChanged("monitorStatus");
                }
            }
        }
        private DateTime lastRunField;
        [DataMember]
        public DateTime lastRun
        {
            get { return this.lastRunField; }
            set
            {
                if ((this.lastRunField.Equals(value) != true))
                {
                    this.lastRunField = value;
                    this.RaisePropertyChanged("lastRun");
                }
            }
        }
        private ThresholdConditions thresholdConditionsField;
        [DataMember]
        public ThresholdConditions thresholdConditions
        {
            get { return this.thresholdConditionsField; }
            // Replacing the conditions list raises no change notification, and additions or
            // removals inside the list are not reported either.
            set { this.thresholdConditionsField = value; }
        }
        /// <summary>
        /// Represents whether this monitor is an orphaned monitor
        /// </summary>
        private bool isOrphanedField;
        [DataMember]
        public bool isOrphaned
        {
            get { return this.isOrphanedField; }
            set
            {
                if (this.isOrphanedField.Equals(value) != true)
                {
                    this.isOrphanedField = value;
                    this.RaisePropertyChanged("isOrphaned");
                }
            }
        }
        /// <summary>
        /// Represents interval time in minutes
        /// </summary>
        private int monitoringIntervalField;
        /// <summary>
        /// EmitDefaultValue true keeps a zero interval in the output instead of omitting it.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true)]
        public int monitoringInterval
        {
            get { return this.monitoringIntervalField; }
            set
            {
                if (this.monitoringIntervalField.Equals(value) != true)
                {
                    this.monitoringIntervalField = value;
                    this.RaisePropertyChanged("monitoringInterval");
                }
            }
        }
        private List<Issue> issueField;
        /// <summary>
        /// A null issue list is left out of the serialized output.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<Issue> issue
        {
            get { return this.issueField; }
            set
            {
                // There is no equality check here, so assigning the same list again still raises
                // the issue event.
                this.issueField = value;
                this.RaisePropertyChanged("issue");
            }
        }
        private DateTime lastRunTimeField;
        /// <summary>
        /// Unlike lastRun, this value is omitted when it holds default(DateTime), and its setter
        /// notifies on every assignment, even of an unchanged time.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public DateTime lastRunTime
        {
            get { return this.lastRunTimeField; }
            set
            {
                this.lastRunTimeField = value; 
                this.RaisePropertyChanged("lastRunTime");
            }
        }
    }

    /// <summary>
    /// Each condition is written as a ThresholdConditions element, the same name as the collection;
    /// AdditionalThresholdConditions below follows the same pattern with its own name.
    /// </summary>
    [CollectionDataContract(Name = "ThresholdConditions",
        Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Queues/ServiceBusQueue/1.0",
        ItemName = "ThresholdConditions")]
    public class ThresholdConditions : List<ThresholdCondition> { }
    [CollectionDataContract(Name = "AdditionalThresholdConditions",
        Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Queues/ServiceBusQueue/1.0",
        ItemName = "AdditionalThresholdConditions")]
    public class AdditionalThresholdConditions : List<AdditionalThresholdCondition> { }
}
