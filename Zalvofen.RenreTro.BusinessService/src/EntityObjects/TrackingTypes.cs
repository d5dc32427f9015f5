namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", Name="TrackingTypes")]
    public class TrackingTypes : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool afterReceivePipelineField;
        
        private bool afterSendPipelineField;
        
        private bool beforeReceivePipelineField;
        
        private bool beforeSendPipelineField;
        
        private bool trackPropertiesAfterReceivePipelineField;
        
        private bool trackPropertiesAfterSendPipelineField;
        
        private bool trackPropertiesBeforeReceivePipelineField;
        
        private bool trackPropertiesBeforeSendPipelineField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool afterReceivePipeline {
            get {
                return this.afterReceivePipelineField;
            }
            set {
                this.afterReceivePipelineField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool afterSendPipeline {
            get {
                return this.afterSendPipelineField;
            }
            set {
                this.afterSendPipelineField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool beforeReceivePipeline {
            get {
                return this.beforeReceivePipelineField;
            }
            set {
                this.beforeReceivePipelineField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool beforeSendPipeline {
            get {
                return this.beforeSendPipelineField;
            }
            set {
                this.beforeSendPipelineField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool trackPropertiesAfterReceivePipeline {
            get {
                return this.trackPropertiesAfterReceivePipelineField;
            }
            set {
                this.trackPropertiesAfterReceivePipelineField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool trackPropertiesAfterSendPipeline {
            get {
                return this.trackPropertiesAfterSendPipelineField;
            }
            set {
                this.trackPropertiesAfterSendPipelineField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool trackPropertiesBeforeReceivePipeline {
            get {
                return this.trackPropertiesBeforeReceivePipelineField;
            }
            set {
                this.trackPropertiesBeforeReceivePipelineField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool trackPropertiesBeforeSendPipeline {
            get {
                return this.trackPropertiesBeforeSendPipelineField;
            }
            set {
                this.trackPropertiesBeforeSendPipelineField = value;
            }
        }
        
        /// <remarks/>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
    }
}
