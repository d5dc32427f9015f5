using System;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.HeartBeat
{
    /// <summary>
    /// Keeps this server's monitoring HA registration current and removes it on shutdown
    /// (after 031's HeartBeatActivityImpl, through DatabaseHelper's HA methods).
    /// </summary>
    internal class HeartBeatActivityImpl : IActivityImpl
    {
        private const string className = "HeartBeatActivityImpl";

        public void Initialize()
        {
            LogInfo("Initialize", "Verifying and Updating HA Logic");
            DatabaseHelper.VerifyAndPromoteHAServer(Environment.MachineName);
        }

        public void Execute()
        {
            LogInfo("Execute", "Refreshing HA Logic");
            DatabaseHelper.VerifyAndPromoteHAServer(Environment.MachineName);
        }

        public void Dispose()
        {
            LogInfo("Dispose", "Unregistering the current server from HA configuration");
            DatabaseHelper.UnregisterActiveServer(Environment.MachineName);
        }

        private static void LogInfo(string methodName, string message)
        {
            Logger.Info(InfotrackServiceType.HeartBeatActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }
    }
}
