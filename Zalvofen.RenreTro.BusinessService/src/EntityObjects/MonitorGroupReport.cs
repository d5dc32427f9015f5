namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "MonitorGroupReport", Namespace = "http://www.monitoring-vendor.example/renretro/schemas/entity/alert/1.0")]
    public class MonitorGroupReport : object, System.Runtime.Serialization.IExtensibleDataObject
    {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string xmlDataField;

        private string plainTextField;

        private string shortTextField;

        private MonitorGroupData updatedMonitoringDataField;

        private MonitorStatus monitorStatusField;

        private bool isAutoCorrectedField;

        private SELVETRO.Common.EntityObjects.Notifier.EmailAttachments attachmentNamesField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string xmlData
        {
            get
            {
                return this.xmlDataField;
            }
            set
            {
                this.xmlDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public string plainText
        {
            get
            {
                return this.plainTextField;
            }
            set
            {
                this.plainTextField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string shortText
        {
            get
            {
                return this.shortTextField;
            }
            set
            {
                this.shortTextField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public MonitorGroupData updatedMonitoringData
        {
            get
            {
                return this.updatedMonitoringDataField;
            }
            set
            {
                this.updatedMonitoringDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 4)]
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

        [System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public SELVETRO.Common.EntityObjects.Notifier.EmailAttachments attachmentNames
        {
            get
            {
                return this.attachmentNamesField;
            }
            set
            {
                this.attachmentNamesField = value;
            }
        }
    }
}
