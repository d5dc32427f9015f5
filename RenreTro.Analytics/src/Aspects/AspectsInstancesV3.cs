/*
 * Holds two PostSharp aspects that log around the methods they decorate.
 * ExceptionHandlingAttribute writes an exception at Fatal level: the method, an optional extra
 * message, the exception and every argument. Then it either rethrows, or writes a summary to the
 * event viewer and lets the method return. QuickTraceAttribute logs entry and exit at Debug level.
 * It also logs arguments and the return value when the TRACE_METHOD_PARAMS_RESULTS app setting is
 * true. Both aspects build their message text once, in CompileTimeInitialize, and keep it in
 * fields that are serialized with the aspect.
 */
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Zalvofen.RenreTro.Analytics.Aspects
{
    /// <summary>
    /// PostSharp stores aspect instances built at build time, so the fields filled in
    /// CompileTimeInitialize must survive serialization and be present at runtime.
    /// </summary>
    [Serializable]
    class ExceptionHandlingAttribute : OnExceptionAspect
    {
        private const string lineSep = "---------------------------------------------------------------------------------------";
        /// <summary>
        /// Set once per decorated method. For a method Run on type A.B it reads "Leaving Run(A.B)
        /// with Exception.".
        /// </summary>
        private string leavingMessage;

        private readonly AnalyticsServiceType service;
        private readonly string additionalMessage;
        private readonly int eventId;
        /// <summary>
        /// Chooses between propagating the exception to the caller and swallowing it after writing
        /// an event viewer entry.
        /// </summary>
        private readonly bool rethrow;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionHandlingAttribute"/> class.
        /// Handling exception from method.
        /// PLEASE short-circuit after exception being handled
        /// </summary>
        /// <param name="service">The service.</param>
        /// <param name="rethrow">if set to <c>true</c> [rethrow].</param>
        public ExceptionHandlingAttribute(AnalyticsServiceType service, bool rethrow)
        {
            this.service = service;
            // An empty additional message makes OnException skip the extra log line and the extra
            // summary line.
            this.additionalMessage = string.Empty;
            // Event id 0 is used for the event viewer entry unless the three- or four-argument
            // constructor supplies one.
            this.eventId = 0;
            this.rethrow = rethrow;
        }

        /// <summary>
        /// Each longer overload chains to the shorter one and then overwrites only the field it
        /// adds.
        /// </summary>
        public ExceptionHandlingAttribute(AnalyticsServiceType service, bool rethrow, int eventId)
            : this(service, rethrow)
        {
            this.eventId = eventId;
        }

        public ExceptionHandlingAttribute(AnalyticsServiceType service, bool rethrow, int eventId, string additionalMessage)
        : this(service, rethrow, eventId)
        {
            this.additionalMessage = additionalMessage;
        }

        public override void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo)
        {
            this.leavingMessage = string.Format("Leaving {0}({1}) with Exception.", method.Name, method.DeclaringType.FullName);
        }

        public override void OnException(MethodExecutionArgs args)
        {
            try
            {
                Logger.Fatal(this.service, this.leavingMessage);
                if (!string.IsNullOrEmpty(this.additionalMessage))
                {
                    Logger.Fatal(this.service, this.additionalMessage);
                }

                Logger.Fatal(service, string.Format("Exception: {0}", args.Exception));
                foreach (var parameter in args.Method.GetParameters())
                {
                    // Arguments are matched to parameters by Position. Null arguments print as
                    // "null", so a call with count 5 and name null logs "count=5" and "name=null".
                    Logger.Fatal(service, string.Format("{0}={1}", parameter.Name, args.Arguments[parameter.Position] ?? "null"));
                }

                if (rethrow)
                {
                    // If we're rethrowing, then bubble the exception up!
                    args.FlowBehavior = FlowBehavior.RethrowException;
                }
                else
                {
                    // The summary has one line each for the service name, the leaving message, the
                    // optional additional message and the full exception text.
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

                    // Confirm that we have handled the exception and it's ok to move on.
                    args.FlowBehavior = FlowBehavior.Continue;
                }
            }
            catch (Exception ex)
            {
                string exceptionMesg = string.Format("FATAL: Exception happening inside the ExceptionHandlingAttribute (OnException) {0}", ex);
                Logger.Error(Zalvofen.RenreTro.Analytics.Utility.Common.AnalyticsServiceType.General, exceptionMesg);
                Logger.LogToEventViewer(30021, exceptionMesg);
            }
        }
    }

    [Serializable]
    sealed class QuickTraceAttribute : OnMethodBoundaryAspect
    {
        private const string lineSep = "---------------------------------------------------------------------------------------";
        private string enteringMessage;
        private string leavingMessage;

        /// <summary>
        /// Read once when the type is initialized. A missing setting converts to false. A value
        /// other than true or false throws during type initialization.
        /// </summary>
        private static readonly bool logMethodParams = Convert.ToBoolean(ConfigurationManager.AppSettings["TRACE_METHOD_PARAMS_RESULTS"]);

        private readonly AnalyticsServiceType service;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickTraceAttribute"/> class.
        /// </summary>
        /// <param name="service">The service.</param>
        internal QuickTraceAttribute(AnalyticsServiceType service)
        {
            // Only the service is configured. Logging of arguments and results is switched
            // globally by the app setting, not per attribute.
            this.service = service;
        }

        public override void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo)
        {
            this.enteringMessage = string.Format("Entering {0}({1}).", method.Name, method.DeclaringType.FullName);
            // The second space after "Leaving" lines it up with "Entering" in the log.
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
            // OnExit runs whether the method succeeded or threw. A void method has a null
            // ReturnValue, which string.Format prints as an empty output.
            Logger.Debug(this.service, logMethodParams ? string.Format("   {0}. (Output: {1})", leavingMessage, args.ReturnValue) : string.Format("   {0}", leavingMessage));
        }
    }
}
