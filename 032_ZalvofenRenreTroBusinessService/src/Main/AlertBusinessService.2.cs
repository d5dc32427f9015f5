using Zalvofen.RenreTro.BusinessService.Alert;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// The members of AlertBusinessService that go through Alert/AlertServiceManagement (notification channels).
    /// </summary>
    public partial class AlertBusinessService
    {
        #region Notification Channel

        public static GetNotificationChannelsResponse GetNotificationChannels()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.GetNotificationChannels);
            return new GetNotificationChannelsResponse { success = true, notificationChannels = AlertServiceManagement.GetNotificationChannels() };
        }

        public static ValidateNotificationChannelResponse ValidateNotificationChannel(ValidateNotificationChannelRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.ValidateNotificationChannel);
            return new ValidateNotificationChannelResponse { success = true, notificationChannel = AlertServiceManagement.ValidateNotificationChannel(request) };
        }

        public static AlertServiceResponse ManageNotificationChannel(ManageNotificationChannelRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AlertServiceOperation.ManageNotificationChannel);
            AlertServiceManagement.ManageNotificationChannel(request);
            return new AlertServiceResponse { success = true };
        }

        #endregion
    }
}
