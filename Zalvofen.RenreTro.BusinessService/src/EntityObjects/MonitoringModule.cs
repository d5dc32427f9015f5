/*
 * Monitoring features, numbered from EventLog at 0 to the last member at 13, in the admin contract
 * namespace. No member stands for none or unknown, so an unassigned field holds EventLog, which is
 * indistinguishable from a deliberate choice of that module.
 */
using System.Runtime.Serialization;
using System.ServiceModel;


namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/admin/1.0")]
    public enum MonitoringModule
    {
        [EnumMember]
        EventLog,

        [EnumMember]
        GovernanceAudit,

        [EnumMember]
        BizTalkHealthMonitor,

        [EnumMember]
        AlertNotification,

        [EnumMember]
        Throttling,

        [EnumMember]
        MonitoringDashboard,

        [EnumMember]
        MonitoringLogState,

        [EnumMember]
        MonitoringLogThreshold,

        [EnumMember]
        ProcessMonitoring,

        [EnumMember]
        PerformanceAnalyzer,

        [EnumMember]
        LiveFeed,

        [EnumMember]
        TrackingData,

        [EnumMember]
        DBCache,

        [EnumMember]
        BizTalkReporting
    }
}
