-- Part of the stand-in for SQL Server (stubs/SqlServer): the integration server's management database
-- (BizTalkMgmtDb, or the name an environment gives it), holding only the tables, columns and procedures
-- that the project's code queries, with the rows that configuring a group on this machine writes (at the end).
CREATE TABLE adm_Group (Id int IDENTITY(1,1) PRIMARY KEY, Name nvarchar(256), GlobalTrackingOption int NOT NULL DEFAULT 0,
  BizTalkAdminGroup nvarchar(256), BizTalkOperatorGroup nvarchar(256), TrackingDBServerName nvarchar(80), TrackingDBName nvarchar(128),
  SubscriptionDBServerName nvarchar(80), SubscriptionDBName nvarchar(128), RuleEngineDBServerName nvarchar(80), RuleEngineDBName nvarchar(128),
  BamDBServerName nvarchar(80), BamDBName nvarchar(128))
CREATE TABLE adm_Server (Id int IDENTITY(1,1) PRIMARY KEY, Name nvarchar(63) NOT NULL)
CREATE TABLE adm_Host (Id int IDENTITY(1,1) PRIMARY KEY, Name nvarchar(80) NOT NULL, HostType int NOT NULL DEFAULT 1, NTGroupName nvarchar(128),
  IsDefault bit NOT NULL DEFAULT 0)
CREATE TABLE adm_Adapter (Id int IDENTITY(1,1) PRIMARY KEY, Name nvarchar(256) NOT NULL)
CREATE TABLE adm_ReceiveHandler (Id int IDENTITY(1,1) PRIMARY KEY, HostId int, AdapterId int)
CREATE TABLE adm_SendHandler (Id int IDENTITY(1,1) PRIMARY KEY, HostId int, AdapterId int)
CREATE TABLE adm_MessageBox (Id int IDENTITY(1,1) PRIMARY KEY, DBServerName nvarchar(80), DBName nvarchar(128), IsMasterMsgBox bit NOT NULL DEFAULT 0)
CREATE TABLE adm_OtherDatabases (DefaultDatabaseName nvarchar(128), DatabaseName nvarchar(128), ServerName nvarchar(80), BTSServerName nvarchar(80))
CREATE TABLE adm_BackupHistory (BackupSetId int, DatabaseName nvarchar(128), ServerName nvarchar(80), BackupDateTime datetime, BackupFileLocation nvarchar(500),
  BackupFileName nvarchar(500), BackupType char(2), MarkName nvarchar(32), SetComplete bit NOT NULL DEFAULT 0)
CREATE TABLE adm_ServiceClass (UniqueId uniqueidentifier PRIMARY KEY, Name nvarchar(256))
CREATE TABLE adm_ReceiveLocation (Id int IDENTITY(1,1) PRIMARY KEY, Name nvarchar(256) NOT NULL, Description nvarchar(1024), ReceivePortId int NOT NULL,
  AdapterId int, ReceiveHandlerId int, InboundTransportURL nvarchar(1024), Disabled bit NOT NULL DEFAULT 0, IsPrimary bit NOT NULL DEFAULT 0,
  ReceivePipelineId int, ReceivePipelineData ntext, SendPipelineData ntext, CustomCfg ntext, DateModified datetime NOT NULL DEFAULT GETDATE(),
  RecurrenceType int NOT NULL DEFAULT 0, RecurFrom datetime NOT NULL DEFAULT GETDATE(), RecurInterval int NOT NULL DEFAULT 1, DaysOfWeek int, Months int, MonthDays int, OrdinalDayOfWeek int, OrdinalSchedule int,
  ScheduleIsOrdinal bit NOT NULL DEFAULT 0, LastDayOfMonth bit NOT NULL DEFAULT 0, AutoAdjustToDaylightSaving bit NOT NULL DEFAULT 0, ScheduleTimeZone nvarchar(256))
CREATE TABLE bts_application (nID int IDENTITY(1,1) PRIMARY KEY, nvcName nvarchar(256) NOT NULL, nvcDescription nvarchar(1024),
  isDefault bit NOT NULL DEFAULT 0, isSystem bit NOT NULL DEFAULT 0)
CREATE TABLE bts_assembly (nID int IDENTITY(1,1) PRIMARY KEY, nvcName nvarchar(256), nvcVersion nvarchar(256), nvcCulture nvarchar(256),
  nvcPublicKeyToken nvarchar(256), nvcFullName nvarchar(256), nApplicationID int)
CREATE TABLE bts_item (id int IDENTITY(1,1) PRIMARY KEY, AssemblyId int, FullName nvarchar(256))
CREATE TABLE bts_orchestration (nID int IDENTITY(1,1) PRIMARY KEY, uidGUID uniqueidentifier NOT NULL DEFAULT NEWID(), nItemID int, nAssemblyID int,
  nvcFullName nvarchar(256), nOrchestrationStatus int NOT NULL DEFAULT 1, nAdminHostID int, dtModified datetime NOT NULL DEFAULT GETDATE(),
  nTracking int NOT NULL DEFAULT 0)
CREATE TABLE bts_porttype (nID int IDENTITY(1,1) PRIMARY KEY)
CREATE TABLE bts_orchestration_port (nID int IDENTITY(1,1) PRIMARY KEY, nOrchestrationID int, nPortTypeID int, nPolarity int, nvcName nvarchar(256), nBindingOption int)
CREATE TABLE bts_orchestration_port_binding (nOrcPortID int, nReceivePortID int, nSendPortID int)
CREATE TABLE bts_pipeline (Id int IDENTITY(1,1) PRIMARY KEY, PipelineID uniqueidentifier NOT NULL DEFAULT NEWID(), Name nvarchar(256), nAssemblyID int,
  nTracking int NOT NULL DEFAULT 0)
CREATE TABLE bts_receiveport (nID int IDENTITY(1,1) PRIMARY KEY, uidGUID uniqueidentifier NOT NULL DEFAULT NEWID(), nvcName nvarchar(256) NOT NULL,
  nvcDescription nvarchar(1024), bTwoWay bit NOT NULL DEFAULT 0, nApplicationID int, nTracking int NOT NULL DEFAULT 0,
  DateModified datetime NOT NULL DEFAULT GETDATE(), nSendPipelineId int)
CREATE TABLE bts_sendport (nID int IDENTITY(1,1) PRIMARY KEY, uidGUID uniqueidentifier NOT NULL DEFAULT NEWID(), nvcName nvarchar(256) NOT NULL,
  nvcDescription nvarchar(1024), bTwoWay bit NOT NULL DEFAULT 0, bDynamic bit NOT NULL DEFAULT 0, nPortStatus int NOT NULL DEFAULT 1, nApplicationID int,
  nTracking int NOT NULL DEFAULT 0, nSendPipelineID int, nReceivePipelineID int, nvcSendPipelineData ntext, nvcReceivePipelineData ntext, nvcFilter ntext,
  DateModified datetime NOT NULL DEFAULT GETDATE())
CREATE TABLE bts_sendport_transport (nID int IDENTITY(1,1) PRIMARY KEY, nSendPortID int, bIsPrimary bit NOT NULL DEFAULT 1, nTransportTypeId int,
  nSendHandlerID int, nvcAddress nvarchar(1024), nvcTransportTypeData ntext)
CREATE TABLE bts_sendportgroup (nID int IDENTITY(1,1) PRIMARY KEY, nvcName nvarchar(256) NOT NULL, nApplicationID int, DateModified datetime NOT NULL DEFAULT GETDATE(),
  nPortStatus int NOT NULL DEFAULT 1)
CREATE TABLE bt_DocumentSpec (id uniqueidentifier NOT NULL DEFAULT NEWID(), itemid int, assemblyid int, shareid uniqueidentifier, msgtype nvarchar(2048),
  clr_namespace nvarchar(256), clr_assemblyname nvarchar(256), target_namespace nvarchar(256), is_property_schema bit NOT NULL DEFAULT 0,
  is_tracked bit NOT NULL DEFAULT 0)
CREATE TABLE bt_XMLShare (id uniqueidentifier PRIMARY KEY, content ntext)
CREATE TABLE bt_MapSpec (id int IDENTITY(1,1) PRIMARY KEY, itemid int, assemblyid int, indoc_docspec_name nvarchar(256), outdoc_docspec_name nvarchar(256))
-- An application's resources, luid naming each; a policy version is a row of type 'Policy' whose luid is <name>/<major>.<minor>.
CREATE TABLE adpl_sat (applicationId int, luid nvarchar(256), type nvarchar(256), cabContent varbinary(max))
CREATE TABLE edi_DbConfig (EdiConfigured bit NOT NULL DEFAULT 0, AS2Configured bit NOT NULL DEFAULT 0, ReportingConfigured bit NOT NULL DEFAULT 0)
GO
CREATE SCHEMA tpm
GO
CREATE TABLE tpm.Agreement (Id int IDENTITY(1,1) PRIMARY KEY, Protocol nvarchar(64))
CREATE TABLE tpm.BusinessIdentity (Id int IDENTITY(1,1) PRIMARY KEY, Qualifier nvarchar(64), Value nvarchar(256), AdditionalData nvarchar(64))
GO
-- Service GUID and name of every orchestration, send port and receive port.
CREATE PROCEDURE ops_LoadOrchestrationServiceNames AS
SELECT uidGUID, nvcFullName FROM bts_orchestration
GO
CREATE PROCEDURE ops_LoadSendPortServiceNames AS
SELECT uidGUID, nvcName FROM bts_sendport
GO
CREATE PROCEDURE ops_LoadReceivePortServiceNames AS
SELECT uidGUID, nvcName FROM bts_receiveport
GO
-- The id and name (namespace#property) of every property that subscription predicates can name.
CREATE PROCEDURE ops_MapPredicatePropIDToString @nPropertiesCount int = 0 AS
SELECT id, msgtype FROM bt_DocumentSpec WHERE is_property_schema = 1
GO
CREATE PROCEDURE adm_Server_Enum AS
SELECT Name FROM adm_Server ORDER BY Name
GO
-- The group as configuring it on this machine writes it: its databases are the stand-in's on this machine and its NT
-- groups this machine's local groups; its default in-process (HostType 1) and isolated (2) hosts, this machine as its
-- server, the master message box, the SSO and BAM databases. No applications, ports or messages.
INSERT INTO adm_Group (Name, BizTalkAdminGroup, BizTalkOperatorGroup, TrackingDBServerName, TrackingDBName, SubscriptionDBServerName,
  SubscriptionDBName, RuleEngineDBServerName, RuleEngineDBName, BamDBServerName, BamDBName)
VALUES ('BizTalk Group', @@SERVERNAME + '\BizTalk Server Administrators', @@SERVERNAME + '\BizTalk Server Operators', 'localhost', 'BizTalkDTADb',
  'localhost', 'BizTalkMsgBoxDb', 'localhost', 'BizTalkRuleEngineDb', 'localhost', 'BAMPrimaryImport')
INSERT INTO adm_Host (Name, HostType, NTGroupName, IsDefault) VALUES ('BizTalkServerApplication', 1, @@SERVERNAME + '\BizTalk Application Users', 1)
INSERT INTO adm_Host (Name, HostType, NTGroupName, IsDefault) VALUES ('BizTalkServerIsolatedHost', 2, @@SERVERNAME + '\BizTalk Isolated Host Users', 0)
INSERT INTO adm_Server (Name) VALUES (@@SERVERNAME)
INSERT INTO adm_MessageBox (DBServerName, DBName, IsMasterMsgBox) VALUES ('localhost', 'BizTalkMsgBoxDb', 1)
INSERT INTO adm_OtherDatabases (DefaultDatabaseName, DatabaseName, ServerName, BTSServerName) VALUES ('SSO', 'SSODB', 'localhost', @@SERVERNAME),
  ('BAMPrimaryImport', 'BAMPrimaryImport', 'localhost', @@SERVERNAME)
GO
-- The maps of a port (uidTransformGUID is the map's bt_MapSpec.id) and their direction: bReceive 1 for a map on what the port
-- receives, 0 for one on what it sends.
CREATE TABLE bts_receiveport_transform (nReceivePortID int, uidTransformGUID int, bReceive bit NOT NULL DEFAULT 1)
CREATE TABLE bts_sendport_transform (nSendPortID int, uidTransformGUID int, bReceive bit NOT NULL DEFAULT 0)
GO
