using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.SystemAlert
{
    /// <summary>
    /// Missing from the code base (only its activity and DatabaseHelper methods are present); written from its
    /// caller, the activity, which calls Initialize, Execute and Dispose. The job's own work is not in the
    /// code base, so Execute only logs that.
    /// </summary>
    internal class SystemAlertActivityImpl : IActivityImpl
    {
        private const string className = "SystemAlertActivityImpl";

        public void Initialize()
        {
        }

        public void Execute()
        {
            Logger.Warn(InfotrackServiceType.SystemAlertActivity, string.Format("{0}:Execute. The implementation of this job is not in the code base; nothing done.", className));
        }

        public void Dispose()
        {
        }
    }
}
