/*
 * Runs the schedule check as an activity. Each Execute loads the valid schedules from the
 * scheduler database and passes them to a new ScheduleDispatcher, whose ReValidate dispatches due
 * schedules and stores their next run. Initialize and Dispose only write log lines.
 */
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.InfoTrack.Utility.Common;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using Newtonsoft.Json;
using PostSharp.Aspects.Dependencies;
using System.Collections.Generic;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using System.Threading.Tasks;

using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask
{
    internal class ScheduledTaskActivityImpl : IActivityImpl
    {
        #region Variables

        private const string className = "ScheduledTaskActivityImpl";

        #endregion

        #region Event Handler

        public void Initialize()
        {
            LogInfo("Initialize", "Scheduled Task Activity");
        }

        public void Execute()
        {
            LogInfo("Execute", "Scheduled Task Dispatcher : Revalidate all schedules and tasks");
            
            List<ScheduleData> scheduleData = B360Database.SchedulerDb.GetValidScheduleData();

            // A fresh dispatcher per Execute means each pass works only on the list loaded just
            // above, and nothing is kept between passes.
            ScheduleDispatcher scheduleDispatcher = new ScheduleDispatcher(scheduleData);

            scheduleDispatcher.ReValidate();
        }

        #endregion

        #region Private Methods

        public void Dispose()
        {
            LogInfo("Dispose", "Scheduled Task Activity");
        }

        private static void LogInfo(string methodName, string message)
        {
            // Each message is prefixed with the class and method, e.g.
            // "ScheduledTaskActivityImpl:Execute. " followed by the text.
            Logger.Info(InfotrackServiceType.ScheduledTaskActivity, string.Format("{0}:{1}. {2}", className, methodName, message));
        }


        #endregion

    }
}
