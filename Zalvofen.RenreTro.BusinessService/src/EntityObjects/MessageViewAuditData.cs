namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MessageViewAuditData", Namespace="http://schemas.example/renretro/schemas/entity/querybasetypes/1.0")]
    public class MessageViewAuditData : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string ServiceNameField;
        
        private string ServiceInstanceIdField;
        
        private string ServiceClassField;
        
        private string StatusDisplayTextField;
        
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ServiceName
        {
            get
            {
                return this.ServiceNameField;
            }
            set
            {
                this.ServiceNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ServiceInstanceId
        {
            get
            {
                return this.ServiceInstanceIdField;
            }
            set
            {
                this.ServiceInstanceIdField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string ServiceClass
        {
            get
            {
                return this.ServiceClassField;
            }
            set
            {
                this.ServiceClassField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string StatusDisplayText
        {
            get
            {
                return this.StatusDisplayTextField;
            }
            set
            {
                this.StatusDisplayTextField = value;
            }
        }
    }
}
