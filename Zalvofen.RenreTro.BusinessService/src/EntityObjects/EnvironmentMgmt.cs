namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="SaveQuery", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class SaveQuery : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string idField;
        
        private string nameField;
        
        private bool showInDashboardField;
        
        private SaveQueryType queryTypeField;
        
        private string querySubTypeField;
        
        private CompositeFilter compositeFilterField;
        
        private int maxMatchesField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, IsRequired=true)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, IsRequired=true)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public bool showInDashboard {
            get {
                return this.showInDashboardField;
            }
            set {
                this.showInDashboardField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=3)]
        public SaveQueryType queryType {
            get {
                return this.queryTypeField;
            }
            set {
                this.queryTypeField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, IsRequired=true, Order=4)]
        public string querySubType {
            get {
                return this.querySubTypeField;
            }
            set {
                this.querySubTypeField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, IsRequired=true, Order=5)]
        public CompositeFilter compositeFilter {
            get {
                return this.compositeFilterField;
            }
            set {
                this.compositeFilterField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=6)]
        public int maxMatches {
            get {
                return this.maxMatchesField;
            }
            set {
                this.maxMatchesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="SaveQueryList", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class SaveQueryList : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string idField;
        
        private string nameField;
        
        private SaveQueryType queryTypeField;
        
        private string querySubTypeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, IsRequired=true)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, IsRequired=true)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public SaveQueryType queryType {
            get {
                return this.queryTypeField;
            }
            set {
                this.queryTypeField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, IsRequired=true, Order=3)]
        public string querySubType {
            get {
                return this.querySubTypeField;
            }
            set {
                this.querySubTypeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="AlarmConfiguration", Namespace="http://www.vendor.example/renretro/schemas/entity/environmentMgmt/1.0")]
    public class AlarmConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private UserAlarm alarmField;
        
        private AlarmMappings mappingsField;
        
        private ProcessMonitorScheduleList processMonitorsField;
        
        private DataMonitorScheduleList mbqDataMonitorsField;
        
        private DataMonitorScheduleList tdqDataMonitorsField;
        
        private DataMonitorScheduleList bamDataMonitorsField;
        
        private DataMonitorScheduleList esbDataMonitorsField;
        
        private DataMonitorScheduleList ediDataMonitorsField;
        
        private DataMonitorScheduleList logicAppsDataMonitorsField;
        
        private DataMonitorScheduleList eventLogDataMonitorsField;
        
        private OverwriteOption overwriteExistingAlarmField;
        
        private string duplicateAlarmNameField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public UserAlarm alarm {
            get {
                return this.alarmField;
            }
            set {
                this.alarmField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public AlarmMappings mappings {
            get {
                return this.mappingsField;
            }
            set {
                this.mappingsField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public ProcessMonitorScheduleList processMonitors {
            get {
                return this.processMonitorsField;
            }
            set {
                this.processMonitorsField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public DataMonitorScheduleList mbqDataMonitors {
            get {
                return this.mbqDataMonitorsField;
            }
            set {
                this.mbqDataMonitorsField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public DataMonitorScheduleList tdqDataMonitors {
            get {
                return this.tdqDataMonitorsField;
            }
            set {
                this.tdqDataMonitorsField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public DataMonitorScheduleList bamDataMonitors {
            get {
                return this.bamDataMonitorsField;
            }
            set {
                this.bamDataMonitorsField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public DataMonitorScheduleList esbDataMonitors {
            get {
                return this.esbDataMonitorsField;
            }
            set {
                this.esbDataMonitorsField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public DataMonitorScheduleList ediDataMonitors {
            get {
                return this.ediDataMonitorsField;
            }
            set {
                this.ediDataMonitorsField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public DataMonitorScheduleList logicAppsDataMonitors {
            get {
                return this.logicAppsDataMonitorsField;
            }
            set {
                this.logicAppsDataMonitorsField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public DataMonitorScheduleList eventLogDataMonitors {
            get {
                return this.eventLogDataMonitorsField;
            }
            set {
                this.eventLogDataMonitorsField = value;
            }
        }
        
        [DataMemberAttribute(Order=10)]
        public OverwriteOption overwriteExistingAlarm {
            get {
                return this.overwriteExistingAlarmField;
            }
            set {
                this.overwriteExistingAlarmField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string duplicateAlarmName {
            get {
                return this.duplicateAlarmNameField;
            }
            set {
                this.duplicateAlarmNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="ProcessMonitorSchedule", Namespace="http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public class ProcessMonitorSchedule : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string alarmNameField;
        
        private Schedule scheduleField;
        
        private ProcessMonitorTask taskField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, IsRequired=true)]
        public string alarmName {
            get {
                return this.alarmNameField;
            }
            set {
                this.alarmNameField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, IsRequired=true)]
        public Schedule schedule {
            get {
                return this.scheduleField;
            }
            set {
                this.scheduleField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, IsRequired=true)]
        public ProcessMonitorTask task {
            get {
                return this.taskField;
            }
            set {
                this.taskField = value;
            }
        }
    }
}
