/*
 * Carries one SMS: its own id, the alarm id, text and destination number.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.Common
{
    class SMSMessage
    {
        internal string Id { get; set; }
        internal string AlarmId { get; set; }
        internal string MessageText { get; set; }
        internal string ToNumber { get; set; }
    }
}
