namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EventLogSourceFilter", Namespace="http://schemas.example/renretro/schemas/entity/scheduler/1.0")]
    public class EventLogSourceFilter : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private AdvancedFilterOperation logicalOperationField;
        
        private EventServerTypes eventServerTypesField;
        
        private string eventLogField;
        
        private EventSources eventSourcesField;
        
        private EventTypes eventTypesField;
        
        private EventServerNames eventServerNamesField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public AdvancedFilterOperation logicalOperation {
            get {
                return this.logicalOperationField;
            }
            set {
                this.logicalOperationField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public EventServerTypes eventServerTypes {
            get {
                return this.eventServerTypesField;
            }
            set {
                this.eventServerTypesField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string eventLog {
            get {
                return this.eventLogField;
            }
            set {
                this.eventLogField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public EventSources eventSources {
            get {
                return this.eventSourcesField;
            }
            set {
                this.eventSourcesField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public EventTypes eventTypes {
            get {
                return this.eventTypesField;
            }
            set {
                this.eventTypesField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public EventServerNames eventServerNames {
            get {
                return this.eventServerNamesField;
            }
            set {
                this.eventServerNamesField = value;
            }
        }

        public EventLogSourceFilter() {
        }
    }
}
