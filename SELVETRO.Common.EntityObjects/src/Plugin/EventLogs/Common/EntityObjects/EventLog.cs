/*
 * Defines the data contracts behind event-log alert configuration: EventLogAlertUI bundles the
 * list of logs, each with its selectable sources, together with the list of alert definitions.
 * Each EventLogAlert carries its filters as comma-separated strings, three count thresholds, a
 * minute window and a violation state. EventSource pairs a source name with a selected flag. Every
 * class implements INotifyPropertyChanged the same way: a setter stores the value and calls
 * RaisePropertyChanged only when the new value differs from the old one. Reference-typed members
 * are compared by identity and value-typed ones with Equals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.EventLogs.Common.EntityObjects
{
    /// <summary>
    /// The root object pairs the available logs with the alert definitions; because of
    /// EmitDefaultValue = false, a null list is left out of the serialized output.
    /// </summary>
    [DataContract(Name = "EventLogAlertUI", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/EventLog")]
    public class EventLogAlertUI : INotifyPropertyChanged
    {

        private EventLogs eventLogsField;

        private EventLogAlerts eventLogAlertsField;

        [DataMemberAttribute(EmitDefaultValue = false)]
        public EventLogs eventLogs
        {
            get
            {
                return this.eventLogsField;
            }
            set
            {
                // Casting both sides to object forces a reference comparison. Replacing the list
                // with a new instance raises eventLogs even if it holds the same items, while
                // adding items to the existing list raises nothing.
                if ((object)(this.eventLogsField) != (object)(value))
                {
                    this.eventLogsField = value;
                    this.RaisePropertyChanged("eventLogs");
                }
            }
        }

        /// <summary>
        /// Order = 1 places this element after eventLogs, which has no Order set and so is written
        /// first.
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public EventLogAlerts eventLogAlerts
        {
            get
            {
                return this.eventLogAlertsField;
            }
            set
            {
                if ((object)(this.eventLogAlertsField) != (object)(value))
                {
                    this.eventLogAlertsField = value;
                    this.RaisePropertyChanged("eventLogAlerts");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first so that a subscriber removed on another thread
        /// between the null check and the call cannot make the invocation hit null.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name = "EventLog", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/EventLog")]
    public class EventLog : INotifyPropertyChanged
    {

        private string logNameField;

        private EventSources sourcesField;

        /// <summary>
        /// This member is required but its default is not emitted, so serializing an EventLog whose
        /// logName is null throws instead of writing an incomplete element; the same applies to
        /// sources.
        /// </summary>
        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string logName
        {
            get
            {
                return this.logNameField;
            }
            set
            {
                // For strings this is an identity check, so an equal but separately built string
                // still counts as a change and raises logName.
                if ((object)(this.logNameField) != (object)(value))
                {
                    this.logNameField = value;
                    this.RaisePropertyChanged("logName");
                }
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public EventSources sources
        {
            get
            {
                return this.sourcesField;
            }
            set
            {
                if ((object)(this.sourcesField) != (object)(value))
                {
                    this.sourcesField = value;
                    this.RaisePropertyChanged("sources");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Each EventLog is written as an element named eventLog inside an EventLogs container.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/EventLog", ItemName = "eventLog", Name = "EventLogs")]
    public class EventLogs : List<EventLog>
    {
    }
    [DataContract(Name = "EventSource", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/EventLog")]
    public class EventSource : INotifyPropertyChanged
    {

        private string sourceNameField;

        private bool selectedField;

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string sourceName
        {
            get
            {
                return this.sourceNameField;
            }
            set
            {
                if ((object)(this.sourceNameField) != (object)(value))
                {
                    this.sourceNameField = value;
                    this.RaisePropertyChanged("sourceName");
                }
            }
        }

        /// <summary>
        /// EmitDefaultValue is not set to false here, so false is written out explicitly and the
        /// required element is present whether or not the source is selected.
        /// </summary>
        [DataMemberAttribute(IsRequired = true, Order = 1)]
        public bool selected
        {
            get
            {
                return this.selectedField;
            }
            set
            {
                if ((this.selectedField.Equals(value) != true))
                {
                    this.selectedField = value;
                    this.RaisePropertyChanged("selected");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// ItemName = "sources" gives every EventSource element in the collection the name sources,
    /// matching the member name used on EventLog.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/EventLog", ItemName = "sources", Name = "EventSources")]
    public class EventSources : List<EventSource>
    {
    }



    /// <summary>
    /// One alert definition. The filter members hold raw comma-separated text that this class
    /// neither splits nor checks.
    /// </summary>
    [DataContract(Name = "EventLogAlert", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/EventLog")]
    public class EventLogAlert : INotifyPropertyChanged
    {

        private System.Guid idField;

        private string alertNameField;

        private string logNameField;

        private string SourcesCommaSeparatedField;

        private string eventIdsCommaSeparatedField;

        private string textCommaSeparatedField;

        private int errorThresholdErrorCountField;

        private int errorThresholdWarningCountField;

        private int errorThresholdInformationCountField;

        private int lastNMinutesField;

        private ThresholdViolatedState isThresholdViolatedField;

        /// <summary>
        /// With IsRequired = true and EmitDefaultValue = false, an alert whose id is still
        /// Guid.Empty cannot be serialized. The serializer throws rather than omit a required
        /// member, so an id must be assigned first.
        /// </summary>
        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public System.Guid id
        {
            get
            {
                return this.idField;
            }
            set
            {
                if ((this.idField.Equals(value) != true))
                {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string alertName
        {
            get
            {
                return this.alertNameField;
            }
            set
            {
                if ((object)(this.alertNameField) != (object)(value))
                {
                    this.alertNameField = value;
                    this.RaisePropertyChanged("alertName");
                }
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string logName
        {
            get
            {
                return this.logNameField;
            }
            set
            {
                if ((object)(this.logNameField) != (object)(value))
                {
                    this.logNameField = value;
                    this.RaisePropertyChanged("logName");
                }
            }
        }

        /// <summary>
        /// Members without an Order value are written first in alphabetical order (alertName, id,
        /// logName). Ordered members follow by Order value, here 1 through 6 and then 10 and 11;
        /// the gap in the numbers does not change the sequence.
        /// </summary>
        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public string SourcesCommaSeparated
        {
            get
            {
                return this.SourcesCommaSeparatedField;
            }
            set
            {
                if ((object)(this.SourcesCommaSeparatedField) != (object)(value))
                {
                    this.SourcesCommaSeparatedField = value;
                    this.RaisePropertyChanged("SourcesCommaSeparated");
                }
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string eventIdsCommaSeparated
        {
            get
            {
                return this.eventIdsCommaSeparatedField;
            }
            set
            {
                if ((object)(this.eventIdsCommaSeparatedField) != (object)(value))
                {
                    this.eventIdsCommaSeparatedField = value;
                    this.RaisePropertyChanged("eventIdsCommaSeparated");
                }
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public string textCommaSeparated
        {
            get
            {
                return this.textCommaSeparatedField;
            }
            set
            {
                if ((object)(this.textCommaSeparatedField) != (object)(value))
                {
                    this.textCommaSeparatedField = value;
                    this.RaisePropertyChanged("textCommaSeparated");
                }
            }
        }

        /// <summary>
        /// None of the three count members sets EmitDefaultValue = false, so a value of 0 is still
        /// written and the required element is present.
        /// </summary>
        [DataMemberAttribute(IsRequired = true, Order = 4)]
        public int errorThresholdErrorCount
        {
            get
            {
                return this.errorThresholdErrorCountField;
            }
            set
            {
                if ((this.errorThresholdErrorCountField.Equals(value) != true))
                {
                    this.errorThresholdErrorCountField = value;
                    this.RaisePropertyChanged("errorThresholdErrorCount");
                }
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 5)]
        public int errorThresholdWarningCount
        {
            get
            {
                return this.errorThresholdWarningCountField;
            }
            set
            {
                if ((this.errorThresholdWarningCountField.Equals(value) != true))
                {
                    this.errorThresholdWarningCountField = value;
                    this.RaisePropertyChanged("errorThresholdWarningCount");
                }
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 6)]
        public int errorThresholdInformationCount
        {
            get
            {
                return this.errorThresholdInformationCountField;
            }
            set
            {
                if ((this.errorThresholdInformationCountField.Equals(value) != true))
                {
                    this.errorThresholdInformationCountField = value;
                    this.RaisePropertyChanged("errorThresholdInformationCount");
                }
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 10)]
        public int lastNMinutes
        {
            get
            {
                return this.lastNMinutesField;
            }
            set
            {
                if ((this.lastNMinutesField.Equals(value) != true))
                {
                    this.lastNMinutesField = value;
                    this.RaisePropertyChanged("lastNMinutes");
                }
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 11)]
        public ThresholdViolatedState isThresholdViolated
        {
            get
            {
                return this.isThresholdViolatedField;
            }
            set
            {
                // The value is boxed to object before Equals is called, so the comparison uses the
                // object overload of the type's Equals.
                if ((this.isThresholdViolatedField.Equals((object)value) != true))
                {
                    this.isThresholdViolatedField = value;
                    this.RaisePropertyChanged("isThresholdViolated");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Each alert element in this list is named eventLogAlerts.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/EventLog", ItemName = "eventLogAlerts", Name = "EventLogAlerts")]
    public class EventLogAlerts : List<EventLogAlert>
    {
    }
}
