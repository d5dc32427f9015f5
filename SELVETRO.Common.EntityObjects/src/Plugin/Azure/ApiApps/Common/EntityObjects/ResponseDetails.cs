/*
 * Groups the response checks for an endpoint: a format string plus five alert objects whose types
 * come from the WebEndpoints entity namespace. Every member is optional and omitted from the
 * output when null, so a reader receives only the members that were set. Setters compare by
 * reference, store the new value and raise PropertyChanged with the member name. Edits made inside
 * an alert object raise nothing here, because this class holds only the reference. The wire order
 * is format, then the alerts in the order declared.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.Serialization;
using SELVETRO.Plugin.WebEndpoints.Common.EntityObjects;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "ResponseDetails", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public class ResponseDetails : INotifyPropertyChanged
    {
        private string formatField;

        private StatusCodeAlert statusCodeAlertField;

        private KeywordAlert keywordAlertField;

        private XmlAlert xmlAlertField;

        private JsonAlert jsonAlertField;

        private ResponseTimeAlert responseTimeAlertField;

        /// <summary>
        /// A null format is omitted, but an empty string is still written as an element.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 1)]
        public string format
        {
            get
            {
                return this.formatField;
            }
            set
            {
                if ((object.ReferenceEquals(this.formatField, value) != true))
                {
                    this.formatField = value;
                    this.RaisePropertyChanged("format");
                }
            }
        }

        /// <summary>
        /// Leaving an alert null removes its element from the serialized form entirely, rather than
        /// writing a null entry.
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
                // Assigning the same instance is a no-op. Assigning a new instance with identical
                // contents still counts as a change.
                if ((object.ReferenceEquals(this.statusCodeAlertField, value) != true))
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
                if ((object.ReferenceEquals(this.keywordAlertField, value) != true))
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
                if ((object.ReferenceEquals(this.xmlAlertField, value) != true))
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
                if ((object.ReferenceEquals(this.jsonAlertField, value) != true))
                {
                    this.jsonAlertField = value;
                    this.RaisePropertyChanged("jsonAlert");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 6)]
        public ResponseTimeAlert responseTimeAlert
        {
            get
            {
                return this.responseTimeAlertField;
            }
            set
            {
                // All five alert setters share this check, so each fires at most one event per
                // distinct reference assigned.
                if ((object.ReferenceEquals(this.responseTimeAlertField, value) != true))
                {
                    this.responseTimeAlertField = value;
                    this.RaisePropertyChanged("responseTimeAlert");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copy-then-test keeps a concurrent unsubscribe from nulling the delegate between the
            // check and the call.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
