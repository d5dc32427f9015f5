/*
 * Wraps one throttling tag with an article title, article content and an overwrite choice. Every
 * member except the overwrite choice is omitted when null.
 */
using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public class KBThrottlingTagConfiguration : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public KBThrottlingTagType kbThrottlingTagConfiguration { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string articleTitle { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string articleContent { get; set; }

        /// <summary>
        /// EmitDefaultValue is not false here, so this member is written even at its default value.
        /// </summary>
        [DataMember(Order = 3)] 
        public OverwriteOption overwriteExistingKBArticle { get; set; }
    }
}
