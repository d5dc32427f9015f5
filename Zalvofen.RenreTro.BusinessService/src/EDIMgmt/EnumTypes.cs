/*
 * Declares two status enums, for functional acknowledgements and MDN processing, and a set of
 * internal structs that only group query filter values and have no methods. Each struct field is a
 * nullable value or a string, so any filter can be left as null. Since structs are value types, a
 * default instance has every field null and can be copied field by field without sharing state.
 */
using System;

namespace Zalvofen.RenreTro.BusinessService.EDIMgmt
{
    /// <summary>
    /// 0 - 1 evaluates to -1 and 0 + 2 to 2, so Accepted is 0, the value an uninitialised field of
    /// this type holds.
    /// </summary>
    [FlagsAttribute]
    public enum FunctionalAckStatus
    {
        Accepted = 0,
        Rejected = 0 - 1,
        AckExpected = 0 + 2,
              
    }

    /// <summary>
    /// A new instance starts with all fields null, so the caller has to set each filter it wants.
    /// </summary>
    struct GetFunctionalAckStatus_Params
    {
        internal DateTime? startDate;
        internal DateTime? endDate;
        internal string receiverPartyName;
        internal string senderPartyName;
        internal int? direction;
        internal int? ackStatusCode;
        internal DateTime? interchangeDateTime;
        /// <summary>
        /// Nullable, so null stays distinct from a limit of 0.
        /// </summary>
        internal int? maxRecords;

        internal string interchangeControlNo;

        internal string agreementName;
    }

    /// <summary>
    /// Values run from 0 to 6 in steps of one rather than as separate bits; All is 0, the default
    /// of this type.
    /// </summary>
    [FlagsAttribute]
    public enum MdnProcessingStatus
    {
        All = 0,
        Processed = 0 + 1,
        Failed = 0 + 2,
        Expected = 0 + 3,
        NotExpected = 0 + 4,
        ResendAttemptsExhausted = 0 + 5,
        ResendTimeout = 0 + 6,
    }

    struct bts_GetAS2StatusRecords_Params
    {
        internal string receiverPartyName;
        internal string senderPartyName;
        internal string as2MessageID;
        internal int? as2PartyRole;
        internal int? direction;
        /// <summary>
        /// Held as a nullable int rather than as MdnProcessingStatus, so null is distinct from
        /// every status, including All (0).
        /// </summary>
        internal int? mdnProcessingStatus;
        /// <summary>
        /// A separate nullable switch, so leaving it null is distinct from setting it to false.
        /// </summary>
        internal bool? useStatusEqualsOperator;
        internal DateTime? messageStartDateTime;
        internal DateTime? messageEndDateTime;
        internal int? maxRecords;
    }

    struct bts_GetBatchStatusRecords_Params
    {
        internal string destinationPartyName;
        internal string batchName;
        internal int? batchStatus;
        internal bool? useStatusEqualsOperator;
        internal DateTime? activationStartDateTime;
        internal DateTime? activationEndDateTime;
        internal int? ediEncodingType;
        internal int? maxRecords;
    }

    
    struct bts_GetFunctionalAck_Params
    {
        internal string interchangeStatusActivityID;
        internal int? direction;
    }

    struct bts_GetInterchangeAck_Params
    {
        internal string receiverID;
        internal string receiverQ;
        internal string senderID;
        internal string senderQ;
        internal string interchangeControlNo;
        internal DateTime? interchangeDateTime;
        internal int? direction;
    }

    struct bts_GetInterchangeAggregateDetails_Params
    {
        internal DateTime? startDate;
        internal DateTime? endDate;
        internal int? ackStatusCode;
        internal bool? useStatusEqualsOperator;
        internal string receiverPartyName;
        internal string senderPartyName;
        internal int? direction;
        internal int? maxRecords;
    }

    struct bts_GetInterchangeStatusRecords_Params
    {
        internal string receiverPartyName;
        internal string senderPartyName;
        internal int? direction;
        internal int? ackStatusCode;
        internal bool? useStatusEqualsOperator;
        internal string interchangeControlNo;
        internal DateTime? startDate;
        internal DateTime? endDate;
        internal int? maxRecords;
    }

    struct bts_GetTransactionSetAggregateDetails_Params
    {
        internal DateTime? startDate;
        internal DateTime? endDate;
        internal int? ackStatusCode;
        internal bool? useStatusEqualsOperator;
        internal string receiverPartyName;
        internal string senderPartyName;
        internal int? direction;
        internal string transactionSetId;
        internal int? maxRecords;
    }

    struct bts_GetTransactionSetMessageContext_Params
    {
        internal string messageContentKey;
    }

    struct bts_GetTransactionSetStatusRecords_Params
    {
        internal DateTime? transactionSetStartDate;
        internal DateTime? transactionSetEndDate;
        internal int? ackStatusCode;
        internal bool? useStatusEqualsOperator;
        internal string senderPartyName;
        internal string receiverPartyName;
        internal int? direction;
        internal string transactionSetId;
        /// <summary>
        /// A second switch, kept apart from useStatusEqualsOperator and applying to
        /// transactionSetId, so each can be set on its own.
        /// </summary>
        internal bool? useTsIdEqualsOperator;
        internal string interchangeControlNo;
        internal string TsCorrelationId;
        internal int? maxRecords;
    }

}
