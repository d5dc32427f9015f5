-- Part of the stand-in for SQL Server (stubs/SqlServer): the integration server's BAM primary import database
-- (BAMPrimaryImport, or the name adm_OtherDatabases gives), holding only the tables and procedures that the project's
-- code queries, with the EDI and AS2 status records its reports read. Created empty. Activity views deployed later
-- (bam_<view>_<activity>_View, bam_<activity>_Completed/_Active/_AllRelationships) are created by whoever deploys them.
CREATE TABLE bam_Metadata_Views (ViewName nvarchar(128) PRIMARY KEY)
CREATE TABLE bam_Metadata_Activities (ActivityName nvarchar(128) PRIMARY KEY, OnlineWindowTimeLength int, OnlineWindowTimeUnit nvarchar(16))
CREATE TABLE bam_Metadata_ActivityViews (ViewName nvarchar(128) NOT NULL, ActivityName nvarchar(128) NOT NULL, ActivityViewName nvarchar(128) NOT NULL)
CREATE TABLE bam_Metadata_Properties (Scope nvarchar(128) NOT NULL, PropertyName nvarchar(128) NOT NULL, PropertyValue nvarchar(max))
CREATE TABLE bam_ItineraryServiceActivity_CompletedInstances (ActivityID nvarchar(128) PRIMARY KEY, InterchangeId nvarchar(128), ItineraryName nvarchar(256),
  ItineraryState nvarchar(64), ItineraryBeginTime datetime, ItineraryEndTime datetime, ServiceBusinessName nvarchar(256), ServicePosition int)
-- EDI and AS2 status records; the columns are those the reports read, plus the ones their filters use. Direction and
-- AS2PartyRole: 1 receive, 2 send.
CREATE TABLE edi_BatchStatus (BatchStatus int, BatchName nvarchar(256), DestinationPartyName nvarchar(256), BatchOccurrenceCount int,
  EdiEncodingType int, BatchType int, BatchTarget nvarchar(256), BatchElementCount int, RejectedBatchElementCount int, LastBatchAction int,
  InterchangeControlNo nvarchar(64), ActivationTime datetime, InterchangeDateTime datetime, BatchSize int, AgreementName nvarchar(256),
  SenderPartyName nvarchar(256), ReceiverPartyName nvarchar(256))
CREATE TABLE edi_AS2Status (ReceiverPartyAlias nvarchar(256), SenderPartyAlias nvarchar(256), ReceiverPartyName nvarchar(256),
  SenderPartyName nvarchar(256), AS2From nvarchar(256), AS2To nvarchar(256), AS2MessageID nvarchar(256), AS2MessageDateTime datetime,
  ReceivedDateTime datetime, AS2PartyRole int, MDNStatus int, IsAS2MessageDuplicate int, DaysToCheckForDuplicate int, FileName nvarchar(256),
  AgreementName nvarchar(256), EncryptionStatus int, SignatureStatus int, InterchangeDateTime datetime, MessagePayloadContentKey nvarchar(256),
  MessageWireContentKey nvarchar(256), ReliableMessagingEnabled nvarchar(16), EdiInterchangeControlNumber nvarchar(64))
CREATE TABLE edi_InterchangeStatus (ActivityID nvarchar(128), ControlID nvarchar(64), ReceiverPartyName nvarchar(256), SenderPartyName nvarchar(256),
  ReceiverPartyAlias nvarchar(256), SenderPartyAlias nvarchar(256), Direction int, InterchangeDateTime datetime, EdiEncodingType int,
  InterchangeStatusCode int, GroupCount int, PortID nvarchar(256), AgreementName nvarchar(256), TransactionSetCorrelationId nvarchar(128))
CREATE TABLE edi_TransactionSetStatus (TransactionSetId nvarchar(64), DocumentType nvarchar(256), SenderPartyName nvarchar(256),
  ReceiverPartyName nvarchar(256), SenderPartyAlias nvarchar(256), ReceiverPartyAlias nvarchar(256), ApplicationSender nvarchar(256),
  ApplicationReceiver nvarchar(256), Direction int, InterchangeControlNo nvarchar(64), GroupControlNo nvarchar(64), TransactionSetControlNo nvarchar(64),
  TsCorrelationId nvarchar(128), InterchangeDateTime datetime, GroupDateTime datetime, ProcessingDateTime datetime, AgreementName nvarchar(256),
  MessageContentKey nvarchar(256), TransactionSetStatus int)
CREATE TABLE edi_FunctionalAck (InterchangeStatusActivityID nvarchar(128), InterchangeControlNo nvarchar(64), InterchangeDateTime datetime,
  ReceiverPartyName nvarchar(256), SenderPartyName nvarchar(256), ReceiverPartyQualifier nvarchar(64), ReceiverPartyID nvarchar(256),
  SenderPartyQualifier nvarchar(64), SenderPartyID nvarchar(256), Status nvarchar(64), StatusCode int, MissingTableAgreementName nvarchar(256),
  FunctionalIDCode nvarchar(16), TSCount nvarchar(16), AckInterchangeControlID nvarchar(64), AckInterchangeDate nvarchar(16),
  AckInterchangeTime nvarchar(16), DeliveredTSCount nvarchar(16), AcceptedTSCount nvarchar(16), ErrorCode1 nvarchar(16), ErrorCode2 nvarchar(16),
  ErrorCode3 nvarchar(16), ErrorCode4 nvarchar(16), ErrorCode5 nvarchar(16), Direction int, GroupControlNumber nvarchar(64), TimeReceived datetime)
CREATE TABLE edi_InterchangeAck (InterchangeControlNo nvarchar(64), InterchangeDateTime datetime, ReceiverID nvarchar(256), ReceiverQ nvarchar(64),
  SenderID nvarchar(256), SenderQ nvarchar(64), Direction int, AckProcessingStatus nvarchar(64), AckStatusCode nvarchar(16), AckNoteCode1 nvarchar(16),
  AckNoteCode2 nvarchar(16), AckIcnDate nvarchar(16), AckIcnTime nvarchar(16), AckInterchange nvarchar(64), TimeCreated datetime)
GO
CREATE PROCEDURE bam_Metadata_GetProperty @propertyName nvarchar(128), @scope nvarchar(128) AS
SELECT PropertyValue FROM bam_Metadata_Properties WHERE Scope = @scope AND PropertyName = @propertyName
GO
-- In the status procedures a NULL parameter filters nothing; @useStatusEqualsOperator = 0 selects the other statuses.
CREATE PROCEDURE bts_GetBatchStatusRecords @destinationPartyName nvarchar(256) = NULL, @batchName nvarchar(256) = NULL, @batchStatus int = NULL,
  @useStatusEqualsOperator bit = NULL, @activationStartDateTime datetime = NULL, @activationEndDateTime datetime = NULL, @ediEncodingType int = NULL,
  @maxRecords int = NULL AS
SELECT TOP (ISNULL(@maxRecords, 2147483647)) * FROM edi_BatchStatus
WHERE (@destinationPartyName IS NULL OR DestinationPartyName = @destinationPartyName) AND (@batchName IS NULL OR BatchName = @batchName)
  AND (@batchStatus IS NULL OR @useStatusEqualsOperator = 0 AND BatchStatus <> @batchStatus OR ISNULL(@useStatusEqualsOperator, 1) = 1 AND BatchStatus = @batchStatus)
  AND (@activationStartDateTime IS NULL OR ActivationTime >= @activationStartDateTime) AND (@activationEndDateTime IS NULL OR ActivationTime <= @activationEndDateTime)
  AND (@ediEncodingType IS NULL OR EdiEncodingType = @ediEncodingType)
ORDER BY ActivationTime DESC
GO
CREATE PROCEDURE bts_GetAS2StatusRecords @receiverPartyName nvarchar(256) = NULL, @senderPartyName nvarchar(256) = NULL, @as2MessageID nvarchar(256) = NULL,
  @as2PartyRole int = NULL, @direction int = NULL, @mdnProcessingStatus int = NULL, @useStatusEqualsOperator bit = NULL,
  @messageStartDateTime datetime = NULL, @messageEndDateTime datetime = NULL, @maxRecords int = NULL AS
SELECT TOP (ISNULL(@maxRecords, 2147483647)) * FROM edi_AS2Status
WHERE (@receiverPartyName IS NULL OR ReceiverPartyName = @receiverPartyName) AND (@senderPartyName IS NULL OR SenderPartyName = @senderPartyName)
  AND (@as2MessageID IS NULL OR AS2MessageID = @as2MessageID) AND (@as2PartyRole IS NULL OR AS2PartyRole = @as2PartyRole)
  AND (@direction IS NULL OR AS2PartyRole = @direction)
  AND (@mdnProcessingStatus IS NULL OR @useStatusEqualsOperator = 0 AND MDNStatus <> @mdnProcessingStatus
    OR ISNULL(@useStatusEqualsOperator, 1) = 1 AND MDNStatus = @mdnProcessingStatus)
  AND (@messageStartDateTime IS NULL OR AS2MessageDateTime >= @messageStartDateTime) AND (@messageEndDateTime IS NULL OR AS2MessageDateTime <= @messageEndDateTime)
ORDER BY AS2MessageDateTime DESC
GO
CREATE PROCEDURE bts_GetInterchangeStatusRecords @receiverPartyName nvarchar(256) = NULL, @senderPartyName nvarchar(256) = NULL, @direction int = NULL,
  @ackStatusCode int = NULL, @useStatusEqualsOperator bit = NULL, @interchangeControlNo nvarchar(64) = NULL, @startDate datetime = NULL,
  @endDate datetime = NULL, @maxRecords int = NULL AS
SELECT TOP (ISNULL(@maxRecords, 2147483647)) * FROM edi_InterchangeStatus
WHERE (@receiverPartyName IS NULL OR ReceiverPartyName = @receiverPartyName) AND (@senderPartyName IS NULL OR SenderPartyName = @senderPartyName)
  AND (@direction IS NULL OR Direction = @direction) AND (@interchangeControlNo IS NULL OR ControlID = @interchangeControlNo)
  AND (@ackStatusCode IS NULL OR @useStatusEqualsOperator = 0 AND InterchangeStatusCode <> @ackStatusCode
    OR ISNULL(@useStatusEqualsOperator, 1) = 1 AND InterchangeStatusCode = @ackStatusCode)
  AND (@startDate IS NULL OR InterchangeDateTime >= @startDate) AND (@endDate IS NULL OR InterchangeDateTime <= @endDate)
ORDER BY InterchangeDateTime DESC
GO
CREATE PROCEDURE bts_GetTransactionSetStatusRecords @transactionSetStartDate datetime = NULL, @transactionSetEndDate datetime = NULL,
  @ackStatusCode int = NULL, @useStatusEqualsOperator bit = NULL, @senderPartyName nvarchar(256) = NULL, @receiverPartyName nvarchar(256) = NULL,
  @direction int = NULL, @transactionSetId nvarchar(64) = NULL, @useTsIdEqualsOperator bit = NULL, @interchangeControlNo nvarchar(64) = NULL,
  @TsCorrelationId nvarchar(128) = NULL, @maxRecords int = NULL AS
SELECT TOP (ISNULL(@maxRecords, 2147483647)) * FROM edi_TransactionSetStatus
WHERE (@transactionSetStartDate IS NULL OR InterchangeDateTime >= @transactionSetStartDate)
  AND (@transactionSetEndDate IS NULL OR InterchangeDateTime <= @transactionSetEndDate)
  AND (@ackStatusCode IS NULL OR @useStatusEqualsOperator = 0 AND TransactionSetStatus <> @ackStatusCode
    OR ISNULL(@useStatusEqualsOperator, 1) = 1 AND TransactionSetStatus = @ackStatusCode)
  AND (@senderPartyName IS NULL OR SenderPartyName = @senderPartyName) AND (@receiverPartyName IS NULL OR ReceiverPartyName = @receiverPartyName)
  AND (@direction IS NULL OR Direction = @direction)
  AND (@transactionSetId IS NULL OR @useTsIdEqualsOperator = 0 AND TransactionSetId <> @transactionSetId
    OR ISNULL(@useTsIdEqualsOperator, 1) = 1 AND TransactionSetId = @transactionSetId)
  AND (@interchangeControlNo IS NULL OR InterchangeControlNo = @interchangeControlNo) AND (@TsCorrelationId IS NULL OR TsCorrelationId = @TsCorrelationId)
ORDER BY InterchangeDateTime DESC
GO
CREATE PROCEDURE bts_GetInterchangeAggregateDetails @startDate datetime = NULL, @endDate datetime = NULL, @ackStatusCode int = NULL,
  @useStatusEqualsOperator bit = NULL, @receiverPartyName nvarchar(256) = NULL, @senderPartyName nvarchar(256) = NULL, @direction int = NULL,
  @maxRecords int = NULL AS
SELECT TOP (ISNULL(@maxRecords, 2147483647)) COUNT(*) AS InterchangeCount, ReceiverPartyAlias, SenderPartyAlias, AgreementName, Direction,
  MIN(InterchangeDateTime) AS MinInterchangeDateTime, MAX(InterchangeDateTime) AS MaxInterchangeDateTime, EdiEncodingType AS EdiMessageType
FROM edi_InterchangeStatus
WHERE (@startDate IS NULL OR InterchangeDateTime >= @startDate) AND (@endDate IS NULL OR InterchangeDateTime <= @endDate)
  AND (@ackStatusCode IS NULL OR @useStatusEqualsOperator = 0 AND InterchangeStatusCode <> @ackStatusCode
    OR ISNULL(@useStatusEqualsOperator, 1) = 1 AND InterchangeStatusCode = @ackStatusCode)
  AND (@receiverPartyName IS NULL OR ReceiverPartyName = @receiverPartyName) AND (@senderPartyName IS NULL OR SenderPartyName = @senderPartyName)
  AND (@direction IS NULL OR Direction = @direction)
GROUP BY ReceiverPartyAlias, SenderPartyAlias, AgreementName, Direction, EdiEncodingType
ORDER BY COUNT(*) DESC
GO
CREATE PROCEDURE bts_GetTransactionSetAggregateDetails @startDate datetime = NULL, @endDate datetime = NULL, @ackStatusCode int = NULL,
  @useStatusEqualsOperator bit = NULL, @receiverPartyName nvarchar(256) = NULL, @senderPartyName nvarchar(256) = NULL, @direction int = NULL,
  @transactionSetId nvarchar(64) = NULL, @maxRecords int = NULL AS
SELECT TOP (ISNULL(@maxRecords, 2147483647)) TransactionSetId, COUNT(*) AS TransactionSetCount, ReceiverPartyAlias, SenderPartyAlias, AgreementName,
  Direction, MIN(InterchangeDateTime) AS MinInterchangeDateTime, MAX(InterchangeDateTime) AS MaxInterchangeDateTime
FROM edi_TransactionSetStatus
WHERE (@startDate IS NULL OR InterchangeDateTime >= @startDate) AND (@endDate IS NULL OR InterchangeDateTime <= @endDate)
  AND (@ackStatusCode IS NULL OR @useStatusEqualsOperator = 0 AND TransactionSetStatus <> @ackStatusCode
    OR ISNULL(@useStatusEqualsOperator, 1) = 1 AND TransactionSetStatus = @ackStatusCode)
  AND (@receiverPartyName IS NULL OR ReceiverPartyName = @receiverPartyName) AND (@senderPartyName IS NULL OR SenderPartyName = @senderPartyName)
  AND (@direction IS NULL OR Direction = @direction) AND (@transactionSetId IS NULL OR TransactionSetId = @transactionSetId)
GROUP BY TransactionSetId, ReceiverPartyAlias, SenderPartyAlias, AgreementName, Direction
ORDER BY COUNT(*) DESC
GO
CREATE PROCEDURE GetFunctionalAckStatus @startDate datetime = NULL, @endDate datetime = NULL, @receiverPartyName nvarchar(256) = NULL,
  @senderPartyName nvarchar(256) = NULL, @direction int = NULL, @ackStatusCode int = NULL, @interchangeDateTime datetime = NULL,
  @maxRecords int = NULL, @interchangeControlNo nvarchar(64) = NULL, @agreementName nvarchar(256) = NULL AS
SELECT TOP (ISNULL(@maxRecords, 2147483647)) * FROM edi_FunctionalAck
WHERE (@startDate IS NULL OR TimeReceived >= @startDate) AND (@endDate IS NULL OR TimeReceived <= @endDate)
  AND (@receiverPartyName IS NULL OR ReceiverPartyName = @receiverPartyName) AND (@senderPartyName IS NULL OR SenderPartyName = @senderPartyName)
  AND (@direction IS NULL OR Direction = @direction) AND (@ackStatusCode IS NULL OR StatusCode = @ackStatusCode)
  AND (@interchangeDateTime IS NULL OR InterchangeDateTime = @interchangeDateTime)
  AND (@interchangeControlNo IS NULL OR InterchangeControlNo = @interchangeControlNo) AND (@agreementName IS NULL OR MissingTableAgreementName = @agreementName)
ORDER BY TimeReceived DESC
GO
CREATE PROCEDURE bts_GetFunctionalAck @interchangeStatusActivityID nvarchar(128), @direction int = NULL AS
SELECT * FROM edi_FunctionalAck WHERE InterchangeStatusActivityID = @interchangeStatusActivityID AND (@direction IS NULL OR Direction = @direction)
GO
CREATE PROCEDURE bts_GetInterchangeAck @receiverID nvarchar(256) = NULL, @receiverQ nvarchar(64) = NULL, @senderID nvarchar(256) = NULL,
  @senderQ nvarchar(64) = NULL, @interchangeControlNo nvarchar(64) = NULL, @interchangeDateTime datetime = NULL, @direction int = NULL AS
SELECT * FROM edi_InterchangeAck
WHERE (@receiverID IS NULL OR ReceiverID = @receiverID) AND (@receiverQ IS NULL OR ReceiverQ = @receiverQ) AND (@senderID IS NULL OR SenderID = @senderID)
  AND (@senderQ IS NULL OR SenderQ = @senderQ) AND (@interchangeControlNo IS NULL OR InterchangeControlNo = @interchangeControlNo)
  AND (@interchangeDateTime IS NULL OR InterchangeDateTime = @interchangeDateTime) AND (@direction IS NULL OR Direction = @direction)
ORDER BY TimeCreated DESC
GO
