// Members of data contracts that the analytics service (031) reads.
// The contracts themselves stand in CommonEntityContracts.cs and AnalyticsContracts.cs; these are their other partial halves.
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    public partial class Parameter
    {
        /// <summary>
        /// Reference-typed members marked EmitDefaultValue = false are left out of the serialized
        /// message when null, so a reader sees no element at all rather than an empty one.
        /// </summary>
        [DataMember(EmitDefaultValue = false)] public string serviceObject { get; set; }
        [DataMember(EmitDefaultValue = false)] public string reportData { get; set; }
        [DataMember(EmitDefaultValue = false)] public string reportError { get; set; }
        [DataMember(EmitDefaultValue = false)] public string messageBoxServer { get; set; }
        [DataMember(EmitDefaultValue = false)] public string queryId { get; set; }
        /// <summary>
        /// Unlike the string members, scheduleType is always written, so a value of 0 still appears
        /// in the message.
        /// </summary>
        [DataMember] public long scheduleType { get; set; }
        [DataMember(EmitDefaultValue = false)] public string dateFrom { get; set; }
        [DataMember(EmitDefaultValue = false)] public string dateTo { get; set; }
    }

    public partial class ThrottlingSettings { [DataMember(EmitDefaultValue = false)] public RateSettings rateSettings { get; set; } }

    [DataContract(Name = "RateSettings", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/analytics/1.0")]
    public class RateSettings : object, IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Always serialized, even at 0; it is a whole number, and nothing here checks its range.
        /// </summary>
        [DataMember] public int rateOverrideFactorInPercentage { get; set; }
    }
}
