namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetGlobalAlarmStatusResponse", Namespace = "http://www.vendor.example/renretro/schemas/service/admin/1.0")]
    public class GetGlobalAlarmStatusResponse : BaseResponse
    {
        private MonitoringDataList monitoringDataListField;

        private MonitoringServiceHealth monitoringServiceHealthField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MonitoringDataList monitoringDataList
        {
            get
            {
                return this.monitoringDataListField;
            }
            set
            {
                this.monitoringDataListField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MonitoringServiceHealth monitoringServiceHealth
        {
            get
            {
                return this.monitoringServiceHealthField;
            }
            set
            {
                this.monitoringServiceHealthField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ManageBizTalkGroupDashboardConfigResponse", Namespace = "http://www.vendor.example/renretro/schemas/service/admin/1.0")]
    public class ManageBizTalkGroupDashboardConfigResponse : BaseResponse
    {
        private MonitoringDataList monitoringDataListField;

        private MonitoringServiceHealth monitoringServiceHealthField;

        private bool isDashboardEnabledField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MonitoringDataList monitoringDataList
        {
            get
            {
                return this.monitoringDataListField;
            }
            set
            {
                this.monitoringDataListField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public MonitoringServiceHealth monitoringServiceHealth
        {
            get
            {
                return this.monitoringServiceHealthField;
            }
            set
            {
                this.monitoringServiceHealthField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public bool isDashboardEnabled
        {
            get
            {
                return this.isDashboardEnabledField;
            }
            set
            {
                this.isDashboardEnabledField = value;
            }
        }
    }
}
