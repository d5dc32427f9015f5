/*
 * Exposes admin operations for business holiday calendars and the Dynatrace configuration as
 * static pass-throughs to B360Database.AdminDb, which does the storage work. Each method forwards
 * its arguments unchanged and returns the database layer's result, except the Dynatrace update,
 * which wraps the call in a response object. The class holds no state, so the methods can be
 * called in any order.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Main.Rest;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.Registry;
using Zalvofen.RenreTro.BusinessService.Utility;
using System.Collections.Generic;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
namespace Zalvofen.RenreTro.BusinessService.Admin
{
    class AdminManagement
    {
        internal static BusinessHolidayCalendarList GetBusinessHolidayCalendars()
        {
            return B360Database.AdminDb.GetBusinessHolidayCalendars();
        }
        internal static bool ManageBusinessHolidayCalendar(BusinessHolidayCalendar businessHolidayCalendar, string domainName, string userName)
        {
            return B360Database.AdminDb.ManageBusinessHolidayCalendar(businessHolidayCalendar, domainName, userName);
        }
        internal static bool DeleteBusinessHolidayCalendar(int calendarId)
        {
            return B360Database.AdminDb.DeleteBusinessHolidayCalendar(calendarId);
        }
        /// <summary>
        /// The list of strings comes straight from the database layer; this method does not
        /// interpret or filter it.
        /// </summary>
        internal static List<string> IsBusinessHolidayCalendarAssociated(int calendarId)
        {
            return B360Database.AdminDb.IsBusinessHolidayCalendarAssociated(calendarId);
        }
        internal static DynatraceConfiguration GetDynatraceConfiguration()
        {
            return B360Database.AdminDb.GetDynatraceConfiguration();
        }
        /// <summary>
        /// success is set only after UpdateDynatraceConfiguration returns, so it is true whenever
        /// this method returns normally; if the update throws, the exception propagates and no
        /// response is built.
        /// </summary>
        internal static DynatraceConfigurationResponse UpdateDynatraceConfiguration(DynatraceConfiguration dynatraceConfiguration)
        {
            var response = new DynatraceConfigurationResponse();
            B360Database.AdminDb.UpdateDynatraceConfiguration(dynatraceConfiguration);
            response.success = true;
            return response;
        }
    }
}
