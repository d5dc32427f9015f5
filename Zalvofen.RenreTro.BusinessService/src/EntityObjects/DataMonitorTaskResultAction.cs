namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataMonitorTaskResultAction", Namespace="http://schemas.example/renretro/schemas/entity/scheduler/1.0")]
    public class DataMonitorTaskResultAction : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string taskActionIdField;
        
        private int activityIdField;
        
        private int dataMonitorTaskIdField;
        
        private string instanceIdField;
        
        private string instanceNameField;
        
        private string instanceDetailField;
        
        private DataMonitorActionWhen actionWhenField;
        
        private string actionCommandField;
        
        private string actionCommandArgumentsField;
        
        private DataMonitorActionOutcome actionOutcomeField;
        
        private string exceptionField;
        
        private string dateCreatedField;
        
        private bool isArchivePresentField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string taskActionId {
            get {
                return this.taskActionIdField;
            }
            set {
                this.taskActionIdField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int activityId {
            get {
                return this.activityIdField;
            }
            set {
                this.activityIdField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int dataMonitorTaskId {
            get {
                return this.dataMonitorTaskIdField;
            }
            set {
                this.dataMonitorTaskIdField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string instanceId {
            get {
                return this.instanceIdField;
            }
            set {
                this.instanceIdField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string instanceName {
            get {
                return this.instanceNameField;
            }
            set {
                this.instanceNameField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string instanceDetail {
            get {
                return this.instanceDetailField;
            }
            set {
                this.instanceDetailField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public DataMonitorActionWhen actionWhen {
            get {
                return this.actionWhenField;
            }
            set {
                this.actionWhenField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string actionCommand {
            get {
                return this.actionCommandField;
            }
            set {
                this.actionCommandField = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string actionCommandArguments {
            get {
                return this.actionCommandArgumentsField;
            }
            set {
                this.actionCommandArgumentsField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public DataMonitorActionOutcome actionOutcome {
            get {
                return this.actionOutcomeField;
            }
            set {
                this.actionOutcomeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string exception {
            get {
                return this.exceptionField;
            }
            set {
                this.exceptionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string dateCreated {
            get {
                return this.dateCreatedField;
            }
            set {
                this.dateCreatedField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public bool isArchivePresent {
            get {
                return this.isArchivePresentField;
            }
            set {
                this.isArchivePresentField = value;
            }
        }

        public DataMonitorTaskResultAction() {
        }
    }
}
