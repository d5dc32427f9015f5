/*
 * Holds a user name, password, domain and enabled flag as a data contract that both serializes and
 * reports edits. Each setter stores a new value only when it differs from the current one, then
 * calls RaisePropertyChanged with the member's contract name, so listeners and the serializer use
 * the same names. The three strings are required on the wire, while enabled is optional and always
 * written.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "Credential", Namespace = "http://www.vendor.example/renretro/schemas/plugin/WebEndpoint")]
    public class Credential : INotifyPropertyChanged
    {
        private string userNameField;

        private string passwordField;

        private string domainField;

        private bool enabledField;

        /// <summary>
        /// Required with EmitDefaultValue false: the data contract serializer throws when writing a
        /// null userName, and reading fails when the element is absent. password and domain follow
        /// the same rule.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public string userName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                // This is a reference comparison, not string equality. Replacing "x" with a
                // separately built "x" still raises the event, while assigning the same instance
                // does not.
                if ((object.ReferenceEquals(this.userNameField, value) != true))
                {
                    this.userNameField = value;
                    this.RaisePropertyChanged("userName");
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                if ((object.ReferenceEquals(this.passwordField, value) != true))
                {
                    this.passwordField = value;
                    this.RaisePropertyChanged("password");
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public string domain
        {
            get
            {
                return this.domainField;
            }
            set
            {
                if ((object.ReferenceEquals(this.domainField, value) != true))
                {
                    this.domainField = value;
                    this.RaisePropertyChanged("domain");
                }
            }
        }

        /// <summary>
        /// Optional and emitted even when false, so a reader always receives an explicit value.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = true, Order = 4)]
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

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed by another thread after the null
            // check cannot turn the call into a null dereference.
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
