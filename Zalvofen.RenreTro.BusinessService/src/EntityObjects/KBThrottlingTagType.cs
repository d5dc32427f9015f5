/*
 * Holds the fields of a throttling tag as a data contract: the shared identifiers plus host and
 * computer name. Every member is optional and is omitted when null.
 */
using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public class KBThrottlingTagType : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// With no Order, TagId and Title are written first, TagId ahead of Title in ordinal order.
        /// SourceId through ComputerName follow by their Order values, 2 to 6.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string TagId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Title { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string SourceId { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string ArticleId { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string EnvironmentId { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string HostName { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string ComputerName { get; set; }
    }
}
