using System;
using Xunit;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;

namespace RenreTro.Tests
{
    public class BusinessApplicationTests
    {
        // A status change of a send port, called as the SOAP service calls it, passes the API security and licence
        // check before it touches the catalog; with no licence (and no product database) here, the port in the
        // ExplorerOM stand-in's catalog stays started.
        [Fact]
        public void SendPortIsNotStoppedWithoutALicence()
        {
            var setting = new BizTalkEnvironmentSetting { id = "app-test", mgmtDbSqlInstanceName = "mgmtsql", mgmtDbName = "BizTalkMgmtDb_AppTest" };
            var catalog = new Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer
            {
                ConnectionString = new DatabaseManager().ConstructConnectionString(setting.mgmtDbSqlInstanceName, setting.mgmtDbName)
            };
            var application = new Microsoft.BizTalk.ExplorerOM.Application { Name = "Orders" };
            catalog.Applications.Add(application);
            application.SendPorts.Add(new Microsoft.BizTalk.ExplorerOM.SendPort { Name = "OrdersOut", Status = Microsoft.BizTalk.ExplorerOM.PortStatus.Started });

            var service = new Zalvofen.RenreTro.BusinessService.Main.BizTalkApplicationBusinessService(new BizTalkApplicationServiceRequest
            {
                applicationName = "Orders",
                context = new BaseRequestContext { environmentSettings = setting }
            });
            Exception refused = Record.Exception(() => service.ChangeSendPortStatus(
                new SendPortCollection { new SendPort { name = "OrdersOut", applicationName = "Orders" } }, SendPortOperation.Stop));

            Assert.NotNull(refused);
            Assert.Equal(Microsoft.BizTalk.ExplorerOM.PortStatus.Started, catalog.SendPorts["OrdersOut"].Status);
        }
    }
}
