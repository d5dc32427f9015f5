// Members of the alert service data contracts that Main.AlertBusinessService fills or reads.
// The contracts themselves stand in AlertServiceContracts.cs and its neighbours; these are their other partial halves.
using System.Runtime.Serialization;
using AuthenticationMode = SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects.AuthenticationMode;
using ApplicationUnMappedArtifacts = SELVETRO.Plugin.BizTalkArtifacts.Common.EntityObjects.ApplicationUnMappedArtifacts;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    public partial class GetSMTPSettingResponse { [DataMember(EmitDefaultValue = false)] public SMTPSetting smtpSetting { get; set; } }

    public partial class GetHPOMSettingResponse { [DataMember(EmitDefaultValue = false)] public HPOMSetting hpomSetting { get; set; } }

    public partial class GetEmailFormatResponse { [DataMember(EmitDefaultValue = false)] public EmailFormat emailFormat { get; set; } }

    public partial class GetSystemAlertScheduleResponse { [DataMember(EmitDefaultValue = false)] public SystemAlertSchedule systemAlertSchedule { get; set; } }

    public partial class UpdateSystemAlertScheduleRequest { [DataMember(EmitDefaultValue = false)] public SystemAlertSchedule systemAlertSchedule { get; set; } }

    public partial class GetAdminNotificationChannelsResponse { [DataMember(EmitDefaultValue = false)] public AdminNotificationChannels adminNotificationChannels { get; set; } }

    public partial class ManageDataMonitoringDashboardFiltersRequest { [DataMember(EmitDefaultValue = false)] public DataMonitoringDashboardFilters dataMonitoringDashboardFilters { get; set; } }

    public partial class GetDataMonitoringDashboardFiltersResponse { [DataMember(EmitDefaultValue = false)] public DataMonitoringDashboardFilters dataMonitoringDashboardFilters { get; set; } }

    public partial class SetAlertMaintenanceRequest { [DataMember(EmitDefaultValue = false)] public AlertMaintenance alertMaintenance { get; set; } }

    public partial class SetAlertMaintenanceResponse { [DataMember(EmitDefaultValue = false)] public string maintenanceId { get; set; } }

    public partial class RemoveAlertMaintenanceRequest { [DataMember(EmitDefaultValue = false)] public StringList maintenanceIds { get; set; } }

    public partial class CheckAlertMaintenanceIsOnResponse
    {
        /// <summary>
        /// Without EmitDefaultValue=false this flag is always written, false included, so a caller
        /// always gets an explicit yes or no and need not guess from a missing element whether
        /// maintenance is on.
        /// </summary>
        [DataMember] public bool isMaintenanceOn { get; set; }
        /// <summary>
        /// This element is left out of the message whenever the property is null, so readers must
        /// treat a missing element as null. The flag above decides the answer; this object only
        /// adds detail when it is set.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public AlertMaintenance alertMaintenance { get; set; }
    }

    public partial class CheckBusinessHolidayIsOnResponse { [DataMember] public bool isBusinessHolidayOn { get; set; } }

    public partial class GetUserAlarmsResponse { [DataMember(EmitDefaultValue = false)] public UserAlarms userAlarms { get; set; } }

    public partial class GetUserAlarmResponse { [DataMember(EmitDefaultValue = false)] public UserAlarm userAlarm { get; set; } }

    public partial class GetUserAlarmMappingsResponse { [DataMember(EmitDefaultValue = false)] public AlarmMappings alarmMappings { get; set; } }

    public partial class DatabaseQuery
    {
        /// <summary>
        /// As with every DataMember here, the property name is the element name on the wire because
        /// no Name is given, so renaming a property breaks existing clients. These members merge
        /// into the same DatabaseQuery contract as its generated half.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string sqlInstanceName { get; set; }
        /// <summary>
        /// Omitted when null, like the instance name. A request that leaves it out reaches the
        /// service as null rather than as an empty string, so the server-side checks must handle
        /// null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string sqlDatabaseName { get; set; }
        /// <summary>
        /// This enum member has no EmitDefaultValue=false, so it is always serialized, including
        /// when it holds the enum's default value. A client that never sets it still sends that
        /// default rather than leaving it unspecified.
        /// </summary>
        [DataMember] public AuthenticationMode authenticationMode { get; set; }
        /// <summary>
        /// Written only when non-null. It is read together with authenticationMode, which decides
        /// whether a user name is needed at all.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string userName { get; set; }
        /// <summary>
        /// Carried in the contract like the other strings and sent only when non-null. Any change
        /// to how it is filled or read has to keep both sides of the request in step.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string password { get; set; }
        /// <summary>
        /// Omitted when null. With no Order set on these members, DataContractSerializer writes
        /// them in alphabetical order, so adding a member may change the element order that clients
        /// see.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string sqlQuery { get; set; }
    }

    public partial class GetAlertHistoryByEmailResponse { [DataMember(EmitDefaultValue = false)] public AlertHistoryByEmailCollection alertHistoryByEmailCollection { get; set; } }

    public partial class GetAlertHistoryBySMSResponse { [DataMember(EmitDefaultValue = false)] public AlertHistoryBySMSCollection alertHistoryBySMSCollection { get; set; } }

    public partial class GetAlertHistoryByNCResponse { [DataMember(EmitDefaultValue = false)] public AlertHistoryByNCCollection alertHistoryByNCCollection { get; set; } }

    public partial class GetSystemAlertHistoryResponse { [DataMember(EmitDefaultValue = false)] public SystemAlertHistoryCollection systemAlertHistoryCollection { get; set; } }

    public partial class GetConfiguredAlarmsForMonitorResponse { [DataMember(EmitDefaultValue = false)] public ConfiguredAlarms configuredAlarms { get; set; } }

    public partial class GetAllErrorsAndWarningsForAlarmsResponse { [DataMember(EmitDefaultValue = false)] public MonitoringDataList monitoringDataList { get; set; } }

    public partial class GetWebEndPointCountResponse { [DataMember] public int count { get; set; } }

    public partial class GetApplicationUnMappedArtifactsResponse { [DataMember(EmitDefaultValue = false)] public ApplicationUnMappedArtifacts applicationUnMappedArtifacts { get; set; } }

    public partial class GetArtifactsIgnoreMonitoringResponse { [DataMember(EmitDefaultValue = false)] public ApplicationUnMappedArtifacts applicationUnMappedArtifacts { get; set; } }

    public partial class GetUserAlarmArtifactsMappingsResponse { [DataMember(EmitDefaultValue = false)] public UserAlarmArtifactsMappings userAlarmArtifactsMappings { get; set; } }

    public partial class GetConfiguredSQLServerNamesResponse { [DataMember(EmitDefaultValue = false)] public StringList sqlServerNames { get; set; } }

    public partial class GetSQLServerNamesForMonitoringResponse { [DataMember(EmitDefaultValue = false)] public SQLServerNodeNames sqlServerNodeNames { get; set; } }

    public partial class GetAlertBusinessHolidayCalendarResponse { [DataMember(EmitDefaultValue = false)] public EnvironmentBusinessHolidayCalendar environmentBusinessHolidayCalendar { get; set; } }

    public partial class ManageAlertBusinessHolidayCalendarRequest { [DataMember(EmitDefaultValue = false)] public EnvironmentBusinessHolidayCalendar environmentBusinessHolidayCalendar { get; set; } }

    public partial class DeleteAlertBusinessHolidayCalendarRequest { [DataMember(EmitDefaultValue = false)] public string environmentId { get; set; } }

    public partial class DownAlertsCountResponse { [DataMember(EmitDefaultValue = false)] public AlarmCountList alarmCountList { get; set; } }

    public partial class GetNotificationChannelsResponse { [DataMember(EmitDefaultValue = false)] public NotificationChannelList notificationChannels { get; set; } }

    public partial class ValidateNotificationChannelResponse { [DataMember(EmitDefaultValue = false)] public NotificationChannel notificationChannel { get; set; } }

    public partial class GetBizTalkGroupDashboardConfigurationResponse { [DataMember(EmitDefaultValue = false)] public BizTalkGroupDashboardSettings bizTalkGroupDashboardSettings { get; set; } }

    // GraphDataBusinessService.GetThrottlingData (DataPoints must be partial in AnalyticsContracts.cs)
    public partial class DataPoints
    {
        /// <summary>
        /// Omitted from the serialized DataPoints when null, so a client that reads only the
        /// throttling part can get a result without graph points, and the reverse also holds.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public GraphPoints graphPoints { get; set; }
        /// <summary>
        /// Also dropped when null. Because DataPoints is partial, these two members join whatever
        /// its other half declares, and a member name repeated there would not compile.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public ThrottlingErrors throttlingErrors { get; set; }
    }
}
