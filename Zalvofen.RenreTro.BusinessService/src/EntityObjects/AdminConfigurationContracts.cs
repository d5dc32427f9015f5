/*
 * Declares the data contracts for the admin service's messages and the entities they carry, for
 * WCF's DataContractSerializer. Requests and responses derive from BaseRequest or BaseResponse and
 * sit in the service schema namespace. The lists and entities they nest sit in the entity schema
 * namespace. Every contract sets its wire Name explicitly, so renaming a class leaves the XML
 * unchanged, but editing a Name or ItemName changes the element that existing peers expect. No
 * type holds logic; all behaviour comes from how the serializer reads these attributes.
 */
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Adds one optional list to whatever BaseResponse serializes; base-class members are always
    /// written before the members declared here.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetESBActionTypesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class GetESBActionTypesResponse : BaseResponse
    {
        /// <summary>
        /// EmitDefaultValue = false drops the element when the list is null, so a reader sees no
        /// element at all. An empty but non-null list is still written as an empty element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public StringList esbActionTypes { get; set; }
    }

    /// <summary>
    /// Derives from object rather than BaseRequest, so none of BaseRequest's members appear in this
    /// message. It implements IExtensibleDataObject itself to keep unknown elements.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ManageESBActionTypesRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class ManageESBActionTypesRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Collects elements the serializer reads but has no member for, and writes them back out
        /// when the same instance is serialized again. A round trip through this type therefore
        /// keeps fields it does not declare.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public StringList esbActionTypes { get; set; }
    }

    /// <summary>
    /// Shares ESBPortalSetting with UpdateEsbExceptionDbConfigRequest and
    /// ValidateEsbPortalSettingRequest, so one object fits all three messages without conversion.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetEsbExceptionDbConfigResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class GetEsbExceptionDbConfigResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null; the reader then gets a null esbPortalSetting.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ESBPortalSetting esbPortalSetting { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "UpdateEsbExceptionDbConfigRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class UpdateEsbExceptionDbConfigRequest : BaseRequest
    {
        /// <summary>
        /// Omitted when null, so a request sent without a setting arrives with esbPortalSetting set
        /// to null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ESBPortalSetting esbPortalSetting { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ValidateEsbPortalSettingRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class ValidateEsbPortalSettingRequest : BaseRequest
    {
        /// <summary>
        /// Omitted when null, like the matching member of the update request.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ESBPortalSetting esbPortalSetting { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "ValidateEsbPortalSettingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class ValidateEsbPortalSettingResponse : BaseResponse
    {
        /// <summary>
        /// The validation outcome travels under the member name result and is omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ESBPortalSettingValidationResult result { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetPurgingPolicyResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetPurgingPolicyResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetDbCompatibilityInfoResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetDbCompatibilityInfoResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetDefaultUserAccessPolicyResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetDefaultUserAccessPolicyResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetStoredUserAccessPoliciesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetStoredUserAccessPoliciesResponse : BaseResponse
    {
    }

    /// <summary>
    /// Members without an Order are written after BaseRequest's members in ordinal alphabetical
    /// order, not in source order. Here that gives domain, isRole, operation, serviceBusIdentity,
    /// userAccessPolicy, userName.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "MaintainUserAccessPolicyRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class MaintainUserAccessPolicyRequest : BaseRequest
    {
        /// <summary>
        /// Omitted when null; an empty string is still written as an empty element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string userName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string domain { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string serviceBusIdentity { get; set; }

        /// <summary>
        /// Has no EmitDefaultValue setting, so false is always written as an explicit element
        /// rather than left out.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isRole { get; set; }

        /// <summary>
        /// Always emitted, even when it holds the enum's default value, because EmitDefaultValue is
        /// left at true.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserAccessPolicyOperation operation { get; set; }

        /// <summary>
        /// Omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public UserAccessPolicy userAccessPolicy { get; set; }
    }

    /// <summary>
    /// Carries only BaseRequest's members, so on the wire the contract name alone tells this
    /// request apart from others.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "InitialOnboardingRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class InitialOnboardingRequest : BaseRequest
    {
    }

    /// <summary>
    /// Like its request, this response carries only its base type's members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "InitialOnboardingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class InitialOnboardingResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetBHMReportResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetBHMReportResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetConfiguredStandbySQLInstanceResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetConfiguredStandbySQLInstanceResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "UpdateConfiguredStandbySQLInstanceRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class UpdateConfiguredStandbySQLInstanceRequest : BaseRequest
    {
        /// <summary>
        /// Omitted when null; an empty string still produces an empty element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string standbySqlInstanceName { get; set; }
    }

    /// <summary>
    /// Returns the tag list under the member name esbFaultKBs, omitted when null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetKnowledgebaseListForESBFaultResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class GetKnowledgebaseListForESBFaultResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public KBESBPortalTagTypeCollection esbFaultKBs { get; set; }
    }

    /// <summary>
    /// Mirrors the ESB fault response, but carries the throttling tag collection under
    /// throttlingKBs.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetKnowledgebaseListForThrottlingResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public class GetKnowledgebaseListForThrottlingResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public KBThrottlingTagTypeCollection throttlingKBs { get; set; }
    }

    /// <summary>
    /// Serialized as a PurgePolicies element with one purgePolicy child per entry, in list order.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "PurgePolicies", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "purgePolicy")]
    public class PurgePolicies : System.Collections.Generic.List<PurgePolicy>
    {
    }

    /// <summary>
    /// None of the three members suppresses defaults, so every PurgePolicy always writes all three
    /// elements.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "PurgePolicy", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public class PurgePolicy : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Always written, including when it holds the enum's default value.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MonitoringModule monitoringModule { get; set; }

        /// <summary>
        /// An int without default suppression, so 0 is sent as an explicit 0 rather than dropped.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int timeLength { get; set; }

        /// <summary>
        /// Always written, like monitoringModule.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TimeUnit timeUnit { get; set; }
    }

    /// <summary>
    /// Each entry becomes a storedUserAccessPolicy element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "StoredUserAccessPolicyList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "storedUserAccessPolicy")]
    public class StoredUserAccessPolicyList : System.Collections.Generic.List<StoredUserAccessPolicy>
    {
    }

    /// <summary>
    /// Each entry becomes a userAccessPoliciesConfiguration element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "UserAccessPoliciesConfigurationList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "userAccessPoliciesConfiguration")]
    public class UserAccessPoliciesConfigurationList : System.Collections.Generic.List<UserAccessPoliciesConfiguration>
    {
    }

    /// <summary>
    /// Each entry becomes an importUserAccessPoliciesResult element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ImportUserAccessPoliciesResultList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "importUserAccessPoliciesResult")]
    public class ImportUserAccessPoliciesResultList : System.Collections.Generic.List<ImportUserAccessPoliciesResult>
    {
    }

    /// <summary>
    /// The item element is importBizTalkReportingDashboard, without the Result suffix the list name
    /// has. Name and ItemName are fixed strings, so these exact spellings hold regardless of the
    /// class names.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ImportBizTalkReportingDashboardResultList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "importBizTalkReportingDashboard")]
    public class ImportBizTalkReportingDashboardResultList : System.Collections.Generic.List<ImportBizTalkReportingDashboard>
    {
    }

    /// <summary>
    /// Each entry becomes an importBizTalkReportsScheduleResult element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ImportBizTalkReportsScheduleResultList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "importBizTalkReportsScheduleResult")]
    public class ImportBizTalkReportsScheduleResultList : System.Collections.Generic.List<ImportBizTalkReportsScheduleResult>
    {
    }

    /// <summary>
    /// The list is named ImportESBPortalResultList, but its items are written as
    /// importKBESBPortalResult elements.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ImportESBPortalResultList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "importKBESBPortalResult")]
    public class ImportESBPortalResultList : System.Collections.Generic.List<ImportKBESBPortalResult>
    {
    }

    /// <summary>
    /// Each entry becomes an importKBThrottlingResult element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ImportKBThrottlingResultList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "importKBThrottlingResult")]
    public class ImportKBThrottlingResultList : System.Collections.Generic.List<ImportKBThrottlingResult>
    {
    }

    /// <summary>
    /// Each entry becomes a bizTalkReportsScheduleConfiguration element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BizTalkReportsScheduleConfigurationList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "bizTalkReportsScheduleConfiguration")]
    public class BizTalkReportsScheduleConfigurationList : System.Collections.Generic.List<BizTalkReportsScheduleConfiguration>
    {
    }

    /// <summary>
    /// Each entry becomes a kBESBPortalTagType element; the leading lowercase k is part of the wire
    /// name.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "KBESBPortalTagTypeCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "kBESBPortalTagType")]
    public class KBESBPortalTagTypeCollection : System.Collections.Generic.List<KBESBPortalTagType>
    {
    }

    /// <summary>
    /// Each entry becomes a kBThrottlingTagType element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "KBThrottlingTagTypeCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "kBThrottlingTagType")]
    public class KBThrottlingTagTypeCollection : System.Collections.Generic.List<KBThrottlingTagType>
    {
    }

    /// <summary>
    /// Each entry becomes a kBThrottlingTagConfiguration element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "KBThrottlingTagConfigurationList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "kBThrottlingTagConfiguration")]
    public class KBThrottlingTagConfigurationList : System.Collections.Generic.List<KBThrottlingTagConfiguration>
    {
    }

    /// <summary>
    /// The class is called KBESBTagConfigurationList, but its items are written as
    /// kBESBPortalTagTypeConfiguration elements.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "KBESBTagConfigurationList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "kBESBPortalTagTypeConfiguration")]
    public class KBESBTagConfigurationList : System.Collections.Generic.List<KBESBPortalTagTypeConfiguration>
    {
    }

    /// <summary>
    /// Each entry becomes a sQLInstanceMapping element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "SQLInstanceMappings", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "sQLInstanceMapping")]
    public class SQLInstanceMappings : System.Collections.Generic.List<SQLInstanceMapping>
    {
    }

    /// <summary>
    /// Each entry becomes a serviceBusPortalPartner element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ServiceBusPortalPartners", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "serviceBusPortalPartner")]
    public class ServiceBusPortalPartners : System.Collections.Generic.List<ServiceBusPortalPartner>
    {
    }

    /// <summary>
    /// Serialized in the order adminEmail, firstName, id, lastName, sites, users. A partner nests
    /// both a sites list and a users list, and each user can carry its own sites list.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ServiceBusPortalPartner", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public class ServiceBusPortalPartner : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Keeps unrecognised partner elements across a read-then-write round trip.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string id { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string firstName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string lastName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string adminEmail { get; set; }

        /// <summary>
        /// Omitted when null; the list type is ServiceBusPortalSites.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ServiceBusPortalSites sites { get; set; }

        /// <summary>
        /// Omitted when null; each user is a ServiceBusPortalUser.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ServiceBusPortalUsers users { get; set; }
    }

    /// <summary>
    /// Each entry becomes a bHMProfileAndReports element, pairing one profile with its reports.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BHMProfilesAndReportLists", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "bHMProfileAndReports")]
    public class BHMProfilesAndReportLists : System.Collections.Generic.List<BHMProfileAndReports>
    {
    }

    /// <summary>
    /// Serialized in the order bhmReportList, domainName, profileFileName, profileId, profileName.
    /// Every member is omitted when null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BHMProfileAndReports", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public class BHMProfileAndReports : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string profileId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string profileName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string profileFileName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string domainName { get; set; }

        /// <summary>
        /// Holds the profile's execution results as a BHMReportList.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BHMReportList bhmReportList { get; set; }
    }

    /// <summary>
    /// Each entry becomes a bHMExecutionResult element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BHMReportList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "bHMExecutionResult")]
    public class BHMReportList : System.Collections.Generic.List<BHMExecutionResult>
    {
    }

    /// <summary>
    /// Serialized in the order activeMonitoringServer, createdDateTime, executionResult, reportId.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BHMExecutionResult", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public class BHMExecutionResult : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string reportId { get; set; }

        /// <summary>
        /// Declared as a string, so the serializer passes the text through unchanged and parses no
        /// date.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string createdDateTime { get; set; }

        /// <summary>
        /// Always written, false included, because it does not suppress defaults.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool executionResult { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string activeMonitoringServer { get; set; }
    }

    /// <summary>
    /// Declares no data members, so apart from anything held in ExtensionData it serializes as an
    /// empty element.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BHMReport", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public class BHMReport : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// The only content that can reach the wire is what was captured here from an earlier read.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Like BHMReport, it declares no data members, so its output comes solely from ExtensionData.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BizTalkGroupPerformance", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public class BizTalkGroupPerformance : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
    }
}
