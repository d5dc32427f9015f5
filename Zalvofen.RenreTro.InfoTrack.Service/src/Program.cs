namespace Zalvofen.RenreTro.InfoTrack.Service
{
    #region Using Directives

    using System.ServiceProcess;

    #endregion

    /// <summary>
    ///     Class Program.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        ///     Defines the entry point of the application.
        /// </summary>
        private static void Main()
        {
            // Blocks until the service stops; the process must be launched by the service control
            // manager.
            ServiceBase.Run(new ServiceBase[] { new RenreTroMonitor() });
        }
    }
}
