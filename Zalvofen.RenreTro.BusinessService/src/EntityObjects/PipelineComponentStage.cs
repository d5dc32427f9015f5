namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PipelineComponentStage", Namespace="http://schemas.example/renretro/schemas/entity/application/1.0")]
    public class PipelineComponentStage : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string stageNameField;
        
        private long stageSequenceField;
        
        private string componentNameField;
        
        private long componentSequenceField;
        
        private PipelineComponentProperties componentPropertiesField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string stageName
        {
            get
            {
                return this.stageNameField;
            }
            set
            {
                this.stageNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long stageSequence
        {
            get
            {
                return this.stageSequenceField;
            }
            set
            {
                this.stageSequenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string componentName
        {
            get
            {
                return this.componentNameField;
            }
            set
            {
                this.componentNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public long componentSequence
        {
            get
            {
                return this.componentSequenceField;
            }
            set
            {
                this.componentSequenceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public PipelineComponentProperties componentProperties
        {
            get
            {
                return this.componentPropertiesField;
            }
            set
            {
                this.componentPropertiesField = value;
            }
        }
    }
}
