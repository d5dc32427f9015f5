/*
 * Sends log messages to one of fifteen log4net loggers chosen by InfotrackServiceType, and can
 * also write error entries to the Windows event log with throttling per event id. Every level
 * method finds its logger through GetLogger, which throws ArgumentOutOfRangeException for a
 * service value with no case. Error, Warn, Info and Debug check that level's enabled flag first,
 * while Fatal writes unconditionally and, in its four-argument form, can also call
 * LogToEventViewer. LogToEventViewer keeps a static map from event id to last write time, so an id
 * is written again only after more than fifteen minutes have passed.
 */
using System;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using log4net;
using XmlSerializerHelper = SELVETRO.Notifier.Common.XmlSerializerHelper;
using Constants = Zalvofen.RenreTro.InfoTrack.Utility.Common.Constants;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

namespace Zalvofen.RenreTro.InfoTrack.Utility.Logging
{
    internal static class Logger
    {
        /// <summary>
        /// Minimum gap before the same event id is written to the event log again; the comparison
        /// is strict, so a call exactly 15 minutes later is still suppressed.
        /// </summary>
        private const int EVENTVIEWER_WRITE_TIME_DELAY_IN_MINUTES = 15;
        /// <summary>
        /// Same string as the name given to the General logger below.
        /// </summary>
        internal const string ExceptionKey = "General";
        /// <summary>
        /// Last event log write time for each event id, created on first use of LogToEventViewer
        /// and also used as the lock object.
        /// </summary>
        private static Dictionary<int, DateTime> alreadyWrittenEventIds;
        /// <summary>
        /// Writes message as an Error entry under eventId unless that id was written within the
        /// last 15 minutes. Suppressed messages are dropped, not held back. Example: id 100 written
        /// at 10:00 is skipped at 10:10 and written again at 10:16, which moves its stored time to
        /// 10:16.
        /// </summary>
        internal static void LogToEventViewer( int eventId, string message)
        {
            // The source check and creation run on every call, before the throttle check, so
            // suppressed messages still pay for them.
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
                // Dictionary keys are unique, so this list holds zero or one time, the last write
                // time for eventId.
                List<DateTime> eventLookup = alreadyWrittenEventIds.Where(c => c.Key == eventId).Select(c => c.Value).ToList();

                // if the event has not been written into the eventlog or over 15 minutes ie "EVENTVIEWER_WRITE_TIME_DELAY_IN_MINUTES" has been passed, then it will write into the log
                if (eventLookup.Any())
                {
                    DateTime lastWrittenTime = eventLookup.First();
                    if (DateTime.Now > lastWrittenTime.AddMinutes( EVENTVIEWER_WRITE_TIME_DELAY_IN_MINUTES))
                    {
                        EventLog.WriteEntry(Constants.EVENTLOG_SOURCE, message, EventLogEntryType.Error, eventId);
                        // Only a real write refreshes the time; suppressed calls leave it
                        // unchanged, so an id that keeps repeating is written about once every 15
                        // minutes.
                        alreadyWrittenEventIds[eventId] = DateTime.Now;
                    }

                    //DON'T LOG AGAIN if an eventId with the same log is repeatedly written into the log within 15 minutes
                }
                else
                {
                    EventLog.WriteEntry(Constants.EVENTLOG_SOURCE, message, EventLogEntryType.Error, eventId);
                    // Add cannot meet a duplicate key here, because the lookup under the same lock
                    // found no entry for eventId.
                    alreadyWrittenEventIds.Add(eventId, DateTime.Now);
                }
            }
        }
        /// <summary>
        /// Writes without checking IsFatalEnabled, unlike the Error, Warn, Info and Debug methods.
        /// </summary>
        internal static void Fatal(InfotrackServiceType service, string message)
        {
            var log = GetLogger(service);
            log.Fatal(message);
        }
        /// <summary>
        /// Logs through log4net first, then writes to the event log under eventId only if
        /// writeToEventViewer is true, where the 15-minute throttle may still drop the message.
        /// </summary>
        internal static void Fatal(InfotrackServiceType service, string message, int eventId, bool writeToEventViewer)
        {
            var log = GetLogger(service);
            log.Fatal(message);

            if (writeToEventViewer)
            {
                LogToEventViewer(eventId, message);
            }
        }

        /// <summary>
        /// Error, Warn, Info and Debug share one pattern: pick the logger for the service, then
        /// write only when that level is enabled for it.
        /// </summary>
        internal static void Error(InfotrackServiceType service, string message)
        {
            var log = GetLogger(service);
            if (log.IsErrorEnabled)
            {
                log.Error(message);
            }
        }

        internal static void Warn(InfotrackServiceType service, string message)
        {
            var log = GetLogger(service);
            if (log.IsWarnEnabled)
            {
                log.Warn(message);
            }
        }

        internal static void Info(InfotrackServiceType service, string message)
        {
            var log = GetLogger(service);
            if (log.IsInfoEnabled)
            {
                log.Info(message);
            }
        }

        internal static void Debug(InfotrackServiceType service, string message)
        {
            var log = GetLogger(service);
            if (log.IsDebugEnabled)
            {
                log.Debug(message);
            }
        }
        /// <summary>
        /// Writes two Debug lines, the runtime type name and the object's XML form, only when Debug
        /// is enabled. It returns without logging if serialization gives null and swallows any
        /// exception, so callers never see a failure from logging.
        /// </summary>
        public static void Logobject<T>(InfotrackServiceType service, T type)
        {
            var log = GetLogger(service);
            // Checking Debug first avoids serializing an object whose output would be thrown away.
            if (!log.IsDebugEnabled)
            {
                return;
            }
            try
            {
                var xmlDoc = XmlSerializerHelper.Serialize(type);
                if (xmlDoc == null)
                {
                    return;
                }
                // GetType gives the runtime type, which may be more derived than T.
                log.Debug(type.GetType().FullName);
                log.Debug(xmlDoc.OuterXml);
            }
            catch
            { // log cant throw exception
            }
        }
        /// <summary>
        /// Named loggers are looked up once, when the class is initialized; their levels and
        /// outputs come from the log4net configuration, matched by these names.
        /// </summary>
        private static readonly ILog LogGeneral = LogManager.GetLogger("General");
        private static readonly ILog LogEventLog = LogManager.GetLogger("EventLog");
        private static readonly ILog LogPurge = LogManager.GetLogger("Purge");
        private static readonly ILog LogCreateMail = LogManager.GetLogger("CreateMail");
        private static readonly ILog LogSendMail = LogManager.GetLogger("SendMail");
        private static readonly ILog LogPerfData = LogManager.GetLogger("PerfData");
        private static readonly ILog LogBHM = LogManager.GetLogger("BHM");
        private static readonly ILog LogSendExternal = LogManager.GetLogger("SendExternal");
        private static readonly ILog LogSystemAlert = LogManager.GetLogger("SystemAlert");
        private static readonly ILog LogThrottling = LogManager.GetLogger("Throttling");
        private static readonly ILog LogHeartBeat = LogManager.GetLogger("HeartBeat");
        private static readonly ILog LogServiceBus = LogManager.GetLogger("ServiceBus");
        private static readonly ILog LogScheduledTask = LogManager.GetLogger("ScheduledTask");
        private static readonly ILog LogProcessMonitor = LogManager.GetLogger("ProcessMonitor");
        private static readonly ILog LogDataMonitoring = LogManager.GetLogger("DataMonitoring");

        /// <summary>
        /// Maps each InfotrackServiceType value to its logger; a value with no case here falls
        /// through to the throw below.
        /// </summary>
        private static ILog GetLogger(InfotrackServiceType service)
        {
            switch (service)
            {
                case InfotrackServiceType.General:
                    return LogGeneral;
                case InfotrackServiceType.EventLogActivity:
                    return LogEventLog;
                case InfotrackServiceType.PurgeActivity:
                    return LogPurge;
                case InfotrackServiceType.CreateMailActivity:
                    return LogCreateMail;
                case InfotrackServiceType.SendMailActivity:
                    return LogSendMail;
                case InfotrackServiceType.PerfDataActivity:
                    return LogPerfData;
                case InfotrackServiceType.BHMActivity:
                    return LogBHM;
                case InfotrackServiceType.SendExternalActivity:
                    return LogSendExternal;
                case InfotrackServiceType.SystemAlertActivity:
                    return LogSystemAlert;
                case InfotrackServiceType.ThrottlingActivity:
                    return LogThrottling;
                case InfotrackServiceType.HeartBeatActivity:
                    return LogHeartBeat;
                case InfotrackServiceType.ServiceBusActivity:
                    return LogServiceBus;
                case InfotrackServiceType.ScheduledTaskActivity:
                    return LogScheduledTask;
                case InfotrackServiceType.ProcessMonitor:
                    return LogProcessMonitor;
                case InfotrackServiceType.DataMonitoring:
                    return LogDataMonitoring;
            }
            throw new ArgumentOutOfRangeException("service", string.Format("Logging for service {0} is not configured.", service));
        }
    }
}
