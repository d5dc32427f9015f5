/*
 * Builds an authorization report for the service contracts. GetApiAuthDocServices walks a fixed
 * list of ApiService values. For each one, GetApiAuthDocService takes the operation names that
 * GetOperationsInService reads by reflection from the matching contract interface, then asks
 * ApiSecurityResourceHandler.IsRolesDefined what the embedded role map says about each name.
 * GenerateServiceOperationEnums uses the same name lists to emit C# source text with one enum per
 * service. No state is kept here; the only shared data is the role map the handler loads once, so
 * the first call into the handler triggers that load, and a missing resource then surfaces as
 * TypeInitializationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using ApiAuthDocOperation = Zalvofen.RenreTro.BusinessService.EntityObjects.ApiAuthDocOperation;
using ApiAuthDocOperationList = Zalvofen.RenreTro.BusinessService.EntityObjects.ApiAuthDocOperationList;
using ApiAuthDocService = Zalvofen.RenreTro.BusinessService.EntityObjects.ApiAuthDocService;
using ApiAuthDocServiceList = Zalvofen.RenreTro.BusinessService.EntityObjects.ApiAuthDocServiceList;
using StringList = Zalvofen.RenreTro.BusinessService.EntityObjects.StringList;
using IAnalyticsDataService = Zalvofen.RenreTro.BusinessService.V2.WCFContracts.IAnalyticsDataService;
using IEDIManagementService = Zalvofen.RenreTro.BusinessService.V2.WCFContracts.IEDIManagementService;

namespace Zalvofen.RenreTro.BusinessService.ApiSecurity
{
    /// <summary>
    /// Builds a description of every service operation together with its security settings from the
    /// role map.
    /// </summary>
    internal class ApiSecurityDocumenter
    {
        /// <summary>
        /// Each call rebuilds the whole report from scratch and repeats the reflection and XPath
        /// lookups. An exception from any single service or operation, such as an unparsable
        /// boolean attribute, aborts the entire call rather than skipping that entry.
        /// </summary>
        internal static EntityObjects.ApiAuthDocServiceList GetApiAuthDocServices()
        {
            // This list sets the order of services in the report. A new service needs an entry
            // here and a case in GetOperationsInService, otherwise that call throws
            // ArgumentOutOfRangeException.
            var serviceList = new ApiAuthDocServiceList
            {
                GetApiAuthDocService(ApiService.ActivityMonitoringService),
                GetApiAuthDocService(ApiService.AdminService),
                GetApiAuthDocService(ApiService.AdvancedEventViewerService),
                GetApiAuthDocService(ApiService.AlertService),
                GetApiAuthDocService(ApiService.AnalyticsDataService),
                GetApiAuthDocService(ApiService.BizTalkApplicationService),
                GetApiAuthDocService(ApiService.BizTalkGroupService),
                GetApiAuthDocService(ApiService.BizTalkQueryService),
                GetApiAuthDocService(ApiService.EDIManagementService),
                GetApiAuthDocService(ApiService.ESBManagementService),
                GetApiAuthDocService(ApiService.RulesEngineService),
                GetApiAuthDocService(ApiService.SchedulerService),
                GetApiAuthDocService(ApiService.EnvironmentMgmtService),
                GetApiAuthDocService(ApiService.AzureService)
            };

            // The list holds 14 services, the same set that GenerateServiceOperationEnums fills
            // into its 14 placeholders {0} to {13}.
            return serviceList;
        }

        /// <summary>
        /// Produces C# source for one enum per service, each listing that service's operation
        /// names.
        /// </summary>
        private static string GenerateServiceOperationEnums()
        {
            // The template is assembled first with placeholders and filled in a single
            // string.Format call at the end, so literal text and substituted names are handled
            // separately.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("namespace Zalvofen.RenreTro.BusinessService.Utility");
            // Doubled braces become single braces after string.Format. Single braces are the
            // placeholders {0}..{13}.
            sb.AppendLine("{{");
            // After formatting, each template line becomes one enum declaration. For example, if a
            // service had operations GetA and GetB, {0} would be replaced by "GetA,GetB" and this
            // line would read "public enum ActivityMonitoringServiceOperation{ GetA,GetB }".
            sb.AppendLine("public enum ActivityMonitoringServiceOperation{{ {0} }}");
            sb.AppendLine();
            sb.AppendLine("public enum AdminServiceOperation{{ {1} }}");
            sb.AppendLine();
            sb.AppendLine("public enum AlertServiceOperation{{ {2} }}");
            sb.AppendLine();
            sb.AppendLine("public enum AdvancedEventViewerOperation{{ {3} }}");
            sb.AppendLine();
            sb.AppendLine("public enum BizTalkGroupServiceOperation{{ {4} }}");
            sb.AppendLine();
            sb.AppendLine("public enum BizTalkQueryServiceOperation{{ {5} }}");
            sb.AppendLine();
            sb.AppendLine("public enum EDIManagementServiceOperation{{ {6} }}");
            sb.AppendLine();
            sb.AppendLine("public enum ESBManagmentServiceOperation{{ {7} }}");
            sb.AppendLine();
            sb.AppendLine("public enum RuleEngineServiceOperation{{ {8} }}");
            sb.AppendLine();
            sb.AppendLine("public enum SchedulerServiceOperation{{ {9} }}");
            sb.AppendLine();
            sb.AppendLine("public enum EnvironmentMgmtServiceOperation{{ {10} }}");
            sb.AppendLine();
            sb.AppendLine("public enum AnalyticsServiceOperation{{ {11} }}");
            sb.AppendLine();
            sb.AppendLine("public enum BizTalkApplicationServiceOperation{{ {12} }}");
            sb.AppendLine();
            sb.AppendLine("public enum AzureService{{ {13} }}");
            sb.AppendLine();
            sb.AppendLine("}}");

            // The order of these arguments must match the placeholder indexes in the template. For
            // example, {3} is the event viewer and {11} is analytics, which is not the order the
            // services are listed in.
            string activityMonitoringOperations = string.Join(",", GetOperationsInService(ApiService.ActivityMonitoringService));
            // Names are joined with a bare comma and no spaces. A service with no operations, or
            // only ones ending in "sample", yields an empty string and so an empty enum body.
            string adminServiceOperations = string.Join(",", GetOperationsInService(ApiService.AdminService));
            string alertServiceOperations = string.Join(",", GetOperationsInService(ApiService.AlertService));
            string advancedEventViewerOperations = string.Join(",", GetOperationsInService(ApiService.AdvancedEventViewerService));
            string bizTalkGroupServiceOperations = string.Join(",", GetOperationsInService(ApiService.BizTalkGroupService));
            string bizTalkQueryServiceOperations = string.Join(",", GetOperationsInService(ApiService.BizTalkQueryService));
            string eDIManagementServiceOperations = string.Join(",", GetOperationsInService(ApiService.EDIManagementService));
            string eSBManagmentServiceOperations = string.Join(",", GetOperationsInService(ApiService.ESBManagementService));
            string ruleEngineServiceOperations = string.Join(",", GetOperationsInService(ApiService.RulesEngineService));
            string schedulerServiceOperations = string.Join(",", GetOperationsInService(ApiService.SchedulerService));
            string environmentMgmtServiceOperations = string.Join(",", GetOperationsInService(ApiService.EnvironmentMgmtService));
            string analyticsServiceOperations = string.Join(",", GetOperationsInService(ApiService.AnalyticsDataService));
            string bizTalkApplicationServiceOperations = string.Join(",", GetOperationsInService(ApiService.BizTalkApplicationService));
            string azureServiceOperations = string.Join(",", GetOperationsInService(ApiService.AzureService));

            // Only 14 arguments are passed, so a template placeholder above {13} would make
            // string.Format throw FormatException. The substituted names are inserted as they are
            // and never parsed as format text.
            return string.Format(
                sb.ToString(),
                activityMonitoringOperations,
                adminServiceOperations,
                alertServiceOperations,
                advancedEventViewerOperations,
                bizTalkGroupServiceOperations,
                bizTalkQueryServiceOperations,
                eDIManagementServiceOperations,
                eSBManagmentServiceOperations,
                ruleEngineServiceOperations,
                schedulerServiceOperations,
                environmentMgmtServiceOperations,
                analyticsServiceOperations,
                bizTalkApplicationServiceOperations,
                azureServiceOperations);
        }

        private static ApiAuthDocService GetApiAuthDocService(ApiService serviceName)
        {
            var serviceToReport = new ApiAuthDocService {name = serviceName.ToString()};
            // Operation names come from the service contract interface, not from the XML, so
            // operations absent from the map still appear, marked as not secured.
            IEnumerable<string> methodInfos = GetOperationsInService(serviceName);
            var operationList = new ApiAuthDocOperationList();
            foreach (var operationName in methodInfos)
            {
                // These three flags are output parameters filled by IsRolesDefined for the current
                // operation and copied straight into the report entry.
                bool isLicenseCheckRelaxed, isAnonmymous, isOperationDefined;
                // Every call is an XPath query over the shared document. IsRolesDefined returns a
                // new list, and throws if an ignoreLicenseCheck or isAnonymous attribute is not
                // "true" or "false".
                var requiredRoles = ApiSecurityResourceHandler.IsRolesDefined(
                    serviceName.ToString(), operationName, out isOperationDefined, out isLicenseCheckRelaxed, out isAnonmymous);
                // Roles are copied into a separate StringList, so adding the label below changes
                // only the reported list, never requiredRoles.
                var roles = new StringList();
                roles.AddRange(requiredRoles);
                // isRolesDefined reflects only the roles found in the XML. The "SuperUser" label
                // added below does not count toward it.
                bool isRolesDefined = requiredRoles.Any();
                // An operation present in the map with no role entries is reported with the label
                // "SuperUser".
                if (isOperationDefined && !isRolesDefined)
                {
                    // Three outcomes follow. An operation absent from the map gives
                    // isOperationSecured false and no roles. One present with role entries gives
                    // those roles and isRolesDefined true. One present without any gives
                    // isOperationSecured true, isRolesDefined false and the single role
                    // "SuperUser".
                    roles.Add("SuperUser");
                }

                // isMethodSecured is always false in this report.
                operationList.Add(new ApiAuthDocOperation
                {
                    name = operationName,
                    isOperationSecured = isOperationDefined,
                    isAnonymous = isAnonmymous,
                    isLicenseCheckRelaxed = isLicenseCheckRelaxed,
                    isMethodSecured = false,
                    isRolesDefined = isRolesDefined,
                    roles = roles
                });
            }
            serviceToReport.operations = operationList;
            // operations is set even when the list is empty, so a service with no reportable
            // operations appears with an empty list, not a null one.
            return serviceToReport;
        }

        /// <summary>
        /// Returns names in the order reflection yields them, which the runtime does not guarantee,
        /// so the order within a service in both the report and the enums may vary between runs.
        /// </summary>
        private static IEnumerable<string> GetOperationsInService(ApiService serviceName)
        {
            MethodInfo[] methodInfos;
            // Each ApiService value maps to exactly one contract interface. AnalyticsDataService
            // and EDIManagementService resolve, through the using aliases at the top, to the
            // interfaces in the V2.WCFContracts namespace.
            switch (serviceName)
            {
                case ApiService.ActivityMonitoringService:
                    // GetMethods on an interface type returns only that interface's own methods,
                    // not those of interfaces it extends. Overloads appear once per overload.
                    methodInfos = typeof(IActivityMonitoringService).GetMethods();
                    break;
                case ApiService.AdvancedEventViewerService:
                    methodInfos = typeof(IAdvancedEventViewerService).GetMethods();
                    break;
                case ApiService.AlertService:
                    methodInfos = typeof(IAlertService).GetMethods();
                    break;
                case ApiService.BizTalkApplicationService:
                    methodInfos = typeof(IBizTalkApplicationService).GetMethods();
                    break;
                case ApiService.BizTalkGroupService:
                    methodInfos = typeof(IBizTalkGroupService).GetMethods();
                    break;
                case ApiService.BizTalkQueryService:
                    methodInfos = typeof(IBizTalkQueryService).GetMethods();
                    break;
                case ApiService.RulesEngineService:
                    methodInfos = typeof(IRulesEngineService).GetMethods();
                    break;
                case ApiService.EnvironmentMgmtService:
                    methodInfos = typeof(IEnvironmentMgmtService).GetMethods();
                    break;
                case ApiService.AdminService:
                    methodInfos = typeof(IAdminService).GetMethods();
                    break;
                case ApiService.AnalyticsDataService:
                    methodInfos = typeof(IAnalyticsDataService).GetMethods();
                    break;
                case ApiService.EDIManagementService:
                    methodInfos = typeof(IEDIManagementService).GetMethods();
                    break;
                case ApiService.ESBManagementService:
                    methodInfos = typeof(IESBManagementService).GetMethods();
                    break;
                case ApiService.SchedulerService:
                    methodInfos = typeof(ISchedulerService).GetMethods();
                    break;
                case ApiService.AzureService:
                    methodInfos = typeof(IAzureService).GetMethods();
                    break;
                default:
                    // Reached for any ApiService value that has no case above. The exception names
                    // the parameter serviceName.
                    throw new ArgumentOutOfRangeException("serviceName");
            }
            var methodNames = new List<string>();
            foreach (var method in methodInfos)
            {
                // Operations whose names end in "sample", in any case, are left out of both the
                // report and the generated enums.
                if (!method.Name.EndsWith("sample", StringComparison.OrdinalIgnoreCase))
                {
                    // Only the suffix matters: "GetDataSample" is dropped, while "SampleData" is
                    // kept.
                    methodNames.Add(method.Name);
                }
            }
            // A new list is returned on each call, so callers can enumerate it repeatedly without
            // running reflection again.
            return methodNames;
        }
    }
}
