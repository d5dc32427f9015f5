/*
 * Serves environment export and import, governance property queries and per-user dashboard storage
 * as static operations. Each method first obtains environment settings, either rebuilt from an id
 * through RestHelper.EnrichBizTalkEnvironmentSetting or taken as-is from the request context, and
 * then passes them to ApiSecurityHelper.ValidateApiOperationAuthorization with the operation's own
 * enum value. Only after that check does it call an import/export, governance or database helper,
 * wrapping the result in a response with success set to true. Failures are reported by throwing
 * Exception, never by a response with success false. The dashboard methods work as the executing
 * Windows identity, split by IdentityHelper into a domain name and a user name; the class keeps no
 * state between calls.
 */
using System;
using System.Linq;
using System.Transactions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.License;

namespace Zalvofen.RenreTro.BusinessService.V2.Main.Rest
{
    /// <summary>
    /// The attribute only names RenreTroLicenseProvider; a license check happens where
    /// LicenseManager validation is run for this type.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class EnvironmentMgmtBusinessService 
    {
		/// <summary>
		/// Only the environment id is read from the request context; the full settings are rebuilt
		/// from it before authorization, so an export never starts for an unauthorized operation.
		/// </summary>
		public static ExportEnvironmentDataResponse ExportEnvironmentData(ExportEnvironmentDataRequest exportEnvironmentDataRequest) 
        {
			#region Setup
			var environmentSettings = BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(exportEnvironmentDataRequest.context.environmentSettings.id);
			V2.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.ExportEnvironmentData);
			#endregion Setup
			
			#region Service call implementation 
			string exportDataUrl;
			// The export helper returns the data and also fills exportDataUrl through the out
			// parameter; both are handed back in the response.
			var exportData = V2.Admin.ImportExportManagement.GetEnvironmentExportData(exportEnvironmentDataRequest.exportData, environmentSettings, out exportDataUrl);
			var response = new ExportEnvironmentDataResponse
			{
				success = true,
				exportData = exportData,
                exportDataUrl = exportDataUrl
			};
			#endregion Service call implementation 

			return response;
		}

		/// <summary>
		/// Resolves the settings from the bare id, authorizes, and returns the environment metadata
		/// an import needs, taken unchanged from the import/export helper.
		/// </summary>
		public static GetEnvironmentMetaDataForImportResponse GetEnvironmentMetaDataForImport(string environmentId) 
        {
			#region Setup
			
			var environmentSettings = BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
			V2.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.GetEnvironmentMetaDataForImport);
			#endregion Setup
			
			#region Service call implementation 
			var response = new GetEnvironmentMetaDataForImportResponse
			{
				success = true,
				environmentMetaData = V2.Admin.ImportExportManagement.GetEnvironmentDataForImport(environmentSettings)
			};
			#endregion Service call implementation 

			return response;
		}

		/// <summary>
		/// Unlike the id-based methods, this uses request.context.environmentSettings directly
		/// without rebuilding it from an id.
		/// </summary>
		public static ImportEnvironmentDataResponse ImportEnvironmentData(ImportEnvironmentDataRequest request) 
        {
			#region Setup
			var environmentSettings = request.context.environmentSettings;
            V2.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.ImportEnvironmentData);

            // Runs after the general authorization check and before any import work, and also
            // receives the exported payload, so a payload it rejects by throwing is never
            // imported.
            V2.ApiSecurity.ApiSecurityHelper.CustomApiValidation(environmentSettings, EnvironmentMgmtServiceOperation.ImportEnvironmentData, request.exportData);
			#endregion Setup

			#region Service call implementation 
			// The caller's environment mapping and the exported payload go in together; the
			// helper's result is returned unchanged.
			var result = V2.Admin.ImportExportManagement.ImportExportedData(request.environmentDataMapping, request.exportData, environmentSettings);
			var response = new ImportEnvironmentDataResponse
			{
				success = true,
				result = result
			};
			#endregion Service call implementation 

			return response;
		}

		/// <summary>
		/// Lists the properties that can be queried for the given governance data type, using a
		/// GovernanceManagement created for this call's environment settings.
		/// </summary>
		public static GetPropertyListForQueryResponse sys_governance_GetPropertyListForQuery(string environmentId, GovernanceDataType governanceDataType) 
        {
			#region Setup
			var environmentSettings = BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
			V2.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.sys_governance_GetPropertyListForQuery);
			#endregion Setup
			
			#region Service call implementation 
			var governance = new V2.Admin.GovernanceManagement(environmentSettings);
			var response = new GetPropertyListForQueryResponse
			{
				success = true,				
				propertyInfoList = governance.GetPropertyListForQuery(governanceDataType)
			};
			#endregion Service call implementation 

			return response;
		}

		/// <summary>
		/// propertyName is echoed back in the response alongside its values, so a caller issuing
		/// several of these requests can tell which property each value list belongs to.
		/// </summary>
		public static GetValueListForPropertyResponse sys_governance_GetValueListForProperty(string environmentId, GovernanceDataType governanceDataType, string propertyName) 
        {
			#region Setup
			var environmentSettings = BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
			V2.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.sys_governance_GetValueListForProperty);
			#endregion Setup
			
			#region Service call implementation 
			var governance = new V2.Admin.GovernanceManagement(environmentSettings);
			var response = new GetValueListForPropertyResponse
			{
				success = true,
				propertyName = propertyName,
				valueList = governance.GetValueListForProperty(governanceDataType, propertyName)
			};
			#endregion Service call implementation 

			return response;
		}

		/// <summary>
		/// The lookup is scoped by dashboard type, the caller's domain and user name, and the
		/// resolved environment id.
		/// </summary>
		public static GetDashboardsResponse GetUserDashboards(string type, string environmentId) 
        {
			#region Setup
			
			var environmentSettings = BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
			V2.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.GetUserDashboards);
			#endregion Setup
			
			#region Service call implementation 
			string windowsUser = IdentityHelper.GetExecutingUser();
			string domainName = IdentityHelper.GetDomainName(windowsUser);
			string userName = IdentityHelper.GetUserName(windowsUser);
			var dashboards = B360Database.DashboardDb.GetUserDashboards(type, domainName, userName, environmentSettings.id);

			// Only null counts as not found; a non-null result, even an empty collection, is
			// returned as a success.
			if (dashboards != null)
			{
				var response = new GetDashboardsResponse
				{
					success = true,
					environmentId = environmentSettings.id,
					dashboards = dashboards
				};
				return response;
			}
			else
			{
                throw new Exception("No Dashboards found for user " + userName + " in this environment");	
			}
			#endregion Service call implementation 
		}
		
		/// <summary>
		/// Fetches one dashboard by name for the executing user, with the same type, domain, user
		/// and environment scoping as GetUserDashboards.
		/// </summary>
		public static GetDashboardResponse GetUserDashboard(string type, string environmentId, string dashboardName) 
        {
			#region Setup
			
			var environmentSettings = BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
			V2.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.GetUserDashboard);
			#endregion Setup
			
			#region Service call implementation 
			string windowsUser = IdentityHelper.GetExecutingUser();
			string domainName = IdentityHelper.GetDomainName(windowsUser);
			string userName = IdentityHelper.GetUserName(windowsUser);
			var dashboard = B360Database.DashboardDb.GetUserDashboard(type, domainName, userName, environmentSettings.id, dashboardName);

			// A null result throws, with the user name in the message, instead of returning an
			// empty response.
			if (dashboard != null)
			{
				var response = new GetDashboardResponse
				{
					success = true,
					dashboard = dashboard
				};
				return response;
			}
			else
			{
                throw new Exception("No Dashboard found for user " + userName + " in this environment");	
			}
			#endregion Service call implementation 
		}


        /// <summary>
        /// Returns dashboard configurations for the environment as a whole.
        /// </summary>
        public static GetUserProfileDashboardsResponse GetUserProfileDashboards(string type, string environmentId) {
            #region Setup
			
			var environmentSettings = BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
			V2.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.GetUserProfileDashboards);
			#endregion Setup
			
			#region Service call implementation 
			string windowsUser = IdentityHelper.GetExecutingUser();
			string domainName = IdentityHelper.GetDomainName(windowsUser);
			string userName = IdentityHelper.GetUserName(windowsUser);
			// This query is keyed only by dashboard type and environment id, not by the caller's
			// domain or user name.
			var userProfileDashboards = B360Database.DashboardDb.GetUserProfileDashboards(type, environmentSettings.id);

			if (userProfileDashboards != null)
			{
				var response = new GetUserProfileDashboardsResponse
				{
					success = true,
					userDashboardConfigurations = userProfileDashboards
				};
				return response;
			}
			else
			{
                throw new Exception("No Dashboards found for users in this environment");	
			}
			#endregion Service call implementation 
        }

        /// <summary>
        /// Checks a batch of dashboards to be imported for other users and writes the outcome onto
        /// each entry in place; the same list object is then returned.
        /// </summary>
        public static CheckUserProfileDashboardsImportResponse CheckUserProfileDashboardsImport(string environmentId, ImportUserDashboardResultList importUserDashboardResultList) {
            #region Setup
			
			var environmentSettings = BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(environmentId);
			V2.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.CheckUserProfileDashboardsImport);
			#endregion Setup
			
			#region Service call implementation 
            // Loaded once before the loop and used only in the group fallback further down.
            var allUsers = B360Database.UserAccessPolicyDb.GetUserList(environmentSettings);
            foreach (var importUserDashboard in importUserDashboardResultList) {
                // Cleared at the start of each entry so that a message is present only when this
                // pass sets one.
                importUserDashboard.exceptionDetail = string.Empty;
                // Set for every entry, including those with a blank domain or user name, by
                // looking up an existing dashboard of the same type and name for that entry's user
                // in this environment.
                importUserDashboard.isDashboardExists = B360Database.DashboardDb.GetUserDashboard(importUserDashboard.userDashboard.type, importUserDashboard.domainName, importUserDashboard.userName, environmentSettings.id, importUserDashboard.userDashboard.name) != null ? true: false;
                
                // Entries missing a domain or user name skip every policy check and are marked as
                // having a policy.
                if(!string.IsNullOrEmpty(importUserDashboard.domainName) && !string.IsNullOrEmpty(importUserDashboard.userName)) {
                    // The policy is looked up for the user named in the entry, not for the caller.
                    var userAccessPolicy = IdentityHelper.GetNonExecutingUsersUserAccessPolicy(environmentSettings, importUserDashboard.domainName, importUserDashboard.userName);
                    // Outer gate: a user who can't open any of the Operations, Analytics, EDI or
                    // ESB sections goes to the group lookup below.
                    if (userAccessPolicy.canAccessOperationSection || userAccessPolicy.canAccessAnalyticSection
                        || userAccessPolicy.canViewEDIData || userAccessPolicy.canAccessESBPortal) {
                        // Types are compared after lower-casing and trimming both sides, so an
                        // entry typed " analytics " matches "Analytics" and passes when
                        // canAccessAnalyticSection is true.
                        if ((importUserDashboard.userDashboard.type.ToLower().Trim() == "Operations".ToLower().Trim() && userAccessPolicy.canAccessOperationSection)
                            || (importUserDashboard.userDashboard.type.ToLower().Trim() == "Analytics".ToLower().Trim() && userAccessPolicy.canAccessAnalyticSection)
                            || (importUserDashboard.userDashboard.type.ToLower().Trim() == "EDI".ToLower().Trim() && userAccessPolicy.canViewEDIData)
                             || (importUserDashboard.userDashboard.type.ToLower().Trim() == "ESB".ToLower().Trim() && userAccessPolicy.canAccessESBPortal)) {
                            importUserDashboard.isUserAccessPolicyExists = true;
                        } else {
                            // The user has some section access but not for this dashboard's type,
                            // so the policy is counted as existing while the entry is still
                            // flagged; for example type "EDI" with only canAccessOperationSection
                            // set lands here.
                            importUserDashboard.isUserAccessPolicyExists = true;
                            importUserDashboard.isAnyMappingException = true;
                            importUserDashboard.exceptionDetail = string.Format("User does not have access perimission to {0} feature!", importUserDashboard.userDashboard.type);
                        }
                    } else {
                        // With none of the four rights, a user still passes if a group is named
                        // and the preloaded list has an entry whose userName equals that group and
                        // whose domainName equals the entry's domain.
                        if (importUserDashboard.ntGroupName != "") {
                            if(allUsers.Any(user => user.userName == importUserDashboard.ntGroupName && user.domainName == importUserDashboard.domainName)) {
                                importUserDashboard.isUserAccessPolicyExists = true;
                            } else {
                                importUserDashboard.isAnyMappingException = true;
                                // The message reports the entry's domain together with the group
                                // name that had no matching policy entry.
                                importUserDashboard.exceptionDetail = string.Format("User access policy does not exists for the Group {0} / {1}!", importUserDashboard.domainName, importUserDashboard.ntGroupName);
                            }
                        } else {
                            // Neither personal rights nor a group name: the entry is flagged with
                            // a message naming the user.
                            importUserDashboard.isAnyMappingException = true;
                            importUserDashboard.exceptionDetail = string.Format("User access policy does not exists for the user {0} / {1}!", importUserDashboard.domainName, importUserDashboard.userName);
                        }
                    }
                } else {
                    // Entries without a domain or user name are accepted here with no exception
                    // flag set.
                    importUserDashboard.isUserAccessPolicyExists = true;
                }
            }

			// The response carries the caller's list back with isDashboardExists,
			// isUserAccessPolicyExists, isAnyMappingException and exceptionDetail filled in.
			var response = new CheckUserProfileDashboardsImportResponse
			{
				success = true,
				importUserDashboardResultList = importUserDashboardResultList
			};
            return response;
			#endregion Service call implementation 
        }
		
        /// <summary>
        /// The environment settings serve only the authorization check; the duplicate check and the
        /// creation receive just the caller's domain, user name and the dashboard object.
        /// </summary>
        public static CreateDashboardResponse CreateUserDashboard(DashboardRequest request){
            #region Setup
			var environmentSettings = request.context.environmentSettings;
			V2.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.CreateUserDashboard);
			#endregion Setup
			
			#region Service call implementation 
            string windowsUser = IdentityHelper.GetExecutingUser();
			string domainName = IdentityHelper.GetDomainName(windowsUser);
			string userName = IdentityHelper.GetUserName(windowsUser);

            // A dashboard reported as a duplicate throws "Already Exists" without attempting
            // creation.
            if (!B360Database.DashboardDb.IsDuplicateDashboard(domainName, userName, request.dashboard)) {
                var dashboard = B360Database.DashboardDb.CreateUserDashboard(domainName, userName, request.dashboard);

                // A null from creation is treated as failure and throws rather than returning an
                // empty dashboard.
                if (dashboard != null)
                {
                    var response = new CreateDashboardResponse
                    {
                        success = true,
                        dashboard = dashboard
                    };
                    return response;
                }
                else
                {
                    throw new Exception("Error creating Dashboard");    
                }
            } else {
                throw new Exception("Dashboard Already Exists..!");    
            }
			#endregion Service call implementation 
        }
        
		/// <summary>
		/// Deletes a dashboard for the executing user, who is identified by domain and user name.
		/// </summary>
		public static DeleteDashboardResponse DeleteUserDashboard(DashboardRequest request) {
            #region Setup
			var environmentSettings = request.context.environmentSettings;
			V2.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.DeleteUserDashboard);
			#endregion Setup
			
			#region Service call implementation 
			string windowsUser = IdentityHelper.GetExecutingUser();
			string domainName = IdentityHelper.GetDomainName(windowsUser);
			string userName = IdentityHelper.GetUserName(windowsUser);
            var deleteStatus = B360Database.DashboardDb.DeleteUserDashboard(domainName, userName, request.dashboard);

            // Any status of 0 or less is treated as failure and throws; only a positive value
            // yields success.
            if (deleteStatus > 0)
            {
                var response = new DeleteDashboardResponse
                {
                    success = true
                };
                return response;
            }
            else
            {
                throw new Exception("Error deleting Dashboard");
            }
			#endregion Service call implementation 
        }
        
 		/// <summary>
 		/// Saves changes to the executing user's dashboard and returns the dashboard object the
 		/// database helper hands back.
 		/// </summary>
 		public static UpdateDashboardResponse UpdateUserDashboard(DashboardRequest request) {
            #region Setup
			var environmentSettings = request.context.environmentSettings;
			V2.ApiSecurity.ApiSecurityHelper.ValidateApiOperationAuthorization(environmentSettings, EnvironmentMgmtServiceOperation.UpdateUserDashboard);
			#endregion Setup
			
			#region Service call implementation 
            string windowsUser = IdentityHelper.GetExecutingUser();
            string domainName = IdentityHelper.GetDomainName(windowsUser);
            string userName = IdentityHelper.GetUserName(windowsUser);
            var dashboard = B360Database.DashboardDb.UpdateUserDashboard(domainName, userName, request.dashboard);

            // A null result from the update throws, so a success response always contains a
            // dashboard.
            if (dashboard != null)
            {
                var response = new UpdateDashboardResponse
                {
                    success = true,
                    dashboard = dashboard
                };
                return response;
            }
            else
            {
                throw new Exception("Error updating Dashboard");
            }
			#endregion Service call implementation 
        }
	}
}
