-- Part of the stand-in for SQL Server (stubs/SqlServer): the single sign-on database (SSODB, or the name
-- adm_OtherDatabases gives for 'SSO'), holding only the table and columns that the project's code queries. Created empty.
CREATE TABLE SSOX_GlobalInfo (gi_SecretServer nvarchar(256), gi_SSOAdminGroup nvarchar(256))
GO
