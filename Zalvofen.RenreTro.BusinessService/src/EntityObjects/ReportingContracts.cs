/*
 * Defines the data contracts for the reporting service: requests and responses for dashboards,
 * schedules, report history and notification history, plus entity types for database table sizes
 * and disk usage. Responses derive from BaseResponse, so the base members are serialized first and
 * each response adds at most one payload member. The two request types carry a single payload and
 * extension data and do not derive from any base request. Reference and string members are omitted
 * when null. Numeric and bool members marked with a bare DataMember are always written, so a zero
 * or false reaches the caller explicitly.
 */
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Carries one ReportingDashboard and nothing else. Because it does not inherit BaseRequest,
    /// none of that type's members are part of this contract.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "RPDashboardRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class RPDashboardRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Filled with unknown incoming elements and written back on output, so a newer caller's
        /// extra fields survive a round trip.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ReportingDashboard dashboard { get; set; }
    }

    /// <summary>
    /// Wraps one ReportingSchedule under the element name rpSchedule.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "RPScheduleRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class RPScheduleRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ReportingSchedule rpSchedule { get; set; }
    }

    /// <summary>
    /// The create, update and data responses all return a single ReportingDashboard under the same
    /// element name, dashboard. Client code can read them the same way.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "CreateRPDashboardResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class CreateRPDashboardResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ReportingDashboard dashboard { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "UpdateRPDashboardResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class UpdateRPDashboardResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ReportingDashboard dashboard { get; set; }
    }

    /// <summary>
    /// Adds no members, so its XML holds only what BaseResponse serializes.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "DeleteRPDashboardResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class DeleteRPDashboardResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRPDashboardDataResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class GetRPDashboardDataResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ReportingDashboard dashboard { get; set; }
    }

    /// <summary>
    /// Despite the singular contract name, this returns the same Reports list as
    /// GetRPDashboardsResponse. The item elements are reportData, not reportingDashboard.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRPDashboardResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class GetRPDashboardResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public Reports dashboards { get; set; }
    }

    /// <summary>
    /// The payload type is Reports, not ReportingDashboards, so each item is a ReportData element.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRPDashboardsResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class GetRPDashboardsResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public Reports dashboards { get; set; }
    }

    /// <summary>
    /// Every schedule response, including create, update and delete, returns the ReportingSchedules
    /// list rather than a single schedule.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "CreateRPScheduleResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class CreateRPScheduleResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ReportingSchedules rpSchedules { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "UpdateRPScheduleResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class UpdateRPScheduleResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ReportingSchedules rpSchedules { get; set; }
    }

    /// <summary>
    /// Unlike DeleteRPDashboardResponse, this carries a schedule list in addition to the base
    /// members.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "DeleteRPScheduleResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class DeleteRPScheduleResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ReportingSchedules rpSchedules { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetRPSchedulesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class GetRPSchedulesResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ReportingSchedules rpSchedules { get; set; }
    }

    /// <summary>
    /// Returns the report history as a ReportingHistories list under rpHistory. It is omitted when
    /// null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetReportHistoryResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class GetReportHistoryResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ReportingHistories rpHistory { get; set; }
    }

    /// <summary>
    /// The payload element is rpNotificationHistory, and its items are written as
    /// reportNotificationHistory.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetReportNotificationHistoryResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/reporting/1.0")]
    public class GetReportNotificationHistoryResponse : BaseResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ReportNotificationHistoryCollection rpNotificationHistory { get; set; }
    }

    /// <summary>
    /// Each dashboard is written as a reportingDashboard item. None of the responses in this file
    /// use this collection as a payload.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ReportingDashboards", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0", ItemName = "reportingDashboard")]
    public class ReportingDashboards : System.Collections.Generic.List<ReportingDashboard>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ReportingSchedules", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0", ItemName = "reportingSchedule")]
    public class ReportingSchedules : System.Collections.Generic.List<ReportingSchedule>
    {
    }

    /// <summary>
    /// Each ReportData is written as a reportData element. This is the list type both
    /// dashboard-listing responses return.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "Reports", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0", ItemName = "reportData")]
    public class Reports : System.Collections.Generic.List<ReportData>
    {
    }

    /// <summary>
    /// Describes one generated report run. Id-like values mix strings and integers, and the dates
    /// are plain strings, so their format is whatever the producer writes.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ReportingHistory", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0")]
    public class ReportingHistory : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string id { get; set; }

        /// <summary>
        /// A bare DataMember means reportID is always written, so 0 is sent explicitly when it is
        /// unset.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long reportID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        /// <summary>
        /// Always written, even when it is 0. Note that the schedule id here is an int while
        /// reportID and schedulerType are long.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int scheduleId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public long schedulerType { get; set; }

        /// <summary>
        /// Kept as a string, not a DateTime, so no date parsing or time-zone conversion happens
        /// during serialization.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string generatedDate { get; set; }

        /// <summary>
        /// The report content as a string. It is omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string report { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ReportingHistories", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0", ItemName = "reportingHistory")]
    public class ReportingHistories : System.Collections.Generic.List<ReportingHistory>
    {
    }

    /// <summary>
    /// Records one notification sent for a dashboard schedule. Every text field is dropped from the
    /// XML when null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ReportNotificationHistory", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0")]
    public class ReportNotificationHistory : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string dashBoardName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string schedulerName { get; set; }

        /// <summary>
        /// Here schedulerType is a string, whereas in ReportingHistory it is a long. Copying
        /// between the two types needs an explicit conversion.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string schedulerType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string email { get; set; }

        /// <summary>
        /// Like sentTime, this timestamp is carried as text with no format enforced by the
        /// contract.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string createdTime { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string sentTime { get; set; }

        /// <summary>
        /// Always written, so a reader sees an explicit false for a notification that was not sent.
        /// A missing element would otherwise also read as false.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isTransmitted { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ReportNotificationHistoryCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0", ItemName = "reportNotificationHistory")]
    public class ReportNotificationHistoryCollection : System.Collections.Generic.List<ReportNotificationHistory>
    {
    }

    /// <summary>
    /// Groups the table statistics for one database, identified by serverName and dbName, with its
    /// table list nested under bizTalkDatabaseTableInfoCollection.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BizTalkDatabaseTopTables", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0")]
    public class BizTalkDatabaseTopTables : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string serverName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string dbName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BizTalkDatabaseTableInfoCollection bizTalkDatabaseTableInfoCollection { get; set; }
    }

    /// <summary>
    /// Items are written as bizTalkDatabaseTopTables, one per database.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BizTalkDatabaseTopTablesCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0", ItemName = "bizTalkDatabaseTopTables")]
    public class BizTalkDatabaseTopTablesCollection : System.Collections.Generic.List<BizTalkDatabaseTopTables>
    {
    }

    /// <summary>
    /// Sizes and the row count are strings, so they keep whatever units or formatting the producer
    /// used and are not checked as numbers. Only growthPercentage is numeric.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BizTalkDatabaseTableInfo", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0")]
    public class BizTalkDatabaseTableInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string tableName { get; set; }

        /// <summary>
        /// A string, not an integer, so a value such as "1,024" passes through unchanged and must
        /// be parsed by the reader if it needs arithmetic.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string rowCount { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string reserved { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string dataUsed { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string indexes { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string unUsed { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string growth { get; set; }

        /// <summary>
        /// The only member here without EmitDefaultValue = false, so a growth of 0 still appears in
        /// the XML while empty size strings vanish.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int growthPercentage { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BizTalkDatabaseTableInfoCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0", ItemName = "bizTalkDatabaseTableInfo")]
    public class BizTalkDatabaseTableInfoCollection : System.Collections.Generic.List<BizTalkDatabaseTableInfo>
    {
    }

    /// <summary>
    /// One disk-usage sample. entryDate marks the sample and the remaining strings split the space
    /// into data, index, unused, unallocated and log figures.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "BizTalkDatabaseDiskUsage", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0")]
    public class BizTalkDatabaseDiskUsage : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string entryDate { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string data { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string index { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string unused { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string unallocated { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string logUsed { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string logUnused { get; set; }
    }

    /// <summary>
    /// The contract name is BizTalkDatabaseDiskUsagesCollection and each item is written as
    /// bizTalkDatabaseDiskUsage.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "BizTalkDatabaseDiskUsagesCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/reporting/1.0", ItemName = "bizTalkDatabaseDiskUsage")]
    public class BizTalkDatabaseDiskUsagesCollection : System.Collections.Generic.List<BizTalkDatabaseDiskUsage>
    {
    }
}
