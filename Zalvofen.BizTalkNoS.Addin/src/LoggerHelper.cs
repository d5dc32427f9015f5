/*
 * Routes log messages to one of three log4net loggers chosen by LoggingArea, and any other area
 * falls back to the General logger. Each level method gets its logger from GetLogger. Every method
 * except Fatal checks that its level is enabled before writing, and only Info and Debug swallow
 * exceptions.
 */
using System;

namespace Zalvofen.BizTalkNoS.Addin
{
    public static class LoggerHelper
    {
        #region Global Variable Declaration
        internal static string EVENTLOG_SOURCE = "BizTalkNos AddIn";
        internal static string EVENTLOG_LOG = "Application";
        /// <summary>
        /// Looked up once by name during static initialization; where each one writes depends
        /// entirely on the log4net configuration.
        /// </summary>
        private static readonly log4net.ILog LogGeneral = log4net.LogManager.GetLogger("General");
        private static readonly log4net.ILog LogMetrics = log4net.LogManager.GetLogger("Metrics");
        private static readonly log4net.ILog LogArtifact = log4net.LogManager.GetLogger("Artifact");
        #endregion Global Variable Declaration
        internal static void Fatal(LoggingArea service, string message)
        {
            var log = GetLogger(service);
            log.Fatal(message);
        }

        internal static void Error(LoggingArea service, string message)
        {
            var log = GetLogger(service);
            if (log.IsErrorEnabled) log.Error(message);
        }

        internal static void Warn(LoggingArea service, string message)
        {
            var log = GetLogger(service);
            if (log.IsWarnEnabled) log.Warn(message);
        }

        /// <summary>
        /// Swallows every exception, so an Info call inside another method's catch block cannot
        /// raise a second exception.
        /// </summary>
        internal static void Info(LoggingArea service, string message)
        {
            try
            {
                var log = GetLogger(service);
                if (log.IsInfoEnabled) log.Info(message);
            }
            catch (Exception)
            {
            }
        }

        internal static void Debug(LoggingArea service, string message)
        {
            try
            {
                var log = GetLogger(service);
                if (log.IsDebugEnabled) log.Debug(message);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The default case covers any other LoggingArea value, such as one cast from an integer.
        /// </summary>
        private static log4net.ILog GetLogger(LoggingArea service)
        {
            switch (service)
            {
                case LoggingArea.General:
                    return LogGeneral;
                case LoggingArea.Artifact:
                    return LogArtifact;
                case LoggingArea.Metrics:
                    return LogMetrics;
                default:
                    return LogGeneral;
            }
        }
    }


}
