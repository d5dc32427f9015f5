/*
 * Exposes rules engine policy and vocabulary listings as WCF operations that wrap
 * RulesEngineBusinessService. Each call impersonates the identity from IdentityHelper.GetIdentity
 * and builds a new business service from the supplied BizTalkEnvironmentSetting. Any exception is
 * converted into a failure response carrying the output of ExceptionHelper.CreateBaseErrors.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.WCFService.Utility;
using System;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace Zalvofen.RenreTro.WCFService
{
    [ServiceContract(Namespace = "http://www.services-vendor.example/renretro/services/1.0")]
    [ServiceBehavior(Namespace = "http://www.services-vendor.example/renretro/services/1.0")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class RulesEngineService
    {
        #region Rules Engine Policy Service
        /// <summary>
        /// Takes the environment setting directly, with no request context, and returns the
        /// business service's response unchanged.
        /// </summary>
        [OperationContract]
        public GetAllPoliciesResponse GetAllPolicies(BizTalkEnvironmentSetting settings)
        {
            try
            {
                // The impersonation context is disposed before the catch runs, so error logging
                // happens under the original identity.
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    RulesEngineBusinessService rulesEngineService = new RulesEngineBusinessService(settings);
                    return rulesEngineService.GetAllPolicies();
                }
            }
            catch (Exception ex)
            {
                return new GetAllPoliciesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        #endregion

        #region Rules Engine Vocabulary Service
        /// <summary>
        /// Same handling as GetAllPolicies; each operation builds its own business service, so the
        /// two share no state.
        /// </summary>
        [OperationContract]
        public GetAllVocabulariesResponse GetAllVocabularies(BizTalkEnvironmentSetting settings)
        {
            try
            {
                using (WindowsImpersonationContext impersonatedUser = IdentityHelper.GetIdentity().Impersonate())
                {
                    RulesEngineBusinessService rulesEngineService = new RulesEngineBusinessService(settings);
                    return rulesEngineService.GetAllVocabularies();
                }
            }
            catch (Exception ex)
            {
                return new GetAllVocabulariesResponse
                {
                    success = false,
                    errors = ExceptionHelper.CreateBaseErrors(ex)
                };
            }
        }

        #endregion
    }
}
