/*
 * Passes environment and application-group requests straight through to the EnvironmentDb data
 * layers, and reports whether managed services are connected for a user. Most methods are single
 * calls with no checks of their own. The application-group methods use the EnvironmentDb in
 * Managers.Database.B360Database, while the others use the one imported from
 * V2.Managers.B360Database.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.V2.Managers.B360Database;
using System.Reflection;
using System;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    class EnvironmentManagement
    {
        /// <summary>
        /// Delegates to EnvironmentDb with the identifier unchanged.
        /// </summary>
        internal static void DisableEnvironment(string environmentId)
        {
            EnvironmentDb.DisableEnvironment(environmentId);
        }

        /// <summary>
        /// Checks if the current environment is configured properly as Azure Service Bus Identity
        /// </summary>
        /// <param name="userEmail"></param>
        /// <returns></returns>
        internal static IsManagedServicesConnectedResponse IsManagedServicesConnected(string userEmail)
        {
           // Only when EnvironmentDb confirms a Service Bus identity for the email does the
           // response carry the running assembly's version and this machine's name. Otherwise it
           // holds just success = false, and both strings keep their defaults.
           if(EnvironmentDb.CheckServiceBusIdentity(userEmail))
            {
                string renretroVersion = string.Empty;
                string appServer = string.Empty;
                renretroVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                appServer = Environment.MachineName.ToString();

                return new IsManagedServicesConnectedResponse { renretroVersion = renretroVersion, deployedAppServer = appServer, success = true };
            }
            else
          {
              return new IsManagedServicesConnectedResponse { success = false };
          }
           
        }

        internal static StoredUserAccessPolicyList GetStoredUserAccessPolicies()
        {
            return EnvironmentDb.GetStoredUserAccessPolicies();
        }


        /// <summary>
        /// The application-group calls pass their arguments through unchanged; any validation or
        /// error handling happens inside EnvironmentDb.
        /// </summary>
        internal static ApplicationGroupList GetApplicationGroups(string environmentId)
        {
            return RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetApplicationGroups(environmentId);    
        }

        internal static ApplicationGroup GetApplicationGroup(int applicationGroupId)
        {
            return RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.GetApplicationGroup(applicationGroupId); 
        }

        internal static bool ManageApplicationGroup(string environmentId, ApplicationGroup applicationGroup, string domainName, string userName)
        {
            return RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.ManageApplicationGroup(environmentId, applicationGroup, domainName, userName);   
        }

        internal static bool DeleteApplicationGroup(int applicationGroupId)
        {
            return RenreTro.BusinessService.Managers.Database.B360Database.EnvironmentDb.DeleteApplicationGroup(applicationGroupId);
        }
    }
}
