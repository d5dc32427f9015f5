/*
 * Describes the issues found for a named monitor in a monitor group. IssueDetail carries the two
 * names and a list of Issue entries. Each Issue has a type, description, artifact name, optional
 * details and configured id. Members are written under camel-case contract names, and most are
 * omitted when they hold their default value.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace SELVETRO.Common.EntityObjects.Plugin
{
    [DataContract(Name = "IssueDetail", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public class IssueDetail
    {
        [DataMember(Name = "monitorGroupName", EmitDefaultValue = false, IsRequired = false)]
        public string MonitorGroupName { get; set; }
        [DataMember(Name = "monitorName", EmitDefaultValue = false, IsRequired = false)]
        public string MonitorName { get; set; }
        [DataMember(Name = "issues", EmitDefaultValue = false, IsRequired = false)]
        public List<Issue> Issues { get; set; }
    }

    /// <summary>
    /// MonitoringErrorDescription has no DataContract attribute; it is a key, value and count
    /// triple, and Count starts at 0.
    /// </summary>
    public class MonitoringErrorDescription
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public int Count { get; set; }
    }

    [DataContract(Name = "Issue", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public class Issue
    {
        /// <summary>
        /// EmitDefaultValue is true, so the type is always written, even when it holds 0. The
        /// default value 0 is Warning, not Normal, so a new Issue reads as a Warning until its type
        /// is set.
        /// </summary>
        [DataMember(Name = "issueType", EmitDefaultValue = true, IsRequired = false)]
        public IssueType IssueType { get; set; }

        [DataMember(Name = "issueDescription", EmitDefaultValue = false, IsRequired = false)]
        public string IssueDescription { get; set; }

        [DataMember(Name = "artifactName", EmitDefaultValue = false, IsRequired = false)]
        public string ArtifactName { get; set; }

        [DataMember(Name = "optionalDetails", EmitDefaultValue = false, IsRequired = false)]
        public string OptionalDetails { get; set; }
        /// <summary>
        /// This property has no DataMember attribute inside a DataContract class, so the data
        /// contract serializer neither writes nor reads it.
        /// </summary>
        public List<MonitoringErrorDescription> MonitoringDescriptions { get; set; }

        /// <summary>
        /// No Name is given, so the contract uses the property name ArtifactConfiguredId exactly as
        /// written.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string ArtifactConfiguredId { get; set; }
    }
}
