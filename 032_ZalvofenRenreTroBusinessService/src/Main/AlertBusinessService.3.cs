using Zalvofen.RenreTro.BusinessService.Alert;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// The member of AlertBusinessService that goes through Alert/QuickAlarmConfigurationManagement.
    /// </summary>
    public partial class AlertBusinessService
    {
        #region QuickAlarm

        public static CreateQuickAlarmConfigurationResponse CreateQuickAlarmConfiguration(CreateQuickAlarmConfigurationRequest request)
        {
            var environment = Rest.RestHelper.EnrichBizTalkEnvironmentSetting(request.context.environmentSettings);
            ApiSecurityHelper.ValidateApiOperationAuthorization(environment, AlertServiceOperation.CreateQuickAlarmConfiguration);
            return new QuickAlarmConfigurationManagement().QuickAlarmConfiguration(environment, request.emailId, request.alarmName,
                request.applicationArtifactList, request.selectAllArtifacts);
        }

        #endregion
    }
}
