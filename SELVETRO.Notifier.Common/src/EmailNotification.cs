/*
 * Data classes describing an email notification: a header with a timestamp and look-and-feel
 * settings, footer flags, alarm settings, environment details, monitoring data, and process and
 * data monitoring results. They hold values only and have no behaviour, so any validation or
 * conversion happens in the code that fills or reads them. Most values, including timestamps,
 * dates and the Is-prefixed settings, are strings, so nothing is parsed in these types.
 */
using System.Collections.Generic;

namespace SELVETRO.Notifier.Common
{
    public class EmailNotification
    {
        public HeaderDetail HeaderDetail { get; set; }
        public FooterDetail FooterDetail { get; set; }
        public AlarmDetail AlarmDetail { get; set; }
        public EnvironmentDetail EnvironmentDetail { get; set; }
        public List<MonitoringData> ArrayOfMonitoringData { get; set; }
        public ProcessMonitoringResults ProcessMonitoringResults { get; set; }
        public DataMonitoringResults DataMonitoringResults { get; set; }
    }

    public class HeaderDetail
    {
        public string CurrentDateTime { get; set; }
        public EmailFormat EmailFormat { get; set; }
    }

    /// <summary>
    /// Sender details, subject prefix, logo and footer texts and the settings named for colors are
    /// all plain strings passed through unchanged.
    /// </summary>
    public class EmailFormat
    {
        /// <summary>
        /// An ordinary public property, because this class does not implement
        /// IExtensibleDataObject, unlike ProcessMonitorResult.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        public string fromDisplayName { get; set; }
        public string fromEmailAddress { get; set; }
        public string subjectPrefix { get; set; }
        public string logoText { get; set; }
        public string footerLine1 { get; set; }
        public string footerLine2 { get; set; }
        public string logoBackgroundColor { get; set; }
        public string logoFontColor { get; set; }
        public string bodyBackgroundColor { get; set; }
        public string bodyFontColor { get; set; }
        public string overallBodyBG { get; set; }
        public string tableHeaderBG { get; set; }
        public string tableHeaderFontColor { get; set; }
        public string sectionHeaderFontColor { get; set; }
        public string footerBackgroundColor { get; set; }
        public string footerFontColor { get; set; }
        public string colorTheme { get; set; }
    }

    public class FooterDetail
    {
        public string TestMode { get; set; }
        public string SendOnError { get; set; }
    }

    /// <summary>
    /// The two counts are ints and the other settings are strings. Nothing here ties them together
    /// or checks their ranges.
    /// </summary>
    public class AlarmDetail
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string IsAlertASAP { get; set; }
        public string IsAlertProcessMonitoring { get; set; }
        public string IsRegularAlarmTiming { get; set; }
        public int ContinuousErrorMaxCount { get; set; }
        public int AlertASAPErrorDetectionCount { get; set; }
        public string IsAlertOnCorrection { get; set; }
        public string IsAlertProcessMonitoringOnSuccess { get; set; }
        public string IsNotificationRequiredType { get; set; }
    }

    public class EnvironmentDetail
    {
        public string Name { get; set; }
        public string ManagementInstance { get; set; }
        public string ManagementDB { get; set; }
        public string ColorCode { get; set; }
    }

    /// <summary>
    /// Implements IExtensibleDataObject explicitly, so DataContractSerializer can keep members it
    /// does not recognise when reading and write them back. The ExtensionData property can be
    /// reached only through the interface.
    /// </summary>
    public class ProcessMonitorResult : System.Runtime.Serialization.IExtensibleDataObject
    {
        System.Runtime.Serialization.ExtensionDataObject System.Runtime.Serialization.IExtensibleDataObject.ExtensionData { get; set; }
        public int id { get; set; }
        public int scheduleActivityId { get; set; }
        public int portId { get; set; }
        public int scheduleId { get; set; }
        public string monitorResult { get; set; }
        public string scheduleName { get; set; }
        /// <summary>
        /// fromDate and toDate are kept as the strings received and are neither parsed nor compared
        /// here.
        /// </summary>
        public string fromDate { get; set; }
        public string toDate { get; set; }
        public string condition { get; set; }
        public int expectedCount { get; set; }
        public int actualCount { get; set; }
        public string portName { get; set; }
        public string portUrl { get; set; }
        public string portType { get; set; }
        public string monitorStatus { get; set; }
        public string exception { get; set; }
    }

    /// <summary>
    /// Pairs a query type string with the list of results; ProcessMonitoringResults wraps one of
    /// these.
    /// </summary>
    public class ProcessMonitoringExecution
    {
        public string QueryType { get; set; }
        public List<ProcessMonitorResult> MonitorGroupReport { get; set; }
    }

    public class ProcessMonitoringResults
    {
        public ProcessMonitoringExecution ProcessMonitoringExecution { get; set; }
    }

    public class DataMonitoringResults
    {
        public DataMonitoringExecution DataMonitoringExecution { get; set; }
    }

    /// <summary>
    /// Here ExtensionData is a plain string, not an ExtensionDataObject, and the operator and value
    /// are also text.
    /// </summary>
    public class FilterDescriptor
    {
        public string ExtensionData { get; set; }
        public string Member { get; set; }
        public string MemberType { get; set; }
        public string FilterOperator { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// Holds a list of FilterDescriptor under a property named the same as that type.
    /// </summary>
    public class FilterDescriptorCollection
    {
        public List<FilterDescriptor> FilterDescriptor { get; set; }
    }
}
