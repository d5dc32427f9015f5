namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationTracking", Namespace="http://schemas.example/renretro/schemas/entity/application/1.0")]
    public class ApplicationTracking : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private long applicationIDField;
        
        private string applicationNameField;
        
        private string orchestrationTrackingField;
        
        private string sendPortsTrackingField;
        
        private string receivePortsTrackingField;
        
        private string pipelinesTrackingField;
        
        private string schemasTrackingField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long applicationID
        {
            get
            {
                return this.applicationIDField;
            }
            set
            {
                this.applicationIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string orchestrationTracking
        {
            get
            {
                return this.orchestrationTrackingField;
            }
            set
            {
                this.orchestrationTrackingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string sendPortsTracking
        {
            get
            {
                return this.sendPortsTrackingField;
            }
            set
            {
                this.sendPortsTrackingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string receivePortsTracking
        {
            get
            {
                return this.receivePortsTrackingField;
            }
            set
            {
                this.receivePortsTrackingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string pipelinesTracking
        {
            get
            {
                return this.pipelinesTrackingField;
            }
            set
            {
                this.pipelinesTrackingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string schemasTracking
        {
            get
            {
                return this.schemasTrackingField;
            }
            set
            {
                this.schemasTrackingField = value;
            }
        }
    }
}
