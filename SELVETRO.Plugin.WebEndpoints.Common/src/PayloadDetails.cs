/*
 * Stores six request settings as a data contract: two flags, an integer method code, the payload
 * text, and the accept and content type strings. DataContractSerializer writes them in the
 * sequence given by their Order values. Each setter stores its value and passes a name to
 * RaisePropertyChanged, which notifies any PropertyChanged subscribers.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    using System.Runtime.Serialization;
    using System.ComponentModel;

    [DataContract(Name = "PayloadDetails", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class PayloadDetails : INotifyPropertyChanged
    {
        private bool enabledField;

        private bool addContentLengthField;

        private int submissionMethodField;

        private string payloadField;

        private string acceptField;

        private string contentTypeField;

        /// <summary>
        /// All six members are optional with EmitDefaultValue true. Every one is written even when
        /// it is null, false or 0. A missing element on read leaves that field at its default.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 1)]
        public bool enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                if ((object)this.enabledField != (object)value)
                {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 2)]
        public bool addContentLength
        {
            get
            {
                return this.addContentLengthField;
            }
            set
            {
                if ((object)this.addContentLengthField != (object)value)
                {
                    this.addContentLengthField = value;
                    this.RaisePropertyChanged("addContent");
                }
            }
        }

        /// <summary>
        /// submissionMethod is an unvalidated integer code. This class attaches no meaning to its
        /// values, so any int round-trips unchanged.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 3)]
        public int submissionMethod
        {
            get
            {
                return this.submissionMethodField;
            }
            set
            {
                if ((object)this.submissionMethodField != (object)value)
                {
                    this.submissionMethodField = value;
                    this.RaisePropertyChanged("submissionMethod");
                }
            }
        }

        /// <summary>
        /// The serializer writes payload as the text of one element and escapes characters such as
        /// less-than and ampersand. Markup or JSON held here is therefore kept as text, not as
        /// child elements.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 4)]
        public string payload
        {
            get
            {
                return this.payloadField;
            }
            set
            {
                // Strings are compared by reference. An equal but separate string instance still
                // counts as a change and raises the event.
                if ((object)this.payloadField != (object)value)
                {
                    this.payloadField = value;
                    this.RaisePropertyChanged("payload");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 5)]
        public string accept
        {
            get
            {
                return this.acceptField;
            }
            set
            {
                if ((object)this.acceptField != (object)value)
                {
                    this.acceptField = value;
                    this.RaisePropertyChanged("accept");
                }
            }
        }

        /// <summary>
        /// contentType and accept are free strings with no format check. Null is written as a nil
        /// element because EmitDefaultValue is true.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 6)]
        public string contentType
        {
            get
            {
                return this.contentTypeField;
            }
            set
            {
                if ((object)this.contentTypeField != (object)value)
                {
                    this.contentTypeField = value;
                    this.RaisePropertyChanged("contentType");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy of the handler prevents a call through null if the last subscriber
        /// detaches between the test and the call. With no subscribers the method does nothing.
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
