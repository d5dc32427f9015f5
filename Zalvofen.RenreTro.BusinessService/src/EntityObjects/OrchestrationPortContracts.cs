// Data contracts of the business service (orchestration ports and schema properties).

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class InboundOrchestrationPort : IExtensibleDataObject
    {
        /// <summary>
        /// With EmitDefaultValue = false a null name is left out of the XML, not written as nil. A
        /// reader that finds no element leaves the property null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PortType portType { get; set; }

        /// <summary>
        /// Links the orchestration port to a ReceivePort object. It is omitted when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ReceivePort receivePort { get; set; }

        /// <summary>
        /// Keeps unrecognised incoming elements so they are written back unchanged when this object
        /// is serialized again.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    /// <summary>
    /// Each item is written as an inboundOrchestrationPort element. The class adds no members
    /// beyond List&lt;T&gt;.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "inboundOrchestrationPort")]
    public class InboundOrchestrationPortCollection : List<InboundOrchestrationPort>
    {
    }

    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "outboundOrchestrationPort")]
    public class OutboundOrchestrationPortCollection : List<OutboundOrchestrationPort>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0")]
    public partial class SchemaProperty : IExtensibleDataObject
    {
        /// <summary>
        /// Because EmitDefaultValue is false on a bool, a false isTracked is omitted from the XML.
        /// The reader then keeps its default of false, so both sides still agree, but only a true
        /// value ever appears in the payload.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool isTracked { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string name { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "schemaProperty")]
    public class SchemaPropertyCollection : List<SchemaProperty>
    {
    }

    /// <summary>
    /// Unlike SchemaPropertyCollection, this holds bare strings without an isTracked flag. Each
    /// string is written as a trackedProperty element.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/application/1.0", ItemName = "trackedProperty")]
    public class TrackedPropertyCollection : List<string>
    {
    }
}
