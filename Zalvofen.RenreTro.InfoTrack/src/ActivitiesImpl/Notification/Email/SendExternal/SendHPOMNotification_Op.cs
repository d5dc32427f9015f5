/*
 * Declares a parameterless, void-returning delegate type for sending the HPOM notification.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Notification.Email.SendExternal
{
    internal delegate void SendHPOMNotificationOp();
}
