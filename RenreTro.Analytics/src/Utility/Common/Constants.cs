/*
 * Holds shared settings as static members: fixed tuning values, event log names, row limits, and
 * values read from application configuration when the type is first used. It also holds table-name
 * strings and the data-holder classes that carry performance counter definitions and readings
 * between the database layer and its callers.
 */
using System;
using System.Configuration;
using System.Diagnostics;

namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    /// <summary>
    /// Every member is static, and most are not readonly, so any code in the assembly can reassign
    /// them at runtime.
    /// </summary>
    internal struct Constants
    {
        #region Service level properties

        internal static int ACTIVITY_DEFAULT_DUE_TIME = 5000;
        internal static int ACTIVITY_DEFAULT_POLLING_TIME = 60000;

        internal static int DB_CONN_TIMEOUT_IN_SECONDS = 30;
        internal static string CALLER_REFERENCE = "BIZTALK_360_INFOTRACK";

        #region EventLog

        internal static string EVENTLOG_SOURCE = "RenreTro Analytics"; //Name of the Event Log Source
        internal static string EVENTLOG_LOG = "Application";  //Log name of the Event Log Entry
        /// <summary>
        /// A missing EVENTLOG_INITIAL_POLL_DAYS setting yields 0, because Convert.ToInt32 of null
        /// returns 0. A non-numeric value throws during type initialization.
        /// </summary>
        internal static int EVENTLOG_TIMEWRITTEN_START_DAYS = Convert.ToInt32(ConfigurationManager.AppSettings["EVENTLOG_INITIAL_POLL_DAYS"]);
        internal static int EVENT_LOG_DEQUEUE_WAIT_INTERVAL = 3000;
        internal static int ERROR_CONDITION_DEQUEUE_WAIT_INTERVAL = 15000;
        /// <summary>
        /// Read during static initialization: if the named entry is absent, dereferencing it
        /// throws, and that surfaces as a TypeInitializationException on first access to any
        /// Constants member.
        /// </summary>
        internal static string RENRETROCONNECTIONSTRING = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;


        #endregion


        internal static int SQL_BULK_INSERT_COUNT = 250;
        internal static int MAX_HISTORY_RECORDS = 500000;


        internal static int MAX_EXCEPTION_RECORDS = 1000;

        internal static readonly string MAILBEE_LICENSEKEY = "<MAILBEE_LICENSE_KEY>";
        internal static readonly string SELECTPDF_LICENSEKEY = "<SELECTPDF_LICENSE_KEY>";

        #endregion

    }



    internal struct SqlTableNames
    {
        //Email History
        internal static string selvetro_Report_History_Email = "selvetro_Report_History_Email";


        //Maintenance
        internal static string selvetro_alert_maintenance= "selvetro_alert_Maintenance";

        //BizTalkDB
        internal static string selvetro_BizTalkDB_DiskUsages = "selvetro_BizTalkDB_DiskUsages";

        internal static string selvetro_perf_PerfCounter_Expanded = "selvetro_perf_PerfCounter_Expanded";
    }

    internal class in_PerfCounterMaster
    {
        internal string CategoryName { get; set; }
        internal string InstanceName { get; set; }
        internal string CounterName { get; set; }
        internal string CounterType { get; set; }
        internal bool CollectAvg { get; set; }
    }

    /// <summary>
    /// Adds per-environment, per-server identity and state flags to a master counter definition.
    /// GetPerfCounterExpandedList fills one instance per expanded row.
    /// </summary>
    internal class in_PerfCounterExpanded : in_PerfCounterMaster
    {
        internal int PerfCounterExpandedId { get; set; }
        internal string EnvironmentId { get; set; }
        internal string ServerName { get; set; }
        internal bool IsEnabled { get; set; }
        internal bool IsLocked { get; set; }
        internal string Unit { get; set; }
    }

    /// <summary>
    /// One collected reading. InsertPerfCounterData stores only the expanded id, collection time
    /// and value; the remaining fields travel with the reading for callers.
    /// </summary>
    public class in_PerfCounterData
    {
        internal int PerfCounterExpandedId { get; set; }
        internal Guid EnvironmentId { get; set; }
        internal string ServerName { get; set; }
        internal string CategoryName { get; set; }
        internal string InstanceName { get; set; }
        internal string CounterName { get; set; }
        internal System.DateTime CollectedDateTime { get; set; }
        internal decimal Value { get; set; }
        internal string Unit { get; set; }
    }
}
