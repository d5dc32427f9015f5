/*
 * Sends every message from the notifier through one log4net logger named NotificationChannel, so
 * the appenders configured for that name decide where each level ends up.
 */
using log4net;

namespace SELVETRO.Notifier.Common
{
    public static class LoggingHelper
    {
        private static readonly ILog LogSlackNotification =
            LogManager.GetLogger("NotificationChannel");

        /// <summary>
        /// Unlike the other wrappers, which skip the call when their level is disabled, Fatal has
        /// no enabled check and hands the message straight to log4net, which still filters by the
        /// configured level.
        /// </summary>
        public static void Fatal(string message)
        {
            LogSlackNotification.Fatal(message);
        }

        public static void Error(string message)
        {
            ILog log = LogSlackNotification;
            if (log.IsErrorEnabled)
            {
                log.Error(message);
            }
        }

        public static void Warn(string message)
        {
            ILog log = LogSlackNotification;
            if (log.IsWarnEnabled)
            {
                log.Warn(message);
            }
        }

        public static void Info(string message)
        {
            ILog log = LogSlackNotification;
            if (log.IsInfoEnabled)
            {
                log.Info(message);
            }
        }

        public static void Debug(string message)
        {
            ILog log = LogSlackNotification;
            if (log.IsDebugEnabled)
            {
                log.Debug(message);
            }
        }
    }
}
