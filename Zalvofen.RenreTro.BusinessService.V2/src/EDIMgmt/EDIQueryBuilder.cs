/*
 * Builds the metadata for seven EDI status and report queries: a catalog of query definitions, the
 * filterable properties of each query, and the allowed values for the properties that are shown as
 * picklists. A caller takes a queryType from GetEDIQueryDefinitionCollection and passes it to
 * GetPropertyListForQuery to get property descriptors. For each descriptor flagged isList, the
 * caller then passes the same queryType and the property's string to GetValueListForProperty to
 * fill the picklist. Each call builds new list and descriptor objects, so one caller's changes
 * never leak into another call's result.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Stateless apart from the setting captured at construction; every public-facing member takes
    /// the query type as an argument, so one instance can serve any mix of queries in any order.
    /// </summary>
    internal class EDIQueryBuilder
    {
        /// <summary>
        /// Environment setting handed in by the constructor and kept for the lifetime of the
        /// builder; it is assigned once and never replaced.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;

        internal EDIQueryBuilder(BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
        }

        /// <summary>
        /// Returns the fixed catalog of seven queries, each pairing a display alias with the
        /// EDIQueryType value that the other two internal methods switch on.
        /// </summary>
        internal EDIQueryDefinitionList GetEDIQueryDefinitionCollection()
        {
            // A fresh list is built per call, so adding or removing entries in the returned
            // collection does not change what the next caller receives.
            EDIQueryDefinitionList definitionCollection = new EDIQueryDefinitionList();
            definitionCollection.Add(new EDIQueryDefinition() { queryAlias = "Interchange/ACK Status", queryType = EDIQueryType.Interchange });
            definitionCollection.Add(new EDIQueryDefinition() { queryAlias = "Batch Status", queryType = EDIQueryType.Batch });
            definitionCollection.Add(new EDIQueryDefinition() { queryAlias = "AS2/MDN Status", queryType = EDIQueryType.AS2 });
            definitionCollection.Add(new EDIQueryDefinition() { queryAlias = "Transaction Set Details", queryType = EDIQueryType.TransactionSetDetails });
            definitionCollection.Add(new EDIQueryDefinition() { queryAlias = "Interchange Aggregate Report", queryType = EDIQueryType.InterchangeAggregateReport });
            definitionCollection.Add(new EDIQueryDefinition() { queryAlias = "Transaction Set Aggregate Report", queryType = EDIQueryType.TransactionSetAggregateReport });
            definitionCollection.Add(new EDIQueryDefinition() { queryAlias = "Functional ACK Status", queryType = EDIQueryType.FunctionalAckStatus });

            return definitionCollection;
        }

        /// <summary>
        /// Dispatches on queryType to the matching static builder. For example, EDIQueryType.Batch
        /// yields five descriptors: one DateTime property, two string properties flagged as lists,
        /// one flagged for autocomplete and one plain string.
        /// </summary>
        internal PropertyInfoList GetPropertyListForQuery(EDIQueryType queryType)
        {
            switch (queryType)
            {
                case EDIQueryType.Interchange:
                    return GetPropertyListForInterchangeAckStatus();
                case EDIQueryType.Batch:
                    return GetPropertyListForBatchStatus();
                case EDIQueryType.AS2:
                    return GetPropertyListForAS2MDNStatus();
                case EDIQueryType.TransactionSetDetails:
                    return GetPropertyListForTransactionSetDetails();
                case EDIQueryType.InterchangeAggregateReport:
                    return GetPropertyListForInterchangeAggregateReport();
                case EDIQueryType.TransactionSetAggregateReport:
                    return GetPropertyListForTransactionSetAggregateReport();
                case EDIQueryType.FunctionalAckStatus:
                    return GetPropertyListForFunctionalAckStatus();
                // Reached only for values outside the seven cataloged types, such as an integer
                // cast to EDIQueryType; it throws a plain System.Exception rather than returning
                // an empty list.
                default:
                    throw new System.Exception("Unknown EDI Query Type");
            }
        }

        /// <summary>
        /// Resolves the picklist for one property of one query by first matching queryType and then
        /// comparing propertyName with that query's constant strings. Any pairing not listed,
        /// including a property that exists but is not a list, throws NotImplementedException.
        /// Comparison uses the string == operator, so it is ordinal and case-sensitive.
        /// </summary>
        internal ValueList GetValueListForProperty(EDIQueryType queryType, string propertyName)
        {
            // Interchange, TransactionSetDetails and both aggregate reports all serve Direction
            // and Status from the same two shared builders, so editing DirectionValueList or
            // StatusValueList changes all four queries at once.
            if (queryType == EDIQueryType.Interchange)
            {
                // Direction and Status are the two Interchange properties that
                // GetPropertyListForInterchangeAckStatus marks with isList true.
                if (propertyName == EDIInterchangeAckPropertyName.Direction)
                    return this.DirectionValueList();
                else if (propertyName == EDIInterchangeAckPropertyName.Status)
                    return this.StatusValueList();
                else
                    throw new System.NotImplementedException("Property Name unknown for EDI Query" + propertyName);
            }
            else if (queryType == EDIQueryType.Batch)
            {
                // Both Batch picklists are keyed by EDIBatchStatusPropertyName constants, which
                // match the name fields set in GetPropertyListForBatchStatus.
                if (propertyName == EDIBatchStatusPropertyName.BatchStatus)
                    return this.BatchStatusValueList();
                else if (propertyName == EDIBatchStatusPropertyName.EDIEncodingType)
                    return this.EDIEncodingTypeValueList();
                else
                    throw new System.NotImplementedException("Property Name unknown for EDI Query" + propertyName);
            }
            else if (queryType == EDIQueryType.AS2)
            {
                // For AS2, propertyName is compared with the EDIAS2MDNStatusPropertyAlias
                // constants, so the string passed in must equal one of those alias values for a
                // list to be returned.
                if (propertyName == EDIAS2MDNStatusPropertyAlias.MessageStatus)
                    return this.AS2MDNMessageStatusValueList();
                else if (propertyName == EDIAS2MDNStatusPropertyAlias.Direction)
                    return this.DirectionValueList();
                else
                    throw new System.NotImplementedException("Property Name unknown for EDI Query" + propertyName);
            }
            else if (queryType == EDIQueryType.TransactionSetDetails)
            {
                // Because the first check returns, the following if behaves like else-if even
                // without the else keyword.
                if (propertyName == EDITransactionSetDetailPropertyName.Direction)
                    return this.DirectionValueList();
                if (propertyName == EDITransactionSetDetailPropertyName.Status)
                    return this.StatusValueList();
                else
                    throw new System.NotImplementedException("Property Name unknown for EDI Query" + propertyName);
            }
            else if (queryType == EDIQueryType.InterchangeAggregateReport)
            {
                // Same Direction and Status handling as the transaction set branch, but keyed by
                // the interchange aggregate report's own name constants.
                if (propertyName == EDIInterchangeAggregateReportPropertyName.Direction)
                    return this.DirectionValueList();
                if (propertyName == EDIInterchangeAggregateReportPropertyName.Status)
                    return this.StatusValueList();
                else
                    throw new System.NotImplementedException("Property Name unknown for EDI Query" + propertyName);
            }
            else if (queryType == EDIQueryType.TransactionSetAggregateReport)
            {
                if (propertyName == EDITransactionSetAggregateReportPropertyName.Direction)
                    return this.DirectionValueList();
                if (propertyName == EDITransactionSetAggregateReportPropertyName.Status)
                    return this.StatusValueList();
                else
                    throw new System.NotImplementedException("Property Name unknown for EDI Query" + propertyName);
            }
            else if (queryType == EDIQueryType.FunctionalAckStatus)
            {
                // Functional ACK matching also uses the alias constants; AckStatus gets its own
                // three-value list rather than the shared status list.
                if (propertyName == EDIFunctionalAckStatusReportPropertyAlias.Direction)
                    return this.DirectionValueList();
                // Any string other than the Direction or AckStatus alias, such as the agreement
                // name, falls through to the exception.
                if (propertyName == EDIFunctionalAckStatusReportPropertyAlias.AckStatus)
                    return this.EDIFunctionalACKStatusValueList();
                else
                    throw new System.NotImplementedException("Property Name unknown for EDI Query" + propertyName);
            }
            else
                throw new System.NotImplementedException("Query Type unknown.");
        }

        #region Private Methods to build query properties for different query types

        /// <summary>
        /// Six descriptors for the interchange/ACK query: two picklists (Direction, Status), two
        /// autocomplete party fields, one free-text control ID and one DateTime.
        /// </summary>
        private static PropertyInfoList GetPropertyListForInterchangeAckStatus()
        {
            PropertyInfoList propertyInfoList = new PropertyInfoList();
            // The flag arguments are isList, then isAutoComplete; false, false gives a plain
            // free-text filter.
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIInterchangeAckPropertyName.ControlID, EDIInterchangeAckPropertyAlias.ControlID, false, false));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIInterchangeAckPropertyName.Direction, EDIInterchangeAckPropertyAlias.Direction, true, false));
            // DateTime descriptors carry no list or autocomplete flags, so a caller never asks
            // GetValueListForProperty for them.
            propertyInfoList.Add(EDIQueryBuilder.AddDateTimeProperty(EDIInterchangeAckPropertyName.InterchangeDateTime, EDIInterchangeAckPropertyAlias.InterchangeDateTime));
            // Party fields are autocomplete but not lists, so GetValueListForProperty has no
            // branch for them and would throw if called with them.
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIInterchangeAckPropertyName.ReceiverParty, EDIInterchangeAckPropertyAlias.ReceiverParty, false, true));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIInterchangeAckPropertyName.SenderParty, EDIInterchangeAckPropertyAlias.SenderParty, false, true));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIInterchangeAckPropertyName.Status, EDIInterchangeAckPropertyAlias.Status, true, false));
            return propertyInfoList;
        }

        /// <summary>
        /// Batch is the only query with a destination party instead of sender/receiver parties, and
        /// the only one whose second picklist is the encoding type.
        /// </summary>
        private static PropertyInfoList GetPropertyListForBatchStatus()
        {
            PropertyInfoList propertyInfoList = new PropertyInfoList();
            propertyInfoList.Add(EDIQueryBuilder.AddDateTimeProperty(EDIBatchStatusPropertyName.ActivationDateTime, EDIBatchStatusPropertyAlias.ActivationDateTime));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIBatchStatusPropertyName.BatchName, EDIBatchStatusPropertyAlias.BatchName, false, false));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIBatchStatusPropertyName.BatchStatus, EDIBatchStatusPropertyAlias.BatchStatus, true, false));
            // The destination party is the single autocomplete field for batches.
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIBatchStatusPropertyName.DestinationParty, EDIBatchStatusPropertyAlias.DestinationParty, false, true));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIBatchStatusPropertyName.EDIEncodingType, EDIBatchStatusPropertyAlias.EDIEncodingType, true, false));
            return propertyInfoList;
        }

        /// <summary>
        /// Six AS2/MDN descriptors. The name fields come from the EDIAS2MDNStatusPropertyName
        /// constants, while GetValueListForProperty matches this query against the alias constants.
        /// </summary>
        private static PropertyInfoList GetPropertyListForAS2MDNStatus()
        {
            PropertyInfoList propertyInfoList = new PropertyInfoList();
            propertyInfoList.Add(EDIQueryBuilder.AddDateTimeProperty(EDIAS2MDNStatusPropertyName.AS2MessageDateTime, EDIAS2MDNStatusPropertyAlias.AS2MessageDateTime));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIAS2MDNStatusPropertyName.AS2MessageID, EDIAS2MDNStatusPropertyAlias.AS2MessageID, false, false));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIAS2MDNStatusPropertyName.Direction, EDIAS2MDNStatusPropertyAlias.Direction, true, false));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIAS2MDNStatusPropertyName.MessageStatus, EDIAS2MDNStatusPropertyAlias.MessageStatus, true, false));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIAS2MDNStatusPropertyName.ReceiverParty, EDIAS2MDNStatusPropertyAlias.ReceiverParty, false, true));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIAS2MDNStatusPropertyName.SenderParty, EDIAS2MDNStatusPropertyAlias.SenderParty, false, true));
            return propertyInfoList;
        }

        /// <summary>
        /// Eight descriptors, the most of any query: the interchange fields plus the transaction
        /// set correlation ID and transaction set ID as free-text filters.
        /// </summary>
        private static PropertyInfoList GetPropertyListForTransactionSetDetails()
        {
            PropertyInfoList propertyInfoList = new PropertyInfoList();
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDITransactionSetDetailPropertyName.ControlID, EDITransactionSetDetailPropertyAlias.ControlID, false, false));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDITransactionSetDetailPropertyName.Direction, EDITransactionSetDetailPropertyAlias.Direction, true, false));
            propertyInfoList.Add(EDIQueryBuilder.AddDateTimeProperty(EDITransactionSetDetailPropertyName.InterchangeDateTime, EDITransactionSetDetailPropertyAlias.InterchangeDateTime));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDITransactionSetDetailPropertyName.ReceiverParty, EDITransactionSetDetailPropertyAlias.ReceiverParty, false, true));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDITransactionSetDetailPropertyName.SenderParty, EDITransactionSetDetailPropertyAlias.SenderParty, false, true));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDITransactionSetDetailPropertyName.Status, EDITransactionSetDetailPropertyAlias.Status, true, false));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDITransactionSetDetailPropertyName.TransactionSetCorrelationId, EDITransactionSetDetailPropertyAlias.TransactionSetCorrelationId, false, false));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDITransactionSetDetailPropertyName.TransactionSetID, EDITransactionSetDetailPropertyAlias.TransactionSetID, false, false));
            return propertyInfoList;
        }

        /// <summary>
        /// Five descriptors with no ID fields; only Direction and Status are picklists.
        /// </summary>
        private static PropertyInfoList GetPropertyListForInterchangeAggregateReport()
        {
            PropertyInfoList propertyInfoList = new PropertyInfoList();
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIInterchangeAggregateReportPropertyName.Direction, EDIInterchangeAggregateReportPropertyAlias.Direction, true, false));
            propertyInfoList.Add(EDIQueryBuilder.AddDateTimeProperty(EDIInterchangeAggregateReportPropertyName.InterchangeDateTime, EDIInterchangeAggregateReportPropertyAlias.InterchangeDateTime));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIInterchangeAggregateReportPropertyName.ReceiverParty, EDIInterchangeAggregateReportPropertyAlias.ReceiverParty, false, true));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIInterchangeAggregateReportPropertyName.SenderParty, EDIInterchangeAggregateReportPropertyAlias.SenderParty, false, true));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIInterchangeAggregateReportPropertyName.Status, EDIInterchangeAggregateReportPropertyAlias.Status, true, false));

            return propertyInfoList;
        }

        /// <summary>
        /// Same shape as the interchange aggregate report, built from the transaction set aggregate
        /// report's constants.
        /// </summary>
        private static PropertyInfoList GetPropertyListForTransactionSetAggregateReport()
        {
            PropertyInfoList propertyInfoList = new PropertyInfoList();
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDITransactionSetAggregateReportPropertyName.Direction, EDITransactionSetAggregateReportPropertyAlias.Direction, true, false));
            propertyInfoList.Add(EDIQueryBuilder.AddDateTimeProperty(EDITransactionSetAggregateReportPropertyName.InterchangeDateTime, EDITransactionSetAggregateReportPropertyAlias.InterchangeDateTime));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDITransactionSetAggregateReportPropertyName.ReceiverParty, EDITransactionSetAggregateReportPropertyAlias.ReceiverParty, false, true));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDITransactionSetAggregateReportPropertyName.SenderParty, EDITransactionSetAggregateReportPropertyAlias.SenderParty, false, true));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDITransactionSetAggregateReportPropertyName.Status, EDITransactionSetAggregateReportPropertyAlias.Status, true, false));
            return propertyInfoList;
        }

        /// <summary>
        /// Seven descriptors; here AckStatus takes the picklist role that Status plays in the other
        /// interchange-style queries.
        /// </summary>
        private static PropertyInfoList GetPropertyListForFunctionalAckStatus()
        {
            PropertyInfoList propertyInfoList = new PropertyInfoList();
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIFunctionalAckStatusReportPropertyName.Direction, EDIFunctionalAckStatusReportPropertyAlias.Direction, true, false));
            propertyInfoList.Add(EDIQueryBuilder.AddDateTimeProperty(EDIFunctionalAckStatusReportPropertyName.InterchangeDateTime, EDIFunctionalAckStatusReportPropertyAlias.InterchangeDateTime));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIFunctionalAckStatusReportPropertyName.ReceiverParty, EDIFunctionalAckStatusReportPropertyAlias.ReceiverParty, false, true));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIFunctionalAckStatusReportPropertyName.SenderParty, EDIFunctionalAckStatusReportPropertyAlias.SenderParty, false, true));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIFunctionalAckStatusReportPropertyName.AckStatus, EDIFunctionalAckStatusReportPropertyAlias.AckStatus, true, false));
            // The filter key comes from interchangeControlNo while the display label comes from
            // InterchangeID, so the two strings come from differently named constants.
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIFunctionalAckStatusReportPropertyName.interchangeControlNo, EDIFunctionalAckStatusReportPropertyAlias.InterchangeID, false, false));
            propertyInfoList.Add(EDIQueryBuilder.AddStringProperty(EDIFunctionalAckStatusReportPropertyName.AgreementName, EDIFunctionalAckStatusReportPropertyAlias.AgreementName, false, false));
            return propertyInfoList;
        }

        /// <summary>
        /// Shared factory for string descriptors; displayName is stored in alias, which is the
        /// field the picklist matching in GetValueListForProperty uses for AS2 and functional ACK.
        /// </summary>
        private static PropertyInfo AddStringProperty(string name, string displayName, bool isList, bool isAutoComplete)
        {
            return new PropertyInfo() { name = name, alias = displayName, dataType = PropertyDataType.String, isList = isList, isAutoComplete = isAutoComplete };
        }

        /// <summary>
        /// DateTime descriptors leave isList and isAutoComplete unset, so those fields keep
        /// whatever defaults PropertyInfo gives them.
        /// </summary>
        private static PropertyInfo AddDateTimeProperty(string name, string displayName)
        {
            return new PropertyInfo() { name = name, alias = displayName, dataType = PropertyDataType.DateTime };
        }

        #endregion

        #region Private Value List'ers

        /// <summary>
        /// Three direction values shared by every query that has a Direction picklist.
        /// </summary>
        private ValueList DirectionValueList()
        {
            ValueList valueList = new ValueList();
            valueList.Add(EDIInterchangeDirectionConstants.All);
            valueList.Add(EDIInterchangeDirectionConstants.Receive);
            valueList.Add(EDIInterchangeDirectionConstants.Send);
            // Sort runs after every value is added, so the returned order comes from the sort
            // rather than from the order of the Add calls; reordering the Add lines has no effect
            // on the result.
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Seven interchange status values, including All, used by Interchange,
        /// TransactionSetDetails and both aggregate reports.
        /// </summary>
        private ValueList StatusValueList()
        {
            ValueList valueList = new ValueList();
            valueList.Add(EDIInterchangeStatusConstants.Accepted);
            valueList.Add(EDIInterchangeStatusConstants.AcceptedWithErrors);
            valueList.Add(EDIInterchangeStatusConstants.Sent);
            valueList.Add(EDIInterchangeStatusConstants.All);
            valueList.Add(EDIInterchangeStatusConstants.AckExpected);
            valueList.Add(EDIInterchangeStatusConstants.AckNotExpected);
            valueList.Add(EDIInterchangeStatusConstants.Rejected);
            // The sort places All among the other values instead of keeping it in the fourth
            // position where it was added.
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Five batch lifecycle values, including All.
        /// </summary>
        private ValueList BatchStatusValueList()
        {
            ValueList valueList = new ValueList();
            valueList.Add(EDIBatchStatusConstants.Defined);
            valueList.Add(EDIBatchStatusConstants.Active);
            valueList.Add(EDIBatchStatusConstants.Released);
            valueList.Add(EDIBatchStatusConstants.Completed);
            valueList.Add(EDIBatchStatusConstants.All);
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Two encoding types plus All, used only for the Batch encoding-type picklist.
        /// </summary>
        private ValueList EDIEncodingTypeValueList()
        {
            ValueList valueList = new ValueList();
            valueList.Add(EDIEncodingTypeConstants.X12);
            valueList.Add(EDIEncodingTypeConstants.EDIFACT);
            valueList.Add(EDIEncodingTypeConstants.All);
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Seven AS2 message status values, covering the processed, acknowledged and resend-limit
        /// outcomes.
        /// </summary>
        private ValueList AS2MDNMessageStatusValueList()
        {
            ValueList valueList = new ValueList();
            valueList.Add(EDIAS2MDNMessageStatusConstants.All);
            valueList.Add(EDIAS2MDNMessageStatusConstants.AcknowledgedProcessed);
            valueList.Add(EDIAS2MDNMessageStatusConstants.AcknowledgedRejected);
            valueList.Add(EDIAS2MDNMessageStatusConstants.ProcessedMDNPending);
            valueList.Add(EDIAS2MDNMessageStatusConstants.ProcessedMDNNotExpected);
            valueList.Add(EDIAS2MDNMessageStatusConstants.ProcessedNotAcknowledgedResendAttemptsExceeded);
            valueList.Add(EDIAS2MDNMessageStatusConstants.ProcessedNotAcknowledgedResendDurationExceeded);
            valueList.Sort();
            return valueList;
        }

        /// <summary>
        /// Only three values and no All entry, unlike every other picklist here, so a functional
        /// ACK status filter always names one specific status.
        /// </summary>
        private ValueList EDIFunctionalACKStatusValueList()
        {
            ValueList valueList = new ValueList();
            valueList.Add(EDIFunctionalACKStatusConstants.Accepted);
            valueList.Add(EDIFunctionalACKStatusConstants.Rejected);
            valueList.Add(EDIFunctionalACKStatusConstants.AckExpected);
            valueList.Sort();
            return valueList;
        }

        #endregion
    }
}
