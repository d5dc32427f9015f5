/*
 * Groups the four kinds of knowledge-base article configuration lists into one data contract. Each
 * list is optional, and a null list is left out of the message entirely.
 */
using System.Runtime.Serialization;
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/environmentMgmt/1.0")]
    public class KBArticleConfigurationList : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// With no Order, this member is written before the three lists numbered 1 to 3.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public KBServiceInstanceConfigurationList kbServiceTagConfigurations { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public KBEventLogTagConfigurationList kbEventLogConfigurations { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public KBESBTagConfigurationList kbESBTagConfigurations { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public KBThrottlingTagConfigurationList kbThrottlingTagConfigurations { get; set; }
    }
}
