/*
 * Exposes activity-monitoring queries as WCF operations that share one pattern: impersonate the
 * identity from IdentityHelper.GetIdentity, build a new ActivityMonitoringBusinessService from the
 * request's environment settings, and return its response. Most operations also pass the name of
 * the primary identity in the current ServiceSecurityContext, so the business layer can scope
 * results to that caller. Each call creates its own business service, so no state is shared
 * between calls. Any exception becomes a response of the operation's own type, with success false
 * and errors built by ExceptionHelper.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.WCFService.Utility;
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace Zalvofen.RenreTro.WCFService
{
    /// <summary>
    /// The contract and the behavior declare the same namespace, so the contract and the service
    /// metadata agree; ASP.NET compatibility is allowed but not required, so hosting works with the
    /// mode on or off.
    /// </summary>
    [ServiceContract(Namespace = "http://services.example/renretro/services/1.0")]
    [ServiceBehavior(Namespace = "http://services.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class ActivityMonitoringService
    {
        [OperationContract]
        public GetAuthorizedAccountsForViewResponse GetAuthorizedAccountsForView(string viewName, ActivityMonitoringRequest request)
        {
            try
            {
                // The impersonation is disposed when the using block ends, after the business call
                // has produced its return value, so that whole call runs impersonated; disposal
                // also happens when an exception leaves the block.
                using (var impersonationContext = IdentityHelper.GetIdentity().Impersonate())
                {
                    // The name comes from the incoming message's WCF security context, which
                    // impersonation does not change.
                    var userName = ServiceSecurityContext.Current.PrimaryIdentity.Name;
                    // A null request or a request without context throws here, and the catch below
                    // turns that into an error response like any other failure.
                    return new ActivityMonitoringBusinessService(request.context.environmentSettings).GetAuthorizedAccountsForView(userName, viewName);
                }
            }
            catch (Exception exception)
            {
                // Failures reach the client only through success and errors rather than as a SOAP
                // fault, carrying whatever detail ExceptionHelper.CreateBaseErrors puts in.
                return new GetAuthorizedAccountsForViewResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        [OperationContract]
        public GetActivityTimeWindowsForViewResponse GetActivityTimeWindowsForView(string viewName, ActivityMonitoringRequest request)
        {
            try
            {
                using (var impersonationContext = IdentityHelper.GetIdentity().Impersonate())
                {
                    var userName = ServiceSecurityContext.Current.PrimaryIdentity.Name;
                    return new ActivityMonitoringBusinessService(request.context.environmentSettings).GetActivityTimeWindowsForView(userName, viewName);
                }
            }
            catch (Exception exception)
            {
                return new GetActivityTimeWindowsForViewResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Unlike the view operations, this one passes no caller name to the business layer.
        /// </summary>
        [OperationContract]
        public GetBAMDatabasesResponse GetBamDatabases(ActivityMonitoringRequest request)
        {
            try
            {
                using (var impersonationContext = IdentityHelper.GetIdentity().Impersonate())
                {
                    return new ActivityMonitoringBusinessService(request.context.environmentSettings).GetBamDatabases();
                }
            }
            catch (Exception exception)
            {
                return new GetBAMDatabasesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        [OperationContract]
        public GetViewsResponse GetViews(ActivityMonitoringRequest request)
        {
            try
            {
                using (var impersonationContext = IdentityHelper.GetIdentity().Impersonate())
                {
                    var userName = ServiceSecurityContext.Current.PrimaryIdentity.Name;
                    return new ActivityMonitoringBusinessService(request.context.environmentSettings).GetViews(userName);
                }
            }
            catch (Exception exception)
            {
                return new GetViewsResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        [OperationContract]
        public GetActivityNamesForViewResponse GetActivityNamesForView(string viewName, ActivityMonitoringRequest request)
        {
            try
            {
                using (var impersonationContext = IdentityHelper.GetIdentity().Impersonate())
                {
                    var userName = ServiceSecurityContext.Current.PrimaryIdentity.Name;
                    return new ActivityMonitoringBusinessService(request.context.environmentSettings).GetActivityNamesForView(userName, viewName);
                }
            }
            catch (Exception exception)
            {
                return new GetActivityNamesForViewResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Neither viewName nor activityName is checked here, so null or empty values go to the
        /// business layer as given.
        /// </summary>
        [OperationContract]
        public GetActivityInfoResponse GetActivityInfo(string viewName, string activityName, ActivityMonitoringRequest request)
        {
            try
            {
                using (var impersonationContext = IdentityHelper.GetIdentity().Impersonate())
                {
                    var userName = ServiceSecurityContext.Current.PrimaryIdentity.Name;
                    return new ActivityMonitoringBusinessService(request.context.environmentSettings).GetActivityInfo(userName, viewName, activityName);
                }
            }
            catch (Exception exception)
            {
                return new GetActivityInfoResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        [OperationContract]
        public ExecuteActivitySearchResponse ExecuteQuery(ExecuteActivitySearchRequest request)
        {
            // As in the other operations, any exception from impersonation or the search becomes
            // an error response with success set to false.
            try
            {
                using (var impersonationContext = IdentityHelper.GetIdentity().Impersonate())
                {
                    // The whole search request goes to the business layer, and the caller's name
                    // is not read at this level.
                    return new ActivityMonitoringBusinessService(request.context.environmentSettings).ExecuteQuery(request);
                }
            }
            catch (Exception exception)
            {
                return new ExecuteActivitySearchResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }
    }
}
