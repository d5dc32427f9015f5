/*
 * Exposes admin operations on environments, stored user access policies and application groups by
 * forwarding each call to the database layer's EnvironmentDb, passing its results back unchanged.
 * IsManagedServicesConnected is the only method that adds logic: after a service bus identity
 * lookup, it builds its response from runtime information instead of database data. The class
 * keeps no state, so calls can be made in any order.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Reflection;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    internal class EnvironmentManagement
    {
        /// <summary>
        /// The environmentId is not checked here, so null or empty input is handled, or rejected,
        /// only by EnvironmentDb.
        /// </summary>
        internal static void DisableEnvironment(string environmentId)
        {
            B360Database.EnvironmentDb.DisableEnvironment(environmentId);
        }
        /// <summary>
        /// Reports the version and machine name only when a service bus identity exists for the
        /// email. Otherwise it returns a bare failure with both fields left null.
        /// </summary>
        internal static IsManagedServicesConnectedResponse IsManagedServicesConnected(string userEmail)
        {
            bool isIdentityPresent = B360Database.EnvironmentDb.CheckServiceBusIdentity(userEmail);
            if (isIdentityPresent)
            {
                string renretroVersion = string.Empty;
                string deployedAppServer = string.Empty;
                // The version comes from the assembly that contains this class, not from the entry
                // application.
                renretroVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // This names the host that ran this call, so different servers in a deployment can
                // report different values.
                deployedAppServer = System.Environment.MachineName.ToString();

                return new IsManagedServicesConnectedResponse()
                {
                    renretroVersion = renretroVersion,
                    deployedAppServer = deployedAppServer,
                    success = true
                };
            }

            return new IsManagedServicesConnectedResponse()
            {
                success = false
            };
        }
        internal static StoredUserAccessPolicyList GetStoredUserAccessPolicies()
        {
            return B360Database.EnvironmentDb.GetStoredUserAccessPolicies();
        }
        #region Application Group

        /// <summary>
        /// The list comes straight from EnvironmentDb and is scoped by environment; a group can
        /// also be fetched by its id alone or by environment plus name.
        /// </summary>
        internal static ApplicationGroupList GetApplicationGroups(string environmentId)
        {
            return B360Database.EnvironmentDb.GetApplicationGroups(environmentId);
        }

        internal static ApplicationGroup GetApplicationGroup(int applicationGroupId)
        {
            return B360Database.EnvironmentDb.GetApplicationGroup(applicationGroupId);
        }

        /// <summary>
        /// Despite the method name, this looks a group up by both environment and group name
        /// through GetApplicationGroupByEnvironmentId.
        /// </summary>
        internal static ApplicationGroup GetApplicationGroupEnvironmentId(string environmentId, string applicationGroupName)
        {
            return B360Database.EnvironmentDb.GetApplicationGroupByEnvironmentId(environmentId, applicationGroupName);
        }
        /// <summary>
        /// The group, domainName and userName are passed along unchanged, and the bool result is
        /// the one EnvironmentDb returns.
        /// </summary>
        internal static bool ManageApplicationGroup(string environmentId, ApplicationGroup applicationGroup, string domainName, string userName)
        {
            return B360Database.EnvironmentDb.ManageApplicationGroup(environmentId, applicationGroup, domainName, userName);
        }

        /// <summary>
        /// Deletion is keyed by the group id alone, with no environment given, and success is
        /// reported as EnvironmentDb decides.
        /// </summary>
        internal static bool DeleteApplicationGroup(int applicationGroupId)
        {
            return B360Database.EnvironmentDb.DeleteApplicationGroup(applicationGroupId);
        }

        #endregion
    }
}
