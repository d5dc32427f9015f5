// The analytics service's start: a ServiceBase host that runs
// AnalyticsService, and its entry point. The troubleshooters look the service up by the name
// RenreTro.Analytics.exe.
using System.ServiceProcess;

namespace Zalvofen.RenreTro.Analytics
{
    internal class AnalyticsServiceHost : ServiceBase
    {
        private AnalyticsService analyticsService;

        public AnalyticsServiceHost()
        {
            ServiceName = "RenreTro.Analytics.exe";
        }

        protected override void OnStart(string[] args)
        {
            analyticsService = new AnalyticsService();
            analyticsService.Start();
        }

        protected override void OnStop()
        {
            analyticsService.Stop();
        }
    }

    internal static class Program
    {
        private static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            ServiceBase.Run(new ServiceBase[] { new AnalyticsServiceHost() });
        }
    }
}
