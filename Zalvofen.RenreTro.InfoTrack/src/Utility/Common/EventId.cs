/*
 * Groups the integer event ids as compile-time constants in a struct that carries no instance
 * data. The ids run without gaps from 30001 to 30023, one per failure area or condition, so the
 * next free id is 30024. Keeping every value unique lets the same id always identify the same
 * condition.
 */
namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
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
        internal const int SYSTEM_ALERT_EXCEPTION = 30016;
        /// <summary>
        /// The value 30017 is separate from ErrorCodes.DATABASE_UNAVAILABLE, which has the same
        /// name but the value 0.
        /// </summary>
        internal const int DATABASE_UNAVAILABLE = 30017;
        internal const int NO_COUNTERS_CONFIGURED = 30018;
        internal const int NO_SERVERS_CONFIGURED = 30019;
        internal const int UNABLE_TO_CREATE_NOTIFICATION_FOLDERS = 30020;
        internal const int SQL_SERVER_UNAVAILABLE = 30021;
        internal const int DEQUE_AND_LOG_EXCEPTION = 30022;
        internal const int GENERAL_FATAL_ERROR = 30023;
    }

}
