/*
 * Defines one process monitoring setting as a data contract with change notification, plus a list
 * type that serializes each entry under a fixed item element name. Every setter except
 * monitoringType compares the new value with the stored one and raises PropertyChanged only when
 * they differ, so assigning the same value again is silent. No member sets Order, so the
 * serializer writes them alphabetically: businessDayEnd, businessDayStart, csvMonitoringDays,
 * minimumInstCount, monitoringType, name. The contract namespace keeps this type apart from the
 * same-named type under SendPorts.
 */
namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    [CollectionDataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/ReceiveLocations/1.0", Name = "ProcessMonitorConfigCollection", ItemName = "processMonCollection")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
    public class ProcessMonitorConfigCollection : List<ProcessMonitorConfig>
    {
    }

    [DataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/ReceiveLocations/1.0", Name = "ProcessMonitorConfig")]
    public class ProcessMonitorConfig : INotifyPropertyChanged
    {
        private string nameField;
        /// <summary>
        /// Required and not emitted at default, so a null name makes serialization fail, and a
        /// document without it fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string built
                // elsewhere raises nothing.
                if ((this.nameField != value))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        private int minimumInstCountField;
        [DataMember]
        public int minimumInstCount
        {
            get
            {
                return this.minimumInstCountField;
            }
            set
            {
                if ((this.minimumInstCountField.Equals(value) != true))
                {
                    this.minimumInstCountField = value;
                    this.RaisePropertyChanged("minimumInstCount");
                }
            }
        }

        private int businessDayStartField;
        [DataMember]
        public int businessDayStart
        {
            get
            {
                return this.businessDayStartField;
            }
            set
            {
                if ((this.businessDayStartField.Equals(value) != true))
                {
                    this.businessDayStartField = value;
                    this.RaisePropertyChanged("businessDayStart");
                }
            }
        }

        private int businessDayEndField;
        [DataMember]
        public int businessDayEnd
        {
            get
            {
                return this.businessDayEndField;
            }
            set
            {
                if ((this.businessDayEndField.Equals(value) != true))
                {
                    this.businessDayEndField = value;
                    this.RaisePropertyChanged("businessDayEnd");
                }
            }
        }

        private string csvMonitoringDaysField;
        /// <summary>
        /// Same rules as name: a null value cannot be serialized and the element must be present on
        /// read; the setter stores the string as given without parsing it.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string csvMonitoringDays
        {
            get
            {
                return this.csvMonitoringDaysField;
            }
            set
            {
                if ((this.csvMonitoringDaysField != value))
                {
                    this.csvMonitoringDaysField = value;
                    this.RaisePropertyChanged("csvMonitoringDays");
                }
            }
        }

        private ProcessMonitoringType monitoringTypeField;
        [DataMember]
        public ProcessMonitoringType monitoringType
        {
            get
            {
                return monitoringTypeField;
            }
            // Unlike the other setters, this one raises PropertyChanged on every assignment, even
            // when the value is unchanged.
            set
            {
                monitoringTypeField = value;
                RaisePropertyChanged("monitoringType");
            }
        }
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the event delegate to a local before the null check, so a subscriber removed
        /// between the check and the call cannot cause a null invocation.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler eh = PropertyChanged;
            if ((eh != null))
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
