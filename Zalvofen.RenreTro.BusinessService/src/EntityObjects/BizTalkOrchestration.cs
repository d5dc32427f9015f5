namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", Name="BizTalkOrchestration")]
    public class BizTalkOrchestration : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.OrchestrationStatus statusField;
        
        private string applicationNameField;
        
        private string assemblyQualifiedNameField;
        
        private string descriptionField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkHost hostField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.OrchestrationTrackingTypes trackingField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.InboundOrchestrationPortCollection inboundPortsField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.OutboundOrchestrationPortCollection outboundPortsField;
        
        private bool isIgnoreMonitoringField;
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.OrchestrationStatus status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string applicationName {
            get {
                return this.applicationNameField;
            }
            set {
                this.applicationNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string assemblyQualifiedName {
            get {
                return this.assemblyQualifiedNameField;
            }
            set {
                this.assemblyQualifiedNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkHost host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.OrchestrationTrackingTypes tracking {
            get {
                return this.trackingField;
            }
            set {
                this.trackingField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.InboundOrchestrationPortCollection inboundPorts {
            get {
                return this.inboundPortsField;
            }
            set {
                this.inboundPortsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.OutboundOrchestrationPortCollection outboundPorts {
            get {
                return this.outboundPortsField;
            }
            set {
                this.outboundPortsField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public bool isIgnoreMonitoring {
            get {
                return this.isIgnoreMonitoringField;
            }
            set {
                this.isIgnoreMonitoringField = value;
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
