/*
 * Reads send ports, receive ports and orchestrations for the BizTalk environment given at
 * construction. Each getter builds a new BizTalkGroupSettings from the stored setting and returns
 * that object's matching collection.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Main.V2
{
    public class BizTalkGroupBusinessSrevice
    {
        /// <summary>
        /// Stored as given, with no null check, and handed to every BizTalkGroupSettings these
        /// getters create.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;
        public BizTalkGroupBusinessSrevice(BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
        }

        public SendPortCollection GetSendPorts()
        {
            BizTalkGroupSettings groupSettings = new BizTalkGroupSettings(setting);            
            return groupSettings.GetSendPorts();
        }

        public ReceivePortCollection GetReceivePorts()
        {
            BizTalkGroupSettings groupSettings = new BizTalkGroupSettings(setting);
            return groupSettings.GetReceivePorts();
        }

        public OrchestrationCollection GetOrchestrations()
        {
            BizTalkGroupSettings groupSettings = new BizTalkGroupSettings(setting);
            return groupSettings.GetOrchestrations();
        }
    }
}
