// Data contracts of the business service (Dashboard area).

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class CheckUserProfileDashboardsImportRequest : BaseRequest
    {
        /// <summary>
        /// The list is left out of the request when null, so a receiver cannot tell an unset list
        /// from one the sender never had. An empty list is still written as an empty element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ImportUserDashboardResultList importUserDashboardResultList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class CheckUserProfileDashboardsImportResponse : BaseResponse
    {
        /// <summary>
        /// This is the same list type as the request carries, so results go back in the element
        /// shape the caller sent them in.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ImportUserDashboardResultList importUserDashboardResultList { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class CreateDashboardResponse : BaseResponse
    {
        /// <summary>
        /// A null dashboard is left out of the reply. A reader then gets null rather than an empty
        /// Dashboard, so callers must check for null before using it.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Dashboard dashboard { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class CreateExternalIntegrationPlaceHolderResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class CreateExternalIntegrationWidgetResponse : BaseResponse
    {

    }

    /// <summary>
    /// ItemName names each entry's element. The collection contracts here sit in the entity/admin
    /// namespace, while the request and response wrappers use service/admin, so moving a type
    /// between them changes its wire shape.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "customWidgetConfiguration")]
    public class CustomWidgetConfigurationList : List<CustomWidgetConfiguration>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class DashboardRequest : BaseRequest
    {
        /// <summary>
        /// The dashboard is omitted when null. A request sent without one reaches the service with
        /// this property null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Dashboard dashboard { get; set; }
    }

    /// <summary>
    /// Each Dashboard is written as a "dashboard" element inside the list.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "dashboard")]
    public class Dashboards : List<Dashboard>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class DeleteDashboardResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class DeleteExternalIntegrationPlaceHolderResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class DeleteExternalIntegrationWidgetResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class ExternalIntegrationPlaceHolder : IExtensibleDataObject
    {
        /// <summary>
        /// Each string member of this placeholder is dropped from the message only when null. An
        /// empty string is still written, so null and empty stay distinct across the wire.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string description { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string keyName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        /// <summary>
        /// The identifier is a string, so it is sent and compared as text with no numeric parsing.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string placeholderId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string value { get; set; }

        /// <summary>
        /// This is not a DataMember. It holds elements this contract does not declare, caught
        /// during deserialization and written back on re-serialization. Replacing or clearing it
        /// drops them.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each placeholder is written as an "externalIntegrationPlaceHolder" element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "externalIntegrationPlaceHolder")]
    public class ExternalIntegrationPlaceHolderList : List<ExternalIntegrationPlaceHolder>
    {
    }

    /// <summary>
    /// Each widget is written as an "externalIntegrationWidget" element in the entity/admin
    /// namespace.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "externalIntegrationWidget")]
    public class ExternalIntegrationWidgetList : List<ExternalIntegrationWidget>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetBizTalkGroupDashboardConfigurationResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetDashboardResponse : BaseResponse
    {
        /// <summary>
        /// The dashboard is omitted when null, so a lookup that finds nothing can return a reply
        /// without this element.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Dashboard dashboard { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetExternalIntegrationPlaceHolderListResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetExternalIntegrationWidgetListResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetExternalIntegrationWidgetResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetExternalIntegrationWidgetScriptResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetRequiredExternalIntegrationPlaceHolderListResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetUserProfileDashboardsResponse : BaseResponse
    {
        /// <summary>
        /// The configurations are omitted when null. Callers must tell a missing list from an empty
        /// one.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public UserDashboardConfigurationList userDashboardConfigurations { get; set; }
    }

    /// <summary>
    /// The items are ImportCustomWidget, each written under the "importCustomWidget" element name.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "importCustomWidget")]
    public class ImportCustomWidgetResultList : List<ImportCustomWidget>
    {
    }

    /// <summary>
    /// The items are ImportUserDashboard, each written under "importUserDashboard". Both
    /// CheckUserProfileDashboardsImport messages use this type.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "importUserDashboard")]
    public class ImportUserDashboardResultList : List<ImportUserDashboard>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class ManageBizTalkGroupDashboardConfigRequest : BaseRequest
    {
        /// <summary>
        /// The settings are omitted when null, so a request without them arrives with this property
        /// null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public BizTalkGroupDashboardSettings bizTalkGroupDashboardSettings { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class PinToDashboardWidgetMigrationStatus : IExtensibleDataObject
    {
        /// <summary>
        /// With EmitDefaultValue false, false is never written. A reader left with no element keeps
        /// the default false, so a failed migration and an absent flag look the same on the wire.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isSuccessfulMigration { get; set; }

        /// <summary>
        /// These details are omitted when null, so a successful migration with nothing orphaned can
        /// send no element at all.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string orphanedWidgetDetails { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class SaveExternalWidgetRequest : BaseRequest
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class StaticWidgetRequest : BaseRequest
    {
        /// <summary>
        /// The range is omitted when null. The service then receives this property as null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DateTimeRange dateTimeRange { get; set; }

        /// <summary>
        /// The environment id is a string, dropped from the message when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string environmentId { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class UpdateDashboardResponse : BaseResponse
    {
        /// <summary>
        /// The updated dashboard is omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Dashboard dashboard { get; set; }
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class UpdateExternalIntegrationPlaceHolderResponse : BaseResponse
    {

    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class UpdateExternalIntegrationWidgetResponse : BaseResponse
    {

    }

    /// <summary>
    /// Each entry is written as a "userDashboardConfiguration" element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0", ItemName = "userDashboardConfiguration")]
    public class UserDashboardConfigurationList : List<UserDashboardConfiguration>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/admin/1.0")]
    public partial class Widget : IExtensibleDataObject
    {
        [DataMember(EmitDefaultValue = false)]
        public Dataparams dataparams { get; set; }

        /// <summary>
        /// False is never written. Because a reader defaults to false, a missing element means not
        /// editable.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool editable { get; set; }

        /// <summary>
        /// Zero is never written. A height of 0 arrives only as the int default.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int height { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string key { get; set; }

        /// <summary>
        /// A widget on row 0 sends no row element, and the reader falls back to the int default of
        /// 0. Any value other than 0 is written explicitly.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int row { get; set; }

        /// <summary>
        /// The title is omitted when null. An empty title is still sent.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string title { get; set; }

        /// <summary>
        /// This holds undeclared elements so they survive a read-then-write round trip of the
        /// widget.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
