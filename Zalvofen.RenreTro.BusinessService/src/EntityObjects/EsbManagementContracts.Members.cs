/*
 * Contributes the data members of the ESB resubmit, download and audit contracts to partial
 * classes. The serializer merges every part of a partial class into one data contract, so these
 * properties are written alongside any members BaseRequest or BaseResponse supply. Each property
 * is a plain auto-property with no checks.
 */
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    // Members of the ESB exception portal contracts that ESB.ESBManagement reads and fills
    // (the other halves are in EsbManagementContracts.cs).

    public partial class ResubmitSingleMessageRequest
    {
        /// <summary>
        /// Optional: left out of the XML when null, and read back as null when the element is
        /// absent.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string faultId { get; set; }

        /// <summary>
        /// IsRequired combined with EmitDefaultValue=false has two effects: a request without a
        /// messageId element fails to deserialize, and serializing a request whose messageId is
        /// null throws rather than omitting it.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string messageId { get; set; }

        /// <summary>Edited message content; when empty the stored MessageData is resubmitted.</summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string messageData { get; set; }

        /// <summary>When empty the message's RoutingUrl is used.</summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string resubmitUrl { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string actionType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string comments { get; set; }
    }

    public partial class ResubmitSingleMessageResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string resubmitCode { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string resubmitMessage { get; set; }
    }

    public partial class DownloadESBMessageResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string downloadLink { get; set; }
    }

    public partial class DownloadESBMessagesInFaultRequest
    {
        /// <summary>
        /// Same required rule as messageId: faultIds must be present on read and non-null on write,
        /// though an empty list still serializes.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public StringList faultIds { get; set; }
    }

    public partial class DownloadESBMessagesInFaultResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string downloadLink { get; set; }
    }

    public partial class GetESBAuditDataResponse
    {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ESBAuditLogList esbAuditLogs { get; set; }
    }
}
