/*
 * Routes log messages to per-plugin log4net loggers and, on request, to the Windows Application
 * event log. Every level method resolves its logger through GetLogger, so a plugin value without
 * its own case falls back to the general logger. Error, Warn, Info, Debug and Logobject return
 * early when their level is disabled, while both Fatal overloads always log. Event log writes are
 * throttled per event id through a shared dictionary guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using log4net;

namespace SELVETRO.Plugin.Common
{
    public static class LoggingHelper
    {
        /// <summary>
        /// Maps each event id to the local time of its last event log write; it is created on first
        /// use.
        /// </summary>
        private static System.Collections.Generic.Dictionary<int, DateTime> alreadyWrittenEventIds;
        private const string EVENTLOG_SOURCE = "RenreTro Plugins";
        private const string EVENTLOG_LOG = "Application";
        /// <summary>
        /// Each field binds to the log4net logger of that name, so the log4net configuration for
        /// these names decides where each plugin's output goes.
        /// </summary>
        private static readonly ILog LogHostInstances = LogManager.GetLogger("HostInstances");
        private static readonly ILog LogHostThrottling = LogManager.GetLogger("HostThrottling");
        private static readonly ILog LogSendPort = LogManager.GetLogger("SendPort");
        private static readonly ILog LogReceiveLocation = LogManager.GetLogger("ReceiveLocation");
        private static readonly ILog LogGeneral = LogManager.GetLogger("General1");
        private static readonly ILog LogWebEndpoints = LogManager.GetLogger("WebEndpoints");

        private static readonly ILog LogIBMMQ = LogManager.GetLogger("IBMMQ");
        private static readonly ILog LogFTP = LogManager.GetLogger("FTP");
        private static readonly ILog LogSFTP = LogManager.GetLogger("SFTP");
        private static readonly ILog LogFile = LogManager.GetLogger("File");

        private static readonly ILog LogDatabaseQuery = LogManager.GetLogger("DatabaseQuery");

        private static readonly ILog LogAzureServiceBusTopics = LogManager.GetLogger("AzureServiceBusTopics");
        /// <summary>
        /// Writes an Error entry at most once per five minutes for each event id; calls in between
        /// are dropped, not queued. For example, after a write at 10:00, a call at 10:03 writes
        /// nothing, and a call at 10:06 writes and resets the time to 10:06. The event source is
        /// registered first if it does not exist yet.
        /// </summary>
        public static void LogToEventViewer(int eventId, string message)
        {
            if (!System.Diagnostics.EventLog.SourceExists(EVENTLOG_SOURCE))
                System.Diagnostics.EventLog.CreateEventSource(EVENTLOG_SOURCE, EVENTLOG_LOG);

            if (alreadyWrittenEventIds == null)
                alreadyWrittenEventIds = new Dictionary<int, DateTime>();

            lock (alreadyWrittenEventIds)
            {
                // A dictionary holds at most one entry per key, so this list has zero or one time.
                var items = alreadyWrittenEventIds.Where(c => c.Key == eventId).Select(c => c.Value).ToList();
                if (items.Any())
                {
                    var value = items.First();

                    //Log every 5 minutes
                    if (DateTime.Now > value.AddMinutes(5))
                    {
                        System.Diagnostics.EventLog.WriteEntry(EVENTLOG_SOURCE, message, System.Diagnostics.EventLogEntryType.Error, eventId);
                        alreadyWrittenEventIds[eventId] = DateTime.Now;
                    }
                }
                else
                {
                    System.Diagnostics.EventLog.WriteEntry(EVENTLOG_SOURCE, message, System.Diagnostics.EventLogEntryType.Error, eventId);
                    // The first write for an id records its time, so later calls for that id are
                    // throttled.
                    alreadyWrittenEventIds.Add(eventId, DateTime.Now);
                }
            }
        }

        #region Others

        public static void Fatal(PluginName service, string message)
        {
            var log = GetLogger(service);

            log.Fatal(message);
        }

        /// <summary>
        /// The log4net entry is always written; the event log entry follows and goes through the
        /// same throttling, so it may be suppressed.
        /// </summary>
        public static void Fatal(PluginName service, string message, int eventId, bool writeToEventViewer)
        {
            var log = GetLogger(service);

            log.Fatal(message);

            if (writeToEventViewer)
                LogToEventViewer(eventId, message);
        }

        public static void Error(PluginName service, string message)
        {
            var log = GetLogger(service);
            if (!log.IsErrorEnabled) return;

            log.Error(message);
        }

        public static void Warn(PluginName service, string message)
        {
            var log = GetLogger(service);
            if (!log.IsWarnEnabled) return;

            log.Warn(message);
        }

        public static void Info(PluginName service, string message)
        {
            var log = GetLogger(service);
            if (!log.IsInfoEnabled) return;

            log.Info(message);
        }

        public static void Debug(PluginName service, string message)
        {
            var log = GetLogger(service);
            if (!log.IsDebugEnabled) return;

            log.Debug(message);
        }

        #endregion Others

        /// <summary>
        /// Only when debug is enabled, serializes the object to XML and logs two debug entries: its
        /// runtime type name, then the XML. A null object yields no output, and any exception
        /// thrown inside the try block is swallowed, so serialization failures never reach the
        /// caller.
        /// </summary>
        public static void Logobject<T>(PluginName service, T type)
        {
            var log = GetLogger(service);

            if (!log.IsDebugEnabled) return;

            //Log XML
            try
            {
                var document = XmlSerializerHelper.Serialize(type);

                if (document == null) return;

                log.Debug(type.GetType().FullName);
                log.Debug(document.OuterXml);
            }
            catch
            {
                //ignored
            }
        }

        #region Helper

        /// <summary>
        /// Maps a plugin to its logger; any value without a case here uses LogGeneral.
        /// </summary>
        private static ILog GetLogger(PluginName service)
        {
            switch (service)
            {
                case PluginName.HostInstances:
                    return LogHostInstances;

                case PluginName.SendPort:
                    return LogSendPort;

                case PluginName.ReceiveLocation:
                    return LogReceiveLocation;

                case PluginName.IBMMQ:
                    return LogIBMMQ;

                case PluginName.File:
                    return LogFile;

                case PluginName.FTP:
                    return LogFTP;

                case PluginName.SFTP:
                    return LogSFTP;

                case PluginName.WebEndpoints:
                    return LogWebEndpoints;

                case PluginName.HostThrottling:
                    return LogHostThrottling;

                case PluginName.DatabaseQuery:
                    return LogDatabaseQuery;

                case PluginName.AzureServiceBusTopics:
                    return LogAzureServiceBusTopics;

                default:
                    return LogGeneral;
            }
        }

        #endregion Helper
    }
}
