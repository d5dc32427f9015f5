#pragma warning disable 1591


namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="DynaTraceCustomMetrics", Namespace="http://schemas.contoso.example/renretro/schemas/entity/analytics/1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DynaTraceCustomMetrics : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string displayNameField;
        
        private string unitField;
        
        private StringList dimensionsField;
        
        private string typesField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2, IsRequired=true)]
        public StringList dimensions {
            get {
                return this.dimensionsField;
            }
            set {
                this.dimensionsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string types {
            get {
                return this.typesField;
            }
            set {
                this.typesField = value;
            }
        }
    }
}
#pragma warning restore 1591

#pragma warning disable 1591


namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="BRERule", Namespace="http://schemas.contoso.example/renretro/schemas/entity/rulesEngine/1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BRERule : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private bool activeField;
        
        private long priorityField;
        
        private BRETreeItem conditionField;
        
        private StringList actionField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=true, Order=1)]
        public bool active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=true, Order=2)]
        public long priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public BRETreeItem condition {
            get {
                return this.conditionField;
            }
            set {
                this.conditionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public StringList action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
    }
}
#pragma warning restore 1591
