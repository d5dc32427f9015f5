namespace Zalvofen.RenreTro.InfoTrack.Service
{
    #region Using Directives

    using System.ServiceProcess;
    using log4net.Config;

    #endregion

    /// <summary>
    ///     The "RenreTro Monitor" Windows service: starts and stops the monitor engine (InfoTrackService).
    /// </summary>
    internal class RenreTroMonitor : ServiceBase
    {
        private InfoTrackService infoTrackService;

        public RenreTroMonitor()
        {
            ServiceName = "RenreTro Monitor";
        }

        protected override void OnStart(string[] args)
        {
            // log4net reads its section of the service's .config; nothing else configures it.
            XmlConfigurator.Configure();
            infoTrackService = new InfoTrackService();
            infoTrackService.Start();
        }

        protected override void OnStop()
        {
            infoTrackService.Stop();
        }
    }
}
