/*
 * Describes a request body: an enabled flag, whether to add a content length, an integer
 * submission method, accept and content type strings, and the payload text, serialized in that
 * order. Four of its setters store and notify only on change. The accept and contentType setters
 * assign directly and raise nothing, so a listener bound to this object does not learn about edits
 * to those two. Only payload is dropped from the output when null; the other members are written
 * even at their defaults.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "PayloadDetails", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public class PayloadDetails : INotifyPropertyChanged
    {
        private bool enabledField;

        private bool addContentLengthField;

        private int submissionMethodField;

        private string acceptField;

        private string contentTypeField;

        private string payloadField;

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 1)]
        public bool enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                if ((this.enabledField.Equals(value) != true))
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
                if ((this.addContentLengthField.Equals(value) != true))
                {
                    this.addContentLengthField = value;
                    this.RaisePropertyChanged("addContentLength");
                }
            }
        }

        /// <summary>
        /// This class attaches no meaning to the number. Zero is written like any other value, and
        /// the setter fires only when the integer differs.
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
                if ((this.submissionMethodField.Equals(value) != true))
                {
                    this.submissionMethodField = value;
                    this.RaisePropertyChanged("submissionMethod");
                }
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 4)]
        public string accept
        {
            get
            {
                return this.acceptField;
            }
            // There is no comparison and no RaisePropertyChanged call: every assignment replaces
            // the field silently, even with the same value. contentType below behaves the same
            // way.
            set
            {
                this.acceptField = value;
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 5)]
        public string contentType
        {
            get
            {
                return this.contentTypeField;
            }
            set
            {
                this.contentTypeField = value;
            }
        }

        /// <summary>
        /// EmitDefaultValue is false, so a null payload produces no element at all, while an empty
        /// string is still written.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 6)]
        public string payload
        {
            get
            {
                return this.payloadField;
            }
            set
            {
                // Compared by reference, so reassigning equal text from a different instance still
                // raises the event.
                if ((object.ReferenceEquals(this.payloadField, value) != true))
                {
                    this.payloadField = value;
                    this.RaisePropertyChanged("payload");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps a concurrent unsubscribe from leaving a null delegate between
            // the check and the call.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
