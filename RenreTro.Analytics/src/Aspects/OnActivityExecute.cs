/*
 * Wraps an activity method with debug tracing and with a status record in the analytics database.
 * Entry and exit are traced the same way as in QuickTraceAttribute. After a successful run, the
 * service is marked as working with an empty message through
 * sp_selvetro_analytics_UpdateServiceStatus. After an exception, the aspect logs the failure,
 * writes an event viewer entry, and stores a failed status together with the summary text. It then
 * lets the method return normally. Errors inside either handler are caught and logged under
 * General with event id 30021, so the aspect itself does not throw from them.
 */
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using System;
using System.Configuration;
using System.Reflection;
using System.Text;
namespace Zalvofen.RenreTro.Analytics.Aspects
{
    [Serializable]
    sealed class OnActivityExecute : OnMethodBoundaryAspect
    {
        private string enteringMessage;
        private string leavingMessage;

        private readonly AnalyticsServiceType service;
        private readonly string additionalMessage;
        /// <summary>
        /// Event id for the failure entry. It stays 0 unless a longer constructor sets it.
        /// </summary>
        private readonly int eventId;

        /// <summary>
        /// Separate static copy of the same app setting. A value other than true or false fails
        /// this type's initialization.
        /// </summary>
        private static readonly bool logMethodParams = Convert.ToBoolean(ConfigurationManager.AppSettings["TRACE_METHOD_PARAMS_RESULTS"]);

        public OnActivityExecute(AnalyticsServiceType service)
        {
            this.service = service;
            this.additionalMessage = string.Empty;
            this.eventId = 0;
        }

        public OnActivityExecute(AnalyticsServiceType service, int eventId)
            : this(service)
        {
            this.eventId = eventId;
        }

        public OnActivityExecute(AnalyticsServiceType service, int eventId, string additionalMessage)
        : this(service, eventId)
        {
            this.additionalMessage = additionalMessage;
        }

        public override void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo)
        {
            this.enteringMessage = string.Format("Entering {0}({1}).", method.Name, method.DeclaringType.FullName);
            // Both messages are built once per decorated method at build time and are reused on
            // every call.
            this.leavingMessage = string.Format("Leaving  {0}({1}).", method.Name, method.DeclaringType.FullName);
        }

        public override void OnEntry(MethodExecutionArgs args)
        {
            Logger.Debug(this.service, this.enteringMessage);
            if (logMethodParams)
            {
                foreach (var parameter in args.Method.GetParameters())
                {
                    string parameterMesg = string.Format("  Parameter: {0}={1}", parameter.Name, args.Arguments[parameter.Position] ?? "null");
                    Logger.Debug(service, parameterMesg);
                }
            }
        }

        public override void OnExit(MethodExecutionArgs args)
        {
            // Runs after both OnSuccess and OnException, so every traced call ends with a leaving
            // line.
            Logger.Debug(this.service, logMethodParams ? string.Format("   {0}. (Output: {1})", leavingMessage, args.ReturnValue) : string.Format("   {0}", leavingMessage));
        }

        public override void OnSuccess(MethodExecutionArgs args)
        {
            try
            {
                // Opens a new data context on the connection string constant for each successful
                // call. The using statement disposes it right after the single stored procedure
                // call.
                using (AnalyticsDatabaseDataContext linq2Sql = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
                    linq2Sql.sp_selvetro_analytics_UpdateServiceStatus(service.ToString(), true, string.Empty);
            }
            catch (Exception ex)
            {
                string exceptionMesg = string.Format("FATAL: Exception happening inside the OnActivityExecute (Aspect - OnSuccess) {0}", ex);
                Logger.Error(Zalvofen.RenreTro.Analytics.Utility.Common.AnalyticsServiceType.General, exceptionMesg);
                Logger.LogToEventViewer(30021, exceptionMesg);
            }
        }

        /// <summary>
        /// Steps run in order: log, event viewer, database status, then Continue. A database
        /// failure still leaves the log and event viewer entries behind.
        /// </summary>
        public override void OnException(MethodExecutionArgs args)
        {
            try
            {
                Logger.Fatal(this.service, leavingMessage);
                if (!string.IsNullOrEmpty(this.additionalMessage))
                {
                    Logger.Fatal(this.service, this.additionalMessage);
                }

                Logger.Fatal(service, string.Format("Exception: {0}", args.Exception));
                foreach (var parameter in args.Method.GetParameters())
                {
                    // Each argument is logged by its parameter position, and null values appear as
                    // "null".
                    Logger.Fatal(service, string.Format("{0}={1}", parameter.Name, args.Arguments[parameter.Position] ?? "null"));
                }

                StringBuilder builder = new StringBuilder();

                builder.AppendLine(service.ToString());
                builder.AppendLine(this.leavingMessage);

                if (!string.IsNullOrEmpty(this.additionalMessage))
                {
                    builder.AppendLine(this.additionalMessage);
                }
                builder.AppendLine(args.Exception.ToString());

                string exceptionMesg = builder.ToString();
                Logger.LogToEventViewer(this.eventId, exceptionMesg);

                // The same summary written to the event viewer is stored as the failure message of
                // the service status.
                using (AnalyticsDatabaseDataContext linq2Sql = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
                    linq2Sql.sp_selvetro_analytics_UpdateServiceStatus(service.ToString(), false, exceptionMesg);

                // This is reached only when logging and the status update succeeded. A failure in
                // those steps jumps to the catch block, and this flow setting is never made.
                args.FlowBehavior = FlowBehavior.Continue;
            }
            catch (Exception ex)
            {
                string exceptionMesg = string.Format("FATAL: Exception happening inside the OnActivityExecute (Aspect - OnException) {0}", ex);
                Logger.Error(Zalvofen.RenreTro.Analytics.Utility.Common.AnalyticsServiceType.General, exceptionMesg);
                Logger.LogToEventViewer(30021, exceptionMesg);
            }
        }
    }
}
