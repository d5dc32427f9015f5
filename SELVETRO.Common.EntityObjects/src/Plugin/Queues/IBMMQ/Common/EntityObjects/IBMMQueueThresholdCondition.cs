/*
 * The additional condition repeats the main condition's comparison members but has no
 * monitorStatus and no list of its own. Chains are therefore only one level deep, and a combined
 * status can only be recorded on the main condition.
 */
using System;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Queues.IBMMQ.Common.EntityObjects
{
    /// <summary>
    /// Threshold rule for a queue value (metric, operator, expected and actual value), an Issue as the
    /// other queue plug-ins' conditions are; additional conditions join it by AND/OR.
    /// </summary>
    [DataContract(Name = "IBMMQueueThresholdCondition", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/Queues/IBMMQ/1.0")]
    public class IBMMQueueThresholdCondition : Issue
    {
        [DataMember] public Guid id { get; set; }
        [DataMember] public MonitorStatus monitorStatus { get; set; }
        [DataMember] public IBMMQueueThresholdMetric metric { get; set; }
        [DataMember] public IBMMQueueThresholdOperator thresholdOperator { get; set; }
        /// <summary>
        /// expectedValue and actualValue are kept as text; how they are parsed, and what timeSuffix
        /// scales, is left to the code that evaluates the rule.
        /// </summary>
        [DataMember] public string expectedValue { get; set; }
        [DataMember] public string actualValue { get; set; }
        [DataMember] public IBMQueueTimeSuffix timeSuffix { get; set; }
        [DataMember] public IBMMQueueThresholdOperation operation { get; set; }
        [DataMember] public IBMMQueueAdditionalThresholdConditions additionalCondition { get; set; }
    }

    [DataContract(Name = "IBMMQueueAdditionalThresholdCondition", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/Queues/IBMMQ/1.0")]
    public class IBMMQueueAdditionalThresholdCondition : Issue
    {
        [DataMember] public Guid id { get; set; }
        [DataMember] public IBMMQueueThresholdMetric metric { get; set; }
        [DataMember] public IBMMQueueThresholdOperator thresholdOperator { get; set; }
        [DataMember] public string expectedValue { get; set; }
        [DataMember] public string actualValue { get; set; }
        [DataMember] public IBMQueueTimeSuffix timeSuffix { get; set; }
        [DataMember] public IBMMQueueThresholdOperation operation { get; set; }
    }
}
