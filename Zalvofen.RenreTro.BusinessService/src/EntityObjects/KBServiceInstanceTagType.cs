/*
 * Holds the fields of a service-instance tag as a data contract: identifiers plus service name,
 * class and status, application, host, adapter, URI and an error token. All members are optional
 * and are omitted when null. ExtensionData retains elements this contract does not define, so a
 * round trip keeps them.
 */
using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public class KBServiceInstanceTagType : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// TagId and Title have no Order, so they serialize before SourceId, in ordinal order with
        /// TagId first. Giving either one an Order would move it in the wire sequence.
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
        public string ServiceName { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string ServiceClass { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public string ServiceStatus { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string ApplicationName { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 9)]
        public string HostName { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 10)]
        public string Adapter { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 11)]
        public string URI { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 12)]
        public string ErrorTextToken { get; set; }
    }
}
