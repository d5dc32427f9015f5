/*
 * Holds one queue's identity, connection details, status, size, per-kind message counts and two
 * suffix values as a data contract, and tells subscribers when any of them is edited. Each public
 * property wraps a private field. Its setter compares the new value with the stored one and
 * returns early when they are equal. Otherwise it stores the value and then calls
 * RaisePropertyChanged with the property's own name. The class performs no calculations, so the
 * counts and size are only what a caller assigns.
 */
using Microsoft.ServiceBus.Messaging;
using System.Runtime.Serialization;


namespace SELVETRO.Plugin.Queues.ServiceBus.Common.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Queues/ServiceBusQueue/1.0")]
    public class ServiceBusQueue : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Each backing field is written only by its matching setter here, so a direct field write
        /// inside the class would skip the change notification.
        /// </summary>
        private System.Guid idField;
        private string nameField;
        private string connectionStringField;
        private string namespaceField;
        private EntityStatus statusField;
        /// <summary>
        /// Size and all counts are doubles compared with double.Equals, which treats NaN as equal
        /// to NaN, so assigning NaN twice raises the event only the first time.
        /// </summary>
        private double sizeField;
        private double messageCountField;
        private double activeMessageCountField;
        private double scheduledMessageCountField;
        private double deadLetterMessageCountField;
        private double transferMessageCountField;

        private double transferDeadLetterMessageCountField;
        /// <summary>
        /// The suffix values are stored independently of size; setting one neither rescales nor
        /// checks the other.
        /// </summary>
        private QueueSizeSuffix sizeSuffixField;
        private QueueTimeSuffix timeSuffixField;

        /// <summary>
        /// IsRequired makes deserialization fail when the incoming data has no id element;
        /// Guid.Equals compares by value, so assigning an equal Guid raises nothing.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public System.Guid id
        {
            get { return idField; }
            set
            {
                if ((idField.Equals(value) == false))
                {
                    idField = value;
                    // Raised after the assignment, so a handler that reads id already sees the new
                    // value.
                    this.RaisePropertyChanged("id");
                }
            }
        }

        [DataMember()]
        public string name
        {
            get { return nameField; }
            set
            {
                // Strings are compared by reference, not by content: a different instance holding
                // the same text counts as a change and raises the event, while assigning null over
                // null does not.
                if (!object.ReferenceEquals(nameField, value))
                {
                    nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        [DataMember()]
        public string connectionString
        {
            get { return connectionStringField; }
            set
            {
                // Same reference comparison as name, so an equal connection string in a new
                // instance still raises connectionString.
                if ((object.ReferenceEquals(connectionStringField, value) != true))
                {
                    connectionStringField = value;
                    this.RaisePropertyChanged("connectionString");
                }
            }
        }
        [DataMember()]
        public string namespaceName
        {
            get { return namespaceField; }
            set
            {
                if ((object.ReferenceEquals(namespaceField, value) != true))
                {
                    namespaceField = value;
                    this.RaisePropertyChanged("namespaceName");
                }
            }
        }
        [DataMember()]
        public EntityStatus status
        {
            get { return statusField; }
            set
            {
                // Enum Equals compares underlying values, so assigning the current status again is
                // silent.
                if ((this.statusField.Equals(value) != true))
                {
                    statusField = value;
                    this.RaisePropertyChanged("status");
                }
            }
        }

        [DataMember()]
        public double size
        {
            get { return sizeField; }
            set
            {
                // Example: size 0 set to 12.5 stores 12.5 and raises "size"; setting 12.5 again
                // returns without raising.
                if ((this.sizeField.Equals(value) != true))
                {
                    this.sizeField = value;
                    this.RaisePropertyChanged("size");
                }
            }
        }

        [DataMember()]
        public double messageCount
        {
            get { return messageCountField; }
            set
            {
                if ((this.messageCountField.Equals(value) != true))
                {
                    this.messageCountField = value;
                    // The literal passed is the public property name that subscribers receive, not
                    // the field name, so renaming the property means changing this string too.
                    this.RaisePropertyChanged("messageCount");
                }
            }
        }

        [DataMember()]
        public double activeMessages
        {
            get { return activeMessageCountField; }
            set
            {
                if ((this.activeMessageCountField.Equals(value) != true))
                {
                    this.activeMessageCountField = value;
                    // The event name is activeMessages, matching the property rather than the
                    // activeMessageCountField behind it.
                    this.RaisePropertyChanged("activeMessages");
                }
            }
        }

        [DataMember()]
        public double scheduledMessages
        {
            get { return scheduledMessageCountField; }
            set
            {
                if ((this.scheduledMessageCountField.Equals(value) != true))
                {
                    this.scheduledMessageCountField = value;
                    this.RaisePropertyChanged("scheduledMessages");
                }
            }
        }

        [DataMember()]
        public double deadLetterMessages
        {
            get { return deadLetterMessageCountField; }
            set
            {
                if ((this.deadLetterMessageCountField.Equals(value) != true))
                {
                    this.deadLetterMessageCountField = value;
                    this.RaisePropertyChanged("deadLetterMessages");
                }
            }
        }

        [DataMember()]
        public double transferMessages
        {
            get { return transferMessageCountField; }
            set
            {
                if ((this.transferMessageCountField.Equals(value) != true))
                {
                    this.transferMessageCountField = value;
                    this.RaisePropertyChanged("transferMessages");
                }
            }
        }

        [DataMember()]
        public double transferDeadLetterMessages
        {
            get { return transferDeadLetterMessageCountField; }
            set
            {
                if ((this.transferDeadLetterMessageCountField.Equals(value) != true))
                {
                    this.transferDeadLetterMessageCountField = value;
                    this.RaisePropertyChanged("transferDeadLetterMessages");
                }
            }
        }

        [DataMember()]
        public QueueSizeSuffix sizeSuffix
        {
            get { return sizeSuffixField; }
            set
            {
                if ((this.sizeSuffixField.Equals(value) != true))
                {
                    this.sizeSuffixField = value;
                    this.RaisePropertyChanged("sizeSuffix");
                }
            }
        }

        [DataMember()]
        public QueueTimeSuffix timeSuffix
        {
            get { return timeSuffixField; }
            set
            {
                if ((this.timeSuffixField.Equals(value) != true))
                {
                    this.timeSuffixField = value;
                    this.RaisePropertyChanged("timeSuffix");
                }
            }
        }
        /// <summary>
        /// Null until a handler subscribes; every setter reaches it through RaisePropertyChanged.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected, so a derived class can raise notifications for its own properties.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler unsubscribing on another
            // thread between the null check and the call cannot leave a null delegate to invoke.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
