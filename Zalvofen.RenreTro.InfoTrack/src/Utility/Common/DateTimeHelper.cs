/*
 * Returns the current time, either as UTC or as local time for the regional setting that Helper
 * reads from configuration.
 */
using System;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
    internal class DateTimeHelper
    {

        /// <summary>
        /// Returns DateTime.UtcNow as is, with Kind Utc.
        /// </summary>
        internal static System.DateTime GetUTCDateTime()
        {
            return System.DateTime.UtcNow;
        }

        /// <summary>
        /// DateTime as per system regional setting.
        /// </summary>
        internal static DateTime GetSystemDateTime()
        {
            var regionalSetting = Helper.GetConfiguredSystemRegionalSetting();
            return Helper.GetSystemDateTimeByRegionalSetting(regionalSetting);
        }
    }
}
