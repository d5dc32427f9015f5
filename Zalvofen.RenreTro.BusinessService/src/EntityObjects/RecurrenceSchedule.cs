namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RecurrenceSchedule", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public class RecurrenceSchedule : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool autoAdjustToDaylightSavingField;
        
        private StringList daysofWeekField;
        
        private bool lastDayofMonthField;
        
        private StringList monthDaysField;
        
        private StringList monthsField;
        
        private StringList ordinalDayofWeekField;
        
        private StringList ordinalScheduleField;
        
        private string recurFromField;
        
        private int recurIntervalField;
        
        private RecurrenceType recurrenceSchTypeField;
        
        private bool scheduleIsOrdinalField;

        private string scheduleTimeZoneField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool autoAdjustToDaylightSaving {
            get {
                return this.autoAdjustToDaylightSavingField;
            }
            set {
                this.autoAdjustToDaylightSavingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList daysofWeek {
            get {
                return this.daysofWeekField;
            }
            set {
                this.daysofWeekField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool lastDayofMonth {
            get {
                return this.lastDayofMonthField;
            }
            set {
                this.lastDayofMonthField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList monthDays {
            get {
                return this.monthDaysField;
            }
            set {
                this.monthDaysField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList months {
            get {
                return this.monthsField;
            }
            set {
                this.monthsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList ordinalDayofWeek {
            get {
                return this.ordinalDayofWeekField;
            }
            set {
                this.ordinalDayofWeekField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList ordinalSchedule {
            get {
                return this.ordinalScheduleField;
            }
            set {
                this.ordinalScheduleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string recurFrom {
            get {
                return this.recurFromField;
            }
            set {
                this.recurFromField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int recurInterval {
            get {
                return this.recurIntervalField;
            }
            set {
                this.recurIntervalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RecurrenceType recurrenceSchType {
            get {
                return this.recurrenceSchTypeField;
            }
            set {
                this.recurrenceSchTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool scheduleIsOrdinal {
            get {
                return this.scheduleIsOrdinalField;
            }
            set {
                this.scheduleIsOrdinalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false)]
        public string scheduleTimeZone {
            get {
                return this.scheduleTimeZoneField;
            }
            set {
                this.scheduleTimeZoneField = value;
            }
        }
    }
}
