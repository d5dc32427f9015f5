using System;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace RenreTro.Tests
{
    // The business layer's account lookups in the Windows directory, as the import of user access policies and the
    // user profiles of AdminService and export/import make them: this machine's accounts are found, a domain cannot
    // be reached here.
    public class BusinessDirectoryTests
    {
        [Fact]
        public void LocalAccountIsFoundAndUnknownOneRefused()
        {
            Assert.True(IdentityHelper.IsValidUser(Environment.MachineName, Environment.UserName));
            Assert.True(IdentityHelper.IsValidUser(".", Environment.UserName.ToUpperInvariant()));
            Assert.False(IdentityHelper.IsValidUser(Environment.MachineName, "nobody" + Guid.NewGuid().ToString("N")));
            Assert.True(IdentityHelper.IsValidRole(Environment.MachineName, "root"));
            Assert.False(IdentityHelper.IsValidRole(Environment.MachineName, "group" + Guid.NewGuid().ToString("N")));
        }

        // A domain user with no stored profile gets a new one with the default avatar and without the names and
        // e-mail the domain would give.
        [Fact]
        public void DomainUserProfileAnswersWithoutDirectoryDetails()
        {
            string user = "user" + Guid.NewGuid().ToString("N");
            var helper = typeof(IdentityHelper).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Utility.UserProfileHelper", true);

            var profile = (UserProfile)Call(helper, "GetUserProfile", "TESTDOMAIN", user);

            Assert.Equal("TESTDOMAIN", profile.domainName);
            Assert.Equal(user, profile.userName);
            Assert.Equal("images/profile/default-avatar.png", profile.imageUrl);
            Assert.Null(profile.firstName);
            Assert.Null(profile.email);
        }
    }
}
