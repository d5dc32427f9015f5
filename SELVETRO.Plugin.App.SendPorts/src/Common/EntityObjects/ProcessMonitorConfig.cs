/*
 * Holds one serializable process-monitoring rule made of a name, a day list and numeric
 * thresholds, and reports edits through INotifyPropertyChanged. Each setter stores the value and
 * calls RaisePropertyChanged with the property's own name, so a bound view refreshes only the
 * member that moved. String members are compared by reference and numeric members by value before
 * the event is raised. No setter checks ranges or format, so values arrive from the serializer or
 * the caller unchanged.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    [DataContract(Name = "ProcessMonitorConfig", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0")]
    public class ProcessMonitorConfig : INotifyPropertyChanged
    {
        private string nameField;
        private string csvMonitoringDaysField;
        private int minimumInstCountField;
        private int businessDayStartField;
        private int businessDayEndField;
        private ProcessMonitoringType monitoringTypeField;

        /// <summary>
        /// IsRequired together with EmitDefaultValue=false means the serializer rejects a null name
        /// when writing, and rejects input that lacks the member when reading.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get { return this.nameField; }
            // ReferenceEquals makes a different string instance with the same text count as a
            // change, so assigning an equal but separately built string still raises the event.
            set
            {
                if ((object.ReferenceEquals(this.nameField, value) != true))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged(nameof(this.name));
                }
            }
        }

        [DataMember]
        public int minimumInstCount
        {
            get { return this.minimumInstCountField; }
            set
            {
                // Value comparison: setting 5 when the field already holds 5 raises nothing.
                if ((this.minimumInstCountField.Equals(value) != true))
                {
                    this.minimumInstCountField = value;
                    this.RaisePropertyChanged(nameof(this.minimumInstCount));
                }
            }
        }

        [DataMember]
        public int businessDayStart
        {
            get { return this.businessDayStartField; }
            set
            {
                if ((this.businessDayStartField.Equals(value) != true))
                {
                    this.businessDayStartField = value;
                    this.RaisePropertyChanged(nameof(this.businessDayStart));
                }
            }
        }

        /// <summary>
        /// businessDayStart and businessDayEnd are stored independently, and neither setter
        /// compares one against the other.
        /// </summary>
        [DataMember]
        public int businessDayEnd
        {
            get { return this.businessDayEndField; }
            set
            {
                if ((this.businessDayEndField.Equals(value) != true))
                {
                    this.businessDayEndField = value;
                    this.RaisePropertyChanged(nameof(this.businessDayEnd));
                }
            }
        }

        /// <summary>
        /// Kept as a single comma-separated string, so the serializer never splits it into separate
        /// days.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string csvMonitoringDays
        {
            get { return this.csvMonitoringDaysField; }
            set
            {
                if ((object.ReferenceEquals(this.csvMonitoringDaysField, value) != true))
                {
                    this.csvMonitoringDaysField = value;
                    this.RaisePropertyChanged(nameof(this.csvMonitoringDays));
                }
            }
        }


        [DataMember]
        public ProcessMonitoringType monitoringType
        {
            get { return this.monitoringTypeField; }
            // Unlike the other setters, this one raises PropertyChanged on every assignment,
            // including one that repeats the current value.
            set
            {
                this.monitoringTypeField = value;
                this.RaisePropertyChanged(nameof(this.monitoringType));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the handler to a local first, so a subscriber removed between the null check and
        /// the call cannot make the invocation hit null.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
