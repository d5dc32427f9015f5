namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonitoringServiceHealth", Namespace="http://www.monitoring-vendor.example/renretro/schemas/entity/alert/1.0")]
    public class MonitoringServiceHealth : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool isMonitoringServiceRunningField;
        
        private bool isLastExecutionOver5MinutesField;
        
        private string lastExecutionTimeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool isMonitoringServiceRunning {
            get {
                return this.isMonitoringServiceRunningField;
            }
            set {
                this.isMonitoringServiceRunningField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public bool isLastExecutionOver5Minutes {
            get {
                return this.isLastExecutionOver5MinutesField;
            }
            set {
                this.isLastExecutionOver5MinutesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=2)]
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
