/*
 * Holds a send port group's name, status and application name as a serializable data contract, and
 * tells listeners through PropertyChanged when a setter stores a new value. Each setter compares,
 * stores, then notifies.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects
{
    [DataContract(Name = "SendPortGroup", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPortGroups/1.0")]
    public class SendPortGroup : INotifyPropertyChanged
    {
        private string nameField;
        private PortStatus statusField;
        private string applicationNameField;

        /// <summary>
        /// A missing name fails deserialization, and a null name is not written out.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get { return this.nameField; }
            set
            {
                // Strings are compared by reference, so an equal string held in a different
                // instance is still stored and still raises the event.
                if (ReferenceEquals(this.nameField, value))
                    return;
                this.nameField = value;
                this.RaisePropertyChanged("name");
            }
        }

        [DataMember()]
        public PortStatus status
        {
            get { return this.statusField; }
            set
            {
                if (this.statusField.Equals(value))
                    return;
                this.statusField = value;
                this.RaisePropertyChanged("status");
            }
        }

        /// <summary>
        /// Members without Order are serialized first, so applicationName always comes after name
        /// and status.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string applicationName
        {
            get { return this.applicationNameField; }
            set
            {
                if (ReferenceEquals(this.applicationNameField, value))
                    return;
                this.applicationNameField = value;
                this.RaisePropertyChanged("applicationName");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            // Copying the handler first means a handler removed on another thread after the null
            // check cannot cause a null call.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null)
                propertyChanged((object)this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
