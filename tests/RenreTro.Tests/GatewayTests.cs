using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SELVETRO.Plugin.Common;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;
using RestAlert = Zalvofen.RenreTro.BusinessService.Main.Rest.AlertBusinessService;

namespace RenreTro.Tests
{
    // The gateway setting and licence activation as AlertService and AdminService call them, on the product database
    // (the SQL Server stand-in) and the messaging and licence gateway's stand-in (stubs/Gateway), started here.
    [Collection("Configured environments")] // not beside AlarmJobTests, whose alarms queue SMS
    public class GatewayTests : IClassFixture<GatewayTests.Gateway>
    {
        public class Gateway : IDisposable
        {
            public readonly string Url;
            private readonly Process process;

            public Gateway()
            {
                SignInAsSuperUser();
                var free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                int port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                Url = "http://127.0.0.1:" + port;
                string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/Gateway/bin/Debug/Gateway.exe"));
                process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port) { UseShellExecute = false });
                for (int attempt = 0; attempt < 60; attempt++, Thread.Sleep(250))
                    try { using (new TcpClient("127.0.0.1", port)) break; } catch (SocketException) { }
            }

            public void Dispose() => process.Kill();
        }

        private readonly Gateway gateway;

        public GatewayTests(Gateway gateway) => this.gateway = gateway;

        // The setting as the client sends it (every member its contract requires), the keys encrypted with the client key.
        private GatewaySetting Setting(string userKey) => new GatewaySetting
        {
            url = gateway.Url, userKey = userKey, secretKey = RenreTroAESClient.Encrypt("secret-" + userKey), uniqueKey = RenreTroAESClient.Encrypt("unique-" + userKey),
            from = "RenreTro", adminNumber = "+441234567890", dailyLimit = 5
        };

        // Verify sets the daily limit on the gateway and Update stores the setting; Get reads the limit and today's
        // usage live from the gateway, where the monitor engine's SendExternal job, run by its activity, has sent a
        // queued SMS with the stored keys and marked it sent.
        [Fact]
        public void GatewaySettingIsSavedAndReadLiveWithTheMessagesSentToday()
        {
            string userKey = Guid.NewGuid().ToString("N");
            Assert.True(RestAlert.VerifyGatewaySetting(Setting(userKey)).success);
            Assert.True(RestAlert.UpdateGatewaySetting(Setting(userKey)).success);

            GetGatewaySettingResponse before = RestAlert.GetGatewaySetting();
            Assert.True(before.success);
            Assert.Equal(userKey, before.gatewaySetting.userKey);
            Assert.Equal("secret-" + userKey, RenreTroAESClient.Decrypt(before.gatewaySetting.secretKey));
            Assert.Equal(new long[] { 5, 0, 5 }, new[] { before.gatewaySetting.dailyLimit, before.gatewaySetting.messagesSentToday, before.gatewaySetting.remainingCredit });

            Guid sms = Guid.NewGuid();
            Sql("INSERT INTO selvetro_alert_History_SMS ([Id],[AlarmId],[AlarmName],[EnvironmentId],[MessageText],[ToNumber],[CreatedDateTime]) VALUES (@p0,@p1,'Orders',@p2,'DOWN alert. Env: Prod take a look.','+441234567890',GETUTCDATE())",
                sms, Guid.NewGuid(), Guid.NewGuid());
            RunActivity("SendExternalActivity");
            Assert.Equal(true, Sql("SELECT IsTransmitted FROM selvetro_alert_History_SMS WHERE Id=@p0", sms));

            GetGatewaySettingResponse after = RestAlert.GetGatewaySetting();
            Assert.True(after.success);
            Assert.Equal(new long[] { 5, 1, 4 }, new[] { after.gatewaySetting.dailyLimit, after.gatewaySetting.messagesSentToday, after.gatewaySetting.remainingCredit });
        }

        // The licence server refuses every activation: the gateway's errors come back and nothing is activated.
        [Fact]
        public void LicenceActivationIsRefusedByTheLicenceServer()
        {
            Assert.True(RestAlert.UpdateGatewaySetting(Setting(Guid.NewGuid().ToString("N"))).success);
            var environment = new BizTalkEnvironmentSetting { id = Guid.NewGuid().ToString(), name = "Test", mgmtDbSqlInstanceName = "localhost", mgmtDbName = "BizTalkMgmtDb" };
            string order = "ORD-" + Guid.NewGuid().ToString("N").Substring(0, 8);

            LicenseActivationResponse response = AdminBusinessService.LicenseActivation(new LicenseActivationRequest
            {
                context = new BaseRequestContext { environmentSettings = environment },
                licenseRequest = new LicenseRequest { orderNumber = order, licenseCode = "CODE-1", environmentType = LicenseEnvironmentType.Production, productLicenseType = ProductLicenseType.Commercial }
            });

            Assert.False(response.success);
            Assert.Contains("order '" + order + "' is refused", response.errors[0].description);
        }
    }
}
