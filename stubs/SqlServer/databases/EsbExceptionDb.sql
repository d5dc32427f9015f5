-- Part of the stand-in for SQL Server (stubs/SqlServer): the ESB exception database (EsbExceptionDb, or the database the
-- environment's ESB connection string names), holding only the tables and procedures that the project's code queries.
-- Created empty.
CREATE TABLE Fault (FaultID uniqueidentifier PRIMARY KEY, NativeMessageID nvarchar(256), ActivityID nvarchar(256), Application nvarchar(256),
  Description nvarchar(max), ErrorType nvarchar(256), FailureCategory nvarchar(256), FaultCode nvarchar(256), FaultDescription nvarchar(max),
  FaultSeverity int NOT NULL DEFAULT 0, Scope nvarchar(256), ServiceInstanceID nvarchar(256), ServiceName nvarchar(256), FaultGenerator nvarchar(256),
  MachineName nvarchar(256), DateTime datetime NOT NULL DEFAULT GETUTCDATE(), ExceptionMessage nvarchar(max), ExceptionType nvarchar(256),
  ExceptionSource nvarchar(256), ExceptionTargetSite nvarchar(256), ExceptionStackTrace nvarchar(max), InnerExceptionMessage nvarchar(max),
  InsertMessagesFlag bit NOT NULL DEFAULT 0, InsertedDate datetime NOT NULL DEFAULT GETUTCDATE())
CREATE TABLE Message (MessageID uniqueidentifier PRIMARY KEY, FaultID uniqueidentifier NOT NULL, ActivityID nvarchar(256), NativeMessageID nvarchar(256),
  ContentType nvarchar(256), MessageName nvarchar(256), InterchangeID nvarchar(256), RoutingUrl nvarchar(1024), ResubmitAttempted bit NOT NULL DEFAULT 0,
  ResubmitSuccessful bit NOT NULL DEFAULT 0, InsertedDate datetime NOT NULL DEFAULT GETUTCDATE())
CREATE TABLE MessageData (MessageID uniqueidentifier PRIMARY KEY, MessageData nvarchar(max))
CREATE TABLE ContextProperty (ContextPropertyID uniqueidentifier NOT NULL DEFAULT NEWID(), MessageID uniqueidentifier NOT NULL, Name nvarchar(256),
  Value nvarchar(max), Type nvarchar(256))
CREATE TABLE ActionType (ActionTypeID int IDENTITY(1,1) PRIMARY KEY, ActionName varchar(256) NOT NULL)
CREATE TABLE AuditLog (AuditLogID int IDENTITY(1,1) PRIMARY KEY, ActionTypeID int, AuditDate datetime NOT NULL DEFAULT GETUTCDATE(),
  AuditUserName varchar(256), MessageID uniqueidentifier, FaultID uniqueidentifier, Application nvarchar(256), ResubmitCode varchar(256),
  ResubmitMessage varchar(max), ResubmitUrl nvarchar(1024), MessageData nvarchar(max))
GO
-- Logs an action on a message, with the fault and application it belongs to.
CREATE PROCEDURE usp_insert_AuditLog @ActionName varchar(256), @MessageID uniqueidentifier, @AuditUserName varchar(256),
  @ResubmitCode varchar(256) = NULL, @MessageData nvarchar(max) = NULL, @ResubmitUrl nvarchar(1024) = NULL, @ResubmitMessage varchar(max) = NULL
AS
SET NOCOUNT ON
DECLARE @FaultID uniqueidentifier
DECLARE @Application nvarchar(256)
DECLARE @ActionTypeID int
SELECT @FaultID = m.FaultID, @Application = f.Application FROM Message m LEFT JOIN Fault f ON f.FaultID = m.FaultID WHERE m.MessageID = @MessageID
IF NOT EXISTS (SELECT 1 FROM ActionType WHERE ActionName = @ActionName)
  INSERT INTO ActionType (ActionName) VALUES (@ActionName)
SELECT @ActionTypeID = ActionTypeID FROM ActionType WHERE ActionName = @ActionName
INSERT INTO AuditLog (ActionTypeID, AuditUserName, MessageID, FaultID, Application, ResubmitCode, ResubmitMessage, ResubmitUrl, MessageData)
VALUES (@ActionTypeID, @AuditUserName, @MessageID, @FaultID, @Application, @ResubmitCode, @ResubmitMessage, @ResubmitUrl, @MessageData)
GO
