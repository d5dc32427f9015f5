/*
 * Wraps one service-instance tag with an article title, article content and an overwrite choice.
 * The tag member has no Order, so it is written before the three numbered members.
 */
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public class KBServiceInstanceTagConfiguration : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public KBServiceInstanceTagType serviceInstanceTagConfiguration { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string articleTitle { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string articleContent { get; set; }

        /// <summary>
        /// Because EmitDefaultValue is left true, this element appears even at its default value.
        /// </summary>
        [DataMember(Order = 3)] 
        public OverwriteOption overwriteExistingKBArticle { get; set; }
    }
}
