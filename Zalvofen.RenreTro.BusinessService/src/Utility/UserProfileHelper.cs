/*
 * Builds the profile of a domain user. A stored profile is returned as is. Otherwise a new one is
 * filled from a directory lookup of the account by its SAM account name. That new profile is only
 * returned; this method does not store it.
 */
using System;
using System.DirectoryServices.AccountManagement;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    internal static class UserProfileHelper
    {
        /// <summary>
        /// The stored profile of the user, or else a new one with the names and e-mail the domain
        /// gives for the account (left empty when the domain cannot be asked).
        /// </summary>
        internal static UserProfile GetUserProfile(string domainName, string userName)
        {
            // A stored profile wins even if its names differ from the directory's.
            UserProfile profile = B360Database.UserAccessPolicyDb.GetUserProfile(domainName, userName);
            if (profile != null)
                return profile;

            // These three fields are set before the lookup, so they survive any failure below.
            profile = new UserProfile
            {
                domainName = domainName,
                userName = userName,
                imageUrl = Constants.DefaultUserProfileAvatar
            };
            try
            {
                // Both the context and the principal are disposed, and a missing account leaves
                // the names, e-mail and telephone unset.
                using (var context = new PrincipalContext(ContextType.Domain, domainName))
                using (var user = UserPrincipal.FindByIdentity(context, IdentityType.SamAccountName, userName))
                {
                    if (user != null)
                    {
                        profile.firstName = user.GivenName;
                        profile.lastName = user.Surname;
                        profile.email = user.EmailAddress;
                        profile.telephone = user.VoiceTelephoneNumber;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an unreachable domain, is logged, and the partly filled
                // profile is still returned.
                LoggingHelper.Error(LoggingArea.General, "UserProfileHelper.GetUserProfile: " + ex.Message);
            }
            return profile;
        }
    }
}
