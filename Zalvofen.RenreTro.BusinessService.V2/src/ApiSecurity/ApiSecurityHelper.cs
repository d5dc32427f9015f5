/*
 * Checks each call to a business service operation before it runs, and throws a plain Exception to
 * refuse it. Each per-service overload turns its service enum and operation enum into name strings
 * and asks ApiSecurityResourceHandler for that operation's roles, access condition and licence and
 * anonymous flags. It then applies them in a fixed order, so callers must invoke it before doing
 * the operation's work. The two CustomApiValidation overloads add licence-feature rules that
 * depend on the request payload, for scheduling data monitors and for importing environments. All
 * methods are static and share no state.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.Web;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.WCFContracts;
using log4net;
using Microsoft.BizTalk.ExplorerOM;
using Zalvofen.RenreTro.BusinessService.V2.Main.Rest;

namespace Zalvofen.RenreTro.BusinessService.V2.ApiSecurity
{
    /// <summary>
    /// Checks each API call before it runs: anonymous operations pass straight through, then the
    /// licence is checked unless relaxed, then the caller's roles; any failure throws.
    /// </summary>
    internal class ApiSecurityHelper
    {
        /// <summary>
        /// Each overload passes its own business service type to LicenseManager.Validate, so the
        /// licence is checked per service while the roles are looked up by the name strings built
        /// below.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, AdminServiceOperation operationName)
        {
            // The service name comes from the ApiService enum, not from the operation enum, so the
            // security configuration must use this exact member name for the service.
            string apiName = ApiService.AdminService.ToString();
            string methodName = operationName.ToString();
            // These locals are declared unassigned because GetRoles fills them through its out
            // parameters.
            ApiOperationCondition accessCondition;
            bool isLicenseCheckRelaxed, anonymous;
            // Operation rules are looked up by the service name and the enum member name, so
            // renaming an enum member cuts it off from its configured roles.
            var roles = ApiSecurityResourceHandler.GetRoles(apiName, methodName, out accessCondition, out isLicenseCheckRelaxed, out anonymous);
            // Anonymous operations skip both the licence and the role check.
            if (anonymous)
                return;

            // The licence is checked before the roles, so an unlicensed environment fails with the
            // licence error even when the user has the right roles.
            if (!isLicenseCheckRelaxed)
                LicenseManager.Validate(typeof(AdminBusinessService), environment);

            // The roles and access condition from GetRoles are passed together, so how several
            // roles combine is decided by the condition, not here. On refusal the message names
            // both the service and the operation, for example AdminService and the operation's
            // enum name.
            if (!ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, accessCondition))
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", apiName, operationName));
        }

        /// <summary>
        /// The alert overload follows the same order of steps, but the licence is validated against
        /// AlertBusinessService.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, AlertServiceOperation operationName)
        {
            string apiName = ApiService.AlertService.ToString();
            string methodName = operationName.ToString();
            ApiOperationCondition accessCondition;
            bool isLicenseCheckRelaxed, anonymous;
            // The lookup key here is the string "AlertService" plus the operation's enum member
            // name.
            var roles = ApiSecurityResourceHandler.GetRoles(apiName, methodName, out accessCondition, out isLicenseCheckRelaxed, out anonymous);
            if (anonymous)
                return;

            if (!isLicenseCheckRelaxed)
                LicenseManager.Validate(typeof(AlertBusinessService), environment);

            if (!ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, accessCondition))
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", apiName, operationName));
        }

        /// <summary>
        /// The EDI overload differs from the others only in how it treats the anonymous flag.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, EDIManagementServiceOperation operationName)
        {
            string apiName = ApiService.EDIManagementService.ToString();
            //No anonymous excess available for now, so it would not be checked here(not applicable).
            string methodName = operationName.ToString();
            ApiOperationCondition accessCondition;
            bool isLicenseCheckRelaxed, anonymous;
            // Unlike the other overloads, the anonymous flag is ignored here, so every EDI
            // operation always goes through the role check.
            var roles = ApiSecurityResourceHandler.GetRoles(apiName, methodName, out accessCondition, out isLicenseCheckRelaxed, out anonymous);

            // An EDI operation configured as anonymous still has its licence validated here unless
            // the licence check is relaxed.
            if (!isLicenseCheckRelaxed)
                LicenseManager.Validate(typeof(EDIManagementBusinessService), environment);

            // An EDI operation flagged as anonymous still reaches this check with whatever roles
            // GetRoles returned for it.
            if (!ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, accessCondition))
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", apiName, operationName));
        }

        /// <summary>
        /// This overload does not call CustomApiValidation, so a caller that needs the data monitor
        /// licence rule has to call both methods.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, SchedulerServiceOperation operationName)
        {
            string apiName = ApiService.SchedulerService.ToString();
            string methodName = operationName.ToString();
            ApiOperationCondition accessCondition;
            bool isLicenseCheckRelaxed, anonymous;
            var roles = ApiSecurityResourceHandler.GetRoles(apiName, methodName, out accessCondition, out isLicenseCheckRelaxed, out anonymous);
            if (anonymous)
                return;
            if (!isLicenseCheckRelaxed)
                LicenseManager.Validate(typeof(SchedulerBusinessService), environment);

            if (!ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, accessCondition))
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", apiName, operationName));
        }

        /// <summary>
        /// ESBManagmentServiceOperation values are looked up under the service name
        /// ESBManagementService, and the licence is checked against ESBManagementBusinessService.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, ESBManagmentServiceOperation operationName)
        {
            string apiName = ApiService.ESBManagementService.ToString();
            string methodName = operationName.ToString();
            ApiOperationCondition accessCondition;
            bool isLicenseCheckRelaxed, anonymous;
            var roles = ApiSecurityResourceHandler.GetRoles(apiName, methodName, out accessCondition, out isLicenseCheckRelaxed, out anonymous);
            if (anonymous)
                return;
            if (!isLicenseCheckRelaxed)
                LicenseManager.Validate(typeof(ESBManagementBusinessService), environment);

            if (!ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, accessCondition))
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", apiName, operationName));
        }

        /// <summary>
        /// The operation enum is AnalyticsServiceOperation, but the service name used for the role
        /// lookup is AnalyticsDataService, so configuration entries must use the latter.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, AnalyticsServiceOperation operationName)
        {
            string apiName = ApiService.AnalyticsDataService.ToString();
            string methodName = operationName.ToString();
            ApiOperationCondition accessCondition;
            bool isLicenseCheckRelaxed, anonymous;
            var roles = ApiSecurityResourceHandler.GetRoles(apiName, methodName, out accessCondition, out isLicenseCheckRelaxed, out anonymous);
            if (anonymous)
                return;

            if (!isLicenseCheckRelaxed)
                LicenseManager.Validate(typeof(AnalyticsDataBusinessService), environment);

            if (!ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, accessCondition))
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", apiName, operationName));
        }

        /// <summary>
        /// RuleEngineServiceOperation values are looked up under the service name
        /// RulesEngineService, while the licence is checked against RuleEngineBusinessService.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, RuleEngineServiceOperation operationName)
        {
            string apiName = ApiService.RulesEngineService.ToString();
            string methodName = operationName.ToString();
            ApiOperationCondition accessCondition;
            bool isLicenseCheckRelaxed, anonymous;
            var roles = ApiSecurityResourceHandler.GetRoles(apiName, methodName, out accessCondition, out isLicenseCheckRelaxed, out anonymous);
            if (anonymous)
                return;

            if (!isLicenseCheckRelaxed)
                LicenseManager.Validate(typeof(RuleEngineBusinessService), environment);

            if (!ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, accessCondition))
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", apiName, operationName));
        }

        /// <summary>
        /// The payload checks for environment import are in the ExportData overload of
        /// CustomApiValidation, which this method does not call.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, EnvironmentMgmtServiceOperation operationName)
        {
            string apiName = ApiService.EnvironmentMgmtService.ToString();
            string methodName = operationName.ToString();
            ApiOperationCondition accessCondition;
            bool isLicenseCheckRelaxed, anonymous;
            var roles = ApiSecurityResourceHandler.GetRoles(apiName, methodName, out accessCondition, out isLicenseCheckRelaxed, out anonymous);
            if (anonymous)
                return;

            if (!isLicenseCheckRelaxed)
                LicenseManager.Validate(typeof(EnvironmentMgmtBusinessService), environment);

            if (!ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, accessCondition))
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", apiName, operationName));
        }

        /// <summary>
        /// Extra licence rule for scheduling data monitors; a null task passes without any check.
        /// </summary>
        internal static void CustomApiValidation(BizTalkEnvironmentSetting environment, SchedulerServiceOperation operationName, DataMonitorTask dataMonitorTask)
        {
            // A null task returns before the licence policy is fetched, so no licence lookup
            // happens for it.
            if (dataMonitorTask == null)
            {
                return;
            }
            LicensePolicy featuresAccessForEnvironment = LicenseChecks.GetFeaturesAccessForEnvironment(environment);
            // Only ManageDataMonitorSchedule is restricted; for any other operation the licence
            // policy is fetched but not used.
            if (operationName.ToString() == "ManageDataMonitorSchedule")
            {

                // A task that needs no action is allowed even without the Operation Automation
                // feature.
                if (!featuresAccessForEnvironment.canSetOperationAutomation && dataMonitorTask.isActionRequired)
                {
                    // For example, under a policy without Operation Automation, a task with
                    // isActionRequired set to true is refused here, while the same task with
                    // isActionRequired set to false passes.
                    throw new Exception("Your license policy do not allow you to use Operation Automation");
                }

            }
        }

        /// <summary>
        /// Rejects an environment import whose alarm configurations hold data monitors for features
        /// the licence does not allow; null export data passes without any check.
        /// </summary>
        internal static void CustomApiValidation(BizTalkEnvironmentSetting environment, EnvironmentMgmtServiceOperation operationName, ExportData exportData)
        {
            // A null payload returns before the operation name is inspected, so even
            // ImportEnvironmentData passes without any check.
            if (exportData == null)
            {
                return;
            }
            // The template has one placeholder, which each check below fills with the display name
            // of the refused feature.
            string dataMonitoringExceptionMessage = "Your license policy do not allow you to use {0} data monitoring. Please remove the monitoring data from import operation.";
            // The comparison is case-sensitive after trimming, so only the exact name
            // ImportEnvironmentData triggers these checks.
            if (operationName.ToString().Trim().Equals("ImportEnvironmentData"))
            {
                // The policy is fetched once per import, outside the loop, and the same flags are
                // applied to every alarm configuration.
                LicensePolicy featuresAccessForEnvironment = LicenseChecks.GetFeaturesAccessForEnvironment(environment);
                // The first alarm holding a disallowed monitor type aborts the whole import, so
                // nothing partial is accepted. A null alarmConfigurations list is not guarded
                // here.
                foreach (AlarmConfiguration alarmConfiguration in exportData.alarmConfigurations)
                {
                    // Within one alarm the checks run in a fixed order, so the first disallowed
                    // type decides the message. For example, an alarm holding both Message Box
                    // Query and BAM monitors, with neither feature allowed, fails with the Message
                    // Box Queries message.
                    if (!featuresAccessForEnvironment.canAccessGlobalQuery)
                    {
                        // A null or empty monitor list counts as having no monitors of that type.
                        if (alarmConfiguration.mbqDataMonitors != null && alarmConfiguration.mbqDataMonitors.Count > 0)
                        {
                            throw new Exception(string.Format(dataMonitoringExceptionMessage, "Message Box Queries"));
                        }
                    }
                    // Tracked Data Query monitors are gated by the tracking data viewing flag, not
                    // by a separate data monitoring flag.
                    if (!featuresAccessForEnvironment.canViewTrackingData)
                    {
                        if (alarmConfiguration.tdqDataMonitors != null && alarmConfiguration.tdqDataMonitors.Count > 0)
                        {
                            throw new Exception(string.Format(dataMonitoringExceptionMessage, "Tracked Data Queries"));
                        }
                    }
                    // BAM monitors are refused only when the policy denies BAM access.
                    if (!featuresAccessForEnvironment.canAccessBAM)
                    {
                        if (alarmConfiguration.bamDataMonitors != null && alarmConfiguration.bamDataMonitors.Count > 0)
                        {
                            throw new Exception(string.Format(dataMonitoringExceptionMessage, "BAM"));
                        }
                    }
                    // ESB monitors are refused only when the policy denies access to the ESB
                    // portal.
                    if (!featuresAccessForEnvironment.canAccessESBPortal)
                    {
                        if (alarmConfiguration.esbDataMonitors != null && alarmConfiguration.esbDataMonitors.Count > 0)
                        {
                            throw new Exception(string.Format(dataMonitoringExceptionMessage, "ESB"));

                        }
                    }
                    // EDI monitors are refused only when EDI data viewing is denied. When every
                    // feature is allowed, or the alarm list is empty, the loop throws nothing and
                    // the import passes.
                    if (!featuresAccessForEnvironment.canViewEDIData)
                    {
                        if (alarmConfiguration.ediDataMonitors != null && alarmConfiguration.ediDataMonitors.Count > 0)
                        {
                            throw new Exception(string.Format(dataMonitoringExceptionMessage, "EDI"));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same order as the other overloads: anonymous first, then licence unless relaxed, then
        /// roles.
        /// </summary>
        internal static void ValidateApiOperationAuthorization(BizTalkEnvironmentSetting environment, ActivityMonitoringServiceOperation operationName)
        {
            // The activity monitoring service is licensed against
            // ActivityMonitoringBusinessService.
            string apiName = ApiService.ActivityMonitoringService.ToString();
            string methodName = operationName.ToString();
            ApiOperationCondition accessCondition;
            bool isLicenseCheckRelaxed, anonymous;
            // The lookup key here is the string "ActivityMonitoringService" plus the operation's
            // enum member name.
            var roles = ApiSecurityResourceHandler.GetRoles(apiName, methodName, out accessCondition, out isLicenseCheckRelaxed, out anonymous);
            if (anonymous)
                return;

            if (!isLicenseCheckRelaxed)
                LicenseManager.Validate(typeof(ActivityMonitoringBusinessService), environment);

            // This refusal uses the same message format as the other overloads, so callers cannot
            // tell from the exception type which service refused the call.
            if (!ApiSecurityResourceHandler.IsUserAuthorized(environment, roles, accessCondition))
                throw new Exception(string.Format("User does not have enough rights to access the {0}(service) and {1}(operation)", apiName, operationName));
        }
    }
}
