-- Part of the stand-in for SQL Server (stubs/SqlServer): the integration server's rules database (BizTalkRuleEngineDb, or the
-- name adm_Group.RuleEngineDBName gives), holding only the table and procedure that the project's code queries. Created empty.
-- bDeployedInd: 1 deployed, 0 published (undeployed).
CREATE TABLE re_deployment_history (nHistoryID int IDENTITY(1,1) PRIMARY KEY, strName nvarchar(256) NOT NULL, nMajor int NOT NULL, nMinor int NOT NULL,
  bDeployedInd int NOT NULL, dtTimeStamp datetime NOT NULL DEFAULT GETUTCDATE())
GO
-- The deployment history after the given history id, oldest first.
CREATE PROCEDURE re_getdeploymenthistory @since_id bigint = 0 AS
SELECT nHistoryID, strName, nMajor, nMinor, bDeployedInd, dtTimeStamp FROM re_deployment_history WHERE nHistoryID > @since_id ORDER BY nHistoryID
GO
