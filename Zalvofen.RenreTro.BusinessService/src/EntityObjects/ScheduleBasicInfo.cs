using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="ScheduleBasicInfo", Namespace="http://www.zalvofen.example/renretro/schemas/entity/scheduler/1.0")]
    public class ScheduleBasicInfo : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private int scheduleIdField;
        
        private string scheduleNameField;
        
        private string alarmNameField;
        
        private string scheduleSummaryField;
        
        private string nextRunDateTimeField;
        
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

        [DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string alarmName {
            get {
                return this.alarmNameField;
            }
            set {
                this.alarmNameField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string scheduleSummary {
            get {
                return this.scheduleSummaryField;
            }
            set {
                this.scheduleSummaryField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string nextRunDateTime {
            get {
                return this.nextRunDateTimeField;
            }
            set {
                this.nextRunDateTimeField = value;
            }
        }
    }
}
