/*
 * Holds one SQL Server Agent job as read from the server, both as a data contract for
 * serialization and as an INotifyPropertyChanged source for binding. Each setter stores the value
 * and raises PropertyChanged with the property name only when the new value differs from the
 * stored one, by reference for strings and by Equals otherwise. Derived types such as
 * MonitoringSqlJob reuse the same raise helper.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.SqlJobs.Common.EntityObjects
{   
    [DataContract(Name="SqlJob", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/SqlJob")]
    [KnownType(typeof(MonitoringSqlJob))]
    public class SqlJob : INotifyPropertyChanged
    {
        private string nameField;
        /// <summary>
        /// Members without Order come first in alphabetical order, so the element order is name and
        /// owner, then description through isOrphaned by Order. Because name is required and its
        /// default is not emitted, a null name cannot be serialized and a missing name element
        /// fails deserialization; owner and description follow the same rule.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get { return nameField; }
            set
            {
                if (!System.Object.ReferenceEquals(nameField, value))
                {
                    nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        private string ownerField;
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string owner
        {
            get { return ownerField; }
            set
            {
                if (!System.Object.ReferenceEquals(ownerField, value))
                {
                    ownerField = value;
                    this.RaisePropertyChanged("owner");
                }
            }
        }

        private string descriptionField;
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string description
        {
            get { return descriptionField; }
            set
            {
                if (!System.Object.ReferenceEquals(descriptionField, value))
                {
                    descriptionField = value;
                    this.RaisePropertyChanged("description");
                }
            }
        }

        private bool enabledField;
        /// <summary>
        /// EmitDefaultValue is left at true, so a false value is still written as an element.
        /// </summary>
        [DataMember(IsRequired = true, Order = 3)]
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if ((enabledField.Equals((bool)value) != true))
                {
                    enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }
        
        private SqlJobLastRunOutcome lastRunOutcomeField;
        [DataMember(IsRequired = true, Order = 4)]
        public SqlJobLastRunOutcome lastRunOutcome
        {
            get { return lastRunOutcomeField; }
            set
            {
                if ((lastRunOutcomeField.Equals((object)value) != true))
                {
                    lastRunOutcomeField = value;
                    this.RaisePropertyChanged("lastRunOutcome");
                }
            }
        }

        private string lastDurationField;
        /// <summary>
        /// Optional and left out of the output when null; Helper.GetSqlJobs never sets it.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string lastDuration
        {
            get { return lastDurationField; }
            set
            {
                if (!System.Object.ReferenceEquals(lastDurationField, value))
                {
                    lastDurationField = value;
                    this.RaisePropertyChanged("lastDuration");
                }
            }
        }

        private bool isOrphanedField;
        [DataMember(IsRequired = false, Order = 6)]
        public bool isOrphaned
        {
            get { return isOrphanedField; }
            set
            {
                if ((isOrphanedField.Equals((bool)value) != true))
                {
                    isOrphanedField = value;
                    this.RaisePropertyChanged("isOrphaned");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first, so a handler removed on another thread between
        /// the null check and the call cannot cause a null invocation.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }    
}
