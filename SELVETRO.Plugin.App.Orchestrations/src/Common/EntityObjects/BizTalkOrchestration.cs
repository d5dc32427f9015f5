/*
 * Plain data objects describe a BizTalk orchestration and a list of them for data contract
 * serialization. Each property setter stores the new value only when it differs and then raises
 * PropertyChanged with the property's name. The element order comes from the DataMember
 * attributes: name and status have no Order, so they are written first in alphabetical order,
 * followed by applicationName, assemblyQualifiedName, description and hostName in Order 2 to 5.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.Orchestrations.Common.EntityObjects
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 of an unset status has no named member.
    /// </summary>
    public enum OrchestrationStatus
    {
        Unbound = 1,
        Stopped, 
        Started
    }

    /// <summary>
    /// Every field below is a backing field that only its matching property writes.
    /// </summary>
    [DataContract(Name = "BizTalkOrchestration", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/Orchestrations/1.0")]
    public class BizTalkOrchestration : System.ComponentModel.INotifyPropertyChanged
    {
        private string nameField;
        
        private OrchestrationStatus statusField;
        
        private string applicationNameField;
        
        private string assemblyQualifiedNameField;
        
        private string descriptionField;
        
        private string hostNameField;

        /// <summary>
        /// With IsRequired and EmitDefaultValue=false together, serializing a null name fails
        /// instead of leaving the element out, so name must be set before the object is serialized.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get
            {
                return nameField;
            }
            set
            {
                // Strings are compared by reference, so assigning an equal string held in a
                // different instance still raises PropertyChanged.
                if ((object.ReferenceEquals(nameField, value) != true))
                {
                    nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        /// <summary>
        /// EmitDefaultValue is left at true, so a status of 0 is still written out.
        /// </summary>
        [DataMember(IsRequired = true)]
        public OrchestrationStatus status
        {
            get
            {
                return statusField;
            }
            set
            {
                // Enums are compared by value, unlike the string properties above.
                if ((statusField.Equals(value) != true))
                {
                    statusField = value;
                    this.RaisePropertyChanged("status");
                }
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string applicationName
        {
            get
            {
                return applicationNameField;
            }
            set
            {
                if ((object.ReferenceEquals(applicationNameField, value) != true))
                {
                    applicationNameField = value;
                    this.RaisePropertyChanged("applicationName");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string assemblyQualifiedName
        {
            get
            {
                return assemblyQualifiedNameField;
            }
            set
            {
                if ((object.ReferenceEquals(assemblyQualifiedNameField, value) != true))
                {
                    assemblyQualifiedNameField = value;
                    this.RaisePropertyChanged("assemblyQualifiedName");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string description
        {
            get
            {
                return descriptionField;
            }
            set
            {
                if ((object.ReferenceEquals(descriptionField, value) != true))
                {
                    descriptionField = value;
                    this.RaisePropertyChanged("description");
                }
            }
        }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string hostName
        {
            get
            {
                return hostNameField;
            }
            set
            {
                if ((object.ReferenceEquals(hostNameField, value) != true))
                {
                    hostNameField = value;
                    this.RaisePropertyChanged("hostName");
                }
            }
        }

        /// <summary>
        /// It stays null until a subscriber attaches, and RaisePropertyChanged checks for that.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <summary>
    /// The list is serialized with each item written as an "orchestration" element.
    /// </summary>
    [CollectionDataContract(Name = "OrchestrationCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/Orchestrations/1.0", ItemName = "orchestration")]
    public class OrchestrationCollection : System.Collections.Generic.List<BizTalkOrchestration>
    {
    }
}
