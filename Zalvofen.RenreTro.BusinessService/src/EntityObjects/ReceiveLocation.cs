namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReceiveLocation", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public class ReceiveLocation : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private string descriptionField;
        
        private string receivePortNameField;
        
        private string addressField;
        
        private bool isPrimaryField;
        
        private bool isEnabledField;
        
        private bool isTwoWayField;

        private string receivePipelineDataField;

        private string sendPipelineDataField;
        
        private bool serviceWindowEnabledField;
        
        private bool startDateEnabledField;
        
        private bool endDateEnabledField;

        private ReceiveHandler receiveHandlerField;

        private Pipeline receivePipelineField;
        
        private Pipeline sendPipelineField;
        
        private bool isIgnoreMonitoringField;
        
        private EncryptCertificate encryptCertificateField;
        
        private bool showScheduleWarningField;
        
        private bool isScheduledField;

        private string applicationNameField;

        private string startDateField;

        private string endDateField;

        private string fromTimeField;

        private string toTimeField;

        private RecurrenceSchedule recurrenceScheduleField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=true)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=1)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=true, Order=2)]
        public string receivePortName {
            get {
                return this.receivePortNameField;
            }
            set {
                this.receivePortNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=true, Order=3)]
        public string address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool isPrimary {
            get {
                return this.isPrimaryField;
            }
            set {
                this.isPrimaryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public bool isEnabled {
            get {
                return this.isEnabledField;
            }
            set {
                this.isEnabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public bool isTwoWay {
            get {
                return this.isTwoWayField;
            }
            set {
                this.isTwoWayField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=7)]
        public string receivePipelineData {
            get {
                return this.receivePipelineDataField;
            }
            set {
                this.receivePipelineDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=8)]
        public string sendPipelineData {
            get {
                return this.sendPipelineDataField;
            }
            set {
                this.sendPipelineDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public bool serviceWindowEnabled {
            get {
                return this.serviceWindowEnabledField;
            }
            set {
                this.serviceWindowEnabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public bool startDateEnabled {
            get {
                return this.startDateEnabledField;
            }
            set {
                this.startDateEnabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public bool endDateEnabled {
            get {
                return this.endDateEnabledField;
            }
            set {
                this.endDateEnabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=12)]
        public ReceiveHandler receiveHandler {
            get {
                return this.receiveHandlerField;
            }
            set {
                this.receiveHandlerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=13)]
        public Pipeline receivePipeline {
            get {
                return this.receivePipelineField;
            }
            set {
                this.receivePipelineField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=14)]
        public Pipeline sendPipeline {
            get {
                return this.sendPipelineField;
            }
            set {
                this.sendPipelineField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public bool isIgnoreMonitoring {
            get {
                return this.isIgnoreMonitoringField;
            }
            set {
                this.isIgnoreMonitoringField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=16)]
        public EncryptCertificate encryptCertificate {
            get {
                return this.encryptCertificateField;
            }
            set {
                this.encryptCertificateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public bool showScheduleWarning {
            get {
                return this.showScheduleWarningField;
            }
            set {
                this.showScheduleWarningField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public bool isScheduled {
            get {
                return this.isScheduledField;
            }
            set {
                this.isScheduledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=19)]
        public string applicationName {
            get {
                return this.applicationNameField;
            }
            set {
                this.applicationNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=20)]
        public string startDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=21)]
        public string endDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=22)]
        public string fromTime {
            get {
                return this.fromTimeField;
            }
            set {
                this.fromTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=23)]
        public string toTime {
            get {
                return this.toTimeField;
            }
            set {
                this.toTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, IsRequired=false, Order=24)]
        public RecurrenceSchedule recurrenceSchedule {
            get {
                return this.recurrenceScheduleField;
            }
            set {
                this.recurrenceScheduleField = value;
            }
        }
    }
}
