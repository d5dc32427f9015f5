/*
 * Holds a SQL instance name, a database name and a global tracking flag as settable values, with
 * no behavior.
 */
using Zalvofen.RenreTro.BusinessService.Configuration.Domain;
using Zalvofen.RenreTro.SharedServices.EntityBO;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.ProcessMonitoring
{
    class BizTalkDTADetail
    {
        internal string SqlInstanceName { get; set; }

        internal string DatabaseName { get; set; }

        /// <summary>
        /// Stays false until it is assigned.
        /// </summary>
        internal bool IsGlobalTrackingEnabled { get; set; }
    }
}
