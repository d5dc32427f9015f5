/*
 * Routes log messages to one of twelve log4net loggers, chosen by AnalyticsServiceType. Error,
 * Warn, Info and Debug write only when their level is enabled, while Fatal writes unconditionally.
 * LogToEventViewer writes Windows event log Error entries, creating the source if needed. It
 * limits each event id to one entry per 15 minutes by keeping a shared, locked dictionary of last
 * write times. Logobject writes an object's XML form at debug level and ignores serialization
 * failures.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.BusinessService.Utility;
using log4net;

using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;
namespace Zalvofen.RenreTro.Analytics.Utility.Logging
{
    /// <summary>
    /// The objects are available across the Analytic service.
    /// </summary>
    internal static class Logger
    {
        #region Get Loggers from App.Config

        /// <summary>
        /// These names must match loggers configured for log4net for the output to follow that
        /// configuration.
        /// </summary>
        private static readonly ILog LogGeneral = LogManager.GetLogger("General");
        private static readonly ILog LogPerfData = LogManager.GetLogger("PerfData");
        private static readonly ILog LogHeartBeat = LogManager.GetLogger("HeartBeat");
        private static readonly ILog LogMapping = LogManager.GetLogger("Mapping");
        private static readonly ILog LogArtifactTracker = LogManager.GetLogger("ArtifactTracker");
        private static readonly ILog LogThrottling = LogManager.GetLogger("Throttling");
        private static readonly ILog LogNewRelic = LogManager.GetLogger("NewRelic");
        private static readonly ILog LogTrackingData = LogManager.GetLogger("TrackingData");
        private static readonly ILog LogReporting = LogManager.GetLogger("Reporting");
        private static readonly ILog LogMailSender = LogManager.GetLogger("MailSender");
        private static readonly ILog LogAppDynamics = LogManager.GetLogger("AppDynamics");
        private static readonly ILog LogDynaTrace = LogManager.GetLogger("DynaTrace");

        #endregion

        /// <summary>
        /// Minimum gap, in minutes, between two event log entries with the same event id.
        /// </summary>
        const int EVENTVIEWER_WRITE_TIME_DELAY_IN_MINUTES = 15;
        /// <summary>
        /// Maps each event id to the time its last entry was actually written; entries are added or
        /// updated but never removed.
        /// </summary>
        static Dictionary<int, DateTime> alreadyWrittenEventIds;
        internal static void LogToEventViewer(int eventId, string message)
        {
            // Creating an event source normally needs administrative rights; any exception from
            // these calls reaches the caller.
            if (!EventLog.SourceExists(Constants.EVENTLOG_SOURCE))
            {
                EventLog.CreateEventSource(Constants.EVENTLOG_SOURCE, Constants.EVENTLOG_LOG);
            }

            if (alreadyWrittenEventIds == null)
            {
                alreadyWrittenEventIds = new Dictionary<int, DateTime>();
            }

            lock (alreadyWrittenEventIds)
            {
                // Dictionary keys are unique, so this list holds at most one time: the last write
                // for this id. Example: event 30015 is written at minute 0. A call at minute 10 is
                // dropped. A call at minute 16 is written and the stored time becomes minute 16.
                var times = alreadyWrittenEventIds.Where(c => c.Key == eventId).Select(c => c.Value).ToList();
                if (times.Any())
                {
                    var nearest = times.First();
                    // Dropped calls leave the stored time unchanged, so the 15-minute window is
                    // counted from the last real write.
                    if (DateTime.Now > nearest.AddMinutes(EVENTVIEWER_WRITE_TIME_DELAY_IN_MINUTES))
                    {
                        EventLog.WriteEntry(Constants.EVENTLOG_SOURCE, message, EventLogEntryType.Error, eventId);
                        alreadyWrittenEventIds[eventId] = DateTime.Now;
                    }
                }
                else
                {
                    EventLog.WriteEntry(Constants.EVENTLOG_SOURCE, message, EventLogEntryType.Error, eventId);
                    alreadyWrittenEventIds.Add(eventId, DateTime.Now);
                }
            }
        }

        #region Debug

        internal static void Fatal(AnalyticsServiceType service, string message)
        {
            var logger = GetLogger(service);
            logger.Fatal(message);
        }

        /// <summary>
        /// Fatal skips the level check; the event log entry is written only when writeToEventViewer
        /// is true, and it is still subject to the 15-minute limit.
        /// </summary>
        internal static void Fatal(AnalyticsServiceType service, string message, int eventId, bool writeToEventViewer)
        {
            var logger = GetLogger(service);
            logger.Fatal(message);

            if (writeToEventViewer)
                LogToEventViewer(eventId, message);
        }

        internal static void Error(AnalyticsServiceType service, string message)
        {
            var logger = GetLogger(service);

            if (logger.IsErrorEnabled)
                logger.Error(message);
        }

        internal static void Warn(AnalyticsServiceType service, string message)
        {
            var logger = GetLogger(service);

            if (logger.IsWarnEnabled)
                logger.Warn(message);
        }

        internal static void Info(AnalyticsServiceType service, string message)
        {
            var logger = GetLogger(service);

            if (logger.IsInfoEnabled)
                logger.Info(message);
        }

        internal static void Debug(AnalyticsServiceType service, string message)
        {
            var logger = GetLogger(service);

            if (logger.IsDebugEnabled)
                logger.Debug(message);
        }

        #endregion

        #region Object details

        /// <summary>
        /// Returns before serializing when debug is off, which avoids the cost of serialization.
        /// Writes the runtime type name and then the XML. Writes nothing when Serialize returns
        /// null. Exceptions during serialization or writing are swallowed so the caller continues.
        /// </summary>
        public static void Logobject<T>(AnalyticsServiceType service, T type)
        {
            var logger = GetLogger(service);

            if (!logger.IsDebugEnabled) return;
            try
            {
                var document = XmlSerializerHelper.Serialize(type);
                if (document == null) return;
                logger.Debug(type.GetType().FullName);
                logger.Debug(document.OuterXml);
            }
            catch
            {
            }
        }

        #endregion

        #region Get correct ILog from the provided service
        /// <summary>
        /// Each of the twelve listed enum values has its own logger; any other value throws
        /// ArgumentOutOfRangeException, which escapes from whichever logging method called this.
        /// </summary>
        private static ILog GetLogger(AnalyticsServiceType service)
        {
            switch (service)
            {
                case AnalyticsServiceType.General:
                    return LogGeneral;

                case AnalyticsServiceType.PerfDataActivity:
                    return LogPerfData;

                case AnalyticsServiceType.HeartBeatActivity:
                    return LogHeartBeat;

                case AnalyticsServiceType.MappingActivity:
                    return LogMapping;

                case AnalyticsServiceType.ArtifactTrackerActivity:
                    return LogArtifactTracker;

                case AnalyticsServiceType.ThrottlingActivity:
                    return LogThrottling;

                case AnalyticsServiceType.NewRelic:
                    return LogNewRelic;

                case AnalyticsServiceType.TrackingDataActivity:
                    return LogTrackingData;

                case AnalyticsServiceType.ReportingActivity:
                    return LogReporting;

                case AnalyticsServiceType.MailSender:
                    return LogMailSender;
                case AnalyticsServiceType.AppDynamics:
                    return LogAppDynamics;
                case AnalyticsServiceType.DynaTrace:
                    return LogDynaTrace;

                default:
                    throw new ArgumentOutOfRangeException("service",
                        string.Format("Logging for service {0} is not configured.", service));
            }
        }
        #endregion
    }
}
