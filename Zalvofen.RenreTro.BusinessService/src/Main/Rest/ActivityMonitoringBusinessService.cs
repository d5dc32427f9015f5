/*
 * Exposes activity-monitoring queries as static entry points for the REST layer. Each method turns
 * its environment input into settings with RestHelper.EnrichBizTalkEnvironmentSetting, builds a
 * new Main.ActivityMonitoringBusinessService from those settings and returns that instance's
 * result for the call of the same name. No state is kept between calls, so they need no order and
 * each works only against the environment it is given. Methods take either a plain environment id
 * or a request object whose context carries the environment settings.
 */
using PostSharp.Patterns.Diagnostics;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using Zalvofen.RenreTro.BusinessService.License;
using System.Collections.Generic;
using Zalvofen.RenreTro.Diagnostics.Tracing.Aspects;
using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    /// <summary>
    /// Associates RenreTroLicenseProvider with the class through the System.ComponentModel
    /// licensing model.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class ActivityMonitoringBusinessService
    {
        /// <summary>
        /// Needs only the environment id. Unlike the view methods below, it passes no account.
        /// </summary>
        [BusinessService, BusinessProcess]
        public static GetBAMDatabasesResponse GetBamDatabases(string environmentId)
        {
            // A new instance is built and dropped on each call, so settings from one environment
            // never carry into another call.
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetBamDatabases();

        }

        /// <summary>
        /// ntAccount and viewName are passed on unchanged and are not checked here.
        /// </summary>
        [BusinessService, BusinessProcess]
        public static GetAuthorizedAccountsForViewResponse GetAuthorizedAccountsForView(string environmentId, string ntAccount, string viewName)
        {
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetAuthorizedAccountsForView(ntAccount, viewName);

        }

        [BusinessService, BusinessProcess]
        public static GetActivityTimeWindowsForViewResponse GetActivityTimeWindowsForView(string environmentId, string ntAccount, string viewName)
        {
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetActivityTimeWindowsForView(ntAccount, viewName);

        }

        /// <summary>
        /// Narrows the views by ntAccount within the chosen environment.
        /// </summary>
        [BusinessService, BusinessProcess]
        public static GetViewsResponse GetViews(string environmentId, string ntAccount)
        {
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetViews(ntAccount);

        }

        [BusinessService, BusinessProcess]
        public static GetActivityNamesForViewResponse GetActivityNamesForView(string environmentId, string ntAccount, string viewName)
        {
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetActivityNamesForView(ntAccount, viewName);

        }

        /// <summary>
        /// Account, view and activity name together select what GetActivityInfo is asked for, and
        /// all three go to the inner service unchanged.
        /// </summary>
        [BusinessService, BusinessProcess]
        public static GetActivityInfoResponse GetActivityInfo(string environmentId, string ntAccount, string viewName, string activityName)
        {
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetActivityInfo(ntAccount, viewName, activityName);

        }

        /// <summary>
        /// Returns a bare list of strings rather than a response object, so callers get the list
        /// itself with no success flag around it.
        /// </summary>
        [BusinessService, BusinessProcess]
        public static List<String> GetActivityColumnValues(string environmentId, string ntAccount, string viewName, string activityName, string columnAlias)
        {
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetActivityColumnValues(ntAccount, viewName, activityName, columnAlias);

        }

        [BusinessService, BusinessProcess]
        public static ExecuteActivitySearchResponse ExecuteQuery(ExecuteActivitySearchRequest request)
        {
            // Request-based methods take settings from request.context.environmentSettings instead
            // of an id. A null request or context throws NullReferenceException here, before the
            // inner service exists. The whole request, not just its fields, is then handed on.
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings))
                .ExecuteQuery(request);

        }

        /// <summary>
        /// Follows the ExecuteQuery pattern: settings come from the request context, then the whole
        /// request is forwarded.
        /// </summary>
        [BusinessService, BusinessProcess]
        public static GetReferenceDocumentsResponse GetReferenceDocuments(GetReferenceDocumentsRequest referenceDocumentsRequest)
        {
    
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(referenceDocumentsRequest.context.environmentSettings))
                .GetReferenceDocuments(referenceDocumentsRequest);

        }

        [BusinessService, BusinessProcess]
        public static GetRelatedActivityInstancesResponse GetRelatedActivityInstances(GetRelatedActivityInstancesRequest relatedActivityInstancesRequest)
        {
            // The same request object supplies both the environment settings and the query
            // arguments.
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(relatedActivityInstancesRequest.context.environmentSettings))
                .GetRelatedActivityInstances(relatedActivityInstancesRequest);
        }

        [BusinessService, BusinessProcess]
        public static CheckActivityInstanceResponse CheckActivityInstance(CheckActivityInstanceRequest checkActivityInstanceRequest)
        {
            // Follows the same context-then-forward pattern; the response comes back unchanged.
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(checkActivityInstanceRequest.context.environmentSettings))
                .CheckActivityInstance(checkActivityInstanceRequest);
        }

        [BusinessService, BusinessProcess]
        public static GetActivityInstancesForRelatedActivityResponse GetActivityInstancesForRelatedActivity(GetActivityInstancesForRelatedActivityRequest activityInstancesForRelatedActivityRequest)
        {
            // Forwards the whole request after resolving settings from its context.
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(activityInstancesForRelatedActivityRequest.context.environmentSettings))
                .GetActivityInstancesForRelatedActivity(activityInstancesForRelatedActivityRequest);
        }

        [BusinessService, BusinessProcess]
        public static GetRelatedActivityStatusResponse GetRelatedActivityStatus(GetRelatedActivityStatusRequest getRelatedActivityStatusRequest)
        {
            // Resolves settings from the request context before forwarding, as the other
            // request-based methods do.
            return new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(getRelatedActivityStatusRequest.context.environmentSettings))
                .GetRelatedActivityStatus(getRelatedActivityStatusRequest);
        }

        [BusinessService, BusinessProcess]
        public static string DownloadRelatedDocuments(DownloadBAMRelatedDocumentsRequest request)
        {
            // Unlike the other methods, this returns a plain string rather than a response object.
            string output = new Main.ActivityMonitoringBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings))
                .DownloadRelatedDocuments(request);
            // The local variable only holds the inner result; it is returned as is.
            return output;

        }

    }

}
