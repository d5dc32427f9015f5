/*
 * Holds fixed identifiers shared inside the analytics assembly: integer event codes in the 30000
 * range, a success code and time units. All members are internal, so only this assembly can use
 * them, and const values are copied into each caller when it compiles.
 */
namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    /// <summary>
    /// Only holds const fields, which are static, so callers write EventId.NAME and never need an
    /// instance.
    /// </summary>
    internal struct EventId
    {
        internal const int GENERAL_EXCEPTION = 30001;
        internal const int SERVICE_INITIALIZE_ERROR = 30002;
        internal const int SERVICE_START_ERROR = 30003;
        internal const int SERVICE_STOP_ERROR = 30004;
        internal const int CREATEEMAIL_EXCEPTION = 30005;
        internal const int EVENTLOG_EXCEPTION = 30006;
        internal const int MBV_EXCEPTION = 30007;
        internal const int PERFDATA_EXCEPTION = 30008;
        internal const int PURGE_EXCEPTION = 30009;
        internal const int SENDEMAIL_EXCEPTION = 30010;
        internal const int HEARTBEAT_EXCEPTION = 30011;
        internal const int SERVICEBUS_EXCEPTION = 30012;
        internal const int SEND_EXTERNAL_EXECPTION = 30013;
        internal const int THROTTLING_EXCEPTION = 30014;
        internal const int SCHEDULEDTASK_EXCEPTION = 30015;
        internal const int DATABASE_UNAVAILABLE = 30015;
        internal const int NO_COUNTERS_CONFIGURED = 30016;
        internal const int NO_SERVERS_CONFIGURED = 30017;
        internal const int UNABLE_TO_CREATE_NOTIFICATION_FOLDERS = 30018;
        internal const int SQL_SERVER_UNAVAILABLE = 30019;
        internal const int DEQUE_AND_LOG_EXCEPTION = 30020;
        internal const int GENERAL_FATAL_ERROR = 30021;
        internal const int MAPPING_EXCEPTION = 30022;
        internal const int ARTIFACT_TRACKER_EXCEPTION = 30023;
        internal const int PERF_EXCEPTION = 30024;
        internal const int NEWRELIC_EXCEPTION = 30025;
        internal const int TRACKING_DATA_EXCEPTION = 30026;
        internal const int REPORTING_EXCEPTION = 30027;
        internal const int APPDYNAMICS_EXCEPTION = 30028;
        internal const int DYNATRACE_EXCEPTION = 30029;

    }
    /// <summary>
    /// Its single member gets the underlying value 0, so a default SuccessCodes value equals
    /// RECOVERED_FROM_DATABASE_UNAVAILABILITY.
    /// </summary>
    internal enum SuccessCodes
    {
        RECOVERED_FROM_DATABASE_UNAVAILABILITY

    }

    /// <summary>
    /// Implicit values are Minute 0, Hour 1 and Day 2, so numeric order follows span length, and
    /// inserting a member shifts every later value.
    /// </summary>
    internal enum TimeUnit
    {
        Minute,
        Hour,
        Day,
    }
}
