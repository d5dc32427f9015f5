/*
 * Adds the results of monitoring to an IBM MQ queue: current and last-run status, run times,
 * threshold conditions, an orphaned flag, error details and a list of issues. Value-typed members
 * report changes through the inherited RaisePropertyChanged, passing the property's own name, so
 * renaming a property also means changing that string. The reference-typed members assign directly
 * and notify nobody.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects
{
    [DataContract(Name = "MonitoringIBMMQueue", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/Queues/IBMMQ/1.0")]
    public class MonitoringIBMMQueue : IBMMQueue
    {
        private MonitorStatus monitorStatusField;
        private DateTime lastRunField;
        private IBMMQueueThresholdConditions thresholdConditionsField;
        private bool isOrphanedField;
        private string monitorErrorDetailsField;
        private MonitorStatus lastRunStateField;
        private DateTime lastRunTimeField;
        private List<Issue> issueField;

        /// <summary>
        /// Equals on the enum value means that setting the same status again raises no
        /// notification. Only a real change fires "monitorStatus".
        /// </summary>
        [DataMember]
        public MonitorStatus monitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                if (this.monitorStatusField.Equals(value) != true)
                {
                    this.monitorStatusField = value;
                    this.RaisePropertyChanged("monitorStatus");
                }
            }
        }

        [DataMember]
        public DateTime lastRun
        {
            get
            {
                return this.lastRunField;
            }
            set
            {
                if (this.lastRunField.Equals(value) != true)
                {
                    this.lastRunField = value;
                    this.RaisePropertyChanged("lastRun");
                }
            }
        }

        /// <summary>
        /// Stored without any comparison or notification, so listeners bound through
        /// property-changed events will not see a new set of conditions. The stored collection is
        /// the caller's instance.
        /// </summary>
        [DataMember]
        public IBMMQueueThresholdConditions thresholdConditions
        {
            get
            {
                return this.thresholdConditionsField;
            }
            set
            {
                this.thresholdConditionsField = value;

            }
        }

        [DataMember]
        public bool isOrphaned
        {
            get
            {
                return this.isOrphanedField;
            }
            set
            {
                if (this.isOrphanedField.Equals(value) != true)
                {
                    this.isOrphanedField = value;
                    this.RaisePropertyChanged("isOrphaned");
                }
            }
        }

        [DataMember]
        public string monitorErrorDetails
        {
            get
            {
                return this.monitorErrorDetailsField;
            }
            set
            {
                this.monitorErrorDetailsField = value;
            }
        }

        /// <summary>
        /// With EmitDefaultValue = false, the enum's zero value is not written at all. A reader
        /// that finds no element gets that same zero value back, so "not sent" and "zero" look
        /// identical after a round trip.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public MonitorStatus lastRunState
        {
            get
            {
                return this.lastRunStateField;
            }
            set
            {
                if (this.lastRunStateField.Equals(value) != true)
                {
                    this.lastRunStateField = value;
                    this.RaisePropertyChanged("lastRunState");
                }
            }
        }

        /// <summary>
        /// As with lastRunState, DateTime.MinValue is left out when serializing, whereas lastRun
        /// above is always written.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public DateTime lastRunTime
        {
            get
            {
                return this.lastRunTimeField;
            }
            set
            {
                if (this.lastRunTimeField.Equals(value) != true)
                {
                    this.lastRunTimeField = value;
                    this.RaisePropertyChanged("lastRunTime");
                }
            }
        }

        /// <summary>
        /// Optional on input, so a payload with no "issue" element leaves this null rather than an
        /// empty list.
        /// </summary>
        [DataMember(Name = "issue", IsRequired = false)]
        public List<Issue> issue
        {
            get
            {
                return this.issueField;
            }
            set
            {
                this.issueField = value;
            }
        }
    }
}
