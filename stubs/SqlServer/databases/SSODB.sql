-- Part of the stand-in for SQL Server (stubs/SqlServer): the single sign-on database (SSODB, or the name
-- adm_OtherDatabases gives for 'SSO'), holding only the table and columns that the project's code queries, with the
-- global info that configuring single sign-on on this machine writes: this machine as the master secret server and its
-- SSO administrators group.
CREATE TABLE SSOX_GlobalInfo (gi_SecretServer nvarchar(256), gi_SSOAdminGroup nvarchar(256))
GO
INSERT INTO SSOX_GlobalInfo (gi_SecretServer, gi_SSOAdminGroup) VALUES (@@SERVERNAME, @@SERVERNAME + '\SSO Administrators')
GO
