using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Xml.Schema;

namespace SELVETRO.Plugin.Common
{
    /// <summary>
    /// Groups the issues that a single monitor found, identified by its group name and monitor
    /// name.
    /// </summary>
    [DataContract(Name = "IssueDetail", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public class IssueDetail
    {
        [DataMember]
        public String MonitorGroupName
        { get; set; }

        [DataMember]
        public String MonitorName
        { get; set; }

        /// <summary>
        /// This list has no initializer, so it is null until a caller assigns it. Readers must
        /// handle both a null list and an empty one.
        /// </summary>
        [DataMember]
        public List<Issue> Issues
        { get; set; }
    }

    [DataContract(Name = "Issue", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public class Issue
    {
        [DataMember]
        public IssueType IssueType
        { get; set; }

        [DataMember]
        public String IssueDescription
        { get; set; }
        
        [DataMember]
        public String ArtifactName
        { get; set; }

        [DataMember]
        public String OptionalDetails
        { get; set; }
    }

    [DataContract(Name = "IssueType", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum IssueType
    {
        /// <summary>
        /// Warning is declared first, so it is the default value of a new Issue.
        /// </summary>
        [EnumMember]
        Warning,
        [EnumMember]
        Error
    }

    /// <summary>
    /// Every member carries EnumMember, so the data contract serializer writes each status by its
    /// name. Reordering or inserting members still shifts the implicit integer values, starting
    /// from Healthy at 0.
    /// </summary>
    [DataContract(Name = "MonitorStatus", Namespace = "http://www.vendor.example/renretro/schemas/plugin")]
    public enum MonitorStatus
    {
        /// <summary>
        /// Plugin has been get Healthy
        /// </summary>
        [EnumMember]
        Healthy,
        /// <summary>
        /// Plugin has been get Critical
        /// </summary>
        [EnumMember]
        Critical,
        /// <summary>
        /// Plugin has been get Warning
        /// </summary>
        [EnumMember]
        Warning,
        /// <summary>
        /// Plugin has been get Unknown
        /// </summary>
        [EnumMember]
        Unknown,
        /// <summary>
        /// Plugin has been get Not Configured
        /// </summary>
        [EnumMember]
        NotConfigured,
        /// <summary>
        /// Plugin has been get MonitorError
        /// </summary>
        [EnumMember]
        MonitorError

    }
}
