/*
 * Sends log messages at each severity to one log4net logger. When asked, fatal messages are also
 * written to the Event Log as Error entries, throttled per event id. GetLogger maps every
 * LoggingArea to the same "General1" logger, so the area argument does not change where messages
 * go. The throttle state is a process-wide dictionary of event ids and their last write time,
 * created on first use and locked while it is read and updated.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using XmlSerializerHelper = SELVETRO.Notifier.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public static class LoggingHelper
    {
        /// <summary>
        /// Maps each event id to the local time of its most recent Event Log entry;
        /// LogToEventViewer reads it to suppress repeats for five minutes.
        /// </summary>
        private static Dictionary<int, DateTime> alreadyWrittenEventIds;

        /// <summary>
        /// Registers the source and log first if they are missing, then writes an Error entry. An
        /// id not seen before is written at once. A repeat is written only after five minutes have
        /// passed since its last entry: written at minute 0, a call at minute 3 is dropped and a
        /// call at minute 6 is written and restarts the window.
        /// </summary>
        public static void LogToEventViewer(int eventId, string message)
        {
            if (!EventLog.SourceExists(Constants.EVENTLOG_SOURCE))
                EventLog.CreateEventSource(Constants.EVENTLOG_SOURCE, Constants.EVENTLOG_LOG);

            if (alreadyWrittenEventIds == null)
                alreadyWrittenEventIds = new Dictionary<int, DateTime>();

            lock (alreadyWrittenEventIds)
            {
                var CurrentEventLog = alreadyWrittenEventIds.Where(c => c.Key == eventId).Select(c => c.Value).ToList();

                if (CurrentEventLog.Any())
                {
                    var alreadyWrittenEventId = CurrentEventLog.First();

                    if (DateTime.Now > alreadyWrittenEventId.AddMinutes(5))
                    {
                        EventLog.WriteEntry(Constants.EVENTLOG_SOURCE, message, EventLogEntryType.Error, eventId);
                        // The timestamp moves only when an entry is written, so suppressed calls
                        // do not extend the window.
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

        private static readonly ILog LogGeneral = LogManager.GetLogger("General1");

        public static void Fatal(LoggingArea service, string message)
        {
            GetLogger(service).Fatal(message);
        }

        /// <summary>
        /// The log4net write always happens; the Event Log write is optional and goes through the
        /// per-id throttle.
        /// </summary>
        public static void Fatal(LoggingArea service, string message, int eventId, bool writeToEventViewer)
        {
            GetLogger(service).Fatal(message);

            if (writeToEventViewer)
                LogToEventViewer(eventId, message);
        }

        public static void Error(LoggingArea service, string message)
        {
            var log = GetLogger(service);

            if (log.IsErrorEnabled)
                log.Error(message);
        }

        public static void Warn(LoggingArea service, string message)
        {
            var log = GetLogger(service);

            if (log.IsWarnEnabled)
                log.Warn(message);
        }

        public static void Info(LoggingArea service, string message)
        {
            var log = GetLogger(service);

            if (log.IsInfoEnabled)
                log.Info(message);
        }

        public static void Debug(LoggingArea service, string message)
        {
            var log = GetLogger(service);

            if (log.IsDebugEnabled)
                log.Debug(message);
        }

        /// <summary>
        /// Only when debug is enabled, logs the runtime type name and then the object's XML as two
        /// debug lines. A null serialization result logs nothing. Any exception is swallowed, so
        /// logging cannot break the caller.
        /// </summary>
        public static void Logobject<T>(LoggingArea service, T type)
        {
            var log = GetLogger(service);

            if (!log.IsDebugEnabled)
                return;

            try
            {
                XmlDocument xmlDoc = XmlSerializerHelper.Serialize(type);

                if (xmlDoc == null)
                    return;

                log.Debug(type.GetType().FullName);
                log.Debug(xmlDoc.OuterXml);
            }
            catch { }
        }

        /// <summary>
        /// The area is ignored; every call returns the shared "General1" logger.
        /// </summary>
        private static ILog GetLogger(LoggingArea service)
        {
            return LogGeneral;
        }
    }
}
