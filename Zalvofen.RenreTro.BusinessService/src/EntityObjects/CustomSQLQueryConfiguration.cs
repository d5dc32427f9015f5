/*
 * Holds the settings for one custom SQL query as a WCF data contract: target instance, database,
 * query text, a global flag, optional credentials and an overwrite choice. ExtensionData keeps any
 * elements this contract does not declare, so they survive a deserialize-then-serialize round
 * trip.
 */
using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public class CustomSQLQueryConfiguration : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// id, name and sqlInstance have no Order, so they are written first in ordinal name order
        /// (id, name, sqlInstance), ahead of database at Order 3. Because each is required and has
        /// EmitDefaultValue false, a null value here makes serialization throw.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string id { get; set; }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string sqlInstance { get; set; }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public string database { get; set; }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 4)]
        public string sqlQuery { get; set; }

        /// <summary>
        /// EmitDefaultValue is left true, so false is still written and this required element is
        /// always present.
        /// </summary>
        [DataMember(IsRequired = true, Order = 5)]
        public bool isGlobal { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string authenticationMode { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public string userName { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string password { get; set; }

        [DataMember(Order = 9)]
        public OverwriteOption overwriteExistingCustomSQLQuery { get; set; }
    }
}
