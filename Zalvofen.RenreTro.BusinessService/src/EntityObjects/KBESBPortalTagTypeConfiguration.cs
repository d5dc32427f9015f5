/*
 * Pairs one ESB portal tag with the title and content of an article and an overwrite choice. The
 * tag element is written first because it has no Order.
 */
using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public class KBESBPortalTagTypeConfiguration : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public KBESBPortalTagType esbTagConfiguration { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string articleTitle { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string articleContent { get; set; }

        /// <summary>
        /// Without EmitDefaultValue false, this member is written even when it holds its default
        /// value.
        /// </summary>
        [DataMember(Order = 3)] 
        public OverwriteOption overwriteExistingKBArticle { get; set; }
    }
}
