/*
 * Holds one host instance record as a WCF data contract and tells listeners, through
 * INotifyPropertyChanged, when one of its values really changes. Each public property reads and
 * writes its own private backing field. Each setter compares the new value with the stored one and
 * only on a difference stores it and calls RaisePropertyChanged with the property's wire name. The
 * object shares no state beyond its own fields, and callers can set properties in any order.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;



namespace SELVETRO.Plugin.Env.HostInstances.Common.EntityObjects
{
    /// <summary>
    /// The contract name and namespace are part of the XML the serializer reads and writes, so
    /// changing either breaks exchange with peers that use the old values.
    /// </summary>
    [DataContract(Name = "BizTalkHostInstance", Namespace = "http://schemas.example/renretro/schemas/plugin/Environment/HostInstances/1.0")]
    public class BizTalkHostInstance : INotifyPropertyChanged
    {
        /// <summary>
        /// Only the property setters write these fields, so every change passes through the change
        /// check and the notification.
        /// </summary>
        string nameField;

        bool isDisabledField;

        BizTalkHostType hostTypeField;

        string logOnField;

        string installationContextField;

        string serverNameField;

        string hostNameField;

        BizTalkHostInstanceStatus statusField;

        ClusterType clusterTypeField;

        /// <summary>
        /// IsRequired with EmitDefaultValue false means DataContractSerializer throws when it
        /// writes an instance whose name is null, and throws on read when the element is absent.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                // Strings are compared by reference, so assigning an equal string held in a
                // different instance still counts as a change and raises the event.
                if ((object.ReferenceEquals(this.nameField, value) != true))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        /// <summary>
        /// Members with Order come after the unordered name element and are written by ascending
        /// Order, and the serializer expects incoming XML in that same sequence.
        /// </summary>
        [DataMember(Order = 1)]
        public bool isDisabled
        {
            get
            {
                return this.isDisabledField;
            }
            set
            {
                // Equals on a value type compares contents, so assigning the flag it already holds
                // raises no event.
                if ((this.isDisabledField.Equals(value) == false))
                {
                    this.isDisabledField = value;
                    this.RaisePropertyChanged("isDisabled");
                }
            }
        }

        [DataMember(Order = 2)]
        public BizTalkHostType hostType
        {
            get
            {
                return this.hostTypeField;
            }
            set
            {
                if ((this.hostTypeField.Equals(value) == false))
                {
                    this.hostTypeField = value;
                    this.RaisePropertyChanged("hostType");
                }
            }
        }

        /// <summary>
        /// With EmitDefaultValue false a null logOn is left out of the XML, and a missing element
        /// leaves the field null on read.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string logOn
        {
            get
            {
                return this.logOnField;
            }
            set
            {
                if ((object.ReferenceEquals(this.logOnField, value) != true))
                {
                    this.logOnField = value;
                    this.RaisePropertyChanged("logOn");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string installationContext
        {
            get
            {
                return this.installationContextField;
            }
            set
            {
                if ((object.ReferenceEquals(this.installationContextField, value) != true))
                {
                    this.installationContextField = value;
                    this.RaisePropertyChanged("installationContext");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string serverName
        {
            get
            {
                return this.serverNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.serverNameField, value) != true))
                {
                    this.serverNameField = value;
                    this.RaisePropertyChanged("serverName");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string hostName
        {
            get
            {
                return this.hostNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.hostNameField, value) != true))
                {
                    this.hostNameField = value;
                    this.RaisePropertyChanged("hostName");
                }
            }
        }

        [DataMember(Order = 7)]
        public BizTalkHostInstanceStatus status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                if ((this.statusField.Equals(value) == false))
                {
                    this.statusField = value;
                    this.RaisePropertyChanged("status");
                }
            }
        }

        [DataMember(Order = 8)]
        public ClusterType clusterType
        {
            get
            {
                return this.clusterTypeField;
            }
            set
            {
                if ((this.clusterTypeField.Equals(value) == false))
                {
                    this.clusterTypeField = value;
                    this.RaisePropertyChanged("clusterType");
                }
            }
        }

        /// <summary>
        /// Null until a listener subscribes; handlers receive the sender and the changed property's
        /// name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first keeps a handler that unsubscribes on another
            // thread between the null check and the call from causing a null reference.
            var propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
