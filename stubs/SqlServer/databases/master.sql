-- Part of the stand-in for SQL Server (stubs/SqlServer): the user table that the project's code reads in SQL Server's master
-- database, the integration server's log shipping history (on a standby server). The catalog views and system procedures of
-- master are the engine's. Created empty.
CREATE TABLE bts_LogShippingHistory (BackupSetId int NOT NULL, DatabaseName nvarchar(128), ServerName nvarchar(80), BackupDateTime datetime,
  BackupFileLocation nvarchar(500), BackupFileName nvarchar(500), BackupType char(2), MarkName nvarchar(32), SetComplete bit NOT NULL DEFAULT 0,
  Restored bit NOT NULL DEFAULT 0)
GO
