using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ProcessMonitorResult", Namespace="http://www.zalvofen.example/renretro/schemas/entity/scheduler/1.0")]
    public class ProcessMonitorResult : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private int idField;
        
        private string environmentIdField;
        
        private int scheduleActivityIdField;
        
        private int portIdField;
        
        private int scheduleIdField;
        
        private string monitorResultField;
        
        private string scheduleNameField;
        
        private string fromDateField;
        
        private string toDateField;
        
        private MinMessagesOperator conditionField;
        
        private int expectedCountField;
        
        private int actualCountField;
        
        private string portNameField;
        
        private string portUrlField;
        
        private ProcessMonitorPortType portTypeField;
        
        private ProcessMonitoringStatus monitorStatusField;
        
        private string exceptionField;
        
        private string executionIdField;
        
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=2)]
        public int scheduleActivityId {
            get {
                return this.scheduleActivityIdField;
            }
            set {
                this.scheduleActivityIdField = value;
            }
        }
        
        [DataMemberAttribute(Order=3)]
        public int portId {
            get {
                return this.portIdField;
            }
            set {
                this.portIdField = value;
            }
        }
        
        [DataMemberAttribute(Order=4)]
        public int scheduleId {
            get {
                return this.scheduleIdField;
            }
            set {
                this.scheduleIdField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string monitorResult {
            get {
                return this.monitorResultField;
            }
            set {
                this.monitorResultField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string scheduleName {
            get {
                return this.scheduleNameField;
            }
            set {
                this.scheduleNameField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string fromDate {
            get {
                return this.fromDateField;
            }
            set {
                this.fromDateField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string toDate {
            get {
                return this.toDateField;
            }
            set {
                this.toDateField = value;
            }
        }
        
        [DataMemberAttribute(Order=9)]
        public MinMessagesOperator condition {
            get {
                return this.conditionField;
            }
            set {
                this.conditionField = value;
            }
        }
        
        [DataMemberAttribute(Order=10)]
        public int expectedCount {
            get {
                return this.expectedCountField;
            }
            set {
                this.expectedCountField = value;
            }
        }
        
        [DataMemberAttribute(Order=11)]
        public int actualCount {
            get {
                return this.actualCountField;
            }
            set {
                this.actualCountField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string portName {
            get {
                return this.portNameField;
            }
            set {
                this.portNameField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string portUrl {
            get {
                return this.portUrlField;
            }
            set {
                this.portUrlField = value;
            }
        }
        
        [DataMemberAttribute(Order=14)]
        public ProcessMonitorPortType portType {
            get {
                return this.portTypeField;
            }
            set {
                this.portTypeField = value;
            }
        }
        
        [DataMemberAttribute(Order=15)]
        public ProcessMonitoringStatus monitorStatus {
            get {
                return this.monitorStatusField;
            }
            set {
                this.monitorStatusField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string exception {
            get {
                return this.exceptionField;
            }
            set {
                this.exceptionField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string executionId {
            get {
                return this.executionIdField;
            }
            set {
                this.executionIdField = value;
            }
        }
    }
}
