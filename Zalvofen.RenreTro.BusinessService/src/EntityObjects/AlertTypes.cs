using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAlertMonitorConfigResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public class GetAlertMonitorConfigResponse : BaseResponse
    {

        private string serializedMonitorConfigField;

        private MonitorStatus monitorStatusField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string serializedMonitorConfig
        {
            get
            {
                return this.serializedMonitorConfigField;
            }
            set
            {
                this.serializedMonitorConfigField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetLatestMonitoringDataResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public class GetLatestMonitoringDataResponse : BaseResponse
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ManageAlertMonitorConfigResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public class ManageAlertMonitorConfigResponse : BaseResponse
    {
        private string serializedMonitorConfigField;

        private MonitorStatus monitorStatusField;

        private ManageOperation operationField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string serializedMonitorConfig
        {
            get
            {
                return this.serializedMonitorConfigField;
            }
            set
            {
                this.serializedMonitorConfigField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 1)]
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

        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public ManageOperation operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "VerifyHPOMSettingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public class VerifyHPOMSettingResponse : BaseResponse
    {

        private string hostNameField;

        private string incidentIDField;

        private HPOMSetting hpomSettingField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string hostName
        {
            get
            {
                return this.hostNameField;
            }
            set
            {
                this.hostNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string incidentID
        {
            get
            {
                return this.incidentIDField;
            }
            set
            {
                this.incidentIDField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false , Order  = 2)]
        public HPOMSetting hpomSetting
        {
            get
            {
                return this.hpomSettingField;
            }
            set
            {
                this.hpomSettingField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CreateQuickAlarmConfigurationResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public class CreateQuickAlarmConfigurationResponse : BaseResponse
    {

        private bool isAlarmCreatedField;

        private bool isBizTalkServerConfiguredField;

        private bool isSqlJobsConfiguredField;

        private bool isHostInstanceConfiguredField;

        private bool isHostThrottlingConfiguredField;

        private bool isReceiveLocationConfiguredField;

        private bool isSendPortConfiguredField;

        private bool isOrcehstrationConfiguredField;

        private bool isSendPortGroupConfiguredField;

        private bool isMessageBoxMonitoringConfiguredField;

        private bool isProcessMonitoringConfiguredField;

        private bool isBAMMonitoringConfiguredField;

        private bool isEDIMonitoringConfiguredField;

        private bool isESBMonitoringConfiguredField;

        private bool isTrackingMonitoringConfiguredField;

        private bool isDatabaseSizeConfiguredField;

        private bool isAlertCreatedField;

        private UserAlarm userAlarmField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isAlarmCreated
        {
            get
            {
                return this.isAlarmCreatedField;
            }
            set
            {
                this.isAlarmCreatedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isBizTalkServerConfigured
        {
            get
            {
                return this.isBizTalkServerConfiguredField;
            }
            set
            {
                this.isBizTalkServerConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isSqlJobsConfigured
        {
            get
            {
                return this.isSqlJobsConfiguredField;
            }
            set
            {
                this.isSqlJobsConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 3)]
        public bool isHostInstanceConfigured
        {
            get
            {
                return this.isHostInstanceConfiguredField;
            }
            set
            {
                this.isHostInstanceConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 4)]
        public bool isHostThrottlingConfigured
        {
            get
            {
                return this.isHostThrottlingConfiguredField;
            }
            set
            {
                this.isHostThrottlingConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 5)]
        public bool isReceiveLocationConfigured
        {
            get
            {
                return this.isReceiveLocationConfiguredField;
            }
            set
            {
                this.isReceiveLocationConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 6)]
        public bool isSendPortConfigured
        {
            get
            {
                return this.isSendPortConfiguredField;
            }
            set
            {
                this.isSendPortConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 7)]
        public bool isOrcehstrationConfigured
        {
            get
            {
                return this.isOrcehstrationConfiguredField;
            }
            set
            {
                this.isOrcehstrationConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 8)]
        public bool isSendPortGroupConfigured
        {
            get
            {
                return this.isSendPortGroupConfiguredField;
            }
            set
            {
                this.isSendPortGroupConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 9)]
        public bool isMessageBoxMonitoringConfigured
        {
            get
            {
                return this.isMessageBoxMonitoringConfiguredField;
            }
            set
            {
                this.isMessageBoxMonitoringConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 10)]
        public bool isProcessMonitoringConfigured
        {
            get
            {
                return this.isProcessMonitoringConfiguredField;
            }
            set
            {
                this.isProcessMonitoringConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 11)]
        public bool isBAMMonitoringConfigured
        {
            get
            {
                return this.isBAMMonitoringConfiguredField;
            }
            set
            {
                this.isBAMMonitoringConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 12)]
        public bool isEDIMonitoringConfigured
        {
            get
            {
                return this.isEDIMonitoringConfiguredField;
            }
            set
            {
                this.isEDIMonitoringConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 13)]
        public bool isESBMonitoringConfigured
        {
            get
            {
                return this.isESBMonitoringConfiguredField;
            }
            set
            {
                this.isESBMonitoringConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 14)]
        public bool isTrackingMonitoringConfigured
        {
            get
            {
                return this.isTrackingMonitoringConfiguredField;
            }
            set
            {
                this.isTrackingMonitoringConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 15)]
        public bool isDatabaseSizeConfigured
        {
            get
            {
                return this.isDatabaseSizeConfiguredField;
            }
            set
            {
                this.isDatabaseSizeConfiguredField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 16)]
        public bool isAlertCreated
        {
            get
            {
                return this.isAlertCreatedField;
            }
            set
            {
                this.isAlertCreatedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 17)]
        public UserAlarm userAlarm
        {
            get
            {
                return this.userAlarmField;
            }
            set
            {
                this.userAlarmField = value;
            }
        }
    }

}
