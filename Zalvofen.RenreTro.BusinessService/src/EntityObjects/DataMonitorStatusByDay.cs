using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DataMonitorStatusByDay", Namespace="http://www.zalvofen.example/renretro/schemas/entity/scheduler/1.0")]
    public class DataMonitorStatusByDay : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private int scheduleIdField;
        
        private string scheduleNameField;
        
        private string alarmNameField;
        
        private int activityIdField;
        
        private string fromTimeField;
        
        private string ToTimeField;
        
        private DataMonitorQueryType queryTypeField;
        
        private DataMonitoringStatus monitorStatusField;
        
        private bool isTaskActionTakenField;
        
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public int scheduleId {
            get {
                return this.scheduleIdField;
            }
            set {
                this.scheduleIdField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string scheduleName {
            get {
                return this.scheduleNameField;
            }
            set {
                this.scheduleNameField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string alarmName {
            get {
                return this.alarmNameField;
            }
            set {
                this.alarmNameField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=3)]
        public int activityId {
            get {
                return this.activityIdField;
            }
            set {
                this.activityIdField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string fromTime {
            get {
                return this.fromTimeField;
            }
            set {
                this.fromTimeField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public string ToTime {
            get {
                return this.ToTimeField;
            }
            set {
                this.ToTimeField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=6)]
        public DataMonitorQueryType queryType {
            get {
                return this.queryTypeField;
            }
            set {
                this.queryTypeField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=7)]
        public DataMonitoringStatus monitorStatus {
            get {
                return this.monitorStatusField;
            }
            set {
                this.monitorStatusField = value;
            }
        }
        
        [DataMemberAttribute(Order=8)]
        public bool isTaskActionTaken {
            get {
                return this.isTaskActionTakenField;
            }
            set {
                this.isTaskActionTakenField = value;
            }
        }
    }
}
