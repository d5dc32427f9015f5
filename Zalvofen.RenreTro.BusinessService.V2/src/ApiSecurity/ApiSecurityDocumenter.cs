/*
 * Documents which roles and flags secure each API operation. It uses reflection to read operation
 * names from each service's contract interface and asks ApiSecurityResourceHandler.IsRolesDefined
 * for each operation's roles and flags. GetApiAuthDocServices walks a fixed list of services, and
 * GetApiAuthDocService builds each service's operation entries from GetOperationsInService.
 * GenerateServiceOperationEnums reuses the same operation lists to emit C# source text with one
 * enum per service. Every member is static and nothing is shared between calls, so the results
 * reflect the interfaces and handler at call time.
 */
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.WCFContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Zalvofen.RenreTro.BusinessService.V2.ApiSecurity
{
    using Zalvofen.RenreTro.BusinessService.ApiSecurity;
    using Zalvofen.RenreTro.BusinessService.EntityObjects;
    using Zalvofen.RenreTro.BusinessService.License;
    using Zalvofen.RenreTro.BusinessService.V2.Main.Rest;
    using Zalvofen.RenreTro.BusinessService.WCFContracts;
    using System.Linq.Expressions;
    using System.Reflection.Emit;

    internal class ApiSecurityDocumenter
    {
        /// <summary>
        /// Builds one entry per service, in the order written here. Any service added here also
        /// needs a case in GetOperationsInService, or the call throws ArgumentOutOfRangeException.
        /// </summary>
        internal static ApiAuthDocServiceList GetApiAuthDocServices()
        {
            var outPut = new ApiAuthDocServiceList();

            outPut.Add(GetApiAuthDocService(ApiService.ActivityMonitoringService));
            outPut.Add(GetApiAuthDocService(ApiService.AdminService));
            outPut.Add(GetApiAuthDocService(ApiService.AdvancedEventViewerService));
            outPut.Add(GetApiAuthDocService(ApiService.AlertService));
            outPut.Add(GetApiAuthDocService(ApiService.AnalyticsDataService));
            outPut.Add(GetApiAuthDocService(ApiService.BizTalkApplicationService));
            outPut.Add(GetApiAuthDocService(ApiService.BizTalkGroupService));
            outPut.Add(GetApiAuthDocService(ApiService.BizTalkQueryService));
            outPut.Add(GetApiAuthDocService(ApiService.EDIManagementService));
            outPut.Add(GetApiAuthDocService(ApiService.ESBManagementService));
            outPut.Add(GetApiAuthDocService(ApiService.RulesEngineService));
            outPut.Add(GetApiAuthDocService(ApiService.SchedulerService));
            outPut.Add(GetApiAuthDocService(ApiService.EnvironmentMgmtService));
            outPut.Add(GetApiAuthDocService(ApiService.AzureService));

            return outPut;
        }

        /// <summary>
        /// Builds a composite format string. The doubled braces come out as single literal braces
        /// after string.Format, and {0} to {13} take the comma-joined operation names. For example,
        /// operations GetA and GetB turn the first line into "public enum
        /// ActivityMonitoringServiceOperation{ GetA,GetB }". The empty AppendLine calls only add
        /// blank lines between the enums.
        /// </summary>
        private static string GenerateServiceOperationEnums()
        {
            var sb = new StringBuilder();
            sb.AppendLine("namespace Zalvofen.RenreTro.BusinessService.Utility");
            sb.AppendLine("{{");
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

            // Each join gives a comma-separated name list. A service with no remaining operations
            // gives an empty string, so its enum is emitted with no members.
            string activityMonitor = string.Join(",", GetOperationsInService(ApiService.ActivityMonitoringService));
            string adminService = string.Join(",", GetOperationsInService(ApiService.AdminService));
            string alertService = string.Join(",", GetOperationsInService(ApiService.AlertService));
            string advEventViewer = string.Join(",", GetOperationsInService(ApiService.AdvancedEventViewerService));
            string bizTalkGroupService = string.Join(",", GetOperationsInService(ApiService.BizTalkGroupService));
            string bizTalkQueryService = string.Join(",", GetOperationsInService(ApiService.BizTalkQueryService));
            string ediMgmt = string.Join(",", GetOperationsInService(ApiService.EDIManagementService));
            string esbMgmt = string.Join(",", GetOperationsInService(ApiService.ESBManagementService));
            string ruleEngine = string.Join(",", GetOperationsInService(ApiService.RulesEngineService));
            string schedulerService = string.Join(",", GetOperationsInService(ApiService.SchedulerService));
            string envMgmtService = string.Join(",", GetOperationsInService(ApiService.EnvironmentMgmtService));
            string analyticsDataService = string.Join(",", GetOperationsInService(ApiService.AnalyticsDataService));
            string bizTalkApplicationService = string.Join(",", GetOperationsInService(ApiService.BizTalkApplicationService));
            string azureVmMgmtService = string.Join(",", GetOperationsInService(ApiService.AzureService));

            // The arguments are positional. These 14 values must stay in the same order as the
            // placeholders above, or one service's operations land under another service's enum
            // name. The placeholder order differs from the order in GetApiAuthDocServices.
            string output = string.Format(sb.ToString(), activityMonitor, adminService, alertService, advEventViewer, bizTalkGroupService,
                bizTalkQueryService, ediMgmt, esbMgmt, ruleEngine, schedulerService, envMgmtService, analyticsDataService, bizTalkApplicationService, azureVmMgmtService);

            return output;
        }

        /// <summary>
        /// Names the entry after the enum member and passes that same string to the security
        /// handler as the service key. So the handler sees the enum member's name, not the
        /// interface name.
        /// </summary>
        private static ApiAuthDocService GetApiAuthDocService(ApiService serviceName)
        {
            ApiAuthDocService output = new ApiAuthDocService()
            {
                name = serviceName.ToString()
            };
            IEnumerable<string> methods = GetOperationsInService(serviceName);
            ApiAuthDocOperationList operations = new ApiAuthDocOperationList();
            foreach (var methodName in methods)
            {
                bool isLicenseCheckRelaxed, anonymous, isOperationSecured;
                // Returns the configured roles and fills three out flags: whether the operation is
                // secured, whether the license check is relaxed, and whether anonymous access
                // applies.
                var roles = ApiSecurityResourceHandler.IsRolesDefined(serviceName.ToString(), methodName, out isOperationSecured, out isLicenseCheckRelaxed, out anonymous);

                var rolesList = new StringList();
                rolesList.AddRange(roles);
                var isRolesDefined = roles.Any();
                // A secured operation with no configured roles is documented with "SuperUser" as
                // its only role, while isRolesDefined stays false, so readers can tell that role
                // was implied. For example, secured with no roles gives roles ["SuperUser"] and
                // isRolesDefined false. Unsecured with no roles gives an empty list.
                if (isOperationSecured && !isRolesDefined)
                    rolesList.Add("SuperUser");

                // isMethodSecured is set to false for every operation, whatever flags the handler
                // returned.
                operations.Add(new ApiAuthDocOperation()
                {
                    name = methodName,
                    isOperationSecured = isOperationSecured,
                    isAnonymous=anonymous,
                    isLicenseCheckRelaxed=isLicenseCheckRelaxed,
                    isMethodSecured = false,
                    isRolesDefined=isRolesDefined,
                    roles=rolesList
                });
            }
            output.operations = operations;
            return output;
        }

        /// <summary>
        /// Maps the service to its contract interface and returns the public method names
        /// reflection reports for it. On an interface, GetMethods does not include members
        /// inherited from base interfaces. Overloads yield the same name more than once, and
        /// reflection does not promise any order.
        /// </summary>
        private static IEnumerable<string> GetOperationsInService(ApiService serviceName)
        {
            MethodInfo[] methods;

            switch (serviceName)
            {
                case ApiService.ActivityMonitoringService:
                    methods = typeof(IActivityMonitoringService).GetMethods();
                    break;
                case ApiService.AdvancedEventViewerService:
                    methods = typeof(IAdvancedEventViewerService).GetMethods();
                    break;
                case ApiService.AlertService:
                    methods = typeof(IAlertService).GetMethods();
                    break;
                case ApiService.BizTalkApplicationService:
                    methods = typeof(IBizTalkApplicationService).GetMethods();
                    break;
                case ApiService.BizTalkGroupService:
                    methods = typeof(IBizTalkGroupService).GetMethods();
                    break;
                case ApiService.BizTalkQueryService:
                    methods = typeof(IBizTalkQueryService).GetMethods();
                    break;
                case ApiService.RulesEngineService:
                    methods = typeof(IRulesEngineService).GetMethods();
                    break;
                case ApiService.EnvironmentMgmtService:
                    methods = typeof(IEnvironmentMgmtService).GetMethods();
                    break;
                case ApiService.AdminService:
                    methods = typeof(IAdminService).GetMethods();
                    break;
                case ApiService.AnalyticsDataService:
                    methods = typeof(IAnalyticsDataService).GetMethods();
                    break;
                case ApiService.EDIManagementService:
                    methods = typeof(IEDIManagementService).GetMethods();
                    break;
                case ApiService.ESBManagementService:
                    methods = typeof(IESBManagementService).GetMethods();
                    break;
                case ApiService.SchedulerService:
                    methods = typeof(ISchedulerService).GetMethods();
                    break;
                case ApiService.AzureService:
                    methods = typeof(IAzureService).GetMethods();
                    break;
                default:
                    // An ApiService value with no case here throws, naming the parameter.
                    throw new ArgumentOutOfRangeException("serviceName");
            }
            List<string> output=new List<string>();
            foreach (MethodInfo method in methods)
            {
                // Leaves out names ending in "sample", ignoring case, so "GetAlertSample" and
                // "GetAlertSAMPLE" are dropped but "SampleGet" is kept. These names are missing
                // from both the documentation and the generated enums.
                if (!method.Name.EndsWith("sample", StringComparison.OrdinalIgnoreCase))
                    output.Add(method.Name);
            }
            return output;
        }
    }
}
