namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AnalyticsData", Namespace="http://schemas.example/renretro/schemas/entity/analytics/1.0")]
    public class AnalyticsData : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string idField;
        
        private string flowUidField;
        
        private string fromUidServiceIdField;
        
        private string fromAppNameField;
        
        private string fromServiceTypeField;
        
        private string fromServiceNameField;
        
        private string fromPortNameField;
        
        private string toUidServiceIdField;
        
        private string toAppNameField;
        
        private string toServiceTypeField;
        
        private string toServiceNameField;
        
        private string toPortNameField;
        
        private string nameField;
        
        private string descriptionField;
        
        private bool successField;
        
        private bool isHiddenField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string flowUid {
            get {
                return this.flowUidField;
            }
            set {
                this.flowUidField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string fromUidServiceId {
            get {
                return this.fromUidServiceIdField;
            }
            set {
                this.fromUidServiceIdField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string fromAppName {
            get {
                return this.fromAppNameField;
            }
            set {
                this.fromAppNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string fromServiceType {
            get {
                return this.fromServiceTypeField;
            }
            set {
                this.fromServiceTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string fromServiceName {
            get {
                return this.fromServiceNameField;
            }
            set {
                this.fromServiceNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string fromPortName {
            get {
                return this.fromPortNameField;
            }
            set {
                this.fromPortNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string toUidServiceId {
            get {
                return this.toUidServiceIdField;
            }
            set {
                this.toUidServiceIdField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string toAppName {
            get {
                return this.toAppNameField;
            }
            set {
                this.toAppNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string toServiceType {
            get {
                return this.toServiceTypeField;
            }
            set {
                this.toServiceTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string toServiceName {
            get {
                return this.toServiceNameField;
            }
            set {
                this.toServiceNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string toPortName {
            get {
                return this.toPortNameField;
            }
            set {
                this.toPortNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public bool success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public bool isHidden {
            get {
                return this.isHiddenField;
            }
            set {
                this.isHiddenField = value;
            }
        }

        public AnalyticsData() {
        }
    }
}
