/*
 * Plain counters for the solution metrics report: totals of projects, artifacts, ports and map
 * contents, then one count per orchestration shape kind. Every member is a public long field that
 * starts at zero and carries no logic, so each increment happens in whatever code walks the
 * solution.
 */
namespace Zalvofen.BizTalkNoS.EntityObjects
{
    /// <summary>Counters of the solution metrics report: artifact totals and orchestration shapes by kind.</summary>
    public class SolutionMetrics
    {
        public long GBTotalProjects;
        public long GBTotalArtifatcs;
        public long GBTotalOrchestrations;
        public long GBTotalMaps;
        public long GBTotalSchemas;
        public long GBTotalPipelines;
        public long GBTotalShapes;
        public long GBTotalReceivetPorts;
        public long GBTotalSendPorts;
        public long GBTotalDirectPorts;
        public long GBTotalSpecifyLaterPorts;
        public long GBTotalSpecifyNowPorts;
        public long GBTotalFunctoidsMapsShape;
        public long GBTotalLinksMapsShape;

        /// <summary>
        /// From here each field counts one kind of orchestration shape, so a new shape kind needs
        /// its own field here.
        /// </summary>
        public long AtomicTransaction;
        public long Call;
        public long CallRules;
        public long Catch;
        public long Compensate;
        public long Compensation;
        public long Construct;
        public long Decision;
        public long DecisionBranch;
        public long Delay;
        public long Exec;
        public long Listen;
        public long ListenBranch;
        public long LongRunningTransaction;
        public long MessageAssignment;
        public long Parallel;
        public long ParallelBranch;
        public long Receive;
        public long Scope;
        public long Send;
        public long Suspend;
        public long Task;
        public long Terminate;
        public long Throw;
        public long TransactionAttribute;
        public long Transform;
        public long VariableAssignment;
        public long While;
    }
}
