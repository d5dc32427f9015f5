/*
 * Wraps one event-log tag with an article title, article content and an overwrite choice. They are
 * written in that sequence because the tag member has no Order.
 */
using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public class KBEventLogTagTypeConfiguration : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public KBEventLogTagType eventLogTagConfiguration { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string articleTitle { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string articleContent { get; set; }

        /// <summary>
        /// Emitted even when it holds its default value, because EmitDefaultValue is not set to
        /// false.
        /// </summary>
        [DataMember(Order = 3)] 
        public OverwriteOption overwriteExistingKBArticle { get; set; }
    }
}
