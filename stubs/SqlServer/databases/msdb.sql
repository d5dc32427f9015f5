-- Part of the stand-in for SQL Server (stubs/SqlServer): SQL Server's msdb database, its SQL Agent job tables and
-- procedures as the project's code reads and calls them. Created empty. run_status and last_run_outcome: 0 failed,
-- 1 succeeded, 2 retry, 3 canceled, 5 unknown; run_date yyyymmdd, run_time hhmmss, run_duration hhmmss; step_id 0 is
-- the row of the job itself.
CREATE TABLE sysjobs (job_id uniqueidentifier PRIMARY KEY DEFAULT NEWID(), name nvarchar(128) NOT NULL, enabled tinyint NOT NULL DEFAULT 1,
  description nvarchar(512), owner nvarchar(128), category_id int NOT NULL DEFAULT 0, date_created datetime NOT NULL DEFAULT GETDATE(),
  date_modified datetime NOT NULL DEFAULT GETDATE())
CREATE TABLE sysjobsteps (job_id uniqueidentifier NOT NULL, step_id int NOT NULL, step_name nvarchar(128) NOT NULL, command nvarchar(max))
CREATE TABLE sysjobhistory (instance_id int IDENTITY(1,1) PRIMARY KEY, job_id uniqueidentifier NOT NULL, step_id int NOT NULL DEFAULT 0,
  step_name nvarchar(128), message nvarchar(4000), run_status int NOT NULL, run_date int NOT NULL, run_time int NOT NULL,
  run_duration int NOT NULL DEFAULT 0, server nvarchar(128))
-- freq_type 4 daily; freq_subday_type 2 seconds, 4 minutes, 8 hours.
CREATE TABLE sysschedules (schedule_id int IDENTITY(1,1) PRIMARY KEY, name nvarchar(128), freq_type int NOT NULL DEFAULT 4,
  freq_subday_type int NOT NULL DEFAULT 4, freq_subday_interval int NOT NULL DEFAULT 1)
CREATE TABLE sysjobschedules (schedule_id int NOT NULL, job_id uniqueidentifier NOT NULL)
GO
-- Every job, with the outcome of its latest run.
CREATE PROCEDURE sp_help_job AS
SET NOCOUNT ON
SELECT j.job_id, j.name, j.enabled, j.description, j.owner, j.category_id, j.date_created, j.date_modified,
  ISNULL((SELECT TOP 1 h.run_status FROM sysjobhistory h WHERE h.job_id = j.job_id AND h.step_id = 0
    ORDER BY h.run_date DESC, h.run_time DESC, h.instance_id DESC), 5) AS last_run_outcome
FROM sysjobs j ORDER BY j.name
GO
CREATE PROCEDURE sp_help_jobstep @job_name nvarchar(128) AS
SET NOCOUNT ON
SELECT s.step_id, s.step_name, s.command FROM sysjobsteps s JOIN sysjobs j ON j.job_id = s.job_id WHERE j.name = @job_name ORDER BY s.step_id
GO
-- Enables or disables the job named by id or name.
CREATE PROCEDURE sp_update_job @job_id uniqueidentifier = NULL, @job_name nvarchar(128) = NULL, @enabled tinyint = NULL AS
UPDATE sysjobs SET enabled = ISNULL(@enabled, enabled), date_modified = GETDATE() WHERE job_id = @job_id OR name = @job_name
IF @@ROWCOUNT = 0
  RAISERROR(N'The specified job does not exist.', 16, 1)
GO
