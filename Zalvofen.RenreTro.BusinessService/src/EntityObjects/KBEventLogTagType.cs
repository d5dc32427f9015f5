/*
 * Holds the fields of an event-log tag as a data contract: identifiers plus computer, source,
 * category, user, log name, log type and a message token. All members are optional and are dropped
 * from the output when null. It shares TagId through EnvironmentId with the other tag types and
 * adds its event-log fields from Order 5 onward.
 */
using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public class KBEventLogTagType : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Members without an Order come before the numbered ones, so TagId and Title are written
        /// first, in that ordinal order.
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
        public string ComputerName { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string Source { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public string Category { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string LogUser { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 9)]
        public string LogName { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 10)]
        public string LogType { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 11)]
        public string MessageTextToken { get; set; }
    }
}
