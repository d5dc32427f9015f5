/*
 * Holds a name and value string pair as a data contract that raises PropertyChanged when either
 * member is reassigned. Also defines a list type that serializes a sequence of these pairs.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{

    [DataContract(Name = "Header", Namespace = "http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class Header : INotifyPropertyChanged
    {
        private string headerNameField;

        private string headerValueField;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This member is required on read, so input without headerName fails to deserialize.
        /// EmitDefaultValue true means it is written even when null.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = true, Order = 1)]
        public string headerName
        {
            get
            {
                return this.headerNameField;
            }
            set
            {
                // The setter compares references, not contents. Assigning an equal string held in
                // another instance still raises the event, while assigning the same instance does
                // not.
                if ((object.ReferenceEquals(this.headerNameField, value) != true))
                {
                    this.headerNameField = value;
                    this.RaisePropertyChanged("headerName");
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = true, Order = 2)]
        public string headerValue
        {
            get
            {
                return this.headerValueField;
            }
            set
            {
                if ((object.ReferenceEquals(this.headerValueField, value) != true))
                {
                    this.headerValueField = value;
                    this.RaisePropertyChanged("headerValue");
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed after the null check
            // cannot turn the call into a null invocation.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// ItemName makes each element serialize under the name Headers rather than Header.
    /// </summary>
    [CollectionDataContract(Name = "Headers", Namespace = "http://www.vendor.example/monitor/schemas/plugin/WebEndpoint", ItemName = "Headers")]
    public class Headers : List<Header>
    {
    }
}
