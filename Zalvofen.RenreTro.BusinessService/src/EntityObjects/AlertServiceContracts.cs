// Alert service data contracts (alarms, notification channels, maintenance, holiday calendars, alert settings).

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AlertServiceRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class AlertServiceRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AlertServiceResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class AlertServiceResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CheckAlertMaintenanceIsOnResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class CheckAlertMaintenanceIsOnResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CheckBusinessHolidayIsOnResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class CheckBusinessHolidayIsOnResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreateApplicationsAlarmMappingRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class CreateApplicationsAlarmMappingRequest : BaseRequest
    {
        private UserAlarm userAlarmField;
        private ApplicationNames applicationNamesField;
        private ApplicationThreshold thresholdField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApplicationNames applicationNames
        {
            get
            {
                return this.applicationNamesField;
            }
            set
            {
                this.applicationNamesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApplicationThreshold threshold
        {
            get
            {
                return this.thresholdField;
            }
            set
            {
                this.thresholdField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreateUserAlarmRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class CreateUserAlarmRequest : BaseRequest
    {
        private UserAlarm alarmField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public UserAlarm alarm
        {
            get
            {
                return this.alarmField;
            }
            set
            {
                this.alarmField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DatabaseQueryMonitoringRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class DatabaseQueryMonitoringRequest : BaseRequest
    {
        private DatabaseQuery databaseQueryField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DatabaseQuery databaseQuery
        {
            get
            {
                return this.databaseQueryField;
            }
            set
            {
                this.databaseQueryField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteAlertBusinessHolidayCalendarRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class DeleteAlertBusinessHolidayCalendarRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteAlertBusinessHolidayCalendarResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class DeleteAlertBusinessHolidayCalendarResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteUserAlarmApplicationNamesMappingsRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class DeleteUserAlarmApplicationNamesMappingsRequest : BaseRequest
    {
        private UserAlarmApplicationNamesMapping mappingField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public UserAlarmApplicationNamesMapping mapping
        {
            get
            {
                return this.mappingField;
            }
            set
            {
                this.mappingField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DownAlertsCountRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class DownAlertsCountRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string environmentIdField;
        private DateTimeRange dateTimeRangeField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string environmentId
        {
            get
            {
                return this.environmentIdField;
            }
            set
            {
                this.environmentIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DateTimeRange dateTimeRange
        {
            get
            {
                return this.dateTimeRangeField;
            }
            set
            {
                this.dateTimeRangeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DownAlertsCountResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class DownAlertsCountResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAdminNotificationChannelsResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetAdminNotificationChannelsResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAlertBusinessHolidayCalendarResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetAlertBusinessHolidayCalendarResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAlertHistoryByEmailResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetAlertHistoryByEmailResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAlertHistoryByNCResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetAlertHistoryByNCResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAlertHistoryBySMSResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetAlertHistoryBySMSResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAllErrorsAndWarningsForAlarmsRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetAllErrorsAndWarningsForAlarmsRequest : BaseRequest
    {
        private StringList alarmNamesField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList alarmNames
        {
            get
            {
                return this.alarmNamesField;
            }
            set
            {
                this.alarmNamesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAllErrorsAndWarningsForAlarmsResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetAllErrorsAndWarningsForAlarmsResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetApplicationsAlarmMappingRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetApplicationsAlarmMappingRequest : BaseRequest
    {
        private UserAlarm userAlarmField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetArtifactsIgnoreMonitoringResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetArtifactsIgnoreMonitoringResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetConfiguredAlarmsForMonitorRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetConfiguredAlarmsForMonitorRequest : BaseRequest
    {
        private string monitorNameField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string monitorName
        {
            get
            {
                return this.monitorNameField;
            }
            set
            {
                this.monitorNameField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetConfiguredAlarmsForMonitorResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetConfiguredAlarmsForMonitorResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDataMonitoringDashboardFiltersResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetDataMonitoringDashboardFiltersResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetGatewaySettingResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetGatewaySettingResponse : BaseResponse
    {
        private GatewaySetting gatewaySettingField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public GatewaySetting gatewaySetting
        {
            get
            {
                return this.gatewaySettingField;
            }
            set
            {
                this.gatewaySettingField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetHPOMSettingResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetHPOMSettingResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetLatestMonitoringDataRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetLatestMonitoringDataRequest : BaseRequest
    {
        private UserAlarm alarmField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public UserAlarm alarm
        {
            get
            {
                return this.alarmField;
            }
            set
            {
                this.alarmField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetNotificationChannelsResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetNotificationChannelsResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSMTPSettingResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetSMTPSettingResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSQLServerNamesForMonitoringResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetSQLServerNamesForMonitoringResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSystemAlertHistoryResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetSystemAlertHistoryResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetSystemAlertScheduleResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetSystemAlertScheduleResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUserAlarmArtifactsMappingsResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetUserAlarmArtifactsMappingsResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUserAlarmMappingsRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetUserAlarmMappingsRequest : BaseRequest
    {
        private string alarmNameField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string alarmName
        {
            get
            {
                return this.alarmNameField;
            }
            set
            {
                this.alarmNameField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUserAlarmMappingsResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetUserAlarmMappingsResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUserAlarmResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetUserAlarmResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetUserAlarmsResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class GetUserAlarmsResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageAlertBusinessHolidayCalendarRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class ManageAlertBusinessHolidayCalendarRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageAlertBusinessHolidayCalendarResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class ManageAlertBusinessHolidayCalendarResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageAlertMonitorConfigRestRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class ManageAlertMonitorConfigRestRequest : BaseRequest
    {
        private string alarmIdField;
        private string monitorGroupTypeField;
        private string monitorGroupNameField;
        private string monitorNameField;
        private string serializedJsonMonitorConfigField;
        private string commentField;
        private ManageOperation operationField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string monitorGroupType
        {
            get
            {
                return this.monitorGroupTypeField;
            }
            set
            {
                this.monitorGroupTypeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string monitorGroupName
        {
            get
            {
                return this.monitorGroupNameField;
            }
            set
            {
                this.monitorGroupNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string monitorName
        {
            get
            {
                return this.monitorNameField;
            }
            set
            {
                this.monitorNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serializedJsonMonitorConfig
        {
            get
            {
                return this.serializedJsonMonitorConfigField;
            }
            set
            {
                this.serializedJsonMonitorConfigField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageDataMonitoringDashboardFiltersRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class ManageDataMonitoringDashboardFiltersRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageNotificationChannelRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class ManageNotificationChannelRequest : BaseRequest
    {
        private NotificationChannel notificationChannelField;
        private NotificationOperation operationField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public NotificationChannel notificationChannel
        {
            get
            {
                return this.notificationChannelField;
            }
            set
            {
                this.notificationChannelField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public NotificationOperation operation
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RemoveAlertMaintenanceRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class RemoveAlertMaintenanceRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RemoveAllApplicationsAlarmMappingRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class RemoveAllApplicationsAlarmMappingRequest : BaseRequest
    {
        private string alarmNameField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string alarmName
        {
            get
            {
                return this.alarmNameField;
            }
            set
            {
                this.alarmNameField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetAlertMaintenanceRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class SetAlertMaintenanceRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SetAlertMaintenanceResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class SetAlertMaintenanceResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StopAlertMaintenanceResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class StopAlertMaintenanceResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateHPOMSettingResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class UpdateHPOMSettingResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateSystemAlertScheduleRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class UpdateSystemAlertScheduleRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidateNotificationChannelRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class ValidateNotificationChannelRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string channelNameField;
        private string dllNameField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string channelName
        {
            get
            {
                return this.channelNameField;
            }
            set
            {
                this.channelNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dllName
        {
            get
            {
                return this.dllNameField;
            }
            set
            {
                this.dllNameField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidateNotificationChannelResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public partial class ValidateNotificationChannelResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteBusinessHolidayCalendarRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class DeleteBusinessHolidayCalendarRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteBusinessHolidayCalendarResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class DeleteBusinessHolidayCalendarResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetBusinessHolidayCalendarsResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetBusinessHolidayCalendarsResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageBusinessHolidayCalendarRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class ManageBusinessHolidayCalendarRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageBusinessHolidayCalendarResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class ManageBusinessHolidayCalendarResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateBusinessHolidayStatusRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class UpdateBusinessHolidayStatusRequest : BaseRequest
    {
        private BusinessHolidayCalendarList businessHolidayCalendarsField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BusinessHolidayCalendarList businessHolidayCalendars
        {
            get
            {
                return this.businessHolidayCalendarsField;
            }
            set
            {
                this.businessHolidayCalendarsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateBusinessHolidayStatusResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class UpdateBusinessHolidayStatusResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AdvancedEventViewerServiceRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class AdvancedEventViewerServiceRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AdvancedEventViewerServiceResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class AdvancedEventViewerServiceResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DisableAdvancedEventViewerResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class DisableAdvancedEventViewerResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EnableAdvancedEventViewerResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class EnableAdvancedEventViewerResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EventLogMonitoringFilterRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class EventLogMonitoringFilterRequest : BaseRequest
    {
        private EventLogMonitoringFilter eventLogMonitoringFilterField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public EventLogMonitoringFilter eventLogMonitoringFilter
        {
            get
            {
                return this.eventLogMonitoringFilterField;
            }
            set
            {
                this.eventLogMonitoringFilterField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetAdvancedEventViewerServersResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetAdvancedEventViewerServersResponse : BaseResponse
    {
        private EventViewerServers eventViewerServersField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public EventViewerServers eventViewerServers
        {
            get
            {
                return this.eventViewerServersField;
            }
            set
            {
                this.eventViewerServersField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetEventLogMonitoringFilterResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class GetEventLogMonitoringFilterResponse : BaseResponse
    {
        private EventLogMonitoringFilter eventLogMonitoringFilterField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public EventLogMonitoringFilter eventLogMonitoringFilter
        {
            get
            {
                return this.eventLogMonitoringFilterField;
            }
            set
            {
                this.eventLogMonitoringFilterField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IsAdvancedEventViewerEnabledResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class IsAdvancedEventViewerEnabledResponse : BaseResponse
    {
        private bool IsEnabledField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool IsEnabled
        {
            get
            {
                return this.IsEnabledField;
            }
            set
            {
                this.IsEnabledField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageAdvancedEventViewerServerRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/advancedEventViewer/1.0")]
    public partial class ManageAdvancedEventViewerServerRequest : BaseRequest
    {
        private EventViewerServer eventViewerServerField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public EventViewerServer eventViewerServer
        {
            get
            {
                return this.eventViewerServerField;
            }
            set
            {
                this.eventViewerServerField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserAlarm", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class UserAlarm : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string alarmIdField;
        private string nameField;
        private string descriptionField;
        private string createdByField;
        private bool isAlertDisabledField;
        private bool isGlobalAlarmField;
        private bool isTestModeField;
        private bool isAlertASAPField;
        private int alertASAPErrorDetectionCountField;
        private int alertASAPWaitDurationInMinutesField;
        private int alertResetDurationInMinutesField;
        private bool isContinuousErrorRestrictedField;
        private int continuousErrorMaxCountField;
        private bool isAlertOnCorrectionField;
        private bool isAlertHPOMEnabledField;
        private bool isAlertRestEndpointEnabledField;
        private bool isAlertEventVwrEnabledField;
        private string eventIdField;
        private bool isAlertProcessMonitoringField;
        private bool isAlertProcessMonitoringOnSuccessField;
        private bool isAlertHealthMonitoringField;
        private bool isHighImportanceEmailField;
        private string commaSeparatedEmailsField;
        private string commaSeparatedSMSNumbersField;
        private int emailTemplateIdField;
        private string emailTemplateNameField;
        private DaysOfWeek daysOfWeekField;
        private TimeOfDays timeOfDaysField;
        private bool isThresholdRestrictedField;
        private DaysOfWeek thresholdDaysOfWeekField;
        private System.DateTime thresholdRestrictStartTimeField;
        private System.DateTime thresholdRestrictEndTimeField;
        private NotificationChannelForAlarmList notificationChannelsField;
        private bool isAlertHasMappingsField;
        private int errorsCountField;
        private int warningsCountField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string createdBy
        {
            get
            {
                return this.createdByField;
            }
            set
            {
                this.createdByField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isAlertDisabled
        {
            get
            {
                return this.isAlertDisabledField;
            }
            set
            {
                this.isAlertDisabledField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isGlobalAlarm
        {
            get
            {
                return this.isGlobalAlarmField;
            }
            set
            {
                this.isGlobalAlarmField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isTestMode
        {
            get
            {
                return this.isTestModeField;
            }
            set
            {
                this.isTestModeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isAlertASAP
        {
            get
            {
                return this.isAlertASAPField;
            }
            set
            {
                this.isAlertASAPField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int alertASAPErrorDetectionCount
        {
            get
            {
                return this.alertASAPErrorDetectionCountField;
            }
            set
            {
                this.alertASAPErrorDetectionCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int alertASAPWaitDurationInMinutes
        {
            get
            {
                return this.alertASAPWaitDurationInMinutesField;
            }
            set
            {
                this.alertASAPWaitDurationInMinutesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int alertResetDurationInMinutes
        {
            get
            {
                return this.alertResetDurationInMinutesField;
            }
            set
            {
                this.alertResetDurationInMinutesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isContinuousErrorRestricted
        {
            get
            {
                return this.isContinuousErrorRestrictedField;
            }
            set
            {
                this.isContinuousErrorRestrictedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int continuousErrorMaxCount
        {
            get
            {
                return this.continuousErrorMaxCountField;
            }
            set
            {
                this.continuousErrorMaxCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isAlertOnCorrection
        {
            get
            {
                return this.isAlertOnCorrectionField;
            }
            set
            {
                this.isAlertOnCorrectionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isAlertHPOMEnabled
        {
            get
            {
                return this.isAlertHPOMEnabledField;
            }
            set
            {
                this.isAlertHPOMEnabledField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isAlertRestEndpointEnabled
        {
            get
            {
                return this.isAlertRestEndpointEnabledField;
            }
            set
            {
                this.isAlertRestEndpointEnabledField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isAlertEventVwrEnabled
        {
            get
            {
                return this.isAlertEventVwrEnabledField;
            }
            set
            {
                this.isAlertEventVwrEnabledField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string eventId
        {
            get
            {
                return this.eventIdField;
            }
            set
            {
                this.eventIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isAlertProcessMonitoring
        {
            get
            {
                return this.isAlertProcessMonitoringField;
            }
            set
            {
                this.isAlertProcessMonitoringField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isAlertProcessMonitoringOnSuccess
        {
            get
            {
                return this.isAlertProcessMonitoringOnSuccessField;
            }
            set
            {
                this.isAlertProcessMonitoringOnSuccessField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isAlertHealthMonitoring
        {
            get
            {
                return this.isAlertHealthMonitoringField;
            }
            set
            {
                this.isAlertHealthMonitoringField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isHighImportanceEmail
        {
            get
            {
                return this.isHighImportanceEmailField;
            }
            set
            {
                this.isHighImportanceEmailField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string commaSeparatedEmails
        {
            get
            {
                return this.commaSeparatedEmailsField;
            }
            set
            {
                this.commaSeparatedEmailsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string commaSeparatedSMSNumbers
        {
            get
            {
                return this.commaSeparatedSMSNumbersField;
            }
            set
            {
                this.commaSeparatedSMSNumbersField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int emailTemplateId
        {
            get
            {
                return this.emailTemplateIdField;
            }
            set
            {
                this.emailTemplateIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string emailTemplateName
        {
            get
            {
                return this.emailTemplateNameField;
            }
            set
            {
                this.emailTemplateNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DaysOfWeek daysOfWeek
        {
            get
            {
                return this.daysOfWeekField;
            }
            set
            {
                this.daysOfWeekField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TimeOfDays timeOfDays
        {
            get
            {
                return this.timeOfDaysField;
            }
            set
            {
                this.timeOfDaysField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isThresholdRestricted
        {
            get
            {
                return this.isThresholdRestrictedField;
            }
            set
            {
                this.isThresholdRestrictedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DaysOfWeek thresholdDaysOfWeek
        {
            get
            {
                return this.thresholdDaysOfWeekField;
            }
            set
            {
                this.thresholdDaysOfWeekField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime thresholdRestrictStartTime
        {
            get
            {
                return this.thresholdRestrictStartTimeField;
            }
            set
            {
                this.thresholdRestrictStartTimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime thresholdRestrictEndTime
        {
            get
            {
                return this.thresholdRestrictEndTimeField;
            }
            set
            {
                this.thresholdRestrictEndTimeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public NotificationChannelForAlarmList notificationChannels
        {
            get
            {
                return this.notificationChannelsField;
            }
            set
            {
                this.notificationChannelsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isAlertHasMappings
        {
            get
            {
                return this.isAlertHasMappingsField;
            }
            set
            {
                this.isAlertHasMappingsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int errorsCount
        {
            get
            {
                return this.errorsCountField;
            }
            set
            {
                this.errorsCountField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int warningsCount
        {
            get
            {
                return this.warningsCountField;
            }
            set
            {
                this.warningsCountField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="UserAlarms", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="alarm")]
    public class UserAlarms : System.Collections.Generic.List<UserAlarm>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NotificationChannelForAlarm", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class NotificationChannelForAlarm : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string IdField;
        private string channelIdField;
        private string logoUrlField;
        private string serializedAlarmPropertyValueField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Id
        {
            get
            {
                return this.IdField;
            }
            set
            {
                this.IdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string channelId
        {
            get
            {
                return this.channelIdField;
            }
            set
            {
                this.channelIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string logoUrl
        {
            get
            {
                return this.logoUrlField;
            }
            set
            {
                this.logoUrlField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string serializedAlarmPropertyValue
        {
            get
            {
                return this.serializedAlarmPropertyValueField;
            }
            set
            {
                this.serializedAlarmPropertyValueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="NotificationChannelForAlarmList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="notificationChannel")]
    public class NotificationChannelForAlarmList : System.Collections.Generic.List<NotificationChannelForAlarm>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="NotificationChannelList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="notificationChannel")]
    public class NotificationChannelList : System.Collections.Generic.List<NotificationChannel>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AdminNotificationChannels", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="adminNotificationChannel")]
    public class AdminNotificationChannels : System.Collections.Generic.List<AdminNotificationChannel>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AssociatedAlarmsList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="associatedAlarms")]
    public class AssociatedAlarmsList : System.Collections.Generic.List<AssociatedAlarms>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AlarmCountList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="alarmCount")]
    public class AlarmCountList : System.Collections.Generic.List<AlarmCount>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AlarmConfigurationList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="alarmConfiguration")]
    public class AlarmConfigurationList : System.Collections.Generic.List<AlarmConfiguration>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AlertHistoryByEmailCollection", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="alertHistoryByEmail")]
    public class AlertHistoryByEmailCollection : System.Collections.Generic.List<AlertHistoryByEmail>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AlertHistoryByNCCollection", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="alertHistoryByNC")]
    public class AlertHistoryByNCCollection : System.Collections.Generic.List<AlertHistoryByNC>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AlertHistoryBySMSCollection", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="alertHistoryBySMS")]
    public class AlertHistoryBySMSCollection : System.Collections.Generic.List<AlertHistoryBySMS>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SystemAlertHistoryCollection", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="systemAlertHistory")]
    public class SystemAlertHistoryCollection : System.Collections.Generic.List<SystemAlertHistory>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SystemAlertTrigger", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class SystemAlertTrigger : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string triggerKeyField;
        private string triggerSerializedConfigField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string triggerKey
        {
            get
            {
                return this.triggerKeyField;
            }
            set
            {
                this.triggerKeyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string triggerSerializedConfig
        {
            get
            {
                return this.triggerSerializedConfigField;
            }
            set
            {
                this.triggerSerializedConfigField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="SystemAlertTriggerCollection", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="systemAlertTrigger")]
    public class SystemAlertTriggerCollection : System.Collections.Generic.List<SystemAlertTrigger>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AlertMaintenances", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="alertMaintenance")]
    public class AlertMaintenances : System.Collections.Generic.List<AlertMaintenance>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AlertMaintenancesBeforeMigration", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="alertMaintenance")]
    public class AlertMaintenancesBeforeMigration : System.Collections.Generic.List<AlertMaintenanceBeforeMigration>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="HistoricalAlertMaintenances", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="historicalAlertMaintenance")]
    public class HistoricalAlertMaintenances : System.Collections.Generic.List<HistoricalAlertMaintenance>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BusinessHolidayCalendarList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="businessHolidayCalendar")]
    public class BusinessHolidayCalendarList : System.Collections.Generic.List<BusinessHolidayCalendar>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConfiguredAlarm", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class ConfiguredAlarm : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string alarmIdField;
        private string alarmNameField;
        private string monitoredGroupNameField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string alarmName
        {
            get
            {
                return this.alarmNameField;
            }
            set
            {
                this.alarmNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string monitoredGroupName
        {
            get
            {
                return this.monitoredGroupNameField;
            }
            set
            {
                this.monitoredGroupNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ConfiguredAlarms", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="configuredAlarm")]
    public class ConfiguredAlarms : System.Collections.Generic.List<ConfiguredAlarm>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="EventViewerServers", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="eventViewerServer")]
    public class EventViewerServers : System.Collections.Generic.List<EventViewerServer>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DataMonitoringDashboardFilters", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="dataMonitoringDashboardFilter")]
    public class DataMonitoringDashboardFilters : System.Collections.Generic.List<DataMonitoringDashboardFilter>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MBVThreshold", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class MBVThreshold : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private int maxCriticalErrorsField;
        private int maxNonCriticalErrorsField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int maxCriticalErrors
        {
            get
            {
                return this.maxCriticalErrorsField;
            }
            set
            {
                this.maxCriticalErrorsField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int maxNonCriticalErrors
        {
            get
            {
                return this.maxNonCriticalErrorsField;
            }
            set
            {
                this.maxNonCriticalErrorsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ApplicationName", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class ApplicationName : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;
        private bool isSelectedField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isSelected
        {
            get
            {
                return this.isSelectedField;
            }
            set
            {
                this.isSelectedField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ApplicationNames", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="applicationName")]
    public class ApplicationNames : System.Collections.Generic.List<ApplicationName>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserAlarmApplicationNamesMapping", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class UserAlarmApplicationNamesMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private UserAlarm userAlarmField;
        private ApplicationNames applicationNamesField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApplicationNames applicationNames
        {
            get
            {
                return this.applicationNamesField;
            }
            set
            {
                this.applicationNamesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SMTPSSLMode", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public enum SMTPSSLMode : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        None,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoSSL,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Auto,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DedicatedSSLPort,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProcessMonitorPortType", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public enum ProcessMonitorPortType : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReceivePort,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        SendPort,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        OnRamp,

        // Quick alarm configuration and the import of process monitors name the two port kinds
        // Receive and Send; they are the same values as ReceivePort and SendPort.
        Receive = ReceivePort,

        Send = SendPort,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IssueType", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public enum IssueType : int
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Warning,
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonitorErrorDescription", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class MonitorErrorDescription : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string keyField;
        private string valueField;
        private int countField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int count
        {
            get
            {
                return this.countField;
            }
            set
            {
                this.countField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="MonitorErrorDescriptions", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="monitorErrorDescription")]
    public class MonitorErrorDescriptions : System.Collections.Generic.List<MonitorErrorDescription>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="Issues", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="issue")]
    public class Issues : System.Collections.Generic.List<Issue>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="Monitors", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="monitor")]
    public class Monitors : System.Collections.Generic.List<Monitor>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="MonitorGroups", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="monitorGroups")]
    public class MonitorGroups : System.Collections.Generic.List<MonitorGroup>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="MonitoringDataList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="monitoringData")]
    public class MonitoringDataList : System.Collections.Generic.List<MonitoringData>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AdditionalMonitoringDetails", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="additionalMonitoringDetail")]
    public class AdditionalMonitoringDetails : System.Collections.Generic.List<AdditionalMonitoringDetail>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ChildNodeMonitoringDetails", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="childNodeMonitoringDetail")]
    public class ChildNodeMonitoringDetails : System.Collections.Generic.List<ChildNodeMonitoringDetail>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="AdvancedFilters", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="advancedFilter")]
    public class AdvancedFilters : System.Collections.Generic.List<AdvancedFilter>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="MappingSections", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="mappingSection")]
    public class MappingSections : System.Collections.Generic.List<MappingSection>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonitoringEventLogOperation", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public enum MonitoringEventLogOperation : int
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GatewayProxy", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public partial class GatewayProxy : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string serverField;
        private int portField;
        private bool useDefaultCredentialField;
        private string domainField;
        private string userNameField;
        private string passwordField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string server
        {
            get
            {
                return this.serverField;
            }
            set
            {
                this.serverField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool useDefaultCredential
        {
            get
            {
                return this.useDefaultCredentialField;
            }
            set
            {
                this.useDefaultCredentialField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string domain
        {
            get
            {
                return this.domainField;
            }
            set
            {
                this.domainField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string userName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }
    }
}
