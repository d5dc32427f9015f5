// Data contracts of the business service (Admin area).

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class AdminServiceRequest : BaseRequest
    {

    }

    /// <summary>
    /// Each entry is written as an apiAuthDocOperation element in the entity namespace.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "apiAuthDocOperation")]
    public class ApiAuthDocOperationList : List<ApiAuthDocOperation>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class ApiAuthDocService : IExtensibleDataObject
    {
        /// <summary>
        /// No Name is given, so the contract name defaults to the class name ApiAuthDocService, and
        /// renaming the class changes the wire element. The name member is omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        /// <summary>
        /// Nests the operation list, giving service, then operations, then apiAuthDocOperation
        /// elements.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ApiAuthDocOperationList operations { get; set; }

        /// <summary>
        /// Keeps unknown elements so that re-serializing a received service writes them back out.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each entry is written as an apiAuthDocService element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "apiAuthDocService")]
    public class ApiAuthDocServiceList : List<ApiAuthDocService>
    {
    }

    /// <summary>
    /// Only members marked EnumMember can be serialized, and each is written as its name, so
    /// Monitoring travels as the text Monitoring. Adding a member without the attribute makes
    /// serializing that value fail.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public enum AuditGroup
    {
        [EnumMember]
        BizTalk,
        [EnumMember]
        Monitoring,
        [EnumMember]
        RenreTro
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class BHMProfile : IExtensibleDataObject
    {
        /// <summary>
        /// Members are written in alphabetical order (domainName, environmentId, profileConfig,
        /// profileFileName, profileId, profileName), which matches the source order. Each string is
        /// omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string domainName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        /// <summary>
        /// A plain string, so any markup inside it is escaped as text rather than nested as XML
        /// elements.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string profileConfig { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string profileFileName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string profileId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string profileName { get; set; }

        /// <summary>
        /// Keeps profile elements this type does not declare across a round trip.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each entry is written as a bHMProfile element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "bHMProfile")]
    public class BHMProfileList : List<BHMProfile>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class CopyDependenciesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class DeleteCustomUserTemplateRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class DeleteCustomUserTemplateResponse : BaseResponse
    {

    }

    /// <summary>
    /// Each entry is written as a destinationDependencyFileInfo element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "destinationDependencyFileInfo")]
    public class DestinationDependencyFileInfoList : List<DestinationDependencyFileInfo>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class DownloadBREDataResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null; the URL is carried as plain text, not validated as a URI.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string downloadUrl { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class DownloadDependenciesRequest : BaseRequest
    {
        /// <summary>
        /// Omitted when null, as is fileName below.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string featureName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string fileName { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class DownloadDependenciesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class FileUploadResponse : BaseResponse
    {
        /// <summary>
        /// Nests an UploadedFile, omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public UploadedFile file { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetApiAuthDocumentationResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetBizTalkDataBaseDiskUsageResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null; the member name on the wire is data.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BizTalkDatabaseServerUsagesCollection data { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetManageDependenciesResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetRenreTroAuditResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public RenreTroAuditCollection renreTroAuditCollection { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetSavedQueriesConfigurationListResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SavedQueriesConfigurationList savedQueriesConfigurationList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetServiceBusListenersResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null; each entry is a ServiceBusListener.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ServiceBusListeners listeners { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetServiceBusPortalUserResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ServiceBusPortalUser user { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetServiceBusRegistrationResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ServiceBusRegistration registration { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetSystemGlobalPropertiesResponse : BaseResponse
    {
        /// <summary>
        /// Returns the properties as a NameValueList, omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public NameValueList globalProperties { get; set; }
    }

    /// <summary>
    /// Each entry is written as an importCustomSQLQueriesResult element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "importCustomSQLQueriesResult")]
    public class ImportCustomSQLQueriesResultList : List<ImportCustomSQLQueriesResult>
    {
    }

    /// <summary>
    /// Each entry is written as an importSavedQueriesResult element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "importSavedQueriesResult")]
    public class ImportSavedQueriesResultList : List<ImportSavedQueriesResult>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class MaintainDependenciesRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class MaintainServiceBusRegistrationRequest : BaseRequest
    {
        /// <summary>
        /// With EmitDefaultValue = false on a bool, false is never written. The receiver finds no
        /// isEnabled element and keeps the default false, so disabled and absent look the same on
        /// the wire.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isEnabled { get; set; }

        /// <summary>
        /// Omitted whenever it holds the enum's default value; the reader then restores that same
        /// default.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ServiceBusRegistrationOperation operation { get; set; }

        /// <summary>
        /// Omitted when null; the key text is passed through as an opaque string.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string serviceBusEncryptedKey { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class ManageCustomUserTemplateRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class ManageCustomUserTemplateResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class ManageGlobalPropertiesResponse : BaseResponse
    {

    }

    /// <summary>
    /// Each string is written as an element named item.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "item")]
    public class PropertiesList : List<string>
    {
    }

    /// <summary>
    /// Each entry is written as a renreTroAudit element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "renreTroAudit")]
    public class RenreTroAuditCollection : List<RenreTroAudit>
    {
    }

    /// <summary>
    /// Each entry is written as a savedQueriesConfiguration element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "savedQueriesConfiguration")]
    public class SavedQueriesConfigurationList : List<SavedQueriesConfiguration>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class ServiceBusListener : IExtensibleDataObject
    {
        /// <summary>
        /// EmitDefaultValue = false drops the element when the value equals DateTime.MinValue, and
        /// the reader restores MinValue.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DateTime registeredDateTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string serviceName { get; set; }

        /// <summary>
        /// A string rather than a Uri, so the serializer does not check its format.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string serviceUri { get; set; }

        /// <summary>
        /// Keeps listener elements this type does not declare.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each entry is written as a serviceBusListener element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "serviceBusListener")]
    public class ServiceBusListeners : List<ServiceBusListener>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class ServiceBusPortalSite : IExtensibleDataObject
    {
        /// <summary>
        /// Members are written in the order id, partnerId, sbEncryptedKey, sbNamespace, sbOwner,
        /// sbSecretKey, siteName, matching the source order. Each is omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string partnerId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string sbEncryptedKey { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string sbNamespace { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string sbOwner { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string sbSecretKey { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string siteName { get; set; }

        /// <summary>
        /// Keeps site elements this type does not declare across a round trip.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each entry is written as a serviceBusPortalSite element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "serviceBusPortalSite")]
    public class ServiceBusPortalSites : List<ServiceBusPortalSite>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class ServiceBusPortalUser : IExtensibleDataObject
    {
        /// <summary>
        /// Members are written alphabetically, from email through sites; the strings are omitted
        /// when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string email { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string firstName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        /// <summary>
        /// A false isAdmin is never emitted; a reader that gets no element sets false by default.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isAdmin { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string lastName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string partnerId { get; set; }

        /// <summary>
        /// Omitted when null; each user can list its own sites.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ServiceBusPortalSites sites { get; set; }

        /// <summary>
        /// Keeps user elements this type does not declare.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each entry is written as a serviceBusPortalUser element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "serviceBusPortalUser")]
    public class ServiceBusPortalUsers : List<ServiceBusPortalUser>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class ServiceBusRegistration : IExtensibleDataObject
    {
        /// <summary>
        /// Omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string createdBy { get; set; }

        /// <summary>
        /// Dropped when equal to DateTime.MinValue, and restored as MinValue on read.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DateTime createdDate { get; set; }

        /// <summary>
        /// False is never written; it is restored as false on read.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isEnabled { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string serviceBusEncryptedKey { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each entry is written as a sourceDependencyFileInfo element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "sourceDependencyFileInfo")]
    public class SourceDependencyFileInfoList : List<SourceDependencyFileInfo>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class TransportInfo : IExtensibleDataObject
    {
        /// <summary>
        /// Members are written in the order address, fromTime, isPrimary, retryCount,
        /// retryInterval, sendHandler, serviceWindowEnabled, toTime, transportType.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string address { get; set; }

        /// <summary>
        /// A string, so the serializer carries the text as-is without time parsing; toTime below
        /// works the same way.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string fromTime { get; set; }

        /// <summary>
        /// False is omitted and restored as false on read.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isPrimary { get; set; }

        /// <summary>
        /// Zero is omitted. For example, retryCount 0 with retryInterval 5 writes only a
        /// retryInterval element, and the reader sets retryCount back to 0.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int retryCount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int retryInterval { get; set; }

        /// <summary>
        /// Omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public SendHandler sendHandler { get; set; }

        /// <summary>
        /// Omitted when false, like isPrimary.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool serviceWindowEnabled { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string toTime { get; set; }

        /// <summary>
        /// Omitted when it holds the enum's default value.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ProtocolType transportType { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class UploadedFile : IExtensibleDataObject
    {
        /// <summary>
        /// Declared as a string, so the length travels as text and nothing checks that it is
        /// numeric.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string fileLength { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string fileName { get; set; }

        /// <summary>
        /// Nests a FileUpload, omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public FileUpload fileUploadSection { get; set; }

        /// <summary>
        /// Keeps unknown file elements so that re-serializing writes them back.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
