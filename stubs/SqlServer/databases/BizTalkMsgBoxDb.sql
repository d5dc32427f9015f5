-- Part of the stand-in for SQL Server (stubs/SqlServer): the integration server's message box database
-- (BizTalkMsgBoxDb, or the names adm_MessageBox gives), holding only the tables, views and procedures that the
-- project's code queries. Created empty. Applications are the hosts, Modules the applications of the group.
CREATE TABLE Applications (uidAppID uniqueidentifier PRIMARY KEY, nvcApplicationName nvarchar(256))
CREATE TABLE Modules (nModuleID int IDENTITY(1,1) PRIMARY KEY, nvcName nvarchar(256))
CREATE TABLE Services (uidServiceID uniqueidentifier PRIMARY KEY, nModuleID int)
-- nState: 1 ready to run, 2 active, 4 suspended (resumable), 8 dehydrated, 16 completed with discarded messages,
-- 32 suspended (not resumable), 64 in breakpoint, 256 scheduled. The error columns are set for suspended instances.
CREATE TABLE Instances (uidInstanceID uniqueidentifier PRIMARY KEY, uidServiceID uniqueidentifier, uidClassID uniqueidentifier,
  uidAppOwnerID uniqueidentifier, nState int NOT NULL DEFAULT 1, dtCreated datetime NOT NULL DEFAULT GETUTCDATE(), nvcProcessingServer nvarchar(63),
  dtSuspendTimeStamp datetime, nvcErrorID nvarchar(256), nvcErrorDescription nvarchar(max), nvcErrorProcessingServer nvarchar(63),
  nvcAdapter nvarchar(256), nvcURI nvarchar(1024))
-- nPendingOperation: 2 suspend, 4 terminate, 8 resume.
CREATE TABLE InstancesPendingOperations (uidInstanceID uniqueidentifier PRIMARY KEY, nPendingOperation int NOT NULL,
  dtPendingOperationTimeStamp datetime NOT NULL DEFAULT GETUTCDATE())
CREATE TABLE Spool (uidMessageID uniqueidentifier PRIMARY KEY, nvcMessageType nvarchar(256), nPartCount int NOT NULL DEFAULT 1,
  nvcBodyPartName nvarchar(256), nvcSubmitter nvarchar(256), nvcOriginatorSID nvarchar(256), nvcOriginatorPID nvarchar(256),
  dtCreated datetime NOT NULL DEFAULT GETUTCDATE())
-- The messages of an instance. nStatus: 1 in process, 2 consumed, 4/8 suspended (resumable / not), 16 queued, 32 waiting to
-- retry, 64 scheduled for later delivery.
CREATE TABLE MessageRefs (uidInstanceID uniqueidentifier NOT NULL, uidMessageID uniqueidentifier NOT NULL, nStatus int NOT NULL DEFAULT 1,
  nRetryCount int NOT NULL DEFAULT 0)
-- fEnabled: 0 disabled, 1 started, 2 stopped. An instance subscription names its instance.
CREATE TABLE Subscription (nID int IDENTITY(1,1) PRIMARY KEY, uidSubID uniqueidentifier NOT NULL DEFAULT NEWID(), nvcName nvarchar(256),
  uidServiceID uniqueidentifier, uidClassID uniqueidentifier, uidInstanceID uniqueidentifier, uidAppID uniqueidentifier,
  dtTimeStamp datetime NOT NULL DEFAULT GETUTCDATE(), fOrderedDelivery bit NOT NULL DEFAULT 0, fIsRequestResponse bit NOT NULL DEFAULT 0,
  snPriority int NOT NULL DEFAULT 5, fEnabled int NOT NULL DEFAULT 1, dtStartWindow datetime, dtEndWindow datetime, dtValid datetime)
-- One row per predicate; snComparison 0 equals, 1 less than, ...; the predicates of a group are ANDed, groups ORed.
CREATE TABLE Predicates (uidSubID uniqueidentifier NOT NULL, uidPredicateGroupID uniqueidentifier NOT NULL, uidPropID uniqueidentifier NOT NULL,
  snComparison int NOT NULL DEFAULT 0, vtValue nvarchar(max))
GO
CREATE VIEW InstancesSuspended AS
SELECT * FROM Instances WHERE (nState & 4) <> 0 OR (nState & 32) <> 0
GO
-- An instance with its host, application and pending operation; nServiceClass is the class as a flag
-- (1 orchestration, 4 messaging, 64 routing failure report, 16 other).
CREATE VIEW InstanceDetails AS
SELECT i.uidInstanceID, i.uidServiceID, i.uidClassID, m.nvcName AS nvcModuleName, a.nvcApplicationName, i.nvcProcessingServer,
  i.nvcErrorProcessingServer, i.nvcErrorID, i.nvcErrorDescription, i.nvcAdapter, i.nvcURI, i.dtCreated, i.dtSuspendTimeStamp,
  p.dtPendingOperationTimeStamp, i.nState, p.nPendingOperation,
  CASE i.uidClassID WHEN '226fc6b9-0416-47a4-a8e8-4721f1db1a1b' THEN 1 WHEN '59f295b0-3123-416e-966b-a2c6d65ff8e6' THEN 4
    WHEN 'eaf8eea9-366a-4cde-8dd3-57a4c39bf8e5' THEN 64 ELSE 16 END AS nServiceClass
FROM Instances i LEFT JOIN Applications a ON a.uidAppID = i.uidAppOwnerID LEFT JOIN Services s ON s.uidServiceID = i.uidServiceID
  LEFT JOIN Modules m ON m.nModuleID = s.nModuleID LEFT JOIN InstancesPendingOperations p ON p.uidInstanceID = i.uidInstanceID
GO
-- Queries service instances (operation 0). Operators: 0 unused, 1 equals, 2 not equals, 3 contains, 4 is null, 5 is not null,
-- 8 bitwise AND. With grouping criteria the matching instances are counted per group instead.
CREATE PROCEDURE ops_OperateOnInstances @snOperation int = 0, @fMultiMessagebox int = 0, @uidInstanceID uniqueidentifier = NULL,
  @nvcApplication nvarchar(256) = NULL, @snApplicationOperator int = 0, @nvcHost nvarchar(256) = NULL, @snHostOperator int = 0,
  @nServiceClass int = 0, @snServiceClassOperator int = 0, @uidServiceType uniqueidentifier = NULL, @snServiceTypeOperator int = 0,
  @nStatus int = 0, @snStatusOperator int = 0, @nPendingOperation int = 0, @snPendingOperationOperator int = 0,
  @dtPendingOperationTimeFrom datetime = NULL, @dtPendingOperationTimeUntil datetime = NULL, @dtStartFrom datetime = NULL,
  @dtStartUntil datetime = NULL, @nvcErrorCode nvarchar(256) = NULL, @snErrorCodeOperator int = 0, @nvcErrorDescription nvarchar(max) = NULL,
  @snErrorDescriptionOperator int = 0, @nvcURI nvarchar(1024) = NULL, @snURIOperator int = 0, @dtStartSuspend datetime = NULL,
  @dtEndSuspend datetime = NULL, @nvcAdapter nvarchar(256) = NULL, @snAdapterOperator int = 0, @nGroupingCriteria int = 0,
  @nGroupingMinCount int = 1, @nMaxMatches int = 2147483647, @uidAccessorID uniqueidentifier = NULL, @fIsMasterMsgBox int = 1
AS
SET NOCOUNT ON
CREATE TABLE #m (uidInstanceID uniqueidentifier)
INSERT INTO #m SELECT uidInstanceID FROM InstanceDetails
WHERE (ISNULL(@uidInstanceID, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' OR uidInstanceID = @uidInstanceID)
  AND (@snApplicationOperator = 0 OR @snApplicationOperator = 1 AND nvcModuleName = @nvcApplication OR @snApplicationOperator = 2 AND nvcModuleName <> @nvcApplication
    OR @snApplicationOperator = 3 AND nvcModuleName LIKE '%' + @nvcApplication + '%' OR @snApplicationOperator = 4 AND nvcModuleName IS NULL
    OR @snApplicationOperator = 5 AND nvcModuleName IS NOT NULL)
  AND (@snHostOperator = 0 OR @snHostOperator = 1 AND nvcApplicationName = @nvcHost OR @snHostOperator = 2 AND nvcApplicationName <> @nvcHost
    OR @snHostOperator = 3 AND nvcApplicationName LIKE '%' + @nvcHost + '%' OR @snHostOperator = 4 AND nvcApplicationName IS NULL
    OR @snHostOperator = 5 AND nvcApplicationName IS NOT NULL)
  AND (@snServiceClassOperator = 0 OR (nServiceClass & @nServiceClass) <> 0)
  AND (@snServiceTypeOperator = 0 OR @snServiceTypeOperator = 2 AND uidServiceID <> @uidServiceType OR @snServiceTypeOperator <> 2 AND uidServiceID = @uidServiceType)
  AND (@snStatusOperator = 0 OR (nState & @nStatus) <> 0)
  AND (@snPendingOperationOperator = 0 OR @snPendingOperationOperator = 2 AND ISNULL(nPendingOperation, 1) <> @nPendingOperation
    OR @snPendingOperationOperator <> 2 AND ISNULL(nPendingOperation, 1) = @nPendingOperation)
  AND (@dtPendingOperationTimeFrom IS NULL OR dtPendingOperationTimeStamp >= @dtPendingOperationTimeFrom)
  AND (@dtPendingOperationTimeUntil IS NULL OR dtPendingOperationTimeStamp <= @dtPendingOperationTimeUntil)
  AND (@dtStartFrom IS NULL OR dtCreated >= @dtStartFrom) AND (@dtStartUntil IS NULL OR dtCreated <= @dtStartUntil)
  AND (@dtStartSuspend IS NULL OR dtSuspendTimeStamp >= @dtStartSuspend) AND (@dtEndSuspend IS NULL OR dtSuspendTimeStamp <= @dtEndSuspend)
  AND (@snErrorCodeOperator = 0 OR @snErrorCodeOperator = 1 AND nvcErrorID = @nvcErrorCode OR @snErrorCodeOperator = 2 AND nvcErrorID <> @nvcErrorCode
    OR @snErrorCodeOperator = 3 AND nvcErrorID LIKE '%' + @nvcErrorCode + '%' OR @snErrorCodeOperator = 4 AND nvcErrorID IS NULL
    OR @snErrorCodeOperator = 5 AND nvcErrorID IS NOT NULL)
  AND (@snErrorDescriptionOperator = 0 OR @snErrorDescriptionOperator = 1 AND nvcErrorDescription = @nvcErrorDescription
    OR @snErrorDescriptionOperator = 2 AND nvcErrorDescription <> @nvcErrorDescription
    OR @snErrorDescriptionOperator = 3 AND nvcErrorDescription LIKE '%' + @nvcErrorDescription + '%'
    OR @snErrorDescriptionOperator = 4 AND nvcErrorDescription IS NULL OR @snErrorDescriptionOperator = 5 AND nvcErrorDescription IS NOT NULL)
  AND (@snURIOperator = 0 OR @snURIOperator = 1 AND nvcURI = @nvcURI OR @snURIOperator = 2 AND nvcURI <> @nvcURI
    OR @snURIOperator = 3 AND nvcURI LIKE '%' + @nvcURI + '%' OR @snURIOperator = 4 AND nvcURI IS NULL OR @snURIOperator = 5 AND nvcURI IS NOT NULL)
  AND (@snAdapterOperator = 0 OR @snAdapterOperator = 1 AND nvcAdapter = @nvcAdapter OR @snAdapterOperator = 2 AND nvcAdapter <> @nvcAdapter
    OR @snAdapterOperator = 3 AND nvcAdapter LIKE '%' + @nvcAdapter + '%' OR @snAdapterOperator = 4 AND nvcAdapter IS NULL
    OR @snAdapterOperator = 5 AND nvcAdapter IS NOT NULL)
IF @nGroupingCriteria = 0
  SELECT TOP (@nMaxMatches) d.uidInstanceID, d.uidServiceID, d.uidClassID, d.nvcModuleName, d.nvcApplicationName, d.nvcProcessingServer,
    d.nvcErrorProcessingServer, d.nvcErrorID, d.nvcErrorDescription, d.nvcAdapter, d.nvcURI, d.dtCreated, d.dtSuspendTimeStamp,
    d.dtPendingOperationTimeStamp, d.nState, d.nPendingOperation
  FROM InstanceDetails d JOIN #m ON #m.uidInstanceID = d.uidInstanceID ORDER BY d.dtCreated DESC
ELSE
  SELECT CASE WHEN (@nGroupingCriteria & 1) <> 0 THEN d.nvcModuleName END AS nvcModuleName,
    CASE WHEN (@nGroupingCriteria & 2) <> 0 THEN d.nvcErrorID END AS nvcErrorID,
    CASE WHEN (@nGroupingCriteria & 4) <> 0 THEN d.nvcErrorDescription END AS nvcErrorDescription,
    CASE WHEN (@nGroupingCriteria & 8) <> 0 THEN d.nvcURI END AS nvcURI,
    CASE WHEN (@nGroupingCriteria & 16) <> 0 THEN d.nvcApplicationName END AS nvcApplicationName,
    CASE WHEN (@nGroupingCriteria & 32) <> 0 THEN d.uidClassID END AS uidClassID,
    CASE WHEN (@nGroupingCriteria & 64) <> 0 THEN d.uidServiceID END AS uidServiceID,
    CASE WHEN (@nGroupingCriteria & 128) <> 0 THEN d.nvcAdapter END AS nvcAdapter,
    CASE WHEN (@nGroupingCriteria & 256) <> 0 THEN d.nState END AS nState,
    CASE WHEN (@nGroupingCriteria & 512) <> 0 THEN d.nPendingOperation END AS nPendingOperation, COUNT(*) AS nCount
  FROM InstanceDetails d JOIN #m ON #m.uidInstanceID = d.uidInstanceID
  GROUP BY CASE WHEN (@nGroupingCriteria & 1) <> 0 THEN d.nvcModuleName END, CASE WHEN (@nGroupingCriteria & 2) <> 0 THEN d.nvcErrorID END,
    CASE WHEN (@nGroupingCriteria & 4) <> 0 THEN d.nvcErrorDescription END, CASE WHEN (@nGroupingCriteria & 8) <> 0 THEN d.nvcURI END,
    CASE WHEN (@nGroupingCriteria & 16) <> 0 THEN d.nvcApplicationName END, CASE WHEN (@nGroupingCriteria & 32) <> 0 THEN d.uidClassID END,
    CASE WHEN (@nGroupingCriteria & 64) <> 0 THEN d.uidServiceID END, CASE WHEN (@nGroupingCriteria & 128) <> 0 THEN d.nvcAdapter END,
    CASE WHEN (@nGroupingCriteria & 256) <> 0 THEN d.nState END, CASE WHEN (@nGroupingCriteria & 512) <> 0 THEN d.nPendingOperation END
  HAVING COUNT(*) >= @nGroupingMinCount
DROP TABLE #m
GO
-- The messages of the instances, filtered as ops_OperateOnInstances filters instances (same operator codes).
CREATE PROCEDURE ops_LoadMessages @uidAccessorID uniqueidentifier = NULL, @fMultiMessagebox int = 0, @uidInstanceID uniqueidentifier = NULL,
  @uidMessageID uniqueidentifier = NULL, @uidReferenceID uniqueidentifier = NULL, @nvcHost nvarchar(256) = NULL, @snHostOperator int = 0,
  @nServiceClass int = 0, @snServiceClassOperator int = 0, @uidServiceType uniqueidentifier = NULL, @snServiceTypeOperator int = 0,
  @nInstanceStatus int = 0, @snInstanceStatusOperator int = 0, @dtStartFrom datetime = NULL, @dtStartUntil datetime = NULL,
  @nvcErrorCode nvarchar(256) = NULL, @snErrorCodeOperator int = 0, @nvcErrorDescription nvarchar(max) = NULL, @snErrorDescriptionOperator int = 0,
  @nMessageStatus int = 0, @snMessageStatusOperator int = 0, @nvcMessageType nvarchar(256) = NULL, @snMessageTypeOperator int = 0,
  @nvcURI nvarchar(1024) = NULL, @snURIOperator int = 0, @nvcAdapter nvarchar(256) = NULL, @snAdapterOperator int = 0,
  @nMaxMatches int = 2147483647, @nMessageCount int = 2147483647
AS
SET NOCOUNT ON
SELECT TOP (@nMaxMatches) r.uidMessageID, sp.nvcMessageType, sp.nPartCount, sp.nvcBodyPartName, d.nvcApplicationName, d.nvcAdapter, d.nvcURI,
  d.nvcErrorID, d.nvcErrorDescription, r.nRetryCount, sp.nvcSubmitter, sp.nvcOriginatorSID, sp.nvcOriginatorPID, d.uidServiceID, d.uidClassID,
  d.uidInstanceID, sp.dtCreated, r.nStatus, d.nState
FROM MessageRefs r JOIN Spool sp ON sp.uidMessageID = r.uidMessageID JOIN InstanceDetails d ON d.uidInstanceID = r.uidInstanceID
WHERE (ISNULL(@uidInstanceID, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' OR d.uidInstanceID = @uidInstanceID)
  AND (ISNULL(@uidMessageID, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' OR r.uidMessageID = @uidMessageID)
  AND (@snHostOperator = 0 OR @snHostOperator = 1 AND d.nvcApplicationName = @nvcHost OR @snHostOperator = 2 AND d.nvcApplicationName <> @nvcHost
    OR @snHostOperator = 3 AND d.nvcApplicationName LIKE '%' + @nvcHost + '%' OR @snHostOperator = 4 AND d.nvcApplicationName IS NULL
    OR @snHostOperator = 5 AND d.nvcApplicationName IS NOT NULL)
  AND (@snServiceClassOperator = 0 OR (d.nServiceClass & @nServiceClass) <> 0)
  AND (@snServiceTypeOperator = 0 OR @snServiceTypeOperator = 2 AND d.uidServiceID <> @uidServiceType OR @snServiceTypeOperator <> 2 AND d.uidServiceID = @uidServiceType)
  AND (@snInstanceStatusOperator = 0 OR (d.nState & @nInstanceStatus) <> 0)
  AND (@snMessageStatusOperator = 0 OR (r.nStatus & @nMessageStatus) <> 0)
  AND (@dtStartFrom IS NULL OR sp.dtCreated >= @dtStartFrom) AND (@dtStartUntil IS NULL OR sp.dtCreated <= @dtStartUntil)
  AND (@snErrorCodeOperator = 0 OR @snErrorCodeOperator = 1 AND d.nvcErrorID = @nvcErrorCode OR @snErrorCodeOperator = 2 AND d.nvcErrorID <> @nvcErrorCode
    OR @snErrorCodeOperator = 3 AND d.nvcErrorID LIKE '%' + @nvcErrorCode + '%' OR @snErrorCodeOperator = 4 AND d.nvcErrorID IS NULL
    OR @snErrorCodeOperator = 5 AND d.nvcErrorID IS NOT NULL)
  AND (@snErrorDescriptionOperator = 0 OR @snErrorDescriptionOperator = 1 AND d.nvcErrorDescription = @nvcErrorDescription
    OR @snErrorDescriptionOperator = 2 AND d.nvcErrorDescription <> @nvcErrorDescription
    OR @snErrorDescriptionOperator = 3 AND d.nvcErrorDescription LIKE '%' + @nvcErrorDescription + '%'
    OR @snErrorDescriptionOperator = 4 AND d.nvcErrorDescription IS NULL OR @snErrorDescriptionOperator = 5 AND d.nvcErrorDescription IS NOT NULL)
  AND (@snMessageTypeOperator = 0 OR @snMessageTypeOperator = 1 AND sp.nvcMessageType = @nvcMessageType
    OR @snMessageTypeOperator = 2 AND sp.nvcMessageType <> @nvcMessageType OR @snMessageTypeOperator = 3 AND sp.nvcMessageType LIKE '%' + @nvcMessageType + '%'
    OR @snMessageTypeOperator = 4 AND sp.nvcMessageType IS NULL OR @snMessageTypeOperator = 5 AND sp.nvcMessageType IS NOT NULL)
  AND (@snURIOperator = 0 OR @snURIOperator = 1 AND d.nvcURI = @nvcURI OR @snURIOperator = 2 AND d.nvcURI <> @nvcURI
    OR @snURIOperator = 3 AND d.nvcURI LIKE '%' + @nvcURI + '%' OR @snURIOperator = 4 AND d.nvcURI IS NULL OR @snURIOperator = 5 AND d.nvcURI IS NOT NULL)
  AND (@snAdapterOperator = 0 OR @snAdapterOperator = 1 AND d.nvcAdapter = @nvcAdapter OR @snAdapterOperator = 2 AND d.nvcAdapter <> @nvcAdapter
    OR @snAdapterOperator = 3 AND d.nvcAdapter LIKE '%' + @nvcAdapter + '%' OR @snAdapterOperator = 4 AND d.nvcAdapter IS NULL
    OR @snAdapterOperator = 5 AND d.nvcAdapter IS NOT NULL)
ORDER BY sp.dtCreated DESC
GO
-- Subscriptions; @nSubscriptionType 1 activation (no instance), 2 instance, 0 both.
CREATE PROCEDURE ops_LoadSubscriptions @uidInstanceID uniqueidentifier = NULL, @nSubscriptionType int = 0, @uidServiceType uniqueidentifier = NULL,
  @snServiceTypeOperator int = 0, @nMaxMatches int = 2147483647, @uidAccessorID uniqueidentifier = NULL, @fMultiMessagebox int = 0,
  @nSubscriptionCount int = 2147483647
AS
SET NOCOUNT ON
SELECT TOP (@nMaxMatches) s.nID, s.nvcName, s.uidClassID, s.uidInstanceID, s.uidSubID, s.uidServiceID, a.nvcApplicationName, s.dtTimeStamp,
  s.fOrderedDelivery, s.fIsRequestResponse, s.snPriority, s.fEnabled, s.dtStartWindow, s.dtEndWindow, s.dtValid
FROM Subscription s LEFT JOIN Applications a ON a.uidAppID = s.uidAppID
WHERE (ISNULL(@uidInstanceID, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000' OR s.uidInstanceID = @uidInstanceID)
  AND (@nSubscriptionType = 0 OR @nSubscriptionType = 1 AND s.uidInstanceID IS NULL OR @nSubscriptionType = 2 AND s.uidInstanceID IS NOT NULL)
  AND (@snServiceTypeOperator = 0 OR @snServiceTypeOperator = 2 AND s.uidServiceID <> @uidServiceType OR @snServiceTypeOperator <> 2 AND s.uidServiceID = @uidServiceType)
ORDER BY s.dtTimeStamp DESC
GO
CREATE PROCEDURE ops_LoadSubscriptionPredicates @nSubscriptionPredicateCount int = 0 AS
SELECT uidPropID, uidSubID, uidPredicateGroupID, snComparison, vtValue FROM Predicates
GO
