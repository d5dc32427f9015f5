/*
 * Turns lists of user-built filters into parameter objects for EDI tracking queries, and passes
 * those objects to the database managers that run the queries. Each public query method starts
 * from a parameter object with every field null. It walks the filter's descriptors once and fills
 * a field whenever a descriptor's member matches one of that report's aliases. Text values such as
 * a direction, a status or an encoding become enum values and then integers through private
 * converters, which throw on text they don't know; the "All" choice leaves the field null. The
 * internal detail methods take raw identifiers instead of a filter. Status, report and
 * acknowledgement queries go to the BAM primary import manager and content lookups go to the DTA
 * manager; both managers are built once in the constructor from the same setting.
 */
using System;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.EDIMgmt;


namespace Zalvofen.RenreTro.BusinessService.EDIMgmt
{
    /// <summary>
    /// Keeps no per-query state. Its only fields are the two readonly managers, and every method
    /// builds a fresh parameter object on each call, so one query's filters never carry over into
    /// the next.
    /// </summary>
    public class EDIQueryExecution
    {
        /// <summary>
        /// Used by every status, report and acknowledgement query in this class. Its connection
        /// string is the value EDIConfigureCheck inspects.
        /// </summary>
        private readonly BAMPrimaryImportDb bamPrimaryImportDb;

        /// <summary>
        /// Used only by the two content lookups, GetTransactionSetContentDetails and
        /// GetAS2MDNMessageDetails.
        /// </summary>
        private readonly BizTalkDTADb bizTalkDTADb;

        /// <summary>
        /// Both managers are built from the same setting object. Whatever their constructors do
        /// with an incomplete setting happens here, before any query method can run.
        /// </summary>
        public EDIQueryExecution(BizTalkEnvironmentSetting setting)
        {
            this.bamPrimaryImportDb = new BAMPrimaryImportDb(setting);
            this.bizTalkDTADb = new BizTalkDTADb(setting);
        }

        /// <summary>
        /// Returns true only when the BAM manager's connection string is null, so a true result
        /// means the BAM side has no connection string. Any non-null value gives false; the DTA
        /// manager is not checked.
        /// </summary>
        public bool EDIConfigureCheck()
        {
            if (this.bamPrimaryImportDb.BAMConnectionString == null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds batch status query parameters from the filter and runs them against BAM.
        /// maxMatches is copied unchanged into maxRecords, so null is passed on as null. A null
        /// filter throws NullReferenceException when the descriptor collection is read.
        /// </summary>
        public EDIBatchStatusList GetBatchStatusRecords(CompositeFilter filter, int? maxMatches)
        {
            // Every field starts null, which leaves that criterion unset. Only the fields a
            // descriptor matches are filled in below.
            var paramset = new bts_GetBatchStatusRecords_Params
            {
                destinationPartyName = null,
                batchName = null,
                batchStatus = null,
                useStatusEqualsOperator = null,
                activationStartDateTime = null,
                activationEndDateTime = null,
                ediEncodingType = null,
                maxRecords = maxMatches
            };

            // Each descriptor is tested against every alias with separate ifs rather than else-if.
            // A descriptor that matches no alias is ignored without error. If two descriptors name
            // the same member, the later one overwrites the value the earlier one set.
            foreach (FilterDescriptor filterDescriptor in filter.filterDescriptorCollection)
            {
                if (filterDescriptor.member == EDIBatchStatusPropertyAlias.DestinationParty)
                {
                    //Destination Party Name as filtering criteria
                    paramset.destinationPartyName = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDIBatchStatusPropertyAlias.BatchName)
                {
                    //Batch Name as filtering criteria
                    paramset.batchName = filterDescriptor.value;
                }
                // The batch status constants are checked against All first, because the batch
                // converter has no branch for All and would throw on it.
                if (filterDescriptor.member == EDIBatchStatusPropertyAlias.BatchStatus)
                {
                    //Status as filtering criteria
                    if (filterDescriptor.value == EDIBatchStatusConstants.All)
                    {
                        // All clears any status set by an earlier descriptor. It does not touch
                        // useStatusEqualsOperator, which keeps whatever value it already had.
                        paramset.batchStatus = null;
                    }
                    else
                    {
                        // Convert.ToInt32 on the enum value gives its underlying integer. An
                        // unknown status string makes the converter throw before anything is
                        // assigned, so the whole query fails.
                        paramset.batchStatus = Convert.ToInt32(ConvertEDIBatchStatusConstantToEnum(filterDescriptor.value));
                        // The flag is only ever set to false here. Equality, or any other
                        // operator, leaves it at its current value, which is null unless an
                        // earlier status descriptor set it.
                        if (filterDescriptor.filterOperator == FilterOperator.IsNotEqualTo)
                        {
                            paramset.useStatusEqualsOperator = false;   //exclusion status filtering criteria
                        }
                    }
                }
                // Only the two inclusive operators are handled. A strict greater-than or
                // less-than, or an equality on this member, is ignored and leaves that date bound
                // null.
                if (filterDescriptor.member == EDIBatchStatusPropertyAlias.ActivationDateTime)
                {
                    // A range takes two descriptors on the same member, one IsGreaterThanOrEqualTo
                    // and one IsLessThanOrEqualTo, which fill the start and the end. With only one
                    // of them, the other bound stays null.
                    if (filterDescriptor.filterOperator == FilterOperator.IsGreaterThanOrEqualTo)
                    {
                        //Start Date Range As Filtering Criteria
                        paramset.activationStartDateTime = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                    if (filterDescriptor.filterOperator == FilterOperator.IsLessThanOrEqualTo)
                    {
                        //End Date Range As Filtering Criteria
                        paramset.activationEndDateTime = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                }
                // Encoding has no operator check. The encoding code is set the same way whatever
                // operator the descriptor carries.
                if (filterDescriptor.member == EDIBatchStatusPropertyAlias.EDIEncodingType)
                {
                    //EDI Encoding as filtering criteria
                    if (filterDescriptor.value == EDIEncodingTypeConstants.All)
                    {
                        paramset.ediEncodingType = null;
                    }
                    else
                    {
                        // Only X12 and EDIFACT convert; any other text that isn't All throws from
                        // the converter.
                        paramset.ediEncodingType = Convert.ToInt32(ConvertEDIEncodingTypeConstantToEnum(filterDescriptor.value));
                    }
                }
            }
            // Running the query and mapping its result happen inside the manager. This method adds
            // no error handling around the call.
            return this.bamPrimaryImportDb.GetBatchStatusRecords(paramset);
        }

        /// <summary>
        /// Follows the same pattern as the batch query, for AS2 and MDN message records. Party
        /// names and the AS2 message ID go through as the raw descriptor text.
        /// </summary>
        public EDIAS2StatusList GetAS2StatusRecords(CompositeFilter filter, int? maxMatches)
        {
            // as2PartyRole is set to null here, and no descriptor below ever assigns it.
            bts_GetAS2StatusRecords_Params paramset = new bts_GetAS2StatusRecords_Params()
            {
                receiverPartyName = null,
                senderPartyName = null,
                direction = null,
                as2MessageID = null,
                as2PartyRole = null,
                mdnProcessingStatus = null,
                useStatusEqualsOperator = null,
                messageStartDateTime = null,
                messageEndDateTime = null,
                maxRecords = maxMatches
            };


            // The same rules as the other loops apply: separate ifs, unmatched descriptors
            // ignored, and a later descriptor for the same member overwrites an earlier one.
            foreach (FilterDescriptor filterDescriptor in filter.filterDescriptorCollection)
            {
                if (filterDescriptor.member == EDIAS2MDNStatusPropertyAlias.ReceiverParty)
                {
                    //Receiver Party Name As Filtering Criteria
                    paramset.receiverPartyName = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDIAS2MDNStatusPropertyAlias.SenderParty)
                {
                    //Sender Party Name As Filtering Criteria
                    paramset.senderPartyName = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDIAS2MDNStatusPropertyAlias.AS2MessageID)
                {
                    //AS2 Message ID As Filtering Criteria
                    paramset.as2MessageID = filterDescriptor.value;
                }
                // Direction has no operator handling. Only the value matters: All, Receive or
                // Send.
                if (filterDescriptor.member == EDIAS2MDNStatusPropertyAlias.Direction)
                {
                    //Direction of AS2 Envelope As Filtering Criteria
                    if (filterDescriptor.value == EDIInterchangeDirectionConstants.All)
                    {
                        paramset.direction = null;
                    }

                    else
                    {
                        // Only Receive and Send are accepted. Any other text, null included,
                        // throws from the direction converter.
                        paramset.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(filterDescriptor.value));
                    }
                }
                // MDN status uses its own constants and converter, which knows six values, rather
                // than the interchange status set.
                if (filterDescriptor.member == EDIAS2MDNStatusPropertyAlias.MessageStatus)
                {
                    //MDN Processing Status As Filtering Criteria
                    if (filterDescriptor.value == EDIAS2MDNMessageStatusConstants.All)
                    {
                        paramset.mdnProcessingStatus = null;
                    }
                    else
                    {
                        paramset.mdnProcessingStatus = Convert.ToInt32(ConvertEDIAS2MDNMessageStatusConstantsToEnum(filterDescriptor.value));
                        // As with the other status filters, only IsNotEqualTo changes the flag,
                        // and it can only change it to false.
                        if (filterDescriptor.filterOperator == FilterOperator.IsNotEqualTo)
                        {
                            paramset.useStatusEqualsOperator = false;   //exclusion status filtering criteria
                        }
                    }
                }
                // Only the inclusive operators fill messageStartDateTime and messageEndDateTime;
                // any other operator on this member is ignored.
                if (filterDescriptor.member == EDIAS2MDNStatusPropertyAlias.AS2MessageDateTime)
                {
                    if (filterDescriptor.filterOperator == FilterOperator.IsGreaterThanOrEqualTo)
                    {
                        //StartTimeRange As Filtering Criteria
                        paramset.messageStartDateTime = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                    if (filterDescriptor.filterOperator == FilterOperator.IsLessThanOrEqualTo)
                    {
                        //End Time Range As Filtering Criteria
                        paramset.messageEndDateTime = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                }
            }
            // The manager receives the parameter object exactly as the loop left it, with every
            // unmatched field still null.
            return this.bamPrimaryImportDb.GetAS2StatusRecords(paramset);
        }

        /// <summary>
        /// Interchange status query. It filters by parties, control number, direction,
        /// acknowledgement status and interchange date range.
        /// </summary>
        public EDIInterchangeStatusList GetInterchangeStatusRecords(CompositeFilter filter, int? maxMatches)
        {
            // ackStatusCode and useStatusEqualsOperator together form the status criterion. Both
            // stay null unless a Status descriptor sets them.
            bts_GetInterchangeStatusRecords_Params paramset = new bts_GetInterchangeStatusRecords_Params()
            {
                receiverPartyName = null,
                senderPartyName = null,
                direction = null,
                ackStatusCode = null,
                useStatusEqualsOperator = null,
                interchangeControlNo = null,
                startDate = null,
                endDate = null,
                maxRecords = maxMatches
            };

            // Each descriptor is checked against all six interchange aliases in turn.
            foreach (FilterDescriptor filterDescriptor in filter.filterDescriptorCollection)
            {
                if (filterDescriptor.member == EDIInterchangeAckPropertyAlias.ReceiverParty)
                {
                    //Receiver Party Name As Filtering Criteria
                    paramset.receiverPartyName = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDIInterchangeAckPropertyAlias.SenderParty)
                {
                    //Sender Party Name As Filtering Criteria
                    paramset.senderPartyName = filterDescriptor.value;
                }
                // The control number stays a string. It is not parsed or trimmed here.
                if (filterDescriptor.member == EDIInterchangeAckPropertyAlias.ControlID)
                {
                    //Interchange Control Number As Filtering Criteria
                    paramset.interchangeControlNo = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDIInterchangeAckPropertyAlias.Direction)
                {
                    //Direction of Interchange Envelope As Filtering Criteria
                    if (filterDescriptor.value == EDIInterchangeDirectionConstants.All)
                    {
                        paramset.direction = null;
                    }
                    else
                    {
                        paramset.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(filterDescriptor.value));
                    }
                }
                // Interchange status text goes through the six-value interchange converter. All is
                // checked for first because the converter would throw on it.
                if (filterDescriptor.member == EDIInterchangeAckPropertyAlias.Status)
                {
                    //Status As Filtering Criteria
                    if (filterDescriptor.value == EDIInterchangeStatusConstants.All)
                    {
                        paramset.ackStatusCode = null;
                    }
                    else
                    {
                        // For example, a Status descriptor with IsNotEqualTo and the Rejected
                        // constant sets ackStatusCode to the Rejected enum's integer and sets
                        // useStatusEqualsOperator to false.
                        paramset.ackStatusCode = Convert.ToInt32(ConvertEDIInterchangeStatusConstantToEnum(filterDescriptor.value));
                        if (filterDescriptor.filterOperator == FilterOperator.IsNotEqualTo)
                        {
                            paramset.useStatusEqualsOperator = false;   //exclusion status filtering criteria
                        }
                    }
                }
                // Both date bounds come from the same member, so the operator alone decides which
                // bound a descriptor fills.
                if (filterDescriptor.member == EDIInterchangeAckPropertyAlias.InterchangeDateTime)
                {
                    //Start Time Range As Filtering Criteria
                    if (filterDescriptor.filterOperator == FilterOperator.IsGreaterThanOrEqualTo)
                    {
                        paramset.startDate = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                    //End Date Range As Filtering Criteria
                    if (filterDescriptor.filterOperator == FilterOperator.IsLessThanOrEqualTo)
                    {
                        paramset.endDate = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                }
            }
            // The interchange list comes back from the BAM manager unchanged.
            return this.bamPrimaryImportDb.GetInterchangeStatusRecords(paramset);
        }

        /// <summary>
        /// Transaction set status query. Unlike the other queries it can also filter by transaction
        /// set correlation ID.
        /// </summary>
        public EDITransactionSetDetailList GetTransactionSetStatusRecords(CompositeFilter filter, int? maxMatches)
        {
            // useTsIdEqualsOperator is initialised null and nothing below assigns it, so a
            // transaction set ID filter is always sent with that flag null.
            bts_GetTransactionSetStatusRecords_Params paramset = new bts_GetTransactionSetStatusRecords_Params()
            {
                transactionSetStartDate = null,
                transactionSetEndDate = null,
                ackStatusCode = null,
                useStatusEqualsOperator = null,
                senderPartyName = null,
                receiverPartyName = null,
                direction = null,
                transactionSetId = null,
                useTsIdEqualsOperator = null,
                interchangeControlNo = null,
                TsCorrelationId = null,
                maxRecords = maxMatches
            };

            // Seven aliases are checked for each descriptor. Party, ID and control number values
            // are copied as raw strings.
            foreach (FilterDescriptor filterDescriptor in filter.filterDescriptorCollection)
            {
                if (filterDescriptor.member == EDITransactionSetDetailPropertyAlias.ReceiverParty)
                {
                    //Receiver Party Name As Filtering Criteria
                    paramset.receiverPartyName = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDITransactionSetDetailPropertyAlias.SenderParty)
                {
                    //Sender Party Name As Filtering Criteria
                    paramset.senderPartyName = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDITransactionSetDetailPropertyAlias.TransactionSetID)
                {
                    //Transaction Set ID As Filtering Criteria
                    paramset.transactionSetId = filterDescriptor.value;
                }
                // The correlation ID goes into TsCorrelationId, the only parameter field here
                // whose name is capitalised; it is copied unchanged.
                if (filterDescriptor.member == EDITransactionSetDetailPropertyAlias.TransactionSetCorrelationId)
                {
                    //Transaction Set Correlation ID As Filtering Criteria
                    paramset.TsCorrelationId = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDITransactionSetDetailPropertyAlias.ControlID)
                {
                    //Interchange Control Number As Filtering Criteria
                    paramset.interchangeControlNo = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDITransactionSetDetailPropertyAlias.Direction)
                {
                    //Direction of Transaction Set Envelope As Filtering Criteria
                    if (filterDescriptor.value == EDIInterchangeDirectionConstants.All)
                    {
                        paramset.direction = null;
                    }

                    else
                    {
                        paramset.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(filterDescriptor.value));
                    }
                }
                // Transaction set status reuses the interchange status constants and converter, so
                // the valid values are the same six as for interchanges.
                if (filterDescriptor.member == EDITransactionSetDetailPropertyAlias.Status)
                {
                    //Status As Filtering Criteria
                    if (filterDescriptor.value == EDIInterchangeStatusConstants.All)
                    {
                        paramset.ackStatusCode = null;
                    }
                    else
                    {
                        // The text becomes an integer through the interchange status enum, exactly
                        // as in GetInterchangeStatusRecords.
                        paramset.ackStatusCode = Convert.ToInt32(ConvertEDIInterchangeStatusConstantToEnum(filterDescriptor.value));
                        if (filterDescriptor.filterOperator == FilterOperator.IsNotEqualTo)
                        {
                            paramset.useStatusEqualsOperator = false;   //exclusion status filtering criteria
                        }
                    }
                }
                // The alias is named InterchangeDateTime, but it fills transactionSetStartDate and
                // transactionSetEndDate.
                if (filterDescriptor.member == EDITransactionSetDetailPropertyAlias.InterchangeDateTime)
                {
                    if (filterDescriptor.filterOperator == FilterOperator.IsGreaterThanOrEqualTo)
                    {
                        //Start Time Range As Filtering Criteria
                        paramset.transactionSetStartDate = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                    if (filterDescriptor.filterOperator == FilterOperator.IsLessThanOrEqualTo)
                    {
                        //End Date Range As Filtering Criteria
                        paramset.transactionSetEndDate = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                }
            }
            // Returns the BAM manager's transaction set detail list as is.
            return this.bamPrimaryImportDb.GetTransactionSetStatusRecords(paramset);
        }

        /// <summary>
        /// Interchange aggregate report. Party, direction, status and date handling match
        /// GetInterchangeStatusRecords, but there is no control number filter.
        /// </summary>
        public EDIInterchangeAggregateDetailList GetInterchangeAggregateDetails(CompositeFilter filter, int? maxMatches)
        {
            // The parameter object has no control number field, so only these seven values can
            // narrow the report.
            bts_GetInterchangeAggregateDetails_Params paramset = new bts_GetInterchangeAggregateDetails_Params()
            {
                receiverPartyName = null,
                senderPartyName = null,
                direction = null,
                ackStatusCode = null,
                useStatusEqualsOperator = null,
                startDate = null,
                endDate = null,
                maxRecords = maxMatches
            };

            // Five aliases are handled. A control number descriptor, if one is present, matches
            // none of them and is ignored.
            foreach (FilterDescriptor filterDescriptor in filter.filterDescriptorCollection)
            {
                if (filterDescriptor.member == EDIInterchangeAggregateReportPropertyAlias.ReceiverParty)
                {
                    //Receiver Party Name As Filtering Criteria
                    paramset.receiverPartyName = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDIInterchangeAggregateReportPropertyAlias.SenderParty)
                {
                    //Sender Party Name As Filtering Criteria
                    paramset.senderPartyName = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDIInterchangeAggregateReportPropertyAlias.Direction)
                {
                    //Direction of Interchange Envelope As Filtering Criteria
                    if (filterDescriptor.value == EDIInterchangeDirectionConstants.All)
                    {
                        paramset.direction = null;
                    }

                    else
                    {
                        paramset.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(filterDescriptor.value));
                    }
                }
                // Status here also means an interchange acknowledgement status, converted with the
                // six-value interchange converter.
                if (filterDescriptor.member == EDIInterchangeAggregateReportPropertyAlias.Status)
                {
                    //Status As Filtering Criteria
                    if (filterDescriptor.value == EDIInterchangeStatusConstants.All)
                    {
                        paramset.ackStatusCode = null;
                    }
                    else
                    {
                        paramset.ackStatusCode = Convert.ToInt32(ConvertEDIInterchangeStatusConstantToEnum(filterDescriptor.value));
                        if (filterDescriptor.filterOperator == FilterOperator.IsNotEqualTo)
                        {
                            paramset.useStatusEqualsOperator = false;   //exclusion status filtering criteria
                        }
                    }
                }
                // Only the inclusive operators set startDate and endDate.
                if (filterDescriptor.member == EDIInterchangeAggregateReportPropertyAlias.InterchangeDateTime)
                {
                    //Start Time Range As Filtering Criteria
                    if (filterDescriptor.filterOperator == FilterOperator.IsGreaterThanOrEqualTo)
                    {
                        paramset.startDate = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                    //End Date Range As Filtering Criteria
                    if (filterDescriptor.filterOperator == FilterOperator.IsLessThanOrEqualTo)
                    {
                        paramset.endDate = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                }
            }
            // Report rows come straight from the BAM manager.
            return this.bamPrimaryImportDb.GetInterchangeAggregateDetails(paramset);
        }

        /// <summary>
        /// Transaction set aggregate report. It behaves like the interchange aggregate report and
        /// adds a transaction set ID filter.
        /// </summary>
        public EDITransactionSetAggregateDetailList GetTransactionSetAggregateDetails(CompositeFilter filter, int? maxMatches)
        {
            // This parameter object has no equality flag for the transaction set ID, so the ID
            // value is passed alone, with no operator.
            bts_GetTransactionSetAggregateDetails_Params paramset = new bts_GetTransactionSetAggregateDetails_Params()
            {
                receiverPartyName = null,
                senderPartyName = null,
                direction = null,
                ackStatusCode = null,
                useStatusEqualsOperator = null,
                transactionSetId = null,
                startDate = null,
                endDate = null,
                maxRecords = maxMatches
            };

            // Six aliases are handled; any descriptor outside them is ignored.
            foreach (FilterDescriptor filterDescriptor in filter.filterDescriptorCollection)
            {
                if (filterDescriptor.member == EDITransactionSetAggregateReportPropertyAlias.ReceiverParty)
                {
                    //Receiver Party Name As Filtering Criteria
                    paramset.receiverPartyName = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDITransactionSetAggregateReportPropertyAlias.SenderParty)
                {
                    //Sender Party Name As Filtering Criteria
                    paramset.senderPartyName = filterDescriptor.value;
                }
                // The transaction set ID is copied as raw text, whatever operator the descriptor
                // carries.
                if (filterDescriptor.member == EDITransactionSetAggregateReportPropertyAlias.TransactionSetID)
                {
                    //Transaction Set ID As Filtering Criteria
                    paramset.transactionSetId = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDITransactionSetAggregateReportPropertyAlias.Direction)
                {
                    //Direction of Transaction Set Envelope As Filtering Criteria
                    if (filterDescriptor.value == EDIInterchangeDirectionConstants.All)
                    {
                        paramset.direction = null;
                    }

                    else
                    {
                        paramset.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(filterDescriptor.value));
                    }
                }
                // Reuses the interchange status converter, so an unknown status throws and All
                // clears the code.
                if (filterDescriptor.member == EDITransactionSetAggregateReportPropertyAlias.Status)
                {
                    //Status As Filtering Criteria
                    if (filterDescriptor.value == EDIInterchangeStatusConstants.All)
                    {
                        paramset.ackStatusCode = null;
                    }
                    else
                    {
                        paramset.ackStatusCode = Convert.ToInt32(ConvertEDIInterchangeStatusConstantToEnum(filterDescriptor.value));
                        if (filterDescriptor.filterOperator == FilterOperator.IsNotEqualTo)
                        {
                            paramset.useStatusEqualsOperator = false;   //exclusion status filtering criteria
                        }
                    }
                }
                // Dates use the same inclusive-only handling as every other report in this class.
                if (filterDescriptor.member == EDITransactionSetAggregateReportPropertyAlias.InterchangeDateTime)
                {
                    //Start Time Range As Filtering Criteria
                    if (filterDescriptor.filterOperator == FilterOperator.IsGreaterThanOrEqualTo)
                    {
                        paramset.startDate = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                    //End Date Range As Filtering Criteria
                    if (filterDescriptor.filterOperator == FilterOperator.IsLessThanOrEqualTo)
                    {
                        paramset.endDate = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                }
            }

            // Returns the BAM manager's aggregate list directly.
            return this.bamPrimaryImportDb.GetTransactionSetAggregateDetails(paramset);
        }

        /// <summary>
        /// Functional acknowledgement status report. The parameter object has no equality flag, so
        /// the operator matters only for the date bounds. maxMathches is copied into maxRecords
        /// like maxMatches in the other methods.
        /// </summary>
        public EDIFunctionalAckStatusDetailsList GetFunctionalAckStatusDetials(CompositeFilter filter, int? maxMathches)
        {
            // agreementName and interchangeControlNo are not set in the initializer. They are
            // assigned only when a matching descriptor appears.
            GetFunctionalAckStatus_Params paramset = new GetFunctionalAckStatus_Params()
            {
                receiverPartyName = null,
                senderPartyName = null,
                direction = null,
                ackStatusCode = null,
                startDate = null,
                endDate = null,
                maxRecords = maxMathches
            };

            // Seven aliases are handled, including an agreement name and an interchange ID that no
            // other query here accepts.
            foreach (FilterDescriptor filterDescriptor in filter.filterDescriptorCollection)
            {
                if (filterDescriptor.member == EDIFunctionalAckStatusReportPropertyAlias.ReceiverParty)
                {
                    //Receiver Party Name As Filtering Criteria
                    paramset.receiverPartyName = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDIFunctionalAckStatusReportPropertyAlias.SenderParty)
                {
                    //Sender Party Name As Filtering Criteria
                    paramset.senderPartyName = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDIFunctionalAckStatusReportPropertyAlias.Direction)
                {
                    //Direction of Functional Ack As Filtering Criteria
                    if (filterDescriptor.value == EDIInterchangeDirectionConstants.All)
                    {
                        paramset.direction = null;
                    }

                    else
                    {
                        paramset.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(filterDescriptor.value));
                    }
                }
                if (filterDescriptor.member == EDIFunctionalAckStatusReportPropertyAlias.InterchangeDateTime)
                {
                    //Start Time Range As Filtering Criteria
                    if (filterDescriptor.filterOperator == FilterOperator.IsGreaterThanOrEqualTo)
                    {
                        paramset.startDate = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                    //End Date Range As Filtering Criteria
                    if (filterDescriptor.filterOperator == FilterOperator.IsLessThanOrEqualTo)
                    {
                        paramset.endDate = Helper.ConvertDateTimeToBizTalkDb(filterDescriptor.value);
                    }
                }
                // The InterchangeID alias fills interchangeControlNo, copied as raw text.
                if (filterDescriptor.member == EDIFunctionalAckStatusReportPropertyAlias.InterchangeID)
                {
                    //Interchange ID As Filtering Criteria
                    paramset.interchangeControlNo = filterDescriptor.value;
                }
                if (filterDescriptor.member == EDIFunctionalAckStatusReportPropertyAlias.AgreementName)
                {
                    //Agreement Name As Filtering Criteria
                    paramset.agreementName = filterDescriptor.value;
                }
                // There is no All check here. The value must match Accepted, Rejected or
                // AckExpected, or the converter throws, so a caller who wants no status
                // restriction must leave this descriptor out.
                if (filterDescriptor.member == EDIFunctionalAckStatusReportPropertyAlias.AckStatus)
                {
                    //AckStatus As Filtering Criteria
                    paramset.ackStatusCode = Convert.ToInt32(ConvertEDIFunctionalAckStatusConstantsToEnum(filterDescriptor.value));
                }
            }
            // The BAM manager method is named GetFunctionalAckStatusDetails, unlike this method's
            // own name.
            return this.bamPrimaryImportDb.GetFunctionalAckStatusDetails(paramset);
        }

        /// <summary>
        /// Looks up acknowledgement details for a single interchange from the receiver and sender
        /// identifiers and qualifiers, the control number, the interchange timestamp and the
        /// direction.
        /// </summary>
        internal EDIInterchangeAckStatusDetail GetInterchangeAckDetails(string receiverId, string receiverQ, string senderId, string senderQ, string interchangeControlNo, string interchangeDateTime, string direction)
        {
            // Every field is assigned just below, so the nulls set here never reach the query.
            bts_GetInterchangeAck_Params paramset = new bts_GetInterchangeAck_Params()
            {
                receiverID = null,
                receiverQ = null,
                senderID = null,
                senderQ = null,
                interchangeControlNo = null,
                interchangeDateTime = null,
                direction = null
            };

            // Drops the first four characters of the ID, so "abcdRCV1" gives "RCV1". A null ID
            // gives an empty string, because the null-conditional Length is null and comparing it
            // with 4 is false; an ID of four characters or fewer also gives an empty string.
            paramset.receiverID = receiverId?.Length > 4 ?  receiverId.Substring(4, receiverId.Length - 4) :string.Empty;
            // Takes the two characters that start at index 1, so "X01Y" gives "01". A null
            // qualifier, or one with a single character, gives an empty string.
            paramset.receiverQ = receiverQ?.Length > 1 ? receiverQ.Substring(1, 2) : string.Empty;
            paramset.senderID = senderId?.Length > 4 ? senderId.Substring(4, senderId.Length - 4) : string.Empty;
            paramset.senderQ = senderQ?.Length > 1 ? senderQ.Substring(1, 2) : string.Empty;
            // The control number is passed unchanged, null included.
            paramset.interchangeControlNo = interchangeControlNo;
            // The timestamp string goes through the same BizTalk date conversion as the filter
            // dates in the list queries.
            paramset.interchangeDateTime = Helper.ConvertDateTimeToBizTalkDb(interchangeDateTime);
            // All means any direction and is sent as null. Unknown text throws from the converter.
            if (direction == EDIInterchangeDirectionConstants.All)
            {
                paramset.direction = null;
            }

            else
            {
                paramset.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(direction));
            }

            return this.bamPrimaryImportDb.GetInterchangeAckDetails(paramset);
        }

        /// <summary>
        /// Fetches the functional acknowledgements that belong to one interchange, identified by
        /// its status activity ID, which is passed through as given.
        /// </summary>
        internal EDIInterchangeFunctionalAckList GetInterchangeFunctionalAckDetails(string interchangeStatusActivityId, string direction)
        {
            bts_GetFunctionalAck_Params paramset = new bts_GetFunctionalAck_Params()
            {
                interchangeStatusActivityID = null,
                direction = null
            };

            paramset.interchangeStatusActivityID = interchangeStatusActivityId;
            // Direction follows the same rule as elsewhere: All becomes null, Receive and Send
            // become their enum integers, and anything else throws.
            if (direction == EDIInterchangeDirectionConstants.All)
            {
                paramset.direction = null;
            }
            else
            {
                paramset.direction = Convert.ToInt32(ConvertEDIInterchangeDirectionConstantsToEnum(direction));
            }

            // The result comes from BAM, not from the DTA database.
            return this.bamPrimaryImportDb.GetInterchangeFunctionalAckDetails(paramset);
        }

        /// <summary>
        /// Reads transaction set message content from the DTA database rather than BAM. The content
        /// key is passed through unchanged.
        /// </summary>
        internal EDITransactionSetContentDetails GetTransactionSetContentDetails(string messageContentKey)
        {
            bts_GetTransactionSetMessageContext_Params paramset = new bts_GetTransactionSetMessageContext_Params()
            {
                messageContentKey = null
            };
            paramset.messageContentKey = messageContentKey;

            return this.bizTalkDTADb.GetTransactionSetContentDetails(paramset);
        }

        /// <summary>
        /// Passes the key straight to the DTA manager without a parameter object, and returns the
        /// same content-details type as the transaction set lookup.
        /// </summary>
        internal EDITransactionSetContentDetails GetAS2MDNMessageDetails(string messageContentKey)
        {
            return this.bizTalkDTADb.GetAS2MDNMessageDetails(messageContentKey);
        }

        #region Private Methods

        /// <summary>
        /// Strings are compared with ==, which for strings is ordinal and case-sensitive, so text
        /// that differs from a constant only in letter case does not match. Null, or any text other
        /// than the two constants, throws a plain System.Exception.
        /// </summary>
        private static EDIInterchangeDirection ConvertEDIInterchangeDirectionConstantsToEnum(string direction)
        {
            if (direction == EDIInterchangeDirectionConstants.Receive)
            {
                return EDIInterchangeDirection.Receive;
            }
            else if (direction == EDIInterchangeDirectionConstants.Send)
            {
                return EDIInterchangeDirection.Send;
            }
            else
            {
                // Callers check for All before calling, so All never reaches this converter from
                // the shown code.
                throw new Exception("Unknown EDI Interchange Direction Value");
            }

        }

        /// <summary>
        /// Maps the six interchange status strings to enum values. The interchange, transaction set
        /// and both aggregate queries all use it, so a new status has to be added here for all four
        /// to accept it.
        /// </summary>
        private static EDIInterchangeStatus ConvertEDIInterchangeStatusConstantToEnum(string status)
        {
            if (status == EDIInterchangeStatusConstants.Accepted)
            {
                return EDIInterchangeStatus.Accepted;
            }
            else if (status == EDIInterchangeStatusConstants.AcceptedWithErrors)
            {
                return EDIInterchangeStatus.AcceptedWithErrors;
            }
            else if (status == EDIInterchangeStatusConstants.Sent)
            {
                return EDIInterchangeStatus.Sent;
            }
            else if (status == EDIInterchangeStatusConstants.AckExpected)
            {
                return EDIInterchangeStatus.AckExpected;
            }
            else if (status == EDIInterchangeStatusConstants.AckNotExpected)
            {
                return EDIInterchangeStatus.AckNotExpected;
            }
            else if (status == EDIInterchangeStatusConstants.Rejected)
            {
                return EDIInterchangeStatus.Rejected;
            }
            else
            {
                // Null falls through every comparison and ends up here as well.
                throw new Exception("Unknown EDI Interchange Status Value");
            }
        }

        /// <summary>
        /// Covers four batch states. The caller handles All before this runs.
        /// </summary>
        private static EDIBatchStatus ConvertEDIBatchStatusConstantToEnum(string status)
        {
            if (status == EDIBatchStatusConstants.Defined)
            {
                return EDIBatchStatus.Defined;
            }
            else if (status == EDIBatchStatusConstants.Active)
            {
                return EDIBatchStatus.Active;
            }
            else if (status == EDIBatchStatusConstants.Released)
            {
                return EDIBatchStatus.Released;
            }
            else if (status == EDIBatchStatusConstants.Completed)
            {
                return EDIBatchStatus.Completed;
            }
            else
            {
                // Any text outside the four batch constants, and null, throws here, which aborts
                // GetBatchStatusRecords.
                throw new Exception("Unknown EDI Batch Status Value");
            }
        }

        /// <summary>
        /// Only X12 and EDIFACT are known; any other value throws.
        /// </summary>
        private static EDIEncodingType ConvertEDIEncodingTypeConstantToEnum(string encoding)
        {
            if (encoding == EDIEncodingTypeConstants.X12)
            {
                return EDIEncodingType.X12;
            }
            else if (encoding == EDIEncodingTypeConstants.EDIFACT)
            {
                return EDIEncodingType.EDIFACT;
            }
            else
            {
                throw new Exception("Unknown EDI Encoding Type Value");
            }
        }

        /// <summary>
        /// Covers six AS2 and MDN states, including the two cases where resending ran out of
        /// attempts or of time.
        /// </summary>
        private static EDIAS2MDNMessageStatus ConvertEDIAS2MDNMessageStatusConstantsToEnum(string status)
        {
            if (status == EDIAS2MDNMessageStatusConstants.AcknowledgedProcessed)
            {
                return EDIAS2MDNMessageStatus.AcknowledgedProcessed;
            }
            else if (status == EDIAS2MDNMessageStatusConstants.AcknowledgedRejected)
            {
                return EDIAS2MDNMessageStatus.AcknowledgedRejected;
            }
            else if (status == EDIAS2MDNMessageStatusConstants.ProcessedMDNPending)
            {
                return EDIAS2MDNMessageStatus.ProcessedMDNPending;
            }
            else if (status == EDIAS2MDNMessageStatusConstants.ProcessedMDNNotExpected)
            {
                return EDIAS2MDNMessageStatus.ProcessedMDNNotExpected;
            }
            else if (status == EDIAS2MDNMessageStatusConstants.ProcessedNotAcknowledgedResendAttemptsExceeded)
            {
                return EDIAS2MDNMessageStatus.ProcessedNotAcknowledgedResendAttemptsExceeded;
            }
            else if (status == EDIAS2MDNMessageStatusConstants.ProcessedNotAcknowledgedResendDurationExceeded)
            {
                return EDIAS2MDNMessageStatus.ProcessedNotAcknowledgedResendDurationExceeded;
            }
            else
            {
                throw new Exception("Unknown EDI AS2/MDN Message Status Value");
            }
        }

        /// <summary>
        /// Compares the string it receives with the three functional acknowledgement status
        /// constants. GetFunctionalAckStatusDetials calls it for every AckStatus descriptor without
        /// checking for All first.
        /// </summary>
        private static FunctionalAckStatus ConvertEDIFunctionalAckStatusConstantsToEnum(string direction)
        {
            if (direction == EDIFunctionalACKStatusConstants.Accepted)
            {
                return FunctionalAckStatus.Accepted;
            }
            else if (direction == EDIFunctionalACKStatusConstants.Rejected)
            {
                return FunctionalAckStatus.Rejected;
            }
            else if (direction == EDIFunctionalACKStatusConstants.AckExpected)
            {
                return FunctionalAckStatus.AckExpected;
            }
            else
            {
                throw new Exception("Unknown EDI Functional Ack Status Value");
            }
        }
        #endregion
    }

    /// <summary>
    /// Groups interchange acknowledgement property names as internal static strings, each holding
    /// text equal to its own field name; for example, ControlID holds "ControlID".
    /// </summary>
    internal struct EDIInterchangeAckPropertyName
    {
        internal static string ControlID = "ControlID";

        internal static string Direction = "Direction";

        internal static string InterchangeDateTime = "InterchangeDateTime";

        internal static string ReceiverParty = "ReceiverParty";

        internal static string SenderParty = "SenderParty";

        internal static string Status = "Status";
    }
}
