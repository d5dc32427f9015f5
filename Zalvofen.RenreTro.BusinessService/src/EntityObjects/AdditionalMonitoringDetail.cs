namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "AdditionalMonitoringDetail", Namespace = "http://www.monitoring-vendor.example/renretro/schemas/entity/alert/1.0")]
    public class AdditionalMonitoringDetail : object, System.Runtime.Serialization.IExtensibleDataObject
    {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string idField;

        private string nameField;

        private MonitorStatus monitorStatusField;
        
        private MonitorStatus overallSubscriptionsMonitorStatusField;

        private bool isAutoCorrectedField;

        private bool isAnyIssuesField;

        private Issues issuesField;

        private ChildNodeMonitoringDetails childNodeMonitoringDetailsField;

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
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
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
        public MonitorStatus overallSubscriptionsMonitorStatus
        {
            get
            {
                return this.overallSubscriptionsMonitorStatusField;
            }
            set
            {
                this.overallSubscriptionsMonitorStatusField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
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

        [System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
        public bool isAnyIssues
        {
            get
            {
                return this.isAnyIssuesField;
            }
            set
            {
                this.isAnyIssuesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public ChildNodeMonitoringDetails childNodeMonitoringDetails
        {
            get
            {
                return this.childNodeMonitoringDetailsField;
            }
            set
            {
                this.childNodeMonitoringDetailsField = value;
            }
        }
    }
}
