namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationArtifactList", Namespace="http://schemas.example/renretro/schemas/entity/application/1.0")]
    public class ApplicationArtifactList : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private OrchestrationCollection orchestrationsField;
        
        private SendPortGroupCollection sendPortGroupsField;
        
        private SendPortCollection sendPortsField;
        
        private ReceiveLocationCollection receiveLocationsField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public OrchestrationCollection orchestrations
        {
            get
            {
                return this.orchestrationsField;
            }
            set
            {
                this.orchestrationsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public SendPortGroupCollection sendPortGroups
        {
            get
            {
                return this.sendPortGroupsField;
            }
            set
            {
                this.sendPortGroupsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public SendPortCollection sendPorts
        {
            get
            {
                return this.sendPortsField;
            }
            set
            {
                this.sendPortsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public ReceiveLocationCollection receiveLocations
        {
            get
            {
                return this.receiveLocationsField;
            }
            set
            {
                this.receiveLocationsField = value;
            }
        }
    }
}
