/*
 * Supplies the metadata that describes EDI status and report queries: which queries exist, which
 * properties each query exposes, and which values a list-type property may take. A caller takes a
 * query type from the definition list and passes it to GetPropertyListForQuery to get that query's
 * properties. For any property flagged as a list it then calls GetValueListForProperty with the
 * same query type and the property name. Each public call dispatches on the query type to a
 * private static builder. That builder creates a new collection on every call, so the instance
 * shares no mutable state between calls.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using Zalvofen.RenreTro.BusinessService.V2.EDIMgmt;

namespace Zalvofen.RenreTro.BusinessService.EDIMgmt
{
    /// <summary>
    /// Instances are created with an environment setting, and all of their query metadata is
    /// constant data built on demand by static helpers.
    /// </summary>
    internal class EDIQueryBuilder
    {
        Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting setting;

        /// <summary>
        /// Only stores the setting; no validation is done here, so a null setting is accepted as
        /// given.
        /// </summary>
        internal EDIQueryBuilder(Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
        }

        /// <summary>
        /// Returns the seven supported queries as display alias and enum pairs, in the order a
        /// caller would list them. Every queryType placed here has a matching case in
        /// GetPropertyListForQuery, so any definition from this list can be passed straight back
        /// without reaching the default branch. A new list is built on each call, so a caller that
        /// edits the result does not affect later callers.
        /// </summary>
        internal Zalvofen.RenreTro.BusinessService.EntityObjects.EDIQueryDefinitionList GetEDIQueryDefinitionCollection()
        {
            Zalvofen.RenreTro.BusinessService.EntityObjects.EDIQueryDefinitionList queryDefinitionCollection = new Zalvofen.RenreTro.BusinessService.EntityObjects.EDIQueryDefinitionList()
                    {
                        new Zalvofen.RenreTro.BusinessService.EntityObjects.EDIQueryDefinition() { queryAlias = "Interchange/ACK Status", queryType= EDIQueryType.InterchangeAckStatus },
                        new Zalvofen.RenreTro.BusinessService.EntityObjects.EDIQueryDefinition() { queryAlias = "Batch Status", queryType= EDIQueryType.BatchStatus},
                        new Zalvofen.RenreTro.BusinessService.EntityObjects.EDIQueryDefinition() { queryAlias = "AS2/MDN Status", queryType= EDIQueryType.AS2MDNStatus},
                        new Zalvofen.RenreTro.BusinessService.EntityObjects.EDIQueryDefinition() { queryAlias = "Transaction Set Details", queryType= EDIQueryType.TransactionSetDetails},
                        new Zalvofen.RenreTro.BusinessService.EntityObjects.EDIQueryDefinition() { queryAlias = "Interchange Aggregate Report", queryType= EDIQueryType.InterchangeAggregateReport},
                        new Zalvofen.RenreTro.BusinessService.EntityObjects.EDIQueryDefinition() { queryAlias = "Transaction Set Aggregate Report", queryType= EDIQueryType.TransactionSetAggregateReport},
                        new Zalvofen.RenreTro.BusinessService.EntityObjects.EDIQueryDefinition() { queryAlias = "Functional ACK Status", queryType= EDIQueryType.FunctionalAckStatus}
                    };

            // The returned list is never empty; it always holds exactly the seven entries declared
            // above.
            return queryDefinitionCollection;
        }


        /// <summary>
        /// Maps a query type to its property list by delegating to one private builder per type.
        /// Each builder returns a freshly allocated PropertyInfoList, so repeated calls for the
        /// same type give equal but separate collections.
        /// </summary>
        internal Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList GetPropertyListForQuery(EDIQueryType queryType)
        {
            switch (queryType)
            {
                case EDIQueryType.InterchangeAckStatus:
                    return GetPropertyListForInterchangeAckStatus();

                case EDIQueryType.BatchStatus:
                    return GetPropertyListForBatchStatus();

                case EDIQueryType.AS2MDNStatus:
                    return GetPropertyListForAS2MDNStatus();

                case EDIQueryType.TransactionSetDetails:
                    return GetPropertyListForTransactionSetDetails();

                case EDIQueryType.InterchangeAggregateReport:
                    return GetPropertyListForInterchangeAggregateReport();

                case EDIQueryType.TransactionSetAggregateReport:
                    return GetPropertyListForTransactionSetAggregateReport();

                case EDIQueryType.FunctionalAckStatus:
                    return GetPropertyListForFunctionalAckStatus();
                // Reached only by an EDIQueryType value with no case above, for example an integer
                // cast to the enum, because every value used in the definition list is handled. A
                // plain Exception is thrown here, while GetValueListForProperty throws
                // NotImplementedException for an unknown type, so a caller catching errors from
                // both methods must handle both exception types.
                default:
                    throw new Exception("Unknown EDI Query Type");
            }
        }

        /// <summary>
        /// Returns the allowed values for one list-type property of a query. Matching first selects
        /// the query type, then compares propertyName with string equality against that query's
        /// constants, so the match is exact and case-sensitive. A null or unmatched name drops into
        /// that branch's else and throws. The value lists are built fresh and sorted on every call.
        /// </summary>
        internal Zalvofen.RenreTro.BusinessService.EntityObjects.ValueList GetValueListForProperty(EDIQueryType queryType, string propertyName)
        {
            // Direction and Status are the two properties this query's property list builds with
            // isList set to true, and they are the only names answered here.
            if (queryType == EDIQueryType.InterchangeAckStatus)
            {
                if (propertyName == EDIInterchangeAckPropertyName.Direction)
                {
                    return DirectionValueList();
                }
                else if (propertyName == EDIInterchangeAckPropertyName.Status)
                {
                    return StatusValueList();
                }
                else
                {
                    // The name is concatenated straight after the text with no separator. For a
                    // null name, string concatenation appends nothing, so the message does not
                    // show which value was passed.
                    throw new NotImplementedException("Property Name unknown for EDI Query" + propertyName);
                }

            }
            else if (queryType == EDIQueryType.BatchStatus)
            {
                // Batch queries have no Direction list; only batch status and encoding type are
                // served, matching the two list-flagged properties in
                // GetPropertyListForBatchStatus.
                if (propertyName == EDIBatchStatusPropertyName.BatchStatus)
                {
                    return BatchStatusValueList();
                }
                else if (propertyName == EDIBatchStatusPropertyName.EDIEncodingType)
                {
                    return EDIEncodingTypeValueList();
                }
                else
                {
                    throw new NotImplementedException("Property Name unknown for EDI Query" + propertyName);
                }

            }
            else if (queryType == EDIQueryType.AS2MDNStatus)
            {
                // Message status gets its own AS2/MDN value list, while Direction reuses the
                // shared direction values used by five of the seven query types.
                if (propertyName == EDIAS2MDNStatusPropertyAlias.MessageStatus)
                {
                    return AS2MDNMessageStatusValueList();
                }
                else if (propertyName == EDIAS2MDNStatusPropertyAlias.Direction)
                {
                    return DirectionValueList();
                }
                else
                {
                    throw new NotImplementedException("Property Name unknown for EDI Query" + propertyName);
                }
            }
            else if (queryType == EDIQueryType.TransactionSetDetails)
            {
                // Transaction set details use the same direction and interchange status value
                // lists as the interchange query, so a change to either helper affects both.
                if (propertyName == EDITransactionSetDetailPropertyName.Direction)
                {
                    return DirectionValueList();
                }
                else if (propertyName == EDITransactionSetDetailPropertyName.Status)
                {
                    return StatusValueList();
                }
                else
                {
                    throw new NotImplementedException("Property Name unknown for EDI Query" + propertyName);
                }

            }
            else if (queryType == EDIQueryType.InterchangeAggregateReport)
            {
                // Both aggregate reports offer the same two lists as the interchange query:
                // direction and the shared interchange status values.
                if (propertyName == EDIInterchangeAggregateReportPropertyName.Direction)
                {
                    return DirectionValueList();
                }
                else if (propertyName == EDIInterchangeAggregateReportPropertyName.Status)
                {
                    return StatusValueList();
                }
                else
                {
                    throw new NotImplementedException("Property Name unknown for EDI Query" + propertyName);
                }
            }
            else if (queryType == EDIQueryType.TransactionSetAggregateReport)
            {
                if (propertyName == EDITransactionSetAggregateReportPropertyName.Direction)
                {
                    return DirectionValueList();
                }
                else if (propertyName == EDITransactionSetAggregateReportPropertyName.Status)
                {
                    return StatusValueList();
                }
                else
                {
                    throw new NotImplementedException("Property Name unknown for EDI Query" + propertyName);
                }
            }
            else if (queryType == EDIQueryType.FunctionalAckStatus)
            {
                // Functional acknowledgement queries pair the shared direction values with their
                // own acknowledgement status list, not the interchange status list.
                if (propertyName == EDIFunctionalAckStatusReportPropertyAlias.Direction)
                {
                    return DirectionValueList();
                }
                else if (propertyName == EDIFunctionalAckStatusReportPropertyAlias.AckStatus)
                {
                    return EDIFunctionalACKStatusValueList();
                }
                else
                {
                    throw new NotImplementedException("Property Name unknown for EDI Query" + propertyName);
                }
            }
            else
            {
                // Reached only by a query type outside the seven handled above. It throws
                // NotImplementedException, unlike the plain Exception thrown by
                // GetPropertyListForQuery for the same situation.
                throw new NotImplementedException("Query Type unknown.");
            }

        }

        #region Private Methods
        /// <summary>
        /// Builds the interchange acknowledgement property list. Direction and Status are flagged
        /// as lists, the two parties are flagged for autocomplete, the control ID is a free string,
        /// and the interchange time is a date-time property.
        /// </summary>
        private static Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList GetPropertyListForInterchangeAckStatus()
        {
            // The collection initializer adds entries in the written order, and that order is the
            // order of the returned list.
            Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList propertyInfoCollection = new Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList()
            {
                AddStringProperty(EDIInterchangeAckPropertyName.ControlID, EDIInterchangeAckPropertyAlias.ControlID, false, false),
                AddStringProperty(EDIInterchangeAckPropertyName.Direction, EDIInterchangeAckPropertyAlias.Direction, true, false),
                AddDateTimeProperty(EDIInterchangeAckPropertyName.InterchangeDateTime, EDIInterchangeAckPropertyAlias.InterchangeDateTime),
                AddStringProperty(EDIInterchangeAckPropertyName.ReceiverParty, EDIInterchangeAckPropertyAlias.ReceiverParty, false, true),
                AddStringProperty(EDIInterchangeAckPropertyName.SenderParty, EDIInterchangeAckPropertyAlias.SenderParty, false, true),
                AddStringProperty(EDIInterchangeAckPropertyName.Status, EDIInterchangeAckPropertyAlias.Status, true, false)
            };
            return propertyInfoCollection;
        }

        /// <summary>
        /// Builds the batch status properties. Batch status and encoding type are list properties,
        /// destination party autocompletes, the batch name is free text, and the activation time is
        /// a date-time property.
        /// </summary>
        private static Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList GetPropertyListForBatchStatus()
        {
            Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList propertyInfoCollection = new Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList()
            {
                AddDateTimeProperty(EDIBatchStatusPropertyName.ActivationDateTime, EDIBatchStatusPropertyAlias.ActivationDateTime),
                AddStringProperty(EDIBatchStatusPropertyName.BatchName, EDIBatchStatusPropertyAlias.BatchName, false,false),
                AddStringProperty(EDIBatchStatusPropertyName.BatchStatus, EDIBatchStatusPropertyAlias.BatchStatus, true, false),
                AddStringProperty(EDIBatchStatusPropertyName.DestinationParty, EDIBatchStatusPropertyAlias.DestinationParty, false, true),
                AddStringProperty(EDIBatchStatusPropertyName.EDIEncodingType, EDIBatchStatusPropertyAlias.EDIEncodingType, true, false)
            };
            return propertyInfoCollection;
        }

        /// <summary>
        /// Builds the AS2/MDN status properties. Direction and message status are list properties,
        /// sender and receiver autocomplete, and the message ID is a free string.
        /// </summary>
        private static Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList GetPropertyListForAS2MDNStatus()
        {
            Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList propertyInfoCollection = new Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList()
            {
                AddDateTimeProperty(EDIAS2MDNStatusPropertyName.AS2MessageDateTime, EDIAS2MDNStatusPropertyAlias.AS2MessageDateTime),
                AddStringProperty(EDIAS2MDNStatusPropertyName.AS2MessageID, EDIAS2MDNStatusPropertyAlias.AS2MessageID, false, false),
                AddStringProperty(EDIAS2MDNStatusPropertyName.Direction, EDIAS2MDNStatusPropertyAlias.Direction, true, false),
                AddStringProperty(EDIAS2MDNStatusPropertyName.MessageStatus, EDIAS2MDNStatusPropertyAlias.MessageStatus, true, false),
                AddStringProperty(EDIAS2MDNStatusPropertyName.ReceiverParty, EDIAS2MDNStatusPropertyAlias.ReceiverParty, false, true),
                AddStringProperty(EDIAS2MDNStatusPropertyName.SenderParty, EDIAS2MDNStatusPropertyAlias.SenderParty, false, true)
            };
            return propertyInfoCollection;
        }

        /// <summary>
        /// Builds the transaction set detail properties: the interchange fields plus correlation ID
        /// and transaction set ID, both of which are free strings. It has eight properties, the
        /// largest of the lists here.
        /// </summary>
        private static Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList GetPropertyListForTransactionSetDetails()
        {
            Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList propertyInfoCollection = new Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList()
            {
                AddStringProperty(EDITransactionSetDetailPropertyName.ControlID, EDITransactionSetDetailPropertyAlias.ControlID, false, false),
                AddStringProperty(EDITransactionSetDetailPropertyName.Direction, EDITransactionSetDetailPropertyAlias.Direction, true, false),
                AddDateTimeProperty(EDITransactionSetDetailPropertyName.InterchangeDateTime, EDITransactionSetDetailPropertyAlias.InterchangeDateTime),
                AddStringProperty(EDITransactionSetDetailPropertyName.ReceiverParty, EDITransactionSetDetailPropertyAlias.ReceiverParty, false, true),
                AddStringProperty(EDITransactionSetDetailPropertyName.SenderParty, EDITransactionSetDetailPropertyAlias.SenderParty, false, true),
                AddStringProperty(EDITransactionSetDetailPropertyName.Status, EDITransactionSetDetailPropertyAlias.Status, true, false),
                AddStringProperty(EDITransactionSetDetailPropertyName.TransactionSetCorrelationId, EDITransactionSetDetailPropertyAlias.TransactionSetCorrelationId, false, false),
                AddStringProperty(EDITransactionSetDetailPropertyName.TransactionSetID, EDITransactionSetDetailPropertyAlias.TransactionSetID, false, false)
            };
            return propertyInfoCollection;
        }

        /// <summary>
        /// Builds the interchange aggregate report properties. It is the interchange list without
        /// the control ID: direction and status as lists, both parties autocompleting, and the
        /// interchange time.
        /// </summary>
        private static Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList GetPropertyListForInterchangeAggregateReport()
        {
            Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList propertyInfoCollection = new Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList()
            {
                AddStringProperty(EDIInterchangeAggregateReportPropertyName.Direction, EDIInterchangeAggregateReportPropertyAlias.Direction, true, false),
                AddDateTimeProperty(EDIInterchangeAggregateReportPropertyName.InterchangeDateTime, EDIInterchangeAggregateReportPropertyAlias.InterchangeDateTime),
                AddStringProperty(EDIInterchangeAggregateReportPropertyName.ReceiverParty, EDIInterchangeAggregateReportPropertyAlias.ReceiverParty, false, true),
                AddStringProperty(EDIInterchangeAggregateReportPropertyName.SenderParty, EDIInterchangeAggregateReportPropertyAlias.SenderParty, false, true),
                AddStringProperty(EDIInterchangeAggregateReportPropertyName.Status, EDIInterchangeAggregateReportPropertyAlias.Status, true, false)
            };
            return propertyInfoCollection;
        }

        /// <summary>
        /// Builds the transaction set aggregate report properties, with the same five property
        /// shapes and flags as the interchange aggregate report but drawn from its own name and
        /// alias constants.
        /// </summary>
        private static Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList GetPropertyListForTransactionSetAggregateReport()
        {
            Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList propertyInfoCollection = new Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList()
            {
                AddStringProperty(EDITransactionSetAggregateReportPropertyName.Direction, EDITransactionSetAggregateReportPropertyAlias.Direction, true, false),
                AddDateTimeProperty(EDITransactionSetAggregateReportPropertyName.InterchangeDateTime, EDITransactionSetAggregateReportPropertyAlias.InterchangeDateTime),
                AddStringProperty(EDITransactionSetAggregateReportPropertyName.ReceiverParty, EDITransactionSetAggregateReportPropertyAlias.ReceiverParty, false, true),
                AddStringProperty(EDITransactionSetAggregateReportPropertyName.SenderParty, EDITransactionSetAggregateReportPropertyAlias.SenderParty, false, true),
                AddStringProperty(EDITransactionSetAggregateReportPropertyName.Status, EDITransactionSetAggregateReportPropertyAlias.Status, true, false)
            };
            return propertyInfoCollection;
        }

        /// <summary>
        /// Builds the functional acknowledgement report properties. Direction and acknowledgement
        /// status are lists, both parties autocomplete, and the interchange control number and
        /// agreement name are free strings.
        /// </summary>
        private static Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList GetPropertyListForFunctionalAckStatus()
        {
            Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList propertyInfoCollection = new Zalvofen.RenreTro.BusinessService.EntityObjects.PropertyInfoList()
            {
                AddStringProperty(EDIFunctionalAckStatusReportPropertyName.Direction, EDIFunctionalAckStatusReportPropertyAlias.Direction, true, false),
                AddDateTimeProperty(EDIFunctionalAckStatusReportPropertyName.InterchangeDateTime, EDIFunctionalAckStatusReportPropertyAlias.InterchangeDateTime),
                AddStringProperty(EDIFunctionalAckStatusReportPropertyName.ReceiverParty, EDIFunctionalAckStatusReportPropertyAlias.ReceiverParty, false, true),
                AddStringProperty(EDIFunctionalAckStatusReportPropertyName.SenderParty, EDIFunctionalAckStatusReportPropertyAlias.SenderParty, false, true),
                AddStringProperty(EDIFunctionalAckStatusReportPropertyName.AckStatus, EDIFunctionalAckStatusReportPropertyAlias.AckStatus, true, false),
                AddStringProperty(EDIFunctionalAckStatusReportPropertyName.interchangeControlNo, EDIFunctionalAckStatusReportPropertyAlias.InterchangeID, false, false),
                AddStringProperty(EDIFunctionalAckStatusReportPropertyName.AgreementName, EDIFunctionalAckStatusReportPropertyAlias.AgreementName, false, false),
            };
            return propertyInfoCollection;
        }

        /// <summary>
        /// Creates a string-typed property whose name is the key passed to GetValueListForProperty
        /// and whose alias is the display text. Across this class the flags are never both true:
        /// list properties are closed value sets, while autocomplete is used only for party fields.
        /// </summary>
        private static PropertyInfo AddStringProperty(string name, string displayName, bool isList, bool isAutoComplete)
        {
            return new PropertyInfo() { name = name, alias = displayName, dataType = PropertyDataType.String, isList = isList, isAutoComplete = isAutoComplete };
        }

        /// <summary>
        /// Date-time properties set neither isList nor isAutoComplete, so those flags keep
        /// PropertyInfo's default values; none of them has a value list in GetValueListForProperty.
        /// </summary>
        private static PropertyInfo AddDateTimeProperty(string name, string displayName)
        {
            return new PropertyInfo() { name = name, alias = displayName, dataType = PropertyDataType.DateTime };
        }

        /// <summary>
        /// Holds the three direction choices, including an All entry, shared by every query type
        /// that exposes Direction.
        /// </summary>
        private static Zalvofen.RenreTro.BusinessService.EntityObjects.ValueList DirectionValueList()
        {
            ValueList directionValueCollection = new ValueList()
            {
                EDIInterchangeDirectionConstants.All,
                EDIInterchangeDirectionConstants.Receive,
                EDIInterchangeDirectionConstants.Send
            };
            // The list is sorted after it is built, so the order written above has no effect on
            // the returned order. The All entry ends up wherever the sort places it rather than
            // necessarily first.
            directionValueCollection.Sort();
            return directionValueCollection;
        }

        /// <summary>
        /// Holds the interchange status choices used by the interchange, transaction set detail and
        /// both aggregate report queries. It has seven entries including All.
        /// </summary>
        private static Zalvofen.RenreTro.BusinessService.EntityObjects.ValueList StatusValueList()
        {
            ValueList statusValueCollection = new ValueList()
            {
                EDIInterchangeStatusConstants.Accepted,
                EDIInterchangeStatusConstants.AcceptedWithErrors,
                EDIInterchangeStatusConstants.Sent,
                EDIInterchangeStatusConstants.All,
                EDIInterchangeStatusConstants.AckExpected,
                EDIInterchangeStatusConstants.AckNotExpected,
                EDIInterchangeStatusConstants.Rejected
            };
            // The sort makes the declaration order above irrelevant, so entries can be added
            // anywhere in the initializer without changing where they appear to callers.
            statusValueCollection.Sort();

            return statusValueCollection;
        }

        /// <summary>
        /// Holds the batch lifecycle states plus All. The variable name aside, it is the list
        /// returned for the batch status property.
        /// </summary>
        private static Zalvofen.RenreTro.BusinessService.EntityObjects.ValueList BatchStatusValueList()
        {
            ValueList releaseBatchStatusValueCollection = new ValueList()
            {
                EDIBatchStatusConstants.Defined,
                EDIBatchStatusConstants.Active,
                EDIBatchStatusConstants.Released,
                EDIBatchStatusConstants.Completed,
                EDIBatchStatusConstants.All
            };
            // The sort replaces the lifecycle order as written with the sort order of the values,
            // so callers should not read any sequence from the returned positions.
            releaseBatchStatusValueCollection.Sort();
            return releaseBatchStatusValueCollection;
        }

        /// <summary>
        /// Holds the two encoding types plus All for the batch query's encoding type property.
        /// </summary>
        private static Zalvofen.RenreTro.BusinessService.EntityObjects.ValueList EDIEncodingTypeValueList()
        {
            ValueList EDIEncodingTypeValueCollection = new ValueList()
            {
                EDIEncodingTypeConstants.X12,
                EDIEncodingTypeConstants.EDIFACT,
                EDIEncodingTypeConstants.All
            };
            EDIEncodingTypeValueCollection.Sort();
            return EDIEncodingTypeValueCollection;
        }

        /// <summary>
        /// Holds the seven AS2/MDN message states, including All, for the AS2/MDN message status
        /// property.
        /// </summary>
        private static Zalvofen.RenreTro.BusinessService.EntityObjects.ValueList AS2MDNMessageStatusValueList()
        {
            ValueList as2MDNMessageStatusValueCollection = new ValueList()
            {
                EDIAS2MDNMessageStatusConstants.All,
                EDIAS2MDNMessageStatusConstants.AcknowledgedProcessed,
                EDIAS2MDNMessageStatusConstants.AcknowledgedRejected,
                EDIAS2MDNMessageStatusConstants.ProcessedMDNPending,
                EDIAS2MDNMessageStatusConstants.ProcessedMDNNotExpected,
                EDIAS2MDNMessageStatusConstants.ProcessedNotAcknowledgedResendAttemptsExceeded,
                EDIAS2MDNMessageStatusConstants.ProcessedNotAcknowledgedResendDurationExceeded
            };

            // Sorted like every other value list here, so the All entry written first is not
            // guaranteed to stay first.
            as2MDNMessageStatusValueCollection.Sort();
            return as2MDNMessageStatusValueCollection;
        }

        /// <summary>
        /// Holds the functional acknowledgement states. Unlike every other value list in this
        /// class, it contains no All entry, so callers get only the three concrete states.
        /// </summary>
        private static ValueList EDIFunctionalACKStatusValueList()
        {
            ValueList EDIFunctionalAckValueCollection = new ValueList()
            {
                EDIFunctionalACKStatusConstants.Accepted,
                EDIFunctionalACKStatusConstants.Rejected,
                EDIFunctionalACKStatusConstants.AckExpected
            };
            // Sorting keeps this list consistent with the other value lists, which are all
            // returned in sorted rather than declared order.
            EDIFunctionalAckValueCollection.Sort();
            return EDIFunctionalAckValueCollection;
        }
        #endregion
    }
}
