/*
 * Holds the fields of an ESB portal tag as a data contract: shared identifiers plus application,
 * service, computer, fault and error fields. Every member is optional and is omitted when null.
 * Element names are the property names as written, so renaming a property changes the wire format.
 */
using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public class KBESBPortalTagType : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// TagId and Title have no Order, so they are serialized ahead of SourceId (Order 2), in
        /// ordinal name order: TagId, then Title, since 'a' sorts before 'i'.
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
        public string ApplicationName { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string Category { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public string Scope { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string ServiceName { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 9)]
        public string ComputerName { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 10)]
        public string FaultGenerator { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 11)]
        public string FaultSeverity { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 12)]
        public string FaultTextToken { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 13)]
        public string ErrorMessageTextToken { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 14)]
        public string ErrorType { get; set; }
    }
}
