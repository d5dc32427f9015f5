/*
 * Defines two enumerations for describing metric queries on logic apps. One names the metrics that
 * can be filtered, each tagged with a DescriptionAttribute giving its display text. The other
 * names the comparison operators available in an OData filter. Neither type holds logic, so
 * callers map the members to text or query syntax.
 */
using System;
using System.Net.Http;
using System.Web;

namespace SELVETRO.Common.Azure
{
    /// <summary>
    /// A way of representing the filterable metrics of a logic app
    /// </summary>
    public enum LogicAppsFilterMetrics
    {
        /// <summary>
        /// Each member's DescriptionAttribute text is the member name split into words, for example
        /// ActionLatency carries "Action Latency", so anything reading the descriptions through
        /// reflection gets that spaced form rather than the identifier.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Action Latency")]
        ActionLatency,
        [System.ComponentModel.DescriptionAttribute("Action Success Latency")]
        ActionSuccessLatency,
        [System.ComponentModel.DescriptionAttribute("Action Throttled Events")]
        ActionThrottledEvents,
        [System.ComponentModel.DescriptionAttribute("Actions Completed")]
        ActionsCompleted,
        [System.ComponentModel.DescriptionAttribute("Actions Failed")]
        ActionsFailed,
        [System.ComponentModel.DescriptionAttribute("Actions Skipped")]
        ActionsSkipped,
        [System.ComponentModel.DescriptionAttribute("Actions Started")]
        ActionsStarted,
        [System.ComponentModel.DescriptionAttribute("Actions Succeeded")]
        ActionsSucceeded,
        [System.ComponentModel.DescriptionAttribute("Billable Action Executions")]
        BillableActionExecutions,
        [System.ComponentModel.DescriptionAttribute("Billable Trigger Executions")]
        BillableTriggerExecutions,
        [System.ComponentModel.DescriptionAttribute("Run Failure Percentage")]
        RunFailurePercentage,
        [System.ComponentModel.DescriptionAttribute("Run Latency")]
        RunLatency,
        [System.ComponentModel.DescriptionAttribute("Run Success Latency")]
        RunSuccessLatency,
        [System.ComponentModel.DescriptionAttribute("Run Throttled Events")]
        RunThrottledEvents,
        [System.ComponentModel.DescriptionAttribute("Runs Completed")]
        RunsCompleted,
        [System.ComponentModel.DescriptionAttribute("Runs Failed")]
        RunsFailed,
        [System.ComponentModel.DescriptionAttribute("Runs Started")]
        RunsStarted,
        [System.ComponentModel.DescriptionAttribute("Runs Succeeded")]
        RunsSucceeded,
        [System.ComponentModel.DescriptionAttribute("Total Billable Executions")]
        TotalBillableExecutions,
        [System.ComponentModel.DescriptionAttribute("Trigger Fire Latency")]
        TriggerFireLatency,
        [System.ComponentModel.DescriptionAttribute("Trigger Latency")]
        TriggerLatency,
        [System.ComponentModel.DescriptionAttribute("Trigger Success Latency")]
        TriggerSuccessLatency,
        [System.ComponentModel.DescriptionAttribute("Trigger Throttled Events")]
        TriggerThrottledEvents,
        [System.ComponentModel.DescriptionAttribute("Triggers Completed")]
        TriggersCompleted,
        [System.ComponentModel.DescriptionAttribute("Triggers Failed")]
        TriggersFailed,
        [System.ComponentModel.DescriptionAttribute("Triggers Fired")]
        TriggersFired,
        [System.ComponentModel.DescriptionAttribute("Triggers Skipped")]
        TriggersSkipped,
        [System.ComponentModel.DescriptionAttribute("Triggers Started")]
        TriggersStarted,
        [System.ComponentModel.DescriptionAttribute("Triggers Succeeded")]
        TriggersSucceeded,
        /// <summary>
        /// RunsCancelled breaks the alphabetical order of the list; keeping it last keeps the
        /// values 0 to 28 of the other members as they are.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Runs Cancelled")]
        RunsCancelled
    }
    /// <summary>
    /// enum for Odata filter operators
    /// </summary>
    public enum ODataFilterOperators
    {
        /// <summary>
        /// Implicit values are Equals 0, GreaterThan 1, LesserThan 2 and NotEquals 3; unlike the
        /// metrics enum these members carry no description text, so turning an operator into filter
        /// syntax is left to the caller.
        /// </summary>
        Equals,
        GreaterThan,
        LesserThan,
        NotEquals
    }
}
