/*
 * Data contract for one reported issue, with a description, an issue type, a list of error
 * descriptions, and an optional artifact name and details; ExtensionData keeps unknown elements
 * across a round trip.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [DataContract(Name = "Issue", Namespace = "http://www.zalvofen.example/renretro/schemas/entity/alert/1.0")]
    public class Issue : IExtensibleDataObject
    {
        #region IExtensibleDataObject member

        public ExtensionDataObject ExtensionData { get; set; }

        #endregion

        [DataMember(EmitDefaultValue = false)]
        public string artifactName { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string optionalDetails { get; set; }

        /// <summary>
        /// Being required while not emitting its default, a null description makes serialisation
        /// throw rather than omitting it; monitoringErrorDescriptions behaves the same way.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string description { get; set; }

        [DataMember(IsRequired = true, Order = 3)]
        public IssueType type { get; set; }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 4)]
        public List<MonitorErrorDescription> monitoringErrorDescriptions { get; set; }
    }
}
