/*
 * Exposes global settings as static members that each call DatabaseHelper on every access. Nothing
 * is cached, so two reads of one property query the database twice and may differ if it changed in
 * between.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;

namespace Zalvofen.RenreTro.InfoTrack.Utility.Common
{
    /// <summary>
    /// The global-property settings, read from the
    /// product database through DatabaseHelper on each access.
    /// </summary>
    internal static class SettingsHelper
    {
        internal static SMTPSetting SmtpSetting
        {
            get { return DatabaseHelper.GetSmtpSettings(); }
        }

        internal static HPOMSetting HPOMSetting
        {
            get { return DatabaseHelper.GetHPOMSetting(); }
        }

        internal static GatewaySetting GatewaySetting
        {
            get { return DatabaseHelper.GetGatewaySetting(); }
        }

        internal static EventLogMonitoringFilter EventLogMonitoringFilter(string environmentId)
        {
            return DatabaseHelper.GetEventLogMonitoringFilter(environmentId);
        }
    }
}
