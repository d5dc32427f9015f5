/*
 * Carries a returned code, a description, a body text and a time as a data contract. All four
 * members must be present when read, and each setter raises PropertyChanged only when the stored
 * value changes.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    [DataContract(Name = "Header", Namespace = "http://www.vendor.example/monitor/schemas/plugin/WebEndpoint")]
    public class ResponseResult : INotifyPropertyChanged
    {

        private float returnedCodeField;

        private string responseDescField;

        private string responseTextField;

        private double responseTimeField;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// All four members are required, so input lacking any of them fails to deserialize. Order
        /// fixes their element sequence from 1 to 4.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = true, Order = 1)]
        public float returnedCode
        {
            get
            {
                return this.returnedCodeField;
            }
            set
            {
                // float.Equals treats NaN as equal to NaN, so assigning NaN over NaN raises no
                // event, unlike what the == operator would give.
                if ((this.returnedCodeField.Equals(value) != true))
                {
                    this.returnedCodeField = value;
                    this.RaisePropertyChanged("returnedCode");
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = true, Order = 2)]
        public string responseDesc
        {
            get
            {
                return this.responseDescField;
            }
            set
            {
                // This is a reference comparison: a new string with the same text as the stored
                // one still raises responseDesc.
                if ((object.ReferenceEquals(this.responseDescField, value) != true))
                {
                    this.responseDescField = value;
                    this.RaisePropertyChanged("responseDesc");
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = true, Order = 3)]
        public string responseText
        {
            get
            {
                return this.responseTextField;
            }
            set
            {
                if ((object.ReferenceEquals(this.responseTextField, value) != true))
                {
                    this.responseTextField = value;
                    this.RaisePropertyChanged("responseText");
                }
            }
        }

        /// <summary>
        /// With EmitDefaultValue true, a time of 0 is still written rather than dropped.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = true, Order = 4)]
        public double responseTime
        {
            get
            {
                return this.responseTimeField;
            }
            set
            {
                // double.Equals counts 0.0 and -0.0 as equal, so switching between them raises
                // nothing.
                if ((this.responseTimeField.Equals(value) != true))
                {
                    this.responseTimeField = value;
                    this.RaisePropertyChanged("responseTime");
                }
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Reading the event into a local before testing it keeps the null check and the call
            // on the same delegate, even if subscribers change in between.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
