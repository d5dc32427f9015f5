/*
 * Models a BizTalk orchestration as a WCF data contract whose properties notify listeners when
 * they change. Each property setter compares the new value with its backing field. Only when they
 * differ does it store the value and call RaisePropertyChanged with the property's name, which
 * passes the event to any PropertyChanged subscribers. OrchestrationCollection serializes a list
 * of these objects as one collection contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects
{
    /// <summary>
    /// The DataContractSerializer writes members with no Order first, in alphabetical order (name,
    /// then status). It then writes the rest by Order: applicationName 2, assemblyQualifiedName 3,
    /// description 4, hostName 5.
    /// </summary>
    [DataContract(Name = "BizTalkOrchestration",
        Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/Orchestrations/1.0")]
    public class BizTalkOrchestration : INotifyPropertyChanged
    {

        /// <summary>
        /// Name of the orchestration
        /// </summary>
        private string nameField;
        /// <summary>
        /// IsRequired together with EmitDefaultValue false means serializing an instance whose name
        /// is still null fails rather than dropping the element; applicationName follows the same
        /// rule.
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
                // The check compares references, not text. A different string instance with the
                // same characters is still stored and raises the event, while reassigning the same
                // instance, or null over null, raises nothing; the other string properties follow
                // this rule.
                if ((object.ReferenceEquals(this.nameField, value) != true))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        private OrchestrationStatus statusField;
        /// <summary>
        /// This member is required but has no EmitDefaultValue false, so status is always written,
        /// even when it holds its default value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public OrchestrationStatus status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                // Equals on the stored value means assigning the current status again raises no
                // event.
                if ((this.statusField.Equals(value) != true))
                {
                    this.statusField = value;
                    this.RaisePropertyChanged("status");
                }
            }
        }

        /// <summary>
        /// Name of the application in which this orchestration exists.
        /// </summary>
        private string applicationNameField;
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string applicationName
        {
            get
            {
                return this.applicationNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.applicationNameField, value) != true))
                {
                    this.applicationNameField = value;
                    this.RaisePropertyChanged("applicationName");
                }
            }
        }

        /// <summary>
        /// Assembly qualified name of the orchestration
        /// </summary>
        private string assemblyQualifiedNameField;
        /// <summary>
        /// assemblyQualifiedName, description and hostName are optional, so a null value is left
        /// out of the serialized output.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string assemblyQualifiedName
        {
            get
            {
                return this.assemblyQualifiedNameField;
            }
            set
            {
                if ((object.ReferenceEquals(this.assemblyQualifiedNameField, value) != true))
                {
                    this.assemblyQualifiedNameField = value;
                    this.RaisePropertyChanged("assemblyQualifiedName");
                }
            }
        }

        /// <summary>
        /// Description of the Orchestration
        /// </summary>
        private string descriptionField;
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                if ((object.ReferenceEquals(this.descriptionField, value) != true))
                {
                    this.descriptionField = value;
                    this.RaisePropertyChanged("description");
                }
            }
        }

        /// <summary>
        /// Name of the host on which this orchestation is present.
        /// </summary>
        private string hostNameField;
        [DataMember(EmitDefaultValue = false, Order = 5)]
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

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber that removes itself between
            // the null check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


    }

    /// <summary>
    /// Each element of the serialized list is written as an orchestration item inside
    /// OrchestrationCollection.
    /// </summary>
    [CollectionDataContract(Name = "OrchestrationCollection",
        Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/Orchestrations/1.0",
        ItemName = "orchestration")]
    public class OrchestrationCollection : List<BizTalkOrchestration> { }

}
