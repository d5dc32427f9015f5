/*
 * Groups the response checks for a web endpoint: a format string plus optional status code,
 * keyword, XML, JSON and response time alert objects. The format is always written, while each
 * alert is written only when set, so a response with a single check carries just that one alert
 * element. Setters compare by reference and raise PropertyChanged only when a different instance
 * is stored.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;

    [DataContractAttribute(Name = "ResponseDetails", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class ResponseDetails : object, System.ComponentModel.INotifyPropertyChanged
    {
        private string formatField;

        private StatusCodeAlert statusCodeAlertField;

        private KeywordAlert keywordAlertField;

        private XmlAlert xmlAlertField;

        private JsonAlert jsonAlertField;

        private ResponseTimeAlert responseTimeAlertField;

        /// <summary>
        /// EmitDefaultValue=true here means a null format still produces a nil element, unlike the
        /// alert members below.
        /// </summary>
        [DataMemberAttribute(IsRequired =false, EmitDefaultValue =true, Order =1)]
        public string format {
            get {
                return this.formatField;
            }
            set {
                if ((object.ReferenceEquals(this.formatField, value) != true)) {
                    this.formatField = value;
                    this.RaisePropertyChanged("format");
                }
            }
        }

        /// <summary>
        /// EmitDefaultValue=false makes a null alert vanish from the output. On read,
        /// IsRequired=false lets the element be absent and the property stays null, so consumers
        /// should null-check each alert before use.
        /// </summary>
        [DataMemberAttribute(IsRequired = false, EmitDefaultValue =false, Order =2)]
        public StatusCodeAlert statusCodeAlert {
            get {
                return this.statusCodeAlertField;
            }
            set {
                // Changing the contents of the stored alert instance does not pass through this
                // setter and raises nothing on this object; only replacing the instance does.
                if ((object.ReferenceEquals(this.statusCodeAlertField, value) != true)) {
                    this.statusCodeAlertField = value;
                    this.RaisePropertyChanged("statusCodeAlert");
                }
            }
        }

        [DataMemberAttribute(IsRequired = false, EmitDefaultValue =false, Order =3)]
        public KeywordAlert keywordAlert {
            get {
                return this.keywordAlertField;
            }
            set {
                if ((object.ReferenceEquals(this.keywordAlertField, value) != true)) {
                    this.keywordAlertField = value;
                    this.RaisePropertyChanged("keywordAlert");
                }
            }
        }

        [DataMemberAttribute(IsRequired = false, EmitDefaultValue =false, Order =4)]
        public XmlAlert xmlAlert {
            get {
                return this.xmlAlertField;
            }
            set {
                if ((object.ReferenceEquals(this.xmlAlertField, value) != true)) {
                    this.xmlAlertField = value;
                    this.RaisePropertyChanged("xmlAlert");
                }
            }
        }

        [DataMemberAttribute(IsRequired = false, EmitDefaultValue =false, Order =5)]
        public JsonAlert jsonAlert {
            get {
                return this.jsonAlertField;
            }
            set {
                if ((object.ReferenceEquals(this.jsonAlertField, value) != true)) {
                    this.jsonAlertField = value;
                    this.RaisePropertyChanged("jsonAlert");
                }
            }
        }

        /// <summary>
        /// Order 6 places the response time alert last when serialized, after the JSON alert.
        /// </summary>
        [DataMemberAttribute(IsRequired = false, EmitDefaultValue =false, Order =6)]
        public ResponseTimeAlert responseTimeAlert {
            get {
                return this.responseTimeAlertField;
            }
            set {
                if ((object.ReferenceEquals(this.responseTimeAlertField, value) != true)) {
                    this.responseTimeAlertField = value;
                    this.RaisePropertyChanged("responseTimeAlert");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            // The local copy guards against the event being unsubscribed between the null check
            // and the invocation.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
