namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonitoringData", Namespace="http://www.monitoring-vendor.example/renretro/schemas/entity/alert/1.0")]
    public class MonitoringData : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string monitorGroupTypeField;
        
        private MonitorStatus monitorStatusField;
        
        private bool isAutoCorrectedField;
        
        private MonitorGroupData monitorGroupDataField;
        
        private string lastExecutionTimeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string monitorGroupType {
            get {
                return this.monitorGroupTypeField;
            }
            set {
                this.monitorGroupTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public MonitorStatus monitorStatus {
            get {
                return this.monitorStatusField;
            }
            set {
                this.monitorStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public bool isAutoCorrected {
            get {
                return this.isAutoCorrectedField;
            }
            set {
                this.isAutoCorrectedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public MonitorGroupData monitorGroupData {
            get {
                return this.monitorGroupDataField;
            }
            set {
                this.monitorGroupDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string lastExecutionTime {
            get {
                return this.lastExecutionTimeField;
            }
            set {
                this.lastExecutionTimeField = value;
            }
        }
    }
}
