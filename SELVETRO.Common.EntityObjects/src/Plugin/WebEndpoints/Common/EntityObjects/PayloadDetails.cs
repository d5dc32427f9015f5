/*
 * Holds the request-body settings for a web endpoint: whether a payload is sent, whether a content
 * length is added, an integer submission method, the payload text, and the accept and content type
 * strings. All six members are serialized with EmitDefaultValue=true in Order 1 to 6, so null
 * strings and zero or false values still appear in the output. Each setter raises PropertyChanged
 * only when its field really changes.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="PayloadDetails", Namespace="http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class PayloadDetails : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool enabledField;
        
        private bool addContentLengthField;
        
        /// <summary>
        /// Kept as a plain int with no range applied in this class, so any value, including a
        /// negative one, is stored and serialized unchanged.
        /// </summary>
        private int submissionMethodField;
        
        private string payloadField;
        
        private string acceptField;
        
        private string contentTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=1)]
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                if ((this.enabledField.Equals(value) != true)) {
                    this.enabledField = value;
                    this.RaisePropertyChanged("enabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=2)]
        public bool addContentLength {
            get {
                return this.addContentLengthField;
            }
            set {
                // Setting addContentLength to its current value, for example false to false on a
                // new instance, raises no event.
                if ((this.addContentLengthField.Equals(value) != true)) {
                    this.addContentLengthField = value;
                    this.RaisePropertyChanged("addContentLength");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=3)]
        public int submissionMethod {
            get {
                return this.submissionMethodField;
            }
            set {
                // Int equality decides notification: changing 2 to 2 is silent, while 2 to 3
                // raises "submissionMethod" once.
                if ((this.submissionMethodField.Equals(value) != true)) {
                    this.submissionMethodField = value;
                    this.RaisePropertyChanged("submissionMethod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=4)]
        public string payload {
            get {
                return this.payloadField;
            }
            set {
                // Payload text is compared by reference, so assigning an equal but separately
                // built string still raises "payload". Listeners should not assume an event means
                // the content differs.
                if ((object.ReferenceEquals(this.payloadField, value) != true)) {
                    this.payloadField = value;
                    this.RaisePropertyChanged("payload");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=5)]
        public string accept {
            get {
                return this.acceptField;
            }
            set {
                if ((object.ReferenceEquals(this.acceptField, value) != true)) {
                    this.acceptField = value;
                    this.RaisePropertyChanged("accept");
                }
            }
        }
        
        /// <summary>
        /// With EmitDefaultValue=true a null contentType is written as an explicit nil element
        /// rather than omitted.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=false, EmitDefaultValue=true, Order=6)]
        public string contentType {
            get {
                return this.contentTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.contentTypeField, value) != true)) {
                    this.contentTypeField = value;
                    this.RaisePropertyChanged("contentType");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
			System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
    }
}
