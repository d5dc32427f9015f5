/*
 * Declares a parameterless, void-returning delegate type for sending the SMS notification.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.SendExternal
{
    internal delegate void SendSMSNotificationOp();
}
