/*
 * Declares empty classes, one per service or helper area, each implementing
 * IServiceLevelPerformanceProfiler and marked with PerformanceProfileAspect. Some are also marked
 * CacheMethodAspect or RuntimePerformanceProfile. The class bodies declare nothing, so anything
 * these types contribute comes from their attributes and the interface.
 */
using Microsoft.BizTalk.ExplorerOM;
using Zalvofen.RenreTro.Common.WMI;
using Microsoft.BizTalk.Management.Query;
using System.Management;
using Microsoft.BizTalk.Management.Query.QueryInformation;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Diagnostics.Eventing.Reader;
using System.Diagnostics.Eventing;
using PostSharp.Aspects;
using Zalvofen.RenreTro.Diagnostics.Tracing.Aspects;
using Microsoft.BizTalk.ApplicationDeployment.Engine;

namespace Zalvofen.RenreTro.BusinessService.Aspects
{
    /// <summary>
    /// This is the pattern every class below follows: an empty body, the
    /// IServiceLevelPerformanceProfiler interface, and PerformanceProfileAspect.
    /// </summary>
    [PerformanceProfileAspect]
    public class BizTalkServerGroupServiceAspect : IServiceLevelPerformanceProfiler
    {

    }

    [PerformanceProfileAspect]
    public class BizTalkApplicationServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class HostServiceAspect : IServiceLevelPerformanceProfiler
    {

    }

    [PerformanceProfileAspect]
    public class BizTalkOperationsServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class HostInstanceServiceAspect : IServiceLevelPerformanceProfiler
    {

    }

    [PerformanceProfileAspect]
    public class ApplicationServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class BAMServiceAspect : IServiceLevelPerformanceProfiler
    {
    }
    [PerformanceProfileAspect]
    public class ManagementServiceAspect : IServiceLevelPerformanceProfiler
    {

    }

    [PerformanceProfileAspect]
    public class AnalyticsDataAppInsightDataCollectorAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class BizTalkManagementDatabaseAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class OrchestrationStaticsClassAspect : IServiceLevelPerformanceProfiler
    {
    }

    /// <summary>
    /// AdminManager, ReportingServices and BizTalkServerUtility are declared exactly like the
    /// classes with the Aspect suffix.
    /// </summary>
    [PerformanceProfileAspect]
    public class AdminManager : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class ReportingServices : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class BizTalkServerUtility : IServiceLevelPerformanceProfiler
    {

    }

    /// <summary>
    /// Passes a positional argument of 3 and sets CacheMinutes to 5. Only this class and
    /// LicenseChecksAspect name CacheMinutes explicitly.
    /// </summary>
    [PerformanceProfileAspect]
    [CacheMethodAspect(3, CacheMinutes = 5)]
    public class BizTalkDatabaseUtility : IServiceLevelPerformanceProfiler
    {

    }

    [PerformanceProfileAspect]
    public class BizTalkTrackingDatabaseAspect : IServiceLevelPerformanceProfiler
    { }

    /// <summary>
    /// Passes positional argument 2 without naming CacheMinutes, so that property keeps whatever
    /// value CacheMethodAspect gives it by default.
    /// </summary>
    [PerformanceProfileAspect]
    [CacheMethodAspect(2)]
    public class BizTalkMgmtDbAspect : IServiceLevelPerformanceProfiler
    { }

    /// <summary>
    /// Same cache attribute arguments as BizTalkMgmtDbAspect.
    /// </summary>
    [PerformanceProfileAspect]
    [CacheMethodAspect(2)]
    public class AlarmServiceStaticAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class ApiServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class MachineHealthAspect : IServiceLevelPerformanceProfiler
    {
    }

    /// <summary>
    /// AdminServiceAspect, AnalyticsDataServiceAspect and SchedulerServiceAspect are the only
    /// classes that also carry RuntimePerformanceProfile.
    /// </summary>
    [PerformanceProfileAspect]
    [RuntimePerformanceProfile]
    public class AdminServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    /// <summary>
    /// Combines all three attributes; the cache attribute has positional argument 5 and no
    /// CacheMinutes.
    /// </summary>
    [PerformanceProfileAspect]
    [RuntimePerformanceProfile]
    [CacheMethodAspect(5)]
    public class AnalyticsDataServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    [RuntimePerformanceProfile]
    [CacheMethodAspect(5)]
    public class SchedulerServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    /// <summary>
    /// Carries the cache attribute with argument 5 but not RuntimePerformanceProfile.
    /// </summary>
    [PerformanceProfileAspect]
    [CacheMethodAspect(5)]
    public class AlarmServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    /// <summary>
    /// Has the largest CacheMinutes in the file, 60, compared with 5 on BizTalkDatabaseUtility.
    /// </summary>
    [PerformanceProfileAspect]
    [CacheMethodAspect(3, CacheMinutes = 60)]
    public class LicenseChecksAspect : IServiceLevelPerformanceProfiler
    {
    }

    /// <summary>
    /// Carries only the profiling attribute, like most classes here.
    /// </summary>
    [PerformanceProfileAspect]
    public class MultiThreadingAspect : IServiceLevelPerformanceProfiler
    {
    }

    /// <summary>
    /// From here to the end of the file, each class is named after a business service and carries
    /// PerformanceProfileAspect alone, with no caching or runtime profiling attribute.
    /// </summary>
    [PerformanceProfileAspect]
    public class BizTalkGroupBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class BizTalkOperationsBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class SettingsBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class AdvancedEventViewerBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {

    }

    [PerformanceProfileAspect]
    public class ActivityMonitoringBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {

    }

    [PerformanceProfileAspect]
    public class AdminBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {

    }

    [PerformanceProfileAspect]
    public class BizTalkApplicationBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class BizTalkQueryBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class BizTalkTrackingQueryBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class AlertBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class MonitoringBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class SchedulerBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class AnalyticsDataBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class RulesEngineBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class ESBManagementBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class EDIManagementBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }

    [PerformanceProfileAspect]
    public class EnvironmentMgmtBusinessServiceAspect : IServiceLevelPerformanceProfiler
    {
    }
}
