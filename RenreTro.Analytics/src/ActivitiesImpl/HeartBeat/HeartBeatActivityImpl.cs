/*
 * Registers this machine for high availability by passing its name and the parent of the
 * assembly's folder to a stored procedure. Initialize and Execute both make that call, and Execute
 * then brings the "Analytics" dependency files up to date. Dispose deletes the high-availability
 * rows registered under this machine's name.
 */
using System;
using System.Linq;
using Zalvofen.RenreTro.Analytics.Interfaces;
using Zalvofen.RenreTro.Analytics.Database;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Zalvofen.RenreTro.Analytics.Utility;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.HeartBeat
{
    class HeartBeatActivityImpl : IActivityImpl
    {

        private const string className = "HeartBeatActivityImpl";

        public void Initialize()
        {

            LogInfo("Initialize", "Verifying and Updating HA Logic");

            using (var context = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
            {
                // CodeBase is a URI, so it is turned into a local file path before its directory
                // is taken.
                System.String test1 = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                // Adding "..\\" and resolving with GetFullPath gives the parent folder with a
                // trailing separator, e.g. C:\App\bin becomes C:\App\.
                System.String test2 = System.IO.Path.GetFullPath(System.IO.Path.Combine(new Uri(test1).LocalPath, "..\\"));

                context.sp_selvetro_analytics_ha_VerifyPromote(Environment.MachineName, test2.ToString());
            }
        }


        public void Execute()
        {
            try
            {
                LogInfo("Execute", "Refreshing HA Logic");
                using (var context = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
                {
                    System.String test1 = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                    System.String test2 = System.IO.Path.GetFullPath(System.IO.Path.Combine(new Uri(test1).LocalPath, "..\\"));

                    context.sp_selvetro_analytics_ha_VerifyPromote(Environment.MachineName, test2.ToString());
                }
                // Runs only after the stored procedure returns, because an exception from that
                // call skips this line.
                UpdateDependency();
            }
            catch (Exception)
            {
                // A bare throw passes the exception on to the caller with its original stack
                // trace.
                throw;
            }
        }

        
        public void Dispose()
        {
            LogInfo("Dispose", "Unregistering the current server from HA configuration");
            using (var context = new AnalyticsDatabaseDataContext(Constants.RENRETROCONNECTIONSTRING))
            {
                // Marks every row whose RegisteredServer equals this machine name; nothing is
                // deleted until SubmitChanges runs.
                context.selvetro_analytics_has.DeleteAllOnSubmit(context.selvetro_analytics_has.Where(ha => ha.RegisteredServer == Environment.MachineName));
                context.SubmitChanges();
            }
        }

        private static void LogInfo(string methodName, string message)
        {
            // For example, this writes "HeartBeatActivityImpl:Execute. Refreshing HA Logic".
            Logger.Info(AnalyticsServiceType.HeartBeatActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }



        private static void UpdateDependency()
        {
            var dependentFileList = RenreTro.BusinessService.Managers.Database.B360Database.AdminDb.GetDependentFileList(false);
            // If the list is null, this is null too, and the method returns at the check below
            // after the identity lookups.
            var analyticsDependentFiles = dependentFileList?.Where(q => q.section == "Analytics");
            var user = RenreTro.BusinessService.Utility.IdentityHelper.GetExecutingUser();
            var domainName = RenreTro.BusinessService.Utility.IdentityHelper.GetDomainName(user);
            var userName = RenreTro.BusinessService.Utility.IdentityHelper.GetUserName(user);
            if (analyticsDependentFiles == null)
                return;
            foreach (var dependentFile in analyticsDependentFiles)
            {
                // The count is taken before the call so that MaintainDependencies runs only when
                // the call changed the number of destination entries.
                var destinationDependencyCount = dependentFile.destinationDependencyFileInfoList.Count;
                RenreTro.BusinessService.Managers.Database.B360Database.AdminDb.AddDestinationDependencyIfNotExists(dependentFile.sourceDependencyFileInfoList, dependentFile.destinationDependencyFileInfoList);
                if (dependentFile.destinationDependencyFileInfoList.Count != destinationDependencyCount)
                {
                    RenreTro.BusinessService.Managers.Database.B360Database.AdminDb.MaintainDependencies(dependentFile, domainName, userName, false);
                }
            }
        }
    }
}
