/*
 * Holds process-wide settings as static fields of a struct: timer and wait intervals, database and
 * event-log values, and purge, attachment and display values. Two fields are read from the
 * application configuration file during type initialization. A missing or malformed entry there
 * therefore surfaces as a type initialization error at or before the first use of any constant in
 * this struct.
 */
using System;
using System.Configuration;

namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
    internal struct Constants
    {
        //Activity related constants
        internal static int ACTIVITY_DEFAULT_DUE_TIME = 5000;
        internal static int ACTIVITY_DEFAULT_POLLING_TIME = 60000; //One Minute

        //Configuration Manager
        internal static int DB_CONN_TIMEOUT_IN_SECONDS = 30;
        internal static string CALLER_REFERENCE = "BIZTALK_360_INFOTRACK";
        internal static string EVENTLOG_SOURCE = "RenreTro Monitor";
        internal static string EVENTLOG_LOG = "Application";
        /// <summary>
        /// A missing EVENTLOG_INITIAL_POLL_DAYS key gives null, which Convert.ToInt32 turns into 0;
        /// a non-numeric value throws instead.
        /// </summary>
        internal static int EVENTLOG_TIMEWRITTEN_START_DAYS = Convert.ToInt32(ConfigurationManager.AppSettings["EVENTLOG_INITIAL_POLL_DAYS"]);
        internal static int EVENT_LOG_DEQUEUE_WAIT_INTERVAL = 3000;
        internal static int ERROR_CONDITION_DEQUEUE_WAIT_INTERVAL = 15000;
        /// <summary>
        /// Needs a connection string entry named RenreTroConnectionString; without it the indexer
        /// returns null and reading ConnectionString throws.
        /// </summary>
        internal static string DB_CONNECTION_STRING = ConfigurationManager.ConnectionStrings["RenreTroConnectionString"].ConnectionString;
        internal static int SQL_BULK_INSERT_COUNT = 250;

        //Purging related constants
        internal static int MAX_HISTORY_RECORDS = 500000;

        internal static int MAX_EXCEPTION_RECORDS = 1000;

        //exchange email attachment related constants
        internal static int MAX_HARD_CODED_ATTACHMENT_COUNT = 50;

        internal static int MAX_HARD_CODED_ATTACHMENT_SIZE_LIMIT_IN_MB = 10;

        //email related constants
        internal static string MAILBEE_LICENSE_KEY = "<MAILBEE_LICENSE_KEY>";

        internal static string System = "System";
        internal static string DefaultEnvironmentColorCode = "#ed9d71";

        internal static string TopicsGroupName = "Topics";
    }
}
