/*
 * Gate checks run before business operations. Each method returns normally when the caller may
 * proceed and throws otherwise, so callers rely on the exception rather than a return value. The
 * rule engine check combines license validation with user rights, and the application check
 * matches the requested name against the user's access policy.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Main;
using System;
using System.ComponentModel;
using System.Linq;
using System.Security;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    internal class PrerequisiteChecks
    {
        private const string LICENSE_CHECK_ERROR = "Your license does not allow this functionality.";
        private const string BASIC_CHECK_ERROR = "User does not have this feature enabled for his profile.";
        private const string SUPER_USER_CHECK_ERROR = "User must have super admin rights to perform this task.";

        /// <summary>
        /// Only AddVocabulary and GetAllVocabularies are checked; any other operation returns with
        /// no validation. For those two, license validation runs first, so a missing license fails
        /// before user rights are considered, and a super user never needs the policy flag.
        /// </summary>
        internal static void RuleEngineServiceOperation(BizTalkEnvironmentSetting settings, RuleEngineServiceOperation operation)
        {
            if (operation == Zalvofen.RenreTro.BusinessService.Utility.RuleEngineServiceOperation.AddVocabulary || operation == Zalvofen.RenreTro.BusinessService.Utility.RuleEngineServiceOperation.GetAllVocabularies)
            {
                var license = (RenreTroLicense)LicenseManager.Validate(typeof(RulesEngineBusinessService), settings);

                if (!IdentityHelper.IsSuperUser() && !IdentityHelper.GetUserAccessPolicy(settings).canAccessRuleEngine)
                {
                    throw new SecurityException(BASIC_CHECK_ERROR);
                }
            }
        }

        internal static void IsApplicationAccessibleForUser(BizTalkEnvironmentSetting settings, string applicationName)
        {
            if (IdentityHelper.HasAllApplicationAccess(settings))
            {
                return;
            }
            // Matching ignores case under the current culture, so "Orders" and "orders" both pass;
            // an empty application list fails for every name.
            if (!IdentityHelper.GetUserAccessPolicy(settings).applicationList.Where(c => string.Equals(c, applicationName, StringComparison.CurrentCultureIgnoreCase)).Any())
            {
                throw new Exception("User do not have access to the application " + applicationName);
            }
        }
    }
}
