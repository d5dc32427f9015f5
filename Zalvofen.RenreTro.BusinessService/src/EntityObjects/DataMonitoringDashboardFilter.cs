namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataMonitoringDashboardFilter", Namespace="http://schemas.example/renretro/schemas/entity/scheduler/1.0")]
    public class DataMonitoringDashboardFilter : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string environmentIdField;
        
        private StringList alarmsField;
        
        private StringList monitoringStatusField;
        
        private StringList dataMonitoringTypesField;
        
        private int maxMatchField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public StringList alarms {
            get {
                return this.alarmsField;
            }
            set {
                this.alarmsField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
        public StringList monitoringStatus {
            get {
                return this.monitoringStatusField;
            }
            set {
                this.monitoringStatusField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public StringList dataMonitoringTypes {
            get {
                return this.dataMonitoringTypesField;
            }
            set {
                this.dataMonitoringTypesField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public int maxMatch {
            get {
                return this.maxMatchField;
            }
            set {
                this.maxMatchField = value;
            }
        }

        public DataMonitoringDashboardFilter() {
        }
    }
}
