/*
 * Holds a snapshot of one message queue as a serializable data contract: an id, a name, a path and
 * its format, counts of active, dead-letter and journal messages, a size stored next to a size
 * suffix, and message age values stored next to a time suffix. Nothing here computes or checks
 * these values. Every setter compares the incoming value with the stored one and, when its guard
 * finds a change, stores the value and then calls RaisePropertyChanged with the property's own
 * name. RaisePropertyChanged hands that name to any PropertyChanged subscribers.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.Queues.MSMQ.Common.EntityObjects
{
    /// <summary>
    /// The contract name and namespace identify this type on the wire, so changing either breaks
    /// exchange with peers that still use the old contract. Only members marked DataMember are
    /// serialized, so the private fields below travel only through their properties.
    /// </summary>
    [DataContract(Name = "MSMQueue", Namespace = "http://www.contoso.example/schemas/plugin/Queues/MSMQ/1.0")]
    public class MSMQueue : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields are read and written only through the matching properties in this class;
        /// assigning a field directly would skip the change notification.
        /// </summary>
        Guid idField;
        string nameField;
        string queuePathField;
        MSMQueueType pathFormatField;
        int activeMessagesField;
        int deadLetterField;
        int journalMessagesField;
        Double sizeField;
        MSMQueueSizeSuffix sizeSuffixField;
        /// <summary>
        /// Despite its name this field holds a TimeSpan, which is a duration and not a point in
        /// time.
        /// </summary>
        TimeSpan messageCreatedDateTimeField;
        /// <summary>
        /// Typed dynamic, so any value may be stored here. To the serializer it is an object
        /// member, so the concrete type placed here must be one the serializer can handle.
        /// </summary>
        dynamic messageAgeField;
        MSMQueueTimeSuffix timeSuffixField;

        /// <summary>
        /// With IsRequired and EmitDefaultValue false, the serializer demands an id element when
        /// reading and refuses to write Guid.Empty. For example, serializing a new MSMQueue whose
        /// id was never set throws.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public Guid id
        {
            get
            {
                return this.idField;
            }
            set
            {
                // Guid comparison is by value, so assigning the same id again raises no event.
                if ((this.idField.Equals(value) != true))
                {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

        [DataMember]
        public String name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                // Strings are compared by reference, not by text. A different string instance with
                // the same text still counts as a change and raises the event, while assigning
                // null over null does not.
                if ((object.ReferenceEquals(this.nameField, value) != true))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        [DataMember]
        public String queuePath
        {
            get
            {
                return this.queuePathField;
            }
            set
            {
                if ((object.ReferenceEquals(this.queuePathField, value) != true))
                {
                    this.queuePathField = value;
                    this.RaisePropertyChanged("queuePath");
                }
            }
        }

        [DataMember]
        public MSMQueueType pathFormat
        {
            get
            {
                return this.pathFormatField;
            }
            set
            {
                if ((object.ReferenceEquals(this.pathFormatField, value) != true))
                {
                    this.pathFormatField = value;
                    this.RaisePropertyChanged("pathFormat");
                }
            }
        }

        [DataMember]
        public int activeMessages
        {
            get
            {
                return this.activeMessagesField;
            }
            set
            {
                if ((object.ReferenceEquals(this.activeMessagesField, value) != true))
                {
                    this.activeMessagesField = value;
                    this.RaisePropertyChanged("activeMessages");
                }
            }
        }

        [DataMember]
        public int deadLetters
        {
            get
            {
                return this.deadLetterField;
            }
            set
            {
                if ((object.ReferenceEquals(this.deadLetterField, value) != true))
                {
                    this.deadLetterField = value;
                    // The notification carries the property name deadLetters, not the field's name
                    // deadLetterField; bindings match on the property name.
                    this.RaisePropertyChanged("deadLetters");
                }
            }
        }

        [DataMember]
        public int journalMessages
        {
            get
            {
                return this.journalMessagesField;
            }
            set
            {
                if ((object.ReferenceEquals(this.journalMessagesField, value) != true))
                {
                    this.journalMessagesField = value;
                    this.RaisePropertyChanged("journalMessages");
                }
            }
        }

        [DataMember]
        public Double size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.sizeField, value) != true))
                {
                    this.sizeField = value;
                    this.RaisePropertyChanged("size");
                }
            }
        }

        [DataMember]
        public MSMQueueSizeSuffix sizeSuffix
        {
            get
            {
                return this.sizeSuffixField;
            }
            set
            {
                if ((object.ReferenceEquals(this.sizeSuffixField, value) != true))
                {
                    this.sizeSuffixField = value;
                    this.RaisePropertyChanged("sizeSuffix");
                }
            }
        }

        [DataMember]
        public dynamic messageAge
        {
            get
            {
                return this.messageAgeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.messageAgeField, value) != true))
                {
                    this.messageAgeField = value;
                    this.RaisePropertyChanged("messageAge");
                }
            }
        }

        [DataMember]
        public TimeSpan messageCreatedDateTime
        {
            get
            {
                return this.messageCreatedDateTimeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.messageCreatedDateTimeField, value) != true))
                {
                    this.messageCreatedDateTimeField = value;
                    this.RaisePropertyChanged("messageCreatedDateTime");
                }
            }
        }

        [DataMember]
        public MSMQueueTimeSuffix timeSuffix
        {
            get
            {
                return this.timeSuffixField;
            }
            set
            {
                // Enum values are compared by value through Equals, so assigning the current
                // suffix again raises nothing.
                if ((this.timeSuffixField.Equals(value) != true))
                {
                    this.timeSuffixField = value;
                    this.RaisePropertyChanged("timeSuffix");
                }
            }
        }

        /// <summary>
        /// Raised after a setter accepts a change. Handlers run synchronously on the thread that
        /// called the setter, before the setter returns.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler list is copied to a local first. This way a subscriber detaching on
            // another thread between the null check and the call cannot turn the call into a null
            // dereference.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            // With no subscribers the method does nothing.
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
