/*
 * Exposes activity monitoring (BAM) operations as a WCF REST service by forwarding each call to
 * the static methods of ActivityMonitoringBusinessService. Most operations run the business call
 * inside an impersonation scope from IdentityHelper.GetIdentity(), and the view-scoped ones also
 * pass the caller's name from ServiceSecurityContext so results can be limited to that caller.
 * Every operation catches all exceptions and returns its own response type with success set to
 * false and errors built by ExceptionHelper.CreateBaseErrors, so clients receive failures as data
 * rather than as faults. The class has no fields, so calls share no state and need no set order.
 * ExecuteActivitySearchRequestSample builds a filled-in search request from fixed values, using
 * GetSampleBaseRequestContext for its context.
 */
using System;
using System.Collections.Generic;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.WCFService.Utility;

namespace Zalvofen.RenreTro.WCFService.REST
{
    /// <summary>
    /// AspNetCompatibilityRequirementsMode.Allowed lets the service be hosted with or without
    /// ASP.NET compatibility mode, and the ServiceBehavior namespace sets the XML namespace used in
    /// the service's metadata and messages.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(Namespace = "http://services.example/renretro/services/1.0")]
    public class ActivityMonitoringService : IActivityMonitoringService
    {
        #region BAM Search

        /// <summary>
        /// Get the Authorized accounts for the time window based search.
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="viewName"></param>
        /// <returns></returns>
        public GetAuthorizedAccountsForViewResponse GetAuthorizedAccountsForView(string environmentId, string viewName)
        {
            // The try also covers GetIdentity and Impersonate, so a failure to get or switch
            // identity comes back as an error response like any business failure.
            try
            {
                // Disposing the impersonation context reverts the thread to its earlier identity;
                // because the using sits inside the try, that revert runs before the catch block,
                // so error responses are built under the original identity.
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // ServiceSecurityContext describes the WCF caller and does not depend on the
                    // impersonated thread identity, so this reads the remote user's name rather
                    // than the impersonated account.
                    string loggedInUserName = ServiceSecurityContext.Current.PrimaryIdentity.Name;

                    return ActivityMonitoringBusinessService.GetAuthorizedAccountsForView(environmentId, loggedInUserName, viewName);
                }
            }
            catch (Exception exception)
            {
                // Only success and errors are set here; every other field of the response keeps
                // its default value.
                return new GetAuthorizedAccountsForViewResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Get time windows for the time window based search
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="viewName"></param>
        /// <returns></returns>
        public GetActivityTimeWindowsForViewResponse GetActivityTimeWindowsForView(string environmentId, string viewName)
        {
            // Follows the same impersonate, read caller, delegate and catch sequence as
            // GetAuthorizedAccountsForView.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    string loggedInUserName = ServiceSecurityContext.Current.PrimaryIdentity.Name;

                    return ActivityMonitoringBusinessService.GetActivityTimeWindowsForView(environmentId, loggedInUserName, viewName);
                }
            }
            catch (Exception exception)
            {
                return new GetActivityTimeWindowsForViewResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Get the list of BAM Databases for the particular environment
        /// </summary>
        /// <param name="environmentId"></param>
        /// <returns></returns>
        public GetBAMDatabasesResponse GetBamDatabases(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // Unlike the view-scoped calls, no caller name is passed: the database list
                    // depends only on the environment.
                    return ActivityMonitoringBusinessService.GetBamDatabases(environmentId);
                }
            }
            catch (Exception exception)
            {
                return new GetBAMDatabasesResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Returns the views for the environment, with the caller's name passed so the business
        /// layer can scope the list to that user.
        /// </summary>
        public GetViewsResponse GetViews(string environmentId)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    string loggedInUserName = ServiceSecurityContext.Current.PrimaryIdentity.Name;

                    return ActivityMonitoringBusinessService.GetViews(environmentId, loggedInUserName);
                }
            }
            catch (Exception exception)
            {
                return new GetViewsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Returns the activity names within one view for the caller; the error path mirrors the
        /// other view-scoped operations.
        /// </summary>
        public GetActivityNamesForViewResponse GetActivityNamesForView(string environmentId, string viewName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    string loggedInUserName = ServiceSecurityContext.Current.PrimaryIdentity.Name;

                    return ActivityMonitoringBusinessService.GetActivityNamesForView(environmentId, loggedInUserName, viewName);
                }
            }
            catch (Exception exception)
            {
                return new GetActivityNamesForViewResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }
        /// <summary>
        /// Narrows to a single activity inside a view, passing the caller's name along with the
        /// environment, view and activity.
        /// </summary>
        public GetActivityInfoResponse GetActivityInfo(string environmentId, string viewName, string activityName)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    string loggedInUserName = ServiceSecurityContext.Current.PrimaryIdentity.Name;

                    return ActivityMonitoringBusinessService.GetActivityInfo(environmentId, loggedInUserName, viewName, activityName);
                }
            }
            catch (Exception exception)
            {
                return new GetActivityInfoResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Get the list of column values for the given column alias
        /// </summary>
        /// <param name="environmentId"></param>
        /// <param name="viewName"></param>
        /// <param name="activityName"></param>
        /// <param name="columnAlias"></param>
        /// <returns></returns>
        public FilterOption GetActivityColumnValues(string environmentId, string viewName, string activityName, string columnAlias)
        {
            // Declared before the try so the catch can return it: if the business call throws, the
            // assignment below never happens and the error response carries this empty list rather
            // than null.
            List<string> columnValues = new List<string>();

            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    string loggedInUserName = ServiceSecurityContext.Current.PrimaryIdentity.Name;

                    // The business call returns a plain list, so unlike the other operations this
                    // method builds the response object itself.
                    columnValues = ActivityMonitoringBusinessService.GetActivityColumnValues(environmentId, loggedInUserName, viewName, activityName, columnAlias);

                    // ColumnName echoes the requested alias; for example, asking for alias
                    // "Status" yields ColumnName "Status" with Options holding the values the
                    // business layer found for it.
                    FilterOption option = new FilterOption
                    {
                        success = true,
                        ColumnName = columnAlias,
                        Options = columnValues
                    };


                    return option;
                }
            }
            catch (Exception exception)
            {
                // The error response still echoes ColumnName, so a client that requested several
                // columns can tell which one failed.
                return new FilterOption()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception),
                    ColumnName = columnAlias,
                    Options = columnValues
                };
            }
        }

        /// <summary>
        /// Execute Query - Requies all fields
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ExecuteActivitySearchResponse ExecuteQuery(ExecuteActivitySearchRequest request)
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    // The whole request goes to the business layer unchanged; no caller name is
                    // read here, so any identity data must come from the request itself.
                    return ActivityMonitoringBusinessService.ExecuteQuery(request);
                }
            }
            catch (Exception exception)
            {
                return new ExecuteActivitySearchResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Builds a request context with caller-supplied environment settings and the fixed caller
        /// reference "SAMPLE_REFERENCE"; only the sample request builder calls it.
        /// </summary>
        private static BaseRequestContext GetSampleBaseRequestContext(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            BaseRequestContext context = new BaseRequestContext
            {
                environmentSettings = new BizTalkEnvironmentSetting
                {
                    id = environmentId,
                    mgmtDbName = mgmtDbName,
                    mgmtDbSqlInstanceName = mgmtDbSqlInstanceName,
                    name = name
                },
                callerReference = "SAMPLE_REFERENCE"
            };

            return context;
        }

        /// <summary>
        /// Returns an example ExecuteActivitySearchRequest without impersonating or calling the
        /// business layer. The environment values come from the parameters and everything else is
        /// fixed: up to 10 matches from view "viewName", ordered descending on three order-by
        /// columns, three selected columns, and one filter where Type equals "Error".
        /// </summary>
        public ExecuteActivitySearchRequest ExecuteActivitySearchRequestSample(string environmentId, string name, string mgmtDbName, string mgmtDbSqlInstanceName)
        {
            BaseRequestContext context = GetSampleBaseRequestContext(environmentId, name, mgmtDbName, mgmtDbSqlInstanceName);

            // Collection-initializer syntax works here because these column types expose Add; the
            // names are fixed example values.
            BamActivitySearchOrderbyColumns ordercolumnsOrderbyColumns = new BamActivitySearchOrderbyColumns()
            {
                "column1",
                "column2",
                "column3"
            };

            BamActivitySearchSelectedColumns selectedColumns = new BamActivitySearchSelectedColumns()
            {
                "selected1",
                "selected2",
                "selected3"
            };

            FilterDescriptorCollection filterDescriptorCollection = new FilterDescriptorCollection();

            // One descriptor: string member "Type" compared with IsEqualTo against "Error".
            FilterDescriptor filterDescriptor = new FilterDescriptor
            {
                member = "Type",
                memberType = FilterMemberType.String,
                filterOperator = FilterOperator.IsEqualTo,
                value = "Error"
            };

            filterDescriptorCollection.Add(filterDescriptor);

            // The collection holds one descriptor, so the Or operator has only a single condition
            // to combine in this sample.
            CompositeFilter compositeFilter = new CompositeFilter
            {
                compositeFilterLogicalOperator = CompositeFilterLogicalOperator.Or,
                filterDescriptorCollection = filterDescriptorCollection
            };

            // The fields here line up with the parameters ExecuteQuery passes unchanged to the
            // business layer.
            ExecuteActivitySearchRequest request = new ExecuteActivitySearchRequest
            {
                context = context,
                maxMatches = 10,
                viewName = "viewName",
                orderbyDesc = true,
                orderbyColumns = ordercolumnsOrderbyColumns,
                selectedColumns = selectedColumns,
                compositeFilter = compositeFilter
            };

            return request;
        }
        #endregion

        #region Reference Document

        /// <summary>
        /// This will Downloads associated document for an activity instance
        /// </summary>
        /// <param name="referenceDocumentsRequest"></param>
        /// <returns></returns>
        public GetReferenceDocumentsResponse GetReferenceDocuments(GetReferenceDocumentsRequest referenceDocumentsRequest)
        {
            // Uses the standard wrapper: impersonate, pass the request through unchanged, and turn
            // any exception into a failed GetReferenceDocumentsResponse.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ActivityMonitoringBusinessService.GetReferenceDocuments(referenceDocumentsRequest);
                }
            }
            catch (Exception exception)
            {
                return new GetReferenceDocumentsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion

        #region Related Activity

        /// <summary>
        /// GetRelatedActivityInstances
        /// </summary>
        /// <param name="relatedActivityInstancesRequest"></param>
        /// <returns></returns>
        public GetRelatedActivityInstancesResponse GetRelatedActivityInstances(GetRelatedActivityInstancesRequest relatedActivityInstancesRequest)
        {
            // Related-activity lookups pass their request objects straight through under
            // impersonation and take no caller name.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ActivityMonitoringBusinessService.GetRelatedActivityInstances(relatedActivityInstancesRequest);
                }
            }
            catch (Exception exception)
            {
                return new GetRelatedActivityInstancesResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// Get Activity Instances Of Particular RelatedActivity
        /// </summary>
        /// <param name="activityInstancesForRelatedActivityRequest"></param>
        /// <returns></returns>
        public GetActivityInstancesForRelatedActivityResponse GetActivityInstancesForRelatedActivity(GetActivityInstancesForRelatedActivityRequest activityInstancesForRelatedActivityRequest)
        {
            // Same pass-through pattern as GetRelatedActivityInstances, using its own request and
            // response types.
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return ActivityMonitoringBusinessService.GetActivityInstancesForRelatedActivity(activityInstancesForRelatedActivityRequest);
                }
            }
            catch (Exception exception)
            {
                return new GetActivityInstancesForRelatedActivityResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        /// <summary>
        /// GetRelatedActivityStatus
        /// </summary>
        /// <param name="getRelatedActivityStatusRequest"></param>
        /// <returns></returns>
        public GetRelatedActivityStatusResponse GetRelatedActivityStatus(GetRelatedActivityStatusRequest getRelatedActivityStatusRequest)
        {
            // No impersonation scope is opened here, so the business call runs under the identity
            // the service thread already has.
            try
            {
                // The business layer's response is returned as is; only exceptions are converted
                // here.
                return ActivityMonitoringBusinessService.GetRelatedActivityStatus(getRelatedActivityStatusRequest);
            }
            catch (Exception exception)
            {
                return new GetRelatedActivityStatusResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }
        #endregion

        #region  Download and Related Documents.

        /// <summary>
        /// This will Downloads associated document for an activity instance
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DownloadBAMRelatedDocumentsResponse DownloadRelatedDocuments(DownloadBAMRelatedDocumentsRequest request)
        {
            // Also runs without impersonation; the business call returns a file path string, not
            // the document contents, and this method wraps that path in the response.
            try
            {
                string filePath = ActivityMonitoringBusinessService.DownloadRelatedDocuments(request);

                // Success is set here rather than by the business layer, since that layer returns
                // only the path.
                return new DownloadBAMRelatedDocumentsResponse { success = true, relatedDocumentPath = filePath };
            }
            catch (Exception exception)
            {
                // On failure relatedDocumentPath stays unset, so clients should check success
                // before using the path.
                return new DownloadBAMRelatedDocumentsResponse()
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(exception)
                };
            }
        }

        #endregion

    }

}
