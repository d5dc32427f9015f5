/*
 * Turns filter collections into typed stored-procedure parameter objects and runs EDI status and
 * report queries against two database wrappers built from one environment setting. Each
 * filter-based Get method first sets its parameter object's fields to null and copies maxMatches.
 * It then walks the CompositeFilter's descriptors, matching each descriptor's member against alias
 * strings and copying or converting its value. Display texts for direction, status, encoding and
 * ack codes become enum integers through the private converter helpers. The internal detail
 * methods take raw strings instead of a filter. Every query except transaction-set content goes to
 * the BAM primary import wrapper; content goes to the DTA wrapper.
 */
using System;
using System.Text;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using log4net;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.Managers.Database;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Holds no state besides the two database wrappers, and nothing is cached between calls in
    /// this class.
    /// </summary>
    public class EDIQueryExecution
    {
        /// <summary>
        /// Target of every filter-based query and of the interchange and functional ack detail
        /// lookups; its connection string is also what EDIConfigureCheck inspects.
        /// </summary>
        private readonly BAMPrimaryImportDb bamPrimaryImportDb;
        /// <summary>
        /// Used only by GetTransactionSetContentDetails.
        /// </summary>
        private readonly BizTalkDTADb bizTalkDTADb;

        /// <summary>
        /// Both wrappers are built from the same setting, so one environment setting selects the
        /// databases for every query in this class.
        /// </summary>
        public EDIQueryExecution(BizTalkEnvironmentSetting setting)
        {
            bamPrimaryImportDb = new BAMPrimaryImportDb(setting);
            bizTalkDTADb = new BizTalkDTADb(setting);
        }

        /// <summary>
        /// Returns true only when the BAM connection string is null, and false otherwise; the DTA
        /// wrapper is not examined.
        /// </summary>
        public bool EDIConfigureCheck()
        {
            // Check Database connection availability
            if (bamPrimaryImportDb.BAMConnectionString == null)
            {
                return true;
            }

            return false;
        }
 
        /// <summary>
        /// FetchEDIBatchStatusRecords stored procedure implementstion to get the Batch status details
        /// </summary>
        /// <param name="filter"> Class containting arguments collection</param>
        /// <param name="maxMatches">Maximum record count</param>
        /// <returns></returns>
        public EDIBatchStatusList GetBatchStatusRecords(CompositeFilter filter, int? maxMatches)
        {
            // Null is also what the loop stores for an All selection, so any field that no
            // descriptor sets reaches the procedure with that same unfiltered value.
            var prms = new bts_GetBatchStatusRecords_Params();

            // Copy sp parameters to class object ( to get strongly typed param obj )
            // Initialize if param is required
            prms.destinationPartyName = null;
            prms.batchName = null;
            prms.batchStatus = null;
            prms.useStatusEqualsOperator = null;
            prms.activationStartDateTime = null;
            prms.activationEndDateTime = null;
            prms.ediEncodingType = null;

            // maxMatches is passed through unchanged, null included; no bounds are applied here.
            prms.maxRecords = maxMatches;

            // Copy parameters from filter dictionary to Stored procedure request parameter ( by alias )
            foreach (FilterDescriptor fd in filter.filterDescriptorCollection)
            {
                // Each descriptor is tested against every alias with independent ifs. If the same
                // member appears twice, the later descriptor overwrites the earlier one. Members
                // matching no alias are silently ignored.
                if (fd.member == EDIBatchStatusPropertyAlias.DestinationParty) prms.destinationPartyName = fd.value;
                if (fd.member == EDIBatchStatusPropertyAlias.BatchName) prms.batchName = fd.value;
                if (fd.member == EDIBatchStatusPropertyAlias.BatchStatus)
                {
                    // All clears the status filter. Any other value must equal one of the four
                    // batch status constants, or the converter throws before the database is
                    // called.
                    if (fd.value == EDIBatchStatusConstants.All)
                        prms.batchStatus = null;
                    else
                    {
                        prms.batchStatus = Convert.ToInt32(ConvertEDIBatchStatusConstantToEnum(fd.value));
                        // Only Notequal touches the flag, and only to set it false; for any other
                        // operator it stays null. Example: Batch Status Notequal Active stores the
                        // Active enum value with the flag false. A later All descriptor clears
                        // batchStatus but leaves the flag false.
                        if (fd.filterOperator == FilterOperator.Notequal)
                            prms.useStatusEqualsOperator = false;
                    }
                }
                if (fd.member == EDIBatchStatusPropertyAlias.ActivationDateTime)
                {
                    // MoreThan fills the lower bound and LessThan the upper bound. Any other
                    // operator leaves both untouched, so a closed range needs two descriptors.
                    if (fd.filterOperator == FilterOperator.MoreThan)
                        prms.activationStartDateTime = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                    if (fd.filterOperator == FilterOperator.LessThan)
                        prms.activationEndDateTime = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                }
                if(fd.member == EDIBatchStatusPropertyAlias.EDIEncodingType)
                {
                    // X12 and EDIFACT are the only accepted values besides All; anything else
                    // throws.
                    if (fd.value == EDIEncodingTypeConstants.All)
                        prms.ediEncodingType = null;
                    else
                        prms.ediEncodingType = Convert.ToInt32(ConvertEDIEncodingTypeConstantToEnum(fd.value));
                }
            }

            return bamPrimaryImportDb.GetBatchStatusRecords(prms);
        }

        /// <summary>
        /// FetchEDIAS2StatusRecords stored procedure implementstion to get the EDI AS2 status details
        /// </summary>
        /// <param name="filter"> Class containting arguments collection</param>
        /// <param name="maxMatches">Maximum record count</param>
        /// <returns></returns>
        public EDIAS2StatusList GetAS2StatusRecords(CompositeFilter filter, int? maxMatches)
        {
            // Same reset-then-fill pattern as the batch query, covering parties, AS2 message ID,
            // direction, MDN status and message date.
            var prms = new bts_GetAS2StatusRecords_Params();

            // Copy sp parameters to class object ( to get strongly typed param obj )
            // Initialize if param is required
            prms.receiverPartyName = null;
            prms.senderPartyName = null;
            prms.direction = null;
            prms.as2MessageID = null;
            prms.as2PartyRole = null;
            prms.mdnProcessingStatus = null;
            prms.useStatusEqualsOperator = null;
            prms.messageStartDateTime = null;
            prms.messageEndDateTime = null;

            prms.maxRecords = maxMatches;

            // Build filter condition/arguments
            foreach (FilterDescriptor fd in filter.filterDescriptorCollection)
            {
                // Party names and the AS2 message ID are copied as strings with no conversion.
                if (fd.member == EDIAS2MDNStatusPropertyAlias.ReceiverParty) prms.receiverPartyName = fd.value;
                if (fd.member == EDIAS2MDNStatusPropertyAlias.SenderParty) prms.senderPartyName = fd.value;
                if (fd.member == EDIAS2MDNStatusPropertyAlias.AS2MessageID) prms.as2MessageID = fd.value;
                if (fd.member == EDIAS2MDNStatusPropertyAlias.Direction)
                {
                    // All clears direction. Otherwise only the Receive and Send constants convert,
                    // and any other text throws.
                    if (fd.value == EDIInterchangeDirectionConstants.All)
                        prms.direction = null;
                    else
                        prms.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(fd.value));
                }
                if (fd.member == EDIAS2MDNStatusPropertyAlias.MessageStatus)
                {
                    if (fd.value == EDIAS2MDNMessageStatusConstants.All)
                        prms.mdnProcessingStatus = null;
                    else
                    {
                        // Accepts the six AS2/MDN status constants. As in the batch query,
                        // Notequal sets useStatusEqualsOperator to false.
                        prms.mdnProcessingStatus = Convert.ToInt32(ConvertEDIAS2MDNMessageStatusConstantsToEnum(fd.value));
                        if(fd.filterOperator == FilterOperator.Notequal)
                            prms.useStatusEqualsOperator = false;
                    }
                }
                if (fd.member == EDIAS2MDNStatusPropertyAlias.AS2MessageDateTime)
                {
                    // Dates pass through Helper.ConvertDateTimeToBizTalkDb before being stored,
                    // MoreThan as the start and LessThan as the end.
                    if (fd.filterOperator == FilterOperator.MoreThan)
                        prms.messageStartDateTime = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                    if (fd.filterOperator == FilterOperator.LessThan)
                        prms.messageEndDateTime = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                }      
            }

            return bamPrimaryImportDb.GetAS2StatusRecords(prms);
        }

        /// <summary>
        /// FetchEDIInterchangeAckRecords stored procedure implementstion to get the Interchange ack status details
        /// </summary>
        /// <param name="filter"> Class containting arguments collection</param>
        /// <param name="maxMatches">Maximum record count</param>
        /// <returns>EDIInterchangeStatusList</returns>
        public EDIInterchangeStatusList GetInterchangeStatusRecords(CompositeFilter filter, int? maxMatches)
        {
            // Same pattern. ControlID is copied as a string to interchangeControlNo, and the
            // status uses the interchange status constants.
            var prms = new bts_GetInterchangeStatusRecords_Params();

            // Copy sp parameters to class object ( to get strongly typed param obj )
            prms.receiverPartyName = null;
            prms.senderPartyName = null;
            prms.direction = null;
            prms.ackStatusCode = null;
            prms.useStatusEqualsOperator = null;
            prms.interchangeControlNo = null;
            prms.startDate = null;
            prms.endDate = null;

            prms.maxRecords = maxMatches;

            foreach (FilterDescriptor fd in filter.filterDescriptorCollection)
            {
                if (fd.member == EDIInterchangeAckPropertyAlias.ReceiverParty) prms.receiverPartyName = fd.value;
                if (fd.member == EDIInterchangeAckPropertyAlias.SenderParty) prms.senderPartyName = fd.value;
                if (fd.member == EDIInterchangeAckPropertyAlias.ControlID) prms.interchangeControlNo = fd.value;
                if (fd.member == EDIInterchangeAckPropertyAlias.Direction)
                {
                    if (fd.value == EDIInterchangeDirectionConstants.All)
                        prms.direction = null;
                    else
                        prms.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(fd.value));
                }
                if (fd.member == EDIInterchangeAckPropertyAlias.Status)
                {
                    // Besides All, six interchange status constants are accepted; Notequal sets
                    // the comparison flag to false.
                    if (fd.value == EDIInterchangeStatusConstants.All)
                        prms.ackStatusCode = null;
                    else
                    {
                        prms.ackStatusCode = Convert.ToInt32(ConvertEDIInterchangeStatusConstantToEnum(fd.value));
                        if (fd.filterOperator == FilterOperator.Notequal)
                            prms.useStatusEqualsOperator = false;
                    }
                }
                if (fd.member == EDIInterchangeAckPropertyAlias.InterchangeDateTime)
                {
                    if (fd.filterOperator == FilterOperator.MoreThan)
                        prms.startDate = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                    if (fd.filterOperator == FilterOperator.LessThan)
                        prms.endDate = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                }
            }

            return bamPrimaryImportDb.GetInterchangeStatusRecords(prms);
        }

        /// <summary>
        /// Fills the transaction-set procedure parameters with the same loop. Status and direction
        /// use the interchange constants, and the InterchangeDateTime alias feeds the
        /// transaction-set start and end dates.
        /// </summary>
        public EDITransactionSetDetailList GetTransactionSetStatusRecords(CompositeFilter filter, int? maxMatches)
        {
            var prms = new bts_GetTransactionSetStatusRecords_Params();

            // Copy sp parameters to class object ( to get strongly typed param obj )
            prms.transactionSetStartDate = null;
            prms.transactionSetEndDate = null;
            prms.ackStatusCode = null;
            prms.useStatusEqualsOperator = null;
            prms.senderPartyName = null;
            prms.receiverPartyName = null;
            prms.direction = null;
            prms.transactionSetId = null;
            prms.useTsIdEqualsOperator = null;
            prms.interchangeControlNo = null;
            prms.TsCorrelationId = null;

            prms.maxRecords = maxMatches;

            foreach (FilterDescriptor fd in filter.filterDescriptorCollection)
            {
                if (fd.member == EDITransactionSetDetailPropertyAlias.ReceiverParty) prms.receiverPartyName = fd.value;
                if (fd.member == EDITransactionSetDetailPropertyAlias.SenderParty) prms.senderPartyName = fd.value;
                // TransactionSetID, the correlation ID and the control ID are copied verbatim.
                if (fd.member == EDITransactionSetDetailPropertyAlias.TransactionSetID) prms.transactionSetId = fd.value;
                if (fd.member == EDITransactionSetDetailPropertyAlias.TransactionSetCorrelationId) prms.TsCorrelationId = fd.value;
                if (fd.member == EDITransactionSetDetailPropertyAlias.ControlID) prms.interchangeControlNo = fd.value;
                if (fd.member == EDITransactionSetDetailPropertyAlias.Direction)
                {
                    if (fd.value == EDIInterchangeDirectionConstants.All)
                        prms.direction = null;
                    else
                        prms.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(fd.value));
                }
                if (fd.member == EDITransactionSetDetailPropertyAlias.Status)
                {
                    if (fd.value == EDIInterchangeStatusConstants.All)
                        prms.ackStatusCode = null;
                    else
                    {
                        // Same status rules as the interchange query: any text other than All must
                        // be one of the six interchange constants.
                        prms.ackStatusCode = Convert.ToInt32(ConvertEDIInterchangeStatusConstantToEnum(fd.value));
                        if (fd.filterOperator == FilterOperator.Notequal)
                            prms.useStatusEqualsOperator = false;
                    }
                }
                if (fd.member == EDITransactionSetDetailPropertyAlias.InterchangeDateTime)
                {
                    if (fd.filterOperator == FilterOperator.MoreThan)
                        prms.transactionSetStartDate = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                    if (fd.filterOperator == FilterOperator.LessThan)
                        prms.transactionSetEndDate = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                }
            }

            return bamPrimaryImportDb.GetTransactionSetStatusRecords(prms);
        }

        /// <summary>
        /// Interchange aggregate report: the same loop restricted to parties, direction, status and
        /// date range.
        /// </summary>
        public EDIInterchangeAggregateDetailList GetInterchangeAggregateDetails(CompositeFilter filter, int? maxMatches)
        {
            var prms = new bts_GetInterchangeAggregateDetails_Params();
            // Copy sp parameters to class object ( to get strongly typed param obj )
            prms.receiverPartyName = null;
            prms.senderPartyName = null;
            prms.direction = null;
            prms.ackStatusCode = null;
            prms.useStatusEqualsOperator = null;
            prms.startDate = null;
            prms.endDate = null;

            prms.maxRecords = maxMatches;

            // Copy parameters from filter dictionary to Stored procedure request parameter ( by alias )
            foreach (FilterDescriptor fd in filter.filterDescriptorCollection)
            {
                if (fd.member == EDIInterchangeAggregateReportPropertyAlias.ReceiverParty) prms.receiverPartyName = fd.value;
                if (fd.member == EDIInterchangeAggregateReportPropertyAlias.SenderParty) prms.senderPartyName = fd.value;
                if (fd.member == EDIInterchangeAggregateReportPropertyAlias.Direction)
                {
                    if (fd.value == EDIInterchangeDirectionConstants.All)
                        prms.direction = null;
                    else
                        prms.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(fd.value));
                }
                if (fd.member == EDIInterchangeAggregateReportPropertyAlias.Status)
                {
                    if (fd.value == EDIInterchangeStatusConstants.All)
                        prms.ackStatusCode = null;
                    else
                    {
                        prms.ackStatusCode = Convert.ToInt32(ConvertEDIInterchangeStatusConstantToEnum(fd.value));
                        if (fd.filterOperator == FilterOperator.Notequal)
                            prms.useStatusEqualsOperator = false;
                    }
                }
                if (fd.member == EDIInterchangeAggregateReportPropertyAlias.InterchangeDateTime)
                {
                    if (fd.filterOperator == FilterOperator.MoreThan)
                        prms.startDate = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                    if (fd.filterOperator == FilterOperator.LessThan)
                        prms.endDate = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                }
            }

            return bamPrimaryImportDb.GetInterchangeAggregateDetails(prms);
        }

        /// <summary>
        /// Transaction-set aggregate report: like the interchange aggregate, plus a verbatim
        /// TransactionSetID filter.
        /// </summary>
        public EDITransactionSetAggregateDetailList GetTransactionSetAggregateDetails(CompositeFilter filter, int? maxMatches)
        {
            var prms = new bts_GetTransactionSetAggregateDetails_Params();
            // Copy sp parameters to class object ( to get strongly typed param obj )
            prms.receiverPartyName = null;
            prms.senderPartyName = null;
            prms.direction = null;
            prms.ackStatusCode = null;
            prms.useStatusEqualsOperator = null;
            prms.transactionSetId = null;
            prms.startDate = null;
            prms.endDate = null;

            prms.maxRecords = maxMatches;

            // Copy parameters from filter dictionary to Stored procedure request parameter ( by alias )
            foreach (FilterDescriptor fd in filter.filterDescriptorCollection)
            {
                if (fd.member == EDITransactionSetAggregateReportPropertyAlias.ReceiverParty) prms.receiverPartyName = fd.value;
                if (fd.member == EDITransactionSetAggregateReportPropertyAlias.SenderParty) prms.senderPartyName = fd.value;
                if (fd.member == EDITransactionSetAggregateReportPropertyAlias.TransactionSetID) prms.transactionSetId = fd.value;
                if (fd.member == EDITransactionSetAggregateReportPropertyAlias.Direction)
                {
                    if (fd.value == EDIInterchangeDirectionConstants.All)
                        prms.direction = null;
                    else
                        prms.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(fd.value));
                }
                if (fd.member == EDITransactionSetAggregateReportPropertyAlias.Status)
                {
                    if (fd.value == EDIInterchangeStatusConstants.All)
                        prms.ackStatusCode = null;
                    else
                    {
                        prms.ackStatusCode = Convert.ToInt32(ConvertEDIInterchangeStatusConstantToEnum(fd.value));
                        if (fd.filterOperator == FilterOperator.Notequal)
                            prms.useStatusEqualsOperator = false;
                    }
                }
                if (fd.member == EDITransactionSetAggregateReportPropertyAlias.InterchangeDateTime)
                {
                    if (fd.filterOperator == FilterOperator.MoreThan)
                        prms.startDate = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                    if (fd.filterOperator == FilterOperator.LessThan)
                        prms.endDate = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                }
            }

            return bamPrimaryImportDb.GetTransactionSetAggregateDetails(prms);
        }

        /// <summary>
        /// Functional ack status report. interchangeControlNo and agreementName are not set before
        /// the loop, so without matching descriptors they keep the values the parameter object was
        /// constructed with. This query has no comparison-operator flag.
        /// </summary>
        public EDIFunctionalAckStatusDetailsList GetFunctionalAckStatusDetials(CompositeFilter filter, int? maxMathches)
        {
            var prms = new GetFunctionalAckStatus_Params();

            prms.receiverPartyName = null;
            prms.senderPartyName = null;
            prms.direction = null;
            prms.ackStatusCode = null;
            prms.startDate = null;
            prms.endDate = null;

            prms.maxRecords = maxMathches;

            foreach(FilterDescriptor fd in filter.filterDescriptorCollection)
            {
                if (fd.member == EDIFunctionalAckStatusReportPropertyAlias.ReceiverParty) prms.receiverPartyName = fd.value;
                if (fd.member == EDIFunctionalAckStatusReportPropertyAlias.SenderParty) prms.senderPartyName = fd.value;
                if(fd.member == EDIFunctionalAckStatusReportPropertyAlias.Direction)
                {
                    if (fd.value == EDIInterchangeDirectionConstants.All)
                        prms.direction = null;
                    else
                        prms.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(fd.value));
                }
                if (fd.member == EDIFunctionalAckStatusReportPropertyAlias.InterchangeDateTime)
                {
                    if (fd.filterOperator == FilterOperator.MoreThan)
                        prms.startDate = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                    if (fd.filterOperator == FilterOperator.LessThan)
                        prms.endDate = Helper.ConvertDateTimeToBizTalkDb(fd.value);
                }
                // InterchangeID and AgreementName descriptors are copied verbatim.
                if (fd.member == EDIFunctionalAckStatusReportPropertyAlias.InterchangeID) prms.interchangeControlNo = fd.value;
                if (fd.member == EDIFunctionalAckStatusReportPropertyAlias.AgreementName) prms.agreementName = fd.value;
                // There is no All check here, and the filter operator is ignored. The value must
                // equal one of the three functional ack constants, or the converter throws.
                if (fd.member == EDIFunctionalAckStatusReportPropertyAlias.AckStatus) prms.ackStatusCode = Convert.ToInt32(ConvertEDIFunctionalAckStatusConstantsToEnum(fd.value));
            }

            return bamPrimaryImportDb.GetFunctionalAckStatusDetails(prms);
        }

        /// <summary>
        /// Looks up one interchange ack from identifiers rather than a filter. The IDs lose their
        /// first four characters, and each qualifier keeps only the characters at index 1 and 2.
        /// Example: senderId "1234ABC" becomes "ABC", and senderQ "x01y" becomes "01". An ID
        /// shorter than 4 characters or a qualifier shorter than 3 makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal EDIInterchangeAckStatusDetail GetInterchangeAckDetails(string receiverId, string receiverQ, string senderId, string senderQ, string interchangeControlNo, string interchangeDateTime, string direction)
        {
            var prms = new bts_GetInterchangeAck_Params();

            prms.receiverID = null;
            prms.receiverQ = null;
            prms.senderID = null;
            prms.senderQ = null;
            prms.interchangeControlNo = null;
            prms.interchangeDateTime = null;
            prms.direction = null;

            prms.receiverID = receiverId.Substring(4, receiverId.Length - 4);
            prms.receiverQ = receiverQ.Substring(1, 2);
            prms.senderID = senderId.Substring(4, senderId.Length - 4);
            prms.senderQ = senderQ.Substring(1, 2);
            prms.interchangeControlNo = interchangeControlNo;
            // The date string goes through the same BizTalk DB conversion as the filter dates.
            // Direction All becomes null, Receive or Send become enum integers, and anything else
            // throws.
            prms.interchangeDateTime = Helper.ConvertDateTimeToBizTalkDb(interchangeDateTime);
            if (direction == EDIInterchangeDirectionConstants.All)
                prms.direction = null;
            else
                prms.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(direction));

            // Call stroring procedure - using Renretro database logic
            return bamPrimaryImportDb.GetInterchangeAckDetails(prms);
        }

        /// <summary>
        /// Fetches the functional acks for one interchange status activity ID, passed through
        /// unchanged; direction is mapped as in the other methods.
        /// </summary>
        internal EDIInterchangeFunctionalAckList GetInterchangeFunctionalAckDetails(string interchangeStatusActivityId, string direction)
        {
            var prms = new bts_GetFunctionalAck_Params();

            prms.interchangeStatusActivityID = null;
            prms.direction = null;

            prms.interchangeStatusActivityID = interchangeStatusActivityId;
            if (direction == EDIInterchangeDirectionConstants.All)
                prms.direction = null;
            else
                prms.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(direction));

            // Call stroring procedure - using Renretro database logic
            return bamPrimaryImportDb.GetInterchangeFunctionalAckDetails(prms);
        }

        /// <summary>
        /// The only query sent to the DTA wrapper; the message content key is passed through
        /// unchanged.
        /// </summary>
        internal EDITransactionSetContentDetails GetTransactionSetContentDetails(string messageContentKey)
        {
            var prms = new bts_GetTransactionSetMessageContext_Params();
            prms.messageContentKey = null;
            prms.messageContentKey = messageContentKey;

            // Call stroring procedure - using Renretro database logic
            return bizTalkDTADb.GetTransactionSetContentDetails(prms);
        }

        /// <summary>
        /// The converters compare with string ==, an ordinal, case-sensitive check, so input must
        /// match a constant exactly. Each throws a plain Exception, which the query methods do not
        /// catch, so it reaches their callers.
        /// </summary>
        private static EDIInterchangeDirection ConvertEDIInterchangeDirectionConstantsToEnum(string direction)
        {
            if (direction == EDIInterchangeDirectionConstants.Receive)
                return EDIInterchangeDirection.Receive;
            else if (direction == EDIInterchangeDirectionConstants.Send)
                return EDIInterchangeDirection.Send;
            else
                throw new Exception("Unknown EDI Interchange Direction Value");
        }

        /// <summary>
        /// Maps six interchange status texts. Convert.ToInt32 then turns the returned enum into its
        /// numeric value for the procedures.
        /// </summary>
        private static EDIInterchangeStatus ConvertEDIInterchangeStatusConstantToEnum(string status)
        {
            if (status == EDIInterchangeStatusConstants.Accepted)
                return EDIInterchangeStatus.Accepted;
            else if (status == EDIInterchangeStatusConstants.AcceptedWithErrors)
                return EDIInterchangeStatus.AcceptedWithErrors;
            else if (status == EDIInterchangeStatusConstants.Sent)
                return EDIInterchangeStatus.Sent;
            else if (status == EDIInterchangeStatusConstants.AckExpected)
                return EDIInterchangeStatus.AckExpected;
            else if(status == EDIInterchangeStatusConstants.AckNotExpected)
                return EDIInterchangeStatus.AckNotExpected;
            else if(status == EDIInterchangeStatusConstants.Rejected)
                return EDIInterchangeStatus.Rejected;
            else
                throw new Exception("Unknown EDI Interchange Status Value");
        }

        /// <summary>
        /// Maps the four batch states: Defined, Active, Released and Completed.
        /// </summary>
        private static EDIBatchStatus ConvertEDIBatchStatusConstantToEnum(string status)
        {
            if (status == EDIBatchStatusConstants.Defined)
                return EDIBatchStatus.Defined;
            else if (status == EDIBatchStatusConstants.Active)
                return EDIBatchStatus.Active;
            else if (status == EDIBatchStatusConstants.Released)
                return EDIBatchStatus.Released;
            else if (status == EDIBatchStatusConstants.Completed)
                return EDIBatchStatus.Completed;
            else
                throw new Exception("Unknown EDI Batch Status Value");
        }

        /// <summary>
        /// Only two encodings are recognised.
        /// </summary>
        private static EDIEncodingType ConvertEDIEncodingTypeConstantToEnum(string encoding)
        {
            if (encoding == EDIEncodingTypeConstants.X12)
                return EDIEncodingType.X12;
            else if (encoding == EDIEncodingTypeConstants.EDIFACT)
                return EDIEncodingType.EDIFACT;
            else
                throw new Exception("Unknown EDI Encoding Type Value");
        }

        /// <summary>
        /// Maps six AS2/MDN states, two of which cover exceeded resend attempts or duration.
        /// </summary>
        private static EDIAS2MDNMessageStatus ConvertEDIAS2MDNMessageStatusConstantsToEnum(string status)
        {
            if (status == EDIAS2MDNMessageStatusConstants.AcknowledgedProcessed)
                return EDIAS2MDNMessageStatus.AcknowledgedProcessed;
            else if (status == EDIAS2MDNMessageStatusConstants.AcknowledgedRejected)
                return EDIAS2MDNMessageStatus.AcknowledgedRejected;
            else if (status == EDIAS2MDNMessageStatusConstants.ProcessedMDNPending)
                return EDIAS2MDNMessageStatus.ProcessedMDNPending;
            else if (status == EDIAS2MDNMessageStatusConstants.ProcessedMDNNotExpected)
                return EDIAS2MDNMessageStatus.ProcessedMDNNotExpected;
            else if (status == EDIAS2MDNMessageStatusConstants.ProcessedNotAcknowledgedResendAttemptsExceeded)
                return EDIAS2MDNMessageStatus.ProcessedNotAcknowledgedResendAttemptsExceeded;
            else if (status == EDIAS2MDNMessageStatusConstants.ProcessedNotAcknowledgedResendDurationExceeded)
                return EDIAS2MDNMessageStatus.ProcessedNotAcknowledgedResendDurationExceeded;
            else
                throw new Exception("Unknown EDI AS2/MDN Message Status Value");
        }

        /// <summary>
        /// Maps the three functional ack constants. Used only by the functional ack report, which
        /// calls it without an All check.
        /// </summary>
        private static FunctionalAckStatus ConvertEDIFunctionalAckStatusConstantsToEnum(string direction)
        {
            if (direction == EDIFunctionalACKStatusConstants.Accepted)
                return FunctionalAckStatus.Accepted;
            else if (direction == EDIFunctionalACKStatusConstants.Rejected)
                return FunctionalAckStatus.Rejected;
            else if (direction == EDIFunctionalACKStatusConstants.AckExpected)
                return FunctionalAckStatus.AckExpected;
            else
                throw new Exception("Unknown EDI Functional Ack Status Value");
        }
    }
}
