// Data contract members that only the admin operations of Main.AdminBusinessService (AdminBusinessService.EnvironmentsAndUsers.cs) fill
// or read, and the environment statistics entities.

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    public partial class GetAllEnvironmentStatisticsInfoListResponse { [DataMember(EmitDefaultValue = false)] public EnvironmentStatisticsInfoList environmentStatisticsInfoList { get; set; } }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class EnvironmentStatisticsInfo : IExtensibleDataObject
    {
        /// <summary>
        /// Because no member sets Order, DataContractSerializer writes these elements
        /// alphabetically rather than in declaration order: currentTime, environmentId,
        /// environmentName, servers. EmitDefaultValue=false leaves a null string out of the message
        /// entirely instead of writing a nil element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string environmentId { get; set; }
        [DataMember(EmitDefaultValue = false)] public string environmentName { get; set; }
        /// <summary>
        /// This is a plain string, not a DateTime, so its format is whatever the code filling it
        /// writes; nothing here parses or checks it.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string currentTime { get; set; }
        /// <summary>
        /// This is a nested list with one ServerStatisticsInfo per server. A null list is omitted,
        /// while an empty list is written as an empty element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public ServerStatisticsInfoList servers { get; set; }
        /// <summary>
        /// This is not a DataMember. DataContractSerializer fills it with any unrecognised elements
        /// on read and writes them back on write, so a message carrying extra members survives a
        /// round trip.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Subclassing List adds no members. CollectionDataContract only names each element
    /// environmentStatisticsInfo, in the same namespace as the item type.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "environmentStatisticsInfo")]
    public class EnvironmentStatisticsInfoList : List<EnvironmentStatisticsInfo>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class ServerStatisticsInfo : IExtensibleDataObject
    {
        /// <summary>
        /// On the wire the members are ordered alphabetically: cpuUsage, memoryUsage, serverName. A
        /// null serverName is dropped.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string serverName { get; set; }
        /// <summary>
        /// When this is null, the whole cpuUsage element is missing. Readers must treat a missing
        /// element as null, not as zero usage.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public CPUUsage cpuUsage { get; set; }
        [DataMember(EmitDefaultValue = false)] public MemoryUsage memoryUsage { get; set; }
        /// <summary>
        /// This round-trips unknown elements on each server entry, the same way
        /// EnvironmentStatisticsInfo.ExtensionData does.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each item is written as serverStatisticsInfo. This is the type of
    /// EnvironmentStatisticsInfo.servers.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "serverStatisticsInfo")]
    public class ServerStatisticsInfoList : List<ServerStatisticsInfo>
    {
    }

    public partial class GetMonitoringPluginsResponse { [DataMember(EmitDefaultValue = false)] public StringList monitoringPlugins { get; set; } }
    public partial class GetPurgingPolicyResponse { [DataMember(EmitDefaultValue = false)] public PurgePolicies purgePolicies { get; set; } }
    public partial class ManagePollingIntervalRequest { [DataMember(EmitDefaultValue = false)] public PollingIntervals pollingIntervals { get; set; } }
    public partial class GetPollingIntervalResponse { [DataMember(EmitDefaultValue = false)] public PollingIntervals pollingIntervals { get; set; } }
    public partial class GetRenreTroInfoResponse { [DataMember(EmitDefaultValue = false)] public RenreTroInfo renreTroInfo { get; set; } }
    public partial class GetRenreTroLatestVersionInfoResponse { [DataMember(EmitDefaultValue = false)] public RenreTroLatestVersionInfo latestVersionInfo { get; set; } }
    public partial class GetRenreTroToDoListResponse { [DataMember(EmitDefaultValue = false)] public RenreTroToDoList toDoList { get; set; } }
    public partial class GenerateLicenseRequestResponse { [DataMember(EmitDefaultValue = false)] public string licenseRequest { get; set; } }

    public partial class GetDbCompatibilityInfoResponse
    {
        /// <summary>
        /// The three version strings are only carried here; nothing in this type compares them. Any
        /// one of them that is null is omitted.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string renretroVersion { get; set; }
        [DataMember(EmitDefaultValue = false)] public string renretroDBVersion { get; set; }
        [DataMember(EmitDefaultValue = false)] public string installedDBVersion { get; set; }
    }

    public partial class TimezoneInfo { [DataMember(EmitDefaultValue = false)] public string displayName { get; set; } }
    public partial class GetApiAuthDocumentationResponse { [DataMember(EmitDefaultValue = false)] public ApiAuthDocServiceList services { get; set; } }
    public partial class GetProfileResponse { [DataMember(EmitDefaultValue = false)] public Profile profile { get; set; } }
    public partial class GetUserProfileResponse { [DataMember(EmitDefaultValue = false)] public UserProfile userProfile { get; set; } }
    public partial class GetSystemProfileResponse { [DataMember(EmitDefaultValue = false)] public SystemProfile systemProfile { get; set; } }
    public partial class GetUserListResponse { [DataMember(EmitDefaultValue = false)] public Users users { get; set; } }
    public partial class IsSuperUserResponse { [DataMember] public bool isSuperUser { get; set; } }
    public partial class GetDefaultUserAccessPolicyResponse { [DataMember(EmitDefaultValue = false)] public UserAccessPolicy userAccessPolicy { get; set; } }
    public partial class GetStoredUserAccessPoliciesResponse { [DataMember(EmitDefaultValue = false)] public StoredUserAccessPolicyList storedUserAccessPolicies { get; set; } }

    public partial class SwitchUserRoleRequest
    {
        /// <summary>
        /// The generated half of SwitchUserRoleRequest declares no members, so these five make up
        /// its whole body beyond BaseRequest, under the service/admin namespace set there. They
        /// mirror MaintainAdminUserRequest without operation and add isSuperUser.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string domainName { get; set; }
        [DataMember(EmitDefaultValue = false)] public string userName { get; set; }
        /// <summary>
        /// With a plain DataMember, false is still written. On read, a missing element also yields
        /// false, so the receiver cannot tell the two apart.
        /// </summary>
        [DataMember] public bool isRole { get; set; }
        /// <summary>
        /// Like domainName and userName, this is dropped when null. Alphabetical order puts it
        /// after isSuperUser and before userName.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string serviceBusIdentity { get; set; }
        /// <summary>
        /// This is always emitted, as with isRole. IsSuperUserResponse carries a member of the same
        /// name, declared separately.
        /// </summary>
        [DataMember] public bool isSuperUser { get; set; }
    }

    public partial class ManageCustomUserTemplateRequest
    {
        /// <summary>
        /// The profile and the access policy travel side by side in one request. Either may be
        /// null, and a null one is simply absent from the message.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public CustomUserProfile customUserProfile { get; set; }
        [DataMember(EmitDefaultValue = false)] public UserAccessPolicy userAccessPolicy { get; set; }
    }

    public partial class DeleteCustomUserTemplateRequest { [DataMember] public int profileId { get; set; } }
    public partial class ManageApplicationGroupRequest { [DataMember(EmitDefaultValue = false)] public ApplicationGroup applicationGroup { get; set; } }
    public partial class DeleteApplicationGroupRequest { [DataMember] public int applicationGroupId { get; set; } }
    public partial class GetApplicationGroupListResponse { [DataMember(EmitDefaultValue = false)] public ApplicationGroupList applicationGroups { get; set; } }
    public partial class GetBusinessHolidayCalendarsResponse { [DataMember(EmitDefaultValue = false)] public BusinessHolidayCalendarList businessHolidayCalendars { get; set; } }
    public partial class ManageBusinessHolidayCalendarRequest { [DataMember(EmitDefaultValue = false)] public BusinessHolidayCalendar businessHolidayCalendar { get; set; } }
    public partial class DeleteBusinessHolidayCalendarRequest { [DataMember] public int calendarId { get; set; } }
    public partial class MaintainDependenciesRequest { [DataMember(EmitDefaultValue = false)] public DependentFile dependentFile { get; set; } }
    public partial class GetManageDependenciesResponse { [DataMember(EmitDefaultValue = false)] public DependentFileList dependentFiles { get; set; } }
    public partial class DownloadDependenciesResponse { [DataMember] public bool isSourceFileExists { get; set; } }

    public partial class SaveExternalWidgetRequest
    {
        /// <summary>
        /// The widget and its script are separate members rather than nested. This lets
        /// GetExternalIntegrationWidgetResponse and GetExternalIntegrationWidgetScriptResponse
        /// return them independently.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public ExternalIntegrationWidget widget { get; set; }
        /// <summary>
        /// The script is sent as a single string, and a null script is omitted.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string script { get; set; }
    }

    public partial class GetExternalIntegrationWidgetListResponse { [DataMember(EmitDefaultValue = false)] public ExternalIntegrationWidgetList widgets { get; set; } }
    public partial class GetExternalIntegrationWidgetResponse { [DataMember(EmitDefaultValue = false)] public ExternalIntegrationWidget widget { get; set; } }
    public partial class GetExternalIntegrationWidgetScriptResponse { [DataMember(EmitDefaultValue = false)] public string script { get; set; } }
    public partial class CreateExternalIntegrationWidgetResponse { [DataMember(EmitDefaultValue = false)] public ExternalIntegrationWidget widget { get; set; } }
    public partial class UpdateExternalIntegrationWidgetResponse { [DataMember(EmitDefaultValue = false)] public ExternalIntegrationWidget widget { get; set; } }
    public partial class GetExternalIntegrationPlaceHolderListResponse { [DataMember(EmitDefaultValue = false)] public ExternalIntegrationPlaceHolderList placeholders { get; set; } }
    public partial class GetRequiredExternalIntegrationPlaceHolderListResponse { [DataMember(EmitDefaultValue = false)] public ExternalIntegrationPlaceHolderList placeholders { get; set; } }
    public partial class CreateExternalIntegrationPlaceHolderResponse { [DataMember(EmitDefaultValue = false)] public ExternalIntegrationPlaceHolder placeholder { get; set; } }
    public partial class UpdateExternalIntegrationPlaceHolderResponse { [DataMember(EmitDefaultValue = false)] public ExternalIntegrationPlaceHolder placeholder { get; set; } }
}
