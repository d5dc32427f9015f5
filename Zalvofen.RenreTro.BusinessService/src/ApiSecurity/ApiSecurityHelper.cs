/*
 * Checks API operations before they run. Each ValidateApiOperationAuthorization overload maps a
 * service-specific operation enum to an ApiService name, gets the required roles and flags from
 * ApiSecurityResourceHandler.GetRoles, then checks the license and the caller's roles. On failure
 * it throws an Exception whose message names the service and operation. The CustomApiValidation
 * overloads inspect request payloads and reject alarm, import or schedule data that uses features
 * the environment's LicensePolicy does not grant. No state is kept between calls; each method
 * works only from its arguments and the static lookups it calls.
 */
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ActivityMonitoringBusinessService = Zalvofen.RenreTro.BusinessService.Main.ActivityMonitoringBusinessService;
using ESBManagementBusinessService = Zalvofen.RenreTro.BusinessService.Main.ESBManagementBusinessService;
using EnvironmentMgmtBusinessService = Zalvofen.RenreTro.BusinessService.Main.EnvironmentMgmtBusinessService;
using RulesEngineBusinessService = Zalvofen.RenreTro.BusinessService.Main.RulesEngineBusinessService;
using AlertBusinessService = Zalvofen.RenreTro.BusinessService.Main.AlertBusinessService;
using BizTalkApplicationBusinessService = Zalvofen.RenreTro.BusinessService.Main.BizTalkApplicationBusinessService;
using BizTalkGroupBusinessService = Zalvofen.RenreTro.BusinessService.Main.BizTalkGroupBusinessService;
using BizTalkQueryBusinessService = Zalvofen.RenreTro.BusinessService.Main.BizTalkQueryBusinessService;
using AdvancedEventViewerBusinessService = Zalvofen.RenreTro.BusinessService.Main.AdvancedEventViewerBusinessService;
using AdminBusinessService = Zalvofen.RenreTro.BusinessService.Main.AdminBusinessService;
using BizTalkTrackingQueryBusinessService = Zalvofen.RenreTro.BusinessService.Main.BizTalkTrackingQueryBusinessService;

namespace Zalvofen.RenreTro.BusinessService.ApiSecurity
{
    /// <summary>
    /// Every method returns void and reports denial only by throwing, so a normal return is the
    /// only success signal.
    /// </summary>
    internal class ApiSecurityHelper
    {
        /// <summary>
        /// {0} receives the ApiService name and {1} the operation enum, which string.Format renders
        /// through its ToString; for example, EnvironmentMgmtService with ImportEnvironmentData
        /// yields "...access the EnvironmentMgmtService(service) and
        /// ImportEnvironmentData(operation)."
        /// </summary>
        private const string USER_ACCESS_ERROR = "User does not have enough rights to access the {0}(service) and {1}(operation).";
        /// <summary>
        /// Thrown only by overloads that run the feature check through IsLicenseFeatureAuthorized,
        /// and uses the same two placeholders as USER_ACCESS_ERROR.
        /// </summary>
        private const string LICENSE_FEATURE_ACCESS_ERROR = "Your license do not allow you to use this feature. {0}(service) and {1}(operation).";

        /// <summary>
        /// The checks run in a fixed order: role lookup, environment-level exit, license feature
        /// check, then user role check. A license denial throws before the user check is reached,
        /// so a caller who fails both sees only the license message.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, AdminServiceOperation operationName)
        {
            // apiOperation is the enum member's name, and GetRoles looks up the security entry by
            // these two strings, so renaming an enum member changes the key that is looked up.
            string serviceName = ApiService.AdminService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            // isLicenseValidationRequired starts false and becomes true only when the feature
            // check fails, so true means the license denied the operation.
            bool isServiceLevelLicenseValidationRequired, isLicenseValidationRequired = false, isEnvironmentLevel;
            // Besides the role list, GetRoles returns through out parameters the
            // ApiOperationCondition, which both IsLicenseFeatureAuthorized and IsUserAuthorized
            // receive, plus the two flags tested next.
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            // For an environment-level entry the method returns before any license or role check,
            // so the operation is allowed at this point.
            if (isEnvironmentLevel)
                return;
            // The feature check runs only when isServiceLevelLicenseValidationRequired is false;
            // when it is true the flag stays false and control goes straight to the user check.
            // LicenseManager.Validate must return a RenreTroLicense here, or the cast throws
            // InvalidCastException.
            if (!isServiceLevelLicenseValidationRequired)
                isLicenseValidationRequired = !ApiSecurityResourceHandler.IsLicenseFeatureAuthorized(((RenreTroLicense)LicenseManager.Validate(typeof(AdminBusinessService), environment)).LicenseStructure, roles, condition);
            // True here means IsLicenseFeatureAuthorized returned false for these roles and this
            // condition.
            if (isLicenseValidationRequired)
                throw new Exception(string.Format(LICENSE_FEATURE_ACCESS_ERROR, serviceName, operationName));
            else
            {
                // Reached only when the license check passed or was skipped; the same roles and
                // condition decide whether the environment's user may run the operation.
                bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
                if (!isAuthorized)
                    throw new Exception(string.Format(USER_ACCESS_ERROR, serviceName, operationName));
            }
        }

        /// <summary>
        /// Same flow as the AdminService overload, keyed on ActivityMonitoringService and licensed
        /// against ActivityMonitoringBusinessService.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, ActivityMonitoringServiceOperation operationName)
        {
            string serviceName = ApiService.ActivityMonitoringService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isLicenseValidationRequired = false, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            if (!isServiceLevelLicenseValidationRequired)
                isLicenseValidationRequired = !ApiSecurityResourceHandler.IsLicenseFeatureAuthorized(((RenreTroLicense)LicenseManager.Validate(typeof(ActivityMonitoringBusinessService), environment)).LicenseStructure, roles, condition);
            if (isLicenseValidationRequired)
                throw new Exception(string.Format(LICENSE_FEATURE_ACCESS_ERROR, serviceName, operationName));
            else
            {
                bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
                if (!isAuthorized)
                    throw new Exception(string.Format(USER_ACCESS_ERROR, serviceName, operationName));
            }
        }

        /// <summary>
        /// Same flow, keyed on AdvancedEventViewerService and licensed against
        /// AdvancedEventViewerBusinessService.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, AdvancedEventViewerOperation operationName)
        {
            string serviceName = ApiService.AdvancedEventViewerService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isLicenseValidationRequired = false, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            if (!isServiceLevelLicenseValidationRequired)
                isLicenseValidationRequired = !ApiSecurityResourceHandler.IsLicenseFeatureAuthorized(((RenreTroLicense)LicenseManager.Validate(typeof(AdvancedEventViewerBusinessService), environment)).LicenseStructure, roles, condition);
            if (isLicenseValidationRequired)
                throw new Exception(string.Format(LICENSE_FEATURE_ACCESS_ERROR, serviceName, operationName));
            else
            {
                bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
                if (!isAuthorized)
                    throw new Exception(string.Format(USER_ACCESS_ERROR, serviceName, operationName));
            }
        }

        /// <summary>
        /// Same flow, keyed on AlertService and licensed against AlertBusinessService; payload
        /// rules for alarms are in the CustomApiValidation overload for AlertServiceOperation.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, AlertServiceOperation operationName)
        {
            string serviceName = ApiService.AlertService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isLicenseValidationRequired = false, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            if (!isServiceLevelLicenseValidationRequired)
                isLicenseValidationRequired = !ApiSecurityResourceHandler.IsLicenseFeatureAuthorized(((RenreTroLicense)LicenseManager.Validate(typeof(AlertBusinessService), environment)).LicenseStructure, roles, condition);
            if (isLicenseValidationRequired)
                throw new Exception(string.Format(LICENSE_FEATURE_ACCESS_ERROR, serviceName, operationName));
            else
            {
                bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
                if (!isAuthorized)
                    throw new Exception(string.Format(USER_ACCESS_ERROR, serviceName, operationName));
            }
        }

        /// <summary>
        /// Same flow, keyed on BizTalkGroupService and licensed against
        /// BizTalkGroupBusinessService.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, BizTalkGroupServiceOperation operationName)
        {
            string serviceName = ApiService.BizTalkGroupService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isLicenseValidationRequired = false, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            if (!isServiceLevelLicenseValidationRequired)
                isLicenseValidationRequired = !ApiSecurityResourceHandler.IsLicenseFeatureAuthorized(((RenreTroLicense)LicenseManager.Validate(typeof(BizTalkGroupBusinessService), environment)).LicenseStructure, roles, condition);
            if (isLicenseValidationRequired)
                throw new Exception(string.Format(LICENSE_FEATURE_ACCESS_ERROR, serviceName, operationName));
            else
            {
                bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
                if (!isAuthorized)
                    throw new Exception(string.Format(USER_ACCESS_ERROR, serviceName, operationName));
            }
        }

        /// <summary>
        /// Same flow, keyed on BizTalkApplicationService and licensed against
        /// BizTalkApplicationBusinessService.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, BizTalkApplicationServiceOperation operationName)
        {
            string serviceName = ApiService.BizTalkApplicationService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isLicenseValidationRequired = false, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            if (!isServiceLevelLicenseValidationRequired)
                isLicenseValidationRequired = !ApiSecurityResourceHandler.IsLicenseFeatureAuthorized(((RenreTroLicense)LicenseManager.Validate(typeof(BizTalkApplicationBusinessService), environment)).LicenseStructure, roles, condition);
            if (isLicenseValidationRequired)
                throw new Exception(string.Format(LICENSE_FEATURE_ACCESS_ERROR, serviceName, operationName));
            else
            {
                bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
                if (!isAuthorized)
                    throw new Exception(string.Format(USER_ACCESS_ERROR, serviceName, operationName));
            }
        }

        /// <summary>
        /// Uses the same service name and role lookup as the overload without isSearchService, so
        /// both get identical roles and conditions. The difference is that the license is validated
        /// for SearchArtifactBusinessService, and passing the extra boolean is what selects that
        /// license target.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, BizTalkApplicationServiceOperation operationName, bool isSearchService)
        {
            string serviceName = ApiService.BizTalkApplicationService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isLicenseValidationRequired = false, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            // The RenreTroLicense cast applies here too, now to the license returned for
            // SearchArtifactBusinessService.
            if (!isServiceLevelLicenseValidationRequired)
                isLicenseValidationRequired = !ApiSecurityResourceHandler.IsLicenseFeatureAuthorized(((RenreTroLicense)LicenseManager.Validate(typeof(SearchArtifactBusinessService), environment)).LicenseStructure, roles, condition);
            if (isLicenseValidationRequired)
                throw new Exception(string.Format(LICENSE_FEATURE_ACCESS_ERROR, serviceName, operationName));
            else
            {
                bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
                if (!isAuthorized)
                    throw new Exception(string.Format(USER_ACCESS_ERROR, serviceName, operationName));
            }
        }

        /// <summary>
        /// Same flow, keyed on BizTalkQueryService and licensed against
        /// BizTalkQueryBusinessService.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, BizTalkQueryServiceOperation operationName)
        {
            string serviceName = ApiService.BizTalkQueryService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isLicenseValidationRequired = false, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            if (!isServiceLevelLicenseValidationRequired)
                isLicenseValidationRequired = !ApiSecurityResourceHandler.IsLicenseFeatureAuthorized(((RenreTroLicense)LicenseManager.Validate(typeof(BizTalkQueryBusinessService), environment)).LicenseStructure, roles, condition);
            if (isLicenseValidationRequired)
                throw new Exception(string.Format(LICENSE_FEATURE_ACCESS_ERROR, serviceName, operationName));
            else
            {
                bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
                if (!isAuthorized)
                    throw new Exception(string.Format(USER_ACCESS_ERROR, serviceName, operationName));
            }
        }

        /// <summary>
        /// Shares the BizTalkQueryService role lookup with the overload above but validates the
        /// license for BizTalkTrackingQueryBusinessService; passing the extra boolean is what picks
        /// this license target.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, BizTalkQueryServiceOperation operationName, bool isTrackingService)
        {
            string serviceName = ApiService.BizTalkQueryService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isLicenseValidationRequired = false, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            if (!isServiceLevelLicenseValidationRequired)
                isLicenseValidationRequired = !ApiSecurityResourceHandler.IsLicenseFeatureAuthorized(((RenreTroLicense)LicenseManager.Validate(typeof(BizTalkTrackingQueryBusinessService), environment)).LicenseStructure, roles, condition);
            if (isLicenseValidationRequired)
                throw new Exception(string.Format(LICENSE_FEATURE_ACCESS_ERROR, serviceName, operationName));
            else
            {
                bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
                if (!isAuthorized)
                    throw new Exception(string.Format(USER_ACCESS_ERROR, serviceName, operationName));
            }
        }

        /// <summary>
        /// Same flow, keyed on EnvironmentMgmtService and licensed against
        /// EnvironmentMgmtBusinessService; import payload rules are in the CustomApiValidation
        /// overload for EnvironmentMgmtServiceOperation.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, EnvironmentMgmtServiceOperation operationName)
        {
            string serviceName = ApiService.EnvironmentMgmtService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isLicenseValidationRequired = false, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            if (!isServiceLevelLicenseValidationRequired)
                isLicenseValidationRequired = !ApiSecurityResourceHandler.IsLicenseFeatureAuthorized(((RenreTroLicense)LicenseManager.Validate(typeof(EnvironmentMgmtBusinessService), environment)).LicenseStructure, roles, condition);
            if (isLicenseValidationRequired)
                throw new Exception(string.Format(LICENSE_FEATURE_ACCESS_ERROR, serviceName, operationName));
            else
            {
                bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
                if (!isAuthorized)
                    throw new Exception(string.Format(USER_ACCESS_ERROR, serviceName, operationName));
            }
        }

        /// <summary>
        /// Checks import payloads against the license, separately from role checks. A null
        /// exportData passes without the license policy being read.
        /// </summary>
        internal static void CustomApiValidation(BizTalkEnvironmentSetting environment, EnvironmentMgmtServiceOperation operationName, ExportData exportData)
        {
            if (exportData == null)
                return;

            // {0} receives the feature label of the first disallowed monitor type, for example
            // "BAM" gives "...allow you to use BAM data monitoring...".
            string customMessage = "Your license policy do not allow you to use {0} data monitoring. Please remove the monitoring data from import operation.";

            // Only ImportEnvironmentData is inspected; any other operation returns without
            // fetching the license policy.
            if (operationName.ToString().Trim().Equals("ImportEnvironmentData"))
            {
                // Fetched once per call and reused for every alarm configuration in the loop.
                LicensePolicy others = LicenseChecks.GetFeaturesAccessForEnvironment(environment);
                // Each configuration is checked against five feature flags in the order MBQ, TDQ,
                // BAM, ESB, EDI. The first non-empty monitor list whose flag is false throws, and
                // later configurations are not examined. Example: with canAccessBAM false, a
                // configuration holding one bamDataMonitors entry throws with "BAM" even if every
                // earlier configuration passed.
                foreach (var config in exportData.alarmConfigurations)
                {
                    // Null and empty monitor lists both count as not used and pass, whatever the
                    // policy says.
                    if (!others.canAccessGlobalQuery && (config.mbqDataMonitors != null && config.mbqDataMonitors.Count > 0))
                        throw new Exception(string.Format(customMessage,"Message Box Queries"));

                    if (!others.canViewTrackingData && (config.tdqDataMonitors != null && config.tdqDataMonitors.Count > 0))
                        throw new Exception(string.Format(customMessage, "Tracked Data Queries"));

                    if (!others.canAccessBAM && (config.bamDataMonitors != null && config.bamDataMonitors.Count > 0))
                        throw new Exception(string.Format(customMessage, "BAM"));
                    if (!others.canAccessESBPortal && (config.esbDataMonitors != null && config.esbDataMonitors.Count > 0))
                        throw new Exception(string.Format(customMessage, "ESB"));
                    if (!others.canViewEDIData && (config.ediDataMonitors != null && config.ediDataMonitors.Count > 0))
                        throw new Exception(string.Format(customMessage, "EDI"));
                }
            }
        }

        /// <summary>
        /// Same flow as the AdminService overload, keyed on RulesEngineService and licensed against
        /// RulesEngineBusinessService.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, RuleEngineServiceOperation operationName)
        {
            string serviceName = ApiService.RulesEngineService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isLicenseValidationRequired = false, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            if (!isServiceLevelLicenseValidationRequired)
                isLicenseValidationRequired = !ApiSecurityResourceHandler.IsLicenseFeatureAuthorized(((RenreTroLicense)LicenseManager.Validate(typeof(RulesEngineBusinessService), environment)).LicenseStructure, roles, condition);
            if (isLicenseValidationRequired)
                throw new Exception(string.Format(LICENSE_FEATURE_ACCESS_ERROR, serviceName, operationName));
            else
            {
                bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
                if (!isAuthorized)
                    throw new Exception(string.Format(USER_ACCESS_ERROR, serviceName, operationName));
            }
        }

        /// <summary>
        /// This overload has no feature check, so USER_ACCESS_ERROR's wording is the only denial
        /// this method itself throws. The license step only calls LicenseManager.Validate.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, ESBManagmentServiceOperation operationName)
        {
            string serviceName = ApiService.ESBManagementService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            if (!isServiceLevelLicenseValidationRequired)
                LicenseManager.Validate(typeof(ESBManagementBusinessService), environment);

            bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
            if (!isAuthorized)
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", serviceName, operationName));
        }

        /// <summary>
        /// Runs the license call and the user check for every EDI operation, because this overload
        /// has no environment-level return.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, EDIManagementServiceOperation operationName)
        {
            string serviceName = ApiService.EDIManagementService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
           
            if (!isServiceLevelLicenseValidationRequired)
                LicenseManager.Validate(typeof(EDIManagementBusinessService), environment);

            bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
            if (!isAuthorized)
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", serviceName, operationName));
        }

        /// <summary>
        /// Same shape as the ESB overload, keyed on AnalyticsDataService and calling
        /// LicenseManager.Validate for AnalyticsDataBusinessService.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, AnalyticsServiceOperation operationName)
        {
            string serviceName = ApiService.AnalyticsDataService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            if (!isServiceLevelLicenseValidationRequired)
                LicenseManager.Validate(typeof(AnalyticsDataBusinessService), environment);
            
            bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
            if (!isAuthorized)
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", serviceName, operationName));
        }

        /// <summary>
        /// A null alarm passes. The policy is fetched before the operation name is compared, so any
        /// operation with a non-null alarm loads it, but only CreateUserAlarm and UpdateUserAlarm
        /// are checked.
        /// </summary>
        internal static void CustomApiValidation(BizTalkEnvironmentSetting environment, AlertServiceOperation operationName, UserAlarm alarm)
        {
            if (alarm == null)
                return;

            LicensePolicy others = LicenseChecks.GetFeaturesAccessForEnvironment(environment);
            if (operationName.ToString() == "CreateUserAlarm" || operationName.ToString() == "UpdateUserAlarm")
            {
                // A null or empty notificationChannels list passes even without
                // canUseNotificationChannels.
                if (!others.canUseNotificationChannels && alarm.notificationChannels != null && alarm.notificationChannels.Count > 0)
                    throw new Exception("Your license policy do not allow you to use Notification Channels");
            }
        }

        /// <summary>
        /// Same shape as the ESB overload, keyed on SchedulerService and calling
        /// LicenseManager.Validate for SchedulerBusinessService.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, SchedulerServiceOperation operationName)
        {
            string serviceName = ApiService.SchedulerService.ToString(), apiOperation = operationName.ToString();
            ApiOperationCondition condition;
            bool isServiceLevelLicenseValidationRequired, isEnvironmentLevel;
            List<string> roles = ApiSecurityResourceHandler.GetRoles(serviceName, apiOperation, out condition, out isServiceLevelLicenseValidationRequired, out isEnvironmentLevel);
            if (isEnvironmentLevel)
                return;
            if (!isServiceLevelLicenseValidationRequired)
                LicenseManager.Validate(typeof(SchedulerBusinessService), environment);

            bool isAuthorized = ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, condition);
            if (!isAuthorized)
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", serviceName, operationName));
        }

        /// <summary>
        /// A null task passes. The method throws only when all three conditions hold: the operation
        /// is ManageDataMonitorSchedule, the policy lacks canSetOperationAutomation, and
        /// isActionRequired is true. A task that needs no action passes under any license.
        /// </summary>
        internal static void CustomApiValidation(BizTalkEnvironmentSetting environment, SchedulerServiceOperation operationName, DataMonitorTask dataMonitorTask)
        {
            if (dataMonitorTask == null)
                return;

            LicensePolicy others = LicenseChecks.GetFeaturesAccessForEnvironment(environment);
            if (operationName.ToString() == "ManageDataMonitorSchedule" && !others.canSetOperationAutomation && dataMonitorTask.isActionRequired)
                    throw new Exception("Your license policy do not allow you to use Operation Automation");
        }
    }
}
