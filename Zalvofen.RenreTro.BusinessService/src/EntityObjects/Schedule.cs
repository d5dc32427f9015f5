namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Schedule", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0")]
    public class Schedule : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int scheduleIdField;
        
        private string scheduleNameField;
        
        private string scheduleTypeField;
        
        private DaySpecificFrequency setOnceField;
        
        private int setDailyIntervalField;
        
        private WeeklyFrequency setWeeklyField;
        
        private MonthlyFrequency setMonthlyField;
        
        private SubDayFrequency setSubdayField;
        
        private ActivePeriod setDurationField;
        
        private string summaryField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int scheduleId {
            get {
                return this.scheduleIdField;
            }
            set {
                this.scheduleIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string scheduleName {
            get {
                return this.scheduleNameField;
            }
            set {
                this.scheduleNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string scheduleType {
            get {
                return this.scheduleTypeField;
            }
            set {
                this.scheduleTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DaySpecificFrequency setOnce {
            get {
                return this.setOnceField;
            }
            set {
                this.setOnceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public int setDailyInterval {
            get {
                return this.setDailyIntervalField;
            }
            set {
                this.setDailyIntervalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public WeeklyFrequency setWeekly {
            get {
                return this.setWeeklyField;
            }
            set {
                this.setWeeklyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public MonthlyFrequency setMonthly {
            get {
                return this.setMonthlyField;
            }
            set {
                this.setMonthlyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public SubDayFrequency setSubday {
            get {
                return this.setSubdayField;
            }
            set {
                this.setSubdayField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public ActivePeriod setDuration {
            get {
                return this.setDurationField;
            }
            set {
                this.setDurationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string summary {
            get {
                return this.summaryField;
            }
            set {
                this.summaryField = value;
            }
        }
    }
}
