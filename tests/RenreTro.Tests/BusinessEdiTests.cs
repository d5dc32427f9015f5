using System;
using System.Data.SqlClient;
using System.Reflection;
using Microsoft.BizTalk.B2B.PartnerManagement;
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

        // The EDIFACT fallback identities are read back with their qualifiers by name: SCAC (61) and ODETTE (59) are two.
        [Fact]
        public void EdifactFallbackQualifiersAreReadByName()
        {
            var setting = Zalvofen.RenreTro.BusinessService.Main.Rest.RestHelper.EnrichBizTalkEnvironmentSetting(AddEnvironment().ToString());
            object partners = Activator.CreateInstance(typeof(BizTalkEnvironmentSetting).Assembly.GetType("Zalvofen.RenreTro.BusinessService.EDIMgmt.EDIPartnerInformation", true),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { setting }, null);
            var stored = TpmContext.Create(new SqlConnectionStringBuilder { DataSource = setting.mgmtDbSqlInstanceName, InitialCatalog = setting.mgmtDbName })
                .GetFallbackSettings<EDIFACTProtocolSettings>();
            stored.SenderIdentity = new QualifierIdentity { Qualifier = "61" };
            stored.ReceiverIdentity = new QualifierIdentity { Qualifier = "59" };
            // The stand-in leaves the protocol's enum-valued settings unset, which the reader needs set.
            var edifact = stored.GetProtocolSettings<EDIFACTProtocolSettings>();
            edifact.MessageFilter.MessageFilterType = "Exclude";
            edifact.FramingSettings = new EDIFACTFramingSettings
            {
                ProtocolVersion = "3", CharacterSet = "UNOB", DecimalPointIndicator = "Decimal", SegmentTerminatorSuffix = "None",
                DataElementSeparator = '+', ComponentSeparator = ':', SegmentTerminator = '\'', ReleaseIndicator = '?', RepetitionSeparator = '*'
            };

            var fallback = (EDIFACTFallbackSettingsInfo)Call(partners, "GetEDIFACTProtocolFallBack");

            Assert.Equal("61-SCAC (Standard Carrier Alpha Code)", fallback.edifactProtocolSettings.advancedSettingsData.senderQualifier);
            Assert.Equal("59-ODETTE (Organization for Data Exchange through Tele- Transmissions in Europe)", fallback.edifactProtocolSettings.advancedSettingsData.recipientQualifier);
        }
    }
}
