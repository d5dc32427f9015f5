/*
 * Holds the settings of one data monitoring query as public auto-properties with no logic,
 * validation or constructor, so each value stays at its type's default (null, zero, false,
 * DateTime.MinValue or the enum's zero value) until a caller sets it.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ScheduledTask.DataMonitoring
{
    internal class DataMonitorQuery
    {
        #region Public Properties
        public string environmentId { get; set; }
        /// <summary>
        /// Nothing here checks that fromDate comes before toDate.
        /// </summary>
        public DateTime fromDate { get; set; }
        public DateTime toDate { get; set; }
        /// <summary>
        /// Each count is paired with the operator below it, but the class does not require both to
        /// be set.
        /// </summary>
        public int messageWarningCount { get; set; }
        public MinMessagesOperator messageWarningOperator { get; set; }
        public int messageErrorCount { get; set; }
        public MinMessagesOperator messageErrorOperator { get; set; }
        public DataMonitorQueryType queryType { get; set; }

        public string querySubType { get; set; }

        public CompositeFilter compositeFilter { get; set; }

        public AdvancedFilters advancedFilters { get; set; }

        public string dateRangeColumnName { get; set; }

        public bool sendDetailInNotification { get; set; }
        public bool isActionRequired { get; set; }
        public DataMonitorActionWhen actionWhen { get; set; }
        public string actionCommand { get; set; }
        public string actionCommandArguments { get; set; }
        public bool sendPayloadInNotification { get; set; }
        public bool archiveBeforeTerminate { get; set; }
        public int restrictNumberOfRetries { get; set; }

        public string commaSeperatedContextProperties { get; set; }

        public int age { get; set; }
        #endregion
    }
}
