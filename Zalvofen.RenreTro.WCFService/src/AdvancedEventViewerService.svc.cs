/*
 * Exposes advanced event viewer operations over WCF. Every operation runs its work inside an
 * impersonated identity from IdentityHelper and hands it to AdvancedEventViewerBusinessService,
 * returning that service's response unchanged. Most operations build a new business service per
 * call from environment settings, so calls share no state; the two monitoring filter operations
 * use static methods keyed by an environment id string instead. Any exception is caught and turned
 * into a response of the expected type with success false and errors built by ExceptionHelper, so
 * callers get a normal reply rather than a fault.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.WCFService.Utility;

namespace Zalvofen.RenreTro.WCFService
{
    /// <summary>
    /// The same namespace is set on the contract and the behavior so the service's messages and
    /// metadata use one namespace; clients bound to it break if either changes. Allowed lets the
    /// service run with or without ASP.NET compatibility mode.
    /// </summary>
    [ServiceContract(Namespace = "http://services.example/monitoring/services/1.0")]
    [ServiceBehavior(Namespace = "http://services.example/monitoring/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class AdvancedEventViewerService
    {
        /// <summary>
        /// Returns the values the business service finds for one filter column, for use when
        /// building filters.
        /// </summary>
        [OperationContract]
        public GetEventLogFilterColumnValuesResponse GetEventLogFilterColumnValues(BizTalkEnvironmentSetting settings, EventLogFilterColumn column)
        {
            try
            {
                // The using block reverts impersonation when it ends, including on an exception,
                // so the catch block runs under the host's own identity.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    AdvancedEventViewerBusinessService businessService = new AdvancedEventViewerBusinessService(settings);
                    return businessService.GetEventLogFilterColumnValues(column);
                }
            }
            catch (Exception ex)
            {
                // Callers must check success; on failure only success and errors are set here.
                return new GetEventLogFilterColumnValuesResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// maxMatches is passed through unchanged; any limit on it is applied by the business
        /// service.
        /// </summary>
        [OperationContract]
        public GetEventLogDataResponse GetEventLogData(BizTalkEnvironmentSetting settings, CompositeFilter filter, int maxMatches)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    AdvancedEventViewerBusinessService businessService = new AdvancedEventViewerBusinessService(settings);
                    // The environment id is passed again although settings already went to the
                    // constructor. A null settings object throws here or earlier and ends in the
                    // catch below.
                    return businessService.GetEventLogData(settings.id, filter, maxMatches);
                }
            }
            catch (Exception ex)
            {
                return new GetEventLogDataResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Looks up a KB article for the given event entry through the business service.
        /// </summary>
        [OperationContract]
        public GetEventLogKBArticleResponse GetEventLogKBArticle(BizTalkEnvironmentSetting settings, EventLogData eventLogData)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    AdvancedEventViewerBusinessService businessService = new AdvancedEventViewerBusinessService(settings);
                    return businessService.GetEventLogKBArticle(eventLogData);
                }
            }
            catch (Exception ex)
            {
                return new GetEventLogKBArticleResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Fetches the message of one event entry by its id string.
        /// </summary>
        [OperationContract]
        public GetEventLogDataMessageResponse GetEventLogDataMessage(BizTalkEnvironmentSetting settings, string eventLogDataId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    AdvancedEventViewerBusinessService businessService = new AdvancedEventViewerBusinessService(settings);
                    return businessService.GetEventLogDataMessage(eventLogDataId);
                }
            }
            catch (Exception ex)
            {
                return new GetEventLogDataMessageResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Saves a monitoring filter for one environment, identified only by its id string.
        /// </summary>
        [OperationContract]
        public AdvancedEventViewerServiceResponse UpdateEventLogMonitoringFilter(EventLogMonitoringFilter eventLogMonitoringFilter, string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Static call: no per-environment settings object is built, so this works
                    // without environment connection details.
                    return AdvancedEventViewerBusinessService.UpdateEventLogMonitoringFilter(eventLogMonitoringFilter, environmentId);
                }
            }
            catch (Exception ex)
            {
                return new AdvancedEventViewerServiceResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Reads the stored monitoring filter for the given environment id.
        /// </summary>
        [OperationContract]
        public GetEventLogMonitoringFilterResponse GetEventLogMonitoringFilter(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return AdvancedEventViewerBusinessService.GetEventLogMonitoringFilter(environmentId);
                }
            }
            catch (Exception ex)
            {
                return new GetEventLogMonitoringFilterResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Turns the advanced event viewer on for the environment described in the request.
        /// </summary>
        [OperationContract]
        public EnableAdvancedEventViewerResponse EnableAdvancedEventViewer(AdvancedEventViewerServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Settings come from request.context; a null request or context throws inside
                    // the try and yields a failure response.
                    AdvancedEventViewerBusinessService businessService = new AdvancedEventViewerBusinessService(request.context.environmentSettings);
                    return businessService.EnableAdvancedEventViewer();
                }
            }
            catch (Exception ex)
            {
                return new EnableAdvancedEventViewerResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Turns the feature off; it mirrors EnableAdvancedEventViewer in setup and error handling.
        /// </summary>
        [OperationContract]
        public DisableAdvancedEventViewerResponse DisableAdvancedEventViewer(AdvancedEventViewerServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    AdvancedEventViewerBusinessService businessService = new AdvancedEventViewerBusinessService(request.context.environmentSettings);
                    return businessService.DisableAdvancedEventViewer();
                }
            }
            catch (Exception ex)
            {
                return new DisableAdvancedEventViewerResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }

        /// <summary>
        /// Reports whether the feature is on. A failed check returns success false, so callers
        /// should not read it as disabled.
        /// </summary>
        [OperationContract]
        public IsAdvancedEventViewerEnabledResponse IsAdvancedEventViewerEnabled(AdvancedEventViewerServiceRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    AdvancedEventViewerBusinessService businessService = new AdvancedEventViewerBusinessService(request.context.environmentSettings);
                    return businessService.IsAdvancedEventViewerEnabled();
                }
            }
            catch (Exception ex)
            {
                return new IsAdvancedEventViewerEnabledResponse { success = false, errors = ExceptionHelper.CreateBaseErrors(ex) };
            }
        }
    }
}
