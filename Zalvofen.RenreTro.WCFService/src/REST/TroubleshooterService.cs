/*
 * Exposes the troubleshooting operations of the REST contract. Each business call runs under the
 * identity from IdentityHelper.GetIdentity().Impersonate(), and any exception is turned into a
 * failed response with errors from ExceptionHelper.CreateBaseErrors. Configuration information
 * comes from a static business method, while validation goes through a
 * TroubleshooterBusinessService instance created for each call.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using Zalvofen.RenreTro.WCFService.Utility;
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace Zalvofen.RenreTro.WCFService.REST
{
    [ServiceBehavior(
       Namespace = "http://www.servicevendor.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class TroubleshooterService : ITroubleshooterService
    {
        public GetConfigurationInformationResponse GetConfigurationInformation()
        {
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return TroubleshooterBusinessService.GetConfigurationInformation();
                }
            }
            catch (Exception exc)
            {
                var response = new GetConfigurationInformationResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

        public ValidateConfigurationResponse ValidateConfiguration(ValidateConfigurationRequest data)
        {
            // The instance is created before the try and outside the impersonation scope. Its
            // constructor therefore runs under the identity in effect before impersonation, and an
            // exception from it is not turned into a failed response.
            TroubleshooterBusinessService troubleshooterBusinessService = new TroubleshooterBusinessService();
            try
            {
                using (IdentityHelper.GetIdentity().Impersonate())
                {
                    return troubleshooterBusinessService.ValidateConfiguration(data);
                }
            }
            catch (Exception exc)
            {
                var response = new ValidateConfigurationResponse();
                response.success = false;
                response.errors = ExceptionHelper.CreateBaseErrors(exc);
                return response;
            }
        }

    }
}
