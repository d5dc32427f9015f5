namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PipelineTracking", Namespace="http://schemas.example/renretro/schemas/entity/application/1.0")]
    public class PipelineTracking : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string pipelineNameField;
        
        private string noneField;
        
        private string serviceStartEndField;
        
        private string messageSendReceiveField;
        
        private string inboundMessageBodyField;
        
        private string outboundMessageBodyField;
        
        private string pipelineEventsField;
        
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
        public string pipelineName
        {
            get
            {
                return this.pipelineNameField;
            }
            set
            {
                this.pipelineNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string none
        {
            get
            {
                return this.noneField;
            }
            set
            {
                this.noneField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string serviceStartEnd
        {
            get
            {
                return this.serviceStartEndField;
            }
            set
            {
                this.serviceStartEndField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string messageSendReceive
        {
            get
            {
                return this.messageSendReceiveField;
            }
            set
            {
                this.messageSendReceiveField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string inboundMessageBody
        {
            get
            {
                return this.inboundMessageBodyField;
            }
            set
            {
                this.inboundMessageBodyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string outboundMessageBody
        {
            get
            {
                return this.outboundMessageBodyField;
            }
            set
            {
                this.outboundMessageBodyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string pipelineEvents
        {
            get
            {
                return this.pipelineEventsField;
            }
            set
            {
                this.pipelineEventsField = value;
            }
        }
    }
}
