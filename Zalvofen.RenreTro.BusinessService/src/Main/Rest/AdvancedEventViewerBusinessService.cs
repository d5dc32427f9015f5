/*
 * Exposes the advanced event viewer as static calls that take an environment id instead of a
 * setting object. Most calls turn the id into an environment setting with
 * RestHelper.EnrichBizTalkEnvironmentSetting, build a new Main.AdvancedEventViewerBusinessService
 * on that setting for a single call, and return its response unchanged. A few calls go to static
 * members of the main service instead. Nothing is cached between calls, so each request resolves
 * its environment afresh.
 */
using System.ComponentModel;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;

namespace Zalvofen.RenreTro.BusinessService.Main.Rest
{
    /// <summary>
    /// Static entry points for the advanced event viewer: each resolves the environment by id and
    /// forwards to Main.AdvancedEventViewerBusinessService.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class AdvancedEventViewerBusinessService
    {
        public static GetEventLogFilterColumnValuesResponse GetEventLogFilterColumnValues(string environmentId, EventLogFilterColumn column)
        {
            // The enriched setting goes only into the constructor; the column is the only argument
            // the instance method receives.
            return new Main.AdvancedEventViewerBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetEventLogFilterColumnValues(column);
        }

        public static GetEventLogDataMessageResponse GetEventLogDataMessage(string environmentId, string eventLogDataId)
        {
            return new Main.AdvancedEventViewerBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetEventLogDataMessage(eventLogDataId);
        }

        public static GetEventLogMonitoringFilterResponse GetEventLogMonitoringFilter(string environmentId)
        {
            // Goes to a static member with the raw id, so no setting is enriched or instance built
            // here; any resolution is left to the main service.
            return Main.AdvancedEventViewerBusinessService.GetEventLogMonitoringFilter(environmentId);
        }

        public static GetEventLogDataResponse GetEventLogData(string environmentId, CompositeFilter filter, int maxMatches)
        {
            // The id is used twice: once to enrich the setting for the constructor and once more
            // as an argument, because GetEventLogData takes the id as well.
            return new Main.AdvancedEventViewerBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetEventLogData(environmentId, filter, maxMatches);
        }

        public static GetEventLogKBArticleResponse GetEventLogKBArticle(string environmentId, EventLogData eventLogData)
        {
            return new Main.AdvancedEventViewerBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).GetEventLogKBArticle(eventLogData);
        }

        public static AdvancedEventViewerServiceResponse UpdateEventLogMonitoringFilter(EventLogMonitoringFilter eventLogMonitoringFilter, string environmentId)
        {
            // Parameter order is the filter first and the id second, reversed from the other
            // calls; like GetEventLogMonitoringFilter it goes to a static member with the raw id.
            return Main.AdvancedEventViewerBusinessService.UpdateEventLogMonitoringFilter(eventLogMonitoringFilter, environmentId);
        }

        public static GetAdvancedEventViewerServersResponse GetAdvancedEventViewerServers(string environmentId)
        {
            // Enriched once and kept in a local, because the same setting object is needed both
            // for the constructor and as the method argument.
            var setting = RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
            return new Main.AdvancedEventViewerBusinessService(setting).GetAdvancedEventViewerServers(setting);
        }

        public static EnableAdvancedEventViewerResponse EnableAdvancedEventViewer(string environmentId)
        {
            return new Main.AdvancedEventViewerBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).EnableAdvancedEventViewer();
        }

        public static DisableAdvancedEventViewerResponse DisableAdvancedEventViewer(string environmentId)
        {
            return new Main.AdvancedEventViewerBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).DisableAdvancedEventViewer();
        }

        public static AdvancedEventViewerServiceResponse ManageAdvancedEventViewerServer(string environmentId, EventViewerServer eventViewerServer)
        {
            // Static call that still needs the enriched setting, so the setting is passed as an
            // argument instead of through a constructor.
            return Main.AdvancedEventViewerBusinessService.ManageAdvancedEventViewerServer(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId), eventViewerServer);
        }

        public static IsAdvancedEventViewerEnabledResponse IsAdvancedEventViewerEnabled(string environmentId)
        {
            // Builds the setting and the instance anew, like the other instance calls, so it shows
            // the state the main service reads at call time.
            return new Main.AdvancedEventViewerBusinessService(RestHelper.EnrichBizTalkEnvironmentSetting(environmentId)).IsAdvancedEventViewerEnabled();
        }
    }
}
