using System;
using System.Reflection;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace RenreTro.Tests
{
    // The EDI readers of 032's business layer.
    public class BusinessEdiTests
    {
        // EDIManagementService's GetX12FallbackSettings sits behind the licence check, so the test starts at the reader it
        // calls, EDIPartnerInformation: the trading partner store's X12 fallback settings, with their ISA qualifiers by name.
        [Fact]
        public void X12FallbackSettingsAreRead()
        {
            var setting = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(AddEnvironment().ToString());
            object partners = Activator.CreateInstance(typeof(BizTalkEnvironmentSetting).Assembly.GetType("Zalvofen.RenreTro.BusinessService.EDIMgmt.EDIPartnerInformation", true),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { setting }, null);

            var fallback = (X12FallbackSettingsInfo)Call(partners, "GetX12ProtocolFallBack");

            Assert.Equal("00-No Security Information Present", fallback.x12ProtocolSettings.basicSettingsData.securityQualifier);
            Assert.Equal("00-No Authorization Information Present", fallback.x12ProtocolSettings.basicSettingsData.authorizationQualifier);
        }
    }
}
