// Data contract part of the business service's BizTalkGroupSettings (written from its callers).
// BizTalkGroup.groupSettings carries it; its query methods (GetSendPorts, GetBizTalkHosts, ...) are not part of the contract.

using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BizTalkGroupSettings : IExtensibleDataObject
    {
        private readonly BizTalkEnvironmentSetting setting;

        public BizTalkGroupSettings(BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
        }

        public ExtensionDataObject ExtensionData { get; set; }

        internal static BizTalkGroupSettings GetGroupSettings(BizTalkEnvironmentSetting setting)
        {
            return new BizTalkGroupSettings(setting);
        }
    }
}
