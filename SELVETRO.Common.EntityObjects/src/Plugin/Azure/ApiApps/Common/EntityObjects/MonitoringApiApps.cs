/*
 * Extends AzureApiApps with monitoring settings and last-run results for an API app, and adds a
 * list type whose items are serialized as monitoringApiApps elements. All members are plain
 * auto-properties with no checks or change notification.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [DataContract(Name = "MonitoringApiApps",
        Namespace = "http://schemas.example/plugin/AzureServices/ApiApps/1.0")]
    public class MonitoringApiApps : AzureApiApps
    {
        [DataMember]
        public ExpectedMonitoringState expectedState { get; set; }
        /// <summary>
        /// Since IsRequired is false, incoming data may omit these members. They then keep the
        /// defaults false, 0 and DateTime.MinValue, and issues stays null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool setToExpectedState { get; set; }
        [DataMember(IsRequired = false)]
        public int maxAutoCorrectRetry { get; set; }
        [DataMember(IsRequired = false)]
        public int currentAutoCorrectCount { get; set; }
        [DataMember(IsRequired = false)]
        public MonitorStatus lastRunState { get; set; }
        [DataMember(IsRequired = false)]
        public DateTime lastRunTime { get; set; }
        [DataMember(IsRequired = false)]
        public List<Issue> issues { get; set; }
    }

    /// <summary>
    /// Each entry is written as monitoringApiApps inside a MonitoringApiAppsCollection element in
    /// the ApiApps namespace.
    /// </summary>
    [CollectionDataContract(Name = "MonitoringApiAppsCollection",
        Namespace = "http://schemas.example/plugin/AzureServices/ApiApps/1.0",
        ItemName = "monitoringApiApps")]
    public class MonitoringApiAppsCollection : List<MonitoringApiApps>
    {
        public MonitoringApiAppsCollection() { }
    }
}
