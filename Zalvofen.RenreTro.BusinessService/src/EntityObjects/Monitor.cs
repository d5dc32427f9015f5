namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "Monitor", Namespace = "http://www.monitoring-vendor.example/renretro/schemas/entity/alert/1.0")]
    public class Monitor : object, System.Runtime.Serialization.IExtensibleDataObject
    {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string nameField;

        private string serializedConfigField;

        private MonitorStatus monitorStatusField;

        private bool isAutoCorrectedField;

        private Issues issuesField;

        private string alarmIdField;

        private AdditionalMonitoringDetails additionalMonitoringDetailsField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string serializedConfig
        {
            get
            {
                return this.serializedConfigField;
            }
            set
            {
                this.serializedConfigField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public MonitorStatus monitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                this.monitorStatusField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
        public bool isAutoCorrected
        {
            get
            {
                return this.isAutoCorrectedField;
            }
            set
            {
                this.isAutoCorrectedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        public Issues issues
        {
            get
            {
                return this.issuesField;
            }
            set
            {
                this.issuesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public string alarmId
        {
            get
            {
                return this.alarmIdField;
            }
            set
            {
                this.alarmIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public AdditionalMonitoringDetails additionalMonitoringDetails
        {
            get
            {
                return this.additionalMonitoringDetailsField;
            }
            set
            {
                this.additionalMonitoringDetailsField = value;
            }
        }
    }
}
