namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataMonitorStatusByDateRange", Namespace="http://schemas.example/renretro/schemas/entity/scheduler/1.0")]
    public class DataMonitorStatusByDateRange : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private int scheduleIdField;

        private string scheduleNameField;

        private string alarmNameField;

        private int scheduleActivityIdField;

        private string executionIdField;

        private string fromTimeField;

        private string toTimeField;

        private string queryTypeField;

        private DataMonitoringStatus monitorStatusField;

        private System.Nullable<int> messageWarningCountField;

        private System.Nullable<MinMessagesOperator> messageWarningOperatorField;

        private int messageErrorCountField;

        private MinMessagesOperator messageErrorOperatorField;

        private int actualCountField;

        private string monitorResultField;

        private bool isTaskActionTakenField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int scheduleId {
            get {
                return this.scheduleIdField;
            }
            set {
                this.scheduleIdField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string scheduleName {
            get {
                return this.scheduleNameField;
            }
            set {
                this.scheduleNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string alarmName {
            get {
                return this.alarmNameField;
            }
            set {
                this.alarmNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int scheduleActivityId {
            get {
                return this.scheduleActivityIdField;
            }
            set {
                this.scheduleActivityIdField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string executionId {
            get {
                return this.executionIdField;
            }
            set {
                this.executionIdField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public string fromTime {
            get {
                return this.fromTimeField;
            }
            set {
                this.fromTimeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=6)]
        public string toTime {
            get {
                return this.toTimeField;
            }
            set {
                this.toTimeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string queryType {
            get {
                return this.queryTypeField;
            }
            set {
                this.queryTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public DataMonitoringStatus monitorStatus {
            get {
                return this.monitorStatusField;
            }
            set {
                this.monitorStatusField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public System.Nullable<int> messageWarningCount
        {
            get {
                return this.messageWarningCountField;
            }
            set {
                this.messageWarningCountField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public System.Nullable<MinMessagesOperator> messageWarningOperator
        {
            get {
                return this.messageWarningOperatorField;
            }
            set {
                this.messageWarningOperatorField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public int messageErrorCount {
            get {
                return this.messageErrorCountField;
            }
            set {
                this.messageErrorCountField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public MinMessagesOperator messageErrorOperator {
            get {
                return this.messageErrorOperatorField;
            }
            set {
                this.messageErrorOperatorField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public int actualCount {
            get {
                return this.actualCountField;
            }
            set {
                this.actualCountField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string monitorResult {
            get {
                return this.monitorResultField;
            }
            set {
                this.monitorResultField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public bool isTaskActionTaken {
            get {
                return this.isTaskActionTakenField;
            }
            set {
                this.isTaskActionTakenField = value;
            }
        }

        public DataMonitorStatusByDateRange() {
        }
    }
}
