/*
 * Groups a list of Issue objects under the monitor group name and monitor name they belong to.
 */
using SELVETRO.Common.EntityObjects.Plugin;
using System.Collections.Generic;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.MonitorPlugin
{
    class IssueDetail
    {
        public string MonitorGroupName { get; set; }
        public string MonitorName { get; set; }
        public List<Issue> Issues { get; set; }
    }
}
