using System.Runtime.Serialization;

namespace SELVETRO.Plugin.BizTalkArtifacts.Common.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ApplicationUnMappedArtifact", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public class ApplicationUnMappedArtifact : System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string artifactNameField;

        private string artifactTypeField;

        private string applicationNameField;

        private string artifactStatusField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string artifactName
        {
            get
            {
                return this.artifactNameField;
            }
            set
            {
                this.artifactNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string artifactType
        {
            get
            {
                return this.artifactTypeField;
            }
            set
            {
                this.artifactTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string applicationName
        {
            get
            {
                return this.applicationNameField;
            }
            set
            {
                this.applicationNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public string artifactStatus
        {
            get
            {
                return this.artifactStatusField;
            }
            set
            {
                this.artifactStatusField = value;
            }
        }
    }
}
