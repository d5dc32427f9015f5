/*
 * Groups a format string with five alert objects (status code, keyword, XML, JSON and response
 * time) into one serializable contract. Each alert element is written only when that alert is set.
 * Every property assignment that sees a different reference stores the value and passes the
 * property's name to RaisePropertyChanged, which notifies PropertyChanged subscribers.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    using System.Runtime.Serialization;
    using System.ComponentModel;

    [DataContract(Name = "ResponseDetails", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class ResponseDetails : INotifyPropertyChanged
    {
        private string formatField;

        private StatusCodeAlert statusCodeAlertField;

        private KeywordAlert keywordAlertField;

        private XmlAlert xmlAlertField;

        private JsonAlert jsonAlertField;

        private ResponseTimeAlert responseTimeAlertField;


        /// <summary>
        /// format is a free string that is not checked against any list. With EmitDefaultValue
        /// true, a null format is still written as a nil element.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 1)]
        public string format
        {
            get
            {
                return this.formatField;
            }
            set
            {
                if ((object)this.formatField != (object)value)
                {
                    this.formatField = value;
                    this.RaisePropertyChanged("format");
                }
            }
        }

        /// <summary>
        /// The five alert members use EmitDefaultValue false, so a null alert leaves no element,
        /// and an absent element reads back as null. Each alert must be null-checked on its own.
        /// For example, an instance with only keywordAlert set is written as a format element
        /// followed by a single keywordAlert element.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 2)]
        public StatusCodeAlert statusCodeAlert
        {
            get
            {
                return this.statusCodeAlertField;
            }
            set
            {
                // Only replacing the alert with a different object raises the event. Changing a
                // property inside the current alert raises nothing on this instance.
                if ((object)this.statusCodeAlertField != (object)value)
                {
                    this.statusCodeAlertField = value;
                    this.RaisePropertyChanged("statusCodeAlert");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 3)]
        public KeywordAlert keywordAlert
        {
            get
            {
                return this.keywordAlertField;
            }
            set
            {
                if ((object)this.keywordAlertField != (object)value)
                {
                    this.keywordAlertField = value;
                    this.RaisePropertyChanged("keywordAlert");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 4)]
        public XmlAlert xmlAlert
        {
            get
            {
                return this.xmlAlertField;
            }
            set
            {
                if ((object)this.xmlAlertField != (object)value)
                {
                    this.xmlAlertField = value;
                    this.RaisePropertyChanged("xmlAlert");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 5)]
        public JsonAlert jsonAlert
        {
            get
            {
                return this.jsonAlertField;
            }
            set
            {
                if ((object)this.jsonAlertField != (object)value)
                {
                    this.jsonAlertField = value;
                    this.RaisePropertyChanged("jsonAlert");
                }
            }
        }

        /// <summary>
        /// responseTimeAlert follows the same rule: it is omitted when null and left null when
        /// missing on read.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 6)]
        public ResponseTimeAlert responseTimeAlert
        {
            get
            {
                return this.responseTimeAlertField;
            }
            set
            {
                if ((object)this.responseTimeAlertField != (object)value)
                {
                    this.responseTimeAlertField = value;
                    this.RaisePropertyChanged("responseTimeAlert");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the handler to a local guards against a subscriber detaching between the null
        /// test and the call. With none attached, nothing happens.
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
