/*
 * Extends the serializable SQL job record with monitoring settings: the state and last-run outcome
 * the job should have, whether a state mismatch may be corrected automatically, retry limits and
 * counters, and the latest monitoring status for state and for outcome. It inherits change
 * notification from SqlJob and raises it through the base helper.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.SqlJobs.Common.EntityObjects
{
    [DataContract(Name="MonitoringSqlJob", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/SqlJob")]
    public class MonitoringSqlJob : SqlJob
    {
        private ExpectedSqlJobState expectedStateField;
        /// <summary>
        /// None of the added members sets Order, so the serializer writes them after the base
        /// members in alphabetical order, from currentAutoCorrectCount through setToExpectedState.
        /// </summary>
        [DataMember]
        public ExpectedSqlJobState expectedState
        {
            get { return expectedStateField; }
            set
            {
                if ((expectedStateField.Equals((ExpectedSqlJobState)value) != true))
                {
                    expectedStateField = value;
                    this.RaisePropertyChanged("expectedState");
                }
            }
        }

        /// <summary>
        /// When true, Helper.ExecuteSqlJobsOperation enables or disables the server job to match
        /// expectedState; when false, that method leaves a mismatch as it is.
        /// </summary>
        [DataMember(IsRequired= false)]
        public bool setToExpectedState { get; set; }


        [DataMember(IsRequired = false)]
        public int maxAutoCorrectRetry { get; set; }

        [DataMember(IsRequired = false)]
        public int currentAutoCorrectCount { get; set; }

        private ExpectedSqlJobLastRunOutcome expectedOutcomeField;
        [DataMember(IsRequired = false)]
        public ExpectedSqlJobLastRunOutcome expectedOutcome
        {
            get { return expectedOutcomeField; }
            set
            {
                if ((expectedOutcomeField.Equals((ExpectedSqlJobLastRunOutcome)value) != true))
                {
                    expectedOutcomeField = value;
                    this.RaisePropertyChanged("expectedOutcome");
                }
            }
        }

        private CurrentMonitoringStatus currentStateMonStatusField;
        [DataMember(IsRequired = false)]
        public CurrentMonitoringStatus currentStateMonStatus
        {
            get { return currentStateMonStatusField; }
            // Unlike the other setters, this one raises PropertyChanged on every assignment, even
            // when the value is the same; currentOutcomeMonStatus behaves the same way.
            set
            {
                currentStateMonStatusField = value;
                this.RaisePropertyChanged("currentStateMonStatus");
            }
        }

        private CurrentMonitoringStatus currentOutcomeMonStatusField;
        [DataMember(IsRequired = false)]
        public CurrentMonitoringStatus currentOutcomeMonStatus
        {
            get { return currentOutcomeMonStatusField; }
            set
            {
                currentOutcomeMonStatusField = value;
                this.RaisePropertyChanged("currentOutcomeMonStatus");
            }
        }
    }
}
