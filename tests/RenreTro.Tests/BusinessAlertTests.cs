using System;
using Xunit;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace RenreTro.Tests
{
    public class BusinessAlertTests
    {
        // Every alert operation passes the API security and licence check before it reads anything; with no
        // licence (and no product database) here, the SMTP setting, which holds the mail password, is not handed out.
        [Fact]
        public void SmtpSettingIsNotReadWithoutALicence()
        {
            GetSMTPSettingResponse response = null;
            Exception refused = Record.Exception(() => response = Zalvofen.RenreTro.BusinessService.Main.Rest.AlertBusinessService.GetSMTPSetting());

            Assert.NotNull(refused);
            Assert.Null(response);
        }
    }
}
