/*
 * Exposes admin operations as static methods: monitoring services and servers, ESB
 * exception-database configuration and action types, and service bus registration. Each method
 * first passes an authorization check for its own operation. It then reads or writes through the
 * B360Database managers and wraps the result in a response whose success flag is true. Nothing is
 * cached between calls, so every method goes to the database. The helpers region builds the
 * calling user's profile. Building it also writes: it creates a missing stored user profile and
 * sets the default dashboard. The region also holds a version comparison and an XSLT-to-text
 * transform.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.ServiceModel.Channels;
using System.Web;
using Ionic.Zip;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    public partial class AdminBusinessService
    {
        public static GetMonitoringServicesResponse GetMonitoringServices()
        {
            // Authorization runs before either query, so a refused caller reads nothing.
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetMonitoringServices);
            // Services and their health come from two separate queries and are returned side by
            // side, not joined.
            var monitoringServices = B360Database.MonitoringServiceDb.GetMonitoringServices();
            var monitoringServiceHealth = B360Database.MonitoringServiceDb.GetMonitoringServiceHealth();
            var response = new GetMonitoringServicesResponse()
            {
                success = true,
                monitoringServices = monitoringServices,
                monitoringServiceHealth = monitoringServiceHealth
            };
            return response;
        }

        public static ManageMonitoringServicesResponse ManageMonitoringServices(MonitoringServices monitoringServices, MonitoringServiceOperation operation)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.ManageMonitoringServices);
            // The database change is applied first. The objects the caller passed in are then
            // edited, so the response shows the new state without reading it back.
            B360Database.MonitoringServiceDb.ManageMonitoringServices(monitoringServices, operation);

            var tempMonitoringServices = new MonitoringServices();
            foreach (var monitoringService in monitoringServices)
            {
                //Send New Status to UI                
                switch (operation)
                {
                    // Only Start and Stop change isPaused; any other operation leaves the flag as
                    // the caller sent it.
                    case MonitoringServiceOperation.Start:
                        monitoringService.isPaused = ChoiceYesNoUnknown.NO;
                        break;
                    case MonitoringServiceOperation.Stop:
                        monitoringService.isPaused = ChoiceYesNoUnknown.YES;
                        break;
                }
                // All three timestamps get the same value from Helper.GetBaseUTCDateTimeString,
                // whatever the operation.
                monitoringService.lastExecutiongDateTime = Helper.GetBaseUTCDateTimeString();
                monitoringService.startedDateTime = Helper.GetBaseUTCDateTimeString();
                monitoringService.stoppedDateTime = Helper.GetBaseUTCDateTimeString();
                // tempMonitoringServices holds the same objects that were just updated in this
                // loop.
                tempMonitoringServices.Add(monitoringService);
            }

            var response = new ManageMonitoringServicesResponse()
            {
                success = true,
                monitoringServices = tempMonitoringServices
            };
            return response;
        }

        public static GetMonitoringServersHAResponse GetMonitoringServers()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetMonitoringServers);
            MonitoringServers monitoringServers = B360Database.MonitoringServiceDb.GetMonitoringServers();
            var response = new GetMonitoringServersHAResponse()
            {
                success = true,
                monitoringServers = monitoringServers
            };
            return response;
        }

        public static BringMonitoringServerActiveResponse BringMonitoringServerActive(MonitoringServer monitoringServer)
        {

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.BringMonitoringServerActive);
            // currentlyActive is set on the returned object only after the database call has
            // completed.
            B360Database.MonitoringServiceDb.BringMonitoringServerActive(monitoringServer);
            monitoringServer.currentlyActive = true;
            var response = new BringMonitoringServerActiveResponse()
            {
                success = true,
                monitoringServer = monitoringServer
            };
            return response;
        }

        public static GetEsbExceptionDbConfigResponse GetEsbExceptionDbConfig(BizTalkEnvironmentSetting setting)
        {
            // Here authorization is given the environment setting, and its id selects which
            // environment's ESB configuration is read.
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AdminServiceOperation.GetEsbExceptionDbConfig);
            var esbPortalSetting = B360Database.AdminDb.GetEsbExceptionDbConfig(setting.id);
            var response = new GetEsbExceptionDbConfigResponse()
            {
                success = true,
                esbPortalSetting = esbPortalSetting,
            };

            return response;
        }

        public static AdminServiceResponse UpdateEsbExceptionDbConfig(UpdateEsbExceptionDbConfigRequest request)
        {
            // The environment comes from the request context. Its id keys the update, and the same
            // setting scopes the user list read further down.
            var setting = request.context.environmentSettings;
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, AdminServiceOperation.UpdateEsbExceptionDbConfig);
            
            B360Database.AdminDb.UpdateEsbExceptionDbConfig(request.context.environmentSettings.id, request.esbPortalSetting);

            // SetUserDefaultDashboard takes a collection, so the single environment is wrapped in
            // a one-item BizTalkEnvironmentSettings.
            var settings = new BizTalkEnvironmentSettings() { setting };

            // Set default dashboard for super users
            var superUsers = B360Database.UserAccessPolicyDb.GetSuperUserList();
            // A null or empty super user list skips this step without error.
            if (superUsers != null && superUsers.Count > 0)
            {
                // Only individual accounts get a dashboard here; entries flagged as roles are
                // skipped.
                var superUserList = superUsers.Where(objUser => !objUser.isRole);
                foreach (var user in superUserList)
                {
                    B360Database.DashboardDb.SetUserDefaultDashboard(settings, user.domainName, user.userName);
                }
            }

            // Set default dashboard for users with ESB portal access
            var users = B360Database.UserAccessPolicyDb.GetUserList(setting);
            foreach (var user in users)
            {
                if (user.userAccessPolicy.canAccessESBPortal)
                {
                    B360Database.DashboardDb.SetUserDefaultDashboard(settings, user.domainName, user.userName);
                }
            }

            var response = new AdminServiceResponse()
            {
                success = true,
            };

            return response;
        }

        public static AdminServiceResponse ManageESBActionTypes(ManageESBActionTypesRequest manageESBActionTypesRequest)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.ManageESBActionTypes);
            B360Database.AdminDb.ManageESBActionTypes(manageESBActionTypesRequest.esbActionTypes);
            var response = new AdminServiceResponse()
            {
                success = true,
            };

            return response;
        }
        public static GetESBActionTypesResponse GetESBActionTypes()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetESBActionTypes);
            var response = new GetESBActionTypesResponse()
            {
                success = true,
                esbActionTypes = B360Database.AdminDb.GetESBActionTypes()
            };

            return response;
        }
        public static ValidateEsbPortalSettingResponse ValidateEsbPortalSetting(
            ValidateEsbPortalSettingRequest request)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(request.context.environmentSettings,
                AdminServiceOperation.ValidateEsbPortalSetting);

            // success is true whatever the validation finds; the outcome of ValidatePortalSetting
            // travels only in result.
            var result = AdminHelper.ValidatePortalSetting(request.esbPortalSetting);

            var response = new ValidateEsbPortalSettingResponse()
            {
                success = true,
                result = result
            };
            return response;
        }

        public static AdminServiceResponse MaintainServiceBusRegistration(MaintainServiceBusRegistrationRequest request)
        {
            
            LoggingHelper.Info(LoggingArea.General, "inside MaintainServiceBusRegistration");
            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.MaintainServiceBusRegistration);
            // The executing user is split into domain and user name, which are stored with an
            // added or updated registration.
            var executingUser = IdentityHelper.GetExecutingUser();
            var executingDomainInfo = IdentityHelper.GetDomainName(executingUser);
            var executingUserNameInfo = IdentityHelper.GetUserName(executingUser);
            LoggingHelper.Info(LoggingArea.General, "executing user" + executingUser);
            switch (request.operation)
            {
                // Add and Update make the same call with the same arguments; any difference
                // between them lies inside MaintainServiceBusRegistration.
                case ServiceBusRegistrationOperation.Add:
                    B360Database.AdminDb.MaintainServiceBusRegistration(request.serviceBusEncryptedKey,
                        request.isEnabled, executingDomainInfo, executingUserNameInfo);
                    break;
                case ServiceBusRegistrationOperation.Update:
                    B360Database.AdminDb.MaintainServiceBusRegistration(request.serviceBusEncryptedKey,
                        request.isEnabled, executingDomainInfo, executingUserNameInfo);
                    break;
                case ServiceBusRegistrationOperation.Delete:
                    B360Database.AdminDb.DeleteServiceBusRegistration(request.serviceBusEncryptedKey);
                    break;
                // Any other operation value throws before a response is built, after the identity
                // lookup has already run.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            
            
            var response = new AdminServiceResponse()
            {
                success = true,
            };
            return response;
        }

        public static GetServiceBusRegistrationResponse GetServiceBusRegistration()
        {

            ApiSecurityHelper.ValidateApiOperationAuthorization(null, AdminServiceOperation.GetServiceBusRegistration);
            
            var registration = B360Database.AdminDb.GetServiceBusRegistration();
            var response = new GetServiceBusRegistrationResponse()
            {
                success = true,
                registration = registration
            };
            return response;
        }

        public static GetServiceBusListenersResponse GetServiceBusListeners()
        {

            ApiSecurityHelper.ValidateApiOperationAuthorization(
                null, AdminServiceOperation.GetServiceBusListeners);

            var listeners = B360Database.AdminDb.GetServiceBusListeners();
            var response = new GetServiceBusListenersResponse()
            {
                success = true,
                listeners = listeners
            };
            return response;
        }

        public static GetServiceBusPortalUserResponse GetServiceBusPortalUserByEmail(string emailAddress)
        {
            // success is set to true regardless of what the lookup returns.
            var response = new GetServiceBusPortalUserResponse()
            {
                success = true,
                user = B360Database.ServiceBusPortalDb.GetServiceBusPortalUserByEmail(emailAddress)
            };
            return response;
        }

        #region Helpers

        /// <summary>
        /// Builds the profile of the calling user for one environment: access-policy profile type,
        /// process identity, executing user, license edition and expiry, product info and user
        /// detail. Every call writes too: it creates the stored user profile when none exists and
        /// sets the user's default dashboard.
        /// </summary>
        private static Profile GetProfileInfo(BizTalkEnvironmentSetting setting)
        {
            var userProfile = IdentityHelper.GetUserAccessPolicy(setting);
            var license = B360Database.AdminDb.GetLicenseKey(setting.id);


            var licenseEdition = LicenseChecks.GetEnvironemntLicenseEdition(license);
            var renreTroInfo = GetRenreTroInfo();

            var profileInfo = new Profile()
            {
                userAccessPolicyProfileType = userProfile.profile,
                processIdentity = IdentityHelper.GetProcessIdentity().Name,
                authenticatedUser = IdentityHelper.GetExecutingUser(),
                environmentLicenseKeyEdition = licenseEdition,
                renreTroInfo = renreTroInfo
            };
            // Subscription, partner, product-specialist and trial editions read an expiry date
            // from the license; every other edition, Unknown included, gets the base UTC string
            // instead.
            if (licenseEdition == RenreTroLicenseEdition.StandardSubscription ||
                licenseEdition == RenreTroLicenseEdition.EnterpriseSubscription ||
                licenseEdition == RenreTroLicenseEdition.Partner ||
                licenseEdition == RenreTroLicenseEdition.ProductSpecialist ||
                licenseEdition == RenreTroLicenseEdition.Trial)
            {
                var expiryDate = LicenseChecks.GetLicenseExpirtyDate(license);
                profileInfo.licenseExpiry = Helper.ConvertToUTCDateTimeString(expiryDate);
            }
            else
            {
                profileInfo.licenseExpiry = Helper.GetBaseUTCDateTimeString();
            }
            // Additional license info is read for every edition except Trial and Unknown. It is
            // assigned only when non-null; otherwise the property keeps its default.
            if (licenseEdition != RenreTroLicenseEdition.Trial &&
                licenseEdition != RenreTroLicenseEdition.Unknown)
            {
                var additionalInfo = LicenseChecks.GetAdditionalLicenseInfo(license);
                if (additionalInfo != null)
                {
                    profileInfo.additionalLicenseInfo = additionalInfo;
                }
            }

            var executingUser = IdentityHelper.GetExecutingUser();
            var executingDomainInfo = IdentityHelper.GetDomainName(executingUser);
            var executingUserNameInfo = IdentityHelper.GetUserName(executingUser);

            var profile = UserProfileHelper.GetUserProfile(executingDomainInfo, executingUserNameInfo);

            profileInfo.userDetail = profile;

            var settings = new BizTalkEnvironmentSettings() { setting };

            // Create user profile if it doesn't exist
            var userProfileInfo = B360Database.UserAccessPolicyDb.GetUserProfile(executingDomainInfo, executingUserNameInfo);

            // Only a missing profile is written; an existing stored profile is left as it is, even
            // if the one just read differs.
            if (userProfileInfo == null)
            {
                B360Database.UserAccessPolicyDb.UpdateUserProfile(executingDomainInfo, executingUserNameInfo, profile);
            }

            // Set user default dashboard
            B360Database.DashboardDb.SetUserDefaultDashboard(settings, executingDomainInfo, executingUserNameInfo);

            return profileInfo;
        }
        
        private static RenreTroInfo GetRenreTroInfo()
        {
            var renreTroinfo = new RenreTroInfo()
            {
                renretroVersion = AssemblyHelper.GetVersion(),
                renretroDBVersion = B360Database.AdminDb.GetDBVersion(),
                renretroEdition = AssemblyHelper.GetEdition()
            };
            return renreTroinfo;
        }

        private static bool CompareVersions(string v1, string v2)
        {
            var v1Sp = v1.Split('.');
            var v2Sp = v2.Split('.');
            if (v1Sp[0] == v2Sp[0] && v1Sp[1] == v2Sp[1] && v1Sp[2] == v2Sp[2])
                return true;
            return false;
        }

        /// <summary>
        /// Loads the XSLT stylesheet from one string, applies it to the XML in another string and
        /// returns the output text, with no stylesheet arguments.
        /// </summary>
        private static string TransformToHTML(string xsltString, string xmlData)
        {
            var transform = new System.Xml.Xsl.XslCompiledTransform();

            using (var reader = System.Xml.XmlReader.Create(new StringReader(xsltString)))
            {
                transform.Load(reader);
            }
            var sw = new StringWriter();
            using (var reader = System.Xml.XmlReader.Create(new StringReader(xmlData)))
            {
                transform.Transform(reader, null, sw);
            }
            return sw.ToString();
        }
        #endregion
    }

}
