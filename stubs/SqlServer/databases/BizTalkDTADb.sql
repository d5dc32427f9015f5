-- Part of the stand-in for SQL Server (stubs/SqlServer): the integration server's tracking database
-- (BizTalkDTADb, or the name adm_Group.TrackingDBName gives), holding only the tables, views and procedures that the
-- project's code queries. Created empty.
CREATE TABLE dta_Services (uidServiceId uniqueidentifier PRIMARY KEY, uidVersionId uniqueidentifier, uidServiceClassId uniqueidentifier,
  strServiceName nvarchar(256), strServiceType nvarchar(64), strAssemblyName nvarchar(256), strAssemblyVersion nvarchar(64),
  dtDeploymentTime datetime)
CREATE TABLE dta_Host (nHostId int IDENTITY(1,1) PRIMARY KEY, strHostName nvarchar(80) NOT NULL)
CREATE TABLE dta_MessageBox (nMessageBoxId int IDENTITY(1,1) PRIMARY KEY, strDBName nvarchar(128) NOT NULL)
CREATE TABLE dta_Adapter (nAdapterId int IDENTITY(1,1) PRIMARY KEY, strAdapter nvarchar(256) NOT NULL)
CREATE TABLE dta_PortName (nPortId int IDENTITY(1,1) PRIMARY KEY, strPortName nvarchar(256) NOT NULL)
CREATE TABLE dta_SchemaName (nSchemaId int IDENTITY(1,1) PRIMARY KEY, strSchemaName nvarchar(256) NOT NULL)
CREATE TABLE dta_ServiceInstances (uidServiceInstanceId uniqueidentifier PRIMARY KEY, uidActivityId uniqueidentifier, uidServiceId uniqueidentifier,
  nHostId int, nMessageBoxId int, strState nvarchar(64), nExitCode int, strErrorInfo nvarchar(max), dtStartTime datetime, dtEndTime datetime,
  dtInsertionTimeStamp datetime NOT NULL DEFAULT GETUTCDATE())
-- One row per message event; nStatus 0 received, 1 sent, 5 transmission failure.
CREATE TABLE dta_MessageInOutEvents (nEventId int IDENTITY(1,1) PRIMARY KEY, uidMessageInstanceId uniqueidentifier NOT NULL,
  uidServiceInstanceId uniqueidentifier, uidActivityId uniqueidentifier, nStatus int NOT NULL DEFAULT 0, nAdapterId int, strUrl nvarchar(1024),
  nPortId int, strParty nvarchar(256), nSchemaId int, nPartCount int, nMessageSize int, dtTimestamp datetime NOT NULL DEFAULT GETUTCDATE(),
  dtInsertionTimeStamp datetime NOT NULL DEFAULT GETUTCDATE())
CREATE TABLE dta_MessageFieldNames (nFieldId int IDENTITY(1,1) PRIMARY KEY, strFieldName nvarchar(256) NOT NULL)
CREATE TABLE dta_MessageFieldValues (nFieldId int NOT NULL, uidMessageInstanceId uniqueidentifier NOT NULL)
-- Tracked message bodies; nSpoolID tells the two spools apart.
CREATE TABLE Tracking_Spool (uidMessageID uniqueidentifier NOT NULL, nSpoolID int NOT NULL DEFAULT 1, uidBodyPartID uniqueidentifier)
CREATE TABLE Tracking_Parts (uidMessageID uniqueidentifier NOT NULL, uidPartID uniqueidentifier NOT NULL, nSpoolID int NOT NULL DEFAULT 1,
  nvcPartName nvarchar(256), imgPart varbinary(max))
-- Tracked EDI/AS2 (non-repudiation) message content by content key.
CREATE TABLE edi_NrrMessageContent (ContentKey nvarchar(256) PRIMARY KEY, ContentType nvarchar(256), PartName nvarchar(256),
  ContentBinary varbinary(max), ContextPointer varbinary(max), ContextLength int, MessageContextPointer varbinary(max), MessageContextLength int)
GO
CREATE VIEW dtav_ServiceFacts AS
SELECT s.strServiceName AS [Service/Name], s.uidServiceId AS [Service/ServiceGUID], s.uidVersionId AS [Service/VersionGUID],
  s.uidServiceClassId AS [Service/ServiceClassGUID], s.strServiceType AS [Service/Type], s.strAssemblyName AS [Service/AssemblyName],
  s.strAssemblyVersion AS [Service/AssemblyVersion], s.dtDeploymentTime AS [Service/DeploymentTime],
  i.uidServiceInstanceId AS [ServiceInstance/InstanceID], i.uidActivityId AS [ServiceInstance/ActivityID], i.strState AS [ServiceInstance/State],
  i.nExitCode AS [ServiceInstance/ExitCode], i.strErrorInfo AS [ServiceInstance/ErrorInfo], h.strHostName AS [ServiceInstance/Host],
  i.dtStartTime AS [ServiceInstance/StartTime], i.dtEndTime AS [ServiceInstance/EndTime],
  DATEDIFF(millisecond, i.dtStartTime, i.dtEndTime) AS [ServiceInstance/Duration]
FROM dta_ServiceInstances i LEFT JOIN dta_Services s ON s.uidServiceId = i.uidServiceId LEFT JOIN dta_Host h ON h.nHostId = i.nHostId
GO
CREATE VIEW dtav_MessageFacts AS
SELECT CASE e.nStatus WHEN 0 THEN 'Receive' ELSE 'Send' END AS [Event/Direction], a.strAdapter AS [Event/Adapter], e.strUrl AS [Event/URL],
  p.strPortName AS [Event/Port], e.strParty AS [Event/Party], e.uidActivityId AS [Event/ActivityID], e.dtTimestamp AS [Event/Timestamp],
  s.strServiceName AS [Service/Name], s.strServiceType AS [Service/Type], n.strSchemaName AS [MessageInstance/SchemaName],
  e.nPartCount AS [MessageInstance/PartCount], e.nMessageSize AS [MessageInstance/Size], e.uidMessageInstanceId AS [MessageInstance/InstanceID],
  e.uidServiceInstanceId AS [ServiceInstance/InstanceID]
FROM dta_MessageInOutEvents e LEFT JOIN dta_Adapter a ON a.nAdapterId = e.nAdapterId LEFT JOIN dta_PortName p ON p.nPortId = e.nPortId
  LEFT JOIN dta_SchemaName n ON n.nSchemaId = e.nSchemaId LEFT JOIN dta_ServiceInstances i ON i.uidServiceInstanceId = e.uidServiceInstanceId
  LEFT JOIN dta_Services s ON s.uidServiceId = i.uidServiceId
GO
CREATE PROCEDURE dtasp_GetActivityId @uidInstanceId uniqueidentifier = NULL, @uidMessageId uniqueidentifier = NULL AS
IF @uidMessageId IS NULL
  SELECT uidActivityId FROM dta_ServiceInstances WHERE uidServiceInstanceId = @uidInstanceId
ELSE
  SELECT DISTINCT uidActivityId FROM dta_MessageInOutEvents WHERE uidMessageInstanceId = @uidMessageId
GO
CREATE PROCEDURE dtasp_GetServiceInstanceInfo @uidInstanceId uniqueidentifier, @activityId uniqueidentifier = NULL AS
SELECT * FROM dtav_ServiceFacts WHERE [ServiceInstance/InstanceID] = @uidInstanceId AND (@activityId IS NULL OR [ServiceInstance/ActivityID] = @activityId)
GO
-- nMessageStatusId 0 for a message the instance received, 1 for one it sent.
CREATE PROCEDURE dtasp_GetMessageListForServiceInstance @instanceId uniqueidentifier, @activityId uniqueidentifier = NULL AS
SELECT CASE [Event/Direction] WHEN 'Receive' THEN 0 ELSE 1 END AS nMessageStatusId, [Event/Direction] AS strStatus, [MessageInstance/InstanceID],
  [MessageInstance/SchemaName], [MessageInstance/Size], [Event/Timestamp], [Event/Adapter], [Event/URL], [Event/Port]
FROM dtav_MessageFacts WHERE [ServiceInstance/InstanceID] = @instanceId AND (@activityId IS NULL OR [Event/ActivityID] = @activityId)
ORDER BY [Event/Timestamp]
GO
-- The other instances that handled the message: its sender for a received message (@direction 1), its receivers for a sent one.
CREATE PROCEDURE dtasp_GetMessageInstanceServices @uidServiceInstanceId uniqueidentifier, @uidSourceActivityId uniqueidentifier = NULL,
  @uidMessageInstanceid uniqueidentifier, @direction int AS
SELECT DISTINCT f.* FROM dtav_ServiceFacts f JOIN dtav_MessageFacts m ON m.[ServiceInstance/InstanceID] = f.[ServiceInstance/InstanceID]
WHERE m.[MessageInstance/InstanceID] = @uidMessageInstanceid AND f.[ServiceInstance/InstanceID] <> @uidServiceInstanceId
  AND m.[Event/Direction] = CASE WHEN @direction = 1 THEN 'Send' ELSE 'Receive' END
GO
CREATE PROCEDURE ops_LoadTrackedMessages @uidMessageID uniqueidentifier, @nSpoolID int = 1 AS
SELECT uidMessageID, uidBodyPartID FROM Tracking_Spool WHERE uidMessageID = @uidMessageID AND nSpoolID = @nSpoolID
GO
CREATE PROCEDURE ops_LoadTrackedPartByID @uidMessageID uniqueidentifier, @uidPartID uniqueidentifier, @nSpoolID int = 1 AS
SELECT uidPartID, nvcPartName, imgPart FROM Tracking_Parts WHERE uidMessageID = @uidMessageID AND uidPartID = @uidPartID AND nSpoolID = @nSpoolID
GO
CREATE PROCEDURE edi_ReadNrrMessageContentStream @contentKey nvarchar(256) AS
SELECT ContentBinary FROM edi_NrrMessageContent WHERE ContentKey = @contentKey
GO
CREATE PROCEDURE edi_GetNrrMessageContentEntry @contentIDKey nvarchar(256) AS
SELECT ContentKey, ContentType, PartName, ContextPointer, ContextLength, MessageContextPointer, MessageContextLength
FROM edi_NrrMessageContent WHERE ContentKey = @contentIDKey
GO
