/*
 * Exposes admin settings (holiday calendars, with a list of what uses a calendar, and the
 * Dynatrace configuration) as static methods that pass their arguments straight to AdminDb and
 * return its result unchanged.
 */
using System.Collections.Generic;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    class AdminManagement
    {
        #region BusinessHolidayCalendar
        internal static BusinessHolidayCalendarList GetBusinessHolidayCalendars()
        {
            return AdminDb.GetBusinessHolidayCalendars();
        }

        internal static bool ManageBusinessHolidayCalendar(BusinessHolidayCalendar businessHolidayCalendar, string domainName, string userName)
        {
            return AdminDb.ManageBusinessHolidayCalendar(businessHolidayCalendar, domainName, userName);
        }

        internal static bool DeleteBusinessHolidayCalendar(int calendarId)
        {
            return AdminDb.DeleteBusinessHolidayCalendar(calendarId);
        }

        /// <summary>
        /// Passes through AdminDb's list of strings for the calendar unchanged, so what an entry
        /// holds and what an empty list means are both decided by AdminDb.
        /// </summary>
        internal static List<string> IsBusinessHolidayCalendarAssociated(int calendarId)
        {
            return AdminDb.IsBusinessHolidayCalendarAssociated(calendarId);
        }
        #endregion
        internal static DynatraceConfiguration GetDynatraceConfiguration()
        {
            return AdminDb.GetDynatraceConfiguration();
        }

        /// <summary>
        /// Reports success only after AdminDb.UpdateDynatraceConfiguration returns; if that call
        /// throws, the exception propagates and no response object is built.
        /// </summary>
        internal static DynatraceConfigurationResponse UpdateDynatraceConfiguration(DynatraceConfiguration dynatraceConfiguration)
        {
            AdminDb.UpdateDynatraceConfiguration(dynatraceConfiguration);

            DynatraceConfigurationResponse dynatraceConfigurationResponse = new DynatraceConfigurationResponse { success = true };


            return dynatraceConfigurationResponse;
        }

    }
}
