/*
 * Serves throttling graph data and stubs out pulse monitoring for one environment setting, which
 * is stored at construction and used by every call. GetThrottlingData checks that the caller may
 * run the operation, then reads the throttling states and the throttling errors for the same
 * server, host, direction and period. It returns both in one DataPoints. The three pulse
 * monitoring members always throw NotSupportedException carrying one shared message.
 */
using System;
using System.Collections.Generic;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using ThrottlingDb = Zalvofen.RenreTro.BusinessService.Managers.B360Database.ThrottlingDb;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// The members 040's GraphDataService calls, for the environment given at construction.
    /// </summary>
    public partial class GraphDataBusinessService
    {
        /// <summary>
        /// One message shared by all three pulse monitoring members, so each of them fails with the
        /// same explanation.
        /// </summary>
        private const string PulseMonDataLayerMissing =
            "Pulse monitoring data is read through the data service library and the BAM observation model, which this build does not hold.";

        /// <summary>
        /// Environment fixed at construction; passed to the authorization check and to both
        /// throttling reads.
        /// </summary>
        private readonly BizTalkEnvironmentSetting settings;

        public GraphDataBusinessService(BizTalkEnvironmentSetting settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// Throttling states of one host on one server between the request's from and to (UTC), with the
        /// throttling errors of the same period.
        /// </summary>
        public DataPoints GetThrottlingData(GetThrottlingRequest request)
        {
            // The authorization check comes before any database read, so a refused caller never
            // reaches ThrottlingDb.
            ApiSecurityHelper.ValidateApiOperationAuthorization(settings, AnalyticsServiceOperation.GetThrottlingData);
            // Only Publishing maps to ThrottlingType.Publishing; every other direction value,
            // including any added later, is read as Delivery.
            var throttlingType = request.throttlingType == ThrottlingDirection.Publishing ? ThrottlingType.Publishing : ThrottlingType.Delivery;
            // Both reads take identical arguments, so the graph points and the error list always
            // cover the same server, host, direction and time window.
            return new DataPoints
            {
                graphPoints = ThrottlingDb.GetThrottlingDataNew(settings, request.serverName, request.hostName, throttlingType, request.from, request.to),
                throttlingErrors = ThrottlingDb.GetThrottlingErrorsNew(settings, request.serverName, request.hostName, throttlingType, request.from, request.to)
            };
        }

        public BizTalkApplication GetPulseMonDataForApplication(string biztalkApplicationName, DateTime dateTime)
        {
            // Always throws, whatever the application name or time, so callers must handle
            // NotSupportedException.
            throw new NotSupportedException(PulseMonDataLayerMissing);
        }

        public List<DateTime> GetDistinctDaysPulseMonitored()
        {
            throw new NotSupportedException(PulseMonDataLayerMissing);
        }

        public List<DateTime> GetDistinctWeeksPulseMonitored()
        {
            throw new NotSupportedException(PulseMonDataLayerMissing);
        }
    }
}
