/*
 * Carries one alarm-related message: its own id, the alarm's id and name, the text, a test-mode
 * flag and a MonitorStatus.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common
{
    class HPOMMessage
    {
        internal string Id { get; set; }
        internal string AlarmId { get; set; }
        internal string AlarmName { get; set; }
        internal string MessageText { get; set; }
        internal bool IsAlarmInTestMode { get; set; }        
        internal MonitorStatus MonitorStatus { get; set; }
    }
}
