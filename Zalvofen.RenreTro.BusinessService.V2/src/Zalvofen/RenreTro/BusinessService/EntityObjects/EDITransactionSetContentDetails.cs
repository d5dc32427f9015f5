/*
 * Carries details of one message as plain settable properties (type, ID, part count, body part
 * name, a part, context properties and part names), with no logic or checks.
 */
using Microsoft.BizTalk.Agent.Interop;
using Microsoft.BizTalk.Interop.Agent;
using Microsoft.BizTalk.Message.Interop;
using Microsoft.BizTalk.Streaming;
using Microsoft.BizTalk.B2B.PartnerManagement;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    public class EDITransactionSetContentDetails
    {
        public string messageType { get; set; }

        public string messageID { get; set; }

        /// <summary>
        /// The part count is stored as a string, so callers must parse it before using it as a
        /// number.
        /// </summary>
        public string partCount { get; set; }

        public string bodyPartName { get; set; }

        public MessagePart messagePart { get; set; }

        public MessageContextProperties messageContextProperties { get; set; }

        public MessagePartNames messagePartNames { get; set; }
    }
}
