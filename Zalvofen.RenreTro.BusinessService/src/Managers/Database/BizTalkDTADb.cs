using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.EDIMgmt;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    /// <summary>
    /// Reads tracked EDI content and size figures from the BizTalk tracking database: part 033's V2 BizTalkDTADb
    /// (compiled into this assembly), with the AS2 MDN lookup that 032's EDIQueryExecution calls.
    /// </summary>
    internal class BizTalkDTADb : V2.Managers.Database.BizTalkDTADb
    {
        public BizTalkDTADb(BizTalkEnvironmentSetting setting) : base(setting)
        {
        }

        /// <summary>
        /// An AS2 MDN message is read from the same content store by its content key.
        /// </summary>
        internal EDITransactionSetContentDetails GetAS2MDNMessageDetails(string messageContentKey)
        {
            return GetTransactionSetContentDetails(new bts_GetTransactionSetMessageContext_Params { messageContentKey = messageContentKey });
        }
    }
}
